using System.Windows.Forms;
using System.IO;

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
    public enum ArchImageNameTypes : byte
    {
      Fixed = 0,                // File name is fixed as set with Create-specific ctor
      ByChequeDetails = 1,      // File name consist of compos.of cheque details (<micr> and <ocr>)
      ByTime = 2,               // File name of time time-stamp with string prefix
      Custom = 3
    }
    /// <summary>
    /// Choose how the archive subdirectory for a batch is named.
    /// </summary>
    public enum ArchSubDirNameTypes : byte
    {
      ByDate = 0,               // sub dir name is current date
      ByChequeDetails = 1       // sub dir name is a compos.of a previousl loaded
                                // document's specified(or all) fields: optional micr,optional ocr, optional missing details index number
    }
    // ====================================================================================================
  }//class FileConfig
  //========================================================================
}
