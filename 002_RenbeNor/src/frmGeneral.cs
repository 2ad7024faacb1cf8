/*
 * Presents two checkbox options and, when the action button runs, turns the first one into
 * shortcut files by adding or removing a CI3GS.lnk shortcut in the per-user and all-users startup
 * folders; the second option is only stored in a field. The constructor clears both option flags,
 * but Load resets only the exit code, so values set through the app_ properties before the form is
 * shown reach the checkboxes through InitDlgView. Each button handler records an exit code and
 * closes the form, except that the action button leaves it open when applying fails. Each handler
 * and helper logs its start, end and caught exceptions through DebugView and swallows exceptions
 * instead of rethrowing them.
 */
#region Using Directives

using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RenbeNor.Utils.DebugViewer;
using RenbeNor.Utils.Sounds;
using NLog;
using System.Resources;

#endregion

namespace RenbeNor
{
    public partial class frmGeneral : Form
    {
        public static readonly object m_lockGenAccess = new object();

        #region fields

        /// <summary>
        /// Pause after a successful apply, in milliseconds, so the success message stays readable
        /// before the form closes; it is cast to int for Thread.Sleep.
        /// </summary>
        private const uint c_gui_dwOKDelayMs = 1000;

        private static bool m_bSoundsEn = false;

        /// <summary>
        /// Starts as Unknown and is set to Back, Skip, Abort or Accept by the button handlers, or
        /// back to Unknown when a handler throws; InitVars also resets it to Unknown on every Load.
        /// </summary>
        private FormExitCodes m_eFormExitCode = FormExitCodes.Unknown;

        /// <summary>
        /// True only after btnActivate_Click applied the settings without error; it is cleared at
        /// the start of every apply attempt.
        /// </summary>
        private bool m_bActionDoneOK = false;

        /// <summary>
        /// Startup option, mirrored from its checkbox by the CheckedChanged handler and pushed into
        /// the checkbox by InitDlgView on Load.
        /// </summary>
        private bool m_app_bActivateAtStartup = false;

        /// <summary>
        /// After-install option, kept in step with its checkbox the same way as the startup flag;
        /// no file work is done for it here.
        /// </summary>
        private bool m_app_bActivateAfterInstall = false;

        #endregion
        #region properties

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
        /// Exposes the outcome held in m_eFormExitCode; the setter lets outside code overwrite it,
        /// and Load resets it to Unknown.
        /// </summary>
        public FormExitCodes eFormExitCode
        {
            get
            {
                return (m_eFormExitCode);
            }
            set
            {
                m_eFormExitCode = value;
            }
        }

        public bool bActionDoneOK
        {
            get
            {
                return (m_bActionDoneOK);
            }
            set
            {
                m_bActionDoneOK = value;
            }
        }

        /// <summary>
        /// Setting this after construction and before the form loads preselects the checkbox,
        /// because Load calls InitVars(false), which leaves this flag alone.
        /// </summary>
        public bool app_bActivateAtStartup
        {
            get
            {
                return (m_app_bActivateAtStartup);
            }
            set
            {
                m_app_bActivateAtStartup = value;
            }
        }

        /// <summary>
        /// Behaves like app_bActivateAtStartup: a value set before Load survives and is shown in
        /// its checkbox.
        /// </summary>
        public bool app_bActivateAfterInstall
        {
            get
            {
                return (m_app_bActivateAfterInstall);
            }
            set
            {
                m_app_bActivateAfterInstall = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run before anything touches the controls; InitVars(true) then
        /// clears the exit code and both option flags. An exception is logged and swallowed, so the
        /// form object still exists even if setup stopped part way.
        /// </summary>
        public frmGeneral()
        {
            String str;

            try
            {
                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "frmGeneral(constructor)", str);

                InitializeComponent();

                InitVars(true);

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "frmGeneral(constructor)", str);
            }
            catch (Exception e)
            {
                str = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "frmGeneral(constructor)", str);
                return;
            }

        }

        #endregion

        #region functIon: support
        #region functIon: InitVars

