using System.Drawing;
using System.Resources;

namespace ZalleRo.Properties
{
    /// <summary>
    /// The images of Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager s_resourceManager;

        internal static ResourceManager ResourceManager =>
            s_resourceManager ?? (s_resourceManager = new ResourceManager("ZalleRo.Properties.Resources", typeof(Resources).Assembly));

        internal static Bitmap printer_32 => (Bitmap)ResourceManager.GetObject("printer_32");

        internal static Bitmap chex => (Bitmap)ResourceManager.GetObject("chex");

        internal static Bitmap ImageOk => (Bitmap)ResourceManager.GetObject("ImageOk");

        internal static Bitmap reload => (Bitmap)ResourceManager.GetObject("reload");

        internal static Bitmap warning => (Bitmap)ResourceManager.GetObject("warning");

        internal static Bitmap folder_open => (Bitmap)ResourceManager.GetObject("folder_open");

        internal static Bitmap close_red => (Bitmap)ResourceManager.GetObject("close_red");

        internal static Bitmap logo_CallaVio => (Bitmap)ResourceManager.GetObject("logo_CallaVio");

        internal static Bitmap open_document2 => (Bitmap)ResourceManager.GetObject("open_document2");
    }
}
