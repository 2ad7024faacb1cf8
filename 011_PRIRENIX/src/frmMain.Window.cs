using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DalriNia;
using PRIRENIX.Utils.AppConfig;
using PRIRENIX.Utils.DebugViewer;

namespace PRIRENIX
{
    /// <summary>
    /// The main window's own part: constants, fields, constructor, the window and tray handlers, the
    /// settings (PRIRENIX.ini) and the operator programs.
    /// </summary>
    public partial class frmMain : Form
    {
        #region Constants & Fields

        private const string c_strNtfMainBase = "PRIRENIX";
        private const string c_CI3CFL_MenuItemText_OprStart = "קליטה מקובץ - הפעלה";
        private const string c_CI3CFL_MenuItemText_OprStop = "קליטה מקובץ - עצירה";
        private const string c_strIniFileName = "PRIRENIX.ini";
        // The code names no config-update program: empty keeps CI3FX_bUpdateMainCfgFile at "file missing".
        private const string c_CI3FX_MainConfigFileUpdate_AppName = "";
        private const string c_CI3FX_MainConfigFileUpdate_CfgName = "";
        // Feeding starts by itself after a connection (a real station, not a bench).
        private const bool c_bOprTypeReal = true;

        // A minimized window leaves the taskbar; the tray icon brings it back.
        private readonly bool c_bMinimizeHideFromTaskbar = true;

        // PRIRENIX.ini settings (InitVars_INI).
        private int m_DepositFile_iAppEn = 0;
        private int m_DepositFile_iAutoRunSilentMode = 0;
        private int m_DepositFile_iCustomKbdTemplateEn = 0;
        private int m_CFL_iEn = 0;
        private int m_Cloud_FileSave_iEn = 0;
        private int m_Cloud_FileSave_iTimeoutMs = 30000;
        private int m_Cloud_FileSave_iNofAttempts = 3;
        private int m_Cloud_FileSave_iDelayBetweenAttemptsMs = 1000;
        private int m_RC_iWebAccessTimeoutMs = 10000;
        private int m_iFormTopMostMethode = 1;
        private int m_iCBMoneyDateDecode = 0;
        private int m_iIsAccountOKTimeoutMs = 2000;

        private bool m_app_bActive = false;
        private uint m_vx_dwLastDeviceError = 0;
        private frmDevErrDesc m_frmDevErrTyp;
        private FileConfig.KbdPrg m_OprPrg_eActivePrg = new FileConfig.KbdPrg(0);
        private KbdCmdTyp m_KbdCmd_eScanStart = new KbdCmdTyp(0);
        private bool HandlingQr = false;
        private bool m_bClosingDone = false;

        #endregion

        public frmMain()
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "frmMain(Constructor)", "Start.");

