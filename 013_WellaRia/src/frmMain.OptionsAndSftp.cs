/*
 * Holds the main form's handlers for the general option list, numeric-only text boxes, folder
 * pickers and the SFTP bank settings grid. Option entries live in OptionFields2Edit, taken from
 * FileConfig.cfg.val.gui.OptionFields and written back by SaveOptionFields2Gui;
 * generalOptionsComboBox lists their keys. Each add, remove and edit handler updates the
 * collection and the combo together, then recomputes button states. For SFTP, tabctrlMain_Enter
 * loads an SftpConfigDataSet and binds it to sftpDataGridView. The add, edit, delete and duplicate
 * handlers set m_sftpConfigurationWasChanged, and that flag is cleared only by a reload or by a
 * save that returns true.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using DalriNia;
using System.Configuration;
using WellaRia.Utils.DebugViewer;
using WellaRia.Utils.Sounds;
using ZalleRo;
namespace WellaRia
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Reads the parsing mode from the combo text and rebuilds the cheque-field grid for it. It
        /// then shows the cheque fields of the file being edited and reports the parse result and
        /// the mode in a message box. Any exception is logged and swallowed, so no success sound
        /// plays.
        /// </summary>
        private void btnDebug1_Click(object sender, EventArgs e)
        {
            try
            {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "btnDebug1_Click", strMsg);

                // d1 starts at the enum default because a ref argument must be assigned before the
                // call.
                DalriNia.FileConfig.IOFiles_ParsingMode d1 = default(DalriNia.FileConfig.IOFiles_ParsingMode);
                bool b1 = DgvChqFlds_bGetParsingModeFromCmb(cmbINFiles_ParsingMode.Text, ref d1);
                DgvChqFlds_bInit(b1, d1);
                DgvChqFlds_Data_bSetView(m_sINFileToEdit.bEnable, m_sINFileToEdit.sINFile.ChequeFields);
                MessageBox.Show("OK=" + b1.ToString() + " , Mode="+ d1.ToString());

                // Success.
                WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Success);
                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "btnDebug1_Click", strMsg);
            }
            catch(Exception ex)
            {
                string strMsg = "Fatal Error..."+ ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "btnDebug1_Click", strMsg);
                return;
            }
        }

        /// <summary>
        /// Copies the cheque-field grid back into m_sINFileToEdit's cheque fields through the ref
        /// parameter. Failures are only logged.
        /// </summary>
        private void btnDebug2_Click(object sender, EventArgs e)
        {
            try
            {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "btnDebug2_Click", strMsg);

                DgvChqFlds_Data_bGetFromView(ref m_sINFileToEdit.sINFile.ChequeFields);

                // Success.
                WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Success);
                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "btnDebug2_Click", strMsg);
            }
            catch(Exception ex)
            {
                string strMsg = "Fatal Error..."+ ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "btnDebug2_Click", strMsg);
                return;
            }
        }

#region Events...
        /// <summary>
        /// Enables the account-field path boxes and browse buttons when the box is checked, and
        /// stores the same flag on the file being edited. The handler assumes the sender is a
        /// CheckBox.
        /// </summary>
        private void accountLoadEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox essenderChkBox = sender as CheckBox;

            tbxINFiles_AccFields_Path.Enabled = essenderChkBox.Checked;
            tbxINFiles_AccFields_PathSafe.Enabled = essenderChkBox.Checked;
            btnINFiles_AccFields_PathBrowse.Enabled = essenderChkBox.Checked;
            btnINFiles_AccFields_PathSafeBrowse.Enabled = essenderChkBox.Checked;

            m_sINFileToEdit.sINFile.AccountFields.bEnable = essenderChkBox.Checked;
        }

        /// <summary>
        /// Routes to numericTxtBox_KeyPress, so this box follows the same digit and single-dot
        /// rule.
        /// </summary>
        private void SubsCodeTxt_KeyPress(object sender, KeyPressEventArgs e)
        {
            numericTxtBox_KeyPress(sender, e);
        }

        /// <summary>
        /// Routes to numericTxtBox_KeyPress, the same filter as SubsCodeTxt.
        /// </summary>
        private void PrmtCodeText_KeyPress(object sender, KeyPressEventArgs e)
        {
            numericTxtBox_KeyPress(sender, e);
        }

        /// <summary>
        /// Filters typed keys only. Control keys such as backspace, digits and '.' pass; any other
        /// key is marked handled and never reaches the text.
        /// </summary>
        private void numericTxtBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only number help here.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;

            // Rejects a second decimal point by checking the current text. With "12.5" in the box,
            // typing '.' is dropped, but typing '7' still passes.
            if (e.KeyChar == '.' && ((TextBox)sender).Text.IndexOf('.') > -1)
                e.Handled = true;
        }

        private void cmbPrg_CheckCheque_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The comparisons below use the exact item texts of the combo, so renaming an item in
            // the designer would send it to OFF.
            string strValue = (String)((ComboBox)sender).SelectedItem;

            // Only these two combo texts are recognised. Any other item, including no selection,
            // falls through to OFF.
            if (strValue == "ללא")
            {
                m_sKbdPrgToEdit.sKbdPrg.eDocCheck =
                    DalriNia.FileConfig.DocCheckEnTypes.OFF;
                return;
            }
            if (strValue == "לפי בנק ישראל")
            {
                m_sKbdPrgToEdit.sKbdPrg.eDocCheck =
                    DalriNia.FileConfig.DocCheckEnTypes.ON_BOI;
                return;
            }
            // Default value.
            m_sKbdPrgToEdit.sKbdPrg.eDocCheck =
                DalriNia.FileConfig.DocCheckEnTypes.OFF;
        }

        /// <summary>
        /// Opens the option editor and, on OK, adds the result under its strID both to the
        /// collection and as a combo item. This keeps the combo a list of the keys. The new item,
        /// now last, is selected, and the button states are recomputed so Add turns off once the
        /// maximum is reached.
        /// </summary>
        private void generalAddOptionButton_Click(object sender, EventArgs e)
        {
            OptEditDlg dlg = new OptEditDlg(this);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                OptionFields2Edit.Add(dlg.Result.strID, dlg.Result);
                generalOptionsComboBox.Items.Add(dlg.Result.strID);
                generalOptionsComboBox.Enabled = true;
                generalOptionsComboBox.SelectedIndex = generalOptionsComboBox.Items.Count - 1;
                updateButtonsEnableStatus();
            }
        }

        /// <summary>
        /// Reads the selected key and its index before anything changes, so the combo item can be
        /// removed by index afterwards. If the key is not in the collection, the error is logged
        /// and the combo item is still removed. Afterwards the first remaining item is selected, or
        /// nothing is selected when the list is empty.
        /// </summary>
        private void generalRemoveOptionButton_Click(object sender, EventArgs e)
        {
            if (OptionFields2Edit.Count > 0)
            {
                string curKey = (string)generalOptionsComboBox.SelectedItem;
                int index = generalOptionsComboBox.SelectedIndex;

                if (!OptionFields2Edit.Remove(curKey))
                {
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "generalRemoveOptionButton_Click",
                        curKey + " not found among keys of OptValues: seek for a bug");
                }

                generalOptionsComboBox.Items.RemoveAt(index);
                if (OptionFields2Edit.Count > 0)
                    generalOptionsComboBox.SelectedIndex = 0;
                updateButtonsEnableStatus();
            }
        }

        /// <summary>
        /// Opens the editor on the selected key and, on OK, writes the result under the strID the
        /// dialog returns. The combo items are not changed here.
        /// </summary>
        private void generalEditOptionButton_Click(object sender, EventArgs e)
        {
            if (OptionFields2Edit.Count > 0)
            {
                string curKey = (string)generalOptionsComboBox.SelectedItem;

                OptEditDlg dlg = new OptEditDlg(this, curKey);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    OptionFields2Edit[dlg.Result.strID] = dlg.Result;
                }
            }
        }
        #endregion Events...

        /// <summary>
        /// Loads the option collection from the configuration and refills the combo with its keys.
        /// The combo is cleared first so entries from an earlier load do not stay. This method only
        /// ever disables the combo, when there are no keys; the add handler is what re-enables it.
        /// </summary>
        private void LoadOptionFields2Gui()
        {
            OptionFields2Edit = FileConfig.cfg.val.gui.OptionFields;
            updateButtonsEnableStatus();
            // Called again for each file shown, so the previous file's options go first.
            generalOptionsComboBox.Items.Clear();
            generalOptionsComboBox.Items.AddRange(OptionFields2Edit.Keys.ToArray());
            if (OptionFields2Edit.Keys.Any())
                generalOptionsComboBox.SelectedIndex = 0;
            else
                generalOptionsComboBox.Enabled = false;
        }

        /// <summary>
        /// Places the edited collection into the given configuration object. Nothing is written to
        /// disk here.
        /// </summary>
        private void SaveOptionFields2Gui(FileConfig.Cfg cfg)
        {
            cfg.val.gui.OptionFields = OptionFields2Edit;
        }

        /// <summary>
        /// Sets button states from the entry count. With no entries, only Add is enabled. When the
        /// count equals MAX_OPTS_SIZE, Add is disabled. Otherwise Add is enabled. Remove and Edit
        /// are enabled whenever at least one entry exists.
        /// </summary>
        private void updateButtonsEnableStatus()
        {
            if (OptionFields2Edit.Count == 0)
            {
                generalRemoveOptionButton.Enabled = false;
                generalEditOptionButton.Enabled = false;
                generalAddOptionButton.Enabled = true;
                return;
            }
            else if (OptionFields2Edit.Count == MAX_OPTS_SIZE)
            {
                generalAddOptionButton.Enabled = false;
            }
            else
            {
                generalAddOptionButton.Enabled = true;
            }

            generalRemoveOptionButton.Enabled = true;
            generalEditOptionButton.Enabled = true;
        }

        private void tmpFilesPathBrowseBtn_Click(object sender, EventArgs e)
        {
            chooseTmpFilesFolder();
        }

        private void tmpFilespathTextBox_DoubleClick(object sender, EventArgs e)
        {
            chooseTmpFilesFolder();
        }

        /// <summary>
        /// Shows a folder picker and updates the temp-files path only on OK. A blank selection
        /// clears the box instead of keeping the old text. The using block disposes the dialog
        /// after each call.
        /// </summary>
        private void chooseTmpFilesFolder()
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!String.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                        tmpFilespathTextBox.Text = folderBrowserDialog.SelectedPath;
                    else
                        tmpFilespathTextBox.Text = "";
                }
            }
        }

        /// <summary>
        /// Works like chooseTmpFilesFolder but fills dbPathTextBox. It is shared by the button and
        /// the double-click handler.
        /// </summary>
        private void chooseDatabaseFolder()
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    if ( !String.IsNullOrWhiteSpace(folderBrowserDialog.SelectedPath))
                        dbPathTextBox.Text = folderBrowserDialog.SelectedPath;
                    else
                        dbPathTextBox.Text = "";
                }
            }
        }

        private void dbPathTextBox_DoubleClick(object sender, EventArgs e)
        {
            chooseDatabaseFolder();
        }

        private void dbPathButton_Click(object sender, EventArgs e)
        {
            chooseDatabaseFolder();
        }

        /// <summary>
        /// Empty handler, so clicking this label does nothing.
        /// </summary>
        private void label51_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Enables or disables the whole database group box to match the checkbox, together with
        /// every control inside it.
        /// </summary>
        private void enableBdCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            DB_CheckGroupBox.Enabled = chk.Checked;
        }

#region Sftp Methods
        /// <summary>
        /// Saves only when something changed. The flag is cleared only if saveNewConfiguration
        /// returns true, so after a failed save the leave prompt still appears.
        /// </summary>
        private void sftpSaveConfigBtn_Click(object sender, EventArgs e)
        {
            if (m_sftpConfigurationWasChanged)
            {
                if (m_sftpConfigDataSet.saveNewConfiguration())
                {
                    m_sftpConfigurationWasChanged = false;
                }
            }
        }

        /// <summary>
        /// Reloads the SFTP settings each time the tab control is entered. It uses mSftp.xml under
        /// the archive path named in CI3GS_config.xml, or Default_sftp.xml when that file is
        /// missing. The grid is rebound and the flag reset, so edits left unsaved after the leave
        /// prompt are replaced by the file contents. On an exception, the message is logged and
        /// shown, and the previous dataset and binding remain.
        /// </summary>
        private void tabctrlMain_Enter(object sender, EventArgs e)
        {
            try
            {
                var gsInIniConfiguration = ZalleRo.Configuration.loadConfiguration("CI3GS_config.xml");

                // The path is the archive folder plus a separator and the file name. For archive
                // folder X this gives X followed by the separator and mSftp.xml.
                string sftpConigFilePath = gsInIniConfiguration.m_sw.m_ioFiles.ArchivePath +
                                            Path.DirectorySeparatorChar.ToString() + "mSftp.xml";
                if (File.Exists(sftpConigFilePath))
                {
                    m_sftpConfigDataSet = new SftpConfigDataSet(sftpConigFilePath);
                }
                else
                {
                    m_sftpConfigDataSet = new SftpConfigDataSet("Default_sftp.xml");
                }
                sftpDataGridView.DataSource = m_sftpConfigDataSet;
                m_sftpConfigurationWasChanged = false;

            }
            catch(Exception ex)
            {
                string strMsg = "Fatal Error..."+ ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "tabctrlMain_Enter", strMsg);
                MessageBox.Show(strMsg);
            }
        }

        /// <summary>
        /// Asks whether to save only when the flag is set. Yes saves and clears the flag on
        /// success. No leaves the flag set until the next enter reloads and clears it.
        /// </summary>
        private void tabctrlMain_Leave(object sender, EventArgs e)
        {
            if (m_sftpConfigurationWasChanged)
            {

                if ((MessageBox.Show("האם ברצונך לשמור את השינויים?", "שמירה", MessageBoxButtons.YesNo, MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading)) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (m_sftpConfigDataSet.saveNewConfiguration())
                        m_sftpConfigurationWasChanged = false;

                }
            }
        }

        /// <summary>
        /// On OK, appends a row built from the dialog's bank data. The values are positional, so
        /// their order must match the dataset's column order. The first value is true, Enable "yes"
        /// becomes true and anything else false, and null passwords become empty strings.
        /// </summary>
        private void addSftpRowButton_Click(object sender, EventArgs e)
        {
            AddEditSftpConfigration sftpDlg = new AddEditSftpConfigration();
            if (DialogResult.OK == sftpDlg.ShowDialog())
            {
                ZalleRo.FtpConfiguration.Bank bankData = sftpDlg.BankData;

                m_sftpConfigDataSet.Rows.Add(
                    new object[]
                    { true, (bankData.Enable == "yes" ? true : false),
                      bankData.BankNumber,
                      bankData.Account,  bankData.Ftpsite, bankData.Port,
                      bankData.HostFingerprint,
                      bankData.Username, (bankData.Password == null ? "" : bankData.Password),
                        (bankData.OldPassword == null ? "" : bankData.OldPassword),
                      bankData.FTPFromBankFolder, bankData.FTPToBankFolder,
                      bankData.PasswordLifetimeHours, bankData.PasswordLifetimeDays});

                m_sftpConfigurationWasChanged = true;
            }
        }

        /// <summary>
        /// After confirmation, builds a fresh dataset holding only the unchecked rows. It keeps
        /// InputFileName so the new dataset names the same file. For example, from five rows with
        /// two checked, three are copied; the counts differ, so the new dataset replaces the old
        /// and is rebound.
        /// </summary>
        private void deleteSftpRowButton_Click(object sender, EventArgs e)
        {
            if ((MessageBox.Show("האם באמת למחוק שורות מובחרות?", "הגדרות SFTP",
                       MessageBoxButtons.YesNo, MessageBoxIcon.Hand,
                      MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading)) == System.Windows.Forms.DialogResult.Yes)
            {

                SftpConfigDataSet newSftpConfigDataset = new SftpConfigDataSet();
                newSftpConfigDataset.InputFileName = m_sftpConfigDataSet.InputFileName;
                foreach (DataRow row in m_sftpConfigDataSet.Rows)
                {
                    // The cast needs each chkBxSelect cell to hold a bool.
                    if (!((bool)row["chkBxSelect"]))
                        newSftpConfigDataset.copyRow(row);
                }
                // If nothing was checked, the counts match and the current dataset and flag are
                // left alone.
                if (newSftpConfigDataset.Rows.Count != m_sftpConfigDataSet.Rows.Count)
                {
                    m_sftpConfigurationWasChanged = true;
                    m_sftpConfigDataSet = newSftpConfigDataset;
                    sftpDataGridView.DataSource = m_sftpConfigDataSet;
                }
            }

        }

        /// <summary>
        /// Ignores the header row (index -1) and column 0. The flag is set before the dialog opens,
        /// so even a cancelled edit counts as a change.
        /// </summary>
        private void sftpDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > 0)
            {
                m_sftpConfigurationWasChanged = true;
                // The table row is taken from the grid row's bound item, so it matches the row
                // shown whatever the grid's sort order.
                DataRow currenSftptRow = ((DataRowView)sftpDataGridView.Rows[e.RowIndex].DataBoundItem).Row;

                AddEditSftpConfigration addSftsConfigDlg = new AddEditSftpConfigration();
                // Copies the row's cells into a Bank for the dialog. The int casts need those
                // columns to hold ints, and the bool enabled cell becomes "yes" or "no".
                addSftsConfigDlg.BankData = new ZalleRo.FtpConfiguration.Bank()
                {
                    Account = currenSftptRow["מספר חשבון"].ToString(), BankNumber = (int)currenSftptRow["בנק"],
                    Ftpsite = currenSftptRow["כבתובת השרת"].ToString(),
                    Port = (int)currenSftptRow["Port"],
                    Enable = ((bool)currenSftptRow["מופעל"] ? "yes" : "no" ),
                    FTPFromBankFolder = currenSftptRow["תיקיית הורדה מרוחקת"].ToString(), FTPToBankFolder = currenSftptRow["תיקיית העלה מקומית"].ToString(),
                    HostFingerprint = currenSftptRow["טביעת אצבע של השרת"].ToString(), OldPassword = currenSftptRow["סיסמה קודמת"].ToString(),
                    Password = currenSftptRow["סיסמה"].ToString(), Username = currenSftptRow["שם משתמש"].ToString(),
                    PasswordLifetimeHours = (int)currenSftptRow["פג תוקף סיסמה -שעות"],
                    PasswordLifetimeDays = (int)currenSftptRow["פג תוקף סיסמה -ימים"]
                 };

                if (DialogResult.OK == addSftsConfigDlg.ShowDialog())
                {
                    // Rows are written back only when the dialog reports an edit, so OK without
                    // changes leaves the row as it was.
                    if (addSftsConfigDlg.DataWasEdited)
                    {
                        m_sftpConfigurationWasChanged = true;
                        // The columns are unlocked so the cell writes below are allowed, then
                        // locked again once all fields are set.
                        m_sftpConfigDataSet.setColumnsReadOnly(false);
                        
                        ZalleRo.FtpConfiguration.Bank bankData = addSftsConfigDlg.BankData;
                        currenSftptRow["מספר חשבון"] = bankData.Account; currenSftptRow["בנק"] = bankData.BankNumber;
                        currenSftptRow["כבתובת השרת"] = bankData.Ftpsite;
                        // The Enable text goes back to a bool, the reverse of the mapping used
                        // when filling the dialog.
                        currenSftptRow["Port"] = bankData.Port; currenSftptRow["מופעל"] = (bankData.Enable == "yes" ? true : false);
                        currenSftptRow["תיקיית הורדה מרוחקת"] = bankData.FTPFromBankFolder;
                        currenSftptRow["תיקיית העלה מקומית"] = bankData.FTPToBankFolder;
                        currenSftptRow["טביעת אצבע של השרת"] = bankData.HostFingerprint;
                        currenSftptRow["סיסמה קודמת"] = bankData.OldPassword; currenSftptRow["סיסמה"] = bankData.Password;
                        currenSftptRow["שם משתמש"] = bankData.Username;
                        currenSftptRow["פג תוקף סיסמה -שעות"] = bankData.PasswordLifetimeHours;
                        currenSftptRow["פג תוקף סיסמה -ימים"] = bankData.PasswordLifetimeDays;

                        m_sftpConfigDataSet.setColumnsReadOnly(true);
                    }
                }
            }
        }


        private void multiSftpRowButton_Click(object sender, EventArgs e)
        {
            // Copy all rows, duplicating the selected ones
            SftpConfigDataSet newSftpConfigDataset = new SftpConfigDataSet();
            newSftpConfigDataset.InputFileName = m_sftpConfigDataSet.InputFileName;
            // The new dataset's columns are unlocked while rows are copied and locked again
            // afterwards.
            newSftpConfigDataset.setColumnsReadOnly(false);

            foreach (DataRow row in m_sftpConfigDataSet.Rows)
            {
                newSftpConfigDataset.copyRow(row);
                // A checked row is copied a second time right after itself. For rows A, B
                // (checked), C the result is A, B, B, C: four rows against three, so the new set
                // is bound.
                if ((bool)row["chkBxSelect"])
                {
                    newSftpConfigDataset.copyRow(row);
                }
            }
            newSftpConfigDataset.setColumnsReadOnly(true);

            // With nothing checked the counts match, and the original dataset stays bound and
            // unchanged.
            if (newSftpConfigDataset.Rows.Count != m_sftpConfigDataSet.Rows.Count)
            {
                m_sftpConfigurationWasChanged = true;
                m_sftpConfigDataSet = newSftpConfigDataset;
                sftpDataGridView.DataSource = m_sftpConfigDataSet;
            }  
        }

        /// <summary>
        /// Commits a checkbox click in the enabled column at once, instead of waiting for the cell
        /// to lose focus, and marks the settings changed. Dirty cells in other columns do not set
        /// the flag here.
        /// </summary>
        private void sftpDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewColumn check_col = sftpDataGridView.Columns["מופעל"];
            if (sftpDataGridView.CurrentCell.OwningColumn == check_col
                        && sftpDataGridView.IsCurrentCellDirty)
            {
                sftpDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                m_sftpConfigurationWasChanged = true;

            }
        }
#endregion


        #region Unused Methods
        private void cmbDeviceType_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void groupBox5_Enter(object sender, EventArgs e)
        {

        }

        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, never from a finalizer
            // call with disposing false. The base form is disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
