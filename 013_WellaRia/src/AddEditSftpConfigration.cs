using System;
using System.Windows.Forms;
using ZalleRo;


namespace WellaRia
{
    /// <summary>
    /// Adds or edits one bank of the SFTP list (mSftp.xml). The SFTP tab hands the bank in through
    /// BankData and reads it back from there when ShowDialog returns OK.
    /// </summary>
    public class AddEditSftpConfigration : System.Windows.Forms.Form
    {
        /// <summary>
        /// The bank shown when the dialog opens; saveBtn replaces it with the bank on screen.
        /// </summary>
        public FtpConfiguration.Bank BankData { get; set; } = new FtpConfiguration.Bank();

        /// <summary>
        /// Set by saveBtn: true when any field differs from the bank the dialog was opened with.
        /// </summary>
        public bool DataWasEdited { get; set; }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox enableCheckBox;
        private System.Windows.Forms.NumericUpDown bankNumericUpDown;
        private System.Windows.Forms.TextBox accountTextBox;
        private System.Windows.Forms.TextBox ftpsiteTextBox;
        private System.Windows.Forms.NumericUpDown portNumericUpDown;
        private System.Windows.Forms.TextBox hostFingerprintTextBox;
        private System.Windows.Forms.TextBox usernameTextBox;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.TextBox oldPasswordTextBox;
        private System.Windows.Forms.TextBox fromBankFolderTextBox;
        private System.Windows.Forms.TextBox toBankFolderTextBox;
        private System.Windows.Forms.NumericUpDown lifetimeHoursNumericUpDown;
        private System.Windows.Forms.NumericUpDown lifetimeDaysNumericUpDown;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button discardBtn;

        /// <summary>
        /// Constructor
        /// </summary>
        public AddEditSftpConfigration()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// A new bank has no port or lifetimes yet: it shows port 22, as the SFTP list loads a
        /// bank without a port, and lifetimes of 0.
        /// </summary>
        private void AddEditSftpConfigration_Load(object sender, EventArgs e)
        {
            enableCheckBox.Checked = (BankData.Enable == "yes");
            bankNumericUpDown.Value = BankData.BankNumber;
            accountTextBox.Text = BankData.Account;
            ftpsiteTextBox.Text = BankData.Ftpsite;
            portNumericUpDown.Value = BankData.Port ?? 22;
            hostFingerprintTextBox.Text = BankData.HostFingerprint;
            usernameTextBox.Text = BankData.Username;
            passwordTextBox.Text = BankData.Password;
            oldPasswordTextBox.Text = BankData.OldPassword;
            fromBankFolderTextBox.Text = BankData.FTPFromBankFolder;
            toBankFolderTextBox.Text = BankData.FTPToBankFolder;
            lifetimeHoursNumericUpDown.Value = BankData.PasswordLifetimeHours ?? 0;
            lifetimeDaysNumericUpDown.Value = BankData.PasswordLifetimeDays ?? 0;
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // Every field is set, so the tab can write the bank into a table row as it is.
            FtpConfiguration.Bank bank = new FtpConfiguration.Bank
            {
                Enable = enableCheckBox.Checked ? "yes" : "no",
                BankNumber = (int)bankNumericUpDown.Value,
                Account = accountTextBox.Text,
                Ftpsite = ftpsiteTextBox.Text,
                Port = (int)portNumericUpDown.Value,
                HostFingerprint = hostFingerprintTextBox.Text,
                Username = usernameTextBox.Text,
                Password = passwordTextBox.Text,
                OldPassword = oldPasswordTextBox.Text,
                FTPFromBankFolder = fromBankFolderTextBox.Text,
                FTPToBankFolder = toBankFolderTextBox.Text,
                PasswordLifetimeHours = (int)lifetimeHoursNumericUpDown.Value,
                PasswordLifetimeDays = (int)lifetimeDaysNumericUpDown.Value,
            };

            DataWasEdited = (strFields(bank) != strFields(BankData));
            BankData = bank;

            Close();
        }

