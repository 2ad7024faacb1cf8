/*
 * Handles the main form's reactions to scanner-device events and holds its variable
 * initialisation. Two device families feed the same document pipeline. VX events arrive through
 * the sclsVXOpr delegates. ChequeMate (CM) serial answers are taken off a shared UART queue and
 * posted through a synchronization context to SynContextRtn_UI_OnCMDataReady. That routine
 * rebuilds document slot 1 in sclsVXData_Docs and then calls either the DocReady handler or
 * sclsVXOpr_EvtDlgt_Error. Every shared store is touched only inside its own lock object, and
 * InitVars copies configuration into each library's debug and sound switches before running the
 * per-area initialisers.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using Win32Global_App;
using COMPortTerminal;
using CM_Interface;
using PRIRENIX.VX.OprS;
using PRIRENIX.VX.Docs.DataHandler;
using CI3FX_Ifc;
using DalriNia;
using CI3RC;
using PRIRENIX.Utils.AppConfig;
using PRIRENIX.Utils.Sounds;
using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.Utils.ChequeDetailsForm;




namespace PRIRENIX
{
    // ▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄
    //
    //                      CI3-[GS]: Main Form...
    //
    // ▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀

    public partial class frmMain : Form
    {
        // ---------------------------------------------------------
        //
        //                      Events...
        //
        // ---------------------------------------------------------


        //
        // VX-API-IF Events and handlers...
        // ---------------
        //
        private void sclsVXOpr_EvtDlgt_DevStatChanged(object sender, VXEventArgs e)
        {
            // Each handler in this group wraps its whole body in try/catch and only logs the
            // exception, so a failing UI update never propagates back into the raiser of the
            // event.
            try
            {
                String strMsg = "Start.";

                // InfoEx marks entry and Info marks exit, so a trace viewer filtering by level can
                // pair the two and spot handlers that never reached their end.
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_DevStatChanged", strMsg);


                // -- Log new device status:
                //
                stst_lblDeviceState.Text = e.eVXState.ToString();


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_DevStatChanged", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Events(DevStatChanged) Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_DevStatChanged", strMsg);
            }
        }
  
        /// <summary>
        /// Gives audible feedback only; the VX exception payload in e is not read here.
        /// </summary>
        private void sclsVXOpr_EvtDlgt_Exception(object sender, VXEventArgs e)
        {
            try
            {
                String strMsg = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_Exception", strMsg);


                // -- Notify Sound:
                //
                Sounds.bSound(Sounds.SoundTypes.Error);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_Exception", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Events(Exception) Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_Exception", strMsg);
            }
        }

  
        /// <summary>
        /// Central error path for both device families: VX raises it directly, and the CM data
        /// routine calls it with a synthetic VXEventArgsErr. Keyboard-triggered scan starts are
        /// marked invalid and the GUI timer is stopped for the whole duration, so no new scan can
        /// begin while the error is being shown and handled.
        /// </summary>
        private void sclsVXOpr_EvtDlgt_Error(object sender, VXEventArgsErr e)
        {

            try
            {
                String strMsg = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_Error", strMsg);


                // -- Update Kbd-Cmd Scan status...
                //
                m_KbdCmd_eScanStart.bValid = false;


                // -- Stop timer:
                //
                tmrMain.Stop();


                // -- Notify Tray-Icon:
                //
                TrayIcon_Set(TrayIconTypes.Error);

                // Disconnect handling runs before the message box is shown, so for VX code 29 the
                // connection is already closed while the user is still reading the error.
                if (FileConfig.cfg.val.General.eScannerType != FileConfig.ScannerTypes.CM)
                {
                    // Only VX error codes mean anything here; CM errors arrive with dwErrCode set
                    // to L0_Ok and are described through strErrDesc instead.
                    switch (e.dwErrCode)
                    {
                        // .. Device disconnected or in-use by another app:
                        //
                        case 29: // (Device data)

                        //
                        {
                            // Both arguments are false, which takes the connection-close branch of
                            // SMH_bDoCmd_Connection.
                            SMH_bDoCmd_Connection(false, false);
                            break;
                        }

                        default:

                        //
                        {
                            break;
                        }

                    };
                }


                // Chooses the Hebrew user text by scanner type, so CM errors are described by the
                // CM formatter and VX codes by the VX formatter.
                strMsg = (FileConfig.cfg.val.General.eScannerType == FileConfig.ScannerTypes.CM) ? strGetUserDesc_CMDevErr_Heb(e) : strGetUserDesc_VXDevErr_Heb(e);

                // The current foreground window is saved before the form is forced topmost and is
                // restored after the modal box closes. This keeps an error popup from permanently
                // stealing focus from whatever application the operator was using.
                IntPtr ptr2CurrWin = W32.GetForegroundWindow();
                SetFormTopMost();

                // In VX mode codes 39 and 40 are handled silently, with 40 restarting feeding
                // below, so a message box would only stall the feeder. CM errors always show the
                // box.
                bool bMsgBoxEn = true;
                if (FileConfig.cfg.val.General.eScannerType != FileConfig.ScannerTypes.CM)
                {
                    if (e.dwErrCode == 39) { bMsgBoxEn = false; }
                    if (e.dwErrCode == 40) { bMsgBoxEn = false; }
                }
                if (bMsgBoxEn) { MessageBox.Show(strMsg, "[CI3SG]: שגיאה...", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading); }
                
                W32.SetForegroundWindow(ptr2CurrWin);

                // The same text is also passed to the device-error form's document field, whether
                // or not the message box was shown.
                m_frmDevErrTyp.SetText_Doc(strMsg);

                if (FileConfig.cfg.val.General.eScannerType != FileConfig.ScannerTypes.CM)
                {
                    switch (e.dwErrCode)
                    {
                        // .. Device disconnected or in-use by another app:
                        //
                        case 29: // (Device data)

                        //
                        {
                            stst_lblStatus.Text = "Device Not-Detected, connection closed...";

                            // After a disconnect the licence is re-evaluated in Weak mode, so the
                            // application's enabled state follows the loss of the device.
                            License_Load_bIsAppEnabled(LicenseLoadTypes.Weak, true, true);

                            break;
                        }

                        // .. Jammed documents...
                        //
                        case 7: // (Document jammed)

                        //
                        {
                            stst_lblStatus.Text = "Doc Jam...";

                            // Raising the Eject button's click reuses that button's own handler to
                            // clear the jammed document rather than duplicating its logic here.
                            btnEject.PerformClick();

                            break;
                        }

                        // .. Stopped feeding on a specific trigger...
                        //
                        case 40:

                        {
                            stst_lblStatus.Text = "Restarting Feeding...";

                            // Passing true asks the feeder to resume at once, which is why code 40
                            // was exempted from the message box above.
                            SMH_bDoCmd_StartFeeding(true);

                            break;
                        }

                        default:

                        //
                        {
                            stst_lblStatus.Text = "Device Error: " + e.dwErrCode.ToString();

                            break;
                        }
                    };

                    // Recorded only for VX devices; InitVars resets it to 0 on a full init.
                    m_vx_dwLastDeviceError = e.dwErrCode;
                }
                // Forces the status strip to repaint now, because the event may be running on a
                // path where the normal paint cycle is delayed by the modal box.
                ststMain.Refresh();

                // -- Start timer...
                //

                // ---------------------------------------------------------------------------
                // NOTICE
                // ---------------
                //
                // A hook-driven (See call to "KbdHook_EvtImplr_KbdButtonsPressed") START of
                // scan ("KbdHook_EvtImplr_KbdButtonsPressed") is disabled to avoid
                // consecutive starts of document scans, which may result in an overflow.
                //
                // This case can occur due to a delay in the start of scan procedure,
                // resulting in a second start command press, which cannot be handled
                // since the first start procedure is still active.
                //
                //
                // This process in automatically blocks the 2nd start command and too may
                // allow 'Auto-Feeder' to continue with the next document, which leads
                // to a "Crazy" behavior of the application.
                //
                // Since we had supplied a mechanism to initiate a new scan procedure, to
                // restart scanning after an error has occurred, the counting and decision-
                // making must be done within this call.
                //
                // For this purpose, the <bStopGUIUpdateTimer> member must be set to <true>,
                // for multi-doc FALSE-start error such as "40", which will inhibit the
                // restart of the operator timer.
                //
                // ---------------------------------------------------------------------------
                if (
                        (FileConfig.cfg.val.General.eScannerType != FileConfig.ScannerTypes.CM)
                        ||
                        (e.bStopGUIUpdateTimer == false)
                   )
                {
                    // In VX mode the timer always restarts. In CM mode it restarts only when the
                    // caller did not ask to keep it stopped, and SynContextRtn_UI_OnCMDataReady
                    // always sets bStopGUIUpdateTimer to true.
                    tmrMain.Start();
                }


                // -- Update Kbd-Cmd Scan status...
                //
                m_KbdCmd_eScanStart.bValid = true;


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_Error", strMsg);
            }
            catch (Exception ex)
            {
                try
                {
                    // On an exception the timer is restarted unconditionally, even in CM mode, so
                    // a failure inside the handler cannot leave the GUI timer stopped for good;
                    // its own failure is caught separately so the bValid reset below still runs.
                    tmrMain.Start();
                }
                catch
                {
                    String strMsg2 = "Error Re-Starting Main-Timer...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_Error", strMsg2);
                }


                // -- Update Kbd-Cmd Scan status...
                //
                m_KbdCmd_eScanStart.bValid = true;


                String strMsg = "Events(Error) Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_Error", strMsg);
            }
        }
 
        /// <summary>
        /// Adds API-level detail (command name, document number, API error code and description) to
        /// the device-error form's device field, next to the document-level text set by the Error
        /// handler.
        /// </summary>
        private void sclsVXOpr_EvtDlgt_ErrorApi(object sender, VXEventArgsErrApi e)
        {
            try
            {
                String strMsg = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_ErrorApi", strMsg);


                // -- Log new device error:
                //
                strMsg = "[Cmd " + e.strAPI + "]: " + "(DocNo=" + e.dwDocNo.ToString() + ") , " + "(ApiErrCode=" + e.dwErrCode.ToString() + ") " + e.strErrDesc;
                // Example: API "Feed", document 3 and error 12 give the text "[Cmd Feed]:
                // (DocNo=3) , (ApiErrCode=12) " followed by the description.
                m_frmDevErrTyp.SetText_Dev(strMsg);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_ErrorApi", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Events(Error) Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_Error", strMsg);
            }
        }



        // -- CI3FX_IFC events:
        //
 
        private void sclsCI3FX_Ifc_EVH_ASyncCmdCompleted(object sender, CI3FX_IFC_ASyncCmdCompletedEventArgs e)
        {
            // Runs when an asynchronous CI3FX command finishes; its only work is to start the
            // deposit-file server in silent mode when both deposit-file settings are non-zero.
            try
            {
                bool bOK;

                String strMsg = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "sclsCI3FX_Ifc_EVH_ASyncCmdCompleted", strMsg);


                // -- Post License-check Processing:
                //

                // .. Start Deposit file server if in silent-mode...
                //
                if (
                        (m_DepositFile_iAppEn != 0) &&
                        (m_DepositFile_iAutoRunSilentMode != 0)
                   )
                {
                    // Success or failure only changes the level of the log entry (InfoEx or
                    // Warning); nothing is retried.
                    bOK = CI3FXIFC_bActivateCmd(sclsCI3FX_Ifc.CI3FX_Methode.Silent, true, false);

                    strMsg = "CI3FX's Silent-Mode Activation ";
                    strMsg += (bOK ? "OK." : "Failure...");

                    DebugView.Write(bOK ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strMsg);
                }


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "sclsCI3FX_Ifc_EVH_ASyncCmdCompleted", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Events(Error) Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "sclsCI3FX_Ifc_EVH_ASyncCmdCompleted", strMsg);
            }
        }



        // ========================
        // CM-IF Events Handlers...
        // ========================
        //
        //
        private void ComPorts_EvtDlgt_CMDataReady(object sender, CMDataRxEventArgs e)
        {
            // The workspace string records that this handler runs on the serial-port receive
            // thread, not on the form's thread, so it touches no controls directly and only hands
            // the answer on.
            try
            {
                string strMsg;
                string strWorkspaceDesc = "frmMain[WorkSpace = \"ComPorts.DataReceived\" Thread]";
                string strMth = "ComPorts_EvtDlgt_CMDataReady";

                strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, strWorkspaceDesc, strMth, strMsg);



                bool bOK = true;
                String strAnswer = "";

                // The UART answer queue is shared with the receiving side, so exactly one answer
                // is removed per event, under the same lock object the producer uses.
                lock (UART.m_buflock_objCMParserAnswer) {
                    // .. Get and free answer:
                    //
                    strAnswer = UART.m_buf_strCMParserAnswer.Dequeue();
                }
 

                // Posting moves the decoding and all UI work onto the thread that owns ui_context.
                // When no context is set, the answer has already been dequeued and is simply
                // dropped and logged.
                if (CMIfc.ui_context != null)
                {
                    CMIfc.ui_context.Post(SynContextRtn_UI_OnCMDataReady, strAnswer);
                }
                else
                {
                    bOK = false;
                    strMsg = "No valid frmMain Syn-Context (null), ignoring CM answer...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, strWorkspaceDesc, strMth, strMsg);
                }

                // -- Log Req Processing Results:
                //
                strMsg = "End(";
                // The raw answer is quoted into the log only on success; on the null-context path
                // just "Error" is recorded.
                strMsg += (bOK ? ("OK) - \"" + strAnswer + "\".") : "Error)...");
                DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, strWorkspaceDesc, strMth, strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain[WorkSpace = \"ComPorts.DataReceived\" Thread]", "ComPorts_EvtDlgt_CMDataReady", strMsg);
            }

        }

        // -- A Synchronization-Context based Callback...
        //
        private void SynContextRtn_UI_OnCMDataReady(Object objData)
        {
            // Rebuilds document slot 1 from one CM codeline answer and then raises either the
            // document-ready or the error path. Each stage runs only while bOK is still true, and
            // strUserMsg is overwritten at each stage so it ends up describing the first stage
            // that failed. The stages are: free all docs, create a new doc, set its length, decode
            // the codeline, check for jams, store the codeline, type, counter and DDR mark, and
            // notify. Docs are freed again at the end whatever the result.
            try
            {
                // ---------------------------------------------------------------------------
                // Note:
                // -------
                //
                // The access to all video and VX library interfaces are controlled by the lock
                // semaphore member <lockGenAccess>, to avoid resource collision when multi-thread
                // processes are accessing them (Such as while executing this event-handler).
                //
                // However, the below method: "bFreeAll" being used in this workspace, will not
                // free the allocted memory inside the running API.
                // The API is running on an independant thread (UI) controlled by the API
                // provider.
                //
                // Hence, objData was fetched by the video and API
                // buffers in the main-thread, taking full control over the data and
                // memory.
                // 
                // 1) In addition, to avoid multiple accesses of the video and API during this
                //    critical section, the entire method was locked with semaphore method: lockGenAccess
                //
                // ---------------------------------------------------------------------------



                // ------------
                // Variables:
                // ------------
                //
                bool bOK = true;
                // Set to false for magnetic-range errors or not-ready-to-transport answers; it
                // only drives the mismatch log entry and does not by itself stop processing.
                bool bMICRLineMatch = true;
                uint dwDocNo = 1; // .. For now, ALWAYS use {#1} as index file document number.
                // Starts as L0_Ok, so the result suffix in the final log is added only when
                // decoding produced something else.
                CMIfc.CMResultTypes_General eCmRc = CMIfc.CMResultTypes_General.L0_Ok;
                uint dwNewDocLength;
                String strCMML = "";

                String strMsg = "frmMain";
                String strMth = "SynContextRtn_UI_OnCMDataReady";
                String strMsg2 = "Start.";
                String strUserMsg;


                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, strMsg, strMth, strMsg2);

                bool bIsJam = false;
                // -- Generic user error description...
                //
                strUserMsg = "שגיאה כללית...";

                // One timestamp is taken up front and passed to bNewDoc, so the document is marked
                // with the time processing began.
                DateTime dtMark = DateTime.Now;


                // ===========================================================


                // -- Free camera document memory...
                //

                // .. For Locking the shared access with main-thread ({#1}).
                //

                lock (sclsVXData_Docs.m_lockGenAccess)
                {
                    // Any leftover document from an earlier cycle is released first, because slot
                    // 1 is reused for every CM answer.
                    bOK = sclsVXData_Docs.bFreeAll();
                }

                if (!bOK)
                {
                    strUserMsg = "שגיאה כללית (שחרור זיכרון מסמכים)...";

                    strMsg2 = "Failed freeing all docs...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strMsg, strMth, strMsg2);
                }


                // -- Delete document container & data members...
                //
                if (bOK)
                {
                    lock (sclsVXData_Docs.m_lockGenAccess)
                    {
                        bOK = sclsVXData_Docs.bNewDoc(dwDocNo, dtMark);
                    }

                    if (!bOK)
                    {
                        strUserMsg = "שגיאה כללית (יצירת מסמך חדש)...";

                        strMsg2 = "Failed Marking new document...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strMsg, strMth, strMsg2);
                    }
                }

                // -- Set new document buffer in video lib:
                //
                if (bOK)
                {
                    // Set before the length call because a failure in bSetDocLength is logged
                    // without setting its own user text.
                    strUserMsg = "שגיאה כללית (אורך מסמך)...";

                    // .. Approximate length [10mm per 1cm] assuming [15mm per second]:
                    //
                    dwNewDocLength = (uint)((sclsVXData_Docs.c_MAX_CHEQUE_LENGTH_MM * 10) / 15);

                    lock (sclsVXData_Docs.m_lockGenAccess)
                    {

                    // The length is an estimate rather than a measurement: a maximum of 300 gives
                    // 3000 / 15 = 200 for dwNewDocLength.
                    bOK = sclsVXData_Docs.bSetDocLength(dwDocNo, dwNewDocLength);

                    }

                    if (!bOK)
                    {
                        strMsg2 = "Failed setting document length...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strMsg, strMth, strMsg2);
                    }
                }


                // -- Actually decode codeline data retrieved from reading device:
                //
                if (bOK)
                {
                    // .. Get raw string containig codeline:
                    //
                    strCMML = ((objData != null) ? ((string)objData) : "");
                    // Null or whitespace-only data becomes an empty string; anything else is
                    // trimmed before it is passed to the decoder.
                    strCMML = (String.IsNullOrWhiteSpace(strCMML)) ? "" : strCMML.Trim();


                    // .. Decode codeline data string...
                    //

                    lock (CMIfc.m_lock_objDataAccess)
                    {
                        // The CM interface decodes the codeline as a Document answer, and its
                        // result code decides the jam and error handling below.
                        eCmRc = m_clsCMIfc.eSetMainAnswer_Cmd(ComPorts.UartTxRxReturnCodes.OK, CMIfc.CMAnswerTypes.Document, strCMML, false);
                    }

                    // By operator precedence this reads as (code inside
                    // DocMagErrFirst..DocMagErrLast) OR (code equals DocNotReadyToTransportError).
                    if (
                        ((uint)eCmRc >= (uint)CMIfc.CMResultTypes_General.DocMagErrFirst) &&
                        ((uint)eCmRc <= (uint)CMIfc.CMResultTypes_General.DocMagErrLast)
                        ||
                        (eCmRc == CMIfc.CMResultTypes_General.DocNotReadyToTransportError))
                    {
                        bMICRLineMatch = false;
                    }

                    if (!bMICRLineMatch)
                    {
                        strMsg2 = "Codeline content mismatch..." + eCmRc.ToString();
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strMsg, strMth, strMsg2);
                    }




                    // -- Handle document jam:
                    //
                    if ((uint)eCmRc >= (uint)CMIfc.CMResultTypes_General.DocMagErrFirst
                        &&
                             (uint)eCmRc <= (uint)CMIfc.CMResultTypes_General.DocMagErrLast
                        )
                    {
                        // Counts consecutive jam answers only. Any other magnetic-range error
                        // resets the count to 0, and so does any result outside the range (see the
                        // else branch).
                        m_dwCMJamCounter = (eCmRc == CMIfc.CMResultTypes_General.DocMagErrDocumentJamError) ? (m_dwCMJamCounter + 1) : 0;
                        // Example: the first seven jam answers in a row raise the counter to 7
                        // with bIsJam false, so bOK stays true and each is processed as a normal
                        // document; the eighth reaches 8 and sets bIsJam.
                        bIsJam = (m_dwCMJamCounter >= 8) ? true : false;
                        if (eCmRc == CMIfc.CMResultTypes_General.DocMagErrDocumentJamError)
                        {
                            if (bIsJam)
                            {
                                bOK = false;
                                // The counter is cleared after the jam is reported, so the next
                                // run needs another eight consecutive jam answers before it
                                // triggers.
                                m_dwCMJamCounter = 0;
                            }
                        }
                        else if (
                                    // --
                                    // -- This is CM doc-ready specific processing,
                                    // -- to avoid a dev-err display to the user.
                                    // -- Do NOT move this to generic place (to before the 'if')!!!!
                                    // --
                                    (eCmRc != CMIfc.CMResultTypes_General.DocMagErrMagError) &&
                                    (eCmRc != CMIfc.CMResultTypes_General.DocMagErrTornOffError))
                        {
                            // Magnetic-range results other than a jam, MagError or TornOffError
                            // stop processing. MagError and TornOffError keep bOK true and only
                            // produce the mismatch log entry.
                            bOK = false;
                        }

                        if (!bOK)
                        {
                            // Picks the jam text when the eighth consecutive jam caused the stop,
                            // and the invalid-answer text for any other stopping magnetic error.
                            strUserMsg = (bIsJam ? "מסמך תקוע בקורא..." : "תשובה שגוייה מהקורא...");

                            strMsg2 = "Codeline content mismatch..." + eCmRc.ToString() + " - Stop Feeding...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strMsg, strMth, strMsg2);
                        }
                    }
                    else
                    {
                        // A result outside the magnetic-error range breaks any run of jams, so the
                        // count starts again from zero.
                        m_dwCMJamCounter = 0;
                    }
                }


                // --
                // -- Set Document interpretted codeline/type...
                // --
                if (bOK)
                {

                    // bSetCodeline takes a StringBuilder, so the trimmed codeline is copied into a
                    // new builder.
                    System.Text.StringBuilder strbCMML = new System.Text.StringBuilder();
                    strbCMML.Remove(0, strbCMML.Length);
                    strbCMML.Append(strCMML);
                    lock (sclsVXData_Docs.m_lockGenAccess)
                    {
                        // .. Set codeline:
                        //
                        bOK = sclsVXData_Docs.bSetCodeline(dwDocNo, strbCMML);
                    }
                    if (!bOK)
                    {
                        strUserMsg = "שגיאה כללית (הצבת שורה מגנטית)...";

                        strMsg2 = "Failed setting document codeline...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strMsg, strMth, strMsg2);
                    }
                }
                if (bOK)
                {
                    // The document type is always set to Unknown here, and the return values of
                    // this call, bInc and bSetLastDDR are not checked, so bOK is unaffected by
                    // them.
                    lock (sclsVXData_Docs.m_lockGenAccess)
                    {
                        // .. Set document type:
                        //
                        sclsVXData_Docs.bSetDocType(dwDocNo, sclsVXData_Docs.DocTypes.Unknown, true);
                    }

                    // The counters have their own lock object, separate from the documents' lock.
                    lock (sclsVXData_Counters.m_lockGenAccess)
                    {
                        // .. Increment total counter:
                        //
                        sclsVXData_Counters.bInc(sclsVXData_Counters.CountersTypes.Total);
                    }

                    // Marking the last DDR is the step that makes document 1 visible as ready to
                    // whoever processes it next; it comes last so the codeline and type are
                    // already in place.
                    lock (sclsVXData_Docs.m_lockGenAccess)
                    {
                        // .. Mark document as ready for process:
                        //
                        sclsVXData_Docs.bSetLastDDR(dwDocNo);
                    }
                }


                // --
                // -- Notify next operator-processing steps...
                // --
                if (bOK)
                {
                    // -- Notify operation process completion, to notify UI and any other related app part...
                    //
                    VXEventArgs eArgs = new VXEventArgs();
                    // The document-ready handler is called directly, inside
                    // sclsVXOpr.lockGenAccess, with the same argument shape a VX device would
                    // produce; the state is reported as Unknown.
                    eArgs.bConnected = true;
                    eArgs.dwDocNo = 1; // .. For now, ALWAYS use {#1} as index file document number.
                    eArgs.eVXState = VXStates.Unknown;
                    lock (sclsVXOpr.lockGenAccess)
                    {
                        sclsVXOpr_EvtDlgt_DocReady(null, eArgs);
                    }
                }
                else
                {
                    VXEventArgsErr eArgsErr = new VXEventArgsErr();
                    // True keeps the GUI timer stopped once the error handler finishes in CM mode,
                    // so feeding does not resume automatically after a failed read.
                    eArgsErr.bStopGUIUpdateTimer = true;
                    eArgsErr.dwDocNo = 0;                       // .. NOTE: This is neccessary to avoid inappropriate
                                                                //    search when this event triggers the core-app
                                                                //    to free the doc. (Which is NULL at this stage).
                    eArgsErr.dwErrCode = (uint)CMIfc.CMResultTypes_General.L0_Ok;
                    // The error code carries no meaning for CM, so the Hebrew user text for the
                    // failing stage is what the handler displays.
                    eArgsErr.strErrDesc = "\n[שגיאת קריאה]\n" + strUserMsg + "\n";
                    lock (sclsVXOpr.lockGenAccess)
                    {
                        // A boxed 0 is passed as the sender; the handler does not read its sender.
                        sclsVXOpr_EvtDlgt_Error(0, eArgsErr);
                    }
                }

                lock (sclsVXData_Docs.m_lockGenAccess)
                {
                    // Runs on both the success and the failure path, after the ready or error
                    // handler has returned.
                    sclsVXData_Docs.bFreeAll();  // .. We free so we wont block consequitive start commands....
                }


                // ------------
                // Log output
                // ------------
                //
                strUserMsg = (bOK ? "OK." : "Error.");
                // From here strUserMsg is reused as a short result summary and no longer holds the
                // user-facing error text.
                if (eCmRc != CMIfc.CMResultTypes_General.L0_Ok)
                {
                    strUserMsg += ".." + eCmRc.ToString();
                }
                if (bOK)
                {
                    lock (CMIfc.m_lock_objDataAccess)
                    {
                        // The display adjustment is applied to the codeline and then again to the
                        // quoted result.
                        strUserMsg += " - " + m_clsCMIfc.strAdjustUartString4Display("\"" + m_clsCMIfc.strAdjustUartString4Display(strCMML) + "\".");
                    }
                }
                strMsg2 = (bOK ? ("End (OK).") : ("End (Error)..."));
                if (eCmRc != CMIfc.CMResultTypes_General.L0_Ok)
                {
                    strMsg2 += ".." + eCmRc.ToString();
                }
                if (bOK)
                {
                    strMsg2 += " \"" + strCMML + "\".";
                }
                DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strMsg, strMth, strMsg2);
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "SynContextRtn_UI_OnCMDataReady", strMsg);
            }

        }



        // -- CM_Interface events:
        //
        private void CM_EvtImttr_Connected(bool bConnected)
        {
            // Reacts to the CM device connecting or disconnecting by updating the status labels,
            // the keyboard hook and the feeder, then plays the success sound in both cases.
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "CM_EvtImttr_Connected", strMsg);


                // -- Go get main information params:
                //
                CMIfc.CMTypes eCMType = CMIfc.CMTypes.Unknown;
                // The device type is read once, under the CM data lock, and used only to build the
                // info label.
                lock (CMIfc.m_lock_objDataAccess)
                {
                    eCMType = m_clsCMIfc.eCMType;
                }


                // ---------------------------------------------------
                // 1) Check if Connection has been already established...
                // 2) Start/Stop KBD-Hook if required...
                // 3) Set rest of app features if required...
                // ---------------------------------------------------

                // .. UI: Show device info.
                //
                if (bConnected)
                {
                    stst_lblDevInfo.Text = "Device Info: ChequeMate (" + eCMType.ToString() + ").";

                    // The hook is started only when KbdHook_bIsRequired allows it for the CM
                    // scanner type; on disconnect it is stopped without that check.
                    if (KbdHook_bIsRequired(FileConfig.ScannerTypes.CM, false))
                    {
                        KbdHook_bStart();
                        strMsg = "Kbd-Hook Started.";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "CM_EvtImttr_Connected", strMsg);
                    }
                    stst_lblDevConnection.BackColor = Color.LightGreen;

                    // The auto-feeder starts on connect only when c_bOprTypeReal is true.
                    if (c_bOprTypeReal)
                    {
                        // .. Activate Auto-feeder...
                        //
                        SMH_bDoCmd_StartFeeding(true);
                    }
                }
                if (!bConnected)
                {
                    stst_lblDevInfo.Text = "No Device Info...";

                    // Disconnect clears the hook, printer and connection indicators back to the
                    // system colour so no stale state stays on screen.
                    KbdHook_bStop();
                    stst_lblDevConnection.BackColor = SystemColors.Control;
                    stst_lblKbdHook.BackColor = SystemColors.Control;
                    stst_lblPrinterState.BackColor = SystemColors.Control;
                }


                // -- Notify Sound:
                //
                Sounds.bSound(Sounds.SoundTypes.Success);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "CM_EvtImttr_Connected", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Events(Connected) Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "CM_EvtImttr_Connected", strMsg);
            }
        }



        // ==================================================
        //
        // --------------
        // Methods (II):
        // --------------
        //
        //      -  Init:
        //      ---------
        //
        // ==================================================
        private void InitVars(bool bFull)
        {
            // ------------
            // Variables:
            // ------------
            //
            //
            string strMsg;


            // bFull separates a complete initialisation from a partial re-init. Only a full init
            // sets the application active, resets the last VX error, copies the debug and sound
            // settings, and installs the keyboard hook.
            try
            {
                strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "InitVars", strMsg);


                if (bFull)
                {
                    // ---[Note]:
                    // Free-pass for resident-app. inits... (See below "bFull" resident-app. inits;
                    // e.g. "m_app_bActive"...
                    m_app_bActive = true;


                    m_vx_dwLastDeviceError = 0;

                    // Each library has its own static DebugView, so the same enable flag and level
                    // are copied into each one. File logging and its path are set only for the
                    // application's own viewer.
                    DebugView.bDebugEn = AppConfig.Debug_bEn;
                    DebugView.iDebugLevel = AppConfig.Debug_iLevel;
                    DebugView.bDebugFileLogEn = AppConfig.Debug_bLogFileEn;
                    DebugView.strDebugFileLogName = AppConfig.Debug_strLogFilePath;

                    ZalnoNex.Utils.DebugViewer.DebugView.bDebugEn = AppConfig.Debug_bEn;
                    ZalnoNex.Utils.DebugViewer.DebugView.iDebugLevel = AppConfig.Debug_iLevel;
                    
                    // (GS_MKLib's DebugView got the same two settings here: that library is not part of this product.)

                    DalriNia.Utils.DebugViewer.DebugView.bDebugEn = AppConfig.Debug_bEn; 
                    DalriNia.Utils.DebugViewer.DebugView.iDebugLevel = AppConfig.Debug_iLevel;

                    CM_Interface.Utils.DebugViewer.DebugView.bDebugEn = AppConfig.Debug_bEn;
                    CM_Interface.Utils.DebugViewer.DebugView.iDebugLevel = AppConfig.Debug_iLevel;

                    CI3RC.Utils.DebugViewer.DebugView.bDebugEn = AppConfig.Debug_bEn;
                    CI3RC.Utils.DebugViewer.DebugView.iDebugLevel = AppConfig.Debug_iLevel;

                    Sounds.bSoundsEn = AppConfig.Sound_bEn;
                }

                // Re-runs the per-area initialisers in a fixed order on every call, full or
                // partial.
                InitVars_INI();
                InitVars_VX();
                InitVars_DB();
                InitVars_Archive();
                InitVars_ArchiveEx();
                InitVars_OprPrgs();

                if (bFull)
                {
                    // The hook is installed only on a full init, so repeated partial re-inits do
                    // not install it again.
                    InitVars_Hook();
                }

                InitVars_CI3FX_IFC();

                InitVars_CI3CFL_IFC();

                InitVars_Cloud();

                // Any pre-cheque properties and cheque-details data left from an earlier session
                // are cleared after the per-area initialisers have run.
                PreCheque.ChqProps_Clear();
                ChequeDetailsFormTools.Clear(true);


                // The CI3RC static state is shared, so its reset, the licence request properties
                // and the web timeout are set together under its general lock.
                lock (CI3RC.sclsCI3RC.m_lock_objGenAccess)
                {
                    CI3RC.sclsCI3RC.InitVars();
                    CI3RC.sclsCI3RC.RC_GSLicense_bSetRequestProps();

                    // The timeout is stored as an unsigned millisecond value taken from
                    // m_RC_iWebAccessTimeoutMs.
                    CI3RC.sclsCI3RC.WebUtilsProps_RC_dwTimeoutMs = (uint)m_RC_iWebAccessTimeoutMs;
                }


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "InitVars", strMsg);
            }
            catch (Exception ex)
            {
                string strMsg2 = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "InitVars", strMsg2);
            }
        }
    }
}
