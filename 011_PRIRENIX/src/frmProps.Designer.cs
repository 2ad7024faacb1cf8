using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRENIX
{
    public class frmProps : Form
    {
        public static readonly object m_lockGenAccess = new Object();

        private static String m_strText = "";

        private IContainer components;

        private System.Windows.Forms.Button btnClose;

        #region Properties

        public static String strText
        {
            get
            {
                return m_strText;
            }
            set
            {
                m_strText = value;
            }
        }
        #endregion

        #region Events

        #region Constructor

        public frmProps()
        {
            try
            {
                String strMethodBase = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmProps", "frmProps", strMethodBase);

                InitializeComponent();


                strMethodBase = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmProps", "frmProps", strMethodBase);
            }

            catch (Exception Ex)
            {
                String strMethodBase = "Fatal Error..." + Ex.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmProps", "frmProps", strMethodBase);
            }

        }
        #endregion

        #endregion

        #region Disposing

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager ResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(frmProps));

            this.btnClose   = new System.Windows.Forms.Button();

            SuspendLayout();

            this.btnClose.DialogResult  = DialogResult.Cancel;
            this.btnClose.Location      = new System.Drawing.Point(155, 220);
            this.btnClose.Name          = "btnClose";
            this.btnClose.Size          = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex      = 0;
            this.btnClose.Text          = "סגור";
            this.btnClose.UseVisualStyleBackColor = true;

            this.AcceptButton       = this.btnClose;
            this.ClientSize         = new System.Drawing.Size(384, 255);
            this.Controls.Add(this.btnClose);
            this.Icon               = (Icon)ResourceManager.GetObject("$this.Icon");
            this.Name               = "frmProps";
            this.StartPosition      = FormStartPosition.CenterScreen;
            this.Text               = "\"CI3GS\" Properties...";

            ResumeLayout(false);
        }



        #endregion
    }
}
