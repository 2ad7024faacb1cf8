using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NLog;
using NLog.Config;
using SHDocVw;

namespace ZalleRo
{
    public partial class FinalReportForm : Form
    {
        String m_document;

        public FinalReportForm()
        {
            InitializeComponent();
        }

        public void setDocument(String doc)
        {
            m_document = doc;

            // from following KB article:
            // http://support.microsoft.com/kb/831157
            String filePath = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "output.html";
            if (File.Exists(filePath))
            {
                ZalleRoAPI.s_logger.Debug("FinalReportForm.setDocument(): try to remove a doc: " + filePath );
                File.Delete(filePath);
            }
            File.WriteAllText(filePath, m_document, Encoding.UTF8);
            ZalleRoAPI.s_logger.Debug("FinalReportForm.setDocument(): after writing a doc: " + filePath );

            webBrowser.Navigate(filePath);
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            var printThread = new Thread(
                () =>
                    {
                        webBrowser.Print();
                    });
            printThread.SetApartmentState(ApartmentState.STA);
            printThread.Name = "WebBrowserPrint";
            printThread.Start();
        }

        private void title_Click(object sender, EventArgs e)
        {

        }

        private static void IE_OnPrintTemplateInstantiation(object pDisp)
        {
            ZalleRoAPI.s_logger.Debug("Printing started.");
        }

        private static void IE_OnPrintTemplateTeardown(object pDisp)
        {
            ZalleRoAPI.s_logger.Debug("IE_OnPrintTemplateTeardown: Printing ended");

            IWebBrowser2 cyondWebBrowser = pDisp as IWebBrowser2;
            WebBrowser wb = (WebBrowser) cyondWebBrowser.GetProperty("WebBrowserControl");
            wb.Dispose();

            ZalleRoAPI.s_logger.Debug("IE_OnPrintTemplateTeardown: End");

            Application.ExitThread();
        }

        private void openHtmlDocumentButton_Click(object sender, EventArgs e)
        {
            // from following KB article:
            // http://support.microsoft.com/kb/831157
            Process process = Process.Start(@".\output.html");
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinalReportForm));
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.title = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.PrintDialog1 = new System.Windows.Forms.PrintDialog();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.openHtmlDocumentButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.printButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Location = new System.Drawing.Point(2, 97);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 22);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(556, 536);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // title
            // 
            this.title.AutoSize = true;
            this.title.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.title.Location = new System.Drawing.Point(32, 10);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(153, 16);
            this.title.TabIndex = 3;
            this.title.Text = "הפקת ההפקדה הושלמה.";
            this.title.Click += new System.EventHandler(this.title_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(33, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "יש להדפיס או לסגור חלון זה.";
            // 
            // PrintDialog1
            // 
            this.PrintDialog1.UseEXDialog = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZalleRo.Properties.Resources.logo_CallaVio;
            this.pictureBox1.Location = new System.Drawing.Point(395, 639);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(163, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // openHtmlDocumentButton
            // 
            this.openHtmlDocumentButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.openHtmlDocumentButton.FlatAppearance.BorderSize = 0;
            this.openHtmlDocumentButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.openHtmlDocumentButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.openHtmlDocumentButton.Image = global::ZalleRo.Properties.Resources.open_document2;
            this.openHtmlDocumentButton.Location = new System.Drawing.Point(404, 39);
            this.openHtmlDocumentButton.Name = "openHtmlDocumentButton";
            this.openHtmlDocumentButton.Size = new System.Drawing.Size(50, 50);
            this.openHtmlDocumentButton.TabIndex = 5;
            this.openHtmlDocumentButton.UseVisualStyleBackColor = true;
            this.openHtmlDocumentButton.Click += new System.EventHandler(this.openHtmlDocumentButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.Image = global::ZalleRo.Properties.Resources.close_red;
            this.closeButton.Location = new System.Drawing.Point(460, 39);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(50, 50);
            this.closeButton.TabIndex = 2;
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // printButton
            // 
            this.printButton.FlatAppearance.BorderSize = 0;
            this.printButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.printButton.Image = global::ZalleRo.Properties.Resources.printer_32;
            this.printButton.Location = new System.Drawing.Point(508, 39);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(50, 50);
            this.printButton.TabIndex = 1;
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.label2.Location = new System.Drawing.Point(23, 643);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(343, 19);
            this.label2.TabIndex = 7;
            this.label2.Text = " הופק ע\"י מערכת Ci3 - חברה לדוגמה";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.linkLabel1.Location = new System.Drawing.Point(159, 671);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(130, 16);
            this.linkLabel1.TabIndex = 8;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "www.vendor.example";
            // 
            // FinalReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 701);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.openHtmlDocumentButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.title);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.webBrowser);
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FinalReportForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.Text = "טופס הפקדה";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.Button printButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label title;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button openHtmlDocumentButton;
        private System.Windows.Forms.PrintDialog PrintDialog1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
