/*
 * Moves settings between the main form's controls and the shared configuration held in FileConfig.
 * XML_eSave starts from the loaded configuration and overwrites it with each control's value,
 * using a fixed fallback wherever a combobox has no usable selection. It derives the archive flags
 * from the scan image settings and merges the keyboard program being edited. It then publishes the
 * result as FileConfig.cfg under FileConfig.lockGenAccess and calls FileConfig.XML_eSave to write
 * the file. Screen_Clear goes the other way: it blanks the controls of its four tab sections and
 * replaces the per-tab edit buffers with fresh instances. Both methods log their start and end
 * through DebugView and turn any exception into a logged error instead of letting it escape.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using DalriNia;
using ZalnoNex;
using WellaRia.Utils;
using WellaRia.Utils.DebugViewer;

namespace WellaRia
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Collects every field on screen into the configuration, makes it the global configuration
		/// and writes it to the XML file. Returns the status from FileConfig.XML_eSave, or
		/// Err_File_SaveError if anything throws along the way.
		/// </summary>
		private FileConfig.XMLFileStatus XML_eSave()
		{
			#region Temporary variables
			// Reused as the ref slot for every Cmb_bGetVal call. The boxed value is cast only when
			// the call returned true, and unboxing a value of another type throws
			// InvalidCastException. Outside the sub-directory blocks, that exception ends the save
			// through the outer catch.
			object _tmpComboboxVal = 0;
			bool _tmpComboboxLogic = false;
			// Serves only as a flag in the two sub-directory blocks: 0 when the enum cast worked,
			// -1 when it threw.
			int _tmpIntVal = 0;
			// Reused for every DebugView message: start, the two archive summaries and the end
			// status.
			string tmp_string = "";
			#endregion

			try
			{
				// Any exception from here to the return skips both the global assignment and the
				// file write, so FileConfig.cfg keeps its previous contents.
				tmp_string = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "XML_eSave", tmp_string);

				FileConfig.Cfg sConfigVars2Save = new FileConfig.Cfg(0);
				FileConfig.XMLFileStatus _eStatus = FileConfig.XMLFileStatus.OK;

				#region Get values from GUI
				_eStatus = FileConfig.XMLFileStatus.OK;
				// Gathering starts from the current global configuration, so any setting that has
				// no control on this screen keeps the value it was loaded with. The Cfg(0) created
				// above is not used.
				sConfigVars2Save = FileConfig.cfg;

				// Authentication setup
				sConfigVars2Save.val.General.MobileMode = sessionModeComboBox.GetItemText(sessionModeComboBox.SelectedItem);
				// Text boxes are copied exactly as typed, with no trimming or validation.
				sConfigVars2Save.val.General.MobileUrl = mobileUrlTextBox.Text;
				sConfigVars2Save.val.General.ApiKey = mobileApiKeyTextBox.Text;
				sConfigVars2Save.val.General.TerminalId = terminalIdTextBox.Text;
				sConfigVars2Save.val.General.WorkspaceId = workspaceIdTextBox.Text;

				// The duplicate-merge option is stored directly from its checkbox.
				sConfigVars2Save.val.IOFiles.bDupMerge = cbxDupMerge.Checked;


				// Other fields
				_tmpComboboxVal = new object();
				// Cmb_bGetVal returns false when no usable item is selected. Each such read then
				// falls back to a fixed default (None here, E13B, Blank, None or 100
				// below).
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.DeviceType, ref _tmpComboboxVal);
				// The cast assumes the device-type combobox yields a ScannerTypes value; anything
				// else throws and aborts the save.
				sConfigVars2Save.val.General.eScannerType	= _tmpComboboxLogic ? (FileConfig.ScannerTypes)_tmpComboboxVal : FileConfig.ScannerTypes.None;
				sConfigVars2Save.val.General.MobileScanEnabled = mobileCheckBox.Checked;
				sConfigVars2Save.val.General.Upload_ChexEnabled = uploadToChexCheckBox.Checked;
				sConfigVars2Save.val.General.FetchFromChex = downloadImgFromChexCheckBox.Checked;
				// The CTRL+ prefix is added only when the checkbox is ticked. For example, ticked
				// with Q in the combobox saves CTRL+Q, and unticked saves Q.
				sConfigVars2Save.val.General.QrKey = qrCtrOnCheckBox.Checked ? @"CTRL+" + qrCtrOnComboBox.Text : qrCtrOnComboBox.Text;
				
			
				sConfigVars2Save.val.DoubleFeed.bEnable = cbxDoubleFeedEn.Checked;
				// The cast to int drops any fractional part of the decimal Value, so 3.7 would be
				// stored as 3.
				sConfigVars2Save.val.DoubleFeed.iPower = ((int)nudDF_Power.Value);
				sConfigVars2Save.val.Printer.bEnableSmart = smartJetCheckBox.Checked;
				// One checkbox drives both printer fields. Ticked gives bEnableSmart true and
				// on_lines_4; unticked gives false and off, with no other printer mode reachable
				// from here.
				sConfigVars2Save.val.Printer.eEnable = smartJetCheckBox.Checked ? FileConfig.PrinterEnTypes.on_lines_4
					: FileConfig.PrinterEnTypes.off;
				{
					// Filled through the form-level sDB_CheckInput2Edit, so that field also holds
					// what was last gathered. Enable is stored as the integer 1 or 0, not as a
					// bool.
					sDB_CheckInput2Edit.Enable = enableBdCheckBox.Checked ? 1 : 0;
					if (enableBdCheckBox.Checked)
					{
						// int.Parse throws on an empty or non-numeric code. The outer catch then
						// returns Err_File_SaveError before the global configuration is reassigned or
						// the file is written.
						sDB_CheckInput2Edit.SubsCode = int.Parse(SubsCodeText.Text);
						sDB_CheckInput2Edit.PrmtCode = int.Parse(PrmtCodeText.Text);
						sDB_CheckInput2Edit.UserName = UserNameText.Text;
						sDB_CheckInput2Edit.PassWord = PassWordText.Text;
					}
					else
					{
						// When the checkbox is off, both codes are zeroed and the credentials are
						// emptied, so none of them are kept in the saved file.
						sDB_CheckInput2Edit.SubsCode = 0;
						sDB_CheckInput2Edit.PrmtCode = 0;
						sDB_CheckInput2Edit.UserName = "";
						sDB_CheckInput2Edit.PassWord = "";
					}

					// Copied into the configuration after either branch, so the stored section
					// always matches the checkbox state.
					sConfigVars2Save.val.DB_CheckInput = sDB_CheckInput2Edit;
				}


				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.MicrFontType, ref _tmpComboboxVal);
				sConfigVars2Save.val.Micr.eFont				= _tmpComboboxLogic ? (FileConfig.MicrFontTypes)_tmpComboboxVal : FileConfig.MicrFontTypes.E13B;

				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.DateFieldInitType, ref _tmpComboboxVal);
				sConfigVars2Save.val.gui.eDateFieldInitTyp	= _tmpComboboxLogic ? (FileConfig.GUIDateFieldInitTypes)_tmpComboboxVal : FileConfig.GUIDateFieldInitTypes.Blank;

				// Holds the scan output folder, taken as typed.
				sConfigVars2Save.val.Scan.strPath	= tmpFilespathTextBox.Text;
				// Only index 0 maps to the file target (DalriNia's TextFile). Any other index,
				// including -1 when nothing is selected, keeps the target type of the loaded file.
				sConfigVars2Save.val.Data.eTargetType	= cmbDbType.SelectedIndex == 0
					? FileConfig.DataTargetTypes.TextFile
					: sConfigVars2Save.val.Data.eTargetType;
				sConfigVars2Save.val.Data.strTargetPath	= dbPathTextBox.Text;
				// The target path and the enable flag are saved whatever target type was chosen.
				sConfigVars2Save.val.Data.bEnable		= enableCheckBox.Checked;

				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ScanFileType_Fimg, ref _tmpComboboxVal);
				sConfigVars2Save.val.Scan.Imgs.F1.eFormat	= _tmpComboboxLogic ? (FileConfig.ImageFormat)_tmpComboboxVal : FileConfig.ImageFormat.None;
				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ScanResolution_Fimg, ref _tmpComboboxVal);
				sConfigVars2Save.val.Scan.Imgs.F1.iResolution= _tmpComboboxLogic ? (int)_tmpComboboxVal : 100;

				#region Set default values for no combobox
				// The checkbox chooses only between Multi and Single. Single_and_Multi, which the
				// archive checks below also accept, is never produced from the screen.
				sConfigVars2Save.val.Scan.Imgs.F1.ePaging= (cbxScanAddToMimg_Fimg.Checked
					? FileConfig.ImagePaging.Multi
					: FileConfig.ImagePaging.Single);
				// IQA is stored per image from its own checkbox. F2, R1 and R2 below repeat these
				// F1 steps with their own controls.
				sConfigVars2Save.val.Scan.Imgs.F1.bIQAEn = cbxScanIQAEn_Fimg.Checked ? true : false;
				#endregion

				// bmp and tiff get a threshold of 50. None and every other format get 5. The
				// same table is repeated for F2, R1 and R2.
				switch (sConfigVars2Save.val.Scan.Imgs.F1.eFormat)
				{
					case FileConfig.ImageFormat.None: sConfigVars2Save.val.Scan.Imgs.F1.iThr = 5; break;
					case FileConfig.ImageFormat.bmp:
					case FileConfig.ImageFormat.tiff:
						sConfigVars2Save.val.Scan.Imgs.F1.iThr = 50;
						break;
					default: sConfigVars2Save.val.Scan.Imgs.F1.iThr = 5; break;
				}

				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ScanFileType_Fimg2, ref _tmpComboboxVal);
				// Same pattern as F1: format with fallback None, resolution with fallback 100,
				// paging from its checkbox, then the threshold table.
				sConfigVars2Save.val.Scan.Imgs.F2.eFormat = _tmpComboboxLogic ? (FileConfig.ImageFormat)_tmpComboboxVal : FileConfig.ImageFormat.None;
				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ScanResolution_Fimg2, ref _tmpComboboxVal);
				sConfigVars2Save.val.Scan.Imgs.F2.iResolution = _tmpComboboxLogic ? (int)_tmpComboboxVal : 100;

				#region Set default values for no combobox
				sConfigVars2Save.val.Scan.Imgs.F2.ePaging = (cbxScanAddToMimg_Fimg2.Checked
					? FileConfig.ImagePaging.Multi
					: FileConfig.ImagePaging.Single);
				sConfigVars2Save.val.Scan.Imgs.F2.bIQAEn = cbxScanIQAEn_Fimg2.Checked ? true : false;
				#endregion

				switch (sConfigVars2Save.val.Scan.Imgs.F2.eFormat)
				{
					case FileConfig.ImageFormat.None: sConfigVars2Save.val.Scan.Imgs.F2.iThr = 5; break;
					case FileConfig.ImageFormat.bmp:
					case FileConfig.ImageFormat.tiff:
						sConfigVars2Save.val.Scan.Imgs.F2.iThr = 50;
						break;
					default: sConfigVars2Save.val.Scan.Imgs.F2.iThr = 5; break;
				}

				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ScanFileType_Rimg, ref _tmpComboboxVal);
				sConfigVars2Save.val.Scan.Imgs.R1.eFormat = _tmpComboboxLogic ? (FileConfig.ImageFormat)_tmpComboboxVal : FileConfig.ImageFormat.None;
				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ScanResolution_Rimg, ref _tmpComboboxVal);
				sConfigVars2Save.val.Scan.Imgs.R1.iResolution = _tmpComboboxLogic ? (int)_tmpComboboxVal : 100;

				#region Set default values for no combobox
				sConfigVars2Save.val.Scan.Imgs.R1.ePaging = (cbxScanAddToMimg_Rimg.Checked
					? FileConfig.ImagePaging.Multi
					: FileConfig.ImagePaging.Single);
				sConfigVars2Save.val.Scan.Imgs.R1.bIQAEn = cbxScanIQAEn_Rimg.Checked ? true : false;
				#endregion

				switch (sConfigVars2Save.val.Scan.Imgs.R1.eFormat)
				{
					case FileConfig.ImageFormat.None: sConfigVars2Save.val.Scan.Imgs.R1.iThr = 5; break;
					case FileConfig.ImageFormat.bmp:
					case FileConfig.ImageFormat.tiff:
						sConfigVars2Save.val.Scan.Imgs.R1.iThr = 50;
						break;
					default:
						sConfigVars2Save.val.Scan.Imgs.R1.iThr = 5;
						break;
				}

				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ScanFileType_Rimg2, ref _tmpComboboxVal);
				sConfigVars2Save.val.Scan.Imgs.R2.eFormat = _tmpComboboxLogic ? (FileConfig.ImageFormat)_tmpComboboxVal : FileConfig.ImageFormat.None;
				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ScanResolution_Rimg2, ref _tmpComboboxVal);
				sConfigVars2Save.val.Scan.Imgs.R2.iResolution = _tmpComboboxLogic ? (int)_tmpComboboxVal : 100;

				#region Set default values for no combobox
				sConfigVars2Save.val.Scan.Imgs.R2.ePaging = (cbxScanAddToMimg_Rimg2.Checked
					? FileConfig.ImagePaging.Multi
					: FileConfig.ImagePaging.Single);
				sConfigVars2Save.val.Scan.Imgs.R2.bIQAEn = cbxScanIQAEn_Rimg2.Checked ? true : false;
				#endregion

				switch (sConfigVars2Save.val.Scan.Imgs.R2.eFormat)
				{
					case FileConfig.ImageFormat.None: sConfigVars2Save.val.Scan.Imgs.R2.iThr = 5; break;
					case FileConfig.ImageFormat.bmp:
					case FileConfig.ImageFormat.tiff:
						sConfigVars2Save.val.Scan.Imgs.R2.iThr = 50;
						break;
					default:
						sConfigVars2Save.val.Scan.Imgs.R2.iThr = 5;
						break;
				}

				// ImageArchive
				sConfigVars2Save.val.Archive.bEnable = cbxArchiveEn.Checked;
				sConfigVars2Save.val.Archive.strPath = tbxArchiveFilesSavePath.Text;

				// The per-image archive flags come from the scan settings rather than from
				// controls of their own. An image is archived exactly when its scan format is not
				// None.
				bool _logicF1 = false;
				bool _logicF1m = false;
				bool _logicF2 = false;
				bool _logicF2m = false;
				bool _logicR1 = false;
				bool _logicR1m = false;
				bool _logicR2 = false;
				bool _logicR2m = false;
				bool _logicM = false;
				
				_logicF1 = sConfigVars2Save.val.Scan.Imgs.F1.eFormat != FileConfig.ImageFormat.None ? true : false;
				_logicF2 = sConfigVars2Save.val.Scan.Imgs.F2.eFormat != FileConfig.ImageFormat.None ? true : false;
				_logicR1 = sConfigVars2Save.val.Scan.Imgs.R1.eFormat != FileConfig.ImageFormat.None ? true : false;
				_logicR2 = sConfigVars2Save.val.Scan.Imgs.R2.eFormat != FileConfig.ImageFormat.None ? true : false;
				
				_logicF1m = (FileConfig.ImagePaging.Single_and_Multi == sConfigVars2Save.val.Scan.Imgs.F1.ePaging)
					|| (FileConfig.ImagePaging.Multi == sConfigVars2Save.val.Scan.Imgs.F1.ePaging);
				_logicF2m = (FileConfig.ImagePaging.Single_and_Multi == sConfigVars2Save.val.Scan.Imgs.F2.ePaging)
					|| (FileConfig.ImagePaging.Multi == sConfigVars2Save.val.Scan.Imgs.F2.ePaging);
				_logicR1m = (FileConfig.ImagePaging.Single_and_Multi == sConfigVars2Save.val.Scan.Imgs.R1.ePaging)
					|| (FileConfig.ImagePaging.Multi == sConfigVars2Save.val.Scan.Imgs.R1.ePaging);
				_logicR2m = (FileConfig.ImagePaging.Single_and_Multi == sConfigVars2Save.val.Scan.Imgs.R2.ePaging)
					|| (FileConfig.ImagePaging.Multi == sConfigVars2Save.val.Scan.Imgs.R2.ePaging);

				// The merged image M is archived when at least one image both has a format and is
				// paged. Example: F1 as TIF with the merge box ticked turns M on. F2 with the box
				// ticked but format None does not count.
				_logicM =   ((_logicF1 & _logicF1m) || (_logicF2 & _logicF2m) || (_logicR1 & _logicR1m) || (_logicR2 & _logicR2m)) ? true : false;


				// These overwrite any archive flags that came with the loaded configuration.
				sConfigVars2Save.val.Archive.Imgs.F1.bEnable = _logicF1;
				sConfigVars2Save.val.Archive.Imgs.F2.bEnable = _logicF2;
				sConfigVars2Save.val.Archive.Imgs.R1.bEnable = _logicR1;
				sConfigVars2Save.val.Archive.Imgs.R2.bEnable = _logicR2;
				sConfigVars2Save.val.Archive.Imgs.M.bEnable = _logicM;
				// Logs one summary of the result. For example, F1 as TIF and paged plus R1 as JPG
				// unpaged gives: Archive Files: F1:ON(M), F2:off(-), R1:ON(-), R2:off(-), M :ON.
				tmp_string = @"Archive Files: F1:";
				tmp_string += (_logicF1 ? "ON" : "off"); tmp_string += (_logicF1m ? "(M)" : "(-)");
				tmp_string += @", F2:";
				tmp_string += (_logicF2 ? "ON" : "off"); tmp_string += (_logicF2m ? "(M)" : "(-)");
				tmp_string += @", R1:";
				tmp_string += (_logicR1 ? "ON" : "off"); tmp_string += (_logicR1m ? "(M)" : "(-)");
				tmp_string += @", R2:";
				tmp_string += (_logicR2 ? "ON" : "off"); tmp_string += (_logicR2m ? "(M)" : "(-)");
				tmp_string += @", M :";
				tmp_string += (_logicM ? "ON." : "off.");
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "XML_eSave", tmp_string);

				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ArchiveFileNameType, ref _tmpComboboxVal);
				// One combobox sets the name type for all five archived images. F1 gets the
				// selection or Fixed, and the others copy F1.
				sConfigVars2Save.val.Archive.Imgs.F1.eNameType = _tmpComboboxLogic ? (FileConfig.ArchImageNameTypes)_tmpComboboxVal : FileConfig.ArchImageNameTypes.Fixed;
				sConfigVars2Save.val.Archive.Imgs.F2.eNameType = sConfigVars2Save.val.Archive.Imgs.F1.eNameType;
				sConfigVars2Save.val.Archive.Imgs.R1.eNameType = sConfigVars2Save.val.Archive.Imgs.F1.eNameType;
				sConfigVars2Save.val.Archive.Imgs.R2.eNameType = sConfigVars2Save.val.Archive.Imgs.F1.eNameType;
				sConfigVars2Save.val.Archive.Imgs.M.eNameType = sConfigVars2Save.val.Archive.Imgs.F1.eNameType;

				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ArchiveSubDirType, ref _tmpComboboxVal);
				// Sub-directories are turned on only when a value is selected and it casts to
				// ArchSubDirNameTypes. Both failure paths turn them off and reset the name type to
				// ByDate.
				if (_tmpComboboxLogic)
				{
					_tmpIntVal = 0;
					FileConfig.ArchSubDirNameTypes _eArchSubDirNameTypes_tmp = FileConfig.ArchSubDirNameTypes.ByDate;
					// The cast is guarded locally, so a value of the wrong type disables
					// sub-directories instead of aborting the whole save.
					try { _eArchSubDirNameTypes_tmp = (FileConfig.ArchSubDirNameTypes)_tmpComboboxVal; }
					catch { _tmpIntVal = -1; }

					if (_tmpIntVal >= 0)
					{
						sConfigVars2Save.val.Archive.SubDirs.bEnable = true;
						sConfigVars2Save.val.Archive.SubDirs.eNameType = _eArchSubDirNameTypes_tmp;
					}
					else
					{
						sConfigVars2Save.val.Archive.SubDirs.bEnable = false;
						sConfigVars2Save.val.Archive.SubDirs.eNameType = FileConfig.ArchSubDirNameTypes.ByDate;
					}
				}
				else
				{
					sConfigVars2Save.val.Archive.SubDirs.bEnable = false;
					sConfigVars2Save.val.Archive.SubDirs.eNameType = FileConfig.ArchSubDirNameTypes.ByDate;
				}


				// KbdPrgs
				List<FileConfig.KbdPrg> _KbdPrgs = new List<FileConfig.KbdPrg>();
				// Set when a stored program's strID matches the one in m_sKbdPrgToEdit.
				bool _logicTmp	= false;
				// Builds a copy of the program list in its original order, with the edited program
				// in place of each entry whose strID matches. A stored entry with a null strID
				// makes Equals throw, and the outer catch returns the error.
				foreach (FileConfig.KbdPrg _KbdPrg in sConfigVars2Save.val.KbdPrgs)
				{
					if (_KbdPrg.strID.Equals(m_sKbdPrgToEdit.sKbdPrg.strID))
					{
						_logicTmp = true;
						_KbdPrgs.Add(m_sKbdPrgToEdit.sKbdPrg);
					}
					else
						_KbdPrgs.Add(_KbdPrg);
				}
				// The stored list is rebuilt only if a match was found. If no program has the
				// edited strID, the list is left unchanged and the edited program is not added.
				if (_logicTmp)
				{
					sConfigVars2Save.val.KbdPrgs.Clear();
					foreach (var _KbdPrg in _KbdPrgs)
						sConfigVars2Save.val.KbdPrgs.Add(_KbdPrg);
				}


				// ImageArchiveEx
				sConfigVars2Save.val.ArchiveEx.bEnable = cbxArchiveEx_En.Checked;
				// ArchiveEx has its own enable flag, path, name type and sub-directory setting.
				sConfigVars2Save.val.ArchiveEx.strPath = tbxArchiveEx_FilesSavePath.Text;

				bool _logicF1_Ex = false;
				bool _logicF1m_Ex = false;
				bool _logicF2_Ex = false;
				bool _logicF2m_Ex = false;
				bool _logicR1_Ex = false;
				bool _logicR1m_Ex = false;
				bool _logicR2_Ex = false;
				bool _logicR2m_Ex = false;
				bool _logicM_Ex = false;

				// These use the same expressions and the same scan values as the archive flags
				// above, so ArchiveEx always enables the same images as Archive, including M.
				_logicF1_Ex = sConfigVars2Save.val.Scan.Imgs.F1.eFormat != FileConfig.ImageFormat.None ? true : false;
				_logicF2_Ex = sConfigVars2Save.val.Scan.Imgs.F2.eFormat != FileConfig.ImageFormat.None ? true : false;
				_logicR1_Ex = sConfigVars2Save.val.Scan.Imgs.R1.eFormat != FileConfig.ImageFormat.None ? true : false;
				_logicR2_Ex = sConfigVars2Save.val.Scan.Imgs.R2.eFormat != FileConfig.ImageFormat.None ? true : false;

				_logicF1m_Ex = (FileConfig.ImagePaging.Single_and_Multi == sConfigVars2Save.val.Scan.Imgs.F1.ePaging)
					|| (FileConfig.ImagePaging.Multi == sConfigVars2Save.val.Scan.Imgs.F1.ePaging);
				_logicF2m_Ex = (FileConfig.ImagePaging.Single_and_Multi == sConfigVars2Save.val.Scan.Imgs.F2.ePaging)
					|| (FileConfig.ImagePaging.Multi == sConfigVars2Save.val.Scan.Imgs.F2.ePaging);
				_logicR1m_Ex = (FileConfig.ImagePaging.Single_and_Multi == sConfigVars2Save.val.Scan.Imgs.R1.ePaging)
					|| (FileConfig.ImagePaging.Multi == sConfigVars2Save.val.Scan.Imgs.R1.ePaging);
				_logicR2m_Ex = (FileConfig.ImagePaging.Single_and_Multi == sConfigVars2Save.val.Scan.Imgs.R2.ePaging)
					|| (FileConfig.ImagePaging.Multi == sConfigVars2Save.val.Scan.Imgs.R2.ePaging);

				_logicM_Ex = ((_logicF1_Ex & _logicF1m_Ex) || (_logicF2_Ex & _logicF2m_Ex) || (_logicR1_Ex & _logicR1m_Ex) || (_logicR2_Ex & _logicR2m_Ex)) ? true : false;

				sConfigVars2Save.val.ArchiveEx.Imgs.F1.bEnable = _logicF1_Ex;
				sConfigVars2Save.val.ArchiveEx.Imgs.F2.bEnable = _logicF2_Ex;
				sConfigVars2Save.val.ArchiveEx.Imgs.R1.bEnable = _logicR1_Ex;
				sConfigVars2Save.val.ArchiveEx.Imgs.R2.bEnable = _logicR2_Ex;
				sConfigVars2Save.val.ArchiveEx.Imgs.M.bEnable = _logicM_Ex;
				tmp_string = @"ArchiveEx Files: F1:";
				tmp_string += (_logicF1_Ex ? "ON" : "off"); tmp_string += (_logicF1m_Ex ? "(M)" : "(-)");
				tmp_string += @", F2:";
				tmp_string += (_logicF2_Ex ? "ON" : "off"); tmp_string += (_logicF2m_Ex ? "(M)" : "(-)");
				tmp_string += @", R1:";
				tmp_string += (_logicR1_Ex ? "ON" : "off"); tmp_string += (_logicR1m_Ex ? "(M)" : "(-)");
				tmp_string += @", R2:";
				tmp_string += (_logicR2_Ex ? "ON" : "off"); tmp_string += (_logicR2m_Ex ? "(M)" : "(-)");
				tmp_string += @", M :";
				tmp_string += (_logicM_Ex ? "ON." : "off.");
				// Logs a summary in the same form as the Archive one, with the ArchiveEx prefix.
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "XML_eSave", tmp_string);

				_tmpComboboxVal = new object();
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ArchiveExFileNameType, ref _tmpComboboxVal);
				// As for Archive, one selection, defaulting to Fixed, is copied to all five
				// images.
				sConfigVars2Save.val.ArchiveEx.Imgs.F1.eNameType = _tmpComboboxLogic ? (FileConfig.ArchImageNameTypes)_tmpComboboxVal : FileConfig.ArchImageNameTypes.Fixed;
				sConfigVars2Save.val.ArchiveEx.Imgs.F2.eNameType = sConfigVars2Save.val.ArchiveEx.Imgs.F1.eNameType;
				sConfigVars2Save.val.ArchiveEx.Imgs.R1.eNameType = sConfigVars2Save.val.ArchiveEx.Imgs.F1.eNameType;
				sConfigVars2Save.val.ArchiveEx.Imgs.R2.eNameType = sConfigVars2Save.val.ArchiveEx.Imgs.F1.eNameType;
				sConfigVars2Save.val.ArchiveEx.Imgs.M.eNameType = sConfigVars2Save.val.ArchiveEx.Imgs.F1.eNameType;

				_tmpComboboxVal = new object();
				// Follows the same rules as the Archive sub-directory block but reads the
				// ArchiveEx combobox.
				_tmpComboboxLogic = Cmb_bGetVal(FormComboboxTypes.ArchiveExSubDirType, ref _tmpComboboxVal);
				if (_tmpComboboxLogic)
				{
					_tmpIntVal = 0;
					FileConfig.ArchSubDirNameTypes _eArchSubDirNameTypes_tmp = FileConfig.ArchSubDirNameTypes.ByDate;
					try { _eArchSubDirNameTypes_tmp = (FileConfig.ArchSubDirNameTypes)_tmpComboboxVal; }
					catch { _tmpIntVal = -1; }

					if (_tmpIntVal >= 0)
					{
						sConfigVars2Save.val.ArchiveEx.SubDirs.bEnable = true;
						sConfigVars2Save.val.ArchiveEx.SubDirs.eNameType = _eArchSubDirNameTypes_tmp;
					}
					else
					{
						sConfigVars2Save.val.ArchiveEx.SubDirs.bEnable = false;
						sConfigVars2Save.val.ArchiveEx.SubDirs.eNameType = FileConfig.ArchSubDirNameTypes.ByDate;
					}
				}
				else
				{
					sConfigVars2Save.val.ArchiveEx.SubDirs.bEnable = false;
					sConfigVars2Save.val.ArchiveEx.SubDirs.eNameType = FileConfig.ArchSubDirNameTypes.ByDate;
				}


				Certificate_Config_bSetVals();

				sConfigVars2Save.val.IOFiles.strArchivePath = tbxIOFiles_ArchivePath.Text;
				// Stored as the strings yes or no rather than as a bool.
				sConfigVars2Save.val.IOFiles.CyberArk = cyberArkCheckBox.Checked ? "yes" : "no";

				// Called last in the gathering, so it receives the configuration with every other
				// screen value already applied.
				SaveOptionFields2Gui(sConfigVars2Save);
				#endregion

				// The new configuration becomes global only after the whole gather succeeded. Code
				// that takes the same lock cannot run while the reference is being replaced.
				lock (FileConfig.lockGenAccess)
				{
					FileConfig.cfg = sConfigVars2Save;  // Save the current in-memory (Global) configuration
				}
				
				// The file is written outside the lock, from the now-global configuration. If the
				// write reports an error, FileConfig.cfg already holds the new values and that
				// status is returned as is.
				_eStatus = FileConfig.XML_eSave();

				// The returned status is logged by name, for example End(OK).
				tmp_string = @"End(" + _eStatus.ToString() + ").";
				DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "XML_eSave", tmp_string);
				return _eStatus;
			}
			catch (Exception _ex)
			{
				// Every failure in gathering or saving is reported the same way: it is logged and
				// returned as Err_File_SaveError.
				string _strErrMsg = "Fatal error..." + _ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "XML_eSave", _strErrMsg);
				return FileConfig.XMLFileStatus.Err_File_SaveError;
			}
		}

		/// <summary>
		/// Blanks the controls on four tab sections and drops any record being edited, so no value
		/// from a previous configuration stays on screen. It changes only the form, not
		/// FileConfig.cfg or the XML file. If a step throws, the error is logged and the remaining
		/// steps are skipped.
		/// </summary>
		private void Screen_Clear()
		{
			try
			{
				string tmp_string = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Screen_Clear", tmp_string);


				// TAB 1
				{
					smartJetCheckBox.Checked = false;

					// Comboboxes are cleared by setting Text to empty, not by changing
					// SelectedIndex.
					cmbDeviceType.Text = "";

					mobileUrlTextBox.Text = string.Empty;
					mobileApiKeyTextBox.Text = string.Empty;

					cmbMicrFont.Text = "";
					cmbDateFieldInit.Text = "";

					cbxDoubleFeedEn.Checked = false;
					// Minimum is used because a NumericUpDown rejects a value outside its Minimum
					// and Maximum range, so this assignment always stays in range.
					nudDF_Power.Value = nudDF_Power.Minimum;
				}


				// TAB 2
				{
					cmbScanFileType_Fimg.Text = "";
					cmbScanFileType_Fimg2.Text = "";
					cmbScanFileType_Rimg.Text = "";
					cmbScanFileType_Rimg2.Text = "";

					cmbScanResolution_Fimg.Text = "";
					cmbScanResolution_Fimg2.Text = "";
					cmbScanResolution_Rimg.Text = "";
					cmbScanResolution_Rimg2.Text = "";

					cbxScanAddToMimg_Fimg.Checked = false;
					cbxScanAddToMimg_Fimg2.Checked = false;
					cbxScanAddToMimg_Rimg.Checked = false;
					cbxScanAddToMimg_Rimg2.Checked = false;

					cbxScanIQAEn_Fimg.Checked = false;
					cbxScanIQAEn_Fimg2.Checked = false;
					cbxScanIQAEn_Rimg.Checked = false;
					cbxScanIQAEn_Rimg2.Checked = false;

					cbxArchiveEn.Checked = false;
					// The details group follows the checkbox, which was just cleared, so the
					// archive details stay disabled until the box is ticked again. The three group
					// boxes below use the same rule.
					gbxArchiveDetails.Enabled = cbxArchiveEn.Checked;
					tbxArchiveFilesSavePath.Text = "";
					cmbArchiveFileNameType.Text = "";
					cmbArchiveSubDirType.Text = "";

					cbxArchiveEx_En.Checked = false;
					gbxArchiveEx_Details.Enabled = cbxArchiveEx_En.Checked;
					tbxArchiveEx_FilesSavePath.Text = "";
					cmbArchiveEx_FileNameType.Text = "";
					cmbArchiveEx_SubDirType.Text = "";

					cbxCertificate_Discount_En.Checked = false;
					gbxCertificate_Discount.Enabled = cbxCertificate_Discount_En.Checked;
					tbxCertificate_Discount_Path.Text = "";
					tbxCertificate_Discount_Password.Text = "";

					cbxCertificate_BLL_En.Checked = false;
					gbxCertificate_BLL.Enabled = cbxCertificate_BLL_En.Checked;
					tbxCertificate_BLL_Path.Text = "";
					tbxCertificate_BLL_Password.Text = "";
					// Replaces the certificate edit buffer so no previous path or password stays
					// in memory for editing.
					m_sCertificatesToEdit = new CertificatesToEdit(0);
				}


				// TAB 3
				{
					gbxPrgsInfo.Text = "תוכניות פעילות (-).";
					tbxPrg_Name.Text = "";
					cmbPrg_Window.Text = "";
					cmbPrg_DocEndPos.Text = "";
					cmbPrg_PrintEn.Text = "";
					cbxPrg_Fimg.Checked = false;
					cbxPrg_Rimg.Checked = false;
					cmbPrg_CheckCheque.Text = "";
					tbxPrg_PrintLine.Text = "";
					tbxPrg_KbdLine.Text = "";

					// The program list is emptied and has to be refilled before a program can be
					// chosen again.
					cmbPrgsInfo_PrgName.Items.Clear();
					cmbPrgsInfo_PrgName.Text = "";
					lblPrgsInfo_PrgDetails.Text = "";
					lblPrgsInfo_KbdTemplate.Text = "";
					// XML_eSave matches stored programs against this buffer's strID, so after a
					// clear it replaces whichever stored programs carry the fresh buffer's ID.
					m_sKbdPrgToEdit = new KbdPrgToEdit(0);
				}


				// TAB 4
				{
					tbxIOFiles_ArchivePath.Text = "";

					gbxINFilesInfo.Text = "תבניות פעילות של קבצי קלט (-).";
					tbxINFiles_FileName.Text = "";
					cbxINFiles_Enable.Checked = false;
					cbxINFiles_AutoRunEn.Checked = false;
					cbxINFiles_DelAtEnd.Checked = false;
					tbxINFiles_FilePath.Text = "";
					tbxINFiles_AccFields_Path.Text = "";
					tbxINFiles_AccFields_PathSafe.Text = "";
					cmbINFiles_FileType.Text = "";
					cmbINFiles_ParsingMode.Text = "";
					cmbINFiles_ParsingDir.Text = "";
					cmbINFiles_FileHeaderNofLines.Text = "";
					cmbINFiles_DateFormat.Text = "";
					cbxINFiles_DecimalPoint.Checked = false;
					// Removes the columns themselves, not just the rows, so the grid layout must
					// be rebuilt before the grid shows data again.
					dgvINFiles_ChqFields.Columns.Clear();

					cmbINFilesInfo_FileName.Text = "";
					// The file list is emptied, and the details label and text box are cleared
					// with it.
					cmbINFilesInfo_FileName.Items.Clear();
					lblINFilesInfo_FileDetails.Text = "";
					tbxINFilesInfo_FileDetails.Clear();
					// Replaces the input-file edit buffer so no previous input-file record stays
					// selected for editing.
					m_sINFileToEdit = new INFileToEdit(0);


					gbxOUTFilesInfo.Text = "חשבונות פעילים (-).";
					tbxOUTFiles_FileName.Text ="";
					cbxOUTFiles_ImagesEn.Checked = false;
					tbxOUTFiles_BankNo.Text = "";
					tbxOUTFiles_BranchNo.Text = "";
					tbxOUTFiles_AccountType.Text = "";
					tbxOUTFiles_AccountNo.Text = "";
					// Selecting index 0 needs at least one item in the deposit combobox. With an
					// empty list it throws ArgumentOutOfRangeException, and the rest of this
					// section, including the output-file buffer reset, is skipped.
					comboOUTFiles_deposit2.SelectedIndex = 0;
					tbxOUTFiles_Path.Text = "";
					tbxOUTFiles_PathSafe.Text = "";

					cmbOUTFilesInfo_FileName.Text = "";
					cmbOUTFilesInfo_FileName.Items.Clear();
					lblOUTFilesInfo_FileDetails.Text = "";
					// Replaces the output-file edit buffer after its list and details are cleared.
					m_sOUTFileToEdit = new OUTFileToEdit(0);
				}
				// Repaints the tab control so the cleared values show at once.
				tabctrlMain.Refresh();

				tmp_string = "End.";
				DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Screen_Clear", tmp_string);
			}
			catch (Exception _ex)
			{
				// The exception is logged and not rethrown. Controls cleared before the failing
				// step stay cleared, and later ones keep their old values.
				string _strErrMsg = "Fatal error..." + _ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Screen_Clear", _strErrMsg);
			}
		}
	}
}
