using System;
using System.Windows.Forms;
using DalriNia;
using WellaRia.Utils.DebugViewer;

namespace WellaRia
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Enables or disables the editing tabs and the Save button. Open keeps them disabled while
        /// a file loads, and enables them again only for a file that loaded or loaded with warnings.
        /// </summary>
        private void Screen_SetState(bool bEnable)
        {
            tabctrlMain.Enabled = bEnable;
            btnSave.Enabled = bEnable;

            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetState", (bEnable ? "ON." : "OFF."));
        }

        /// <summary>
        /// Shows every value of FileConfig.cfg on the screen: the inverse of XML_eSave, which reads
        /// the same controls back into the configuration.
        /// </summary>
        private void Screen_SetVals()
        {
            try
            {
                string tmp_string = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals", tmp_string);

                FileConfig.Cfg cfg = FileConfig.cfg;

                // TAB 1 - General, mobile and DB-check
                Cmb_bSetVal(FormComboboxTypes.DeviceType, cfg.val.General.eScannerType);
                Cmb_bSetVal(FormComboboxTypes.MicrFontType, cfg.val.Micr.eFont);
                Cmb_bSetVal(FormComboboxTypes.DateFieldInitType, cfg.val.gui.eDateFieldInitTyp);

                mobileCheckBox.Checked = cfg.val.General.MobileScanEnabled;
                uploadToChexCheckBox.Checked = cfg.val.General.Upload_ChexEnabled;
                downloadImgFromChexCheckBox.Checked = cfg.val.General.FetchFromChex;
                sessionModeComboBox.SelectedItem = cfg.val.General.MobileMode;
                mobileUrlTextBox.Text = cfg.val.General.MobileUrl;
                mobileApiKeyTextBox.Text = cfg.val.General.ApiKey;
                terminalIdTextBox.Text = cfg.val.General.TerminalId;
                workspaceIdTextBox.Text = cfg.val.General.WorkspaceId;
                qrCtrOnCheckBox.Checked = cfg.val.General.isQrKeyCtrlToggled();
                qrCtrOnComboBox.Text = cfg.val.General.getQrKeyCodeString();

                cbxDoubleFeedEn.Checked = cfg.val.DoubleFeed.bEnable;
                nudDF_Power.Value = Math.Max(nudDF_Power.Minimum, Math.Min(nudDF_Power.Maximum, cfg.val.DoubleFeed.iPower));
                smartJetCheckBox.Checked = cfg.val.Printer.bEnableSmart;

                sDB_CheckInput2Edit = cfg.val.DB_CheckInput;
                enableBdCheckBox.Checked = (sDB_CheckInput2Edit.Enable != 0);
                DB_CheckGroupBox.Enabled = enableBdCheckBox.Checked;
                SubsCodeText.Text = sDB_CheckInput2Edit.SubsCode.ToString();
                PrmtCodeText.Text = sDB_CheckInput2Edit.PrmtCode.ToString();
                UserNameText.Text = sDB_CheckInput2Edit.UserName;
                PassWordText.Text = sDB_CheckInput2Edit.PassWord;

                tmpFilespathTextBox.Text = cfg.val.Scan.strPath;
                enableCheckBox.Checked = cfg.val.Data.bEnable;
                dbPathTextBox.Text = cfg.val.Data.strTargetPath;

                LoadOptionFields2Gui();

                // TAB 2 - Scan, archive and certificates
                Cmb_bSetVal(FormComboboxTypes.ScanFileType_Fimg, cfg.val.Scan.Imgs.F1.eFormat);
                Cmb_bSetVal(FormComboboxTypes.ScanFileType_Fimg2, cfg.val.Scan.Imgs.F2.eFormat);
                Cmb_bSetVal(FormComboboxTypes.ScanFileType_Rimg, cfg.val.Scan.Imgs.R1.eFormat);
                Cmb_bSetVal(FormComboboxTypes.ScanFileType_Rimg2, cfg.val.Scan.Imgs.R2.eFormat);
                Cmb_bSetVal(FormComboboxTypes.ScanResolution_Fimg, cfg.val.Scan.Imgs.F1.iResolution);
                Cmb_bSetVal(FormComboboxTypes.ScanResolution_Fimg2, cfg.val.Scan.Imgs.F2.iResolution);
                Cmb_bSetVal(FormComboboxTypes.ScanResolution_Rimg, cfg.val.Scan.Imgs.R1.iResolution);
                Cmb_bSetVal(FormComboboxTypes.ScanResolution_Rimg2, cfg.val.Scan.Imgs.R2.iResolution);
                // XML_eSave counts Multi and Single_and_Multi as added to the merged image.
                cbxScanAddToMimg_Fimg.Checked = (cfg.val.Scan.Imgs.F1.ePaging != FileConfig.ImagePaging.Single);
                cbxScanAddToMimg_Fimg2.Checked = (cfg.val.Scan.Imgs.F2.ePaging != FileConfig.ImagePaging.Single);
                cbxScanAddToMimg_Rimg.Checked = (cfg.val.Scan.Imgs.R1.ePaging != FileConfig.ImagePaging.Single);
                cbxScanAddToMimg_Rimg2.Checked = (cfg.val.Scan.Imgs.R2.ePaging != FileConfig.ImagePaging.Single);
                cbxScanIQAEn_Fimg.Checked = cfg.val.Scan.Imgs.F1.bIQAEn;
                cbxScanIQAEn_Fimg2.Checked = cfg.val.Scan.Imgs.F2.bIQAEn;
                cbxScanIQAEn_Rimg.Checked = cfg.val.Scan.Imgs.R1.bIQAEn;
                cbxScanIQAEn_Rimg2.Checked = cfg.val.Scan.Imgs.R2.bIQAEn;

                // The check boxes' handlers enable the detail groups. Sub-directories off are shown
                // as "none" (-1), as Cmb_bGetVal reads them back.
                cbxArchiveEn.Checked = cfg.val.Archive.bEnable;
                gbxArchiveDetails.Enabled = cbxArchiveEn.Checked;
                tbxArchiveFilesSavePath.Text = cfg.val.Archive.strPath;
                Cmb_bSetVal(FormComboboxTypes.ArchiveFileNameType, cfg.val.Archive.Imgs.F1.eNameType);
                Cmb_bSetVal(FormComboboxTypes.ArchiveSubDirType, cfg.val.Archive.SubDirs.bEnable ? (object)cfg.val.Archive.SubDirs.eNameType : -1);

                cbxArchiveEx_En.Checked = cfg.val.ArchiveEx.bEnable;
                gbxArchiveEx_Details.Enabled = cbxArchiveEx_En.Checked;
                tbxArchiveEx_FilesSavePath.Text = cfg.val.ArchiveEx.strPath;
                Cmb_bSetVal(FormComboboxTypes.ArchiveExFileNameType, cfg.val.ArchiveEx.Imgs.F1.eNameType);
                Cmb_bSetVal(FormComboboxTypes.ArchiveExSubDirType, cfg.val.ArchiveEx.SubDirs.bEnable ? (object)cfg.val.ArchiveEx.SubDirs.eNameType : -1);

                FileConfig.CertificateSingle sCrt = new FileConfig.CertificateSingle(0);
                cbxCertificate_Discount_En.Checked = (Certificate_Config_iItemGet(c_Certificate_strBankName_Discount, ref sCrt) >= 0);
                gbxCertificate_Discount.Enabled = cbxCertificate_Discount_En.Checked;
                tbxCertificate_Discount_Path.Text = sCrt.strCrtPath;
                tbxCertificate_Discount_Password.Text = sCrt.strCrtPassword;
                cbxCertificate_BLL_En.Checked = (Certificate_Config_iItemGet(c_Certificate_strBankName_BLL, ref sCrt) >= 0);
                gbxCertificate_BLL.Enabled = cbxCertificate_BLL_En.Checked;
                tbxCertificate_BLL_Path.Text = sCrt.strCrtPath;
                tbxCertificate_BLL_Password.Text = sCrt.strCrtPassword;

                // TAB 3, 4, 5 - programs, input files and accounts
                tbxIOFiles_ArchivePath.Text = cfg.val.IOFiles.strArchivePath;
                cyberArkCheckBox.Checked = (cfg.val.IOFiles.CyberArk == "yes");
                cbxDupMerge.Checked = cfg.val.IOFiles.bDupMerge;

                Screen_SetVals_PrgsInfo();
                Screen_SetVals_INFilesInfo();
                Screen_SetVals_OUTFilesInfo();

                tmp_string = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals", tmp_string);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals", strErrMsg);
            }
        }

        /// <summary>
        /// Lists the keyboard programs' IDs, as Screen_SetVals_OUTFilesInfo lists the accounts.
        /// </summary>
        private void Screen_SetVals_PrgsInfo()
        {
            try
            {
                String sTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals_PrgsInfo", sTmp);

                int iNofPrgs = (FileConfig.cfg.val.KbdPrgs == null) ? 0 : FileConfig.cfg.val.KbdPrgs.Count;

                gbxPrgsInfo.Text = c_strGbxPrgsInfoTitle + ((iNofPrgs > 0) ? " (" + iNofPrgs.ToString() + ")." : " (-).");

                cmbPrgsInfo_PrgName.Items.Clear();
                cmbPrgsInfo_PrgName.Text = "";
                lblPrgsInfo_PrgDetails.Text = "";
                lblPrgsInfo_KbdTemplate.Text = "";

                if (iNofPrgs > 0)
                {
                    foreach (FileConfig.KbdPrg sTmpKbdPrg in FileConfig.cfg.val.KbdPrgs)
                    {
                        cmbPrgsInfo_PrgName.Items.Add(sTmpKbdPrg.strID);
                    }

                    // Raises the selection-changed event, which shows the first program's details.
                    cmbPrgsInfo_PrgName.SelectedIndex = 0;
                }

                tabctrlMain.Refresh();

                sTmp = "End(" + iNofPrgs.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals_PrgsInfo", sTmp);
            }
            catch (Exception ex)
            {
                String sTmp = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals_PrgsInfo", sTmp);
            }
        }

        /// <summary>
        /// Lists the input-file templates' names, as Screen_SetVals_OUTFilesInfo lists the accounts.
        /// </summary>
        private void Screen_SetVals_INFilesInfo()
        {
            try
            {
                String sTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals_INFilesInfo", sTmp);

                int iNofFiles = (FileConfig.cfg.val.IOFiles.Files_IN == null) ? 0 : FileConfig.cfg.val.IOFiles.Files_IN.Count;

                gbxINFilesInfo.Text = c_strGbxINFilesInfoTitle + ((iNofFiles > 0) ? " (" + iNofFiles.ToString() + ")." : " (-).");

                cmbINFilesInfo_FileName.Items.Clear();
                cmbINFilesInfo_FileName.Text = "";
                lblINFilesInfo_FileDetails.Text = "";
                tbxINFilesInfo_FileDetails.Clear();

                if (iNofFiles > 0)
                {
                    foreach (FileConfig.IOFiles_INFile sTmpINFile in FileConfig.cfg.val.IOFiles.Files_IN)
                    {
                        cmbINFilesInfo_FileName.Items.Add(sTmpINFile.strName);
                    }

                    // Raises the selection-changed event, which shows the first template's details.
                    cmbINFilesInfo_FileName.SelectedIndex = 0;
                }

                tabctrlMain.Refresh();

                sTmp = "End(" + iNofFiles.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals_INFilesInfo", sTmp);
            }
            catch (Exception ex)
            {
                String sTmp = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals_INFilesInfo", sTmp);
            }
        }
    }
}
