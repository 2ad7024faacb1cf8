namespace WellaRia
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.tabctrlMain = new System.Windows.Forms.TabControl();
            this.tabpageGeneral = new System.Windows.Forms.TabPage();
            this.qrCtrOnGroupBox = new System.Windows.Forms.GroupBox();
            this.qrCtrOnCheckBox = new System.Windows.Forms.CheckBox();
            this.label59 = new System.Windows.Forms.Label();
            this.qrCtrOnComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label56 = new System.Windows.Forms.Label();
            this.kioskKbCombo = new System.Windows.Forms.ComboBox();
            this.dbGroupBox = new System.Windows.Forms.GroupBox();
            this.dbTypeLabel = new System.Windows.Forms.Label();
            this.enableCheckBox = new System.Windows.Forms.CheckBox();
            this.cmbDbType = new System.Windows.Forms.ComboBox();
            this.dbPathButton = new System.Windows.Forms.Button();
            this.dbPathTextBox = new System.Windows.Forms.TextBox();
            this.dbPathLabel = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tmpFilesPathBrowseBtn = new System.Windows.Forms.Button();
            this.tmpFilespathTextBox = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.optValGroupBox = new System.Windows.Forms.GroupBox();
            this.generalEditOptionButton = new System.Windows.Forms.Button();
            this.generalAddOptionButton = new System.Windows.Forms.Button();
            this.optGrpLabel = new System.Windows.Forms.Label();
            this.generalRemoveOptionButton = new System.Windows.Forms.Button();
            this.generalOptionsComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.smartJetCheckBox = new System.Windows.Forms.CheckBox();
            this.gbxDebug = new System.Windows.Forms.GroupBox();
            this.btnDebug2 = new System.Windows.Forms.Button();
            this.btnDebug1 = new System.Windows.Forms.Button();
            this.gbxDateField = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cmbDateFieldInit = new System.Windows.Forms.ComboBox();
            this.gbxMICR = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cmbMicrFont = new System.Windows.Forms.ComboBox();
            this.gbxDoubleFeed = new System.Windows.Forms.GroupBox();
            this.nudDF_Power = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.cbxDoubleFeedEn = new System.Windows.Forms.CheckBox();
            this.gbxGenReader = new System.Windows.Forms.GroupBox();
            this.mobileCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbDeviceType = new System.Windows.Forms.ComboBox();
            this.tabpageScan = new System.Windows.Forms.TabPage();
            this.gbxCertificates = new System.Windows.Forms.GroupBox();
            this.cbxCertificate_BLL_En = new System.Windows.Forms.CheckBox();
            this.gbxCertificate_BLL = new System.Windows.Forms.GroupBox();
            this.lblCertificate_BLL_Password = new System.Windows.Forms.Label();
            this.tbxCertificate_BLL_Password = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.tbxCertificate_BLL_Path = new System.Windows.Forms.TextBox();
            this.btnCertificate_BLL_PathBrowse = new System.Windows.Forms.Button();
            this.label49 = new System.Windows.Forms.Label();
            this.cbxCertificate_Discount_En = new System.Windows.Forms.CheckBox();
            this.gbxCertificate_Discount = new System.Windows.Forms.GroupBox();
            this.lblCertificate_Discount_Password = new System.Windows.Forms.Label();
            this.tbxCertificate_Discount_Password = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.tbxCertificate_Discount_Path = new System.Windows.Forms.TextBox();
            this.btnCertificate_Discount_PathBrowse = new System.Windows.Forms.Button();
            this.label45 = new System.Windows.Forms.Label();
            this.gbxArchiveEx = new System.Windows.Forms.GroupBox();
            this.cbxArchiveEx_En = new System.Windows.Forms.CheckBox();
            this.gbxArchiveEx_Details = new System.Windows.Forms.GroupBox();
            this.btnArchiveEx_Browse = new System.Windows.Forms.Button();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.cmbArchiveEx_FileNameType = new System.Windows.Forms.ComboBox();
            this.cmbArchiveEx_SubDirType = new System.Windows.Forms.ComboBox();
            this.tbxArchiveEx_FilesSavePath = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.gbxArchive = new System.Windows.Forms.GroupBox();
            this.cbxArchiveEn = new System.Windows.Forms.CheckBox();
            this.gbxArchiveDetails = new System.Windows.Forms.GroupBox();
            this.btnArchive_Browse = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbArchiveFileNameType = new System.Windows.Forms.ComboBox();
            this.cmbArchiveSubDirType = new System.Windows.Forms.ComboBox();
            this.tbxArchiveFilesSavePath = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.gbxScan = new System.Windows.Forms.GroupBox();
            this.gbxScanRimg2 = new System.Windows.Forms.GroupBox();
            this.cbxScanIQAEn_Rimg2 = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbScanResolution_Rimg2 = new System.Windows.Forms.ComboBox();
            this.cmbScanFileType_Rimg2 = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cbxScanAddToMimg_Rimg2 = new System.Windows.Forms.CheckBox();
            this.gbxScanFimg2 = new System.Windows.Forms.GroupBox();
            this.cbxScanIQAEn_Fimg2 = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cmbScanResolution_Fimg2 = new System.Windows.Forms.ComboBox();
            this.cmbScanFileType_Fimg2 = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbxScanAddToMimg_Fimg2 = new System.Windows.Forms.CheckBox();
            this.gbxScanRimg = new System.Windows.Forms.GroupBox();
            this.cbxScanIQAEn_Rimg = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbScanResolution_Rimg = new System.Windows.Forms.ComboBox();
            this.cmbScanFileType_Rimg = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbxScanAddToMimg_Rimg = new System.Windows.Forms.CheckBox();
            this.gbxScanFimg = new System.Windows.Forms.GroupBox();
            this.cbxScanIQAEn_Fimg = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbScanResolution_Fimg = new System.Windows.Forms.ComboBox();
            this.cmbScanFileType_Fimg = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxScanAddToMimg_Fimg = new System.Windows.Forms.CheckBox();
            this.tabpagePrograms = new System.Windows.Forms.TabPage();
            this.enableBdCheckBox = new System.Windows.Forms.CheckBox();
            this.DB_CheckGroupBox = new System.Windows.Forms.GroupBox();
            this.label54 = new System.Windows.Forms.Label();
            this.PassWordText = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.UserNameText = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.PrmtCodeText = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.SubsCodeText = new System.Windows.Forms.TextBox();
            this.gbxPrgDetails = new System.Windows.Forms.GroupBox();
            this.btnPrg_PrintFileCreate = new System.Windows.Forms.Button();
            this.cmbPrg_CheckCheque = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cbxPrg_Fimg = new System.Windows.Forms.CheckBox();
            this.cbxPrg_Rimg = new System.Windows.Forms.CheckBox();
            this.btnPrg_PrintFileBrowse = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.tbxPrg_PrintLine = new System.Windows.Forms.TextBox();
            this.cmbPrg_PrintEn = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnPrg_New = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.btnPrg_Add = new System.Windows.Forms.Button();
            this.cmbPrg_DocEndPos = new System.Windows.Forms.ComboBox();
            this.tbxPrg_KbdLine = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tbxPrg_Name = new System.Windows.Forms.TextBox();
            this.cmbPrg_Window = new System.Windows.Forms.ComboBox();
            this.gbxPrgsInfo = new System.Windows.Forms.GroupBox();
            this.btnPrgsInfo_PrgDeleteAll = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.lblPrgsInfo_KbdTemplate = new System.Windows.Forms.Label();
            this.cmsPrgsInfo_KbdTemplate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiPrgsInfo_KbdTemplate_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrgsInfo_PrgDelete = new System.Windows.Forms.Button();
            this.btnPrgsInfo_PrgEdit = new System.Windows.Forms.Button();
            this.lblPrgsInfo_PrgDetails = new System.Windows.Forms.Label();
            this.cmbPrgsInfo_PrgName = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tabpageINFiles = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxDupMerge = new System.Windows.Forms.CheckBox();
            this.gbxINFileDetails = new System.Windows.Forms.GroupBox();
            this.accountLoadEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.tbxINFiles_AccFields_PathSafe = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.btnINFiles_AccFields_PathSafeBrowse = new System.Windows.Forms.Button();
            this.tbxINFiles_AccFields_Path = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.btnINFiles_AccFields_PathBrowse = new System.Windows.Forms.Button();
            this.btnINFiles_FileExampleShow = new System.Windows.Forms.Button();
            this.gbxINFiles_ChqFields = new System.Windows.Forms.GroupBox();
            this.dgvINFiles_ChqFields = new System.Windows.Forms.DataGridView();
            this.StartPos_Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndPos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.csmINFiles_DgvChqFields = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiINFiles_DgvChqFields_Clear = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbINFiles_FileType = new System.Windows.Forms.ComboBox();
            this.cmbINFiles_DateFormat = new System.Windows.Forms.ComboBox();
            this.cmbINFiles_ParsingDir = new System.Windows.Forms.ComboBox();
            this.cmbINFiles_FileHeaderNofLines = new System.Windows.Forms.ComboBox();
            this.cmbINFiles_ParsingMode = new System.Windows.Forms.ComboBox();
            this.cbxINFiles_DecimalPoint = new System.Windows.Forms.CheckBox();
            this.cbxINFiles_DelAtEnd = new System.Windows.Forms.CheckBox();
            this.cbxINFiles_Enable = new System.Windows.Forms.CheckBox();
            this.tbxINFiles_FilePath = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.cbxINFiles_AutoRunEn = new System.Windows.Forms.CheckBox();
            this.btnINFiles_FilePathBrowse = new System.Windows.Forms.Button();
            this.label32 = new System.Windows.Forms.Label();
            this.btnINFiles_FileNew = new System.Windows.Forms.Button();
            this.btnINFiles_FileAdd = new System.Windows.Forms.Button();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.tbxINFiles_FileName = new System.Windows.Forms.TextBox();
            this.gbxINFilesInfo = new System.Windows.Forms.GroupBox();
            this.tbxINFilesInfo_FileDetails = new System.Windows.Forms.TextBox();
            this.btnINFilesInfo_FilesDelAll = new System.Windows.Forms.Button();
            this.btnINFilesInfo_FileDel = new System.Windows.Forms.Button();
            this.btnINFilesInfo_FileEdit = new System.Windows.Forms.Button();
            this.lblINFilesInfo_FileDetails = new System.Windows.Forms.Label();
            this.cmbINFilesInfo_FileName = new System.Windows.Forms.ComboBox();
            this.label41 = new System.Windows.Forms.Label();
            this.tabpageOUTFiles = new System.Windows.Forms.TabPage();
            this.gbxIOFilesDetails = new System.Windows.Forms.GroupBox();
            this.cyberArkCheckBox = new System.Windows.Forms.CheckBox();
            this.btnIOFiles_BrowseArchivePath = new System.Windows.Forms.Button();
            this.tbxIOFiles_ArchivePath = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.gbxOUTFileDetails = new System.Windows.Forms.GroupBox();
            this.label62 = new System.Windows.Forms.Label();
            this.comboOUTFiles_deposit2 = new System.Windows.Forms.ComboBox();
            this.tbxOUTFiles_AccountType = new System.Windows.Forms.TextBox();
            this.tbxOUTFiles_BranchNo = new System.Windows.Forms.TextBox();
            this.tbxOUTFiles_BankNo = new System.Windows.Forms.TextBox();
            this.btnOUTFiles_BrowsePathSafe = new System.Windows.Forms.Button();
            this.tbxOUTFiles_PathSafe = new System.Windows.Forms.TextBox();
            this.tbxOUTFiles_Path = new System.Windows.Forms.TextBox();
            this.tbxOUTFiles_AccountNo = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.cbxOUTFiles_ImagesEn = new System.Windows.Forms.CheckBox();
            this.btnOUTFiles_BrowsePath = new System.Windows.Forms.Button();
            this.label27 = new System.Windows.Forms.Label();
            this.btnOUTFiles_FileNew = new System.Windows.Forms.Button();
            this.btnOUTFiles_FileAdd = new System.Windows.Forms.Button();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.tbxOUTFiles_FileName = new System.Windows.Forms.TextBox();
            this.gbxOUTFilesInfo = new System.Windows.Forms.GroupBox();
            this.btnOUTFilesInfo_FilesDelAll = new System.Windows.Forms.Button();
            this.btnOUTFilesInfo_FileDel = new System.Windows.Forms.Button();
            this.btnOUTFilesInfo_FileEdit = new System.Windows.Forms.Button();
            this.lblOUTFilesInfo_FileDetails = new System.Windows.Forms.Label();
            this.cmbOUTFilesInfo_FileName = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.sftConfigTabPage = new System.Windows.Forms.TabPage();
            this.multiSftpRowButton = new System.Windows.Forms.Button();
            this.addSftpRowButton = new System.Windows.Forms.Button();
            this.deleteSftpRowButton = new System.Windows.Forms.Button();
            this.sftpSaveConfigBtn = new System.Windows.Forms.Button();
            this.sftpDataGridView = new System.Windows.Forms.DataGridView();
            this.label57 = new System.Windows.Forms.Label();
            this.tabPageMobile = new System.Windows.Forms.TabPage();
            this.downloadImgFromChexCheckBox = new System.Windows.Forms.CheckBox();
            this.uploadToChexCheckBox = new System.Windows.Forms.CheckBox();
            this.label60 = new System.Windows.Forms.Label();
            this.workspaceIdTextBox = new System.Windows.Forms.TextBox();
            this.terminalIdLabel = new System.Windows.Forms.Label();
            this.terminalIdTextBox = new System.Windows.Forms.TextBox();
            this.sessionModeLabel = new System.Windows.Forms.Label();
            this.sessionModeComboBox = new System.Windows.Forms.ComboBox();
            this.connectDetailGroupBox = new System.Windows.Forms.GroupBox();
            this.mobileApiKeyTextBox = new System.Windows.Forms.TextBox();
            this.label58 = new System.Windows.Forms.Label();
            this.mobileUrlTextBox = new System.Windows.Forms.TextBox();
            this.label61 = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.stsMain = new System.Windows.Forms.StatusStrip();
            this.stsMain_lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnDefVals = new System.Windows.Forms.Button();
            this.toolTip_General_01 = new System.Windows.Forms.ToolTip(this.components);
            this.sftpConfigDataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabctrlMain.SuspendLayout();
            this.tabpageGeneral.SuspendLayout();
            this.qrCtrOnGroupBox.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.dbGroupBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.optValGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbxDebug.SuspendLayout();
            this.gbxDateField.SuspendLayout();
            this.gbxMICR.SuspendLayout();
            this.gbxDoubleFeed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDF_Power)).BeginInit();
            this.gbxGenReader.SuspendLayout();
            this.tabpageScan.SuspendLayout();
            this.gbxCertificates.SuspendLayout();
            this.gbxCertificate_BLL.SuspendLayout();
            this.gbxCertificate_Discount.SuspendLayout();
            this.gbxArchiveEx.SuspendLayout();
            this.gbxArchiveEx_Details.SuspendLayout();
            this.gbxArchive.SuspendLayout();
            this.gbxArchiveDetails.SuspendLayout();
            this.gbxScan.SuspendLayout();
            this.gbxScanRimg2.SuspendLayout();
            this.gbxScanFimg2.SuspendLayout();
            this.gbxScanRimg.SuspendLayout();
            this.gbxScanFimg.SuspendLayout();
            this.tabpagePrograms.SuspendLayout();
            this.DB_CheckGroupBox.SuspendLayout();
            this.gbxPrgDetails.SuspendLayout();
            this.gbxPrgsInfo.SuspendLayout();
            this.cmsPrgsInfo_KbdTemplate.SuspendLayout();
            this.tabpageINFiles.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbxINFileDetails.SuspendLayout();
            this.gbxINFiles_ChqFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvINFiles_ChqFields)).BeginInit();
            this.csmINFiles_DgvChqFields.SuspendLayout();
            this.gbxINFilesInfo.SuspendLayout();
            this.tabpageOUTFiles.SuspendLayout();
            this.gbxIOFilesDetails.SuspendLayout();
            this.gbxOUTFileDetails.SuspendLayout();
            this.gbxOUTFilesInfo.SuspendLayout();
            this.sftConfigTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sftpDataGridView)).BeginInit();
            this.tabPageMobile.SuspendLayout();
            this.connectDetailGroupBox.SuspendLayout();
            this.stsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sftpConfigDataSetBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tabctrlMain
            // 
            this.tabctrlMain.Controls.Add(this.tabpageGeneral);
            this.tabctrlMain.Controls.Add(this.tabpageScan);
            this.tabctrlMain.Controls.Add(this.tabpagePrograms);
            this.tabctrlMain.Controls.Add(this.tabpageINFiles);
            this.tabctrlMain.Controls.Add(this.tabpageOUTFiles);
            this.tabctrlMain.Controls.Add(this.sftConfigTabPage);
            this.tabctrlMain.Controls.Add(this.tabPageMobile);
            this.tabctrlMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabctrlMain.Location = new System.Drawing.Point(0, 0);
            this.tabctrlMain.Name = "tabctrlMain";
            this.tabctrlMain.RightToLeftLayout = true;
            this.tabctrlMain.SelectedIndex = 0;
            this.tabctrlMain.Size = new System.Drawing.Size(807, 638);
            this.tabctrlMain.TabIndex = 0;
            this.tabctrlMain.Enter += new System.EventHandler(this.tabctrlMain_Enter);
            this.tabctrlMain.Leave += new System.EventHandler(this.tabctrlMain_Leave);
            // 
            // tabpageGeneral
            // 
            this.tabpageGeneral.Controls.Add(this.qrCtrOnGroupBox);
            this.tabpageGeneral.Controls.Add(this.groupBox4);
            this.tabpageGeneral.Controls.Add(this.dbGroupBox);
            this.tabpageGeneral.Controls.Add(this.groupBox3);
            this.tabpageGeneral.Controls.Add(this.optValGroupBox);
            this.tabpageGeneral.Controls.Add(this.groupBox2);
            this.tabpageGeneral.Controls.Add(this.gbxDebug);
            this.tabpageGeneral.Controls.Add(this.gbxDateField);
            this.tabpageGeneral.Controls.Add(this.gbxMICR);
            this.tabpageGeneral.Controls.Add(this.gbxDoubleFeed);
            this.tabpageGeneral.Controls.Add(this.gbxGenReader);
            this.tabpageGeneral.Location = new System.Drawing.Point(4, 24);
            this.tabpageGeneral.Name = "tabpageGeneral";
            this.tabpageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageGeneral.Size = new System.Drawing.Size(799, 610);
            this.tabpageGeneral.TabIndex = 0;
            this.tabpageGeneral.Text = "כללי";
            this.tabpageGeneral.UseVisualStyleBackColor = true;
            // 
            // qrCtrOnGroupBox
            // 
            this.qrCtrOnGroupBox.Controls.Add(this.qrCtrOnCheckBox);
            this.qrCtrOnGroupBox.Controls.Add(this.label59);
            this.qrCtrOnGroupBox.Controls.Add(this.qrCtrOnComboBox);
            this.qrCtrOnGroupBox.Location = new System.Drawing.Point(70, 141);
            this.qrCtrOnGroupBox.Name = "qrCtrOnGroupBox";
            this.qrCtrOnGroupBox.Size = new System.Drawing.Size(336, 74);
            this.qrCtrOnGroupBox.TabIndex = 3;
            this.qrCtrOnGroupBox.TabStop = false;
            this.qrCtrOnGroupBox.Text = "מקש הפעלה";
            this.qrCtrOnGroupBox.Visible = false;
            // 
            // qrCtrOnCheckBox
            // 
            this.qrCtrOnCheckBox.AutoSize = true;
            this.qrCtrOnCheckBox.Location = new System.Drawing.Point(24, 33);
            this.qrCtrOnCheckBox.Name = "qrCtrOnCheckBox";
            this.qrCtrOnCheckBox.Size = new System.Drawing.Size(58, 19);
            this.qrCtrOnCheckBox.TabIndex = 12;
            this.qrCtrOnCheckBox.Text = "CTRL";
            this.qrCtrOnCheckBox.UseVisualStyleBackColor = true;
            // 
            // label59
            // 
            this.label59.Location = new System.Drawing.Point(248, 30);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(58, 24);
            this.label59.TabIndex = 0;
            this.label59.Text = "מקש:";
            this.label59.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // qrCtrOnComboBox
            // 
            this.qrCtrOnComboBox.FormattingEnabled = true;
            this.qrCtrOnComboBox.Location = new System.Drawing.Point(101, 30);
            this.qrCtrOnComboBox.Name = "qrCtrOnComboBox";
            this.qrCtrOnComboBox.Size = new System.Drawing.Size(140, 23);
            this.qrCtrOnComboBox.TabIndex = 1;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label56);
            this.groupBox4.Controls.Add(this.kioskKbCombo);
            this.groupBox4.Location = new System.Drawing.Point(555, 482);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(236, 74);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "משטר קיוסק";
            // 
            // label56
            // 
            this.label56.Location = new System.Drawing.Point(171, 30);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(58, 24);
            this.label56.TabIndex = 0;
            this.label56.Text = "מקלדת:";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // kioskKbCombo
            // 
            this.kioskKbCombo.FormattingEnabled = true;
            this.kioskKbCombo.Items.AddRange(new object[] {
            "Off",
            "OnScreenKeyboard",
            "NumPad"});
            this.kioskKbCombo.Location = new System.Drawing.Point(25, 30);
            this.kioskKbCombo.Name = "kioskKbCombo";
            this.kioskKbCombo.Size = new System.Drawing.Size(140, 23);
            this.kioskKbCombo.TabIndex = 1;
            // 
            // dbGroupBox
            // 
            this.dbGroupBox.Controls.Add(this.dbTypeLabel);
            this.dbGroupBox.Controls.Add(this.enableCheckBox);
            this.dbGroupBox.Controls.Add(this.cmbDbType);
            this.dbGroupBox.Controls.Add(this.dbPathButton);
            this.dbGroupBox.Controls.Add(this.dbPathTextBox);
            this.dbGroupBox.Controls.Add(this.dbPathLabel);
            this.dbGroupBox.Location = new System.Drawing.Point(136, 307);
            this.dbGroupBox.Name = "dbGroupBox";
            this.dbGroupBox.Size = new System.Drawing.Size(376, 139);
            this.dbGroupBox.TabIndex = 5;
            this.dbGroupBox.TabStop = false;
            this.dbGroupBox.Text = "בסיס נתונים";
            // 
            // dbTypeLabel
            // 
            this.dbTypeLabel.Location = new System.Drawing.Point(269, 57);
            this.dbTypeLabel.Name = "dbTypeLabel";
            this.dbTypeLabel.Size = new System.Drawing.Size(101, 24);
            this.dbTypeLabel.TabIndex = 2;
            this.dbTypeLabel.Text = "סוג בסיס נתונים:";
            this.dbTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // enableCheckBox
            // 
            this.enableCheckBox.AutoSize = true;
            this.enableCheckBox.Location = new System.Drawing.Point(176, 11);
            this.enableCheckBox.Name = "enableCheckBox";
            this.enableCheckBox.Size = new System.Drawing.Size(111, 19);
            this.enableCheckBox.TabIndex = 12;
            this.enableCheckBox.Text = "הפעל בסיס נתונים";
            this.enableCheckBox.UseVisualStyleBackColor = true;
            // 
            // cmbDbType
            // 
            this.cmbDbType.FormattingEnabled = true;
            this.cmbDbType.Location = new System.Drawing.Point(75, 57);
            this.cmbDbType.Name = "cmbDbType";
            this.cmbDbType.Size = new System.Drawing.Size(175, 23);
            this.cmbDbType.TabIndex = 3;
            // 
            // dbPathButton
            // 
            this.dbPathButton.Location = new System.Drawing.Point(256, 105);
            this.dbPathButton.Name = "dbPathButton";
            this.dbPathButton.Size = new System.Drawing.Size(31, 23);
            this.dbPathButton.TabIndex = 2;
            this.dbPathButton.Text = "...";
            this.dbPathButton.UseVisualStyleBackColor = true;
            this.dbPathButton.Click += new System.EventHandler(this.dbPathButton_Click);
            // 
            // dbPathTextBox
            // 
            this.dbPathTextBox.Location = new System.Drawing.Point(6, 105);
            this.dbPathTextBox.Name = "dbPathTextBox";
            this.dbPathTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dbPathTextBox.Size = new System.Drawing.Size(244, 21);
            this.dbPathTextBox.TabIndex = 1;
            this.dbPathTextBox.DoubleClick += new System.EventHandler(this.dbPathTextBox_DoubleClick);
            // 
            // dbPathLabel
            // 
            this.dbPathLabel.Location = new System.Drawing.Point(293, 102);
            this.dbPathLabel.Name = "dbPathLabel";
            this.dbPathLabel.Size = new System.Drawing.Size(77, 24);
            this.dbPathLabel.TabIndex = 0;
            this.dbPathLabel.Text = "נתיב לקבצים";
            this.dbPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tmpFilesPathBrowseBtn);
            this.groupBox3.Controls.Add(this.tmpFilespathTextBox);
            this.groupBox3.Controls.Add(this.label55);
            this.groupBox3.Location = new System.Drawing.Point(139, 221);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(376, 74);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "קבצים זמניים";
            // 
            // tmpFilesPathBrowseBtn
            // 
            this.tmpFilesPathBrowseBtn.Location = new System.Drawing.Point(256, 34);
            this.tmpFilesPathBrowseBtn.Name = "tmpFilesPathBrowseBtn";
            this.tmpFilesPathBrowseBtn.Size = new System.Drawing.Size(31, 23);
            this.tmpFilesPathBrowseBtn.TabIndex = 2;
            this.tmpFilesPathBrowseBtn.Text = "...";
            this.tmpFilesPathBrowseBtn.UseVisualStyleBackColor = true;
            this.tmpFilesPathBrowseBtn.Click += new System.EventHandler(this.tmpFilesPathBrowseBtn_Click);
            // 
            // tmpFilespathTextBox
            // 
            this.tmpFilespathTextBox.Location = new System.Drawing.Point(6, 34);
            this.tmpFilespathTextBox.Name = "tmpFilespathTextBox";
            this.tmpFilespathTextBox.Size = new System.Drawing.Size(244, 21);
            this.tmpFilespathTextBox.TabIndex = 1;
            this.tmpFilespathTextBox.DoubleClick += new System.EventHandler(this.tmpFilespathTextBox_DoubleClick);
            // 
            // label55
            // 
            this.label55.Location = new System.Drawing.Point(293, 31);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(77, 24);
            this.label55.TabIndex = 0;
            this.label55.Text = "נתיב לקבצים";
            this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // optValGroupBox
            // 
            this.optValGroupBox.Controls.Add(this.generalEditOptionButton);
            this.optValGroupBox.Controls.Add(this.generalAddOptionButton);
            this.optValGroupBox.Controls.Add(this.optGrpLabel);
            this.optValGroupBox.Controls.Add(this.generalRemoveOptionButton);
            this.optValGroupBox.Controls.Add(this.generalOptionsComboBox);
            this.optValGroupBox.Location = new System.Drawing.Point(146, 9);
            this.optValGroupBox.Name = "optValGroupBox";
            this.optValGroupBox.Size = new System.Drawing.Size(260, 116);
            this.optValGroupBox.TabIndex = 3;
            this.optValGroupBox.TabStop = false;
            this.optValGroupBox.Text = "אפשרויות נוספות";
            // 
            // generalEditOptionButton
            // 
            this.generalEditOptionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.generalEditOptionButton.Location = new System.Drawing.Point(6, 74);
            this.generalEditOptionButton.Name = "generalEditOptionButton";
            this.generalEditOptionButton.Size = new System.Drawing.Size(75, 23);
            this.generalEditOptionButton.TabIndex = 8;
            this.generalEditOptionButton.Text = "ערוך אופציה";
            this.generalEditOptionButton.UseVisualStyleBackColor = true;
            this.generalEditOptionButton.Click += new System.EventHandler(this.generalEditOptionButton_Click);
            // 
            // generalAddOptionButton
            // 
            this.generalAddOptionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.generalAddOptionButton.Location = new System.Drawing.Point(179, 74);
            this.generalAddOptionButton.Name = "generalAddOptionButton";
            this.generalAddOptionButton.Size = new System.Drawing.Size(75, 23);
            this.generalAddOptionButton.TabIndex = 7;
            this.generalAddOptionButton.Text = "הוסף אופציה";
            this.generalAddOptionButton.UseVisualStyleBackColor = true;
            this.generalAddOptionButton.Click += new System.EventHandler(this.generalAddOptionButton_Click);
            // 
            // optGrpLabel
            // 
            this.optGrpLabel.Location = new System.Drawing.Point(171, 30);
            this.optGrpLabel.Name = "optGrpLabel";
            this.optGrpLabel.Size = new System.Drawing.Size(58, 24);
            this.optGrpLabel.TabIndex = 0;
            this.optGrpLabel.Text = "אופציה:";
            this.optGrpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // generalRemoveOptionButton
            // 
            this.generalRemoveOptionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.generalRemoveOptionButton.Location = new System.Drawing.Point(90, 74);
            this.generalRemoveOptionButton.Name = "generalRemoveOptionButton";
            this.generalRemoveOptionButton.Size = new System.Drawing.Size(75, 23);
            this.generalRemoveOptionButton.TabIndex = 6;
            this.generalRemoveOptionButton.Text = "הסר אופציה";
            this.generalRemoveOptionButton.UseVisualStyleBackColor = true;
            this.generalRemoveOptionButton.Click += new System.EventHandler(this.generalRemoveOptionButton_Click);
            // 
            // generalOptionsComboBox
            // 
            this.generalOptionsComboBox.FormattingEnabled = true;
            this.generalOptionsComboBox.Location = new System.Drawing.Point(25, 30);
            this.generalOptionsComboBox.Name = "generalOptionsComboBox";
            this.generalOptionsComboBox.Size = new System.Drawing.Size(140, 23);
            this.generalOptionsComboBox.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.smartJetCheckBox);
            this.groupBox2.Location = new System.Drawing.Point(555, 404);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(236, 60);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "הדפסה";
            // 
            // smartJetCheckBox
            // 
            this.smartJetCheckBox.AutoSize = true;
            this.smartJetCheckBox.Location = new System.Drawing.Point(136, 26);
            this.smartJetCheckBox.Name = "smartJetCheckBox";
            this.smartJetCheckBox.Size = new System.Drawing.Size(75, 19);
            this.smartJetCheckBox.TabIndex = 11;
            this.smartJetCheckBox.Text = "SmartJet";
            this.smartJetCheckBox.UseVisualStyleBackColor = true;
            // 
            // gbxDebug
            // 
            this.gbxDebug.Controls.Add(this.btnDebug2);
            this.gbxDebug.Controls.Add(this.btnDebug1);
            this.gbxDebug.Enabled = false;
            this.gbxDebug.Location = new System.Drawing.Point(8, 6);
            this.gbxDebug.Name = "gbxDebug";
            this.gbxDebug.Size = new System.Drawing.Size(94, 80);
            this.gbxDebug.TabIndex = 6;
            this.gbxDebug.TabStop = false;
            this.gbxDebug.Text = "נסיונות";
            this.gbxDebug.Visible = false;
            // 
            // btnDebug2
            // 
            this.btnDebug2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDebug2.Location = new System.Drawing.Point(13, 49);
            this.btnDebug2.Name = "btnDebug2";
            this.btnDebug2.Size = new System.Drawing.Size(75, 23);
            this.btnDebug2.TabIndex = 5;
            this.btnDebug2.Text = "נסיון 2";
            this.btnDebug2.UseVisualStyleBackColor = true;
            this.btnDebug2.Click += new System.EventHandler(this.btnDebug2_Click);
            // 
            // btnDebug1
            // 
            this.btnDebug1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDebug1.Location = new System.Drawing.Point(13, 20);
            this.btnDebug1.Name = "btnDebug1";
            this.btnDebug1.Size = new System.Drawing.Size(75, 23);
            this.btnDebug1.TabIndex = 4;
            this.btnDebug1.Text = "נסיון 1";
            this.btnDebug1.UseVisualStyleBackColor = true;
            this.btnDebug1.Click += new System.EventHandler(this.btnDebug1_Click);
            // 
            // gbxDateField
            // 
            this.gbxDateField.Controls.Add(this.label20);
            this.gbxDateField.Controls.Add(this.cmbDateFieldInit);
            this.gbxDateField.Location = new System.Drawing.Point(555, 301);
            this.gbxDateField.Name = "gbxDateField";
            this.gbxDateField.Size = new System.Drawing.Size(236, 74);
            this.gbxDateField.TabIndex = 5;
            this.gbxDateField.TabStop = false;
            this.gbxDateField.Text = "שדה תאריך";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(171, 30);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(58, 24);
            this.label20.TabIndex = 0;
            this.label20.Text = "איתחול:";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbDateFieldInit
            // 
            this.cmbDateFieldInit.FormattingEnabled = true;
            this.cmbDateFieldInit.Items.AddRange(new object[] {
            "ריק",
            "תאריך נוכחי",
            "תאריך עוקב"});
            this.cmbDateFieldInit.Location = new System.Drawing.Point(25, 30);
            this.cmbDateFieldInit.Name = "cmbDateFieldInit";
            this.cmbDateFieldInit.Size = new System.Drawing.Size(140, 23);
            this.cmbDateFieldInit.TabIndex = 1;
            // 
            // gbxMICR
            // 
            this.gbxMICR.Controls.Add(this.label18);
            this.gbxMICR.Controls.Add(this.cmbMicrFont);
            this.gbxMICR.Location = new System.Drawing.Point(526, 221);
            this.gbxMICR.Name = "gbxMICR";
            this.gbxMICR.Size = new System.Drawing.Size(265, 74);
            this.gbxMICR.TabIndex = 3;
            this.gbxMICR.TabStop = false;
            this.gbxMICR.Text = "שורה מגנטית";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(200, 30);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(58, 24);
            this.label18.TabIndex = 0;
            this.label18.Text = "סוג קריאה:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbMicrFont
            // 
            this.cmbMicrFont.FormattingEnabled = true;
            this.cmbMicrFont.Items.AddRange(new object[] {
            "CMC7",
            "E13B",
            "AUTO",
            "CMC7+OCR",
            "E13B+OCR",
            "AUTO+OCR",
            "CMC7 OR OCRLINE",
            "CMC7+OCR OR OCRLINE"});
            this.cmbMicrFont.Location = new System.Drawing.Point(19, 31);
            this.cmbMicrFont.Name = "cmbMicrFont";
            this.cmbMicrFont.Size = new System.Drawing.Size(175, 23);
            this.cmbMicrFont.TabIndex = 1;
            // 
            // gbxDoubleFeed
            // 
            this.gbxDoubleFeed.Controls.Add(this.nudDF_Power);
            this.gbxDoubleFeed.Controls.Add(this.label17);
            this.gbxDoubleFeed.Controls.Add(this.cbxDoubleFeedEn);
            this.gbxDoubleFeed.Location = new System.Drawing.Point(526, 132);
            this.gbxDoubleFeed.Name = "gbxDoubleFeed";
            this.gbxDoubleFeed.Size = new System.Drawing.Size(265, 83);
            this.gbxDoubleFeed.TabIndex = 3;
            this.gbxDoubleFeed.TabStop = false;
            this.gbxDoubleFeed.Text = "הזנה כפולה";
            // 
            // nudDF_Power
            // 
            this.nudDF_Power.Location = new System.Drawing.Point(25, 48);
            this.nudDF_Power.Name = "nudDF_Power";
            this.nudDF_Power.Size = new System.Drawing.Size(45, 21);
            this.nudDF_Power.TabIndex = 13;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(76, 45);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(153, 24);
            this.label17.TabIndex = 11;
            this.label17.Text = "עוצמה ידנית (1-100), אוט\' (0):";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxDoubleFeedEn
            // 
            this.cbxDoubleFeedEn.AutoSize = true;
            this.cbxDoubleFeedEn.Location = new System.Drawing.Point(136, 23);
            this.cbxDoubleFeedEn.Name = "cbxDoubleFeedEn";
            this.cbxDoubleFeedEn.Size = new System.Drawing.Size(90, 19);
            this.cbxDoubleFeedEn.TabIndex = 10;
            this.cbxDoubleFeedEn.Text = "אפשר בדיקה.";
            this.cbxDoubleFeedEn.UseVisualStyleBackColor = true;
            // 
            // gbxGenReader
            // 
            this.gbxGenReader.Controls.Add(this.mobileCheckBox);
            this.gbxGenReader.Controls.Add(this.label1);
            this.gbxGenReader.Controls.Add(this.cmbDeviceType);
            this.gbxGenReader.Location = new System.Drawing.Point(555, 6);
            this.gbxGenReader.Name = "gbxGenReader";
            this.gbxGenReader.Size = new System.Drawing.Size(236, 100);
            this.gbxGenReader.TabIndex = 2;
            this.gbxGenReader.TabStop = false;
            this.gbxGenReader.Text = "קורא";
            // 
            // mobileCheckBox
            // 
            this.mobileCheckBox.AutoSize = true;
            this.mobileCheckBox.Location = new System.Drawing.Point(103, 61);
            this.mobileCheckBox.Name = "mobileCheckBox";
            this.mobileCheckBox.Size = new System.Drawing.Size(62, 19);
            this.mobileCheckBox.TabIndex = 13;
            this.mobileCheckBox.Text = "Mobile";
            this.mobileCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(171, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "סוג קורא:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbDeviceType
            // 
            this.cmbDeviceType.FormattingEnabled = true;
            this.cmbDeviceType.Items.AddRange(new object[] {
            "Auto-Detect",
            "VisionX",
            "VisionNext",
            "I-Deal",
            "ChequeMate"});
            this.cmbDeviceType.Location = new System.Drawing.Point(25, 30);
            this.cmbDeviceType.Name = "cmbDeviceType";
            this.cmbDeviceType.Size = new System.Drawing.Size(140, 23);
            this.cmbDeviceType.TabIndex = 1;
            this.cmbDeviceType.SelectedIndexChanged += new System.EventHandler(this.cmbDeviceType_SelectedIndexChanged);
            // 
            // tabpageScan
            // 
            this.tabpageScan.Controls.Add(this.gbxCertificates);
            this.tabpageScan.Controls.Add(this.gbxArchiveEx);
            this.tabpageScan.Controls.Add(this.gbxArchive);
            this.tabpageScan.Controls.Add(this.gbxScan);
            this.tabpageScan.Location = new System.Drawing.Point(4, 24);
            this.tabpageScan.Name = "tabpageScan";
            this.tabpageScan.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageScan.Size = new System.Drawing.Size(799, 610);
            this.tabpageScan.TabIndex = 1;
            this.tabpageScan.Text = "סריקה וארכיון";
            this.tabpageScan.UseVisualStyleBackColor = true;
            // 
            // gbxCertificates
            // 
            this.gbxCertificates.BackColor = System.Drawing.SystemColors.Control;
            this.gbxCertificates.Controls.Add(this.cbxCertificate_BLL_En);
            this.gbxCertificates.Controls.Add(this.gbxCertificate_BLL);
            this.gbxCertificates.Controls.Add(this.cbxCertificate_Discount_En);
            this.gbxCertificates.Controls.Add(this.gbxCertificate_Discount);
            this.gbxCertificates.Location = new System.Drawing.Point(68, 6);
            this.gbxCertificates.Name = "gbxCertificates";
            this.gbxCertificates.Size = new System.Drawing.Size(221, 244);
            this.gbxCertificates.TabIndex = 18;
            this.gbxCertificates.TabStop = false;
            this.gbxCertificates.Text = "חתימה דיגיטלית";
            // 
            // cbxCertificate_BLL_En
            // 
            this.cbxCertificate_BLL_En.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxCertificate_BLL_En.AutoSize = true;
            this.cbxCertificate_BLL_En.Location = new System.Drawing.Point(66, 131);
            this.cbxCertificate_BLL_En.Name = "cbxCertificate_BLL_En";
            this.cbxCertificate_BLL_En.Size = new System.Drawing.Size(149, 19);
            this.cbxCertificate_BLL_En.TabIndex = 12;
            this.cbxCertificate_BLL_En.Text = "איפשור חתימה (בינלאומי).";
            this.cbxCertificate_BLL_En.UseVisualStyleBackColor = true;
            this.cbxCertificate_BLL_En.CheckedChanged += new System.EventHandler(this.cbxCertificate_BLL_En_CheckedChanged);
            // 
            // gbxCertificate_BLL
            // 
            this.gbxCertificate_BLL.Controls.Add(this.lblCertificate_BLL_Password);
            this.gbxCertificate_BLL.Controls.Add(this.tbxCertificate_BLL_Password);
            this.gbxCertificate_BLL.Controls.Add(this.label48);
            this.gbxCertificate_BLL.Controls.Add(this.tbxCertificate_BLL_Path);
            this.gbxCertificate_BLL.Controls.Add(this.btnCertificate_BLL_PathBrowse);
            this.gbxCertificate_BLL.Controls.Add(this.label49);
            this.gbxCertificate_BLL.Location = new System.Drawing.Point(15, 156);
            this.gbxCertificate_BLL.Name = "gbxCertificate_BLL";
            this.gbxCertificate_BLL.Size = new System.Drawing.Size(200, 78);
            this.gbxCertificate_BLL.TabIndex = 11;
            this.gbxCertificate_BLL.TabStop = false;
            this.gbxCertificate_BLL.Text = "בינלאומי";
            // 
            // lblCertificate_BLL_Password
            // 
            this.lblCertificate_BLL_Password.Location = new System.Drawing.Point(6, 46);
            this.lblCertificate_BLL_Password.Name = "lblCertificate_BLL_Password";
            this.lblCertificate_BLL_Password.Size = new System.Drawing.Size(40, 21);
            this.lblCertificate_BLL_Password.TabIndex = 17;
            this.lblCertificate_BLL_Password.Text = "(0)";
            this.lblCertificate_BLL_Password.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCertificate_BLL_Password.DoubleClick += new System.EventHandler(this.lblCertificate_BLL_Password_DoubleClick);
            // 
            // tbxCertificate_BLL_Password
            // 
            this.tbxCertificate_BLL_Password.Location = new System.Drawing.Point(52, 46);
            this.tbxCertificate_BLL_Password.MaxLength = 64;
            this.tbxCertificate_BLL_Password.Name = "tbxCertificate_BLL_Password";
            this.tbxCertificate_BLL_Password.PasswordChar = '*';
            this.tbxCertificate_BLL_Password.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxCertificate_BLL_Password.Size = new System.Drawing.Size(91, 21);
            this.tbxCertificate_BLL_Password.TabIndex = 16;
            this.tbxCertificate_BLL_Password.TextChanged += new System.EventHandler(this.tbxCertificate_BLL_Password_TextChanged);
            // 
            // label48
            // 
            this.label48.Location = new System.Drawing.Point(149, 44);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(45, 24);
            this.label48.TabIndex = 15;
            this.label48.Text = "סיסמה:";
            this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbxCertificate_BLL_Path
            // 
            this.tbxCertificate_BLL_Path.Location = new System.Drawing.Point(52, 20);
            this.tbxCertificate_BLL_Path.Name = "tbxCertificate_BLL_Path";
            this.tbxCertificate_BLL_Path.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxCertificate_BLL_Path.Size = new System.Drawing.Size(91, 21);
            this.tbxCertificate_BLL_Path.TabIndex = 14;
            this.tbxCertificate_BLL_Path.MouseLeave += new System.EventHandler(this.tbxCertificate_BLL_Path_MouseLeave);
            this.tbxCertificate_BLL_Path.MouseHover += new System.EventHandler(this.tbxCertificate_BLL_Path_MouseHover);
            // 
            // btnCertificate_BLL_PathBrowse
            // 
            this.btnCertificate_BLL_PathBrowse.Location = new System.Drawing.Point(6, 17);
            this.btnCertificate_BLL_PathBrowse.Name = "btnCertificate_BLL_PathBrowse";
            this.btnCertificate_BLL_PathBrowse.Size = new System.Drawing.Size(40, 27);
            this.btnCertificate_BLL_PathBrowse.TabIndex = 13;
            this.btnCertificate_BLL_PathBrowse.Text = "עיין";
            this.btnCertificate_BLL_PathBrowse.UseVisualStyleBackColor = true;
            this.btnCertificate_BLL_PathBrowse.Click += new System.EventHandler(this.btnCertificate_BLL_PathBrowse_Click);
            // 
            // label49
            // 
            this.label49.Location = new System.Drawing.Point(149, 18);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(45, 24);
            this.label49.TabIndex = 6;
            this.label49.Text = "נתיב:";
            this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxCertificate_Discount_En
            // 
            this.cbxCertificate_Discount_En.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxCertificate_Discount_En.AutoSize = true;
            this.cbxCertificate_Discount_En.Location = new System.Drawing.Point(69, 22);
            this.cbxCertificate_Discount_En.Name = "cbxCertificate_Discount_En";
            this.cbxCertificate_Discount_En.Size = new System.Drawing.Size(146, 19);
            this.cbxCertificate_Discount_En.TabIndex = 10;
            this.cbxCertificate_Discount_En.Text = "איפשור חתימה (דיסקונט).";
            this.cbxCertificate_Discount_En.UseVisualStyleBackColor = true;
            this.cbxCertificate_Discount_En.CheckedChanged += new System.EventHandler(this.cbxCertificate_Discount_En_CheckedChanged);
            // 
            // gbxCertificate_Discount
            // 
            this.gbxCertificate_Discount.Controls.Add(this.lblCertificate_Discount_Password);
            this.gbxCertificate_Discount.Controls.Add(this.tbxCertificate_Discount_Password);
            this.gbxCertificate_Discount.Controls.Add(this.label46);
            this.gbxCertificate_Discount.Controls.Add(this.tbxCertificate_Discount_Path);
            this.gbxCertificate_Discount.Controls.Add(this.btnCertificate_Discount_PathBrowse);
            this.gbxCertificate_Discount.Controls.Add(this.label45);
            this.gbxCertificate_Discount.Location = new System.Drawing.Point(15, 47);
            this.gbxCertificate_Discount.Name = "gbxCertificate_Discount";
            this.gbxCertificate_Discount.Size = new System.Drawing.Size(200, 78);
            this.gbxCertificate_Discount.TabIndex = 0;
            this.gbxCertificate_Discount.TabStop = false;
            this.gbxCertificate_Discount.Text = "דיסקונט";
            // 
            // lblCertificate_Discount_Password
            // 
            this.lblCertificate_Discount_Password.Location = new System.Drawing.Point(6, 46);
            this.lblCertificate_Discount_Password.Name = "lblCertificate_Discount_Password";
            this.lblCertificate_Discount_Password.Size = new System.Drawing.Size(40, 21);
            this.lblCertificate_Discount_Password.TabIndex = 17;
            this.lblCertificate_Discount_Password.Text = "(0)";
            this.lblCertificate_Discount_Password.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCertificate_Discount_Password.DoubleClick += new System.EventHandler(this.lblCertificate_Discount_Password_DoubleClick);
            // 
            // tbxCertificate_Discount_Password
            // 
            this.tbxCertificate_Discount_Password.Location = new System.Drawing.Point(52, 46);
            this.tbxCertificate_Discount_Password.MaxLength = 64;
            this.tbxCertificate_Discount_Password.Name = "tbxCertificate_Discount_Password";
            this.tbxCertificate_Discount_Password.PasswordChar = '*';
            this.tbxCertificate_Discount_Password.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxCertificate_Discount_Password.Size = new System.Drawing.Size(91, 21);
            this.tbxCertificate_Discount_Password.TabIndex = 16;
            this.tbxCertificate_Discount_Password.TextChanged += new System.EventHandler(this.tbxCertificate_Discount_Password_TextChanged);
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(149, 44);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(45, 24);
            this.label46.TabIndex = 15;
            this.label46.Text = "סיסמה:";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbxCertificate_Discount_Path
            // 
            this.tbxCertificate_Discount_Path.Location = new System.Drawing.Point(52, 20);
            this.tbxCertificate_Discount_Path.Name = "tbxCertificate_Discount_Path";
            this.tbxCertificate_Discount_Path.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxCertificate_Discount_Path.Size = new System.Drawing.Size(91, 21);
            this.tbxCertificate_Discount_Path.TabIndex = 14;
            this.tbxCertificate_Discount_Path.MouseLeave += new System.EventHandler(this.tbxCertificate_Discount_Path_MouseLeave);
            this.tbxCertificate_Discount_Path.MouseHover += new System.EventHandler(this.tbxCertificate_Discount_Path_MouseHover);
            // 
            // btnCertificate_Discount_PathBrowse
            // 
            this.btnCertificate_Discount_PathBrowse.Location = new System.Drawing.Point(6, 17);
            this.btnCertificate_Discount_PathBrowse.Name = "btnCertificate_Discount_PathBrowse";
            this.btnCertificate_Discount_PathBrowse.Size = new System.Drawing.Size(40, 27);
            this.btnCertificate_Discount_PathBrowse.TabIndex = 13;
            this.btnCertificate_Discount_PathBrowse.Text = "עיין";
            this.btnCertificate_Discount_PathBrowse.UseVisualStyleBackColor = true;
            this.btnCertificate_Discount_PathBrowse.Click += new System.EventHandler(this.btnCertificate_Discount_PathBrowse_Click);
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(149, 18);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(45, 24);
            this.label45.TabIndex = 6;
            this.label45.Text = "נתיב:";
            this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbxArchiveEx
            // 
            this.gbxArchiveEx.BackColor = System.Drawing.SystemColors.Control;
            this.gbxArchiveEx.Controls.Add(this.cbxArchiveEx_En);
            this.gbxArchiveEx.Controls.Add(this.gbxArchiveEx_Details);
            this.gbxArchiveEx.Location = new System.Drawing.Point(68, 365);
            this.gbxArchiveEx.Name = "gbxArchiveEx";
            this.gbxArchiveEx.Size = new System.Drawing.Size(731, 103);
            this.gbxArchiveEx.TabIndex = 17;
            this.gbxArchiveEx.TabStop = false;
            this.gbxArchiveEx.Text = "ארכיון משני";
            // 
            // cbxArchiveEx_En
            // 
            this.cbxArchiveEx_En.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxArchiveEx_En.AutoSize = true;
            this.cbxArchiveEx_En.Location = new System.Drawing.Point(630, 20);
            this.cbxArchiveEx_En.Name = "cbxArchiveEx_En";
            this.cbxArchiveEx_En.Size = new System.Drawing.Size(89, 19);
            this.cbxArchiveEx_En.TabIndex = 9;
            this.cbxArchiveEx_En.Text = "אפשר ארכיב.";
            this.cbxArchiveEx_En.UseVisualStyleBackColor = true;
            this.cbxArchiveEx_En.CheckedChanged += new System.EventHandler(this.cbxArchiveEx_En_CheckedChanged);
            // 
            // gbxArchiveEx_Details
            // 
            this.gbxArchiveEx_Details.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxArchiveEx_Details.Controls.Add(this.btnArchiveEx_Browse);
            this.gbxArchiveEx_Details.Controls.Add(this.label42);
            this.gbxArchiveEx_Details.Controls.Add(this.label43);
            this.gbxArchiveEx_Details.Controls.Add(this.cmbArchiveEx_FileNameType);
            this.gbxArchiveEx_Details.Controls.Add(this.cmbArchiveEx_SubDirType);
            this.gbxArchiveEx_Details.Controls.Add(this.tbxArchiveEx_FilesSavePath);
            this.gbxArchiveEx_Details.Controls.Add(this.label44);
            this.gbxArchiveEx_Details.Location = new System.Drawing.Point(8, 20);
            this.gbxArchiveEx_Details.Name = "gbxArchiveEx_Details";
            this.gbxArchiveEx_Details.Size = new System.Drawing.Size(616, 78);
            this.gbxArchiveEx_Details.TabIndex = 15;
            this.gbxArchiveEx_Details.TabStop = false;
            this.gbxArchiveEx_Details.Text = "פרטי ארכיב";
            // 
            // btnArchiveEx_Browse
            // 
            this.btnArchiveEx_Browse.Location = new System.Drawing.Point(8, 14);
            this.btnArchiveEx_Browse.Name = "btnArchiveEx_Browse";
            this.btnArchiveEx_Browse.Size = new System.Drawing.Size(87, 27);
            this.btnArchiveEx_Browse.TabIndex = 12;
            this.btnArchiveEx_Browse.Text = "עיין";
            this.btnArchiveEx_Browse.UseVisualStyleBackColor = true;
            this.btnArchiveEx_Browse.Click += new System.EventHandler(this.btnArchiveEx_Browse_Click);
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(511, 17);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(99, 24);
            this.label42.TabIndex = 5;
            this.label42.Text = "נתיב שמירת ארכיון:";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(248, 43);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(78, 24);
            this.label43.TabIndex = 10;
            this.label43.Text = "ספריות משנה:";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbArchiveEx_FileNameType
            // 
            this.cmbArchiveEx_FileNameType.FormattingEnabled = true;
            this.cmbArchiveEx_FileNameType.Items.AddRange(new object[] {
            "קבוע.",
            "פרטי שיק.",
            "תאריך ושעה.",
            "מותאם אישית."});
            this.cmbArchiveEx_FileNameType.Location = new System.Drawing.Point(365, 45);
            this.cmbArchiveEx_FileNameType.Name = "cmbArchiveEx_FileNameType";
            this.cmbArchiveEx_FileNameType.Size = new System.Drawing.Size(140, 23);
            this.cmbArchiveEx_FileNameType.TabIndex = 8;
            // 
            // cmbArchiveEx_SubDirType
            // 
            this.cmbArchiveEx_SubDirType.AutoCompleteCustomSource.AddRange(new string[] {
            "קבוע.",
            "פרטי צ\'ק.",
            "תאריך ושעה.",
            "מותאם אישית."});
            this.cmbArchiveEx_SubDirType.FormattingEnabled = true;
            this.cmbArchiveEx_SubDirType.Items.AddRange(new object[] {
            "ללא.",
            "תאריך.",
            "פרטי שיק."});
            this.cmbArchiveEx_SubDirType.Location = new System.Drawing.Point(102, 45);
            this.cmbArchiveEx_SubDirType.Name = "cmbArchiveEx_SubDirType";
            this.cmbArchiveEx_SubDirType.Size = new System.Drawing.Size(140, 23);
            this.cmbArchiveEx_SubDirType.TabIndex = 11;
            // 
            // tbxArchiveEx_FilesSavePath
            // 
            this.tbxArchiveEx_FilesSavePath.Location = new System.Drawing.Point(102, 18);
            this.tbxArchiveEx_FilesSavePath.Name = "tbxArchiveEx_FilesSavePath";
            this.tbxArchiveEx_FilesSavePath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxArchiveEx_FilesSavePath.Size = new System.Drawing.Size(403, 21);
            this.tbxArchiveEx_FilesSavePath.TabIndex = 6;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(531, 43);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(79, 24);
            this.label44.TabIndex = 7;
            this.label44.Text = "שם קובץ:";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbxArchive
            // 
            this.gbxArchive.Controls.Add(this.cbxArchiveEn);
            this.gbxArchive.Controls.Add(this.gbxArchiveDetails);
            this.gbxArchive.Location = new System.Drawing.Point(68, 256);
            this.gbxArchive.Name = "gbxArchive";
            this.gbxArchive.Size = new System.Drawing.Size(731, 103);
            this.gbxArchive.TabIndex = 16;
            this.gbxArchive.TabStop = false;
            this.gbxArchive.Text = "ארכיון";
            // 
            // cbxArchiveEn
            // 
            this.cbxArchiveEn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxArchiveEn.AutoSize = true;
            this.cbxArchiveEn.Location = new System.Drawing.Point(630, 20);
            this.cbxArchiveEn.Name = "cbxArchiveEn";
            this.cbxArchiveEn.Size = new System.Drawing.Size(89, 19);
            this.cbxArchiveEn.TabIndex = 9;
            this.cbxArchiveEn.Text = "אפשר ארכיב.";
            this.cbxArchiveEn.UseVisualStyleBackColor = true;
            this.cbxArchiveEn.CheckedChanged += new System.EventHandler(this.cbxArchiveEn_CheckedChanged);
            // 
            // gbxArchiveDetails
            // 
            this.gbxArchiveDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxArchiveDetails.Controls.Add(this.btnArchive_Browse);
            this.gbxArchiveDetails.Controls.Add(this.label8);
            this.gbxArchiveDetails.Controls.Add(this.label9);
            this.gbxArchiveDetails.Controls.Add(this.cmbArchiveFileNameType);
            this.gbxArchiveDetails.Controls.Add(this.cmbArchiveSubDirType);
            this.gbxArchiveDetails.Controls.Add(this.tbxArchiveFilesSavePath);
            this.gbxArchiveDetails.Controls.Add(this.label7);
            this.gbxArchiveDetails.Location = new System.Drawing.Point(8, 20);
            this.gbxArchiveDetails.Name = "gbxArchiveDetails";
            this.gbxArchiveDetails.Size = new System.Drawing.Size(616, 78);
            this.gbxArchiveDetails.TabIndex = 15;
            this.gbxArchiveDetails.TabStop = false;
            this.gbxArchiveDetails.Text = "פרטי ארכיב";
            // 
            // btnArchive_Browse
            // 
            this.btnArchive_Browse.Location = new System.Drawing.Point(8, 14);
            this.btnArchive_Browse.Name = "btnArchive_Browse";
            this.btnArchive_Browse.Size = new System.Drawing.Size(87, 27);
            this.btnArchive_Browse.TabIndex = 12;
            this.btnArchive_Browse.Text = "עיין";
            this.btnArchive_Browse.UseVisualStyleBackColor = true;
            this.btnArchive_Browse.Click += new System.EventHandler(this.btnArchive_Browse_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(511, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(99, 24);
            this.label8.TabIndex = 5;
            this.label8.Text = "נתיב שמירת ארכיון:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(248, 43);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 24);
            this.label9.TabIndex = 10;
            this.label9.Text = "ספריות משנה:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbArchiveFileNameType
            // 
            this.cmbArchiveFileNameType.FormattingEnabled = true;
            this.cmbArchiveFileNameType.Items.AddRange(new object[] {
            "קבוע.",
            "פרטי שיק.",
            "תאריך ושעה.",
            "מותאם אישית."});
            this.cmbArchiveFileNameType.Location = new System.Drawing.Point(365, 45);
            this.cmbArchiveFileNameType.Name = "cmbArchiveFileNameType";
            this.cmbArchiveFileNameType.Size = new System.Drawing.Size(140, 23);
            this.cmbArchiveFileNameType.TabIndex = 8;
            // 
            // cmbArchiveSubDirType
            // 
            this.cmbArchiveSubDirType.AutoCompleteCustomSource.AddRange(new string[] {
            "קבוע.",
            "פרטי צ\'ק.",
            "תאריך ושעה.",
            "מותאם אישית."});
            this.cmbArchiveSubDirType.FormattingEnabled = true;
            this.cmbArchiveSubDirType.Items.AddRange(new object[] {
            "ללא.",
            "תאריך.",
            "פרטי שיק."});
            this.cmbArchiveSubDirType.Location = new System.Drawing.Point(102, 45);
            this.cmbArchiveSubDirType.Name = "cmbArchiveSubDirType";
            this.cmbArchiveSubDirType.Size = new System.Drawing.Size(140, 23);
            this.cmbArchiveSubDirType.TabIndex = 11;
            // 
            // tbxArchiveFilesSavePath
            // 
            this.tbxArchiveFilesSavePath.Location = new System.Drawing.Point(102, 18);
            this.tbxArchiveFilesSavePath.Name = "tbxArchiveFilesSavePath";
            this.tbxArchiveFilesSavePath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxArchiveFilesSavePath.Size = new System.Drawing.Size(403, 21);
            this.tbxArchiveFilesSavePath.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(531, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(79, 24);
            this.label7.TabIndex = 7;
            this.label7.Text = "שם קובץ:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbxScan
            // 
            this.gbxScan.Controls.Add(this.gbxScanRimg2);
            this.gbxScan.Controls.Add(this.gbxScanFimg2);
            this.gbxScan.Controls.Add(this.gbxScanRimg);
            this.gbxScan.Controls.Add(this.gbxScanFimg);
            this.gbxScan.Location = new System.Drawing.Point(295, 6);
            this.gbxScan.Name = "gbxScan";
            this.gbxScan.Size = new System.Drawing.Size(503, 244);
            this.gbxScan.TabIndex = 8;
            this.gbxScan.TabStop = false;
            this.gbxScan.Text = "סריקה";
            // 
            // gbxScanRimg2
            // 
            this.gbxScanRimg2.Controls.Add(this.cbxScanIQAEn_Rimg2);
            this.gbxScanRimg2.Controls.Add(this.label23);
            this.gbxScanRimg2.Controls.Add(this.cmbScanResolution_Rimg2);
            this.gbxScanRimg2.Controls.Add(this.cmbScanFileType_Rimg2);
            this.gbxScanRimg2.Controls.Add(this.label24);
            this.gbxScanRimg2.Controls.Add(this.cbxScanAddToMimg_Rimg2);
            this.gbxScanRimg2.Location = new System.Drawing.Point(6, 131);
            this.gbxScanRimg2.Name = "gbxScanRimg2";
            this.gbxScanRimg2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.gbxScanRimg2.Size = new System.Drawing.Size(243, 105);
            this.gbxScanRimg2.TabIndex = 11;
            this.gbxScanRimg2.TabStop = false;
            this.gbxScanRimg2.Text = "תמונה אחורית 2";
            // 
            // cbxScanIQAEn_Rimg2
            // 
            this.cbxScanIQAEn_Rimg2.AutoSize = true;
            this.cbxScanIQAEn_Rimg2.Location = new System.Drawing.Point(29, 71);
            this.cbxScanIQAEn_Rimg2.Name = "cbxScanIQAEn_Rimg2";
            this.cbxScanIQAEn_Rimg2.Size = new System.Drawing.Size(45, 19);
            this.cbxScanIQAEn_Rimg2.TabIndex = 9;
            this.cbxScanIQAEn_Rimg2.Text = "IQA";
            this.cbxScanIQAEn_Rimg2.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(175, 18);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(60, 24);
            this.label23.TabIndex = 3;
            this.label23.Text = "סוג קובץ:";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbScanResolution_Rimg2
            // 
            this.cmbScanResolution_Rimg2.FormattingEnabled = true;
            this.cmbScanResolution_Rimg2.Items.AddRange(new object[] {
            "100",
            "200",
            "300"});
            this.cmbScanResolution_Rimg2.Location = new System.Drawing.Point(29, 42);
            this.cmbScanResolution_Rimg2.Name = "cmbScanResolution_Rimg2";
            this.cmbScanResolution_Rimg2.Size = new System.Drawing.Size(140, 23);
            this.cmbScanResolution_Rimg2.TabIndex = 7;
            // 
            // cmbScanFileType_Rimg2
            // 
            this.cmbScanFileType_Rimg2.FormattingEnabled = true;
            this.cmbScanFileType_Rimg2.Items.AddRange(new object[] {
            "JPEG",
            "JPEG_COLOR",
            "TIFF",
            "None"});
            this.cmbScanFileType_Rimg2.Location = new System.Drawing.Point(29, 18);
            this.cmbScanFileType_Rimg2.Name = "cmbScanFileType_Rimg2";
            this.cmbScanFileType_Rimg2.Size = new System.Drawing.Size(140, 23);
            this.cmbScanFileType_Rimg2.TabIndex = 4;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(175, 42);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(60, 24);
            this.label24.TabIndex = 6;
            this.label24.Text = "רזולוציה:";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxScanAddToMimg_Rimg2
            // 
            this.cbxScanAddToMimg_Rimg2.AutoSize = true;
            this.cbxScanAddToMimg_Rimg2.Location = new System.Drawing.Point(83, 71);
            this.cbxScanAddToMimg_Rimg2.Name = "cbxScanAddToMimg_Rimg2";
            this.cbxScanAddToMimg_Rimg2.Size = new System.Drawing.Size(86, 19);
            this.cbxScanAddToMimg_Rimg2.TabIndex = 5;
            this.cbxScanAddToMimg_Rimg2.Text = "קובץ משולב.";
            this.cbxScanAddToMimg_Rimg2.UseVisualStyleBackColor = true;
            // 
            // gbxScanFimg2
            // 
            this.gbxScanFimg2.Controls.Add(this.cbxScanIQAEn_Fimg2);
            this.gbxScanFimg2.Controls.Add(this.label21);
            this.gbxScanFimg2.Controls.Add(this.cmbScanResolution_Fimg2);
            this.gbxScanFimg2.Controls.Add(this.cmbScanFileType_Fimg2);
            this.gbxScanFimg2.Controls.Add(this.label22);
            this.gbxScanFimg2.Controls.Add(this.cbxScanAddToMimg_Fimg2);
            this.gbxScanFimg2.Location = new System.Drawing.Point(255, 131);
            this.gbxScanFimg2.Name = "gbxScanFimg2";
            this.gbxScanFimg2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.gbxScanFimg2.Size = new System.Drawing.Size(243, 105);
            this.gbxScanFimg2.TabIndex = 10;
            this.gbxScanFimg2.TabStop = false;
            this.gbxScanFimg2.Text = "תמונה קדמית 2";
            // 
            // cbxScanIQAEn_Fimg2
            // 
            this.cbxScanIQAEn_Fimg2.AutoSize = true;
            this.cbxScanIQAEn_Fimg2.Location = new System.Drawing.Point(31, 74);
            this.cbxScanIQAEn_Fimg2.Name = "cbxScanIQAEn_Fimg2";
            this.cbxScanIQAEn_Fimg2.Size = new System.Drawing.Size(45, 19);
            this.cbxScanIQAEn_Fimg2.TabIndex = 8;
            this.cbxScanIQAEn_Fimg2.Text = "IQA";
            this.cbxScanIQAEn_Fimg2.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(177, 18);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(58, 24);
            this.label21.TabIndex = 3;
            this.label21.Text = "סוג קובץ:";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbScanResolution_Fimg2
            // 
            this.cmbScanResolution_Fimg2.FormattingEnabled = true;
            this.cmbScanResolution_Fimg2.Items.AddRange(new object[] {
            "100",
            "200",
            "300"});
            this.cmbScanResolution_Fimg2.Location = new System.Drawing.Point(31, 44);
            this.cmbScanResolution_Fimg2.Name = "cmbScanResolution_Fimg2";
            this.cmbScanResolution_Fimg2.Size = new System.Drawing.Size(140, 23);
            this.cmbScanResolution_Fimg2.TabIndex = 7;
            // 
            // cmbScanFileType_Fimg2
            // 
            this.cmbScanFileType_Fimg2.FormattingEnabled = true;
            this.cmbScanFileType_Fimg2.Items.AddRange(new object[] {
            "JPEG",
            "JPEG_COLOR",
            "TIFF",
            "None"});
            this.cmbScanFileType_Fimg2.Location = new System.Drawing.Point(31, 18);
            this.cmbScanFileType_Fimg2.Name = "cmbScanFileType_Fimg2";
            this.cmbScanFileType_Fimg2.Size = new System.Drawing.Size(140, 23);
            this.cmbScanFileType_Fimg2.TabIndex = 4;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(177, 42);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(58, 24);
            this.label22.TabIndex = 6;
            this.label22.Text = "רזולוציה:";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxScanAddToMimg_Fimg2
            // 
            this.cbxScanAddToMimg_Fimg2.AutoSize = true;
            this.cbxScanAddToMimg_Fimg2.Location = new System.Drawing.Point(85, 74);
            this.cbxScanAddToMimg_Fimg2.Name = "cbxScanAddToMimg_Fimg2";
            this.cbxScanAddToMimg_Fimg2.Size = new System.Drawing.Size(86, 19);
            this.cbxScanAddToMimg_Fimg2.TabIndex = 5;
            this.cbxScanAddToMimg_Fimg2.Text = "קובץ משולב.";
            this.cbxScanAddToMimg_Fimg2.UseVisualStyleBackColor = true;
            // 
            // gbxScanRimg
            // 
            this.gbxScanRimg.Controls.Add(this.cbxScanIQAEn_Rimg);
            this.gbxScanRimg.Controls.Add(this.label5);
            this.gbxScanRimg.Controls.Add(this.cmbScanResolution_Rimg);
            this.gbxScanRimg.Controls.Add(this.cmbScanFileType_Rimg);
            this.gbxScanRimg.Controls.Add(this.label6);
            this.gbxScanRimg.Controls.Add(this.cbxScanAddToMimg_Rimg);
            this.gbxScanRimg.Location = new System.Drawing.Point(6, 20);
            this.gbxScanRimg.Name = "gbxScanRimg";
            this.gbxScanRimg.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.gbxScanRimg.Size = new System.Drawing.Size(243, 105);
            this.gbxScanRimg.TabIndex = 9;
            this.gbxScanRimg.TabStop = false;
            this.gbxScanRimg.Text = "תמונה אחורית";
            // 
            // cbxScanIQAEn_Rimg
            // 
            this.cbxScanIQAEn_Rimg.AutoSize = true;
            this.cbxScanIQAEn_Rimg.Location = new System.Drawing.Point(29, 71);
            this.cbxScanIQAEn_Rimg.Name = "cbxScanIQAEn_Rimg";
            this.cbxScanIQAEn_Rimg.Size = new System.Drawing.Size(45, 19);
            this.cbxScanIQAEn_Rimg.TabIndex = 9;
            this.cbxScanIQAEn_Rimg.Text = "IQA";
            this.cbxScanIQAEn_Rimg.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(175, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 24);
            this.label5.TabIndex = 3;
            this.label5.Text = "סוג קובץ:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbScanResolution_Rimg
            // 
            this.cmbScanResolution_Rimg.FormattingEnabled = true;
            this.cmbScanResolution_Rimg.Items.AddRange(new object[] {
            "100",
            "200",
            "300"});
            this.cmbScanResolution_Rimg.Location = new System.Drawing.Point(29, 42);
            this.cmbScanResolution_Rimg.Name = "cmbScanResolution_Rimg";
            this.cmbScanResolution_Rimg.Size = new System.Drawing.Size(140, 23);
            this.cmbScanResolution_Rimg.TabIndex = 7;
            // 
            // cmbScanFileType_Rimg
            // 
            this.cmbScanFileType_Rimg.FormattingEnabled = true;
            this.cmbScanFileType_Rimg.Items.AddRange(new object[] {
            "JPEG",
            "JPEG_COLOR",
            "TIFF",
            "None"});
            this.cmbScanFileType_Rimg.Location = new System.Drawing.Point(29, 18);
            this.cmbScanFileType_Rimg.Name = "cmbScanFileType_Rimg";
            this.cmbScanFileType_Rimg.Size = new System.Drawing.Size(140, 23);
            this.cmbScanFileType_Rimg.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(175, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 24);
            this.label6.TabIndex = 6;
            this.label6.Text = "רזולוציה:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxScanAddToMimg_Rimg
            // 
            this.cbxScanAddToMimg_Rimg.AutoSize = true;
            this.cbxScanAddToMimg_Rimg.Location = new System.Drawing.Point(83, 71);
            this.cbxScanAddToMimg_Rimg.Name = "cbxScanAddToMimg_Rimg";
            this.cbxScanAddToMimg_Rimg.Size = new System.Drawing.Size(86, 19);
            this.cbxScanAddToMimg_Rimg.TabIndex = 5;
            this.cbxScanAddToMimg_Rimg.Text = "קובץ משולב.";
            this.cbxScanAddToMimg_Rimg.UseVisualStyleBackColor = true;
            // 
            // gbxScanFimg
            // 
            this.gbxScanFimg.Controls.Add(this.cbxScanIQAEn_Fimg);
            this.gbxScanFimg.Controls.Add(this.label3);
            this.gbxScanFimg.Controls.Add(this.cmbScanResolution_Fimg);
            this.gbxScanFimg.Controls.Add(this.cmbScanFileType_Fimg);
            this.gbxScanFimg.Controls.Add(this.label4);
            this.gbxScanFimg.Controls.Add(this.cbxScanAddToMimg_Fimg);
            this.gbxScanFimg.Location = new System.Drawing.Point(255, 20);
            this.gbxScanFimg.Name = "gbxScanFimg";
            this.gbxScanFimg.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.gbxScanFimg.Size = new System.Drawing.Size(243, 105);
            this.gbxScanFimg.TabIndex = 8;
            this.gbxScanFimg.TabStop = false;
            this.gbxScanFimg.Text = "תמונה קדמית";
            // 
            // cbxScanIQAEn_Fimg
            // 
            this.cbxScanIQAEn_Fimg.AutoSize = true;
            this.cbxScanIQAEn_Fimg.Location = new System.Drawing.Point(31, 71);
            this.cbxScanIQAEn_Fimg.Name = "cbxScanIQAEn_Fimg";
            this.cbxScanIQAEn_Fimg.Size = new System.Drawing.Size(45, 19);
            this.cbxScanIQAEn_Fimg.TabIndex = 8;
            this.cbxScanIQAEn_Fimg.Text = "IQA";
            this.cbxScanIQAEn_Fimg.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(177, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 24);
            this.label3.TabIndex = 3;
            this.label3.Text = "סוג קובץ:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbScanResolution_Fimg
            // 
            this.cmbScanResolution_Fimg.FormattingEnabled = true;
            this.cmbScanResolution_Fimg.Items.AddRange(new object[] {
            "100",
            "200",
            "300"});
            this.cmbScanResolution_Fimg.Location = new System.Drawing.Point(31, 44);
            this.cmbScanResolution_Fimg.Name = "cmbScanResolution_Fimg";
            this.cmbScanResolution_Fimg.Size = new System.Drawing.Size(140, 23);
            this.cmbScanResolution_Fimg.TabIndex = 7;
            // 
            // cmbScanFileType_Fimg
            // 
            this.cmbScanFileType_Fimg.FormattingEnabled = true;
            this.cmbScanFileType_Fimg.Items.AddRange(new object[] {
            "JPEG",
            "JPEG_COLOR",
            "TIFF",
            "None"});
            this.cmbScanFileType_Fimg.Location = new System.Drawing.Point(31, 18);
            this.cmbScanFileType_Fimg.Name = "cmbScanFileType_Fimg";
            this.cmbScanFileType_Fimg.Size = new System.Drawing.Size(140, 23);
            this.cmbScanFileType_Fimg.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(177, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 24);
            this.label4.TabIndex = 6;
            this.label4.Text = "רזולוציה:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxScanAddToMimg_Fimg
            // 
            this.cbxScanAddToMimg_Fimg.AutoSize = true;
            this.cbxScanAddToMimg_Fimg.Location = new System.Drawing.Point(85, 74);
            this.cbxScanAddToMimg_Fimg.Name = "cbxScanAddToMimg_Fimg";
            this.cbxScanAddToMimg_Fimg.Size = new System.Drawing.Size(86, 19);
            this.cbxScanAddToMimg_Fimg.TabIndex = 5;
            this.cbxScanAddToMimg_Fimg.Text = "קובץ משולב.";
            this.cbxScanAddToMimg_Fimg.UseVisualStyleBackColor = true;
            // 
            // tabpagePrograms
            // 
            this.tabpagePrograms.Controls.Add(this.enableBdCheckBox);
            this.tabpagePrograms.Controls.Add(this.DB_CheckGroupBox);
            this.tabpagePrograms.Controls.Add(this.gbxPrgDetails);
            this.tabpagePrograms.Controls.Add(this.gbxPrgsInfo);
            this.tabpagePrograms.Location = new System.Drawing.Point(4, 24);
            this.tabpagePrograms.Name = "tabpagePrograms";
            this.tabpagePrograms.Size = new System.Drawing.Size(799, 610);
            this.tabpagePrograms.TabIndex = 3;
            this.tabpagePrograms.Text = "תוכניות";
            this.tabpagePrograms.UseVisualStyleBackColor = true;
            // 
            // enableBdCheckBox
            // 
            this.enableBdCheckBox.AutoSize = true;
            this.enableBdCheckBox.Location = new System.Drawing.Point(597, 388);
            this.enableBdCheckBox.Name = "enableBdCheckBox";
            this.enableBdCheckBox.Size = new System.Drawing.Size(199, 19);
            this.enableBdCheckBox.TabIndex = 13;
            this.enableBdCheckBox.Text = "הפעל הגדרות עבור דן אנד ברדסטריט";
            this.enableBdCheckBox.UseVisualStyleBackColor = true;
            this.enableBdCheckBox.CheckStateChanged += new System.EventHandler(this.enableBdCheckBox_CheckStateChanged);
            // 
            // DB_CheckGroupBox
            // 
            this.DB_CheckGroupBox.Controls.Add(this.label54);
            this.DB_CheckGroupBox.Controls.Add(this.PassWordText);
            this.DB_CheckGroupBox.Controls.Add(this.label53);
            this.DB_CheckGroupBox.Controls.Add(this.UserNameText);
            this.DB_CheckGroupBox.Controls.Add(this.label52);
            this.DB_CheckGroupBox.Controls.Add(this.PrmtCodeText);
            this.DB_CheckGroupBox.Controls.Add(this.label51);
            this.DB_CheckGroupBox.Controls.Add(this.SubsCodeText);
            this.DB_CheckGroupBox.Location = new System.Drawing.Point(325, 419);
            this.DB_CheckGroupBox.Name = "DB_CheckGroupBox";
            this.DB_CheckGroupBox.Size = new System.Drawing.Size(460, 99);
            this.DB_CheckGroupBox.TabIndex = 12;
            this.DB_CheckGroupBox.TabStop = false;
            this.DB_CheckGroupBox.Text = "בדיקת תקינות חשבון לפי Dun and Bradstreet";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(173, 68);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(38, 15);
            this.label54.TabIndex = 7;
            this.label54.Text = "סיסמה";
            // 
            // PassWordText
            // 
            this.PassWordText.Location = new System.Drawing.Point(41, 65);
            this.PassWordText.Name = "PassWordText";
            this.PassWordText.PasswordChar = '*';
            this.PassWordText.Size = new System.Drawing.Size(100, 21);
            this.PassWordText.TabIndex = 6;
            this.PassWordText.UseSystemPasswordChar = true;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(174, 28);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(63, 15);
            this.label53.TabIndex = 5;
            this.label53.Text = "שם משתמש";
            // 
            // UserNameText
            // 
            this.UserNameText.Location = new System.Drawing.Point(42, 25);
            this.UserNameText.Name = "UserNameText";
            this.UserNameText.Size = new System.Drawing.Size(100, 21);
            this.UserNameText.TabIndex = 4;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(388, 69);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(68, 15);
            this.label52.TabIndex = 3;
            this.label52.Text = "מספר מורשה";
            // 
            // PrmtCodeText
            // 
            this.PrmtCodeText.Location = new System.Drawing.Point(256, 66);
            this.PrmtCodeText.Name = "PrmtCodeText";
            this.PrmtCodeText.Size = new System.Drawing.Size(100, 21);
            this.PrmtCodeText.TabIndex = 2;
            this.PrmtCodeText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PrmtCodeText_KeyPress);
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(402, 28);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(54, 15);
            this.label51.TabIndex = 1;
            this.label51.Text = "מספר מנוי";
            this.label51.Click += new System.EventHandler(this.label51_Click);
            // 
            // SubsCodeText
            // 
            this.SubsCodeText.Location = new System.Drawing.Point(256, 26);
            this.SubsCodeText.Name = "SubsCodeText";
            this.SubsCodeText.Size = new System.Drawing.Size(100, 21);
            this.SubsCodeText.TabIndex = 0;
            this.SubsCodeText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SubsCodeTxt_KeyPress);
            // 
            // gbxPrgDetails
            // 
            this.gbxPrgDetails.Controls.Add(this.btnPrg_PrintFileCreate);
            this.gbxPrgDetails.Controls.Add(this.cmbPrg_CheckCheque);
            this.gbxPrgDetails.Controls.Add(this.label19);
            this.gbxPrgDetails.Controls.Add(this.cbxPrg_Fimg);
            this.gbxPrgDetails.Controls.Add(this.cbxPrg_Rimg);
            this.gbxPrgDetails.Controls.Add(this.btnPrg_PrintFileBrowse);
            this.gbxPrgDetails.Controls.Add(this.label15);
            this.gbxPrgDetails.Controls.Add(this.tbxPrg_PrintLine);
            this.gbxPrgDetails.Controls.Add(this.cmbPrg_PrintEn);
            this.gbxPrgDetails.Controls.Add(this.label2);
            this.gbxPrgDetails.Controls.Add(this.btnPrg_New);
            this.gbxPrgDetails.Controls.Add(this.label14);
            this.gbxPrgDetails.Controls.Add(this.btnPrg_Add);
            this.gbxPrgDetails.Controls.Add(this.cmbPrg_DocEndPos);
            this.gbxPrgDetails.Controls.Add(this.tbxPrg_KbdLine);
            this.gbxPrgDetails.Controls.Add(this.label13);
            this.gbxPrgDetails.Controls.Add(this.label12);
            this.gbxPrgDetails.Controls.Add(this.label11);
            this.gbxPrgDetails.Controls.Add(this.tbxPrg_Name);
            this.gbxPrgDetails.Controls.Add(this.cmbPrg_Window);
            this.gbxPrgDetails.Location = new System.Drawing.Point(320, 3);
            this.gbxPrgDetails.Name = "gbxPrgDetails";
            this.gbxPrgDetails.Size = new System.Drawing.Size(465, 368);
            this.gbxPrgDetails.TabIndex = 11;
            this.gbxPrgDetails.TabStop = false;
            this.gbxPrgDetails.Text = "פרטי תוכנית";
            // 
            // btnPrg_PrintFileCreate
            // 
            this.btnPrg_PrintFileCreate.Location = new System.Drawing.Point(99, 132);
            this.btnPrg_PrintFileCreate.Name = "btnPrg_PrintFileCreate";
            this.btnPrg_PrintFileCreate.Size = new System.Drawing.Size(111, 27);
            this.btnPrg_PrintFileCreate.TabIndex = 20;
            this.btnPrg_PrintFileCreate.Text = "צור קובץ הדפסה";
            this.btnPrg_PrintFileCreate.UseVisualStyleBackColor = true;
            this.btnPrg_PrintFileCreate.Click += new System.EventHandler(this.btnPrg_PrintFileCreate_Click);
            // 
            // cmbPrg_CheckCheque
            // 
            this.cmbPrg_CheckCheque.FormattingEnabled = true;
            this.cmbPrg_CheckCheque.Items.AddRange(new object[] {
            "ללא",
            "לפי בנק ישראל"});
            this.cmbPrg_CheckCheque.Location = new System.Drawing.Point(6, 17);
            this.cmbPrg_CheckCheque.Name = "cmbPrg_CheckCheque";
            this.cmbPrg_CheckCheque.Size = new System.Drawing.Size(116, 23);
            this.cmbPrg_CheckCheque.TabIndex = 19;
            this.cmbPrg_CheckCheque.SelectedIndexChanged += new System.EventHandler(this.cmbPrg_CheckCheque_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(128, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(59, 15);
            this.label19.TabIndex = 18;
            this.label19.Text = "בדיקת צ\'ק:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxPrg_Fimg
            // 
            this.cbxPrg_Fimg.AutoSize = true;
            this.cbxPrg_Fimg.Location = new System.Drawing.Point(92, 51);
            this.cbxPrg_Fimg.Name = "cbxPrg_Fimg";
            this.cbxPrg_Fimg.Size = new System.Drawing.Size(92, 19);
            this.cbxPrg_Fimg.TabIndex = 5;
            this.cbxPrg_Fimg.Text = "תמונה קדמית.";
            this.cbxPrg_Fimg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxPrg_Fimg.UseVisualStyleBackColor = true;
            // 
            // cbxPrg_Rimg
            // 
            this.cbxPrg_Rimg.AutoSize = true;
            this.cbxPrg_Rimg.Location = new System.Drawing.Point(89, 79);
            this.cbxPrg_Rimg.Name = "cbxPrg_Rimg";
            this.cbxPrg_Rimg.Size = new System.Drawing.Size(95, 19);
            this.cbxPrg_Rimg.TabIndex = 6;
            this.cbxPrg_Rimg.Text = "תמונה אחורית.";
            this.cbxPrg_Rimg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxPrg_Rimg.UseVisualStyleBackColor = true;
            // 
            // btnPrg_PrintFileBrowse
            // 
            this.btnPrg_PrintFileBrowse.Location = new System.Drawing.Point(6, 132);
            this.btnPrg_PrintFileBrowse.Name = "btnPrg_PrintFileBrowse";
            this.btnPrg_PrintFileBrowse.Size = new System.Drawing.Size(87, 27);
            this.btnPrg_PrintFileBrowse.TabIndex = 17;
            this.btnPrg_PrintFileBrowse.Text = "עיין";
            this.btnPrg_PrintFileBrowse.UseVisualStyleBackColor = true;
            this.btnPrg_PrintFileBrowse.Click += new System.EventHandler(this.btnPrg_PrintFileBrowse_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(363, 147);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(98, 15);
            this.label15.TabIndex = 16;
            this.label15.Text = "פרטי שורת הדפסה:";
            // 
            // tbxPrg_PrintLine
            // 
            this.tbxPrg_PrintLine.Location = new System.Drawing.Point(6, 165);
            this.tbxPrg_PrintLine.Multiline = true;
            this.tbxPrg_PrintLine.Name = "tbxPrg_PrintLine";
            this.tbxPrg_PrintLine.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxPrg_PrintLine.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxPrg_PrintLine.Size = new System.Drawing.Size(450, 45);
            this.tbxPrg_PrintLine.TabIndex = 15;
            // 
            // cmbPrg_PrintEn
            // 
            this.cmbPrg_PrintEn.FormattingEnabled = true;
            this.cmbPrg_PrintEn.Items.AddRange(new object[] {
            "ללא",
            "לפי מחרוזת",
            "לפי קובץ",
            "לפי לוח"});
            this.cmbPrg_PrintEn.Location = new System.Drawing.Point(240, 110);
            this.cmbPrg_PrintEn.Name = "cmbPrg_PrintEn";
            this.cmbPrg_PrintEn.Size = new System.Drawing.Size(116, 23);
            this.cmbPrg_PrintEn.TabIndex = 14;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(415, 113);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 15);
            this.label2.TabIndex = 13;
            this.label2.Text = "הדפסה:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnPrg_New
            // 
            this.btnPrg_New.Location = new System.Drawing.Point(369, 334);
            this.btnPrg_New.Name = "btnPrg_New";
            this.btnPrg_New.Size = new System.Drawing.Size(87, 27);
            this.btnPrg_New.TabIndex = 12;
            this.btnPrg_New.Text = "חדש";
            this.btnPrg_New.UseVisualStyleBackColor = true;
            this.btnPrg_New.Click += new System.EventHandler(this.btnPrg_New_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(366, 222);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(93, 15);
            this.label14.TabIndex = 11;
            this.label14.Text = "פרטי שורת הקשה:";
            // 
            // btnPrg_Add
            // 
            this.btnPrg_Add.Location = new System.Drawing.Point(6, 334);
            this.btnPrg_Add.Name = "btnPrg_Add";
            this.btnPrg_Add.Size = new System.Drawing.Size(87, 27);
            this.btnPrg_Add.TabIndex = 4;
            this.btnPrg_Add.Text = "הכנס תוכנית";
            this.btnPrg_Add.UseVisualStyleBackColor = true;
            this.btnPrg_Add.Click += new System.EventHandler(this.btnPrg_Add_Click);
            // 
            // cmbPrg_DocEndPos
            // 
            this.cmbPrg_DocEndPos.FormattingEnabled = true;
            this.cmbPrg_DocEndPos.Items.AddRange(new object[] {
            "בתא יציאה",
            "בתא כניסה"});
            this.cmbPrg_DocEndPos.Location = new System.Drawing.Point(240, 81);
            this.cmbPrg_DocEndPos.Name = "cmbPrg_DocEndPos";
            this.cmbPrg_DocEndPos.Size = new System.Drawing.Size(116, 23);
            this.cmbPrg_DocEndPos.TabIndex = 9;
            // 
            // tbxPrg_KbdLine
            // 
            this.tbxPrg_KbdLine.Location = new System.Drawing.Point(6, 240);
            this.tbxPrg_KbdLine.Multiline = true;
            this.tbxPrg_KbdLine.Name = "tbxPrg_KbdLine";
            this.tbxPrg_KbdLine.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxPrg_KbdLine.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxPrg_KbdLine.Size = new System.Drawing.Size(450, 88);
            this.tbxPrg_KbdLine.TabIndex = 10;
            this.tbxPrg_KbdLine.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tbxPrg_KbdLine_MouseDoubleClick);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(362, 84);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(97, 15);
            this.label13.TabIndex = 8;
            this.label13.Text = "מיקום מסמך בסיום:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(430, 52);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 15);
            this.label12.TabIndex = 3;
            this.label12.Text = "חלון:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(399, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(60, 15);
            this.label11.TabIndex = 1;
            this.label11.Text = "שם תוכנית:";
            // 
            // tbxPrg_Name
            // 
            this.tbxPrg_Name.Location = new System.Drawing.Point(240, 19);
            this.tbxPrg_Name.Name = "tbxPrg_Name";
            this.tbxPrg_Name.Size = new System.Drawing.Size(116, 21);
            this.tbxPrg_Name.TabIndex = 2;
            // 
            // cmbPrg_Window
            // 
            this.cmbPrg_Window.FormattingEnabled = true;
            this.cmbPrg_Window.Items.AddRange(new object[] {
            "תמיד",
            "ללא",
            "בשגיאה"});
            this.cmbPrg_Window.Location = new System.Drawing.Point(240, 49);
            this.cmbPrg_Window.Name = "cmbPrg_Window";
            this.cmbPrg_Window.Size = new System.Drawing.Size(116, 23);
            this.cmbPrg_Window.TabIndex = 4;
            // 
            // gbxPrgsInfo
            // 
            this.gbxPrgsInfo.Controls.Add(this.btnPrgsInfo_PrgDeleteAll);
            this.gbxPrgsInfo.Controls.Add(this.label16);
            this.gbxPrgsInfo.Controls.Add(this.lblPrgsInfo_KbdTemplate);
            this.gbxPrgsInfo.Controls.Add(this.btnPrgsInfo_PrgDelete);
            this.gbxPrgsInfo.Controls.Add(this.btnPrgsInfo_PrgEdit);
            this.gbxPrgsInfo.Controls.Add(this.lblPrgsInfo_PrgDetails);
            this.gbxPrgsInfo.Controls.Add(this.cmbPrgsInfo_PrgName);
            this.gbxPrgsInfo.Controls.Add(this.label10);
            this.gbxPrgsInfo.Location = new System.Drawing.Point(9, 3);
            this.gbxPrgsInfo.Name = "gbxPrgsInfo";
            this.gbxPrgsInfo.Size = new System.Drawing.Size(303, 431);
            this.gbxPrgsInfo.TabIndex = 0;
            this.gbxPrgsInfo.TabStop = false;
            this.gbxPrgsInfo.Text = "תוכניות פעילות (-)";
            // 
            // btnPrgsInfo_PrgDeleteAll
            // 
            this.btnPrgsInfo_PrgDeleteAll.Location = new System.Drawing.Point(7, 396);
            this.btnPrgsInfo_PrgDeleteAll.Name = "btnPrgsInfo_PrgDeleteAll";
            this.btnPrgsInfo_PrgDeleteAll.Size = new System.Drawing.Size(95, 27);
            this.btnPrgsInfo_PrgDeleteAll.TabIndex = 6;
            this.btnPrgsInfo_PrgDeleteAll.Text = "מחק כל התכניות";
            this.btnPrgsInfo_PrgDeleteAll.UseVisualStyleBackColor = true;
            this.btnPrgsInfo_PrgDeleteAll.Click += new System.EventHandler(this.btnPrgsInfo_PrgDeleteAll_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(229, 276);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(68, 15);
            this.label16.TabIndex = 5;
            this.label16.Text = "שורת פקודה:";
            // 
            // lblPrgsInfo_KbdTemplate
            // 
            this.lblPrgsInfo_KbdTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrgsInfo_KbdTemplate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPrgsInfo_KbdTemplate.ContextMenuStrip = this.cmsPrgsInfo_KbdTemplate;
            this.lblPrgsInfo_KbdTemplate.Location = new System.Drawing.Point(7, 291);
            this.lblPrgsInfo_KbdTemplate.Name = "lblPrgsInfo_KbdTemplate";
            this.lblPrgsInfo_KbdTemplate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPrgsInfo_KbdTemplate.Size = new System.Drawing.Size(289, 103);
            this.lblPrgsInfo_KbdTemplate.TabIndex = 4;
            // 
            // cmsPrgsInfo_KbdTemplate
            // 
            this.cmsPrgsInfo_KbdTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPrgsInfo_KbdTemplate_Copy});
            this.cmsPrgsInfo_KbdTemplate.Name = "cmsPrgsInfo_KbdTemplate";
            this.cmsPrgsInfo_KbdTemplate.Size = new System.Drawing.Size(107, 26);
            // 
            // tsmiPrgsInfo_KbdTemplate_Copy
            // 
            this.tsmiPrgsInfo_KbdTemplate_Copy.Name = "tsmiPrgsInfo_KbdTemplate_Copy";
            this.tsmiPrgsInfo_KbdTemplate_Copy.Size = new System.Drawing.Size(106, 22);
            this.tsmiPrgsInfo_KbdTemplate_Copy.Text = "העתק";
            this.tsmiPrgsInfo_KbdTemplate_Copy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsmiPrgsInfo_KbdTemplate_Copy.Click += new System.EventHandler(this.tsmiPrgsInfo_KbdTemplate_Copy_Click);
            // 
            // btnPrgsInfo_PrgDelete
            // 
            this.btnPrgsInfo_PrgDelete.Location = new System.Drawing.Point(112, 396);
            this.btnPrgsInfo_PrgDelete.Name = "btnPrgsInfo_PrgDelete";
            this.btnPrgsInfo_PrgDelete.Size = new System.Drawing.Size(87, 27);
            this.btnPrgsInfo_PrgDelete.TabIndex = 3;
            this.btnPrgsInfo_PrgDelete.Text = "מחק תכנית";
            this.btnPrgsInfo_PrgDelete.UseVisualStyleBackColor = true;
            this.btnPrgsInfo_PrgDelete.Click += new System.EventHandler(this.btnPrgsInfo_PrgDelete_Click);
            // 
            // btnPrgsInfo_PrgEdit
            // 
            this.btnPrgsInfo_PrgEdit.Location = new System.Drawing.Point(209, 396);
            this.btnPrgsInfo_PrgEdit.Name = "btnPrgsInfo_PrgEdit";
            this.btnPrgsInfo_PrgEdit.Size = new System.Drawing.Size(87, 27);
            this.btnPrgsInfo_PrgEdit.TabIndex = 2;
            this.btnPrgsInfo_PrgEdit.Text = "ערוך תכנית";
            this.btnPrgsInfo_PrgEdit.UseVisualStyleBackColor = true;
            this.btnPrgsInfo_PrgEdit.Click += new System.EventHandler(this.btnPrgsInfo_PrgEdit_Click);
            // 
            // lblPrgsInfo_PrgDetails
            // 
            this.lblPrgsInfo_PrgDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPrgsInfo_PrgDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPrgsInfo_PrgDetails.Location = new System.Drawing.Point(7, 59);
            this.lblPrgsInfo_PrgDetails.Name = "lblPrgsInfo_PrgDetails";
            this.lblPrgsInfo_PrgDetails.Size = new System.Drawing.Size(289, 211);
            this.lblPrgsInfo_PrgDetails.TabIndex = 1;
            // 
            // cmbPrgsInfo_PrgName
            // 
            this.cmbPrgsInfo_PrgName.FormattingEnabled = true;
            this.cmbPrgsInfo_PrgName.Location = new System.Drawing.Point(91, 31);
            this.cmbPrgsInfo_PrgName.Name = "cmbPrgsInfo_PrgName";
            this.cmbPrgsInfo_PrgName.Size = new System.Drawing.Size(140, 23);
            this.cmbPrgsInfo_PrgName.TabIndex = 1;
            this.cmbPrgsInfo_PrgName.SelectedIndexChanged += new System.EventHandler(this.cmbPrgsInfo_PrgName_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(237, 34);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 15);
            this.label10.TabIndex = 0;
            this.label10.Text = "שם תוכנית:";
            // 
            // tabpageINFiles
            // 
            this.tabpageINFiles.BackColor = System.Drawing.Color.Transparent;
            this.tabpageINFiles.Controls.Add(this.groupBox1);
            this.tabpageINFiles.Controls.Add(this.gbxINFileDetails);
            this.tabpageINFiles.Controls.Add(this.gbxINFilesInfo);
            this.tabpageINFiles.Location = new System.Drawing.Point(4, 24);
            this.tabpageINFiles.Name = "tabpageINFiles";
            this.tabpageINFiles.Size = new System.Drawing.Size(799, 610);
            this.tabpageINFiles.TabIndex = 4;
            this.tabpageINFiles.Text = "קבצי קלט";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxDupMerge);
            this.groupBox1.Location = new System.Drawing.Point(324, 446);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(465, 44);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "כללי";
            // 
            // cbxDupMerge
            // 
            this.cbxDupMerge.AutoSize = true;
            this.cbxDupMerge.Location = new System.Drawing.Point(236, 13);
            this.cbxDupMerge.Name = "cbxDupMerge";
            this.cbxDupMerge.Size = new System.Drawing.Size(116, 19);
            this.cbxDupMerge.TabIndex = 42;
            this.cbxDupMerge.Text = "איחוד רשומות זהות";
            this.cbxDupMerge.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxDupMerge.UseVisualStyleBackColor = true;
            // 
            // gbxINFileDetails
            // 
            this.gbxINFileDetails.BackColor = System.Drawing.Color.Transparent;
            this.gbxINFileDetails.Controls.Add(this.accountLoadEnabledCheckBox);
            this.gbxINFileDetails.Controls.Add(this.tbxINFiles_AccFields_PathSafe);
            this.gbxINFileDetails.Controls.Add(this.label50);
            this.gbxINFileDetails.Controls.Add(this.btnINFiles_AccFields_PathSafeBrowse);
            this.gbxINFileDetails.Controls.Add(this.tbxINFiles_AccFields_Path);
            this.gbxINFileDetails.Controls.Add(this.label47);
            this.gbxINFileDetails.Controls.Add(this.btnINFiles_AccFields_PathBrowse);
            this.gbxINFileDetails.Controls.Add(this.btnINFiles_FileExampleShow);
            this.gbxINFileDetails.Controls.Add(this.gbxINFiles_ChqFields);
            this.gbxINFileDetails.Controls.Add(this.cmbINFiles_FileType);
            this.gbxINFileDetails.Controls.Add(this.cmbINFiles_DateFormat);
            this.gbxINFileDetails.Controls.Add(this.cmbINFiles_ParsingDir);
            this.gbxINFileDetails.Controls.Add(this.cmbINFiles_FileHeaderNofLines);
            this.gbxINFileDetails.Controls.Add(this.cmbINFiles_ParsingMode);
            this.gbxINFileDetails.Controls.Add(this.cbxINFiles_DecimalPoint);
            this.gbxINFileDetails.Controls.Add(this.cbxINFiles_DelAtEnd);
            this.gbxINFileDetails.Controls.Add(this.cbxINFiles_Enable);
            this.gbxINFileDetails.Controls.Add(this.tbxINFiles_FilePath);
            this.gbxINFileDetails.Controls.Add(this.label25);
            this.gbxINFileDetails.Controls.Add(this.label26);
            this.gbxINFileDetails.Controls.Add(this.label28);
            this.gbxINFileDetails.Controls.Add(this.cbxINFiles_AutoRunEn);
            this.gbxINFileDetails.Controls.Add(this.btnINFiles_FilePathBrowse);
            this.gbxINFileDetails.Controls.Add(this.label32);
            this.gbxINFileDetails.Controls.Add(this.btnINFiles_FileNew);
            this.gbxINFileDetails.Controls.Add(this.btnINFiles_FileAdd);
            this.gbxINFileDetails.Controls.Add(this.label33);
            this.gbxINFileDetails.Controls.Add(this.label34);
            this.gbxINFileDetails.Controls.Add(this.label39);
            this.gbxINFileDetails.Controls.Add(this.tbxINFiles_FileName);
            this.gbxINFileDetails.Location = new System.Drawing.Point(326, 3);
            this.gbxINFileDetails.Name = "gbxINFileDetails";
            this.gbxINFileDetails.Size = new System.Drawing.Size(465, 436);
            this.gbxINFileDetails.TabIndex = 2;
            this.gbxINFileDetails.TabStop = false;
            this.gbxINFileDetails.Text = "פרטי תבנית קובץ קלט";
            // 
            // accountLoadEnabledCheckBox
            // 
            this.accountLoadEnabledCheckBox.AutoSize = true;
            this.accountLoadEnabledCheckBox.Location = new System.Drawing.Point(146, 312);
            this.accountLoadEnabledCheckBox.Name = "accountLoadEnabledCheckBox";
            this.accountLoadEnabledCheckBox.Size = new System.Drawing.Size(204, 19);
            this.accountLoadEnabledCheckBox.TabIndex = 41;
            this.accountLoadEnabledCheckBox.Text = "טעינת חשבון להפקדה מרשומת כותרת";
            this.accountLoadEnabledCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.accountLoadEnabledCheckBox.UseVisualStyleBackColor = true;
            this.accountLoadEnabledCheckBox.CheckedChanged += new System.EventHandler(this.accountLoadEnabledCheckBox_CheckedChanged);
            // 
            // tbxINFiles_AccFields_PathSafe
            // 
            this.tbxINFiles_AccFields_PathSafe.Location = new System.Drawing.Point(52, 364);
            this.tbxINFiles_AccFields_PathSafe.Name = "tbxINFiles_AccFields_PathSafe";
            this.tbxINFiles_AccFields_PathSafe.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxINFiles_AccFields_PathSafe.Size = new System.Drawing.Size(298, 21);
            this.tbxINFiles_AccFields_PathSafe.TabIndex = 38;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(356, 367);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(94, 15);
            this.label50.TabIndex = 40;
            this.label50.Text = "מיקום קובץ כספת:";
            this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnINFiles_AccFields_PathSafeBrowse
            // 
            this.btnINFiles_AccFields_PathSafeBrowse.Location = new System.Drawing.Point(6, 364);
            this.btnINFiles_AccFields_PathSafeBrowse.Name = "btnINFiles_AccFields_PathSafeBrowse";
            this.btnINFiles_AccFields_PathSafeBrowse.Size = new System.Drawing.Size(40, 21);
            this.btnINFiles_AccFields_PathSafeBrowse.TabIndex = 39;
            this.btnINFiles_AccFields_PathSafeBrowse.Text = "עיין";
            this.btnINFiles_AccFields_PathSafeBrowse.UseVisualStyleBackColor = true;
            this.btnINFiles_AccFields_PathSafeBrowse.Click += new System.EventHandler(this.btnINFiles_AccFields_PathSafeBrowse_Click);
            // 
            // tbxINFiles_AccFields_Path
            // 
            this.tbxINFiles_AccFields_Path.Location = new System.Drawing.Point(52, 337);
            this.tbxINFiles_AccFields_Path.Name = "tbxINFiles_AccFields_Path";
            this.tbxINFiles_AccFields_Path.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxINFiles_AccFields_Path.Size = new System.Drawing.Size(298, 21);
            this.tbxINFiles_AccFields_Path.TabIndex = 35;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(364, 340);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(86, 15);
            this.label47.TabIndex = 37;
            this.label47.Text = "מיקום קבצי פלט:";
            this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnINFiles_AccFields_PathBrowse
            // 
            this.btnINFiles_AccFields_PathBrowse.Location = new System.Drawing.Point(6, 337);
            this.btnINFiles_AccFields_PathBrowse.Name = "btnINFiles_AccFields_PathBrowse";
            this.btnINFiles_AccFields_PathBrowse.Size = new System.Drawing.Size(40, 21);
            this.btnINFiles_AccFields_PathBrowse.TabIndex = 36;
            this.btnINFiles_AccFields_PathBrowse.Text = "עיין";
            this.btnINFiles_AccFields_PathBrowse.UseVisualStyleBackColor = true;
            this.btnINFiles_AccFields_PathBrowse.Click += new System.EventHandler(this.btnINFiles_AccFields_PathBrowse_Click);
            // 
            // btnINFiles_FileExampleShow
            // 
            this.btnINFiles_FileExampleShow.Location = new System.Drawing.Point(263, 273);
            this.btnINFiles_FileExampleShow.Name = "btnINFiles_FileExampleShow";
            this.btnINFiles_FileExampleShow.Size = new System.Drawing.Size(87, 27);
            this.btnINFiles_FileExampleShow.TabIndex = 34;
            this.btnINFiles_FileExampleShow.Text = "הצג קובץ";
            this.btnINFiles_FileExampleShow.UseVisualStyleBackColor = true;
            this.btnINFiles_FileExampleShow.Click += new System.EventHandler(this.btnINFiles_FileExampleShow_Click);
            // 
            // gbxINFiles_ChqFields
            // 
            this.gbxINFiles_ChqFields.Controls.Add(this.dgvINFiles_ChqFields);
            this.gbxINFiles_ChqFields.Location = new System.Drawing.Point(6, 101);
            this.gbxINFiles_ChqFields.Name = "gbxINFiles_ChqFields";
            this.gbxINFiles_ChqFields.Size = new System.Drawing.Size(222, 203);
            this.gbxINFiles_ChqFields.TabIndex = 33;
            this.gbxINFiles_ChqFields.TabStop = false;
            this.gbxINFiles_ChqFields.Text = "שדות פרטי צ\'ק";
            // 
            // dgvINFiles_ChqFields
            // 
            this.dgvINFiles_ChqFields.AllowUserToAddRows = false;
            this.dgvINFiles_ChqFields.AllowUserToDeleteRows = false;
            this.dgvINFiles_ChqFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvINFiles_ChqFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.StartPos_Col,
            this.EndPos});
            this.dgvINFiles_ChqFields.ContextMenuStrip = this.csmINFiles_DgvChqFields;
            this.dgvINFiles_ChqFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvINFiles_ChqFields.Location = new System.Drawing.Point(3, 17);
            this.dgvINFiles_ChqFields.Name = "dgvINFiles_ChqFields";
            this.dgvINFiles_ChqFields.Size = new System.Drawing.Size(216, 183);
            this.dgvINFiles_ChqFields.TabIndex = 0;
            this.dgvINFiles_ChqFields.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvINFiles_ChqFields_EditingControlShowing);
            // 
            // StartPos_Col
            // 
            this.StartPos_Col.HeaderText = "מ-";
            this.StartPos_Col.Name = "StartPos_Col";
            this.StartPos_Col.Width = 50;
            // 
            // EndPos
            // 
            this.EndPos.HeaderText = "עד";
            this.EndPos.Name = "EndPos";
            this.EndPos.Width = 50;
            // 
            // csmINFiles_DgvChqFields
            // 
            this.csmINFiles_DgvChqFields.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiINFiles_DgvChqFields_Clear});
            this.csmINFiles_DgvChqFields.Name = "csmINFiles_DgvChqFields";
            this.csmINFiles_DgvChqFields.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.csmINFiles_DgvChqFields.Size = new System.Drawing.Size(129, 26);
            // 
            // tsmiINFiles_DgvChqFields_Clear
            // 
            this.tsmiINFiles_DgvChqFields_Clear.Name = "tsmiINFiles_DgvChqFields_Clear";
            this.tsmiINFiles_DgvChqFields_Clear.Size = new System.Drawing.Size(128, 22);
            this.tsmiINFiles_DgvChqFields_Clear.Text = "נקה טבלה";
            this.tsmiINFiles_DgvChqFields_Clear.Click += new System.EventHandler(this.tsmiINFiles_DgvChqFields_Clear_Click);
            // 
            // cmbINFiles_FileType
            // 
            this.cmbINFiles_FileType.FormattingEnabled = true;
            this.cmbINFiles_FileType.Items.AddRange(new object[] {
            "TXT",
            "XLS"});
            this.cmbINFiles_FileType.Location = new System.Drawing.Point(234, 101);
            this.cmbINFiles_FileType.Name = "cmbINFiles_FileType";
            this.cmbINFiles_FileType.Size = new System.Drawing.Size(116, 23);
            this.cmbINFiles_FileType.TabIndex = 31;
            // 
            // cmbINFiles_DateFormat
            // 
            this.cmbINFiles_DateFormat.FormattingEnabled = true;
            this.cmbINFiles_DateFormat.Items.AddRange(new object[] {
            "dd/MM/yyyy",
            "dd/MM/yy",
            "MM/dd/yyyy",
            "MM/dd/yy",
            "dd-MM-yyyy",
            "dd-MM-yy",
            "MM-dd-yyyy",
            "MM-dd-yy",
            "dd.MM.yyyy",
            "dd.MM.yy",
            "MM.dd.yyyy",
            "MM.dd.yy",
            "ddMMyyyy",
            "ddMMyy",
            "MMddyyyy",
            "MMddyy"});
            this.cmbINFiles_DateFormat.Location = new System.Drawing.Point(234, 217);
            this.cmbINFiles_DateFormat.Name = "cmbINFiles_DateFormat";
            this.cmbINFiles_DateFormat.Size = new System.Drawing.Size(116, 23);
            this.cmbINFiles_DateFormat.TabIndex = 30;
            // 
            // cmbINFiles_ParsingDir
            // 
            this.cmbINFiles_ParsingDir.FormattingEnabled = true;
            this.cmbINFiles_ParsingDir.Items.AddRange(new object[] {
            "L2R",
            "R2L"});
            this.cmbINFiles_ParsingDir.Location = new System.Drawing.Point(234, 188);
            this.cmbINFiles_ParsingDir.Name = "cmbINFiles_ParsingDir";
            this.cmbINFiles_ParsingDir.Size = new System.Drawing.Size(116, 23);
            this.cmbINFiles_ParsingDir.TabIndex = 29;
            // 
            // cmbINFiles_FileHeaderNofLines
            // 
            this.cmbINFiles_FileHeaderNofLines.FormattingEnabled = true;
            this.cmbINFiles_FileHeaderNofLines.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.cmbINFiles_FileHeaderNofLines.Location = new System.Drawing.Point(234, 159);
            this.cmbINFiles_FileHeaderNofLines.Name = "cmbINFiles_FileHeaderNofLines";
            this.cmbINFiles_FileHeaderNofLines.Size = new System.Drawing.Size(116, 23);
            this.cmbINFiles_FileHeaderNofLines.TabIndex = 28;
            // 
            // cmbINFiles_ParsingMode
            // 
            this.cmbINFiles_ParsingMode.FormattingEnabled = true;
            this.cmbINFiles_ParsingMode.Items.AddRange(new object[] {
            "לפי עמודות",
            "לפי פוזיציות"});
            this.cmbINFiles_ParsingMode.Location = new System.Drawing.Point(234, 130);
            this.cmbINFiles_ParsingMode.Name = "cmbINFiles_ParsingMode";
            this.cmbINFiles_ParsingMode.Size = new System.Drawing.Size(116, 23);
            this.cmbINFiles_ParsingMode.TabIndex = 27;
            this.cmbINFiles_ParsingMode.SelectedIndexChanged += new System.EventHandler(this.cmbINFiles_ParsingMode_SelectedIndexChanged);
            // 
            // cbxINFiles_DecimalPoint
            // 
            this.cbxINFiles_DecimalPoint.AutoSize = true;
            this.cbxINFiles_DecimalPoint.Location = new System.Drawing.Point(253, 248);
            this.cbxINFiles_DecimalPoint.Name = "cbxINFiles_DecimalPoint";
            this.cbxINFiles_DecimalPoint.Size = new System.Drawing.Size(97, 19);
            this.cbxINFiles_DecimalPoint.TabIndex = 26;
            this.cbxINFiles_DecimalPoint.Text = "נקודה עשרונית.";
            this.cbxINFiles_DecimalPoint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxINFiles_DecimalPoint.UseVisualStyleBackColor = true;
            // 
            // cbxINFiles_DelAtEnd
            // 
            this.cbxINFiles_DelAtEnd.AutoSize = true;
            this.cbxINFiles_DelAtEnd.Location = new System.Drawing.Point(71, 49);
            this.cbxINFiles_DelAtEnd.Name = "cbxINFiles_DelAtEnd";
            this.cbxINFiles_DelAtEnd.Size = new System.Drawing.Size(106, 19);
            this.cbxINFiles_DelAtEnd.TabIndex = 25;
            this.cbxINFiles_DelAtEnd.Text = "מחק קובץ בסיום.";
            this.cbxINFiles_DelAtEnd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxINFiles_DelAtEnd.UseVisualStyleBackColor = true;
            // 
            // cbxINFiles_Enable
            // 
            this.cbxINFiles_Enable.AutoSize = true;
            this.cbxINFiles_Enable.Location = new System.Drawing.Point(299, 49);
            this.cbxINFiles_Enable.Name = "cbxINFiles_Enable";
            this.cbxINFiles_Enable.Size = new System.Drawing.Size(51, 19);
            this.cbxINFiles_Enable.TabIndex = 24;
            this.cbxINFiles_Enable.Text = "פעיל.";
            this.cbxINFiles_Enable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxINFiles_Enable.UseVisualStyleBackColor = true;
            // 
            // tbxINFiles_FilePath
            // 
            this.tbxINFiles_FilePath.Location = new System.Drawing.Point(52, 74);
            this.tbxINFiles_FilePath.Name = "tbxINFiles_FilePath";
            this.tbxINFiles_FilePath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxINFiles_FilePath.Size = new System.Drawing.Size(298, 21);
            this.tbxINFiles_FilePath.TabIndex = 6;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(399, 104);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(51, 15);
            this.label25.TabIndex = 23;
            this.label25.Text = "סוג קובץ:";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(364, 77);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(86, 15);
            this.label26.TabIndex = 22;
            this.label26.Text = "מיקום קובץ קלט:";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(382, 220);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(68, 15);
            this.label28.TabIndex = 21;
            this.label28.Text = "מבנה תאריך:";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxINFiles_AutoRunEn
            // 
            this.cbxINFiles_AutoRunEn.AutoSize = true;
            this.cbxINFiles_AutoRunEn.Location = new System.Drawing.Point(183, 49);
            this.cbxINFiles_AutoRunEn.Name = "cbxINFiles_AutoRunEn";
            this.cbxINFiles_AutoRunEn.Size = new System.Drawing.Size(110, 19);
            this.cbxINFiles_AutoRunEn.TabIndex = 1;
            this.cbxINFiles_AutoRunEn.Text = "הפעלה אוטומטית.";
            this.cbxINFiles_AutoRunEn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxINFiles_AutoRunEn.UseVisualStyleBackColor = true;
            // 
            // btnINFiles_FilePathBrowse
            // 
            this.btnINFiles_FilePathBrowse.Location = new System.Drawing.Point(6, 74);
            this.btnINFiles_FilePathBrowse.Name = "btnINFiles_FilePathBrowse";
            this.btnINFiles_FilePathBrowse.Size = new System.Drawing.Size(40, 21);
            this.btnINFiles_FilePathBrowse.TabIndex = 7;
            this.btnINFiles_FilePathBrowse.Text = "עיין";
            this.btnINFiles_FilePathBrowse.UseVisualStyleBackColor = true;
            this.btnINFiles_FilePathBrowse.Click += new System.EventHandler(this.btnINFiles_FilePathBrowse_Click);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(389, 191);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(61, 15);
            this.label32.TabIndex = 13;
            this.label32.Text = "כיוון פיענוח:";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnINFiles_FileNew
            // 
            this.btnINFiles_FileNew.Location = new System.Drawing.Point(372, 403);
            this.btnINFiles_FileNew.Name = "btnINFiles_FileNew";
            this.btnINFiles_FileNew.Size = new System.Drawing.Size(87, 27);
            this.btnINFiles_FileNew.TabIndex = 12;
            this.btnINFiles_FileNew.Text = "חדש";
            this.btnINFiles_FileNew.UseVisualStyleBackColor = true;
            this.btnINFiles_FileNew.Click += new System.EventHandler(this.btnINFiles_FileNew_Click);
            // 
            // btnINFiles_FileAdd
            // 
            this.btnINFiles_FileAdd.Location = new System.Drawing.Point(6, 403);
            this.btnINFiles_FileAdd.Name = "btnINFiles_FileAdd";
            this.btnINFiles_FileAdd.Size = new System.Drawing.Size(87, 27);
            this.btnINFiles_FileAdd.TabIndex = 13;
            this.btnINFiles_FileAdd.Text = "הכנס תבנית";
            this.btnINFiles_FileAdd.UseVisualStyleBackColor = true;
            this.btnINFiles_FileAdd.Click += new System.EventHandler(this.btnINFiles_FileAdd_Click);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(378, 162);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(72, 15);
            this.label33.TabIndex = 8;
            this.label33.Text = "שורות כותרת:";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(391, 133);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(59, 15);
            this.label34.TabIndex = 3;
            this.label34.Text = "מיפוי קובץ:";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(392, 25);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(58, 15);
            this.label39.TabIndex = 1;
            this.label39.Text = "שם תבנית:";
            // 
            // tbxINFiles_FileName
            // 
            this.tbxINFiles_FileName.Location = new System.Drawing.Point(190, 22);
            this.tbxINFiles_FileName.Name = "tbxINFiles_FileName";
            this.tbxINFiles_FileName.Size = new System.Drawing.Size(160, 21);
            this.tbxINFiles_FileName.TabIndex = 0;
            // 
            // gbxINFilesInfo
            // 
            this.gbxINFilesInfo.Controls.Add(this.tbxINFilesInfo_FileDetails);
            this.gbxINFilesInfo.Controls.Add(this.btnINFilesInfo_FilesDelAll);
            this.gbxINFilesInfo.Controls.Add(this.btnINFilesInfo_FileDel);
            this.gbxINFilesInfo.Controls.Add(this.btnINFilesInfo_FileEdit);
            this.gbxINFilesInfo.Controls.Add(this.lblINFilesInfo_FileDetails);
            this.gbxINFilesInfo.Controls.Add(this.cmbINFilesInfo_FileName);
            this.gbxINFilesInfo.Controls.Add(this.label41);
            this.gbxINFilesInfo.Location = new System.Drawing.Point(15, 3);
            this.gbxINFilesInfo.Name = "gbxINFilesInfo";
            this.gbxINFilesInfo.Size = new System.Drawing.Size(303, 475);
            this.gbxINFilesInfo.TabIndex = 3;
            this.gbxINFilesInfo.TabStop = false;
            this.gbxINFilesInfo.Text = "תבניות פעילות של קבצי קלט (-)";
            // 
            // tbxINFilesInfo_FileDetails
            // 
            this.tbxINFilesInfo_FileDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxINFilesInfo_FileDetails.Location = new System.Drawing.Point(8, 60);
            this.tbxINFilesInfo_FileDetails.Multiline = true;
            this.tbxINFilesInfo_FileDetails.Name = "tbxINFilesInfo_FileDetails";
            this.tbxINFilesInfo_FileDetails.ReadOnly = true;
            this.tbxINFilesInfo_FileDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbxINFilesInfo_FileDetails.Size = new System.Drawing.Size(288, 376);
            this.tbxINFilesInfo_FileDetails.TabIndex = 5;
            // 
            // btnINFilesInfo_FilesDelAll
            // 
            this.btnINFilesInfo_FilesDelAll.Location = new System.Drawing.Point(8, 442);
            this.btnINFilesInfo_FilesDelAll.Name = "btnINFilesInfo_FilesDelAll";
            this.btnINFilesInfo_FilesDelAll.Size = new System.Drawing.Size(110, 27);
            this.btnINFilesInfo_FilesDelAll.TabIndex = 4;
            this.btnINFilesInfo_FilesDelAll.Text = "מחק כל התבניות";
            this.btnINFilesInfo_FilesDelAll.UseVisualStyleBackColor = true;
            this.btnINFilesInfo_FilesDelAll.Click += new System.EventHandler(this.btnINFilesInfo_FilesDelAll_Click);
            // 
            // btnINFilesInfo_FileDel
            // 
            this.btnINFilesInfo_FileDel.Location = new System.Drawing.Point(127, 442);
            this.btnINFilesInfo_FileDel.Name = "btnINFilesInfo_FileDel";
            this.btnINFilesInfo_FileDel.Size = new System.Drawing.Size(80, 27);
            this.btnINFilesInfo_FileDel.TabIndex = 3;
            this.btnINFilesInfo_FileDel.Text = "מחק תבנית";
            this.btnINFilesInfo_FileDel.UseVisualStyleBackColor = true;
            this.btnINFilesInfo_FileDel.Click += new System.EventHandler(this.btnINFilesInfo_FileDel_Click);
            // 
            // btnINFilesInfo_FileEdit
            // 
            this.btnINFilesInfo_FileEdit.Location = new System.Drawing.Point(216, 442);
            this.btnINFilesInfo_FileEdit.Name = "btnINFilesInfo_FileEdit";
            this.btnINFilesInfo_FileEdit.Size = new System.Drawing.Size(80, 27);
            this.btnINFilesInfo_FileEdit.TabIndex = 2;
            this.btnINFilesInfo_FileEdit.Text = "ערוך תבנית";
            this.btnINFilesInfo_FileEdit.UseVisualStyleBackColor = true;
            this.btnINFilesInfo_FileEdit.Click += new System.EventHandler(this.btnINFilesInfo_FileEdit_Click);
            // 
            // lblINFilesInfo_FileDetails
            // 
            this.lblINFilesInfo_FileDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblINFilesInfo_FileDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblINFilesInfo_FileDetails.Enabled = false;
            this.lblINFilesInfo_FileDetails.Location = new System.Drawing.Point(25, 31);
            this.lblINFilesInfo_FileDetails.Name = "lblINFilesInfo_FileDetails";
            this.lblINFilesInfo_FileDetails.Size = new System.Drawing.Size(64, 23);
            this.lblINFilesInfo_FileDetails.TabIndex = 1;
            this.lblINFilesInfo_FileDetails.Visible = false;
            // 
            // cmbINFilesInfo_FileName
            // 
            this.cmbINFilesInfo_FileName.FormattingEnabled = true;
            this.cmbINFilesInfo_FileName.Location = new System.Drawing.Point(95, 31);
            this.cmbINFilesInfo_FileName.Name = "cmbINFilesInfo_FileName";
            this.cmbINFilesInfo_FileName.Size = new System.Drawing.Size(140, 23);
            this.cmbINFilesInfo_FileName.TabIndex = 0;
            this.cmbINFilesInfo_FileName.SelectedIndexChanged += new System.EventHandler(this.cmbINFilesInfo_FileName_SelectedIndexChanged);
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(241, 34);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(58, 15);
            this.label41.TabIndex = 0;
            this.label41.Text = "שם תבנית:";
            // 
            // tabpageOUTFiles
            // 
            this.tabpageOUTFiles.BackColor = System.Drawing.Color.Transparent;
            this.tabpageOUTFiles.Controls.Add(this.gbxIOFilesDetails);
            this.tabpageOUTFiles.Controls.Add(this.gbxOUTFileDetails);
            this.tabpageOUTFiles.Controls.Add(this.gbxOUTFilesInfo);
            this.tabpageOUTFiles.Location = new System.Drawing.Point(4, 24);
            this.tabpageOUTFiles.Name = "tabpageOUTFiles";
            this.tabpageOUTFiles.Size = new System.Drawing.Size(799, 610);
            this.tabpageOUTFiles.TabIndex = 5;
            this.tabpageOUTFiles.Text = "קבצי פלט";
            // 
            // gbxIOFilesDetails
            // 
            this.gbxIOFilesDetails.Controls.Add(this.cyberArkCheckBox);
            this.gbxIOFilesDetails.Controls.Add(this.btnIOFiles_BrowseArchivePath);
            this.gbxIOFilesDetails.Controls.Add(this.tbxIOFiles_ArchivePath);
            this.gbxIOFilesDetails.Controls.Add(this.label40);
            this.gbxIOFilesDetails.Location = new System.Drawing.Point(326, 289);
            this.gbxIOFilesDetails.Name = "gbxIOFilesDetails";
            this.gbxIOFilesDetails.Size = new System.Drawing.Size(465, 87);
            this.gbxIOFilesDetails.TabIndex = 2;
            this.gbxIOFilesDetails.TabStop = false;
            this.gbxIOFilesDetails.Text = "כללי";
            // 
            // cyberArkCheckBox
            // 
            this.cyberArkCheckBox.AutoSize = true;
            this.cyberArkCheckBox.Location = new System.Drawing.Point(348, 62);
            this.cyberArkCheckBox.Name = "cyberArkCheckBox";
            this.cyberArkCheckBox.Size = new System.Drawing.Size(107, 19);
            this.cyberArkCheckBox.TabIndex = 24;
            this.cyberArkCheckBox.Text = "CyberArk מופעל";
            this.cyberArkCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cyberArkCheckBox.UseVisualStyleBackColor = true;
            // 
            // btnIOFiles_BrowseArchivePath
            // 
            this.btnIOFiles_BrowseArchivePath.Location = new System.Drawing.Point(6, 20);
            this.btnIOFiles_BrowseArchivePath.Name = "btnIOFiles_BrowseArchivePath";
            this.btnIOFiles_BrowseArchivePath.Size = new System.Drawing.Size(40, 21);
            this.btnIOFiles_BrowseArchivePath.TabIndex = 25;
            this.btnIOFiles_BrowseArchivePath.Text = "עיין";
            this.btnIOFiles_BrowseArchivePath.UseVisualStyleBackColor = true;
            this.btnIOFiles_BrowseArchivePath.Click += new System.EventHandler(this.btnIOFiles_BrowseArchivePath_Click);
            // 
            // tbxIOFiles_ArchivePath
            // 
            this.tbxIOFiles_ArchivePath.Location = new System.Drawing.Point(52, 20);
            this.tbxIOFiles_ArchivePath.Name = "tbxIOFiles_ArchivePath";
            this.tbxIOFiles_ArchivePath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxIOFiles_ArchivePath.Size = new System.Drawing.Size(298, 21);
            this.tbxIOFiles_ArchivePath.TabIndex = 24;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(371, 23);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(79, 15);
            this.label40.TabIndex = 26;
            this.label40.Text = "ארכיון הפקדות:";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbxOUTFileDetails
            // 
            this.gbxOUTFileDetails.BackColor = System.Drawing.Color.Transparent;
            this.gbxOUTFileDetails.Controls.Add(this.label62);
            this.gbxOUTFileDetails.Controls.Add(this.comboOUTFiles_deposit2);
            this.gbxOUTFileDetails.Controls.Add(this.tbxOUTFiles_AccountType);
            this.gbxOUTFileDetails.Controls.Add(this.tbxOUTFiles_BranchNo);
            this.gbxOUTFileDetails.Controls.Add(this.tbxOUTFiles_BankNo);
            this.gbxOUTFileDetails.Controls.Add(this.btnOUTFiles_BrowsePathSafe);
            this.gbxOUTFileDetails.Controls.Add(this.tbxOUTFiles_PathSafe);
            this.gbxOUTFileDetails.Controls.Add(this.tbxOUTFiles_Path);
            this.gbxOUTFileDetails.Controls.Add(this.tbxOUTFiles_AccountNo);
            this.gbxOUTFileDetails.Controls.Add(this.label38);
            this.gbxOUTFileDetails.Controls.Add(this.label37);
            this.gbxOUTFileDetails.Controls.Add(this.label36);
            this.gbxOUTFileDetails.Controls.Add(this.cbxOUTFiles_ImagesEn);
            this.gbxOUTFileDetails.Controls.Add(this.btnOUTFiles_BrowsePath);
            this.gbxOUTFileDetails.Controls.Add(this.label27);
            this.gbxOUTFileDetails.Controls.Add(this.btnOUTFiles_FileNew);
            this.gbxOUTFileDetails.Controls.Add(this.btnOUTFiles_FileAdd);
            this.gbxOUTFileDetails.Controls.Add(this.label29);
            this.gbxOUTFileDetails.Controls.Add(this.label30);
            this.gbxOUTFileDetails.Controls.Add(this.label31);
            this.gbxOUTFileDetails.Controls.Add(this.tbxOUTFiles_FileName);
            this.gbxOUTFileDetails.Location = new System.Drawing.Point(326, 3);
            this.gbxOUTFileDetails.Name = "gbxOUTFileDetails";
            this.gbxOUTFileDetails.Size = new System.Drawing.Size(465, 280);
            this.gbxOUTFileDetails.TabIndex = 0;
            this.gbxOUTFileDetails.TabStop = false;
            this.gbxOUTFileDetails.Text = "פרטי חשבון הפקדה";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(356, 218);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(61, 15);
            this.label62.TabIndex = 25;
            this.label62.Text = "יעד השידור:";
            this.label62.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboOUTFiles_deposit2
            // 
            this.comboOUTFiles_deposit2.FormattingEnabled = true;
            this.comboOUTFiles_deposit2.Items.AddRange(new object[] {
            "CI3GS",
            "Chex"});
            this.comboOUTFiles_deposit2.Location = new System.Drawing.Point(228, 215);
            this.comboOUTFiles_deposit2.Name = "comboOUTFiles_deposit2";
            this.comboOUTFiles_deposit2.Size = new System.Drawing.Size(121, 23);
            this.comboOUTFiles_deposit2.TabIndex = 24;
            // 
            // tbxOUTFiles_AccountType
            // 
            this.tbxOUTFiles_AccountType.Location = new System.Drawing.Point(310, 103);
            this.tbxOUTFiles_AccountType.Name = "tbxOUTFiles_AccountType";
            this.tbxOUTFiles_AccountType.Size = new System.Drawing.Size(40, 21);
            this.tbxOUTFiles_AccountType.TabIndex = 4;
            // 
            // tbxOUTFiles_BranchNo
            // 
            this.tbxOUTFiles_BranchNo.Location = new System.Drawing.Point(310, 76);
            this.tbxOUTFiles_BranchNo.Name = "tbxOUTFiles_BranchNo";
            this.tbxOUTFiles_BranchNo.Size = new System.Drawing.Size(40, 21);
            this.tbxOUTFiles_BranchNo.TabIndex = 3;
            // 
            // tbxOUTFiles_BankNo
            // 
            this.tbxOUTFiles_BankNo.Location = new System.Drawing.Point(310, 49);
            this.tbxOUTFiles_BankNo.Name = "tbxOUTFiles_BankNo";
            this.tbxOUTFiles_BankNo.Size = new System.Drawing.Size(40, 21);
            this.tbxOUTFiles_BankNo.TabIndex = 2;
            // 
            // btnOUTFiles_BrowsePathSafe
            // 
            this.btnOUTFiles_BrowsePathSafe.Location = new System.Drawing.Point(6, 184);
            this.btnOUTFiles_BrowsePathSafe.Name = "btnOUTFiles_BrowsePathSafe";
            this.btnOUTFiles_BrowsePathSafe.Size = new System.Drawing.Size(40, 21);
            this.btnOUTFiles_BrowsePathSafe.TabIndex = 9;
            this.btnOUTFiles_BrowsePathSafe.Text = "עיין";
            this.btnOUTFiles_BrowsePathSafe.UseVisualStyleBackColor = true;
            this.btnOUTFiles_BrowsePathSafe.Click += new System.EventHandler(this.btnOUTFiles_BrowsePathSafe_Click);
            // 
            // tbxOUTFiles_PathSafe
            // 
            this.tbxOUTFiles_PathSafe.Location = new System.Drawing.Point(52, 184);
            this.tbxOUTFiles_PathSafe.Name = "tbxOUTFiles_PathSafe";
            this.tbxOUTFiles_PathSafe.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxOUTFiles_PathSafe.Size = new System.Drawing.Size(298, 21);
            this.tbxOUTFiles_PathSafe.TabIndex = 8;
            // 
            // tbxOUTFiles_Path
            // 
            this.tbxOUTFiles_Path.Location = new System.Drawing.Point(52, 157);
            this.tbxOUTFiles_Path.Name = "tbxOUTFiles_Path";
            this.tbxOUTFiles_Path.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxOUTFiles_Path.Size = new System.Drawing.Size(298, 21);
            this.tbxOUTFiles_Path.TabIndex = 6;
            // 
            // tbxOUTFiles_AccountNo
            // 
            this.tbxOUTFiles_AccountNo.Location = new System.Drawing.Point(230, 130);
            this.tbxOUTFiles_AccountNo.Name = "tbxOUTFiles_AccountNo";
            this.tbxOUTFiles_AccountNo.Size = new System.Drawing.Size(120, 21);
            this.tbxOUTFiles_AccountNo.TabIndex = 5;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(356, 187);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(94, 15);
            this.label38.TabIndex = 23;
            this.label38.Text = "מיקום קובץ כספת:";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(364, 160);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(86, 15);
            this.label37.TabIndex = 22;
            this.label37.Text = "מיקום קובץ פלט:";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(393, 133);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(57, 15);
            this.label36.TabIndex = 21;
            this.label36.Text = "מס\' חשבון:";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxOUTFiles_ImagesEn
            // 
            this.cbxOUTFiles_ImagesEn.AutoSize = true;
            this.cbxOUTFiles_ImagesEn.Location = new System.Drawing.Point(52, 24);
            this.cbxOUTFiles_ImagesEn.Name = "cbxOUTFiles_ImagesEn";
            this.cbxOUTFiles_ImagesEn.Size = new System.Drawing.Size(99, 19);
            this.cbxOUTFiles_ImagesEn.TabIndex = 1;
            this.cbxOUTFiles_ImagesEn.Text = "שידור תסריקים.";
            this.cbxOUTFiles_ImagesEn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxOUTFiles_ImagesEn.UseVisualStyleBackColor = true;
            // 
            // btnOUTFiles_BrowsePath
            // 
            this.btnOUTFiles_BrowsePath.Location = new System.Drawing.Point(6, 157);
            this.btnOUTFiles_BrowsePath.Name = "btnOUTFiles_BrowsePath";
            this.btnOUTFiles_BrowsePath.Size = new System.Drawing.Size(40, 21);
            this.btnOUTFiles_BrowsePath.TabIndex = 7;
            this.btnOUTFiles_BrowsePath.Text = "עיין";
            this.btnOUTFiles_BrowsePath.UseVisualStyleBackColor = true;
            this.btnOUTFiles_BrowsePath.Click += new System.EventHandler(this.btnOUTFiles_BrowsePath_Click);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(394, 106);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(56, 15);
            this.label27.TabIndex = 13;
            this.label27.Text = "סוג חשבון:";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnOUTFiles_FileNew
            // 
            this.btnOUTFiles_FileNew.Location = new System.Drawing.Point(373, 247);
            this.btnOUTFiles_FileNew.Name = "btnOUTFiles_FileNew";
            this.btnOUTFiles_FileNew.Size = new System.Drawing.Size(87, 27);
            this.btnOUTFiles_FileNew.TabIndex = 12;
            this.btnOUTFiles_FileNew.Text = "חדש";
            this.btnOUTFiles_FileNew.UseVisualStyleBackColor = true;
            this.btnOUTFiles_FileNew.Click += new System.EventHandler(this.btnOUTFiles_FileNew_Click);
            // 
            // btnOUTFiles_FileAdd
            // 
            this.btnOUTFiles_FileAdd.Location = new System.Drawing.Point(6, 247);
            this.btnOUTFiles_FileAdd.Name = "btnOUTFiles_FileAdd";
            this.btnOUTFiles_FileAdd.Size = new System.Drawing.Size(87, 27);
            this.btnOUTFiles_FileAdd.TabIndex = 13;
            this.btnOUTFiles_FileAdd.Text = "הכנס חשבון";
            this.btnOUTFiles_FileAdd.UseVisualStyleBackColor = true;
            this.btnOUTFiles_FileAdd.Click += new System.EventHandler(this.btnOUTFiles_FileAdd_Click);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(400, 79);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(50, 15);
            this.label29.TabIndex = 8;
            this.label29.Text = "מס\' סניף:";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(403, 52);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(47, 15);
            this.label30.TabIndex = 3;
            this.label30.Text = "מס\' בנק:";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(394, 25);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(56, 15);
            this.label31.TabIndex = 1;
            this.label31.Text = "שם חשבון:";
            // 
            // tbxOUTFiles_FileName
            // 
            this.tbxOUTFiles_FileName.Location = new System.Drawing.Point(190, 22);
            this.tbxOUTFiles_FileName.Name = "tbxOUTFiles_FileName";
            this.tbxOUTFiles_FileName.Size = new System.Drawing.Size(160, 21);
            this.tbxOUTFiles_FileName.TabIndex = 0;
            // 
            // gbxOUTFilesInfo
            // 
            this.gbxOUTFilesInfo.Controls.Add(this.btnOUTFilesInfo_FilesDelAll);
            this.gbxOUTFilesInfo.Controls.Add(this.btnOUTFilesInfo_FileDel);
            this.gbxOUTFilesInfo.Controls.Add(this.btnOUTFilesInfo_FileEdit);
            this.gbxOUTFilesInfo.Controls.Add(this.lblOUTFilesInfo_FileDetails);
            this.gbxOUTFilesInfo.Controls.Add(this.cmbOUTFilesInfo_FileName);
            this.gbxOUTFilesInfo.Controls.Add(this.label35);
            this.gbxOUTFilesInfo.Location = new System.Drawing.Point(15, 3);
            this.gbxOUTFilesInfo.Name = "gbxOUTFilesInfo";
            this.gbxOUTFilesInfo.Size = new System.Drawing.Size(303, 431);
            this.gbxOUTFilesInfo.TabIndex = 1;
            this.gbxOUTFilesInfo.TabStop = false;
            this.gbxOUTFilesInfo.Text = "חשבונות פעילים (-)";
            // 
            // btnOUTFilesInfo_FilesDelAll
            // 
            this.btnOUTFilesInfo_FilesDelAll.Location = new System.Drawing.Point(7, 396);
            this.btnOUTFilesInfo_FilesDelAll.Name = "btnOUTFilesInfo_FilesDelAll";
            this.btnOUTFilesInfo_FilesDelAll.Size = new System.Drawing.Size(110, 27);
            this.btnOUTFilesInfo_FilesDelAll.TabIndex = 4;
            this.btnOUTFilesInfo_FilesDelAll.Text = "מחק כל החשבונות";
            this.btnOUTFilesInfo_FilesDelAll.UseVisualStyleBackColor = true;
            this.btnOUTFilesInfo_FilesDelAll.Click += new System.EventHandler(this.btnOUTFilesInfo_FilesDelAll_Click);
            // 
            // btnOUTFilesInfo_FileDel
            // 
            this.btnOUTFilesInfo_FileDel.Location = new System.Drawing.Point(126, 396);
            this.btnOUTFilesInfo_FileDel.Name = "btnOUTFilesInfo_FileDel";
            this.btnOUTFilesInfo_FileDel.Size = new System.Drawing.Size(80, 27);
            this.btnOUTFilesInfo_FileDel.TabIndex = 3;
            this.btnOUTFilesInfo_FileDel.Text = "מחק חשבון";
            this.btnOUTFilesInfo_FileDel.UseVisualStyleBackColor = true;
            this.btnOUTFilesInfo_FileDel.Click += new System.EventHandler(this.btnOUTFilesInfo_FileDel_Click);
            // 
            // btnOUTFilesInfo_FileEdit
            // 
            this.btnOUTFilesInfo_FileEdit.Location = new System.Drawing.Point(215, 396);
            this.btnOUTFilesInfo_FileEdit.Name = "btnOUTFilesInfo_FileEdit";
            this.btnOUTFilesInfo_FileEdit.Size = new System.Drawing.Size(80, 27);
            this.btnOUTFilesInfo_FileEdit.TabIndex = 2;
            this.btnOUTFilesInfo_FileEdit.Text = "ערוך חשבון";
            this.btnOUTFilesInfo_FileEdit.UseVisualStyleBackColor = true;
            this.btnOUTFilesInfo_FileEdit.Click += new System.EventHandler(this.btnOUTFilesInfo_FileEdit_Click);
            // 
            // lblOUTFilesInfo_FileDetails
            // 
            this.lblOUTFilesInfo_FileDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOUTFilesInfo_FileDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblOUTFilesInfo_FileDetails.Location = new System.Drawing.Point(7, 59);
            this.lblOUTFilesInfo_FileDetails.Name = "lblOUTFilesInfo_FileDetails";
            this.lblOUTFilesInfo_FileDetails.Size = new System.Drawing.Size(289, 334);
            this.lblOUTFilesInfo_FileDetails.TabIndex = 1;
            // 
            // cmbOUTFilesInfo_FileName
            // 
            this.cmbOUTFilesInfo_FileName.FormattingEnabled = true;
            this.cmbOUTFilesInfo_FileName.Location = new System.Drawing.Point(95, 31);
            this.cmbOUTFilesInfo_FileName.Name = "cmbOUTFilesInfo_FileName";
            this.cmbOUTFilesInfo_FileName.Size = new System.Drawing.Size(140, 23);
            this.cmbOUTFilesInfo_FileName.TabIndex = 0;
            this.cmbOUTFilesInfo_FileName.SelectedIndexChanged += new System.EventHandler(this.cmbOUTFilesInfo_FileName_SelectedIndexChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(241, 34);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(56, 15);
            this.label35.TabIndex = 0;
            this.label35.Text = "שם חשבון:";
            // 
            // sftConfigTabPage
            // 
            this.sftConfigTabPage.Controls.Add(this.multiSftpRowButton);
            this.sftConfigTabPage.Controls.Add(this.addSftpRowButton);
            this.sftConfigTabPage.Controls.Add(this.deleteSftpRowButton);
            this.sftConfigTabPage.Controls.Add(this.sftpSaveConfigBtn);
            this.sftConfigTabPage.Controls.Add(this.sftpDataGridView);
            this.sftConfigTabPage.Controls.Add(this.label57);
            this.sftConfigTabPage.Location = new System.Drawing.Point(4, 24);
            this.sftConfigTabPage.Name = "sftConfigTabPage";
            this.sftConfigTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.sftConfigTabPage.Size = new System.Drawing.Size(799, 610);
            this.sftConfigTabPage.TabIndex = 6;
            this.sftConfigTabPage.Text = "SFTP";
            this.sftConfigTabPage.UseVisualStyleBackColor = true;
            // 
            // multiSftpRowButton
            // 
            this.multiSftpRowButton.Location = new System.Drawing.Point(251, 484);
            this.multiSftpRowButton.Name = "multiSftpRowButton";
            this.multiSftpRowButton.Size = new System.Drawing.Size(128, 27);
            this.multiSftpRowButton.TabIndex = 9;
            this.multiSftpRowButton.Text = "שכפל שורות נבחרות";
            this.multiSftpRowButton.UseVisualStyleBackColor = true;
            this.multiSftpRowButton.Click += new System.EventHandler(this.multiSftpRowButton_Click);
            // 
            // addSftpRowButton
            // 
            this.addSftpRowButton.Location = new System.Drawing.Point(431, 484);
            this.addSftpRowButton.Name = "addSftpRowButton";
            this.addSftpRowButton.Size = new System.Drawing.Size(128, 27);
            this.addSftpRowButton.TabIndex = 8;
            this.addSftpRowButton.Text = "הוסף הגדרות";
            this.addSftpRowButton.UseVisualStyleBackColor = true;
            this.addSftpRowButton.Click += new System.EventHandler(this.addSftpRowButton_Click);
            // 
            // deleteSftpRowButton
            // 
            this.deleteSftpRowButton.Location = new System.Drawing.Point(54, 484);
            this.deleteSftpRowButton.Name = "deleteSftpRowButton";
            this.deleteSftpRowButton.Size = new System.Drawing.Size(128, 27);
            this.deleteSftpRowButton.TabIndex = 7;
            this.deleteSftpRowButton.Text = "הסר שורות נבחרות";
            this.deleteSftpRowButton.UseVisualStyleBackColor = true;
            this.deleteSftpRowButton.Click += new System.EventHandler(this.deleteSftpRowButton_Click);
            // 
            // sftpSaveConfigBtn
            // 
            this.sftpSaveConfigBtn.Location = new System.Drawing.Point(593, 484);
            this.sftpSaveConfigBtn.Name = "sftpSaveConfigBtn";
            this.sftpSaveConfigBtn.Size = new System.Drawing.Size(128, 27);
            this.sftpSaveConfigBtn.TabIndex = 6;
            this.sftpSaveConfigBtn.Text = "שמור הגדרות";
            this.sftpSaveConfigBtn.UseVisualStyleBackColor = true;
            this.sftpSaveConfigBtn.Click += new System.EventHandler(this.sftpSaveConfigBtn_Click);
            // 
            // sftpDataGridView
            // 
            this.sftpDataGridView.AllowUserToAddRows = false;
            this.sftpDataGridView.AllowUserToDeleteRows = false;
            this.sftpDataGridView.AllowUserToOrderColumns = true;
            this.sftpDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.sftpDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.sftpDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sftpDataGridView.Location = new System.Drawing.Point(20, 51);
            this.sftpDataGridView.Name = "sftpDataGridView";
            this.sftpDataGridView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sftpDataGridView.RowHeadersVisible = false;
            this.sftpDataGridView.Size = new System.Drawing.Size(760, 427);
            this.sftpDataGridView.TabIndex = 1;
            this.sftpDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sftpDataGridView_CellDoubleClick);
            this.sftpDataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.sftpDataGridView_CurrentCellDirtyStateChanged);
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.label57.Location = new System.Drawing.Point(670, 16);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(113, 15);
            this.label57.TabIndex = 0;
            this.label57.Text = "רשימת הגדרות SFTP";
            // 
            // tabPageMobile
            // 
            this.tabPageMobile.Controls.Add(this.downloadImgFromChexCheckBox);
            this.tabPageMobile.Controls.Add(this.uploadToChexCheckBox);
            this.tabPageMobile.Controls.Add(this.label60);
            this.tabPageMobile.Controls.Add(this.workspaceIdTextBox);
            this.tabPageMobile.Controls.Add(this.terminalIdLabel);
            this.tabPageMobile.Controls.Add(this.terminalIdTextBox);
            this.tabPageMobile.Controls.Add(this.sessionModeLabel);
            this.tabPageMobile.Controls.Add(this.sessionModeComboBox);
            this.tabPageMobile.Controls.Add(this.connectDetailGroupBox);
            this.tabPageMobile.Location = new System.Drawing.Point(4, 24);
            this.tabPageMobile.Name = "tabPageMobile";
            this.tabPageMobile.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMobile.Size = new System.Drawing.Size(799, 610);
            this.tabPageMobile.TabIndex = 7;
            this.tabPageMobile.Text = "מובייל";
            this.tabPageMobile.UseVisualStyleBackColor = true;
            // 
            // downloadImgFromChexCheckBox
            // 
            this.downloadImgFromChexCheckBox.AutoSize = true;
            this.downloadImgFromChexCheckBox.Location = new System.Drawing.Point(639, 360);
            this.downloadImgFromChexCheckBox.Name = "downloadImgFromChexCheckBox";
            this.downloadImgFromChexCheckBox.Size = new System.Drawing.Size(139, 19);
            this.downloadImgFromChexCheckBox.TabIndex = 22;
            this.downloadImgFromChexCheckBox.Text = "שליפת תמונות מ- Chex";
            this.downloadImgFromChexCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.downloadImgFromChexCheckBox.UseVisualStyleBackColor = true;
            // 
            // uploadToChexCheckBox
            // 
            this.uploadToChexCheckBox.AutoSize = true;
            this.uploadToChexCheckBox.Location = new System.Drawing.Point(600, 308);
            this.uploadToChexCheckBox.Name = "uploadToChexCheckBox";
            this.uploadToChexCheckBox.Size = new System.Drawing.Size(178, 19);
            this.uploadToChexCheckBox.TabIndex = 21;
            this.uploadToChexCheckBox.Text = "שליחת צ\'יק לאחר סריקה לChex";
            this.uploadToChexCheckBox.UseVisualStyleBackColor = true;
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(401, 278);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(67, 15);
            this.label60.TabIndex = 20;
            this.label60.Text = "מזהה סביבה";
            this.label60.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // workspaceIdTextBox
            // 
            this.workspaceIdTextBox.Location = new System.Drawing.Point(318, 308);
            this.workspaceIdTextBox.Name = "workspaceIdTextBox";
            this.workspaceIdTextBox.Size = new System.Drawing.Size(150, 21);
            this.workspaceIdTextBox.TabIndex = 19;
            // 
            // terminalIdLabel
            // 
            this.terminalIdLabel.AutoSize = true;
            this.terminalIdLabel.Location = new System.Drawing.Point(395, 192);
            this.terminalIdLabel.Name = "terminalIdLabel";
            this.terminalIdLabel.Size = new System.Drawing.Size(70, 15);
            this.terminalIdLabel.TabIndex = 18;
            this.terminalIdLabel.Text = "מספר טרמינל";
            this.terminalIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // terminalIdTextBox
            // 
            this.terminalIdTextBox.Location = new System.Drawing.Point(318, 225);
            this.terminalIdTextBox.Name = "terminalIdTextBox";
            this.terminalIdTextBox.Size = new System.Drawing.Size(150, 21);
            this.terminalIdTextBox.TabIndex = 17;
            // 
            // sessionModeLabel
            // 
            this.sessionModeLabel.AutoSize = true;
            this.sessionModeLabel.Location = new System.Drawing.Point(638, 192);
            this.sessionModeLabel.Name = "sessionModeLabel";
            this.sessionModeLabel.Size = new System.Drawing.Size(143, 15);
            this.sessionModeLabel.TabIndex = 16;
            this.sessionModeLabel.Text = "משטר עבודה מול שרת מובייל";
            this.sessionModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sessionModeComboBox
            // 
            this.sessionModeComboBox.FormattingEnabled = true;
            this.sessionModeComboBox.Items.AddRange(new object[] {
            "Qr",
            "TransactionId"});
            this.sessionModeComboBox.Location = new System.Drawing.Point(638, 225);
            this.sessionModeComboBox.Name = "sessionModeComboBox";
            this.sessionModeComboBox.Size = new System.Drawing.Size(140, 23);
            this.sessionModeComboBox.TabIndex = 15;
            // 
            // connectDetailGroupBox
            // 
            this.connectDetailGroupBox.Controls.Add(this.mobileApiKeyTextBox);
            this.connectDetailGroupBox.Controls.Add(this.label58);
            this.connectDetailGroupBox.Controls.Add(this.mobileUrlTextBox);
            this.connectDetailGroupBox.Controls.Add(this.label61);
            this.connectDetailGroupBox.Location = new System.Drawing.Point(261, 18);
            this.connectDetailGroupBox.Name = "connectDetailGroupBox";
            this.connectDetailGroupBox.Size = new System.Drawing.Size(530, 101);
            this.connectDetailGroupBox.TabIndex = 14;
            this.connectDetailGroupBox.TabStop = false;
            this.connectDetailGroupBox.Text = "התחברות לשרת מובייל";
            this.connectDetailGroupBox.Enter += new System.EventHandler(this.groupBox5_Enter);
            // 
            // mobileApiKeyTextBox
            // 
            this.mobileApiKeyTextBox.Enabled = false;
            this.mobileApiKeyTextBox.Location = new System.Drawing.Point(134, 63);
            this.mobileApiKeyTextBox.Multiline = true;
            this.mobileApiKeyTextBox.Name = "mobileApiKeyTextBox";
            this.mobileApiKeyTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.mobileApiKeyTextBox.Size = new System.Drawing.Size(242, 20);
            this.mobileApiKeyTextBox.TabIndex = 11;
            // 
            // label58
            // 
            this.label58.Location = new System.Drawing.Point(386, 63);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(101, 24);
            this.label58.TabIndex = 2;
            this.label58.Text = "API Key";
            this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mobileUrlTextBox
            // 
            this.mobileUrlTextBox.Enabled = false;
            this.mobileUrlTextBox.Location = new System.Drawing.Point(133, 31);
            this.mobileUrlTextBox.Multiline = true;
            this.mobileUrlTextBox.Name = "mobileUrlTextBox";
            this.mobileUrlTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.mobileUrlTextBox.Size = new System.Drawing.Size(243, 20);
            this.mobileUrlTextBox.TabIndex = 10;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(424, 36);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(63, 15);
            this.label61.TabIndex = 9;
            this.label61.Text = "URL לשרת";
            this.label61.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(270, 656);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(128, 27);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "טען קובץ קיים";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(414, 656);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(128, 27);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "שמור קובץ";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(679, 655);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(128, 27);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "סגור";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // stsMain
            // 
            this.stsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stsMain_lblStatus});
            this.stsMain.Location = new System.Drawing.Point(0, 686);
            this.stsMain.Name = "stsMain";
            this.stsMain.Padding = new System.Windows.Forms.Padding(16, 0, 2, 0);
            this.stsMain.Size = new System.Drawing.Size(807, 22);
            this.stsMain.TabIndex = 5;
            this.stsMain.Text = "stsMain";
            // 
            // stsMain_lblStatus
            // 
            this.stsMain_lblStatus.Name = "stsMain_lblStatus";
            this.stsMain_lblStatus.Size = new System.Drawing.Size(13, 17);
            this.stsMain_lblStatus.Text = "  ";
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(0, 655);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(128, 27);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "חדש";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnDefVals
            // 
            this.btnDefVals.Location = new System.Drawing.Point(136, 655);
            this.btnDefVals.Name = "btnDefVals";
            this.btnDefVals.Size = new System.Drawing.Size(128, 27);
            this.btnDefVals.TabIndex = 1;
            this.btnDefVals.Text = "טען ברירת מחדל";
            this.btnDefVals.UseVisualStyleBackColor = true;
            this.btnDefVals.Click += new System.EventHandler(this.btnDefVals_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(807, 708);
            this.Controls.Add(this.btnDefVals);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.stsMain);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.tabctrlMain);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CI3GS: הגדרת קובץ תצורה";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.tabctrlMain.ResumeLayout(false);
            this.tabpageGeneral.ResumeLayout(false);
            this.qrCtrOnGroupBox.ResumeLayout(false);
            this.qrCtrOnGroupBox.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.dbGroupBox.ResumeLayout(false);
            this.dbGroupBox.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.optValGroupBox.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbxDebug.ResumeLayout(false);
            this.gbxDateField.ResumeLayout(false);
            this.gbxMICR.ResumeLayout(false);
            this.gbxDoubleFeed.ResumeLayout(false);
            this.gbxDoubleFeed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDF_Power)).EndInit();
            this.gbxGenReader.ResumeLayout(false);
            this.gbxGenReader.PerformLayout();
            this.tabpageScan.ResumeLayout(false);
            this.gbxCertificates.ResumeLayout(false);
            this.gbxCertificates.PerformLayout();
            this.gbxCertificate_BLL.ResumeLayout(false);
            this.gbxCertificate_BLL.PerformLayout();
            this.gbxCertificate_Discount.ResumeLayout(false);
            this.gbxCertificate_Discount.PerformLayout();
            this.gbxArchiveEx.ResumeLayout(false);
            this.gbxArchiveEx.PerformLayout();
            this.gbxArchiveEx_Details.ResumeLayout(false);
            this.gbxArchiveEx_Details.PerformLayout();
            this.gbxArchive.ResumeLayout(false);
            this.gbxArchive.PerformLayout();
            this.gbxArchiveDetails.ResumeLayout(false);
            this.gbxArchiveDetails.PerformLayout();
            this.gbxScan.ResumeLayout(false);
            this.gbxScanRimg2.ResumeLayout(false);
            this.gbxScanRimg2.PerformLayout();
            this.gbxScanFimg2.ResumeLayout(false);
            this.gbxScanFimg2.PerformLayout();
            this.gbxScanRimg.ResumeLayout(false);
            this.gbxScanRimg.PerformLayout();
            this.gbxScanFimg.ResumeLayout(false);
            this.gbxScanFimg.PerformLayout();
            this.tabpagePrograms.ResumeLayout(false);
            this.tabpagePrograms.PerformLayout();
            this.DB_CheckGroupBox.ResumeLayout(false);
            this.DB_CheckGroupBox.PerformLayout();
            this.gbxPrgDetails.ResumeLayout(false);
            this.gbxPrgDetails.PerformLayout();
            this.gbxPrgsInfo.ResumeLayout(false);
            this.gbxPrgsInfo.PerformLayout();
            this.cmsPrgsInfo_KbdTemplate.ResumeLayout(false);
            this.tabpageINFiles.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbxINFileDetails.ResumeLayout(false);
            this.gbxINFileDetails.PerformLayout();
            this.gbxINFiles_ChqFields.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvINFiles_ChqFields)).EndInit();
            this.csmINFiles_DgvChqFields.ResumeLayout(false);
            this.gbxINFilesInfo.ResumeLayout(false);
            this.gbxINFilesInfo.PerformLayout();
            this.tabpageOUTFiles.ResumeLayout(false);
            this.gbxIOFilesDetails.ResumeLayout(false);
            this.gbxIOFilesDetails.PerformLayout();
            this.gbxOUTFileDetails.ResumeLayout(false);
            this.gbxOUTFileDetails.PerformLayout();
            this.gbxOUTFilesInfo.ResumeLayout(false);
            this.gbxOUTFilesInfo.PerformLayout();
            this.sftConfigTabPage.ResumeLayout(false);
            this.sftConfigTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sftpDataGridView)).EndInit();
            this.tabPageMobile.ResumeLayout(false);
            this.tabPageMobile.PerformLayout();
            this.connectDetailGroupBox.ResumeLayout(false);
            this.connectDetailGroupBox.PerformLayout();
            this.stsMain.ResumeLayout(false);
            this.stsMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sftpConfigDataSetBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
