/*
 * Decides whether the cheque's drawer account may be accepted by chaining up to three remote
 * checks, with user dialogs when a check rejects the account or cannot run. bIsAccountOK is the
 * entry point. Only in the ON_BOI doc-check mode does it call checkBoi, which queries
 * WebUtils.WEB_eIsAccountLimited, then GetSecondaryAccountEnabled, a form POST whose JSON reply
 * maps to a TransSafety value. When licensed and the window is shown, checkBoi then calls
 * runDunBradstreetCheck through DB_CheckAccount. Verdicts are written to
 * m_DlgStatus_eLastAccountLimitedTestResult or DlgStatus_eLastAccountLimitedTestResult, and
 * StayOpenInCaseOfDbError is set when the user declines a DB dialog. SetFormTopMost separately
 * brings the form to the foreground, using one of two strategies chosen by
 * m_DlgOprMode_iFormTopMostMethode.
 */
using System;
using System.Data;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DalriNia;
using PRIRENIX.Utils;
using DebugViewer = PRIRENIX.Utils.DebugViewer;
using PRIRENIX.Utils.Web;
using ZalleRo;

using System.Net;
using System.Runtime.Serialization.Json;
using System.Web;

using Newtonsoft.Json.Linq;
using System.Threading;


namespace PRIRENIX
{
    public partial class frmChequeDetails : Form
    {
        /// <summary>
        /// Sends the DB_CheckAccount request for the cheque's bank, branch and account and turns
        /// the outcome into a bool. ErrorCode 1 means the account passed, possibly only after a
        /// scan upload when the reply sets NeedSendScan. ErrorCode 0 means the company was
        /// rejected, and the reasons are shown. CompanyIdMissing triggers one retry with an ID
        /// typed by the user. Any other reply ends in the generic DBCompanyDisabledDlg.
        /// </summary>
        private bool runDunBradstreetCheck()
        {
            // Uses the text of the first of the four optional fields whose strTextItems is
            // "GSIDOCR" as the ID passed to the service.
            string khetPey = new[] { m_eOptField1, m_eOptField2, m_eOptField3, m_eOptField4 }
                .Where(o => o.strTextItems.Equals("GSIDOCR"))
                .FirstOrDefault().strText;
            // Only an all-digit value is kept: "12345" passes, while "12-345" or null becomes an
            // empty string, which later makes the scan path ask the user for the ID.
            if (string.IsNullOrEmpty(khetPey) || !Regex.IsMatch(khetPey, @"^[0-9]+$"))
                khetPey = "";
            // With the window hidden the user never filled the text boxes, so they are loaded from
            // the member strings, because the request and scan calls below parse the box text
            // rather than the members.
            if (!WindowEnabled)
            {
                tbxBankNo.Text = m_strBankNo;
                tbxBranchNo.Text = m_strBranch;
                tbxActionCode.Text = m_strActionCode;
                tbxAccount.Text = m_strAccount;
                tbxChequeNo.Text = m_strChequeNo;
                tbxAmount.Text = m_strAmount;
            }

            // Credentials come from the DB_CheckInput config section. Bank and branch are parsed
            // as int and the account as long, so a non-numeric box throws, and when called through
            // bIsAccountOK the exception ends in its catch.
            var DB_request = new DB_CheckAccount(
                FileConfig.cfg.val.DB_CheckInput.SubsCode,
                FileConfig.cfg.val.DB_CheckInput.PrmtCode,
                FileConfig.cfg.val.DB_CheckInput.UserName,
                FileConfig.cfg.val.DB_CheckInput.PassWord,
                khetPey,
                int.Parse(tbxBankNo.Text),
                int.Parse(tbxBranchNo.Text),
                long.Parse(tbxAccount.Text));

            DB_CheckAccount.ErrorDescription rv = DB_request.sendCheckRequest();
            // ErrorCode 1 is the success code; 0 is the rejection-with-reasons case handled
            // further down.
            if (rv.ErrorCode == 1)
            { // success
                DbCompanyName = rv.CompanyName;
                // The service may accept the account only after it receives a scan of the cheque.
                if (rv.NeedSendScan)
                {
                    // if needed, check if should just give up
                    if (!m_imageFullPathForDBSendDB.NonEmpty())
                    {
                        // With no image path there is nothing to send, so the status is recorded
                        // as not enough data and the user decides: OK accepts the cheque, while
                        // any other answer rejects it and keeps the form open.
                        m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.Err_WS_NotEnoughDataForDecision;
                        DBCompanyDisabledDlg staleScan = new DBCompanyDisabledDlg("סריקה לא נמצאה") { StartPosition = FormStartPosition.CenterParent };
                        DialogResult dr = staleScan.ShowDialog(this);
                        // Continue if clicking "OK" on staleScan results
                        StayOpenInCaseOfDbError = dr != DialogResult.OK;
                        return dr == DialogResult.OK;
                    }

                    // Ask for the Khet_Pey
                    if (!khetPey.NonEmpty())
                    {
                        // Shown TopMost so it appears above the cheque form. If the user cancels,
                        // RegistrationNumber is not set and the scan is sent anyway.
                        DbKhetPeyMissingDlg kpmd = new DbKhetPeyMissingDlg();
                        kpmd.TopMost = true;
                        kpmd.StartPosition = FormStartPosition.CenterParent;
                        if (kpmd.ShowDialog(this) == DialogResult.OK)
                            DB_request.RegistrationNumber = kpmd.CompanyId;
                    }

                    // Send scan based on returned CompanyId
                    rv = DB_request.sendCheckScan(
                        int.Parse(tbxChequeNo.Text),
                        decimal.Parse(tbxAmount.Text),
                        m_imageFullPathForDBSendDB);

                    // If returned success then trust the answer.
                    if (rv.ErrorCode == 1)
                    {
                        // Only a scan reply with ErrorCode 1 marks the account OK. Any other code
                        // is logged with its first rejection factor and treated as UnSafe.
                        m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.OK;
                        return true;
                    }

                    m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.UnSafe;
                    DebugViewer.DebugView.Write(
                        DebugViewer.DebugView.MsgTypes.Warning,
                        DebugViewer.DebugView.MsgSubTypes.None,
                        "frmChequeDetails",
                        "IsAccountOK",
                        $"DB& sendCheckScan failed, rv = {rv.ErrorCode}: {rv.RejectFactorsArray?.FirstOrDefault()}");

                    // In window mode, declining the warning also keeps the form open. Otherwise
                    // only the warning's result is returned, and StayOpenInCaseOfDbError is left
                    // unchanged.
                    if (WindowEnabled)
                    {
                        bool rt = showWarningDialog("סריקה לא נמצאה. האם להמשיך?", "בדיקת חשבון - Dun&Breadstreet.");
                        StayOpenInCaseOfDbError = !rt;
                        return rt; // if WindowEnabled continue decide if to accept even in this case.
                    }
                    return showWarningDialog("לא ניתן לבצע בדיקה כעת. האם לקבל?", "בדיקת חשבון");
                }
                // success without scan
                m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.OK;
                // Reached when the first reply is ErrorCode 1 and no scan is required.
                return true;
            }

            // Here for ErrorCode == 0 for an account limiting problem
            if (rv.ErrorCode == 0)
            {
                // In window mode the user sees the company name, its URL and the rejection
                // factors, and can still accept with OK; the status becomes UnSafe either way.
                // Without the window the warning dialog alone decides, and the status is not
                // changed here.
                if (WindowEnabled)
                {
                    DbCompanyRejectedReasonsDlg dsrr = new DbCompanyRejectedReasonsDlg
                    {
                        ErrorMessage = rv.CompanyName + " אינה עומדת בקריטריונים",
                        CompanyUrl = rv.CompanyUrl,
                        RejectionReasons = rv.RejectFactorsArray,
                        StartPosition = FormStartPosition.CenterParent
                    };
                    DialogResult dr = dsrr.ShowDialog(this);
                    m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.UnSafe;
                    // Stay open if clicking "No" on dsrr results
                    StayOpenInCaseOfDbError = dr != DialogResult.OK;
                    return dr == DialogResult.OK;
                }
                return showWarningDialog("החשבון מוגבל. האם לקבל?", "בדיקת חשבון - בנק ישראל.");
            }

            // Here if the company id is missing.
            if (rv.CompanyIdMissing)
            {
                // Asks the user for the company ID. On cancel nothing is resent, and control falls
                // through to the generic DBCompanyDisabledDlg below.
                DbKhetPeyMissingDlg dkpm = new DbKhetPeyMissingDlg();
                dkpm.StartPosition = FormStartPosition.CenterParent;
                // The request is rebuilt with the typed CompanyId in place of khetPey, and the
                // bank, branch and account are parsed again from the boxes.
                if (dkpm.ShowDialog(this) == DialogResult.OK)
                {
                    //send the DB request again
                    DB_request = new DB_CheckAccount(FileConfig.cfg.val.DB_CheckInput.SubsCode,
                          FileConfig.cfg.val.DB_CheckInput.PrmtCode,
                          FileConfig.cfg.val.DB_CheckInput.UserName,
                          FileConfig.cfg.val.DB_CheckInput.PassWord,
                          dkpm.CompanyId,
                          int.Parse(tbxBankNo.Text),
                          int.Parse(tbxBranchNo.Text),
                          long.Parse(tbxAccount.Text));
                    rv = DB_request.sendCheckRequest();
                    // The retry happens only once. A second CompanyIdMissing, or any code other
                    // than 0 or 1, also falls through to the generic dialog below.
                    if (rv.ErrorCode == 1)
                    { // success
                        m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.OK;
                        return true;
                    }

                    // Same rejection handling as the first attempt, except that without the window
                    // a different warning text is shown.
                    if (rv.ErrorCode == 0)
                    {
                        if (WindowEnabled)
                        {
                            DbCompanyRejectedReasonsDlg dsrr = new DbCompanyRejectedReasonsDlg
                                {
                                    ErrorMessage = rv.CompanyName + " אינה עומדת בקריטריונים",
                                    CompanyUrl = rv.CompanyUrl,
                                    RejectionReasons = rv.RejectFactorsArray,
                                    StartPosition = FormStartPosition.CenterParent
                                };
                            DialogResult dr = dsrr.ShowDialog(this);
                            m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.UnSafe;
                            // Stay open if clicking "No" on dsrr results
                            StayOpenInCaseOfDbError = dr != DialogResult.OK;
                            return dr == DialogResult.OK;
                        }
                        return showWarningDialog("לא ניתן לבצע בדיקה כעת. האם לקבל?", "בדיקת חשבון");
                    }
                }
            }

            // Catch-all for the remaining replies: the dialog shows rv.RejectFactorDescription. OK
            // still accepts the cheque, while any other answer rejects it and keeps the form open.
            if (WindowEnabled)
            {
                DBCompanyDisabledDlg dsr = new DBCompanyDisabledDlg(rv.RejectFactorDescription)
                {
                    StartPosition = FormStartPosition.CenterParent
                };
                DialogResult dr = dsr.ShowDialog(this);
                // Stay open if clicking "No" on dsr results
                StayOpenInCaseOfDbError = dr != DialogResult.OK;
                return dr == DialogResult.OK;
            }
            // Without the window the warning dialog alone decides, and neither the status member
            // nor StayOpenInCaseOfDbError is touched.
            return showWarningDialog("החשבון מוגבל. האם לקבל?", "בדיקת חשבון - בנק ישראל.");
        }

