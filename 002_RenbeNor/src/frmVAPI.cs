namespace RenbeNor
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using RenbeNor.Properties;
    using RenbeNor.Utils.DebugViewer;
    using RenbeNor.Utils.Sounds;
    using DV = RenbeNor.Utils.DebugViewer.DebugView;
    // frmVAPIUtils.bExecuteBatch/bExecuteExe are this form's own two (static) helpers.
    using frmVAPIUtils = RenbeNor.frmVAPI;

    /// <summary>
    /// A fixed-size, right-to-left dialog with no minimize or maximize box, centred on screen;
    /// while a run is active its Activate, Location, Skip and Cancel buttons are disabled.
    /// </summary>
    public class frmVAPI : Form
    {
        /// <summary>
        /// Picks between the background-worker path (true) and running the installer on the UI
        /// thread inside btnActivate_Click (false); nothing in this class assigns it after
        /// construction, so the worker path is the one taken.
        /// </summary>
        private bool c_bASyncOperation = true;

        public static readonly object m_lockGenAccess = new object();

        /// <summary>
        /// Static, so a value set through bSoundsEn is shared by every instance of this form.
        /// </summary>
        private static bool m_bSoundsEn = false;

        /// <summary>
        /// Designer container that owns tmrMain; Dispose frees it together with the form.
        /// </summary>
        private IContainer components = null;
        private Button btnBack;
        private Button btnActivate;
        private Button btnSkip;
        private Button btnCancel;
        private GroupBox gbxLocation;
        private Button btnLocation;
        private TextBox tbxLocation;
        private Label lblMsg;
        /// <summary>
        /// Elapsed time of the current run, kept as a DateTime counted from tick zero so that
        /// ToString("mm:ss") can format it; GUI_SetActionState(true) resets it and each tmrMain
        /// tick adds one second.
        /// </summary>
        private DateTime m_datimeAction;
        /// <summary>
        /// Reset to Unknown by InitVars and by the catch blocks of the button handlers, so a
        /// handler that fails part-way does not leave Back, Skip or Abort behind.
        /// </summary>
        private FormExitCodes m_eFormExitCode = FormExitCodes.Unknown;
        /// <summary>
        /// Cleared by InitVars; the only code that sets it is the synchronous .exe branch of
        /// btnActivate_Click, after a zero exit code.
        /// </summary>
        private bool m_bBatchDoneOK;

        /// <summary>
        /// The installer location as bare name, folder and joined full path. InitVars(true) loads a
        /// built-in default; bSetClassLocationProps_Batch empties all three before checking a new
        /// path and refills them only when the path passes, so a rejected pick leaves them empty.
        /// </summary>
        private string m_batch_strFileNameOnly = "";
        private string m_batch_strFilePathOnly = "";
        private string m_batch_strFileNameFull = "";
        /// <summary>
        /// The loader animation and lblTime are visible by default from the designer; on load
        /// SetDlgView hides them through GUI_SetActionState(false), and only a run shows them
        /// again.
        /// </summary>
        private PictureBox pbxLoaderAnimation;
        private BackgroundWorker backgroundWorker_VAPI;
        private System.Windows.Forms.Timer tmrMain;
        private Label lblTime;

        public static bool bSoundsEn 
        {
            get { return m_bSoundsEn; }
            set { m_bSoundsEn = value; }
        }

        /// <summary>
        /// Set by the Back, Skip and Cancel buttons and by a successful install. It stays Unknown
        /// if the form is closed another way, for example from the title bar, also during or after
        /// a failed run.
        /// </summary>
        public FormExitCodes eFormExitCode
        {
            get
            {
                return m_eFormExitCode;
            }
        }

        public bool bBatchDoneOK
        {
            get
            {
                return m_bBatchDoneOK;
            }
        }

        /// <summary>
        /// Read-only views of the m_batch_* fields; all three read as empty strings after a
        /// rejected pick in btnLocation_Click.
        /// </summary>
        public string batch_strFileNameOnly
        {
            get
            {
                return m_batch_strFileNameOnly;
            }
        }

        public string batch_strFilePathOnly
        {
            get
            {
                return m_batch_strFilePathOnly;
            }
        }

        public string batch_strFileNameFull
        {
            get
            {
                return m_batch_strFileNameFull;
            }
        }

        /// <summary>
        /// Builds the controls, then loads the default installer location with InitVars(true). The
        /// Load handler later calls InitVars(false), which resets only the result flags, so this
        /// default survives until the user picks another file.
        /// </summary>
        public frmVAPI()
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "frmVAPI(constructor)", strMsg);

                InitializeComponent();

                InitVars(true);

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "frmVAPI(constructor)", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "frmVAPI(constructor)", strMsg);
            }
        }

        /// <summary>
        /// bFull chooses whether the three location fields are also reset to the built-in default;
        /// with false only the exit code and the done flag are cleared.
        /// </summary>
        void InitVars(bool bFull)
        {
            try
            {
                String strMsg = bFull ? "Start(Full)." : "Start(Partial).";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "InitVars", strMsg);

                m_eFormExitCode = FormExitCodes.Unknown;
                m_bBatchDoneOK = false;

                if (bFull)
                {
                    m_batch_strFileNameOnly = "SILSetup_CI3GS.bat";
                    m_batch_strFilePathOnly = "c:\\CI3GS_SetupPkg\\VAPI";
                    // Folder and name are joined through frmMain.strPathFix, the same call
                    // bSetClassLocationProps_Batch uses, so a default and a picked path are built
                    // alike.
                    m_batch_strFileNameFull = frmMain.strPathFix(m_batch_strFilePathOnly, true) + m_batch_strFileNameOnly;
                }

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "InitVars", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "InitVars", strMsg);
            }
        }

        /// <summary>
        /// Called once from the Load handler to bring the window forward, put the controls in their
        /// idle state and show the current path and the opening message.
        /// </summary>
        void SetDlgView()
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "SetDlgView", strMsg);

                // Switching TopMost on and then off, with short pauses and repaints between,
                // raises the dialog above other windows once without keeping it pinned there; the
                // two sleeps block the UI thread for about 200 ms.
                TopMost = true;	
                Thread.Sleep(100);
                Refresh();
                TopMost = false;
                Thread.Sleep(100);
                Refresh();

                // Idle state: action buttons enabled, animation and timer label hidden, timer
                // stopped.
                GUI_SetActionState(false);

                // Shows the default set by InitVars(true); btnActivate_Click later reads this text
                // box, not the fields, to decide what to run.
                tbxLocation.Text = m_batch_strFileNameFull;
                GUI_SetUserMsg("אנא וודא\\י שהסורק מנותק מהמחשב...", Color.Black, Color.LightSalmon);
                // Plays the success sound even though this is only the opening prompt.
                Sounds.bSound(Sounds.SoundTypes.Success);

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "SetDlgView", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "SetDlgView", strMsg);
            }
        }

        /// <summary>
        /// The only place the message label's text and colours change; callers pass LightSeaGreen
        /// for success, LightSalmon for warnings and errors, and LightSkyBlue for progress or a
        /// valid selection.
        /// </summary>
        void GUI_SetUserMsg(String strText, Color eForeColor, Color eBackColor)
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "GUI_SetUserMsg", strMsg);

                lblMsg.ForeColor = eForeColor;
                lblMsg.BackColor = eBackColor;
                lblMsg.Text = strText;

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "GUI_SetUserMsg", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "GUI_SetUserMsg", strMsg);
            }
        }

        /// <summary>
        /// true locks the dialog for a run and starts the elapsed-time display; false unlocks it
        /// and stops the display. Every run path pairs a true call with a false call, including the
        /// error paths in btnActivate_Click and RunWorkerCompleted.
        /// </summary>
        void GUI_SetActionState(bool bActionOn)
        {
            try
            {
                String strMsg = "Start(Action=" + bActionOn.ToString() + ").";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "GUI_SetActionState", strMsg);

                if (bActionOn)
                {
                    // The animation copies the label's current back colour so it sits on the same
                    // background; btnActivate_Click sets the blue progress message before calling
                    // this, so the animation turns blue too.
                    pbxLoaderAnimation.BackColor = lblMsg.BackColor;
                    pbxLoaderAnimation.Show();

                    // btnBack is not touched in either branch; InitializeComponent creates it
                    // disabled and nothing here enables it.
                    btnLocation.Enabled = false;
                    btnActivate.Enabled = false;
                    btnCancel.Enabled = false;
                    btnSkip.Enabled = false;

                    // Removing the control box takes away the title-bar close button while the
                    // installer is running.
                    ControlBox = false;

                    // new DateTime(0) formats as 00:00 under "mm:ss"; each one-second tick adds a
                    // second, so after 75 ticks the label reads 01:15.
                    m_datimeAction = new DateTime(0);
                    lblTime.Text = m_datimeAction.ToString("mm:ss");
                    lblTime.Visible = true;
                    tmrMain.Start();
                }
                else
                {
                    pbxLoaderAnimation.Hide();

                    btnLocation.Enabled = true;
                    btnActivate.Enabled = true;
                    btnCancel.Enabled = true;
                    btnSkip.Enabled = true;

                    ControlBox = true;

                    // Stopping the timer freezes m_datimeAction; the next run resets it to zero
                    // rather than continuing from here.
                    tmrMain.Stop();
                    lblTime.Visible = false;
                }

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "GUI_SetActionState", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "GUI_SetActionState", strMsg);
            }
        }


        /// <summary>
        /// Returns true when the script was found and started, whatever its exit code, and passes
        /// the exit code out through iExitCode, which stays 0 when no process ran. Callers need
        /// both: true with 0 is success, true with 3 is a script that ran and failed, false with 0
        /// is a missing folder, a missing file or a start failure.
        /// </summary>
        static Boolean bExecuteBatch(String strFilePath, String strFileNameOnly, ref Int32 iExitCode)
        {
            try
            {
                String strMsg = "Start (Path=\"" + strFilePath + "\" , Name=\"" + strFileNameOnly + "\")";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);

                Boolean bOK = true;
                iExitCode = 0;
                Int32 iExitCodeTmp = 0;

                // Both parts are trimmed before being joined with one backslash, so " C:\Setup "
                // and "run.bat " become C:\Setup\run.bat.
                strFilePath = strFilePath.Trim();
                strFileNameOnly = strFileNameOnly.Trim();

                String strFileNameFull = strFilePath + "\\" + strFileNameOnly;

                // The file test below runs only when the folder exists, so a missing folder logs
                // one error, not two.
                if (!Directory.Exists(strFilePath))
                {
                    bOK = false;
                    strMsg = "Directory not exist - \"" + strFilePath + "\"";
                    DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);
                }

                if (bOK && (!File.Exists(strFileNameFull)))
                {
                    bOK = false;
                    strMsg = "File not exist - \"" + strFileNameFull + "\"";
                    DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);
                }

                if (bOK)
                {
                    // The full path is quoted so that names with spaces reach cmd as one argument.
                    // /c makes cmd exit once the script ends, and cmd's exit code becomes the
                    // process exit code read below.
                    // Off Windows, cmd.exe is the stand-in beside this program (stubs/Cmd).
                    String strCmd = (Environment.OSVersion.Platform == PlatformID.Win32NT) ? "Cmd.exe" : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cmd.exe");
                    ProcessStartInfo cmdsi = new ProcessStartInfo(strCmd, "/c \"" + strFileNameFull + "\"");
                    cmdsi.CreateNoWindow = true;
                    cmdsi.UseShellExecute = false;
                    // The script runs with its own folder as current directory, so relative paths
                    // inside it resolve from there rather than from this program's folder.
                    cmdsi.WorkingDirectory = strFilePath;
                    cmdsi.RedirectStandardError = true;
                    cmdsi.RedirectStandardOutput = true;
                    try
                    {
                        strMsg = "Batch Start...";
                        DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);

                        Process cmdexe = Process.Start(cmdsi);
                        // Blocks the calling thread until the child exits; on the worker path that
                        // is a thread-pool thread, so the form keeps repainting and the timer
                        // keeps ticking meanwhile.
                        cmdexe.WaitForExit();
                        // Both redirected streams are read only after exit and replaced by
                        // "(none)" when empty, so the log always holds one output line and one
                        // error line.
                        string strOutput = cmdexe.StandardOutput.ReadToEnd();
                        if (string.IsNullOrEmpty(strOutput))
                        {
                            strOutput = "(none)";
                        }
                        string strError = cmdexe.StandardError.ReadToEnd();
                        if (string.IsNullOrEmpty(strError))
                        {
                            strError = "(none)";
                        }
                        iExitCodeTmp = cmdexe.ExitCode;
                        // A nonzero exit code lowers the log level to warning but leaves bOK true;
                        // only an exception while starting or reading the process sets bOK false.
                        DV.MsgTypes eMsgType = (iExitCodeTmp == 0) ? DV.MsgTypes.Info : DV.MsgTypes.Warning;
                        strMsg = "Batch End - ExitCode[" + iExitCodeTmp.ToString() + "].";
                        DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);
                        strMsg = "Batch Output: " + strOutput;
                        DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);
                        strMsg = "Batch Error: " + strError;
                        DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);
                        cmdexe.Close();
                    }
                    catch (Exception ex)
                    {
                        bOK = false;
                        strMsg = "Batch Running Error..." + ex.Message;
                        DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);
                    }
                }

                // Copied out on every path that gets here, so a failed folder or file check still
                // returns iExitCode 0.
                iExitCode = iExitCodeTmp;
                DV.MsgTypes eMsgTypeTB = bOK ? DV.MsgTypes.Info : DV.MsgTypes.Warning;
                strMsg = "End(";
                strMsg += bOK ? "OK" : "ERROR";
                strMsg += ")";
                strMsg += ", (ExitCode[" + iExitCode.ToString() + "])";
                strMsg += ".";
                DV.Write(eMsgTypeTB, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);

                return bOK;
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bExecuteBatch", strMsg);
                return false;
            }
        }

        /// <summary>
        /// Same checks, logging and return contract as bExecuteBatch, but starts the file itself
        /// with no arguments instead of going through cmd /c, so iExitCode is the program's own
        /// exit code.
        /// </summary>
        static Boolean bExecuteExe(String strFilePath, String strFileNameOnly, ref Int32 iExitCode)
        {
            try
            {
                String strMsg = "Start (Path=\"" + strFilePath + "\" , Name=\"" + strFileNameOnly + "\")";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);

                Boolean bOK = true;
                iExitCode = 0;
                Int32 iExitCodeTmp = 0;

                strFilePath = strFilePath.Trim();
                strFileNameOnly = strFileNameOnly.Trim();

                String strFileNameFull = strFilePath + "\\" + strFileNameOnly;

                if (!Directory.Exists(strFilePath))
                {
                    bOK = false;
                    strMsg = "Directory not exist - \"" + strFilePath + "\"";
                    DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);
                }

                if (bOK && (!File.Exists(strFileNameFull)))
                {
                    bOK = false;
                    strMsg = "File not exist - \"" + strFileNameFull + "\"";
                    DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);
                }

                if (bOK)
                {
                    // The program's folder is again the working directory, and it receives an
                    // empty command line.
                    ProcessStartInfo cmdsi = new ProcessStartInfo(strFileNameFull, "");
                    cmdsi.CreateNoWindow = true;
                    cmdsi.UseShellExecute = false;
                    cmdsi.WorkingDirectory = strFilePath;
                    cmdsi.RedirectStandardError = true;
                    cmdsi.RedirectStandardOutput = true;
                    try
                    {
                        strMsg = "Exe Start...";
                        DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);

                        Process cmdexe = Process.Start(cmdsi);
                        cmdexe.WaitForExit();
                        string strOutput = cmdexe.StandardOutput.ReadToEnd();
                        if (string.IsNullOrEmpty(strOutput))
                        {
                            strOutput = "(none)";
                        }
                        string strError = cmdexe.StandardError.ReadToEnd();
                        if (string.IsNullOrEmpty(strError))
                        {
                            strError = "(none)";
                        }
                        iExitCodeTmp = cmdexe.ExitCode;
                        DV.MsgTypes eMsgType = (iExitCodeTmp == 0) ? DV.MsgTypes.Info : DV.MsgTypes.Warning;
                        strMsg = "Exe End - ExitCode[" + iExitCodeTmp.ToString() + "].";
                        DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);
                        strMsg = "Exe Output: " + strOutput;
                        DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);
                        strMsg = "Exe Error: " + strError;
                        DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);
                        cmdexe.Close();
                    }
                    catch (Exception ex)
                    {
                        bOK = false;
                        strMsg = "Exe Running Error..." + ex.Message;
                        DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);
                    }
                }

                iExitCode = iExitCodeTmp;
                DV.MsgTypes eMsgTypeTB = bOK ? DV.MsgTypes.Info : DV.MsgTypes.Warning;
                strMsg = "End(";
                strMsg += bOK ? "OK" : "ERROR";
                strMsg += ")";
                strMsg += ", (ExitCode[" + iExitCode.ToString() + "])";
                strMsg += ".";
                DV.Write(eMsgTypeTB, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);

                return bOK;
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bExecuteExe", strMsg);
                return false;
            }
        }

        /// <summary>
        /// Splits a full path into file name, folder and lower-case extension, then confirms that
        /// the folder and the file both exist. The ref outputs are written only when every step
        /// passes; otherwise they keep what the caller passed in. Example: "C:\Setup\Run.BAT" gives
        /// name "Run.BAT", folder "C:\Setup" and extension ".bat".
        /// </summary>
        Boolean bGetLocationProps(String strLocation, ref String strFileName, ref String strFilePath, ref String strFileExt)
        {
            try
            {
                String str = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "bGetLocationProps", str);

                Boolean bOK = true;
                String strFileName_tmp = "";
                String strFilePath_tmp = "";
                String strFileExt_tmp = "";

                // A location made only of whitespace trims to "" and is rejected before any Path
                // call.
                strLocation = strLocation.Trim();
                if (strLocation == "")
                {
                    bOK = false;
                    str = "Empty Location string...";
                    DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI", "bGetLocationProps", str);
                }

                if (bOK)
                {
                    try
                    {
                        strFileName_tmp = System.IO.Path.GetFileName(strLocation);
                        // For a root such as "C:\" GetDirectoryName returns null, and
                        // Directory.Exists(null) returns false, so the folder test below rejects
                        // it instead of throwing.
                        strFilePath_tmp = System.IO.Path.GetDirectoryName(strLocation);
                        strFileExt_tmp = System.IO.Path.GetExtension(strFileName_tmp);
                        // Lower-casing here is what lets the caller compare against ".bat" and
                        // ".exe" alone.
                        strFileExt_tmp = strFileExt_tmp.ToLowerInvariant();
                    }
                    catch (Exception ex)
                    {
                        bOK = false;
                        str = "Location Props Error..." + ex.Message;
                        DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bGetLocationProps", str);
                    }
                }

                if (bOK)
                {
                    try
                    {
                        if (!System.IO.Directory.Exists(strFilePath_tmp))
                        {
                            bOK = false;
                            str = "Path not exist...";
                            DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bGetLocationProps", str);
                        }
                    }
                    catch (Exception ex)
                    {
                        bOK = false;
                        str = "Path Existance Error..." + ex.Message;
                        DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bGetLocationProps", str);
                    }
                }

                if (bOK)
                {
                    try
                    {
                        // Tested on the whole location string, so a path that names a folder
                        // rather than a file fails here even though its parent folder exists.
                        if (!System.IO.File.Exists(strLocation))
                        {
                            bOK = false;
                            str = "File not exist...";
                            DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bGetLocationProps", str);
                        }
                    }
                    catch (Exception ex)
                    {
                        bOK = false;
                        str = "File Existance Error..." + ex.Message;
                        DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bGetLocationProps", str);
                    }
                }

                DV.MsgTypes eMsgType = DV.MsgTypes.Info;
                if (bOK)
                {
                    strFileName = strFileName_tmp;
                    strFilePath = strFilePath_tmp;
                    strFileExt = strFileExt_tmp;

                    str = "End(OK)...Path=\"" + strFilePath_tmp + "\" , Name=\"" + strFileName_tmp + " , Ext=\"" + strFileExt_tmp + "\".";
                    eMsgType = DV.MsgTypes.Info;
                }
                else
                {
                    str = "End(ERROR)...";
                    eMsgType = DV.MsgTypes.Warning;
                }
                DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "bGetLocationProps", str);

                return bOK;
            }
            catch (Exception ex)
            {
                String str = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bGetLocationProps", str);
                return false;
            }
        }

        /// <summary>
        /// Checks a picked installer path and stores it in the m_batch_* fields only when it names
        /// an existing .bat or .exe file. The fields are emptied before the checks, so after a
        /// false return all three are "" and btnLocation_Click logs its failure with an empty name.
        /// </summary>
        public Boolean bSetClassLocationProps_Batch(String strLocation)
        {
            try
            {
                String str = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "bSetClassLocationProps_Config(2)", str);

                Boolean bOK = true;

                strLocation = strLocation.Trim();

                String strFileName_tmp = "";
                String strFilePath_tmp = "";
                String strFileExt_tmp = "";

                m_batch_strFileNameOnly = "";
                m_batch_strFilePathOnly = "";
                m_batch_strFileNameFull = "";

                bOK = bGetLocationProps(strLocation, ref strFileName_tmp, ref strFilePath_tmp, ref strFileExt_tmp);
                if (!bOK)
                {
                    str = "Location-Props extruction Failure...";
                    DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI", "bSetClassLocationProps_Config(2)", str);
                }

                if (bOK)
                {
                    strLocation = strLocation.Trim();
                    strFileName_tmp = strFileName_tmp.Trim();
                    strFilePath_tmp = strFilePath_tmp.Trim();
                    strFileExt_tmp = strFileExt_tmp.Trim();
                    // A file with no extension gets "" from GetExtension and is stopped here,
                    // before the extension test below.
                    if ((strLocation == "") ||
                        (strFileName_tmp == "") ||
                        (strFilePath_tmp == "") ||
                        (strFileExt_tmp == "")
                        )
                    {
                        bOK = false;
                        str = "Empty Location/File string...";
                        DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI", "bSetClassLocationProps_Config(2)", str);
                    }
                }

                // Only .bat and .exe pass; since bGetLocationProps already lower-cased the
                // extension, "SETUP.EXE" is accepted while "setup.cmd" is not.
                if (bOK && (strFileExt_tmp != ".bat") && (strFileExt_tmp != ".exe"))
                {
                    bOK = false;
                    str = "Wrong file extension (should be \"BAT\" or \"EXE\") ... " + strFileExt_tmp;
                    DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI", "bSetClassLocationProps_Config(2)", str);
                }

                DV.MsgTypes eMsgType = DV.MsgTypes.Info;
                if (bOK)
                {
                    m_batch_strFileNameOnly = strFileName_tmp;
                    m_batch_strFilePathOnly = strFilePath_tmp;
                    // Rebuilt through frmMain.strPathFix, the same way InitVars(true) builds the
                    // default full path.
                    m_batch_strFileNameFull = frmMain.strPathFix(strFilePath_tmp, true) + strFileName_tmp;

                    str = "End(OK)...Name=\""  + strFileName_tmp + "\" , Path=\"" + strFilePath_tmp + " , Ext=\"" + strFileExt_tmp + "\".";
                    eMsgType = DV.MsgTypes.Info;
                }
                else
                {
                    str = "End(ERROR)...";
                    eMsgType = DV.MsgTypes.Warning;
                }
                DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "bSetClassLocationProps_Config(2)", str);

                return bOK;
            }
            catch (Exception ex)
            {
                String str = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "bSetClassLocationProps_Config(2)", str);
                return false;
            }
        }

        /// <summary>
        /// Records Back, shows a warning-coloured message with the warning sound and closes the
        /// form.
        /// </summary>
        void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "btnBack_Click", strMsg);

                m_eFormExitCode = FormExitCodes.Back;

                GUI_SetUserMsg("פעולה בוטלה...", Color.Black, Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "btnBack_Click", strMsg);

                Close();
            }
            catch (Exception ex)
            {
                // A failure before Close resets the code, so the caller does not see Back for a
                // form that stayed open.
                m_eFormExitCode = FormExitCodes.Unknown;

                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "btnBack_Click", strMsg);
            }
        }

        /// <summary>
        /// Reads the path from the text box, splits it into folder, name and extension, and starts
        /// the install. On the worker path it only starts backgroundWorker_VAPI and returns at
        /// once; the user message, sound and Accept code come later from RunWorkerCompleted. On the
        /// synchronous path it runs the installer here, blocking the UI thread until the process
        /// exits.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "btnActivate_Click", strMsg);

                // Set before GUI_SetActionState(true) so the loader animation takes this blue back
                // colour.
                GUI_SetUserMsg("מתקין ממשק לסורק, התהליך יכול לארוך מספר דקות, אנא המתן...", Color.Black, Color.LightSkyBlue);

                Boolean bOk = true;
                Int32 iExitCode = 0;

                String strFileNameFull = tbxLocation.Text;
                String strFilePath = "";
                String strFileNameOnly = "";
                String strFileExt = "";
                String strMsgUsr = "...";

                try
                {
                    // No existence check is made here; a file that has vanished since it was
                    // picked is caught later by bExecuteBatch or bExecuteExe, which return false
                    // with exit code 0.
                    strFilePath = System.IO.Path.GetDirectoryName(strFileNameFull);
                    strFileNameOnly = System.IO.Path.GetFileName(strFileNameFull);
                    strFileExt = System.IO.Path.GetExtension(strFileNameFull);
                    strFileExt = strFileExt.ToLowerInvariant();
                }
                catch (Exception ex)
                {
                    bOk = false;
                    String strMsgTmp = "FileName Props Error..." + ex.Message;
                    DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "btnActivate_Click", strMsgTmp);
                    GUI_SetUserMsg("טעות בשם קובץ...", Color.Black, Color.LightSalmon);
                    strMsgUsr = "";
                }

                if (bOk && c_bASyncOperation)
                {
                    GUI_SetActionState(true);

                    try
                    {
                        // The worker gets extension, folder and file name in this fixed order, and
                        // DoWork reads them back by index 0, 1 and 2, so the two orders must stay
                        // the same.
                        System.Collections.Generic.List<object> lstArguments = new System.Collections.Generic.List<object>();
                        lstArguments.Add(strFileExt);
                        lstArguments.Add(strFilePath);
                        lstArguments.Add(strFileNameOnly);

                        // RunWorkerAsync throws if the worker is still busy;
                        // GUI_SetActionState(true) just disabled btnActivate, which keeps a second
                        // click from reaching this call.
                        backgroundWorker_VAPI.RunWorkerAsync(lstArguments);
                        strMsg = "Thread(VAPI) Activated...";
                        DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "btnActivate_Click", strMsg);
                    }
                    catch (Exception ex)
                    {
                        bOk = false;
                        strMsg = "Thread(VAPI) activation Error..." + ex.Message;
                        DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "btnActivate_Click", strMsg);
                        // Returns the controls to idle so the user can pick another file or try
                        // again.
                        GUI_SetActionState(false);

                        GUI_SetUserMsg("טעות בהפעלת משימת התקנה ברקע...", Color.Black, Color.LightSalmon);
                        strMsgUsr = "";
                    }
                }

                if (bOk && (!c_bASyncOperation))
                {
                    GUI_SetActionState(true);

                    // The extension was lower-cased above, so "RUN.BAT" takes this branch as well.
                    if (strFileExt == ".bat")
                    {
                        bOk = bExecuteBatch(strFilePath, strFileNameOnly, ref iExitCode);
                        strMsg = bOk ? ".BAT Activated [OK]." : ".BAT Activated [ERROR]...";
                        DV.MsgTypes eMsgType = (bOk) ? DV.MsgTypes.Info : DV.MsgTypes.Warning;
                        DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "btnActivate_Click", strMsg);

                        if (bOk)
                        {
                            if (iExitCode == 0)
                            {
                                strMsgUsr = "ההתקנה בוצעה בהצלחה.";
                            }
                            else
                            {
                                strMsgUsr = "שגיאה במהלך ההתקנה... " + iExitCode.ToString();
                            }
                        }
                        else
                        {
                            strMsgUsr = "שגיאה בהפעלת ההתקנה...";
                        }
                    }
                    else if (strFileExt == ".exe")
                    {
                        bOk = bExecuteExe(strFilePath, strFileNameOnly, ref iExitCode);
                        if (bOk && (iExitCode == 0))
                        {
                            m_bBatchDoneOK = true;
                        }
                        strMsg = bOk ? ".EXE Activated [OK]." : ".EXE Activated [ERROR]...";
                        DV.MsgTypes eMsgType = (bOk) ? DV.MsgTypes.Info : DV.MsgTypes.Warning;
                        DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI", "btnActivate_Click", strMsg);

                        if (bOk)
                        {
                            if (iExitCode == 0)
                            {
                                strMsgUsr = "ההתקנה בוצעה בהצלחה.";
                            }
                            else
                            {
                                strMsgUsr = "שגיאה במהלך ההתקנה... " + iExitCode.ToString();
                            }
                        }
                        else
                        {
                            strMsgUsr = "שגיאה בהפעלת ההתקנה...";
                        }
                    }
                    else
                    {
                        bOk = false;
                        strMsg = "UnSupported File-Type...";
                        DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI", "btnActivate_Click", strMsg);
                        strMsgUsr = "קובץ התקנה מסוג לא מתאים..." + strFileExt;
                    }

                    GUI_SetActionState(false);
                }

                // Synchronous path only; in worker mode the outcome is shown by RunWorkerCompleted
                // instead.
                if (!c_bASyncOperation)
                {
                    if (bOk && (iExitCode == 0))
                    {
                        GUI_SetUserMsg(strMsgUsr, Color.Black, Color.LightSeaGreen);
                        Sounds.bSound(Sounds.SoundTypes.Success);
                    }
                    else
                    {
                        GUI_SetUserMsg(strMsgUsr, Color.Black, Color.LightSalmon);
                        Sounds.bSound(Sounds.SoundTypes.Warning);
                    }
                }

                DV.MsgTypes eMsgTypeTB;
                // In async mode this is reached right after the worker starts, with bOk true and
                // iExitCode still 0. A successful start alone therefore logs End(OK/ASync) but
                // does not set Accept; the run's outcome arrives later in RunWorkerCompleted.
                if (bOk && (iExitCode == 0))
                {
                    strMsg = c_bASyncOperation ? ("End(OK/ASync).") : ("End(OK/Sync).");
                    eMsgTypeTB = DV.MsgTypes.Info;
                    if (!c_bASyncOperation)
                    {
                        m_eFormExitCode = FormExitCodes.Accept;
                    }
                }
                else
                {
                    strMsg = c_bASyncOperation ? ("End(ERROR/ASync)...") : ("End(ERROR/Sync)...");
                    strMsg += "Activation=" + bOk.ToString() + " , ExitCode[" + iExitCode.ToString() + "].";
                    eMsgTypeTB = DV.MsgTypes.Warning;
                }
                DV.Write(eMsgTypeTB, DV.MsgSubTypes.None, "frmVAPI", "btnActivate_Click", strMsg);
            }
            catch (Exception ex)
            {
                // An unexpected error clears any exit code, returns the controls to idle and shows
                // a general warning so the dialog stays usable.
                m_eFormExitCode = FormExitCodes.Unknown;

                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "btnActivate_Click", strMsg);
                GUI_SetActionState(false);
                GUI_SetUserMsg("טעות כללית...", Color.Black, Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);
            }
        }

        /// <summary>
        /// Records Skip, shows a warning-coloured message with the warning sound and closes the
        /// form; the button is disabled during a run, so no installer is left behind.
        /// </summary>
        void btnSkip_Click(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "btnSkip_Click", strMsg);

                m_eFormExitCode = FormExitCodes.Skip;

                GUI_SetUserMsg("פעולה בוטלה...", Color.Black, Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "btnSkip_Click", strMsg);

                Close();
            }
            catch (Exception ex)
            {
                // Falls back to Unknown so a failed Skip is not reported to the caller as a skip.
                m_eFormExitCode = FormExitCodes.Unknown;

                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "btnSkip_Click", strMsg);
            }
        }

        /// <summary>
        /// btnCancel is also the form's CancelButton and carries DialogResult.Cancel, so pressing
        /// Escape performs this click and records Abort as well.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "btnCancel_Click", strMsg);

                m_eFormExitCode = FormExitCodes.Abort;

                GUI_SetUserMsg("פעולה בוטלה...", Color.Black, Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "btnCancel_Click", strMsg);

                Close();
            }
            catch (Exception ex)
            {
                // Falls back to Unknown so a failed Cancel does not report Abort.
                m_eFormExitCode = FormExitCodes.Unknown;

                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "btnCancel_Click", strMsg);
            }
        }

        /// <summary>
        /// InitVars(false) clears the result flags but keeps the path chosen in the constructor,
        /// then SetDlgView puts that path in the text box and the controls in their idle state.
        /// </summary>
        void frmVAPI_Load(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "frmVAPI_Load", strMsg);

                InitVars(false);

                SetDlgView();

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "frmVAPI_Load", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "frmVAPI_Load", strMsg);
            }
        }

        /// <summary>
        /// Opens a file dialog that starts in the last used folder, else in a fixed subfolder of
        /// the path frmMain.strGetFolderPath gives for ProgramFiles, else in the dialog's own
        /// default when neither exists. A cancelled dialog changes nothing. An accepted one writes
        /// the path into the text box before checking it, so a rejected file stays in the box while
        /// the m_batch_* fields are emptied.
        /// </summary>
        void btnLocation_Click(object sender, EventArgs e)
        {
            try
            {
                String str = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "btnLocation_Click", str);

                String strInitDir = "";
                String strInitDir1 = frmMain.strGetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\CallaVio\\CI3GS";
                String strBitUsr = "...";
                Color eBackColor = Color.LightSkyBlue;
                m_batch_strFilePathOnly = m_batch_strFilePathOnly.Trim();
                try
                {
                    Boolean bSelected = false;
                    // An empty folder is skipped without calling Directory.Exists; a folder that
                    // no longer exists falls through to the second choice.
                    if (m_batch_strFilePathOnly.Length > 0)
                    {
                        if (Directory.Exists(m_batch_strFilePathOnly))
                        {
                            strInitDir = m_batch_strFilePathOnly;
                            bSelected = true;
                        }
                    }
                    if (!bSelected)
                    {
                        if (Directory.Exists(strInitDir1))
                        {
                            strInitDir = strInitDir1;
                            bSelected = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    str = "Last-Path-Used Failure..." + ex.Message;
                    DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI", "btnLocation_Click", str);
                }

                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                // "All files" lets any file be picked; bSetClassLocationProps_Batch then turns
                // away anything that is not .bat or .exe.
                openFileDialog1.Filter = "batch files (*.bat)|*.bat|exe files (*.exe)|*.exe|All files (*.*)|*.*";
                openFileDialog1.InitialDirectory = strInitDir;
                openFileDialog1.Title = "בחירת קובץ התקנת API לסורק";
                DV.MsgTypes eMsgTypeTB;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    tbxLocation.Text = openFileDialog1.FileName;
                    eMsgTypeTB = DV.MsgTypes.InfoEx;

                    Boolean bActivated = bSetClassLocationProps_Batch(tbxLocation.Text);
                    if (!bActivated)
                    {
                        str = "Setting Batch-Location Failure...";
                        DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI", "btnLocation_Click", str);
                    }

                    if (bActivated)
                    {
                        strBitUsr = m_batch_strFileNameOnly;
                        eBackColor = Color.LightSkyBlue;
                        str = "File Selected - " + m_batch_strFileNameFull;
                        eMsgTypeTB = DV.MsgTypes.InfoEx;
                    }
                    else
                    {
                        strBitUsr = "נבחר מיקום קובץ התקנה שגוי...";
                        eBackColor = Color.LightSalmon;
                        str = "File Selection Failure... - " + m_batch_strFileNameOnly;
                        eMsgTypeTB = DV.MsgTypes.Warning;
                    }
                    // Blue with the file name when the pick is accepted, salmon with an error
                    // message when it is not.
                    GUI_SetUserMsg(strBitUsr, Color.Black, eBackColor);

                    DV.Write(eMsgTypeTB, DV.MsgSubTypes.None, "frmVAPI", "btnLocation_Click", str);
                }

                str = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "btnLocation_Click", str);
            }
            catch (Exception ex)
            {
                String str = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "btnLocation_Click", str);
            }
        }

        /// <summary>
        /// Runs on the UI thread once every 1000 ms while a run is active. The "mm:ss" format has
        /// no hours, so after 3600 ticks the label wraps back to 00:00.
        /// </summary>
        private void tmrMain_Tick(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI", "tmrMain_Tick", strMsg);

                m_datimeAction = m_datimeAction.AddSeconds(1);
                lblTime.Text = m_datimeAction.ToString("mm:ss");

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI", "tmrMain_Tick", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI", "tmrMain_Tick", strMsg);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it must not touch any control; all UI updates wait for
        /// RunWorkerCompleted. It calls the static helpers bExecuteBatch and bExecuteExe, through
        /// the name frmVAPIUtils.
        /// </summary>
        private void backgroundWorker_VAPI_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "DoWork", strMsg);

                Boolean bOk = true;
                Int32 iExitCode = 0;

                String strFileExt = "";
                String strFilePath = "";
                String strFileNameOnly = "";

                try
                {
                    // e.Argument is the list built in btnActivate_Click; if it is not a
                    // List<object>, the as-cast gives null, indexing it throws, and the catch
                    // below turns that into bOk false.
                    System.Collections.Generic.List<object> lstArguments = e.Argument as System.Collections.Generic.List<object>;
                    strFileExt = (String)lstArguments[0];
                    strFileExt = strFileExt.Trim().ToLower();
                    strFilePath = (String)lstArguments[1];
                    // Folder and name are lower-cased as well as trimmed, so a pick of
                    // "C:\Setup\Run.BAT" reaches the helpers and the log as "c:\setup" and
                    // "run.bat".
                    strFilePath = strFilePath.Trim().ToLower();
                    strFileNameOnly = (String)lstArguments[2];
                    strFileNameOnly = strFileNameOnly.Trim().ToLower();

                    strMsg = "Input Arg[0]:FileType=" + strFileExt + " , Arg[1]:Path=" + strFilePath + " , Arg[2]:Name=" + strFileNameOnly;
                    DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "DoWork", strMsg);
                }
                catch (Exception ex)
                {
                    bOk = false;
                    strMsg = "Input Arguments Failure..." + ex.Message;
                    DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "DoWork", strMsg);
                }

                // An extension other than .bat or .exe yields bOk false with iExitCode 0, the same
                // pair a missing file produces.
                if (bOk)
                {
                    if (strFileExt == ".bat")
                    {
                        bOk = frmVAPIUtils.bExecuteBatch(strFilePath, strFileNameOnly, ref iExitCode);
                    }
                    else if (strFileExt == ".exe")
                    {
                        bOk = frmVAPIUtils.bExecuteExe(strFilePath, strFileNameOnly, ref iExitCode);
                    }
                    else
                    {
                        bOk = false;
                        strMsg = "Wrong File-Type..." + strFileExt;
                        DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "DoWork", strMsg);
                    }
                }

                try
                {
                    // Result is a two-item list: the success flag at index 0 and the exit code at
                    // index 1; RunWorkerCompleted reads them back by those indexes and casts them
                    // to Boolean and Int32.
                    System.Collections.Generic.List<object> lstArguments = new System.Collections.Generic.List<object>();
                    lstArguments.Add(bOk);
                    lstArguments.Add(iExitCode);
                    e.Result = lstArguments;

                    strMsg = "Result Argument were set OK...[0]:bOK=" + bOk.ToString() + " , [1]:iExitCode=" + iExitCode.ToString();
                    DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "DoWork", strMsg);
                }
                catch (Exception ex)
                {
                    bOk = false;
                    strMsg = "Result Arguments Failure..." + ex.Message;
                    DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "DoWork", strMsg);
                }

                strMsg = "End(";
                strMsg += bOk ? "OK" : "Error";
                strMsg += ")";
                strMsg += ", ExitCode " + iExitCode.ToString();
                DV.MsgTypes eMsgType = (bOk) ? DV.MsgTypes.Info : DV.MsgTypes.Warning;
                DV.Write(eMsgType, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "DoWork", strMsg);
            }
            catch (Exception ex)
            {
                // If this catch runs before e.Result was set, RunWorkerCompleted finds a null
                // result and reports it as a result that could not be read.
                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "DoWork", strMsg);
            }
        }

        /// <summary>
        /// Runs back on the UI thread, so it may update controls. It decodes the worker's result,
        /// unlocks the dialog, shows green with the success sound for success with exit code 0 and
        /// salmon with the warning sound for anything else, and on success sets Accept and closes
        /// the form. bArgsOk keeps an unreadable result apart from an installer that failed to
        /// start, so each gets its own message.
        /// </summary>
        private void backgroundWorker_VAPI_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "RunWorkerCompleted", strMsg);

                Boolean bOk = true;
                Boolean bArgsOk = true;
                Int32 iExitCode = 0;
                String strMsgUsr = "";

                try
                {
                    // Reading e.Result throws when DoWork itself threw; since DoWork catches
                    // everything, the usual failure is a null result, which the index turns into
                    // an exception handled below.
                    System.Collections.Generic.List<object> lstArguments = e.Result as System.Collections.Generic.List<object>;
                    bOk = (Boolean)lstArguments[0];
                    iExitCode = (Int32)lstArguments[1];

                    strMsg = "Input Arg[0]:bOK=" + bOk.ToString() + " , Arg[1]:iExitCode=" + iExitCode.ToString();
                    DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "RunWorkerCompleted", strMsg);
                }
                catch (Exception ex)
                {
                    bOk = false;
                    bArgsOk = false;
                    strMsg = "Input Arguments Failure..." + ex.Message;
                    DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "RunWorkerCompleted", strMsg);
                }

                // Three outcomes are told apart: started with 0, started with a nonzero code that
                // is shown to the user, and not started at all.
                if (bOk)
                {
                    if (iExitCode == 0)
                    {
                        strMsgUsr = "ההתקנה בוצעה בהצלחה.";
                    }
                    else
                    {
                        strMsgUsr = "שגיאה במהלך ההתקנה... " + iExitCode.ToString();
                    }
                }
                else
                {
                    strMsgUsr = bArgsOk ? "שגיאה בהפעלת ההתקנה..." : "שגיאה בחילוץ תשובת התקנה...";
                }

                // Unlocking comes before the message, so the animation is hidden and the timer
                // stopped whichever outcome follows.
                GUI_SetActionState(false);
                if (bOk && (iExitCode == 0))
                {
                    GUI_SetUserMsg(strMsgUsr, Color.Black, Color.LightSeaGreen);
                    Sounds.bSound(Sounds.SoundTypes.Success);
                }
                else
                {
                    GUI_SetUserMsg(strMsgUsr, Color.Black, Color.LightSalmon);
                    Sounds.bSound(Sounds.SoundTypes.Warning);
                }

                DV.MsgTypes eMsgTypeTB;
                if (bOk && (iExitCode == 0))
                {
                    strMsg = "End(OK).";
                    eMsgTypeTB = DV.MsgTypes.Info;
                    m_eFormExitCode = FormExitCodes.Accept;
                }
                else
                {
                    strMsg = "End(ERROR)...InputArgs=" + bArgsOk.ToString();
                    strMsg += " , Activation=" + bOk.ToString() + " , ExitCode[" + iExitCode.ToString() + "].";
                    eMsgTypeTB = DV.MsgTypes.Warning;
                }
                DV.Write(eMsgTypeTB, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "RunWorkerCompleted", strMsg);

                if (bOk && (iExitCode == 0))
                {
                    strMsg = "Closing \"VAPI\" (current) Form.";
                    DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "RunWorkerCompleted", strMsg);

                    // Closing only on success leaves a failure message on screen, where the user
                    // can pick another file, retry or leave with Skip or Cancel.
                    Close();
                }

                strMsg = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "RunWorkerCompleted", strMsg);
            }
            catch (Exception ex)
            {
                // Even after an unexpected error the controls are unlocked so the dialog does not
                // stay stuck in its running state.
                GUI_SetActionState(false);

                String strMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmVAPI.backgroundWorker_VAPI", "RunWorkerCompleted", strMsg);
            }
        }
        
        /// <summary>
        /// Disposes the container that InitializeComponent created and that tmrMain was added to,
        /// then lets the base form release itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires every event handler of the form; the
        /// worker's DoWork and RunWorkerCompleted, the timer tick and the Load handler are
        /// connected only here. tmrMain gets a 1000 ms interval, which tmrMain_Tick relies on when
        /// it adds exactly one second per tick. The form is right-to-left with mirrored layout,
        /// while the path box is set left-to-right so file paths read in their usual order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RenbeNor.frmVAPI));
            this.btnBack = new Button();
            this.btnActivate = new Button();
            this.btnSkip = new Button();
            this.btnCancel = new Button();
            this.gbxLocation = new GroupBox();
            this.tbxLocation = new TextBox();
            this.btnLocation = new Button();
            this.lblMsg = new Label();
            this.pbxLoaderAnimation = new PictureBox();
            this.backgroundWorker_VAPI = new BackgroundWorker();
            this.tmrMain = new System.Windows.Forms.Timer(this.components);
            this.lblTime = new Label();
            this.gbxLocation.SuspendLayout();
            ((ISupportInitialize)this.pbxLoaderAnimation).BeginInit();
            base.SuspendLayout();
            this.btnBack.Enabled = false;
            this.btnBack.Font = new Font("Arial", 18f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(177)));
            this.btnBack.Location = new Point(0, 369);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(120, 40);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "הקודם";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            this.btnActivate.Font = new Font("Arial", 18f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(177)));
            this.btnActivate.Location = new Point(154, 369);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new Size(120, 40);
            this.btnActivate.TabIndex = 1;
            this.btnActivate.Text = "ביצוע";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new EventHandler(this.btnActivate_Click);
            this.btnSkip.Font = new Font("Arial", 18f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(177)));
            this.btnSkip.Location = new Point(308, 369);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new Size(120, 40);
            this.btnSkip.TabIndex = 2;
            this.btnSkip.Text = "דילוג";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new EventHandler(this.btnSkip_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = new Font("Arial", 18f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(177)));
            this.btnCancel.Location = new Point(462, 369);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(120, 40);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "יציאה";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.gbxLocation.Controls.Add(this.tbxLocation);
            this.gbxLocation.Controls.Add(this.btnLocation);
            this.gbxLocation.Dock = DockStyle.Top;
            this.gbxLocation.Location = new Point(0, 0);
            this.gbxLocation.Name = "gbxLocation";
            this.gbxLocation.Size = new Size(584, 52);
            this.gbxLocation.TabIndex = 4;
            this.gbxLocation.TabStop = false;
            this.gbxLocation.Text = "מיקום התקנה";
            this.tbxLocation.Location = new Point(6, 21);
            this.tbxLocation.Name = "tbxLocation";
            this.tbxLocation.ReadOnly = true;
            this.tbxLocation.RightToLeft = RightToLeft.No;
            this.tbxLocation.Size = new Size(491, 20);
            this.tbxLocation.TabIndex = 2;
            this.btnLocation.Font = new Font("Arial", 14f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(177)));
            this.btnLocation.Location = new Point(503, 19);
            this.btnLocation.Name = "btnLocation";
            this.btnLocation.Size = new Size(75, 25);
            this.btnLocation.TabIndex = 1;
            this.btnLocation.Text = "בחר\\י";
            this.btnLocation.UseVisualStyleBackColor = true;
            this.btnLocation.Click += new EventHandler(this.btnLocation_Click);
            this.lblMsg.BackColor = Color.FromArgb(255, 192, 192);
            this.lblMsg.BorderStyle = BorderStyle.FixedSingle;
            this.lblMsg.Dock = DockStyle.Top;
            this.lblMsg.Font = new Font("Arial", 20f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(177)));
            this.lblMsg.Location = new Point(0, 52);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(584, 305);
            this.lblMsg.TabIndex = 5;
            this.lblMsg.Text = "...";
            this.lblMsg.TextAlign = ContentAlignment.MiddleCenter;
            this.pbxLoaderAnimation.Image = global::RenbeNor.Properties.Resources.gif_load_03;
            this.pbxLoaderAnimation.Location = new Point(250, 251);
            this.pbxLoaderAnimation.Name = "pbxLoaderAnimation";
            this.pbxLoaderAnimation.Size = new Size(80, 80);
            this.pbxLoaderAnimation.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pbxLoaderAnimation.TabIndex = 6;
            this.pbxLoaderAnimation.TabStop = false;
            this.backgroundWorker_VAPI.WorkerSupportsCancellation = true;
            this.backgroundWorker_VAPI.DoWork += new DoWorkEventHandler(this.backgroundWorker_VAPI_DoWork);
            this.backgroundWorker_VAPI.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_VAPI_RunWorkerCompleted);
            this.tmrMain.Interval = 1000;
            this.tmrMain.Tick += new EventHandler(this.tmrMain_Tick);
            this.lblTime.BackColor = Color.LightSkyBlue;
            this.lblTime.Font = new Font("Arial", 15f, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(177)));
            this.lblTime.ForeColor = SystemColors.HotTrack;
            this.lblTime.Location = new Point(250, 334);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(80, 21);
            this.lblTime.TabIndex = 7;
            this.lblTime.Text = "00:00";
            this.lblTime.TextAlign = ContentAlignment.MiddleCenter;
            this.AcceptButton = this.btnActivate;
            this.AutoScaleDimensions = new SizeF(6f, 14f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(584, 412);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.pbxLoaderAnimation);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.gbxLocation);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnBack);
            this.Font = new Font("Arial", 11f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(177)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVAPI";
            this.RightToLeft = RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "התקנת ממשק סורק (VX/IDeal-API)...";
            this.Load += new EventHandler(this.frmVAPI_Load);
            this.gbxLocation.ResumeLayout(false);
            this.gbxLocation.PerformLayout();
            ((ISupportInitialize)this.pbxLoaderAnimation).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
