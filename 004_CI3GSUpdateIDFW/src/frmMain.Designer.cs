namespace CI3GS_UpdateIDFW
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.lblActivitySign = new System.Windows.Forms.Label();
            this.lblUserMsg = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.tmrMain = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblActivitySign
            // 
            this.lblActivitySign.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.lblActivitySign.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblActivitySign.Location = new System.Drawing.Point(479, 9);
            this.lblActivitySign.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblActivitySign.Name = "lblActivitySign";
            this.lblActivitySign.Size = new System.Drawing.Size(100, 20);
            this.lblActivitySign.TabIndex = 6;
            this.lblActivitySign.Text = "   ";
            this.lblActivitySign.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUserMsg
            // 
            this.lblUserMsg.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblUserMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblUserMsg.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblUserMsg.Location = new System.Drawing.Point(5, 9);
            this.lblUserMsg.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUserMsg.Name = "lblUserMsg";
            this.lblUserMsg.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblUserMsg.Size = new System.Drawing.Size(574, 272);
            this.lblUserMsg.TabIndex = 5;
            this.lblUserMsg.Text = "...";
            this.lblUserMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(5, 284);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(574, 25);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "ביטול";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tmrMain
            // 
            this.tmrMain.Interval = 1000;
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 312);
            this.Controls.Add(this.lblActivitySign);
            this.Controls.Add(this.lblUserMsg);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GI3GS_UpdateIDFW";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblActivitySign;
        private System.Windows.Forms.Label lblUserMsg;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Timer tmrMain;
    }
}
