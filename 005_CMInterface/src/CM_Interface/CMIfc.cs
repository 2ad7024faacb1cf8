using System;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Threading;

using CMPro.API;
using COMPortTerminal;
using CM_Interface.CMPrint;
using CM_Interface.Utils.DebugViewer;

namespace CM_Interface
{
    /// <summary>
    /// The CM cheque reader on its serial port: connect and identify, start and stop feeding, eject,
    /// disconnect, and the decoding of its answers.
    /// \n
    /// Frames as in Parser (STX text ETX, a command followed by CR LF). Commands and answers:
    ///   "I" identify -> "type;serial number" (type: CMProConstants.CM_TYPE_*);
    ///   "R" read     -> the device feeds one document and answers its code line, which comes
    ///                   through ComPorts.EvtDlgt_CMDataReady ('?' in it: a char the MICR head
    ///                   could not read); with no document it answers nothing until "S";
    ///   "S" stop, "E" eject -> "OK".
    /// Instead of its answer the device may send "ERR" + its status byte in hex (clsErrCodes),
    /// e.g. "ERR1B" for a jammed document.
    /// </summary>
    public class CMIfc
    {
        #region Types

        /// <summary>
        /// Print options of one print command; the values of the option types below are the
        /// option bits of sclsCMPrint.c_PRINT_OPT_*.
        /// </summary>
        public struct CM_CmdOptions_Print
        {
            public bool bCMAccessBypass;
            public bool bCMAnswerImmediatly;
            public bool bSetStampTemplate;
            public bool bHebAdjust;
            public bool bDiagonal;
            public bool bPayeeOnly;
            public bool bNumsWithDelimiter;
            public CMDoc_1stPrintLineDirTypes e1stPrintLineDir;
            public ePrintSideTypes ePrintSide;
            public eDiagonalPrintSlopes eDiagonalPrintSlope;
            public ePrintEjectPosTypes eEjectPos;
        }

        public enum CMDoc_1stPrintLineDirTypes : uint
        {
            ByDocLocation = sclsCMPrint.c_PRINT_OPT_1ST_LINE_DIR_BY_DOC_POS,
            ForceFWD = sclsCMPrint.c_PRINT_OPT_1ST_LINE_DIR_FORCE_FWD,
            ForceBKWD = sclsCMPrint.c_PRINT_OPT_1ST_LINE_DIR_FORCE_BKWD,
        }

        public enum ePrintSideTypes : uint
        {
            Front = sclsCMPrint.c_PRINT_OPT_SIDE_F,
            Rear = sclsCMPrint.c_PRINT_OPT_SIDE_R,
            FrontAndRear = sclsCMPrint.c_PRINT_OPT_SIDE_FR_F,
            RearAndFront = sclsCMPrint.c_PRINT_OPT_SIDE_FR_R,
        }

        public enum eDiagonalPrintSlopes : uint
        {
            Default = sclsCMPrint.c_PRINT_OPT_DIAGONAL_SLOPE_DEF,
            MaxRight = sclsCMPrint.c_PRINT_OPT_DIAGONAL_SLOPE_MAX,
            MidRight = sclsCMPrint.c_PRINT_OPT_DIAGONAL_SLOPE_MID,
            MinRight = sclsCMPrint.c_PRINT_OPT_DIAGONAL_SLOPE_MIN,
        }

        public enum ePrintEjectPosTypes : uint
        {
            Default = sclsCMPrint.c_PRINT_OPT_EJECT_DEFAULT,
            FrontBin = sclsCMPrint.c_PRINT_OPT_EJECT_FRONT_BIN,
            RearBin = sclsCMPrint.c_PRINT_OPT_EJECT_REAR_BIN,
            StayInside = sclsCMPrint.c_PRINT_OPT_EJECT_STAY_INSIDE,
        }

