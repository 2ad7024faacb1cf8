using System;
using System.Text;
using System.Windows.Forms;

using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.VX.API;
using PRIRENIX.VX.Docs.DataHandler;
using VXScanner;

namespace PRIRENIX.VX.OprS
{
    /// <summary>
    /// The VX scanner operator: connects the VX family's device (its library VXScanner), feeds, stops and ejects,
    /// and turns the device's notifications (message c_WM_VXNotify to the window "winCI3GS_VX", see clsVxWin) into
    /// the documents of sclsVXData_Docs and the events below. Callers hold lockGenAccess.
    /// </summary>
    public static class sclsVXOpr
    {
        public const int c_WM_VXNotify = 0x800A;

        public static readonly object lockGenAccess = new object();

        public struct DeviceIdCard
        {
            public bool Inkjet;
            public bool InkjetMultiline;
        }

        public static DeviceIdCard sDeviceIdCard;
        public static DeviceTypes devfeatures_eDeviceType = DeviceTypes.Unknown;
        public static bool devfeatures_Printer_bMultiArea = false;
        public static PrinterHeadInsertedTypes DevInfo_PrintedHeadInserted = PrinterHeadInsertedTypes.Unknown;

        /// <summary>
        /// Print in several areas of the document: set by CI3GS from the config, the device and the active program.
        /// </summary>
        public static bool switch_print_bMultiAreaEn = false;

        /// <summary>
        /// A document is #1 of the document store, as the other readers' are; the device numbers its own.
        /// </summary>
        private const uint c_dwDocNo = 1;
        private static uint m_dwDevDocNo = 0;

        private static SM_ConnectionTypes m_eConnection = SM_ConnectionTypes.Disconnected;
        private static string m_strSN_Device = "";
        private static string m_strFWVersion = "";

        public static event VXEv_DevStatChangedHandler EvtDlgt_DevStatChanged;
        public static event VXEv_ExceptionHandler EvtDlgt_Exception;
        public static event VXEv_ErrorHandler EvtDlgt_Error;
        public static event VXEv_ErrorApiHandler EvtDlgt_ErrorApi;
        public static event VXEv_DocReadyHandler EvtDlgt_DocReady;

        #region Device info

        public static bool bIsDeviceConnected()
        {
            return m_eConnection == SM_ConnectionTypes.Connected;
        }

        public static string VX_strGetSN_Device()
        {
            return m_strSN_Device;
        }

        public static string VX_strGetFWVersion()
        {
            return m_strFWVersion;
        }

        /// <summary>
        /// Reads the print head again: true when the device prints (inkjet) and its head is in.
        /// </summary>
        public static bool VX_bRefreshPrinterState()
        {
            if (!bIsDeviceConnected())
            {
                return false;
            }
            DevInfo_PrintedHeadInserted = Scanner.HeadInserted ? PrinterHeadInsertedTypes.Inserted : PrinterHeadInsertedTypes.NotInserted;
            return sDeviceIdCard.Inkjet && (DevInfo_PrintedHeadInserted == PrinterHeadInsertedTypes.Inserted);
        }

        /// <summary>
        /// An image of the document the device read last (iSide 0 front, 1 rear); null when it has none.
        /// </summary>
        public static byte[] VX_abyGetImage(int iSide)
        {
            return Scanner.GetImage(m_dwDevDocNo, iSide);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Opens the device, its notifications going to hWnd, and reads its identity.
        /// </summary>
        public static bool VX_bConnect(IntPtr hWnd)
        {
            m_eConnection = SM_ConnectionTypes.Connecting;
            if (!bApiOK("Open", Scanner.Open(hWnd, c_WM_VXNotify)))
            {
                m_eConnection = SM_ConnectionTypes.Disconnected;
                return false;
            }

            DeviceTypes eType;
            devfeatures_eDeviceType = Enum.TryParse(Scanner.DeviceType, out eType) ? eType : DeviceTypes.Unknown;
            m_strSN_Device = Scanner.SerialNumber;
            m_strFWVersion = Scanner.FirmwareVersion;
            sDeviceIdCard.Inkjet = Scanner.Inkjet;
            sDeviceIdCard.InkjetMultiline = Scanner.InkjetMultiline;
            devfeatures_Printer_bMultiArea = Scanner.MultiArea;
            m_eConnection = SM_ConnectionTypes.Connected;
            VX_bRefreshPrinterState();

            DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "sclsVXOpr", "VX_bConnect",
                            "Connected: " + devfeatures_eDeviceType.ToString() + ", SN=\"" + m_strSN_Device + "\", FW=\"" + m_strFWVersion + "\", Printer=" +
                            (sDeviceIdCard.Inkjet ? (sDeviceIdCard.InkjetMultiline ? "Multiline" : "Inkjet") : "None") + ", Head=" + DevInfo_PrintedHeadInserted.ToString() + ".");
            RaiseDevStatChanged(VXStates.Idle);
            return true;
        }

