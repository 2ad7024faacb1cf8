using System.Drawing;
using System.Resources;

namespace RenbeNor.Properties
{
    /// <summary>
    /// The image of Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager s_resourceManager;

        /// <summary>
        /// Made on first use and then kept. The name must match the embedded resource's manifest
        /// name, or every lookup fails.
        /// </summary>
        internal static ResourceManager ResourceManager =>
            s_resourceManager ?? (s_resourceManager = new ResourceManager("RenbeNor.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// Null if the resource is missing.
        /// </summary>
        internal static Bitmap gif_load_03 => (Bitmap)ResourceManager.GetObject("gif_load_03");
    }
}
