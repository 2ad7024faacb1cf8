/*
 * Drives a printer that lays out each job in four areas, through one generic set-parameter call.
 * The public print methods fill a four-area PrinterML_Params value and hand it to bPrintRaw.
 * bPrintRaw pushes every field of every area through bSetParam and ends with a Done command.
 * bSetParam copies each value into unmanaged HGlobal memory in the layout its parameter ID needs,
 * calls clsVXApi.SetPrinterParam and frees the buffer. Helpers count newline-separated lines,
 * split long text across areas, pick font sizes from line counts and build a cheque amount line
 * from a numeric string. The last printed values are kept in static strings under m_lockGenAccess,
 * cleared when a print starts and set again after a successful one.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
////
using System.Drawing;
using PRIRENIX.VX.API;
using CM_Interface.CMPrint;



namespace PRIRENIX
{
  /// <summary>
  /// Static only: all of its state is the six stored strings and the lock object, shared by every
  /// caller in the process.
  /// </summary>
  public static class VNext_PrinterML
  {
    /// <summary>
    /// Settings of one print area. bPrintRaw sends every field of each area whether it is enabled
    /// or not, so a disabled area still carries the defaults set by the int constructor.
    /// </summary>
    public struct PrinterML_Params_1Area
    {
      /// <summary>
      /// When false, the area is still configured, but its Enable parameter is sent as 0. bPrintRaw
      /// refuses to print when all four areas are false.
      /// </summary>
      public bool bEnable;
      /// <summary>
      /// Sent as the TrailingEdge parameter, 1 when true and 0 when false. Every caller in this
      /// class either leaves it at its default or sets it to true.
      /// </summary>
      public bool bTraillingEdge;
      /// <summary>
      /// bSetParam turns this into a LOGFONT-style block, and only the font's Name, its Size
      /// truncated to an integer and its Bold flag are carried over.
      /// </summary>
      public Font fontPrinter;
      /// <summary>
      /// bPrintRaw trims it before sending, and null becomes empty. It may contain '\n' line
      /// breaks, which the line-count helpers split on.
      /// </summary>
      public string strText;
      /// <summary>
      /// Passed unchanged as the 32-bit TextPosition parameter; the unit is whatever the printer
      /// driver uses.
      /// </summary>
      public uint dwTextPos;
      /// <summary>
      /// Trimmed like the text and sent as the Image parameter, and the image source type sent with
      /// it is always the file type.
      /// </summary>
      public string strImgPath;
      /// <summary>
      /// Sent unchanged as the 32-bit ImagePosition parameter for this area.
      /// </summary>
      public uint dwImgPos;
      /// <summary>
      /// Sent as the PrintQuality parameter. No caller in this class changes it, so every area
      /// prints with quality 0.
      /// </summary>
      public uint dwQuality;
      ////
      public PrinterML_Params_1Area(int x)
      {
        // The int argument is unused. Only calling this overload gives the defaults below; default
        // or new with no arguments leaves fontPrinter and both strings null.
        bEnable = false;
        // Trailing edge is on by default, the same value every print path here sets explicitly.
        bTraillingEdge = true;
        // Default font is Arial 20 regular, which bSetParam sends as height -20 and weight 400 for
        // any area a caller leaves untouched.
        fontPrinter = new Font("Arial", (float)(20), FontStyle.Regular);
        // Empty strings rather than null, so ToString and bPrintRaw can run on a fresh area.
        // bPrintRaw ends up sending empty text as a single space with size 0.
        strText = "";
        dwTextPos = 0;
        strImgPath = "";
        dwImgPos = 0;
        // Zero quality is sent as the 32-bit value 0.
        dwQuality = 0;
      }
      ////
      public override string ToString()
      {
        // Builds a one-line trace of every field for the debug log. Any exception, such as the
        // null font of a default-initialised struct, is logged and its message text is returned in
        // place of the trace.
        try
        {
          string str_RetVal;
          ////
          str_RetVal = "[Area " + (bEnable ? "ON" : "OFF") + ": ";
          // The edge flag shows as TRLNG or LDNG.
          str_RetVal = str_RetVal + (bTraillingEdge ? "TRLNG" : "LDNG") + "-Edge, ";
          str_RetVal = str_RetVal + "Font(" + fontPrinter.ToString() + "), ";
          // Positions use N0 grouping, so 1234 appears as 1,234 in an English culture.
          str_RetVal = str_RetVal + "Text(PosH-" + dwTextPos.ToString("N0") + ")=\"" + strText + "\", ";
          str_RetVal = str_RetVal + "ImgPath(PosH-" + dwImgPos.ToString("N0") + ")=\"" + strImgPath + "\", ";
          // Quality is printed as eight hex digits, so 0 appears as Qlty=0x00000000.
          str_RetVal = str_RetVal + "Qlty=0x" + dwQuality.ToString("X8") + "]";
          ////
          return str_RetVal;
        }
        catch (Exception expGnrl)
        {
          // The error text is both logged and returned, so a caller building a log line still gets
          // a string and no exception.
          string strErrMsg = "Fatal Error (Struct)..." + expGnrl.Message;
          ////
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VXOpr.PrinterML_Params_1Area", "ToString", strErrMsg);
          // Returned in place of the trace so that logging never throws from here.
          return strErrMsg;
        }
      } // ToString.
    } // struct PrinterML_Params_1Area.
    ////
    public struct PrinterML_Params
    {
      /// <summary>
      /// Always created with four entries, indexed 0 to 3. bPrintRaw, ToString and every caller
      /// index it directly, and bPrintRaw casts the index to the printer's group ID.
      /// </summary>
      public PrinterML_Params_1Area[] sArea;
      ////
      public PrinterML_Params(int x)
      {
        // Only this overload allocates the array. A default-constructed PrinterML_Params has sArea
        // null; bPrintRaw then throws and its own catch returns false.
        sArea = new PrinterML_Params_1Area[4];
        for (int idx = 0; idx < 4; idx++)
        {
          // Each slot gets the default area from the int constructor, so all four start disabled
          // with Arial 20 and empty strings.
          sArea[idx] = new PrinterML_Params_1Area(0);
        }
      }
      ////
      public override string ToString()
      {
        // Joins the four area traces with newlines. It reads indexes 0 to 3 directly, so a null or
        // shorter array lands in the catch.
        try
        {
          string str_RetVal;
          ////
          str_RetVal = "PrinterML-Area[0]={" + sArea[0].ToString() + "},\n";
          str_RetVal = str_RetVal + "PrinterML-Area[1]={" + sArea[1].ToString() + "},\n";
          str_RetVal = str_RetVal + "PrinterML-Area[2]={" + sArea[2].ToString() + "},\n";
          // The last area ends with a period, not a comma, to close the list in the log.
          str_RetVal = str_RetVal + "PrinterML-Area[3]={" + sArea[3].ToString() + "}.\n";
          ////
          return str_RetVal;
        }
        catch (Exception expGnrl)
        {
          string strErrMsg = "Fatal Error (Struct)..." + expGnrl.Message;
          ////
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VXOpr.PrinterML_Params", "ToString", strErrMsg);
          // Same pattern as the area struct: the logged error text doubles as the return value.
          return strErrMsg;
        }
      } // ToString.
    } // struct PrinterML_Params.


    ////
    /// Module Global Variables:
    ////
    static public readonly object m_lockGenAccess = new object();
    ////
    static string m_strPrintLine = "";
    /// <summary>
    /// Together with the print-line field, records the last successful print for the public
    /// getters. Writes to it happen under m_lockGenAccess, a public lock that other code can also
    /// take.
    /// </summary>
    static string m_strImgPath = "";
    /// <summary>
    /// Set together with the other three cheque fields in bFillChq: trimmed name, trimmed numeric
    /// amount, the built amount line and the trimmed date. All four are empty when that call fails.
    /// </summary>
    static string m_FillChq_strName = "";
    static string m_FillChq_strAmountNUM = "";
    /// <summary>
    /// Holds the whole line built by bBuildPrintLine_Amount (prefix, first converted form, gap and
    /// second converted form), not just one part of it.
    /// </summary>
    static string m_FillChq_strAmountHEB = "";
    static string m_FillChq_strDate = "";
    ////

    ////
    static public string strPrintLine {
      // The getters read the backing fields directly. Every public print call clears them first
      // through InitVars_Log, so while a print is running they can read as empty.
      get { return m_strPrintLine; }
    }
    static public string strImgPath {
      get { return m_strImgPath; }
    }
    static public string FillChq_strName {
      get { return m_FillChq_strName; }
    }
    static public string FillChq_strAmountNUM {
      get { return m_FillChq_strAmountNUM; }
    }
    static public string FillChq_strAmountHEB {
      get { return m_FillChq_strAmountHEB; }
    }
    static public string FillChq_strDate {
      get { return m_FillChq_strDate; }
    }



    /// Module-Construct:
    static VNext_PrinterML()
    {
      // Runs once, before the first use of any static member. It only clears the stored strings
      // through InitVars and logs; any exception is logged here, so it does not escape from the
      // type's initialisation.
      try
      {
        string strErrMsg;
        ////
        strErrMsg = "Start.";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "VNext_PrinterML", strErrMsg);
        ////
        // Init Module Vars:
        InitVars();
        ////
        strErrMsg = "End.";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "VNext_PrinterML", strErrMsg);
      }
      catch (Exception expGnrl)
      {
        string strErrMsg = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "VNext_PrinterML", strErrMsg);
      }
    } // Module - Construct.



    private static void InitVars()
    {
      // Only delegates to InitVars_Log, with a log line before and after.
      try
      {
        string strErrMsg;
        ////
        strErrMsg = "Start.";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "InitVars", strErrMsg);
        ////
        // Log:
        InitVars_Log();
        ////
        strErrMsg = "End.";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "InitVars", strErrMsg);
      }
      catch (Exception expGnrl)
      {
        string strErrMsg = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "InitVars", strErrMsg);
      }
    } // InitVars.



    /// <summary>
    /// Resets all six stored strings to empty. It is called from the static constructor, at the
    /// start of every public print method and again inside bPrintRaw, so after a failed print the
    /// getters read empty.
    /// </summary>
    private static void InitVars_Log()
    {
      try
      {
        string strErrMsg;
        ////
        strErrMsg = "Start.";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "InitVars_Log", strErrMsg);
        ////
        lock (m_lockGenAccess)
        {
          // All six are cleared in one locked block, so a reader that takes the same lock never
          // sees a mix of old and new values.
          m_strPrintLine = "";
          m_strImgPath = "";
          m_FillChq_strName = "";
          m_FillChq_strAmountNUM = "";
          m_FillChq_strAmountHEB = "";
          m_FillChq_strDate = "";
        }
        //
        strErrMsg = "End.";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "InitVars_Log", strErrMsg);
      }
      catch (Exception expGnrl)
      {
        string strErrMsg = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "InitVars_Log", strErrMsg);
      }
    } // InitVars_Log.



    /// <summary>
    /// Sets a single/specific parameter to the printer-driver (via common DLL Interface) of the selected device.
    /// </summary>
    /// <param name="dwDeviceID">Device ID.</param>
    /// <param name="eGroupID">Configuration Group-ID (Area index, or All).</param>
    /// <param name="eParamID">Parameter-ID.</param>
    /// <param name="objVal_IN">Parameter-value.</param>
    /// <returns>Operation status (true=success/false=error).</returns>
    private static bool bSetParam(uint                                 dwDeviceID,
                                  clsVXApi.PrinterML_GroupID           eGroupID,
                                  clsVXApi.PrinterML_ParamID           eParamID,
                                  object                               objVal_IN)
    {
      // Turns one managed value into an unmanaged buffer whose layout depends on eParamID, sends
      // it with clsVXApi.SetPrinterParam and frees the buffer. It returns false for a null value,
      // an unknown ID, an allocation problem, a failed driver call or any exception.
      try
      {
        bool   bRetVal;
        int    iVal = 0;
        int    iSize = 0;
        uint   uVal;
        int    iFntHeight;
        string strFntName = "";
        string strVal = "";
        // Weight values follow the comment: 700 for bold and 400 for normal, the only two this
        // method produces.
        uint   uFntWeight = 0;      // FW_BOLD = 700, FW_NORMAL = 400;
        IntPtr pdwData = IntPtr.Zero;
        // These placeholders are rebuilt under Init Vars below, and the Font case replaces them
        // with the caller's font.
        Font   fontPrinter = new Font("Arial", (float)(16), FontStyle.Regular);
        clsVXApi.LOGFONT fontPrinter_OS = new clsVXApi.LOGFONT();
        ////
        string strErrMsg;
        // Short failure tag that each case fills in and appends to its result log line.
        string strErrRsn = "";


        ////
        strErrMsg = "Start(DeviceID=" + dwDeviceID.ToString();
        strErrMsg = strErrMsg + ", GroupID=" + eGroupID.ToString();
        strErrMsg = strErrMsg + ", ParamID=" + eParamID.ToString();
        // The value is logged through ToString, so for a Font this shows its name, size and style.
        strErrMsg = strErrMsg + ", Data=" + (objVal_IN == null ? "NULL" : "\"" + objVal_IN.ToString() + "\"") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bSetParam", strErrMsg);
        ////
        // Init Vars:
        bRetVal = true;
        iVal = 0;
        iSize = 0;
        uVal = 0;
        // Defaults matching Arial 20 normal. They show up only in the Font case's log line, and
        // only when that case stops before reading the caller's font.
        iFntHeight = -(20);
        uFntWeight = 400; // FW_NORMAL = 400;
        strFntName = "";
        strVal = "";
        pdwData = IntPtr.Zero;
        fontPrinter = new Font("Arial", (float)(16), FontStyle.Regular);
        fontPrinter_OS = new clsVXApi.LOGFONT();


        if (objVal_IN == null)
        {
          // A null value is rejected before the switch, so no buffer is allocated and
          // SetPrinterParam is never called.
          bRetVal = false;
        }


        ///
        // Check Data Validity for input params:
        if (!bRetVal)
        {
          // Logged as a warning, and the method skips straight to its end log and returns false.
          strErrMsg = "Input-Vars Mismatch...";
          ////
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bSetParam", strErrMsg);
        }


        //
        // Marshall allocate data at unmanaged memory HGlobal + copy:
        if (bRetVal)
        {
          // Each case below allocates, fills, sends and logs on its own, leaving the shared
          // pointer pdwData for the single free step after the switch.
          strErrRsn = "";

          switch (eParamID)
          {
            ////
            case clsVXApi.PrinterML_ParamID.Enable:
            case clsVXApi.PrinterML_ParamID.TrailingEdge:
              // The value must be a boxed bool; anything else throws InvalidCastException into the
              // outer catch. True becomes 1 and false becomes 0, written as a 4-byte int.
              iVal = (bool)(objVal_IN) == true ? 1 : 0;
              // Marshal.SizeOf on an int gives 4, so for this case the guard below only checks a
              // fixed size.
              iSize = System.Runtime.InteropServices.Marshal.SizeOf(iVal);
              ////
              if (iSize <= 0)
              {
                // A zero or negative size skips allocation and the driver call; the log still
                // reports it.
                bRetVal = false;
                strErrRsn = "Data(Mngd)SizeTooSmall";
              }
              ////
              if (bRetVal)
              {
                // AllocHGlobal reports failure by throwing OutOfMemoryException, which the outer
                // catch turns into false. The zero check below covers a zero pointer.
                pdwData = System.Runtime.InteropServices.Marshal.AllocHGlobal(iSize);
                ////
                if (pdwData == IntPtr.Zero)
                {
                  bRetVal = false;
                  strErrRsn = "pData(Unmngd)=NULL";
                }
              }
              ////
              if (bRetVal)
              { 
                // WriteInt32 fills exactly the 4 bytes just allocated. The size sent with the
                // pointer tells the driver how many bytes to read.
                System.Runtime.InteropServices.Marshal.WriteInt32(pdwData, iVal);
                ////
                bRetVal = clsVXApi.SetPrinterParam(dwDeviceID, (uint)(eGroupID), (uint)(eParamID), pdwData, (uint)(iSize)); // And Send...
                ////
                if (!bRetVal)
                {
                  // Marks a driver refusal, as distinct from a local size or allocation problem.
                  strErrRsn = "CmdFailled";
                }
              }


              // The log line records the value, size and pointer whatever the outcome. On failure
              // it is written as a warning and ends with the reason tag.
              strErrMsg = "Set ParamID[En/TrlngEdge]<BOOL>: [DevID=" + dwDeviceID.ToString() + ",GrpID=" + eGroupID.ToString() + ",ParamID=" + eParamID.ToString() + "] - ";
              strErrMsg = strErrMsg + "[Data (ValMngd=0x" + iVal.ToString("X8");
              strErrMsg = strErrMsg + " , Size=" + iSize.ToString();
              strErrMsg = strErrMsg + " , pDataUnmngd=" + (pdwData == IntPtr.Zero ? "NULL" : "0x" + pdwData.ToString("X8"));
              strErrMsg = strErrMsg + ")] -> Res=" + (bRetVal ? "OK." : "Failure..." + strErrRsn + "...");
              ////
              PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                      PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bSetParam", strErrMsg);
              break;
            ////
            case clsVXApi.PrinterML_ParamID.Font:
              // A fresh structure per call. Its marshalled size, not a fixed number, decides how
              // much unmanaged memory is allocated.
              fontPrinter_OS = new clsVXApi.LOGFONT();
              // SizeOf on the structure instance gives its unmanaged layout size, which is also
              // the size sent to the driver.
              iSize = System.Runtime.InteropServices.Marshal.SizeOf(fontPrinter_OS);
              ////
              if (iSize <= 0)
              {
                bRetVal = false;
                strErrRsn = "Data(Mngd)SizeTooSmall";
              }
              ////
              if (bRetVal)
              {
                pdwData = System.Runtime.InteropServices.Marshal.AllocHGlobal(iSize);
                ////
                if (pdwData == IntPtr.Zero)
                {
                  bRetVal = false;
                  strErrRsn = "pData(Unmngd)=NULL";
                }
              }
              ////
              if (bRetVal)
              {
                // The value must be a System.Drawing.Font. Only its name, size and bold flag reach
                // the printer, so italic, underline and strikeout on the source font are not
                // carried over.
                fontPrinter = (Font)(objVal_IN);

                strFntName = fontPrinter.Name;
                // Size is truncated to an int before it is negated: Arial 20.5 becomes 20 and is
                // sent as -20, and a size below 1 becomes 0.
                iFntHeight = (int)(fontPrinter.Size) * (-1);
                // Bold maps to weight 700 and anything else to 400, so a semibold or light font
                // prints as normal.
                uFntWeight = (uint)((fontPrinter.Bold) ? 700 : 400); // FW_BOLD = 700; FW_NORMAL = 400;

                // Casting the negative int to uint keeps its bit pattern in an unchecked context,
                // so -20 is stored as 0xFFFFFFEC.
                fontPrinter_OS.lfHeight = (uint)iFntHeight;
                fontPrinter_OS.lfWidth = (uint)0;
                fontPrinter_OS.lfEscapement = (uint)0;
                fontPrinter_OS.lfOrientation = (uint)0;
                fontPrinter_OS.lfWeight = uFntWeight;
                fontPrinter_OS.lfItalic = (byte)0;
                fontPrinter_OS.lfUnderline = (byte)0;
                fontPrinter_OS.lfStrikeOut = (byte)0;
                // Character set 177 is used for every font, whatever the face name. The remaining
                // byte fields are fixed constants sent unchanged.
                fontPrinter_OS.lfCharSet = (byte)177; // HEBREW_CHARSET = 177;
                fontPrinter_OS.lfOutPrecision = (byte)3;
                fontPrinter_OS.lfClipPrecision = (byte)2;
                fontPrinter_OS.lfQuality = (byte)1;
                fontPrinter_OS.lfPitchAndFamily = (byte)49;
                // The face name is copied straight from the Font, so a font that is not installed
                // is still passed on by name.
                fontPrinter_OS.lfFaceName = strFntName;
                // Copies the filled structure into the allocated buffer in its marshalled layout
                // before the buffer is sent.
                System.Runtime.InteropServices.Marshal.StructureToPtr(fontPrinter_OS, pdwData, true);
                ////
                bRetVal = clsVXApi.SetPrinterParam(dwDeviceID, (uint)(eGroupID), (uint)(eParamID), pdwData, (uint)(iSize)); // And Send...
                ////
                if (!bRetVal)
                {
                  strErrRsn = "CmdFailled";
                }
              }


              strErrMsg = "Set ParamID[Font]<LOGFONT>: [DevID=" + dwDeviceID.ToString() + ",GrpID=" + eGroupID.ToString() + ",ParamID=" + eParamID.ToString() + "] - ";
              // Logs the name, the negative height, whether the font is bold and its weight; e.g.
              // "Arial"(-20)-Bold(Weight 700).
              strErrMsg = strErrMsg + "[Data (ValMngd=\"" + strFntName + "\"(" + iFntHeight.ToString("N0") + ")-" + (fontPrinter.Bold ? "Bold" : "Normal") + "(Weight " + uFntWeight.ToString() + ")";
              strErrMsg = strErrMsg + " , Size=" + iSize.ToString();
              strErrMsg = strErrMsg + " , pDataUnmngd=" + (pdwData == IntPtr.Zero ? "NULL" : "0x" + pdwData.ToString("X8"));
              strErrMsg = strErrMsg + ")] -> Res=" + (bRetVal ? "OK." : "Failure..." + strErrRsn + "...");
              ////
              PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                      PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bSetParam", strErrMsg);
              break;
            ////
            case clsVXApi.PrinterML_ParamID.Text:
            case clsVXApi.PrinterML_ParamID.Image:
              // The value must be a string; any other type throws into the outer catch. A null
              // never reaches here because it was rejected earlier.
              strVal = (string)(objVal_IN);
              ////
              // Empty text is normalized to a space:
              iSize = strVal.Length;
              // Empty text is sent as a single space with size 0. Non-empty text is sent with its
              // character count, which leaves out the terminating null that StringToHGlobalAnsi
              // appends; for "AB" the size is 2.
              if (iSize <= 0)
              {
                strVal = " ";
                iSize = 0;
                //
                strErrMsg = "Text was normalized to \" \" (Space).";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "VNext_PrinterML", "bSetParam", strErrMsg);
              }
              ////
              if (bRetVal)
              {
                // StringToHGlobalAnsi converts the text to the system ANSI code page in a newly
                // allocated, null-terminated buffer. Characters that code page cannot represent
                // are not kept as they are.
                pdwData = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(strVal); // Marshal String with NULL-Terminate & Allocate on unmanaged HGlobal.
                ////
                if (pdwData == IntPtr.Zero)
                {
                  bRetVal = false;
                  strErrRsn = "pData(Unmngd)=NULL";
                }
              }
              ////
              if (bRetVal)
              {
                // Text and image-path buffers are sent the same way; the parameter ID alone tells
                // the driver which one it is.
                bRetVal = clsVXApi.SetPrinterParam(dwDeviceID, (uint)(eGroupID), (uint)(eParamID), pdwData, (uint)(iSize)); // And Send...
                ////
                if (!bRetVal)
                {
                  strErrRsn = "CmdFailled";
                }
              }


              strErrMsg = "Set ParamID[Text/Img]<Char*>: [DevID=" + dwDeviceID.ToString() + ",GrpID=" + eGroupID.ToString() + ",ParamID=" + eParamID.ToString() + "] - ";
              // The log shows the string as sent, so a text that was empty appears here as a
              // single space.
              strErrMsg = strErrMsg + "[Data (ValMngd=\"" + strVal + "\"";
              strErrMsg = strErrMsg + " , Size=" + iSize.ToString();
              strErrMsg = strErrMsg + " , pDataUnmngd=" + (pdwData == IntPtr.Zero ? "NULL" : "0x" + pdwData.ToString("X8"));
              strErrMsg = strErrMsg + ")] -> Res=" + (bRetVal ? "OK." : "Failure..." + strErrRsn + "...");
              ////
              PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                      PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bSetParam", strErrMsg);
              break;
            ////
            case clsVXApi.PrinterML_ParamID.TextPosition:
            case clsVXApi.PrinterML_ParamID.ImageSrcType:
            case clsVXApi.PrinterML_ParamID.ImagePosition:
            case clsVXApi.PrinterML_ParamID.PrintQuality:
              // Convert.ToUInt32 accepts any IConvertible value, including the uint fields and the
              // image-source enum that bPrintRaw passes. A negative or too-large number throws
              // OverflowException into the outer catch.
              uVal = (uint)(Convert.ToUInt32(objVal_IN));
              // Four bytes for a uint, the same buffer size as the bool case.
              iSize = System.Runtime.InteropServices.Marshal.SizeOf(uVal);
              ////
              if (iSize <= 0)
              {
                bRetVal = false;
                strErrRsn = "Data(Mngd)SizeTooSmall";
              }
              ////
              if (bRetVal)
              {
                pdwData = System.Runtime.InteropServices.Marshal.AllocHGlobal(iSize);
                ////
                if (pdwData == IntPtr.Zero)
                {
                  bRetVal = false;
                  strErrRsn = "pData(Unmngd)=NULL";
                }
              }
              ////
              if (bRetVal)
              {
                // Written through an int cast that keeps the bit pattern, so values above
                // int.MaxValue arrive unchanged; 0xFFFFFFFF is written as -1.
                System.Runtime.InteropServices.Marshal.WriteInt32(pdwData, (int)(uVal));
                ////
                bRetVal = clsVXApi.SetPrinterParam(dwDeviceID, (uint)(eGroupID), (uint)(eParamID), pdwData, (uint)(iSize)); // And Send...
                ////
                if (!bRetVal)
                {
                  strErrRsn = "CmdFailled";
                }
              }


              // One shared log label for all four 32-bit parameters; the ParamID in the line tells
              // them apart.
              strErrMsg = "Set ParamID[TextPos/ImgPos/PrintQlty/ImgSrcTyp]<UInt32>: [DevID=" + dwDeviceID.ToString() + ",GrpID=" + eGroupID.ToString() + ",ParamID=" + eParamID.ToString() + "] - ";
              strErrMsg = strErrMsg + "[Data (ValMngd=0x" + uVal.ToString("X8");
              strErrMsg = strErrMsg + " , Size=" + iSize.ToString();
              strErrMsg = strErrMsg + " , pDataUnmngd=" + (pdwData == IntPtr.Zero ? "NULL" : "0x" + pdwData.ToString("X8"));
              strErrMsg = strErrMsg + ")] -> Res=" + (bRetVal ? "OK." : "Failure..." + strErrRsn + "...");
              ////
              PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                      PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bSetParam", strErrMsg);
              break;
            ////
            case clsVXApi.PrinterML_ParamID.Done:
              // Done carries no data: a null pointer and size 0 are sent, so nothing is allocated
              // and the free step below is skipped.
              bRetVal = clsVXApi.SetPrinterParam(dwDeviceID, (uint)(eGroupID), (uint)(eParamID), IntPtr.Zero, 0); // And Send...
              ////
              strErrMsg = "ParamID[Done]: Res=" + (bRetVal ? "OK." : "Failure...");
              ////
              PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                      PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bSetParam", strErrMsg);
              break;
            ////
            default:
              // Any other ID is logged and returns false without contacting the driver.
              bRetVal = false;
              strErrMsg = "ParamID[???]: Res=Failure...(Unknown Param-ID)...";
              ////
              PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                      "VNext_PrinterML", "bSetParam", strErrMsg);
              break;
          } // End of switch(eParamID).


          ///
          // HGlobal-Memory Free:
          strErrMsg = "HGlobal-Memory Free: Pre...";
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bSetParam", strErrMsg);
          strErrMsg = "HGlobal-Memory Free: ";
          // The single free point for every case. Cases that never allocated, and Done, leave
          // pdwData at IntPtr.Zero and skip FreeHGlobal.
          if (pdwData != IntPtr.Zero)
          {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(pdwData);
            // The pointer value is logged after it has been freed, only as a trace; it is not used
            // again.
            strErrMsg = strErrMsg + "Done(pData=0x" + pdwData.ToString("X8") + ").";
          }
          else
          {
            strErrMsg = strErrMsg + "Bypass(NULL)...";
          }
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bSetParam", strErrMsg);
        } // Marshall allocate data at unmanaged memory (HGlobal) + copy & Set/Send via Common DLL.


        ////
        strErrMsg = "End(" + (bRetVal ? "OK)." : "Error)...");
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bSetParam", strErrMsg);
        // True only if the selected case completed its send.
        return bRetVal;
      }
      catch (Exception expGnrl)
      {
        string strErrMsg = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bSetParam", strErrMsg);
        // Exceptions, including bad casts of objVal_IN, come back as false and are not rethrown.
        return false;
      }
    } // bSetParam(...).



    /// <summary>
    /// Raw Print, via 4-Areas of MetaData (MetaLayers):
    /// 0/1/2/3. (each one with: bool Enable, bool Trailling-Edge, Font, string Text, uint Text-Pos-H, string Img-Path, uint Img-Pos-H, uint Print-Quality).
    /// </summary>
    /// <param name="dwDeviceID">Device ID.</param>
    /// <param name="sParams">See struct definition.</param>
    /// <returns>Operation status (true=success/false=error).</returns>
    private static bool bPrintRaw(uint                dwDeviceID,
                                  PrinterML_Params    sParams)
    {
      // Sends the whole four-area set in a fixed order. For each area 0 to 3 it sends Enable,
      // TrailingEdge, Font, TextPosition, ImageSrcType, ImagePosition, PrintQuality, Text and
      // Image, then one Done for group All. It fails if no area is enabled or any single send
      // fails, and one failure does not stop the rest being sent.
      try
      {
        bool bRetVal;
        // Collects the results of all the sends; one false anywhere makes the whole print report
        // failure.
        bool bStepStatus;
        int  ixArea;
        ////
        string strErrMsg;
        // Used below as scratch space for the trimmed text and image path, not as an error reason.
        string strErrRsn = "";


        ////
        strErrMsg = "Start(DevID=" + dwDeviceID.ToString() + " , Params=\n" + sParams.ToString() + ").";
        // The whole parameter set is logged through PrinterML_Params.ToString before anything is
        // sent.
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bPrintRaw", strErrMsg);
        ////
        // Init Vars:
        bRetVal = true;
        strErrMsg = "";
        // Clears the stored last-print strings once more. The public callers store new values only
        // after this method returns true.
        InitVars_Log();


        ////
        // Check Data Validity for input params:
        if (!sParams.sArea[0].bEnable & !sParams.sArea[1].bEnable & !sParams.sArea[2].bEnable & !sParams.sArea[3].bEnable)
        {
          // The non-short-circuit & evaluates all four flags. Only a set with every area disabled
          // is rejected, and then nothing is sent to the printer.
          bRetVal = false;
        }

        ///
        if (!bRetVal)
        {
          // An all-disabled set is logged as a warning, and the method returns false without
          // sending Done.
          strErrMsg = "Input-Params Mismatch...";
          ////
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bPrintRaw", strErrMsg);
        }

        ////
        if (bRetVal)
        {
          bStepStatus = true;
          // Disabled areas are sent too, with whatever values they hold, so the driver receives
          // the full state of all four areas every time.
          for (ixArea = 0; ixArea < 4; ixArea++) // Areas x4 (x0/x1/x2/x3).
          {
            // Set Params:
            bStepStatus &= bSetParam(dwDeviceID, (clsVXApi.PrinterML_GroupID)(ixArea), clsVXApi.PrinterML_ParamID.Enable, (object)sParams.sArea[ixArea].bEnable);
            // &= always calls bSetParam, so later parameters are still sent after an earlier one
            // fails; the flag only records that something failed.
            bStepStatus &= bSetParam(dwDeviceID, (clsVXApi.PrinterML_GroupID)(ixArea), clsVXApi.PrinterML_ParamID.TrailingEdge, (object)sParams.sArea[ixArea].bTraillingEdge);
            bStepStatus &= bSetParam(dwDeviceID, (clsVXApi.PrinterML_GroupID)(ixArea), clsVXApi.PrinterML_ParamID.Font, (object)sParams.sArea[ixArea].fontPrinter);
            bStepStatus &= bSetParam(dwDeviceID, (clsVXApi.PrinterML_GroupID)(ixArea), clsVXApi.PrinterML_ParamID.TextPosition, (object)sParams.sArea[ixArea].dwTextPos);
            // The image source type is set to file for every area, including areas that have no
            // image path.
            bStepStatus &= bSetParam(dwDeviceID, (clsVXApi.PrinterML_GroupID)(ixArea), clsVXApi.PrinterML_ParamID.ImageSrcType, (object)(clsVXApi.PImgSrcType.PRT_SRC_FILE));
            bStepStatus &= bSetParam(dwDeviceID, (clsVXApi.PrinterML_GroupID)(ixArea), clsVXApi.PrinterML_ParamID.ImagePosition, (object)sParams.sArea[ixArea].dwImgPos);
            bStepStatus &= bSetParam(dwDeviceID, (clsVXApi.PrinterML_GroupID)(ixArea), clsVXApi.PrinterML_ParamID.PrintQuality, (object)sParams.sArea[ixArea].dwQuality);
            //// //// //// ////
            strErrRsn = sParams.sArea[ixArea].strText;
            strErrRsn = (string.IsNullOrEmpty(strErrRsn)) ? "" : strErrRsn.Trim();
            bStepStatus &= bSetParam(dwDeviceID, (clsVXApi.PrinterML_GroupID)(ixArea), clsVXApi.PrinterML_ParamID.Text, strErrRsn);
            //// //// //// ////
            strErrRsn = sParams.sArea[ixArea].strImgPath;
            // The image path is trimmed the same way, and an empty path is likewise sent as one
            // space with size 0.
            strErrRsn = (string.IsNullOrEmpty(strErrRsn)) ? "" : strErrRsn.Trim();
            bStepStatus &= bSetParam(dwDeviceID, (clsVXApi.PrinterML_GroupID)(ixArea), clsVXApi.PrinterML_ParamID.Image, strErrRsn);
          } // for(ixArea).
          // Set Done:
          bStepStatus &= bSetParam(dwDeviceID, clsVXApi.PrinterML_GroupID.All, clsVXApi.PrinterML_ParamID.Done, (object)0);


          ///
          bRetVal &= bStepStatus;
        } // if(bRetVal).


        ///
        strErrMsg = "End(" + (bRetVal ? "OK" : "Error") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bPrintRaw", strErrMsg);
        // True only when at least one area was enabled and every send, including Done, succeeded.
        return bRetVal;
      }
      catch (Exception expGnrl)
      {
        string strErrMsg = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bPrintRaw", strErrMsg);
        // Any exception, such as sArea being null in a default-constructed set, ends here as
        // false.
        return false;
      }
    } // bPrintRaw(...).



    /// <summary>
    /// Builds the cheque amount line from a numeric string. sclsCMPrint.bConvertStrNums2StrHeb
    /// fills two text forms, which are joined with a prefix and a computed gap, and a font size is
    /// chosen from the joined length. Both ref outputs are reset first (size 30, empty line) and
    /// overwritten only on success, so a failure leaves 30 and an empty line.
    /// </summary>
    private static bool bBuildPrintLine_Amount(string  strAmountNUM,
                                               ref float fFontSize,
                                               ref string strPrintLine)
    {
      string strErrMsg;
      // Starts false and is set by the converter's result, so an input that fails the first check
      // returns false without calling it.
      bool   bRetVal = false;
      ////
      try
      {
        ////
        strErrMsg = "Start(Amount=" + (string.IsNullOrWhiteSpace(strAmountNUM) ? "Empty" : "\"" + strAmountNUM + "\"") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bBuildPrintLine_Amount", strErrMsg);
        ////
        // Init Vars:
        bool bInputVarsOK = true;
        ////
        bool bAmountNewOK = false;
        // Both converted forms must be non-blank for the amount to count as built.
        bool bAmountHebOK = false;
        bool bAmountTotalOK = false;
        ////
        int iGapsCnt = 0;
        int iTotalChqLen = 0;
        int iAmountNewLen = 0;
        int iAmountHebLen = 0;
        ////
        float fFontSize_PrinterLine = (float)(30);
        // Length limits: a line of up to 85 characters prints at 30, up to 100 at 25, up to 140 at
        // 20, and a longer line is rejected.
        int iPrintLineLen_Thr1 = 85;
        int iPrintLineLenThr2 = 100;
        int iPrintLineLen_Thr3 = 140;
        // Bounds of the size range; the middle size 25 is written as a literal below.
        float fFontSize_Min = (float)(20);
        float fFontSize_Max = (float)(30);
        ////
        fFontSize = fFontSize_PrinterLine;
        string strPrintLine_AmountNum = "";
        string strPrintLine_Fill = "";
        string strPrintLine_Fill_AmountNew = "";
        string strPrintLine_Fill_AmountHeb = "";
        // The caller's line is emptied here, before any check, so every failure path returns an
        // empty string.
        strPrintLine = "";
        string strPrintLine_Fill_TempGaps = "";
        // Output buffers for the converter: one receives the form the log calls New and the other
        // the form it calls Heb.
        StringBuilder stbrPrintLine_Amount_New = new StringBuilder();
        StringBuilder stbrPrintLine_Amount_Heb = new StringBuilder();
        ////


        ////
        strErrMsg = "";
        ////
        strPrintLine_AmountNum = (string.IsNullOrWhiteSpace(strAmountNUM)) ? "" : strAmountNUM.Trim();


        // // // // // // // // // // // // // // // //
        // Amount (Phase 1): Total Amount String:   //
        ///

        ////
        // Check Data Validity for input params:
        if (string.IsNullOrWhiteSpace(strPrintLine_AmountNum))
        {
          // Null or whitespace-only input was turned into an empty string just above, so it fails
          // here and the converter is never called.
          bInputVarsOK = false;
          strErrMsg = "Empty AmountNUM-String";
        }

        ////
        if (!bInputVarsOK)
        {
          strErrMsg = "Input-Params Mismatch (" + strErrMsg + ")...";
          ////
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bBuildPrintLine_Amount", strErrMsg);
        }


        ////
        if (bInputVarsOK)
        {
          // Clean Prev Versions:
          stbrPrintLine_Amount_New.Remove(0, stbrPrintLine_Amount_New.Length);
          // Both builders are cleared before the conversion so that only this call's output is
          // read afterwards.
          stbrPrintLine_Amount_Heb.Remove(0, stbrPrintLine_Amount_Heb.Length);


          //
          // Calc NewAmount, Heb-Amount (for Cheque Printing):
          {
            // The converter is called while holding sclsCMPrint's own public lock, which keeps it
            // from running at the same time as other code holding that lock.
            lock (sclsCMPrint.m_lockGenAccess)
            {
              // Success needs the converter's own result to be true and both outputs to be
              // non-blank after trimming.
              bRetVal = sclsCMPrint.bConvertStrNums2StrHeb(true, strPrintLine_AmountNum, stbrPrintLine_Amount_Heb, stbrPrintLine_Amount_New);
            }


            // // //
            if (bRetVal)
            {
              strPrintLine_Fill_AmountNew = (stbrPrintLine_Amount_New == null) ? "" : stbrPrintLine_Amount_New.ToString().Trim();
              strPrintLine_Fill_AmountHeb = (stbrPrintLine_Amount_Heb == null) ? "" : stbrPrintLine_Amount_Heb.ToString().Trim();
              //
              bAmountNewOK = !(string.IsNullOrWhiteSpace(strPrintLine_Fill_AmountNew));
              // Each form is judged after trimming, so a form made only of spaces counts as
              // missing.
              bAmountHebOK = !(string.IsNullOrWhiteSpace(strPrintLine_Fill_AmountHeb));
              ////
              bAmountTotalOK = bAmountNewOK & bAmountHebOK;
              if (!bAmountTotalOK)
              {
                // A true result from the converter with one blank form is still treated as
                // failure.
                bRetVal = false;
              }
            }
            //
            strErrMsg = "Calc Amount(New & Heb) Strings: " + (bRetVal ? "OK - " : "Failure...");
            strErrMsg = strErrMsg + "([Total]<" + (bAmountTotalOK?"":"Non") + "Valid> , [Num]:\"" + strPrintLine_AmountNum;
            strErrMsg = strErrMsg + "\", [New]<" + (bAmountNewOK?"":"Non") + "Valid>:\"" + strPrintLine_Fill_AmountNew;
            strErrMsg = strErrMsg + "\", [Heb]<" + (bAmountHebOK?"":"Non") + "Valid>:\"" + strPrintLine_Fill_AmountHeb + "\"]).";
            PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                    PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bFillChq", strErrMsg);
          }


          //
          // Fill Lines - Phase 1 (padding):
          if (bRetVal)
          {
            // A fixed two-character prefix, one character followed by a space, starts every amount
            // line and counts toward its length.
            string strPrintLine_Prefix = "י ";
            ////
            strPrintLine_Fill_TempGaps = " ";
            iAmountNewLen = strPrintLine_Fill_AmountNew.Length;
            // The gap narrows as the first form grows: below 50 characters it is (51 - length) * 7
            // / 10 in integer arithmetic, and at 50 or more it is 4. A 21-character form gives (30
            // * 7) / 10 = 21 spaces, a 49-character form gives 1. PadRight never shortens the
            // one-space seed, so the gap is at least one space.
            iAmountHebLen = strPrintLine_Fill_AmountHeb.Length;

            ////
            iGapsCnt = (iAmountNewLen >= 50)
                       ? 4
                       : (51 - iAmountNewLen) * 7 / 10;
            //
            strPrintLine_Fill_TempGaps = strPrintLine_Fill_TempGaps.PadRight(iGapsCnt, ' ');
            ////
            strPrintLine_Fill = strPrintLine_Prefix + strPrintLine_Fill_AmountNew + strPrintLine_Fill_TempGaps + strPrintLine_Fill_AmountHeb;
            // Total length is 2 for the prefix plus the first form, the gap and the second form.
            // For example 2 + 21 + 21 + 40 = 84, within the first limit.
            iTotalChqLen = strPrintLine_Fill.Length;
            //
            if (iTotalChqLen > iPrintLineLen_Thr3)
            {
              // A line longer than 140 characters fails the build, and no size is chosen.
              bRetVal = false;
            }
              

            ////
            strErrMsg = "Set Print-Line (Phase1) " + (bRetVal ? "OK - " : "Failure...");
            strErrMsg = strErrMsg + "(Len: Total[" + iTotalChqLen.ToString("N0") + "],AmntNew[" + iAmountNewLen.ToString("N0");
            strErrMsg = strErrMsg + "],Gap[" + strPrintLine_Fill_TempGaps.Length.ToString("N0") + "],Heb[" + iAmountHebLen.ToString("N0") + "]) , ";
            strErrMsg = strErrMsg + "(Thr1=" + iPrintLineLen_Thr1.ToString("N0") + ", Thr2=" + iPrintLineLenThr2.ToString("N0");
            strErrMsg = strErrMsg + ", Thr3=" + iPrintLineLen_Thr3.ToString("N0") + ") , ";
            // The finished line is logged between quotes, so the leading and trailing spaces in
            // the gap stay visible.
            strErrMsg = strErrMsg + "\"" + strPrintLine_Fill + "\".";
            ////
            PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                    PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bFillChq", strErrMsg);
          }


          //
          // Font-Size Calculation, based on Print-Line length & thresholds:
          if (bRetVal)
          {
            // Picks the size from the same length: 84 gives 30, 95 gives 25 and 120 gives 20.
            if (iTotalChqLen <= iPrintLineLen_Thr1)
            {
              fFontSize_PrinterLine = fFontSize_Max;
            }
            else if (iTotalChqLen <= iPrintLineLenThr2)
            {
              // Middle size for lines of 86 to 100 characters.
              fFontSize_PrinterLine = (float)(25);
            }
            else // => (iTotalChqLen > iPrintLineLenThr2) && (iTotalChqLen <= iPrintLineLen_Thr3(140))
            {
              // Lines of 101 to 140 characters print at the minimum size.
              fFontSize_PrinterLine = fFontSize_Min; // This value = 20.
            }
            ////
            strErrMsg = "Font-Size(Phase1) is " + fFontSize_PrinterLine.ToString() + " (PrintLine_Len=" + iTotalChqLen.ToString("N0");
            strErrMsg = strErrMsg + ", Thr1=" + iPrintLineLen_Thr1.ToString("N0") + ", Thr2=" + iPrintLineLenThr2.ToString("N0") + ").";
            ////
            PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "VNext_PrinterML", "bBuildPrintLine_Amount", strErrMsg);
          }
        } // if(bInputVarsOK).



        //
        // Final Results Return (2 Params):
        if (bRetVal)
        {
          // Both outputs are written only here, after every step has succeeded.
          fFontSize = fFontSize_PrinterLine;
          strPrintLine = strPrintLine_Fill;
        }

        ///
        strErrMsg = "End(" + (bRetVal ? "OK" : "Error") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bBuildPrintLine_Amount", strErrMsg);
        // The bool return and the two ref values go together: when it returns false, the caller
        // sees size 30 and an empty line.
        return (bRetVal);
      }
      catch (Exception expGnrl)
      {
        string strExpMsg = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bBuildPrintLine_Amount", strExpMsg);
        // On an exception the ref outputs keep whatever was already assigned, normally 30 and an
        // empty line from the reset at the start.
        return false;
      }
    } // bBuildPrintLine_Amount(...)



    /// <summary>
    /// Counts lines as the number of pieces Split('\n') produces: "a\nb" gives 2, and a trailing
    /// newline adds an empty piece, so "a\n" also gives 2. A '\r' is not a separator and stays
    /// inside the pieces.
    /// </summary>
    private static int iGetNofPrintLines(string strPrintLine)
    {
      bool bRetVal;
      int iNofLines;
      ////
      string strErrMsg;
      ////
      try
      {
        ////
        strErrMsg = "Start(" + (string.IsNullOrWhiteSpace(strPrintLine) ? "Empty" : "\"" + strPrintLine + "\"") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "iGetNofPrintLines", strErrMsg);
        ////
        // Init Vars:
        bRetVal = true;
        // Stays 0 for null, empty or whitespace-only text.
        iNofLines = 0;
        strErrMsg = "";


        ////
        // Check Data Validity for input params:
        if (string.IsNullOrWhiteSpace(strPrintLine))
        {
          // Whitespace-only text counts as no lines, not as one blank line.
          bRetVal = false;
        }

        ////
        if (!bRetVal)
        {
          strErrMsg = "Input-Params Mismatch...";
          ////
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "iGetNofPrintLines", strErrMsg);
        }


        ////
        if (bRetVal)
        {
          // Lines-Split:
          char[] delimNewLine_Chars = {'\n'};
          ////
          iNofLines = strPrintLine.Split(delimNewLine_Chars).Length;
          ////
          strErrMsg = "Nof-Lines is " + iNofLines.ToString("N0") + ".";
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "iGetNofPrintLines", strErrMsg);
        }


        ////
        strErrMsg = "End(" + (bRetVal ? "OK) - " : "Error)...") + iNofLines.ToString("N0") + " Lines.";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "iGetNofPrintLines", strErrMsg);
        // Returns 0 for blank text; callers treat 0 as no usable text.
        return (iNofLines);
      }
      catch (Exception expGnrl)
      {
        string strErrMsg1 = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "iGetNofPrintLines", strErrMsg1);
        // -1 marks an exception. Callers check for a count of 0 or less, so -1 is rejected the
        // same way as blank text.
        return (-1);
      }
    } // iGetNofPrintLines(...).



    private static bool bSplitPrintLineToMLAreas(string   strPrintLine,
                                                 ref string strPrintLine_A1,
                                                 ref string strPrintLine_A2,
                                                 ref string strPrintLine_A3)
    {
      // Four lines each for the first two blocks. The third takes the rest, at most two, because
      // more than ten lines are rejected.
      const int cNofLn_A01 = 4;
      const int cNofLn_A02 = 4;
      ////
      bool bRetVal;
      int iNofLines;
      string strLines_A1;
      string strLines_A2;
      string strLines_A3;
      ////
      string strErrMsg;
      ////
      try
      {
        ////
        strErrMsg = "Start(" + (string.IsNullOrWhiteSpace(strPrintLine) ? "Empty" : "\"" + strPrintLine + "\"") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bSplitPrintLineToMLAreas", strErrMsg);
        ////
        // Init Vars:
        bRetVal = true;
        strLines_A1 = "";
        strLines_A2 = "";
        strLines_A3 = "";
        iNofLines = 0;
        // Counts the pieces as they are handed out, and the count is logged after the loop.
        int iLine = 0;
        ///
        strErrMsg = "";


        ////
        // Check Data Validity for input params:
        if (string.IsNullOrWhiteSpace(strPrintLine))
        {
          // Blank input fails before the lines are counted.
          bRetVal = false;
        }

        ////
        if (!bRetVal)
        {
          strErrMsg = "Input-Vars Mismatch...";
          ////
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bSplitPrintLineToMLAreas", strErrMsg);
        }


        ////
        if (bRetVal)
        {
          // A line count outside 1 to 10 fails, including the -1 that iGetNofPrintLines returns on
          // an exception.
          iNofLines = iGetNofPrintLines(strPrintLine);
          ////
          if ((iNofLines <= 0) || (iNofLines > 10))
          {
            bRetVal = false;
            ////
            strErrMsg = "Wrong Nof-PrintLines (" + iNofLines.ToString("N0") + " / [N<=0] or [N>10])...";
            PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "VNext_PrinterML", "bSplitPrintLineToMLAreas", strErrMsg);
          }
        }


        ////
        // Prepare Areas Text:
        if (bRetVal && (iNofLines <= cNofLn_A01))
        {
          // Short text is kept exactly as given, line breaks included, and the other two blocks
          // stay empty.
          strLines_A1 = strPrintLine;
          ////
          strErrMsg = "PrintLine to A1 as is (<= 4 Lines) - \"" + strLines_A1 + "\".";
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bSplitPrintLineToMLAreas", strErrMsg);
        }
        else if (bRetVal && (iNofLines > cNofLn_A01))
        {
          char[] delimNewLine_Chars = {'\n'};
          iLine = 0;
          // With six lines L1 to L6, A1 gets L1 to L4 and A2 gets L5 and L6, each followed by
          // '\n', and A3 stays empty.
          foreach (string line1 in strPrintLine.Split(delimNewLine_Chars))
          {
            ////
            // Lines-Allocate:
            if (iLine < cNofLn_A01)  // A01_Last
            {
              // Text (1..4 Lines)
              strLines_A1 += line1;
              // A separator is added after every line, and the last one is trimmed off below.
              strLines_A1 += "\n";
            }
            else if (iLine < (cNofLn_A01 + cNofLn_A02)) // A02_Last
            {
              // Text (1..4 Lines)
              strLines_A2 += line1;
              strLines_A2 += "\n";
            }
            else // A03_Last
            {
              // Text (1..2 Lines)
              strLines_A3 += line1;
              strLines_A3 += "\n";
            }
            ////
            iLine++;
          } // foreach(line1 delim).
          ////
          if (!string.IsNullOrWhiteSpace(strLines_A1))
          {
            // TrimEnd removes every trailing '\n', both the separator after the last line and any
            // empty lines at the end of the block. A block of only empty lines counts as
            // whitespace and keeps its newlines.
            strLines_A1 = strLines_A1.TrimEnd('\n');
          }
          if (!string.IsNullOrWhiteSpace(strLines_A2))
          {
            strLines_A2 = strLines_A2.TrimEnd('\n');
          }
          if (!string.IsNullOrWhiteSpace(strLines_A3))
          {
            strLines_A3 = strLines_A3.TrimEnd('\n');
          }
          ////
          strErrMsg = "Prepared Areas (" + iLine.ToString("N0") + " Lines) - A1=" + (string.IsNullOrWhiteSpace(strLines_A1) ? "Empty" : "\"" + strLines_A1 + "\"");
          strErrMsg = strErrMsg + ", A2=" + (string.IsNullOrWhiteSpace(strLines_A2) ? "Empty" : "\"" + strLines_A2 + "\"");
          strErrMsg = strErrMsg + ", A3=" + (string.IsNullOrWhiteSpace(strLines_A3) ? "Empty" : "\"" + strLines_A3 + "\"") + ".";
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bSplitPrintLineToMLAreas", strErrMsg);
        }


        ///
        // Final Results Return (3 x Out-Params):
        if (bRetVal)
        {
          // Only a successful split overwrites the caller's strings.
          strPrintLine_A1 = strLines_A1;
          strPrintLine_A2 = strLines_A2;
          strPrintLine_A3 = strLines_A3;
        }

        ///
        string strTmp1 = (string.IsNullOrWhiteSpace(strPrintLine_A1) ? "Empty" : "\"" + strPrintLine_A1 + "\"");
        string strTmp2 = (string.IsNullOrWhiteSpace(strPrintLine_A2) ? "Empty" : "\"" + strPrintLine_A2 + "\"");
        string strTmp3 = (string.IsNullOrWhiteSpace(strPrintLine_A3) ? "Empty" : "\"" + strPrintLine_A3 + "\"");
        ////
        strErrMsg = "End(" + (bRetVal ? "OK) - A1(" + strTmp1 + "), A2(" + strTmp2 + "), A3(" + strTmp3 + ")." : "Error)...");
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bSplitPrintLineToMLAreas", strErrMsg);
        // Callers recount each block with iGetNofPrintLines after this returns.
        return (bRetVal);
      }
      catch (Exception expGnrl)
      {
        string strErrMsg1 = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bSplitPrintLineToMLAreas", strErrMsg1);
        return false;
      }
    } // bSplitPrintLineToMLAreas(...).



    /// <summary>
    /// Maps a line count to a font size. One line gives 30 (25 for the small block), two lines give
    /// 25 (20 for the small block), and three or more lines, blank text or an exception give 20.
    /// Every call in this class passes false for bSmallBlockSize.
    /// </summary>
    private static int iGetFontSize(string strPrintLine, bool bSmallBlockSize)
    {
      bool bRetVal;
      int iNofLines;
      int iFontSize = 20;
      ////
      string strErrMsg;
      ////
      try
      {
        ////
        strErrMsg = "Start(" + (string.IsNullOrWhiteSpace(strPrintLine) ? "Empty" : "\"" + strPrintLine + "\"");
        strErrMsg = strErrMsg + ", Block-Size " + (bSmallBlockSize ? "2" : "4") + "-Lines).";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "iGetFontSize", strErrMsg);
        ////
        // Init Vars:
        bRetVal = true;
        iNofLines = 0;
        // Blank text returns this size, the same as three or more lines.
        iFontSize = 20;
        strErrMsg = "";


        ////
        // Check Data Validity for input params:
        if (string.IsNullOrWhiteSpace(strPrintLine))
        {
          bRetVal = false;
        }

        ////
        if (!bRetVal)
        {
          strErrMsg = "Input-Params Mismatch...";
          ////
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "iGetFontSize", strErrMsg);
        }


        ////
        if (bRetVal)
        {
          // A -1 from iGetNofPrintLines falls into the default branch, like any count above two.
          iNofLines = iGetNofPrintLines(strPrintLine);
          ////
          switch (iNofLines)
          {
            case 1:
              // A single line gets the largest size.
              iFontSize = ((bSmallBlockSize) ? 25 : 30);
              break;
            case 2:
              iFontSize = ((bSmallBlockSize) ? 20 : 25);
              break;
            default:
              iFontSize = 20;
              break;
          } // End of switch(iNofLines).
          ////
          strErrMsg = "Font-Size is " + iFontSize.ToString() + " (" + iNofLines.ToString("N0") + " Lines).";
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "iGetFontSize", strErrMsg);
        }


        ////
        strErrMsg = "End(" + iFontSize.ToString() + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "iGetFontSize", strErrMsg);
        return (iFontSize);
      }
      catch (Exception expGnrl)
      {
        string strErrMsg1 = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "iGetFontSize", strErrMsg1);
        // On an exception the size falls back to 20, the smallest size this method returns.
        return (20);
      }
    } // iGetFontSize(...).



    /// <summary>
    /// Prints a job whose only enabled area is area 0 with its defaults: empty text and image path,
    /// Arial 20 and positions 0. bPrintRaw sends each empty string as one space with size 0.
    /// bFillChq calls it when it has nothing to print.
    /// </summary>
    public static bool bPrintEmpty(uint dwDeviceID)
    {
      bool bRetVal;
      PrinterML_Params sPrinterML;
      ////
      string strErrMsg;


      //
      try
      {
        ////
        strErrMsg = "Start(DevID=" + dwDeviceID.ToString() + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bPrintEmpty", strErrMsg);
        ////
        // Init Vars:
        bRetVal = true;
        // A fresh parameter set: all four areas start disabled with default values.
        sPrinterML = new PrinterML_Params(0);
        strErrMsg = "";
        // Clears the stored strings, and this method sets none of them back, so afterwards the
        // getters read empty.
        InitVars_Log();


        ////
        // Fill Params [Configured]:
        sPrinterML.sArea[0].bEnable = true;


        ///
        bRetVal = bPrintRaw(dwDeviceID, sPrinterML);


        ////
        strErrMsg = "End(" + (bRetVal ? "OK" : "Error") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bPrintEmpty", strErrMsg);
        // Returns bPrintRaw's result unchanged.
        return bRetVal;
      }
      catch (Exception expGnrl)
      {
        string strErrMsg1 = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bPrintEmpty", strErrMsg1);
        return false;
      }
    } // bPrintEmpty(...).



    /// <summary>
    /// Prints one text block and an optional image in area 3 only, in bold Arial sized by line
    /// count. Areas 0 to 2 are sent disabled with their defaults. On success the trimmed text and
    /// image path become the stored last print.
    /// </summary>
    public static bool bPrintLine(uint dwDeviceID,
                                  string strPrintLine,
                                  uint dwTextPosH,
                                  string strImgPath,
                                  uint dwImgPosH)
    {
      bool bRetVal;
      string strPrnLn;
      string strImgPath2;
      PrinterML_Params sPrinterML;
      string strErrMsg;


      //
      try
      {
        //
        strErrMsg = "Start(DevID=" + dwDeviceID.ToString() + " , PrintLine=" + (string.IsNullOrWhiteSpace(strPrintLine) ? "Empty" : "\"" + strPrintLine + "\"");
        strErrMsg = strErrMsg + "[PosH=" + dwTextPosH.ToString() + "] , ImgPath="  + (string.IsNullOrWhiteSpace(strImgPath) ? "Empty" : "\"" + strImgPath + "\"") + "[PosH=" + dwImgPosH.ToString() + "]).";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bPrintLine", strErrMsg);
        ////
        // Init Vars:
        bRetVal = true;
        // Text and path are trimmed, and null or blank become empty. bPrintRaw trims them again
        // before sending.
        strPrnLn = (string.IsNullOrWhiteSpace(strPrintLine)) ? "" : strPrintLine.Trim();
        strImgPath2 = (string.IsNullOrWhiteSpace(strImgPath)) ? "" : strImgPath.Trim();
        ////
        sPrinterML = new PrinterML_Params(0);
        strErrMsg = "";
        // Clears the stored strings before printing, so they stay empty if the print fails.
        InitVars_Log();


        ////
        int idxArea = 3;
        // The line count comes from the untrimmed argument: a blank argument gives 20, and "\nabc"
        // counts as two lines, giving 25.
        int iFontSize = iGetFontSize(strPrintLine, false);
        ////
        sPrinterML.sArea[idxArea].bEnable = true;
        sPrinterML.sArea[idxArea].bTraillingEdge = true;
        // Bold here, so bSetParam sends weight 700.
        sPrinterML.sArea[idxArea].fontPrinter = new Font("Arial", (float)(iFontSize), FontStyle.Bold);
        ////
        sPrinterML.sArea[idxArea].strText = strPrnLn;
        // The caller's positions are passed through unchanged for both the text and the image.
        sPrinterML.sArea[idxArea].dwTextPos = dwTextPosH;
        ////
        sPrinterML.sArea[idxArea].strImgPath = strImgPath2;
        sPrinterML.sArea[idxArea].dwImgPos = dwImgPosH;
        ////
        strErrMsg = "Preparing to Print Line (" + (string.IsNullOrWhiteSpace(strPrnLn) ? "Empty" : "\"" + strPrnLn + "\"");
        strErrMsg = strErrMsg + ") & ImgPath (" + (string.IsNullOrWhiteSpace(strImgPath2) ? "Empty" : "\"" + strImgPath2 + "\"") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bPrintLine", strErrMsg);
        ////
        bRetVal = bPrintRaw(dwDeviceID, sPrinterML);


        ////
        if (bRetVal)
        {
          // The new values are stored only after a successful print; on failure they stay empty
          // from InitVars_Log.
          lock (m_lockGenAccess)
          {
            m_strPrintLine = strPrnLn;
            m_strImgPath = strImgPath2;
          }
        }


        ////
        strErrMsg = "End(" + (bRetVal ? "OK" : "Error") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bPrintLine", strErrMsg);
        return bRetVal;
      }
      catch (Exception expGnrl)
      {
        string strErrMsg1 = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bPrintLine", strErrMsg1);
        // Exceptions leave the stored strings in whatever state they had reached, usually empty.
        return false;
      }
    } // bPrintLine(...).



    /// <summary>
    /// Puts two sources on one print: the PRG text and image go to area 0, and the CB text, split
    /// by bSplitPrintLineToMLAreas, goes to areas 1, 2 and 3. Each source is checked separately,
    /// and one that fails its check is left out. The call fails only when the CB text, the PRG text
    /// and the PRG image path are all unusable, or when bPrintRaw fails.
    /// </summary>
    public static bool bPrintLineCB(uint   dwDeviceID,
                                    string CB_strPrintLine,
                                    uint   CB_dwTextPosH,
                                    string PRG_strPrintLine,
                                    uint   PRG_dwTextPosH,
                                    string PRG_strImgPath,
                                    uint   PRG_dwImgPosH)
    {
      bool      bRetVal;
      bool      bCB_PrintLineOK;
      bool      bCB_A1_OK;
      bool      bCB_A2_OK;
      bool      bCB_A3_OK;
      bool      bPRG_TxtPrintLineOK;
      bool      bPRG_ImgTxtPathOK;
      ////
      int       CB_iNofLines;
      int       PRG_iNofLines;
      int       CB_A1_iNofLines;
      int       CB_A2_iNofLines;
      int       CB_A3_iNofLines;
      ////
      const int idx_A01_PRG_Line1 = 0;
      // Area indexes: 0 for PRG, and 1 and 2 for the first two CB blocks. The third CB block uses
      // index 3 directly.
      const int idx_A02_CB_Line1 = 1;
      const int idx_A03_CB_Line1 = 2;
      ////
      string    CB_strPrintLine2;
      string    PRG_strPrintLine2;
      string    PRG_strImgPath2;
      string    CB_strPrintLine_A1;
      string    CB_strPrintLine_A2;
      string    CB_strPrintLine_A3;
      string    strPrnLn;
      string    strImgTxt;
      string    strErrMsg;
      PrinterML_Params sPrinterML;


      //
      try
      {
        //
        strErrMsg = "Start(DevID=" + dwDeviceID.ToString();
        strErrMsg = strErrMsg + " , PrintLine(CB)=" + (string.IsNullOrWhiteSpace(CB_strPrintLine) ? "Empty" : "\"" + CB_strPrintLine + "\"") + "[PosH=" + CB_dwTextPosH.ToString() + "]";
        strErrMsg = strErrMsg + " , PrintLine(PRG)=" + (string.IsNullOrWhiteSpace(PRG_strPrintLine) ? "Empty" : "\"" + PRG_strPrintLine + "\"") + "[PosH=" + PRG_dwTextPosH.ToString() + "]";
        strErrMsg = strErrMsg + " , ImgPath(PRG)=" + (string.IsNullOrWhiteSpace(PRG_strImgPath) ? "Empty" : "\"" + PRG_strImgPath + "\"") + "[PosH=" + PRG_dwImgPosH.ToString() + "]).";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bPrintLineCB", strErrMsg);
        ////
        // Init Vars:
        bRetVal = true;
        bCB_PrintLineOK = false;
        bCB_A1_OK = false;
        bCB_A2_OK = false;
        bCB_A3_OK = false;
        bPRG_TxtPrintLineOK = false;
        bPRG_ImgTxtPathOK = false;
        ////
        CB_iNofLines = 0;
        PRG_iNofLines = 0;
        CB_A1_iNofLines = 0;
        CB_A2_iNofLines = 0;
        CB_A3_iNofLines = 0;
        ////
        CB_strPrintLine2 = "";
        PRG_strPrintLine2 = "";
        PRG_strImgPath2 = "";
        ////
        CB_strPrintLine_A1 = "";
        CB_strPrintLine_A2 = "";
        CB_strPrintLine_A3 = "";
        ////
        CB_strPrintLine2 = (string.IsNullOrWhiteSpace(CB_strPrintLine))  ? "" : CB_strPrintLine.Trim();
        // Blank inputs become empty strings, so the line counts below are 0 for them rather than
        // -1.
        PRG_strPrintLine2 = (string.IsNullOrWhiteSpace(PRG_strPrintLine)) ? "" : PRG_strPrintLine.Trim();
        PRG_strImgPath2 = (string.IsNullOrWhiteSpace(PRG_strImgPath))    ? "" : PRG_strImgPath.Trim();
        ////
        sPrinterML = new PrinterML_Params(0);
        strErrMsg = "";
        // Clears the stored strings; they are set again only after a successful print.
        InitVars_Log();



        //
        // Process Print-Line (Calc Nof-Lines & Split to Areas):
        ////
        // Calc Nof-Lines (of param string):
        CB_iNofLines = (string.IsNullOrWhiteSpace(CB_strPrintLine2)) ? 0 : iGetNofPrintLines(CB_strPrintLine2);
        ///
        bCB_PrintLineOK = ((CB_iNofLines <= 0) || (CB_iNofLines > 10)) ? false : true;
        ////
        if (bCB_PrintLineOK)
        {
          // CB text of 1 to 10 lines is split. With more than 10 lines or no text the CB part is
          // left out, which on its own does not fail the call.
          CB_strPrintLine_A1 = ""; CB_strPrintLine_A2 = ""; CB_strPrintLine_A3 = "";
          ////
          bCB_PrintLineOK = bSplitPrintLineToMLAreas(CB_strPrintLine2, ref CB_strPrintLine_A1, ref CB_strPrintLine_A2, ref CB_strPrintLine_A3);
          if (bCB_PrintLineOK)
          {
            // Each block is recounted after the split, and a block is accepted with up to four
            // lines in A1 and A2 and up to two in A3. Text of four lines or fewer goes only to A1,
            // so A2 and A3 are empty, are marked not OK and their areas stay disabled.
            CB_A1_iNofLines = (string.IsNullOrWhiteSpace(CB_strPrintLine_A1)) ? 0 : iGetNofPrintLines(CB_strPrintLine_A1);
            CB_A2_iNofLines = (string.IsNullOrWhiteSpace(CB_strPrintLine_A2)) ? 0 : iGetNofPrintLines(CB_strPrintLine_A2);
            CB_A3_iNofLines = (string.IsNullOrWhiteSpace(CB_strPrintLine_A3)) ? 0 : iGetNofPrintLines(CB_strPrintLine_A3);
            ////
            bCB_A1_OK = ((CB_A1_iNofLines <= 0) || (CB_A1_iNofLines > 4)) ? false : true;
            bCB_A2_OK = ((CB_A2_iNofLines <= 0) || (CB_A2_iNofLines > 4)) ? false : true;
            // With nine lines the split gives 4, 4 and 1, so all three blocks pass.
            bCB_A3_OK = ((CB_A3_iNofLines <= 0) || (CB_A3_iNofLines > 2)) ? false : true;
            ////
            if (!bCB_A1_OK && !bCB_A2_OK && !bCB_A3_OK)
            {
              // The CB text counts as usable if at least one of its blocks passed.
              bCB_PrintLineOK = false;
            }
          } // if(bSplitPrintLineToMLAreas(...)).

          ////
          strErrMsg = "CB-Text Split " + (bCB_PrintLineOK ? "OK - " : "Failure...");
          strErrMsg = strErrMsg + "A1[" + (bCB_A1_OK ? "OK" : "ERR") + "]/(" + (CB_A1_iNofLines <= 0 ? "Empty" : CB_A1_iNofLines.ToString() + " Lines") + "), ";
          strErrMsg = strErrMsg + "A2[" + (bCB_A2_OK ? "OK" : "ERR") + "]/(" + (CB_A2_iNofLines <= 0 ? "Empty" : CB_A2_iNofLines.ToString() + " Lines") + "), ";
          strErrMsg = strErrMsg + "A3[" + (bCB_A3_OK ? "OK" : "ERR") + "]/(" + (CB_A3_iNofLines <= 0 ? "Empty" : CB_A3_iNofLines.ToString() + " Lines") + ").";
          PRIRENIX.Utils.DebugViewer.DebugView.Write(bCB_PrintLineOK ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                  PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bPrintLineCB", strErrMsg);
        } // if(bCB_PrintLineOK).


        //
        // Process PRG Print-Line (Calc Nof-Lines):
        ////
        // Calc Nof-Lines (of param string):
        PRG_iNofLines = (string.IsNullOrWhiteSpace(PRG_strPrintLine2)) ? 0 : iGetNofPrintLines(PRG_strPrintLine2);
        ///
        bPRG_TxtPrintLineOK = ((PRG_iNofLines <= 0) || (PRG_iNofLines > 4)) ? false : true;
        // PRG text is usable at 1 to 4 lines. The image path only needs to be non-blank, so an
        // image can be printed with no text.
        bPRG_ImgTxtPathOK = ((string.IsNullOrWhiteSpace(PRG_strImgPath2))) ? false : true;


        //
        // Check Final Validity:
        if (!bCB_PrintLineOK && !bPRG_TxtPrintLineOK && !bPRG_ImgTxtPathOK)
        {
          // Only when none of the three inputs is usable does the call fail without printing.
          bRetVal = false;
        }
        
        ///
        strErrMsg = "Input-Vars " + (bRetVal ? "OK - " : "Failure...");
        strErrMsg = strErrMsg + "CB-Text[" + (bCB_PrintLineOK ? "OK" : "Mismatch") + "]:" + (CB_iNofLines <= 0 ? "Empty" : "(" + CB_iNofLines.ToString() + " Lines)") + ", ";
        strErrMsg = strErrMsg + "PRG-Text[" + (bPRG_TxtPrintLineOK ? "OK" : "Mismatch") + "]:" + (PRG_iNofLines <= 0 ? "Empty" : "(" + PRG_iNofLines.ToString() + " Lines)") + ", ";
        strErrMsg = strErrMsg + "PRG-ImgPath[" + (bPRG_ImgTxtPathOK ? "OK]:Valid" : "Mismatch]:Empty") + ".";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bPrintLineCB", strErrMsg);



        //
        // Fill Params [Configured] - Areas (A0-PRG-[TXT,IMG] , A1/A2/A3-CB):
        if (bRetVal)
        {
          int idxArea = 0;
          int iFontSize = 20;
          strPrnLn = "";
          strImgTxt = "";


          //
          // PRG-Text/Img-Txt-Path:
          if (bPRG_TxtPrintLineOK | bPRG_ImgTxtPathOK)
          {
            // Area 0 is enabled when either PRG flag holds. Text and image path are both copied,
            // and an empty one is sent as a single space with size 0.
            idxArea = idx_A01_PRG_Line1;
            ///
            strPrnLn = PRG_strPrintLine2;
            strImgTxt = PRG_strImgPath2;
            ////
            iFontSize = iGetFontSize(strPrnLn, false);
            ////
            sPrinterML.sArea[idxArea].bEnable = true;
            sPrinterML.sArea[idxArea].bTraillingEdge = true;
            sPrinterML.sArea[idxArea].fontPrinter = new Font("Arial", (float)(iFontSize), FontStyle.Bold);
            sPrinterML.sArea[idxArea].dwTextPos = PRG_dwTextPosH;
            sPrinterML.sArea[idxArea].strText = strPrnLn;
            sPrinterML.sArea[idxArea].dwImgPos = PRG_dwImgPosH;
            sPrinterML.sArea[idxArea].strImgPath = strImgTxt;
          }


          //
          // CB-Text:
          if (bCB_PrintLineOK)
          {
            // A02:
            if (bCB_A1_OK)
            {
              // The A1 block of the CB text goes to area 1 at the CB position, and this area's
              // image fields keep their defaults.
              idxArea = idx_A02_CB_Line1;
              ////
              strPrnLn = CB_strPrintLine_A1;
              ////
              iFontSize = iGetFontSize(strPrnLn, false);
              ////
              sPrinterML.sArea[idxArea].bEnable = true;
              sPrinterML.sArea[idxArea].bTraillingEdge = true;
              sPrinterML.sArea[idxArea].dwTextPos = CB_dwTextPosH;
              sPrinterML.sArea[idxArea].fontPrinter = new Font("Arial", (float)(iFontSize), FontStyle.Bold);
              sPrinterML.sArea[idxArea].strText = strPrnLn;
            }

            // A03:
            if (bCB_A2_OK)
            {
              // The A2 block goes to area 2 at the same position, with a size taken from its own
              // line count.
              idxArea = idx_A03_CB_Line1;
              ////
              strPrnLn = CB_strPrintLine_A2;
              ////
              iFontSize = iGetFontSize(strPrnLn, false);
              ////
              sPrinterML.sArea[idxArea].bEnable = true;
              sPrinterML.sArea[idxArea].bTraillingEdge = true;
              sPrinterML.sArea[idxArea].dwTextPos = CB_dwTextPosH;
              sPrinterML.sArea[idxArea].fontPrinter = new Font("Arial", (float)(iFontSize), FontStyle.Bold);
              sPrinterML.sArea[idxArea].strText = strPrnLn;
            }

            // A04:
            if (bCB_A3_OK)
            {
              // The A3 block, at most two lines, goes to area 3 with a fixed size of 28 and does
              // not use iGetFontSize.
              idxArea = 3;
              ////
              strPrnLn = CB_strPrintLine_A3;
              ////
              iFontSize = 28;
              ////
              sPrinterML.sArea[idxArea].bEnable = true;
              sPrinterML.sArea[idxArea].bTraillingEdge = true;
              sPrinterML.sArea[idxArea].dwTextPos = CB_dwTextPosH;
              sPrinterML.sArea[idxArea].fontPrinter = new Font("Arial", (float)(iFontSize), FontStyle.Bold);
              sPrinterML.sArea[idxArea].strText = strPrnLn;
            }
          }


          ////
          // "Call the Big-Boss":
          // Print Raw Data via Definitions:
          bRetVal = bPrintRaw(dwDeviceID, sPrinterML);


          ///
          strErrMsg = "Print(Raw) " + (bRetVal ? "OK." : "Failure...");
          // Logged as InfoEx whatever the result; the end log below shows a failure as a warning.
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bPrintLineCB", strErrMsg);
        } // if(bRetVal).



        if (bRetVal)
        {
          lock (m_lockGenAccess)
          {
            // Stores the raw, untrimmed PRG and CB arguments together in one labelled string, e.g.
            // [PRG]:"x", [CB]:"y". The image path is also stored untrimmed.
            m_strPrintLine = "[PRG]:\"" + PRG_strPrintLine + "\", [CB]:\"" + CB_strPrintLine + "\".";
            m_strImgPath = PRG_strImgPath;
          }
        }


        ////
        strErrMsg = "End(" + (bRetVal ? "OK" : "Error") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(bRetVal ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                                PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bPrintLineCB", strErrMsg);
        // True when at least one input was usable and bPrintRaw succeeded.
        return bRetVal;
      }
      catch (Exception expGnrl)
      {
        string strErrMsg1 = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bPrintLineCB", strErrMsg1);
        return false;
      }
    } // bPrintLineCB(...).



    /// <summary>
    /// Prints cheque fields in three areas: the name in area 1, the amount line from
    /// bBuildPrintLine_Amount in area 2 and the date in area 3, with area 0 left disabled. A
    /// missing field is replaced by three spaces so its area is still enabled. When nothing is
    /// usable it prints an empty job instead and returns false. The stored cheque strings take this
    /// call's values on success and are cleared otherwise.
    /// </summary>
    public static bool bFillChq(uint dwDeviceID,
                                string strName,
                                string strAmountNUM,
                                string strDate)
    {
      bool bRetVal;
      ////
      bool bName_OK;
      // True only when the amount line was built and is non-blank; it decides what area 2 prints.
      bool bCbOrFillChqAmountNew_OK;
      bool bAmntNew_OK;
      bool bDate_OK;
      ////
      string strName_Or_Udfn;
      string strAmount_Or_Udfn;
      string strDate_Or_Udfn;
      string strCB_Line;
      ////
      PrinterML_Params sPrinterML;
      ////
      float fAmntNew_FntSize;
      // Fallback size for the amount area. bBuildPrintLine_Amount also resets its ref output to
      // 30, so a failed build prints the placeholder at 30.
      const float cAmntNew_FntSize_Udfn = (float)(30);
      ////
      const float c_FntSize_PrintLine_Line1 = (float)(30);
      ////
      const float c_FntSize_Data = (float)(32);
      ////
      string strErrMsg;
      // One message type is reused for each log line, set to InfoEx or Warning from the step's
      // result.
      PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes eErrType;


      //
      try
      {
        //
        strErrMsg = "Start(DevID=" + dwDeviceID.ToString();
        strErrMsg = strErrMsg + ", Name=" + (string.IsNullOrWhiteSpace(strName) ? "Empty" : "\"" + strName + "\"");
        strErrMsg = strErrMsg + ", Amount(NUM)=" + (string.IsNullOrWhiteSpace(strAmountNUM) ? "Empty" : "\"" + strAmountNUM + "\"");
        strErrMsg = strErrMsg + ", Date=" + (string.IsNullOrWhiteSpace(strDate) ? "Empty" : "\"" + strDate + "\"") + ").";
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                "VNext_PrinterML", "bFillChq", strErrMsg);
        ////
        // Init Vars:
        bRetVal = true;
        ////
        bName_OK = false;
        bCbOrFillChqAmountNew_OK = false;
        bAmntNew_OK = false;
        bDate_OK = false;
        ////
        strCB_Line = "";
        strName_Or_Udfn = "";
        strAmount_Or_Udfn = "";
        strDate_Or_Udfn = "";
        fAmntNew_FntSize = cAmntNew_FntSize_Udfn;
        sPrinterML = new PrinterML_Params(0);
        strErrMsg = "";
        eErrType = PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx;
        // Clears the stored strings before anything is built; the locked block near the end sets
        // them again.
        InitVars_Log();
        ////
        strName_Or_Udfn = (string.IsNullOrWhiteSpace(strName)) ? "" : strName.Trim();
        strAmount_Or_Udfn = (string.IsNullOrWhiteSpace(strAmountNUM)) ? "" : strAmountNUM.Trim();
        strDate_Or_Udfn = (string.IsNullOrWhiteSpace(strDate)) ? "" : strDate.Trim();
        ////
        bName_OK = (string.IsNullOrWhiteSpace(strName_Or_Udfn))      ? false : true;
        // Each field is usable when it is non-blank after trimming. For the amount this only
        // checks that it is present; whether it converts is checked below.
        bAmntNew_OK = (string.IsNullOrWhiteSpace(strAmount_Or_Udfn))    ? false : true;
        bDate_OK = (string.IsNullOrWhiteSpace(strDate_Or_Udfn))      ? false : true;
        ////
        // Check Data Validity for input params:
        if (!bName_OK && !bAmntNew_OK && !bDate_OK)
        {
          // All three fields are blank, so nothing is built and an empty job is printed below.
          bRetVal = false;
        }
        ////
        strErrMsg = "Input-Vars " + (bRetVal ? "OK - " : "Mismatch...");
        strErrMsg = strErrMsg + "([Name]:<" + (bName_OK ? "" : "Non") + "Valid>\"" + strName_Or_Udfn;
        strErrMsg = strErrMsg + "\", [Amount]:<" + (bAmntNew_OK ? "" : "Non") + "Valid>\"" + strAmount_Or_Udfn;
        strErrMsg = strErrMsg + "\", [Date]:<" + (bDate_OK ? "" : "Non") + "Valid>\"" + strDate_Or_Udfn + "\").";
        // The input check is logged as a warning only when all three fields were blank.
        eErrType = (bRetVal) ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning;
        PRIRENIX.Utils.DebugViewer.DebugView.Write(eErrType, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bFillChq", strErrMsg);


        //
        // Calc NewAmount, Heb-Amount (for Cheque Printing):
        if (bRetVal == true)
        {
          ////
          bCbOrFillChqAmountNew_OK = bBuildPrintLine_Amount(strAmount_Or_Udfn, ref fAmntNew_FntSize, ref strCB_Line);
          // A build that reports success but returns a blank line counts as a failure. A failed
          // amount leaves area 2 with the placeholder, and the cheque still prints if the name or
          // the date is present.
          if (bCbOrFillChqAmountNew_OK && string.IsNullOrWhiteSpace(strCB_Line))
          {
            bCbOrFillChqAmountNew_OK = false;
          }
          ////
          strErrMsg = "Amount-String " + (bCbOrFillChqAmountNew_OK ? "OK - (FontSize " + fAmntNew_FntSize.ToString() + ")\"" + strCB_Line + "\"." : "Empty...");
          eErrType = (bCbOrFillChqAmountNew_OK) ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning;
          PRIRENIX.Utils.DebugViewer.DebugView.Write(eErrType, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bFillChq", strErrMsg);
        }


        //
        // At least one element for 'Text':
        if (bRetVal && !bName_OK && !bCbOrFillChqAmountNew_OK && !bDate_OK)
        {
          // Reached when the name and the date are blank and the amount could not be built, for
          // example when the converter rejects the numeric string.
          bRetVal = false;
          ////
          strErrMsg = "Cheque-Data([internal]: Name + Amount[New/Heb] + Date) are Empty...";
          PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "VNext_PrinterML", "bFillChq", strErrMsg);
        }


        //
        // Fill Params [Configured]:
        if (bRetVal) 
        {
          int idxArea = 0;
          string strPrnLn = "";
          ////
          idxArea = 1;
          // The name follows two newlines, at position 62, in regular 30. A missing name becomes
          // three spaces, which bPrintRaw trims to empty and sends as one space with size 0.
          strPrnLn = (bName_OK) ? "\n\n" + strName_Or_Udfn : "   ";
          sPrinterML.sArea[idxArea].bEnable = true;
          sPrinterML.sArea[idxArea].bTraillingEdge = true;
          sPrinterML.sArea[idxArea].dwTextPos = 62;
          sPrinterML.sArea[idxArea].fontPrinter = new Font("Arial", (float)(c_FntSize_PrintLine_Line1), FontStyle.Regular);
          sPrinterML.sArea[idxArea].strText = strPrnLn;
          ////
          idxArea = 2;
          // The amount line goes at position 10, in the size chosen from its length: 30, 25 or 20.
          strPrnLn = (bCbOrFillChqAmountNew_OK) ? strCB_Line : "   ";
          sPrinterML.sArea[idxArea].bEnable = true;
          sPrinterML.sArea[idxArea].bTraillingEdge = true;
          sPrinterML.sArea[idxArea].dwTextPos = 10;
          sPrinterML.sArea[idxArea].fontPrinter = new Font("Arial", (float)(fAmntNew_FntSize), FontStyle.Regular);
          sPrinterML.sArea[idxArea].strText = strPrnLn;
          ////
          idxArea = 3;
          // The date goes at position 80 in bold 32, so it is sent with weight 700.
          strPrnLn = (bDate_OK) ? strDate_Or_Udfn : "   ";
          sPrinterML.sArea[idxArea].bEnable = true;
          sPrinterML.sArea[idxArea].bTraillingEdge = true;
          sPrinterML.sArea[idxArea].dwTextPos = 80;
          sPrinterML.sArea[idxArea].fontPrinter = new Font("Arial", (float)(c_FntSize_Data), FontStyle.Bold);
          sPrinterML.sArea[idxArea].strText = strPrnLn;


          ///
          // "Call the Big-Boss":
          // Print Raw Data via Definitions:
          bRetVal = bPrintRaw(dwDeviceID, sPrinterML);


          ///
          strErrMsg = "Print Real - " + (bRetVal ? "OK." : "Failure...");
          // The result is logged after the if/else, together with the empty-print path.
          eErrType = (bRetVal) ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning;
        }
        else
        {
          // Its result is not used: bRetVal stays false here whatever the empty print returns.
          bPrintEmpty(dwDeviceID);


          ///
          strErrMsg = "Print Empty...";
          // The empty job is always logged as a warning, because it means no cheque data was
          // printed.
          eErrType = PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning;
        }
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(eErrType, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bFillChq", strErrMsg);


        ///
        lock (m_lockGenAccess)
        {
          // All four are written in one locked block, and on failure all become empty. The HEB
          // field gets the whole built amount line, or empty when the line could not be built.
          m_FillChq_strName = (bRetVal) ? strName_Or_Udfn : "";
          m_FillChq_strAmountNUM = (bRetVal) ? strAmount_Or_Udfn : "";
          m_FillChq_strAmountHEB = (bRetVal) ? strCB_Line : "";
          m_FillChq_strDate = (bRetVal) ? strDate_Or_Udfn : "";
        }


        ////
        strErrMsg = "End(" + (bRetVal ? "OK" : "Error") + ").";
        eErrType = (bRetVal) ? PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Info : PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning;
        PRIRENIX.Utils.DebugViewer.DebugView.Write(eErrType, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bFillChq", strErrMsg);
        // True only when a real cheque print was attempted and bPrintRaw succeeded.
        return bRetVal;
      }
      catch (Exception expGnrl)
      {
        string strErrMsg1 = "Fatal Error..." + expGnrl.Message;
        ////
        PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "VNext_PrinterML", "bFillChq", strErrMsg1);
        // Exceptions return false without touching the stored cheque strings, which InitVars_Log
        // may already have cleared.
        return false;
      }
    } // bFillChq(...).
  } // class VNext_PrinterML.
}
