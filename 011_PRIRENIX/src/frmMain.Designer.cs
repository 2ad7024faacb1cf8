namespace PRIRENIX
{
    public partial class frmMain
    {
        // The designer field block InitializeComponent (frmMain.InitializeComponent.cs) fills.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnVXConnect;
        private System.Windows.Forms.Button btnVXStart;
        private System.Windows.Forms.Button btnVXDisconnect;
        private System.Windows.Forms.Button btnVXStop;
        private System.Windows.Forms.GroupBox gbxScannerOpr;
        private System.Windows.Forms.Button btnEject;
        private System.Windows.Forms.StatusStrip ststMain;
        private System.Windows.Forms.ToolStripStatusLabel stst_lblDevConnection;
        private System.Windows.Forms.ToolStripStatusLabel stst_lblKbdHook;
        private System.Windows.Forms.ToolStripStatusLabel stst_lblStatus;
        private System.Windows.Forms.PictureBox pbxFimg;
        private System.Windows.Forms.Button btnDebug;
        private System.Windows.Forms.GroupBox gbxDebug;
        private System.Windows.Forms.Timer tmrMain;
        private System.Windows.Forms.ComboBox cbxOprPrograms;
        private System.Windows.Forms.GroupBox gbxOprPrg;
        private System.Windows.Forms.Label lblOprPrgDetails;
        private System.Windows.Forms.StatusStrip ststDevInfo;
        private System.Windows.Forms.ToolStripStatusLabel stst_lblDeviceState;
        private System.Windows.Forms.ToolStripStatusLabel stst_lblPrinterState;
        private System.Windows.Forms.ToolStripStatusLabel stst_lblDevInfo;
        private System.Windows.Forms.NotifyIcon ntfMain;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem tsmPrograms;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmEject;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem connect2ChexMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmArchiveOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmArchiveDepositOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmCreateDepositFile;
        private System.Windows.Forms.ToolStripMenuItem tsmChqDeposit_StandAlone;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuPrintAgainItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmSetOprMode_CFL;
        private System.Windows.Forms.ToolStripSeparator tsmSetOprMode_CFL_Separator;
        private System.Windows.Forms.ToolStripMenuItem tsmProps;
        private System.Windows.Forms.ToolStripMenuItem tsmCtrlPanel;
        private System.Windows.Forms.ToolStripMenuItem tsmHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmExitApp;
        private System.Windows.Forms.Timer tmrDoc;
        private System.Windows.Forms.Button btnExitApp;
        private System.Windows.Forms.Button btnHideWindow;
        private System.Windows.Forms.Timer tmrDoc_CFL;
    }
}
