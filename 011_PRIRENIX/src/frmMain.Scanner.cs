using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CM_Interface;
using COMPortTerminal;
using DalriNia;
using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.Utils.Sounds;
using PRIRENIX.VX.Docs.DataHandler;
using PRIRENIX.VX.OprS;
using XUser32;

namespace PRIRENIX
{
    /// <summary>
    /// The main window's scanner part: the "Scanner Operation" buttons and the commands behind them (SMH_*) for the
    /// scanner type of the config (the CM reader, or the VX family through sclsVXOpr), the device's error texts, the
    /// tray icon's state and the scan-start key (keyboard hook).
    /// </summary>
    public partial class frmMain : Form
    {
        #region Fields

        private CMIfc m_clsCMIfc;
        /// <summary>
        /// Reset to 0 on every CM connect.
        /// </summary>
        private uint m_dwCMJamCounter = 0;

        /// <summary>
        /// Feeding was started (a button, the connection, the scan-start key): after each document the next is fed.
        /// </summary>
        private bool m_SM_bFeeding = false;

        /// <summary>
        /// IntPtr.Zero means no hook is installed; start and stop both rely on it.
        /// </summary>
        private IntPtr m_KbdHook_hHook = IntPtr.Zero;
        /// <summary>
        /// Kept in a field so the delegate handed to SetWindowsHookEx stays referenced while the
        /// native hook still calls it; a delegate held only by a local could be garbage collected.
        /// </summary>
        private LowLevelKeyboardProc m_KbdHook_procLL;

        #endregion

        #region Buttons & timer

        private void btnVXConnect_Click(object sender, EventArgs e)
        {
            SMH_bDoCmd_Connection(true, true);
        }

        private void btnVXDisconnect_Click(object sender, EventArgs e)
        {
            SMH_bDoCmd_Connection(false, true);
        }

        private void btnVXStart_Click(object sender, EventArgs e)
        {
            SMH_bDoCmd_StartFeeding(true);
        }

        private void btnVXStop_Click(object sender, EventArgs e)
        {
            SMH_bDoCmd_StopFeeding();
        }

        /// <summary>
        /// Ejects the document left in the device (a jam).
        /// </summary>
        private void btnEject_Click(object sender, EventArgs e)
        {
            // With no connection no eject is sent and the failure is shown.
            bool bOK = SMH_bDoCmd_IsConnected();
            if (bOK)
            {
                if (SM_bIsCM())
                {
                    bOK = CM_bOK("CM_eEject", m_clsCMIfc.CM_eEject());
                }
                else
                {
                    lock (sclsVXOpr.lockGenAccess) { bOK = sclsVXOpr.VX_bEject(); }
                }
            }
            if (!bOK) { stst_lblStatus.Text = "Eject Failure..."; }
            DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, "frmMain", "btnEject_Click", "Eject " + (bOK ? "Done." : "Failure..."));
        }

        /// <summary>
        /// Started after each document: the next one is fed while feeding is on.
        /// </summary>
        private void tmrDoc_Tick(object sender, EventArgs e)
        {
            // Stopped on every tick, so each document gives at most one feed; the document handler
            // starts the timer again.
            tmrDoc.Stop();
            // Feeding may have been stopped, or the device lost, since the document; then nothing
            // is fed.
            if (m_SM_bFeeding && SMH_bDoCmd_IsConnected())
            {
                SMH_bDoCmd_StartFeeding(false);
            }
        }

        #endregion

        #region Scanner commands (SMH)

        private static bool SM_bIsCM()
        {
            // The type is read from the config on every call, so each command follows the current
            // config.
            lock (FileConfig.lockGenAccess) { return FileConfig.cfg.val.General.eScannerType == FileConfig.ScannerTypes.CM; }
        }

        private bool SMH_bDoCmd_IsConnected()
        {
            if (SM_bIsCM())
            {
                // strPort is passed only because the call takes it by ref; its value is ignored.
                string strPort = "";
                return m_clsCMIfc.m_clsUart.UART_bIsConnectionOpen(ref strPort);
            }
            // Every VX call in this file holds sclsVXOpr.lockGenAccess.
            lock (sclsVXOpr.lockGenAccess) { return sclsVXOpr.bIsDeviceConnected(); }
        }

