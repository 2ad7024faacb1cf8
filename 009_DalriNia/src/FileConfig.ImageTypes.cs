using System;
using System.Windows.Forms;

using System.Xml.XPath;

using DalriNia.Utils.DebugViewer;

using NLog;

namespace DalriNia
{
  //========================================================================
  public partial class FileConfig
  { 
    // ====================================================================================================
    // enums ==============================================================================================
    // ====================================================================================================
    public enum ImageFormat : byte
    { // IDL_DOCUMENT_IMAGE_INFO*->ImageFormat
      None = 0,
      tiff = 1,
      jpg = 2,

      /// <summary>
      /// The colour variants 3, 4, 7 and 8 replace the plain format when colour or true colour is
      /// enabled.
      /// </summary>
      jpg_color = 3,      // when Color enabled, these will switch to <jpg_color>
      jpg_color_true = 4, // when ColorTrue enabled, these will switch to <jpg_color_true>

      bmp = 5,
      bmp_native = 6,

      bmp_color = 7,      // when Color enabled, these will switch to <bmp_color>
      bmp_color_true = 8  // when ColorTrue enabled, these will switch to <bmp_color_true>
    }
    public enum ImagePaging : byte
    {  // count/type of images per Page
      Single = 0,   // single image per side per page
      Multi = 1,    // multi images per side per page
      Single_and_Multi = 2
    }

    // -------------------------------------------------------
    public enum ImageSrc : byte
    { // images sources ID
      F1 = 0,       // front image, main resolution
      F2 = 1,       // front image, secondary resolution
      R1 = 2,       // rear image, main resolution
      R2 = 3,       // rear image, secondary resolution
      M = 4         // micr line image
    }
    // ====================================================================================================
  }//class FileConfig
  //========================================================================
}
