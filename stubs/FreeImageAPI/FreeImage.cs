// Stand-in for the FreeImage .NET wrapper: the calls ImageFetcher makes (load, rescale, 8-bit
// grey, resolution, save as JPEG), bound to the native library of Debian's libfreeimage3.
using System;
using System.Runtime.InteropServices;

namespace FreeImageAPI
{
    public enum FREE_IMAGE_FORMAT { FIF_UNKNOWN = -1, FIF_JPEG = 2 }

    public enum FREE_IMAGE_FILTER { FILTER_BOX = 0, FILTER_BICUBIC = 1 }

    [Flags]
    public enum FREE_IMAGE_COLOR_DEPTH { FICD_AUTO = 0, FICD_08_BPP = 8, FICD_FORCE_GREYSCALE = 0x100 }

    [Flags]
    public enum FREE_IMAGE_SAVE_FLAGS { DEFAULT = 0, JPEG_QUALITYNORMAL = 0x200 }

    public struct FIBITMAP
    {
        internal IntPtr data;

        public bool IsNull => data == IntPtr.Zero;
    }

    public static class FreeImage
    {
        private const string Lib = "libfreeimage.so.3";

        [DllImport(Lib)] private static extern FREE_IMAGE_FORMAT FreeImage_GetFileType(string filename, int size);
        [DllImport(Lib)] private static extern FREE_IMAGE_FORMAT FreeImage_GetFIFFromFilename(string filename);
        [DllImport(Lib)] private static extern FIBITMAP FreeImage_Load(FREE_IMAGE_FORMAT fif, string filename, int flags);
        [DllImport(Lib)] private static extern bool FreeImage_Save(FREE_IMAGE_FORMAT fif, FIBITMAP dib, string filename, int flags);
        [DllImport(Lib)] private static extern void FreeImage_Unload(FIBITMAP dib);
        [DllImport(Lib, EntryPoint = "FreeImage_GetWidth")] public static extern uint GetWidth(FIBITMAP dib);
        [DllImport(Lib, EntryPoint = "FreeImage_GetHeight")] public static extern uint GetHeight(FIBITMAP dib);
        [DllImport(Lib, EntryPoint = "FreeImage_GetBPP")] public static extern uint GetBPP(FIBITMAP dib);
        [DllImport(Lib, EntryPoint = "FreeImage_Rescale")] public static extern FIBITMAP Rescale(FIBITMAP dib, int width, int height, FREE_IMAGE_FILTER filter);
        [DllImport(Lib)] private static extern FIBITMAP FreeImage_ConvertToGreyscale(FIBITMAP dib);
        [DllImport(Lib)] private static extern void FreeImage_SetDotsPerMeterX(FIBITMAP dib, uint res);
        [DllImport(Lib)] private static extern void FreeImage_SetDotsPerMeterY(FIBITMAP dib, uint res);

        /// <summary>Loads a file in the format its content (or else its name) shows.</summary>
        public static FIBITMAP LoadEx(string filename)
        {
            FREE_IMAGE_FORMAT format = FreeImage_GetFileType(filename, 0);
            if (format == FREE_IMAGE_FORMAT.FIF_UNKNOWN)
            {
                format = FreeImage_GetFIFFromFilename(filename);
            }
            return format == FREE_IMAGE_FORMAT.FIF_UNKNOWN ? new FIBITMAP() : FreeImage_Load(format, filename, 0);
        }

        /// <summary>Only the 8-bit depth is made here, as greyscale.</summary>
        public static FIBITMAP ConvertColorDepth(FIBITMAP dib, FREE_IMAGE_COLOR_DEPTH depth, bool unloadSource)
        {
            if ((depth & FREE_IMAGE_COLOR_DEPTH.FICD_08_BPP) == 0)
            {
                return dib;
            }
            FIBITMAP result = FreeImage_ConvertToGreyscale(dib);
            if (unloadSource && !result.IsNull && result.data != dib.data)
            {
                FreeImage_Unload(dib);
            }
            return result;
        }

        /// <summary>Resolutions are in dots per inch; the library keeps dots per metre.</summary>
        public static void SetResolutionX(FIBITMAP dib, uint dpi) => FreeImage_SetDotsPerMeterX(dib, (uint)Math.Round(dpi / 0.0254));

        public static void SetResolutionY(FIBITMAP dib, uint dpi) => FreeImage_SetDotsPerMeterY(dib, (uint)Math.Round(dpi / 0.0254));

        public static bool SaveEx(ref FIBITMAP dib, string filename, FREE_IMAGE_FORMAT format, FREE_IMAGE_SAVE_FLAGS flags,
            FREE_IMAGE_COLOR_DEPTH colorDepth, bool unloadSource)
        {
            bool saved = FreeImage_Save(format, dib, filename, (int)flags);
            if (unloadSource)
            {
                UnloadEx(ref dib);
            }
            return saved;
        }

        public static void UnloadEx(ref FIBITMAP dib)
        {
            if (!dib.IsNull)
            {
                FreeImage_Unload(dib);
                dib = new FIBITMAP();
            }
        }
    }
}
