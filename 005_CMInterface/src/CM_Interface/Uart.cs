/*
 * Drives one serial port for a Comms-Monitor device: it checks the computer's COM ports, opens a
 * named one at fixed 9600 baud with no handshake, writes commands optionally framed with STX/ETX,
 * and waits for answers. Answers come one per call from a static string queue, and a waiting
 * receive wakes every 250 ms or when its monitor object is pulsed. The queue, its lock, the wait
 * monitor and the abort flag are static and shared by all instances, while each instance owns its
 * own ComPorts object. A port must be open before receiving, and CM_eSendCmd chains a clearing
 * send with one receive.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Collections.Generic;
using System.Security.Principal;
using System.Text;
using System.Diagnostics;
using System.Configuration;

using CM_Interface.Utils.DebugViewer;

namespace CM_Interface
{
    /// <summary>
    /// Each instance drives the selected port of its own ComPorts object. It closes spPreviousPort,
    /// when that port is open, before opening a valid name and on every close. Each public method
    /// wraps its work in a catch-all that logs the exception and returns false or ERR_General; the
    /// constructor only logs. Errors inside these bodies are therefore reported through return
    /// codes and the log.
    /// </summary>
    public class UART
    {
        ///////////////////////////////////////////////////////////////////////////////////
        #region Fields (Private)
        ///////////////////////////////////////////////////////////////////////////
        #region Comms-Monitor UART Configuration Properties Fields (Private Constants)

        private const int c_CMProps_iBaudRate = 9600;
        /// <summary>
        /// Baud rate 9600 and no handshake are written on every init and open. UART_eOpenConnection
        /// reuses an already open port only while its baud rate and handshake still equal these two
        /// constants.
        /// </summary>
        private const Handshake c_CMProps_eHandshake = Handshake.None;

        #endregion UART for Comms-Monitor Configuration Properties Fields
        ///////////////////////////////////////////////////////////////////////////
        #endregion Fields
        ///////////////////////////////////////////////////////////////////////////////////
        #region Constructors + Inits (Private)
        ///////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Constructor
        /// </summary>
        public UART()
        {
            // The m_clsComPort field initializer has run before this body starts, so UART_Init can
            // use the port object. An exception thrown here is logged and construction still
            // completes.
            try
            {
                string strRes = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), "UART(constructor)", strRes);

                //Init the UART
                UART_Init();

                strRes = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), "UART(constructor)", strRes);
            }
            catch (Exception excp)
            {
                string strRes = "Fatal Error..." + excp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), "UART(constructor)", strRes);
            }
        }

        /// <summary>
        /// Init the UART.
        /// </summary>
        private void UART_Init()
        {
            // Sets the selected port back to COM1 at the fixed settings without opening it, then
            // resets the shared parser and empties the shared answer queue, so no answer from an
            // earlier session survives. When the search reports no COM ports nothing is changed
            // and only a warning is logged. The method returns nothing, so callers get no sign of
            // either outcome.
            try
            {
                bool    bRes = true;

                string  strRes = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                //Query connected UARTS
                bool bComPortExists = false;

                // The search and the read of its flag happen under one hold of the ComPorts lock,
                // so another thread taking that lock cannot start a new search between the two
                // steps.
                lock (COMPortTerminal.ComPorts.m_lock_objDataAccess)
                {
                    COMPortTerminal.ComPorts.FindComPorts();
                    bComPortExists = COMPortTerminal.ComPorts.s_bComPortExists;
                }
                if (!bComPortExists)
                {
                    bRes = false;
                    strRes = "No COM-Ports in this computer...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);
                }

                if (bRes)
                {
                    // Close possibly opened UARt
                    if (m_clsComPort.spSelectedPort.IsOpen)
                    {
                        // The port is closed before its name is changed because a SerialPort
                        // throws InvalidOperationException when PortName is set while it is open.
                        m_clsComPort.spSelectedPort.Close();
                    }

                    // Apply default Comms-Monitor parameters
                    m_clsComPort.saved_strPortName = "COM1";
                    // The saved_ copy gets the same name, baud rate and handshake as the live
                    // SerialPort below, so both agree after init. UART_eOpenConnection repeats
                    // these writes with the port name it matched.
                    m_clsComPort.saved_iBitRate = c_CMProps_iBaudRate;
                    m_clsComPort.saved_hsHandshake = c_CMProps_eHandshake;

                    m_clsComPort.spSelectedPort.PortName = "COM1";
                    m_clsComPort.spSelectedPort.BaudRate = c_CMProps_iBaudRate;
                    m_clsComPort.spSelectedPort.Handshake = c_CMProps_eHandshake;

                    (m_clsComPort.bParameterChanged) = true;

                    // The parser and the answer queue are each reset under their own lock, one
                    // after the other and never nested.
                    lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                    {
                        CM_Interface.Parser.Parser.bReset();
                    }

                    lock (m_buflock_objCMParserAnswer)
                    {
                        m_buf_strCMParserAnswer.Clear();
                    }
                }

                // A missing-ports result shows up only here, as End(Error) in the log.
                strRes = bRes ? "End(OK)." : "End(Error).";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

            }
            catch (Exception excp)
            {
                string strRes = "Fatal Error..." + excp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);
            }
        }

        ///////////////////////////////////////////////////////////////////////////
        #endregion Constructor + Init
        ///////////////////////////////////////////////////////////////////////////////////
        #region UART Managment Methods

        /// <summary>
        /// Get available UARTS Names.
        /// </summary>
        /// <param name="astrUartName"></param>
        /// <returns></returns>
        public bool UART_bGetUartsNames(ref string[] astrUartName)
        {
            // Returns true only when the search flags ports and the name array is non-null with at
            // least one entry. The names are written to the ref argument only when the caller
            // passes a non-null array, so a caller must pass some array, even new string[0], to
            // get the list. On failure such a caller receives an empty array, never null.
            try
            {
                bool    bRes = true;

                string  strRes = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                // Starts as an empty array so a failed lookup hands a non-null caller zero names
                // rather than null.
                string[] astrMyPortNames = new string[0];

                // Get Available Uarts in this computer.
                COMPortTerminal.ComPorts.FindComPorts();

                // Fetch Results
                bRes = COMPortTerminal.ComPorts.s_bComPortExists;

                // Three cases fail: ports not flagged, a null name array, or a zero-length one. In
                // each, bRes ends false and the caller gets the empty array from above.
                if (bRes)
                {
                    if (COMPortTerminal.ComPorts.s_astrMyPortNames != null)
                    {
                        if (COMPortTerminal.ComPorts.s_astrMyPortNames.Length <= 0)
                        {
                            bRes = false;
                        }
                    }
                    else
                    {
                        bRes = false;
                    }
                }

                if (bRes)
                {
                    astrMyPortNames = COMPortTerminal.ComPorts.s_astrMyPortNames;
                }

                if (astrUartName != null)
                {
                    astrUartName = astrMyPortNames;
                }

                strRes = bRes ? "End(OK)..." : "End(Error)...";

                if (bRes)
                {
                    // Example: ports COM1 and COM3 produce End(OK)...COM1,COM3, with a trailing
                    // comma.
                    foreach (string strCurrPortName in astrMyPortNames)
                    {
                        strRes += (strCurrPortName + ",");
                    }
                }

                DebugView.Write((bRes)? DebugView.MsgTypes.Info: DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return bRes;
            }
            catch (Exception excp)
            {
                string strRes = "Fatal Error..." + excp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return false;
            }
        }

        /// <summary>
        /// Is Connection Open ?
        /// </summary>
        /// <param name="strUartName"></param>
        /// <returns></returns>
        public bool UART_bIsConnectionOpen(ref string strUartName)
        {
            // Reports whether the selected port is open and, if so, its name. Each port access has
            // its own try, so a failing IsOpen read counts as closed and a failing PortName read
            // as an empty name, rather than reaching the outer catch.
            try
            {
                bool     bRes = true;

                string   strRes = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                bRes = false;
                string strPortName = "";

                try
                {
                    bRes = m_clsComPort.spSelectedPort.IsOpen;
                }
                catch
                {
                    bRes = false;
                }

                if (bRes)
                {
                    try
                    {
                        strPortName = (m_clsComPort.spSelectedPort.PortName == null) ? "" : m_clsComPort.spSelectedPort.PortName;
                    }
                    catch
                    {
                        strPortName = "";
                    }
                }

                // A non-null argument is always overwritten, with the empty string when the port
                // is closed. A null argument is never written, so such a caller gets only the
                // bool.
                if (strUartName != null)
                {
                    strUartName = strPortName;
                }

                strRes = (bRes) ? "End(Open)..." + strPortName : "End(Close)...";

                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return bRes;
            }
            catch (Exception excp)
            {
                string strRes = "Fatal Error..." + excp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return false;
            }
        }

        /// <summary>
        /// Open Connection.
        /// </summary>
        /// <param name="strUartName">UART to connect to.</param>
        /// <returns></returns>
        public COMPortTerminal.ComPorts.UartOpenCloseReturnCodes UART_eOpenConnection(bool bValidateConnectedCM, string strUartName)
        {
            // Returns eOpenComPort's result after a fresh open, WRN_ConnectionAlreadyOpen when the
            // requested port is already open with the fixed settings, or the first failure met:
            // ERR_Params, a failed close of the selected port, ERR_NoComPorts or
            // ERR_ComPortNotExist. Results of eCloseComPort and eOpenComPort are judged against
            // FLG_WARNING. Any code at or above it counts as failure and skips the steps after it.
            try
            {
                bool    bRes = true;
                bool    bPortFound = false;
                bool    bPortOpen = false;

                string  strRes = "Start.";
                string  strMyPortName = "";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);

                // Each failing step overwrites this code and clears bRes, which gates every later
                // step, so the first failure is the one returned.
                COMPortTerminal.ComPorts.UartOpenCloseReturnCodes eReturnCode = COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.OK;

                // Normaliz UARTName

                strMyPortName = (strUartName == null)? "" : strUartName.Trim().ToLower();

                // Verify inputs.

                if (string.IsNullOrWhiteSpace(strUartName))
                {
                    bRes = false;
                    eReturnCode = COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.ERR_Params;
                    strRes = "Input params mismatch - UART-Name Empty...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);
                }

                if (bRes)
                {
                    // Close the previously opened UART (if any)

                    if (m_clsComPort.spPreviousPort.IsOpen)
                    {
                        // The result of closing the previous port is ignored; only a failed close
                        // of the selected port stops the open.
                        m_clsComPort.eCloseComPort(m_clsComPort.spPreviousPort);
                        strRes = "Closing Previous openned port...";
                        DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);
                    }
                }

                //////////////////// Closing the relevant Open UART (but not the other Open UART/s) - Start
                if (bRes)
                {
                    if (m_clsComPort.spSelectedPort.IsOpen)
                    {
                        string strCurrentlyOpenUart = (m_clsComPort.spSelectedPort.PortName == null) ? "" : m_clsComPort.spSelectedPort.PortName.Trim().ToLower();

                        // Names are compared after trimming and lower-casing both sides, so a
                        // request for " com3 " matches an open COM3. A match also needs baud 9600
                        // and no handshake; otherwise the port is closed here and reopened below
                        // with those settings.
                        if ( (strCurrentlyOpenUart != "") && (strCurrentlyOpenUart == strMyPortName) && 
                             (m_clsComPort.spSelectedPort.BaudRate == c_CMProps_iBaudRate) &&
                             (m_clsComPort.spSelectedPort.Handshake == c_CMProps_eHandshake) )
                        {
                            // The open port is kept as it is. bPortOpen skips the search and open
                            // steps below, so the parser is not reset and answers already queued
                            // stay available.
                            bPortOpen = true;
                            eReturnCode = COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.WRN_ConnectionAlreadyOpen;
                            strRes = "UART \"" + strUartName + "\" Already Open...(BaudRate=" + m_clsComPort.spSelectedPort.BaudRate.ToString() + ").";
                            DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);
                        }
                        else
                        {
                            // The name of an open port cannot be changed, hence the close. A close
                            // code below FLG_WARNING lets the method go on, and that code is then
                            // overwritten by the result of a later step.
                            eReturnCode = m_clsComPort.eCloseComPort(m_clsComPort.spSelectedPort);
                            if (eReturnCode >= COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.FLG_WARNING)
                            {
                                bRes = false;
                                strRes = "Failed closing selected port [" + strCurrentlyOpenUart + "]... " + eReturnCode.ToString();
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);
                            }
                        }
                    }
                }
                //////////////////// Closing the relevant Open UART (but not the other Open UART/s) - End

                // Query connected UARTS
                if ( (bRes) && (!bPortOpen) )
                {
                    // The search is rerun here, right before the lookup, instead of reusing the
                    // result from construction.
                    COMPortTerminal.ComPorts.FindComPorts();

                    if (!COMPortTerminal.ComPorts.s_bComPortExists)
                    {
                        bRes = false;
                        eReturnCode = COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.ERR_NoComPorts;
                        strRes = "No COM-Ports on this computer...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);
                    }

                    if (bRes)
                    {
                        // Matching ignores case and surrounding spaces, and on a match the
                        // requested name is replaced by the listed spelling: a request for com3
                        // with COM3 listed opens COM3. The first match ends the loop.
                        foreach (string strCurrUartName in COMPortTerminal.ComPorts.s_astrMyPortNames)
                        {
                            string strInnerPortName = strCurrUartName.Trim().ToLower();

                            if (strMyPortName == strInnerPortName)
                            {
                                bPortFound = true;
                                strMyPortName = strCurrUartName;
                                strRes = "Found UART - " + strMyPortName;
                                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);
                                break;
                            }
                        }

                        if (!bPortFound)
                        {
                            bRes = false;
                            eReturnCode = COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.ERR_ComPortNotExist;
                            strRes = "No Matching UART - " + strUartName;
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);
                        }
                    }

                }

                // Reached only when a port must be opened. Name and settings go to the saved copy
                // and the live port. The parser and answer queue are emptied before eOpenComPort,
                // so no answer from the old connection is handed out after the switch.
                if ((bRes) && (!bPortOpen))
                {
                    // Use the same UART for Saving the parameters
                    m_clsComPort.saved_strPortName = strMyPortName;
                    m_clsComPort.saved_iBitRate = c_CMProps_iBaudRate;
                    m_clsComPort.saved_hsHandshake = c_CMProps_eHandshake;

                    // Use the same UART for Commbox port operation
                    m_clsComPort.spSelectedPort.PortName = strMyPortName;
                    m_clsComPort.spSelectedPort.BaudRate = c_CMProps_iBaudRate;
                    m_clsComPort.spSelectedPort.Handshake = c_CMProps_eHandshake;

                    (m_clsComPort.bParameterChanged) = true;

                    // Parser reset.

                    lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                    {
                        CM_Interface.Parser.Parser.bReset();
                    }

                    // Rx buffers reset

                    lock (m_buflock_objCMParserAnswer)
                    {
                        m_buf_strCMParserAnswer.Clear();
                    }

                    // Try to open the port

                    eReturnCode = m_clsComPort.eOpenComPort();
                    // On failure eReturnCode keeps eOpenComPort's own code, which is what the
                    // caller receives; the new name and settings written above stay on the port
                    // object.
                    if (eReturnCode >= COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.FLG_WARNING)
                    {
                        bRes = false;
                        strRes = "Failed opening selected port [" + strMyPortName + "]... " + eReturnCode.ToString();
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);
                    }
                }


                // The returned code is appended to the outcome, e.g.
                // End(Error)...ERR_ComPortNotExist.
                strRes = bRes ? "End(OK)..." : "End(Error)...";
                strRes += eReturnCode.ToString();
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);

                return eReturnCode;
            }
            catch (Exception excp)
            {
                string strRes = "Fatal Error..." + excp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name + "(strUartName)", strRes);

                return COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.ERR_General;
            }
        }

        /// <summary>
        /// Close Connection.
        /// </summary>
        /// <returns></returns>
        public COMPortTerminal.ComPorts.UartOpenCloseReturnCodes UART_eCloseConnection()
        {
            // Closes spPreviousPort, ignoring its result, and then the selected port, whose close
            // result is returned. The port search and the open check only choose which message is
            // logged. Both closes are attempted in every case, including when no ports are found
            // or the port is already closed.
            try
            {
                bool bRes = true;
                bool bPortClosed = false;

                string strRes = "Start.";
                string strMyPortName = "";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                COMPortTerminal.ComPorts.UartOpenCloseReturnCodes eReturnCode = COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.OK;

                // The name is captured before closing so the log lines below can name the port.
                strMyPortName = (m_clsComPort.spSelectedPort.PortName == null) ? "" : m_clsComPort.spSelectedPort.PortName;

                // Query connected UARTS
                bool bComPortExists = false;


                COMPortTerminal.ComPorts.FindComPorts();
                bComPortExists = COMPortTerminal.ComPorts.s_bComPortExists;

                bPortClosed = !m_clsComPort.spSelectedPort.IsOpen;

                // Close previous Port

                if (!bComPortExists)
                {
                    strRes = "No UARTs on this computer...";
                }
                else if (bPortClosed)
                {
                    strRes = "UART [" + strMyPortName + "] Already Closed...";
                }
                else
                {
                    strRes = "Closing UART [" + strMyPortName + "]...";
                }
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);



                // Cloaing previous port first...
                strRes = "Closing Previous openned port...";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);
                m_clsComPort.eCloseComPort(m_clsComPort.spPreviousPort);

                // clsing currently selected port now.
                strRes = "Closing Selected port...";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                // Only this close decides the return code; a result at or above FLG_WARNING turns
                // the closing log into End(Error).
                eReturnCode = m_clsComPort.eCloseComPort(m_clsComPort.spSelectedPort);
                if (eReturnCode >= COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.FLG_WARNING)
                {
                    bRes = false;
                    strRes = "Failed closing selected port [" + strMyPortName + "]... " + eReturnCode.ToString();
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);
                }

                ////////////////////

                strRes = bRes ? "End(OK)..." : "End(Error)...";

                strRes += eReturnCode.ToString();

                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return eReturnCode;
            }
            catch (Exception excp)
            {
                string strRes = "Fatal Error..." + excp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return COMPortTerminal.ComPorts.UartOpenCloseReturnCodes.ERR_General;
            }
        }


        /// <summary>
        /// Write to UART.
        /// </summary>
        /// <param name="strCmd">Command to send.</param>
        /// <param name="bPreClearRxBuffer">Clear RX Buffer beforehand.</param>
        /// <param name="bWrapStxEtx">Wrap STX + ETX.</param>
        /// <param name="bAddCRLF">Wrap CR + LF</param>
        /// <returns></returns>
        public COMPortTerminal.ComPorts.UartTxRxReturnCodes UART_eSendCmd(string strCmd, bool bPreClearRxBuffer, bool bWrapStxEtx, bool bAddCRLF)
        {
            // Writes one command and returns the ComPorts write result, or ERR_Params for a null
            // command. bAddCRLF takes effect only together with bWrapStxEtx, because it is passed
            // only to the wrapper. An unwrapped command is written exactly as given.
            try
            {
                bool    bRes = true;

                string  strRes = "Start(";

                // Example: pre-clear on, framing on and CR/LF off give the prefix
                // Start(RxBufPreClear/STX_ETX/-), followed by the command in quotes.
                strRes += (bPreClearRxBuffer) ? "RxBufPreClear/" : "-/";
                strRes += (bWrapStxEtx) ? "STX_ETX/" : "-/";
                strRes += (bAddCRLF) ? "CRLF)" : "-)";
                strRes += " - \"" + strCmd + "\".";

                // Every call into the static Parser in this class is made under
                // Parser.m_lock_objDataAccess, including this one that only prepares log text.
                lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                {
                    strRes = CM_Interface.Parser.Parser.strAdjustRsString4Display(strRes);
                }

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                COMPortTerminal.ComPorts.UartTxRxReturnCodes eReturnCode = COMPortTerminal.ComPorts.UartTxRxReturnCodes.OK;

                string strTxData = "";

                // Verify inputs.

                if (strCmd == null)
                {
                    // With a null command bRes is false, so neither the pre-clear nor the write
                    // runs.
                    bRes = false;
                    eReturnCode = COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_Params;
                    strRes = "Input params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);
                }

                // Clear RX buffers if wanted...
                if (bRes & bPreClearRxBuffer)
                {
                    // Parser reset.

                    lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                    {
                        // Resetting the parser and emptying the answer queue before the write
                        // makes the next receive see only answers arriving after this command. A
                        // receive ends as soon as the queue is non-empty, so a stale queued answer
                        // would otherwise be returned at once.
                        CM_Interface.Parser.Parser.bReset();
                    }

                    // Rx buffers reset

                    lock (m_buflock_objCMParserAnswer)
                    {
                        m_buf_strCMParserAnswer.Clear();
                    }

                    strRes = "Cleared Parser & RX-Buffer (CM-Rx Answer strings from parser)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);
                }

                // Send the provided Command.

                if (bRes)
                {
                    strTxData = strCmd;

                    if (bWrapStxEtx)
                    {
                        // Add STX as ETX for correct Comms-Box frame communication...
                        // Use strWrapper as it also replaces double PIPEs with single...
                        lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                        {
                            // The framed text replaces the raw command and is what gets logged and
                            // written.
                            strTxData = CM_Interface.Parser.Parser.strWrapper(strTxData, bAddCRLF);
                        }
                    }

                    strRes = "Data to Send: \"" + strTxData + "\".";
                    lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                    {
                        strRes = CM_Interface.Parser.Parser.strAdjustRsString4Display(strRes);
                    }
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                    // Send the Tx Data via UART.
                    eReturnCode = m_clsComPort.eWriteToComPort(strTxData);
                }

                // bRes reflects only the null check, so End(OK) is logged whenever a write was
                // attempted. The write's own outcome travels only in the returned code.
                strRes = (bRes) ? "End(OK)..." : "End(Error)...";
                strRes += eReturnCode.ToString();
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return eReturnCode;
            }
            catch (Exception excp)
            {
                string strRes = "Fatal Error..." + excp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_General;
            }
        }


        /// <summary>
        /// Get Received UART Data.
        /// </summary>
        /// <param name="strbData">Data to populate</param>
        /// <param name="dwMaxDataLength">Length in chars of the data buffer</param>
        /// <param name="iTimeoutMs">Timeout on wait for data in millisec. Value 0=No TO else if negative the wait will not end...</param>
        /// <returns></returns>
        public COMPortTerminal.ComPorts.UartTxRxReturnCodes UART_eReceiveData(StringBuilder strbData, uint dwMaxDataLength, int iTimeoutMs)
        {
            // Waits for one answer and copies it into strbData, which is cleared first whenever it
            // is non-null, so after an abort or timeout the caller finds it empty. A positive
            // iTimeoutMs waits about that long in 250 ms steps. Zero checks the queue once without
            // waiting, and a negative value waits until an answer or an abort.
            try
            {
                bool    bRes = true;

                string  strRes = "Start(Timeout=";

                if (iTimeoutMs > 0)
                {
                    strRes += iTimeoutMs.ToString() + "mSec";
                }
                else if (iTimeoutMs == 0)
                {
                    strRes += "None";
                }
                else
                {
                    strRes += "Forever";
                }
                strRes += ", MaxLen=" + dwMaxDataLength.ToString() + ").";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                COMPortTerminal.ComPorts.UartTxRxReturnCodes eReturnCode = COMPortTerminal.ComPorts.UartTxRxReturnCodes.OK;

                string strRxData = "";

                bool bAbortWaitRX = false;

                // Verify inputs.

                if (strbData == null)
                {
                    bRes = false;
                    eReturnCode = COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_Params;
                    strRes = "Input params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);
                }

                // Verift port is open...
                if (bRes)
                {
                    // bPortChanged is treated like a closed port. While it is set, the call fails
                    // at once with ERR_PortNotConnected and no waiting takes place.
                    if ((m_clsComPort.spSelectedPort == null) || (!m_clsComPort.spSelectedPort.IsOpen) || (m_clsComPort.bPortChanged))
                    {
                        bRes = false;
                        eReturnCode = COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_PortNotConnected;
                        strRes = "Port is Closed, Aborting data receiving...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);
                    }
                }


                // Wait until the response is arrived or timeout.

                if (bRes)
                {
                    strRes = "UART RX-Data: Wait...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                    // Reset the abort flag before waiting
                    lock (m_lock_objDataAccess)
                    {
                        // Clearing the flag on entry means only an abort raised during this wait
                        // ends it; one raised before the call is discarded. Another thread that
                        // sets m_bAbortWaitRX under m_lock_objDataAccess ends the wait within one
                        // step with ERR_Abort, unless an answer is also queued.
                        m_bAbortWaitRX = false;
                    }

                    // The 250 ms step sets the timeout resolution. The countdown drops by 250
                    // before each wait, and expiry is acted on only at the next pass. A 1000 ms
                    // timeout gives four waits (counter 750, 500, 250, 0), while 100 ms still
                    // waits one full 250 ms step.
                    int     iWaitStepMs = 250;
                    bool    bWait4RxInput = true;
                    // A zero timeout starts out expired, so the first pass checks abort and queue
                    // once and leaves without calling Monitor.Wait.
                    bool    bTOExpired = (iTimeoutMs == 0);
                    bool    bAnswerReceived = false;

                    // With a negative timeout the countdown is never touched and bTOExpired stays
                    // false, so only an answer or an abort ends the loop.
                    bool    bWaitInifinitly = (iTimeoutMs < 0) ? true : false;

                    int     iTimeoutCounterMs = (iTimeoutMs > 0)?iTimeoutMs: 0;

                    // Monitor.Wait needs this lock held and releases it while waiting. A
                    // Monitor.Pulse or PulseAll on m_activatelock_objFromUart from another thread
                    // ends the current step early, so a new answer is seen without sitting out the
                    // full 250 ms.
                    lock (m_activatelock_objFromUart)
                    {
                        while (bWait4RxInput)
                        {
                            lock (m_lock_objDataAccess)
                            {
                                bAbortWaitRX = m_bAbortWaitRX;
                            }

                            // The queue is only checked for content here, not dequeued, so the
                            // answer stays queued until the wait has ended.
                            lock (m_buflock_objCMParserAnswer)
                            {
                                bAnswerReceived = (m_buf_strCMParserAnswer.Count > 0);
                            }

                            // All three conditions are read on every pass, so an answer arriving
                            // during the last timed step is still seen. The result step below
                            // tests bAnswerReceived first, so an answer beats an abort or timeout
                            // found on the same pass.
                            if (bAbortWaitRX || bAnswerReceived || bTOExpired)
                            {
                                bWait4RxInput = false;
                            }

                            if (bWait4RxInput)
                            {
                                if (!bWaitInifinitly)
                                {
                                    iTimeoutCounterMs -= iWaitStepMs;
                                    if (iTimeoutCounterMs <= 0)
                                    {
                                        // Expiry is only recorded here; the wait below still runs,
                                        // and the loop leaves on the next pass after one more
                                        // check of abort and queue.
                                        bTOExpired = true;
                                    }
                                }

                                Monitor.Wait(m_activatelock_objFromUart, iWaitStepMs);
                            }
                        }
                    }

                    strRes = "UART RX-Data: Wait finished...";

                    if (bAbortWaitRX)
                    {
                        strRes += "[Abort],";
                    }
                    if (bTOExpired)
                    {
                        strRes += "[Timeout],";
                    }
                    if (bAnswerReceived)
                    {
                        strRes += "[DataReady] - \"" + strRxData + "\".";
                    }
                    lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
                    {
                        strRes = CM_Interface.Parser.Parser.strAdjustRsString4Display(strRes);
                    }
                    DebugView.Write((bAbortWaitRX || bTOExpired) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);
                    // The sound is played after every finished wait, whatever its outcome, before
                    // the result is decided.
                    CM_Interface.Utils.Sounds.Sounds.bSound(CM_Interface.Utils.Sounds.Sounds.SoundTypes.Success_low);


                    // Parse the RX buffers...

                    if (bAnswerReceived)
                    {
                        // Exactly one answer is taken per call; further queued answers wait for
                        // later receives unless a pre-clearing send empties them. A null or empty
                        // answer still ends the wait but returns WRN_ParserOutEmpty.
                        lock (m_buflock_objCMParserAnswer)
                        {
                            strRxData = m_buf_strCMParserAnswer.Dequeue();
                        }
                        if (strRxData == null) strRxData = "";

                        eReturnCode = (string.IsNullOrEmpty(strRxData)) ? COMPortTerminal.ComPorts.UartTxRxReturnCodes.WRN_ParserOutEmpty : COMPortTerminal.ComPorts.UartTxRxReturnCodes.OK;
                    }
                    else if (bAbortWaitRX)
                    {
                        bRes = false;
                        eReturnCode = COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_Abort;
                    }
                    else if (bTOExpired)
                    {
                        bRes = false;
                        eReturnCode = COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_Timeout;
                    }
                    else
                    {
                        bRes = false;
                        eReturnCode = COMPortTerminal.ComPorts.UartTxRxReturnCodes.WRN_General;
                    }
                }

                // Set output parameters.
                if (strbData != null)
                {
                    // Failed waits also write here. strRxData is still empty on those paths, so
                    // the caller's buffer ends up empty.
                    strbData.Remove(0, strbData.Length);    // Clear caller buffer.
                    strbData.Append(strRxData);
                }

                strRes = (bRes)? "End(OK).": "End(Error).";
                // The code is appended only when it is not OK, e.g. End(Error)...ERR_Timeout.
                if (eReturnCode != COMPortTerminal.ComPorts.UartTxRxReturnCodes.OK)
                {
                    strRes += ".." + eReturnCode.ToString();
                }
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return eReturnCode;
            }
            catch (Exception excp)
            {
                string strRes = "Fatal Error..." + excp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, strRes);

                return COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_General;
            }
        }

        #endregion UART Management Methods
        ///////////////////////////////////////////////////////////////////////////////////
        #region Comms-Monitor Interface Methods

        /// <summary>
        /// Send a Comms-Monitor Command and wait for answer.
        /// \n
        /// Command wrapper is configurable - Send Raw or wrap with STX+ETX
        /// </summary>
        ///
        /// <param name="strCmd">Command to send.</param>
        /// <param name="bWrapStxEtx">Wrap STX + ETX</param>
        /// <param name="strbData">return data buffer</param>
        /// <param name="dwMaxDataLength">Length in chars of the return data buffer</param>
        /// <param name="iTimeoutMs">Command Timeout in milli-seconds</param>
        /// ///
        /// <returns>UART return code.</returns>
        public COMPortTerminal.ComPorts.UartTxRxReturnCodes CM_eSendCmd(string strCmd, bool bWrapStxEtx, StringBuilder strbData, uint dwMaxDataLength, int iTimeoutMs)
        {
            // Sends one command with a forced pre-clear. When strbData is non-null and
            // dwMaxDataLength is above zero, it waits for one answer and copies it into strbData;
            // otherwise the wait is skipped and strbData is only cleared. bWrapStxEtx is passed as
            // both the framing and the CR/LF flag, so the two are always requested together. The
            // send and receive codes are merged into a single return value.
            try
            {
                //Aggregate return object.
                bool bAggregateSuccess      = true;

                //Level return objects.
                COMPortTerminal.ComPorts.UartTxRxReturnCodes eCmSendCmdReturnValue = COMPortTerminal.ComPorts.UartTxRxReturnCodes.OK;
                // ERR_NYET marks a step that has not run. eStatus_RxData keeps it when no receive
                // is made, so the merge below reads it only when bReceiveData2BufferFromCaller is
                // true.
                COMPortTerminal.ComPorts.UartTxRxReturnCodes eStatus_Cmd = COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_NYET;
                COMPortTerminal.ComPorts.UartTxRxReturnCodes eStatus_RxData = COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_NYET;
                StringBuilder strbRxData = new StringBuilder();

                //Local variables
                string strTxData;
                string strRxData;
                string sRes;

                sRes = "Start(Cmd=\"" + strCmd + "\" , TO=" + iTimeoutMs.ToString() + "mSec , MaxDataLen=" + dwMaxDataLength.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, sRes);

                // init output parameter
                strRxData = "";
                strbRxData.Remove(0, strbRxData.Length);    // Clear caller buffer.

                if (strbData != null)
                {
                    strbData.Remove(0, strbData.Length);    // Clear caller buffer.
                }

                // Example: a non-null strbData with dwMaxDataLength 0 sends the command without
                // waiting and returns only the send's code.
                bool bReceiveData2BufferFromCaller = ((strbData != null) && (dwMaxDataLength > 0)) ? true : false;

                // Disable CM Data Rx Event...
                lock (COMPortTerminal.ComPorts.m_lock_objDataAccess)
                {
                    // bCMDataRxEventEn is cleared under the ComPorts lock before the send, and no
                    // path in this method sets it back.
                    m_clsComPort.bCMDataRxEventEn = false;
                }

                // Verify inputs.

                if (strCmd == null)
                {
                    // ERR_Params set here is final, because the merge below runs only while the
                    // value is still OK.
                    bAggregateSuccess = false;
                    eCmSendCmdReturnValue = COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_Params;
                    sRes = "Input params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, sRes);
                }

                // Send the provided Command.

                if (bAggregateSuccess)
                {
                    strTxData = strCmd;

                    // Passing true for pre-clear empties the parser and answer queue, so the
                    // receive step waits only for an answer that arrives after this command.
                    eStatus_Cmd = UART_eSendCmd(strTxData, true, bWrapStxEtx, bWrapStxEtx);
                    // Only a send code at or above FLG_CRITICAL cancels the receive; a lower error
                    // from the send still lets the wait run.
                    if (eStatus_Cmd >= COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_CRITICAL)
                    {
                        bAggregateSuccess = false;
                    }

                    sRes = "SendCmd result is " + eStatus_Cmd.ToString();
                    DebugView.Write(((uint)eStatus_Cmd >= (uint)COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_ERROR) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, sRes);
                }


                // Receive data to buffer from caller.
                if (bAggregateSuccess)
                {
                    if (bReceiveData2BufferFromCaller)
                    {
                        eStatus_RxData = UART_eReceiveData(strbRxData, dwMaxDataLength, iTimeoutMs);
                        // Received text is kept only when the receive code is below FLG_CRITICAL;
                        // a critical receive gives an empty answer string.
                        strRxData = ((uint)eStatus_RxData < (uint)COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_CRITICAL) && (strbRxData != null) && (strbRxData.Length > 0) ? strbRxData.ToString() : "";

                        // Modify return flag only is bRes is set and RX-Data Wait Flags is not.
                        if ((uint)eStatus_RxData >= (uint)COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_CRITICAL)
                        {
                            bAggregateSuccess = false;
                        }

                        sRes = "ReceiveData result is " + eStatus_RxData.ToString() + " - \"" + strRxData + "\".";
                        DebugView.Write(((uint)eStatus_RxData >= (uint)COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_ERROR) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, sRes);
                    }
                    else
                    {
                        sRes = "RX-Process bypassed...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, sRes);
                    }
                }

                // Set return values...
                if (eCmSendCmdReturnValue == COMPortTerminal.ComPorts.UartTxRxReturnCodes.OK)
                {
                    // A send code below FLG_ERROR yields the receive code if a receive ran and
                    // reached FLG_ERROR, else the send code. Example: send OK with a receive code
                    // at or above FLG_ERROR returns that receive code. A receive code below
                    // FLG_ERROR returns the send's OK, so receive warnings below FLG_ERROR are not
                    // passed on.
                    if ((uint)eStatus_Cmd < (uint)COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_ERROR)
                    {
                        eCmSendCmdReturnValue = (bReceiveData2BufferFromCaller && ((uint)eStatus_RxData >= (uint)COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_ERROR)) ? eStatus_RxData : eStatus_Cmd;
                    }
                    else if ( (eStatus_Cmd >= COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_ERROR) && (eStatus_Cmd <= COMPortTerminal.ComPorts.UartTxRxReturnCodes.WRN_NoAcyncRxData) )
                    {
                        // A send code from FLG_ERROR up to WRN_NoAcyncRxData is overridden only by
                        // a receive code at or above FLG_CRITICAL.
                        eCmSendCmdReturnValue = (bReceiveData2BufferFromCaller && ((uint)eStatus_RxData >= (uint)COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_CRITICAL)) ? eStatus_RxData : eStatus_Cmd;
                    }
                    else if ((eStatus_Cmd >= COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_CRITICAL) && (eStatus_Cmd <= COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_InvalidHandle_SerialPortNotOpen))
                    {
                        // A send code from FLG_CRITICAL up to ERR_InvalidHandle_SerialPortNotOpen
                        // is returned as is, since no receive ran after it.
                        eCmSendCmdReturnValue = eStatus_Cmd;
                    }
                    else
                    {
                        // Any send code outside the three ranges is reported as ERR_General.
                        eCmSendCmdReturnValue = COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_General;
                    }
                }

                // Modify return flag only is bRes is set... and ALL previous Return Flags are OK...
                if ((uint)eCmSendCmdReturnValue >= (uint)COMPortTerminal.ComPorts.UartTxRxReturnCodes.FLG_CRITICAL) bAggregateSuccess = false;

                // Fetch Rx-Data if used
                if (bReceiveData2BufferFromCaller)
                {
                    // Set output parameters.
                    strbData.Remove(0, strbData.Length);    // Clear caller buffer.
                    // Whatever text was accepted above, possibly empty, replaces the caller's
                    // buffer; without a receive the buffer stays as cleared at the start.
                    strbData.Append(strRxData);
                }

                // bAggregateSuccess only sets the log level and text; callers learn the outcome
                // only from the returned code.
                sRes = (bAggregateSuccess) ? "End(OK)" : "End(Error)";
                sRes += "..." + eCmSendCmdReturnValue.ToString() + " - \"" + strRxData + "\".";
                DebugView.Write((bAggregateSuccess) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, sRes);

                return eCmSendCmdReturnValue;
            }
            catch (Exception excp)
            {
                string sRes = "Fatal Error..." + excp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, this.GetType().Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, sRes);

                return COMPortTerminal.ComPorts.UartTxRxReturnCodes.ERR_General;
            }
        }

        #endregion Comms-Monitor Interface Methods
        ///////////////////////////////////////////////////////////////////////////////////
        #region Member Fields

        ///////////////////////////////////////////////////////////////////////////
        #region UART-Rx Accept Fields (Private)

        // 1. Rx Data buffer queue

        public static Queue<string> m_buf_strCMParserAnswer = new Queue<string>(1 << 7);    // Initial capacity of the queue
        // Lock obj for queue buffer access
        public static readonly object m_buflock_objCMParserAnswer   = new object();

        // 2. Wait For Actication...
        public static readonly object m_activatelock_objFromUart    = new object();

        // 3. Lock for Accessing the active flags
        public static readonly object m_lock_objDataAccess = new object();

        // 4. Waiting Abort flag
        public static bool m_bAbortWaitRX = false;

        ///////////////////////////////////////////////////////////////////////////
        #endregion UART-Rx Accept Fields
        ///////////////////////////////////////////////////////////////////////////////////
        #region Instances

        // Com-Port Instance
        /// <summary>
        /// m_clsComPort member.
        /// </summary>
        public COMPortTerminal.ComPorts m_clsComPort = new COMPortTerminal.ComPorts();

        #endregion Instances
        ///////////////////////////////////////////////////////////////////////////////////

        #endregion Member Fields
        ///////////////////////////////////////////////////////////////////////////////////
    }
}