                InitializeComponent();
                m_frmDevErrTyp = new frmDevErrDesc();
                m_clsCMIfc = new CM_Interface.CMIfc();

                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "frmMain(Constructor)", "End.");
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "frmMain(Constructor)", "Fatal error..." + ex.Message);
            }
        }

        #region Window events

        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "frmMain_Load", "Start.");

                AppConfig.bLoadValsFromFile();

                Config_bLoad();
                InitVars(true);
                SetDlgView();
                // 012 reports an a-sync deposit or archive command's end to this window.
                CI3FX_Ifc.sclsCI3FX_Ifc.EVH_ASyncCmdCompleted += sclsCI3FX_Ifc_EVH_ASyncCmdCompleted;

                ntfMain.Icon = this.Icon;
                ntfMain.Text = c_strNtfMainBase;
                tmrMain.Start();

                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmMain", "frmMain_Load", "End.");
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmMain", "frmMain_Load", "Fatal error..." + ex.Message);
            }
        }

        /// <summary>
        /// The start's last step, once Load has set up the config, the settings and the devices: the licence
        /// is loaded from the server and checked (frmMain.License.cs); a disabled licence closes the application there.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            License_Load_bIsAppEnabled(LicenseLoadTypes.Force, true, true);
        }

        /// <summary>
        /// Loads CI3GS_config.xml (DalriNia); on an error the user gets the message and the program runs
        /// on the built-in values.
        /// </summary>
        private bool Config_bLoad()
        {
            FileConfig.XMLFileStatus eRes = FileConfig.XML_eLoad();
            bool bOK = eRes < FileConfig.XMLFileStatus.Err_Start;

            DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "Config_bLoad",
                            "Config-File \"" + FileConfig.Gen_strFileName + "\" " + (bOK ? "Loaded" : "Load Error...") + "(" + eRes.ToString() + ").");
            if (!bOK)
            {
                MessageBox.Show("שגיאה בקריאת קובץ תצורה..." + eRes.ToString() + "\n\n" + FileConfig.Gen_strFileName, "[CI3GS]: שגיאה...", MessageBoxButtons.OK, MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            }
            return bOK;
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "frmMain_FormClosing", "Start(" + e.CloseReason.ToString() + ").");

                if (!m_bClosingDone)
                {
                    tmrMain.Stop();
                    tmrDoc.Stop();
                    tmrDoc_CFL.Stop();
                    SMH_bDoCmd_Connection(false, false);
                    lock (CI3CFL_Ifc.sclsCI3CFL_Ifc.m_lockGenAccess)
                    {
                        CI3CFL_Ifc.sclsCI3CFL_Ifc.eDisconnect();
                    }
                }

                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmMain", "frmMain_FormClosing", "End.");
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmMain", "frmMain_FormClosing", "Fatal error..." + ex.Message);
            }
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "frmMain_FormClosed", "Start(" + e.CloseReason.ToString() + ").");

                if (!m_bClosingDone)
                {
                    m_bClosingDone = true;
                    m_app_bActive = false;

                    // 012 asks its host to finalize it at shutdown (on the thread that initialized it).
                    lock (CI3FX_Ifc.sclsCI3FX_Ifc.m_lockGenAccess)
                    {
                        if (CI3FX_Ifc.sclsCI3FX_Ifc.CI3FX_bInitOK) { CI3FX_Ifc.sclsCI3FX_Ifc.sclsCI3FX_Ifc_Destructor_eDoManual(); }
                    }
                    CI3FX_Ifc.sclsCI3FX_Ifc.EVH_ASyncCmdCompleted -= sclsCI3FX_Ifc_EVH_ASyncCmdCompleted;
                    ntfMain.Visible = false;
                    m_frmDevErrTyp.Dispose();
                }

                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmMain", "frmMain_FormClosed", "End.");
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmMain", "frmMain_FormClosed", "Fatal error..." + ex.Message);
            }
        }

        /// <summary>
        /// Runs the closing handlers before an Application.Exit (which the callers make next).
        /// </summary>
        private void frmMain_ForceEvent_FormClosingClosed(CloseReason eReason)
        {
            frmMain_FormClosing(this, new FormClosingEventArgs(eReason, false));
            frmMain_FormClosed(this, new FormClosedEventArgs(eReason));
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            if ((this.WindowState == FormWindowState.Minimized) && c_bMinimizeHideFromTaskbar) { btnHideWindow_Click(sender, e); }
        }

        /// <summary>
        /// The window goes to the tray (double-clicking the tray icon brings it back).
        /// </summary>
        private void btnHideWindow_Click(object sender, EventArgs e)
        {
            this.Hide();
            ntfMain.ShowBalloonTip(300);
            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "btnHideWindow_Click", "Window Hidden (Tray).");
        }

        private void ntfMain_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "ntfMain_DoubleClick", "Window Shown.");
        }

        private void btnExitApp_Click(object sender, EventArgs e)
        {
            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "btnExitApp_Click", "Exit Application.");
            this.Close();
        }

        private void tsmExitApp_Click(object sender, EventArgs e)
        {
            btnExitApp_Click(sender, e);
        }

        /// <summary>
        /// The GUI-update timer: the scanner's connection state on the status strip.
        /// </summary>
        private void tmrMain_Tick(object sender, EventArgs e)
        {
            if (!m_app_bActive) { return; }
            bool bConnected = SMH_bDoCmd_IsConnected();
            stst_lblDevConnection.BackColor = bConnected ? Color.LightGreen : SystemColors.Control;
        }

        private void cmsMain_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The archive folders may have come or gone since the last look.
            SetDlgView();
            // The deposit archive opens through CI3FX.dll: only while the deposit app is on (InitVars_CI3FX_IFC, licence).
            tsmArchiveDepositOpen.Enabled &= m_DepositFile_iAppEn != 0;
        }

        private void btnDebug_Click(object sender, EventArgs e)
        {
            // Its Close button is a dialog button: shown modal, the same form comes back each time.
            m_frmDevErrTyp.ShowDialog(this);
        }

        private void ststDevInfo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnDebug_Click(sender, e);
        }

        private void tsmProps_Click(object sender, EventArgs e)
        {
            using (frmProps frm = new frmProps()) { frm.ShowDialog(); }
        }

        /// <summary>
        /// The station's control panel: the configuration editor ("CI3GS Builder") beside the program.
        /// </summary>
        private void tsmCtrlPanel_Click(object sender, EventArgs e)
        {
            bool bExist = System.IO.File.Exists(@".\WellaRia.exe");
            DebugView.Write(bExist ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, "frmMain", "tsmCtrlPanel_Click", "Config-Editor " + (bExist ? "Started." : "Missing..."));
            if (bExist) { Process.Start(@".\WellaRia.exe"); }
        }

        private void tsmHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show("אנא פנו למרכז התמיכה,\r\n\r\nטל' 03-5550123", "[CI3GS]: עזרה...", MessageBoxButtons.OK, MessageBoxIcon.Information,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }

        private void tsmAbout_Click(object sender, EventArgs e)
        {
            using (frmAbout frm = new frmAbout())
            {
                frm.EvtConfigReload += frmAbout_EvtConfigReload;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// The About box's "reload": the config file again, then every init step but the full-start ones.
        /// </summary>
        private void frmAbout_EvtConfigReload(object sender, FrmAboutEventArgs e)
        {
            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "frmAbout_EvtConfigReload", "Start.");
            e.dwVarA = Config_bLoad() ? 1u : 0u;
            InitVars(false);
            SetDlgView();
            DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmMain", "frmAbout_EvtConfigReload", "End.");
        }

        private void cbxOprPrograms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking in the combo box does what picking the same program in the tray menu does.
            string strPrgID = cbxOprPrograms.Text;
            if (strPrgID == m_OprPrg_eActivePrg.strID) { return; }
            foreach (ToolStripMenuItem tsmi in tsmPrograms.DropDownItems)
            {
                if (tsmi.Text == strPrgID) { tsmiPrg_Click(tsmi, EventArgs.Empty); }
            }
        }

        #endregion

        #region InitVars Functions

        /// <summary>
        /// Station settings from PRIRENIX.ini (section per group, key after the field name); a missing
        /// file or key keeps the field's value.
        /// </summary>
        private bool InitVars_INI()
        {
            try
            {
                Ini.IniFile ini = new Ini.IniFile(new System.IO.FileInfo(c_strIniFileName).FullName);
                bool bExist = System.IO.File.Exists(ini.path);
                int IniReadInt(string strSection, string strKey, int iDefault) => int.TryParse(ini.IniReadValue(strSection, strKey), out int iVal) ? iVal : iDefault;

                m_DepositFile_iAppEn = IniReadInt("DepositFile", "AppEn", m_DepositFile_iAppEn);
                m_DepositFile_iAutoRunSilentMode = IniReadInt("DepositFile", "AutoRunSilentMode", m_DepositFile_iAutoRunSilentMode);
                m_DepositFile_iCustomKbdTemplateEn = IniReadInt("DepositFile", "CustomKbdTemplateEn", m_DepositFile_iCustomKbdTemplateEn);
                m_CFL_iEn = IniReadInt("CFL", "En", m_CFL_iEn);
                m_Cloud_FileSave_iEn = IniReadInt("Cloud", "FileSave_En", m_Cloud_FileSave_iEn);
                m_Cloud_FileSave_iTimeoutMs = IniReadInt("Cloud", "FileSave_TimeoutMs", m_Cloud_FileSave_iTimeoutMs);
                m_Cloud_FileSave_iNofAttempts = IniReadInt("Cloud", "FileSave_NofAttempts", m_Cloud_FileSave_iNofAttempts);
                m_Cloud_FileSave_iDelayBetweenAttemptsMs = IniReadInt("Cloud", "FileSave_DelayBetweenAttemptsMs", m_Cloud_FileSave_iDelayBetweenAttemptsMs);
                m_RC_iWebAccessTimeoutMs = IniReadInt("RC", "WebAccessTimeoutMs", m_RC_iWebAccessTimeoutMs);
                m_iFormTopMostMethode = IniReadInt("GUI", "FormTopMostMethode", m_iFormTopMostMethode);
                m_iCBMoneyDateDecode = IniReadInt("GUI", "CBMoneyDateDecode", m_iCBMoneyDateDecode);
                m_iIsAccountOKTimeoutMs = IniReadInt("GUI", "IsAccountOKTimeoutMs", m_iIsAccountOKTimeoutMs);
                m_Archive_strRunAppAfterSave = ini.IniReadValue("Archive", "RunAppAfterSave");

                string strMsg = "INI \"" + ini.path + "\" " + (bExist ? "Found" : "Missing (defaults)...") + ": DepositFile(AppEn=" + m_DepositFile_iAppEn.ToString();
                strMsg += ", AutoRunSilentMode=" + m_DepositFile_iAutoRunSilentMode.ToString() + ", CustomKbdTemplateEn=" + m_DepositFile_iCustomKbdTemplateEn.ToString();
                strMsg += "), CFL(En=" + m_CFL_iEn.ToString() + "), Cloud(FileSave_En=" + m_Cloud_FileSave_iEn.ToString() + "), RC(WebAccessTimeoutMs=" + m_RC_iWebAccessTimeoutMs.ToString();
                strMsg += "), GUI(FormTopMostMethode=" + m_iFormTopMostMethode.ToString() + ", CBMoneyDateDecode=" + m_iCBMoneyDateDecode.ToString() + ", IsAccountOKTimeoutMs=" + m_iIsAccountOKTimeoutMs.ToString() + ").";
                DebugView.Write(bExist ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "InitVars_INI", strMsg);
                return bExist;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "InitVars_INI", "Fatal error..." + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The hidden window "winCI3GS_VX" that takes the scanner's messages, created once on the device thread; its
        /// messages come to this window's thread.
        /// </summary>
        private bool InitVars_VX()
        {
            try
            {
                lock (vx_clsWin.lockGenAccess)
                {
                    vx_clsWin.m_syncontext_UI = System.Threading.SynchronizationContext.Current;
                    vx_clsWin.m_syncontext_UI_bActive = true;
                }
                if ((m_threadSMWND.ThreadState & System.Threading.ThreadState.Unstarted) != 0)
                {
                    m_threadSMWND.IsBackground = true;
                    m_threadSMWND.Start(vx_clsWin);
                }
                Threads.SMWND.ThreadCI3_SMWND.m_evtWndReady.WaitOne(5000);

                string strMsg = "ScannerType=\"" + FileConfig.cfg.val.General.eScannerType.ToString() + "\", VX-Window=[" + vx_clsWin.Handle.ToString() + "].";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "InitVars_VX", strMsg);
                return vx_clsWin.Handle != IntPtr.Zero;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "InitVars_VX", "Fatal error..." + ex.Message);
                return false;
            }
        }

        private bool InitVars_DB()
        {
            FileConfig.Data sData;
            lock (FileConfig.lockGenAccess) { sData = FileConfig.cfg.val.Data; }
            DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "InitVars_DB",
                            "Text-DB " + (sData.bEnable ? "ON" : "OFF") + " (" + sData.eTargetType.ToString() + ", \"" + sData.strTargetPath + "\").");
            return true;
        }

        private bool InitVars_Archive()
        {
            bool bEnable; string strPath;
            lock (FileConfig.lockGenAccess) { bEnable = FileConfig.cfg.val.Archive.bEnable; strPath = FileConfig.cfg.val.Archive.strPath; }
            DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "InitVars_Archive", "Archive " + (bEnable ? "ON" : "OFF") + " (\"" + strPath + "\").");
            return true;
        }

        private bool InitVars_ArchiveEx()
        {
            bool bEnable;
            lock (FileConfig.lockGenAccess) { bEnable = FileConfig.cfg.val.ArchiveEx.bEnable; }
            DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "InitVars_ArchiveEx", "ArchiveEx " + (bEnable ? "ON." : "OFF."));
            return true;
        }

        /// <summary>
        /// The programs of the config's Keyboard section: the tray Programs sub-menu and the combo box,
        /// then the first one active (on a reload, the active one if still listed).
        /// </summary>
        private bool InitVars_OprPrgs()
        {
            try
            {
                ArrayList aPrgs;
                lock (FileConfig.lockGenAccess) { aPrgs = new ArrayList(FileConfig.cfg.val.KbdPrgs ?? new ArrayList()); }

                tsmPrograms.DropDownItems.Clear();
                cbxOprPrograms.Items.Clear();
                tsmPrograms.Text = "תוכניות";
                foreach (FileConfig.KbdPrg sPrg in aPrgs)
                {
                    tsmPrograms.DropDownItems.Add(new ToolStripMenuItem(sPrg.strID, null, tsmiPrg_Click));
                    cbxOprPrograms.Items.Add(sPrg.strID);
                }

                bool bOK = aPrgs.Count > 0;
                if (bOK)
                {
                    // A reload keeps the active program while the config still lists it.
                    bOK = (m_OprPrg_eActivePrg.strID != "" && OprPrgs_bSetActivePrg(m_OprPrg_eActivePrg.strID)) || OprPrgs_bSetActivePrg(((FileConfig.KbdPrg)aPrgs[0]).strID);
                }
                else
                {
                    m_OprPrg_eActivePrg = new FileConfig.KbdPrg(0);
                    lblOprPrgDetails.Text = "No Prg...";
                }

                DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "InitVars_OprPrgs",
                                "Programs[" + aPrgs.Count.ToString() + "], Active=\"" + m_OprPrg_eActivePrg.strID + "\".");
                return bOK;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "InitVars_OprPrgs", "Fatal error..." + ex.Message);
                return false;
            }
        }

        private bool InitVars_Hook()
        {
            // The scan-start key: Caps Lock, on its release.
            m_KbdCmd_eScanStart = new KbdCmdTyp(0);
            m_KbdCmd_eScanStart.bValid = true;
            return true;
        }

        #endregion

        #region Operator Programs

        /// <summary>
        /// Makes the config's program strPrgID the active one (its doc check as the licence allows) and
        /// shows it in the combo box, the tray menu and the details label.
        /// </summary>
        private bool OprPrgs_bSetActivePrg(string strPrgID)
        {
            try
            {
                bool bFound = false;
                lock (FileConfig.lockGenAccess)
                {
                    foreach (FileConfig.KbdPrg sPrg in FileConfig.cfg.val.KbdPrgs)
                    {
                        if (sPrg.strID == strPrgID) { m_OprPrg_eActivePrg = sPrg; bFound = true; break; }
                    }
                }

                if (bFound)
                {
                    OprPrgs_SetDocCheckType(m_License_eDocCheckEn);
                    SetVal_VXOpr_Switch_PrinterMultiAreaEn(true);
                    OprPrgs_bDisplayActivePrg(0, strPrgID);
                    OprPrgs_bDisplayActivePrg(1, strPrgID);
                    lblOprPrgDetails.Text = "Prg: " + m_OprPrg_eActivePrg.strID + "\nWindow: " + m_OprPrg_eActivePrg.eWndType.ToString() +
                                            "\nPrint: " + m_OprPrg_eActivePrg.ePrintType.ToString() + " \"" + m_OprPrg_eActivePrg.strPrintLine + "\"" +
                                            "\nImages: F=" + m_OprPrg_eActivePrg.bImgF.ToString() + ", R=" + m_OprPrg_eActivePrg.bImgR.ToString() +
                                            "\nDocCheck: " + m_OprPrg_eActivePrg.eDocCheck.ToString() + "\nKbdSpeed: " + m_OprPrg_eActivePrg.iKbdSpeed.ToString() +
                                            "\nTemplate: " + m_OprPrg_eActivePrg.strKbdTemplate;
                }

                DebugView.Write(bFound ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "OprPrgs_bSetActivePrg",
                                "Active Program " + (bFound ? "Set - \"" : "Not Found - \"") + strPrgID + "\".");
                return bFound;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "OprPrgs_bSetActivePrg", "Fatal error..." + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The licence's doc-check level on the active program: without the service its checks are off, with it the
        /// program's own (a licence loaded after the program was set gives its check back).
        /// </summary>
        private void OprPrgs_SetDocCheckType(LicenseDocCheckEnTypes eDocCheckEn)
        {
            if (eDocCheckEn == LicenseDocCheckEnTypes.Disabled)
            {
                m_OprPrg_eActivePrg.eDocCheck = FileConfig.DocCheckEnTypes.OFF;
            }
            else
            {
                lock (FileConfig.lockGenAccess)
                {
                    foreach (FileConfig.KbdPrg sPrg in FileConfig.cfg.val.KbdPrgs)
                    {
                        if (sPrg.strID == m_OprPrg_eActivePrg.strID) { m_OprPrg_eActivePrg.eDocCheck = sPrg.eDocCheck; break; }
                    }
                }
            }
            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "OprPrgs_SetDocCheckType",
                            "License-DocCheck=" + eDocCheckEn.ToString() + ", Active Program DocCheck=" + m_OprPrg_eActivePrg.eDocCheck.ToString() + ".");
        }

        /// <summary>
        /// True when a program of the config asks for the doc check.
        /// </summary>
        private bool OprPrgs_bIsDocCheckUsed()
        {
            lock (FileConfig.lockGenAccess)
            {
                foreach (FileConfig.KbdPrg sPrg in FileConfig.cfg.val.KbdPrgs)
                {
                    if (sPrg.eDocCheck != FileConfig.DocCheckEnTypes.OFF) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// True when another CI3GS runs on this machine.
        /// </summary>
        private bool bIsAppAlreadyRunning()
        {
            return Process.GetProcessesByName("CI3GS").Length > 1;
        }

        #endregion
    }
}
