namespace RenbeNor
{
    partial class frmSftp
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSftp));
            this.tbxLocation = new System.Windows.Forms.TextBox();
            this.btnLocation = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.sftpDataGridView = new System.Windows.Forms.DataGridView();
            this.stfpBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.multiSftpRowButton = new System.Windows.Forms.Button();
            this.deleteSftpRowButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sftpDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stfpBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tbxLocation
            // 
            this.tbxLocation.Enabled = false;
            this.tbxLocation.Location = new System.Drawing.Point(0, 24);
            this.tbxLocation.Name = "tbxLocation";
            this.tbxLocation.ReadOnly = true;
            this.tbxLocation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxLocation.Size = new System.Drawing.Size(472, 20);
            this.tbxLocation.TabIndex = 4;
            // 
            // btnLocation
            // 
            this.btnLocation.Enabled = false;
            this.btnLocation.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnLocation.Location = new System.Drawing.Point(478, 19);
            this.btnLocation.Name = "btnLocation";
            this.btnLocation.Size = new System.Drawing.Size(75, 25);
            this.btnLocation.TabIndex = 3;
            this.btnLocation.Text = "בחר\\י";
            this.btnLocation.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnLocation);
            this.groupBox1.Controls.Add(this.tbxLocation);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(559, 50);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "איפה למקם את קובץ SFTP?";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnCancel.Location = new System.Drawing.Point(462, 369);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 40);
            this.btnCancel.TabIndex = 8;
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
            this.btnSkip.TabIndex = 7;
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
            this.btnActivate.TabIndex = 6;
            this.btnActivate.Text = "ביצוע";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnBack.Location = new System.Drawing.Point(2, 369);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(120, 40);
            this.btnBack.TabIndex = 5;
            this.btnBack.Text = "הקודם";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.BackColor = System.Drawing.Color.Red;
            this.lblMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMsg.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblMsg.Location = new System.Drawing.Point(-2, 311);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(584, 55);
            this.lblMsg.TabIndex = 18;
            this.lblMsg.Text = "אנא הכן את קובץ SFTP כנדרש...";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // sftpDataGridView
            // 
            this.sftpDataGridView.AllowUserToOrderColumns = true;
            this.sftpDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sftpDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.sftpDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.sftpDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sftpDataGridView.Location = new System.Drawing.Point(12, 68);
            this.sftpDataGridView.Name = "sftpDataGridView";
            this.sftpDataGridView.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.sftpDataGridView.RowHeadersVisible = false;
            this.sftpDataGridView.Size = new System.Drawing.Size(560, 180);
            this.sftpDataGridView.TabIndex = 19;
            // 
            // multiSftpRowButton
            // 
            this.multiSftpRowButton.Location = new System.Drawing.Point(352, 265);
            this.multiSftpRowButton.Name = "multiSftpRowButton";
            this.multiSftpRowButton.Size = new System.Drawing.Size(128, 27);
            this.multiSftpRowButton.TabIndex = 21;
            this.multiSftpRowButton.Text = "שכפל שורות נבחרות";
            this.multiSftpRowButton.UseVisualStyleBackColor = true;
            this.multiSftpRowButton.Click += new System.EventHandler(this.multiSftpRowButton_Click);
            // 
            // deleteSftpRowButton
            // 
            this.deleteSftpRowButton.Location = new System.Drawing.Point(154, 265);
            this.deleteSftpRowButton.Name = "deleteSftpRowButton";
            this.deleteSftpRowButton.Size = new System.Drawing.Size(128, 27);
            this.deleteSftpRowButton.TabIndex = 20;
            this.deleteSftpRowButton.Text = "הסר שורות נבחרות";
            this.deleteSftpRowButton.UseVisualStyleBackColor = true;
            this.deleteSftpRowButton.Click += new System.EventHandler(this.deleteSftpRowButton_Click);
            // 
            // frmSftp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 412);
            this.Controls.Add(this.multiSftpRowButton);
            this.Controls.Add(this.deleteSftpRowButton);
            this.Controls.Add(this.sftpDataGridView);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSftp";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "התאמת SFTP";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSftp_FormClosing);
            this.Load += new System.EventHandler(this.frmSftp_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sftpDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stfpBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TextBox tbxLocation;
        private System.Windows.Forms.Button btnLocation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSkip;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.DataGridView sftpDataGridView;
        private System.Windows.Forms.BindingSource stfpBindingSource;
        private System.Windows.Forms.Button multiSftpRowButton;
        private System.Windows.Forms.Button deleteSftpRowButton;
    }
}