        private void discardBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The bank's edited fields as one text, to tell whether the dialog changed any of them.
        /// </summary>
        private static string strFields(FtpConfiguration.Bank bank)
        {
            return String.Join("\n", bank.Enable, bank.BankNumber, bank.Account, bank.Ftpsite, bank.Port,
                               bank.HostFingerprint, bank.Username, bank.Password, bank.OldPassword,
                               bank.FTPFromBankFolder, bank.FTPToBankFolder,
                               bank.PasswordLifetimeHours, bank.PasswordLifetimeDays);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// One row per field, top to bottom: its caption, then its box.
        /// </summary>
        private int iRowY = 15;

        private void AddRow(string strCaption, Control ctl, decimal mMax = 0)
        {
            Label lbl = new System.Windows.Forms.Label();
            lbl.AutoSize = true;
            lbl.Location = new System.Drawing.Point(20, iRowY + 3);
            lbl.Text = strCaption;
            ctl.Location = new System.Drawing.Point(150, iRowY);
            ctl.Size = new System.Drawing.Size(220, 20);
            ctl.TabIndex = this.Controls.Count;
            // Numbers read left to right (Mono draws no text in a right-to-left spin box).
            if (ctl is NumericUpDown nud)
            {
                nud.Maximum = mMax;
                nud.RightToLeft = System.Windows.Forms.RightToLeft.No;
            }
            this.Controls.Add(lbl);
            this.Controls.Add(ctl);
            iRowY += 28;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.enableCheckBox = new System.Windows.Forms.CheckBox();
            this.bankNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.accountTextBox = new System.Windows.Forms.TextBox();
            this.ftpsiteTextBox = new System.Windows.Forms.TextBox();
            this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.hostFingerprintTextBox = new System.Windows.Forms.TextBox();
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.oldPasswordTextBox = new System.Windows.Forms.TextBox();
            this.fromBankFolderTextBox = new System.Windows.Forms.TextBox();
            this.toBankFolderTextBox = new System.Windows.Forms.TextBox();
            this.lifetimeHoursNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.lifetimeDaysNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.saveBtn = new System.Windows.Forms.Button();
            this.discardBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // the fields, captioned as the columns of the SFTP list
            // 
            AddRow("מופעל", this.enableCheckBox);
            AddRow("בנק", this.bankNumericUpDown, 999);
            AddRow("מספר חשבון", this.accountTextBox);
            AddRow("כתובת השרת", this.ftpsiteTextBox);
            AddRow("Port", this.portNumericUpDown, 65535);
            AddRow("טביעת אצבע של השרת", this.hostFingerprintTextBox);
            AddRow("שם משתמש", this.usernameTextBox);
            AddRow("סיסמה", this.passwordTextBox);
            AddRow("סיסמה קודמת", this.oldPasswordTextBox);
            AddRow("תיקיית הורדה מרוחקת", this.fromBankFolderTextBox);
            AddRow("תיקיית העלה מקומית", this.toBankFolderTextBox);
            AddRow("פג תוקף סיסמה -שעות", this.lifetimeHoursNumericUpDown, int.MaxValue);
            AddRow("פג תוקף סיסמה -ימים", this.lifetimeDaysNumericUpDown, int.MaxValue);
            // 
            // saveBtn
            // 
            this.saveBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.saveBtn.Location = new System.Drawing.Point(100, iRowY + 10);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.TabIndex = 30;
            this.saveBtn.Text = "שמור";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // discardBtn
            // 
            this.discardBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.discardBtn.Location = new System.Drawing.Point(215, iRowY + 10);
            this.discardBtn.Name = "discardBtn";
            this.discardBtn.Size = new System.Drawing.Size(75, 23);
            this.discardBtn.TabIndex = 31;
            this.discardBtn.Text = "בטל";
            this.discardBtn.UseVisualStyleBackColor = true;
            this.discardBtn.Click += new System.EventHandler(this.discardBtn_Click);
            // 
            // AddEditSftpConfigration
            // 
            this.AcceptButton = this.saveBtn;
            this.CancelButton = this.discardBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, iRowY + 45);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.discardBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditSftpConfigration";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "הגדרות SFTP";
            this.Load += new System.EventHandler(this.AddEditSftpConfigration_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
