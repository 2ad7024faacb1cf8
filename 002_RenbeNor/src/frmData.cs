/*
 * Lets the user pick a data folder, optionally appends a "CI3DATA" subfolder, creates it, and
 * writes its path over every "%%" token in an app-config file. The caller sets the appcfg_*
 * properties before showing the form. Load resets the per-run state, and InitDlgView checks that
 * file and fills the controls. Activate chains strGetTargetPath_Data, folder creation,
 * bSetClassLocationProps_Data and the two AppCfg_eContentReplace overloads, and eMerge folds their
 * results and AppCfg_eIsXMLStructOK's into one ranked code: below 1000 is success, 1000-1999 a
 * warning, 2000 and up an error. After closing, the caller reads eFormExitCode, bActionDoneOK and
 * AppData_strFolderPath.
 */
#region using...

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

using RenbeNor.Utils.DebugViewer;
using RenbeNor.Utils.Sounds;

using Microsoft.CSharp;

#endregion using...

namespace RenbeNor
{
    public partial class frmData : Form
    {
        #region Cons

        /// <summary>
        /// Milliseconds that btnActivate_Click blocks the UI thread after painting its success
        /// message and before closing, so 1000 keeps the result on screen for one second. It is
        /// cast to int where it is used.
        /// </summary>
        private const uint c_gui_dwOKDelayMs = 1000;

        #endregion Cons

        #region enums

        /// <summary>
        /// Result codes for the config update. The code compares the numeric value against bands
        /// rather than testing single members: 0 is OK, 1000 and up are warnings, 2000 and up are
        /// errors. Unnumbered members count on from their band start, so
        /// WRN_Content_DataToReplace_Missing is 1001 and ERR_InputParams is 2001. Inserting a
        /// member shifts the numbers after it but keeps its band, as long as a band holds fewer
        /// than 1000 members.
        /// </summary>
        public enum AppCfg_ContentReplace_ResultType
        {
            OK = 0,
            WRN_Start = 1000,
            WRN_Content_DataToReplace_Missing,              /// Can be OK for NOT REPLACE action...
            WRN_Content_DataToReplace_MissingCount,         /// Count-Occurrences return 0...
            WRN_Content_DataToReplace_SearchFailure,        /// Can be OK for NOT REPLACE action...
            WRN_Content_DataToReplace_SearchCountFailure,
            WRN_AppCfgFile_SaveFailure_Bkup,
            WRN_AppCfgFile_SaveMismatch_Bkup_NoFileToCopy,
            WRN_End,


            /// <summary>
            /// Everything from here up counts as an error. Each step in AppCfg_eContentReplace and
            /// AppCfg_eIsXMLStructOK is skipped once the running result reaches 2000, and
            /// btnActivate_Click treats such a result as a failed run.
            /// </summary>
            ERR_Start = 2000,
            ERR_InputParams,
            ERR_AppCfgFile_PathEmpty,
            ERR_AppCfgFile_PathMismatch,
            ERR_AppCfgFile_LoadFailure,
            ERR_AppCfgFile_ContentIsEmpty,
            ERR_AppCfgFile_Missing,
            ERR_Content_DataToReplace_Missing,              /// Can be OK for NOT REPLACE action...
            ERR_Content_DataToReplace_MissingCount,         /// Count-Occurrences return 0...
            ERR_Content_DataToReplace_SearchFailure,        /// Can be OK for NOT REPLACE action...
            ERR_Content_DataToReplace_SearchCountFailure,
            ERR_Content_ReplaceMismatch_TotalNewIsEmpty,
            ERR_Content_ReplaceMismatch_ChgOrgStillExist,
            ERR_Content_ReplaceFailure,
            ERR_ContentNew_Empty,
            ERR_ContentNew_XMLStruct_Empty,
            ERR_ContentNew_XMLStruct_Mismatch,
            ERR_ContentNew_XMLStruct_Mismatch_Ci3Struct,
            ERR_ContentNew_XMLStruct_Failure,
            ERR_ContentNew_XMLStruct_Failure_Ci3Struct,
            ERR_AppCfgFile_SaveMismatch_ContentIsEmpty,
            ERR_AppCfgFile_SaveFailure,
            ERR_AppCfgFile_SaveFailure_Bkup,
            /// <summary>
            /// Returned by the outer catch of each config-update method and by eMerge when it
            /// throws, so it marks an unexpected exception rather than one specific failed check.
            /// </summary>
            ERR_General,
            ERR_End,
        }; // AppCfg_ContentReplace_ResultType



        #endregion enums

        #region Static-Vars

        /// <summary>
        /// Static, so a single lock is shared by every frmData instance and by any outside code
        /// that takes it. The methods here take it around the folder path, the sub-folder flag and
        /// the config-valid flag. When InitDlgView sets the checkbox inside the lock, UpdateDlgView
        /// takes the lock again on the same thread, which re-enters instead of blocking.
        /// </summary>
        public static readonly object m_lockGenAccess = new object();
        private static bool m_bSoundsEn = false;



        /// <summary>
        /// Static switch shared by all instances and backed by m_bSoundsEn, which starts false. The
        /// property adds no logic of its own.
        /// </summary>
        public static bool bSoundsEn
        {
            get
            {
                {
                    return m_bSoundsEn;
                }
            }
            set
            {
                {
                    m_bSoundsEn = value;
                }
            }
        } // bSoundsEn

        #endregion Static-Vars

        #region Props

        /// <summary>
        /// Set to Back, Skip, Abort or Accept by the button handlers. InitVars and each handler's
        /// catch block reset it to Unknown. If the window is closed without any of those buttons,
        /// it keeps the Unknown that InitVars gave it at Load.
        /// </summary>
        private FormExitCodes m_eFormExitCode = FormExitCodes.Unknown;        
        /// <summary>
        /// Becomes true only at the end of a successful btnActivate_Click. InitVars clears it, so
        /// each showing of the form starts from false.
        /// </summary>
        private bool m_bActionDoneOK = false;

        /// <summary>
        /// Decided once by InitDlgView, from whether the config file existed when the form loaded.
        /// btnActivate_Click refuses to start while it is false. A file removed after loading is
        /// caught later instead, as ERR_AppCfgFile_Missing.
        /// </summary>
        private bool m_appcfg_bValid = false;
        /// <summary>
        /// The three app-config strings come from the caller. InitDlgView requires all three to be
        /// non-blank, but only the full name is passed on to be read and rewritten. The name-only
        /// and path-only values serve the check and the log.
        /// </summary>
        private string m_appcfg_strFileNameOnly = "";
        private string m_appcfg_strFilePathOnly = "";
        private string m_appcfg_strFileNameFull = "";

        /// <summary>
        /// Whether strGetTargetPath_Data should append "CI3DATA". The constructor's InitVars(true)
        /// sets it to true and InitDlgView copies it into the checkbox. UpdateDlgView and
        /// btnActivate_Click copy the checkbox back into it.
        /// </summary>
        private bool m_AppData_bCreateSubDir_CI3DATA = false;
        /// <summary>
        /// Starts as "C:\\" from the constructor and seeds the text box. btnActivate_Click first
        /// stores the raw text box value here. bSetClassLocationProps_Data then replaces it with
        /// the checked path, or with "" on failure, and that value is what replaces "%%" in the
        /// config file.
        /// </summary>
        private string m_AppData_strFolderPath = "";


        /// <summary>
        /// Writable, but Load runs InitVars(false), which sets it back to Unknown. A value assigned
        /// before the form is shown does not survive, so read it after the dialog closes.
        /// </summary>
        public FormExitCodes  eFormExitCode
        {
            get { return m_eFormExitCode; }
            set { m_eFormExitCode = value; }
        } // eFormExitCode

        public bool bActionDoneOK
        {
            get { return m_bActionDoneOK; }
        } // bActionDoneOK

        public bool appcfg_bValid
        {
            get { return m_appcfg_bValid; }
        } // appcfg_bValid

        /// <summary>
        /// Assign this and the two related properties before the form loads. InitDlgView reads them
        /// only once, during Load, to decide appcfg_bValid.
        /// </summary>
        public string appcfg_strFileNameOnly
        {
            get { return m_appcfg_strFileNameOnly; }
            set { m_appcfg_strFileNameOnly = value; }
        } // appcfg_strFileNameOnly

        public string appcfg_strFilePathOnly
        {
            get { return m_appcfg_strFilePathOnly; }
            set { m_appcfg_strFilePathOnly = value; }
        } // appcfg_strFilePathOnly

        public string appcfg_strFileNameFull
        {
            get { return m_appcfg_strFileNameFull; }
            set { m_appcfg_strFileNameFull = value; }
        } // appcfg_strFileNameFull

        /// <summary>
        /// A value set between construction and showing survives, because Load's partial InitVars
        /// leaves it alone. InitDlgView then shows it in the checkbox.
        /// </summary>
        public bool AppData_bCreateSubDir_CI3DATA
        {
            get { return m_AppData_bCreateSubDir_CI3DATA; }
            set { m_AppData_bCreateSubDir_CI3DATA = value; }
        } // AppData_bCreateSubDir_CI3DATA

        /// <summary>
        /// Read-only result. After an Accept exit it holds the path that was written into the
        /// config file; after a failed selection it can be empty.
        /// </summary>
        public string AppData_strFolderPath
        {
            get { return m_AppData_strFolderPath; }
        } // AppData_strFolderPath


        #endregion Props

        #region Metods

        #region Init & etc.

        /// <summary>
        /// Builds the controls, then runs the full InitVars so the folder path and sub-folder flag
        /// get their defaults. Exceptions raised inside are caught and logged rather than passed to
        /// the caller, even when InitializeComponent stops part-way.
        /// </summary>
        public frmData()
        {
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "frmData(constructor)", strMsg);

                InitializeComponent();

