/*
 * Wraps a System.IO.Ports.SerialPort as the link to a CM device. It finds port names, opens and
 * closes the selected port, writes strings as single-byte codes and turns received bytes back into
 * text. Received text goes character by character through the CM_Interface parser, and each
 * complete answer is queued for the UART class, whose waiting thread is woken by a monitor pulse;
 * while the one-shot gate m_bCMDataRxEventEn is open, the answer is also raised once through the
 * static EvtDlgt_CMDataReady event. eOpenComPort only proceeds after FindComPorts has set
 * s_bComPortExists, and it attaches the data and error handlers that eCloseComPort later detaches.
 * Each method catches and logs its own exceptions; open, close and write report outcomes as
 * UartOpenCloseReturnCodes or UartTxRxReturnCodes values, and exceptions in open or close set
 * m_bPortChanged, which blocks writes until the next successful open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Drawing;
using System.Threading;
using CM_Interface;
using CM_Interface.Utils;
using CM_Interface.Parser;
using CM_Interface.Utils.DebugViewer;

namespace COMPortTerminal
{
    /// <summary>
    /// Holds two SerialPort objects: m_spSelectedPort is the one opened, written and listened to,
    /// and m_spPreviousPort is closed by eOpenComPort first if it is still open. All instances
    /// share the static state (port list, s_bComPortExists, the data lock and both events), so
    /// subscribers receive events no matter which instance raised them.
    /// </summary>
    public class ComPorts
    {
        /////////////////////////////////////////////////////////////////////
        // Fields
        /////////////////////////////////////////////////////////////////////
        private const string c_ModuleName = "ComPorts";

        /// <summary>
        /// One lock shared by every instance. It guards each read and write of m_bCMDataRxEventEn
        /// made inside this class's methods.
        /// </summary>
        internal static readonly object m_lock_objDataAccess = new object();
        /// <summary>
        /// Set only by FindComPorts, and true only when at least one port name is listed.
        /// eOpenComPort refuses with ERR_NoComPorts while it is false, including before
        /// FindComPorts has ever run.
        /// </summary>
        internal static bool s_bComPortExists = false;
        internal static string s_strNoComPortsMessage = "No COM ports found. Please attach a COM-port device.";
        /// <summary>
        /// Sorted port names from the last FindComPorts call; null until that call assigns them.
        /// </summary>
        internal static string[] s_astrMyPortNames;
        
        /// <summary>
        /// The delegate instance attached to DataReceived by the latest open that actually opened a
        /// port. eCloseComPort detaches through this field, and the Mono polling thread stops once
        /// this field refers to a different instance, which each such open creates.
        /// </summary>
        SerialDataReceivedEventHandler SerialDataReceivedEventHandlerRtn; // Holds the Event DataReceived Routine
        /// <summary>
        /// The ErrorReceived counterpart, replaced by the same opens and detached by eCloseComPort.
        /// </summary>
        SerialErrorReceivedEventHandler SerialErrorReceivedEventHandlerRtn; // Holds the Event ErrorReceived Routine

        /////////////////////////////////////////////////////////////////////
        // Fields - Private
        /////////////////////////////////////////////////////////////////////
        private bool m_bParameterChanged = false;
        /// <summary>
        /// While true, eWriteToComPort refuses to send and eOpenComPort reopens instead of reusing
        /// an already open port. A successful open clears it, and every exception caught in open or
        /// close sets it.
        /// </summary>
        private bool m_bPortChanged = false;
        private bool m_bPortOpen = false;
        /// <summary>
        /// Running count of decoded characters, not bytes: zero bytes are dropped during decoding,
        /// so it can be lower than the byte count. It is only ever added to here.
        /// </summary>
        private int m_iReceivedDataLength = 0;
        private int m_saved_iBitRate = 9600;
        private string m_saved_strPortName = "";
        private Handshake m_saved_hsHandshake = Handshake.None;
        /// <summary>
        /// Both ports start as unopened SerialPort objects rather than null, so the IsOpen checks
        /// in eOpenComPort work before any other port is assigned.
        /// </summary>
        private SerialPort m_spPreviousPort = new SerialPort();
        private SerialPort m_spSelectedPort = new SerialPort();
        /// <summary>
        /// One-shot gate for EvtDlgt_CMDataReady. EvtHdlr_DataReceived raises the event only while
        /// this is true and clears it when it does; open and close both reset it to false, so it
        /// must be set through bCMDataRxEventEn for each answer wanted as an event.
        /// </summary>
        private bool m_bCMDataRxEventEn = false;




        /////////////////////////////////////////////////////////////////////
        // FIELDS (Properties)
        /////////////////////////////////////////////////////////////////////
        
        #region PropertiesFields
        internal bool bParameterChanged 
        { 
            get { return m_bParameterChanged; }
            set { m_bParameterChanged = value; }
        }

        internal bool bPortChanged
        {
            get { return m_bPortChanged; }
            set { m_bPortChanged = value; }
        }

        internal bool bPortOpen
        {
            get { return m_bPortOpen; }
            set { m_bPortOpen = value; }
        }

        internal int iReceivedDataLength
        {
            get { return m_iReceivedDataLength; }
            set { m_iReceivedDataLength = value; }
        }
        internal int saved_iBitRate
        {
            get { return m_saved_iBitRate; }
            set { m_saved_iBitRate = value; }
        }
        internal string saved_strPortName
        {
            get { return m_saved_strPortName; }
            set { m_saved_strPortName = value; }
        }
        internal Handshake saved_hsHandshake
        {
            get { return m_saved_hsHandshake; }
            set { m_saved_hsHandshake = value; }
        }

        internal SerialPort spPreviousPort
        {
            get { return m_spPreviousPort; }
            set { m_spPreviousPort = value; }
        }
        internal SerialPort spSelectedPort
        {
            get { return m_spSelectedPort; }
            set { m_spSelectedPort = value; }
        }
        /// <summary>
        /// These public accessors do not take m_lock_objDataAccess, unlike the reads and writes
        /// inside this class's methods.
        /// </summary>
        public bool bCMDataRxEventEn
        {
            get { return m_bCMDataRxEventEn; }
            set { m_bCMDataRxEventEn = value; }
        }

        #endregion PropertiesFields






        /////////////////////////////////////////////////////////////////////
        // EVENTS - Delegats - Types
        /////////////////////////////////////////////////////////////////////
        #region EventsDelegats

        /// РАЗРАБОТКА ЛОГГИРОВАНИЯ И ИЗВЕЩЕНИЙ
        internal static event UserInterfaceDataEventHandler UserInterfaceData;
        /// <summary>
        /// Subscribers receive an action name ("DisplayStatus", "DisplayCurrentSettings" or
        /// "AppendToMonitorTextBox" in this class), a text that may be empty, and a colour. Every
        /// raise site here checks the event for null first.
        /// </summary>
        internal delegate void UserInterfaceDataEventHandler(string action, string formText, Color textColor);

        /// CM-RX-Data events
        public delegate void ComPortEv_CMDataReady(object sender, CMDataRxEventArgs e);

        #endregion EventsDelegats


        /////////////////////////////////////////////////////////////////////
        // EVENTS - EventObject
        /////////////////////////////////////////////////////////////////////
        #region EventsObject


        /// <summary>
        /// CM-RX-Data events Object
        /// </summary>

        public static event ComPortEv_CMDataReady EvtDlgt_CMDataReady;

        #endregion EventsObject




        /////////////////////////////////////////////////////////////////////
        // METHODS - Internals
        /////////////////////////////////////////////////////////////////////
        #region MethodsInternals

        internal static void OnCMDataReady(string strData)
        {
            // Wraps the answer in a CMDataRxEventArgs and raises the static event with the boxed
            // integer 0 as sender, so handlers cannot tell which instance or port delivered it. An
            // exception from a subscriber stops the rest of the multicast call and is logged
            // together with the answer text; it never reaches EvtHdlr_DataReceived.
            try
            {
                if (EvtDlgt_CMDataReady != null)
                {
                    CMDataRxEventArgs e = new CMDataRxEventArgs();
                    e.CM_strAnswer = strData;
                    EvtDlgt_CMDataReady(0, e); // Raise the event
                }
            }
            catch (System.Exception ex)
            {
                string strMessage = "Fatal Error...[CM-Data=\"" + strData + "\"]..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, c_ModuleName, "OnCMDataReady", strMessage);
            }
        }


        // CloseComPort
        internal UartOpenCloseReturnCodes eCloseComPort(SerialPort portToClose)
        {
            // Closes the given port, closes the event gate and detaches the handlers stored by the
            // last open. A null port returns ERR_Params; an already closed port returns
            // WRN_ConnectionAlreadyClosed without touching anything; a port still open after Close
            // returns ERR_OperationFailed. Exceptions map to ERR_OperationFailed,
            // ERR_IO_or_Security, ERR_IO or ERR_General and also set both change flags, which
            // blocks writes until a later open succeeds.
            try
            {
                string strMessage = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strMessage);
                // Clears the status line before any work is done.
                if (UserInterfaceData != null) // Display message
                {
                    UserInterfaceData.Invoke(
                        "DisplayStatus",
                        "",
                        Color.Black);
                }

                bool bSuccess = true;
                bool bAlreadyClosed = false;
                UartOpenCloseReturnCodes eReturnCode = UartOpenCloseReturnCodes.OK;
                // A null port only sets the result here; the bSuccess tests below short-circuit
                // before the port is dereferenced.
                if (portToClose == null)
                {
                    bSuccess = false;
                    eReturnCode = UartOpenCloseReturnCodes.ERR_Params;
                    strMessage = "No Port to Close...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strMessage);
                }

                if ((bSuccess) && (!portToClose.IsOpen)) // Already Closed!
                {
                    bAlreadyClosed = true;
                    eReturnCode = UartOpenCloseReturnCodes.WRN_ConnectionAlreadyClosed;
                    strMessage = "Port already Closed - Skipping..." + portToClose.PortName;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strMessage);
                }

                if ((bSuccess) && (!bAlreadyClosed))
                {
                    // Close UART Terminal
                    portToClose.Close();

                    // With the gate closed, no answer is raised through EvtDlgt_CMDataReady until
                    // the flag is set again.
                    lock(m_lock_objDataAccess)
                    {
                        m_bCMDataRxEventEn = false; // Закрытие канала
                    }

                    // Detache Non-Used Software Events Handlers (Event - DataReceived)
                    for (int i = 0; i < 5; i++)
                    {
                        // Removing a handler that is not attached does nothing, and delegates for
                        // the same method and instance compare equal. The loop therefore removes
                        // up to five attachments of this instance's EvtHdlr_DataReceived, even
                        // ones made through a delegate from an earlier open. If the field is still
                        // null, the removal has no effect.
                        portToClose.DataReceived -= SerialDataReceivedEventHandlerRtn;
                    }
                    // Detache UART Error Software Events Handlers (Event - ErrorReceived)
                    for (int i = 0; i < 5; i++)
                    {
                        // Same removal for the error handler, up to five attachments.
                        portToClose.ErrorReceived -= SerialErrorReceivedEventHandlerRtn;
                    }

                    strMessage = "Closing \"" + portToClose.PortName + "\".";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strMessage);
                    if (UserInterfaceData != null) // Display message
                    {
                        UserInterfaceData.Invoke(
                            "DisplayCurrentSettings",
                            "",
                            Color.Black);
                    }

                    // IsOpen is checked after Close instead of assuming it worked; a port that
                    // still reports open gives ERR_OperationFailed.
                    if (portToClose.IsOpen)
                    {
                        bSuccess = false;
                        eReturnCode = UartOpenCloseReturnCodes.ERR_OperationFailed;
                        string strTemp = "Failure: The port is not closed...";
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strTemp);
                    }
                }

                // The final log entry is Info only for a real close; skipped and failed closes are
                // logged as warnings. For example, a null port logs "End(Error).ERR_Params".
                if (bSuccess)
                {
                    if (bAlreadyClosed)
                    {
                        strMessage = "End(Skipped).";
                    }
                    else
                    {
                        strMessage = "End(OK).";
                    }
                }
                else
                {
                    strMessage = "End(Error)." + eReturnCode.ToString();
                }
                DebugView.Write(bSuccess && !bAlreadyClosed ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strMessage);
                return eReturnCode;

            }
            catch (System.InvalidOperationException ex)
            {
                // Marking both flags makes eWriteToComPort refuse to send and makes the next
                // eOpenComPort reopen instead of skipping. The other catches below do the same
                // with their own codes.
                m_bParameterChanged = true;
                m_bPortChanged = true;
                DisplayException(c_ModuleName, ex);
                string strTemp = "Failure: The port is not closed..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strTemp);
                return UartOpenCloseReturnCodes.ERR_OperationFailed;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                m_bParameterChanged = true;
                m_bPortChanged = true;
                DisplayException(c_ModuleName, ex);
                string strTemp = "Failure: I/O or Security error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strTemp);
                return UartOpenCloseReturnCodes.ERR_IO_or_Security;
            }
            catch (System.IO.IOException ex)
            {
                m_bParameterChanged = true;
                m_bPortChanged = true;
                DisplayException(c_ModuleName, ex);
                string strTemp = "Failure: I/O Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strTemp);
                return UartOpenCloseReturnCodes.ERR_IO;
            }
            catch (System.Exception ex)
            {
                m_bParameterChanged = true;
                m_bPortChanged = true;
                DisplayException(c_ModuleName, ex);
                string strTemp = "Failure: General Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eCloseComPort", strTemp);
                return UartOpenCloseReturnCodes.ERR_General;
            }

        } // eCloseComPort

        // EvtHdlr_DataReceived ............................................................
        // The data received event handler. Gets called whenever data is received on the port.
        internal void EvtHdlr_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on the secondary thread SerialPort uses for DataReceived, or on the Mono
            // polling thread with null event args, which it never reads. It reads the bytes
            // BytesToRead reports, decodes them and passes them one character at a time to
            // Parser.bUnWrapper2 together with a builder local to this call. Each time the parser
            // returns true with a non-empty builder, the builder text is treated as one answer.
            // Exceptions are logged and shown, and answers already queued stay queued.
            bool bSuccess;
            string strMessage;
            string strReceivedData;
            bool bCMDataRxEventEn = false;
            StringBuilder sbCmTempAnswer = new StringBuilder(1024);
            try
            {
                strMessage = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "EvtHdlr_DataReceived", strMessage);

                strReceivedData = "";
                sbCmTempAnswer.Remove(0, sbCmTempAnswer.Length); // Clear SB

                strReceivedData = null;
                // Read Data From The Port
                SerialPort port = (SerialPort)sender;
                // BytesToRead is sampled once; bytes arriving after that wait for the next event
                // or poll. A count of zero gives an empty array and an empty string, so the parser
                // is not called and an empty text is appended to the monitor.
                int iSize = port.BytesToRead;
                byte[] bytes = new byte[iSize];

                port.Read(bytes, 0, iSize);
                strReceivedData = strConvertByteArrayToString(bytes);

                m_iReceivedDataLength += strReceivedData.Length; // Data counter

                // Every Parser call in this class goes through Parser.m_lock_objDataAccess, the
                // same lock eOpenComPort holds for bReset and the write path holds for display
                // formatting.
                lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                {
                    strMessage = CM_Interface.Parser.Parser.strAdjustRsString4Display("Got COM-Port data (answer) - [" + strReceivedData.Length.ToString() + " chars] " + strReceivedData);
                }
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, c_ModuleName, "EvtHdlr_DataReceived", strMessage);
                foreach (char c in strReceivedData)
                {
                    lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                    {
                        // The lock is taken per character, so other threads can use the parser
                        // between characters of the same chunk.
                        bSuccess = CM_Interface.Parser.Parser.bUnWrapper2(c, sbCmTempAnswer);
                    }
                    if (bSuccess == true)
                    {
                        if (sbCmTempAnswer.Length > 0)
                        {
                            // Monitor.Pulse must be called while holding the lock it signals, so
                            // the enqueue and the pulse both happen inside
                            // m_activatelock_objFromUart. The queue lock nests inside it; any code
                            // that takes both must take them in this order to avoid a deadlock.
                            lock (UART.m_activatelock_objFromUart)
                            {
                                lock (UART.m_buflock_objCMParserAnswer)
                                {
                                    UART.m_buf_strCMParserAnswer.Enqueue(sbCmTempAnswer.ToString());
                                }
                                // Wakes one thread waiting on this lock. If no thread is waiting
                                // the pulse has no effect, but the answer remains in the queue.
                                System.Threading.Monitor.Pulse(UART.m_activatelock_objFromUart);

                                // When the gate is open, it is closed before the answer is raised.
                                // Later answers in the same chunk then go only to the queue until
                                // the gate is opened again.
                                lock (m_lock_objDataAccess)
                                {
                                    bCMDataRxEventEn = m_bCMDataRxEventEn; // Считывание состояния канала
                                }
                                if (bCMDataRxEventEn == true) // Обработчик все еще принимает первые данные
                                {

                                    lock (m_lock_objDataAccess)
                                    {
                                        m_bCMDataRxEventEn = false; // Закрытие канала
                                    }
                                    // ToString makes a separate string, so later changes to the
                                    // builder do not affect what subscribers receive.
                                    OnCMDataReady(sbCmTempAnswer == null ? "" : sbCmTempAnswer.ToString());
                                }
                            } // lock m_activatelock_objFromUart
                        }
                    } //if (bSuccess == true)
                } // foreach

                // Echoes the decoded chunk as it arrived, whether it completed any answers or not.
                if (UserInterfaceData != null) // Display message
                {
                    UserInterfaceData(
                        "AppendToMonitorTextBox",
                        strReceivedData,
                        Color.Black);
                }

                strMessage = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, c_ModuleName, "EvtHdlr_DataReceived", strMessage);

            }
            catch (System.Exception ex)
            {
                string strTemp = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, c_ModuleName, "EvtHdlr_DataReceived", strTemp);
                DisplayException(c_ModuleName, ex);
            }

        } // EvtHdlr_DataReceived


        /// <summary>
        /// Builds "&lt;module&gt;: Exception: message. Method: name" from the exception and the
        /// name of the method that threw it, shows it in red through the "DisplayStatus" action and
        /// logs it. If building or showing the message throws, for example when TargetSite is null,
        /// that second failure is only logged.
        /// </summary>
        private void DisplayException(string moduleName, Exception ex)
        {
            try
            {
                string strMsg = "<" + moduleName + ">: " + "Exception: " + ex.Message +
                    ". Method: " + ex.TargetSite.Name;
                if (UserInterfaceData != null) // Display message
                {
                    UserInterfaceData(
                        "DisplayStatus",
                        strMsg,
                        Color.Red);
                }
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "DisplayException", strMsg);
            }
            catch (System.Exception ex2)
            {
                string strMsg2 = "Fatal Error..." + ex2.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "DisplayException", strMsg2);
            }
        }


        // EvtHdlr_ErrorReceived  ... ........................................
        // The Error received event handler. Gets called whenever an Error (such as parity error) is received on the port.
        private void EvtHdlr_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Only logs: the SerialError kind becomes a short text written as an error entry, and
            // the port, flags and return codes are left unchanged. Kinds other than the five
            // listed produce "Unknown Error Type.".
            try
            {
                string strMessage;
                SerialError receivedUartError;
                strMessage = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, c_ModuleName, "EvtHdlr_ErrorReceived", strMessage);


                receivedUartError = default(SerialError);
                strMessage = "(Event ErrorReceived) ";
                receivedUartError = e.EventType;
                switch (receivedUartError)
                {
                    case SerialError.Frame:
                        strMessage = strMessage + "Framing error.";
                        break;
                    case SerialError.Overrun:
                        strMessage = strMessage + "Character buffer overrun.";
                        break;
                    case SerialError.RXOver:
                        strMessage = strMessage + "Input buffer overflow.";
                        break;
                    case SerialError.RXParity:
                        strMessage = strMessage + "Parity error.";
                        break;
                    case SerialError.TXFull:
                        strMessage = strMessage + "Output buffer full.";
                        break;
                    default:
                        strMessage = strMessage + "Unknown Error Type.";
                        break;
                }
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, c_ModuleName, "EvtHdlr_ErrorReceived", strMessage);

                strMessage = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, c_ModuleName, "EvtHdlr_bCloseComPort", strMessage);

            }
            catch (System.Exception ex)
            {
                string strTemp = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, c_ModuleName, "EvtHdlr_ErrorReceived", strTemp);
            }

        } // EvtHdlr_ErrorReceived


        // FindComPorts
        internal static void FindComPorts()
        {
            // Rebuilds the static port list and s_bComPortExists. The list is what
            // SerialPort.GetPortNames reports, plus the configured CMIfc.CM_strPortName when a
            // file of that name exists and is not already listed, then sorted. Example:
            // GetPortNames gives {"COM3", "COM1"} and no extra file exists, so the list becomes
            // {"COM1", "COM3"}, the flag becomes true and the log reads "Available COM-Ports[2]:
            // COM1, COM3, ".
            try
            {
                string strMessage;
                bool bSuccess;
                strMessage = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "FindComPorts", strMessage);

                bSuccess = true; 
                // Cleared first, so a failed or empty search leaves eOpenComPort refusing to open.
                s_bComPortExists = false;
                s_astrMyPortNames = SerialPort.GetPortNames();
                // Mono lists only /dev/ttyS*, ttyUSB* and ttyACM*: the CM port of the setting (e.g. a
                // pseudo-terminal) is listed too while it stands.
                if (System.IO.File.Exists(CMIfc.CM_strPortName) && !s_astrMyPortNames.Contains(CMIfc.CM_strPortName))
                {
                    // Concat followed by ToArray builds a new array one element longer; the added
                    // name is sorted with the others below.
                    s_astrMyPortNames = s_astrMyPortNames.Concat(new string[] { CMIfc.CM_strPortName }).ToArray();
                }
                // With no names at all, the flag stays false, a warning is logged and the array
                // stays assigned as empty.
                if ((s_astrMyPortNames == null) || (s_astrMyPortNames.Length == 0)) // Check if any COM ports were
                // found and alert the user.
                {
                    bSuccess = false;
                    s_bComPortExists = false;
                    strMessage = "No COM-Ports detected on this computer :-o";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "FindComPorts", strMessage);
                }
                else // If not an error, sort the array.
                {
                    s_bComPortExists = true;
                    // Sorting compares strings character by character, not by port number, so
                    // {"COM2", "COM10"} sorts as "COM10", "COM2" because '1' comes before '2'.
                    Array.Sort(s_astrMyPortNames);
                    try
                    {

                        strMessage = "Available COM-Ports[" + s_astrMyPortNames.Length.ToString() + "]: ";

                        foreach (string strPortName in s_astrMyPortNames)
                        {
                            strMessage = strMessage + strPortName + ", ";
                        }
                        DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, c_ModuleName, "FindComPorts", strMessage);

                    }
                    catch
                    {
                        // A failure here only changes the log text; the flag stays true.
                        strMessage = "Unable to show Ports details...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, c_ModuleName, "FindComPorts", strMessage);
                    }
                }

                if (bSuccess)
                {
                    strMessage = "End(OK)";
                }
                else
                {
                    strMessage = "End(Error)";
                }
                DebugView.Write(bSuccess ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "FindComPorts", strMessage);
            }
            catch (System.Exception ex)
            {
                s_bComPortExists = false;
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "FindComPorts", strMsg);
            }

        }

        // OpenComPort
        internal UartOpenCloseReturnCodes eOpenComPort()
        {
            // Opens m_spSelectedPort with the name and settings it already holds, in four steps:
            // close m_spPreviousPort if it is still open; skip if the selected port is already
            // open and m_bPortChanged is clear; create new handler delegates; then open, set
            // timeouts, attach handlers and reset the parser. Returns OK only when this call
            // opened the port, WRN_ConnectionAlreadyOpen for the skip, and an ERR code otherwise.
            // Every exception is caught and mapped to a code.
            try
            {
                string strMessage;
                bool bSuccess;
                bool bSkip;
                bool bPorpOpenedHere = false;
                UartOpenCloseReturnCodes eReturnCode = UartOpenCloseReturnCodes.ERR_General;
                strMessage = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);

                bSuccess = true;
                bSkip = false;
                bPorpOpenedHere = false;
                // Without a prior FindComPorts that found ports, nothing below runs and the log
                // reads "End(Error)...ERR_NoComPorts".
                if (!s_bComPortExists)
                {
                    bSuccess = false;
                    eReturnCode = UartOpenCloseReturnCodes.ERR_NoComPorts;

                    strMessage = "Failed: No COM-Port on this computer...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                }

                // Exceptions from the steps below are caught by the handlers at the end of this
                // block, so the method still reaches the final log and returns a specific code.
                try
                {
                    if (bSuccess)
                    {
                        // (1) Non requested Port - Close anyway!!!
                        if (m_spPreviousPort.IsOpen)
                        {
                            eReturnCode = UartOpenCloseReturnCodes.WRN_PrevConnectionWasClosed;
                            strMessage = "Previous Port is open - Closing..." + m_spPreviousPort.PortName;
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                            
                            // Opening of the selected port continues whatever this close returns.
                            eCloseComPort(m_spPreviousPort);
                        }

                        // (2) Request Port - Port is Open, And NO Parameters changing since the last parameterCheck
                        if (m_spSelectedPort.IsOpen && (!m_bPortChanged))
                        {
                            // The existing handlers and parser state are kept, and the result is
                            // WRN_ConnectionAlreadyOpen.
                            bSkip = true;
                            eReturnCode = UartOpenCloseReturnCodes.WRN_ConnectionAlreadyOpen;
                            strMessage = "Port Already Open - skipping..." + m_spPreviousPort.PortName;
                            DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                        }

                        // (3) Create UART Event Listener Fucntions ONLY! once in the open session
                        if ((bSuccess) && (!bSkip))
                        {
                            // These run before Open, so even an open that then fails replaces the
                            // fields eCloseComPort detaches through. Replacing them also ends the
                            // polling thread started by an earlier open on Mono.
                            SerialDataReceivedEventHandlerRtn = new SerialDataReceivedEventHandler(this.EvtHdlr_DataReceived);
                            SerialErrorReceivedEventHandlerRtn = new SerialErrorReceivedEventHandler(this.EvtHdlr_ErrorReceived);
                            strMessage = "Data and Error Handler were set.";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                        }


                        // (4) Open port, if necessary
                        if ((bSuccess) && (!bSkip))
                        {
                            strMessage = "Openning Port..." + m_spSelectedPort.PortName;
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                            // Mono 6.8 opens no port without modem lines (a pseudo-terminal): there the
                            // stand-in opens it.
                            try { m_spSelectedPort.Open(); }
                            catch (System.IO.IOException) when (Type.GetType("Mono.Runtime") != null) { PtyPort.Pty.Open(m_spSelectedPort); }

                            // Success of Open and of the Mono fallback is judged only by IsOpen
                            // afterwards; a port that reports closed gives ERR_OperationFailed
                            // without any exception. On other runtimes an IOException from Open is
                            // not caught by the filter above and ends in the ERR_IO handler below.
                            if (!m_spSelectedPort.IsOpen)
                            {
                                bSuccess = false;
                                eReturnCode = UartOpenCloseReturnCodes.ERR_OperationFailed;
                                strMessage = "Failed Openning COM-Port..." + m_spSelectedPort.PortName;
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                            }

                            if (bSuccess)
                            {
                                // Both timeouts are 5000 ms; a write blocked longer throws
                                // TimeoutException, which eWriteToComPort maps to ERR_Timeout.
                                m_spSelectedPort.ReadTimeout = 5000;
                                m_spSelectedPort.WriteTimeout = 5000;

                                lock(m_lock_objDataAccess)
                                {
                                    // The gate starts closed on each open, so EvtDlgt_CMDataReady
                                    // stays silent until bCMDataRxEventEn is set.
                                    m_bCMDataRxEventEn = false; // Первоначальное закрытие канала
                                }
                                // Attach Software Events Handlers (Event - DataReceived)
                                m_spSelectedPort.DataReceived += SerialDataReceivedEventHandlerRtn;
                                // Attach UART Error Software Events Handlers (Event - ErrorReceived)
                                m_spSelectedPort.ErrorReceived += SerialErrorReceivedEventHandlerRtn;
                                // Mono never raises DataReceived: there a thread hands what arrives to
                                // the same handler, while the port stays open with this open's handler.
                                if (Type.GetType("Mono.Runtime") != null)
                                {
                                    // The port and delegate are copied into locals so the loop
                                    // keeps watching this open's port even after m_spSelectedPort
                                    // or the handler field change. The loop ends when that port
                                    // closes or a later open replaces the handler field. Every 20
                                    // ms it calls the handler only if bytes are waiting, and it
                                    // drops any exception and keeps polling. As a background
                                    // thread it does not keep the process alive.
                                    SerialPort spPolled = m_spSelectedPort;
                                    SerialDataReceivedEventHandler rtnPolled = SerialDataReceivedEventHandlerRtn;
                                    new Thread(() =>
                                    {
                                        while (spPolled.IsOpen && ReferenceEquals(rtnPolled, SerialDataReceivedEventHandlerRtn))
                                        {
                                            try { if (spPolled.BytesToRead > 0) EvtHdlr_DataReceived(spPolled, null); } catch { }
                                            Thread.Sleep(20);
                                        }
                                    }) { IsBackground = true }.Start();
                                }

                                if (UserInterfaceData != null) // Display message
                                {
                                    UserInterfaceData("DisplayCurrentSettings", "", Color.Black);
                                }
                                if (UserInterfaceData != null) // Display message
                                {
                                    UserInterfaceData("DisplayStatus", "", Color.Black);
                                }
                                
                                // Marks that this call opened the port; only then is the final log
                                // entry Info rather than a warning.
                                bPorpOpenedHere = true;
                                eReturnCode = UartOpenCloseReturnCodes.OK;

                                // bReset runs under the parser lock like every other Parser call
                                // in this class, after the handlers are attached.
                                lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                                {
                                    CM_Interface.Parser.Parser.bReset(); // Защищенная функция
                                }
                                // Clearing the flag lets eWriteToComPort send and lets the next
                                // eOpenComPort skip while the port stays open.
                                m_bPortChanged = false; // Во избежание
                                strMessage = "Port \"" + m_spSelectedPort.PortName + "\" is open now.";
                                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, c_ModuleName, "eOpenComPort", strMessage);
                            }// if (bSuccess)
                        } // 4 Open port, if necessary                

                    } // if (bSuccess)
                }
                catch (System.InvalidOperationException ex2)
                {
                    // Each exception type sets its own code and both change flags, shows the
                    // exception, and falls through to the final log and return.
                    eReturnCode = UartOpenCloseReturnCodes.ERR_OperationFailed;
                    m_bParameterChanged = true;
                    m_bPortChanged = true;
                    strMessage = "Failure: The port is not open..." + ex2.Message;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                    DisplayException(c_ModuleName, ex2);
                }
                catch (System.UnauthorizedAccessException ex2)
                {
                    eReturnCode = UartOpenCloseReturnCodes.ERR_IO_or_Security;
                    m_bParameterChanged = true;
                    m_bPortChanged = true;
                    strMessage = "Failure: I/O or Security error..." + ex2.Message;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                    DisplayException(c_ModuleName, ex2);
                }
                catch (System.IO.IOException ex2)
                {
                    eReturnCode = UartOpenCloseReturnCodes.ERR_IO;
                    m_bParameterChanged = true;
                    m_bPortChanged = true;
                    strMessage = "Failure: I/O Error..." + ex2.Message;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                    DisplayException(c_ModuleName, ex2);
                }
                catch (System.Exception ex2)
                {
                    eReturnCode = UartOpenCloseReturnCodes.ERR_General;
                    m_bParameterChanged =true;
                    m_bPortChanged = true;
                    strMessage = "Failure: Ganaral Error..." + ex2.Message;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                    DisplayException(c_ModuleName, ex2);
                }

                if (bPorpOpenedHere)
                {
                    strMessage = "End(OK)";
                }
                else
                {
                    strMessage = "End(Error)..." + eReturnCode.ToString();
                }
                DebugView.Write(bPorpOpenedHere ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMessage);
                return eReturnCode;
            } // try
            catch (System.Exception ex)
            {
                // Reached only when something outside the inner try throws, such as the logging
                // calls; the caller then gets ERR_General.
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eOpenComPort", strMsg);
                return UartOpenCloseReturnCodes.ERR_General;
            }

        } // eOpenComPort


        // WriteToComPort
        internal UartTxRxReturnCodes eWriteToComPort(string strTextToWrite)
        {
            // Sends a string as one byte per character, converted by byConvertStringToByteArray.
            // It sends nothing and returns ERR_PortNotConnected when the port is null, closed or
            // marked changed. ERR_NYET means no code has been set yet and becomes OK after a
            // write. A refused write logs "End(Error)...ERR_PortNotConnected"; a sent one logs
            // "End(OK).".
            try
            {
                string strMessage;
                // This buffer is replaced by the converter's array before it is used.
                byte[] txStr = new byte[1024];
                int iHowMuch;
                bool bSuccess, bDone;
                UartTxRxReturnCodes eReturnCode;

                strMessage = "Start(\"" + strTextToWrite + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "eWriteToComPort", strMessage);

                // (1) инициация 
                iHowMuch = 0; // Число выведенных байт = 0
                bSuccess = true;
                eReturnCode = UartTxRxReturnCodes.ERR_NYET;

                bDone = false;
                // m_bPortChanged counts as disconnected even when the port is open, so after any
                // failure caught in open or close nothing is sent until eOpenComPort succeeds
                // again.
                if ((m_spSelectedPort == null) || (!m_spSelectedPort.IsOpen) || (m_bPortChanged))
                {
                    bSuccess = false;
                    eReturnCode = UartTxRxReturnCodes.ERR_PortNotConnected;
                    strMessage = "Port is Closed, Aborting data writing...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, c_ModuleName, "eWriteToComPort", strMessage);
                }

                // (2) Преобр string в byte Array -> pass  iLen  ->  Write( byte[] - внутр Массив, 0 - Offset в нем, iHowMuch - with Length)
                // (3) Write
                if (bSuccess)
                {
                    // The converter returns a 1024-byte array and the used length through
                    // iHowMuch; only the first iHowMuch bytes are written. For a string longer
                    // than 1024 characters the converter returns null with length 0;
                    // SerialPort.Write then throws ArgumentNullException, which ends in the
                    // general handler as ERR_General.
                    txStr = byConvertStringToByteArray(strTextToWrite, ref iHowMuch);
                    m_spSelectedPort.Write(txStr, 0, iHowMuch);

                    strMessage = "Data to Port (" + iHowMuch.ToString() + ") - \"" + strTextToWrite + "\".";
                    // Display formatting goes through the parser lock like the other Parser calls
                    // in this class.
                    lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                    {
                        strMessage = CM_Interface.Parser.Parser.strAdjustRsString4Display(strMessage);
                    }
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "eWriteToComPort", strMessage);
                    bDone = true;
                    if (eReturnCode == UartTxRxReturnCodes.ERR_NYET) // Esli ne ustanowlen nenuljevoj Kod
                    {
                        eReturnCode = UartTxRxReturnCodes.OK;
                    }
                }

                if (bDone == true)
                {
                    strMessage = "End(OK).";
                }
                else
                {
                    strMessage = "End(Error).";
                }
                if (eReturnCode != UartTxRxReturnCodes.OK) // Vystavlyaem dopolnitelnoe Soobszenie
                {
                    strMessage = strMessage + ".." + eReturnCode.ToString();
                }
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, c_ModuleName, "eWriteToComPort", strMessage);
                return eReturnCode;
            } // try
            catch (System.TimeoutException ex)
            {
                // The write exceeded WriteTimeout. The port stays open and neither flag changes,
                // so a later write is not blocked by this failure.
                DisplayException(c_ModuleName, ex);
                string strTemp = "Fatal Error (Timeout)..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eWriteToComPort", strTemp);
                return UartTxRxReturnCodes.ERR_Timeout;
            }
            catch (System.InvalidOperationException ex)
            {
                // Only m_bParameterChanged is set here; m_bPortChanged is left as it was, so this
                // failure alone does not trip the check at the top of this method.
                DisplayException(c_ModuleName, ex);
                m_bParameterChanged = true;                     // Это нужно, т.к. после прерывания стоит угроза следующего:
                if (UserInterfaceData != null) // Display message    // чай параметры могут быть перепутаны и это приведет
                {                                               // к еще более неприыатным последствиям!
                    UserInterfaceData("DisplayCurrentSettings", "", Color.Black);
                }
                string strTemp = "Fatal Error (Methode don't match IO's state)..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eWriteToComPort", strTemp);
                return UartTxRxReturnCodes.ERR_OperationFailed;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                // Only in this handler is the selected port closed through eCloseComPort. Once it
                // reports closed, later writes return ERR_PortNotConnected until a new open.
                DisplayException(c_ModuleName, ex);
                eCloseComPort(m_spSelectedPort);
                m_bParameterChanged = true;                     // Это нужно, т.к. после прерывания стоит угроза следующего:
                if (UserInterfaceData != null) // Display message    // чай параметры могут быть перепутаны и это приведет
                {                                               // к еще более неприыатным последствиям!
                    UserInterfaceData("DisplayCurrentSettings", "", Color.Black);
                }
                string strTemp = "Fatal Error (I/O or Security error)..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eWriteToComPort", strTemp);
                return UartTxRxReturnCodes.ERR_IO_or_Security;
            }
            catch (System.Exception ex)
            {
                // Any other failure, including the null buffer from an over-long string, is shown,
                // marks the settings changed and returns ERR_General.
                DisplayException(c_ModuleName, ex);
                m_bParameterChanged = true;                     // Это нужно, т.к. после прерывания стоит угроза следующего:
                if (UserInterfaceData != null) // Display message    // чай параметры могут быть перепутаны и это приведет
                {                                               // к еще более неприыатным последствиям!
                    UserInterfaceData("DisplayCurrentSettings", "", Color.Black);
                }
                string strTemp = "Fatal Error (General)..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "eWriteToComPort", strTemp);
                return UartTxRxReturnCodes.ERR_General;
            }
        }//  eWriteToComPort


        /// <summary>
        /// Maps each character to one byte: codes 0 to 255 pass unchanged, 1488 to 1514 shift down
        /// to 224 to 250, and any other code becomes '?' (63). Example: "A" gives 65, char 1490
        /// gives 1490 - 1488 + 224 = 226, and char 8364 gives 63. The result is a 1024-byte array
        /// with the used length returned through iLen. A string longer than 1024 characters
        /// overruns the array and a null input throws; in both cases the catch returns null with
        /// iLen 0.
        /// </summary>
        internal byte[] byConvertStringToByteArray(string strIN, ref int iLen)
        {
            try
            {
                string strMessage;
                int iCharVal, irLen;
                byte uiByValue;
                byte[] byTemp = new byte[1024];
                strMessage = "Start(\"" + strIN + "\").";
                lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                {
                    strMessage = CM_Interface.Parser.Parser.strAdjustRsString4Display(strMessage);
                }
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "byConvertStringToByteArray", strMessage);
                // (1) ИНИЦИАЦИЯ
                iLen = 0; // Число выведенных байт = 0
                irLen = 0;

                // (2) Преобр string  в  byte Array

                foreach (char c in strIN)
                {
                    iCharVal = c;
                    // Codes up to 255 go out as raw bytes, including 0 and 128 to 223.
                    // strConvertByteArrayToString drops 0 and reads 128 to 223 and 251 to 255 as
                    // '?', so only 1 to 127 and the shifted band survive a round trip unchanged.
                    if (iCharVal <= 255)
                    {
                        uiByValue = (byte)iCharVal;
                    }
                    else
                    {
                        if ((iCharVal >= 1488) && (iCharVal <= 1514))
                        {
                            uiByValue = (byte)(iCharVal - 1488 + 224);
                        }
                        else
                        {
                            uiByValue = (byte)'?';
                        }
                    }
                    byTemp[irLen++] = uiByValue;
                }
                iLen = irLen;
                strMessage = "End(" + iLen.ToString() + " bytes).";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, c_ModuleName, "byConvertStringToByteArray", strMessage);
                return byTemp;
            }
            catch (System.Exception ex)
            {
                string strTemp = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "byConvertStringToByteArray", strTemp);
                iLen = 0; // Число выведенных байт = 0
                return null;
            }
        }//  byConvertStringToByteArray

        /// <summary>
        /// Reverses the sending map for the bytes it covers: 1 to 127 become the same character,
        /// 224 to 250 become 1488 to 1514, zero bytes are dropped and every other byte becomes '?'.
        /// Example: {65, 0, 226, 200} gives 'A', nothing, char 1490 and '?', a three-character
        /// string. A null buffer throws inside the method, which then returns an empty string.
        /// </summary>
        internal string strConvertByteArrayToString(byte[] byBuf)
        {
            try
            {
                string strTemp, strMessage;
                // (1) Initialization
                int i;
                char cChar;
                byte byVal;
                StringBuilder sb = new StringBuilder(1024);
                strMessage = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, c_ModuleName, "strConvertByteArrayToString", strMessage);

                strTemp = "";
                sb.Remove(0, sb.Length); // Clear SB

                for (i = 0; i < byBuf.Length; i++)
                {
                    byVal = byBuf[i];
                    // Dropping zero bytes shortens the text, so the string length and the byte
                    // count differ whenever the data contains a 0.
                    if (byVal > 0)
                    {
                        if ((byVal >= 1) && (byVal <= 127))
                        {
                            cChar = (char)byVal;
                        }
                        else
                        {
                            if ((byVal >= 224) && (byVal <= 250)) // e.g. 231 is Hebrew
                            {
                                cChar = (char)(byVal - 224 + 1488);
                            }
                            else
                            {
                                cChar = '?';
                            }
                        }
                        sb.Append(cChar);
                    } // if (byVal > 0)
                } // for (int i=0; i< byBuf.Length; i++)

                strTemp = sb.ToString();
                lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                {
                    strMessage = CM_Interface.Parser.Parser.strAdjustRsString4Display("End(" + strTemp + ").");
                }
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, c_ModuleName, "strConvertByteArrayToString", strMessage);
                return strTemp;
            } // try
            catch (System.Exception ex)
            {
                string strTemp = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, c_ModuleName, "strConvertByteArrayToString", strTemp);
                return "";
            }
        } // strConvertByteArrayToString

        #endregion MethodsInternals




        /////////////////////////////////////////////////////////////////////
        // ENUMS
        /////////////////////////////////////////////////////////////////////
        #region EnumsUART

        public enum UartOpenCloseReturnCodes : uint
        {
            /// <summary>
            /// Warnings run from WRN_General (0x1001) to WRN_ConnectionAlreadyClosed (0x1004), with
            /// WRN_Last at 0x1005. Errors run from ERR_General (0x2001) to ERR_IO_or_Security
            /// (0x2007), with ERR_Last at 0x2008. FLG_WARNING and WRN_First share 0x1000, so
            /// ToString on that value may show either name. Inserting a member in the middle of a
            /// band shifts every later value in that band.
            /// </summary>
            OK = 0x0000,

            // At or above FLG_WARNING a code is no plain success (UART compares this band).
            FLG_WARNING = 0x1000,
            
            WRN_First = 0x1000,
            WRN_General,
            WRN_PrevConnectionWasClosed,  
            WRN_ConnectionAlreadyOpen,
            WRN_ConnectionAlreadyClosed,
            WRN_Last,

            ERR_First = 0x2000,
            ERR_General,
            ERR_Params,
            ERR_NoComPorts,
            ERR_ComPortNotExist,
            ERR_OperationFailed,
            ERR_IO,
            ERR_IO_or_Security
            ,
            ERR_Last

        } // UartOpenCloseReturnCodes

        /// <summary>
        /// Warnings run from WRN_General (0x1001) to WRN_NoAcyncRxData (0x1005); errors run from
        /// ERR_General (0x2001) to ERR_InvalidHandle_SerialPortNotOpen (0x200A), with ERR_Last at
        /// 0x200B. ERR_NYET (0x2004) is the starting value eWriteToComPort uses before any outcome
        /// is known. FLG_ERROR and WRN_First share 0x1000, and FLG_CRITICAL and ERR_First share
        /// 0x2000, so ToString on those values may show either name.
        /// </summary>
        public enum UartTxRxReturnCodes : uint
        {
            OK = 0x0000,

            // The bands UART compares against: at or above FLG_ERROR a warning or an error, at or
            // above FLG_CRITICAL an error; WRN_NoAcyncRxData and ERR_InvalidHandle_SerialPortNotOpen
            // are the last of each band.
            FLG_ERROR = 0x1000,
            FLG_CRITICAL = 0x2000,
            
            WRN_First = 0x1000,  
            WRN_General,
            WRN_Reconnected,
            WRN_Empty,
            WRN_ParserOutEmpty,
            WRN_NoAcyncRxData,
            WRN_Last,

            ERR_First = 0x2000,
            ERR_General,
            ERR_Params,
            ERR_PortNotConnected,
            ERR_NYET,               //Zaglushka dlja Vnutrennego Pol'zovania
            ERR_Timeout,
            ERR_Abort,
            ERR_OperationFailed,
            ERR_IO,
            ERR_IO_or_Security,
            ERR_InvalidHandle_SerialPortNotOpen,

            ERR_Last
        } // UartTxRxReturnCodes


        #endregion EnumsUART

    } // public class ComPorts


}
