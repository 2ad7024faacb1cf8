/*
 * Holds frmMain members that work out and set the printer multi-area switch, check and launch
 * CI3FX deposit and archive commands, run the config-file updater, react to a registered escape
 * window message, and handle the print-again, Chex login and Chex upload actions. The multi-area
 * path takes snapshots from FileConfig, sclsVXOpr and the active program, each under its own lock.
 * It combines the three results with AND and hands the outcome to the manual setter, which writes
 * sclsVXOpr.switch_print_bMultiAreaEn. CI3FXIFC_bActivateCmd runs a chain of checks, and any of
 * them can clear a single result flag; it then dispatches the command and shows a balloon tip on
 * failure. Most methods catch every exception and log it through DebugView, and the bool-returning
 * ones return false instead of throwing.
 */
using CI3CFL_Ifc;
using CI3FX_Ifc;
using PRIRENIX.Utils;
using PRIRENIX.Utils.CB_FillChqBackPrintLineH;
using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.VX;
using PRIRENIX.VX.OprS;
using DalriNia;
using static DalriNia.FileConfig;
using CI3RC;
using NLog;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using static CI3FX_Ifc.sclsCI3FX_Ifc;
using static PRIRENIX.VX.OprS.sclsVXOpr;
using static System.Windows.Forms.ComboBox;
using static System.Windows.Forms.ListView;
using System.IO.Ports;

namespace PRIRENIX
{
    /// <summary>
    /// Main CI3GS form.
    /// </summary>
    public partial class frmMain : Form
    {
        #region MainPrg "Complex setting" Set-Func (FileCfg/General/ActivePrg, DevNom/VM, VXOpr/Printer, Internal)

        // No Activate "Get-Func" (cughout the call stack), Used ("Read()") explicitly as needed only.

        /// <summary>
        /// Update CI3GS main variables when "Printer-Multi-Area-Switch" set\reseted
        /// (Gets connection-check ID from caller, in case called out from different threads).
        /// Note (!): Specifically written to be "NEW-THREAD-SAFE" call...
        /// Note: Doesn't use any "State" members!
        /// </summary>
        /// <param name="bCheckConnection">Incl\Excl connection check (true==Incl connection check, false==Excl connection-check).</param>
        private void SetVal_VXOpr_Switch_PrinterMultiAreaEn(bool bCheckConnection)
        {
            try
            {
                string sMsg;

                sMsg = "Start(Connection " + (bCheckConnection ? "Check" : "Ignore");
                sMsg += ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn), sMsg);

                bool bRetVal = true, bVXOpr_DeviceConnected; // Init to (true) to correctly swith to false on any early function-exit!

                // Set vars to false to avoid warning + a robust code...
                bool
                    bPrinterMultiAreaEnable_File = false, bPrinterMultiAreaEnable_VXOpr = false, bPrinterMultiAreaEnable_MainPrg = false, bPrinterMultiAreaEnable_Final = false
                ;

                ScannerTypes eScannerType;
                PrinterEnTypes ePrintEn;
                bool bPrinter, bPrintAGP, bPrintAGP14;
                PrinterHeadInsertedTypes eInsertMode;

                // When bCheckConnection is false, the device check is skipped and bRetVal stays
                // true, so the switch is recalculated from the current snapshots even with no
                // device; bVXOpr_DeviceConnected is then left unassigned, which compiles because
                // it is only read inside this block.
                if (bCheckConnection)
                {
                    #region Device Connection check

                    // The connection state is read under sclsVXOpr.lockGenAccess, the same lock
                    // taken below for the device-card values and by the manual setter when it
                    // writes the switch.
                    lock (sclsVXOpr.lockGenAccess)
                    {
                        bVXOpr_DeviceConnected = sclsVXOpr.bIsDeviceConnected();
                    }

                    if (!bVXOpr_DeviceConnected) // Disconnected...
                    {
                        // A disconnected device skips every later block, so
                        // switch_print_bMultiAreaEn keeps its previous value and the end message
                        // reports Bypassed rather than OFF.
                        bRetVal = false;
                    }

                    sMsg = "Device is ";
                    sMsg += bVXOpr_DeviceConnected ? "Connected." : "Disconnected...";
                    DebugView.Write(bRetVal ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn), sMsg);

