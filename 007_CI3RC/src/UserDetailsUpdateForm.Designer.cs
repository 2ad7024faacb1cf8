namespace CI3RC
{
    partial class UserDetailsUpdateForm
    {
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.Label lblVat;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtCompanyName;
        private System.Windows.Forms.TextBox txtVat;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Button btnOK;

        private void InitializeComponent()
        {
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.lblVat = new System.Windows.Forms.Label();
            this.lblPhone = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.txtVat = new System.Windows.Forms.TextBox();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            System.Windows.Forms.Label[] alblLabels = { this.lblCompanyName, this.lblVat, this.lblPhone, this.lblEmail };
            System.Windows.Forms.TextBox[] atxtBoxes = { this.txtCompanyName, this.txtVat, this.txtPhone, this.txtEmail };
            string[] astrTexts = { "שם החברה", "ח.פ. / ע.מ.", "טלפון", "דואר אלקטרוני" };
            for (int i = 0; i < alblLabels.Length; i++)
            {
                alblLabels[i].Location = new System.Drawing.Point(250, 15 + i * 35);
                alblLabels[i].Size = new System.Drawing.Size(120, 23);
                alblLabels[i].Text = astrTexts[i];
                atxtBoxes[i].Location = new System.Drawing.Point(12, 12 + i * 35);
                atxtBoxes[i].Size = new System.Drawing.Size(230, 23);
                atxtBoxes[i].TabIndex = i;
                this.Controls.Add(alblLabels[i]);
                this.Controls.Add(atxtBoxes[i]);
            }
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblVat.Name = "lblVat";
            this.lblPhone.Name = "lblPhone";
            this.lblEmail.Name = "lblEmail";
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtVat.Name = "txtVat";
            this.txtPhone.Name = "txtPhone";
            this.txtEmail.Name = "txtEmail";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(12, 155);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(358, 28);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "אישור";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // UserDetailsUpdateForm
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(384, 195);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDetailsUpdateForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "עדכון פרטי לקוח";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