        /// <summary>
        /// Logs the bank, branch and account strings, then runs checkBoi only when m_eDocCheck is
        /// ON_BOI. Every other mode returns true without contacting any service.
        /// </summary>
        public Boolean bIsAccountOK()
        {
            try
            {
                String s32Msg = "Start (BankNo=" + m_strBankNo.ToString() + " , BranchNo=" + m_strBranch.ToString() +
                    " , AccountNo=" + m_strAccount.ToString() + ").";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info,
                  DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                  "IsAccountOK", s32Msg);

                // StayOpenInCaseOfDbError is cleared first so that a value left from an earlier
                // cheque cannot keep the form open. The dialogs in runDunBradstreetCheck set it
                // again when the user declines.
                if (m_eDocCheck == FileConfig.DocCheckEnTypes.ON_BOI)
                {
                    StayOpenInCaseOfDbError = false;
                    return checkBoi();
                }
                return true;
            } // end try
            catch (Exception ex)
            { // log
                // Any exception raised in checkBoi or its callees lands here, for example a failed
                // number parse or a reply that is not JSON. It is logged, the status becomes NYet
                // and the account is reported as not OK.
                string s32Msg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error,
                  DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                  "IsAccountOK", s32Msg);
                m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.NYet;
                return false;
            } // end catch
        }

        /// <summary>
        /// Runs WEB_eIsAccountLimited, then the secondary service, then optionally the DB check,
        /// and stops at the first step that decides.
        /// </summary>
        private Boolean checkBoi()
        {
            // m_IsAccountOK_iTimeoutMs is passed unchanged as the timeout for the first query.
            Int32 iTimeouts = m_IsAccountOK_iTimeoutMs;
            WebUtils.TransSafety eBoiResp = WebUtils.WEB_eIsAccountLimited(m_strBankNo, m_strBranch, m_strAccount, iTimeouts);
            // An UnSafe answer from the first query goes straight to the warning dialog, and
            // neither the secondary service nor the DB check is consulted.
            if (eBoiResp == WebUtils.TransSafety.UnSafe)
            {
                m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.UnSafe;
                return showWarningDialog("החשבון מוגבל. האם לקבל?", "בדיקת חשבון - בנק ישראל.");
            }

            // The secondary service is skipped only when the window is hidden and the first query
            // answered OK. For example, with the window hidden and a reply of NYet the service
            // still runs, and with the window shown it runs even after OK.
            if (WindowEnabled || eBoiResp != WebUtils.TransSafety.OK)
            {
                // GetSecondaryAccountEnabled returns only OK, UnSafe or Err_WS_CallFailure, so the
                // else branch below handles a failed call.
                var eSecAcnt = GetSecondaryAccountEnabled(WindowEnabled);
                if (eSecAcnt == WebUtils.TransSafety.UnSafe)
                {
                    m_DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.UnSafe;
                    return showWarningDialog("החשבון מוגבל. האם לקבל?", "בדיקת חשבון");
                }
                // The DB check runs only when the window is shown and the licence's dandb value is
                // positive, and its result replaces this method's own.
                if (eSecAcnt == WebUtils.TransSafety.OK)
                {
                    // run Dunn and bradstreet entry
                    if (WindowEnabled && CI3RC.sclsCI3RC.RC_GSLicence_sInfo.dandb > 0)
                    {
                        return runDunBradstreetCheck();
                    }
                    // Both status members are set here; m_DlgStatus_eLastAccountLimitedTestResult
                    // takes the secondary result, which is OK on this path.
                    m_DlgStatus_eLastAccountLimitedTestResult = eSecAcnt;
                    DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.OK;
                    return true;
                }
                else
                {
                    // With tracking licensed, a failed secondary call needs the user's
                    // confirmation; declining marks DlgStatus_eLastAccountLimitedTestResult as
                    // UnSafe and returns false.
                    if (WindowEnabled && CI3RC.sclsCI3RC.RC_GSLicence_sInfo.tracking > 0)
                    {
                        if (showWarningDialog("כישלון למעקבים - לא ניתן לשמור את הצ'ק למעקב, האם לקבל?", "בדיקת חשבון"))
                        {
                            // After the user accepts, the DB check still runs when dandb is
                            // positive, and its result is returned.
                            return CI3RC.sclsCI3RC.RC_GSLicence_sInfo.dandb <= 0 || runDunBradstreetCheck();
                        }
                        else
                            DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.UnSafe;
                        return false;
                    }
                    // The warning comes first, and && short-circuits, so the DB check runs only if
                    // the user accepted, the window is shown and dandb is positive.
                    return showWarningDialog("לא ניתן לבצע בדיקה זו כעת, האם לקבל?", "בדיקת חשבון")
                        && (!WindowEnabled || CI3RC.sclsCI3RC.RC_GSLicence_sInfo.dandb <= 0 || runDunBradstreetCheck());

                }
            }
            // Reached only when the window is hidden and the first query answered OK.
            DlgStatus_eLastAccountLimitedTestResult = WebUtils.TransSafety.OK;
            return true;

        }

        /// <summary>
        /// Brings the form to the front in one of two ways chosen by
        /// m_DlgOprMode_iFormTopMostMethode. Values 0 and 100 use a show, TopMost, sleep and
        /// refresh sequence. Values 1 and 101 briefly attach this thread's input to the foreground
        /// window's thread so that Activate can take focus. In each pair the lower value clears
        /// TopMost again and the higher one leaves the form topmost; any other value only logs.
        /// </summary>
        private void SetFormTopMost()
        {
            try
            {
                String s64Msg = "Start.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx,
                  DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                  "SetFormTopMost", s64Msg);

                //
                // Old method...
                //
                if ((m_DlgOprMode_iFormTopMostMethode == 0) || (m_DlgOprMode_iFormTopMostMethode == 100))
                {
                    //
                    // Old method...
                    //
                    s64Msg = "Old TopMost Methode.";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx,
                      DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                      "SetFormTopMost", s64Msg);

                    //
                    // Display the dialog...
                    //
                    Show();
                    BringToFront();
                    this.TopMost = true;

                    //
                    // Wait a moment, in the hope enough cycles were given
                    // to the eclipser for it to work...
                    //
                    Thread.Sleep(50);
                    // Thread.Sleep runs on the calling thread, so this branch blocks it for about
                    // 200 ms in total across its four 50 ms sleeps.
                    Refresh();
                    Thread.Sleep(50);

                    //
                    // Do not remove TopMost flag if default args of 0 (=no parm on cmd line)
                    // was given.
                    //
                    if (m_DlgOprMode_iFormTopMostMethode == 0)
                    {
                        this.TopMost = false;
                    }

                    //
                    // Let go of windows TopMost status, then activate self,
                    // trying to grab focus...
                    //
                    Activate();
                    Focus();

                    //
                    // Wait another moment, in the hope that the dialog keeps
                    // focus...
                    //
                    Thread.Sleep(50);
                    Refresh();
                    Thread.Sleep(50);

                }

                //
                // New method...
                //
                if ((m_DlgOprMode_iFormTopMostMethode == 1) || (m_DlgOprMode_iFormTopMostMethode == 101))
                {
                    s64Msg = "New TopMost Methode.";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx,
                      DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                      "SetFormTopMost", s64Msg);

                    IntPtr winHnd = IntPtr.Zero;
                    IntPtr foregroundWindowProcessId = IntPtr.Zero;
                    uint pid = 0;
                    UInt32 ForegroundThreadId = 0;
                    UInt32 CurrentThreadId = 0;
                    Boolean bThreadInputWasAttached = false;

                    try
                    {
                        try
                        {
                            //
                            // Grab our window ID, current thread and foreground TID
                            //
                            winHnd = Handle;
                            CurrentThreadId = Win32Global_App.W32.GetCurrentThreadId();
                            // GetWindowThreadProcessId returns the ID of the thread that created
                            // the foreground window, so pid holds a thread ID, which is copied
                            // into ForegroundThreadId. Passing IntPtr.Zero means the process ID is
                            // not requested.
                            pid = Win32Global_App.W32.GetWindowThreadProcessId(Win32Global_App.W32.GetForegroundWindow()
                              , IntPtr.Zero);
                            ForegroundThreadId = pid;

                            //
                            // Check wether the threads are already connected or
                            // the statuses are equal
                            //
                            if (CurrentThreadId == ForegroundThreadId)
                            { // combine below
                                bThreadInputWasAttached = false;  // DO NOT CHANGE - to be read after this point..
                            }
                            else
                            {
                                bThreadInputWasAttached = true; // DO NOT CHANGE - to be read after this point..
                            }
                            // bThreadInputWasAttached is set before the attach call and serves as
                            // the flag that tells the catch and finally blocks to detach.
                            // bThreadsDiffer keeps the original value for the rest of the try.
                            Boolean bThreadsDiffer = bThreadInputWasAttached;
                            if (bThreadsDiffer)
                            {
                                // AttachThreadInput shares input state between the two threads,
                                // which lets Activate bring this form forward while another
                                // thread's window is in front. The attach is done only when the
                                // threads differ.
                                Win32Global_App.W32.AttachThreadInput(ForegroundThreadId, CurrentThreadId, true);
                            }
                            //
                            // Set this window as top most - may have changed pid/tid colleration..
                            //
                            TopMost = true;

                            //
                            // Remove the TopMost flag for mode 1.
                            //               
                            if (m_DlgOprMode_iFormTopMostMethode == 1)
                            {
                                TopMost = false;
                            }

                            Show();

                            //
                            // Activate the form while the input is still shared...
                            //
                            Activate();

                            //
                            // Detach from topmost window if needed..
                            //
                            if (bThreadsDiffer)
                            {
                                // Detaching here and clearing the flag right afterwards keeps the
                                // catch and finally blocks from detaching a second time.
                                Win32Global_App.W32.AttachThreadInput(ForegroundThreadId, CurrentThreadId, false);
                            }
                            bThreadInputWasAttached = false;  // DO NOT CHANGE - to be read after this point..

                            //
                            // Beep, if needed...
                            //
                            if (bThreadsDiffer)
                            {
                                // The beep sounds only when focus was taken from another thread's
                                // window.
                                Console.Beep();
                            }
                        } // end try
                        catch (Exception ex)
                        {
                            s64Msg = "Error while displaying in new method..." + ex.Message;
                            DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning,
                              DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                              "SetFormTopMost", s64Msg);

                            // If the failure happened while still attached, the detach is tried
                            // here; if this attempt throws, the flag stays set and finally tries
                            // again.
                            if (bThreadInputWasAttached)
                            {
                                try
                                {
                                    Win32Global_App.W32.AttachThreadInput(ForegroundThreadId, CurrentThreadId, false);
                                    bThreadInputWasAttached = false;  // DO NOT CHANGE - to be read after this point..
                                }
                                catch (Exception ex2)
                                {
                                    s64Msg = "Detach Failure..." + ex2.Message;
                                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning,
                                        DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                                        "SetFormTopMost", s64Msg);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // A last detach, reached with the flag still set only when an earlier
                        // detach was skipped or threw.
                        if (bThreadInputWasAttached)
                        {
                            //
                            // Detach from top window/process
                            //
                            s64Msg = "Finally Detaching foregroung process...";
                            DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning,
                                DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                                "SetFormTopMost", s64Msg);

                            try
                            {
                                Win32Global_App.W32.AttachThreadInput(ForegroundThreadId, CurrentThreadId, false);
                                bThreadInputWasAttached = false;  // DO NOT CHANGE - to be read after this point..
                            }
                            catch (Exception ex2)
                            {
                                s64Msg = "Detach Failure..." + ex2.Message;
                                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning,
                                    DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                                    "SetFormTopMost", s64Msg);
                            }
                        }

                    } // end finally
                }

                s64Msg = "End.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info,
                  DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                  "SetFormTopMost", s64Msg);

            } // end try
            catch (Exception ex)
            { // log
                string s32Msg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error,
                  DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails",
                  "SetFormTopMost", s32Msg);
            } // end catch


        }

        /// <summary>
        /// Posts the cheque's details to the service named by the SaveNewCheque_strURI app setting
        /// and maps its JSON reply to a TransSafety value. The WindowEnabled parameter hides the
        /// form member of the same name and decides whether the date and amount are sent. Network
        /// and HTTP errors are logged and returned as Err_WS_CallFailure, while exceptions from the
        /// parsing after the try go to the caller.
        /// </summary>
        private WebUtils.TransSafety GetSecondaryAccountEnabled(bool WindowEnabled)
        {
            string strResponse;
            try
            {
                // creat a valid web request...
                // The service's address: appSettings key "SaveNewCheque_strURI" of CI3GS.exe.config.
                var webRequest = (HttpWebRequest)WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["SaveNewCheque_strURI"] ?? "https://service.vendor.example/boi/saveNewCheque");
                webRequest.Method = "POST";
                // The 5000 ms timeout bounds how long the calling thread waits on this request.
                webRequest.Timeout = 5000; //defaults to 100000 after which it throws a webexception

                StringBuilder paramData = new StringBuilder();

                // Each pair is URL-encoded and ends with '&', and the final cheque_name pair,
                // written without one, closes the body. Bank, branch, account and cheque number
                // come from strBankNo, strBranchNo, strAccount and strChequeNo, not from the m_
                // members logged elsewhere.
                paramData.Append(HttpUtility.UrlEncode("bank_number") + "=" + HttpUtility.UrlEncode(strBankNo) + "&");
                paramData.Append(HttpUtility.UrlEncode("branch_number") + "=" + HttpUtility.UrlEncode(strBranchNo) + "&");
                paramData.Append(HttpUtility.UrlEncode("account_number") + "=" + HttpUtility.UrlEncode(strAccount) + "&");
                // The date is sent as eight digits, year then month then day, taken from
                // dateTimeInputHandler.
                if (WindowEnabled)
                {
                    paramData.Append(HttpUtility.UrlEncode("cheque_date") + "=" +
                        HttpUtility.UrlEncode(dateTimeInputHandler.Value.ToString("yyyyMMdd")) + "&");
                }
                paramData.Append(HttpUtility.UrlEncode("cheque_number") + "=" + HttpUtility.UrlEncode(strChequeNo) + "&");
                paramData.Append(HttpUtility.UrlEncode("hw_serial_number") + "=" +
                    HttpUtility.UrlEncode(CI3RC.sclsCI3RC.RC_GSLicence_sReqProps.strSerialNo_Device) + "&");
                paramData.Append(HttpUtility.UrlEncode("sw_serial_number") + "=" +
                    HttpUtility.UrlEncode(CI3RC.sclsCI3RC.RC_GSLicence_sReqProps.strSerialNo_Computer) + "&");
                paramData.Append(HttpUtility.UrlEncode("email") + "=" +
                    HttpUtility.UrlEncode(CI3RC.sclsCI3RC.RC_GSLicence_sInfo.email) + "&");
                paramData.Append(HttpUtility.UrlEncode("name") + "=" +
                    HttpUtility.UrlEncode(CI3RC.sclsCI3RC.RC_GSLicence_sInfo.client_name) + "&");
                if (WindowEnabled)
                {
                    paramData.Append(HttpUtility.UrlEncode("SUM") + "=" + HttpUtility.UrlEncode(tbxAmount.Text) + "&");
                }
                // service_status is 1 when the licence's tracking value is positive and 0
                // otherwise.
                int service_status = CI3RC.sclsCI3RC.RC_GSLicence_sInfo.tracking > 0 ? 1 : 0;
                paramData.Append($"{HttpUtility.UrlEncode("service_status")}={service_status}&");
                paramData.Append("cheque_name=none");

                // ContentLength must equal the UTF-8 byte count, which exceeds the character count
                // when a name or email holds non-ASCII text.
                byte[] data = Encoding.UTF8.GetBytes(paramData.ToString());
                webRequest.ContentType = "application/x-www-form-urlencoded";
                webRequest.ContentLength = data.Length;

                // send the request...
                Stream stream = webRequest.GetRequestStream();
                stream.Write(data, 0, data.Length); // to webserver 'endpoint' via the stream
                stream.Close();

                // get the respose - should be a json file...
                WebResponse webResponse = webRequest.GetResponse();
                Stream receiveStream = webResponse.GetResponseStream();
                // The reply is decoded with the platform's default encoding, not with UTF-8
                // explicitly.
                System.IO.StreamReader loSR = new System.IO.StreamReader(receiveStream, Encoding.Default);
                strResponse = loSR.ReadToEnd();

                loSR.Close();
                receiveStream.Close();
                webResponse.Close();
            }
            catch (WebException webex)
            {
                // A WebException carrying an HTTP error includes the server's response, whose
                // status code and body are logged. Timeouts and connection failures carry a null
                // Response, and only that fact is logged.
                using (WebResponse response = webex.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    if (response != null)
                    {
                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error,
                            DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "GetSecondaryAccountEnabled",
                            $"Error code: {httpResponse.StatusCode}");
                        using (Stream data = response.GetResponseStream())
                        using (var reader = new StreamReader(data))
                        {
                            string text = reader.ReadToEnd();
                            DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error,
                                DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "GetSecondaryAccountEnabled",
                                "Error code: " + text);
                        }
                    }
                    else
                    {
                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error,
                            DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "GetSecondaryAccountEnabled",
                            $"Got null response");
                    }
                }

                return WebUtils.TransSafety.Err_WS_CallFailure;
            }
            catch (Exception ex)
            {
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error,
                    DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "GetSecondaryAccountEnabled",
                    $"Exception caught during web request: {ex}");
                return WebUtils.TransSafety.Err_WS_CallFailure;
            }

            // handle the return values
            JObject j = JObject.Parse(strResponse);
            // {"success":true,"data":"valid"} gives OK. success true with any other data, such as
            // "invalid", gives UnSafe. success false gives Err_WS_CallFailure, which checkBoi
            // handles as a failed call.
            if (j.Value<bool>("success"))
            {
                if (j.Value<string>("data").Equals("valid"))
                {
                    return WebUtils.TransSafety.OK;
                }
                return WebUtils.TransSafety.UnSafe;
            }
            else
            {
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error,
                    DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "GetSecondaryAccountEnabled",
                    $"Web request failed");
                return WebUtils.TransSafety.Err_WS_CallFailure;
            }
        }
    }
}