                InitVars(true);

                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "frmData(constructor)", strMsg);
            }
            catch ( Exception ex )
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "frmData(constructor)", strMsg);
            }
        } // frmData(constructor)

        /// <summary>
        /// Resets the per-run state. The exit code and done flag are cleared on every call. Only
        /// bFull, used by the constructor, also resets the folder path to "C:\\" and the sub-folder
        /// flag to true. Load passes false, so values a caller set between construction and showing
        /// are kept.
        /// </summary>
        private void InitVars(bool bFull)
        {
            try
            {
                String strMsg = "Start(" + (bFull ? "Full" : "Partial") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "InitVars", strMsg);

                m_eFormExitCode = FormExitCodes.Unknown;
                m_bActionDoneOK = false;


                if (bFull)
                {
                    lock (m_lockGenAccess)
                    {
                        m_AppData_bCreateSubDir_CI3DATA = true;
                        m_AppData_strFolderPath = "C:\\";
                    }
                }

                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "InitVars", strMsg);
            }
            catch ( Exception ex )
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "InitVars", strMsg);
            }
        } // InitVars

        /// <summary>
        /// Runs once from Load. It first decides appcfg_bValid from the three appcfg_* strings and
        /// the file's existence. It then paints the config-status label, copies the stored folder
        /// path into the text box, picks one of three user messages and colors, and copies the
        /// sub-folder flag into the checkbox. The bRes from the first part chooses both the label
        /// color and the message.
        /// </summary>
        private void InitDlgView()
        {
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "InitDlgView", strMsg);

                bool bRes = true;
                bool bActionEN = true;

                DebugView.MsgTypes eMsgType;
                String strData_AppCfg = "";
                String strLocation = "";
                String strMsgUser = "";
                Color eColorFore = System.Drawing.Color.LightGray;
                Color eColorBack = System.Drawing.Color.LightGray;


                strMsg = "App-Config File Details: FileName\"" + m_appcfg_strFileNameOnly + "\", Path=\"" + m_appcfg_strFilePathOnly + "\", FileNameFull=\"" + m_appcfg_strFileNameFull + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "InitDlgView", strMsg);


                strMsg = "App-Config File";
                eMsgType = DebugView.MsgTypes.InfoEx;

                // All three names must be non-blank before the disk is touched. Any blank one
                // marks the config invalid without looking for the file.
                if (!String.IsNullOrWhiteSpace(m_appcfg_strFileNameOnly) && !String.IsNullOrWhiteSpace(m_appcfg_strFilePathOnly) && !String.IsNullOrWhiteSpace(m_appcfg_strFileNameFull))
                {
                    try
                    {
                        // File.Exists returns false, rather than throwing, for missing files and
                        // most malformed paths. The catch covers anything else and treats it the
                        // same as a missing file.
                        if (File.Exists(m_appcfg_strFileNameFull))
                        {
                            strMsg += " Exist.";
                        }
                        else
                        {
                            bRes = false;
                            eMsgType = DebugView.MsgTypes.Warning;
                            strMsg += " Missing...";
                        }
                    }
                    catch (Exception ex_cfg)
                    {
                        bRes = false;
                        eMsgType = DebugView.MsgTypes.Warning;
                        strMsg += "-Failure..." + ex_cfg.Message;
                    }
                }
                else
                {
                    bRes = false;
                    eMsgType = DebugView.MsgTypes.Warning;
                    strMsg += "Name Mismatch...";
                }

                // Stored for btnActivate_Click, which checks this flag instead of testing the file
                // again.
                lock (m_lockGenAccess)
                {
                    m_appcfg_bValid = bRes;
                }

                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmData", "InitDlgView", strMsg);

                /// 2. set controls...
                strData_AppCfg = "קובץ תצורת יישום " + (bRes ? "נבחר." : "לא נבחר...");

                // Despite its name, eColorFore becomes the label's background: green when the
                // config file was found, salmon otherwise.
                eColorFore = (bRes ? Color.LightSeaGreen : Color.LightSalmon);

                lblLocation_AppCfg.Text = strData_AppCfg;
                lblLocation_AppCfg.BackColor = eColorFore;

                strMsg = "User-Message(lblLocation_AppCfg):\n\n\"" + strData_AppCfg + "\".";
                eMsgType = (bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning);
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmData", "InitDlgView", strMsg);



                lock (m_lockGenAccess)
                {
                    strLocation = m_AppData_strFolderPath;
                }

                // A null or whitespace-only path counts as no path and leaves the text box empty.
                // Otherwise the trimmed value is shown, e.g. "  D:\Work " becomes "D:\Work".
                strLocation = (String.IsNullOrWhiteSpace(strLocation) ? "" : strLocation.Trim());
                bActionEN = (strLocation.Length > 0);

                tbxLocation.Text = (bActionEN ? strLocation : "");

                strMsg = "Data-Folder Location Text " + (bActionEN ? "Found - \"" + strLocation + "\"." : "Not Found...");
                eMsgType = (bActionEN ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning);
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmData", "InitDlgView", strMsg);

                strMsgUser = "...";
                eColorBack = Color.Wheat;
                // Three cases. A valid config with a folder gives the ready message on wheat. A
                // valid config without a folder asks for a folder. An invalid config asks for a
                // config file from the previous screen, on salmon, whatever the folder state.
                if (bRes)
                {
                    if (bActionEN)
                    {
                        strMsgUser = "קובץ תצורה מוכן להתאמה...";
                    }
                    else //!bActionEN
                    {
                        strMsgUser = "אנא בחר\\י את מיקום ספריית המידע...";
                    }
                }
                else //!bRes
                {
                    strMsgUser = "אנא ביחרו קובץ תצורה במסך הקודם...";
                    eColorBack = Color.LightSalmon;
                }


                // Assigning Checked raises CheckedChanged when the value differs. That runs
                // UpdateDlgView, which writes the same value back through a nested lock on the
                // same thread.
                lock (m_lockGenAccess)
                {
                    cbxCreateSubDir_CI3DATA.Checked = m_AppData_bCreateSubDir_CI3DATA;
                }

                GUI_SetUserMsg(strMsgUser, Color.Black, eColorBack);
                
                /// Play...
                Sounds.bSound(Sounds.SoundTypes.Success);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "InitDlgView", strMsg);
            }
            catch ( Exception ex )
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "InitDlgView", strMsg);
            }
        } // InitDlgView

        /// <summary>
        /// Copies the checkbox state into the sub-folder flag. Its caller here is the checkbox's
        /// CheckedChanged handler, so the flag follows every change, including ones made in code.
        /// </summary>
        private void UpdateDlgView()
        {
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "UpdateDlgView", strMsg);

                lock (m_lockGenAccess)
                {
                    m_AppData_bCreateSubDir_CI3DATA = cbxCreateSubDir_CI3DATA.Checked;
                }


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "UpdateDlgView", strMsg);
            }
            catch ( Exception ex )
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "UpdateDlgView", strMsg);
            }
        } // UpdateDlgView

		/// <summary>
		/// Sets the message label's colors and text without forcing a repaint, so the new text
		/// appears only when the UI thread next paints. btnActivate_Click calls lblMsg.Refresh
		/// itself before its blocking sleep for that reason.
		/// </summary>
		private void GUI_SetUserMsg(String strText, System.Drawing.Color eForeColor, System.Drawing.Color eBackColor)
		{
			try
			{
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "GUI_SetUserMsg", strMsg);

                lblMsg.ForeColor = eForeColor;
				lblMsg.BackColor = eBackColor;
				lblMsg.Text = strText;
	
                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "GUI_SetUserMsg", strMsg);
            }
            catch ( Exception ex )
	        {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "GUI_SetUserMsg", strMsg);
            }
		} // GUI_SetUserMsg


        #endregion Init & etc.



        /// <summary>
        /// Public setter for the data folder. The path is trimmed and passed through
        /// frmMain.strPathFix, and the stored field is cleared. The field then receives the
        /// returned path on success, or "" on failure. Failure means a blank returned path or, with
        /// bCheckLocation, a folder that Directory.Exists does not find. A null strLocation throws
        /// at Trim before the field is cleared, so the old value stays and the catch returns false.
        /// </summary>
        public bool bSetClassLocationProps_Data(String strLocation, bool bCheckLocation)
        {
            // The loop never repeats. Every path inside the try returns, and after the catch the
            // break leads to the final return false.
            while (true) // for breaks only...
            {
                try
                {
                    bool bRes = true;
                    String strMsg = "Start(Loc=\"" + strLocation + "\"...";
                    strMsg += (bCheckLocation ? "[Check]." : "[No-Check].");
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "bSetClassLocationProps_Data", strMsg);


                    /// Fix strLocation properly...
                    strLocation = frmMain.strPathFix(strLocation.Trim());

                    // Everything after this point checks and stores the string returned by
                    // frmMain.strPathFix, not the caller's string.
                    String strLocationTmp = strLocation;


                    lock (m_lockGenAccess)
                    {
                        m_AppData_strFolderPath = "";
                    }

                    if ( String.IsNullOrWhiteSpace(strLocationTmp) )
                    {
                        bRes = false;
                    }

                    if (!bRes)
                    {
                        strMsg = "Empty Location/File string...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "bSetClassLocationProps_Data", strMsg);
                    }


                    // When bCheckLocation is false the disk check is skipped entirely.
                    // btnActivate_Click relies on this when the user agrees to keep a folder that
                    // could not be found.
                    if (bRes && bCheckLocation)
                    {
                        try
                        {
                            // Directory.Exists returns false for missing folders and invalid
                            // paths. The catch maps any remaining exception to the same failure.
                            bRes = System.IO.Directory.Exists(strLocationTmp);
                        }
                        catch
                        {
                            bRes = false;
                        } ///

                        if (!bRes)
                        {
                            strMsg = "Path not exist...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "bSetClassLocationProps_Data", strMsg);
                        }
                    }


                    /// 2. Set Good...
                    lock (m_lockGenAccess)
                    {
                        // Once the field has been cleared above, it ends as either the checked
                        // path or "", never the earlier folder.
                        m_AppData_strFolderPath = (bRes ? strLocationTmp : "");
                    }


                    strMsg = "End(" + (bRes ? "OK)...Path=\"" + strLocationTmp + "\"." : "ERROR)...");
                    DebugView.Write((bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "frmData", "bSetClassLocationProps_Data", strMsg);

                    return bRes;
                }
                catch ( Exception ex )
                {
                    String strMsg = "Fatal Error..." + ex.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "bSetClassLocationProps_Data", strMsg);
                }


                break; // for break...
            } // while (true)...

            return false;
        } // bSetClassLocationProps_Data

        /// <summary>
        /// Creates or replaces a shortcut file named strStctName inside the existing folder
        /// strStctLocation, using the shell COM object made from the CLSID below. The shortcut
        /// points at strStctTargetPath with the icon strStctIconLocation. Any null or empty
        /// argument, a missing destination folder, or a failing COM call gives false; true comes
        /// only after Save succeeds.
        /// </summary>
        private bool bCreateShortcut(String strStctName, String strStctIconLocation, String strStctTargetPath, String strStctLocation)
        {
            while (true) // for breaks...
            {
                try
                {
                    bool bRes = true;
                    String strMsg = "Start.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "bCreateShortcut", strMsg);

                    String strPathFix = "";
                    String strPath = "";


                    while ( true ) // for breaks...
                    {
                        /// 0. input check...
                        if ( strStctName == null || strStctName.Length <= 0 )
                        {
                            bRes = false;
                        }
                        else if ( strStctIconLocation == null || strStctIconLocation.Length <= 0 )
                        {
                            bRes = false;
                        }
                        else if ( strStctTargetPath == null || strStctTargetPath.Length <= 0 )
                        {
                            bRes = false;
                        }
                        else if ( strStctLocation == null || strStctLocation.Length <= 0 )
                        {
                            bRes = false;
                        }

                        /// 1. Calc Target descriptors...
                        strPath = strStctLocation;
                        // The two parts are joined with a single backslash, e.g. "D:\Links" and
                        // "App.lnk" give "D:\Links\App.lnk". A strStctLocation that already ends
                        // in a backslash yields a doubled one.
                        strPathFix = strPath + "\\" + strStctName;

                        /// 2. Check/create target loc...
                        if ( !Directory.Exists(strPath) )
                        {
                            // A missing destination folder is not created here; the method logs
                            // the path and leaves the loop.
                            bRes = false;
                            strMsg = "Shortcut destination-location not exist...\"" + strPath + "\".";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "bCreateShortcut", strMsg);
                            break; /// for...
                        }

                        // An existing file of the same name is deleted first, so the new shortcut
                        // replaces it. If the delete throws, the outer catch returns false.
                        if ( bRes && File.Exists(strPathFix) )
                        {
                            File.Delete(strPathFix);
                        }


                        if ( bRes )
                        {
                            // The shell object is late-bound through dynamic, so CreateShortcut,
                            // TargetPath and Save are resolved only at run time. Both COM objects
                            // are released in finally blocks, the shortcut before the shell,
                            // whether or not saving worked.
                            dynamic shell = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"))); //Windows Script Host Shell Object

                            try
                            {
                                dynamic shortcut = shell.CreateShortcut(strPathFix);
                                try
                                {
                                    shortcut.TargetPath = strStctTargetPath;
                                    shortcut.IconLocation = strStctIconLocation;
                                    shortcut.Save();
                                }
                                catch ( Exception ex_shCut )
                                {
                                    bRes = false;
                                    strMsg = "Shortcut creation failure..." + ex_shCut.Message;
                                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "bCreateShortcut", strMsg);
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(shortcut);
                                }
                            }
                            catch ( Exception ex_shSell )
                            {
                                bRes = false;
                                strMsg = "Shortcut shell creation failure..." + ex_shSell.Message;
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "bCreateShortcut", strMsg);
                            }
                            finally
                            {
                                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(shell);
                            }
                        }

                        break; /// for...
                    } /// while (true); input check...


                    strMsg = "End(" + bRes + ").";
                    DebugView.Write((bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "frmData", "bCreateShortcut", strMsg);

                    return bRes;
                }
                catch ( Exception ex )
                {
                    String strMsg = "Fatal Error..." + ex.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "bCreateShortcut", strMsg);
                    return false;
                }
            } // while (true)...
        } // bCreateShortcut


        #region Events - Controls

        /// Back button is pressed, return to main form...
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnBack_Click", strMsg);

                // The exit code is set before the message, the sound and Close, so the caller sees
                // Back. If anything throws first, the catch resets the code to Unknown and the
                // form stays open.
                m_eFormExitCode = FormExitCodes.Back;                

				/// Show...
				GUI_SetUserMsg("פעולה בוטלה...", Color.Black, Color.LightSalmon);

				/// Play...
                Sounds.bSound(Sounds.SoundTypes.Warning);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "btnBack_Click", strMsg);
   
                /// close form...
                Close();
            }
            catch ( Exception ex )
            {
                m_eFormExitCode = FormExitCodes.Unknown;
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "btnBack_Click", strMsg);
            }
        } // btnBack_Click

        /// activate button is pressed, return to main form...
        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Runs the whole update. It copies the checkbox and text box into the fields and stops
            // at once if the config was not found at load. It then computes the target path,
            // creates the folder if needed and stores it, asking the user whether to keep a folder
            // that still cannot be confirmed. Last it replaces "%%" in the config file. strErrMsg
            // collects the text of whichever step failed. Only full success sets the done flag and
            // Accept and closes; on failure the form stays open for another try.
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);

                GUI_SetUserMsg("מעדכן מיקום תיקיית מידע...", Color.Black, Color.LightSkyBlue);


                bool bRes = true;
                bool bDataPathExist = false;
                int iNofReplacesTotal = 0;

                String strFileNameFull = "";

                String strContentChgOrg = "";
                String strContentChgNew = "";

                String strStatusMsg = "";
                String strErrMsg = "...";
                String strPathData_New = "";
                String strPathData_Org = "";

                String strQuestion = "";

                frmData.AppCfg_ContentReplace_ResultType eRes = AppCfg_ContentReplace_ResultType.OK;



                /// update class/etc from UI...
                lock (m_lockGenAccess)
                {
                    // The raw text is stored before any checks. bSetClassLocationProps_Data later
                    // overwrites it with the checked path or "", but if the guard below stops the
                    // run, the raw text stays stored.
                    m_AppData_bCreateSubDir_CI3DATA = cbxCreateSubDir_CI3DATA.Checked;
                    m_AppData_strFolderPath = tbxLocation.Text;
                }

                lock (m_lockGenAccess)
                {
                    // Uses the flag decided when the form loaded. The file itself is not
                    // re-checked until AppCfg_eContentReplace opens it.
                    if (!m_appcfg_bValid)
                    {
                        bRes = false;
                    } /// bRes(appcfg)...
                }

                if (!bRes)
                {
                    strErrMsg = "אין הפנייה לקובץ התצורה...\n\n";
                    strErrMsg += "ניתן לבחור את קובץ התצורה במסך הקודם.";

                    strMsg = "App-Config File not selected...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                }

                /// special ops are performed only if app-config file is valid...
                while ( bRes ) // for breaks...
                {
                    ///
                    /// STEP 1: Calc Data-Path according to UI...
                    ///
                    bDataPathExist = (cbxCreateSubDir_CI3DATA.Checked ? true : false);
                    // bDataPathExist first carries the checkbox state into strGetTargetPath_Data
                    // and is later reused for the folder-exists result. strStatusMsg here holds
                    // the raw text box path, which is also kept in strPathData_Org for the error
                    // text.
                    strStatusMsg = tbxLocation.Text;


                    strPathData_Org = strStatusMsg;


                    // With the box checked, "D:\Work\" gives "D:\Work\CI3DATA" and
                    // "D:\Work\CI3DATA\" stays "D:\Work\CI3DATA"; unchecked, "D:\Work\" gives
                    // "D:\Work". The computed path is shown at once with Refresh, so the user sees
                    // it while a later message box is open. An empty result means blank input or a
                    // failure inside.
                    strPathData_New = strGetTargetPath_Data(strStatusMsg, bDataPathExist);
                    if ( !String.IsNullOrWhiteSpace(strPathData_New) )
                    {
                        tbxLocation.Text = strPathData_New;
                        tbxLocation.Refresh();
                    }
                    else
                    {
                        bRes = false;
                    }


                    strMsg = "CI3DATA-Path ";
                    if ( bRes )
                    {
                        strMsg += "OK - \"" + strPathData_New + "\".";
                    }
                    else //!bRes
                    {
                        strMsg += "Calc-Failure...from \"" + strStatusMsg + "\".";
                        strErrMsg = "שגיאה בחישוב מסלול לתיקיית המידע...\n\n";
                        strErrMsg += "[PathOrg]= \"" + strPathData_Org + "\".";
                    }
                    DebugView.Write((bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);


                    ///
                    /// STEP 3: Create CI3DATA-Path if necessary...
                    ///
                    if (bRes)
                    {
                        try
                        {
                            /// Check exist...
                            bDataPathExist = Directory.Exists(strPathData_New);

                            /// Create If Not-Exist...
                            if (!bDataPathExist)
                            {
                                // CreateDirectory also creates any missing parent folders. Any
                                // exception from the check or the creation, such as denied access
                                // or an invalid path, becomes the error text below.
                                Directory.CreateDirectory(strPathData_New);
                            }

                            strMsg = "CI3DATA-Path " + (bDataPathExist ? "Exist" : "was Created") + " - \"" + strPathData_New + "\".";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                        }
                        catch ( Exception ex_pathCheck )
                        {
                            bRes = false;

                            strErrMsg = "שגיאה בבדיקת/יצירת תיקיית המידע...\n\n";
                            strErrMsg += "\"" + strPathData_New + "\".\n\n";
                            strErrMsg += ex_pathCheck.Message;

                            strMsg = "CI3DATA-Path Check/Create Failure..." + ex_pathCheck.Message;
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                        }


                        if (bRes)
                        {
                            // Checks the folder again and stores it. The stored value is the one
                            // returned by frmMain.strPathFix, so its form may differ from
                            // strPathData_New, and it is the stored value that is written into the
                            // config file.
                            bRes = bSetClassLocationProps_Data(strPathData_New, true);
                            if (!bRes)
                            {
                                strErrMsg = "תיקיית המידע לא נמצאה...\n\n";
                                strErrMsg += "\"" + strPathData_New + "\".";

                                strMsg = "CI3DATA-Path Not Exist...";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                            }
                        } /// bRes-Location...


                        // Reached when creating or re-checking the folder failed, but not when the
                        // path could not be computed at all. Yes stores the path without the
                        // existence check. No leaves the run failed, with the error text from the
                        // step that failed.
                        if (!bRes)
                        {
                            strQuestion = "תיקיית המידע לא נמצאה...\n\n";
                            strQuestion += "האם לקבל אותה בכל זאת?";

                            if ( MessageBox.Show(strQuestion, "עוזר התקנת MELSANOR - אזהרה...", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading) == DialogResult.Yes )
                            {
                                /// accept location even if it doesn't exist...
                                bRes = bSetClassLocationProps_Data(strPathData_New, false);

                                strMsg = "User Decision: Accept CI3DATA-Path...\"" + strPathData_New + "\".";
                                strMsg += (bRes  ? "[OK]." : "[Failure]...");
                                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                            }
                            else
                            {
                                bRes = false;
                                strMsg = "User Decision: Denay CI3DATA-Path.";

                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                            }
                        }
                    } /// bRes...

                    // The loop runs at most once; it only gives the data-path steps a block that
                    // can be left with break.
                    break; /// while( bRes...
                } /// Data-Path while. check..

                ///
                /// STEP XX (Last): Finalize file CI3GS_Config.xml context according to template + general folder location...
                ///
				if (bRes)
                {
                    // Every "%%" in the config file is replaced with the stored folder path, and a
                    // backup copy is made first. E.g. a line "<Dir>%%\Logs</Dir>" with
                    // "D:\Work\CI3DATA" becomes "<Dir>D:\Work\CI3DATA\Logs</Dir>". Once written,
                    // the file has no "%%" left. Running again therefore returns
                    // WRN_Content_DataToReplace_Missing with 0 replacements and leaves the file as
                    // it is.
                    strFileNameFull = m_appcfg_strFileNameFull;
                    strContentChgOrg = "%%";
                    strContentChgNew = m_AppData_strFolderPath;
                    iNofReplacesTotal = 0;

                    eRes = AppCfg_eContentReplace(strFileNameFull, strContentChgOrg, strContentChgNew, true, ref iNofReplacesTotal);

                    strMsg = "\"CI3GS_Config.xml\" Update (\"%%\"->CI3DATA-Path) " + ((int)eRes < 2000 ? "Done OK - " : "Failure...");
                    strMsg += "[Res = " + eRes.ToString() + "], [NofReplaces = " + iNofReplacesTotal.ToString("N0") + "].";
                    strMsg += "\nAppCfg-File = \"" + m_appcfg_strFileNameFull + "\".";
                    strMsg += "\nAppCfg-Content(New) = \"" + strContentChgNew + "\".";
                    DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);

                    // Results of 2000 and up fail the run. Results from 1000 to 1999, such as no
                    // "%%" found or a failed backup copy, show a modal warning but still count as
                    // success.
                    if ((int)eRes >= 2000)
                    {
                        bRes = false;

                        strErrMsg = "שגיאה בעדכון קובץ תצורה...\n\n";
                        strErrMsg += "[Res = " + eRes.ToString() + "],\n[NofReplaces = " + iNofReplacesTotal.ToString("N0") + "].";

                        strMsg = "\"CI3GS_Config.xml\"-File Update-Error..." + eRes.ToString();
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                    }
                    else if ((int)eRes >= 1000)
                    {
                        strMsg = "אזהרה בעדכון קובץ תצורה...\n\n";
                        strMsg += "[Res = " + eRes.ToString() + "],\n[NofReplaces = " + iNofReplacesTotal.ToString("N0") + "].";
                        MessageBox.Show(strMsg, "עוזר התקנת MELSANOR - אזהרה...", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);

                        strMsg = "\"CI3GS_Config.xml\"-File Update-Warning..." + eRes.ToString() + " , [NofReplaces = " + iNofReplacesTotal.ToString("N0") + "].";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);
                    }
				}

                

                // The success message includes the replacement count, e.g. 3 when the file held
                // three "%%" tokens, or 0 when it held none.
                if ( bRes )
                {
                    strMsg = "מיקום תיקיית מידע עודכן בהצלחה.\n[" + iNofReplacesTotal.ToString("N0") + " החלפות].";

                    /// Show...
                    GUI_SetUserMsg(strMsg, Color.Black, Color.LightSeaGreen);
                    /// Play...
                    Sounds.bSound(Sounds.SoundTypes.Success);
                }
                else
                {

                    strErrMsg = "[שגיאה בעדכון מיקום תיקיית מידע]\n\n" + strErrMsg;

                    /// Show...
                    GUI_SetUserMsg(strErrMsg, Color.Black, Color.LightSalmon);
                    /// Play...
                    Sounds.bSound(Sounds.SoundTypes.Warning);
                }


                // Only this path sets the done flag and Accept. A failed run leaves the exit code
                // as it was, normally Unknown, and keeps the form open.
                if (bRes)
                {
                    m_bActionDoneOK = true;
                    m_eFormExitCode = FormExitCodes.Accept;
                } /// 



              

                strMsg = "End(" + (bRes ? "OK)." : "Error)...");
                strMsg += "[Action " + (m_bActionDoneOK ? "Done OK" : "Failure...") + "] , [Form-ExitCode = " + m_eFormExitCode.ToString() + "].";
                DebugView.Write((bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);


                // Refresh paints the success message synchronously. The sleep then blocks the UI
                // thread for c_gui_dwOKDelayMs so the message stays visible before Close. Without
                // the Refresh, the blocked thread could not repaint the label before the form
                // closed.
                if (bRes)
                {
					/// Allow UI to update before closing form...
					lblMsg.Refresh();
					/// Sleep for a while to be again sure UI is updated...
					System.Threading.Thread.Sleep((int)c_gui_dwOKDelayMs);

                    /// close form...
                    Close();
                }
            }
            catch ( Exception ex )
            {
                // An unexpected exception resets the exit code to Unknown and shows the exception
                // text. The form stays open and the done flag keeps its value.
                m_eFormExitCode = FormExitCodes.Unknown;

                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "btnActivate_Click", strMsg);

                /// Show...
				GUI_SetUserMsg("טעות כללית...\n\n" + ex.Message, Color.Black, Color.LightSalmon);

				/// Play...
                Sounds.bSound(Sounds.SoundTypes.Warning);
            }
        } // btnActivate_Click

        /// <summary>
        /// Same pattern as the back button, but it sets Skip. No file or folder is changed on this
        /// path.
        /// </summary>
        private void btnSkip_Click(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnSkip_Click", strMsg);

                m_eFormExitCode = FormExitCodes.Skip;

				/// Show...
				GUI_SetUserMsg("הפעולה בוטלה...", Color.Black, Color.LightSalmon);

				/// Play...
                Sounds.bSound(Sounds.SoundTypes.Warning);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "btnSkip_Click", strMsg);

                /// close form...
                Close();
            }
            catch ( Exception ex )
            {
                m_eFormExitCode = FormExitCodes.Unknown;
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "btnSkip_Click", strMsg);
            }
        } // btnSkip_Click

        /// <summary>
        /// Sets Abort and closes. The designer makes btnCancel the form's CancelButton, so Esc runs
        /// this handler too, and the button's DialogResult of Cancel also ends a modal ShowDialog.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnCancel_Click", strMsg);

                m_eFormExitCode = FormExitCodes.Abort;

				/// Show...
				GUI_SetUserMsg("הפעולה בוטלה...", Color.Black, Color.LightSalmon);

				/// Play...
                Sounds.bSound(Sounds.SoundTypes.Warning);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "btnCancel_Click", strMsg);

                /// close form...
                Close();
            }
            catch ( Exception ex )
            {
                m_eFormExitCode = FormExitCodes.Unknown;
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "btnCancel_Click", strMsg);
            }
        } // btnCancel_Click

        /// <summary>
        /// Runs the partial InitVars so the exit code and done flag start fresh on each showing. It
        /// then makes the window topmost for a moment to bring it to the front, and fills the
        /// controls with InitDlgView.
        /// </summary>
        private void frmData_Load(object sender, EventArgs e)
        {
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "frmData_Load", strMsg);


                InitVars(false);

                /// In order to enforce activation over foreground...
                this.TopMost = true;
                // Each sleep and refresh blocks the UI thread for 100 ms, 200 ms in total.
                // Switching TopMost back off keeps the window in front without pinning it above
                // other windows.
                Thread.Sleep(100);
                this.Refresh();
                this.TopMost = false;
                Thread.Sleep(100);
                this.Refresh();


                /// Init DLG-View...
                InitDlgView();


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "frmData_Load", strMsg);
            }
            catch ( Exception ex )
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "frmData_Load", strMsg);
            }
        } // frmData_Load



        /// Dir with Sub-Dir...
		private void cbxCreateSubDir_CI3DATA_CheckedChanged(object sender, EventArgs e)
		{
            // Runs on every change of the checkbox, whether from a user click or from InitDlgView
            // assigning Checked, so the stored flag always follows the box.
            try
            {
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "cbxCreateSubDir_CI3DATA_CheckedChanged", strMsg);

				/// Init.
                UpdateDlgView();


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "cbxCreateSubDir_CI3DATA_CheckedChanged", strMsg);
            }
            catch ( Exception ex )
	        {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "cbxCreateSubDir_CI3DATA_CheckedChanged", strMsg);
            }
		} // cbxCreateSubDir_CI3DATA_CheckedChanged


		/// <summary>
		/// Picks a folder through an OpenFileDialog. The dialog is seeded from the current text box
		/// value, the user confirms any file name, and only the folder of the chosen name is kept.
		/// That folder, with a trailing separator, goes to the text box and to
		/// bSetClassLocationProps_Data with an existence check. Cancelling the dialog changes
		/// nothing.
		/// </summary>
		private void btnLocation_Click(object sender, EventArgs e)
		{
            try
            {
                bool bRes = true;
                String strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnLocation_Click", strMsg);

                OpenFileDialog strData_chooser = new OpenFileDialog();

				// The file name proposed when no existing file is found. With CheckFileExists off,
				// the dialog accepts it as typed.
				String strFolderDefFileName = "---";
				String strFolderDefault = strFolderDefFileName;

				String strFolderInitPath = "C:\\";
				String strFolderInitFile = "...";

				System.Drawing.Color eColorFore = System.Drawing.Color.LightSkyBlue;


				// strData_Assumption is reused for each intermediate value in turn: first the text
				// box value, then a file name, then a folder, then the dialog's folder.
				String strData_Assumption = tbxLocation.Text;
                strMsg = "Last-Dir Used was \"" + tbxLocation.Text + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnLocation_Click", strMsg);


                if (!String.IsNullOrWhiteSpace(strData_Assumption))
                {
                    try
                    {
                        /// Correct common error: Prevent Fname interpretation when path ends with a '\' or without extension...
                        strData_Assumption = strData_Assumption.Trim();

						// Last() cannot fail here because blank text was filtered out above. A
						// path without an extension gets a separator so FileInfo treats it as a
						// folder. "D:\Work" becomes "D:\Work\", whose Name is "" and DirectoryName
						// is "D:\Work". "D:\Work\cfg.xml" keeps Name "cfg.xml" and DirectoryName
						// "D:\Work".
						Char chr_Last = strData_Assumption.Last();
						if ( System.IO.Path.HasExtension(strData_Assumption) == false )
						{
							if ( chr_Last != System.IO.Path.DirectorySeparatorChar && chr_Last != System.IO.Path.AltDirectorySeparatorChar )
							{
								strData_Assumption = strData_Assumption + System.IO.Path.DirectorySeparatorChar;
							}
						}

						FileInfo file_input = new System.IO.FileInfo( strData_Assumption );
						strData_Assumption = file_input.Name;

						/// Set -> initial input file...
						strFolderInitFile = (!String.IsNullOrWhiteSpace(strData_Assumption) && file_input.Exists ? strData_Assumption.Trim() : strFolderDefFileName);

						/// Set -> initial input dir...
						strData_Assumption = file_input.DirectoryName;

						// The dialog starts in that folder only if it exists, otherwise at "C:\\".
						// Likewise, the proposed file name is the existing file's name or the
						// "---" placeholder.
						strFolderInitPath = (!String.IsNullOrWhiteSpace(strData_Assumption) && file_input.Directory.Exists ? strData_Assumption.Trim() : "C:\\");


						strMsg = "Initial Dir - \"" + strFolderInitPath + "\" , Initial File - \"" + strFolderInitFile + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnLocation_Click", strMsg);
                    }
                    catch ( Exception ex1 )
					{
						strFolderInitFile = strFolderDefFileName;

						strFolderInitPath = "C:\\";

						strMsg = "Failure getting initial Dir & Filename..." + ex1.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "btnLocation_Click", strMsg);
					}
				}


				strData_Assumption = strFolderInitPath;
				// A literal "." is replaced with the process's current directory. If that lookup
				// throws, "." is kept as it is.
				if ( strData_Assumption == "." )
                {
                    try
                    {
                        strData_Assumption = Directory.GetCurrentDirectory();
                    }
                    catch
                    {
                        strData_Assumption = ".";
                    }
                }


                strMsg = "DialogBox Initial Dir - \"" + strData_Assumption + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "btnLocation_Click", strMsg);

				strData_chooser.InitialDirectory = strData_Assumption;
				/// Pre-set tips...
				strData_chooser.FileName = strFolderInitFile;
				// With CheckFileExists off, the user can confirm a name that does not exist, such
				// as the placeholder. CheckPathExists keeps the folder part real.
				strData_chooser.CheckFileExists = false;
				strData_chooser.CheckPathExists = true;
				/// Set the title of the dialog box.
				strData_chooser.Title = "אנא בחר\\י את תיקיית הנתונים...";


				/// Show the dialog.
				if ( strData_chooser.ShowDialog() == DialogResult.OK )
				{
					// Only the folder of the confirmed name is kept, with one separator added, so
					// "D:\Work\---" gives "D:\Work\". A blank folder falls back to "C:\\". A
					// failure gives "", which bSetClassLocationProps_Data then rejects.
					strData_Assumption = strData_chooser.FileName;
					if ( !String.IsNullOrWhiteSpace(strData_Assumption) )
					{
						strData_Assumption = strData_Assumption.Trim();
						try
						{
							FileInfo file_input = new System.IO.FileInfo(strData_Assumption);
							/// 
							strData_Assumption = file_input.DirectoryName;
							
							/// correct trailing separator...
							if ( !String.IsNullOrWhiteSpace(strData_Assumption) )
							{
								if ( strData_Assumption.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) == false &&
									strData_Assumption.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()) == false )
								{
									strData_Assumption = strData_Assumption + System.IO.Path.DirectorySeparatorChar;
								}
							}
							else //!String.IsNullOrWhiteSpace
							{
								strData_Assumption = "C:\\";
							}
						}
						catch
						{
							/// set default directory...
							strData_Assumption = "";
						} /// FileInfo...
					}
					else //!String.IsNullOrWhiteSpace
					{
						/// set default directory...
						strData_Assumption = "";
					} /// String.IsNullOrWhiteSpace?!


                    /// Set UI...
                    tbxLocation.Text = strData_Assumption;


                    /// Set class vars...
                    bRes = bSetClassLocationProps_Data(strData_Assumption, true);

					/// Show...
					strMsg = (bRes ? m_AppData_strFolderPath : "נבחר מיקום תיקיית נתונים שגוי...");
					// On success the message shows the stored path. On failure the stored path is
					// already "", so the message shows the error text instead.
					eColorFore = (bRes ? Color.LightSkyBlue : Color.LightSalmon);
					GUI_SetUserMsg(strMsg, Color.Black, eColorFore);
                    strMsg = "Data-Folder " + (bRes ? "Selected - " : "Selection Failure...") + "\"" + m_AppData_strFolderPath + "\".";
                    DebugView.Write((bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "frmData", "btnLocation_Click", strMsg);
                }
                
                strMsg = "End(" + (bRes ? "OK)." : "Error)...");
                DebugView.Write((bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "frmData", "btnLocation_Click", strMsg);
            }
            catch ( Exception ex )
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "btnLocation_Click", strMsg);
            }
		} // btnLocation_Click



        /// <summary>
        /// Turns a folder or file path into a folder path without a trailing separator, except for
        /// a drive root. Examples: "D:\Work" and "D:\Work\" give "D:\Work", an existing file
        /// "D:\Work\cfg.xml" gives "D:\Work", a folder "D:\Data.2024" that is no existing file gives
        /// "D:\Data.2024", and "C:" or "C:\" gives "C:\". Empty input or an exception gives "".
        /// </summary>
        private String strGetTargetDir(String strPath)
        {
            while (true) //for breaks only...
            {
                try
                {
                    bool bRes = false;
                    String strMsg = "Start (Path=" + (String.IsNullOrWhiteSpace(strPath) ? "Empty)..." : "\"" + strPath + "\").");
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "strGetTargetDir", strMsg);


                    String strContent = "";
					String strRes = "";
					String strCB = "";
					Char[] chrSeparators = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
					Char chr_Last;


					if ( !String.IsNullOrWhiteSpace(strPath) )
					{
						strContent = strPath.Trim();
						chr_Last = strContent.Last();
						// A separator is appended unless the input is an existing file with an
						// extension. GetDirectoryName below then drops only that separator for
						// folders, but drops the file name for files.
						if ( System.IO.Path.HasExtension(strContent) == false || !File.Exists(strContent) )
						{
							if ( chr_Last != System.IO.Path.DirectorySeparatorChar && chr_Last != System.IO.Path.AltDirectorySeparatorChar )
							{
								strContent = strContent + System.IO.Path.DirectorySeparatorChar;
							}
						}

						strCB = System.IO.Path.GetDirectoryName(strContent);
						// GetDirectoryName returns null for a root such as "C:\", so bRes here
						// means the input was a root, which is kept with its separator. "C:" is
						// turned into "C:\" above and takes the same path.
						bRes = (strCB == null ? true : false);
						if (String.IsNullOrWhiteSpace(strCB))
						{
							strCB = strContent;
						}

						strMsg = "Dir-Name (" + (bRes ? "Root" : "Regular") + "-Dir) is " + (String.IsNullOrWhiteSpace(strCB) ? "Empty..." : "\"" + strCB + "\".");
						DebugView.Write((String.IsNullOrWhiteSpace(strCB) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.InfoEx), DebugView.MsgSubTypes.None, "frmData", "strGetTargetDir", strMsg);

						// For a non-root result, any separators still at the end are removed. If
						// nothing would remain, the untrimmed value is kept, so this step never
						// empties the result.
						if (!String.IsNullOrWhiteSpace(strCB) && !bRes)
						{
							strContent = strCB.Trim();
							chr_Last = strContent.Last();
							if (chr_Last == System.IO.Path.DirectorySeparatorChar || chr_Last == System.IO.Path.AltDirectorySeparatorChar)
							{
								strCB = strContent.TrimEnd(chrSeparators);
							}
							if (String.IsNullOrWhiteSpace(strCB))
							{
								strCB = strContent;
							}

							strMsg = "Removing Last-Separators (From \"" + strContent + "\") -> (Result= ";
							strMsg += (String.IsNullOrWhiteSpace(strCB) ? "Empty)..." : "\"" + strCB + "\").");
							DebugView.Write((String.IsNullOrWhiteSpace(strCB) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.InfoEx), DebugView.MsgSubTypes.None, "frmData", "strGetTargetDir", strMsg);
						}
					}

					// A whitespace-only result becomes "", which strGetTargetPath_Data treats as
					// failure.
					if (!String.IsNullOrWhiteSpace(strCB))
					{
						strRes = strCB.Trim();
					}

					strMsg = "End(" + (String.IsNullOrWhiteSpace(strRes) ? "Empty)..." : "\"" + strRes) + "\").";
                    DebugView.Write((String.IsNullOrWhiteSpace(strRes) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Info), DebugView.MsgSubTypes.None, "frmData", "strGetTargetDir", strMsg);

                    return strRes;
                }
                catch ( Exception ex )
                {
                    String strMsg = "Fatal Error..." + ex.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "strGetTargetDir", strMsg);

                    return "";
                }
            } // while (true)...
        } // strGetTargetDir

        /// <summary>
        /// Public: turns a folder or file path into the data folder path. It normalizes with
        /// strGetTargetDir, then, when bSubDirON_CI3DATA is set, appends "CI3DATA" unless the last
        /// folder name already equals it ignoring case. E.g. "D:\Work\" gives "D:\Work\CI3DATA",
        /// "D:\Work\ci3data" stays "D:\Work\ci3data", and "C:\" gives "C:\CI3DATA". Blank input, an
        /// empty normalized path or any exception gives "".
        /// </summary>
        public String strGetTargetPath_Data(String strPathBase, bool bSubDirON_CI3DATA)
        {
            while (true) //for breaks only...
            {
                try
                {
                    String strMsg = "Start (PathBase=" + (String.IsNullOrWhiteSpace(strPathBase) ? "Empty..." : "\"" + strPathBase + "\"");
                    strMsg += " , SubDir-CI3DATA " + (bSubDirON_CI3DATA ? "ON" : "OFF") + ").";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "strGetTargetPath_Data", strMsg);


                    // The inner loop is a one-pass block; every path reaches the return at its
                    // end.
                    while ( true ) // this is for breaks...
                    {
                        #region Init

                        bool bRes = true;
                        String strRes = "";
                        String strDir = "";
                        String strCurrentDir = "";
                        // Compared with the last folder name ignoring case, and appended with the
                        // casing written here.
                        String strCI3DATA = "CI3DATA";

                        DebugView.MsgTypes eMsgType;
                        Char[] chrSeparatorsEx = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
                        #endregion Init


                        #region Input-Params

                        if ( String.IsNullOrWhiteSpace(strPathBase) )
                        {
                            bRes = false;
                        }

                        if ( !bRes )
                        {
                            strMsg = "Input-Vars Mismatch...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "strGetTargetPath_Data", strMsg);
                        }

                        #endregion Input-Params


                        #region Check Path...
                        if ( bRes )
                        {
                            strDir = strGetTargetDir(strPathBase);

                            if ( String.IsNullOrWhiteSpace(strDir) )
                            {
                                bRes = false;
                            }

                            strMsg = "Path-Base is " + (bRes ? "\"" + strDir + "\"." : "Empty...");
                            eMsgType = (bRes ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Warning);
                            DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmData", "strGetTargetPath_Data", strMsg);
                        } /// bRes(DirInfo)...
                        #endregion Check Path...


                        #region Sub-Dir

                        /// Add sub-dir if needed...
                        if ( bRes && bSubDirON_CI3DATA )
                        {
                            try
                            {
                                strMsg = "Current SubDir Name is ";
                                eMsgType = DebugView.MsgTypes.InfoEx;

								// A strDir that starts with two backslashes, is longer than three
								// characters and has no other backslash is handled by hand. The
								// text after the two backslashes is taken as the name, so "\\srv"
								// gives "srv". Every other path uses DirectoryInfo.Name.
								if ( strDir.Length > 3 && strDir[0] == '\\' && strDir[1] == '\\' &&
									strDir.Count(f => (f == '\\')) <= 2 )
								{
									strCurrentDir = strDir.Substring(2);

									strMsg += "[Manual]:\"" + strCurrentDir + "\".";
								}
								else //! local...
								{
									strMsg += "[Auto/";

									try
									{
										// DirectoryInfo.Name is the last path segment, e.g. "Work"
										// for "D:\Work". For a root such as "C:\" it is "C:\",
										// which never matches, so a root always gets the
										// sub-folder.
										strCurrentDir = new DirectoryInfo(strDir).Name;

										strMsg += "OK]:\"" + strCurrentDir + "\".";
									}
									catch ( Exception ex )
									{
										// If DirectoryInfo rejects the path, the whole path
										// stripped of outer separators is used as the name. It
										// matches only when that path is "CI3DATA" itself,
										// ignoring case.
										strCurrentDir = strDir.Trim(chrSeparatorsEx);

										strMsg += "Error]:\"" + strCurrentDir + "\"..." + ex.Message;

										eMsgType = DebugView.MsgTypes.Warning;
									}
								} /// if network-share or not..

								DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmData", "strGetTargetPath_Data", strMsg);


								strMsg = "Sub-Dir \"" + strCI3DATA + "\" ";
								/// Not exist - add...
								if (String.IsNullOrWhiteSpace(strCurrentDir) || strCurrentDir.ToLower() != strCI3DATA.ToLower())
								{
									strMsg += "Added";

									// Path.Combine adds a separator only when strDir does not
									// already end with one.
									strDir = System.IO.Path.Combine(strDir, strCI3DATA);
								}
								else //exist, leave as is...
								{
									/// allow a change of case for sub dir...
									strMsg += "Already Exist";
								}
								strMsg += " - \"" + strDir + "\".";
								DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "strGetTargetPath_Data", strMsg);
                            }
                            catch ( Exception ex_sub )
                            {
                                bRes = false;

                                strMsg = "Failled Setting Melsanor-Data Dir Location..." + ex_sub.Message;
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "strGetTargetPath_Data", strMsg);
                            } /// bRes(DirPathSet) + SubDir...
                        } /// bRes && SubDir...

                        #endregion Sub-Dir


                        #region Finalize

                        if (bRes)
                        {
                            strRes = strDir.Trim();
                        } /// 

                        strMsg = "End(" + (bRes ? "OK) - " : "Error)...");
                        strMsg += "\"" + strRes + "\".";
                        eMsgType = (bRes ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning);
                        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "frmData", "strGetTargetPath_Data", strMsg);

                        #endregion Finalize

                        return strRes;
                    } /// while (true) - for breaks, core code block...
                }
                catch ( Exception ex )
                {
                    String strMsg = "Fatal Error..." + ex.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "strGetTargetPath_Data", strMsg);
                    return "";
                } /// Error handler...
            } // while (true)...
        } // strGetTargetPath_Data


		/// <summary>
		/// File-level update. It checks the arguments, checks that the file exists and reads it
		/// whole. The string overload then replaces the text and validates the XML. When asked, the
		/// original is copied to "&lt;name&gt;Bkup_InstlHlpr&lt;ext&gt;" in the same folder, and
		/// the new text is written back as UTF-8. Each step runs only while the running result is
		/// below 2000. The files are touched only when at least one replacement was made, and
		/// iContentChgCount is assigned only for a non-error result.
		/// </summary>
		private AppCfg_ContentReplace_ResultType AppCfg_eContentReplace(String AppCfg_strFileNameFull, String strContentChgOrg, String strContentChgNew, bool AppCfg_bSaveBackup, ref Int32 iContentChgCount)
		{
			while ( true ) //for breaks...
			{
				try
				{
					AppCfg_ContentReplace_ResultType eRes = AppCfg_ContentReplace_ResultType.OK;
					AppCfg_ContentReplace_ResultType eResLocal = AppCfg_ContentReplace_ResultType.OK;
					String strMsg = "Start(Replace Text \"" + strContentChgOrg + "\" with \"" + strContentChgNew + "\" [AppCfg-Backup " + (AppCfg_bSaveBackup ? "ON" : "OFF") + "], ";
					strMsg += "AppCfgPath=" + (String.IsNullOrWhiteSpace(AppCfg_strFileNameFull) ? "Empty)..." : "\"" + AppCfg_strFileNameFull + "\").");
					DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);


                    String strAppCfgTotal = "";
                    String strAppCfgTotalNew = "";
                    Int32 iNofReplaces = 0;
					FileInfo file_AppCfg = null;
					String strAppCfg_FileName = "";
					String strAppCfg_FilePathBackup = "";


                    /// Check input params same...
                    if (String.IsNullOrWhiteSpace(AppCfg_strFileNameFull))
                    {
                        // An empty search text is rejected because nothing could be counted or
                        // replaced. Whitespace such as " " still passes, since only IsNullOrEmpty
                        // is applied to it.
                        eRes = AppCfg_ContentReplace_ResultType.ERR_AppCfgFile_PathEmpty;
                    }
                    else if ( String.IsNullOrEmpty(strContentChgOrg) )
                    {
                        eRes = AppCfg_ContentReplace_ResultType.ERR_InputParams;
                    }


					if ( (int)eRes < 2000 )
					{
						/// Check if file exist...
						try
						{
							// Trimming here means the same trimmed name is used for the existence
							// test, the read and the final write.
							AppCfg_strFileNameFull = AppCfg_strFileNameFull.Trim();
							file_AppCfg = new FileInfo(AppCfg_strFileNameFull);

							if ( !file_AppCfg.Exists )
							{
								eRes = AppCfg_ContentReplace_ResultType.ERR_AppCfgFile_Missing;
							}

							/// 
							strMsg = "AppCfg-File " + ((int)eRes < 2000 ? "Exist - " : "Missing...") + "\"" + file_AppCfg.FullName + "\".";
							DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
						}
						catch ( Exception ex_exist )
						{
                            eRes = AppCfg_ContentReplace_ResultType.ERR_AppCfgFile_PathMismatch;
                            strMsg = "App-Cfg-File Existance-Check Failure..." + ex_exist.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
						} /// eRes local...
					}

					if ( (int)eRes < 2000 )
					{
						/// Try to load App-Cfg file into string...
						try
						{
							// A file that reads as blank or whitespace is an error, so an empty
							// config is never rewritten.
							strAppCfgTotal = System.IO.File.ReadAllText(AppCfg_strFileNameFull);
							if ( String.IsNullOrWhiteSpace(strAppCfgTotal) )
							{
								eRes = AppCfg_ContentReplace_ResultType.ERR_AppCfgFile_ContentIsEmpty;
							}

							/// 
							strMsg = "AppCfg-File Load " + ((int)eRes < 2000 ? "OK - " + strAppCfgTotal.Length.ToString("N0") + " Chars." : "Mismatch...");
							strMsg += "[Res=" + eRes.ToString() + "].";
							DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
						}
						catch ( Exception ex_load )
						{
                            eRes = AppCfg_ContentReplace_ResultType.ERR_AppCfgFile_LoadFailure;
                            strMsg = "App-Cfg File Load Failure..." + ex_load.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
						} /// fileload...
					}


					if ( (int)eRes < 2000 )
					{
						strMsg = "App-Cfg String Content-Replace ";

						strAppCfgTotalNew = "";
                        iNofReplaces = 0;
						// The XML check is always requested here. A replacement that breaks the
						// document, or content lacking the <ci3gs> pair, therefore stops the
						// write.
						eResLocal = AppCfg_eContentReplace(strAppCfgTotal, strContentChgOrg, strContentChgNew, true, ref strAppCfgTotalNew, ref iNofReplaces);

						// eMerge keeps the worse of the two results. E.g. OK with
						// WRN_Content_DataToReplace_Missing gives that warning, and its zero count
						// then skips both writes below.
						eRes = eMerge(eRes, eResLocal);


						/// For Debug purposes...
						strMsg += ((int)eResLocal < 2000 ? "OK - (" + iNofReplaces.ToString("N0") + " Times)" : "Failure...");
						strMsg += "[Res=" + eRes.ToString() + " / Res_local=" + eResLocal.ToString() + "], ";
						strMsg += "(Total-Length[New]= " + (String.IsNullOrWhiteSpace(strAppCfgTotalNew) ? "0" : strAppCfgTotalNew.Length.ToString("N0")) + " Chars).";
						
						DebugView.Write((int)eResLocal < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
					}



					// The backup is copied from the file still on disk, before the main write
					// below, so it holds the original content. An existing backup of the same name
					// is overwritten.
					if ( ((int)eRes < 2000 && iNofReplaces > 0) && AppCfg_bSaveBackup ) /// eRes-ok && Changed && BackUP-Wanted...
					{
						try
						{
							strMsg = "AppCfg File-Save(Backup) ";

							AppCfg_strFileNameFull = AppCfg_strFileNameFull.Trim();
							file_AppCfg = new FileInfo(AppCfg_strFileNameFull);

							if ( file_AppCfg.Exists )
							{
								try
								{
									strAppCfg_FileName = System.IO.Path.GetFileNameWithoutExtension(file_AppCfg.Name) + "Bkup_InstlHlpr" + file_AppCfg.Extension;
									strAppCfg_FilePathBackup = System.IO.Path.Combine(file_AppCfg.DirectoryName, strAppCfg_FileName);
									file_AppCfg.CopyTo(strAppCfg_FilePathBackup, true);

									strMsg += "OK - \"" + strAppCfg_FilePathBackup + "\". ";
								}
								catch ( Exception ex_bkup )
								{
									// Backup problems are warnings. They replace the current
									// result but stay below 2000, so the main file is still
									// written.
									eRes = AppCfg_ContentReplace_ResultType.WRN_AppCfgFile_SaveFailure_Bkup;
									strMsg += "Failure..." + ex_bkup.Message;
								}
							}
							else //!'file_AppCfg.Exists'...
							{
								eRes = AppCfg_ContentReplace_ResultType.WRN_AppCfgFile_SaveMismatch_Bkup_NoFileToCopy;
								strMsg += "Skipped(No File to Copy)...";
							}


							/// For Debug...
							strMsg += "[Res=" + eRes.ToString() + "].";
							DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
						}
						catch ( Exception ex_failure )
						{
                            eRes = AppCfg_ContentReplace_ResultType.WRN_AppCfgFile_SaveFailure_Bkup;
                            strMsg = "AppCfg File-Save(Backup) Failure..." + ex_failure.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
						} /// Save bkup...
					} /// Saving a copy...


					// No replacements means no write, so a file without the token is left as it
					// was on disk.
					if ( ((int)eRes < 2000 && iNofReplaces > 0) ) /// eRes-ok && Changed...
					{
						try
						{
							strMsg = "AppCfg File-Save ";

							if ( !String.IsNullOrWhiteSpace(strAppCfgTotalNew) )
							{
								System.IO.File.WriteAllText(AppCfg_strFileNameFull, strAppCfgTotalNew, System.Text.Encoding.UTF8);
								strMsg += "OK.";
							}
							else
							{
								eRes = AppCfg_ContentReplace_ResultType.ERR_ContentNew_Empty;
								strMsg += "Mismatch - No Content to Save...";
							}
							
							/// For Debug...
							strMsg += "[Res=" + eRes.ToString() + "], (Updated-File Length is " + ((int)eRes < 2000 ? strAppCfgTotalNew.Length.ToString("N0") : "0") + " Chars).";
							DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
						}
						catch ( Exception ex_failure )
						{
                            eRes = AppCfg_ContentReplace_ResultType.ERR_AppCfgFile_SaveFailure;
                            strMsg = "AppCfg File-Save Failure..." + ex_failure.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
						} /// Save Normal...
					} /// Saving to main regular file...


					if ((int)eRes < 2000)
					{
						// Left unassigned on error, so the caller's own starting value stays;
						// btnActivate_Click passes 0.
						iContentChgCount = iNofReplaces;
					}

					strMsg = "End(" + eRes.ToString() + ") - [" + iContentChgCount.ToString("N0") + " Replaces].";
					DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
					
					return eRes;
				}
				catch ( Exception ex )
				{
					String strMsg = "Fatal Error..." + ex.Message;
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace", strMsg);
					return AppCfg_ContentReplace_ResultType.ERR_General;
				}
			} // while (true)...
		} // AppCfg_eContentReplace

		/// <summary>
		/// String-level update. After the input checks, it confirms the search text occurs, counts
		/// non-overlapping occurrences and replaces them all. It then checks that the result is not
		/// blank and no longer contains the search text, and optionally validates the XML. The out
		/// text and count are cleared at the start and filled only when the final result is below
		/// 2000, so callers get "" and 0 on error.
		/// </summary>
		private AppCfg_ContentReplace_ResultType AppCfg_eContentReplace(String strContentTotalOrg, String strContentChgOrg, String strContentChgNew, bool bCheckXML, ref String strContentTotalNew, ref Int32 iContentChgCount)
		{
			while ( true ) //for breaks...
			{
				try
				{
					AppCfg_ContentReplace_ResultType eRes = AppCfg_ContentReplace_ResultType.OK;
					AppCfg_ContentReplace_ResultType eResLocal = AppCfg_ContentReplace_ResultType.OK;
                    String strMsg = "Start(TotalOrg=" + (String.IsNullOrWhiteSpace(strContentTotalOrg) ? "Empty..." : strContentTotalOrg.Length.ToString("N0") + " Chars");
                    strMsg += ", ChgOrg=" + (String.IsNullOrWhiteSpace(strContentChgOrg) ? "Empty..." : "\"" + strContentChgOrg + "\"");
                    strMsg += ", ChgNew=" + (String.IsNullOrWhiteSpace(strContentChgNew) ? "Empty..." : "\"" + strContentChgNew + "\"");
                    strMsg += ", CheckXML " + (bCheckXML ? "ON" : "OFF") + ").";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);


                    bool bData_Exist = false;
					Int32 iIdx;
					Int32 iCounter = 0;
					String strData_Tmp = "";


					iContentChgCount = 0;
					strContentTotalNew = ""; /// out-data - required...

					// Blank content is an error here. A search text merely absent from the content
					// is only a warning further down.
					if ( String.IsNullOrWhiteSpace(strContentTotalOrg) )
					{
						eRes = AppCfg_ContentReplace_ResultType.ERR_AppCfgFile_ContentIsEmpty;
					}
					else if ( String.IsNullOrEmpty(strContentChgOrg) )
					{
						eRes = AppCfg_ContentReplace_ResultType.ERR_InputParams;
					}
					if ( (int)eRes >= 2000 )
					{
						strMsg = "Input-Params Failure...";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);
					}


					/// Check if strContentChgOrg str to replace exist in file contents...
					if ( (int)eRes < 2000 )
					{
						try
						{
							iIdx = strContentTotalOrg.IndexOf(strContentChgOrg);
							bData_Exist = (iIdx >= 0 ? true : false);
							if ( bData_Exist == false )
							{
                                // A missing token is only a warning. The content is then copied
                                // unchanged below and the count stays 0.
                                eRes = AppCfg_ContentReplace_ResultType.WRN_Content_DataToReplace_Missing;
                            }

							/// 
							strMsg = "Content Data-To-Replace " + (bData_Exist ? "Exist (Idx=" + iIdx.ToString("N0") + ")." : "Missing...");
							DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);
						}
						catch ( Exception ex_exist )
						{
                            eRes = AppCfg_ContentReplace_ResultType.ERR_Content_DataToReplace_SearchFailure;
                            strMsg = "Content Data-to-Replace Search Failure..." + ex_exist.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);
						} /// eRes local...
					}


					/// Count how many replaces will be done...
					if ( (int)eRes < 2000 && bData_Exist == true )
					{
						try
						{
							iCounter = 0;
							bool bIsDataFound = true;

							iIdx = 0;
							// Each hit moves the search start past the whole match, so occurrences
							// never overlap: "%%%%" counts 2 and "%%%" counts 1. String.Replace
							// also works left to right without overlap, so for such a token the
							// count equals the replacements made.
							while ( bIsDataFound == true )
							{
								iIdx = strContentTotalOrg.IndexOf(strContentChgOrg, iIdx);
								if ( iIdx >= 0 )
								{
									iIdx = iIdx + (strContentChgOrg.Length);

									iCounter++;
								}
								else
								{
									bIsDataFound = false;
								}
							}

							if ( iCounter <= 0 )
							{
                                eRes = AppCfg_ContentReplace_ResultType.WRN_Content_DataToReplace_MissingCount;
                                bData_Exist = false; /// for following action...
                            }


							/// 
							strMsg = "Content Data-To-Replace Counter: " + iCounter.ToString("N0") + " Occurrences.";
							DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);
						}
						catch ( Exception ex_count )
						{
                            eRes = AppCfg_ContentReplace_ResultType.WRN_Content_DataToReplace_SearchCountFailure;
                            strMsg = "Content Data-to-Replace Counter Failure..." + ex_count.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);
						} /// eRes local...
					} /// eRes && exist


					if ( (int)eRes < 2000 )
					{
						try
						{
							// Without a confirmed occurrence, the original text is passed on
							// unchanged.
							strData_Tmp = (bData_Exist == true ? strContentTotalOrg.Replace(strContentChgOrg, strContentChgNew) : strContentTotalOrg);

							// If the new text itself contains the search text, the result still
							// holds it and the run fails here. E.g. replacing "%%" with
							// "D:\%%Data" leaves a "%%" behind.
							if (String.IsNullOrWhiteSpace(strData_Tmp))
							{
								eRes = AppCfg_ContentReplace_ResultType.ERR_Content_ReplaceMismatch_TotalNewIsEmpty;
							}
							else if ( strData_Tmp.IndexOf(strContentChgOrg) >= 0 )
							{
                                eRes = AppCfg_ContentReplace_ResultType.ERR_Content_ReplaceMismatch_ChgOrgStillExist;
                            }

							/// 
							strMsg = "Content-" + (bData_Exist ? "Replace" : "Copy") + " " + ((int)eRes < 2000 ? "OK - " : "Mismatch...");
							strMsg += "[Res=" + eRes.ToString() + "]-(" + strData_Tmp.Length.ToString("N0") + " Chars).";
							DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);
						}
						catch ( Exception ex_exist )
						{
                            eRes = AppCfg_ContentReplace_ResultType.ERR_Content_ReplaceFailure;
                            strMsg = "Content-Replace Failure..." + ex_exist.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);
						} /// eRes local...
					}


					/// Validate AppCfg-File-Struct is OK...
                    if ( (int)eRes < 2000 && bCheckXML == true )
					{
						strMsg = "AppCfg Content(New) XML-String Structure ";
						// The XML check also runs on an unchanged copy, so content that no longer
						// parses is reported even when nothing was replaced.
						eResLocal = AppCfg_eIsXMLStructOK(strData_Tmp, true);

						eRes = eMerge(eRes, eResLocal);
						strMsg += (eResLocal < AppCfg_ContentReplace_ResultType.ERR_Start ? "OK - " : "Failure...");
						strMsg += "[Res=" + eRes.ToString() + "], [Res_local=" + eResLocal.ToString() + "].";
						DebugView.Write((int)eResLocal < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);
					}
					

					if ((int)eRes < 2000)
					{
						// Outputs are filled only for a non-error result; on error the caller
						// keeps the "" and 0 set at the start.
						strContentTotalNew = strData_Tmp;
						iContentChgCount = iCounter;
					}

                    strMsg = "End(" + eRes.ToString() + ").";
                    DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);

					return eRes;
				}
				catch ( Exception ex )
				{
					String strMsg = "Fatal Error..." + ex.Message;
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eContentReplace(String)", strMsg);
					return AppCfg_ContentReplace_ResultType.ERR_General;
				}
			} // while (true)...
		} // AppCfg_eContentReplace(String)

		/// <summary>
		/// Checks that the text parses as XML. When bCheckMatch_CI3GS is set, it also checks that
		/// the serialized form contains "&lt;ci3gs&gt;" before "&lt;/ci3gs&gt;", ignoring case. It
		/// returns OK, ERR_AppCfgFile_ContentIsEmpty for empty input, or one of the XMLStruct
		/// errors.
		/// </summary>
		private AppCfg_ContentReplace_ResultType AppCfg_eIsXMLStructOK(String strContent, bool bCheckMatch_CI3GS)
		{
			while ( true ) //for breaks...
			{
				try
				{
					AppCfg_ContentReplace_ResultType eRes = AppCfg_ContentReplace_ResultType.OK;
                    String strMsg = "Start(Content=" + (String.IsNullOrWhiteSpace(strContent) ? "Empty..." : strContent.Length.ToString("N0") + " Chars");
                    strMsg += ", Melsanor-Struct Match-Test " + (bCheckMatch_CI3GS ? "ON" : "OFF") + ").";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eIsXMLStructOK", strMsg);


					int iIdx;
					int iIdx_End;
					String strData_Tmp = "";


					/// Check input params same...
					if ( String.IsNullOrEmpty(strContent) )
					{
						eRes = AppCfg_ContentReplace_ResultType.ERR_AppCfgFile_ContentIsEmpty;
                    }

					if ( (int)eRes >= 2000 )
					{
						strMsg = "Input-Params Failure...";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eIsXMLStructOK", strMsg);
					}


					/// Check XML Structure of Converted file according to 'CI3GS_Config.xml' structure...
					if ( (int)eRes < 2000 )
					{
						try
						{
							strMsg = "Content(String) XML-Structure ";

							// Leading and trailing whitespace is trimmed before parsing, because
							// LoadXml rejects whitespace placed before an XML declaration.
							strContent = strContent.Trim();

							strData_Tmp = "";
							var xmlDoc = new XmlDocument();
							// With XmlResolver set to null, LoadXml does not fetch external
							// entities or DTDs that the document references.
							xmlDoc.XmlResolver = null;
							xmlDoc.LoadXml(strContent);
							// The document is written back through an XmlWriter, so the tag search
							// below works on serialized text rather than on the raw input.
							using ( var stringWriter = new StringWriter() )
							using ( var xmlTextWriter = XmlWriter.Create(stringWriter) )
							{
								xmlDoc.WriteTo(xmlTextWriter);
								xmlTextWriter.Flush();
								strData_Tmp = stringWriter.ToString();
							}


							if ( !String.IsNullOrWhiteSpace(strData_Tmp) )
							{ 
								strMsg += "OK (" + strData_Tmp.Length.ToString("N0") + " Chars) - "; 
							}
							else
							{
                                eRes = AppCfg_ContentReplace_ResultType.ERR_ContentNew_XMLStruct_Empty;
								strMsg += "is Empty...";
							}

							/// 
							DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eIsXMLStructOK", strMsg);
						}
						catch ( Exception ex_load )
						{
                            eRes = AppCfg_ContentReplace_ResultType.ERR_ContentNew_XMLStruct_Failure;
                            strMsg = "Content(String) XML-Structure Failure..." + ex_load.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eIsXMLStructOK", strMsg);
						} /// xml-load...
                    } /// XML test...


					if ( (int)eRes < 2000 && bCheckMatch_CI3GS == true )
					{
						/// Custom check - Check "<CI3GS>" Struct...
						try
						{
							strData_Tmp = strData_Tmp.ToLower();
							iIdx = strData_Tmp.IndexOf("<ci3gs>");
							iIdx_End = strData_Tmp.IndexOf("</ci3gs>");
							// Both tags must exist, with the opening one first. The match is on
							// the exact text "<ci3gs>", so an opening tag that carries attributes,
							// or an empty element written as "<CI3GS />", does not count.
							if ( iIdx < 0 || iIdx_End < 0 || iIdx >= iIdx_End )
							{
								eRes = AppCfg_ContentReplace_ResultType.ERR_ContentNew_XMLStruct_Mismatch_Ci3Struct;
                            }

							strMsg = "XML Melsanor-Struct Test " + ((int)eRes < 2000 ? "Passed OK - " : "Mismatch...");
							strMsg += "(idxStart=" + iIdx.ToString("N0") + ", idxEnd=" + iIdx_End.ToString("N0") + ").";
							DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eIsXMLStructOK", strMsg);
						}
						catch ( Exception ex_esplit )
						{
                            eRes = AppCfg_ContentReplace_ResultType.ERR_ContentNew_XMLStruct_Failure_Ci3Struct;
                            strMsg = "XML Melsanor-Struct Test Failure..." + ex_esplit.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eIsXMLStructOK", strMsg);
						} /// <ci3gs>..
					} /// ci3gs check...


                    strMsg = "End(" + eRes.ToString() + ").";
                    DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eIsXMLStructOK", strMsg);

					return eRes;
				}
				catch ( Exception ex_exist )
				{
					String strMsg = "Fatal Error..." + ex_exist.Message;
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "AppCfg_eIsXMLStructOK", strMsg);
					return AppCfg_ContentReplace_ResultType.ERR_General;
				} /// eRes local...
			} // while (true)...
		} // AppCfg_eIsXMLStructOK


        /// <summary>
        /// Combines two results and keeps the more severe one, preferring a1 when both share a
        /// band. E.g. (OK, WRN_Content_DataToReplace_Missing) gives the warning, and
        /// (WRN_AppCfgFile_SaveFailure_Bkup, ERR_General) gives ERR_General. (ERR_InputParams,
        /// ERR_General) keeps ERR_InputParams.
        /// </summary>
        private static AppCfg_ContentReplace_ResultType eMerge(AppCfg_ContentReplace_ResultType a1, AppCfg_ContentReplace_ResultType a2)
        {
            try
            {
                AppCfg_ContentReplace_ResultType eRes = frmData.AppCfg_ContentReplace_ResultType.OK;
                String strMsg = "Start(a1=\"" + a1.ToString() + "\", a2=\"" + a2.ToString() + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmData", "eMerge", strMsg);


                eRes = frmData.AppCfg_ContentReplace_ResultType.OK;

                /// Fatal Err...
                if ( a1 >= frmData.AppCfg_ContentReplace_ResultType.ERR_Start )
                {
                    eRes = a1;
                }
                /// err...
                else if ( a1 >= frmData.AppCfg_ContentReplace_ResultType.WRN_Start )
                {
                    // a1 is a warning here. Only an error in a2 replaces it, so an earlier warning
                    // wins over a later one.
                    eRes = (a2 >= frmData.AppCfg_ContentReplace_ResultType.ERR_Start ? a2 : a1);
                }
                /// ok...
                else if ( a1 < frmData.AppCfg_ContentReplace_ResultType.WRN_Start )
                {
                    // a1 is OK here, so any warning or error in a2 replaces it.
                    eRes = (a2 >= frmData.AppCfg_ContentReplace_ResultType.WRN_Start ? a2 : a1);

                }
                /// Undefined
                else
                {
                    eRes = a1;
                }

                strMsg = "End(" + eRes.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmData", "eMerge", strMsg);

                return eRes;
            }
            catch ( Exception ex )
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmData", "eMerge", strMsg);
                return frmData.AppCfg_ContentReplace_ResultType.ERR_General;
            }
        } // eMerge

        #endregion Events - Controls



        #endregion Metods
    }
}