        /// <summary>
        /// Connects (or disconnects) the scanner of the config; bGUI: the result goes to the status strip.
        /// </summary>
        private bool SMH_bDoCmd_Connection(bool bConnect, bool bGUI)
        {
            try
            {
                FileConfig.ScannerTypes eScannerType;
                lock (FileConfig.lockGenAccess) { eScannerType = FileConfig.cfg.val.General.eScannerType; }
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "SMH_bDoCmd_Connection", "Start(" + (bConnect ? "Connect" : "Disconnect") + ", " + eScannerType.ToString() + ").");

                bool bOK = true;
                // Connecting while connected sends nothing and keeps bOK true, so the status reads
                // "Connected.".
                if (bConnect && SMH_bDoCmd_IsConnected())
                {
                    // Already connected.
                }
                else if (!bConnect)
                {
                    // Feeding is stopped while still connected, because SMH_bDoCmd_StopFeeding
                    // only sends its stop command when SMH_bDoCmd_IsConnected is true.
                    if (SMH_bDoCmd_IsConnected())
                    {
                        SMH_bDoCmd_StopFeeding();
                        if (eScannerType == FileConfig.ScannerTypes.CM)
                        {
                            bOK = CM_bOK("CM_eDisconnect", m_clsCMIfc.CM_eDisconnect());
                            CM_EvtImttr_Connected(false);
                        }
                        else
                        {
                            lock (sclsVXOpr.lockGenAccess) { bOK = sclsVXOpr.VX_bDisconnect(); }
                            Threads.SMWND.ThreadCI3_SMWND.LoopStop(vx_clsWin.Handle);
                            VX_EvtImttr_Connected(false);
                        }
                    }
                    // Handlers are removed even when no device was connected, so a disconnect
                    // always leaves no CM or VX event subscribed.
                    ComPorts.EvtDlgt_CMDataReady -= ComPorts_EvtDlgt_CMDataReady;
                    VX_Events_Subscribe(false);
                }
                else if (eScannerType == FileConfig.ScannerTypes.CM)
                {
                    // Removing before adding keeps one subscription however often connect runs; a
                    // second one would run the handler twice per data event.
                    ComPorts.EvtDlgt_CMDataReady -= ComPorts_EvtDlgt_CMDataReady;
                    ComPorts.EvtDlgt_CMDataReady += ComPorts_EvtDlgt_CMDataReady;
                    m_dwCMJamCounter = 0;
                    bOK = CM_bOK("CM_eConnect", m_clsCMIfc.CM_eConnect());
                    if (bOK) { CM_EvtImttr_Connected(true); }
                }
                else if (eScannerType != FileConfig.ScannerTypes.None)
                {
                    // Subscribed before the connect call, so the handlers are already in place for
                    // anything the connect raises.
                    VX_Events_Subscribe(true);
                    lock (sclsVXOpr.lockGenAccess) { bOK = sclsVXOpr.VX_bConnect(vx_clsWin.Handle); }
                    if (bOK)
                    {
                        Threads.SMWND.ThreadCI3_SMWND.LoopStart();
                        VX_EvtImttr_Connected(true);
                    }
                }
                else
                {
                    // Scanner type None cannot connect: the status shows the failure and the error
                    // sound plays.
                    bOK = false;
                }

                if (bGUI)
                {
                    // A disconnect always shows "Disconnected.", even when the device's disconnect
                    // failed.
                    stst_lblStatus.Text = bConnect ? (bOK ? "Connected." : "Connection Failure...") : "Disconnected.";
                }
                // The error sound plays only for a failed connect, never for a failed disconnect.
                if (bConnect && !bOK)
                {
                    Sounds.bSound(Sounds.SoundTypes.Error);
                }
                DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "SMH_bDoCmd_Connection", "End(" + (bOK ? "OK" : "Failure...") + ").");
                return bOK;
            }
            catch (Exception ex)
            {
                // An exception returns false without touching the status strip or playing a sound.
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "SMH_bDoCmd_Connection", "Fatal error..." + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Feeds the next document; bGUI: a device's failure shows on the status strip.
        /// </summary>
        private bool SMH_bDoCmd_StartFeeding(bool bGUI)
        {
            try
            {
                // bOK starts false, so with no connection nothing is sent and false is returned.
                bool bConnected = SMH_bDoCmd_IsConnected(), bOK = false;
                if (bConnected)
                {
                    if (SM_bIsCM())
                    {
                        bOK = CM_bOK("CM_eStartFeeding", m_clsCMIfc.CM_eStartFeeding());
                    }
                    else
                    {
                        lock (sclsVXOpr.lockGenAccess) { bOK = sclsVXOpr.VX_bStartFeeding(); }
                    }
                }
                if (bOK)
                {
                    // Set only on success; a failed start leaves the flag as it was.
                    m_SM_bFeeding = true;
                    TrayIcon_Set(TrayIconTypes.Feeding);
                }
                else if (bGUI && bConnected)
                {
                    stst_lblStatus.Text = "Feeding Failure...";
                }
                DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "SMH_bDoCmd_StartFeeding", "Feeding " + (bOK ? "Started." : "Failure..."));
                return bOK;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "SMH_bDoCmd_StartFeeding", "Fatal error..." + ex.Message);
                return false;
            }
        }

        private bool SMH_bDoCmd_StopFeeding()
        {
            try
            {
                // Cleared first, even with no connection, so a pending tmrDoc tick finds feeding
                // off and feeds nothing.
                m_SM_bFeeding = false;
                tmrDoc.Stop();
                bool bOK = SMH_bDoCmd_IsConnected();
                if (bOK)
                {
                    if (SM_bIsCM())
                    {
                        bOK = CM_bOK("CM_eStopFeeding", m_clsCMIfc.CM_eStopFeeding());
                    }
                    else
                    {
                        lock (sclsVXOpr.lockGenAccess) { bOK = sclsVXOpr.VX_bStopFeeding(); }
                    }
                    // Tray and status change even when the stop command itself failed.
                    TrayIcon_Set(TrayIconTypes.Active);
                    stst_lblStatus.Text = "Feeding Stopped.";
                }
                DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "SMH_bDoCmd_StopFeeding", "Feeding " + (bOK ? "Stopped." : "Stop Failure..."));
                return bOK;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "SMH_bDoCmd_StopFeeding", "Fatal error..." + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A CM command's result: anything but OK goes to the device-error window, as the VX family's API errors do.
        /// </summary>
        private bool CM_bOK(string strCmd, CMIfc.CMResultTypes_General eRc)
        {
            if (eRc == CMIfc.CMResultTypes_General.L0_Ok)
            {
                return true;
            }
            VXEventArgsErrApi eArgs = new VXEventArgsErrApi();
            eArgs.strAPI = strCmd;
            // The enum's value becomes the numeric code; strGetUserDesc_CMDevErr_Heb casts it back
            // to pick its text.
            eArgs.dwErrCode = (uint)eRc;
            eArgs.strErrDesc = eRc.ToString();
            // Called directly with a null sender, so a CM failure takes the same path as a VX API
            // error.
            sclsVXOpr_EvtDlgt_ErrorApi(null, eArgs);
            return false;
        }

        private void VX_Events_Subscribe(bool bOn)
        {
            // Every handler is removed first, so true twice never subscribes twice and false
            // leaves none.
            sclsVXOpr.EvtDlgt_DevStatChanged -= sclsVXOpr_EvtDlgt_DevStatChanged;
            sclsVXOpr.EvtDlgt_Exception -= sclsVXOpr_EvtDlgt_Exception;
            sclsVXOpr.EvtDlgt_Error -= sclsVXOpr_EvtDlgt_Error;
            sclsVXOpr.EvtDlgt_ErrorApi -= sclsVXOpr_EvtDlgt_ErrorApi;
            sclsVXOpr.EvtDlgt_DocReady -= sclsVXOpr_EvtDlgt_DocReady;
            if (bOn)
            {
                sclsVXOpr.EvtDlgt_DevStatChanged += sclsVXOpr_EvtDlgt_DevStatChanged;
                sclsVXOpr.EvtDlgt_Exception += sclsVXOpr_EvtDlgt_Exception;
                sclsVXOpr.EvtDlgt_Error += sclsVXOpr_EvtDlgt_Error;
                sclsVXOpr.EvtDlgt_ErrorApi += sclsVXOpr_EvtDlgt_ErrorApi;
                sclsVXOpr.EvtDlgt_DocReady += sclsVXOpr_EvtDlgt_DocReady;
            }
        }

        /// <summary>
        /// The VX device connected (or went): its identity and printer on the status strip, the scan-start key, the
        /// firmware offer (IDeal), then feeding.
        /// </summary>
        private void VX_EvtImttr_Connected(bool bConnected)
        {
            FileConfig.ScannerTypes eScannerType;
            lock (FileConfig.lockGenAccess) { eScannerType = FileConfig.cfg.val.General.eScannerType; }

            if (bConnected)
            {
                lock (sclsVXOpr.lockGenAccess)
                {
                    stst_lblDevInfo.Text = "Device Info: " + sclsVXOpr.devfeatures_eDeviceType.ToString() + " (SN " + sclsVXOpr.VX_strGetSN_Device() + ", FW " + sclsVXOpr.VX_strGetFWVersion() + ").";
                    // Green only when VX_bRefreshPrinterState returns true.
                    stst_lblPrinterState.BackColor = sclsVXOpr.VX_bRefreshPrinterState() ? Color.LightGreen : SystemColors.Control;
                }
                stst_lblDevConnection.BackColor = Color.LightGreen;
                TrayIcon_Set(TrayIconTypes.Active);
                // bGUI false: the hook label's tooltip is left unchanged.
                if (KbdHook_bIsRequired(eScannerType, false)) { KbdHook_bStart(); }
                SetVal_VXOpr_Switch_PrinterMultiAreaEn(true);

                bUpdateIDealFW();

                // Feeding starts here only with c_bOprTypeReal set and the device still connected
                // after the steps above.
                if (c_bOprTypeReal && SMH_bDoCmd_IsConnected())
                {
                    SMH_bDoCmd_StartFeeding(true);
                }
            }
            else
            {
                stst_lblDevInfo.Text = "No Device Info...";
                // With no hook installed this only resets the label.
                KbdHook_bStop();
                stst_lblDevConnection.BackColor = SystemColors.Control;
                stst_lblPrinterState.BackColor = SystemColors.Control;
                TrayIcon_Set(TrayIconTypes.NonActive);
            }
        }

        private void TrayIcon_Set(TrayIconTypes eType)
        {
            // Only Error replaces the icon; every other state uses the form's own icon.
            ntfMain.Icon = (eType == TrayIconTypes.Error) ? SystemIcons.Error : this.Icon;
            // Active adds no suffix; other states append their name, e.g. Feeding gives
            // c_strNtfMainBase + " - Feeding".
            ntfMain.Text = c_strNtfMainBase + ((eType == TrayIconTypes.Active) ? "" : " - " + eType.ToString());
        }

        #endregion

        #region Documents & errors

        private void sclsVXOpr_EvtDlgt_DocReady(object sender, VXEventArgs e)
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_DocReady", "Start(Doc " + e.dwDocNo.ToString() + ").");

                // A VX document's images become its scan files (the CM reader has none); then the cheque flow.
                m_stat_ScanStartKey_bPause = true;
                if (!SM_bIsCM())
                {
                    // The previous document's scan files are cleared before this one's two sides
                    // are set.
                    ScanFiles_Clear();
                    // Side 0 is stored as the front image (Fimg), side 1 as the rear (Rimg).
                    for (int iSide = 0; iSide < 2; iSide++)
                    {
                        byte[] abyImg;
                        lock (sclsVXOpr.lockGenAccess) { abyImg = sclsVXOpr.VX_abyGetImage(iSide); }
                        CFL_bSetImg(e.dwDocNo, (iSide == 0) ? sclsVXData_Docs.ImgSrcs.Fimg : sclsVXData_Docs.ImgSrcs.Rimg, 0, abyImg, new CI3CFL_Ifc.sclsCI3CFL_Ifc.CI3CFL_ImgInfo(0), true);
                    }
                }
                // Runs for the CM reader too, which sets no images here.
                CFL_Evt_OnDocReady(e.dwDocNo);
                m_stat_ScanStartKey_bPause = false;

                // The next document is fed once this one is done with.
                if (m_SM_bFeeding) { tmrDoc.Start(); }

                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_DocReady", "End.");
            }
            catch (Exception ex)
            {
                // The pause is cleared on failure as well; left set, the scan-start key would stay
                // ignored.
                m_stat_ScanStartKey_bPause = false;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_DocReady", "Fatal error..." + ex.Message);
            }
        }

        /// <summary>
        /// The user's text of a CM reader error: the reading error's own text, or the command's result.
        /// </summary>
        private string strGetUserDesc_CMDevErr_Heb(VXEventArgsErr e)
        {
            // An L0_Ok code carries a reading error of its own: its text is returned as is,
            // without the reader header.
            if (e.dwErrCode == (uint)CMIfc.CMResultTypes_General.L0_Ok)
            {
                return e.strErrDesc;
            }
            string strDesc;
            // Any code not listed, including a value outside the enum, gets the general text.
            switch ((CMIfc.CMResultTypes_General)e.dwErrCode)
            {
                case CMIfc.CMResultTypes_General.L0_ErrUart: strDesc = "אין תקשורת עם הקורא..."; break;
                case CMIfc.CMResultTypes_General.L0_ErrAnswer: strDesc = "תשובה שגוייה מהקורא..."; break;
                case CMIfc.CMResultTypes_General.DocNotReadyToTransportError: strDesc = "אין מסמך בקורא..."; break;
                case CMIfc.CMResultTypes_General.DocMagErrDocumentJamError: strDesc = "מסמך תקוע בקורא..."; break;
                case CMIfc.CMResultTypes_General.DocMagErrMagError: strDesc = "שגיאה בקריאת השורה המגנטית..."; break;
                case CMIfc.CMResultTypes_General.DocMagErrTornOffError: strDesc = "מסמך קרוע או בגודל שגוי..."; break;
                default: strDesc = "שגיאה כללית..."; break;
            }
            // The text is framed by newlines under a header line, e.g. "\n[header]\n<text>\n".
            return "\n[שגיאת קורא]\n" + strDesc + "\n";
        }

        /// <summary>
        /// The user's text of a VX device error (code 0: an error of the reading path, with its own text).
        /// </summary>
        private string strGetUserDesc_VXDevErr_Heb(VXEventArgsErr e)
        {
            string strDesc;
            switch (e.dwErrCode)
            {
                // Code 0 returns the event's own text, unframed.
                case 0: return e.strErrDesc;
                case 7: strDesc = "מסמך תקוע בסורק - המסמך יוצא..."; break;
                case 29: strDesc = "הסורק אינו מחובר, או תפוס ע\"י תוכנה אחרת..."; break;
                case 40: strDesc = "ההזנה נעצרה - מתחיל מחדש..."; break;
                default: strDesc = "שגיאת סורק..."; break;
            }
            // A null or empty description adds no bracketed line; otherwise it follows the text in
            // parentheses.
            return "\n[שגיאת סורק " + e.dwErrCode.ToString() + "]\n" + strDesc + (String.IsNullOrEmpty(e.strErrDesc) ? "" : "\n(" + e.strErrDesc + ")") + "\n";
        }

        #endregion

        #region Scan-start key (keyboard hook)

        /// <summary>
        /// The CM reader takes each cheque by hand: the clerk starts its reading again with the scan-start key.
        /// bGUI: the answer shows on the hook's label.
        /// </summary>
        private bool KbdHook_bIsRequired(FileConfig.ScannerTypes eScannerType, bool bGUI)
        {
            // Only the CM reader needs the key.
            bool bRequired = eScannerType == FileConfig.ScannerTypes.CM;
            if (bGUI)
            {
                // The tooltip is empty when no key is needed.
                stst_lblKbdHook.ToolTipText = bRequired ? "Scan-Start Key: " + m_KbdCmd_eScanStart.eKey.ToString() : "";
            }
            return bRequired;
        }

        private bool KbdHook_bStart()
        {
            // A second start reuses the installed hook, so it is never installed twice.
            if (m_KbdHook_hHook == IntPtr.Zero)
            {
                m_KbdHook_procLL = KbdHook_LLProc;
                // A global low-level hook (no module, thread 0); Windows calls it on this
                // installing thread, which needs a running message loop.
                m_KbdHook_hHook = User32.SetWindowsHookEx(User32.WH_KEYBOARD_LL, m_KbdHook_procLL, IntPtr.Zero, 0);
            }
            bool bOK = m_KbdHook_hHook != IntPtr.Zero;
            stst_lblKbdHook.BackColor = bOK ? Color.LightGreen : SystemColors.Control;
            DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "KbdHook_bStart", "Kbd-Hook " + (bOK ? "ON." : "Failure..."));
            return bOK;
        }

        private bool KbdHook_bStop()
        {
            // No hook counts as success; the handle is cleared even if unhooking fails, so a later
            // start installs a fresh hook.
            bool bOK = (m_KbdHook_hHook == IntPtr.Zero) || User32.UnhookWindowsHookEx(m_KbdHook_hHook);
            m_KbdHook_hHook = IntPtr.Zero;
            stst_lblKbdHook.BackColor = SystemColors.Control;
            return bOK;
        }

        private IntPtr KbdHook_LLProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // A negative nCode must be passed on untouched, as the hook API requires.
            if (nCode >= 0)
            {
                KBDLLHOOKSTRUCT sKey = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));
                // Any message other than WM_KEYDOWN, including WM_SYSKEYDOWN, is taken as KeyUp.
                KbdHook_EvtImplr_KbdButtonsPressed((Keys)sKey.vkCode, (wParam.ToInt32() == User32.WM_KEYDOWN) ? KbdCmdTiming.KeyDown : KbdCmdTiming.KeyUp);
            }
            // Every key is passed on, so other programs still receive it.
            return User32.CallNextHookEx(m_KbdHook_hHook, nCode, wParam, lParam);
        }

        /// <summary>
        /// The scan-start key (at its timing, once per press) restarts feeding, unless key starts are off (an error
        /// being shown) or paused (a document being handled).
        /// </summary>
        private void KbdHook_EvtImplr_KbdButtonsPressed(Keys eKey, KbdCmdTiming eTiming)
        {
            // Other keys are ignored completely, including for resetting the handled flag.
            if (eKey != m_KbdCmd_eScanStart.eKey)
            {
                return;
            }
            // The handled flag allows one action per press: auto-repeat key-downs are blocked
            // until the key comes up.
            if ((eTiming == m_KbdCmd_eScanStart.eTiming) && !m_stat_ScanStartKey_bHandled && m_KbdCmd_eScanStart.bValid && !m_stat_ScanStartKey_bPause)
            {
                m_stat_ScanStartKey_bHandled = true;
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "KbdHook_EvtImplr_KbdButtonsPressed", "Scan-Start Key (" + eKey.ToString() + ").");
                // Stop then start, so the key restarts feeding even when it is already running.
                SMH_bDoCmd_StopFeeding();
                SMH_bDoCmd_StartFeeding(true);
            }
            // Reset on every key-up of this key, even when the timing is KeyUp and the action just
            // ran on this same event.
            if (eTiming == KbdCmdTiming.KeyUp)
            {
                m_stat_ScanStartKey_bHandled = false;
            }
        }

        #endregion
    }
}