        public static bool VX_bDisconnect()
        {
            m_eConnection = SM_ConnectionTypes.Disconnecting;
            bool bOK = bApiOK("Close", Scanner.Close());

            m_eConnection = SM_ConnectionTypes.Disconnected;
            devfeatures_eDeviceType = DeviceTypes.Unknown;
            m_strSN_Device = "";
            m_strFWVersion = "";
            sDeviceIdCard = new DeviceIdCard();
            devfeatures_Printer_bMultiArea = false;
            DevInfo_PrintedHeadInserted = PrinterHeadInsertedTypes.Unknown;
            RaiseDevStatChanged(VXStates.Disconnected);
            return bOK;
        }

        public static bool VX_bStartFeeding()
        {
            bool bOK = bApiOK("StartFeeding", Scanner.StartFeeding());
            if (bOK) { RaiseDevStatChanged(VXStates.Busy); }
            return bOK;
        }

        public static bool VX_bStopFeeding()
        {
            bool bOK = bApiOK("StopFeeding", Scanner.StopFeeding());
            if (bOK) { RaiseDevStatChanged(VXStates.Idle); }
            return bOK;
        }

        public static bool VX_bEject()
        {
            return bApiOK("Eject", Scanner.Eject());
        }

        #endregion

        #region Notifications

        /// <summary>
        /// The device's notification on the main window's thread (clsVxWin sends it here).
        /// </summary>
        public static void UpdateUI(object objMsg)
        {
            Message msg = (Message)objMsg;
            lock (lockGenAccess)
            {
                PreFilterMessage(ref msg);
            }
        }

        /// <summary>
        /// Handles one notification of the device; false when m is none.
        /// </summary>
        public static bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != c_WM_VXNotify)
            {
                return false;
            }
            try
            {
                uint dwParam = (uint)m.LParam.ToInt64();
                clsVXApi.BridgeThread eEvent = (clsVXApi.BridgeThread)m.WParam.ToInt32();
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "sclsVXOpr", "PreFilterMessage", eEvent.ToString() + "(" + dwParam.ToString() + ").");

                switch (eEvent)
                {
                    case clsVXApi.BridgeThread.WMPAR_SORTER_SET_ITEM_OUTPUT:
                        Msg_SetItemOutput(dwParam);
                        return true;
                    case clsVXApi.BridgeThread.WMPAR_DOC_COMPLETED:
                        Msg_DocComplete(dwParam);
                        return true;
                    case clsVXApi.BridgeThread.WMPAR_SORTER_EXCEPTION:
                        Msg_Exception(dwParam);
                        return true;
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "sclsVXOpr", "PreFilterMessage", "Fatal error..." + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A new document's code line is read: it becomes the document of the store, and goes to the pocket (or is
        /// returned when the device read no code line).
        /// </summary>
        private static void Msg_SetItemOutput(uint dwDevDocNo)
        {
            m_dwDevDocNo = dwDevDocNo;
            string strCodeline = Scanner.GetCodeline(dwDevDocNo);
            bool bOK;
            lock (sclsVXData_Docs.m_lockGenAccess)
            {
                bOK = sclsVXData_Docs.bFreeAll() &&
                      sclsVXData_Docs.bNewDoc(c_dwDocNo, DateTime.Now) &&
                      sclsVXData_Docs.bSetDocLength(c_dwDocNo, (uint)((sclsVXData_Docs.c_MAX_CHEQUE_LENGTH_MM * 10) / 15)) &&
                      sclsVXData_Docs.bSetCodeline(c_dwDocNo, new StringBuilder(strCodeline));
            }
            VXPocketTypes ePocket = (bOK && (strCodeline.Trim().Length > 0)) ? VXPocketTypes.Pocket : VXPocketTypes.Return;

            DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, "sclsVXOpr", "Msg_SetItemOutput",
                            "Doc " + dwDevDocNo.ToString() + " \"" + strCodeline + "\" -> " + ePocket.ToString() + ".");
            bApiOK("SetItemOutput", Scanner.SetItemOutput(dwDevDocNo, (int)ePocket), dwDevDocNo);
        }