        /// <summary>
        /// Device type, as the identify answer gives it.
        /// </summary>
        public enum CMTypes : int
        {
            Unknown = clsCMProApi.CMProConstants.CM_TYPE_UNKNOWN,
            Manual = clsCMProApi.CMProConstants.CM_TYPE_MANUAL,
            Auto = clsCMProApi.CMProConstants.CM_TYPE_AUTO,
            ManualSmall = clsCMProApi.CMProConstants.CM_TYPE_MANUAL_SMALL,
            CM2 = clsCMProApi.CMProConstants.CM_TYPE_CM2,
            CMScan = clsCMProApi.CMProConstants.CM_TYPE_CMSCAN,
        }

        /// <summary>
        /// What an answer replies to: a plain command ("OK"), identify, or a document read.
        /// </summary>
        public enum CMAnswerTypes : byte
        {
            Ack = 0,
            Identity,
            Document,
        }

        /// <summary>
        /// Banded like ComPorts' codes: DocMagErrFirst..DocMagErrLast are the errors of a document
        /// in the reader; the markers are no results.
        /// </summary>
        public enum CMResultTypes_General : uint
        {
            L0_Ok = 0,
            L0_ErrUart,                     // The port failed, or no answer came in time.
            L0_ErrAnswer,                   // The answer is not of the form the command expects.
            DocNotReadyToTransportError,    // Busy or no document (status 11, 12), or an empty code line.

            DocMagErrFirst = 0x100,
            DocMagErrDocumentJamError,      // Status 1B.
            DocMagErrMagError,              // Status 13, 19, 1A, or '?' in the code line.
            DocMagErrTornOffError,          // Status 1D (a document of wrong size).
            DocMagErrGeneralError,          // Any other status.
            DocMagErrLast,
        }

        #endregion

        #region Fields

        private const string c_strCmd_Identify = "I";
        private const string c_strCmd_Read = "R";
        private const string c_strCmd_Stop = "S";
        private const string c_strCmd_Eject = "E";
        private const string c_strAnswer_OK = "OK";
        private const string c_strAnswer_Err = "ERR";

        private const int c_CMCmd_iTimeoutMs = 3000;
        private const uint c_CMAnswer_dwMaxLength = 1024;

        /// <summary>
        /// Guards eCMType, CM_strSerialNo and the answer decoding.
        /// </summary>
        public static readonly object m_lock_objDataAccess = new object();

        /// <summary>
        /// The UI thread's context, taken when the CMIfc is created there; ComPorts.EvtDlgt_CMDataReady
        /// is raised on the port's thread, and its handler posts the answer to this context.
        /// </summary>
        public static SynchronizationContext ui_context;

        /// <summary>
        /// The CM's serial port: the setting "CM_PortName" in the program's .config (appSettings),
        /// e.g. "COM3", or under Mono a device such as "/dev/ttyUSB0" or a pseudo-terminal; COM1
        /// without it.
        /// </summary>
        public static string CM_strPortName = ConfigurationManager.AppSettings["CM_PortName"] ?? "COM1";

        public UART m_clsUart = new UART();

        public CMTypes eCMType { get; private set; } = CMTypes.Unknown;

        public string CM_strSerialNo { get; private set; } = "";

        #endregion

        public CMIfc()
        {
            if (SynchronizationContext.Current != null)
            {
                ui_context = SynchronizationContext.Current;
            }
        }

        #region Commands