                    #endregion
                }

                if (bRetVal) // Only if fatal issues not found...
                {
                    #region GET File-Configuration vars

                    // Both file values are copied into locals inside one lock so the scanner type
                    // and print enable are taken together; the test below then runs outside the
                    // lock.
                    lock (FileConfig.lockGenAccess) // OPT: To capture all relevant in one lock-group (with "issuing minimum locks").
                    {
                        eScannerType = FileConfig.cfg.val.General.eScannerType;
                        ePrintEn = FileConfig.cfg.val.Printer.eEnable;
                    }

                    // The file side allows multi-area only for a VisionNext scanner with any
                    // print-enable value other than off; e.g. VisionNext with printing off gives
                    // false, and any other scanner type gives false whatever the print setting.
                    bPrinterMultiAreaEnable_File = (eScannerType == ScannerTypes.VisionNext) && (ePrintEn != PrinterEnTypes.off);

                    sMsg = "Val(FileCfg) is \"" + bPrinterMultiAreaEnable_File.ToString();
                    sMsg += "\" - (ScannerType=\"" + eScannerType.ToString();
                    sMsg += "\" , PrintEn=\"" + ePrintEn.ToString() + ").";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn), sMsg);

                    #endregion
                }

                if (bRetVal) // Only if fatal issues not found...
                {
                    #region GET VX-Operator-Service vars

                    lock (sclsVXOpr.lockGenAccess) // OPT: To capture all relevant in one lock-group (with "issuing minimum locks").
                    {
                        // The four device values are copied together under one lock; only the
                        // first three feed the result, and the insert mode is written to the log
                        // only.
                        bPrinter = sclsVXOpr.sDeviceIdCard.Inkjet;
                        bPrintAGP = sclsVXOpr.sDeviceIdCard.InkjetMultiline;
                        bPrintAGP14 = sclsVXOpr.devfeatures_Printer_bMultiArea;
                        eInsertMode = sclsVXOpr.DevInfo_PrintedHeadInserted;
                    }

                    // All three device capabilities must be present; e.g. Inkjet and
                    // InkjetMultiline true but devfeatures_Printer_bMultiArea false gives false
                    // for the device side.
                    bPrinterMultiAreaEnable_VXOpr = bPrinter & bPrintAGP & bPrintAGP14;

                    sMsg = "Val(VXOpr) is \"" + bPrinterMultiAreaEnable_VXOpr.ToString();
                    sMsg += "\" - (Printer " + (bPrinter ? "ON" : "OFF");
                    sMsg += " , PrintAGP " + (bPrintAGP ? "ON" : "OFF");
                    sMsg += " , PrintAGP14 " + (bPrintAGP14 ? "ON" : "OFF");
                    sMsg += " , InsertMode=\"" + eInsertMode.ToString() + "\"[NotValid])."; // Printer's Insertion-Analyze is unreliable...
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn), sMsg);

                    #endregion
                }

                // The active program allows multi-area for any ePrintType whose enum name is not
                // exactly "Normal", compared as a string, so every other print type counts as
                // multi-area.
                if (bRetVal) // Only if fatal issues not found...
                {
                    #region GET Main-Program configuration vars

                    // No locks as data already stored locally.

                    bPrinterMultiAreaEnable_MainPrg = (m_OprPrg_eActivePrg.ePrintType.ToString() != "Normal");

                    sMsg = "Val(MainPrg) is \"" + bPrinterMultiAreaEnable_MainPrg.ToString();
                    sMsg += "\" - [Prg]PrintType=\"" + m_OprPrg_eActivePrg.ePrintType.ToString() + "\").";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn), sMsg);

                    #endregion
                }

                if (bRetVal) // Only if fatal issues not found...
                {
                    #region CALC final ("Switch_PrintMultiArea") var & Update...

                    // Worked example: File true (VisionNext, print on), VXOpr false (no multi-area
                    // feature) and MainPrg true give false, so the mode is switched OFF even
                    // though the program asks for it.
                    bPrinterMultiAreaEnable_Final = bPrinterMultiAreaEnable_File & bPrinterMultiAreaEnable_VXOpr & bPrinterMultiAreaEnable_MainPrg;

                    sMsg = "Printer Multi-Area Mode is " + (bPrinterMultiAreaEnable_Final ? "ON" : "OFF");
                    sMsg += " (FileCfg " + (bPrinterMultiAreaEnable_File ? "ON" : "OFF");
                    sMsg += " , VXOpr " + (bPrinterMultiAreaEnable_VXOpr ? "ON" : "OFF");
                    sMsg += " , MainPrg " + (bPrinterMultiAreaEnable_MainPrg ? "ON" : "OFF") + ").";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn), sMsg);

                    #endregion
                }

                if (bRetVal) // Only if fatal issues not found...
                {
                    // The computed value is written whether true or false, so a recalculation can
                    // turn the mode off as well as on.
                    SetVal_VXOpr_Switch_PrinterMultiAreaEn_Manual(bPrinterMultiAreaEnable_Final);
                }

                sMsg = "End (Printer Multi-Area Mode " + (bRetVal ? (bPrinterMultiAreaEnable_Final ? "ON" : "OFF") + ")." : "Bypassed)...");
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn), sMsg);
            }
            catch (Exception ex)
            {
                // An exception anywhere above is logged and swallowed; if it happens before the
                // manual setter is called, the shared switch keeps its earlier value.
                string sMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn), sMsg);
            }
        }

        /// <summary>
        /// Update CI3GS main variables when "Printer-Multi-Area-Switch" set\reseted (message-driven-core).
        /// Assuming called <see cref="SetVal_VXOpr_Switch_PrinterMultiAreaEn"></see> function already updated all relevant
        /// "Connection-Info" paramneters (plus a manual connection-check done out-of-scope).
        /// Note: Doesn't use any "State" members!
        /// </summary>
        /// <param name="bVal">Printer's MultiArea-Mode Val.</param>
        private void SetVal_VXOpr_Switch_PrinterMultiAreaEn_Manual(bool bVal)
        {
            try
            {
                string sMsg;

                sMsg = "Start(Val=\"" + bVal.ToString() + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn_Manual), sMsg);

                #region SET Main-Program "Proccessing - Multi-Area-Mode" var...

                // The setter stores the value as given and does no checks of its own, so a caller
                // that skips the calculating method decides the mode directly.
                lock (sclsVXOpr.lockGenAccess)
                {
                    sclsVXOpr.switch_print_bMultiAreaEn = bVal;
                }

                #endregion

                sMsg = "End(Printer's MultiArea-Mode " + (bVal ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                    nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn_Manual), sMsg);
            }
            catch (Exception ex)
            {
                // Failures are only logged; the caller gets no sign that the switch was not
                // written.
                string sMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    nameof(frmMain), nameof(SetVal_VXOpr_Switch_PrinterMultiAreaEn_Manual), sMsg);
            }
        }

        #endregion MainPrg MY-CALLS Set-Func (FileCfg/General/ActivePrg, DevNom/VM, VXOpr/Printer, Internal)

        #region CI3FX - MY-CALLS

        /// <summary>
        /// Call to CI3FX_Ifc functions from CI3GS main UI (old-style).
        /// </summary>
        private bool CI3FXIFC_bActivateCmd(CI3FX_Methode eCmd, bool CmdPar_bWait, bool CmdPar_bSA)
        {
            try
            {
                // sUserNotif holds the user text for the first failed check; each later check runs
                // only while bRetVal is still true, so that text is never overwritten.
                string sMsg, sCI3FX_PermitedBanks, sUserNotif = "";
                bool bRetVal = true, bCI3FX_Exist, bCI3FX_InitOK;

                bool bRtnRes = false; // Used for SYNC Functions

                CI3FXIFC_ResultType eResult = CI3FXIFC_ResultType.OK;

                sMsg = "Start(Cmd=\"" + eCmd.ToString();
                sMsg += ", Wait=" + CmdPar_bWait.ToString();
                sMsg += ", SA=" + CmdPar_bSA.ToString() + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FXIFC_bActivateCmd), sMsg);

                // The permitted-bank list is copied under the CI3RC lock and then passed unchanged
                // to whichever start command is dispatched below.
                lock (sclsCI3RC.m_lock_objGenAccess) // Availalbe Banks...
                {
                    sCI3FX_PermitedBanks = sclsCI3RC.RC_GSLicence_sInfo.strPermittedBanks;
                }

                lock (sclsCI3FX_Ifc.m_lockGenAccess) // IDEAL (+ available banks) check...
                {
                    bCI3FX_Exist = sclsCI3FX_Ifc.CI3FX_bExist; // Simple 0/1 for now...
                    bCI3FX_InitOK = sclsCI3FX_Ifc.CI3FX_bInitOK;
                }

                // First check: the interface must exist and be initialised, and the deposit app
                // must be enabled (m_DepositFile_iAppEn nonzero); any one of these failing stops
                // the command with the interface-fault notification.
                bRetVal = bCI3FX_Exist && bCI3FX_InitOK && (m_DepositFile_iAppEn != 0);

                if (!bRetVal) // Activa app not found, or init-ed Err...
                {
                    sUserNotif = "תקלה בממשק למערכת הפקדת הקבצים - לא מאופשר, לא קיים או לא מאותחל...";
                }

                sMsg = "\"CI3FX.dll\" ";
                sMsg += (m_DepositFile_iAppEn != 0) ? "Enabled, " : "Disabled, ";
                sMsg += bCI3FX_Exist ? "Exist, " : "Missing, ";
                sMsg += bCI3FX_InitOK ? "Init-OK" : "Init-Failure";
                sMsg += bRetVal ? "." : "...";
                DebugView.Write(bRetVal ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FXIFC_bActivateCmd), sMsg);

                if (bRetVal) // Ok to continue...
                {
                    // Second check: an active CI3FX thread means a deposit screen is already open,
                    // so no new command is started.
                    if (sclsCI3FX_Ifc.Threads_bAreActive(false)) // Thread already active state...
                    {
                        bRetVal = false;
                        sUserNotif = "יש לסגור תחילה מסך הפקדה פתוח\\פעיל...";
                    }

                    sMsg = bRetVal ? "Ready to activate Cmd." : "Cmd Already Active...";
                    DebugView.Write(bRetVal ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FXIFC_bActivateCmd), sMsg);
                }

                if (bRetVal) // Ok to continue...
                {
                    bool bWaitStopped = false;
                    // Third check: any pending deposit wait is stopped first, and bWaitStopped
                    // reports whether the wait actually ended.
                    eResult = sclsCI3FX_Ifc.eStopDepositWait(ref bWaitStopped);

                    // Results at or above ERR_Start are failures. Results from WRN_Start up to
                    // ERR_Start are only logged as warnings and do not fail the call.
                    if (eResult >= CI3FXIFC_ResultType.ERR_Start)
                    {
                        bRetVal = false;
                        sUserNotif = "שגיאה בעצירת המתנה לקובץ הפקדה..." + eResult.ToString();
                    }
                    else if (!bWaitStopped) // Wait-Mode is still active...
                    {
                        // A result below ERR_Start that leaves bWaitStopped false still blocks the
                        // command; e.g. a warning result with bWaitStopped true passes and is only
                        // logged as a warning.
                        bRetVal = false;
                        sUserNotif = "יש לסגור תחילה מסך הפקדה (אוטומטי) פתוח\\פעיל...";
                    }

                    sMsg = "\"StopDepositWait\" Res=" + eResult.ToString() + " , RtnRes=" + bWaitStopped.ToString();
                    DebugView.Write(((eResult < CI3FXIFC_ResultType.WRN_Start) && bWaitStopped) ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        nameof(frmMain), nameof(CI3FXIFC_bActivateCmd), sMsg);
                }

                if (bRetVal) // Ok to continue...
                {
                    switch (eCmd)
                    {
                        // The manual and the automatic scan-archive commands are both 012's StartArchive_ASync.
                        case CI3FX_Methode.StartArchive_ASync:
                        {
                            eResult = sclsCI3FX_Ifc.eStartArchive_ASync(true, sCI3FX_PermitedBanks);
                            break;
                        }
                        // The auto-run (silent-mode) deposit wait, restarted after each a-sync command and at the
                        // licence check, is the sync deposit start: an a-sync one would end in this event again.
                        case CI3FX_Methode.Silent:
                        case CI3FX_Methode.VALIDATE_DOC_ONLINE:
                        case CI3FX_Methode.StartDeposit:
                        {
                            // Only this synchronous start fills bRtnRes; for every other command
                            // it stays false, which is why the log marks it as valid for sync
                            // commands only.
                            eResult = sclsCI3FX_Ifc.eStartDeposit(ref bRtnRes, CmdPar_bWait, CmdPar_bSA, true, sCI3FX_PermitedBanks);
                            break;
                        }
                        case CI3FX_Methode.StartDeposit_ASync:
                        {
                            eResult = sclsCI3FX_Ifc.eStartDeposit_ASync(CmdPar_bWait, CmdPar_bSA, true, sCI3FX_PermitedBanks);
                            break;
                        }
                        case CI3FX_Methode.HISTORYSCANS_ASYNC:
                        {
                            // HISTORYSCANS_ASYNC dispatches nothing, so eResult keeps the
                            // StopDepositWait result, which is below ERR_Start at this point, and
                            // the method returns true.
                            break;
                        }
                        default:
                            // Any command not listed is answered with ERR_InputParams and goes
                            // through the same result check below.
                            eResult = CI3FXIFC_ResultType.ERR_InputParams;
                            break;
                    }

                    sMsg = "Cmd=\"" + eCmd.ToString() + "\" (Banks=\"" + sCI3FX_PermitedBanks + "\", Wait=" + CmdPar_bWait.ToString() + ", SA=" + CmdPar_bSA.ToString() + ") - ";
                    sMsg += "Res=" + eResult.ToString() + ", RtnRes(Valid Only for Sync-Cmds)=" + bRtnRes.ToString() + ".";

                    DebugView.Write((eResult < CI3FXIFC_ResultType.WRN_Start) ? (DebugView.MsgTypes.InfoEx) : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        nameof(frmMain), nameof(CI3FXIFC_bActivateCmd), sMsg);

                    // Fourth check: the dispatch result decides failure; ERR_Threads_AlreadyActive
                    // reuses the close-the-open-screen text from the second check, and other
                    // errors append the result name to the notification.
                    if (eResult >= CI3FXIFC_ResultType.ERR_Start)
                    {
                        bRetVal = false;
                        sUserNotif = (eResult == CI3FXIFC_ResultType.ERR_Threads_AlreadyActive) ? "יש לסגור תחילה מסך הפקדה פתוח\\פעיל..." :
                            "שגיאה בפתיחת מסך הפקדה..." + eResult.ToString();
                    }
                }

                if (!bRetVal) // Notify user on error...
                {
                    sMsg = "User Notification (On Error): \"" + sUserNotif + "\".";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FXIFC_bActivateCmd), sMsg);
                    // The failure notice appears as a balloon tip on ntfMain with a 300 ms timeout
                    // request; only failures notify the user, and a successful command shows
                    // nothing.
                    ntfMain.BalloonTipText = sUserNotif; ntfMain.ShowBalloonTip(300);
                }

                sMsg = "End(";
                sMsg += bRetVal ? "OK) - " : "Error)...";
                sMsg += "Res=" + eResult.ToString();

                DebugView.Write((bRetVal && (eResult < CI3FXIFC_ResultType.WRN_Start)) ? (DebugView.MsgTypes.Info) : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                    nameof(frmMain), nameof(CI3FXIFC_bActivateCmd), sMsg);
                // Results between WRN_Start and ERR_Start still return true; only the log level
                // marks them as warnings.
                return bRetVal;
            }
            catch (Exception ex)
            {
                string sMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FXIFC_bActivateCmd), sMsg);
                // An exception returns false without a balloon tip, unlike the failures caught by
                // the checks above.
                return false;
            }
        }

        /// <summary>
        /// Run the CI3FX updater app to update the main config file.
        /// </summary>
        /// <returns>True if succeeded, false on failure.</returns>
        private bool CI3FX_bUpdateMainCfgFile()
        {
            try
            {
                bool bRetVal = true, bApp_Exist, bCfg_Exist, bCfgUpdt_Exist;
                // File.Exists resolves these relative paths against the process's current
                // directory, which is not necessarily the executable's folder.
                string sApp = c_CI3FX_MainConfigFileUpdate_AppName, sCfg = ".\\CI3GS_Config.xml", sCfgUpdate = c_CI3FX_MainConfigFileUpdate_CfgName;

                string sMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FX_bUpdateMainCfgFile), sMsg);

                // Each flag is false for a blank name as well as for a missing file, and all three
                // must be true before the updater is run.
                bApp_Exist = !string.IsNullOrWhiteSpace(sApp) && File.Exists(sApp) ? true : false;
                bCfg_Exist = !string.IsNullOrWhiteSpace(sCfg) && File.Exists(sCfg) ? true : false;
                bCfgUpdt_Exist = !string.IsNullOrWhiteSpace(sCfgUpdate) && File.Exists(sCfgUpdate) ? true : false;

                bRetVal = bApp_Exist && bCfg_Exist && bCfgUpdt_Exist;

                if (!bRetVal)
                {
                    // The warning names only the missing files; e.g. with only the update config
                    // absent it reads File missing - [CfgUpdt: "..."].
                    sMsg = "File missing - ";

                    if (!bApp_Exist)
                    {
                        sMsg += "[App: \"" + sApp + "\"]. ";
                    }

                    if (!bCfg_Exist)
                    {
                        sMsg += "[Cfg: \"" + sCfg + "\"]. ";
                    }

                    if (!bCfgUpdt_Exist)
                    {
                        sMsg += "[CfgUpdt: \"" + sCfgUpdate + "\"]. ";
                    }

                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FX_bUpdateMainCfgFile), sMsg);
                }

                if (bRetVal) // Ok to continue...
                {
                    // Starts the updater with no arguments and waits up to 7000 ms (7 seconds); on
                    // timeout WaitForExit returns false and the updater is left running, while an
                    // exit within the limit counts as success whatever its exit code.
                    bRetVal = Process.Start(sApp).WaitForExit(7000);

                    if (!bRetVal) // Updater Timeout-ed...
                    {
                        sMsg = "App \"" + sApp + "\" didn't finish executing...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FX_bUpdateMainCfgFile), sMsg);
                    }
                }

                sMsg = "End(";
                sMsg += bRetVal ? "OK)." : "Error)...";

                DebugView.Write(bRetVal ? (DebugView.MsgTypes.Info) : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FX_bUpdateMainCfgFile), sMsg);
                return bRetVal;
            }
            catch (Exception ex)
            {
                string sMsg = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(CI3FX_bUpdateMainCfgFile), sMsg);
                return false;
            }
        }
        #endregion CI3FX - MY-CALLS

        #region Main-Form Base (non-designer)
        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            try
            {
                // Registered window messages use ids 0xC000 to 0xFFFF, so the range check keeps an
                // unregistered or zero m_WinMsgId_iEscapeReq from matching ordinary system
                // messages.
                if (m_WinMsgId_iEscapeReq >= 0xC000 && m_WinMsgId_iEscapeReq <= 0xFFFF
                    && msg.Msg == m_WinMsgId_iEscapeReq)
                {
                    // X8 writes the id as eight hex digits, e.g. 0xC0A1 is logged as 0x0000C0A1.
                    String sMsg = "CI3GS Escape-Request (0x" + m_WinMsgId_iEscapeReq.ToString("X8") + "): Start.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, nameof(frmMain), nameof(WndProc), sMsg);

                    // The escape request is handled by clicking the Eject menu item in code, so it
                    // runs the same handler as a user's click.
                    this.tsmEject.PerformClick();
                }

                // Every message, the escape one included, goes on to the base form handler, so
                // normal window processing continues.
                base.WndProc(ref msg);
            }
            catch (Exception ex)
            {
                String sMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, nameof(frmMain), nameof(WndProc), sMsg);
            }
        }

        // Main form "Main Print Again" button pressed...
        private void toolStripMenuPrintAgainItem_Click(object sender, EventArgs e)
        {
            // The click does anything only when smart printing is enabled in the file
            // configuration.
            if (FileConfig.cfg.val.Printer.bEnableSmart == true)
            {
                // The saved text is put back on the clipboard once and then cleared, so a second
                // click does nothing until text is saved again; Clipboard.SetText needs an STA
                // thread, which a menu click handler runs on.
                if (!string.IsNullOrEmpty(sclsCBFillChqBackPrintLineH.s_savedClipboardText))
                {
                    Clipboard.SetText(sclsCBFillChqBackPrintLineH.s_savedClipboardText);
                    sclsCBFillChqBackPrintLineH.s_savedClipboardText = string.Empty;
                }
            }
        }

        private void connect2ChexMenuItem_Click(object sender, EventArgs e)
        {
            // One ChexAuthHandler is shared by all the dialogs so each step builds on the previous
            // one; a step that is cancelled or leaves Succeded false ends the whole chain without
            // a message.
            ChexAuthHandler chexAuthHandler = new ChexAuthHandler();
            ChexAuthForm chexAuthForm = new ChexAuthForm(chexAuthHandler);
            if(chexAuthForm.ShowDialog() != DialogResult.OK || !chexAuthHandler.Succeded)
            {
                return;
            }

            OTPForm OTPFrom = new OTPForm(chexAuthHandler);
            if (OTPFrom.ShowDialog() != DialogResult.OK || !chexAuthHandler.Succeded)
            {
                return;
            }

            ChexWorkspaceChoseForm ChexWorkspace = new ChexWorkspaceChoseForm(chexAuthHandler);
            if (DialogResult.OK != ChexWorkspace.ShowDialog() || !chexAuthHandler.Succeded)
            {
                return;
            }

            // The success dialog appears only after the login, OTP and workspace dialogs have all
            // returned OK with Succeded true.
            ChexAuthSuccessForm chexAuthSuccessForm = new ChexAuthSuccessForm();
            chexAuthSuccessForm.ShowDialog();
        }
        private void uploadToChex(ChequeArchive.ChequeDetailsType cheque)
        {
            // Each numeric cheque field goes through long.Parse, which throws on an empty or
            // non-numeric string or on a value beyond long range; this method has no catch, so
            // such input aborts the upload and the exception reaches the caller.
            ZalleRo.InputCheckData checkData = new ZalleRo.InputCheckData();
            checkData.AccountNumber = long.Parse(cheque.strAccount);
            checkData.BankNumber = long.Parse(cheque.strBankNo);
            checkData.BranchNumber = long.Parse(cheque.strBranchNo_Short);
            checkData.OperationCode = long.Parse(cheque.strActionCode);
            checkData.Amount = (decimal)cheque.dAmount;
            checkData.CheckNumber = long.Parse(cheque.strChequeNo);
            checkData.Date = cheque.ePaymentDate;

            // The deposit client is built from the configuration returned by
            // ZalleRo.Configuration.reloadConfiguration for CI3GS_config.xml, which is called
            // again on every upload.
            ZalleRo.ChexDeposit chexDeposit = new ZalleRo.ChexDeposit(ZalleRo.Configuration.reloadConfiguration("CI3GS_config.xml"));
            // A cheque for which getCheckByMicr returns true is not uploaded again; otherwise its
            // images are fetched and it is sent as a one-item list through
            // createTransactionChecks.
            if (!chexDeposit.getCheckByMicr(checkData))
            {
                if (checkData.fetchImages())
                {
                    List<ZalleRo.InputCheckData> inputCheckDataList = new List<ZalleRo.InputCheckData>();
                    inputCheckDataList.Add(checkData);
                    if (!chexDeposit.createTransactionChecks(inputCheckDataList))
                    {
                        // Failures here go only to the ZalleRo logger; the method returns nothing
                        // to its caller.
                        ZalleRo.ZalleRoAPI.s_logger.Error("uploadToChex - createTransactionChecks failed");
                    }
                }
                else
                    ZalleRo.ZalleRoAPI.s_logger.Error("uploadToChex - fetchImages failed");
            }
            else
                ZalleRo.ZalleRoAPI.s_logger.Error("uploadToChex cancelled - check data already exists");
        }

        // Dispose(bool) stands in frmMain.InitializeComponent.cs (the designer part), with the same body.
        #endregion Main-Form Base (non-designer)
    }
}