        /// <summary>
        /// The document is in its pocket: it is ready for the main window, then freed.
        /// </summary>
        private static void Msg_DocComplete(uint dwDevDocNo)
        {
            lock (sclsVXData_Docs.m_lockGenAccess)
            {
                sclsVXData_Docs.bSetDocType(c_dwDocNo, sclsVXData_Docs.DocTypes.Unknown, true);
            }
            lock (sclsVXData_Counters.m_lockGenAccess)
            {
                sclsVXData_Counters.bInc(sclsVXData_Counters.CountersTypes.Total);
            }
            lock (sclsVXData_Docs.m_lockGenAccess)
            {
                sclsVXData_Docs.bSetLastDDR(c_dwDocNo);
            }

            RaiseDevStatChanged(VXStates.Idle);
            VXEventArgs eArgs = new VXEventArgs();
            eArgs.bConnected = true;
            eArgs.dwDocNo = c_dwDocNo;
            eArgs.eVXState = VXStates.Idle;
            EvtDlgt_DocReady?.Invoke(null, eArgs);

            lock (sclsVXData_Docs.m_lockGenAccess)
            {
                sclsVXData_Docs.bFreeAll();
            }
        }

        /// <summary>
        /// The device stopped with an error (e.g. 7 jam, 29 device lost, 40 feeding stopped).
        /// </summary>
        private static void Msg_Exception(uint dwErrCode)
        {
            RaiseDevStatChanged(VXStates.Unknown);
            VXEventArgs eArgs = new VXEventArgs();
            eArgs.bConnected = bIsDeviceConnected();
            eArgs.eVXState = VXStates.Unknown;
            EvtDlgt_Exception?.Invoke(null, eArgs);

            VXEventArgsErr eArgsErr = new VXEventArgsErr();
            eArgsErr.dwErrCode = dwErrCode;
            eArgsErr.strErrDesc = Scanner.LastError;
            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, "sclsVXOpr", "Msg_Exception", "Device Error " + dwErrCode.ToString() + " \"" + eArgsErr.strErrDesc + "\".");
            EvtDlgt_Error?.Invoke(null, eArgsErr);
        }

        #endregion

        private static void RaiseDevStatChanged(VXStates eState)
        {
            VXEventArgs eArgs = new VXEventArgs();
            eArgs.bConnected = bIsDeviceConnected();
            eArgs.eVXState = eState;
            EvtDlgt_DevStatChanged?.Invoke(null, eArgs);
        }

        /// <summary>
        /// True for the library's OK; anything else is logged and raised as an API error.
        /// </summary>
        private static bool bApiOK(string strAPI, int iRc, uint dwDocNo = 0)
        {
            if (iRc == Scanner.RC_OK)
            {
                return true;
            }
            VXEventArgsErrApi eArgs = new VXEventArgsErrApi();
            eArgs.dwDocNo = dwDocNo;
            eArgs.strAPI = strAPI;
            eArgs.dwErrCode = (uint)iRc;
            eArgs.strErrDesc = Scanner.LastError;
            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Call, "sclsVXOpr", strAPI, "Error " + iRc.ToString() + " \"" + eArgs.strErrDesc + "\".");
            EvtDlgt_ErrorApi?.Invoke(null, eArgs);
            return false;
        }
    }
}
