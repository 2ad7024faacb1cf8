/*
 * Sets up the main form's optional deposit-file, CFL and cloud integrations at startup, refreshes
 * the archive menu items, and handles operator-program selection from the menu. Each InitVars
 * method reads a form setting (m_DepositFile_iAppEn, m_CFL_iEn or the m_Cloud_FileSave_* values).
 * It reads or writes static state in an interface class under that class's lock object, logs Start
 * and End entries to DebugView, and returns a bool instead of letting an exception escape.
 * InitVars_CI3FX_IFC can clear m_DepositFile_iAppEn, so code that reads the field afterwards sees
 * the final decision. The program-menu handler stops feeding, marks the chosen item, activates the
 * program and restarts feeding, while OprPrgs_bDisplayActivePrg shows a given program id in the
 * combo box or the menu.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.IO;
using ZalleRo;

namespace PRIRENIX
{
    public partial class frmMain : Form
    {
        #region "Init & Dispose Sub-Functions"

        #region "InitVars Functions"

        // #--->REF#06
        private bool InitVars_CI3FX_IFC()
        {
            // Any exception in the steps below is logged as Error and turns into a false result;
            // m_DepositFile_iAppEn keeps whatever value it had reached, and the menu step may not
            // run.
            try
            {
                string strLogInfoMessage;

                strLogInfoMessage = "Start(DepositFileApp ";
                // Any nonzero value counts as enabled here, so a setting of 2 logs "Enabled" just
                // like 1.
                strLogInfoMessage += ((m_DepositFile_iAppEn != 0) ? "Enabled)." : "Disabled).");
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_CI3FX_IFC", strLogInfoMessage);

                // 0. Vars
                bool bTmpResult = true;
                // bAppEn_OutIFC gates steps 2 to 4, and each step runs only while it is still
                // true. Only steps 1 and 2 lower it. A failed API_eInit in step 3 clears
                // m_DepositFile_iAppEn but leaves this flag true, so step 4 still checks the file
                // lists.
                bool bAppEn_OutIFC, bAppEn_OutIFC_Local, bApp_InInFilesExist, bApp_OutOutFilesExist;
                CI3FX_Ifc.sclsCI3FX_Ifc.CI3FXIFC_ResultType eAppDLL_Result;

                bAppEn_OutIFC = false;
                bAppEn_OutIFC_Local = false;
                bApp_InInFilesExist = false;
                bApp_OutOutFilesExist = false;
                eAppDLL_Result = CI3FX_Ifc.sclsCI3FX_Ifc.CI3FXIFC_ResultType.OK;

                // 1. Check "CI3GS" App already running - Prevent Another FileWatcher etc
                // Preserve initial value into local copy
                if (this.bIsAppAlreadyRunning())
                {
                    // Clearing the field disables deposit-file mode for the rest of the form, but
                    // bTmpResult is not lowered, so a second running instance still gets a true
                    // result from this method.
                    m_DepositFile_iAppEn = 0;
                    strLogInfoMessage = "\"CI3GS\" App Already Active - Prevent accesing \"CI3FX.dll\"";
                    PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                            "frmMain", "InitVars_CI3FX_IFC", strLogInfoMessage);
                }
                // The gate comes from the possibly just-cleared field, so a running instance skips
                // every step after this one.
                bAppEn_OutIFC = (m_DepositFile_iAppEn != 0) ? true : false;

                // 2. Check "CI3FX.dll" existance if required (InIFC and DepositFileApp both required)
                if (bAppEn_OutIFC)
                {
                    // The static flag is copied into a local while holding the shared lock, and
                    // the lock is released before any logging or DLL call is made.
                    lock(CI3FX_Ifc.sclsCI3FX_Ifc.m_lockGenAccess)
                    {
                        bAppEn_OutIFC_Local = CI3FX_Ifc.sclsCI3FX_Ifc.CI3FX_bExist;
                    }

                    bAppEn_OutIFC = bAppEn_OutIFC_Local;
                    // A missing DLL disables the mode but is not an error: bTmpResult stays true.
                    if (bAppEn_OutIFC == false)
                    {
                        m_DepositFile_iAppEn = 0;
                        strLogInfoMessage = "\"CI3FX\" App Disabled...[No Opr-DLL]...";
                        PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "frmMain", "InitVars_CI3FX_IFC", strLogInfoMessage);
                    }
                }

                // 3. Init "CI3FX.dll" if required (InIFC and DepositFileApp both required)
                if (bAppEn_OutIFC)
                {
                    lock(CI3FX_Ifc.sclsCI3FX_Ifc.m_lockGenAccess)
                    {
                        bAppEn_OutIFC_Local = CI3FX_Ifc.sclsCI3FX_Ifc.CI3FX_bInitOK;
                    }

                    // When CI3FX_bInitOK is already set, for example by an earlier run of this
                    // method, API_eInit is not called again and only a warning is logged.
                    if (bAppEn_OutIFC_Local == false)
                    {
                        // 3.1 Actual API_Init()
                        bool bRtnResult = false;
                        // API_eInit is called without holding m_lockGenAccess. It gets the licence
                        // id and both serial numbers from the raw licence record in CI3RC and
                        // reports a second result through bRtnResult.
                        eAppDLL_Result = CI3FX_Ifc.sclsCI3FX_Ifc.API_eInit(
                            ref bRtnResult,
                            CI3RC.sclsCI3RC.RC_GSLicence_sInfoRaw.id,
                            CI3RC.sclsCI3RC.RC_GSLicence_sInfoRaw.hw_serial_number,
                            CI3RC.sclsCI3RC.RC_GSLicence_sInfoRaw.sw_serial_number);

                        strLogInfoMessage = "CI3FX-API_Init Res(" + eAppDLL_Result.ToString() + ")-RtnRes(" + bRtnResult.ToString() + ").";
                        // Warning is chosen when the result code is at or past WRN_Start in the
                        // enum's order, or when bRtnResult is false; otherwise Info. These two
                        // values affect only the log level, not the outcome.
                        PRIRENIX.Utils.DebugViewer.DebugView.Write(((eAppDLL_Result >= CI3FX_Ifc.sclsCI3FX_Ifc.CI3FXIFC_ResultType.WRN_Start) || (bRtnResult == false)) ? Utils.DebugViewer.DebugView.MsgTypes.Warning : Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "frmMain", "InitVars_CI3FX_IFC", strLogInfoMessage);

                        // 3.2 Check if "CI3FX-API_Init" is really OK
                        lock(CI3FX_Ifc.sclsCI3FX_Ifc.m_lockGenAccess)
                        {
                            // Whether init succeeded is decided only by re-reading CI3FX_bInitOK
                            // after the call, not by eAppDLL_Result or bRtnResult.
                            bAppEn_OutIFC_Local = CI3FX_Ifc.sclsCI3FX_Ifc.CI3FX_bInitOK;
                        }

                        // 3.3 If yes , Ret OK from DepositFileApp-Init()
                        if (bAppEn_OutIFC_Local == false)
                        {
                            // A failed init is one of only two paths that make the method return
                            // false; the other is step 4.3.
                            bTmpResult = false;
                            m_DepositFile_iAppEn = 0;
                            strLogInfoMessage = "\"CI3FX\" App Disabled...[API_Init() Failure]...";
                            PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    "frmMain", "InitVars_CI3FX_IFC", strLogInfoMessage);
                        }
                    }
                    else
                    {
                        strLogInfoMessage = "CI3FX-API_Init Already active - Skipping another API_Init()...";
                        PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "frmMain", "InitVars_CI3FX_IFC", strLogInfoMessage);
                    }
                }

                // 4. Check IN-IFCFiles existance & OUT-IFCFiles existance if required (InIFC and DepositFileApp both required))
                if (bAppEn_OutIFC)
                {
                    // 4.1 Read Config file
                    lock(DalriNia.FileConfig.lockGenAccess)
                    {
                        // Both lists are read in one FileConfig lock so they come from the same
                        // configuration state; a null list and an empty list both count as
                        // missing.
                        bApp_InInFilesExist = (DalriNia.FileConfig.cfg.val.IOFiles.Files_IN != null && DalriNia.FileConfig.cfg.val.IOFiles.Files_IN.Count > 0) ? true : false;
                        bApp_OutOutFilesExist = (DalriNia.FileConfig.cfg.val.IOFiles.Files_OUT != null && DalriNia.FileConfig.cfg.val.IOFiles.Files_OUT.Count > 0) ? true : false;
                    }

                    // 4.2 LOG
                    strLogInfoMessage = "Deposit-Files Existance: IN-Files ";
                    // The log text for both lists is built before the decision, so it shows each
                    // list's state even when the mode stays enabled.
                    strLogInfoMessage += (bApp_InInFilesExist) ? "Exist " : "Missing... ";
                    strLogInfoMessage += ", OUT-Files ";
                    strLogInfoMessage += (bApp_OutOutFilesExist) ? "Exist." : "Missing...";
                    PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                            "frmMain", "InitVars_CI3FX_IFC", strLogInfoMessage);

                    // 4.3 Check InFile and OutFile existance
                    if ((bApp_InInFilesExist == false) && (bApp_OutOutFilesExist == false))
                    {
                        // The mode is dropped only when both lists are missing. With IN files
                        // present and OUT files missing, for example, it stays enabled and the
                        // result stays true.
                        bTmpResult = false;
                        m_DepositFile_iAppEn = 0;
                        strLogInfoMessage = "\"CI3FX\" App Disabled...[No InFiles & OUTFiles in \"CI3GS_Config.xml\"]...";
                        PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "frmMain", "InitVars_CI3FX_IFC", strLogInfoMessage);
                    }
                }

                // 5. Set DepositFileApp menus
                this.tsmCreateDepositFile.Enabled = false;
                // These assignments do not depend on bTmpResult or m_DepositFile_iAppEn, so all
                // three deposit items start disabled whatever the outcome of steps 1 to 4.
                this.tsmArchiveDepositOpen.Enabled = false;
                this.tsmChqDeposit_StandAlone.Enabled = false;

                strLogInfoMessage = "End(";
                strLogInfoMessage += (bTmpResult) ? "OK)." : "Error)...";
                // The final state comes from the field itself, so it reflects a clearing in step
                // 1, 2, 3.3 or 4.3.
                strLogInfoMessage += (m_DepositFile_iAppEn != 0) ? "[DepositFileApp Enabled]." : "[DepositFileApp Disabled].";
                PRIRENIX.Utils.DebugViewer.DebugView.Write((bTmpResult) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_CI3FX_IFC", strLogInfoMessage);

                return bTmpResult;
            }
            catch (Exception eFatalErr)
            {
                string strFatalLogInfoMessage = "Fatal error..." + eFatalErr.Message;
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_CI3FX_IFC", strFatalLogInfoMessage);
                // On an exception the caller gets false, even if the DLL init had already
                // succeeded.
                return false;
            }
        }

        // #--->REF#09
        private bool InitVars_CI3CFL_IFC()
        {
            try
            {
                string strLogInfoMessage;

                // CFL counts as enabled only when m_CFL_iEn is exactly 1; any other value, such as
                // 2, counts as disabled, unlike the nonzero test used for deposit files.
                strLogInfoMessage = "Start(CFL-Mode " + ((this.m_CFL_iEn == 1) ? "Enabled" : "Disabled") + ").";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_CI3CFL_IFC", strLogInfoMessage);

                // 0. Vars
                bool bTmpResult = true;
                CI3CFL_Ifc.sclsCI3CFL_Ifc.CI3CFLIFC_ResultType eAppDLL_Result;

                // 1. Disconnect
                eAppDLL_Result = CI3CFL_Ifc.sclsCI3CFL_Ifc.eDisconnect();
                // eDisconnect is called on every run, whether CFL is enabled or not. The result is
                // judged by its numeric code: below 2000 the text says OK.
                strLogInfoMessage = "CFL-Disconnect " + (((int)eAppDLL_Result < 2000) ? "OK. " : "Failure...");
                strLogInfoMessage += "(Res=" + eAppDLL_Result.ToString() + ").";
                // The log level uses a lower limit than the text: InfoEx only below 1000,
                // otherwise Warning. A code of 1500, for example, logs "OK" at Warning level.
                PRIRENIX.Utils.DebugViewer.DebugView.Write(((int)eAppDLL_Result < 1000) ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_CI3CFL_IFC", strLogInfoMessage);


                // 2. Set CFL Operation Mode menus
                this.tsmSetOprMode_CFL.Text = c_CI3CFL_MenuItemText_OprStart;
                // The item text is reset to the start label on every run, and the item and its
                // separator are shown and enabled only when m_CFL_iEn equals 1.
                this.tsmSetOprMode_CFL.Enabled = (this.m_CFL_iEn == 1) ? true : false;
                this.tsmSetOprMode_CFL.Visible = (this.m_CFL_iEn == 1) ? true : false;
                this.tsmSetOprMode_CFL_Separator.Visible = (this.m_CFL_iEn == 1) ? true : false;



                // The End text is built from bTmpResult and m_CFL_iEn, and neither changes after
                // the start of the method.
                strLogInfoMessage = "End(" + ((bTmpResult) ? "OK)." : "Error)...");
                strLogInfoMessage += "[CFL " + ((this.m_CFL_iEn == 1) ? "Enabled" : "Disabled") + "].";
                PRIRENIX.Utils.DebugViewer.DebugView.Write((bTmpResult) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_CI3CFL_IFC", strLogInfoMessage);

                // bTmpResult is never lowered in this method, so it returns true unless an
                // exception reaches the catch, which returns false.
                return bTmpResult;
            }
            catch (Exception eFatalErr)
            {
                string strFatalLogInfoMessage = "Fatal error..." + eFatalErr.Message;
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_CI3CFL_IFC", strFatalLogInfoMessage);
                return false;
            }
        }

        // #--->REF#04
        private bool InitVars_Cloud()
        {
            // The result is set on both the success path and the catch path, so the single return
            // at the end always has a value.
            bool bCloudFunctionsRslt;
            string strLogInfoMessage;

            try
            {
                strLogInfoMessage = "Start.";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_Cloud", strLogInfoMessage);

                // 1. Set local copy from local configuration init value - To be used by static members
                bool bPostFile_bEn = (this.m_Cloud_FileSave_iEn == 0) ? false : true;
                // All four values are written inside one GSCloudUtils lock, so a reader that takes
                // the same lock sees either the old set or the new set, never a mix.
                lock(PRIRENIX.Utils.Cloud.GSCloudUtils.m_lock_objGenAccess)
                {
                    PRIRENIX.Utils.Cloud.GSCloudUtils.PostFile_bEn = bPostFile_bEn;
                    PRIRENIX.Utils.Cloud.GSCloudUtils.PostFile_iTimeoutMs = m_Cloud_FileSave_iTimeoutMs;
                    PRIRENIX.Utils.Cloud.GSCloudUtils.PostFile_iNofAttempts = m_Cloud_FileSave_iNofAttempts;
                    PRIRENIX.Utils.Cloud.GSCloudUtils.PostFile_iDelayBetweenAttemptsMs = m_Cloud_FileSave_iDelayBetweenAttemptsMs;
                }

                strLogInfoMessage = "Cloud-Utils Props: PostFile " + (bPostFile_bEn ? "Enabled" : "Disabled");
                // The "n0" format gives a whole number with group separators, so 30000 logs as
                // 30,000 (the separator depends on the current culture).
                strLogInfoMessage += ", TO=" + m_Cloud_FileSave_iTimeoutMs.ToString("n0") + "mSec";
                strLogInfoMessage += ", NofAttempts=" + m_Cloud_FileSave_iNofAttempts.ToString();
                strLogInfoMessage += ", DelayBetweenAttempts=" + m_Cloud_FileSave_iDelayBetweenAttemptsMs.ToString("n0") + " mSec.";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_Cloud", strLogInfoMessage);

                strLogInfoMessage = "End.";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_Cloud", strLogInfoMessage);

                // The result becomes true only after both log writes succeed; an exception thrown
                // by either one makes the method return false.
                bCloudFunctionsRslt = true;
            }
            catch (Exception e1)
            {
                string strLogInfoMessage2 = "Fatal error..." + e1.Message;
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "InitVars_Cloud", strLogInfoMessage2);
                bCloudFunctionsRslt = false;
            }

            // Only the values are copied; no connection or post is tried here, so true means the
            // settings were stored.
            return bCloudFunctionsRslt;
        }

        #endregion "InitVars Functions"

        #region "Other Init Functions"

        #region "MenuItem Init Funcs()"

        /// <summary>
        /// Wraps SetDlgView_MenuItem_Archive with Start and End logging; any exception is logged as
        /// Error and not rethrown, so the caller gets no failure signal.
        /// </summary>
        private void SetDlgView()
        {
            try
            {
                string strLogInfoMessage = "Start.";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "SetDlgView", strLogInfoMessage);


                // Runs the archive-item refresh, which is the only view update this method makes.
                this.SetDlgView_MenuItem_Archive();

                strLogInfoMessage = "End.";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "SetDlgView", strLogInfoMessage);
            }
            catch (Exception e1)
            {
                string strLogInfoMessage2 = "Fatal error..." + e1.Message;
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "SetDlgView", strLogInfoMessage2);
            }
        }

        /// <summary>
        /// Sets enable state and tooltip for the two archive Open items. tsmArchiveOpen uses the
        /// Archive section of FileConfig. tsmArchiveDepositOpen uses the IOFiles ArchivePath from
        /// ZalleRo. Errors are logged without being rethrown.
        /// </summary>
        private void SetDlgView_MenuItem_Archive()
        {
            try
            {
                string strLog;

                strLog = "Start.";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "SetDlgView_MenuItem_Archive", strLog);

                // Vars
                bool bEnable, bDisplay, bPathExist, bPathEmpty, bIsCloudPath;
                string strArchivePath, strArchivePath_ToolTip;

                // The defaults leave the item disabled with an empty tooltip if a later step is
                // skipped.
                bEnable = false;
                bDisplay = false;
                bPathExist = false;
                bPathEmpty = false;
                bIsCloudPath = false;
                strArchivePath = "";
                strArchivePath_ToolTip = "";

                // Get Configuration Params
                lock (DalriNia.FileConfig.lockGenAccess)
                {
                    // The enable flag and the path are read together under the FileConfig lock so
                    // they match each other.
                    bEnable = DalriNia.FileConfig.cfg.val.Archive.bEnable;
                    strArchivePath = DalriNia.FileConfig.cfg.val.Archive.strPath;
                }
                // The cloud test runs before any disk access, so a cloud path is never passed to
                // Directory.Exists.
                bIsCloudPath = PRIRENIX.Utils.Cloud.GSCloudUtils.bIsPathCloud(strArchivePath);

                // Null, empty and whitespace-only paths all count as empty.
                bPathEmpty = String.IsNullOrWhiteSpace(strArchivePath);
                // Directory.Exists runs only for an enabled, non-empty, non-cloud path, and it
                // returns false rather than throwing for a path it cannot reach or parse.
                bPathExist = ((bEnable == true) && (bPathEmpty == false) && (bIsCloudPath == false))
                    ? System.IO.Directory.Exists(strArchivePath)
                    : false;

                // tsmArchiveOpen Enabled Decision
                bDisplay = (bEnable && bPathExist);
                // The item is enabled only for an enabled archive whose local folder exists.
                tsmArchiveOpen.Enabled = bDisplay;

                // ToolTip for tsmArchiveOpen (has a path)
                if(bDisplay)
                {
                    // The branches below are tested in order: disabled, then cloud, then missing.
                    // For example, an enabled archive with an empty path is not cloud and has
                    // bPathExist false, so it gets the "missing" text followed by an empty path.
                    strArchivePath_ToolTip = strArchivePath;
                }
                else
                {
                    if(bEnable == false)
                    {
                        strArchivePath_ToolTip = "ארכיון כבוי...";
                    }
                    else
                    {
                        if(bIsCloudPath == true)
                        {
                            strArchivePath_ToolTip = "ארכיון בענן - " + strArchivePath;
                        }
                        else
                        {
                            if (bPathExist == false)
                            {
                                strArchivePath_ToolTip = "ארכיון חסר - " + strArchivePath;
                            }
                            else
                            {
                                strArchivePath_ToolTip = "";
                            }
                        }
                    }
                }
                // Item tooltips in cmsMain appear only while ShowItemToolTips is true, so it is
                // set here before the item's tooltip values.
                this.cmsMain.ShowItemToolTips = true;
                // AutoToolTip follows the archive enable flag, while the text chosen above is
                // assigned whatever that flag is.
                tsmArchiveOpen.AutoToolTip = bEnable;
                tsmArchiveOpen.ToolTipText = strArchivePath_ToolTip;



                #region "REF-1099 - S1-5 (Deposit Archive Folder).cs"

                // This second archive item is driven by a separate load of CI3GS_config.xml
                // through ZalleRo. It does not use the archive settings read above.
                ZalleRo.Configuration conf = ZalleRo.Configuration.loadConfiguration("CI3GS_config.xml");
                // If loading returns null, tsmArchiveDepositOpen keeps whatever Enabled state and
                // tooltip it already had.
                if (conf != null)
                {
                    // The item is changed only when NonEmpty() is true for ArchivePath; otherwise
                    // it also keeps its earlier state.
                    if (conf.m_sw.m_ioFiles.ArchivePath.NonEmpty())
                    {
                        // There is no cloud test for this path; any non-empty value goes straight
                        // to DirectoryInfo.Exists.
                        DirectoryInfo di = new DirectoryInfo(conf.m_sw.m_ioFiles.ArchivePath);
                        if (!di.Exists)
                        {
                            tsmArchiveDepositOpen.Enabled = false;
                            tsmArchiveDepositOpen.ToolTipText = conf.m_sw.m_ioFiles.ArchivePath + " - ארכיון חסר";
                        }
                        else
                        {
                            // If this runs after InitVars_CI3FX_IFC, this line re-enables an item
                            // that method disabled, so the order of the two calls decides the
                            // final state.
                            tsmArchiveDepositOpen.Enabled = true;
                            tsmArchiveDepositOpen.ToolTipText = conf.m_sw.m_ioFiles.ArchivePath;
                        }
                        // AutoToolTip is turned off for this item in both branches, so it shows
                        // the tooltip text assigned just above.
                        tsmArchiveDepositOpen.AutoToolTip = false;
                    }
                }

                #endregion "REF-1099 - S1-5 (Deposit Archive Folder).cs"

                // Log
                strLog = "Archive " + ((bEnable) ? "ON" : "OFF") + " (\"" + strArchivePath + "\") - Path ";
                // The log records each input to the decision (enable, empty, cloud, exists) so a
                // disabled item can be traced to its cause.
                strLog += (bPathEmpty) ? "Empty" : "NonEmpty";
                strLog += ", " + ((bIsCloudPath) ? "Cloud" : "NonCloud");
                strLog += ", Path " + ((bPathExist) ? "Exist" : "Missing");
                strLog += " - Display " + ((bDisplay) ? "ON" : "OFF") + ".";
                strLog += "\r\nToolTip Text = \"" + strArchivePath_ToolTip + "\".";
                // The entry is logged as a Warning whenever the first archive item is not enabled,
                // including when the archive is simply turned off.
                PRIRENIX.Utils.DebugViewer.DebugView.Write((bDisplay) ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "SetDlgView_MenuItem_Archive", strLog);

                strLog = "End.";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "SetDlgView_MenuItem_Archive", strLog);
            }
            catch (Exception e1)
            {
                string strLog2 = "Fatal error..." + e1.Message;
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "SetDlgView_MenuItem_Archive", strLog2);
            }
        }

        #endregion "MenuItem Init Funcs()"

        #endregion "Other Init Functions"

        #endregion "Init & Dispose Sub-Functions"



        #region "Operator Programs "

        // Handler for the operator-program menu items:
        // Stop feeding, activate the selected program, restart feeding
        private void tsmiPrg_Click(object sender, EventArgs e)
        {
            // Feeding is stopped first. An exception after that point reaches the catch and skips
            // the restart, so feeding then stays stopped.
            try
            {
                string tmpString;
                tmpString = "Start.";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "tsmiPrg_Click", tmpString);

                // #--->REF#20
                SMH_bDoCmd_StopFeeding();

                // 1. Set/Reset selection check-mark
                var senderMenu = (ToolStripMenuItem)sender;
                // Every drop-down entry is cast to ToolStripMenuItem, so the list must hold only
                // menu items; any other item type throws, and the catch below handles it.
                foreach (var dropDownMenuItem in tsmPrograms.DropDownItems)
                {
                    ((ToolStripMenuItem)dropDownMenuItem).CheckState = CheckState.Unchecked;
                }
                // The check mark and the menu title change before the program is validated, so
                // they stay on the chosen item even when activation fails.
                senderMenu.CheckState = CheckState.Checked;
                tsmPrograms.Text = "תוכניות (" + senderMenu.Text + ")";

                // 2. Local vars
                bool bTmpResult;
                string strReqPrgID;

                bTmpResult = true;
                strReqPrgID = "";

                // 3. Do Op-Program Change
                strReqPrgID = senderMenu.Text;
                bTmpResult = OprPrgs_bSetActivePrg(strReqPrgID);
                // A failed activation shows a right-to-left error box, and step 5 then leaves
                // feeding stopped.
                if (bTmpResult == false)
                {
                    MessageBox.Show("תוכנית לא מתאימה או שגויה..." + strReqPrgID + "\n\n", "[CI3GS]: שגיאה...", MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                     MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }

                // 4. Display active OpPrg & Printer State
                if (bTmpResult == true)
                {
                    // The combo box is updated only when c_bMinimizeHideFromTaskbar is false.
                    if (this.c_bMinimizeHideFromTaskbar == false)
                    {
                        // Display at ComboBox
                        cbxOprPrograms.Text = strReqPrgID;
                    }
                    // The printer-state label turns light green when the VX refresh returns true,
                    // and goes back to the default control color otherwise.
                    stst_lblPrinterState.BackColor = (PRIRENIX.VX.OprS.sclsVXOpr.VX_bRefreshPrinterState())
                    ? Color.LightGreen
                    : System.Drawing.SystemColors.Control;
                }

                // 5. Restart feeding unless a QR is being handled
                if (bTmpResult == true && HandlingQr == false)
                {
                    // The restart result replaces bTmpResult, so a successful program change
                    // followed by a failed restart is logged as Error. While HandlingQr is true,
                    // feeding stays stopped.
                    bTmpResult = this.SMH_bDoCmd_StartFeeding(true);
                }

                // 6. End()
                Utils.DebugViewer.DebugView.MsgTypes iEndMsgType = (bTmpResult == true) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Error;
                // The logged result is the last value of bTmpResult: activation failure, restart
                // failure, or true.
                tmpString = "End (" + bTmpResult.ToString() + ").";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(iEndMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "tsmiPrg_Click", tmpString);

            }
            catch (Exception eFatalErr)
            {
                string strFatalLogInfoMessage = "Fatal error..." + eFatalErr.Message;
                // This catch logs with the Event sub-type, while the other catches in this file
                // use None.
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                        "frmMain", "tsmiPrg_Click", strFatalLogInfoMessage);
            }
        }


        #endregion "Operator Programs "

        // Displays the active operator program in the combo-box (iDispType=0) or in the programs menu (iDispType=1)
        private bool OprPrgs_bDisplayActivePrg(int iDispType, string strPrgID)
        {
            // Returns false for an empty list, an unknown id or an exception; a true result means
            // the id was found and shown.
            try
            {
                int iFoundItemInComboBox;
                string strLogInfoMessage;

                // 1. Start
                strLogInfoMessage = "Start - ";
                // The start log shows the iDispType value as passed, before the fallback below
                // changes it.
                strLogInfoMessage += (iDispType == 0) ? "ComboBox(0)" : "Menu(" + iDispType.ToString() + ").";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "OprPrgs_bDisplayActivePrg", strLogInfoMessage);

                // 2. Local vars
                bool bTmpResult;
                bTmpResult = true;


                // 3. Parameters side error
                if ((iDispType != 0) && (iDispType != 1))
                {
                    // Any value other than 0 or 1 is treated as menu mode, so 5, for example,
                    // updates the menu.
                    iDispType = 1;
                }
                // Both emptiness checks test iDispType == 0, so combo mode fails if either the
                // combo box or the menu is empty. In menu mode neither check runs, and an empty
                // menu ends up as "not found".
                if ((iDispType == 0) && (this.cbxOprPrograms.Items.Count <= 0))
                {
                    bTmpResult = false;
                }
                if ((iDispType == 0) && (this.tsmPrograms.DropDownItems.Count <= 0))
                {
                    bTmpResult = false;
                }
                if (bTmpResult == false)
                {
                    strLogInfoMessage = "Input params mismatch - empty list";
                    PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                            "frmMain", "OprPrgs_bDisplayActivePrg", strLogInfoMessage);
                }

                // 4. Determine display type & do display
                if ((bTmpResult == true) && (iDispType == 0))
                {
                    // ComboBox - Search OpPrg in combo-box
                    iFoundItemInComboBox = cbxOprPrograms.FindStringExact(strPrgID);
                    // FindStringExact does a case-insensitive whole-string match and returns -1
                    // when nothing matches. Setting SelectedIndex raises the combo box's
                    // selection-change event.
                    if(iFoundItemInComboBox >= 0)
                    {
                        cbxOprPrograms.SelectedIndex = iFoundItemInComboBox;
                    }
                    else
                    {
                        bTmpResult = false;
                    }
                    if (bTmpResult == false)
                    {
                        strLogInfoMessage = "PrgID not fount (ComboBox) - " + strPrgID;
                        PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "frmMain", "OprPrgs_bDisplayActivePrg", strLogInfoMessage);
                    }

                }
                if ((bTmpResult == true) && (iDispType == 1))
                {
                    // Menu - Locate menu-item & set completion mark
                    bool bFindOpPrgResult = false;

                    // The title is cleared to empty parentheses before the search, so a failed
                    // lookup leaves "()" as the title.
                    tsmPrograms.Text = "תוכניות ()";
                    // Every item's check state is rewritten: the item whose text equals strPrgID
                    // is checked and all others are unchecked. Duplicate texts would all be
                    // checked.
                    foreach (var dropDownMenuItem in this.tsmPrograms.DropDownItems)
                    {
                        if (((ToolStripMenuItem)dropDownMenuItem).Text == strPrgID)
                        {
                            bFindOpPrgResult = true;
                            ((ToolStripMenuItem)dropDownMenuItem).CheckState = CheckState.Checked;
                        }
                        else
                        {
                            ((ToolStripMenuItem)dropDownMenuItem).CheckState = CheckState.Unchecked;
                        }
                    }

                    // The title shows the id only after a match was found.
                    if (bFindOpPrgResult == true)
                    {
                        // Found, display current OpPrg as indication (Default menu text & see above completion mark)
                        tsmPrograms.Text = "תוכניות (" + strPrgID + ")";
                    }
                    else
                    {
                        // Not finding the id leaves every item unchecked and the title cleared.
                        bTmpResult = false;
                    }
                    if (bTmpResult == false)
                    {
                        strLogInfoMessage = "PrgID not fount (Menu) - " + strPrgID;
                        PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "frmMain", "OprPrgs_bDisplayActivePrg", strLogInfoMessage);
                    }
                }

                // 5. END()
                Utils.DebugViewer.DebugView.MsgTypes iEndMsgType = (bTmpResult == true) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Error;
                // The end log level follows the outcome: Info for true, Error for false.
                strLogInfoMessage = "End (" + bTmpResult.ToString() + ").";
                PRIRENIX.Utils.DebugViewer.DebugView.Write(iEndMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "OprPrgs_bDisplayActivePrg", strLogInfoMessage);

                // Both display modes finish here; an error flagged in step 3 skips step 4
                // entirely.
                return bTmpResult;

            }
            catch (Exception eFatalErr)
            {
                string strFatalLogInfoMessage = "Fatal error..." + eFatalErr.Message;
                PRIRENIX.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        "frmMain", "OprPrgs_bDisplayActivePrg", strFatalLogInfoMessage);
                // An exception, for example from a drop-down entry that is not a
                // ToolStripMenuItem, is logged and gives false.
                return false;
            }
        }



    }

}