        /// <summary>
        /// Opens CM_strPortName and identifies the device (eCMType, CM_strSerialNo); the port is
        /// closed again when the device does not identify.
        /// </summary>
        public CMResultTypes_General CM_eConnect()
        {
            CMResultTypes_General eRc = CMResultTypes_General.L0_ErrUart;
            try
            {
                ComPorts.UartOpenCloseReturnCodes eOpenRc = m_clsUart.UART_eOpenConnection(true, CM_strPortName);
                if ((eOpenRc < ComPorts.UartOpenCloseReturnCodes.FLG_WARNING) || (eOpenRc == ComPorts.UartOpenCloseReturnCodes.WRN_ConnectionAlreadyOpen))
                {
                    eRc = eSendCmd(c_strCmd_Identify, CMAnswerTypes.Identity);
                }
                if (eRc != CMResultTypes_General.L0_Ok)
                {
                    m_clsUart.UART_eCloseConnection();
                }
            }
            catch (Exception excp)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, "CMIfc", "CM_eConnect", "Fatal Error..." + excp.Message);
            }
            DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, "CMIfc", "CM_eConnect", "End(" + CM_strPortName + ")..." + eRc.ToString() + " " + eCMType.ToString() + " " + CM_strSerialNo);
            return eRc;
        }

        /// <summary>
        /// Closes the port.
        /// </summary>
        public CMResultTypes_General CM_eDisconnect()
        {
            ComPorts.UartOpenCloseReturnCodes eCloseRc = m_clsUart.UART_eCloseConnection();
            lock (m_lock_objDataAccess)
            {
                eCMType = CMTypes.Unknown;
                CM_strSerialNo = "";
            }
            return ((eCloseRc < ComPorts.UartOpenCloseReturnCodes.FLG_WARNING) || (eCloseRc == ComPorts.UartOpenCloseReturnCodes.WRN_ConnectionAlreadyClosed)) ? CMResultTypes_General.L0_Ok : CMResultTypes_General.L0_ErrUart;
        }

        /// <summary>
        /// Feeds one document: opens the data-ready gate and sends the read command without
        /// waiting. The answer raises ComPorts.EvtDlgt_CMDataReady and stands in
        /// UART.m_buf_strCMParserAnswer; eSetMainAnswer_Cmd(.., CMAnswerTypes.Document, ..) decodes it.
        /// </summary>
        public CMResultTypes_General CM_eStartFeeding()
        {
            lock (ComPorts.m_lock_objDataAccess)
            {
                m_clsUart.m_clsComPort.bCMDataRxEventEn = true;
            }
            ComPorts.UartTxRxReturnCodes eUartRc = m_clsUart.UART_eSendCmd(c_strCmd_Read, true, true, true);
            return ((uint)eUartRc >= (uint)ComPorts.UartTxRxReturnCodes.FLG_CRITICAL) ? CMResultTypes_General.L0_ErrUart : CMResultTypes_General.L0_Ok;
        }

        /// <summary>
        /// Stops feeding: a read still waiting for a document is dropped.
        /// </summary>
        public CMResultTypes_General CM_eStopFeeding()
        {
            // The stop's own answer is no document.
            lock (ComPorts.m_lock_objDataAccess)
            {
                m_clsUart.m_clsComPort.bCMDataRxEventEn = false;
            }
            return eSendCmd(c_strCmd_Stop, CMAnswerTypes.Ack);
        }

        /// <summary>
        /// Ejects the document in the reader (e.g. after a jam).
        /// </summary>
        public CMResultTypes_General CM_eEject()
        {
            return eSendCmd(c_strCmd_Eject, CMAnswerTypes.Ack);
        }

        private CMResultTypes_General eSendCmd(string strCmd, CMAnswerTypes eAnswerType)
        {
            StringBuilder strbAnswer = new StringBuilder();
            ComPorts.UartTxRxReturnCodes eUartRc = m_clsUart.CM_eSendCmd(strCmd, true, strbAnswer, c_CMAnswer_dwMaxLength, c_CMCmd_iTimeoutMs);
            lock (m_lock_objDataAccess)
            {
                return eSetMainAnswer_Cmd(eUartRc, eAnswerType, strbAnswer.ToString(), false);
            }
        }

        #endregion

        #region Answers

        /// <summary>
        /// Decodes one device answer of the given type; an identify answer sets eCMType and
        /// CM_strSerialNo. bSound: the result is also heard (Sounds, when enabled).
        /// </summary>
        public CMResultTypes_General eSetMainAnswer_Cmd(ComPorts.UartTxRxReturnCodes eUartRc, CMAnswerTypes eAnswerType, string strAnswer, bool bSound)
        {
            CMResultTypes_General eRc = CMResultTypes_General.L0_ErrAnswer;
            string strAns = (strAnswer == null) ? "" : strAnswer.Trim();
            byte byStatus;

            if ((uint)eUartRc >= (uint)ComPorts.UartTxRxReturnCodes.FLG_CRITICAL)
            {
                eRc = CMResultTypes_General.L0_ErrUart;
            }
            else if ((strAns.Length == 5) && strAns.StartsWith(c_strAnswer_Err) && byte.TryParse(strAns.Substring(3), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out byStatus))
            {
                switch (byStatus)
                {
                    case Utils.clsErrCodes.c_strERR_CODE_GENERAL_BUSY:
                    case Utils.clsErrCodes.c_strERR_CODE_NO_MEDIA:
                        eRc = CMResultTypes_General.DocNotReadyToTransportError; break;
                    case Utils.clsErrCodes.c_strERR_CODE_DOCUMENT_JAM:
                        eRc = CMResultTypes_General.DocMagErrDocumentJamError; break;
                    case Utils.clsErrCodes.c_strERR_CODE_MICR_HEAD_PROB:
                    case Utils.clsErrCodes.c_strERR_CODE_MICR_OPERATION:
                    case Utils.clsErrCodes.c_strERR_CODE_MICR_READ:
                        eRc = CMResultTypes_General.DocMagErrMagError; break;
                    case Utils.clsErrCodes.c_strERR_CODE_INCORRECT_SIZE:
                        eRc = CMResultTypes_General.DocMagErrTornOffError; break;
                    default:
                        eRc = CMResultTypes_General.DocMagErrGeneralError; break;
                }
            }
            else if (eAnswerType == CMAnswerTypes.Document)
            {
                eRc = (strAns.Length == 0) ? CMResultTypes_General.DocNotReadyToTransportError :
                      (strAns.IndexOf('?') >= 0) ? CMResultTypes_General.DocMagErrMagError : CMResultTypes_General.L0_Ok;
            }
            else if (eAnswerType == CMAnswerTypes.Identity)
            {
                string[] astrIdentity = strAns.Split(';');
                int iType;
                if ((astrIdentity.Length == 2) && int.TryParse(astrIdentity[0], out iType) && (astrIdentity[1].Trim().Length > 0))
                {
                    eCMType = Enum.IsDefined(typeof(CMTypes), iType) ? (CMTypes)iType : CMTypes.Unknown;
                    CM_strSerialNo = astrIdentity[1].Trim();
                    eRc = CMResultTypes_General.L0_Ok;
                }
            }
            else if (strAns == c_strAnswer_OK)
            {
                eRc = CMResultTypes_General.L0_Ok;
            }

            if (bSound)
            {
                Utils.Sounds.Sounds.bSound((eRc == CMResultTypes_General.L0_Ok) ? Utils.Sounds.Sounds.SoundTypes.Success : Utils.Sounds.Sounds.SoundTypes.Error);
            }
            DebugView.Write((eRc == CMResultTypes_General.L0_Ok) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, "CMIfc", "eSetMainAnswer_Cmd",
                eAnswerType.ToString() + "(" + eUartRc.ToString() + ") \"" + strAdjustUartString4Display(strAns) + "\" -> " + eRc.ToString());
            return eRc;
        }

        /// <summary>
        /// The text with its control chars shown by name (Parser.strAdjustRsString4Display).
        /// </summary>
        public string strAdjustUartString4Display(string str)
        {
            lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
            {
                return CM_Interface.Parser.Parser.strAdjustRsString4Display(str);
            }
        }

        #endregion
    }
}
