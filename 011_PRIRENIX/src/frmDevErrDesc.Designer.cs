namespace PRIRENIX
{
    partial class frmDevErrDesc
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDevErrDesc));
            this.btnClose = new System.Windows.Forms.Button();
            this.tbxErrDesc = new System.Windows.Forms.TextBox();
            this.lblErrDescDoc = new System.Windows.Forms.Label();
            this.lbl_ErrDesc_Title = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(582, 424);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // tbxErrDesc
            // 
            this.tbxErrDesc.AcceptsReturn = true;
            this.tbxErrDesc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.tbxErrDesc.Location = new System.Drawing.Point(4, 28);
            this.tbxErrDesc.Multiline = true;
            this.tbxErrDesc.Name = "tbxErrDesc";
            this.tbxErrDesc.ReadOnly = true;
            this.tbxErrDesc.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbxErrDesc.Size = new System.Drawing.Size(656, 194);
            this.tbxErrDesc.TabIndex = 2;
            // 
            // lblErrDescDoc
            // 
            this.lblErrDescDoc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.lblErrDescDoc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblErrDescDoc.Location = new System.Drawing.Point(4, 247);
            this.lblErrDescDoc.Name = "lblErrDescDoc";
            this.lblErrDescDoc.Size = new System.Drawing.Size(653, 174);
            this.lblErrDescDoc.TabIndex = 3;
            // 
            // lbl_ErrDesc_Title
            // 
            this.lbl_ErrDesc_Title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.lbl_ErrDesc_Title.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_ErrDesc_Title.Location = new System.Drawing.Point(4, 225);
            this.lbl_ErrDesc_Title.Name = "lbl_ErrDesc_Title";
            this.lbl_ErrDesc_Title.Size = new System.Drawing.Size(653, 22);
            this.lbl_ErrDesc_Title.TabIndex = 4;
            this.lbl_ErrDesc_Title.Text = "Error Messages - Doc Handling...";
            this.lbl_ErrDesc_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ErrDesc_Title.DoubleClick += new System.EventHandler(this.lblErrDescDoc_Title_DoubleClick);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(4, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(656, 22);
            this.label2.TabIndex = 5;
            this.label2.Text = "Error Messages - Device...";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frmDevErrDesc
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(672, 453);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbl_ErrDesc_Title);
            this.Controls.Add(this.lblErrDescDoc);
            this.Controls.Add(this.tbxErrDesc);
            this.Controls.Add(this.btnClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmDevErrDesc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Device Info...";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox tbxErrDesc;
        private System.Windows.Forms.Label lblErrDescDoc;
        private System.Windows.Forms.Label lbl_ErrDesc_Title;
        private System.Windows.Forms.Label label2;
    }
}
