/*
 * Holds the job step and the transition step of each state in the update sequence that SM_Main
 * runs. Init checks that no other copy is running and finds a single IDealUpgrader*.exe in the
 * working directory. Wait_Ci3 waits for CI3GS to close, Run_IDFWUpdater starts the updater, and
 * Wait_IDFWUpdater waits for it to finish. Each SM_DoJob method does the work of one state and
 * sets m_strLastErrorDesc on failure. Each SM_SetNextState method then writes m_eStateMain and
 * returns true to run the new state at once, or false to wait for the next timer tick.
 */
using System;
using System.Linq;
using System.Windows.Forms;


namespace CI3GS_UpdateIDFW
{
    /// <summary>
    /// The frm main.
    /// </summary>
    partial class frmMain
    {
        /// <summary>
        /// The do job b init.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        bool SM_DoJob_bInit()
        {
            // Succeeds only when no other copy of this program is running and the working
            // directory holds exactly one IDealUpgrader*.exe. On success the full path is stored
            // in m_strIDealFwUpdateAppNameFull for Run_IDFWUpdater to use.
            try
            {
                string strMsg = "Start.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = true;

                // Init General Vars.
                m_strLastErrorDesc = string.Empty;

                // Check for multiple instances.
                bRes = (bIsCurAppAlreadyRunning()) ? false : true;
                // When another copy is running, the file search below is skipped and this message
                // is the one Exception shows.
                if (!bRes) { m_strLastErrorDesc = "היישום כבר רץ במערכת! אנא סגור יישומים אילו, והפעל רק אחד מחדש..."; }
                strMsg = ((bRes) ? "Application is Clear to run." : "Application already running...");
                Utils.DebugViewer.DebugView.Write((bRes) ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                // Search for files.
                if (bRes)
                {
                    // Init etc...
                    string strCurDir = string.Empty;
                    string strSearchPattern = string.Empty;
                    string strIDFWUpdaterAppName = string.Empty;
                    bool bDirExists = false;
                    bool bAppExists = false;

                    try
                    {
                        // Init etc...
                        strCurDir = System.IO.Directory.GetCurrentDirectory();
                        // The pattern matches file names that start with IDealUpgrader and end in
                        // .exe, such as IDealUpgrader.exe.
                        strSearchPattern = "IDealUpgrader*.exe";

                        // Search for directory.
                        bDirExists = System.IO.Directory.Exists(strCurDir);
                        if (bDirExists)
                        {
                            // Search for app, in dir.
                            var listFxW = System.IO.Directory.EnumerateFiles(strCurDir, strSearchPattern);
                            // Exactly one match is required. With none, or with two such as
                            // IDealUpgrader.exe and IDealUpgrader_old.exe, bAppExists stays false
                            // and Init fails rather than picking one of them.
                            if ((listFxW != null) && (listFxW.Count<string>() == 1))
                            {
                                // Get App Name.
                                strIDFWUpdaterAppName = listFxW.ElementAt(0);
                                if ((!string.IsNullOrWhiteSpace(strIDFWUpdaterAppName)) && (System.IO.File.Exists(strIDFWUpdaterAppName)))
                                {
                                    // Save File Name.
                                    m_strIDealFwUpdateAppNameFull = strIDFWUpdaterAppName.Trim();
                                    bAppExists = true;
                                }
                            }
                        }
                        // Both flags must be true; an exception during the search also counts as a
                        // failure, through the catch below.
                        bRes = (bDirExists && bAppExists);
                    }
                    catch (Exception exp)
                    {
                        bRes = false;
                        strMsg = "IDeal FW-Update-Files Search Failure..." + exp.Message;
                        Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                            this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                    }

                    // Set Error string.
                    if (!bRes)
                    {
                        // The message text is followed by "Dir, " and/or "App, ", naming what was
                        // missing. A missing directory also leaves the app flag false, so that
                        // case shows "Dir, App, ".
                        m_strLastErrorDesc = "תקלה בקבצי עדכון קושחה...";
                        if (!bDirExists) { m_strLastErrorDesc += "Dir, "; }
                        if (!bAppExists) { m_strLastErrorDesc += "App, "; }
                    }

                    // Report.
                    strMsg = "IDeal FW-Update-Files ";
                    if (!bRes)
                    {
                        strMsg += "Failure...(";
                        if (!bDirExists) { strMsg += "Panini Dir, "; }
                        if (!bAppExists) { strMsg += "Panini App"; }
                        strMsg += ")...";
                    }
                    else
                    { strMsg += "Found."; }
                    Utils.DebugViewer.DebugView.Write((bRes) ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                        this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                }

                // Termination.
                strMsg = "End(";
                // Init reports a plain bool; SM_SetNextState_bInit turns false into the Exception
                // state.
                strMsg += (bRes) ? "OK)." : "Error)...";
                Utils.DebugViewer.DebugView.Write((bRes) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return false;
            }
        }

        /// <summary>
        /// The do job e wait_ ci3.
        /// </summary>
        /// <returns>The <see cref="SMResTypes"/>.</returns>
        SMResTypes SM_DoJob_eWait_Ci3()
        {
            // Checks once per tick whether any process has the exact base name CI3GS. It returns
            // OK as soon as none does, NYet while CI3GS runs and the limit is not reached, and
            // Error once it still runs at the limit.
            try
            {
                // Init.
                string strMsg = "Start.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                SMResTypes eSMRes = SMResTypes.NYet;

                // Init General Vars.
                m_strLastErrorDesc = string.Empty;


                // The counter rises before the check, so the first call counts 1;
                // SM_SetNextState_bInit set it to 0 before entering this state.
                m_wait_iTimerCount++;

                // Check is CI3GS APP instances are Running...
                if (bIsAppRunning("CI3GS", false))
                {
                    // Check for Timeout...
                    if (m_wait_iTimerCount >= c_wait_iTimerCountMax)
                    {
                        // With c_wait_iTimerCountMax at 20 and a 1000 ms timer, CI3GS running on
                        // calls 1 to 19 gives NYet, and still running on call 20 gives Error,
                        // about twenty seconds after the wait began.
                        eSMRes = SMResTypes.Error;
                    }
                }
                else
                {
                    // No more CI3GS APP instance(s).
                    eSMRes = SMResTypes.OK;
                }

                // Set Error string.
                if (eSMRes == SMResTypes.Error) { m_strLastErrorDesc = "יישום \"CI3GS\" עדיין פעיל, אנא סגרו אותו..."; }

                // Report.
                strMsg = "End(";
                strMsg += eSMRes.ToString();
                strMsg += ")...[";
                strMsg += m_wait_iTimerCount.ToString();
                strMsg += "/";
                strMsg += c_wait_iTimerCountMax.ToString();
                strMsg += "].";
                Utils.DebugViewer.DebugView.Write((eSMRes == SMResTypes.Error) ? Utils.DebugViewer.DebugView.MsgTypes.Warning : Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return eSMRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                // An exception counts as Error, so the machine goes to Exception at once rather
                // than waiting out the tick limit.
                return SMResTypes.Error;
            }
        }

        /// <summary>
        /// The do job b run_ i d f w updater.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        bool SM_DoJob_Run_bIDFWUpdater()
        {
            // Starts the file found by SM_DoJob_bInit and keeps the returned Process in
            // m_procIDFWUpdater, so Wait_IDFWUpdater can check that process directly.
            try
            {
                // Init.
                string strMsg = "Start.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = true;


                // Init General Vars.
                m_strLastErrorDesc = string.Empty;

                // Activate IDealFwUpdater...
                strMsg = "Activating \"IDFWUpgrade\" application...";
                strMsg += m_strIDealFwUpdateAppNameFull;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                string strTempFxW_AppName = m_strIDealFwUpdateAppNameFull;
                // The path is checked again because the file could have been removed during the
                // wait for CI3GS. An empty or missing path fails without trying to start anything.
                if (string.IsNullOrWhiteSpace(strTempFxW_AppName) || !System.IO.File.Exists(strTempFxW_AppName)) { bRes = false; }
                // If Process.Start throws, the catch below returns false, which leads to
                // Exception; in that case the error message set just below is never reached.
                if (bRes) { m_procIDFWUpdater = System.Diagnostics.Process.Start(strTempFxW_AppName); }

                // Set Error string.
                if (!bRes) { m_strLastErrorDesc = "תקלה בהפעלת יישום \"עדכון-קושחה\" לסורק...\n\n\"" + strTempFxW_AppName + "\"."; }

                // Termination.
                strMsg = "End(";
                strMsg += (bRes) ? "OK)." : "Error)...";
                Utils.DebugViewer.DebugView.Write((bRes) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return false;
            }
        }


        /// <summary>
        /// The do job wait_e i d f w updater.
        /// </summary>
        /// <returns>The <see cref="SMResTypes"/>.</returns>
        SMResTypes SM_DoJob_Wait_eIDFWUpdater()
        {
            // Checks once per tick whether the updater still runs. It returns OK once it does not,
            // NYet while waiting, and Error when it still runs at the limit.
            try
            {
                // Init.
                string strMsg = "Start.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                SMResTypes eSMRes = SMResTypes.NYet;

                // Init General Vars.
                m_strLastErrorDesc = string.Empty;


                // SM_SetNextState_bRun_IDFWUpdater reset the counter to 0, so the first check,
                // usually in the same tick that started the updater, counts 1.
                m_wait_iTimerCount_IDFW++;

                // Check if IDealUpgrader instances are Running...
                if (bIsAppRunning("IDealUpgrader", true) || ((m_procIDFWUpdater != null) && !m_procIDFWUpdater.HasExited))
                {
                    // Check for Timeout...
                    if (m_wait_iTimerCount_IDFW >= c_wait_iTimerCountMax_IDFW)
                    {
                        // With c_wait_iTimerCountMax_IDFW at 50, an updater still running on call
                        // 50 yields Error, about fifty ticks after it was started.
                        eSMRes = SMResTypes.Error;
                    }
                }
                else
                {
                    // No more IDealUpgrader instance(s).
                    eSMRes = SMResTypes.OK;
                }

                // Set Error string.
                if (eSMRes == SMResTypes.Error) { m_strLastErrorDesc = "יישום \"IDealUpgrader\" עדיין פעיל, אנא סגרו אותו..."; }

                // Report.
                strMsg = "End(";
                strMsg += eSMRes.ToString();
                strMsg += ")...[";
                strMsg += m_wait_iTimerCount_IDFW.ToString();
                strMsg += "/";
                strMsg += c_wait_iTimerCountMax_IDFW.ToString();
                strMsg += "].";
                Utils.DebugViewer.DebugView.Write((eSMRes == SMResTypes.Error) ? Utils.DebugViewer.DebugView.MsgTypes.Warning : Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return eSMRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                // As in Wait_Ci3, an exception ends the wait at once with Error.
                return SMResTypes.Error;
            }
        }


        /// <summary>
        /// The do job b end.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        static bool SM_DoJob_bEnd()
        {
            // Only logs its start and end and returns true; SM_Main ignores the result and moves
            // to Close.
            try
            {
                // Init.
                string strMsg = "Start.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = true;

                // Termination.
                strMsg = "End(";
                strMsg += (bRes) ? "OK)." : "Error)...";
                Utils.DebugViewer.DebugView.Write((bRes) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return false;
            }
        }

        /// <summary>
        /// The do job b exception.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        static bool SM_DoJob_bException()
        {
            // Only logs and returns true; the error text shown for Exception comes from
            // m_strLastErrorDesc as set by the failing step, not from here.
            try
            {
                // Init.
                string strMsg = "Start.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = true;

                // Termination.
                strMsg = "End(";
                strMsg += (bRes) ? "OK)." : "Error)...";
                Utils.DebugViewer.DebugView.Write((bRes) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return false;
            }
        }

        /// <summary>
        /// The do job b abort.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        static bool SM_DoJob_bAbort()
        {
            // Only logs and returns true; what the user sees of the abort is GUI_Set's message,
            // failure colors and warning sound.
            try
            {
                // Init.
                string strMsg = "Start.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                bool bRes = true;

                // Termination.
                strMsg = "End(";
                strMsg += (bRes) ? "OK)." : "Error)...";
                Utils.DebugViewer.DebugView.Write((bRes) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return false;
            }
        }


        /// <summary>
        /// The do job b close.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        static bool SM_DoJob_bClose()
        {
            // Only logs and returns true. Close is the last state, and leaving the program is left
            // to the button.
            try
            {
                // Init.
                string strMsg = "Start.";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = true;

                // Termination.
                strMsg = "End(";
                strMsg += (bRes) ? "OK)." : "Error)...";
                Utils.DebugViewer.DebugView.Write((bRes) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    typeof(frmMain).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return false;
            }
        }

        /// <summary>
        /// The set next state b init.
        /// </summary>
        /// <param name="bStateResOK">The b state res ok.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        bool SM_SetNextState_bInit(bool bStateResOK)
        {
            // Picks Wait_Ci3 on success, with its counter reset, and Exception on failure. Both
            // branches return true, so SM_Main runs the next state in the same pass.
            try
            {
                // Init.
                string strMsg = "Start(StateRes ";
                strMsg += (bStateResOK) ? "OK)." : "Error).";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = false;

                // Set Next State....
                if (bStateResOK)
                {
                    // Init Action Specific Vars
                    m_wait_iTimerCount = 0;

                    m_eStateMain = AppStates.Wait_Ci3;
                    bRes = true;
                }
                else
                {
                    m_eStateMain = AppStates.Exception;
                    bRes = true;
                }

                // Termination.
                strMsg = "End(GoTo \"" + m_eStateMain.ToString() + "\" State ";
                strMsg += (bRes) ? "Now)." : "Later)...";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                // On an exception this returns false, which stops the pass; the next tick runs
                // whatever state m_eStateMain then holds.
                return false;
            }
        }

        /// <summary>
        /// The set next state b wait_ ci3.
        /// </summary>
        /// <param name="eStateRes">The e state res.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        bool SM_SetNextState_bWait_Ci3(SMResTypes eStateRes)
        {
            // For NYet it leaves the state at Wait_Ci3 and returns false, so SM_Main stops and the
            // next tick checks again. OK goes to Run_IDFWUpdater and Error goes to Exception, both
            // at once.
            try
            {
                // Init.
                string strMsg = "Start(" + eStateRes.ToString() + ").";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = false;

                // Set Next State....
                if (eStateRes != SMResTypes.NYet)
                {
                    if (eStateRes == SMResTypes.OK)
                    {
                        m_eStateMain = AppStates.Run_IDFWUpdater;
                        bRes = true;
                    }
                    else
                    {
                        m_eStateMain = AppStates.Exception;
                        bRes = true;
                    }
                }

                // Termination.
                strMsg = "End(GoTo \"" + m_eStateMain.ToString() + "\" State ";
                strMsg += (bRes) ? "Now)." : "Later)...";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                // On an exception this returns false and the state keeps its value, so the next
                // tick repeats the same wait.
                return false;
            }
        }

        /// <summary>
        /// The set next state b run_ i d f w updater.
        /// </summary>
        /// <param name="bStateResOK">The b state res ok.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        bool SM_SetNextState_bRun_IDFWUpdater(bool bStateResOK)
        {
            // On success it resets m_wait_iTimerCount_IDFW before entering Wait_IDFWUpdater, so
            // the updater gets the full tick limit; on failure it goes to Exception. Both branches
            // return true.
            try
            {
                // Init.
                string strMsg = "Start(StateRes ";
                strMsg += (bStateResOK) ? "OK)." : "Error).";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = false;

                // Set Next State....
                if (bStateResOK)
                {
                    // Init Action Specific Vars
                    m_wait_iTimerCount_IDFW = 0;

                    m_eStateMain = AppStates.Wait_IDFWUpdater;
                    bRes = true;
                }
                else
                {
                    m_eStateMain = AppStates.Exception;
                    bRes = true;
                }

                // Termination.
                strMsg = "End(GoTo \"" + m_eStateMain.ToString() + "\" State ";
                strMsg += (bRes) ? "Now)." : "Later)...";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return false;
            }
        }


        /// <summary>
        /// The set next state b wait_ i d f w updater.
        /// </summary>
        /// <param name="eStateRes">The e state res.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        bool SM_SetNextState_bWait_IDFWUpdater(SMResTypes eStateRes)
        {
            // NYet keeps Wait_IDFWUpdater and returns false until the next tick. OK goes to End
            // and Error goes to Exception; either runs in the same pass and is followed by Close.
            try
            {
                // Init.
                string strMsg = "Start(" + eStateRes.ToString() + ").";
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);

                bool bRes = false;

                // Set Next State....
                if (eStateRes != SMResTypes.NYet)
                {
                    if (eStateRes == SMResTypes.OK)
                    {
                        m_eStateMain = AppStates.End;
                        bRes = true;
                    }
                    else
                    {
                        m_eStateMain = AppStates.Exception;
                        bRes = true;
                    }
                }

                // Termination.
                strMsg = "End(GoTo \"" + m_eStateMain.ToString() + "\" State ";
                strMsg += (bRes) ? "Now)." : "Later)...";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return bRes;
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                CI3GS_UpdateIDFW.Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                    this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, strMsg);
                return false;
            }
        }

    }
}
