/*
 * Drives a dialog in which the user chooses whether images are archived and in which folder, then
 * writes that choice into an application configuration XML file through the static
 * DalriNia.FileConfig members. Before the form loads, the caller fills the appcfg_* file names,
 * archive_bEn and the default archive path through the public properties. frmArchive_Load falls
 * back to the default path when no path is stored, and InitDlgView checks the config file
 * reference and renders the state. The buttons edit the textbox and the stored path, with
 * bSetClassLocationProps_Archive validating and storing each candidate folder. btnActivate_Click
 * revalidates everything, offers to create a missing folder, saves the file and closes, leaving
 * eFormExitCode, bActionDoneOK and archive_strFilePathOnly for the caller to read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DalriNia;
using RenbeNor.Utils.DebugViewer;
using RenbeNor.Utils.Sounds;


namespace RenbeNor
    {
    public partial class frmArchive : Form
        {
        #region Constant Definitions

        /// <summary>
        /// Pause in milliseconds after a successful save, so the green success message stays
        /// readable before btnActivate_Click closes the form. The pause blocks the UI thread for
        /// its whole length.
        /// </summary>
        const UInt32 c_gui_dwOKDelayMs = 1000;

        #endregion


        #region Variables Definitions

        /// <summary>
        /// Static, so one lock object is shared by every instance of this form. It guards the
        /// archive and config fields that the handlers copy into locals or overwrite.
        /// </summary>
        public static readonly object m_lockGenAccess = new object();

        /// <summary>
        /// Static, so a value set through bSoundsEn applies to every frmArchive instance and
        /// outlives any single dialog.
        /// </summary>
        private static bool m_bSoundsEn = false;

        //--------------------
        // Form Exit Status
        //--------------------
        private FormExitCodes m_eFormExitCode = FormExitCodes.Unknown;
        /// <summary>
        /// Becomes true only at the end of a fully successful btnActivate_Click, after the config
        /// file was loaded, updated and saved. InitVars clears it on every load, so it describes
        /// only the current showing.
        /// </summary>
        private Boolean m_bActionDoneOK = false;

        //--------------------
        // Installation Params
        //--------------------
        private bool m_appcfg_bValid = false;
        /// <summary>
        /// Filled by the caller. InitDlgView needs all three config-file strings to be non-empty,
        /// and the full name to exist on disk, before it marks the config valid. Loading and saving
        /// use only the full name.
        /// </summary>
        private string m_appcfg_strFileNameOnly = "";
        private string m_appcfg_strFilePathOnly = "";
        private string m_appcfg_strFileNameFull = "";

        //--------------------
        // Archive ...
        //--------------------
        private Boolean m_archive_bEn = false;
        /// <summary>
        /// Currently stored archive folder. It is written by InitVars,
        /// bSetClassLocationProps_Archive, the default fallback in frmArchive_Load and
        /// btnLocation_MatchToData_Click; no public setter exists.
        /// </summary>
        private string m_archive_strFilePathOnly = "";
        /// <summary>
        /// Fallback folder. InitVars(true) seeds it and the caller may replace it through the
        /// setter. frmArchive_Load and btnLocation_MatchToData_Click copy it into the stored path
        /// without checking that it exists on disk.
        /// </summary>
        private string m_archive_strFilePathOnly_Default = "";

        #endregion


        #region Variables Access/Set/Get/Other Functions/Methods/...
        
        /// <summary>
        /// Static property over m_bSoundsEn, so setting it on one dialog affects all of them.
        /// </summary>
        public static Boolean bSoundsEn
            {
            set { m_bSoundsEn = value; }
            get { return m_bSoundsEn; }
            }

        /// <summary>
        /// Tells the caller how the form was left: Back, Skip, Abort, Accept, or Unknown. Unknown
        /// is the value InitVars sets, and the one a handler writes when it throws.
        /// </summary>
        public FormExitCodes eFormExitCode
            {
            set { m_eFormExitCode = value; }
            get { return m_eFormExitCode; }
            }

        /// <summary>
        /// Read-only. It is set at the same point as the Accept exit code, so both are true
        /// together after a successful save.
        /// </summary>
        public Boolean bActionDoneOK { get { return m_bActionDoneOK; } }

        //--------------------
        // Installation Params
        //--------------------
        public Boolean appcfg_bValid { get { return m_appcfg_bValid; } }
        public string appcfg_strFileNameOnly
            {
            set { m_appcfg_strFileNameOnly = value; }
            get { return m_appcfg_strFileNameOnly; }
            }
        public string appcfg_strFilePathOnly
            {
            set { m_appcfg_strFilePathOnly = value; }
            get { return m_appcfg_strFilePathOnly; }
            }
        /// <summary>
        /// Only the full name is loaded and saved. The name-only and path-only parts just take part
        /// in the non-empty check in InitDlgView.
        /// </summary>
        public string appcfg_strFileNameFull
            {
            set { m_appcfg_strFileNameFull = value; }
            get { return m_appcfg_strFileNameFull; }
            }

        //--------------------
        // Archive
        //--------------------
        public Boolean archive_bEn
            {
            // Sets the state the dialog shows on load. btnActivate_Click overwrites it with the
            // checkbox state as soon as it starts, even when the save later fails.
            set { m_archive_bEn = value; }
            get { return m_archive_bEn; }
            }
        /// <summary>
        /// No setter: a new folder must go through bSetClassLocationProps_Archive, which trims,
        /// normalises and optionally checks it before storing.
        /// </summary>
        public string archive_strFilePathOnly { get { return m_archive_strFilePathOnly; } }
        public string archive_strFilePathOnly_Default
            {
            set { m_archive_strFilePathOnly_Default = value; }
            get { return m_archive_strFilePathOnly_Default; }
            }

        #endregion


        #region Class Constructor

        /// <summary>
        /// Builds the controls, then InitVars(true) clears the archive fields and seeds the default
        /// path. Any exception is logged and swallowed, so a partly built form can still reach the
        /// caller.
        /// </summary>
        public frmArchive()
            {
            try
                {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "frmArchive(constructor)", strMsg);

                InitializeComponent();

                //--------------
                // init vars:
                //--------------
                InitVars(true);

                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "frmArchive(constructor)", strMsg);
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                // The constructor never rethrows; the only trace of a failure here is this log
                // entry.
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "frmArchive(constructor)", strMsgSh);
                }
            }

        #endregion


        #region Class Methods

        //---------------------------
        // Init Variables (At Load):
        //---------------------------
        private void InitVars(Boolean bFull)
            {
            try
                {
                // bFull true, used only by the constructor, also clears the archive flag and path
                // and reseeds the default. bFull false, used on form load, resets only the exit
                // code and the success flag. This keeps the values the caller set through the
                // properties between construction and Show.
                string strMsg = "Start(" + (bFull ? "Full" : "Partial") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "InitVars", strMsg);


                //--------------
                // Defualts:
                //--------------
                m_eFormExitCode = FormExitCodes.Unknown;
                m_bActionDoneOK = false;


                //--------------
                // Archive:
                //--------------
                if (bFull)
                    {
                    m_archive_bEn = false;
                    m_archive_strFilePathOnly = "";
                    // The default is the Program Files path returned by frmMain.strGetFolderPath,
                    // with a fixed subfolder appended using backslashes. frmArchive_Load later
                    // adopts it when no path is stored.
                    m_archive_strFilePathOnly_Default = frmMain.strGetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\CallaVio\\CI3GS\\Archive";
                    }


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "InitVars", strMsg);
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "InitVars", strMsgSh);
                }
            }


        //---------------------------------------
        // Initialize Dislog-Box View (At Load):
        //---------------------------------------
        private void InitDlgView()
            {
            try
                {
                // Runs once per load, after the default-path fallback. It validates the config
                // file reference and caches the result in m_appcfg_bValid for btnActivate_Click.
                // It then fills the status label, the textbox and the checkbox, and picks one of
                // four user messages.
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "InitDlgView", strMsg);


                Boolean bAppCfgValid = true;
                Boolean bArchiveValid = true;
                // Snapshot taken before cbxArchiveEn is synced further down, because assigning
                // Checked can raise CheckedChanged while this method is still running.
                Boolean bArchive_bEn = m_archive_bEn;

                //----------------------------
                // Check AppCfg Valid Status:
                //----------------------------
                bAppCfgValid = ((m_appcfg_strFileNameOnly != "") && (m_appcfg_strFilePathOnly != "") && (m_appcfg_strFileNameFull != "")) ? true : false;
                // A null string is not equal to "", so a null passes the first test. File.Exists
                // then returns false for null, so the config still ends up invalid.
                if (bAppCfgValid)
                    {
                    try
                        {
                        if (!File.Exists(m_appcfg_strFileNameFull))
                            {
                            bAppCfgValid = false;
                            }
                        }
                    catch
                        {
                        // An exception while probing the file counts as an invalid config instead
                        // of aborting the whole view setup.
                        bAppCfgValid = false;
                        }
                    }
                // Cached for btnActivate_Click, which reads this flag instead of probing the file
                // again. A file removed after load is only noticed when XML_eLoad reports an
                // error.
                m_appcfg_bValid = bAppCfgValid;


                //-------------------
                // Display AppCfg:
                //-------------------
                if (bAppCfgValid)
                    {
                    lblLocation_AppCfg.Text = "קובץ תצורת יישום נבחר.";
                    // Green marks a usable config file; the salmon colour in the other branch
                    // marks a missing one.
                    lblLocation_AppCfg.BackColor = Color.LightSeaGreen;
                    strMsg = "Application Config-File Selected.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "InitDlgView", strMsg);
                    }
                else
                    {
                    lblLocation_AppCfg.Text = "קובץ תצורת יישום לא נבחר...";
                    lblLocation_AppCfg.BackColor = Color.LightSalmon;
                    strMsg = "Application Config-File Not-Selected.";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "InitDlgView", strMsg);
                    }


                //------------------------
                // Display Archive Path:
                //------------------------
                string strArchivePath = m_archive_strFilePathOnly;
                // Null becomes empty and surrounding spaces are dropped, so a whitespace-only
                // stored path shows an empty textbox. The path is only displayed here; it is not
                // checked on disk.
                strArchivePath = strArchivePath == null ? "" : strArchivePath.Trim();
                bArchiveValid = strArchivePath.Length > 0 ? true : false;
                if (bArchiveValid)
                    {
                    tbxLocation.Text = strArchivePath;

                    strMsg = "Archive-Location found. - " + strArchivePath;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmConfig", "InitDlgView", strMsg);
                    }
                else
                    {
                    tbxLocation.Text = "";

                    strMsg = "Archive-Location not found...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmConfig", "InitDlgView", strMsg);
                    }

                // The browse button and the textbox follow the stored enable flag, not the
                // checkbox. The checkbox still holds its designer default (checked) until the
                // assignment below.
                btnLocation.Enabled = bArchive_bEn;
                tbxLocation.Enabled = bArchive_bEn;


                //-----------------------
                // Display User-Message:
                //-----------------------
                string strUserMsg = "...";
                Color eMsgColor = Color.LightSkyBlue;
                // There are four cases: config valid with archive on and a path, config valid with
                // archive on and no path, config valid with archive off, and config invalid. Only
                // the last one uses the salmon background.
                if (bAppCfgValid)
                    {
                    if (bArchive_bEn)
                        {
                        if (bArchiveValid)
                            {
                            strUserMsg = "קובץ תצורה מוכן להתאמה...";
                            eMsgColor = Color.LightSkyBlue;
                            }
                        else
                            {
                            strUserMsg = "אנא בחר\\י את קובץ התצורה...";
                            eMsgColor = Color.LightSkyBlue;
                            }
                        }
                    else
                        {
                        strUserMsg = "קובץ תצורה מוכן להתאמה (ללא ארכיון)...";
                        eMsgColor = Color.LightSkyBlue;
                        }
                    }
                else
                    {
                    strUserMsg = "אנא ביחרו קובץ תצורה במסך הקודם...";
                    eMsgColor = Color.LightSalmon;
                    }

                // If this changes the checkbox, CheckedChanged runs UpdateDlgView. UpdateDlgView
                // sets the same enablement as above from the same value, so this order leaves the
                // controls consistent.
                cbxArchiveEn.Checked = m_archive_bEn;

                GUI_SetUserMsg(strUserMsg, Color.Black, eMsgColor);
                // The success sound plays on every load, whichever message was chosen above.
                Sounds.bSound(Sounds.SoundTypes.Success);


                //-------------------
                // Finish Function:
                //-------------------
                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "InitDlgView", strMsg);
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "InitDlgView", strMsgSh);
                }
            }


        //-------------------------------
        // Update Dislog-Box View (At Change):
        //-------------------------------
        private void UpdateDlgView()
            {
            try
                {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "UpdateDlgView", strMsg);


                // Only the enablement of the browse controls follows the checkbox here. The enable
                // flag itself is written only by btnActivate_Click, so leaving through Back, Skip
                // or Cancel keeps archive_bEn unchanged.
                Boolean bSnapPathCtrlsEn = cbxArchiveEn.Checked ? true : false;
                btnLocation.Enabled = bSnapPathCtrlsEn;
                tbxLocation.Enabled = bSnapPathCtrlsEn;

                strMsg = "End(Archive " + (bSnapPathCtrlsEn ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "UpdateDlgView", strMsg);
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "UpdateDlgView", strMsgSh);
                }
            }


        //--------------------------------
        // Display Message To Application User:
        //--------------------------------
        private void GUI_SetUserMsg(string strText, Color eForeColor, Color eBackColor)
            {
            try
                {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "GUI_SetUserMsg", strMsg);


                // Every status message in this form goes through this large docked label. The \n
                // sequences in the error texts produce blank lines inside it.
                lblMsg.ForeColor = eForeColor;
                lblMsg.BackColor = eBackColor;
                lblMsg.Text = strText;


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "GUI_SetUserMsg", strMsg);
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "GUI_SetUserMsg", strMsgSh);
                }
            }


        //--------------------------------------
        // Set Class Properties To Archive Path:
        //--------------------------------------
        public bool bSetClassLocationProps_Archive(string strLocation, Boolean bCheckLocation)
            {
            try
                {
                // Stores a location as the archive folder only when it passes the checks, and
                // returns whether it was stored. bCheckLocation false skips the disk test;
                // btnActivate_Click uses that for cloud paths and for folders the user accepts
                // anyway.
                Boolean bRes = true;
                string strMsg = "Start(Loc=\"" + strLocation + "\"...";
                strMsg += bCheckLocation ? "[Check]." : "[No-Check].";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "bSetClassLocationProps_Archive", strMsg);


                //-----------------------------------------
                // Fix Location Path (from non-win path):
                //-----------------------------------------
                strLocation = frmMain.strPathFix(strLocation.Trim());
                String strArchivePath = strLocation;

                lock (m_lockGenAccess)
                    {
                    // Cleared before validation, so an empty or missing folder leaves the stored
                    // path empty instead of keeping an older value that the caller could mistake
                    // for the new one.
                    m_archive_strFilePathOnly = "";
                    }


                //------------------------
                // Check Input Parameters:
                //------------------------
                if (bRes == true)
                    {
                    // Tested after frmMain.strPathFix, so input that the normalisation turns into
                    // an empty string is also rejected.
                    if (strArchivePath == "")
                        {
                        bRes = false;
                        strMsg = "Empty Location/File string...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "bSetClassLocationProps_Archive", strMsg);
                        }
                    }


                //------------------
                // Check Location:
                //------------------
                if (bRes & bCheckLocation)
                    {
                    //------------
                    // Check Dir:
                    //------------
                    try
                        {
                        // Example: an existing "D:\Arc" stays valid and is stored below. A missing
                        // folder, or an exception from a malformed path, leaves bRes false and the
                        // stored path empty.
                        bRes = Directory.Exists(strArchivePath) ? true : false;
                        }
                    catch
                        {
                        bRes = false;
                        }

                    if (bRes == false)
                        {
                        strMsg = "Path not exist...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "bSetClassLocationProps_Archive", strMsg);
                        }
                    }


                //-----------------
                // Set Variables:
                //-----------------
                if (bRes == true)
                    {
                    lock (m_lockGenAccess)
                        {
                        // Reached only when every enabled check passed, so the field holds either
                        // a validated path or an empty string.
                        m_archive_strFilePathOnly = strArchivePath;
                        }
                    }


                //-----------------
                // End Of Function:
                //-----------------
                strMsg = "End(" + (bRes ? "OK) - " : "Error)...") + "Path=\"" + strArchivePath + "\".";
                DebugView.Write(bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "bSetClassLocationProps_Archive", strMsg);

                return bRes;
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "bSetClassLocationProps_Archive", strMsgSh);
                // The catch returns false without restoring anything, so an exception after the
                // clearing step leaves the stored path empty.
                return false;
                }
            }


        //---------------------------
        // Create Shortcut To File:
        //---------------------------
        private Boolean bCreateShortcut(string strStctName, string strStctIconLocation, string strStctTargetPath, string strStctLocation)
            {
            try
                {
                //----------------
                // Function vars:
                //----------------
                Boolean bRes = true;
                // Creates a shortcut file named strStctName inside the existing folder
                // strStctLocation, pointing at strStctTargetPath with the given icon, and replaces
                // any file of that name. It returns false when an argument is null or empty, the
                // folder is missing, or a COM step throws.
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "bCreateShortcut", strMsg);


                //---------------------------
                // Check Input Parameters:
                //---------------------------
                if (bRes == true)
                    {
                    // The checks stop at the first empty argument, but the method does not return.
                    // The folder test below still runs, and every later step is gated on bRes.
                    if ((strStctName == null) || (strStctName.Length <= 0))
                        {
                        bRes = false;
                        }
                    else if ((strStctIconLocation == null) || (strStctIconLocation.Length <= 0))
                        {
                        bRes = false;
                        }
                    else if ((strStctTargetPath == null) || (strStctTargetPath.Length <= 0))
                        {
                        bRes = false;
                        }
                    else if ((strStctLocation == null) || (strStctLocation.Length <= 0))
                        {
                        bRes = false;
                        }
                    }


                //------------------------
                // Get file & path names:
                //------------------------
                string strSourcePath = Application.StartupPath;
                string strDestPath = strStctLocation;
                // The name is appended exactly as given, after a backslash. Example: "App.lnk" in
                // "C:\Users\Public\Desktop" gives "C:\Users\Public\Desktop\App.lnk".
                string strDestFile = strDestPath + @"\" + strStctName;


                //-------------------------
                // Check that Dest Exist:
                //-------------------------
                if (!Directory.Exists(strDestPath))
                    {
                    bRes = false;
                    strMsg = "Shortcut destination-location not exist...\"" + strDestPath + "\".";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "bCreateShortcut", strMsg);
                    }


                //-------------------------
                // Delete any old shortcut:
                //-------------------------
                if ((bRes == true) && File.Exists(strDestFile))
                    {
                    // The old file is removed first, so a failure in the creation steps leaves no
                    // shortcut at all rather than the previous one.
                    File.Delete(strDestFile);
                    }


                //-----------------
                // Create Shortcut:
                //-----------------
                if (bRes == true)
                    {
                    //-------------------
                    // Create Shell Link
                    //-------------------
                    Guid clsidShell = new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8");
                    // The shell object is created late-bound from this CLSID. CreateShortcut,
                    // TargetPath, IconLocation and Save are resolved at run time through dynamic,
                    // so a misspelt member fails only when it executes.
                    Type shellObject = Type.GetTypeFromCLSID(clsidShell);
                    dynamic scObj = Activator.CreateInstance(shellObject);


                    try
                        {
                        dynamic sc = scObj.CreateShortcut(strDestFile);


                        try
                            {
                            // Nothing is written to disk until Save. An exception in any of the
                            // three steps is logged and makes the result false without leaving the
                            // method.
                            sc.TargetPath = strStctTargetPath;
                            sc.IconLocation = strStctIconLocation;
                            sc.Save();
                            }
                        catch (Exception ex)
                            {
                            bRes = false;
                            strMsg = "Shortcut creation failure..." + ex.Message;
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "bCreateShortcut", strMsg);
                            }
                        finally
                            {
                            // FinalReleaseComObject drops the runtime wrapper's references at once
                            // instead of waiting for garbage collection. The link object is
                            // released before the shell object that produced it.
                            Marshal.FinalReleaseComObject(sc);
                            }
                        }
                    catch (Exception ex)
                        {
                        bRes = false;
                        strMsg = "Shortcut shell creation failure..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "bCreateShortcut", strMsg);
                        }
                    finally
                        {
                        // Runs even when CreateShortcut itself threw, so the shell object is
                        // released on every path once it exists.
                        Marshal.FinalReleaseComObject(scObj);
                        }
                    }


                //-----------------
                // End function:
                //-----------------
                strMsg = "End(" + bRes.ToString() + ").";
                DebugView.Write(bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "bCreateShortcut", strMsg);
                return bRes;
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "bCreateShortcut", strMsgSh);
                return false;
                }
            }


        //-----------------------------------
        // Check Path if it is a Cloud One:
        //-----------------------------------
        public bool bIsPathCloud(string strPath)
            {
            try
                {
                string strMsg = "Start(\"" + strPath + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "bIsPathCloud", strMsg);


                //----------------
                // Function vars:
                //----------------
                bool bRes = true;
                bool bIsCloud = false;


                //---------------------------
                // Check Input Parameters:
                //---------------------------
                if (string.IsNullOrWhiteSpace(strPath))
                    {
                    bRes = false;
                    strMsg = "Empty Path...";
                    }

                if (bRes == false)
                    {
                    strMsg = "Input-Params Mismatch..." + strMsg;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "bIsPathCloud", strMsg);
                    }


                //-------------------------
                // Check Cloud Pretext...
                //-------------------------
                if (bRes == true)
                    {
                    strPath = strPath.Trim().ToLower();
                    if (strPath.StartsWith("http"))
                        {
                        bIsCloud = true;
                        }
                    }


                strMsg = "End(" + (bRes ? "OK) - " : "Error)...") + (bIsCloud ? "Cloud" : "Non-Cloud") + " Path.";
                DebugView.Write(bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "bIsPathCloud", strMsg);

                // Returns bIsCloud rather than bRes, so a blank input looks the same as a local
                // path. btnActivate_Click only calls this after rejecting blank text.
                return bIsCloud;
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "bIsPathCloud", strMsgSh);
                return false;
                }
            }

        #endregion


        #region Buttons Event-Handler Functions

        //-------------------------------------
        // button: btnBack: Click
        //-------------------------------------
        private void btnBack_Click(object sender, EventArgs e)
            {
            try
                {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnBack_Click", strMsg);


                //---------------
                // Abort start
                //---------------
                m_eFormExitCode = FormExitCodes.Back;


                //---------------
                // Finish
                //---------------
                GUI_SetUserMsg("פעולה בוטלה...", Color.Black, Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);

                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "btnBack_Click", strMsg);
                // Close is the last statement, so if anything above throws, the catch sets Unknown
                // and the form stays open.
                Close();
                }
            catch (Exception ex)
                {
                m_eFormExitCode = FormExitCodes.Unknown;
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "btnBack_Click", strMsgSh);
                }
            }



        //-------------------------------------
        // button: btnActivate: Click
        //-------------------------------------
        private void btnActivate_Click(object sender, EventArgs e)
            {
            try
                {
                // Validates the chosen archive settings and writes them into the config file. On
                // success it shows a green message, waits c_gui_dwOKDelayMs and closes with
                // Accept. On failure it stays open with a salmon message that ends with the reason
                // collected in strResMsg.
                Boolean bRes = true;
                bool bCloud_Archive = false, bEN_Archive;
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);


                GUI_SetUserMsg("מעדכן מיקום ארכיון...", Color.Black, Color.LightSkyBlue);


                //------------
                // Vars:
                //------------
                string strResMsg = "...";
                // strValue_Archive stays empty while the archive is disabled. strResMsg holds the
                // single reason shown to the user on failure, and a later reason overwrites an
                // earlier one.
                string strValue_Archive="", strAppConfigFileName;
                Boolean bAppCfgValid, bLocationArchive_Valid = false;
                DalriNia.FileConfig.XMLFileStatus eXMLRes;


                //-------------------------
                // UI (Controls) Handling:
                //-------------------------
                bEN_Archive = cbxArchiveEn.Checked ? true : false;


                //--------------------
                // Assemble Settings:
                //--------------------
                lock (m_lockGenAccess)
                    {
                    // The config validity comes from InitDlgView at load time and is not re-probed
                    // here.
                    bAppCfgValid = m_appcfg_bValid;
                    strAppConfigFileName = m_appcfg_strFileNameFull;

                    //-----------------
                    // Temporary-Set:
                    //-----------------
                    m_archive_bEn = bEN_Archive;
                    }


                //--------------------------
                // Set Module-Params Base:
                //--------------------------
                strMsg = "Module-Vars: AppCfg-File " + (bAppCfgValid ? "" : "Non-") + "Valid - \"" + strAppConfigFileName + "\" , \n";
                strMsg += "Archive " + (bEN_Archive ? "Enabled" : "Disabled") + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);


                //------------------------------------
                // Verify App-Config File Validity...
                //------------------------------------
                if (!bAppCfgValid)
                    {
                    //-----------------
                    // Update Vars...
                    //-----------------
                    bRes = false;
                    strResMsg = "אין הפנייה לקובץ התצורה...\n\nניתן לבחור את קובץ התצורה במסך הקודם.";
                    strMsg = "App-Config File not selected...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                    }


                //--------------------
                // Verify Archive Path...
                //--------------------
                if (bRes & bEN_Archive)
                    {
                    //-----------------------
                    // Get Path and Verifyit
                    //-----------------------
                    strValue_Archive = tbxLocation.Text;
                    if (String.IsNullOrWhiteSpace(strValue_Archive))
                        {
                        bRes = false;
                        strResMsg = "תיקיית הארכיון לא הוגדרה...";
                        }

                    //----------------
                    // Display...
                    //----------------
                    strMsg = "Archive-Path " + (bRes ? "Has Content." : "is Empty...");
                    DebugView.Write(bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                    }


                //------------------------
                // Tag Path as Cloud/Non...
                //------------------------
                if (bRes & bEN_Archive)
                    {
                    // Cloud paths are stored without a disk test, while local ones must exist. A
                    // cloud path fails only if it becomes empty after frmMain.strPathFix. A
                    // missing local "D:\Missing" fails and leaves the stored path empty.
                    bCloud_Archive = bIsPathCloud(strValue_Archive);

                    //-------------------------------------
                    // Assemble and Verify Folder Exist...
                    //-------------------------------------
                    bLocationArchive_Valid = bCloud_Archive ? bSetClassLocationProps_Archive(strValue_Archive, false) : bSetClassLocationProps_Archive(strValue_Archive, true);
                    if (!bLocationArchive_Valid)
                        {
                        // This reason is kept for the final error text unless a prompt below
                        // rescues the path.
                        strResMsg = "תיקיית הארכיון לא נמצאה...\n\n[" + (bCloud_Archive ? "Cloud" : "Local-Disk") + "]\n" + strValue_Archive;
                        }

                    //----------------
                    // Display...
                    //----------------
                    strMsg = "Archive-Path " + (bLocationArchive_Valid ? "Found - " : "Missing...") + "[" + (bCloud_Archive ? "Cloud" : "Local-Disk") + "]:\"" + strValue_Archive + "\".";
                    DebugView.Write(bLocationArchive_Valid ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                    }


                //------------------------------------------------------
                // Requests Interaction if Output Location not found:
                //------------------------------------------------------
                if (bRes & bEN_Archive)
                    {
                    if (!bLocationArchive_Valid)
                        {
                        // Only local paths are offered for creation. A cloud path that failed to
                        // store goes straight to the accept prompt in the next block.
                        if (!bCloud_Archive)
                            {
                            //---------------------
                            // Launch Ask-Dialog:
                            //---------------------
                            strMsg = "Archive-Path Create Request.";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);


                            // Yes is the default button, so pressing Enter creates the folder.
                            DialogResult dlgRes = MessageBox.Show("תיקיית הארכיון לא נמצאה..." + "\n\nהאם לייצר אותה?" + "\n\n", "עוזר התקנת CI3 - אזהרה...", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                            if (dlgRes == DialogResult.Yes)
                                {
                                strMsg = "Archive-Path Create Answer - Yes.";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);


                                //-------------------------------
                                // Create Path:
                                //-------------------------------
                                try
                                    {
                                    // CreateDirectory also creates missing parent folders and does
                                    // nothing if the folder already exists. A failure gets its own
                                    // message box but does not end the method; the re-check below
                                    // decides.
                                    Directory.CreateDirectory(strValue_Archive);
                                    strMsg = "Archive-Path was Created - \"" + strValue_Archive + "\".";
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                                    }
                                catch (Exception ex)
                                    {
                                    strResMsg = "שגיאה ביצירת תיקיית המידע...\n\n";
                                    strResMsg += "\"" + strValue_Archive + "\".\n\n";
                                    strResMsg += ex.Message;


                                    MessageBox.Show(strResMsg, "עוזר התקנת CI3 - אזהרה...", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);


                                    strMsg = "Archive-Path Creation Failure..." + ex.Message;
                                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                                    }


                                //------------------
                                // Check Existance
                                //------------------
                                bLocationArchive_Valid = bSetClassLocationProps_Archive(strValue_Archive, true);
                                strMsg = "Post Creation: Archive-Path " + (bLocationArchive_Valid ? "Exist - " : "Missing...") + "\"" + strValue_Archive + "\".";
                                DebugView.Write(bLocationArchive_Valid ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                                }
                            else
                                {
                                strMsg = "Archive-Path Create Answer - No.";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                                }
                            }
                        }
                    }


                //------------------------------------------------------
                // Requests Interaction if Output Location not found:
                //------------------------------------------------------
                if (bRes & bEN_Archive)
                    {
                    // Reached whenever the path is still invalid, whether the user declined
                    // creation, creation failed, or the path is a cloud path that failed to store.
                    if (!bLocationArchive_Valid)
                        {
                        strMsg = "Archive-Path Accept Request.";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);


                        // The user may keep a folder that does not exist, such as a share that is
                        // currently offline.
                        DialogResult dlgRes = MessageBox.Show("תיקיית הארכיון לא נמצאה..." + "\n\nהאם לקבל אותה בכל זאת?" + "\n\n", "עוזר התקנת CI3 - אזהרה...", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        if (dlgRes == DialogResult.Yes)
                            {
                            strMsg = "Archive-Path Accept Answer - Yes.";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                            
                            //------------------
                            // Check Existance
                            //------------------
                            bRes = bSetClassLocationProps_Archive(strValue_Archive, false);
                            strMsg = "Post Accept: Archive-Path " + (bRes ? "OK - " : "Failure...") + "\"" + strValue_Archive + "\".";
                            DebugView.Write(bLocationArchive_Valid ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                            }
                        else
                            {
                            // Declining ends the attempt; nothing is saved, and the form stays
                            // open for another try.
                            bRes = false;
                            strMsg = "Archive-Path Accept Answer - No.";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                            }
                        }
                    }
                
                
                //-------------------------
                // Save to App-Config-File:
                //---------------------------
                if (bRes == true)
                    {
                    //-------------
                    // Load File:
                    //-------------
                    DalriNia.FileConfig.cfg = new DalriNia.FileConfig.Cfg(0);
                    DalriNia.FileConfig.Gen_strFileName = strAppConfigFileName;
                    eXMLRes = DalriNia.FileConfig.XML_eLoad();
                    // Status codes below 100 are logged as success. Codes 100 to 199 are still
                    // accepted but logged as a warning, and 200 or more aborts. For example, 150
                    // continues, while 200 stops and is shown to the user.
                    if ((int)eXMLRes >= 200)
                        {
                        bRes = false;
                        strResMsg = "שגיאה בטעינת קובץ תצורה...\n\n[Res = " + eXMLRes.ToString() + "]";
                        }

                    strMsg = "App-Config XML-File " + (bRes ? "Loaded OK - " : "Loading Error...") + "[Res = " + eXMLRes.ToString() + "].";
                    DebugView.Write(((int)eXMLRes < 100) ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);


                    //-----------------------
                    // Update Setting-File:
                    //-----------------------
                    if (bRes == true)
                        {
                        //-----------------------
                        // Copy Params To File:
                        //-----------------------
                        DalriNia.FileConfig.Cfg cfgTemp = new DalriNia.FileConfig.Cfg(0);
                        lock (m_lockGenAccess)
                            {
                            // Read back from the fields rather than the locals, so the saved path
                            // is the one bSetClassLocationProps_Archive normalised and stored, not
                            // the raw textbox text.
                            bEN_Archive = m_archive_bEn;
                            strValue_Archive = m_archive_strFilePathOnly;
                            }

                        // The edited value is assigned back to FileConfig.cfg, so the change lands
                        // whether Cfg is copied by value or shared by reference. The Cfg(0) built
                        // just above is replaced here.
                        cfgTemp = DalriNia.FileConfig.cfg;
                        cfgTemp.val.Archive.bEnable = bEN_Archive;
                        // With the archive disabled, only the enable flag changes, and the
                        // previous path stays in the file.
                        if (bEN_Archive == true) cfgTemp.val.Archive.strPath = strValue_Archive;
                        DalriNia.FileConfig.cfg = cfgTemp;


                        strMsg = "App-Config/Archive is updated - ";
                        strMsg += (cbxArchiveEn.Checked) ? "[Enabled] , \"" + strValue_Archive + "\"." : "[Disabled]."; ;
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                        }


                    //-------------
                    // Save File:
                    //-------------
                    if (bRes == true)
                        {
                        // Uses the same status thresholds as the load: 200 or more fails, and 100
                        // to 199 passes with a warning in the log.
                        eXMLRes = DalriNia.FileConfig.XML_eSave();
                        if ((int)eXMLRes >= 200)
                            {
                            bRes = false;
                            strResMsg = "שגיאה בשמירת קובץ תצורה...\n\n[Res = " + eXMLRes.ToString() + "]";
                            }

                        strMsg = "App-Config XML-File " + (bRes ? "Saved OK - " : "Saving Error...") + "[Res = " + eXMLRes.ToString() + "].";
                        DebugView.Write(((int)eXMLRes < 100) ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);
                        }
                    }


                if (bRes == true)
                    {
                    //-----------------------
                    // Message: Operation OK
                    //-----------------------
                    strResMsg = "מיקום ארכיון עודכן בהצלחה.";
                    GUI_SetUserMsg(strResMsg, Color.Black, Color.LightSeaGreen);
                    Sounds.bSound(Sounds.SoundTypes.Success);
                    }
                else
                    {
                    //--------------------------
                    // Message: Operation Error
                    //--------------------------
                    strResMsg = "[שגיאה בעדכון מיקום ארכיון]" + "\n\n" + strResMsg;
                    GUI_SetUserMsg(strResMsg, Color.Black, Color.LightSalmon);
                    Sounds.bSound(Sounds.SoundTypes.Warning);
                    }


                //---------------
                // Finish
                //---------------
                if (bRes == true)
                    {
                    // Accept and the done flag are set only here. A failed attempt leaves the exit
                    // code as InitVars set it, so the user can correct the input and press again.
                    m_eFormExitCode = FormExitCodes.Accept;
                    m_bActionDoneOK = true;
                    }

                strMsg = "End(" + (bRes ? "OK)." : "Error)...");
                DebugView.Write(bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsg);


                //-----------------------
                // Auto Close Dlg-Form:
                //-----------------------
                if (bRes == true)
                    {
                    // Repaints the success message immediately, because the sleep below blocks the
                    // UI thread and no paint happens before Close.
                    lblMsg.Refresh();
                    Thread.Sleep((int)c_gui_dwOKDelayMs);

                    Close();
                    }
                }
            catch (Exception ex)
                {
                // An unexpected exception marks the exit as Unknown and keeps the form open.
                // Fields already changed before the throw, such as m_archive_bEn, are not rolled
                // back.
                m_eFormExitCode = FormExitCodes.Unknown;
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "btnActivate_Click", strMsgSh);
                GUI_SetUserMsg("טעות כללית...", Color.Black, Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);
                }
            }



        //-------------------------------------
        // button: btnSkip: Click
        //-------------------------------------
        private void btnSkip_Click(object sender, EventArgs e)
            {
            try
                {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnSkip_Click", strMsg);


                //---------------
                // Abort start
                //---------------
                m_eFormExitCode = FormExitCodes.Skip;


                //---------------
                // Finish
                //---------------
                GUI_SetUserMsg("הפעולה בוטלה...", Color.Black, Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "btnSkip_Click", strMsg);
                // Close runs only when nothing above threw; otherwise the catch sets Unknown and
                // the form stays open.
                Close();
                }
            catch (Exception ex)
                {
                m_eFormExitCode = FormExitCodes.Unknown;
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "btnSkip_Click", strMsgSh);
                }
            }



        //-------------------------------------
        // button: btnCancel: Click
        //-------------------------------------
        private void btnCancel_Click(object sender, EventArgs e)
            {
            try
                {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnCancel_Click", strMsg);


                //---------------
                // Abort start
                //---------------
                m_eFormExitCode = FormExitCodes.Abort;


                //---------------
                // Finish
                //---------------
                GUI_SetUserMsg("הפעולה בוטלה...", Color.Black, Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "btnCancel_Click", strMsg);
                Close();
                }
            catch (Exception ex)
                {
                m_eFormExitCode = FormExitCodes.Unknown;
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "btnCancel_Click", strMsgSh);
                }
            }

        #endregion


        #region Form Event-Handler Functions

        //-------------------------------------
        // form: Load()
        //-------------------------------------
        private void frmArchive_Load(object sender, EventArgs e)
        {
            try
            {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "frmArchive_Load", strMsg);

                // Load runs after the caller has set the properties. The partial reset touches
                // only the exit state, and the fallback and InitDlgView then build the view from
                // the caller's values.
                InitVars(false);

                //-------------------------------
                // Archive-Default-Setting-Check:
                //-------------------------------
                string strArchivePath = m_archive_strFilePathOnly;
                string strArchivePath_Default = m_archive_strFilePathOnly_Default;
                // Whitespace-only paths count as empty. Example: a stored "" with a default of "
                // C:\Arc  " becomes "C:\Arc". When both are blank the path stays empty and the
                // textbox shows nothing. The default is not checked on disk here;
                // btnActivate_Click does that.
                if (string.IsNullOrWhiteSpace(strArchivePath))
                {
                    strMsg = "Archive-Path ";


                    if (!string.IsNullOrWhiteSpace(strArchivePath_Default))
                    {
                        m_archive_strFilePathOnly = strArchivePath_Default.Trim();
                        strMsg += "Chenged - ";
                    }
                    else
                    {
                        strMsg += "Stays as is...";
                    }


                    //----------------
                    // Display...
                    //----------------
                    strMsg += "\"" + m_archive_strFilePathOnly + "\".";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "frmArchive_Load", strMsg);
                }

                // ---------------------------------------
                // משיכת הטופס למעלה
                // ---------------------------------------
                this.TopMost = true; 
                // Making the form topmost for a moment and repainting pulls it in front of other
                // windows, and clearing TopMost afterwards restores normal stacking. The two 100
                // ms sleeps block the UI thread during Load.
                System.Threading.Thread.Sleep(100); 
                this.Refresh(); 
                this.TopMost = false; 
                System.Threading.Thread.Sleep(100);
                this.Refresh();


                // Called last, so the view reflects the fallback path chosen above.
                InitDlgView();

                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "frmArchive_Load", strMsg);
            }
            catch (Exception ex)
            {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "frmArchive_Load", strMsgSh);
            }
        }


        //-------------------------------------
        // form: cbxArchiveEn.CheckedChanged()
        //-------------------------------------
        private void cbxArchiveEn_CheckedChanged(object sender, EventArgs e)
            {
            try
                {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "cbxArchiveEn_CheckedChanged", strMsg);


                // Only control enablement changes; the enable choice is committed when
                // btnActivate_Click runs.
                UpdateDlgView();


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmArchive", "cbxArchiveEn_CheckedChanged", strMsg);
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "cbxArchiveEn_CheckedChanged", strMsgSh);
                }
            }



        //-------------------------------------
        // form: btnLocation.Click()
        //-------------------------------------
        private void btnLocation_Click(object sender, EventArgs e)
            {
            try
                {
                // Uses a file dialog as a folder picker. The user navigates into the wanted folder
                // and confirms any file name, existing or not, and only the folder part of the
                // result is kept.
                OpenFileDialog dlg = new OpenFileDialog();
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_Click", strMsg);


                //-----------------------------------------------
                // Parse last path (if one) so to open dlg well:
                //-----------------------------------------------
                Boolean bRes = true;
                // "---" is the placeholder shown in the dialog's name box when no real file is
                // known, so the user can confirm without typing a name.
                string strFileName_No = "---", strFileName, strFilePath, strMsg2, strDlgLocation;
                string strFileName_Test, strDirName_Test;
                Color eMsgColor;


                strFileName = strFileName_No;
                strFileName_Test = strFileName;

                // C:\ is the starting folder whenever the textbox yields nothing usable.
                strFilePath = "C:\\";
                strDirName_Test = strFilePath;

                strMsg2 = "...";
                eMsgColor = Color.LightSkyBlue;


                //----------------------
                // Copy Last Location:
                //----------------------
                strDlgLocation = tbxLocation.Text;
                strMsg = "Last-Dir Used was \"" + tbxLocation.Text + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_Click", strMsg);


                //------------------------
                // Break apart to dir and filename:
                //------------------------
                if (!string.IsNullOrWhiteSpace(strDlgLocation))
                    {
                    try
                        {
                        // Trimming the string
                        char cSepDir, cSepAlt;
                        char cLastSymbol;


                        strDlgLocation = strDlgLocation.Trim();


                        //------------------
                        // Path Validation:
                        //------------------
                        cSepDir = Path.DirectorySeparatorChar;
                        cSepAlt = Path.AltDirectorySeparatorChar;
                        // Last() needs a non-empty string, which the IsNullOrWhiteSpace test and
                        // the Trim above guarantee.
                        cLastSymbol = strDlgLocation.Last();

                        // Text without an extension or a trailing separator is taken as a folder:
                        // "D:\Arc" becomes "D:\Arc\", giving FileInfo an empty Name and a
                        // DirectoryName of "D:\Arc". A folder whose name contains a dot, such as
                        // "D:\Arc.v2", is treated as a file inside D:\.
                        if (!Path.HasExtension(strDlgLocation))
                            {
                            if ((cLastSymbol != cSepDir) && (cLastSymbol != cSepAlt))
                                {
                                strDlgLocation = strDlgLocation + cSepDir;
                                }
                            }


                        //------------------------
                        // Break apart to dir and filename:
                        //------------------------
                        FileInfo stcFile = new FileInfo(strDlgLocation);

                        // Filename Access:
                        strFileName_Test = stcFile.Name;
                        // The file name is kept only if that file exists, otherwise the
                        // placeholder is used. Likewise the folder below is kept only if it
                        // exists, otherwise the dialog starts at C:\.
                        strFileName = (!string.IsNullOrWhiteSpace(strFileName_Test) && stcFile.Exists) ? strFileName_Test.Trim() : strFileName_No;

                        // Path-only Access:
                        strDirName_Test = stcFile.DirectoryName;
                        strFilePath = (!string.IsNullOrWhiteSpace(strDirName_Test) && stcFile.Directory.Exists) ? strDirName_Test.Trim() : "C:\\";


                        //-----------------------
                        // Display Initial Dir:
                        //-----------------------
                        strMsg = "Initial Dir - \"" + strFilePath + "\" , Initial File - \"" + strFileName + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_Click", strMsg);
                        }
                    catch (Exception ex)
                        {
                        // FileInfo throws on malformed text, such as illegal characters, and the
                        // dialog then starts from both fallbacks.
                        strFileName = strFileName_No;
                        strFilePath = "C:\\";


                        strMsg = "Failure getting initial Dir & Filename..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_Click", strMsg);
                        }
                    }


                //-------------------
                // To quiet "." path:
                //-------------------
                if (strFilePath == ".")
                    {
                    // A relative "." becomes the absolute current directory; if that lookup
                    // throws, "." is kept.
                    try
                        {
                        strFilePath = Directory.GetCurrentDirectory();
                        }
                    catch
                        {
                        strFilePath = ".";
                        }
                    }


                //-----------------------
                // Display Initial Dir:
                //-----------------------
                strMsg = "DialogBox Initial Dir - \"" + strFilePath + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_Click", strMsg);


                //-----------------
                // Launch Dialog:
                //-----------------
                dlg.InitialDirectory = strFilePath;
                dlg.FileName = strFileName;
                // CheckFileExists false lets the placeholder or any typed name be confirmed.
                // CheckPathExists true makes the dialog reject a folder that does not exist.
                dlg.CheckFileExists = false;
                dlg.CheckPathExists = true;
                dlg.Title = "אנא בחר\\י את תיקיית הארכיון...";
                if (dlg.ShowDialog() == DialogResult.OK)
                    {
                    //-----------------------------------------------
                    // Parse selected path so to store in UI-Control
                    //-----------------------------------------------
                    strFileName = dlg.FileName;
                    if (!string.IsNullOrWhiteSpace(strFileName))
                        {
                        strFileName = strFileName.Trim();
                        try
                            {
                            // Parse file name and extension
                            FileInfo stcFile = new FileInfo(strFileName);
                            // Only the folder of the confirmed name is used, with a trailing
                            // separator added. Choosing "D:\Arc\---" yields "D:\Arc\". An empty
                            // DirectoryName falls back to C:\, and an exception gives an empty
                            // string that the store step rejects.
                            strFileName = stcFile.DirectoryName;
                            if (!string.IsNullOrWhiteSpace(strFileName))
                                {
                                if ((strFileName.EndsWith(Path.DirectorySeparatorChar.ToString()) == false) && (strFileName.EndsWith(Path.AltDirectorySeparatorChar.ToString()) == false))
                                    {
                                    strFileName = strFileName + Path.DirectorySeparatorChar.ToString();
                                    }
                                }
                            else
                                {
                                strFileName = "C:\\";
                                }
                            }
                        catch
                            {
                            strFileName = "";
                            }
                        }
                    else
                        {
                        strFileName = "";
                        }


                    //----------------------
                    // Copy User Selection:
                    //----------------------
                    tbxLocation.Text = strFileName;
                    // The textbox shows the folder as chosen, while the stored path is the
                    // normalised one. The disk test runs again even though the dialog already
                    // required the folder to exist.
                    bRes = bSetClassLocationProps_Archive(strFileName, true);


                    //------------------------
                    // Display User Message:
                    //------------------------
                    strMsg2 = bRes ? m_archive_strFilePathOnly : "נבחר מיקום תיקיית ארכיון שגוי...";
                    // On success the message shows the stored path. On rejection
                    // bSetClassLocationProps_Archive has already emptied the stored path.
                    eMsgColor = bRes ? Color.LightSkyBlue : Color.LightSalmon;
                    GUI_SetUserMsg(strMsg2, Color.Black, eMsgColor);


                    //----------------
                    // Display...
                    //----------------
                    strMsg = "Archive-Folder " + (bRes ? "Selected - " : "Selection Failure...") + "\"" + m_archive_strFilePathOnly + "\".";
                    DebugView.Write(bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_Click", strMsg);
                    }


                //---------------
                // Finish
                //---------------
                strMsg = "End(" + (bRes ? "OK)." : "Error)...");
                // If the dialog was cancelled, bRes is still true and nothing changed, so the log
                // reports OK.
                DebugView.Write(bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_Click", strMsg);
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_Click", strMsgSh);
                }
            }



        //-------------------------------------
        // form: btnLocation_MatchToData.Click()
        //-------------------------------------
        private void btnLocation_MatchToData_Click(object sender, EventArgs e)
            {
            try
                {
                // Resets the archive folder to the default path. The trimmed default goes into the
                // stored path and the textbox without a disk test or frmMain.strPathFix, and
                // existence is checked only when btnActivate_Click runs. A blank default changes
                // nothing and shows a salmon message.
                Boolean bRes = true;
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_MatchToData_Click", strMsg);


                //----------------
                // Function vars:
                //----------------
                string strArchivePath, strArchivePathDef;
                string strMsg2, strMsg3;
                Color eMsgColor;


                //-------------------------
                // Get Current Settings:
                //-------------------------
                strArchivePath = "";
                strArchivePathDef = "";

                strMsg2 = "...";
                eMsgColor = Color.LightSkyBlue;

                lock (m_lockGenAccess)
                    {
                    // On the blank-default branch, this current path is what the log reports as
                    // kept; otherwise it is replaced by the default below.
                    strArchivePath = m_archive_strFilePathOnly;
                    strArchivePathDef = m_archive_strFilePathOnly_Default;
                    }


                //-------------------------
                // New Path Settings:
                //-------------------------
                if (string.IsNullOrWhiteSpace(strArchivePathDef))
                    {
                    bRes = false;
                    }

                if (bRes == true)
                    {
                    //----------------------------
                    // Assemble and Verify Folder
                    //----------------------------
                    strArchivePathDef = strArchivePathDef.Trim();
                    strArchivePath = strArchivePathDef;


                    //-----------------------
                    // Copy User Selection:
                    //-----------------------
                    lock (m_lockGenAccess)
                        {
                        m_archive_strFilePathOnly = strArchivePathDef;
                        }


                    //------------------------
                    // Display User Message:
                    //------------------------
                    tbxLocation.Text = strArchivePathDef;
                    // The textbox is what btnActivate_Click reads, so this default is what gets
                    // validated and saved unless the user edits it first.
                    tbxLocation.Refresh();
                    }


                //----------------
                // Display...
                //----------------
                strMsg = "Archive-Path " + (bRes ? "Chenged - " : "Stays as is...") + "\"" + strArchivePath + "\".";
                DebugView.Write(bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_MatchToData_Click", strMsg);


                strMsg2 = bRes ? strArchivePath : "תיקיית המידע לא נבחרה...";
                eMsgColor = bRes ? Color.LightSkyBlue : Color.LightSalmon;
                // The message shows the new path in blue, or a salmon notice when no default was
                // available.
                GUI_SetUserMsg(strMsg2, Color.Black, eMsgColor);


                //----------------
                // Display...
                //----------------
                strMsg = "Archive-Folder" + (bRes ? " Selected - " : "(Default) Failure...") + "\"" + (bRes ? strArchivePath : strArchivePathDef) + "\".";
                DebugView.Write(bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_MatchToData_Click", strMsg);


                //---------------
                // Finish
                //---------------
                strMsg = "End(" + (bRes ? "OK)." : "Error)...");
                DebugView.Write(bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_MatchToData_Click", strMsg);
                }
            catch (Exception ex)
                {
                string strMsgSh = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmArchive", "btnLocation_MatchToData_Click", strMsgSh);
                }
            }
        #endregion
        }
    }
