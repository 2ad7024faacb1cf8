namespace ZalleRo
{
    partial class SftpPasswordInputDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SftpPasswordInputDialog));
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.oldPasswordWarning = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.bankAndAccountLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okBtn
            // 
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Enabled = false;
            this.okBtn.Location = new System.Drawing.Point(42, 227);
            this.okBtn.Margin = new System.Windows.Forms.Padding(4);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(166, 30);
            this.okBtn.TabIndex = 0;
            this.okBtn.Text = "אשר";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(343, 227);
            this.cancelBtn.Margin = new System.Windows.Forms.Padding(4);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(166, 30);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "בטל";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(42, 78);
            this.passwordTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new System.Drawing.Size(467, 25);
            this.passwordTextBox.TabIndex = 2;
            this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
            // 
            // oldPasswordWarning
            // 
            this.oldPasswordWarning.AutoSize = true;
            this.oldPasswordWarning.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.oldPasswordWarning.ForeColor = System.Drawing.Color.Red;
            this.oldPasswordWarning.Location = new System.Drawing.Point(39, 161);
            this.oldPasswordWarning.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.oldPasswordWarning.MaximumSize = new System.Drawing.Size(0, 53);
            this.oldPasswordWarning.Name = "oldPasswordWarning";
            this.oldPasswordWarning.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.oldPasswordWarning.Size = new System.Drawing.Size(327, 51);
            this.oldPasswordWarning.TabIndex = 3;
            this.oldPasswordWarning.Text = "הסיסמה שהכנסת התחלפה מטעמי אבטחה,\r\n אנא בדוק לדואר חדש במייל על אודות הסיסמה החדשה,\r\n ובמידת הצורך, צור קשר עם הבנק לקבלת הסיסמה\r\n";
            this.oldPasswordWarning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.oldPasswordWarning.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(30, 45);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 18);
            this.label1.TabIndex = 4;
            this.label1.Text = "יש להקליד סיסמה";
            // 
            // bankAndAccountLabel
            // 
            this.bankAndAccountLabel.AutoSize = true;
            this.bankAndAccountLabel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bankAndAccountLabel.Location = new System.Drawing.Point(39, 117);
            this.bankAndAccountLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.bankAndAccountLabel.Name = "bankAndAccountLabel";
            this.bankAndAccountLabel.Size = new System.Drawing.Size(71, 17);
            this.bankAndAccountLabel.TabIndex = 5;
            this.bankAndAccountLabel.Text = "מספר בנק:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(30, 18);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(213, 18);
            this.label2.TabIndex = 6;
            this.label2.Text = "התחברות נכשלה - סיסמה שגוייה.";
            // 
            // SftpPasswordInputDialog
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 277);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bankAndAccountLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.oldPasswordWarning);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Font = new System.Drawing.Font("Arial Rounded MT Bold", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SftpPasswordInputDialog";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "הזן סיסמה חדשה לSFTP";
            this.Load += new System.EventHandler(this.SftpPasswordInputDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label oldPasswordWarning;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label bankAndAccountLabel;
        private System.Windows.Forms.Label label2;
    }
}
