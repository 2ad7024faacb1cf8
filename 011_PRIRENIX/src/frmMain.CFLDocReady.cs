/*
 * Processes one scanned cheque after the device reports it ready. It reads the codeline, decides
 * whether keyboard emulation into the clerk's foreground window may go ahead, and may show an
 * image-quality prompt and a cheque details dialog. The local flag bKbdEmulEn gates every later
 * stage, and clearing it before the OK stage sends the document to the closing warning branch. On
 * an OK result, the cheque fields held in static members of frmChequeDetails feed the parser
 * variables, one or two image archives, the successive-cheque store and the text database.
 * Keystrokes are then built from a template and sent to the window that was in front when
 * processing began. Exceptions are only logged.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalriNia;
using ZalnoNex;
using System.Threading;
using PRIRENIX.Utils.ChequeDetailsForm;
using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.Utils.Sounds;

namespace PRIRENIX
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// dwDocNo identifies the scanned document and is passed to every per-document lookup: the
        /// codeline, the image-quality result, the details setup, the scan time and the archive
        /// saves. The stages run in a fixed order, because later ones read flags, the captured
        /// window handle and eDlgRes set by earlier ones. Any exception thrown inside, including a
        /// failed number parse of the cheque fields, ends processing of this document after one log
        /// entry.
        /// </summary>
        private void CFL_Evt_OnDocReady(uint dwDocNo)
        {
            try
            {
                bool b, bShowTopMostBalloon, bKbdEmulEn, bGotCodelineFull, bIsCodelineQMCMC7, bShowUI, bIsUserRequestedChqRescan, bIsTopWndCI3FX;
                IntPtr PrevFrontUserWindowInfo = IntPtr.Zero; // in case error + no codeline.
                FileConfig.KbdPrgWinAppearTypes eSetWinType;
                string strCodelineFull;

                FileConfig.KbdPrg CodeLine_eActivePrg;
                System.Windows.Forms.DialogResult eDlgRes;
                string strDir, strOnUserMsg, strTmp;
                string strMsgToLog;
                frmChequeDetails myDlg = null;

                // This holds a default program until the full-codeline branch replaces it with the
                // active program and its possibly adjusted window type.
                CodeLine_eActivePrg = new FileConfig.KbdPrg(0);

                strMsgToLog = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                bKbdEmulEn = true;
                bShowTopMostBalloon = false;
                bGotCodelineFull = true;
                bIsCodelineQMCMC7 = false;
                bShowUI = true;
                bIsUserRequestedChqRescan = false;
                bIsTopWndCI3FX = false;
                eDlgRes = System.Windows.Forms.DialogResult.Cancel;
                strCodelineFull = "";
                strDir = "";
                strOnUserMsg = "";
                strTmp = "";

                // The dialog is created on every call. The chosen cheque values are later read
                // through static members of frmChequeDetails, not through this instance.
                myDlg = new frmChequeDetails(true);

                // None is neither OK nor Abort. If no branch assigns eDlgRes, for example when the
                // details dialog is already open elsewhere, the document falls through to the
                // closing warning branch.
                eDlgRes = DialogResult.None;

                bShowImage(1, 0);

                // The codeline is read only for a CMC7 font setting, matched either by the enum
                // value or by the name "CMC7FontHex". For any other font strCodelineFull stays
                // empty and bGotCodelineFull stays true.
                if (FileConfig.cfg.val.Micr.eFont == FileConfig.MicrFontTypes.CMC7 || FileConfig.cfg.val.Micr.eFont.ToString() == "CMC7FontHex")
                {   // if false or empty then set red background.
                    // The two ref flags report whether a full MICR codeline was obtained and
                    // whether the line contains question marks for unread characters. Both later
                    // choose between the details path and the OCR keystroke path.
                    strCodelineFull = strGetCodelineStringFull(dwDocNo, ref bGotCodelineFull, ref bIsCodelineQMCMC7);
                    // Only a partial (OCR) line is compacted, so that it can be typed as one run:
                    // " 12 34 " becomes "1234". A full line is left as returned.
                    if (!string.IsNullOrWhiteSpace(strCodelineFull) && !bGotCodelineFull) { strCodelineFull = strCodelineFull.Trim(); strCodelineFull = strCodelineFull.Replace(" ", string.Empty); }

                    strMsgToLog = "Codeline Type is " + (bGotCodelineFull ? "CMC7" : "OCR") + (bIsCodelineQMCMC7 ? "(With QM) " : "(OK) ") +
                        (string.IsNullOrWhiteSpace(strCodelineFull) ? " = Empty..." : ") = \"" + strCodelineFull + "\".");

                    // An empty codeline is logged as a warning, a non-empty one as information.
                    // The message text is the same in both cases.
                    if (string.IsNullOrWhiteSpace(strCodelineFull))
                    {
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                    }
                    else
                    {
                        DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                    }
                }

                // Desktop empty?
                if (bIsDesktopEmpty())
                {   // build the 'report'.
                    // With nothing open to receive keystrokes, emulation is disabled at once.
                    // Every later guarded stage is then skipped, and the closing branch sounds a
                    // warning instead of typing.
                    bKbdEmulEn = false;

                    strMsgToLog = "No Keyboard emulation - Desktop is Empty, no open window to accept keystrokes";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                    PRIRENIX.Utils.Sounds.Sounds.bSound(Sounds.SoundTypes.Error);
                    // bShowTopMostBalloon lets at most one balloon appear per document. Each
                    // notice checks it and sets it, so the first problem found is the one the user
                    // sees.
                    if (!bShowTopMostBalloon)
                    {
                        ntfMain.BalloonTipText = "אין חלון להקלדת נתונים...";
                        ntfMain.ShowBalloonTip(300);
                        bShowTopMostBalloon = true;
                    }
                }

                if (bKbdEmulEn)
                {
                    bShowUI = true;
                    // The foreground window is captured before any dialog of this method can take
                    // focus. The handle is later used to restore focus and as the target of the
                    // keystrokes. It stays IntPtr.Zero when emulation was already off here.
                    PrevFrontUserWindowInfo = Win32Global_App.W32.GetForegroundWindow();
                    strMsgToLog = "Prev Window Pointer Foreground - 0x" + PrevFrontUserWindowInfo.ToString("X");
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                }

                if (bKbdEmulEn)
                {
                    // Any non-zero INI value enables the custom deposit template check.
                    b = m_DepositFile_iCustomKbdTemplateEn == 0 ? false : true;
                    strMsgToLog = "\"CI3FX-Chq-Deposit/CustomKbdTemplate\"- [INI]:Mode(DepositFile_iCustomKbdTemplateEn="+ m_DepositFile_iCustomKbdTemplateEn.ToString() + ") " + (b ? "Enabled, " : "Disabled...");
                    if (b)
                    {
                        // The device type is compared by its enum name. A match with "eCI3FXNTwo"
                        // cancels the check, so bIsTopWndCI3FX stays false.
                        if (FileConfig.cfg.val.General.eScannerType.ToString() == "eCI3FXNTwo") { b = false; }  // not allowed to Two-side/1SMT-end.
                        strMsgToLog += "Device-Type(" + FileConfig.cfg.val.General.eScannerType.ToString() + ") " + (b ? "OK, " : "Mismatch...");
                    }
                    if (b)
                    {   // if false then no keyboard emulation.
                        // Only when both the INI switch and the device type allow it is the
                        // captured window tested. The result later shortens the details window,
                        // replaces the keystroke template and sets the bFirst argument of the
                        // database write.
                        bIsTopWndCI3FX = UserAppWnd_bIsTopWndCI3FX(PrevFrontUserWindowInfo);
                        strMsgToLog += "Top-Window is " + (bIsTopWndCI3FX ? "" : "NOT ") + " \"CI3FX-Cheque-Deposit\"" + (bIsTopWndCI3FX ? ", " : "...");
                    }
                    strMsgToLog += "Final Answer: [TopWnd-CI3FX " + (bIsTopWndCI3FX ? "ON" : "OFF") + "].";
                    DebugView.Write((bIsTopWndCI3FX ? DebugView.MsgTypes.Info : DebugView.MsgTypes.InfoEx), DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                }

                if (bKbdEmulEn)
                {   // MsgBox - if disable by user - show the type to called OnDocReady function
                    string strIQ_DisableReason;

                    // A non-empty text means the image failed the quality test for this document.
                    // An empty or whitespace result skips the prompt entirely.
                    strIQ_DisableReason = IQAPN_strGetUserMsgResult(dwDocNo);
                    if (!string.IsNullOrWhiteSpace(strIQ_DisableReason))
                    {
                        strMsgToLog = "IQA-Failure: " + strIQ_DisableReason;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);

                        frmMsgBox2_YN MyMsg = new frmMsgBox2_YN();

                        MyMsg.Height = 250;
                        MyMsg.Width = 650;
                        MyMsg.SetMsgText(strIQ_DisableReason + "\r\n\r\nהאם לקבל את התמונה?");
                        MyMsg.SetMsgIcon(PRIRENIX.Properties.Resources.question);

                        SetFormTopMost();
                        // Clearing bShowUI records that a modal window took focus. After the
                        // dialog stage this triggers a return of focus to the captured window.
                        bShowUI = false;
                        if (MyMsg.ShowDialog() == DialogResult.Yes)
                        {
                            strMsgToLog = "User Accepted IQA-Failed Image.";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                        }
                        else
                        {
                            // Rejecting the image turns emulation off and sets Abort. The details
                            // stage and the OK stage are both skipped, and the document ends in
                            // the warning branch.
                            bKbdEmulEn = false;
                            eDlgRes = DialogResult.Abort;
                            strMsgToLog = "User Aborted IQA-Failed Image.";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                        }
                    }
                }

                if (bKbdEmulEn)
                {   // by user show "Check Details"?
                    // A full codeline goes through the details logic. A partial one skips it, and
                    // its result is decided by the single expression in the else part.
                    if (bGotCodelineFull)
                    {
                        if ( bIsTopWndCI3FX)
                        {   // force law - short the window.
                            // Forcing On_Reject sends the switch to its default case. With a
                            // deposit window in front, the dialog therefore appears only when the
                            // automatic check fails.
                            eSetWinType = FileConfig.KbdPrgWinAppearTypes.On_Reject;
                        }
                        else { eSetWinType = m_OprPrg_eActivePrg.eWndType; }

                        strMsgToLog = "Program's Window-Type " + (bIsTopWndCI3FX ? "was adjusted to" : "stays as") + " \"" + eSetWinType.ToString();
                        strMsgToLog += "\" - (PrgWndType[Org]=\"" + m_OprPrg_eActivePrg.eWndType.ToString() + "\", TopWnd=" + (bIsTopWndCI3FX ? "CI3FX" : "Regular")+").";
                        DebugView.Write((bIsTopWndCI3FX ? DebugView.MsgTypes.Info : DebugView.MsgTypes.InfoEx), DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);

                        CodeLine_eActivePrg = m_OprPrg_eActivePrg;
                        // The adjusted window type is set here so that bSetVals prepares the
                        // dialog for the mode actually used. The switch also tests eSetWinType,
                        // not the configured type.
                        CodeLine_eActivePrg.eWndType = eSetWinType;

                        // A failed setup is only logged. The switch still runs, and its checks and
                        // dialog decide the result.
                        b = ChequeDetailsFormTools.bSetVals(dwDocNo, m_iFormTopMostMethode, m_iCBMoneyDateDecode, m_iIsAccountOKTimeoutMs, bGotCodelineFull, CodeLine_eActivePrg, PRIRENIX.VX.API.clsVXApi.BridgeThread.MainGUIThread_NtfyIcon, true);

                        strMsgToLog = "\"frmChequeDetails\"-SetVals " + (b ? "OK." : "Failure...");
                        DebugView.Write((b ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "frmMain", "sclsVXOpr_EvtDlgt_DocReady", strMsgToLog);

                        switch (eSetWinType)
                        {
                            case FileConfig.KbdPrgWinAppearTypes.Off:  // [prog-wnd=None] - automatic check only
                                // The Off mode never shows a dialog. A passed automatic check is
                                // followed by an account test with partial, read-only fields, and
                                // a failed account test turns OK into Cancel.
                                eDlgRes = myDlg.bAreChequeDetailsOK() ? DialogResult.OK : DialogResult.Cancel;
                                // account timeout test
                                if (eDlgRes == System.Windows.Forms.DialogResult.OK)
                                {
                                    frmChequeDetails.DlgOprMode_eFieldsDispTyp = frmChequeDetails.DlgOprMode_FieldDispTypes.Partial;
                                    frmChequeDetails.DlgOprMode_eFieldsEditEn = false;
                                    if (!myDlg.bIsAccountOK()) { eDlgRes = DialogResult.Cancel; }
                                }
                                break;

                            case FileConfig.KbdPrgWinAppearTypes.On:  // [prog-wnd=FULL]
                                // m_checkDetailsDlgIsShown prevents a second details dialog while
                                // one is open. If it is already set, nothing runs, eDlgRes stays
                                // None, and the document ends as a wrong-data warning.
                                if (!m_checkDetailsDlgIsShown)
                                {
                                    m_checkDetailsDlgIsShown = true;
                                    SetFormTopMost();

                                    bShowUI = false;
                                    // In this case eSetWinType is On, which only happens when the
                                    // configured type is On. WindowEnabled is therefore always
                                    // true here.
                                    myDlg.WindowEnabled = m_OprPrg_eActivePrg.eWndType == FileConfig.KbdPrgWinAppearTypes.On ? true : false;

                                    // Only OK or Yes from the dialog updates
                                    // LastCheckDateFromCheckDetailsForm. Yes is not OK, so a Yes
                                    // result still fails the later OK-only stages.
                                    if ((eDlgRes = myDlg.ShowDialog()) == System.Windows.Forms.DialogResult.OK || eDlgRes == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        LastCheckDateFromCheckDetailsForm = frmChequeDetails.dtmPaymentDate;
                                    }
                                    // The guard is cleared after ShowDialog returns, whatever the
                                    // result.
                                    m_checkDetailsDlgIsShown = false;
                                }
                                break;

                            default:    // [prog-wnd=White-short] - dialog only when the automatic check fails
                                // This is the short-window mode, which also covers the On_Reject
                                // type forced for a deposit window. The automatic check runs
                                // first, and the field display is set to Partial before either
                                // outcome.
                                eDlgRes = myDlg.bAreChequeDetailsOK() ? DialogResult.OK : DialogResult.Cancel;
                                frmChequeDetails.DlgOprMode_eFieldsDispTyp = frmChequeDetails.DlgOprMode_FieldDispTypes.Partial;
                                // account timeout test
                                if (eDlgRes == System.Windows.Forms.DialogResult.OK || m_checkDetailsDlgIsShown)
                                {
                                    frmChequeDetails.DlgOprMode_eFieldsEditEn = false;
                                    if (!myDlg.bIsAccountOK()) { eDlgRes = DialogResult.Cancel; }
                                }
                                else
                                {
                                    SetFormTopMost();

                                    bShowUI = false;
                                    // WindowEnabled is true here only when the configured type was
                                    // On and a deposit window forced the short mode.
                                    myDlg.WindowEnabled = m_OprPrg_eActivePrg.eWndType == FileConfig.KbdPrgWinAppearTypes.On ? true : false;

                                    // The guard is set just before the modal call, so a document
                                    // arriving while the dialog is open takes the no-dialog path.
                                    m_checkDetailsDlgIsShown = true;
                                    if ((eDlgRes = myDlg.ShowDialog()) == System.Windows.Forms.DialogResult.OK || eDlgRes == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        LastCheckDateFromCheckDetailsForm = frmChequeDetails.dtmPaymentDate;
                                    }
                                    m_checkDetailsDlgIsShown = false;
                                }
                                break;
                        }
                    }
                    else { eDlgRes = (string.IsNullOrWhiteSpace(strCodelineFull)) | bIsCodelineQMCMC7 ? DialogResult.Cancel : DialogResult.OK; }
                }// if (bKbdEmulEn)

                // Focus goes back to the captured window after an IQA prompt or a details dialog.
                // bShowUI is only cleared inside emulation-enabled stages, after the handle was
                // captured.
                if (bShowUI == false)   // clear TopMost of MSG-BOX ?
                {
                    bShowUI = true;
                    Win32Global_App.W32.SetForegroundWindow(PrevFrontUserWindowInfo);
                    // The thread pauses for 100 ms after the focus change before logging and
                    // continuing.
                    System.Threading.Thread.Sleep(100);
                    strMsgToLog = "Foreground Window Restored - 0x" + PrevFrontUserWindowInfo.ToString("X");
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                }

                // Show the account-limit balloon if the cheque validity test was performed.
                if (bKbdEmulEn && bGotCodelineFull && eDlgRes == System.Windows.Forms.DialogResult.OK && m_OprPrg_eActivePrg.eDocCheck == FileConfig.DocCheckEnTypes.ON_BOI && frmChequeDetails.DlgStatus_eLastAccountLimitedTestResult == IQAPN_Entry.Fail_ChqLmt_Ac.ResultCode_t.VALID)
                {
                    // The balloon appears only for a full codeline accepted with OK, under the
                    // ON_BOI document check, when the last account-limit test returned VALID. It
                    // receives whether a balloon was already shown for this document.
                    showBaloonForCheckValidityOutcome(bShowTopMostBalloon);
                }

                // keyes (Only for "OK" case - if to discard - bypass!)
                if (bKbdEmulEn && eDlgRes == System.Windows.Forms.DialogResult.OK)
                {   //cache keystrokes into the GS app variables
                    // SetParser Vars' Count/Type
                    ZalnoNex.Parser_LangH.VarC_iBankNo = bGotCodelineFull ? Int32.Parse(frmChequeDetails.strBankNo) : 0;
                    // Like the bank number, each numeric field is parsed only for a full codeline
                    // and is 0 otherwise. Parse throws on empty or non-digit text, and the outer
                    // catch then ends this document before archiving or typing.
                    ZalnoNex.Parser_LangH.VarC_iBranchNo = bGotCodelineFull ? Int32.Parse(frmChequeDetails.strBranchNo) : 0;
                    ZalnoNex.Parser_LangH.VarC_iActionCode = bGotCodelineFull ? Int32.Parse(frmChequeDetails.strActionCode) : 0;
                    ZalnoNex.Parser_LangH.VarC_lAccountNo = bGotCodelineFull ? Int64.Parse(frmChequeDetails.strAccount) : 0;
                    ZalnoNex.Parser_LangH.VarC_lChequeNo = bGotCodelineFull ? Int64.Parse(frmChequeDetails.strChequeNo) : 0;
                    ZalnoNex.Parser_LangH.VarC_strAmount = frmChequeDetails.strAmount;
                    ZalnoNex.Parser_LangH.VarD_eDate = frmChequeDetails.dtmPaymentDate;
                    // The four optional dialog fields fill slots 0 to 3 of the parser's user
                    // variables in order.
                    ZalnoNex.Parser_LangH.VarU_strUser[0] = frmChequeDetails.eOptField1.strText;
                    ZalnoNex.Parser_LangH.VarU_strUser[1] = frmChequeDetails.eOptField2.strText;
                    ZalnoNex.Parser_LangH.VarU_strUser[2] = frmChequeDetails.eOptField3.strText;
                    ZalnoNex.Parser_LangH.VarU_strUser[3] = frmChequeDetails.eOptField4.strText;
                    // reset F/R image file names = empty.
                    ZalnoNex.Parser_LangH.VarF_strFimg1 = "";
                    // All image names are cleared first. A cheque whose archive is off or whose
                    // save fails then passes empty names to the keystroke line instead of the
                    // previous cheque's.
                    ZalnoNex.Parser_LangH.VarF_strFimg2 = "";
                    ZalnoNex.Parser_LangH.VarF_strRimg1 = "";
                    ZalnoNex.Parser_LangH.VarF_strRimg2 = "";
                    ZalnoNex.Parser_LangH.VarF_strMimg = "";

                    #region [Prepare for save to archive]
                    // This is the primary archive. Its successful save also supplies the
                    // image-name variables, the CheX upload and the post-save program.
                    if (FileConfig.cfg.val.Archive.bEnable)
                    {
                        double dTmp = 0.0;
                        DateTime dtmScanTime = default(DateTime);
                        ChequeArchive.ChequeDetailsType tmpCheq = new ChequeArchive.ChequeDetailsType(0);

                        tmpCheq.strBankNo = frmChequeDetails.strBankNo;
                        tmpCheq.strBranchNo_Short = frmChequeDetails.strBranchNo;
                        tmpCheq.strActionCode = frmChequeDetails.strActionCode;

                        // The full branch number is the short branch followed by the action code:
                        // "12" and "3" give "123".
                        tmpCheq.strBranchNo = tmpCheq.strBranchNo_Short + tmpCheq.strActionCode;   // get FULL branch number.
                       
                        tmpCheq.strAccount = frmChequeDetails.strAccount;
                        tmpCheq.strChequeNo = frmChequeDetails.strChequeNo;

                        tmpCheq.ePaymentDate = frmChequeDetails.dtmPaymentDate;
                        // An amount that does not parse is stored as -1: "150.00" gives 150.0,
                        // while "abc" gives -1.
                        tmpCheq.dAmount = double.TryParse(frmChequeDetails.strAmount, out dTmp) ? dTmp : -1;

                        lock (PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.m_lockGenAccess)
                        {
                            // The scan time is read under the document data lock. When no scan
                            // time is found for dwDocNo, the current time is used.
                            tmpCheq.eScanTime = PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.bGetScanTime(false, dwDocNo, ref dtmScanTime) ? dtmScanTime : DateTime.Now;
                        }

                        // The cheque details are assigned before bSaveImages, which is then called
                        // for the same dwDocNo.
                        m_ChequeArchive.Cheque = tmpCheq;

                        // The dialog's manual-entry flag is passed as the last argument of
                        // bSaveImages.
                        bIsUserRequestedChqRescan = myDlg.ChqDetails_bManual;

                        // Prepare Image file names in case of success.
                        b = m_ChequeArchive.bSaveImages(false, dwDocNo, true, false, false, bIsUserRequestedChqRescan);
                        // After a successful save, each of the five images (F1, F2, R1, R2, M)
                        // gives its full file name to its parser variable only when it is enabled
                        // and its save completed.
                        if (b)
                        {
                            b = m_ChequeArchive.status_Imgs.F1.bEnabled && m_ChequeArchive.status_Imgs.F1.bSaveDone;
                            if (b) { ZalnoNex.Parser_LangH.VarF_strFimg1 = m_ChequeArchive.status_Imgs.F1.strFileNameFull; }

                            b = m_ChequeArchive.status_Imgs.F2.bEnabled && m_ChequeArchive.status_Imgs.F2.bSaveDone;
                            if (b) { ZalnoNex.Parser_LangH.VarF_strFimg2 = m_ChequeArchive.status_Imgs.F2.strFileNameFull; }

                            b = m_ChequeArchive.status_Imgs.R1.bEnabled && m_ChequeArchive.status_Imgs.R1.bSaveDone;
                            if (b) { ZalnoNex.Parser_LangH.VarF_strRimg1 = m_ChequeArchive.status_Imgs.R1.strFileNameFull; }

                            b = m_ChequeArchive.status_Imgs.R2.bEnabled && m_ChequeArchive.status_Imgs.R2.bSaveDone;
                            if (b) { ZalnoNex.Parser_LangH.VarF_strRimg2 = m_ChequeArchive.status_Imgs.R2.strFileNameFull; }
                            
                            b = m_ChequeArchive.status_Imgs.M.bEnabled && m_ChequeArchive.status_Imgs.M.bSaveDone;
                            if (b) { ZalnoNex.Parser_LangH.VarF_strMimg = m_ChequeArchive.status_Imgs.M.strFileNameFull; }

                            // The config sends each scanned cheque to CheX (Upload_Chex): the archived cheque goes up.
                            if (FileConfig.cfg.val.General.Upload_ChexEnabled) { uploadToChex(tmpCheq); }

                            Archive_RunAppAfterSave_ResultType PostSaveRetVar;

                            // The post-save program runs only after a successful save.
                            PostSaveRetVar = Archive_eRunAppAfterSave();
                            // This relies on the enum order: every value from ERR_Start onward
                            // counts as an error and shows a message box.
                            if (PostSaveRetVar >= Archive_RunAppAfterSave_ResultType.ERR_Start) { System.Windows.Forms.MessageBox.Show("שגיאה בהרצת יישום לתמונת ארכיון (Fimg1)...\n\n" + PostSaveRetVar.ToString() + "\n\n\n", "[CI3SG]: שגיאה...", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading); }
                        }
                        else
                        {
                            // The failure message explains the likely cause in this order: a cloud
                            // path asks to check network permissions, an existing local folder
                            // asks to check permissions, a missing folder is named, and an empty
                            // name is reported.
                            strOnUserMsg = "קבצי תמונה לא נשמרו לארכיון...\n\n\n";
                            strTmp = "";
                            try
                            {
                                // The folder name is read under the archive class lock and then
                                // trimmed before the checks.
                                lock (ChequeArchive.m_lockGenAccess)
                                {
                                    strDir = m_ChequeArchive.Dir.strDirName;   //get image arch folder
                                }

                                if (!(string.IsNullOrWhiteSpace(strDir)))
                                {
                                    strDir = strDir.Trim();
                                    if (Utils.Cloud.GSCloudUtils.bIsPathCloud(strDir))
                                    {
                                        strTmp = "יש לבדוק הרשאות מלאות בתיקיית רשת.";
                                        strTmp += "\n\n\"" + strDir + "\"\n";
                                    }
                                    else
                                    {
                                        DirectoryInfo myFolder = new DirectoryInfo(strDir);

                                        strTmp = myFolder.Exists ? "יש לבדוק הרשאות מלאות בתיקייה." : "תיקייה לא קיימת.";
                                        strTmp += "\n\n\"" + myFolder.FullName + "\"\n";
                                    }
                                }
                                else { strTmp = "שם התיקייה ריק..."; }
                            }
                            catch (Exception exc)
                            {
                                // If reading or testing the folder throws, for example with an
                                // invalid path, the exception text becomes the explanation.
                                strTmp = exc.Message;
                            }

                            strOnUserMsg += strTmp + "\n\n\n";

                            strMsgToLog = "User-MsgBox (Archive-SaveImages Failure):\n\n\"" + strOnUserMsg + "\".";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "VxOpr", "CFL_Evt_OnDocReady", strMsgToLog);

                            System.Windows.Forms.MessageBox.Show(strOnUserMsg, "[CI3SG]: שגיאה...", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading);
                        }
                    }

                    // The secondary archive saves the same cheque details and images on its own.
                    // Its success sets no image names and runs nothing afterwards. Only a failure
                    // is reported, with a message naming the secondary archive.
                    if (FileConfig.cfg.val.ArchiveEx.bEnable)
                    {
                        double dTmp = 0.0;
                        DateTime dtmScanTime = default(DateTime);

                        ChequeArchive.ChequeDetailsType tmpCheq = new ChequeArchive.ChequeDetailsType(0);
                        
                        tmpCheq.strBankNo = frmChequeDetails.strBankNo;
                        tmpCheq.strBranchNo_Short = frmChequeDetails.strBranchNo;
                        tmpCheq.strActionCode = frmChequeDetails.strActionCode;

                        tmpCheq.strBranchNo = tmpCheq.strBranchNo_Short + tmpCheq.strActionCode;   // get FULL branch number.                        

                        tmpCheq.strAccount = frmChequeDetails.strAccount;
                        tmpCheq.strChequeNo = frmChequeDetails.strChequeNo;

                        tmpCheq.ePaymentDate = frmChequeDetails.dtmPaymentDate;
                        tmpCheq.dAmount = double.TryParse(frmChequeDetails.strAmount, out dTmp) ? dTmp : -1;

                        lock (PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.m_lockGenAccess)
                        {
                            tmpCheq.eScanTime = PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.bGetScanTime(false, dwDocNo, ref dtmScanTime) ? dtmScanTime : DateTime.Now;
                        }

                        m_ChequeArchiveEx.Cheque = tmpCheq;

                        // The same manual flag is read again from the dialog for this archive's
                        // save.
                        bIsUserRequestedChqRescan = myDlg.ChqDetails_bManual;

                        // Prepare Image file names in case of success.
                        b = m_ChequeArchiveEx.bSaveImages(false, dwDocNo, true, false, false, bIsUserRequestedChqRescan);
                        if (!b)
                        {
                            strOnUserMsg = "קבצי תמונה לא נשמרו לארכיון המשני...\n\n\n";
                            strTmp = "";
                            try
                            {
                                lock (ChequeArchive.m_lockGenAccess)
                                {
                                    strDir = m_ChequeArchiveEx.Dir.strDirName;   //get image arch folder
                                }

                                if (!(string.IsNullOrWhiteSpace(strDir)))
                                {
                                    strDir = strDir.Trim();
                                    if (Utils.Cloud.GSCloudUtils.bIsPathCloud(strDir))
                                    {
                                        strTmp = "יש לבדוק הרשאות מלאות בתיקיית רשת.";
                                        strTmp += "\n\n\"" + strDir + "\"\n";
                                    }
                                    else
                                    {
                                        DirectoryInfo myFolder = new DirectoryInfo(strDir);

                                        strTmp = myFolder.Exists ? "יש לבדוק הרשאות מלאות בתיקייה." : "תיקייה לא קיימת.";
                                        strTmp += "\n\n\"" + myFolder.FullName + "\"\n";
                                    }
                                }
                                else { strTmp = "שם התיקייה ריק..."; }
                            }
                            catch (Exception exc)
                            {
                                strTmp = exc.Message;
                            }

                            strOnUserMsg += strTmp + "\n\n\n";

                            strMsgToLog = "User-MsgBox (ArchiveEx-SaveImages Failure):\n\n\"" + strOnUserMsg + "\".";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "VxOpr", "CFL_Evt_OnDocReady", strMsgToLog);

                            System.Windows.Forms.MessageBox.Show(strOnUserMsg, "[CI3SG]: שגיאה...", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.RightAlign | System.Windows.Forms.MessageBoxOptions.RtlReading);
                        }
                    }
                    #endregion
                    //prepare  PreCheque current vars
                    if (ChequeDetailsFormTools.Status_FillMoneyDate_PreChq_bModeEn)
                    {
                        // The pay date passed on is this cheque's dtmPaymentDate, not
                        // LastCheckDateFromCheckDetailsForm, which changes only when the details
                        // dialog closes with OK or Yes and so, in NONE mode or when the automatic
                        // check passes without a dialog, holds the previous cheque's date.
                        b = PreCheque.ChqProps_bSet(
                            strBankNo: frmChequeDetails.strBankNo,
                            strBranchNo: frmChequeDetails.strBranchNo,
                            strOprCode: frmChequeDetails.strActionCode,
                            strChqAcc: frmChequeDetails.strAccount,
                            strChqNo: frmChequeDetails.strChequeNo,
                            dtPayDate: frmChequeDetails.dtmPaymentDate,
                            strChqAmnt: frmChequeDetails.strAmount
                        );

                        // The log lists every stored field whether the save succeeded or not.
                        strMsgToLog = "Current-Cheque Details (for successive-chq testing) Save " + (b ? "OK - " : "Failure...");
                        strMsgToLog += "([BankNo]:\"" + frmChequeDetails.strBankNo;
                        strMsgToLog += "\", [BranchNo]:\"" + frmChequeDetails.strBranchNo;
                        strMsgToLog += "\", [OprCode]:\"" + frmChequeDetails.strActionCode;
                        strMsgToLog += "\", [Account]:\"" + frmChequeDetails.strAccount;
                        strMsgToLog += "\", [ChequeNo]:\"" + frmChequeDetails.strChequeNo;
                        strMsgToLog += "\", [PayDate]:\"";
                        // If formatting the date throws, the log shows a dashed placeholder
                        // instead.
                        try { strMsgToLog += frmChequeDetails.dtmPaymentDate.ToString("dd/MM/yyyy"); } catch { strMsgToLog += "--/--/----"; }
                        strMsgToLog += "\", [Amount]:\"" + frmChequeDetails.strAmount + "\").";
                        DebugView.Write(b ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                    }

                    // DataBaseSave!
                    b = DBTextFile_bAddChequeDetails(
                        strChqNo: frmChequeDetails.strChequeNo,
                        strBankNo: frmChequeDetails.strBankNo,
                        strBranchNo: frmChequeDetails.strBranchNo,
                        strOprCode: frmChequeDetails.strActionCode,
                        strChqAcc: frmChequeDetails.strAccount,
                        dtPaydate: frmChequeDetails.dtmPaymentDate,
                        strChqAmnt: frmChequeDetails.strAmount,
                        bFirst: bIsTopWndCI3FX);

                    // A failed database write is only logged and does not stop typing.
                    strMsgToLog = "DataBase(TextFile) Write " + (b ? "OK." : "Failure...");
                    DebugView.Write(b ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);

                    // The success sound plays before the keystroke checks, so it is heard even
                    // when typing is later refused and the error sound follows.
                    PRIRENIX.Utils.Sounds.Sounds.bSound(Sounds.SoundTypes.Success_high);

                    // A zero handle means no window was captured. The typing block is then skipped
                    // without any error sound or balloon.
                    if (PrevFrontUserWindowInfo != IntPtr.Zero)
                    {
                        string strCodelineToKbd = "";
                        KBDKEYSTROKES Pp = new KBDKEYSTROKES(0);

                        // The active program's template is the default keystroke line. A deposit
                        // window replaces it, and an OCR line replaces both.
                        strCodelineToKbd = m_OprPrg_eActivePrg.strKbdTemplate;

                        if (bKbdEmulEn)
                        {   // custom codeline adjustments 
                            if (bIsTopWndCI3FX) { strCodelineToKbd = c_CI3FX_DepositFile_CustomKbdLine; }
                            strMsgToLog = "Top-Window is " + (bIsTopWndCI3FX ? "" : "NOT ") + " \"CI3FX-Cheque-Deposit\" - Kbd-Line " + (bIsTopWndCI3FX ? "was changed to \"" + strCodelineToKbd + "\"." : "Stays as is.");
                            DebugView.Write((bIsTopWndCI3FX ? DebugView.MsgTypes.Info : DebugView.MsgTypes.InfoEx), DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                        }

                        // This applies only to a partial, non-empty codeline without question
                        // marks, the same case that gave OK without a dialog. The compacted
                        // codeline is wrapped into a typed line, overriding any template.
                        if (!bGotCodelineFull && !string.IsNullOrWhiteSpace(strCodelineFull) && !bIsCodelineQMCMC7)
                        {   // replace MICR failure fields: full line to type ocrc3{"CODELINE"}
                            strCodelineToKbd = "{s=50}{c=2}c3{\"" + strCodelineFull + "\"}e";

                            strMsgToLog = "Keystroke Line was changed to OCR - \"" + strCodelineToKbd + "\".";
                            DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                        }

                        // The checks run in order: the line converts to strokes, the window still
                        // exists, it is not this application's window, it is allowed, and it comes
                        // to the front. Each check runs only while emulation is still on, so the
                        // first failure sets the log text, which is written once in the else
                        // branch.
                        if (bKbdEmulEn && !Parser_LangH.bConvertHCmds2Strokes(strCodelineToKbd, ref Pp, false))
                        {   // build the 'report'.
                            bKbdEmulEn = false;

                            strMsgToLog = "No Keyboard emulation - Conversion Raw Cmds to Strokes failed - 0x" + PrevFrontUserWindowInfo.ToString("X");
                            if (!bShowTopMostBalloon)
                            {
                                ntfMain.BalloonTipText = "שגיאה בשורת ההקלדה...";
                                ntfMain.ShowBalloonTip(300);
                                bShowTopMostBalloon = true;
                            }
                        }

                        if (bKbdEmulEn && !Win32Global_App.W32.IsWindow(PrevFrontUserWindowInfo))
                        {   // build the 'report'.
                            bKbdEmulEn = false;

                            strMsgToLog = "No Keyboard emulation - Org Window not exist - 0x" + PrevFrontUserWindowInfo.ToString("X");
                            if (!bShowTopMostBalloon)
                            {
                                ntfMain.BalloonTipText = "חלון מקורי להקלדת נתונים לא נמצא...";
                                ntfMain.ShowBalloonTip(300);
                                bShowTopMostBalloon = true;
                            }
                        }

                        // this.Handle is this application's main window. Typing into it is
                        // refused.
                        if (bKbdEmulEn && PrevFrontUserWindowInfo == this.Handle)
                        {   // build the 'report'.
                            bKbdEmulEn = false;

                            strMsgToLog = "No Keyboard emulation - Top Window is \"CI3GS\" application - 0x" + PrevFrontUserWindowInfo.ToString("X");
                            if (!bShowTopMostBalloon)
                            {
                                ntfMain.BalloonTipText = "חלון הקלדת נתונים שגוי...";
                                ntfMain.ShowBalloonTip(300);
                                bShowTopMostBalloon = true;
                            }
                        }

                        if (bKbdEmulEn && !UserAppWnd_bIsTopWndAllowed(PrevFrontUserWindowInfo))
                        {   // build the 'report'.
                            bKbdEmulEn = false;

                            strMsgToLog = "No Keyboard emulation - Top Window not allowed - 0x" + PrevFrontUserWindowInfo.ToString("X") + "\".";
                            if (!bShowTopMostBalloon)
                            {
                                ntfMain.BalloonTipText = "חלון הקלדה לא מורשה...";
                                ntfMain.ShowBalloonTip(300);
                                bShowTopMostBalloon = true;
                            }
                        }

                        // Failing to bring the window forward raises a notice and turns
                        // emulation off, so no keystrokes are sent.
                        if (bKbdEmulEn && !Win32Global_App.W32.SetForegroundWindow(PrevFrontUserWindowInfo))
                        {   // build the 'report'.
                            bKbdEmulEn = false;

                            strMsgToLog = "No Keyboard emulation - Failure fronting window - 0x" + PrevFrontUserWindowInfo.ToString("X");
                            if (!bShowTopMostBalloon)
                            {
                                ntfMain.BalloonTipText = "שגיאה בהצגת חלון להקלדת נתונים...";
                                ntfMain.ShowBalloonTip(300);
                                bShowTopMostBalloon = true;
                            }
                        }

                        if (bKbdEmulEn)
                        {
                            // The strokes converted from strCodelineToKbd go to the window that
                            // was just brought to the front.
                            ZalnoNex.ZalnoNex.bPerformKeyStrokes_raw(Pp);

                            strMsgToLog = "Keys sent OK - \"" + strCodelineToKbd + "\"";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);

                            // A program printing "from the clipboard" takes the back-print line the clerk's window now
                            // shows (Ctrl+C, "GS<...>GS"); the text taken off the clipboard is kept for "Print again".
                            if (m_OprPrg_eActivePrg.ePrintType == FileConfig.KbdPrgPrintTypes.On_Clipboard)
                            {
                                string strBackPrintLine = "";
                                // The clipboard read and decode run under that helper's lock. Both
                                // true arguments are fixed for this call.
                                lock (Utils.CB_FillChqBackPrintLineH.sclsCBFillChqBackPrintLineH.lockGenAccess)
                                {
                                    Utils.CB_FillChqBackPrintLineH.sclsCBFillChqBackPrintLineH.Wrp_bGetCBAndDecodeBackPrintLine(true, true, ref strBackPrintLine);
                                }
                            }
                        }
                        else
                        {
                            // strMsgToLog here holds the reason from whichever check failed first.
                            DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                            Sounds.bSound(Sounds.SoundTypes.Error);
                        }
                    }//NULL ptr for active user WND
                }
                else
                {
                    // The balloon appears only when the configured program shows no dialog, the
                    // top window is not a deposit window, and no other balloon was shown.
                    // Otherwise the user already had a dialog or another notice.
                    if (m_OprPrg_eActivePrg.eWndType == FileConfig.KbdPrgWinAppearTypes.Off && !bIsTopWndCI3FX && !bShowTopMostBalloon)
                    {   // no dialog was shown -> notify the user about the keyboard by-pass.
                        ntfMain.BalloonTipText = "שגיאה בקריאת הצ'ק...";
                        ntfMain.ShowBalloonTip(100);
                        bShowTopMostBalloon = true;
                    }
                    Sounds.bSound(Sounds.SoundTypes.Warning);
                    // This branch covers every non-OK ending: an empty desktop, a rejected IQA
                    // image, a Cancel or Abort from the checks or dialog, and an unchanged None.
                    strMsgToLog = "Wrong Cheque-Details data from device...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
                }
                strMsgToLog = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strMsgToLog);
            }
            catch (Exception exc)
            {
                // Any exception is logged with its message and the handler returns. Typing, sounds
                // and any remaining saves for this document are skipped.
                string strExcMsg = "Fatal Error..." + exc.Message;

                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDocReady", strExcMsg);
            }
        }
    }
}
