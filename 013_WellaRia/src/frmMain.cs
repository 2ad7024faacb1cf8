/*
 * Builds the settings window of a Windows Forms application as a partial class. It declares the
 * window's controls, a few fixed text constants, and the state held for SFTP configuration.
 * InitVars copies the debug-logging and sound switches from the static AppConfig settings into the
 * static DebugView and Sounds classes, and logs its start and end through DebugView. The start
 * message is written before any setting is applied, and the end message after all of them, so the
 * two messages can fall under different logging rules. Any exception inside InitVars is logged and
 * swallowed.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using PRIRENIX.Utils.AppConfig;
using WellaRia.Utils.DebugViewer;

using DalriNia;

// dll...

using WellaRia.Utils.Sounds;
using static DalriNia.FileConfig;

namespace WellaRia
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Maps a string key to one OptionField each. The declaration gives no initial value, so
        /// the field is null until a dictionary is assigned, and any lookup or Add before that
        /// throws NullReferenceException.
        /// </summary>
        public Dictionary<string,OptionField> OptionFields2Edit;
        #region Vars
        /// <summary>
        /// These text constants are fixed when the program is built, so changing this text means
        /// rebuilding the program.
        /// </summary>
        private const string c_strGbxPrgsInfoTitle = "תוכניות פעילות";
        private const string c_strGbxINFilesInfoTitle = "תבניות פעילות של קבצי קלט";
        private const string c_strGbxOUTFilesInfoTitle = "חשבונות פעילים";


        // Certificates of transaction experience... 
        private const string c_Certificate_strBankName_Discount = "Discount";
        private const string c_Certificate_strBankName_BLL = "Pelronia";

        /// <summary>
        /// The property is static, so one value is shared by every frmMain instance and can be read
        /// without one. Get and set pass straight through to m_bSoundsEn. This flag is separate
        /// from Sounds.bSoundsEn, which InitVars sets, and InitVars never touches this one.
        /// </summary>
        public static bool bSoundsEn { get => m_bSoundsEn; set => m_bSoundsEn = value; }

        #endregion
        #region Consts

        #endregion

        /// <summary>
        /// Starts false for every new form, so a freshly opened window begins with no pending SFTP
        /// change recorded.
        /// </summary>
        private bool m_sftpConfigurationWasChanged = false;
        /// <summary>
        /// The field initializer runs before the constructor body, so the data set already exists
        /// when constructor or event code first touches it. It lives for as long as the form does.
        /// </summary>
        private SftpConfigDataSet m_sftpConfigDataSet = new SftpConfigDataSet();

        #region Controls
        /// <summary>
        /// Holds the form's non-visual components. Like every control field in this region, it has
        /// no initializer, so it stays null until assigned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The tab control sits at the root of the tabbed layout. The TabPage fields in this region
        /// each hold one page: general, scan, programs, input files, output files, SFTP and mobile.
        /// Each of those references is null until assigned.
        /// </summary>
        private TabControl tabctrlMain;
        private TabPage tabpageGeneral;
        private TabPage tabpageScan;
        private TabPage tabpagePrograms;
        private Button btnOpen;
        private Button btnSave;
        private ComboBox cmbDeviceType;
        private Label label1;
        private Button btnClose;
        private ComboBox cmbScanFileType_Fimg;
        private Label label3;
        private CheckBox cbxScanAddToMimg_Fimg;
        private ComboBox cmbScanResolution_Fimg;
        private Label label4;
        private GroupBox gbxScanFimg;
        private GroupBox gbxScanRimg;
        private Label label5;
        private ComboBox cmbScanResolution_Rimg;
        private ComboBox cmbScanFileType_Rimg;
        private Label label6;
        private CheckBox cbxScanAddToMimg_Rimg;
        private StatusStrip stsMain;
        private ToolStripStatusLabel stsMain_lblStatus;
        private Button btnNew;
        private GroupBox gbxPrgsInfo;
        private ComboBox cmbPrgsInfo_PrgName;
        private Label label10;
        private Label lblPrgsInfo_PrgDetails;
        private Button btnPrgsInfo_PrgEdit;
        private Button btnPrgsInfo_PrgDelete;
        private ComboBox cmbPrg_Window;
        private Label label12;
        private TextBox tbxPrg_Name;
        private Label label11;
        private CheckBox cbxPrg_Fimg;
        private CheckBox cbxPrg_Rimg;
        private ComboBox cmbPrg_DocEndPos;
        private Label label13;
        private GroupBox gbxPrgDetails;
        private TextBox tbxPrg_KbdLine;
        private Button btnPrg_Add;
        private Label label14;
        private Button btnPrg_New;
        private GroupBox gbxGenReader;
        private Label lblPrgsInfo_KbdTemplate;
        private Label label16;
        private ContextMenuStrip cmsPrgsInfo_KbdTemplate;
        private ToolStripMenuItem tsmiPrgsInfo_KbdTemplate_Copy;
        private ComboBox cmbPrg_PrintEn;
        private Label label2;
        private Label label15;
        private TextBox tbxPrg_PrintLine;
        private GroupBox gbxDoubleFeed;
        private CheckBox cbxDoubleFeedEn;
        private Label label17;
        private NumericUpDown nudDF_Power;
        private GroupBox gbxMICR;
        private Label label18;
        private ComboBox cmbMicrFont;
        private Button btnPrg_PrintFileBrowse;
        private CheckBox cbxArchiveEn;
        private GroupBox gbxArchiveDetails;
        private Button btnArchive_Browse;
        private Label label8;
        private Label label9;
        private ComboBox cmbArchiveFileNameType;
        private ComboBox cmbArchiveSubDirType;
        private TextBox tbxArchiveFilesSavePath;
        private Label label7;
        private GroupBox gbxArchive;
        private GroupBox gbxScan;
        private Button btnDebug1;
        private Button btnPrgsInfo_PrgDeleteAll;
        private Button btnDefVals;
        private ComboBox cmbPrg_CheckCheque;
        private Label label19;
        private GroupBox gbxDateField;
        private Label label20;
        private ComboBox cmbDateFieldInit;
        private Button btnPrg_PrintFileCreate;
        private CheckBox cbxScanIQAEn_Rimg;
        private CheckBox cbxScanIQAEn_Fimg;
        private GroupBox gbxScanRimg2;
        private CheckBox cbxScanIQAEn_Rimg2;
        private Label label23;
        private ComboBox cmbScanResolution_Rimg2;
        private ComboBox cmbScanFileType_Rimg2;
        private Label label24;
        private CheckBox cbxScanAddToMimg_Rimg2;
        private GroupBox gbxScanFimg2;
        private CheckBox cbxScanIQAEn_Fimg2;
        private Label label21;
        private ComboBox cmbScanResolution_Fimg2;
        private ComboBox cmbScanFileType_Fimg2;
        private Label label22;
        private CheckBox cbxScanAddToMimg_Fimg2;
        private TabPage tabpageINFiles;
        private TabPage tabpageOUTFiles;
        private GroupBox gbxOUTFileDetails;
        private CheckBox cbxOUTFiles_ImagesEn;
        private Button btnOUTFiles_BrowsePath;
        private Label label27;
        private Button btnOUTFiles_FileNew;
        private Button btnOUTFiles_FileAdd;
        private Label label29;
        private Label label30;
        private Label label31;
        private TextBox tbxOUTFiles_FileName;
        private GroupBox gbxOUTFilesInfo;
        private Button btnOUTFilesInfo_FilesDelAll;
        private Button btnOUTFilesInfo_FileDel;
        private Button btnOUTFilesInfo_FileEdit;
        private Label lblOUTFilesInfo_FileDetails;
        private ComboBox cmbOUTFilesInfo_FileName;
        private Label label35;
        private Button btnOUTFiles_BrowsePathSafe;
        private TextBox tbxOUTFiles_PathSafe;
        private TextBox tbxOUTFiles_Path;
        private TextBox tbxOUTFiles_AccountNo;
        private Label label38;
        private Label label37;
        private Label label36;
        private TextBox tbxOUTFiles_AccountType;
        private TextBox tbxOUTFiles_BranchNo;
        private TextBox tbxOUTFiles_BankNo;
        private GroupBox gbxINFileDetails;
        private TextBox tbxINFiles_FilePath;
        private Label label25;
        private Label label26;
        private Label label28;
        private CheckBox cbxINFiles_AutoRunEn;
        private Button btnINFiles_FilePathBrowse;
        private Label label32;
        private Button btnINFiles_FileNew;
        private Button btnINFiles_FileAdd;
        private Label label33;
        private Label label34;
        private Label label39;
        private TextBox tbxINFiles_FileName;
        private GroupBox gbxINFilesInfo;
        private Button btnINFilesInfo_FilesDelAll;
        private Button btnINFilesInfo_FileDel;
        private Button btnINFilesInfo_FileEdit;
        private Label lblINFilesInfo_FileDetails;
        private ComboBox cmbINFilesInfo_FileName;
        private Label label41;
        private CheckBox cbxINFiles_DecimalPoint;
        private CheckBox cbxINFiles_DelAtEnd;
        private CheckBox cbxINFiles_Enable;
        private ComboBox cmbINFiles_FileType;
        private ComboBox cmbINFiles_DateFormat;
        private ComboBox cmbINFiles_ParsingDir;
        private ComboBox cmbINFiles_FileHeaderNofLines;
        private ComboBox cmbINFiles_ParsingMode;
        private GroupBox gbxINFiles_ChqFields;
        private DataGridView dgvINFiles_ChqFields;
        private Button btnINFiles_FileExampleShow;
        private DataGridViewTextBoxColumn StartPos_Col;
        private DataGridViewTextBoxColumn EndPos;
        private TextBox tbxINFilesInfo_FileDetails;
        private GroupBox gbxDebug;
        private Button btnDebug2;
        private ContextMenuStrip csmINFiles_DgvChqFields;
        private ToolStripMenuItem tsmiINFiles_DgvChqFields_Clear;
        private GroupBox gbxIOFilesDetails;
        private Button btnIOFiles_BrowseArchivePath;
        private TextBox tbxIOFiles_ArchivePath;
        private Label label40;
        private GroupBox gbxArchiveEx;
        private CheckBox cbxArchiveEx_En;
        private GroupBox gbxArchiveEx_Details;
        private Button btnArchiveEx_Browse;
        private Label label42;
        private Label label43;
        private ComboBox cmbArchiveEx_FileNameType;
        private ComboBox cmbArchiveEx_SubDirType;
        private TextBox tbxArchiveEx_FilesSavePath;
        private Label label44;
        private GroupBox gbxCertificates;
        private GroupBox gbxCertificate_Discount;
        private TextBox tbxCertificate_Discount_Path;
        private Button btnCertificate_Discount_PathBrowse;
        private Label label45;
        private Label label46;
        private TextBox tbxCertificate_Discount_Password;
        private Label lblCertificate_Discount_Password;
        private CheckBox cbxCertificate_Discount_En;
        private CheckBox cbxCertificate_BLL_En;
        private GroupBox gbxCertificate_BLL;
        private Label lblCertificate_BLL_Password;
        private TextBox tbxCertificate_BLL_Password;
        private Label label48;
        private TextBox tbxCertificate_BLL_Path;
        private Button btnCertificate_BLL_PathBrowse;
        private Label label49;
        private ToolTip toolTip_General_01;
        private TextBox tbxINFiles_AccFields_PathSafe;
        private Label label50;
        private Button btnINFiles_AccFields_PathSafeBrowse;
        private TextBox tbxINFiles_AccFields_Path;
        private Label label47;
        private Button btnINFiles_AccFields_PathBrowse;
        private CheckBox accountLoadEnabledCheckBox;
        private GroupBox groupBox1;
        private CheckBox cbxDupMerge;
        private GroupBox groupBox2;
        private CheckBox smartJetCheckBox;
        private GroupBox DB_CheckGroupBox;
        private Label label54;
        private TextBox PassWordText;
        private Label label53;
        private TextBox UserNameText;
        private Label label52;
        private TextBox PrmtCodeText;
        private Label label51;
        private TextBox SubsCodeText;
        private GroupBox optValGroupBox;
        private Label optGrpLabel;
        private ComboBox generalOptionsComboBox;
        private Button generalEditOptionButton;
        private Button generalAddOptionButton;
        private Button generalRemoveOptionButton;
        private GroupBox groupBox3;
        private TextBox tmpFilespathTextBox;
        private Label label55;
        private Button tmpFilesPathBrowseBtn;
        private GroupBox dbGroupBox;
        private Button dbPathButton;
        private TextBox dbPathTextBox;
        private Label dbPathLabel;
        private CheckBox enableCheckBox;
        private Label dbTypeLabel;
        private ComboBox cmbDbType;
        private CheckBox enableBdCheckBox;
        private GroupBox groupBox4;
        private Label label56;
        private ComboBox kioskKbCombo;
        private TabPage sftConfigTabPage;
        private DataGridView sftpDataGridView;
        private Label label57;
        private BindingSource sftpConfigDataSetBindingSource;
        private Button sftpSaveConfigBtn;
        private Button addSftpRowButton;
        private Button deleteSftpRowButton;
        private Button multiSftpRowButton;
        private CheckBox cyberArkCheckBox;
        private GroupBox qrCtrOnGroupBox;
        private CheckBox qrCtrOnCheckBox;
        private Label label59;
        private ComboBox qrCtrOnComboBox;
        private TabPage tabPageMobile;
        private GroupBox connectDetailGroupBox;
        private TextBox mobileApiKeyTextBox;
        private Label label58;
        private TextBox mobileUrlTextBox;
        private Label label61;
        private Label sessionModeLabel;
        private ComboBox sessionModeComboBox;
        private Label terminalIdLabel;
        private TextBox terminalIdTextBox;
        private CheckBox mobileCheckBox;
        private Label label60;
        private TextBox workspaceIdTextBox;
        private Label label62;
        private ComboBox comboOUTFiles_deposit2;
        private CheckBox uploadToChexCheckBox;
        /// <summary>
        /// This is the last control field. The region only declares references, so creating
        /// controls, setting their layout and wiring their events all happen outside these
        /// declarations.
        /// </summary>
        private CheckBox downloadImgFromChexCheckBox;
        #endregion

        #region Methods
        // Initialization...
        private void InitVars()
        {
            // The whole body runs inside one try block, so a failure while reading configuration
            // or setting DebugView never reaches the caller. InitVars always returns normally,
            // even when only some settings were applied.
            try
            {
                String strMsg = "Start.";
                // This start message is written before the debug settings below are copied.
                // Whether it is shown or logged to file therefore depends on the DebugView
                // settings in force before InitVars runs, not on AppConfig.
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, 
                    "frmMain", "InitVars", strMsg);
                // The debug settings are copied one at a time into DebugView's static members.
                // Because those members are static, the values apply process-wide to every later
                // DebugView.Write, not just to calls from this form.
                DebugView.bDebugEn = AppConfig.Debug_bEn;
                DebugView.iDebugLevel = AppConfig.Debug_iLevel;
                DebugView.bDebugFileLogEn = AppConfig.Debug_bLogFileEn;
                // The log file path is the last debug setting assigned. If an earlier AppConfig
                // getter throws, for example Debug_iLevel, then the level, the file flag, this
                // path and the sound flag all keep their previous values, while bDebugEn already
                // holds the new one.
                DebugView.strDebugFileLogName = AppConfig.Debug_strLogFilePath;
                // Sound... 
                Sounds.bSoundsEn = AppConfig.Sound_bEn;
                // The end message is written after every setting is in place, so it already
                // follows the new AppConfig values. It uses the Info type rather than the InfoEx
                // type of the start message, so the two can be told apart by type.
                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                    "frmMain", "InitVars", strMsg);
            }
            catch (Exception ex)
            {
                // Catches any exception from the AppConfig getters or the DebugView and Sounds
                // setters. The exception text is appended to a fixed prefix, and nothing is
                // rethrown. Settings assigned before the throw stay in effect.
                String strMsg = "Fatal error..." + ex.Message;
                // The error is reported through DebugView itself. It is therefore governed by
                // whatever mix of old and new debug settings was in place when the exception
                // occurred.
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, 
                    "frmMain", "InitVars", strMsg);
            }
        }
        #endregion
    }
}
