/*
 * Describes the configuration for input and output files and their archive. IOFiles holds the
 * values, IOFiles_map holds bLoaded_ flags recording which of them were read, and
 * IOFiles_OUTFile_map holds the same kind of flags for one output file. Both list-holding structs
 * offer sGetCopy, which starts from the int constructor's defaults, copies the scalar fields and
 * re-adds the Files_IN and Files_OUT items into new lists. The enums give the visual mode, how an
 * input file is triggered, the file type, and how and in which direction a value is parsed from a
 * line.
 */
using System;
using System.Collections.Generic;
using System.Collections;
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
    // structs ============================================================================================
    // ====================================================================================================
    public struct IOFiles_OUTFile_map
    { // structure for mapping output-file configuration-load
      public bool bLoaded_Enable;
      public bool bLoaded_Name;
      public bool bLoaded_BankNo;
      public bool bLoaded_BranchNo;
      public bool bLoaded_AccountType;
      public bool bLoaded_AccountNo;
      public bool bLoaded_Path;
      public bool bLoaded_PathSafe;
      public bool bLoaded_ImagesEn;
      public bool bLoaded_SumLimit;
      public bool bLoaded_RestrictedBankNums;
      /// <summary>
      /// Every flag starts false, and each turns true once the matching output-file setting has
      /// been loaded.
      /// </summary>
      public IOFiles_OUTFile_map(int x)
      { // nop
        this.bLoaded_Enable = false;
        this.bLoaded_Name = false;
        this.bLoaded_BankNo = false;
        this.bLoaded_BranchNo = false;
        this.bLoaded_AccountType = false;
        this.bLoaded_AccountNo = false;
        this.bLoaded_Path = false;
        this.bLoaded_PathSafe = false;
        this.bLoaded_ImagesEn = false;
        this.bLoaded_SumLimit = false;
        this.bLoaded_RestrictedBankNums = false;
      }
    }//struct
    public struct IOFiles_map
    { // structure for mapping configuration-load
      public bool bLoaded_VisualMode;
      public bool bLoaded_ArchivePath;
      public bool bLoaded_CyberArk;
      public bool bLoaded_ArchiveName;
      /// <summary>
      /// Both lists start empty under the int constructor and are null under default(IOFiles_map).
      /// sGetCopy checks for null before copying from them.
      /// </summary>
      public ArrayList Files_IN;   // Arr[single-configuration]
      public ArrayList Files_OUT;  // Arr[single-configuration]
      public bool bLoaded_DupMerge;
      public IOFiles_map(int x)
      { // nop
        this.bLoaded_VisualMode = false;
        this.bLoaded_ArchivePath = false;
        this.bLoaded_ArchiveName = false;
        this.bLoaded_CyberArk = false;
        this.Files_IN = new ArrayList(0);
        this.Files_OUT = new ArrayList(0);
        this.bLoaded_DupMerge = false;
      }
      /// <summary>
      /// Copies all five flags, then adds the list items by reference into the copy's own new
      /// lists; on any exception it returns an all-false map with empty lists. IOFiles_map has no
      /// ToString override, so both log messages hold the struct's type name rather than its flag
      /// values.
      /// </summary>
      public FileConfig.IOFiles_map sGetCopy()
      { // fills everything. assume BO
        try
        {
          FileConfig.IOFiles_map new_but_zero;

          // debug
          string strMsg = "Start(" + this.ToString() + ").";
          DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg.IOFiles(m)", "sGetCopy", strMsg);

          // create a new struct but with zero values
          new_but_zero = new FileConfig.IOFiles_map(0);

          // fill in the fields
          new_but_zero.bLoaded_VisualMode = this.bLoaded_VisualMode;
          new_but_zero.bLoaded_ArchivePath = this.bLoaded_ArchivePath;
          new_but_zero.bLoaded_CyberArk = this.bLoaded_CyberArk;
          new_but_zero.bLoaded_ArchiveName = this.bLoaded_ArchiveName;
          new_but_zero.bLoaded_DupMerge = this.bLoaded_DupMerge;
          if (Files_IN != null && Files_IN.Count > 0)
          {
            new_but_zero.Files_IN.AddRange(Files_IN);
          }
          if (Files_OUT != null && Files_OUT.Count > 0)
          {
            new_but_zero.Files_OUT.AddRange(Files_OUT);
          }

          // xit
          strMsg = "End(" + new_but_zero.ToString() + ").";
          DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "FileCfg.IOFiles(m)", "sGetCopy", strMsg);
          return new_but_zero;
        }
        catch (System.Exception e)
        {
          string txt = "Fatal Error (Struct)..." + e.Message;
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.IOFiles(m)", "sGetCopy", txt);
          return new FileConfig.IOFiles_map(0);
        }
      }
    }//struct
    public struct IOFiles
    { // structure holding parameters for house-keeping output files
      public IOFiles_VisualMode eVisualMode;
      public string strArchivePath;
      public string strArchiveName;
      public string CyberArk;
      public ArrayList Files_IN;   // Arr[IOFiles_FileConfig]
      public ArrayList Files_OUT;  // Arr[IOFiles_FileConfig]
      public bool bDupMerge;

      /// <summary>
      /// Defaults: the GUI stays open, the archive goes under the relative path .\Archive, which
      /// resolves against the working directory, the archive name is DepositData, CyberArk is the
      /// string "yes", both file lists are empty and duplicate merging is off.
      /// </summary>
      public IOFiles(int x)
      { // fill defaults
        this.eVisualMode = IOFiles_VisualMode.GUI_ON;
        this.strArchivePath = ".\\Archive";
        this.CyberArk = "yes";
        this.strArchiveName = "DepositData";
        this.Files_IN = new ArrayList(0);
        this.Files_OUT = new ArrayList(0);
        this.bDupMerge = false;
      }
      /// <summary>
      /// Leaves out the CyberArk field. Each list shows its Count, or null when the list is
      /// missing.
      /// </summary>
      public override string ToString()
      { // debug purposes
        try
        {
          return "VisualMode=\"" + eVisualMode.ToString() + "\"" +
                          ", ArchivePath=\"" + strArchivePath + "\"" +
                          ", ArchiveName=\"" + strArchiveName + "\"" +
                          ", DupMerge=\"" + bDupMerge.ToString() + "\"" +
                          ", Files_IN(" + (Files_IN == null ? "null" : Files_IN.Count.ToString()) + ")" +
                          ", Files_OUT(" + (Files_OUT == null ? "null" : Files_OUT.Count.ToString()) + ")" +
                          ".";
        }
        catch (System.Exception e)
        {
          string txt = "Fatal Error (Struct)..." + e.Message;
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.IOFiles", "ToString", txt);
          return txt;
        }
      }
      /// <summary>
      /// Each scalar field overwrites the defaults as is, so a null strArchivePath in the source
      /// stays null in the copy. Files_IN and Files_OUT become new lists holding the same item
      /// references, so adding to the copy's list does not change this struct's list. Any exception
      /// is logged, and the default-filled IOFiles is returned instead.
      /// </summary>
      public FileConfig.IOFiles sGetCopy()
      { // fills EVERYTHING. assume boundary-objects, no issues..
        try
        {
          FileConfig.IOFiles new_but_zero;

          // debug
          string strMsg = "Start(" + this.ToString() + ").";
          DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg.IOFiles", "sGetCopy", strMsg);

          // create a new struct but with zero values
          new_but_zero = new FileConfig.IOFiles(0);

          // fill in the fields
          new_but_zero.eVisualMode = this.eVisualMode;
          new_but_zero.strArchivePath = this.strArchivePath;
          new_but_zero.CyberArk = this.CyberArk;
          new_but_zero.strArchiveName = this.strArchiveName;
          new_but_zero.bDupMerge = this.bDupMerge;
          if (Files_IN != null && Files_IN.Count > 0)
          {
            new_but_zero.Files_IN.AddRange(Files_IN);
          }
          if (Files_OUT != null && Files_OUT.Count > 0)
          {
            new_but_zero.Files_OUT.AddRange(Files_OUT);
          }

          // end
          strMsg = "End(" + new_but_zero.ToString() + ").";
          DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "FileCfg.IOFiles", "sGetCopy", strMsg);
          return new_but_zero;
        }
        catch (System.Exception e)
        {
          string txt = "Fatal Error (Struct)..." + e.Message;
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.IOFiles", "sGetCopy", txt);
          return new FileConfig.IOFiles(0);
        }
      }
    }//struct
    // ====================================================================================================
    // enums ==============================================================================================
    // ====================================================================================================
    public enum IOFiles_VisualMode
    {
      GUI_ON = 0,             // gui OPEN
      GUI_OFF = 1             // gui CLOSE after processing (after a few seconds)
    }
    public enum IOFiles_INFile_OprMode
    { // how is the IN file being triggered
      /// <summary>
      /// Unlike the byte-backed enums elsewhere, these IOFiles enums are int-backed; ByCmd is the
      /// zero value and so is the default of this type.
      /// </summary>
      ByCmd = 0,              // app waits for a trigger after a "go" click from host
      Listen = 1              // app periodically scans incoming files dir. for a trigger file (trigger=existence), after host put "go" into EFTsControl
    }
    public enum IOFiles_FileType
    {
      /// <summary>
      /// TXT is the zero value, so default(IOFiles_FileType) is TXT.
      /// </summary>
      TXT = 0,
      XLS = 1,
      PDF = 2
    }
    public enum IOFiles_ParsingMode
    { // this parameter calls for a strategy on how to look for a Value in a line of information
      /// <summary>
      /// ByPos is the zero value and so the default parsing strategy.
      /// </summary>
      ByPos = 0,              // specific chars, by pos
      ByCol = 1               // tab-control-char before&after, by ordinal index
    }
    public enum IOFiles_ParsingDir
    { // parsing direction.
      /// <summary>
      /// R2L is 0, so default(IOFiles_ParsingDir) means right to left.
      /// </summary>
      R2L = 0,
      L2R = 1
    }
    // ====================================================================================================
  }//class FileConfig
  //========================================================================
}