        /// <summary>
        /// bFull true clears both option flags as well as the exit code, while false resets only
        /// the exit code, which is how Load keeps flags set through the properties. Example:
        /// app_bActivateAtStartup set to true before showing survives InitVars(false) and ends up
        /// checked.
        /// </summary>
        private void InitVars(
                              Boolean bFull
                             )
        {
            String str;

            try
            {
                str = (bFull ? "Start(Full)." : "Start(Partial).");
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "InitVars", str);

                m_eFormExitCode = FormExitCodes.Unknown;
                if (bFull)
                {
                    m_app_bActivateAtStartup = false;
                    m_app_bActivateAfterInstall = false;
                }

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "InitVars", str);
            }
            catch (Exception e)
            {
                str = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "InitVars", str);
                return;
            }

        }

        #endregion
        #region functIon: InitDlgView

        /// <summary>
        /// Runs from Load after InitVars(false). Setting Checked to a new value raises the
        /// CheckedChanged handlers, which write the same value back into the fields, so fields and
        /// checkboxes agree afterwards.
        /// </summary>
        private void InitDlgView()
        {
            String str;

            try
            {
                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "InitDlgView", str);

                // Shows the same prompt text the designer put on lblMsg, but with a sky-blue
                // background.
                GUI_SetUserMsg("אנא בחר\\י מאפיינים כלליים...", Color.Black, Color.LightSkyBlue);

                cbxActivateAtStartup.Checked = m_app_bActivateAtStartup;
                cbxActivateAfterInstall.Checked = m_app_bActivateAfterInstall;

                Sounds.bSound(Sounds.SoundTypes.Success);

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "InitDlgView", str);
            }
            catch (Exception e)
            {
                str = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "InitDlgView", str);
                return;
            }

        }

        #endregion
        #region functIon: GUI_SetUserMsg

        /// <summary>
        /// Single place that restyles lblMsg; every status message in the form passes its colours
        /// through here, so text and colours change together.
        /// </summary>
        private void GUI_SetUserMsg(
                                    string strText,
                                    Color eForeColor,
                                    Color eBackColor
                                   )
        {
            String str;

            try
            {
                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "GUI_SetUserMsg", str);

                lblMsg.ForeColor = eForeColor;
                lblMsg.BackColor = eBackColor;
                lblMsg.Text = strText;

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "GUI_SetUserMsg", str);
            }
            catch (Exception e)
            {
                str = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "GUI_SetUserMsg", str);
                return;
            }

        }

        #endregion

        #region functIon: bSetAppStartupState

        /// <summary>
        /// Brings the startup folders in line with bActivteAtStartup and returns true on success;
        /// on failure it appends one user-facing message to strbGuiMsg, which the caller owns and
        /// must pass non-null. The work runs in three guarded stages, locate, delete and copy, and
        /// each later stage runs only while bRc is still true, so at most one stage's message is
        /// appended.
        /// </summary>
        private bool bSetAppStartupState(bool bActivteAtStartup, StringBuilder strbGuiMsg)
        {
            String str;
            Boolean bRc;
            String strErrMsg;
            String strException;
            Boolean bExistsDesktopCurrentUser = false;
            Boolean bExistsDesktopAllUsers = false;
            Boolean bExistsStartupCurrentUser = false;
            Boolean bExistsStartupAllUsers = false;
            String strFileDesktopCurrentUser;
            String strFileDesktopAllUsers;
            String strFileStartupCurrentUser;
            String strFileStartupAllUsers;

            try
            {
                str = "Start(Startup=" + bActivteAtStartup.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "bSetAppStartupState", str);

                bRc = true;
                strException = "";
                strErrMsg = "";
                bExistsDesktopCurrentUser = false;
                bExistsDesktopAllUsers = false;
                bExistsStartupCurrentUser = false;
                bExistsStartupAllUsers = false;
                strFileDesktopCurrentUser = "";
                strFileDesktopAllUsers = "";
                strFileStartupCurrentUser = "";
                strFileStartupAllUsers = "";

                // All four paths end in the file name CI3GS.lnk; only the per-user desktop folder
                // is resolved with Environment.GetFolderPath, the other three go through
                // frmMain.strGetFolderPath. Existence is checked once here, and the later stages
                // act on these flags rather than checking again.
                try
                {
                    strFileDesktopCurrentUser = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + "CI3GS.lnk";
                    strFileDesktopAllUsers = frmMain.strGetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory) + "\\" + "CI3GS.lnk";
                    strFileStartupCurrentUser = frmMain.strGetFolderPath(Environment.SpecialFolder.Startup) + "\\" + "CI3GS.lnk";
                    strFileStartupAllUsers = frmMain.strGetFolderPath(Environment.SpecialFolder.CommonStartup) + "\\" + "CI3GS.lnk";

                    bExistsDesktopCurrentUser = File.Exists(strFileDesktopCurrentUser);
                    bExistsDesktopAllUsers = File.Exists(strFileDesktopAllUsers);
                    bExistsStartupCurrentUser = File.Exists(strFileStartupCurrentUser);
                    bExistsStartupAllUsers = File.Exists(strFileStartupAllUsers);
                }
                catch (Exception e)
                {
                    bRc = false;
                    strException = e.Message;
                }
                // Any exception while building paths or probing files fails the whole call before
                // anything is deleted or copied.
                if (!bRc)
                {
                    strErrMsg = "תקלה במציאת קיצורים להפעלת התוכנה בהדלקת מחשב...";
                    // The exception text is added after a blank line only when one was actually
                    // caught.
                    if (strException.Length > 0)
                        strErrMsg += "\n\n" + strException;
                    str = "Error locating startup files... " + strException;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                         "frmGeneral", "bSetAppStartupState", str);
                }

                // Turning the option off removes the shortcut from both startup folders, whichever
                // of them held it; nothing is removed from the desktop.
                if (bRc && !bActivteAtStartup)
                {
                    try
                    {
                        if (bExistsStartupCurrentUser)
                            File.Delete(strFileStartupCurrentUser);
                        if (bExistsStartupAllUsers)
                            File.Delete(strFileStartupAllUsers);
                    }
                    catch (Exception e)
                    {
                        bRc = false;
                        strException = e.Message;
                    }
                    if (!bRc)
                    {
                        strErrMsg = "תקלה במחיקת קיצורים להפעלת התוכנה בהדלקת מחשב...";
                        if (strException.Length > 0)
                            strErrMsg += "\n\n" + strException;
                        str = "Error deleting startup files... " + strException;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                             "frmGeneral", "bSetAppStartupState", str);
                    }
                }

                // Turning the option on leaves one startup shortcut: when both folders have it,
                // the per-user copy is deleted and the all-users one kept; when exactly one has
                // it, nothing changes; when neither has it, a desktop shortcut is copied into the
                // all-users startup folder, overwriting any file there.
                if (bRc && bActivteAtStartup)
                {
                    try
                    {
                        if (bExistsStartupCurrentUser && bExistsStartupAllUsers)
                            File.Delete(strFileStartupCurrentUser);
                        if (!bExistsStartupCurrentUser && !bExistsStartupAllUsers)
                        {
                            // The per-user desktop shortcut is preferred over the all-users one.
                            // Example: no startup shortcut, per-user desktop missing, all-users
                            // desktop present, so the all-users desktop file is copied. With no
                            // desktop shortcut at all, bRc becomes false with no exception, so the
                            // message carries no extra detail.
                            if (bExistsDesktopCurrentUser)
                                File.Copy(strFileDesktopCurrentUser, strFileStartupAllUsers, true);
                            else if (bExistsDesktopAllUsers)
                                File.Copy(strFileDesktopAllUsers, strFileStartupAllUsers, true);
                            else
                                bRc = false;
                        }
                    }
                    catch (Exception e)
                    {
                        bRc = false;
                        strException = e.Message;
                    }
                    if (!bRc)
                    {
                        strErrMsg = "תקלה בהעתקת קיצורים להפעלת התוכנה בהדלקת מחשב...";
                        if (strException.Length > 0)
                            strErrMsg += "\n\n" + strException;
                        str = "Error copying startup files... " + strException;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                             "frmGeneral", "bSetAppStartupState", str);
                    }
                }

                // Only failures write to the caller's builder; on success it stays as the caller
                // passed it.
                if (!bRc)
                {
                    strbGuiMsg.Append(strErrMsg);
                }

                str = "End(" + bRc.ToString() + ").";
                DebugView.Write(bRc ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "bSetAppStartupState", str);

                return (bRc);
            }
            catch (Exception e)
            {
                // An unexpected exception returns false without appending to strbGuiMsg, so the
                // caller shows only its generic error text.
                str = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "bSetAppStartupState", str);
                return (false);
            }

        }

        #endregion
        #endregion
        #region functIon: events
        #region functIon: btnBack_Click

        /// <summary>
        /// Records Back and closes at once; the option flags and shortcut files are left as they
        /// were.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            String str;

            try
            {
                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnBack_Click", str);

                m_eFormExitCode = FormExitCodes.Back;

                GUI_SetUserMsg("פעולה בוטלה...", Color.Black, Color.LightSalmon);

                Sounds.bSound(Sounds.SoundTypes.Warning);

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnBack_Click", str);

                Close();
            }
            catch (Exception ex)
            {
                // If anything above throws, the exit code becomes Unknown and the form is not
                // closed.
                m_eFormExitCode = FormExitCodes.Unknown;
                str = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnBack_Click", str);
                return;
            }
        }

        #endregion
        #region functIon: btnActivate_Click

        /// <summary>
        /// Reached by the button and by Enter, since the designer sets it as AcceptButton. Clears
        /// the result flags, applies the startup checkbox through bSetAppStartupState and stores
        /// the after-install checkbox without further action.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            String str;
            Color eGuiBackColor;
            Boolean bRc = false;
            String strGuiMsg;

            try
            {

                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnActivate_Click", str);

                strGuiMsg = "מציב מאפיינים כלליים...";
                eGuiBackColor = Color.LightSkyBlue;
                GUI_SetUserMsg(strGuiMsg, Color.Black, eGuiBackColor);
                strGuiMsg = "...";

                // Both option flags are cleared and then reloaded from the checkboxes below, so
                // after this call they reflect the boxes, not earlier property values.
                m_bActionDoneOK = false;
                m_app_bActivateAtStartup = false;
                m_app_bActivateAfterInstall = false;

                // The builder is filled only by bSetAppStartupState on failure; the Remove call on
                // a new, empty builder changes nothing.
                StringBuilder strbGuiMsg = new StringBuilder();
                strbGuiMsg.Remove(0, strbGuiMsg.Length);
                // The checkbox itself, not the field mirrored by CheckedChanged, is the value
                // applied here.
                m_app_bActivateAtStartup = (cbxActivateAtStartup.Checked ? true : false);
                bRc = bSetAppStartupState(m_app_bActivateAtStartup, strbGuiMsg);
                if (bRc == false)
                {
                    str = "Failed setting startup state.";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                         "frmGeneral", "btnActivate_Click", str);
                }

                // The after-install choice is stored whatever the startup result, so it is kept
                // even when applying the startup option fails.
                m_app_bActivateAfterInstall = (cbxActivateAfterInstall.Checked ? true : false);

                if (bRc == true)
                {
                    strGuiMsg = "הבחירות הכלליות בוצעו בהצלחה.";
                    eGuiBackColor = Color.LightSeaGreen;
                }
                else
                {
                    // On failure the details from bSetAppStartupState follow the generic message
                    // after a blank line; a failure without an exception, such as a missing
                    // desktop shortcut, still adds its own text.
                    strGuiMsg = "שגיאה בבחירות הכלליות.";
                    if ((strbGuiMsg != null) && (strbGuiMsg.Length > 0))
                        strGuiMsg += "\n\n" + strbGuiMsg.ToString();

                    eGuiBackColor = Color.LightSalmon;
                }

                GUI_SetUserMsg(strGuiMsg, Color.Black, eGuiBackColor);
                if (bRc == true)
                    Sounds.bSound(Sounds.SoundTypes.Success);
                else
                    Sounds.bSound(Sounds.SoundTypes.Warning);

                // Only success sets Accept and bActionDoneOK; on failure the exit code keeps its
                // earlier value and the form stays open for another try.
                if (bRc == true)
                {
                    str = "End(OK).";
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnActivate_Click", str);

                    m_eFormExitCode = FormExitCodes.Accept;
                    m_bActionDoneOK = true;
                }
                else
                {
                    str = "End(ERROR)...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                         "frmGeneral", "btnActivate_Click", str);
                }
                
                if (bRc == true)
                {
                    // Sleep blocks the UI thread, so the label is repainted first; otherwise the
                    // success message would not be drawn before Close. Example: with
                    // c_gui_dwOKDelayMs at 1000, the green message shows for about one second.
                    lblMsg.Refresh();
                    System.Threading.Thread.Sleep((int)c_gui_dwOKDelayMs);

                    Close();
                }
            }
            catch (Exception ex)
            {
                // An exception marks the exit code Unknown and shows a general error, but leaves
                // the form open.
                m_eFormExitCode = FormExitCodes.Unknown;
                str = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnActivate_Click", str);

                GUI_SetUserMsg("טעות כללית...", Color.Black, Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);
            }
        }

        #endregion
        #region functIon: btnSkip_Click

        /// <summary>
        /// Records Skip and closes, leaving files and flags unchanged.
        /// </summary>
        private void btnSkip_Click(object sender, EventArgs e)
        {
            String str;

            try
            {
                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnSkip_Click", str);

                m_eFormExitCode = FormExitCodes.Skip;

                GUI_SetUserMsg("הפעולה בוטלה...", Color.Black, Color.LightSalmon);

                Sounds.bSound(Sounds.SoundTypes.Warning);

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnSkip_Click", str);

                Close();
            }
            catch (Exception ex)
            {
                m_eFormExitCode = FormExitCodes.Unknown;
                str = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnSkip_Click", str);
                return;
            }
        }

        #endregion
        #region functIon: btnCancel_Click

        /// <summary>
        /// Also reached by Escape, since the designer makes btnCancel the CancelButton; records
        /// Abort, which no other handler sets.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            String str;

            try
            {
                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnCancel_Click", str);

                m_eFormExitCode = FormExitCodes.Abort;

                GUI_SetUserMsg("הפעולה בוטלה...", Color.Black, Color.LightSalmon);

                Sounds.bSound(Sounds.SoundTypes.Warning);

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnCancel_Click", str);

                Close();
            }
            catch (Exception ex)
            {
                m_eFormExitCode = FormExitCodes.Unknown;
                str = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "btnCancel_Click", str);
                return;
            }
        }

        #endregion
        #region functIon: frmGeneral_Load

        /// <summary>
        /// InitVars(false) keeps any option flags set through the properties and resets only the
        /// exit code, then InitDlgView copies those flags into the checkboxes.
        /// </summary>
        private void frmGeneral_Load(object sender, EventArgs e)
        {
            String str;

            try
            {

                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "frmVAPI_Load", str);

                InitVars(false);

                // Turning TopMost on and off again, with short pauses and repaints, raises the
                // form above other windows and then returns it to normal stacking so it does not
                // stay pinned on top.
                TopMost = true;
                System.Threading.Thread.Sleep(100);
                this.Refresh();
                TopMost = false;
                System.Threading.Thread.Sleep(100);
                this.Refresh();

                InitDlgView();

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "frmVAPI_Load", str);
            }
            catch (Exception ex)
            {
                str = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "frmVAPI_Load", str);
                return;
            }
        }

        #endregion

        #region functIon: cbxActivateAfterInstall_CheckedChanged

        /// <summary>
        /// Keeps the field in step with the checkbox as the user clicks, and also runs when
        /// InitDlgView sets Checked to a different value.
        /// </summary>
        private void cbxActivateAfterInstall_CheckedChanged(object sender, EventArgs e)
        {
            String str;

            try
            {
                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "cbxActivateAfterInstall_CheckedChanged", str);

                m_app_bActivateAfterInstall = (cbxActivateAfterInstall.Checked ? true : false);

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "cbxActivateAfterInstall_CheckedChanged", str);
            }
            catch (Exception ex)
            {
                str = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "cbxActivateAfterInstall_CheckedChanged", str);
            }
        }

        #endregion
        #region functIon: cbxActivateAtStartup_CheckedChanged

        /// <summary>
        /// Only updates the field; no shortcut file is touched until the action button runs
        /// bSetAppStartupState.
        /// </summary>
        private void cbxActivateAtStartup_CheckedChanged(object sender, EventArgs e)
        {
            String str;

            try
            {
                str = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "cbxActivateAtStartup_CheckedChanged", str);

                m_app_bActivateAtStartup = (cbxActivateAtStartup.Checked ? true : false);

                str = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "cbxActivateAtStartup_CheckedChanged", str);
            }
            catch (Exception ex)
            {
                str = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                     "frmGeneral", "cbxActivateAtStartup_CheckedChanged", str);
            }
        }

        #endregion
        #endregion

    }
}
