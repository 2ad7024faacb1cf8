namespace RenbeNor
{
    partial class frmData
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmData));
            this.lblMsg = new System.Windows.Forms.Label();
            this.gbxLocation = new System.Windows.Forms.GroupBox();
            this.lblLocation_AppCfg = new System.Windows.Forms.Label();
            this.cbxCreateSubDir_CI3DATA = new System.Windows.Forms.CheckBox();
            this.tbxLocation = new System.Windows.Forms.TextBox();
            this.btnLocation = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.gbxLocation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.BackColor = System.Drawing.Color.Wheat;
            this.lblMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMsg.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMsg.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblMsg.Location = new System.Drawing.Point(0, 73);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(584, 280);
            this.lblMsg.TabIndex = 17;
            this.lblMsg.Text = "אנא בחר\\י את מיקום תיקיית הנתונים...";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbxLocation
            // 
            this.gbxLocation.Controls.Add(this.lblLocation_AppCfg);
            this.gbxLocation.Controls.Add(this.cbxCreateSubDir_CI3DATA);
            this.gbxLocation.Controls.Add(this.tbxLocation);
            this.gbxLocation.Controls.Add(this.btnLocation);
            this.gbxLocation.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxLocation.Location = new System.Drawing.Point(0, 0);
            this.gbxLocation.Name = "gbxLocation";
            this.gbxLocation.Size = new System.Drawing.Size(584, 73);
            this.gbxLocation.TabIndex = 16;
            this.gbxLocation.TabStop = false;
            this.gbxLocation.Text = "מיקום תיקיית הנתונים";
            // 
            // lblLocation_AppCfg
            // 
            this.lblLocation_AppCfg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLocation_AppCfg.Location = new System.Drawing.Point(6, 16);
            this.lblLocation_AppCfg.Name = "lblLocation_AppCfg";
            this.lblLocation_AppCfg.Size = new System.Drawing.Size(227, 25);
            this.lblLocation_AppCfg.TabIndex = 4;
            this.lblLocation_AppCfg.Text = "...";
            this.lblLocation_AppCfg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbxCreateSubDir_CI3DATA
            // 
            this.cbxCreateSubDir_CI3DATA.AutoSize = true;
            this.cbxCreateSubDir_CI3DATA.Checked = true;
            this.cbxCreateSubDir_CI3DATA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxCreateSubDir_CI3DATA.Location = new System.Drawing.Point(431, 18);
            this.cbxCreateSubDir_CI3DATA.Name = "cbxCreateSubDir_CI3DATA";
            this.cbxCreateSubDir_CI3DATA.Size = new System.Drawing.Size(147, 18);
            this.cbxCreateSubDir_CI3DATA.TabIndex = 3;
            this.cbxCreateSubDir_CI3DATA.Text = "צור תת-ספריה \"CI3DATA\".";
            this.cbxCreateSubDir_CI3DATA.UseVisualStyleBackColor = true;
            this.cbxCreateSubDir_CI3DATA.CheckedChanged += new System.EventHandler(this.cbxCreateSubDir_CI3DATA_CheckedChanged);
            // 
            // tbxLocation
            // 
            this.tbxLocation.Location = new System.Drawing.Point(6, 45);
            this.tbxLocation.Name = "tbxLocation";
            this.tbxLocation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxLocation.Size = new System.Drawing.Size(491, 20);
            this.tbxLocation.TabIndex = 2;
            this.tbxLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnLocation
            // 
            this.btnLocation.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnLocation.Location = new System.Drawing.Point(509, 42);
            this.btnLocation.Name = "btnLocation";
            this.btnLocation.Size = new System.Drawing.Size(69, 25);
            this.btnLocation.TabIndex = 1;
            this.btnLocation.Text = "בחר\\י";
            this.btnLocation.UseVisualStyleBackColor = true;
            this.btnLocation.Click += new System.EventHandler(this.btnLocation_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnCancel.Location = new System.Drawing.Point(462, 369);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 40);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "יציאה";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSkip
            // 
            this.btnSkip.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnSkip.Location = new System.Drawing.Point(308, 369);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(120, 40);
            this.btnSkip.TabIndex = 14;
            this.btnSkip.Text = "דילוג";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // 
            // btnActivate
            // 
            this.btnActivate.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnActivate.Location = new System.Drawing.Point(154, 369);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(120, 40);
            this.btnActivate.TabIndex = 13;
            this.btnActivate.Text = "ביצוע";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnBack.Location = new System.Drawing.Point(0, 369);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(120, 40);
            this.btnBack.TabIndex = 12;
            this.btnBack.Text = "הקודם";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // frmData
            // 
            this.AcceptButton = this.btnActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 412);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.gbxLocation);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnBack);
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmData";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "תיקיית נתונים...";
            this.Load += new System.EventHandler(this.frmData_Load);
            this.gbxLocation.ResumeLayout(false);
            this.gbxLocation.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.GroupBox gbxLocation;
        private System.Windows.Forms.TextBox tbxLocation;
        private System.Windows.Forms.Button btnLocation;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSkip;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblLocation_AppCfg;
        private System.Windows.Forms.CheckBox cbxCreateSubDir_CI3DATA;
    }
}
