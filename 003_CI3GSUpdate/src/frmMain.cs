/*
 * Runs a small self-updater whose progress is a timer-driven state machine: each timer tick calls
 * SM_Main, which runs the current state and can chain several states within one tick. A normal run
 * goes Init, then Wait, then Copy, then End, then Close. Init stops at Exception if another copy
 * of this program is running. Wait polls until the process "CI3GS" or "CI3GS.vshost" is gone or a
 * tick limit runs out. Copy recursively overwrites the working directory with the contents of its
 * "Update" subfolder. GUI_Set refreshes the label, colours and sound for each state, and closing
 * the form relaunches CI3GS.exe from the working directory.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using CI3GS_Update.Utils.DebugViewer;
using CI3GS_Update.Utils.Sounds;

namespace CI3GS_Update
{
    public partial class frmMain : Form
    {
        #region declarations
        public static readonly object m_lockGenAccess = new object();

        private const string CLASS_NAME = "frmMain";

        /// <summary>
        /// The bright and dark shade of each pair alternate on the activity label in tmrMain_Tick
        /// to make it blink; GUI_Set uses the failure pair for the Abort and Exception states.
        /// </summary>
        private readonly Color c_color_eSuccess = Color.SeaGreen;
        private readonly Color c_color_eSuccessDark = Color.DarkSeaGreen;

        private readonly Color c_color_eFailure = Color.Salmon;
        private readonly Color c_color_eFailureDark = Color.DarkSalmon;

        /// <summary>
        /// Upper limit on Wait-state polls; with the designer's 1000 ms timer interval this gives
        /// the main application roughly 20 seconds to exit.
        /// </summary>
        private const int c_wait_iTimerCountMax = 20;

        /// <summary>
        /// Backing field for the static bSoundsEn property below.
        /// </summary>
        private static bool m_bSoundsEn = false;

        /// <summary>
        /// Shown in brackets in the window title; the constructor fills it in.
        /// </summary>
        private string m_strAppVersion = "";
        /// <summary>
        /// Flips on every timer tick so the activity label switches between its two shades.
        /// </summary>
        private bool m_bActivitySignColor;

        /// <summary>
        /// Current state of SM_Main; tmrMain_Tick reads it to pick the blink colours and to decide
        /// whether to restart the timer.
        /// </summary>
        AppStates m_eStateMain;
        /// <summary>
        /// Text placed in brackets in the Exception message; each working state clears it first, so
        /// it only holds the cause of the latest failure.
        /// </summary>
        private string m_strLastErrorDesc = "";
        /// <summary>
        /// Number of Wait-state polls so far; Init resets it to 0 and each Wait pass adds one
        /// before comparing it with c_wait_iTimerCountMax.
        /// </summary>
        private int m_wait_iTimerCount;
        #endregion declarations

        #region configurations



        /// <summary>
        /// Accessing to the audio status (enable/disable).
        /// </summary>
        public static bool bSoundsEn
        {
            set
            {
                m_bSoundsEn = value;
            }
            get
            {
                return m_bSoundsEn;
            }
        }
        #endregion configurations

        #region initializations

        /// <summary>
        /// General Class Constructor
        /// </summary>
        public frmMain()
        {
            // Any exception is only logged, so the form is still created even if setup fails
            // partway.
            try
            {
                string strDebugInfo = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "frmMain(Constructor)", strDebugInfo);

                // Must run before Text is extended below, because it sets the base title
                // "CI3GS_Update".
                InitializeComponent();

                //set app version...
                m_strAppVersion = "V???";
                try
                {
                    // If Version is null the result is just "V" (length 1); the length test below
                    // then falls back to another source.
                    m_strAppVersion = "V" + Assembly.GetExecutingAssembly().GetName().Version?.ToString();
                }
                catch (Exception)
                {
                }

                if (m_strAppVersion.Length <= 2)
                {
                    // Application.ProductVersion is used as returned, with no "V" prefix added.
                    m_strAppVersion = Application.ProductVersion;
                }

                //Protection...
                if ((m_strAppVersion == null) || (m_strAppVersion.Length <= 2) || (m_strAppVersion.Length > 50))
                {
                    // Catches a null, empty or one- or two-character value and anything longer
                    // than 50 characters. A default "V???" (length 4) passes unchanged.
                    m_strAppVersion = "V???";
                }

                string strTmp = "  [" + m_strAppVersion + "].";
                Text += strTmp;

                // Sets m_eStateMain to Init, so the first timer tick starts the state machine at
                // the beginning.
                InitVars();

                strDebugInfo = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, CLASS_NAME, "frmMain(Constructor)", strDebugInfo);
            }
            catch (Exception err)
            {
                string strDebugInfoEx = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "frmMain(Constructor)", strDebugInfoEx);
            }
        }

        /// <summary>
        /// application are started/loaded - variables initializations.
        /// </summary>
        private void InitVars()
        {
            try
            {
                string strDebugInfo = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "InitVars", strDebugInfo);

                //Init Basic Debug-View & Sounds...
                DebugView.bDebugEn = true;
                // Logging stays in memory or the viewer only: file logging is switched off, and
                // the file name below is used only if it is turned on.
                DebugView.iDebugLevel = 10;
                DebugView.bDebugFileLogEn = false;
                // Relative path, so the log would land in the current working directory rather
                // than next to the executable.
                DebugView.strDebugFileLogName = ".\\CI3GS_Update_Debug.log";

                // Turns on the Sounds class that GUI_Set and the form events use for their cues.
                Sounds.bSoundsEn = true;

                // Sets the starting state and clears the blink flag and the Wait counter, so a
                // fresh run begins at the first step.
                m_eStateMain = AppStates.Init;

                m_bActivitySignColor = false;

                m_wait_iTimerCount = 0;

                strDebugInfo = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, CLASS_NAME, "InitVars", strDebugInfo);
            }
            catch (Exception err)
            {
                string strDebugInfoEx = "Fatal error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "InitVars", strDebugInfoEx);
            }
        }
        #endregion initializations

        #region general utilities

        /// <summary>
        /// Is Current Application Already Running...?
        /// </summary>
        /// <returns>YES/NO</returns>
        private static bool IsCurAppAlreadyRunning()
        {
            try
            {
                // Looks up processes that share this process's name; the current process is one of
                // them, so the count is at least 1 when the lookup works.
                int iProcessesCnt = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length;

                // More than one match means another instance is running; for example, a count of 2
                // returns true.
                var bRes = (iProcessesCnt > 1) ? true : false;

                string strDebugInfo = bRes ? "Program Already Exist..." + iProcessesCnt : "Program's 1st instance";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, CLASS_NAME, "IsCurAppAlreadyRunning", strDebugInfo);

                return bRes;
            }
            catch (Exception err)
            {
                string strDebugInfo = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "IsCurAppAlreadyRunning", strDebugInfo);

                // An error in the lookup counts as already running, so Init goes to the Exception
                // state instead of continuing.
                return true;
            }
        }

        /// <summary>
        /// Is Specific Application Already Running...?
        /// </summary>
        /// <param name="strProcessName">Specific application name, to check</param>
        /// <returns>YES/NO</returns>
        private static bool IsAppRunning(string strProcessName)
        {
            try
            {
                // Looks up by process name without the ".exe" extension. Zero matches means the
                // program is not running.
                int iProcessesCnt = Process.GetProcessesByName(strProcessName).Length;

                var bRes = (iProcessesCnt > 0) ? true : false;

                string strDebugInfo = "Program \"" + strProcessName + "\" is ";
                strDebugInfo += bRes ? "Running..." + iProcessesCnt : "NOT Running...";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, CLASS_NAME, "IsAppRunning(str)", strDebugInfo);

                return bRes;
            }
            catch (Exception err)
            {
                string strDebugInfo = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "IsAppRunning(str)", strDebugInfo);

                // On error it reports the program as running, so the Wait state keeps polling
                // until its tick limit instead of copying over possibly locked files.
                return true;
            }
        }

        /// <summary>
        /// Directory copy, recursively...
        /// </summary>
        /// <param name="DirName_strSrc">the Source directory</param>
        /// <param name="DirName_strDst">the Destination directory</param>
        /// <param name="bCopySubDirs">Copy Sub dir's? YES/NO</param>
        /// <param name="strbErrDesc">Last error description in case of ERROR.</param>
        /// <returns>True in case of success</returns>
        private static bool bDirectoryCopy(string DirName_strSrc, string DirName_strDst, bool bCopySubDirs, StringBuilder strbErrDesc)
        {
            try
            {
                string strDebugInfo = "Start. [Src=\"" + DirName_strSrc + "\"] , [Dst=\"" + DirName_strDst + "\"] , [CopySubDirs=" + bCopySubDirs.ToString() + "].";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);

                // Becomes false at the first failed check. Each later stage runs only while it is
                // still true, and a failed sub-directory does not stop the other sub-directories
                // from copying.
                bool bRet = true;

                // Recursive calls pass null, so only the top-level caller gets an error text back.
                var bErrDescRequested = (strbErrDesc != null) ? true : false;
                string strErrorDesc = "";

                // A missing source folder ends the copy before the destination is touched.
                if (!Directory.Exists(DirName_strSrc))
                {
                    bRet = false;
                    strErrorDesc = "ספריית מקור נעדרת...\n" + DirName_strSrc;

                    strDebugInfo = "Source-Directory missing \"" + DirName_strSrc + "\"...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);
                }

                if (bRet)
                {
                    // Creates the destination, including any missing parent folders, when it does
                    // not exist yet.
                    if (!Directory.Exists(DirName_strDst))
                    {
                        strDebugInfo = "Creating Dest-Dir \"" + DirName_strDst + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);

                        Directory.CreateDirectory(DirName_strDst);
                    }

                    // Checks again after creation so that a folder that still does not exist is
                    // reported instead of making every file copy throw.
                    if (!Directory.Exists(DirName_strDst))
                    {
                        bRet = false;
                        strErrorDesc = "ספריית יעד נעדרת...\n" + DirName_strDst;

                        strDebugInfo = "Destination-Directory missing \"" + DirName_strDst + "\"...";
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);
                    }
                }

                if (bRet)
                {
                    try
                    {
                        // Get the subdirectories for the specified directory.
                        var dir = new DirectoryInfo(DirName_strSrc);

                        // Both lists are read before any copying, so folders created in the
                        // destination during this call are never walked.
                        DirectoryInfo[] dirs = dir.GetDirectories();
                        FileInfo[] files = dir.GetFiles();

                        strDebugInfo = "Copying dir \"" + DirName_strSrc + "\" to \"" + DirName_strDst + "\"...";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);

                        // If the files exists, then copy it.
                        foreach (FileInfo file in files)
                        {
                            strDebugInfo = "Copying main-dir file - \"" + file.Name + "\"...";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);

                            string strGenDstFileName = Path.Combine(DirName_strDst, file.Name);
                            // The true argument overwrites existing files; this is how update
                            // files replace the installed ones.
                            file.CopyTo(strGenDstFileName, true);
                        }

                        if (bCopySubDirs)
                        {
                            strDebugInfo = "Copying Sub-Dirs \"" + DirName_strSrc + "\" to \"" + DirName_strDst + "\"...";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);

                            // If directories exists, then copy
                            foreach (DirectoryInfo subdir in dirs)
                            {
                                strDebugInfo = "Copying Sub-Dir - \"" + subdir.Name + "\"...";
                                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);

                                string gen_sat_DstPath = Path.Combine(DirName_strDst, subdir.Name);

                                // Recurses with the same bCopySubDirs flag so the whole tree is
                                // copied. The inner error text is dropped, so the outer message
                                // names only the failing sub-folder.
                                if (!bDirectoryCopy(subdir.FullName, gen_sat_DstPath, bCopySubDirs, null))
                                {
                                    bRet = false;
                                    strErrorDesc = "שגיאה בהעתקת תת-ספריה...\n" + subdir.Name;

                                    strDebugInfo = "Sub-Dir Copying Failure... \"" + subdir.Name + "\"";
                                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // A file or folder error stops the rest of this level's loop; files
                        // already copied stay in place.
                        bRet = false;
                        strErrorDesc = "שגיאה בתהליך ההעתקה...\n" + err.Message;
                        string strDebugInfoErr = "Fatal Error(Copy Process)..." + err.Message;
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfoErr);
                    }
                }

                strDebugInfo = (bRet) ? "End(OK)." : "End(ERROR)...";
                if (!bRet
                    && bErrDescRequested)
                {
                    // On failure the caller's builder is emptied and then filled with this call's
                    // message; on success it is left untouched.
                    if (strbErrDesc != null)
                    {
                        strbErrDesc.Remove(0, strbErrDesc.Length);

                        if (strErrorDesc.Length > 0)
                        {
                            strbErrDesc.Append(strErrorDesc);
                        }

                        strDebugInfo += strErrorDesc;
                    }
                }
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, CLASS_NAME, "bDirectoryCopy", strDebugInfo);

                return bRet;
            }
            catch (Exception err)
            {
                string strDebugInfo = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "bCopyDirectory", strDebugInfo);

                return false;
            }
        }
        #endregion general utilities

        #region state machine

        /// <summary>
        /// This is the main state machine of this application...
        /// </summary>
        private void SM_Main()
        {
            try
            {
                string strDebugInfo = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "SM_Main", strDebugInfo);

                // While this is true the loop runs the next state at once. States that hand over
                // to another state set it again, so several states can run within one tick.
                bool bSolveAndActivate = true;

                while (bSolveAndActivate)
                {
                    //--------------------------------------------
                    strDebugInfo = "Activate State: " + m_eStateMain.ToString();
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "SM_Main", strDebugInfo);
                    //--------------------------------------------

                    //no more dispatching necessary...
                    bSolveAndActivate = false;

                    // Run order from Init: Init leads to Wait or Exception. Wait either stays in
                    // Wait until the next tick, or leads to Copy or Exception. Copy leads to End
                    // or Exception. End, Abort and Exception all lead to Close, where the loop
                    // stops. For example, if CI3GS is already gone, one tick runs Init, Wait,
                    // Copy, End and Close.
                    switch (m_eStateMain)
                    {
                        //------------------------------------------------
                        case AppStates.Init:
                            {
                                bool bRes = true;
                                m_strLastErrorDesc = "";

                                //Check if this app already active
                                if (IsCurAppAlreadyRunning())
                                {
                                    // Ends this run: the Exception state shows the message stored
                                    // here and then moves to Close.
                                    bRes = false;

                                    m_strLastErrorDesc = "היישום כבר רץ במערכת! אנא סגור יישומים אילו, והפעל רק אחד מחדש...";

                                    strDebugInfo = "Application already running...";
                                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "SM_Main", strDebugInfo);
                                }

                                //Update GUI...
                                GUI_Set();

                                // Resets the poll counter before the first Wait pass, so Wait
                                // counts from 1.
                                if (bRes)
                                {
                                    m_wait_iTimerCount = 0;
                                    m_eStateMain = AppStates.Wait;
                                    bSolveAndActivate = true;
                                }
                                else
                                {
                                    m_eStateMain = AppStates.Exception;
                                    bSolveAndActivate = true;
                                }
                            }
                            break;
                        //------------------------------------------------
                        case AppStates.Wait:
                            {
                                bool bRes = true;
                                m_strLastErrorDesc = "";

                                // Counts every Wait pass, including the one chained straight from
                                // Init within the same tick.
                                m_wait_iTimerCount++;

                                SMResTypes eWaitRes = SMResTypes.NYet;
                                // Both process names count as the main application being active;
                                // the update may continue only when neither is found.
                                if (IsAppRunning("CI3GS") || IsAppRunning("CI3GS.vshost"))
                                {
                                    // While the application is still running the result stays NYet
                                    // until the counter reaches the limit. For example, passes 1
                                    // to 19 stay NYet and pass 20 becomes Error.
                                    if (m_wait_iTimerCount >= c_wait_iTimerCountMax)
                                    {
                                        eWaitRes = SMResTypes.Error;
                                    }
                                }
                                else
                                {
                                    eWaitRes = SMResTypes.OK;
                                }

                                strDebugInfo = "Is \"CI3GS\" active? (" + m_wait_iTimerCount + " of " + c_wait_iTimerCountMax + ") (Res=" + eWaitRes + ").";
                                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "SM_Main", strDebugInfo);

                                //Update GUI...
                                GUI_Set();

                                // NYet leaves the state as Wait and bSolveAndActivate false, so
                                // the loop ends and the restarted timer runs Wait again one
                                // interval later.
                                if (eWaitRes != SMResTypes.NYet)
                                {
                                    if (eWaitRes == SMResTypes.OK)
                                    {
                                        m_eStateMain = AppStates.Copy;
                                        bSolveAndActivate = true;
                                    }
                                    else
                                    {
                                        m_eStateMain = AppStates.Exception;

                                        m_strLastErrorDesc = "יישום \"CI3GS\" עדיין פעיל, אנא סגרו אותו...";
                                        bSolveAndActivate = true;
                                    }
                                }
                            }
                            break;
                        //------------------------------------------------
                        case AppStates.Copy:
                            {
                                bool bRes = true;
                                m_strLastErrorDesc = "";

                                // A new builder for each Copy pass, so no text from an earlier run
                                // can show up in the error message.
                                var sbErrDesc = new StringBuilder(1024);
                                sbErrDesc.Remove(0, sbErrDesc.Length);

                                // Both source and target come from the process's working
                                // directory, not from the executable's folder. The update files
                                // must be in its "Update" subfolder.
                                string strCurDir = Directory.GetCurrentDirectory();

                                // Copies with sub-folders included, overwriting the files in the
                                // working directory; the Update folder itself is not removed.
                                bRes = bDirectoryCopy(strCurDir + "\\Update", strCurDir, true, sbErrDesc);

                                if (!bRes)
                                {
                                    // Uses the detail text from bDirectoryCopy when there is one,
                                    // otherwise a general Hebrew copy-error text.
                                    m_strLastErrorDesc = (sbErrDesc != null) && (sbErrDesc.Length > 0) ? sbErrDesc.ToString() : "שגיאת העתקה כללית...";

                                    strDebugInfo = "Copy Process failure...";
                                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "SM_Main", strDebugInfo);
                                }

                                //Update GUI...
                                GUI_Set();

                                // Whatever the result, the chain goes on within the same tick to
                                // End or Exception and then to Close.
                                if (bRes)
                                {
                                    m_eStateMain = AppStates.End;
                                    bSolveAndActivate = true;
                                }
                                else
                                {
                                    m_eStateMain = AppStates.Exception;
                                    bSolveAndActivate = true;
                                }
                            }
                            break;
                        //------------------------------------------------
                        case AppStates.End:
                            {
                                m_strLastErrorDesc = "";

                                //Update GUI...
                                GUI_Set();

                                // End and Close run in the same tick, so the success message stays
                                // on screen while the button label changes to its close text.
                                m_eStateMain = AppStates.Close;
                                bSolveAndActivate = true;
                            }
                            break;
                        //------------------------------------------------
                        case AppStates.Abort:
                            {
                                m_strLastErrorDesc = "";

                                //Update GUI...
                                GUI_Set();

                                // Reached only from btnClose_Click. Like End, it shows its message
                                // and sound and then goes to Close.
                                m_eStateMain = AppStates.Close;
                                bSolveAndActivate = true;
                            }
                            break;
                        //------------------------------------------------
                        case AppStates.Exception:
                            {
                                //Update GUI...
                                GUI_Set();

                                // m_strLastErrorDesc is not cleared here, so GUI_Set can show the
                                // stored cause. Close is the only state that does not hand over to
                                // another state.
                                m_eStateMain = AppStates.Close;
                                bSolveAndActivate = true;
                            }
                            break;
                        //------------------------------------------------
                        case AppStates.Close:
                            {
                                //Update GUI...
                                GUI_Set();
                            }
                            // Close keeps bSolveAndActivate false, and tmrMain_Tick does not
                            // restart the timer in this state, so the machine stops here until the
                            // button is pressed.
                            break;
                            //------------------------------------------------
                    }
                }

                strDebugInfo = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, CLASS_NAME, "SM_Main", strDebugInfo);
            }
            catch (Exception err)
            {
                string strDebugInfoEx = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "SM_Main", strDebugInfoEx);
            }
        }

        /// <summary>
        /// Setting GUI Interface and variables, according to the current state machine actions...
        /// </summary>
        private void GUI_Set()
        {
            try
            {
                string strDebugInfo = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, CLASS_NAME, "GUI_Set", strDebugInfo);

                string strTmp = "";
                // Each working state sets its own message. Close sets none and only relabels the
                // button, so the last message, whether success, abort or error, stays visible.
                switch (m_eStateMain)
                {
                    //---------------
                    case AppStates.Init:
                        strTmp = "מאתחל...";
                        break;
                    //---------------
                    case AppStates.Wait:
                        strTmp = "מחכה לסיום יישום ראשי... " + m_wait_iTimerCount.ToString() + "/" + c_wait_iTimerCountMax.ToString();
                        break;
                    //---------------
                    case AppStates.Copy:
                        strTmp = "מעתיק קבצי עדכון...";
                        break;
                    //---------------
                    case AppStates.End:
                        strTmp = "ההתקנה הסתיימה בהצלחה!";
                        break;
                    //---------------
                    case AppStates.Abort:
                        strTmp = "פעולת העדכון בוטלה על ידי המשתמש...";

                        lblUserMsg.BackColor = c_color_eFailureDark;
                        lblActivitySign.BackColor = c_color_eFailure;
                        break;
                    //---------------
                    case AppStates.Exception:
                        strTmp = "שגיאה ארעה במהלך הפעילות...\n\n[" + m_strLastErrorDesc + "]";

                        lblUserMsg.BackColor = c_color_eFailureDark;
                        lblActivitySign.BackColor = c_color_eFailure;
                        break;
                    //---------------
                    case AppStates.Close:
                        // After this the same button exits the application instead of aborting;
                        // btnClose_Click chooses its action by the state.
                        btnClose.Text = "סגירה";
                        break;
                        //---------------
                }

                // An empty text leaves the label unchanged; Refresh repaints at once because the
                // UI thread stays busy while SM_Main runs.
                if (strTmp.Length > 0)
                {
                    lblUserMsg.Text = strTmp;
                    lblUserMsg.Refresh();
                }

                // Shows the state name on the small label as a status marker; it is set on every
                // call, including Close.
                lblActivitySign.Text = m_eStateMain.ToString();
                lblActivitySign.Refresh();

                // Play Sound...
                switch (m_eStateMain)
                {
                    // Only the three final outcomes play a sound, one for each of End, Abort and
                    // Exception; the other states are silent.
                    case AppStates.End: Sounds.bSound(Sounds.SoundTypes.Success); break;
                    case AppStates.Abort: Sounds.bSound(Sounds.SoundTypes.Warning); break;
                    case AppStates.Exception: Sounds.bSound(Sounds.SoundTypes.Error); break;
                    default: break;
                }

                strDebugInfo = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, CLASS_NAME, "GUI_Set", strDebugInfo);
            }
            catch (Exception err)
            {
                string strDebugInfoEx = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, CLASS_NAME, "GUI_Set", strDebugInfoEx);
            }
        }
        #endregion state machine

        #region event handlers

        /// <summary>
        /// This procedure is called when the form is initially loaded...
        /// </summary>
        /// <param name="sender">Control Sender</param>
        /// <param name="e">Argument</param>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                string strDebugInfo = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_Load", strDebugInfo);

                // This text shows only until the first tick, when GUI_Set replaces it with the
                // Init message.
                lblUserMsg.Text = "התחלת תהליך עדכון גירסת \"CI3GS\"...";

                // Starts the state machine: the first Init step runs one interval (1000 ms) after
                // the form loads, not during Load.
                tmrMain.Start();
                Sounds.bSound(Sounds.SoundTypes.Success);

                strDebugInfo = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_Load", strDebugInfo);
            }
            catch (Exception err)
            {
                string strDebugInfoEx = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_Load", strDebugInfoEx);
            }
        }

        /// <summary>
        /// This procedure is ALWAYS called before closing...
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="e">Form Closing flags</param>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                string strDebugInfo = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_FormClosing", strDebugInfo);

                //Re-Activate main application BEFORE closing...
                try
                {
                    // Shown before the 3-second pause below; Refresh paints it because the UI
                    // thread is about to block.
                    lblUserMsg.Text = "מפעיל מחדש יישום \"CI3GS\"...";
                    lblUserMsg.Refresh();

                    // Blocks the UI thread for 3 seconds before CI3GS.exe is started again.
                    Thread.Sleep(3 * 1000);

                    strDebugInfo = "Re-Activating \"CI3GS\".";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_FormClosing", strDebugInfo);

                    // Runs on every close, whether after success, abort or error, and starts the
                    // main program from the working directory only when CI3GS.exe exists there.
                    string strCurDir = Directory.GetCurrentDirectory();
                    strCurDir = Path.Combine(strCurDir, "CI3GS.exe");
                    var bRes = File.Exists(strCurDir) ? true : false;

                    if (bRes)
                    {
                        // Started as a separate process that keeps running after this updater
                        // exits.
                        Process.Start(strCurDir);
                    }

                    if (bRes)
                    {
                        strDebugInfo = "Re-Activating \"CI3GS\" Done OK.";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_FormClosing", strDebugInfo);
                    }
                    else
                    {
                        strDebugInfo = "Re-Activating \"CI3GS\" Failure...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_FormClosing", strDebugInfo);
                    }
                }
                catch (Exception err)
                {
                    strDebugInfo = "Re-Activating \"CI3GS\" Fatal Failure..." + err.Message;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_FormClosing", strDebugInfo);
                }

                // Releases the debug viewer before the exit sound plays and the form closes.
                DebugView.Dispose();
                Sounds.bSound(Sounds.SoundTypes.ExitApp);

                strDebugInfo = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_FormClosing", strDebugInfo);
            }
            catch (Exception err)
            {
                string strDebugInfoEx = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, CLASS_NAME, "frmMain_FormClosing", strDebugInfoEx);
            }
        }

        /// <summary>
        /// This procedure is called AFTER closing...
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="e">Form Closing flags</param>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Main application Timer...
        /// </summary>
        /// <param name="sender">Control Sender</param>
        /// <param name="e">Argument</param>
        private void tmrMain_Tick(object sender, EventArgs e)
        {
            try
            {
                string strDebugInfo = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, CLASS_NAME, "tmrMain_Tick", strDebugInfo);

                // Stops the timer while SM_Main runs so the next interval counts from the end of
                // this step; the code below restarts it only when the state is not Close.
                tmrMain.Stop();

                // Uses the failure shades only when the state is already Exception at the start of
                // the tick; GUI_Set may set colours again during SM_Main.
                if (m_eStateMain == AppStates.Exception)
                {
                    lblActivitySign.BackColor = m_bActivitySignColor ? Color.DarkSalmon : Color.Salmon;
                }
                else
                {
                    lblActivitySign.BackColor = m_bActivitySignColor ? Color.DarkSeaGreen : Color.SeaGreen;
                }

                // Flips the flag so the next tick uses the other shade, which makes the label
                // blink.
                m_bActivitySignColor = !m_bActivitySignColor;

                // Runs one or more chained states on the UI thread; the button click cannot be
                // handled until this call returns.
                SM_Main();

                // A chain that reached Close leaves the timer stopped; any other state, such as
                // Wait, is polled again after one more interval.
                if (m_eStateMain != AppStates.Close)
                {
                    tmrMain.Start();

                    strDebugInfo = "Timer Restart.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, CLASS_NAME, "tmrMain_Tick", strDebugInfo);
                }

                strDebugInfo = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, CLASS_NAME, "tmrMain_Tick", strDebugInfo);
            }
            catch (Exception err)
            {
                // Stores the failure for GUI_Set, but the timer is not restarted here.
                m_eStateMain = AppStates.Exception;
                m_strLastErrorDesc = err.Message;

                string strDebugInfoEx = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, CLASS_NAME, "tmrMain_Tick", strDebugInfoEx);
            }
        }

        /// <summary>
        /// Close/Abort button
        /// </summary>
        /// <param name="sender">Button sender</param>
        /// <param name="e">Button argument</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                string strDebugInfo = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, CLASS_NAME, "btnClose_Click", strDebugInfo);

                // Stops polling first so no tick can run between the click and the state change
                // below.
                tmrMain.Stop();

                // In the Close state the button acts as exit; Application.Exit raises FormClosing,
                // which relaunches CI3GS.exe.
                if (m_eStateMain == AppStates.Close)
                {
                    //wait closing...
                    strDebugInfo = "Closing Application...";
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, CLASS_NAME, "btnClose_Click", strDebugInfo);

                    Application.Exit();
                }
                else
                {
                    //ask for Abort...
                    strDebugInfo = "Aborting Update...";
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, CLASS_NAME, "btnClose_Click", strDebugInfo);

                    // Replaces whatever state was current, including Wait, so the next tick runs
                    // Abort and then Close.
                    m_eStateMain = AppStates.Abort;

                    // A 1 ms interval makes the abort run almost at once; the value is not set
                    // back, and the chain then stops in Close.
                    tmrMain.Interval = 1;
                    tmrMain.Start();
                }

                strDebugInfo = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, CLASS_NAME, "btnClose_Click", strDebugInfo);
            }
            catch (Exception err)
            {
                string strDebugInfoEx = "Fatal Error..." + err.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, CLASS_NAME, "btnClose_Click", strDebugInfoEx);
            }
        }
        #endregion event handlers
    }

}
