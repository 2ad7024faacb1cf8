/*
 * Dialog that shows device error text in a read-only multiline text box and document-handling
 * error text in a label below it. SetText_Dev and SetText_Doc replace the respective text and
 * repaint at once, and double-clicking the document section's title clears the document text. Each
 * method logs its start and end to the debug log and catches any exception, logging it instead of
 * letting it reach the caller.
 */
using System;
using System.Windows.Forms;


namespace PRIRENIX
{
    public partial class frmDevErrDesc : Form
    {
        /// <summary>
        /// Static, so one lock object is shared by every instance of the form.
        /// </summary>
        public static readonly object m_lockGenAccess = new object();

        /// <summary>
        /// Static backing store: a value set through strText is shared by all instances and remains
        /// after a form is closed.
        /// </summary>
        private static string m_strText = "";
        public static string strText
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

        /// <summary>
        /// If InitializeComponent throws, the error is logged and the form is returned with only
        /// the controls created up to that point.
        /// </summary>
        public frmDevErrDesc()
        {
            try
            {
                string strMsg;

                strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmDevErrDesc", "frmDevErrDesc", strMsg);

                InitializeComponent();

                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmDevErrDesc", "frmDevErrDesc", strMsg);
            }
            catch (Exception exp)
            {
                string strMsgX = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmDevErrDesc", "frmDevErrDesc", strMsgX);
            }
        }

        // ------------------------------------------------------------------------------------------------------

        public void SetText_Doc(string strText)
        {
            // Refresh repaints the label immediately rather than waiting for the next paint
            // message, so the text shows even while the caller keeps the UI thread busy. Like any
            // control access, this must run on the thread that owns the form.
            try
            {
                string strMsg;

                // The full text is written into the log line, so long or multi-line messages
                // appear verbatim in the debug output.
                strMsg = "Start(\"" + strText + "\").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmDevErrDesc", "SetText_Doc", strMsg);

                this.lblErrDescDoc.Text = strText;
                this.lblErrDescDoc.Refresh();

                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmDevErrDesc", "SetText_Doc", strMsg);
            }
            catch (Exception exp)
            {
                string strMsgX = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmDevErrDesc", "SetText_Doc", strMsgX);
            }
        }

        public void SetText_Dev(string strText)
        {
            // Same pattern as SetText_Doc, but it targets the scrollable text box, and its log
            // line leaves out the text itself.
            try
            {
                string strMsg;

                strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmDevErrDesc", "SetText_Dev", strMsg);

                this.tbxErrDesc.Text = strText;
                this.tbxErrDesc.Refresh();

                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmDevErrDesc", "SetText_Dev", strMsg);
            }
            catch (Exception exp)
            {
                string strMsgX = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmDevErrDesc", "SetText_Dev", strMsgX);
            }
        }

        private void lblErrDescDoc_Title_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                string strMsg;

                strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.Event, "frmDevErrDesc", "lblErrDescDoc_Title_DoubleClick", strMsg);


                // Only the document text is cleared; the device text box keeps its content.
                this.lblErrDescDoc.Text = "";
                this.lblErrDescDoc.Refresh();

                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.Event, "frmDevErrDesc", "lblErrDescDoc_Title_DoubleClick", strMsg);
            }
            catch (Exception exp)
            {
                string strMsgX = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.Event, "frmDevErrDesc", "lblErrDescDoc_Title_DoubleClick", strMsgX);
            }
        }
    } // public partial class frmDevErrDesc
} // namespace CI3GS
