namespace ZalleRo
{
    partial class LongErrorMsgDlg
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label mainWindowErrorDescription;
        private System.Windows.Forms.Button closeBtn;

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
            this.mainWindowErrorDescription = new System.Windows.Forms.Label();
            this.closeBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mainWindowErrorDescription
            // 
            this.mainWindowErrorDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainWindowErrorDescription.Location = new System.Drawing.Point(23, 50);
            this.mainWindowErrorDescription.Name = "mainWindowErrorDescription";
            this.mainWindowErrorDescription.Size = new System.Drawing.Size(630, 67);
            this.mainWindowErrorDescription.TabIndex = 0;
            this.mainWindowErrorDescription.Text = "נא להיכנס לארכיון ההפקדות ולבצע שידור באופן ידני ע\"י לחיצה על סימן \"חצים\" בעמודה \"שידור\". במידה ולאחר ניסיון שידור ידני סימן \"חצים\" לא הפך ל ☑\uFE0F יש ליצור קשר עם מוקד שירות בטלפון 03-5550100";
            // 
            // closeBtn
            // 
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeBtn.Location = new System.Drawing.Point(244, 168);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(150, 35);
            this.closeBtn.TabIndex = 1;
            this.closeBtn.Text = "סגור";
            this.closeBtn.UseVisualStyleBackColor = true;
            // 
            // LongErrorMsgDlg
            // 
            this.AcceptButton = this.closeBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(665, 215);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.mainWindowErrorDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LongErrorMsgDlg";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "השידור נכשל";
            this.ResumeLayout(false);
        }
    }
}
