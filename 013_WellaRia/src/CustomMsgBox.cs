/*
 * Shows a modal dialog with a caller-supplied message, caption and two button captions, and
 * reports whether the OK button was pressed. The static Show builds a fresh form, stores it in the
 * static MsgBox field and resets the static result to No before ShowDialog blocks. btnOK_Click
 * then sets result to Yes and closes that stored form, and Show reads result once the dialog
 * returns. Both fields are static and shared by every call, so Show must store the form before the
 * OK handler can run.
 */
using System;
using WellaRia.Utils.DebugViewer;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WellaRia
{
    /// <summary>
    /// Summary description for CustomMsgBox.
    /// </summary>
    public class CustomMsgBox : System.Windows.Forms.Form
    {
        public static readonly object m_lockGenAccess = new object();

        /// <summary>
        /// Customized MessageBox defined.
        /// </summary>
        private static CustomMsgBox MsgBox;

        /// <summary>
        /// This button will be returned on "Show" customized messagebox.
        /// </summary>
        private static DialogResult result = DialogResult.No;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlMsg;
        private System.Windows.Forms.Label lblMsg;

        /// <summary>
        /// Builds the controls; any exception from InitializeComponent is logged as an error here
        /// instead of reaching the caller.
        /// </summary>
        public CustomMsgBox()
        {
            try
            {
                string msg = "Start.";
                DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, ("CustomMsgBox" + ""), "CustomMsgBox", msg);

                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                msg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, ("CustomMsgBox" + ""), "CustomMsgBox", msg);
            }
            catch (Exception ex)
            {
                string msg = "Fatal Error..." + ex.Message;

                DebugView.Write(DebugView.MsgTypes.Error, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, ("CustomMsgBox" + ""), "CustomMsgBox", msg);
            }
        }

        /// <summary>
        /// Customized Message box.
        /// Use with the legal:
        /// if(CustomMsgBox.Show(). ....
        /// </summary>
        /// <param name="strText"></param>
        /// <param name="strCaption"></param>
        /// <returns></returns>
        public static DialogResult Show(string strText, string strCaption,
            string strBtnOK, string strBtnCancel)
        {
            try
            {
                string msg = "Start.";
                DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, ("CustomMsgBox" + ""), "Show", msg);

                // A new form is created on each call, and the OK handler closes the instance held
                // here, so this assignment must come before ShowDialog.
                MsgBox = new CustomMsgBox();

                // This reset is needed because result is static: without it, a Yes from an earlier
                // call would carry over when the user cancels or closes the window.
                result = DialogResult.No;

                MsgBox.Text = strCaption;

                MsgBox.lblMsg.Text = strText;
                MsgBox.btnOK.Text = strBtnOK;
                MsgBox.btnCancel.Text = strBtnCancel;

                // Blocks until the dialog closes, and its own return value is ignored. The answer
                // comes from result, which stays No after Cancel, Escape (btnCancel is the
                // CancelButton) or the title-bar close, and becomes Yes only if btnOK_Click ran.
                MsgBox.ShowDialog();

                msg = "End (res=" + result.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, ("CustomMsgBox" + ""), "Show", msg);

                return result;
            }
            catch (Exception ex)
            {
                string msg = "Fatal Error..." + ex.Message;

                DebugView.Write(DebugView.MsgTypes.Error, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, ("CustomMsgBox" + ""), "Show", msg);

                // A failure while building or showing the dialog is logged and reported as No, the
                // same as a refusal.
                return DialogResult.No;
            }
        }

        /// <summary>
        /// Runs for a click on OK or for Enter, since btnOK is the AcceptButton. btnOK has no
        /// DialogResult of its own, so the form closes only because this handler calls Close.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                string msg = "Start.";
                DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.Event, ("CustomMsgBox" + ""), "btnOK_Click", msg);

                result = DialogResult.Yes;
                // Closes the form stored by Show rather than the sender's own instance; the two
                // match because Show stores each form it opens.
                MsgBox.Close();

                msg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.Event, ("CustomMsgBox" + ""), "btnOK_Click", msg);
            }
            catch (Exception ex)
            {
                string msg = "Fatal Error..." + ex.Message;

                DebugView.Write(DebugView.MsgTypes.Error, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.Event, ("CustomMsgBox" + ""), "btnOK_Click", msg);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, while base.Dispose runs
            // in every case.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomMsgBox));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlMsg = new System.Windows.Forms.Panel();
            this.lblMsg = new System.Windows.Forms.Label();
            this.pnlMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnOK.Location = new System.Drawing.Point(220, 189);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 27);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "כן";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnCancel.Location = new System.Drawing.Point(33, 189);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "לא";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlMsg
            // 
            this.pnlMsg.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.pnlMsg.Controls.Add(this.lblMsg);
            this.pnlMsg.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMsg.Location = new System.Drawing.Point(0, 0);
            this.pnlMsg.Name = "pnlMsg";
            this.pnlMsg.Size = new System.Drawing.Size(341, 181);
            this.pnlMsg.TabIndex = 2;
            // 
            // lblMsg
            // 
            this.lblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMsg.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblMsg.Location = new System.Drawing.Point(0, 0);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(341, 181);
            this.lblMsg.TabIndex = 0;
            this.lblMsg.Text = "lblMsg";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CustomMsgBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(341, 221);
            this.Controls.Add(this.pnlMsg);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomMsgBox";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WellaRia";
            this.pnlMsg.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
