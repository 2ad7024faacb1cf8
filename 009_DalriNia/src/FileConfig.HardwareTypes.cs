/*
 * Byte-backed enums for hardware settings: the MICR font to read, alone or combined with OCR, the
 * scanner model, and the printer mode.
 */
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
    public enum MicrFontTypes : byte
    {
      CMC7 = 0,
      E13B = 1,
      AUTO = 2,
      CMC7_N_OCR = 3,
      E13B_N_OCR = 4,
      AUTO_N_OCR = 5,
      CMC7_OR_OCRLINE = 6,
      CMC7_N_OCR_OR_OCRLINE = 7
    }
    public enum ScannerTypes : byte
    {
      None = 0,
      VisionX = 1,
      VisionNext = 2,
      IDeal = 3,
      CM = 4
    }
    public enum PrinterEnTypes : byte
    {
      /// <summary>
      /// Each nonzero value equals the line count in its name, so a cast to int gives 1, 2 or 4
      /// directly; no member has the value 3.
      /// </summary>
      off = 0,
      on_lines_1 = 1,
      on_lines_2 = 2,
      on_lines_4 = 4
    }
    // ====================================================================================================
  }//class FileConfig
  //========================================================================
}
