/*
 * Shows a grid of SFTP settings rows, lets the user remove or duplicate checked rows, and reports
 * through eFormExitCode how the dialog ended. On Load the form builds a fixed XML path and fills
 * an SftpDataSet from that file when it exists, or starts an empty one. It then binds the set to
 * the grid. The delete and duplicate buttons each build a fresh SftpDataSet and rebind the grid,
 * so m_sftpDataSet always holds the rows btnActivate saves. The Back, Skip and Exit buttons only
 * record an exit code, show a message, play a warning sound and close. Load must run before the
 * row buttons or btnActivate, since they dereference m_sftpDataSet.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using RenbeNor.Consts;
using RenbeNor.Utils.DebugViewer;

namespace RenbeNor
{
    public partial class frmSftp : Form
    {
        /// <summary>
        /// Set in frmSftp_Load and replaced whole by the delete and duplicate handlers; the grid's
        /// DataSource is kept pointing at the same object.
        /// </summary>
        private SftpDataSet m_sftpDataSet;
        /// <summary>
        /// Built once in frmSftp_Load; it is passed to SftpDataSet only when the file already
        /// exists, otherwise it is just shown in tbxLocation.
        /// </summary>
        private string m_fullPath2Sftp;
        /// <summary>
        /// Stays Unknown if the form is closed through the title bar before any button sets it,
        /// because frmSftp_FormClosing assigns nothing.
        /// </summary>
        private FormExitCodes m_eFormExitCode = FormExitCodes.Unknown;
        /// <summary>
        /// Read-only to callers, meant to be checked after the form has closed to learn which
        /// button ended it.
        /// </summary>
        public FormExitCodes eFormExitCode { get { return m_eFormExitCode; } }

        public frmSftp()
        {
            // Only builds controls and wires handlers; no data exists until the Load event runs.
            InitializeComponent();
        }
        //------------------------------------------------------
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                const string FUNC_SIGN = "btnBack_Click";
                const string DEBUG_STR1 = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, DEBUG_STR1);

                // The exit code is set before the message and sound, so it is already Back if a
                // later step throws.
                m_eFormExitCode = FormExitCodes.Back;
                GUI_SetUserMsg("פעולה בוטלה...", Color.Black, Color.LightSalmon);
                Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Warning);

                const string DEBUG_STR2 = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, DEBUG_STR2);
                // Close runs last; the message set above is shown only for the moment before the
                // form goes away.
                Close();
            }
            catch (Exception exp)
            {
                // Any exception from logging, the message, the sound or Close lands here, resets
                // the exit code to Unknown and is only logged, not rethrown.
                m_eFormExitCode = FormExitCodes.Unknown;
                string strErr = "Fatal Error..." + exp.Message;
                const string FUNC_SIGN = "btnBack_Click";
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, strErr);
            }

        }

        /// <summary>
        /// No try block here, unlike the other buttons, and no message or sound; the outcome is
        /// only in the exit code.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            m_eFormExitCode = FormExitCodes.Accept;
            // A true result from saveNewConfiguration keeps the code Accept; false turns it into
            // Unknown.
            if (m_sftpDataSet.saveNewConfiguration())
            {
                m_eFormExitCode = FormExitCodes.Accept;
            }
            else
            {
                m_eFormExitCode = FormExitCodes.Unknown;
            }
            // The form closes whether the save succeeded or not, so callers must check
            // eFormExitCode.
            this.Close();
        }
        /// <summary>
        /// Used by the exit-style buttons to paint lblMsg; the label starts red with a prompt from
        /// the designer.
        /// </summary>
        private void GUI_SetUserMsg(String strText, Color eForeColor, Color eBackColor)
        {
            try
            {
                const string FUNC_SIGN = "GUI_SetUserMsg";
                const string DEBUG_STR1 = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, DEBUG_STR1);
                this.lblMsg.ForeColor = eForeColor;
                this.lblMsg.BackColor = eBackColor;
                this.lblMsg.Text = strText;
                const string DEBUG_STR2 = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, DEBUG_STR2);
            }
            catch (Exception exp)
            {
                string strErr = "Fatal Error..." + exp.Message;
                const string FUNC_SIGN = "GUI_SetUserMsg";
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, strErr);
            }
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            try
            {
                const string FUNC_SIGN = "btnSkip_Click";
                const string DEBUG_STR1 = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, DEBUG_STR1);

                // Skip differs from Back only in its exit code and the red rather than
                // light-salmon message background.
                m_eFormExitCode = FormExitCodes.Skip;
                GUI_SetUserMsg("פעולה בוטלה...", Color.Black, Color.Red);
                Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Warning);

                const string DEBUG_STR2 = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, DEBUG_STR2);
                Close();
            }
            catch (Exception exp)
            {
                m_eFormExitCode = FormExitCodes.Unknown;
                string strErr = "Fatal Error..." + exp.Message;
                const string FUNC_SIGN = "btnSkip_Click";
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, strErr);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                const string FUNC_SIGN = "btnCancel_Click";
                const string DEBUG_STR1 = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, DEBUG_STR1);

                // The designer also gives btnCancel DialogResult.Cancel, so a modal caller sees
                // Cancel as well as Abort.
                m_eFormExitCode = FormExitCodes.Abort;
                GUI_SetUserMsg("פעולה בוטלה...", Color.Black, Color.Red);
                Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Warning);

                const string DEBUG_STR2 = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, DEBUG_STR2);
                Close();
            }
            catch (Exception exp)
            {
                m_eFormExitCode = FormExitCodes.Unknown;
                string strErr = "Fatal Error..." + exp.Message;
                const string FUNC_SIGN = "btnCancel_Click";
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.GetType().Name, FUNC_SIGN, strErr);
            }
        }

        /// <summary>
        /// The settings file path is fixed, for example "C:\Program
        /// Files\CallaVio\PRIRENIX\Default_sftp.xml". %ProgramFiles% is expanded for the running
        /// process, so a 32-bit process on 64-bit Windows gets the x86 folder. The path is shown
        /// even when the file does not exist yet.
        /// </summary>
        private void frmSftp_Load(object sender, EventArgs e)
        {
            //init api
            ZalleRo.ZalleRoAPI.initApiIgnoreOtherCopies();

            //figure out where to put the xml
            m_fullPath2Sftp = string.Format("{0}{1}CallaVio{2}PRIRENIX{3}Default_sftp.xml",
                Environment.ExpandEnvironmentVariables("%ProgramFiles%"),
                System.IO.Path.DirectorySeparatorChar,
                System.IO.Path.DirectorySeparatorChar,
                System.IO.Path.DirectorySeparatorChar);

            //update textbox
            tbxLocation.Text = m_fullPath2Sftp;

            //update the dataset
            if (System.IO.File.Exists(m_fullPath2Sftp))
            {
                // The file path is handed to the dataset, which fills its rows from the existing
                // XML.
                m_sftpDataSet = new SftpDataSet(m_fullPath2Sftp);
            }
            else
            {
                // Without a file the grid starts from an empty SftpDataSet; its InputFileName is
                // not set here.
                m_sftpDataSet = new SftpDataSet();
            }
            //update the datagridview with the dataset
            sftpDataGridView.DataSource = m_sftpDataSet;

            //change headers
            sftpDataGridView.Columns[0].HeaderText = "";
        }

        private void sftpDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Nothing runs on close, so the exit code is whatever the last button handler left.
        /// </summary>
        private void frmSftp_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }

        /// <summary>
        /// Asks first and does nothing on No; Yes is the default button.
        /// </summary>
        private void deleteSftpRowButton_Click(object sender, EventArgs e)
        {
            DialogResult ans = MessageBox.Show("האם למחוק שורות נבחרות?", "הגדרות SFTP", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, (MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading));
            if (ans == DialogResult.Yes)
            {
                //create a new dataset and copy only unchecked rows into it
                SftpDataSet newSftpDataSet = new SftpDataSet();
                newSftpDataSet.InputFileName = m_sftpDataSet.InputFileName;
                newSftpDataSet.ftpConfiguration = m_sftpDataSet.ftpConfiguration;
                // Each kept row is copied in its original order, so the grid order survives the
                // rebuild.
                foreach (DataRow _row in m_sftpDataSet.Rows)
                {
                    // The cast needs every row's chkBxSelect to hold a bool; a DBNull there throws
                    // InvalidCastException, which this handler does not catch.
                    if ((bool)_row["chkBxSelect"] == false)  // keep unchecked rows
                    {
                        newSftpDataSet.copyRow(_row);
                    }
                }
                //if number of rows is different, replace the old dataset with the new one.
                if (newSftpDataSet.Rows.Count != m_sftpDataSet.Rows.Count)
                {
                    //update the dataset
                    m_sftpDataSet = newSftpDataSet;
                    //update the datagridview with the dataset
                    sftpDataGridView.DataSource = m_sftpDataSet;
                }
            }
        }

        /// <summary>
        /// Works without a confirmation prompt; for example, 4 rows with the 2nd checked become 5
        /// rows, the copy placed right after its source.
        /// </summary>
        private void multiSftpRowButton_Click(object sender, EventArgs e)
        {
            //create a new dataset and copy all rows into it, duplicate checked rows
            SftpDataSet newSftpDataSet = new SftpDataSet();
            newSftpDataSet.InputFileName = m_sftpDataSet.InputFileName;
            newSftpDataSet.ftpConfiguration = m_sftpDataSet.ftpConfiguration;
            // Same order-preserving copy as in deleteSftpRowButton_Click, with the same bool
            // requirement on chkBxSelect.
            foreach (DataRow _row in m_sftpDataSet.Rows)
            {
                //copy every row into new dataset
                newSftpDataSet.copyRow(_row);
                // Each checked row is copied once more; with nothing checked the counts match and
                // the old dataset and binding stay as they were.
                if ((bool)_row["chkBxSelect"] == true)
                {
                    //copy checked rows into new dataset (again)
                    newSftpDataSet.copyRow(_row);
                }
            }
            //if number of rows is different, replace the old dataset with the new one.
            if (newSftpDataSet.Rows.Count != m_sftpDataSet.Rows.Count)
            {
                //update the dataset
                m_sftpDataSet = newSftpDataSet;
                //update the datagridview with the dataset
                sftpDataGridView.DataSource = m_sftpDataSet;
            }
        }
 


    }
}
