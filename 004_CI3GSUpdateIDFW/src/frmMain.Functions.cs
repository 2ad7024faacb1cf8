/*
 * Finds out which programs are running by process name, and drives the updater's state machine and
 * its screen. strGetProcessNameBase cuts a name down to the part before its first dot.
 * iGetNofAppRunning compares that base, lowercased, with every running process, and bIsAppRunning
 * and bIsCurAppAlreadyRunning turn the count into a yes or no. On each timer tick SM_Main reads
 * m_eStateMain, calls the matching SM_DoJob method, shows the result with GUI_Set, and then lets
 * the matching SM_SetNextState method pick the next state and say whether to run it at once. Every
 * method catches its own exceptions and logs them through DebugView.
 */
using System;
using System.Windows.Forms;


namespace CI3GS_UpdateIDFW
{
    /// <summary>
    /// The frm main.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// The str get process name base.
        /// </summary>
        /// <param name="strProcessName">The str process name.</param>
        /// <returns>The <see cref="string"/>.</returns>
        static string strGetProcessNameBase(string strProcessName)
        {
            // Returns the trimmed text before the first dot, or an empty string when nothing
            // usable is left. It never throws to the caller: any exception is logged and becomes
            // an empty result.
            try
            {
                // Init.
                string strMsg = "Start(\"" + strProcessName + "\")";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = true;



                // Extract name-base...
                string strTempFxW = string.Empty;
                // Null, empty or all-blank input becomes "", which skips the extraction and is
                // reported as a failure.
                strTempFxW = (string.IsNullOrWhiteSpace(strProcessName)) ? "" : strProcessName.Trim();
                string strProcessNameBase = string.Empty;
                if (strTempFxW.Length > 0)
                {
                    // Examples: " CI3GS.exe " trims to "CI3GS.exe" and is cut to "CI3GS".
                    // "IDealUpgrader" has no dot (IndexOf gives -1) and is kept whole. ".log" has
                    // its dot at index 0 and so yields an empty base.
                    int iCharPos = strTempFxW.IndexOf('.');
                    if (iCharPos > 0) { strTempFxW = strTempFxW.Substring(0, iCharPos); }
                    else if (iCharPos == 0) { strTempFxW = string.Empty; }
                    // The cut part is trimmed again, so "CI3GS .exe" gives "CI3GS", and a part
                    // made only of blanks leaves the base empty.
                    if (!string.IsNullOrWhiteSpace(strTempFxW)) { strProcessNameBase = strTempFxW.Trim(); }
                }
                // A failure only changes the log level here; callers must test the returned string
                // for emptiness themselves.
                bRes = (string.IsNullOrWhiteSpace(strProcessNameBase)) ? false : true;

                // Report.
                strMsg = "ProcessName-Base ";
                strMsg += (bRes) ? "is \"" + strProcessNameBase + "\"." : "Failed...";
                Utils.DebugViewer.DebugView.Write((bRes) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return strProcessNameBase;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return string.Empty;
            }
        }

        /// <summary>
        /// The i get nof app running.
        /// </summary>
        /// <param name="strProcessName">The str process name.</param>
        /// <param name="bCheckNameStartOnly">The b check name start only.</param>
        /// <returns>The <see cref="int"/>.</returns>
        static int iGetNofAppRunning(string strProcessName, bool bCheckNameStartOnly)
        {
            // Counts running processes whose name base matches the base of strProcessName,
            // ignoring case. With bCheckNameStartOnly the process base need only start with the
            // wanted base; otherwise the two must be equal. Any exception, for example while
            // listing processes, makes the count 0.
            try
            {
                // Init.
                string strMsg = "Start(\"" + strProcessName + "\", Name";
                strMsg += (bCheckNameStartOnly) ? "Start)." : "Exact).";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   typeof(frmMain).Name, "bIsAppRunning", strMsg);

                bool bRes = true;
                int iNofRunningApps = 0;



                // Extract desired-process name-base...
                string strTempFxW = string.Empty;
                // The wanted name goes through the same strGetProcessNameBase as each process
                // name, so "CI3GS.exe" and "CI3GS" ask for the same thing.
                string strDesiredProcessNameBase = (string.IsNullOrWhiteSpace(strProcessName)) ? "" : strGetProcessNameBase(strProcessName.Trim());
                // An unusable name leaves bRes false, which skips the scan and returns 0, so the
                // caller reads it as "not running".
                if (string.IsNullOrWhiteSpace(strDesiredProcessNameBase))
                {
                    bRes = false;
                    strMsg = "Desired Process-Name Failure...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                       typeof(frmMain).Name, "bIsAppRunning", strMsg);
                }

                // Get Process Instance(s), if process name is ok...
                if (bRes)
                {
                    iNofRunningApps = 0;

                    // Both sides are lowercased, so the match ignores case: "ci3gs" and "CI3GS"
                    // count as equal.
                    strDesiredProcessNameBase = strDesiredProcessNameBase.ToLower();
                    // Every process on the machine is checked on each call; a process whose name
                    // gives no usable base is skipped.
                    System.Diagnostics.Process[] asProcessesInstances = System.Diagnostics.Process.GetProcesses();
                    foreach (System.Diagnostics.Process curProcess in asProcessesInstances)
                    {
                        // Extract ProcessName-Base...
                        strTempFxW = strGetProcessNameBase(curProcess.ProcessName);

                        // Compare with Desired Name...
                        if (!string.IsNullOrWhiteSpace(strTempFxW))
                        {
                            strTempFxW = strTempFxW.ToLower();
                            // Prefix example: the wanted base "idealupgrader" matches both
                            // "idealupgrader" and "idealupgrader2". In exact mode the wanted base
                            // "ci3gs" does not match "ci3gs_updateidfw", so this program is never
                            // counted as CI3GS.
                            if (bCheckNameStartOnly)
                            {
                                // Check if starts with Desired Name...
                                if (strTempFxW.StartsWith(strDesiredProcessNameBase)) { iNofRunningApps++; }
                            }
                            else if (strDesiredProcessNameBase == strTempFxW)
                            {
                                // Compare Desired Name to Process-Instance Name...
                                iNofRunningApps++;
                            }
                        }
                    }
                }

                // Check activity...
                strMsg = "Program \"" + strProcessName + "\" is ";
                strMsg += (iNofRunningApps > 0) ? "Running " + iNofRunningApps.ToString() + " times." : "OFF...";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    typeof(frmMain).Name, "IsAppRunning(str)", strMsg);
                // The count includes the calling process when its own name matches, which
                // bIsCurAppAlreadyRunning relies on.
                return iNofRunningApps;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    typeof(frmMain).Name, "IsAppRunning(str)", strMsg);
                return 0;
            }
        }

        /// <summary>
        /// The b is app running.
        /// </summary>
        /// <param name="strProcessName">The str process name.</param>
        /// <param name="bCheckNameStartOnly">The b check name start only.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        static bool bIsAppRunning(string strProcessName, bool bCheckNameStartOnly)
        {
            // Wraps iGetNofAppRunning into a yes or no: any count above zero means running.
            try
            {
                // Init.
                string strMsg = "Start(\"" + strProcessName + "\").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = true;



                // Get Activity...
                int iNofRunningApps = iGetNofAppRunning(strProcessName, bCheckNameStartOnly);

                // Check activity...
                bRes = (iNofRunningApps > 0) ? true : false;
                strMsg = "Program \"" + strProcessName + "\" is ";
                strMsg += (bRes) ? "Running..." + iNofRunningApps.ToString() : "OFF...";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                // On an exception the answer is true, so callers treat an unknown state as still
                // running; the wait states then keep waiting until they reach their tick limit.
                return true;  // So will not crash...
            }
        }

        /// <summary>
        /// The b is cur app already running.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        static bool bIsCurAppAlreadyRunning()
        {
            // Counts processes with exactly the same base name as this process. This process is
            // itself in the list, so one match is normal and two or more mean another copy is
            // open.
            try
            {
                // Init.
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);



                // Get Activity...
                int iNofRunningApps = iGetNofAppRunning(System.Diagnostics.Process.GetCurrentProcess().ProcessName, false);

                // Check activity...
                bool bActive = (iNofRunningApps > 1) ? true : false;
                // Example: with one other copy open the count is 2 and bActive is true; a count of
                // 1, or 0 after a name failure, gives false.
                strMsg = (bActive) ? "Program Already Exist...(" + iNofRunningApps.ToString() + " times alltogether)..." : "Program's 1st instance";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bActive;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                // Returning true on an exception makes SM_DoJob_bInit fail, so the machine goes to
                // Exception instead of starting the updater.
                return true;  // So will not crash...
            }
        }

        /// <summary>
        /// The sm_main.
        /// </summary>
        void SM_Main()
        {
            // Runs state steps one after another within a single call, for as long as the last
            // SM_SetNextState method returns true. The loop ends when a wait state reports NYet,
            // leaving the next check to the next timer tick, or after Close has run.
            try
            {
                // Init.
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                SMResTypes eSMStateRes;
                bool bStillWork = true;
                while (bStillWork)
                {
                    strMsg = "Activate State: " + m_eStateMain.ToString();
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                       this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                    // bStillWork is cleared before each state, so another pass runs only when a
                    // transition asks to continue or a final state forces Close.
                    bStillWork = false;
                    switch (m_eStateMain)
                    {
                        // On a clean run, one tick can go through Init, Wait_Ci3 (if CI3GS is
                        // already closed), Run_IDFWUpdater and the first Wait_IDFWUpdater check.
                        // Later ticks repeat only Wait_IDFWUpdater until it reports OK or Error.
                        case AppStates.Init:
                            {
                                bool bActionResOk = true;
                                // m_strLastErrorDesc is cleared before each job, so GUI_Set shows
                                // only the error set by the job that just ran. The Exception case
                                // does not clear it, so its screen shows the message left by the
                                // step that failed.
                                m_strLastErrorDesc = string.Empty;
                                bActionResOk = SM_DoJob_bInit();

                                // GUI_Set runs before the transition, so the screen and the
                                // activity label show the state whose job just ran, including its
                                // tick count.
                                GUI_Set();
                                bStillWork = SM_SetNextState_bInit(bActionResOk);
                            }
                            break;
                        case AppStates.Wait_Ci3:
                            {
                                eSMStateRes = SMResTypes.NYet;
                                m_strLastErrorDesc = string.Empty;
                                eSMStateRes = SM_DoJob_eWait_Ci3();

                                GUI_Set();
                                bStillWork = SM_SetNextState_bWait_Ci3(eSMStateRes);
                            }
                            break;
                        case AppStates.Run_IDFWUpdater:
                            {
                                bool bActionResOk = true;
                                m_strLastErrorDesc = string.Empty;
                                bActionResOk = SM_DoJob_Run_bIDFWUpdater();

                                GUI_Set();
                                bStillWork = SM_SetNextState_bRun_IDFWUpdater(bActionResOk);
                            }
                            break;
                        case AppStates.Wait_IDFWUpdater:
                            eSMStateRes = SM_DoJob_Wait_eIDFWUpdater();

                            GUI_Set();
                            bStillWork = SM_SetNextState_bWait_IDFWUpdater(eSMStateRes);
                            break;
                        // End, Abort and Exception each run their job and show their message and
                        // sound, then fall straight into Close in the same call; their job results
                        // are ignored.
                        case AppStates.End:
                            m_strLastErrorDesc = string.Empty;
                            SM_DoJob_bEnd();    // Don't need to Check Res...

                            GUI_Set();
                            m_eStateMain = AppStates.Close;
                            bStillWork = true;
                            break;
                        case AppStates.Abort:
                            m_strLastErrorDesc = string.Empty;
                            SM_DoJob_bAbort();    // Don't need to Check Res...

                            GUI_Set();
                            m_eStateMain = AppStates.Close;
                            bStillWork = true;
                            break;
                        case AppStates.Exception:
                            SM_DoJob_bException();    // Don't need to Check Res...

                            GUI_Set();
                            m_eStateMain = AppStates.Close;
                            bStillWork = true;
                            break;
                        // Close leaves bStillWork false, which ends the loop; tmrMain_Tick then
                        // sees Close and does not restart the timer.
                        case AppStates.Close:
                            SM_DoJob_bClose();  // Don't need to Check Res...

                            GUI_Set();
                            break;
                    }
                }

                // Termination.
                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
            catch (Exception exp)
            {
                // An exception here is only logged, and m_eStateMain keeps whatever value it had
                // when the exception was thrown.
                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
        }

        /// <summary>
        /// The gui_ set.
        /// </summary>
        void GUI_Set()
        {
            // Sets the message label, the activity label and the sound from the current
            // m_eStateMain.
            try
            {
                // Init.
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                string strTempFxW = string.Empty;
                switch (m_eStateMain)
                {
                    case AppStates.Init:
                        strTempFxW = "מאתחל...";
                        break;
                    case AppStates.Wait_Ci3:
                        // The wait states show their tick counter against the limit, such as
                        // "5/20" for Wait_Ci3 or "12/50" for Wait_IDFWUpdater.
                        strTempFxW = "מחכה לסיום יישום ראשי... " + m_wait_iTimerCount.ToString() + "/" + c_wait_iTimerCountMax.ToString();
                        break;
                    case AppStates.Run_IDFWUpdater:
                        strTempFxW = "מפעיל עדכון קושחה לסורק...";
                        break;
                    case AppStates.Wait_IDFWUpdater:
                        strTempFxW = "מחכה לסיום יישום עדכון הקושחה... " + m_wait_iTimerCount_IDFW.ToString() + "/" + c_wait_iTimerCountMax_IDFW.ToString();
                        break;
                    case AppStates.End:
                        strTempFxW = "ההתקנה הסתיימה בהצלחה!";
                        break;
                    case AppStates.Abort:
                        strTempFxW = "פעולת העדכון בוטלה על ידי המשתמש...";
                        // Only Abort and Exception change the colors, to the failure pair; no
                        // state here sets the success colors back.
                        lblUserMsg.BackColor = c_color_eFailureDark;
                        lblActivitySign.BackColor = c_color_eFailure;
                        break;
                    case AppStates.Exception:
                        strTempFxW = "שגיאה ארעה במהלך הפעילות...\n\n[" + (m_strLastErrorDesc) + "]";
                        lblUserMsg.BackColor = c_color_eFailureDark;
                        lblActivitySign.BackColor = c_color_eFailure;
                        break;
                    // Close sets no message, so the label keeps the text of the final state shown
                    // just before it; only the button caption changes.
                    case AppStates.Close:
                        btnClose.Text = "סגירה";
                        break;
                }
                // Skipping empty text is what keeps that earlier message on screen.
                if (strTempFxW.Length > 0)
                {
                    lblUserMsg.Text = strTempFxW;
                    lblUserMsg.Refresh();
                }

                // Activity...
                lblActivitySign.Text = m_eStateMain.ToString();
                lblActivitySign.Refresh();

                // Sounds...
                switch (m_eStateMain)
                {
                    // Sounds play only for End, Abort and Exception. Each of these runs a single
                    // pass before Close, so each sound plays once.
                    case AppStates.End:
                        Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Success);
                        break;
                    case AppStates.Abort:
                        Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Warning);
                        break;
                    case AppStates.Exception:
                        Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Error);
                        break;
                }

                // Termination.
                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                   this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
            }
        }
    }
}
