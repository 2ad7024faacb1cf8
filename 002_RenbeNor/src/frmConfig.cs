/*
 * Lets the user pick an XML configuration file and the application's executable, then copies that
 * file into the executable's folder under a fixed name. Each selected path goes through
 * bGetLocationProps, which splits it and checks that it exists on disk, and then through a config
 * or app validator that fills the m_cfg_* or m_app_* fields. Those fields are the shared state:
 * SetDlgView paints the text boxes and status label from them, and the caller reads them back
 * through the read-only properties. The Back, Skip and Cancel buttons close the form with an exit
 * code, and Activate closes it only after a successful copy. Every handler logs through
 * DebugViewer and swallows its own exceptions, so no error escapes to the message loop.
 */
namespace RenbeNor
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using DebugViewer = RenbeNor.Utils.DebugViewer;

    /// <summary>
    /// Modal WinForms dialog that keeps two selections, a configuration file and an application
    /// executable, as name, folder and full-path triples, and reports through eFormExitCode and
    /// bActionDoneOK which button ended it.
    /// </summary>
    public class frmConfig : Form
    {
        private Button btnActivate, btnBack, btnCancel, btnLocation_App, btnLocation_CfgFiles, btnSkip;
        private IContainer components = null;
        /// <summary>
        /// Public static object that any code holding the class can use in lock statements; nothing
        /// in this class locks on it.
        /// </summary>
        public static readonly object m_lockGenAccess = new object();
        /// <summary>
        /// Static flag, so one value is shared by every frmConfig instance and read and written
        /// through the static bSoundsEn property.
        /// </summary>
        private static bool m_bSoundsEn = false;
        /// <summary>
        /// Set to Back, Skip, Abort or Accept by the button handlers. It is reset to Unknown by
        /// InitVars and by any handler whose try block throws, so a caller can tell an error from a
        /// choice.
        /// </summary>
        private FormExitCodes m_eFormExitCode = FormExitCodes.Unknown;
        /// <summary>
        /// Becomes true only in btnActivate_Click after the configuration file was copied; InitVars
        /// clears it on each load.
        /// </summary>
        private bool m_bActionDoneOK = false;
        /// <summary>
        /// Config triple: the name alone, the folder alone, and the full path built from
        /// strPathFix(folder) plus the name. The config validators clear all three before checking,
        /// so a failed check leaves them empty, never half-filled.
        /// </summary>
        private string m_cfg_strFileNameOnly = "";
        private string m_cfg_strFilePathOnly = "";
        private string m_cfg_strFileNameFull = "";
        /// <summary>
        /// App triple, shaped like the config one. After a successful bSetClassLocationProps_App,
        /// all three hold lowercase text because that validator lowercases every part before
        /// storing it.
        /// </summary>
        private string m_app_strFileNameOnly = "";
        private string m_app_strFilePathOnly = "";
        private string m_app_strFileNameFull = "";
        private GroupBox gbxLocation_CfgFiles;
        private GroupBox gbxLocation_App;
        private Label lblMsg;
        private TextBox tbxLocation_CfgFiles;
        private TextBox tbxLocation_App;
        /// <summary>
        /// Pause in milliseconds after a successful copy, so the user can read the success message
        /// before the form closes; it is cast to int for Thread.Sleep.
        /// </summary>
        private const uint c_gui_dwOKDelayMs = 1000;

        /// <summary>
        /// Builds the controls and then loads the full default paths. Any exception is logged and
        /// swallowed, so the caller still gets a form object even if setup stopped partway.
        /// </summary>
        public frmConfig()
        {
            string strMsg;

            try
            {
                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "frmConfig(constructor)", strMsg);

                // Creates the controls and wires the Load event, so frmConfig_Load runs later,
                // when the form is shown, not here.
                this.InitializeComponent ();

                // A full init sets the default folder and name pairs; the Load handler later calls
                // the partial form, which keeps whatever these fields hold by then.
                this.InitVars (true);

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "frmConfig(constructor)", strMsg);
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "frmConfig(constructor)", strUserMsg);
            }
        }

        /// <summary>
        /// Static get and set over m_bSoundsEn; a value set through it is seen by every instance.
        /// </summary>
        public static bool bSoundsEn
        {
            get
            {
                return m_bSoundsEn;
            }
            set
            {
                m_bSoundsEn = value;
            }
        }

        /// <summary>
        /// Read this after the form closes to learn which button ended it; it stays Unknown if the
        /// user closed the window some other way.
        /// </summary>
        public FormExitCodes eFormExitCode
        {
            get
            {
                return m_eFormExitCode;
            }
        }

        /// <summary>
        /// True only when the copy succeeded; the Back, Skip and Cancel paths leave it false.
        /// </summary>
        public bool bActionDoneOK
        {
            get
            {
                return m_bActionDoneOK;
            }
        }

        /// <summary>
        /// Empty until a config file passes validation; with the defaults from InitVars(true) it
        /// starts empty.
        /// </summary>
        public string cfg_strFileNameOnly
        {
            get
            {
                return m_cfg_strFileNameOnly;
            }
        }

        public string cfg_strFilePathOnly
        {
            get
            {
                return m_cfg_strFilePathOnly;
            }
        }

        public string cfg_strFileNameFull
        {
            get
            {
                return m_cfg_strFileNameFull;
            }
        }

        /// <summary>
        /// Holds the lowercase file name after bSetClassLocationProps_App succeeds, and the
        /// InitVars default until then.
        /// </summary>
        public string app_strFileNameOnly
        {
            get
            {
                return m_app_strFileNameOnly;
            }
        }

        public string app_strFilePathOnly
        {
            get
            {
                return m_app_strFilePathOnly;
            }
        }

        public string app_strFileNameFull
        {
            get
            {
                return m_app_strFileNameFull;
            }
        }

        /// <summary>
        /// Resets the exit state each time. With bFull it also loads default paths, which
        /// SetDlgView treats as already selected whenever their name parts are non-empty.
        /// </summary>
        private void InitVars(bool bFull)
        {
            string strMsg;

            try
            {
                strMsg = "Start(" + (bFull ? "Full" : "Partial") + ").";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "InitVars", strMsg);

                // These two lines run for both full and partial init, so reopening a form through
                // Load always starts from Unknown and not-done.
                m_eFormExitCode = FormExitCodes.Unknown;
                m_bActionDoneOK = false;

                // Only the constructor passes true. The Load handler passes false, so paths set
                // between construction and showing survive.
                if (bFull)
                {
                    m_cfg_strFileNameOnly = "";
                    m_cfg_strFilePathOnly = "C:\\CI3GS_SetupPkg\\CFG";
                    // The config name is empty here, so the full name is just the strPathFix
                    // result for the default folder; SetDlgView treats the config as unselected
                    // because it tests the name part.
                    m_cfg_strFileNameFull = frmMain.strPathFix (m_cfg_strFilePathOnly, true) + m_cfg_strFileNameOnly;

                    m_app_strFileNameOnly = "CI3GS.exe";
                    // The application folder is built from the Program Files special folder plus a
                    // fixed subfolder, using frmMain.strGetFolderPath, and the full name joins it
                    // with the default executable name.
                    m_app_strFilePathOnly = frmMain.strGetFolderPath (System.Environment.SpecialFolder.ProgramFiles) + "\\CallaVio\\CI3GS";
                    m_app_strFileNameFull = frmMain.strPathFix (m_app_strFilePathOnly, true) + m_app_strFileNameOnly;
                }

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "InitVars", strMsg);
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "InitVars", strUserMsg);
            }
        }

        /// <summary>
        /// Variant of SetDlgView that validates the text-box contents itself instead of trusting
        /// the fields. For the app it falls back to a fixed Program Files path when the typed path
        /// is empty or fails validation.
        /// </summary>
        private void SetDlgView_old()
        {
            string strUserMsg;

            try
            {
                string strMsg;
                string strText;
                bool bCfg, bApp;
                System.Drawing.Color eBackColor;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);

                bCfg = true;
                bApp = true;
                strUserMsg = "...";

                eBackColor = System.Drawing.Color.LightSkyBlue;

                // A null Text is treated as empty, so the validator is skipped and bCfg becomes
                // false without a call.
                strText = this.tbxLocation_CfgFiles.Text;
                strText = (strText == null ? "" : strText.Trim ());

                // The one-argument validator checks that the path exists and that the extension is
                // .xml, and it fills or clears the m_cfg_* fields as a side effect.
                bCfg = (strText.Length > 0 ? this.bSetClassLocationProps_Config (strText) : false);
                if (bCfg)
                {
                    m_cfg_strFileNameOnly = m_cfg_strFileNameOnly.Trim ();
                    bCfg = m_cfg_strFileNameOnly.Length > 0;
                }

                if (bCfg)
                {
                    strUserMsg = m_cfg_strFileNameOnly;
                    eBackColor = System.Drawing.Color.LightSeaGreen;
                    strMsg = "Setting Class-Location-Props OK.";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
                }
                else
                {
                    // On config failure the label shows a salmon prompt for the configuration
                    // file; a later app failure does not overwrite it, because of the bCfg test
                    // below.
                    strUserMsg = "אנא בחר\\י את קובץ התצורה המתאים...";
                    eBackColor = System.Drawing.Color.LightSalmon;
                    strMsg = "Setting Class-Location-Props Failure...";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
                }

                strText = this.tbxLocation_App.Text;
                strText = (strText == null ? "" : strText.Trim ());

                // Same pattern for the app: an empty box skips validation and goes straight to the
                // fallback path.
                bApp = (strText.Length > 0 ? this.bSetClassLocationProps_App (strText) : false);
                // The fallback uses System.Environment.GetFolderPath directly, unlike InitVars,
                // which uses frmMain.strGetFolderPath. The fallback strText then replaces what the
                // user typed.
                if (!bApp)
                {
                    strText = System.Environment.GetFolderPath (System.Environment.SpecialFolder.ProgramFiles);
                    strText = strText + "\\CallaVio\\CI3GS\\CI3GS.exe";
                    bApp = this.bSetClassLocationProps_App (strText);
                }
                if (bApp)
                {
                    m_app_strFileNameOnly = m_app_strFileNameOnly.Trim ();
                    bApp = m_app_strFileNameOnly.Length > 0;
                }

                // When the app path is valid, strText (the user's trimmed text or the fallback
                // path) is written back into the text box so the box shows the path that passed.
                if (bApp)
                {
                    // If location text suits only.
                    this.tbxLocation_App.Text = strText;

                    strMsg = "App-Location found. - " + strText;
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
                }
                else
                {
                    // The app prompt replaces the message only when the config passed, so a config
                    // failure keeps priority in the single status label.
                    if (bCfg)
                    {
                        strUserMsg = "אנא בחר\\י את קובץ היישום...";
                        eBackColor = System.Drawing.Color.LightSalmon;
                    }

                    this.tbxLocation_App.Text = "";

                    strMsg = "App-Location not found...";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
                }

                // The color was chosen above: sea green only when the config passed and nothing
                // later turned it salmon, light sky blue never survives, and salmon marks any
                // prompt.
                this.GUI_SetUserMsg (strUserMsg, System.Drawing.Color.Black, eBackColor);
                if (bCfg && bApp)
                {
                    Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Success);
                }
                else
                {
                    Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Warning);
                }

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
            }
            catch (System.Exception ex)
            {
                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strUserMsg);
            }

            return;
        }

        /// <summary>
        /// Repaints the dialog from the stored fields without touching the disk. A side counts as
        /// selected when its name part is non-empty after trimming. The four combinations pick one
        /// status message and color, plus a success or warning sound.
        /// </summary>
        private void SetDlgView()
        {
            string strUserMsg;

            try
            {
                string strMsg;
                bool bCfg, bApp;
                System.Drawing.Color eBackColor;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);

                bCfg = true;
                bApp = true;

                strUserMsg = "...";

                eBackColor = System.Drawing.Color.LightSkyBlue;

                // Example: after InitVars(true) the config name is "", so bCfg is false and the
                // config box is cleared even though m_cfg_strFileNameFull holds the default
                // folder.
                bCfg = (m_cfg_strFileNameOnly.Trim ().Length > 0);
                this.tbxLocation_CfgFiles.Text = (bCfg ? m_cfg_strFileNameFull : "");

                // With the defaults the app name is non-empty, so bApp is true and the box shows
                // the default full path, whether or not that file exists; existence is checked
                // only when Activate re-validates.
                bApp = (m_app_strFileNameOnly.Trim ().Length > 0);
                this.tbxLocation_App.Text = (bApp ? m_app_strFileNameFull : "");

                // Cases: both set shows the config name in green; only app set asks for the
                // config; only config set asks for the app; neither set asks for both. With the
                // defaults the second case applies.
                if (bApp && bCfg)
                {
                    strUserMsg = m_cfg_strFileNameOnly;
                    eBackColor = System.Drawing.Color.LightSeaGreen;
                    strMsg = "Class-Location-Props OK (config & app).";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
                }
                else if (bApp && !bCfg)
                {
                    strUserMsg = "אנא בחר\\י את קובץ התצורה המתאים...";
                    eBackColor = System.Drawing.Color.LightSalmon;
                    strMsg = "Class-Location-Props Missing...(config)";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
                }
                else if (!bApp && bCfg)
                {
                    strUserMsg = "אנא בחר\\י את קובץ היישום...";
                    eBackColor = System.Drawing.Color.LightSalmon;
                    strMsg = "Class-Location-Props Missing...(app)";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
                }
                else
                {
                    strUserMsg = "אנא בחר\\י את קבצי היישום והתצורה...";
                    eBackColor = System.Drawing.Color.LightSalmon;
                    strMsg = "Class-Location-Props Missing...(app & config)";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
                }

                this.GUI_SetUserMsg (strUserMsg, System.Drawing.Color.Black, eBackColor);
                // A success sound needs both sides selected; any missing side plays the warning
                // sound.
                if (bCfg && bApp)
                {
                    Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Success);
                }
                else
                {
                    Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Warning);
                }

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strMsg);
            }
            catch (System.Exception ex)
            {
                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "SetDlgView", strUserMsg);
            }

            return;
        }

        /// <summary>
        /// Sets the status label's colors and text in one place. It must run on the UI thread
        /// because it touches lblMsg directly, and errors are logged, not raised.
        /// </summary>
        private void GUI_SetUserMsg(string strText, System.Drawing.Color eForeColor, System.Drawing.Color eBackColor)
        {
            try
            {
                string strMsg;

                strMsg = "Start - \"" + strText + "\".";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "GUI_SetUserMsg", strMsg);

                this.lblMsg.ForeColor = eForeColor;
                this.lblMsg.BackColor = eBackColor;
                this.lblMsg.Text = strText;

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "GUI_SetUserMsg", strMsg);
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "GUI_SetUserMsg", strUserMsg);
            }

            return;
        }

        /// <summary>
        /// Splits a path into name, folder and lowercase extension, then requires that both the
        /// folder and the file exist. The ref outputs are written only on success, so on failure
        /// the caller's values are left as they were. Example: "C:\Data\Cfg.XML" gives name
        /// "Cfg.XML", folder "C:\Data" and extension ".xml".
        /// </summary>
        private bool bGetLocationProps(string strLocation, ref string strFileName, ref string strFilePath, ref string strFileExt)
        {
            string strMsg;
            DebugViewer.DebugView.MsgTypes eMsgType;

            try
            {
                bool bOK;
                string strName, strPath, strExt;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bGetLocationProps", strMsg);

                bOK = true;
                strName = "";
                strPath = "";
                strExt = "";

                // A whitespace-only path counts as empty and fails here before any Path call.
                strLocation = strLocation.Trim ();
                if (strLocation == "")
                {
                    bOK = false;
                    strMsg = "Empty Location string...";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bGetLocationProps", strMsg);
                }

                if (bOK)
                {
                    // Path methods can throw on malformed paths; that is caught here and turns
                    // into a plain false result. A root path such as "C:\" gives a null folder,
                    // which Directory.Exists reports as not existing.
                    try
                    {
                        // Name-Only
                        strName = System.IO.Path.GetFileName (strLocation);

                        // Path-Only
                        strPath = System.IO.Path.GetDirectoryName (strLocation);

                        // File-Ext
                        strExt = System.IO.Path.GetExtension (strName);
                        // Lowercasing the extension lets callers compare against ".xml" and accept
                        // any case of the extension in the file name.
                        strExt = strExt.ToLowerInvariant ();
                    }
                    catch (System.Exception ex)
                    {
                        bOK = false;
                        strMsg = "Location Props Error..." + ex.Message;
                        DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bGetLocationProps", strMsg);
                    }
                }

                if (bOK)
                {
                    try
                    {
                        // The folder check runs before the file check, so the log tells a missing
                        // folder apart from a missing file.
                        bOK = System.IO.Directory.Exists (strPath);
                        if (!bOK)
                        {
                            bOK = false;
                            strMsg = "Path not exist...";
                            DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bGetLocationProps", strMsg);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        bOK = false;
                        strMsg = "Path Existance Error..." + ex.Message;
                        DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bGetLocationProps", strMsg);
                    }
                }

                if (bOK)
                {
                    try
                    {
                        // File.Exists returns false for a path that names a directory, so choosing
                        // a folder instead of a file fails here.
                        bOK = System.IO.File.Exists (strLocation);
                        if (!bOK)
                        {
                            bOK = false;
                            strMsg = "File not exist...";
                            DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bGetLocationProps", strMsg);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        bOK = false;
                        strMsg = "File Existance Error..." + ex.Message;
                        DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bGetLocationProps", strMsg);
                    }
                }

                // Only this branch copies the locals into the ref parameters; every failure path
                // leaves them untouched.
                if (bOK)
                {
                    strFileName = strName;
                    strFilePath = strPath;
                    strFileExt = strExt;

                    strMsg = "End(OK)...Path=\"" + strPath + "\" , Name=\"" + strName + " , Ext=\"" + strExt + "\".";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Info;
                }
                else
                {
                    strMsg = "End(ERROR)...";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Warning;
                }
                DebugViewer.DebugView.Write (eMsgType, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bGetLocationProps", strMsg);

                return bOK;
            }
            catch (System.Exception ex)
            {
                strMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bGetLocationProps", strMsg);
                return false;
            }
        }

        /// <summary>
        /// Validates pre-split config parts without checking the disk. All four parts must be
        /// non-empty after trimming, and the extension must equal ".xml" exactly, so a caller must
        /// lowercase it first. The fields are cleared first, so a failure leaves them empty.
        /// </summary>
        private bool bSetClassLocationProps_Config(string strLocation, string strFileName, string strFilePath, string strFileExt)
        {
            string strMsg;
            DebugViewer.DebugView.MsgTypes eMsgType;

            try
            {
                bool bOK;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config", strMsg);

                bOK = true;

                // Clearing before validation means a rejected input also throws away any earlier
                // valid selection.
                m_cfg_strFileNameOnly = "";
                m_cfg_strFilePathOnly = "";
                m_cfg_strFileNameFull = "";

                strLocation = strLocation.Trim ();
                strFileName = strFileName.Trim ();
                strFilePath = strFilePath.Trim ();
                strFileExt = strFileExt.Trim ();

                // strLocation is only checked for emptiness; the stored values come from the three
                // split parts.
                if ((strLocation == "") ||
                    (strFileName == "") ||
                    (strFilePath == "") ||
                    (strFileExt == ""))
                {
                    bOK = false;
                    strMsg = "Empty Location/File string...";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config", strMsg);
                }

                // A case-sensitive compare: ".XML" passed in here fails, while the one-argument
                // overload gets a lowercased extension from bGetLocationProps.
                if (bOK && (strFileExt != ".xml"))
                {
                    bOK = false;
                    strMsg = "Wrong file extension (should be \"XML\") ... " + strFileExt;
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config", strMsg);
                }

                // The full name is rebuilt from strPathFix(folder) plus the name, not taken from
                // strLocation.
                if (bOK)
                {
                    m_cfg_strFileNameOnly = strFileName;
                    m_cfg_strFilePathOnly = strFilePath;
                    m_cfg_strFileNameFull = frmMain.strPathFix (strFilePath, true) + strFileName;
                    strMsg = "End(OK)...Name=\"" + strFileName + "\" , Path=\"" + strFilePath + " , Ext=\"" + strFileExt + "\".";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Info;
                }
                else
                {
                    strMsg = "End(ERROR)...";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Warning;
                }

                DebugViewer.DebugView.Write (eMsgType, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config", strMsg);
                return bOK;
            }
            catch (System.Exception ex)
            {
                strMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config", strMsg);
                return false;
            }
        }

        /// <summary>
        /// Public entry for a raw config path: bGetLocationProps checks the disk and splits the
        /// path, then the parts are checked for emptiness and a ".xml" extension. Callers include
        /// Activate, the file dialog handler and SetDlgView_old, and each relies on the m_cfg_*
        /// side effects.
        /// </summary>
        public bool bSetClassLocationProps_Config(string strLocation)
        {
            string strMsg;
            DebugViewer.DebugView.MsgTypes eMsgType;

            try
            {
                bool bOK;
                string strFileName, strFilePath, strFileExt;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config(2)", strMsg);

                bOK = true;

                strLocation = strLocation.Trim ();

                strFileName = "";
                strFilePath = "";
                strFileExt = "";
                // Fields are cleared before the disk check, so a bad path wipes the previous
                // selection even when the new one fails.
                m_cfg_strFileNameOnly = "";
                m_cfg_strFilePathOnly = "";
                m_cfg_strFileNameFull = "";

                // The locals start empty and change only if bGetLocationProps succeeds, so on
                // failure the checks below see empty strings.
                bOK = this.bGetLocationProps (strLocation, ref strFileName, ref strFilePath, ref strFileExt);
                if (!bOK)
                {
                    strMsg = "Location-Props extruction Failure...";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config(2)", strMsg);
                }

                // The file name keeps its original case here, unlike the app validator, so the
                // success message and the copied file's source name show it as chosen.
                if (bOK)
                {
                    strLocation = strLocation.Trim ();
                    strFileName = strFileName.Trim ();
                    strFilePath = strFilePath.Trim ();
                    strFileExt = strFileExt.Trim ();

                    if ((strLocation == "") ||
                        (strFileName == "") ||
                        (strFilePath == "") ||
                        (strFileExt == ""))
                    {
                        bOK = false;
                        strMsg = "Empty Location/File string...";
                        DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config(2)", strMsg);
                    }
                }

                // The extension is already lowercase from bGetLocationProps, so "settings.XML"
                // passes while "settings.txt" fails.
                if (bOK && (strFileExt != ".xml"))
                {
                    bOK = false;
                    strMsg = "Wrong file extension (should be \"XML\") ... " + strFileExt;
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config(2)", strMsg);
                }

                if (bOK)
                {
                    m_cfg_strFileNameOnly = strFileName;
                    m_cfg_strFilePathOnly = strFilePath;
                    m_cfg_strFileNameFull = frmMain.strPathFix (strFilePath, true) + strFileName;
                    strMsg = "End(OK)...Name=\"" + strFileName + "\" , Path=\"" + strFilePath + " , Ext=\"" + strFileExt + "\".";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Info;
                }
                else
                {
                    strMsg = "End(ERROR)...";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Warning;
                }

                DebugViewer.DebugView.Write (eMsgType, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config(2)", strMsg);
                return bOK;
            }
            catch (System.Exception ex)
            {
                strMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_Config(2)", strMsg);
                return false;
            }
        }

        /// <summary>
        /// Validates an application path the same way as the config overload, but lowercases every
        /// part and requires one fixed file name, not a given extension. On success the m_app_*
        /// fields hold lowercase text.
        /// </summary>
        public bool bSetClassLocationProps_App(string strLocation)
        {
            string strMsg;
            DebugViewer.DebugView.MsgTypes eMsgType;

            try
            {
                bool bOK;
                string strFileName, strFilePath, strFileExt;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_App", strMsg);

                bOK = true;

                strLocation = strLocation.Trim ();

                strFileName = "";
                strFilePath = "";
                strFileExt = "";
                // Cleared before validation, so a failed pick also clears the app selection that
                // SetDlgView and Activate rely on.
                m_app_strFileNameOnly = "";
                m_app_strFilePathOnly = "";
                m_app_strFileNameFull = "";

                bOK = this.bGetLocationProps (strLocation, ref strFileName, ref strFilePath, ref strFileExt);
                if (!bOK)
                {
                    strMsg = "Location-Props extruction Failure...";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_App", strMsg);
                }
                if (bOK)
                {
                    // Lowercasing before the name compare makes the check case-insensitive, so
                    // "APP.EXE" and "app.exe" are treated alike when compared with the fixed name.
                    strLocation = strLocation.Trim ().ToLowerInvariant ();
                    strFileName = strFileName.Trim ().ToLowerInvariant ();
                    strFilePath = strFilePath.Trim ().ToLowerInvariant ();
                    strFileExt = strFileExt.Trim ().ToLowerInvariant ();

                    if ((strLocation == "") ||
                        (strFileName == "") ||
                        (strFilePath == "") ||
                        (strFileExt == ""))
                    {
                        bOK = false;
                        strMsg = "Empty Location/File string...";
                        DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_App", strMsg);
                    }
                }
                // Only the file name is checked; any folder and any extension case are accepted as
                // long as the whole name matches the fixed lowercase string.
                if (bOK && (strFileName != "ci3gs.exe"))
                {
                    bOK = false;
                    strMsg = "Wrong app File-Name (should be \"CI3GS.EXE\") ... ";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_App", strMsg);
                }

                if (bOK)
                {
                    m_app_strFileNameOnly = strFileName;
                    m_app_strFilePathOnly = strFilePath;
                    // The stored folder is lowercase, and Activate builds the copy target from it;
                    // on Windows' case-insensitive file systems it names the same folder.
                    m_app_strFileNameFull = frmMain.strPathFix (strFilePath, true) + strFileName;
                    strMsg = "End(OK)...Name=\"" + strFileName + "\" , Path=\"" + strFilePath + " , Ext=\"" + strFileExt + "\".";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Info;
                }
                else
                {
                    strMsg = "End(ERROR)...";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Warning;
                }

                DebugViewer.DebugView.Write (eMsgType, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_App", strMsg);
                return bOK;
            }
            catch (System.Exception ex)
            {
                strMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "bSetClassLocationProps_App", strMsg);
                return false;
            }
        }

        /// <summary>
        /// Leaves the form with the Back code and does not validate or copy anything.
        /// </summary>
        private void btnBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strMsg;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnBack_Click", strMsg);

                // The exit code is set before Close, so a caller that reads eFormExitCode after
                // ShowDialog returns sees Back.
                m_eFormExitCode = FormExitCodes.Back;
                this.GUI_SetUserMsg ("פעולה בוטלה...", System.Drawing.Color.Black, System.Drawing.Color.LightSalmon);
                Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Warning);

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnBack_Click", strMsg);

                // The label is not refreshed before Close, so the message set above may never be
                // painted.
                this.Close ();
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                this.m_eFormExitCode = FormExitCodes.Unknown;
                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnBack_Click", strUserMsg);
            }
        }

        /// <summary>
        /// Validates both selections, copies the config file into the app folder as
        /// CI3GS_Config.xml and overwrites any existing file. The form closes only on success, with
        /// Accept and bActionDoneOK set. Any failure keeps the form open with a salmon message, so
        /// the user can fix the selection and retry.
        /// </summary>
        private void btnActivate_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strMsg, strUserMsg;
                bool bOK;
                DebugViewer.DebugView.MsgTypes eMsgType;
                System.Drawing.Color eBackColor;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnActivate_Click", strMsg);

                bOK = true;

                strUserMsg = "...";

                eBackColor = System.Drawing.Color.LightSkyBlue;

                // First pass: if the typed config path fails, the file dialog is opened through
                // PerformClick so the user can pick one.
                bOK = this.bSetClassLocationProps_Config (this.tbxLocation_CfgFiles.Text);
                if (!bOK)
                {
                    // PerformClick runs btnLocation_CfgFiles_Click at once, and on OK that handler
                    // writes the chosen path into tbxLocation_CfgFiles before returning here.
                    this.btnLocation_CfgFiles.PerformClick ();
                }

                // Second pass on the same text box. If the user cancelled the dialog the text did
                // not change, so this fails again and reports a config error.
                bOK = this.bSetClassLocationProps_Config (this.tbxLocation_CfgFiles.Text);
                if (!bOK)
                {
                    strUserMsg = "שגיאה בבחירת קובץ תצורה...";
                    eBackColor = System.Drawing.Color.LightSalmon;
                    strMsg = "Setting Class-Location-Props (cfg) Failure...";
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnActivate_Click", strMsg);
                }

                // The app is validated only after the config passed, so at most one error message
                // is shown.
                if (bOK)
                {
                    bOK = this.bSetClassLocationProps_App (this.tbxLocation_App.Text);
                    if (!bOK)
                    {
                        strUserMsg = "שגיאה בבחירת מיקום היישום...";
                        eBackColor = System.Drawing.Color.LightSalmon;
                        strMsg = "Setting Class-Location-Props (App) Failure...";
                        DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnActivate_Click", strMsg);
                    }
                }

                if (bOK)
                {
                    try
                    {
                        // Overwrite is allowed, so an existing config in the app folder is
                        // replaced. Copy errors such as access denied are caught, shown to the
                        // user and keep the form open.
                        System.IO.File.Copy (m_cfg_strFileNameFull, m_app_strFilePathOnly + "\\CI3GS_Config.xml", true);
                    }
                    catch (System.Exception ex)
                    {
                        bOK = false;
                        strUserMsg = "שגיאה בתהליך העתקת קובץ התצורה...\n\n" + ex.Message;
                        eBackColor = System.Drawing.Color.LightSalmon;
                        strMsg = "Copying Cfg-File Failure..." + ex.Message;
                        DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnActivate_Click", strMsg);
                    }
                }

                // Success replaces any earlier message with the copied file's name on a green
                // background.
                if (bOK)
                {
                    strUserMsg = "קובץ תצורה הועתק בהצלחה.\n\n" + m_cfg_strFileNameOnly;
                    eBackColor = System.Drawing.Color.LightSeaGreen;
                }
                this.GUI_SetUserMsg (strUserMsg, System.Drawing.Color.Black, eBackColor);
                if (bOK)
                {
                    Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Success);
                }
                else
                {
                    Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Warning);
                }

                // Accept and bActionDoneOK are set only here, after the copy, so a caller that
                // sees Accept can count on the file being in place.
                if (bOK)
                {
                    strMsg = "End(OK).";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Info;
                    m_eFormExitCode = FormExitCodes.Accept;
                    m_bActionDoneOK = true;
                }
                else
                {
                    strMsg = "End(ERROR)...";
                    eMsgType = DebugViewer.DebugView.MsgTypes.Warning;
                }
                DebugViewer.DebugView.Write (eMsgType, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnActivate_Click", strMsg);

                if (bOK)
                {
                    // Refresh paints the success label at once, because the Sleep that follows
                    // blocks the UI thread and no paint message would be handled during the delay.
                    this.lblMsg.Refresh ();
                    System.Threading.Thread.Sleep ((int)c_gui_dwOKDelayMs);
                    this.Close ();
                }
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                this.m_eFormExitCode = FormExitCodes.Unknown;
                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnActivate_Click", strUserMsg);
                this.GUI_SetUserMsg ("טעות כללית...", System.Drawing.Color.Black, System.Drawing.Color.LightSalmon);
                Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Warning);
            }

            return;
        }

        /// <summary>
        /// Leaves the form with the Skip code, and no validation or copy takes place.
        /// </summary>
        private void btnSkip_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strMsg;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnSkip_Click", strMsg);

                m_eFormExitCode = FormExitCodes.Skip;
                this.GUI_SetUserMsg ("הפעולה בוטלה...", System.Drawing.Color.Black, System.Drawing.Color.LightSalmon);
                Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Warning);

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnSkip_Click", strMsg);

                // Forces the label to paint before Close so the cancel message shows briefly.
                this.lblMsg.Refresh ();
                this.Close ();
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                this.m_eFormExitCode = FormExitCodes.Unknown;
                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnSkip_Click", strUserMsg);
            }
        }

        /// <summary>
        /// Leaves with the Abort code. Escape also reaches this handler because the button is the
        /// form's CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strMsg;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnCancel_Click", strMsg);

                // Abort is set before Close, so a caller tells a deliberate exit from Unknown,
                // which only a thrown exception or closing the window without a button leaves.
                m_eFormExitCode = FormExitCodes.Abort;
                this.GUI_SetUserMsg ("הפעולה בוטלה...", System.Drawing.Color.Black, System.Drawing.Color.LightSalmon);
                Utils.Sounds.Sounds.bSound (Utils.Sounds.Sounds.SoundTypes.Warning);

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnCancel_Click", strMsg);

                this.lblMsg.Refresh ();
                this.Close ();
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                this.m_eFormExitCode = FormExitCodes.Unknown;
                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnCancel_Click", strUserMsg);
            }
        }

        /// <summary>
        /// Runs when the form is first shown: it resets the exit state, brings the window to the
        /// front and then paints the dialog from the stored paths.
        /// </summary>
        private void frmConfig_Load(object sender, System.EventArgs e)
        {
            try
            {
                string strMsg;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "frmConfig_Load", strMsg);

                // A partial init keeps the paths, so values set by the constructor or a caller
                // between construction and showing are still displayed.
                this.InitVars (false);

                // Setting TopMost and then clearing it brings the window above others once without
                // leaving it pinned; each 100 ms pause plus Refresh lets one change paint before
                // the next.
                this.TopMost = true;
                System.Threading.Thread.Sleep (100);
                this.Refresh ();
                this.TopMost = false;
                System.Threading.Thread.Sleep (100);
                this.Refresh ();

                // Runs after the reset so the label and text boxes reflect the stored fields, not
                // the designer default "...".
                this.SetDlgView ();

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "frmConfig_Load", strMsg);
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "frmConfig_Load", strUserMsg);
            }
        }

        /// <summary>
        /// Opens a file dialog for the config file, starting in the last valid config folder or
        /// else a fixed default folder. A picked file is validated at once and the label shows its
        /// name or an error. Cancelling the dialog changes nothing.
        /// </summary>
        private void btnLocation_CfgFiles_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strMsg;
                string strInitialDirectory;
                string strDefaultDirectory;
                DebugViewer.DebugView.MsgTypes eMsgType;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_CfgFiles_Click", strMsg);

                strInitialDirectory = "";
                strDefaultDirectory = "C:\\CI3GS_SetupPkg\\CFG";
                string strUserMsg = "...";
                System.Drawing.Color eBackColor;

                eBackColor = System.Drawing.Color.LightSkyBlue;
                // Trimming keeps a stray space from failing the Directory.Exists test below.
                m_cfg_strFilePathOnly = m_cfg_strFilePathOnly.Trim ();
                try
                {
                    bool bFolderFound;

                    bFolderFound = false;
                    // Order of preference: the last stored config folder if it still exists, then
                    // the default folder; if neither exists InitialDirectory stays "" and the
                    // dialog uses its own start location.
                    if (m_cfg_strFilePathOnly.Length > 0 && System.IO.Directory.Exists (m_cfg_strFilePathOnly))
                    {
                        strInitialDirectory = m_cfg_strFilePathOnly;
                        bFolderFound = true;
                    }
                    // Only tried when the stored folder was empty or missing, because bFolderFound
                    // is still false.
                    if (!bFolderFound && System.IO.Directory.Exists (strDefaultDirectory))
                    {
                        strInitialDirectory = strDefaultDirectory;
                        bFolderFound = true;
                    }
                }
                catch (System.Exception ex)
                {
                    strMsg = "Last-Path-Used Failure..." + ex.Message;
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_CfgFiles_Click", strMsg);
                }
                // .xml files are listed first and All files second, so a non-XML file can still be
                // picked and is then rejected by the validator.
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
                openFileDialog1.InitialDirectory = strInitialDirectory;
                openFileDialog1.Title = "אנא בחר//י קובץ תצורה...";

                // The OK branch writes the text box before validating, so the box holds the chosen
                // path even when validation fails; Activate reads the box later.
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.tbxLocation_CfgFiles.Text = openFileDialog1.FileName;
                    eMsgType = DebugViewer.DebugView.MsgTypes.InfoEx;
                    // A failed check clears the m_cfg_* fields, which is why the failure log below
                    // shows an empty name.
                    bool bOK = bSetClassLocationProps_Config(this.tbxLocation_CfgFiles.Text);
                    if (!bOK)
                    {
                        strMsg = "Setting Class-Location-Props Failure...";
                        DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_CfgFiles_Click", strMsg);
                    }
                    if (bOK)
                    {
                        strUserMsg = m_cfg_strFileNameOnly;
                        eBackColor = System.Drawing.Color.LightSkyBlue;
                        strMsg = "File Selected - " + m_cfg_strFileNameFull;
                        eMsgType = DebugViewer.DebugView.MsgTypes.InfoEx;
                    }
                    else
                    {
                        strUserMsg = "נבחר קובץ תצורה שגוי...";
                        eBackColor = System.Drawing.Color.LightSalmon;
                        // m_cfg_strFileNameOnly was cleared by the failed validation, so this log
                        // line ends with an empty name.
                        strMsg = "File Selection Failure... - " + m_cfg_strFileNameOnly;
                        eMsgType = DebugViewer.DebugView.MsgTypes.Warning;
                    }
                    this.GUI_SetUserMsg (strUserMsg, System.Drawing.Color.Black, eBackColor);
                    DebugViewer.DebugView.Write (eMsgType, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_CfgFiles_Click", strMsg);
                }

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_CfgFiles_Click", strMsg);
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_CfgFiles_Click", strUserMsg);
            }
        }

        /// <summary>
        /// Same flow as the config picker, but for the executable. It defaults to the Program Files
        /// based folder and validates with the app validator, which demands the fixed file name.
        /// </summary>
        private void btnLocation_App_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strMsg;
                string strInitialDirectory;
                string strDefaultDirectory;
                DebugViewer.DebugView.MsgTypes eMsgType;

                strMsg = "Start.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_App_Click", strMsg);

                strInitialDirectory = "";
                // Built with frmMain.strGetFolderPath, the same way InitVars builds the default
                // app folder, so both point to one place.
                strDefaultDirectory = frmMain.strGetFolderPath (System.Environment.SpecialFolder.ProgramFiles) + "\\CallaVio\\CI3GS";
                string strUserMsg = "...";
                System.Drawing.Color eBackColor;

                eBackColor = System.Drawing.Color.LightSkyBlue;
                m_app_strFilePathOnly = m_app_strFilePathOnly.Trim ();
                try
                {
                    bool bFolderFound;

                    bFolderFound = false;
                    if (m_app_strFilePathOnly.Length > 0 && System.IO.Directory.Exists (m_app_strFilePathOnly))
                    {
                        strInitialDirectory = m_app_strFilePathOnly;
                        bFolderFound = true;
                    }
                    if (!bFolderFound && System.IO.Directory.Exists (strDefaultDirectory))
                    {
                        strInitialDirectory = strDefaultDirectory;
                        bFolderFound = true;
                    }
                }
                catch (System.Exception ex)
                {
                    strMsg = "Last-Path-Used Failure..." + ex.Message;
                    DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_App_Click", strMsg);
                }
                // .exe files are listed first and All files second; a wrong file name is caught by
                // bSetClassLocationProps_App, not by the filter.
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Filter = "exe files (*.exe)|*.exe|All files (*.*)|*.*";
                openFileDialog1.InitialDirectory = strInitialDirectory;
                openFileDialog1.Title = "אנא בחר//י קובץ היישום...";

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.tbxLocation_App.Text = openFileDialog1.FileName;
                    eMsgType = DebugViewer.DebugView.MsgTypes.InfoEx;
                    // On success the stored name is lowercase, so the label shows the lowercased
                    // name rather than the case the user chose.
                    bool bOK = bSetClassLocationProps_App(this.tbxLocation_App.Text);
                    if (!bOK)
                    {
                        strMsg = "Setting App-Location Failure...";
                        DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_App_Click", strMsg);
                    }
                    if (bOK)
                    {
                        strUserMsg = m_app_strFileNameOnly;
                        eBackColor = System.Drawing.Color.LightSkyBlue;
                        strMsg = "File Selected - " + m_app_strFileNameFull;
                        eMsgType = DebugViewer.DebugView.MsgTypes.InfoEx;
                    }
                    else
                    {
                        strUserMsg = "נבחר מיקום יישום שגוי...";
                        eBackColor = System.Drawing.Color.LightSalmon;
                        strMsg = "File Selection Failure... - " + m_app_strFileNameOnly;
                        eMsgType = DebugViewer.DebugView.MsgTypes.Warning;
                    }
                    this.GUI_SetUserMsg (strUserMsg, System.Drawing.Color.Black, eBackColor);
                    DebugViewer.DebugView.Write (eMsgType, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_App_Click", strMsg);
                }

                strMsg = "End.";
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_App_Click", strMsg);
            }
            catch (System.Exception ex)
            {
                string strUserMsg;

                strUserMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write (DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmConfig", "btnLocation_App_Click", strUserMsg);
            }
        }

        /// <summary>
        /// Disposes the designer container when called from Dispose(); child controls are released
        /// by the base Form dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose ();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Designer layout: two group boxes of 52 px docked at the top hold a path text box and a
        /// browse button each, the status label fills 584x250 below them, and a row of four buttons
        /// sits at y=366. The form is right-to-left with mirrored layout, Enter maps to Activate
        /// and Escape to Cancel, and the Load handler and all button Click handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (frmConfig));
            this.lblMsg = new System.Windows.Forms.Label ();
            this.gbxLocation_CfgFiles = new System.Windows.Forms.GroupBox ();
            this.tbxLocation_CfgFiles = new System.Windows.Forms.TextBox ();
            this.btnLocation_CfgFiles = new System.Windows.Forms.Button ();
            this.btnCancel = new System.Windows.Forms.Button ();
            this.btnSkip = new System.Windows.Forms.Button ();
            this.btnActivate = new System.Windows.Forms.Button ();
            this.btnBack = new System.Windows.Forms.Button ();
            this.gbxLocation_App = new System.Windows.Forms.GroupBox ();
            this.tbxLocation_App = new System.Windows.Forms.TextBox ();
            this.btnLocation_App = new System.Windows.Forms.Button ();
            this.gbxLocation_CfgFiles.SuspendLayout ();
            this.gbxLocation_App.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // lblMsg
            // 
            this.lblMsg.BackColor = System.Drawing.Color.FromArgb (((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMsg.Font = new System.Drawing.Font ("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblMsg.Location = new System.Drawing.Point (0, 107);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size (584, 250);
            this.lblMsg.TabIndex = 2;
            this.lblMsg.Text = "...";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbxLocation_CfgFiles
            // 
            this.gbxLocation_CfgFiles.Controls.Add (this.tbxLocation_CfgFiles);
            this.gbxLocation_CfgFiles.Controls.Add (this.btnLocation_CfgFiles);
            this.gbxLocation_CfgFiles.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxLocation_CfgFiles.Location = new System.Drawing.Point (0, 0);
            this.gbxLocation_CfgFiles.Name = "gbxLocation_CfgFiles";
            this.gbxLocation_CfgFiles.Size = new System.Drawing.Size (584, 52);
            this.gbxLocation_CfgFiles.TabIndex = 0;
            this.gbxLocation_CfgFiles.TabStop = false;
            this.gbxLocation_CfgFiles.Text = "בחירת קובץ התצורה הרצוי";
            // 
            // tbxLocation_CfgFiles
            // 
            this.tbxLocation_CfgFiles.Location = new System.Drawing.Point (6, 21);
            this.tbxLocation_CfgFiles.Name = "tbxLocation_CfgFiles";
            this.tbxLocation_CfgFiles.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxLocation_CfgFiles.Size = new System.Drawing.Size (491, 20);
            this.tbxLocation_CfgFiles.TabIndex = 2;
            // 
            // btnLocation_CfgFiles
            // 
            this.btnLocation_CfgFiles.Font = new System.Drawing.Font ("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnLocation_CfgFiles.Location = new System.Drawing.Point (503, 19);
            this.btnLocation_CfgFiles.Name = "btnLocation_CfgFiles";
            this.btnLocation_CfgFiles.Size = new System.Drawing.Size (75, 25);
            this.btnLocation_CfgFiles.TabIndex = 1;
            this.btnLocation_CfgFiles.Text = "בחר\\י";
            this.btnLocation_CfgFiles.UseVisualStyleBackColor = true;
            this.btnLocation_CfgFiles.Click += new System.EventHandler (this.btnLocation_CfgFiles_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font ("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnCancel.Location = new System.Drawing.Point (462, 366);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size (120, 40);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "יציאה";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler (this.btnCancel_Click);
            // 
            // btnSkip
            // 
            this.btnSkip.Font = new System.Drawing.Font ("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnSkip.Location = new System.Drawing.Point (308, 366);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size (120, 40);
            this.btnSkip.TabIndex = 5;
            this.btnSkip.Text = "דילוג";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new System.EventHandler (this.btnSkip_Click);
            // 
            // btnActivate
            // 
            this.btnActivate.Font = new System.Drawing.Font ("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnActivate.Location = new System.Drawing.Point (154, 366);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size (120, 40);
            this.btnActivate.TabIndex = 4;
            this.btnActivate.Text = "ביצוע";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler (this.btnActivate_Click);
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font ("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnBack.Location = new System.Drawing.Point (0, 366);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size (120, 40);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = "הקודם";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler (this.btnBack_Click);
            // 
            // gbxLocation_App
            // 
            this.gbxLocation_App.Controls.Add (this.tbxLocation_App);
            this.gbxLocation_App.Controls.Add (this.btnLocation_App);
            this.gbxLocation_App.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbxLocation_App.Location = new System.Drawing.Point (0, 52);
            this.gbxLocation_App.Name = "gbxLocation_App";
            this.gbxLocation_App.Size = new System.Drawing.Size (584, 52);
            this.gbxLocation_App.TabIndex = 1;
            this.gbxLocation_App.TabStop = false;
            this.gbxLocation_App.Text = "בחירת מיקום היישום";
            // 
            // tbxLocation_App
            // 
            this.tbxLocation_App.Location = new System.Drawing.Point (6, 21);
            this.tbxLocation_App.Name = "tbxLocation_App";
            this.tbxLocation_App.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxLocation_App.Size = new System.Drawing.Size (491, 20);
            this.tbxLocation_App.TabIndex = 2;
            // 
            // btnLocation_App
            // 
            this.btnLocation_App.Font = new System.Drawing.Font ("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnLocation_App.Location = new System.Drawing.Point (503, 19);
            this.btnLocation_App.Name = "btnLocation_App";
            this.btnLocation_App.Size = new System.Drawing.Size (75, 25);
            this.btnLocation_App.TabIndex = 1;
            this.btnLocation_App.Text = "בחר\\י";
            this.btnLocation_App.UseVisualStyleBackColor = true;
            this.btnLocation_App.Click += new System.EventHandler (this.btnLocation_App_Click);
            // 
            // frmConfig
            // 
            this.AcceptButton = this.btnActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size (584, 412);
            this.Controls.Add (this.gbxLocation_App);
            this.Controls.Add (this.lblMsg);
            this.Controls.Add (this.gbxLocation_CfgFiles);
            this.Controls.Add (this.btnCancel);
            this.Controls.Add (this.btnSkip);
            this.Controls.Add (this.btnActivate);
            this.Controls.Add (this.btnBack);
            this.Font = new System.Drawing.Font ("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding (2, 3, 2, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "בחירת קובץ תצורה (CI3GS_Config.xml)...";
            this.Load += new System.EventHandler (this.frmConfig_Load);
            this.gbxLocation_CfgFiles.ResumeLayout (false);
            this.gbxLocation_CfgFiles.PerformLayout ();
            this.gbxLocation_App.ResumeLayout (false);
            this.gbxLocation_App.PerformLayout ();
            this.ResumeLayout (false);

        }
    }
}
