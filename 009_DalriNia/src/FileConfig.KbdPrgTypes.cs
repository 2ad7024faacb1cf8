/*
 * Describes one keyboard-programmability entry. KbdPrg holds its settings: ID, window appearance,
 * print type and line, front and rear image flags, document check, keyboard speed, where the
 * document ends up, and a template. KbdPrg_map holds one bLoaded_ flag per setting to record which
 * were read. The byte-backed enums give the choices for window appearance, print type, document
 * check and end position.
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
    // structs ============================================================================================
    // ====================================================================================================
    public struct KbdPrg_map
    { // structure for mapping configuration-load
      public bool bLoaded_ID;
      public bool bLoaded_WndType;
      public bool bLoaded_PrintType;
      public bool bLoaded_PrintLine;
      public bool bLoaded_ImgF;
      public bool bLoaded_ImgR;
      public bool bLoaded_DocCheck;
      public bool bLoaded_KbdSpeed;
      public bool bLoaded_DocEndPos;
      public bool bLoaded_KbdTemplate;
      /// <summary>
      /// Every flag starts false. The ten flags match the ten fields of KbdPrg one to one.
      /// </summary>
      public KbdPrg_map(int x)
      { // nop
        this.bLoaded_ID = false;
        this.bLoaded_WndType = false;
        this.bLoaded_PrintType = false;
        this.bLoaded_PrintLine = false;
        this.bLoaded_ImgF = false;
        this.bLoaded_ImgR = false;
        this.bLoaded_DocCheck = false;
        this.bLoaded_KbdSpeed = false;
        this.bLoaded_DocEndPos = false;
        this.bLoaded_KbdTemplate = false;
      }
    }//struct
    public struct KbdPrg
    { // Structure for keyboard-programmability storage
      public string strID;
      public KbdPrgWinAppearTypes eWndType;
      public KbdPrgPrintTypes ePrintType;
      public string strPrintLine;
      public bool bImgF;
      public bool bImgR;
      public DocCheckEnTypes eDocCheck;
      public int iKbdSpeed;
      public DocEndPosTypes eDocEndPos;
      public string strKbdTemplate;

      /// <summary>
      /// Everything starts off or empty except two fields: the speed is 1, and the document ends at
      /// Output, which is value 1 rather than the enum's zero value Feeder.
      /// </summary>
      public KbdPrg(int x)
      { // nop
        this.strID = "";
        this.eWndType = KbdPrgWinAppearTypes.Off;
        this.ePrintType = KbdPrgPrintTypes.Off;
        this.strPrintLine = "";
        this.bImgF = false;
        this.bImgR = false;
        this.eDocCheck = DocCheckEnTypes.OFF;
        this.iKbdSpeed = 1;
        this.eDocEndPos = DocEndPosTypes.Output;
        this.strKbdTemplate = "";
      }
      /// <summary>
      /// iKbdSpeed is not included. Print type and line appear together, for example
      /// On_String-"ABC". Unlike the other structs' ToString, any exception returns a fixed text
      /// without a DebugView log.
      /// </summary>
      public override string ToString()
      { // debug purposes
        try
        {
          string txt = "([ID=\"" + strID + "\"]: ";
          txt = txt + "WndTyp=" + eWndType.ToString() + ", ";
          txt = txt + "PrntTyp=" + ePrintType.ToString() + "-\"" + strPrintLine + "\", ";
          txt = txt + "ImgF " + (bImgF ? "ON" : "OFF") + ", ";
          txt = txt + "ImgR " + (bImgR ? "ON" : "OFF") + ", ";
          txt = txt + "CheckTyp=" + eDocCheck.ToString() + ", ";
          txt = txt + "DocEndPos=" + eDocEndPos.ToString() + ", ";
          txt = txt + "KbdTemplate=\"" + strKbdTemplate + "\"";
          txt += ")";
          return txt;
        }
        catch
        {
          return "Fatal_Error...";
        }
      }
    }//struct
    // ====================================================================================================
    // enums ==============================================================================================
    // ====================================================================================================
    public enum KbdPrgWinAppearTypes : byte
    {
      /// <summary>
      /// Off is the zero value, so default(KbdPrg) and the int constructor agree on window
      /// appearance and print type.
      /// </summary>
      Off = 0,
      On = 1,
      On_Reject = 2
    }
    public enum KbdPrgPrintTypes : byte
    {
      Off = 0,
      On_String = 1,
      On_File = 2,
      On_Clipboard = 3
    }
    public enum DocCheckEnTypes : byte
    { // MICR/Image scrambling checks enable regs
      OFF = 0,
      ON_BOI = 1    // beginning of the page only
    }
    public enum DocEndPosTypes : byte
    {
      /// <summary>
      /// Feeder is 0, so default(KbdPrg) ends documents at Feeder, while the int constructor picks
      /// Output.
      /// </summary>
      Feeder = 0,
      Output = 1
    }
    // ====================================================================================================
  }//class FileConfig
  //========================================================================
}
