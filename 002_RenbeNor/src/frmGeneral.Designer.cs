namespace RenbeNor
{
    partial class frmGeneral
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGeneral));
            this.lblMsg = new System.Windows.Forms.Label();
            this.gbxProps = new System.Windows.Forms.GroupBox();
            this.cbxActivateAfterInstall = new System.Windows.Forms.CheckBox();
            this.cbxActivateAtStartup = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.gbxProps.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMsg.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMsg.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblMsg.Location = new System.Drawing.Point(0, 70);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(584, 297);
            this.lblMsg.TabIndex = 29;
            this.lblMsg.Text = "אנא בחר\\י מאפיינים כלליים...";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbxProps
            // 
            this.gbxProps.Controls.Add(this.cbxActivateAfterInstall);
            this.gbxProps.Controls.Add(this.cbxActivateAtStartup);
            this.gbxProps.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxProps.Location = new System.Drawing.Point(0, 0);
            this.gbxProps.Name = "gbxProps";
            this.gbxProps.Size = new System.Drawing.Size(584, 70);
            this.gbxProps.TabIndex = 28;
            this.gbxProps.TabStop = false;
            this.gbxProps.Text = "מאפיינים כלליים";
            // 
            // cbxActivateAfterInstall
            // 
            this.cbxActivateAfterInstall.AutoSize = true;
            this.cbxActivateAfterInstall.Location = new System.Drawing.Point(373, 43);
            this.cbxActivateAfterInstall.Name = "cbxActivateAfterInstall";
            this.cbxActivateAfterInstall.Size = new System.Drawing.Size(163, 18);
            this.cbxActivateAfterInstall.TabIndex = 6;
            this.cbxActivateAfterInstall.Text = "הפעל\\י תוכנית בסיום ההתקנה.";
            this.cbxActivateAfterInstall.UseVisualStyleBackColor = true;
            this.cbxActivateAfterInstall.CheckedChanged += new System.EventHandler(this.cbxActivateAfterInstall_CheckedChanged);
            // 
            // cbxActivateAtStartup
            // 
            this.cbxActivateAtStartup.AutoSize = true;
            this.cbxActivateAtStartup.Location = new System.Drawing.Point(373, 19);
            this.cbxActivateAtStartup.Name = "cbxActivateAtStartup";
            this.cbxActivateAtStartup.Size = new System.Drawing.Size(164, 18);
            this.cbxActivateAtStartup.TabIndex = 3;
            this.cbxActivateAtStartup.Text = "הפעל\\י תוכנית בהדלקת מחשב.";
            this.cbxActivateAtStartup.UseVisualStyleBackColor = true;
            this.cbxActivateAtStartup.CheckedChanged += new System.EventHandler(this.cbxActivateAtStartup_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnCancel.Location = new System.Drawing.Point(461, 370);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 40);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "יציאה";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSkip
            // 
            this.btnSkip.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnSkip.Location = new System.Drawing.Point(307, 370);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(120, 40);
            this.btnSkip.TabIndex = 26;
            this.btnSkip.Text = "דילוג";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // 
            // btnActivate
            // 
            this.btnActivate.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnActivate.Location = new System.Drawing.Point(153, 370);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(120, 40);
            this.btnActivate.TabIndex = 25;
            this.btnActivate.Text = "ביצוע";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnBack.Location = new System.Drawing.Point(0, 370);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(120, 40);
            this.btnBack.TabIndex = 24;
            this.btnBack.Text = "הקודם";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // frmGeneral
            // 
            this.AcceptButton = this.btnActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 412);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.gbxProps);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnBack);
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGeneral";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "כללי.";
            this.Load += new System.EventHandler(this.frmGeneral_Load);
            this.gbxProps.ResumeLayout(false);
            this.gbxProps.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.GroupBox gbxProps;
        private System.Windows.Forms.CheckBox cbxActivateAfterInstall;
        private System.Windows.Forms.CheckBox cbxActivateAtStartup;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSkip;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnBack;
    }
}
