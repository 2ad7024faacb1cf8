using System.Drawing;
using System.Resources;

namespace PRIRENIX.Properties
{
    /// <summary>
    /// The images of Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager s_resourceManager;

        /// <summary>
        /// Created on first access and reused after that. The base name must match the name of the
        /// embedded resources.
        /// </summary>
        internal static ResourceManager ResourceManager =>
            s_resourceManager ?? (s_resourceManager = new ResourceManager("PRIRENIX.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// If the name is missing, GetObject returns null and the image is null.
        /// </summary>
        internal static Bitmap question => (Bitmap)ResourceManager.GetObject("question");

        internal static Bitmap warning => (Bitmap)ResourceManager.GetObject("warning");

        internal static Bitmap Checkit2 => (Bitmap)ResourceManager.GetObject("Checkit2");

        internal static Bitmap logo2 => (Bitmap)ResourceManager.GetObject("logo2");
    }
}
