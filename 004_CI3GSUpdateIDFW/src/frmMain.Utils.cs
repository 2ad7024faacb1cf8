/*
 * Connects the form's events to the state machine. Loading the form starts tmrMain. Each tick,
 * every 1000 ms as set in the designer, stops the timer, blinks the activity label, runs SM_Main
 * and restarts the timer unless the state has reached Close. The button aborts the update while it
 * is running and exits the program once Close is reached, and closing the form starts CI3GS.exe
 * from the working directory again.
 */
using System;
using System.Windows.Forms;


namespace CI3GS_UpdateIDFW
{
    /// <summary>
    /// The frm main.
    /// </summary>
    partial class frmMain
    {
        /// <summary>
        /// The frm main_ load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Runs once, when the form is first shown; the first state machine pass comes one
            // timer interval later.
            try
            {
                // Init.
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);



                // Set Labels...
                lblUserMsg.Text = "התחלת תהליך עדכון קושחת הסורק...";

                // Start State Machine...
                tmrMain.Start();

                // Sounds...
                Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Success);



                // Termination.
                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                   this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
        }

        /// <summary>
        /// The frm main_ form closing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether after End, Abort or Exception, so CI3GS is started
            // again in every case where CI3GS.exe is found in the working directory.
            try
            {
                // Init.
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                // Re-Activate CI3GS main app...
                try
                {
                    lblUserMsg.Text = "מפעיל מחדש יישום \"CI3GS\"...";
                    lblUserMsg.Refresh();

                    // The UI thread is blocked for 3000 ms here. The Refresh call above is what
                    // puts the message on screen before the pause.
                    System.Threading.Thread.Sleep(3000);

                    strMsg = "Re-Activating \"CI3GS\".";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                        this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                    string strCurDir = System.IO.Directory.GetCurrentDirectory();
                    string strCI3GSAppNameFull = System.IO.Path.Combine(strCurDir, "CI3GS.exe");
                    bool bCI3GSAppExists = System.IO.File.Exists(strCI3GSAppNameFull);
                    // A missing CI3GS.exe is only logged as a warning; the form still closes.
                    if (bCI3GSAppExists) { System.Diagnostics.Process.Start(strCI3GSAppNameFull); }

                    if (bCI3GSAppExists)
                    {
                        strMsg = "Re-Activating \"CI3GS\" Done OK.";
                        Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                            this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                    }
                    else
                    {
                        strMsg = "Re-Activating \"CI3GS\" Failure...";
                        Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                            this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                    }
                }
                catch (Exception exp)
                {
                    strMsg = "Re-Activating \"CI3GS\" Fatal Failure..." + exp.Message;
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                        this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                }

                Utils.DebugViewer.DebugView.Dispose();

                // Sounds...
                Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.ExitApp);

                // Termination.
                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                   this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
        }

        /// <summary>
        /// The frm main_ form closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// The tmr main_ tick.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void tmrMain_Tick(object sender, EventArgs e)
        {
            // The timer stays stopped while the pass runs and is restarted at the end only if the
            // state has not reached Close, so ticking stops for good after Close.
            try
            {
                // Init.
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                tmrMain.Stop();



                // Activity-Timer...
                if (m_eStateMain == AppStates.Exception)
                { lblActivitySign.BackColor = (m_bActivitySignColor) ? System.Drawing.Color.DarkSalmon : System.Drawing.Color.Salmon; }
                else
                { lblActivitySign.BackColor = (m_bActivitySignColor) ? System.Drawing.Color.DarkSeaGreen : System.Drawing.Color.SeaGreen; }
                // Flipping the flag makes the next tick pick the other shade, so the label blinks
                // at the timer rate: SeaGreen and DarkSeaGreen normally, Salmon and DarkSalmon
                // while in Exception.
                m_bActivitySignColor = !m_bActivitySignColor;

                // State Machine...
                SM_Main();

                // Termination.
                if (m_eStateMain != AppStates.Close)
                {
                    tmrMain.Start();
                    strMsg = "Timer Restart.";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                        this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                }
                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
            catch (Exception exp)
            {
                // An exception from a pass is recorded as the Exception state, with its message
                // kept for the screen.
                m_eStateMain = AppStates.Exception;
                m_strLastErrorDesc = exp.Message;

                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
        }

        /// <summary>
        /// The btn close_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // The timer is stopped first so that no tick runs while the click is handled.
            try
            {
                // Init.
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                tmrMain.Stop();

                if (m_eStateMain == AppStates.Close)
                {
                    strMsg = "Closing Application...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                        this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                    // Application.Exit raises FormClosing, which is where CI3GS is started again.
                    System.Windows.Forms.Application.Exit();
                }
                else
                {
                    strMsg = "Aborting Update...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                        this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                    // Any state before Close, including a wait in progress, is replaced by Abort.
                    // The 1 ms interval makes the next tick come almost at once; that tick runs
                    // Abort and then Close in one pass and shows the abort message.
                    m_eStateMain = AppStates.Abort;
                    tmrMain.Interval = 1;
                    tmrMain.Start();
                }

                // Termination.
                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
        }
    }
}
