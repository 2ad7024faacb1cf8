/*
 * Builds the main form's layout: scanner buttons, an image box, two status strips, a tray icon
 * whose right-to-left context menu carries the program commands, and three timers ticking every
 * 500, 300 and 200 ms, each event wired to a form handler. Nested enums and static fields hold
 * printer, print-content and archive result codes plus scan-key and device-thread state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using Newtonsoft.Json;
using PRIRENIX.Properties;
using PRIRENIX.Threads.SMWND;
using PRIRENIX.Utils;
using PRIRENIX.VX;
using CI3DF_Ifc.Swift;
using System.Drawing;
using System.ServiceModel;

namespace PRIRENIX
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Byte-backed, so each value fits in one byte; None = 0 is also the value of an unset
        /// field.
        /// </summary>
        public enum CBPrintContentTypes : byte
        {
            None = 0,
            IEC = 1, 
            GS = 2,
        }

        public enum VXNPrinterTypes : byte
        {
            None = 0,
            SingleLine = 1,
            AGP123 = 2,
            AGP4 = 3,
            AGP14 = 4
        }

        /// <summary>
        /// Created when the type initializes but not started here; its entry point takes one object
        /// argument, which is supplied through Start.
        /// </summary>
        internal static Thread m_threadSMWND = new Thread(new ParameterizedThreadStart(ThreadCI3_SMWND.threadDeviceSMWND));

        private static VX.Window.clsVxWin vx_clsWin = new VX.Window.clsVxWin();

        private static bool m_stat_ScanStartKey_bHandled = false;
        private static bool m_stat_ScanStartKey_bPause = false;

        public static LicenseDocCheckEnTypes m_License_eDocCheckEn = LicenseDocCheckEnTypes.Disabled;

        private static uint m_WinMsgId_iEscapeReq = 0;

        /// <summary>
        /// Warnings lie between WRN_Start and WRN_End, and errors between ERR_Start and ERR_End, so
        /// a code's range tells its kind. Each member is one more than the one before it, e.g.
        /// ERR_App_FolderMismatch = 2004 and ERR_General = 2010.
        /// </summary>
        public enum Archive_RunAppAfterSave_ResultType : int
        {
            OK = 0,
            WRN_Start = 1000,
                WRN_Disabled = WRN_Start + 1,
                WRN_End = WRN_Disabled + 1,

            ERR_Start = 2000,
                ERR_Arch_Fimg1_NameMismatch = ERR_Start + 1,
                ERR_Arch_Fimg1_SaveDisabled = ERR_Arch_Fimg1_NameMismatch + 1,
                ERR_Arch_Fimg1_SaveFailure = ERR_Arch_Fimg1_SaveDisabled + 1             ,
                ERR_App_FolderMismatch  = ERR_Arch_Fimg1_SaveFailure + 1,
                    ERR_App_FolderMissing = ERR_App_FolderMismatch + 1,
                    ERR_App_FileNameMismatch = ERR_App_FolderMissing + 1,
                    ERR_App_FileExtMismatch = ERR_App_FileNameMismatch + 1,
                    ERR_App_FileMissing = ERR_App_FileExtMismatch + 1,
                    ERR_App_RunFailure = ERR_App_FileMissing + 1,
                ERR_General = ERR_App_RunFailure  + 1,
                ERR_End = ERR_General + 1
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only created inside InitializeComponent, so this check covers disposal
            // before that method ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnVXConnect = new System.Windows.Forms.Button();
            this.btnVXStart = new System.Windows.Forms.Button();
            this.btnVXDisconnect = new System.Windows.Forms.Button();
            this.btnVXStop = new System.Windows.Forms.Button();
            this.gbxScannerOpr = new System.Windows.Forms.GroupBox();
            this.btnEject = new System.Windows.Forms.Button();
            this.ststMain = new System.Windows.Forms.StatusStrip();
            this.stst_lblDevConnection = new System.Windows.Forms.ToolStripStatusLabel();
            this.stst_lblKbdHook = new System.Windows.Forms.ToolStripStatusLabel();
            this.stst_lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.pbxFimg = new System.Windows.Forms.PictureBox();
            this.btnDebug = new System.Windows.Forms.Button();
            this.gbxDebug = new System.Windows.Forms.GroupBox();
            this.tmrMain = new System.Windows.Forms.Timer(this.components);
            this.cbxOprPrograms = new System.Windows.Forms.ComboBox();
            this.gbxOprPrg = new System.Windows.Forms.GroupBox();
            this.lblOprPrgDetails = new System.Windows.Forms.Label();
            this.ststDevInfo = new System.Windows.Forms.StatusStrip();
            this.stst_lblDeviceState = new System.Windows.Forms.ToolStripStatusLabel();
            this.stst_lblPrinterState = new System.Windows.Forms.ToolStripStatusLabel();
            this.stst_lblDevInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.ntfMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmPrograms = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmEject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.connect2ChexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmArchiveOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmArchiveDepositOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCreateDepositFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmChqDeposit_StandAlone = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuPrintAgainItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSetOprMode_CFL = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSetOprMode_CFL_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.tsmProps = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCtrlPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmExitApp = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrDoc = new System.Windows.Forms.Timer(this.components);
            this.btnExitApp = new System.Windows.Forms.Button();
            this.btnHideWindow = new System.Windows.Forms.Button();
            this.tmrDoc_CFL = new System.Windows.Forms.Timer(this.components);
            this.gbxScannerOpr.SuspendLayout();
            this.ststMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFimg)).BeginInit();
            this.gbxDebug.SuspendLayout();
            this.gbxOprPrg.SuspendLayout();
            this.ststDevInfo.SuspendLayout();
            this.cmsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnVXConnect
            // 
            this.btnVXConnect.Location = new System.Drawing.Point(6, 19);
            this.btnVXConnect.Name = "btnVXConnect";
            this.btnVXConnect.Size = new System.Drawing.Size(75, 23);
            this.btnVXConnect.TabIndex = 0;
            this.btnVXConnect.Text = "Connect";
            this.btnVXConnect.UseVisualStyleBackColor = true;
            this.btnVXConnect.Click += new System.EventHandler(this.btnVXConnect_Click);
            // 
            // btnVXStart
            // 
            this.btnVXStart.Location = new System.Drawing.Point(6, 48);
            this.btnVXStart.Name = "btnVXStart";
            this.btnVXStart.Size = new System.Drawing.Size(75, 23);
            this.btnVXStart.TabIndex = 1;
            this.btnVXStart.Text = "Start";
            this.btnVXStart.UseVisualStyleBackColor = true;
            this.btnVXStart.Click += new System.EventHandler(this.btnVXStart_Click);
            // 
            // btnVXDisconnect
            // 
            this.btnVXDisconnect.Location = new System.Drawing.Point(87, 19);
            this.btnVXDisconnect.Name = "btnVXDisconnect";
            this.btnVXDisconnect.Size = new System.Drawing.Size(75, 23);
            this.btnVXDisconnect.TabIndex = 2;
            this.btnVXDisconnect.Text = "Disconnect";
            this.btnVXDisconnect.UseVisualStyleBackColor = true;
            this.btnVXDisconnect.Click += new System.EventHandler(this.btnVXDisconnect_Click);
            // 
            // btnVXStop
            // 
            this.btnVXStop.Location = new System.Drawing.Point(87, 48);
            this.btnVXStop.Name = "btnVXStop";
            this.btnVXStop.Size = new System.Drawing.Size(75, 23);
            this.btnVXStop.TabIndex = 3;
            this.btnVXStop.Text = "Stop";
            this.btnVXStop.UseVisualStyleBackColor = true;
            this.btnVXStop.Click += new System.EventHandler(this.btnVXStop_Click);
            // 
            // gbxScannerOpr
            // 
            this.gbxScannerOpr.Controls.Add(this.btnEject);
            this.gbxScannerOpr.Controls.Add(this.btnVXConnect);
            this.gbxScannerOpr.Controls.Add(this.btnVXStop);
            this.gbxScannerOpr.Controls.Add(this.btnVXDisconnect);
            this.gbxScannerOpr.Controls.Add(this.btnVXStart);
            this.gbxScannerOpr.Location = new System.Drawing.Point(12, 12);
            this.gbxScannerOpr.Name = "gbxScannerOpr";
            this.gbxScannerOpr.Size = new System.Drawing.Size(169, 105);
            this.gbxScannerOpr.TabIndex = 4;
            this.gbxScannerOpr.TabStop = false;
            this.gbxScannerOpr.Text = "Scanner Operation";
            // 
            // btnEject
            // 
            this.btnEject.Location = new System.Drawing.Point(6, 77);
            this.btnEject.Name = "btnEject";
            this.btnEject.Size = new System.Drawing.Size(75, 23);
            this.btnEject.TabIndex = 4;
            this.btnEject.Text = "Eject";
            this.btnEject.UseVisualStyleBackColor = true;
            this.btnEject.Click += new System.EventHandler(this.btnEject_Click);
            // 
            // ststMain
            // 
            this.ststMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stst_lblDevConnection,
            this.stst_lblKbdHook,
            this.stst_lblStatus});
            this.ststMain.Location = new System.Drawing.Point(0, 329);
            this.ststMain.Name = "ststMain";
            this.ststMain.Size = new System.Drawing.Size(443, 24);
            this.ststMain.TabIndex = 5;
            this.ststMain.Text = "statusStrip1";
            // 
            // stst_lblDevConnection
            // 
            this.stst_lblDevConnection.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.stst_lblDevConnection.Name = "stst_lblDevConnection";
            this.stst_lblDevConnection.Size = new System.Drawing.Size(28, 19);
            this.stst_lblDevConnection.Text = "SM";
            // 
            // stst_lblKbdHook
            // 
            this.stst_lblKbdHook.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.stst_lblKbdHook.Name = "stst_lblKbdHook";
            this.stst_lblKbdHook.Size = new System.Drawing.Size(20, 19);
            this.stst_lblKbdHook.Text = "H";
            // 
            // stst_lblStatus
            // 
            this.stst_lblStatus.Name = "stst_lblStatus";
            this.stst_lblStatus.Size = new System.Drawing.Size(16, 19);
            this.stst_lblStatus.Text = "   ";
            // 
            // pbxFimg
            // 
            this.pbxFimg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxFimg.Location = new System.Drawing.Point(187, 12);
            this.pbxFimg.Name = "pbxFimg";
            this.pbxFimg.Size = new System.Drawing.Size(247, 83);
            this.pbxFimg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxFimg.TabIndex = 6;
            this.pbxFimg.TabStop = false;
            // 
            // btnDebug
            // 
            this.btnDebug.Location = new System.Drawing.Point(6, 19);
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.Size = new System.Drawing.Size(75, 23);
            this.btnDebug.TabIndex = 7;
            this.btnDebug.Text = "Debug";
            this.btnDebug.UseVisualStyleBackColor = true;
            this.btnDebug.Click += new System.EventHandler(this.btnDebug_Click);
            // 
            // gbxDebug
            // 
            this.gbxDebug.Controls.Add(this.btnDebug);
            this.gbxDebug.Location = new System.Drawing.Point(12, 123);
            this.gbxDebug.Name = "gbxDebug";
            this.gbxDebug.Size = new System.Drawing.Size(169, 83);
            this.gbxDebug.TabIndex = 8;
            this.gbxDebug.TabStop = false;
            this.gbxDebug.Text = "Debug";
            // 
            // tmrMain
            // 
            this.tmrMain.Interval = 500;
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // cbxOprPrograms
            // 
            this.cbxOprPrograms.FormattingEnabled = true;
            this.cbxOprPrograms.Location = new System.Drawing.Point(6, 24);
            this.cbxOprPrograms.Name = "cbxOprPrograms";
            this.cbxOprPrograms.Size = new System.Drawing.Size(145, 21);
            this.cbxOprPrograms.TabIndex = 9;
            this.cbxOprPrograms.SelectedIndexChanged += new System.EventHandler(this.cbxOprPrograms_SelectedIndexChanged);
            // 
            // gbxOprPrg
            // 
            this.gbxOprPrg.Controls.Add(this.lblOprPrgDetails);
            this.gbxOprPrg.Controls.Add(this.cbxOprPrograms);
            this.gbxOprPrg.Location = new System.Drawing.Point(187, 98);
            this.gbxOprPrg.Name = "gbxOprPrg";
            this.gbxOprPrg.Size = new System.Drawing.Size(247, 206);
            this.gbxOprPrg.TabIndex = 10;
            this.gbxOprPrg.TabStop = false;
            this.gbxOprPrg.Text = "Operation Program";
            // 
            // lblOprPrgDetails
            // 
            this.lblOprPrgDetails.Location = new System.Drawing.Point(6, 58);
            this.lblOprPrgDetails.Name = "lblOprPrgDetails";
            this.lblOprPrgDetails.Size = new System.Drawing.Size(235, 145);
            this.lblOprPrgDetails.TabIndex = 11;
            this.lblOprPrgDetails.Text = "No Prg...";
            // 
            // ststDevInfo
            // 
            this.ststDevInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stst_lblDeviceState,
            this.stst_lblPrinterState,
            this.stst_lblDevInfo});
            this.ststDevInfo.Location = new System.Drawing.Point(0, 305);
            this.ststDevInfo.Name = "ststDevInfo";
            this.ststDevInfo.Size = new System.Drawing.Size(443, 24);
            this.ststDevInfo.TabIndex = 11;
            this.ststDevInfo.Text = "statusStrip1";
            this.ststDevInfo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ststDevInfo_MouseDoubleClick);
            // 
            // stst_lblDeviceState
            // 
            this.stst_lblDeviceState.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.stst_lblDeviceState.Name = "stst_lblDeviceState";
            this.stst_lblDeviceState.Size = new System.Drawing.Size(62, 19);
            this.stst_lblDeviceState.Text = "Unknown";
            // 
            // stst_lblPrinterState
            // 
            this.stst_lblPrinterState.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.stst_lblPrinterState.Name = "stst_lblPrinterState";
            this.stst_lblPrinterState.Size = new System.Drawing.Size(18, 19);
            this.stst_lblPrinterState.Text = "P";
            // 
            // stst_lblDevInfo
            // 
            this.stst_lblDevInfo.Name = "stst_lblDevInfo";
            this.stst_lblDevInfo.Size = new System.Drawing.Size(75, 19);
            this.stst_lblDevInfo.Text = "Device Info...";
            // 
            // ntfMain
            // 
            this.ntfMain.BalloonTipText = "App Minimized...";
            this.ntfMain.BalloonTipTitle = "Kestrel - PRIRENIX";
            this.ntfMain.ContextMenuStrip = this.cmsMain;
            this.ntfMain.Text = c_strNtfMainBase;
            this.ntfMain.Visible = true;
            this.ntfMain.DoubleClick += new System.EventHandler(this.ntfMain_DoubleClick);
            // 
            // cmsMain
            // 
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPrograms,
            this.toolStripSeparator2,
            this.tsmEject,
            this.toolStripSeparator1,
            this.connect2ChexMenuItem,
            this.tsmArchiveOpen,
            this.tsmArchiveDepositOpen,
            this.toolStripSeparator5,
            this.tsmCreateDepositFile,
            this.tsmChqDeposit_StandAlone,
            this.toolStripMenuPrintAgainItem,
            this.toolStripSeparator3,
            this.tsmSetOprMode_CFL,
            this.tsmSetOprMode_CFL_Separator,
            this.tsmProps,
            this.tsmCtrlPanel,
            this.tsmHelp,
            this.tsmAbout,
            this.toolStripSeparator6,
            this.tsmExitApp});
            this.cmsMain.Name = "cmsMain";
            this.cmsMain.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cmsMain.Size = new System.Drawing.Size(182, 370);
            this.cmsMain.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMain_Opening);
            // 
            // tsmPrograms
            // 
            this.tsmPrograms.Name = "tsmPrograms";
            this.tsmPrograms.Size = new System.Drawing.Size(181, 22);
            this.tsmPrograms.Text = "תוכניות";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // tsmEject
            // 
            this.tsmEject.BackColor = System.Drawing.Color.PaleTurquoise;
            this.tsmEject.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tsmEject.Name = "tsmEject";
            this.tsmEject.Size = new System.Drawing.Size(181, 22);
            this.tsmEject.Text = "שחרור.";
            this.tsmEject.Click += new System.EventHandler(this.tsmEject_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // connect2ChexMenuItem
            // 
            this.connect2ChexMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.connect2ChexMenuItem.Name = "connect2ChexMenuItem";
            this.connect2ChexMenuItem.Size = new System.Drawing.Size(181, 22);
            this.connect2ChexMenuItem.Text = "התחברות ל CheX";
            this.connect2ChexMenuItem.Click += new System.EventHandler(this.connect2ChexMenuItem_Click);
            // 
            // tsmArchiveOpen
            // 
            this.tsmArchiveOpen.Name = "tsmArchiveOpen";
            this.tsmArchiveOpen.Size = new System.Drawing.Size(181, 22);
            this.tsmArchiveOpen.Text = "ארכיון סריקות...";
            this.tsmArchiveOpen.Click += new System.EventHandler(this.tsmArchiveOpen_Click);
            // 
            // tsmArchiveDepositOpen
            // 
            this.tsmArchiveDepositOpen.Enabled = false;
            this.tsmArchiveDepositOpen.Name = "tsmArchiveDepositOpen";
            this.tsmArchiveDepositOpen.Size = new System.Drawing.Size(181, 22);
            this.tsmArchiveDepositOpen.Text = "ארכיון הפקדות...";
            this.tsmArchiveDepositOpen.Click += new System.EventHandler(this.tsmArchiveDepositOpen_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(178, 6);
            // 
            // tsmCreateDepositFile
            // 
            this.tsmCreateDepositFile.Enabled = false;
            this.tsmCreateDepositFile.Name = "tsmCreateDepositFile";
            this.tsmCreateDepositFile.Size = new System.Drawing.Size(181, 22);
            this.tsmCreateDepositFile.Text = "יצירת קובץ הפקדה...";
            this.tsmCreateDepositFile.Click += new System.EventHandler(this.tsmCreateDepositFile_Click);
            // 
            // tsmChqDeposit_StandAlone
            // 
            this.tsmChqDeposit_StandAlone.Enabled = false;
            this.tsmChqDeposit_StandAlone.Name = "tsmChqDeposit_StandAlone";
            this.tsmChqDeposit_StandAlone.Size = new System.Drawing.Size(181, 22);
            this.tsmChqDeposit_StandAlone.Text = "קליטת צ\'קים...";
            this.tsmChqDeposit_StandAlone.Click += new System.EventHandler(this.tsmChqDeposit_StandAlone_Click);
            // 
            // toolStripMenuPrintAgainItem
            // 
            this.toolStripMenuPrintAgainItem.Name = "toolStripMenuPrintAgainItem";
            this.toolStripMenuPrintAgainItem.Size = new System.Drawing.Size(181, 22);
            this.toolStripMenuPrintAgainItem.Text = "הדפסה חוזרת";
            this.toolStripMenuPrintAgainItem.Click += new System.EventHandler(this.toolStripMenuPrintAgainItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(178, 6);
            // 
            // tsmSetOprMode_CFL
            // 
            this.tsmSetOprMode_CFL.Name = "tsmSetOprMode_CFL";
            this.tsmSetOprMode_CFL.Size = new System.Drawing.Size(181, 22);
            this.tsmSetOprMode_CFL.Text = c_CI3CFL_MenuItemText_OprStart;
            this.tsmSetOprMode_CFL.Click += new System.EventHandler(this.tsmSetOprMode_CFL_Click);
            // 
            // tsmSetOprMode_CFL_Separator
            // 
            this.tsmSetOprMode_CFL_Separator.Name = "tsmSetOprMode_CFL_Separator";
            this.tsmSetOprMode_CFL_Separator.Size = new System.Drawing.Size(178, 6);
            // 
            // tsmProps
            // 
            this.tsmProps.Enabled = false;
            this.tsmProps.Name = "tsmProps";
            this.tsmProps.Size = new System.Drawing.Size(181, 22);
            this.tsmProps.Text = "מאפיינים...";
            this.tsmProps.Visible = false;
            this.tsmProps.Click += new System.EventHandler(this.tsmProps_Click);
            // 
            // tsmCtrlPanel
            // 
            this.tsmCtrlPanel.Enabled = false;
            this.tsmCtrlPanel.Name = "tsmCtrlPanel";
            this.tsmCtrlPanel.Size = new System.Drawing.Size(181, 22);
            this.tsmCtrlPanel.Text = "לוח הבקרה...";
            this.tsmCtrlPanel.Visible = false;
            this.tsmCtrlPanel.Click += new System.EventHandler(this.tsmCtrlPanel_Click);
            // 
            // tsmHelp
            // 
            this.tsmHelp.Name = "tsmHelp";
            this.tsmHelp.Size = new System.Drawing.Size(181, 22);
            this.tsmHelp.Text = "עזרה...";
            this.tsmHelp.Click += new System.EventHandler(this.tsmHelp_Click);
            // 
            // tsmAbout
            // 
            this.tsmAbout.Name = "tsmAbout";
            this.tsmAbout.Size = new System.Drawing.Size(181, 22);
            this.tsmAbout.Text = "אודות...";
            this.tsmAbout.Click += new System.EventHandler(this.tsmAbout_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(178, 6);
            // 
            // tsmExitApp
            // 
            this.tsmExitApp.Name = "tsmExitApp";
            this.tsmExitApp.Size = new System.Drawing.Size(181, 22);
            this.tsmExitApp.Text = "יציאה - Alt-F4";
            this.tsmExitApp.Click += new System.EventHandler(this.tsmExitApp_Click);
            // 
            // tmrDoc
            // 
            this.tmrDoc.Interval = 300;
            this.tmrDoc.Tick += new System.EventHandler(this.tmrDoc_Tick);
            // 
            // btnExitApp
            // 
            this.btnExitApp.Location = new System.Drawing.Point(12, 278);
            this.btnExitApp.Name = "btnExitApp";
            this.btnExitApp.Size = new System.Drawing.Size(169, 23);
            this.btnExitApp.TabIndex = 8;
            this.btnExitApp.Text = "Exit Application";
            this.btnExitApp.UseVisualStyleBackColor = true;
            this.btnExitApp.Click += new System.EventHandler(this.btnExitApp_Click);
            // 
            // btnHideWindow
            // 
            this.btnHideWindow.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnHideWindow.Location = new System.Drawing.Point(12, 249);
            this.btnHideWindow.Name = "btnHideWindow";
            this.btnHideWindow.Size = new System.Drawing.Size(169, 23);
            this.btnHideWindow.TabIndex = 12;
            this.btnHideWindow.Text = "Hide Window";
            this.btnHideWindow.UseVisualStyleBackColor = true;
            this.btnHideWindow.Click += new System.EventHandler(this.btnHideWindow_Click);
            // 
            // tmrDoc_CFL
            // 
            this.tmrDoc_CFL.Interval = 200;
            this.tmrDoc_CFL.Tick += new System.EventHandler(this.tmrDoc_CFL_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnHideWindow;
            this.ClientSize = new System.Drawing.Size(443, 353);
            this.ControlBox = false;
            this.Controls.Add(this.btnHideWindow);
            this.Controls.Add(this.btnExitApp);
            this.Controls.Add(this.ststDevInfo);
            this.Controls.Add(this.gbxOprPrg);
            this.Controls.Add(this.pbxFimg);
            this.Controls.Add(this.ststMain);
            this.Controls.Add(this.gbxDebug);
            this.Controls.Add(this.gbxScannerOpr);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PRIRENIX";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.gbxScannerOpr.ResumeLayout(false);
            this.ststMain.ResumeLayout(false);
            this.ststMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxFimg)).EndInit();
            this.gbxDebug.ResumeLayout(false);
            this.gbxOprPrg.ResumeLayout(false);
            this.ststDevInfo.ResumeLayout(false);
            this.ststDevInfo.PerformLayout();
            this.cmsMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
