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
    public enum XMLFileStatus
    { // Return status of xml configuration-file review. None of non_OK values are fatal, but can be asked for..
      OK                                  =   0000,       // OK
      /// <summary>
      /// Markers are never returned as results; they only bound the ranges. Example: 101 and 102
      /// are the warnings, 201 to 217 the errors.
      /// </summary>
      Wrn_Start                           =   100,        // ONLY-MARKER
      Wrn_Cluster_ItemAlreadyExist        =     101,      // Cluster item previousely exists
      Wrn_Load_DefValsUsed                =     102,      // Individual item specific configuration not found, default values being used
      Wrn_End                             =   103,        // ONLY-MARKER
      
      Err_Start                           =   200,        // ONLY-MARKER
      Err_InputParamsMismatch             =     201,      // Name or Path mismatch for CLUSTER_NAME or FILE-PATH
      Err_Cluster_None                    =     202,      // Cluster item does not exist
      Err_Cluster_NoItem                  =     203,      // Cluster item does not exist
      /// <summary>
      /// Unlike warning 101, here the existing item cannot be replaced.
      /// </summary>
      Err_Cluster_ItemAlreadyExist        =     204,      // Cluster item previousely exists _, but cannot be replaced, ex. XPath
      Err_Cluster_ItemWr                  =     205,      // Cluster item Write issues
      Err_Cluster_Failure                 =     206,      // Cluster item failure..., supplied XML doc vs. Cluster archetect differ?
      Err_File_NameMismatch               =     207,      // File name mismatch
      Err_File_NotExist                   =     208,      // File with full_path does not exist
      Err_File_LoadError                  =     209,      // File load error
      Err_File_NoRootWrapper              =     210,      // File found root error
      Err_File_SaveError                  =     211,      // File save error
      Err_Prg_None                        =     212,      // Err_Prg
      Err_Prg_IDDuplication               =     213,      // Err_Prg
      Err_Prg_IDNotValid                  =     214,      // Err_Prg
      Err_Prg_General                     =     215,      // Err_Prg
      Err_XPath_Failure                   =     216,      // Err_XPath
      /// <summary>
      /// Used for anything caught by a general exception handler, not for a specific check.
      /// </summary>
      Err_General                         =     217,      // catch all exception based
      Err_End                             =     218         // ONLY-MARKER
    }
  }//class FileConfig
  //========================================================================
}
