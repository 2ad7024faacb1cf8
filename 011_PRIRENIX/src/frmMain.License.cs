/*
 * These methods of the main form decide whether an IDeal scanner's firmware should be updated and,
 * if the user agrees, start an external updater and exit. They also load or reuse a license and
 * apply the result to the doc-check level, keyboard programs, silent mode and deposit menus, and
 * answer two yes/no questions about print mode and stamp-machine mode. Shared data is read under
 * static locks: sclsVXOpr.lockGenAccess for device data, sclsCI3RC.m_lock_objGenAccess for license
 * data and sclsVXData_Docs.m_lockGenAccess for document data. Every method logs Start and End
 * entries through DebugView, catches any exception, logs it as an Error and returns false.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;

using PRIRENIX.Utils.Sounds;
using PRIRENIX.Utils.DebugViewer;

namespace PRIRENIX
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs as a chain of gated steps: check the device type, check the firmware release, check
        /// for the updater files, then ask the user. Each step runs only if every flag from the
        /// earlier steps is true. bOk is never set to false here, so the method returns true
        /// whenever no exception escapes, whether or not an update was offered or accepted.
        /// </summary>
        private bool bUpdateIDealFW()
        {
            bool bOk = true;
            // True only when the device type read under the VX lock is IDeal. Every later step
            // depends on this flag.
            bool bIDealSW = false;
            // Set only when the reported firmware string contains one of the listed 01.255
            // releases.
            bool bUpdateIDealFW = false;
            // True only when both updater files are found, and false if the file search throws.
            bool bUpdaterSW = false;
            string strFWVersion = "";         // "Rel.01.255.73"
            string strFWVersionAdjusted = ""; // "rel.01.255.73"
            string msg;

            try
            {
                msg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "bUpdateIDealFW", msg);

                #region Verify This Device is IDeal.
                // The device type is shared with other threads, so it is read while holding the VX
                // general-access lock.
                lock (VX.OprS.sclsVXOpr.lockGenAccess)
                { bIDealSW = VX.OprS.sclsVXOpr.devfeatures_eDeviceType == VX.OprS.DeviceTypes.IDeal; }
                
                msg  = "This Device is ";
                msg += bIDealSW ? "IDeal." : "Not IDeal - Aborting IDeal FW-Update Process...";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "bUpdateIDealFW", msg);
                #endregion

                #region Verify Latest-IDeal-FW-Update Needed.
                if (bOk & bIDealSW)
                {
                    lock (VX.OprS.sclsVXOpr.lockGenAccess)
                    { strFWVersion = VX.OprS.sclsVXOpr.VX_strGetFWVersion(); }

                    // A null, empty or whitespace version leaves bUpdateIDealFW false. Such a
                    // device is treated as up to date, and the log then shows empty quotes.
                    if (!string.IsNullOrWhiteSpace(strFWVersion))
                    {
                        // Normalizes before matching. For example, "Rel. 01.255.72" becomes
                        // "rel.01.255.72": lower-cased, trimmed, then all spaces removed.
                        strFWVersionAdjusted = strFWVersion.ToLower().Trim().Replace(" ", string.Empty);

                        // Contains is used, so text around the release still matches. Only
                        // releases 69 through 74 qualify: "rel.01.255.75" or "rel.01.255.68"
                        // leaves the flag false and is logged as OK.
                        if (strFWVersionAdjusted.Contains("rel.01.255.69") ||
                            strFWVersionAdjusted.Contains("rel.01.255.70") ||
                            strFWVersionAdjusted.Contains("rel.01.255.71") ||
                            strFWVersionAdjusted.Contains("rel.01.255.72") ||
                            strFWVersionAdjusted.Contains("rel.01.255.73") ||
                            strFWVersionAdjusted.Contains("rel.01.255.74"))
                        { bUpdateIDealFW = true; }
                    }

                    msg = "IDeal-Firmware \"" + strFWVersion + "\" is ";
                    msg += bUpdateIDealFW ? "Recommended to be Updated..." : "OK - Aborting IDeal FW-Update Process.";
                    // Logged as a Warning when an update is recommended, otherwise as Info.
                    DebugView.Write(bUpdateIDealFW ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "bUpdateIDealFW", msg);
                }
                #endregion

                #region Verify Ci3-Software-Activation File, Existance
                if (bOk & bIDealSW & bUpdateIDealFW)
                {
                    bool bCi3SwFile = false;
                    bool bPaniniSwFile = false;

                    try
                    { 
                        // Relative paths resolve against the process's current directory, which is
                        // not necessarily the executable's folder.
                        bCi3SwFile = System.IO.File.Exists(@".\PRIRENIX_UpdateIDFW.exe");
                        // The count must be exactly one. No matching upgrader file, or two or
                        // more, both count as missing.
                        bPaniniSwFile = System.IO.Directory.EnumerateFiles(".", "IDealUpgrader*.exe").Count() == 1;

                        if (bCi3SwFile & bPaniniSwFile) { bUpdaterSW = true; }
                    }
                    catch (Exception ex) 
                    {
                        // Any file-system error counts as missing files. A flag set before the
                        // throw keeps its value, so the message below may name only one of the two
                        // files.
                        bUpdaterSW = false;
                        msg = "Failled searching for IDeal FW-Update activation files..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "bUpdateIDealFW", msg);
                    }

                    msg = "IDeal FW-Update Activation Files ";
                    if (!bUpdaterSW)
                    {
                        // Builds the list of missing files, e.g. "Missing...(Ci3 Sw, )..." when
                        // only the first file is absent.
                        msg += "Missing...(";
                        if (!bCi3SwFile   ) { msg += "Ci3 Sw, "; }
                        if (!bPaniniSwFile) { msg += "Panini Sw."; }
                        msg += ")...";
                    }
                    else { msg += "Found."; }
                    DebugView.Write(bUpdaterSW ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "bUpdateIDealFW", msg);
                }
                #endregion

                #region Execute Update-IDeal-FW.
                if (bOk & bIDealSW & bUpdateIDealFW & bUpdaterSW)
                {
                    frmMsgBox2_YN clsMsgBox2 = new frmMsgBox2_YN();

                    // The prompt text is followed by the normalized version string so the user
                    // sees which firmware is installed.
                    clsMsgBox2.SetMsgText("קיימת גירסת עדכון קושחה לסורק - האם לעדכן?\n\n" + strFWVersionAdjusted);
                    clsMsgBox2.SetMsgIcon(Properties.Resources.question);

                    Sounds.bSound(Sounds.SoundTypes.Warning);

                    SetFormTopMost();
                    // Only an explicit Yes starts the update; closing the dialog any other way is
                    // treated as a refusal.
                    if (clsMsgBox2.ShowDialog() == DialogResult.Yes)
                    {
                        msg = "User Accepted updating.";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "bUpdateIDealFW", msg);

                        // Starts the wrapper executable, not the IDealUpgrader file directly; that
                        // file is only checked for being present. Process.Start does not wait for
                        // the new process.
                        System.Diagnostics.Process.Start(@".\PRIRENIX_UpdateIDFW.exe");

                        // The form's closing sequence is forced before Application.Exit.
                        // Application.Exit returns to the caller, so this method still writes its
                        // End log and returns true.
                        frmMain_ForceEvent_FormClosingClosed(CloseReason.ApplicationExitCall);
                        Application.Exit();
                    }
                    else
                    {
                        // A refusal is only logged. Nothing is stored, so the next call will ask
                        // again.
                        msg = "User Aborted updating.";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, "frmMain", "bUpdateIDealFW", msg);
                    }
                }
                #endregion

                msg  = "End(";
                msg += bOk ? "OK)." : "Error)...";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "bUpdateIDealFW", msg);
                return bOk;
            }
            catch (Exception ex)
            {
                string strProcMsg = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "bUpdateIDealFW", strProcMsg);

                return false;
            }
        }

        /// <summary>
        /// Decides whether the app is enabled by the license and returns bTotalEn, or false on an
        /// exception. eLoadTyp selects whether a license is fetched: None never fetches, Force
        /// always fetches, and any other value fetches only when the stored license link is not
        /// valid. bGUI controls the user dialogs. bExitApp makes a disabled license close the
        /// application.
        /// </summary>
        private bool License_Load_bIsAppEnabled(LicenseLoadTypes eLoadTyp, bool bGUI, bool bExitApp)
        {
            bool   bOk          = true;
            bool   bEn          = true;
            bool   bLicload     = true, bMsgBoxShow = false;
            // The configured scanner type decides where the device serial number comes from: the
            // CM interface or the VX layer.
            bool   bISerCMTYpe  = DalriNia.FileConfig.cfg.val.General.eScannerType == DalriNia.FileConfig.ScannerTypes.CM;
            bool   bResult;
            
            int    iDiffDays    = 0;
            CI3RC.sclsCI3RC.RCTransResult eResult     = CI3RC.sclsCI3RC.RCTransResult.OK;
            // Stays NYet unless the app-info send below runs, and that value then shows up in the
            // load log.
            CI3RC.sclsCI3RC.RCTransResult eCfgXML_Res = CI3RC.sclsCI3RC.RCTransResult.NYet;
            frmMsgBox1    fmMsgBox    = new frmMsgBox1();
            string        strProc     = "Start(LoadTyp=" + eLoadTyp.ToString() + ", ";
            DebugView.MsgTypes eMsgType = DebugView.MsgTypes.InfoEx;

            try
            {
                string strSerNo_Computer = "";
                string strSerNo_Device   = "";

                string strAppVer         = "", strMsg = "", strMsg1 = "";

                strProc += bGUI ? "GUI ON, " : "GUI OFF, ";
                strProc += bExitApp ? "ExitApp-if-Disabled)." : "ContApp-if-Disabled).";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strProc);
                
                // Chooses between fetching a new license and using the one already held in
                // sclsCI3RC.
                if (eLoadTyp == LicenseLoadTypes.None)
                { bLicload = false; }
                else if (eLoadTyp == LicenseLoadTypes.Force) { bLicload = true;  }
                else
                 { lock (CI3RC.sclsCI3RC.m_lock_objGenAccess) { bLicload = CI3RC.sclsCI3RC.RC_GSLicence_sInfo.bGSLinkValid == false; } }

                strProc  = "License: ";
                strProc += bLicload ? "Load - " : "Use Existing...";
                strProc += bISerCMTYpe ? "(CM)." : "(VX).";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strProc);


                if (bLicload)
                {
                    #region SendLicenseFromServer.
                    // The request properties are filled and then read within one hold of the
                    // license lock, so the version and computer serial come from the same request
                    // setup.
                    lock (CI3RC.sclsCI3RC.m_lock_objGenAccess)
                    { CI3RC.sclsCI3RC.RC_GSLicense_bSetRequestProps();
                      strAppVer         = CI3RC.sclsCI3RC.RC_GSLicence_sReqProps.strVersion_App;
                      strSerNo_Computer = CI3RC.sclsCI3RC.RC_GSLicence_sReqProps.strSerialNo_Computer; }
                    // The device serial is read under the VX lock even on the CM path.
                    lock (VX.OprS.sclsVXOpr.lockGenAccess) 
                    { strSerNo_Device = bISerCMTYpe ? m_clsCMIfc.CM_strSerialNo : VX.OprS.sclsVXOpr.VX_strGetSN_Device(); }
                    
                    lock (CI3RC.sclsCI3RC.m_lock_objGenAccess) {
                      // The tuple carries the load result, an optional URL and the
                      // update-at-startup flag that is used below.
                      var resload    = CI3RC.sclsCI3RC.RC_GSLicense_eLoad(false, strSerNo_Computer, strSerNo_Device, strAppVer);
                      eResult        = resload.Item1;
                      string strUrl  = resload.Item2;
                      bool updatenow = resload.Item3;
                      // Everything inside this block runs only when the load result sorts below
                      // Err_Timeout (the first transport result), so it depends on the numeric order of the
                      // RCTransResult members. Item1 of the tuple is the result, Item2 a URL and
                      // Item3 the update-at-startup flag.
                      if (eResult < CI3RC.sclsCI3RC.RCTransResult.Err_Timeout)
                      { eCfgXML_Res = CI3RC.sclsCI3RC.RC_GSAppInfo_eSend(false, strSerNo_Computer, strSerNo_Device);
                      // The ini path is resolved against the current directory. UpdateSwAtStartup
                      // is written as "1" or "0" on every successful load.
                      Ini.IniFile IFile = new Ini.IniFile(new System.IO.FileInfo("PRIRENIX.ini").FullName);
                      IFile.IniWriteValue("Internal", "UpdateSwAtStartup", updatenow ? "1" : "0");
                      if((!String.IsNullOrEmpty(strUrl))&&Uri.IsWellFormedUriString(strUrl,UriKind.Absolute)
                         && (strUrl.StartsWith(Uri.UriSchemeHttp + "://", StringComparison.OrdinalIgnoreCase) || strUrl.StartsWith(Uri.UriSchemeHttps + "://", StringComparison.OrdinalIgnoreCase)))
                      {
                      Process.Start(strUrl);
                      }
                      } }

                    // The log line carries both results and all three request values, which stay
                    // empty when no load took place.
                    strMsg = "LoadLicense:[Res=" + eResult.ToString() + " / ResCfgXML=" + eCfgXML_Res.ToString() + "]: SNSw=\"" + strSerNo_Computer;
                    strMsg+= "\", SNHw=\"" + strSerNo_Device + "\", AppVer=\"" + strAppVer + "\".";

                    // The log level is Warning when either the load or the app-info result reaches
                    // Err_Start.
                    eMsgType = (eResult < CI3RC.sclsCI3RC.RCTransResult.Err_Start && 
                                eCfgXML_Res < CI3RC.sclsCI3RC.RCTransResult.Err_Start ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strMsg);
                    #endregion
                }

                #region Read After-Load License-Params.
                // These values are read whether or not a load happened, so with
                // LicenseLoadTypes.None the previously held license decides the outcome.
                lock (CI3RC.sclsCI3RC.m_lock_objGenAccess)
                { bEn         = CI3RC.sclsCI3RC.RC_GSLicence_sInfo.bTotalEn;
                  iDiffDays   = CI3RC.sclsCI3RC.RC_GSLicence_sInfo.iAccountCheckDays; }
                #endregion

                #region Reflect DocCheckEn According to Number of Days Left for Accounts-Check.
                // Maps the days left for the accounts check to a level kept in
                // m_License_eDocCheckEn: 31 gives Enabled, 30 down to 1 give EnabledLow, and 0 or
                // any negative value gives Disabled.
                m_License_eDocCheckEn = (iDiffDays > 30                    ) ? LicenseDocCheckEnTypes.Enabled     :
                                        (iDiffDays <= 30 && iDiffDays >  0 ) ? LicenseDocCheckEnTypes.EnabledLow  :
                                                                               LicenseDocCheckEnTypes.Disabled;
                
                strMsg  = "License-Info: This App is ";
                strMsg += bEn ? "Enabled." : "Disabled...";
                strMsg  += " , Days = " + iDiffDays.ToString() + "...Doc Check " + m_License_eDocCheckEn.ToString() + ".";
                // Info only when the app is enabled and the doc check is fully Enabled; any other
                // combination is logged as a Warning.
                eMsgType = (bEn && m_License_eDocCheckEn == LicenseDocCheckEnTypes.Enabled ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strMsg);
                #endregion
                           
                #region GUI - Messages to User.
                // With bGUI false, no dialog is shown, but the doc-check, menu and exit steps
                // further down still run.
                if (bGUI )
                {
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmMain", "bGUI = true", strMsg);
                           
                    bMsgBoxShow = false;
                    // This header goes only into the log after a dialog, not into the dialog text
                    // itself.
                    strMsg1 = "[PRIRENIX]: הודעת מערכת...";
                    // strMsg is cleared here, so the Warning log entries inside this block carry
                    // an empty message until a dialog text is built.
                    strMsg = "";
                    strProc = "";

                    #region For Enabled-App, Check DocCheck.
                    if (bEn)
                    {
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "bTotalEn = true", strMsg);
                        
                        // EnabledLow opens its own expiry dialog straight away and does not set
                        // bMsgBoxShow. The day count picks the text: exactly 1 uses a fixed
                        // wording, other values insert the number.
                        if (m_License_eDocCheckEn == LicenseDocCheckEnTypes.EnabledLow)
                        {
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "bTotalEn = true, m_License_eDocCheckEn == LicenseDocCheckEnTypes.EnabledLow", strMsg);

                            FrmMsgBoxAccountExpired clsMsgBox = new FrmMsgBoxAccountExpired();

                            clsMsgBox.SetMsgText(iDiffDays == 1 ? "היום.לא תבוצע בדיקת חשבונות מול בנק ישראל." : "בעוד " + iDiffDays.ToString() + " ימים.");
                            // If no license load took place in this call, both serial strings are
                            // still empty here.
                            clsMsgBox.SetScannerDetailsText("SNSw=\"" + strSerNo_Computer + "\" , SNHw=\"" + strSerNo_Device + "\"");
                            
                            strProc = "License-DocCheck is Enabled-Low, ";

                            SystemSounds.Hand.Play();
                            clsMsgBox.ShowDialog();
                        }
                        else if (m_License_eDocCheckEn == LicenseDocCheckEnTypes.Disabled)
                        {
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "bTotalEn = true, m_License_eDocCheckEn == LicenseDocCheckEnTypes.Disabled", strMsg);
                            // A Disabled doc check is reported only when a configured program
                            // actually uses the doc check; otherwise nothing is shown.
                            if (this.OprPrgs_bIsDocCheckUsed())
                            {
                                strMsg  = "שרות בדיקת חשבונות מוגבלים אינו בתוקף.\r\n\r\n";
                                strMsg += "SNSw=\"" + strSerNo_Computer + "\" , SNHw=\"" + strSerNo_Device + "\"\r\n\r\n\r\n";
                                strMsg += "אנא פנו למרכז התמיכה,\r\n\r\n";
                                strMsg += "טל' 03-5550123\r\n\r\n";

                                bMsgBoxShow = true;
                                strProc = "License-DocCheck is Disabled & used, ";
                            }
                        }
                    }
                    #endregion

                    #region For Disabled-App, Open Msg-Box.
                    else
                    {
                        // A disabled app always sets bMsgBoxShow, whatever the doc-check level.
                        strMsg = "תקלת מערכת.\r\n\r\n";
                        strMsg += "SNSw=\"" + strSerNo_Computer + "\" , SNHw=\"" + strSerNo_Device + "\"\r\n\r\n\r\n";
                        strMsg+= "אנא פנו למרכז התמיכה,\r\n\r\n";
                        strMsg+= "טל' 03-5550123\r\n";
                        bMsgBoxShow = true;
                        strProc = "License-App is Disabled, ";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "License-App is Disabled, bMsgBoxShow = true", strProc);
                    }
                    #endregion

                    #region Open Msg Box.
                    // Only the disabled-app and disabled-doc-check cases reach here. The dialog is
                    // modal and centered, and the log records the header and the text that was
                    // shown.
                    if (bMsgBoxShow)
                    {
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "Show Diabled Dialog", strProc);
                        
                        SetFormTopMost();
                        fmMsgBox.SetMsgText(strMsg);
                        fmMsgBox.SetMsgIcon(Properties.Resources.warning, true);
                        fmMsgBox.StartPosition = FormStartPosition.CenterScreen;

                        fmMsgBox.ShowDialog();
                        fmMsgBox.Refresh(); fmMsgBox.Refresh(); fmMsgBox.Refresh();
                        
                        strProc += "User was notified by MsgBox...\r\n\r\n" + strMsg1 + "\r\n\r\n" + strMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strProc);
                    }
                    #endregion
                }
                #endregion

                // Adjust Kbd-Programs to-be-Used, According to License - only if App-Enabled.
                if (bEn)
                {
                    // Keyboard programs are adjusted to the doc-check level only for an enabled
                    // app; a disabled app leaves them as they were.
                    OprPrgs_SetDocCheckType(m_License_eDocCheckEn);

                    strProc = "Kbd-Programs were adjusted, according to License...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strProc);
                }

                // Verify Silent-Mode Activation - only if App-Enabled.
                if (bEn)
                {
                    // Silent-mode activation needs both deposit-file settings to be nonzero. The
                    // command result is only logged and does not change the return value.
                    if (m_DepositFile_iAppEn != 0 && m_DepositFile_iAutoRunSilentMode != 0)
                    {
                        bResult = CI3FXIFC_bActivateCmd(CI3FX_Ifc.sclsCI3FX_Ifc.CI3FX_Methode.VALIDATE_DOC_ONLINE, true, false);

                        strProc  = "CI3FX's Silent-Mode Activation ";
                        strProc += bResult ? "OK." : "Failure...";
                        eMsgType = (bResult ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strProc);
                    }
                }

                if (bEn)
                {
                    // The three deposit menu items follow m_DepositFile_iAppEn. When the app is
                    // disabled, their state is not touched here.
                    tsmCreateDepositFile.Enabled    = m_DepositFile_iAppEn != 0;
                    tsmArchiveDepositOpen.Enabled   = m_DepositFile_iAppEn != 0;
                    
                    tsmChqDeposit_StandAlone.Enabled = m_DepositFile_iAppEn != 0;
                }

                #region App-Disabled - Fatal Error...
                // When bExitApp is false, a disabled license only makes this method return false,
                // and the caller keeps running.
                if (!bEn && bExitApp )
                {
                    strProc = "App is Disabled, Exiting App...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strProc);

                    // m_app_bActive is cleared before the forced close and Application.Exit.
                    m_app_bActive = false;
                    frmMain_ForceEvent_FormClosingClosed(CloseReason.ApplicationExitCall);
                    Application.Exit();
                }
                #endregion

                // Closing process of method...
                bOk = bEn;

                strProc  = "End(";
                strProc += bOk ? "AppEnabled)." : "AppDisabled)...";
                eMsgType = bOk ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning;
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strProc);
                // The return value equals bTotalEn as read after the load step.
                return bOk;
            }
            catch (Exception ex)
            {
                string strProcMsg = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "License_Load_bIsAppEnabled", strProcMsg);

                return false;
            }
        }
        
        /// <summary>
        /// Returns true only when the MICR font setting is one of two named fonts and the active
        /// program's print type is Ci3. Both checks compare enum member names through ToString, so
        /// renaming those enum members would change the result.
        /// </summary>
        private bool PrintMode_ECI_bIsSpecificTreatment()
        {
            /* CI501-?? - ECI-Specific-Treatment */
            try
            {
                bool  bOk         = true;
                bool  bMicrFontEn = false;
                bool  bPrintMode  = false;
                string strMsg     = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "PrintMode_ECI_bIsSpecificTreatment", strMsg);


                // The font must match one of the two names exactly, including letter case.
                bMicrFontEn = ((DalriNia.FileConfig.cfg.val.Micr.eFont.ToString() == "StMicr102Point12") ||
                               (DalriNia.FileConfig.cfg.val.Micr.eFont.ToString() == "StMicr102Point11")   ? true : false);

                bPrintMode  = (this.m_OprPrg_eActivePrg.ePrintType.ToString() == "Ci3");

                // Both conditions are required; the log below shows which one failed and the
                // actual values.
                bOk        = bMicrFontEn && bPrintMode;
                strMsg     = "PrintMode ECI-Specific " + (bOk ? "ON" : "OFF");
                strMsg    += " [MICR-Font " + (bMicrFontEn ? "Match" : "Mismatch") + "(" + DalriNia.FileConfig.cfg.val.Micr.eFont.ToString() + ")], ";
                strMsg    += "[PrintMode " + (bPrintMode  ? "Match" : "Mismatch") + "("  + this.m_OprPrg_eActivePrg.ePrintType.ToString()           + ")].";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "PrintMode_ECI_bIsSpecificTreatment", strMsg);


                strMsg = "End(PrintMode ECI-Specific " + (bOk ? "ON" : "OFF") + ").";
                DebugView.Write(bOk ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "PrintMode_ECI_bIsSpecificTreatment", strMsg);
                return bOk;
            }
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "PrintMode_ECI_bIsSpecificTreatment", strMsg);
                return false;
            }
        }

        /// <summary>
        /// Looks up the document's print type under the document lock, then passes it to the
        /// overload that makes the decision.
        /// </summary>
        private bool StampMachineMode_bIsActive(uint dwDocNo)
        {
            bool                                             bOk;
            bool                                             bIsActive      = false;
            PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.DocPrintTypes eDocPrintType = PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.DocPrintTypes.Unknown;
            string                                           strMsg         = "Start(DocNo=" + dwDocNo.ToString() + ").";
            object                                           lockerGenAccess;
            bool lockWasTaken;

            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "StampMachineMode_bIsActive", strMsg);

                bOk = false;
                bIsActive = false;
                eDocPrintType = PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.DocPrintTypes.Unknown;

                lockerGenAccess = PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.m_lockGenAccess;
                { lockWasTaken = false; }
                // Monitor.Enter with a ref flag records whether the lock was taken. The finally
                // block releases it only in that case, so an exception from bGetDocPrintType still
                // frees the lock before the outer catch returns false.
                try { System.Threading.Monitor.Enter(lockerGenAccess, ref lockWasTaken); { bOk = PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.bGetDocPrintType(false, dwDocNo, ref eDocPrintType); } }
                finally { if (lockWasTaken) { System.Threading.Monitor.Exit(lockerGenAccess); } }

                // After a failed lookup the type is forced to Unknown, so a partly filled value
                // cannot count. Unknown is not CB_GS, so the result is Inactive.
                if (!bOk) { eDocPrintType = PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.DocPrintTypes.Unknown; }
                strMsg = "DocPrintType " + (bOk ? "OK - " : "Failure...") + "\"" + eDocPrintType.ToString() + "\".";
                DebugView.Write(bOk ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "StampMachineMode_bIsActive", strMsg);


                // Calls the overload with the same document number, which there is used only for
                // logging.
                bIsActive = StampMachineMode_bIsActive(dwDocNo, eDocPrintType);

                strMsg = "End(" + (bIsActive ? "Active" : "Inactive") + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "StampMachineMode_bIsActive", strMsg);
                return bIsActive;
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "StampMachineMode_bIsActive", strErrMsg);
                return false;
            }
        }

        /// <summary>
        /// Callers that already know the print type can use this overload directly. It returns true
        /// only for CB_GS, and dwDocNo appears only in the log.
        /// </summary>
        private bool StampMachineMode_bIsActive(uint dwDocNo, PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs.DocPrintTypes eDocPrintType)
        {
            /* CI501-?? - CBoard-Auto-Account-Stamp-Mode */
            try
            {
                bool   bIsActive;
                string strMsg = "Start(DocNo=" + dwDocNo.ToString() + ", DocPrintType=\"" + eDocPrintType.ToString() + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "StampMachineMode_bIsActive(Manual)", strMsg);


                bIsActive =  false;
                bIsActive = (eDocPrintType == VX.Docs.DataHandler.sclsVXData_Docs.DocPrintTypes.CB_GS);

                strMsg = "End(" + (bIsActive ? "Active" : "Inactive") + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "StampMachineMode_bIsActive(Manual)", strMsg);
                return bIsActive;
            }
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "StampMachineMode_bIsActive(Manual)", strMsg);
                return false;
            }
        }
    }
}
