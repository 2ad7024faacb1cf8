namespace CI3GS_Update
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnClose = new System.Windows.Forms.Button();
            this.lblUserMsg = new System.Windows.Forms.Label();
            this.tmrMain = new System.Windows.Forms.Timer(this.components);
            this.lblActivitySign = new System.Windows.Forms.Label();
            this.backgroundWorker_DownLoadSW = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(10, 266);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(568, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "ביטול";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblUserMsg
            // 
            this.lblUserMsg.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblUserMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblUserMsg.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblUserMsg.Location = new System.Drawing.Point(12, 10);
            this.lblUserMsg.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUserMsg.Name = "lblUserMsg";
            this.lblUserMsg.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblUserMsg.Size = new System.Drawing.Size(568, 253);
            this.lblUserMsg.TabIndex = 2;
            this.lblUserMsg.Text = "...";
            this.lblUserMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrMain
            // 
            this.tmrMain.Interval = 1000;
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // lblActivitySign
            // 
            this.lblActivitySign.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.lblActivitySign.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblActivitySign.Location = new System.Drawing.Point(480, 10);
            this.lblActivitySign.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblActivitySign.Name = "lblActivitySign";
            this.lblActivitySign.Size = new System.Drawing.Size(100, 20);
            this.lblActivitySign.TabIndex = 3;
            this.lblActivitySign.Text = "   ";
            this.lblActivitySign.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // backgroundWorker_DownLoadSW
            // 
            this.backgroundWorker_DownLoadSW.WorkerSupportsCancellation = true;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 294);
            this.Controls.Add(this.lblActivitySign);
            this.Controls.Add(this.lblUserMsg);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CI3GS_Update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblUserMsg;
        private System.Windows.Forms.Timer tmrMain;
        private System.Windows.Forms.Label lblActivitySign;
        private System.ComponentModel.BackgroundWorker backgroundWorker_DownLoadSW;
    }
}
