/*
 * Designer half of the password dialog: it lays out the prompt, the hint labels, the password box
 * and the OK button. OK starts disabled until passwordInput_TextChanged sees at least six
 * characters containing a digit, an uppercase letter, a lowercase letter and another symbol. OK is
 * also the AcceptButton and returns DialogResult.OK, and okBtn_Click copies the text into Password
 * before closing.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using FreeImageAPI;

namespace ZalleRo
{
    partial class NewPasswordDlg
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewPasswordDlg));
            this.okBtn = new System.Windows.Forms.Button();
            this.passwordPrompt = new System.Windows.Forms.Label();
            this.passwordPropsLabel = new System.Windows.Forms.Label();
            this.passwordInput = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okBtn
            // 
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Enabled = false;
            this.okBtn.Location = new System.Drawing.Point(214, 160);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(112, 23);
            this.okBtn.TabIndex = 0;
            this.okBtn.Text = "הזן";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // passwordPrompt
            // 
            this.passwordPrompt.AutoSize = true;
            this.passwordPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.passwordPrompt.Location = new System.Drawing.Point(42, 21);
            this.passwordPrompt.Name = "passwordPrompt";
            this.passwordPrompt.Size = new System.Drawing.Size(184, 17);
            this.passwordPrompt.TabIndex = 1;
            this.passwordPrompt.Text = "הזן סיסמת SFTP עבור בנק";
            // 
            // passwordPropsLabel
            // 
            this.passwordPropsLabel.AutoSize = true;
            this.passwordPropsLabel.Location = new System.Drawing.Point(42, 47);
            this.passwordPropsLabel.Name = "passwordPropsLabel";
            this.passwordPropsLabel.Size = new System.Drawing.Size(223, 13);
            this.passwordPropsLabel.TabIndex = 2;
            this.passwordPropsLabel.Text = "סיסמה אמורה להיות באורך לפחות 6 תווים";
            // 
            // passwordInput
            // 
            this.passwordInput.CausesValidation = false;
            this.passwordInput.Location = new System.Drawing.Point(131, 103);
            this.passwordInput.Name = "passwordInput";
            this.passwordInput.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.passwordInput.Size = new System.Drawing.Size(267, 20);
            this.passwordInput.TabIndex = 3;
            this.passwordInput.TextChanged += new System.EventHandler(this.passwordInput_TextChanged);
            this.passwordInput.Validating += new System.ComponentModel.CancelEventHandler(this.textBox1_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(340, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "ולהכיל אותיות גדולות וקטנות באנגלית, ספרות וסימנים מיחודים";
            // 
            // NewPasswordDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 195);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.passwordInput);
            this.Controls.Add(this.passwordPropsLabel);
            this.Controls.Add(this.passwordPrompt);
            this.Controls.Add(this.okBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewPasswordDlg";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.Text = "הזן סיסמה";
            this.Load += new System.EventHandler(this.NewPasswordDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Label passwordPrompt;
        private System.Windows.Forms.Label passwordPropsLabel;
        private System.Windows.Forms.TextBox passwordInput;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Bank number from the constructor, appended to the prompt when the dialog loads.
        /// </summary>
        private int m_bankNumber;
    }
}
