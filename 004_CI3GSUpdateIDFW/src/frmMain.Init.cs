/*
 * Builds the form. The constructor creates the controls, adds the assembly version to the window
 * title and then calls InitVars. InitVars sets up debug output and sounds, and puts the state
 * machine at Init with both wait counters at zero.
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
        /// Initializes a new instance of the <see cref="frmMain"/> class.
        /// </summary>
        public frmMain()
        {
            try
            {
                // Init.
                string strMsg = "Start.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, "frmMain(Constructor)", strMsg);

                // The controls must exist before this.Text is extended and before anything touches
                // the labels.
                this.InitializeComponent();



                // Update Header...
                m_strAppVersion = "V???";
                try
                {
                    // The inner try keeps a failed version lookup from stopping the constructor;
                    // in that case m_strAppVersion stays "V???".
                    m_strAppVersion = "V" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString();
                }
                catch
                { }
                if (m_strAppVersion.Length <= 2) { m_strAppVersion = System.Windows.Forms.Application.ProductVersion; }
                // A missing, very short or overlong text ends as "V???", so the title always gets
                // some version mark.
                if ((m_strAppVersion == null) || (m_strAppVersion.Length <= 2) || (m_strAppVersion.Length > c_wait_iTimerCountMax_IDFW))
                { m_strAppVersion = "V???"; }
                strMsg = "  [" + m_strAppVersion + "].";
                this.Text += strMsg;

                // Init Main State Machine...
                InitVars();        // שגרת-אתחול ראשונה...



                // Termination.
                strMsg = "End.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.MsgTypes.Info, CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, "frmMain(Constructor)", strMsg);
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.MsgTypes.Error, CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, "frmMain(Constructor)", strMsg);
            }
        }

        /// <summary>
        /// The init vars.
        /// </summary>
        void InitVars()
        {
            try
            {
                // Init.
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);


                // Init General Vars.
                Utils.DebugViewer.DebugView.bDebugEn = true;
                // Debug output is on at level 10, but file logging is off; strDebugFileLogName is
                // used only if file logging is turned on.
                Utils.DebugViewer.DebugView.iDebugLevel = (int)10;
                Utils.DebugViewer.DebugView.bDebugFileLogEn = false;
                Utils.DebugViewer.DebugView.strDebugFileLogName = @".\CI3GS_UpdateIDFW_Debug.log";
                Utils.Sounds.Sounds.bSoundsEn = true;

                // Init State Machine...
                m_eStateMain = AppStates.Init;
                // The counters start at 0. Each SM_SetNextState method that enters a wait state
                // resets its own counter again, so these values matter only before the first
                // transition.
                m_bActivitySignColor = false;
                m_wait_iTimerCount = 0;
                m_wait_iTimerCount_IDFW = 0;
                // This stays empty until SM_DoJob_bInit finds the updater;
                // SM_DoJob_Run_bIDFWUpdater fails while it is still empty.
                m_strIDealFwUpdateAppNameFull = string.Empty;


                // Termination.
                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
        }
    }
}
