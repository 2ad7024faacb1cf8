using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using CI3CFL_Ifc;
using DalriNia;
using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.VX.Docs.DataHandler;
using Win32Global_App;

namespace PRIRENIX
{
    /// <summary>
    /// The main window's part of the cheque flow: the file-line reader mode (CFL), the scan files, the clerk's
    /// window, the archive's run-after-save program and the text database.
    /// <para>The flow's entry is <see cref="CFL_Evt_OnDocReady"/>(dwDocNo), on the UI thread, for a document that
    /// stands in <see cref="sclsVXData_Docs"/> (new document, code line, its sides' scan files through
    /// <see cref="sclsVXData_Docs.bSetImgFile"/>, marked last ready) and that the caller frees afterwards, as
    /// <see cref="CFL_Evt_OnDataReady"/> does for the file-line reader.</para>
    /// </summary>
    public partial class frmMain
    {
        #region Constants & Fields

        /// <summary>The keyboard line typed into CI3FX's deposit window (PRIRENIX.ini [DepositFile]
        /// CustomKbdTemplateEn): the code-line fields in its columns.</summary>
        private const string c_CI3FX_DepositFile_CustomKbdLine = "{s=50}{c=1}C1:0atC2:02tC3:03tC4:02tC5:0ae";

        /// <summary>The program ID that marks CI3FX's windows in the config's user-app window list.</summary>
        private const string c_strUserAppPrgID_CI3FX = "CI3FX";

        /// <summary>The programs the archive may run after a save (PRIRENIX.ini [Archive] RunAppAfterSave); .sh is the
        /// script of this system, where .bat and .cmd are Windows'.</summary>
        private static readonly string[] c_astrRunAppAfterSave_Exts = { ".exe", ".com", ".bat", ".cmd", ".sh" };

        /// <summary>The scan files of a document's sides (Fimg idx 0/1, Rimg 0/1, Mimg) in the config's scan folder.</summary>
        private static readonly string[] c_astrScanFiles_Name = { "Fimg1", "Fimg2", "Rimg1", "Rimg2", "Mimg" };
        private readonly string[] m_ScanFiles_astrExt = { ".jpg", ".jpg", ".jpg", ".jpg", ".jpg" };

        private string m_Archive_strRunAppAfterSave = "";
        private bool m_CFL_bActive = false;
        private bool m_checkDetailsDlgIsShown = false;
        private DateTime LastCheckDateFromCheckDetailsForm = DateTime.Now;
        private readonly ChequeArchive m_ChequeArchive = new ChequeArchive(false);
        private readonly ChequeArchive m_ChequeArchiveEx = new ChequeArchive(true);

        #endregion

        #region CFL mode

        /// <summary>
        /// Starts the file-line reader (it connects to its IN file, .\CI3CFL_INFile_01.txt, and queues its lines) or
        /// stops it.
        /// </summary>
        private void tsmSetOprMode_CFL_Click(object sender, EventArgs e)
        {
            try
            {
                sclsCI3CFL_Ifc.CI3CFLIFC_ResultType eRes;
                if (m_CFL_bActive)
                {
                    m_CFL_bActive = false;
                    tmrDoc_CFL.Stop();
                    lock (sclsCI3CFL_Ifc.m_lockGenAccess) { eRes = sclsCI3CFL_Ifc.eDisconnect(); }
                    tsmSetOprMode_CFL.Text = c_CI3CFL_MenuItemText_OprStart;
                }
                else
                {
                    lock (sclsCI3CFL_Ifc.m_lockGenAccess) { eRes = sclsCI3CFL_Ifc.eConnect(); }
                    m_CFL_bActive = eRes < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.ERR_Start;
                    if (m_CFL_bActive)
                    {
                        tsmSetOprMode_CFL.Text = c_CI3CFL_MenuItemText_OprStop;
                        tmrDoc_CFL.Start();
                    }
                    else
                    {
                        MessageBox.Show("קליטה מקובץ - ההתחברות נכשלה...\n\n" + eRes.ToString() + "\n\n" + sclsCI3CFL_Ifc.INFile_strFullName, "[CI3GS]: שגיאה...",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                }
                DebugView.Write(eRes < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.ERR_Start ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event,
                                "frmMain", "tsmSetOprMode_CFL_Click", "CFL-Mode " + (m_CFL_bActive ? "ON" : "OFF") + " (Res=" + eRes.ToString() + ").");
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmMain", "tsmSetOprMode_CFL_Click", "Fatal error..." + ex.Message);
            }
        }

        /// <summary>
        /// One cheque of the reader per tick, the timer held while it is handled. When the reader has nothing left
        /// (its IN file read to the end and its queue empty) the mode ends.
        /// </summary>
        private void tmrDoc_CFL_Tick(object sender, EventArgs e)
        {
            tmrDoc_CFL.Stop();
            try
            {
                bool bConnected = false;
                sclsCI3CFL_Ifc.CI3CFLIFC_ResultType eRes = sclsCI3CFL_Ifc.eIsConnected(true, ref bConnected);
                if (eRes < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.ERR_Start && bConnected)
                {
                    CFL_Evt_OnDataReady();
                }
                else if (m_CFL_bActive)
                {
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmMain", "tmrDoc_CFL_Tick", "CFL-Reader Done (Res=" + eRes.ToString() + ").");
                    tsmSetOprMode_CFL_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmMain", "tmrDoc_CFL_Tick", "Fatal error..." + ex.Message);
            }
            if (m_CFL_bActive) { tmrDoc_CFL.Start(); }
        }

        private bool CFL_bIsActive()
        {
            return m_CFL_bActive;
        }

        #endregion

        #region Scan files and the window's image

        private string ScanFiles_strGetDir()
        {
            lock (FileConfig.lockGenAccess) { return FileConfig.cfg.val.Scan.strPath.Replace('\\', Path.DirectorySeparatorChar); }
        }

        /// <summary>The scan files take the extensions of the images the file-line reader read.</summary>
        private void CFL_SetScanFilesExt()
        {
            CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps sProps = sclsCI3CFL_Ifc.sLastReadProps.sArchProps;
            string[] astrFiles = { sProps.F1.strFileName, sProps.F2.strFileName, sProps.R1.strFileName, sProps.R2.strFileName, sProps.M.strFileName };
            for (int i = 0; i < 5; i++)
            {
                string strExt = Path.GetExtension(astrFiles[i] ?? "");
                m_ScanFiles_astrExt[i] = string.IsNullOrEmpty(strExt) ? ".jpg" : strExt;
            }
        }

        /// <summary>Deletes the scan files of the last document.</summary>
        private void ScanFiles_Clear()
        {
            string strDir = ScanFiles_strGetDir();
            for (int i = 0; i < 5; i++)
            {
                string strFile = Path.Combine(strDir, c_astrScanFiles_Name[i] + m_ScanFiles_astrExt[i]);
                if (File.Exists(strFile)) { File.Delete(strFile); }
            }
        }

        /// <summary>
        /// Writes an image the file-line reader read as the scan file of its side and puts it in the document;
        /// false when the side has no image. bUpdateView: the window shows it when it is the front.
        /// </summary>
        private bool CFL_bSetImg(uint dwDocNo, sclsVXData_Docs.ImgSrcs eSrc, int iIdx, byte[] abyImg, sclsCI3CFL_Ifc.CI3CFL_ImgInfo sInfo, bool bUpdateView)
        {
            try
            {
                bool bOK = abyImg != null && abyImg.Length > 0;
                int i = (int)eSrc * 2 + iIdx;
                string strFile = Path.Combine(ScanFiles_strGetDir(), c_astrScanFiles_Name[i] + m_ScanFiles_astrExt[i]);
                if (bOK)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strFile)));
                    File.WriteAllBytes(strFile, abyImg);
                    lock (sclsVXData_Docs.m_lockGenAccess) { bOK = sclsVXData_Docs.bSetImgFile(dwDocNo, eSrc, iIdx, strFile); }
                }
                if (bOK && bUpdateView && eSrc == sclsVXData_Docs.ImgSrcs.Fimg && iIdx == 0) { bShowImage(dwDocNo, iIdx); }
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "CFL_bSetImg",
                                eSrc.ToString() + "[" + iIdx.ToString() + "] " + (bOK ? "Set - \"" + strFile + "\" (" + sInfo.ToString() + ")." : "None..."));
                return bOK;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "CFL_bSetImg", "Fatal error..." + ex.Message);
                return false;
            }
        }

        /// <summary>The window's image box shows the document's front image iImgIdx (empty when there is none).</summary>
        private bool bShowImage(uint dwDocNo, int iImgIdx)
        {
            try
            {
                string strFile = "";
                bool bOK;
                lock (sclsVXData_Docs.m_lockGenAccess) { bOK = sclsVXData_Docs.bGetImgFile(false, dwDocNo, sclsVXData_Docs.ImgSrcs.Fimg, iImgIdx, ref strFile); }
                bOK = bOK && File.Exists(strFile);
                pbxFimg.Image = bOK ? new Bitmap(Image.FromStream(new MemoryStream(File.ReadAllBytes(strFile)))) : null;
                return bOK;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "bShowImage", "Fatal error..." + ex.Message);
                return false;
            }
        }

        #endregion

        #region The cheque

        /// <summary>
        /// The document's whole code line; bGotCodelineFull when each cheque field could be read from it,
        /// bIsCodelineQMCMC7 when it holds unread characters ('?').
        /// </summary>
        private string strGetCodelineStringFull(uint dwDocNo, ref bool bGotCodelineFull, ref bool bIsCodelineQMCMC7)
        {
            StringBuilder sbCodeline = new StringBuilder(), sbField = new StringBuilder();
            lock (sclsVXData_Docs.m_lockGenAccess)
            {
                sclsVXData_Docs.bGetCodeline(false, dwDocNo, sbCodeline);
                bGotCodelineFull = Enum.GetValues(typeof(sclsVXData_Docs.CodelineFieldTypes)).Cast<sclsVXData_Docs.CodelineFieldTypes>()
                                       .All(eField => sclsVXData_Docs.bGetCodeline(false, dwDocNo, eField, sbField, 1023));
            }
            bIsCodelineQMCMC7 = sbCodeline.ToString().Contains('?');
            return sbCodeline.ToString();
        }

        /// <summary>The scanner's image-quality failures of the document, as the clerk reads them; empty when none.</summary>
        private string IQAPN_strGetUserMsgResult(uint dwDocNo)
        {
            string strFailures = "";
            lock (sclsVXData_Docs.m_lockGenAccess) { sclsVXData_Docs.bGetIQAResult(false, dwDocNo, ref strFailures); }
            return string.IsNullOrWhiteSpace(strFailures) ? "" : "איכות תמונה ירודה: " + strFailures;
        }

        private void showBaloonForCheckValidityOutcome(bool bBalloonShown)
        {
            if (bBalloonShown) { return; }
            ntfMain.BalloonTipText = "הצ'ק נבדק - החשבון תקין.";
            ntfMain.ShowBalloonTip(300);
        }

        /// <summary>The window comes before the other programs' (FormExtensions, by PRIRENIX.ini [GUI] FormTopMostMethode).</summary>
        private void SetFormTopMost()
        {
            FormExtensions.SetFormTopMost(this);
        }

        #endregion

        #region The clerk's window

        /// <summary>True when no window has the focus, so no program can take the keystrokes.</summary>
        private bool bIsDesktopEmpty()
        {
            return W32.GetForegroundWindow() == IntPtr.Zero;
        }

        /// <summary>The config's user-app windows (title, program ID) whose title the window's title holds.</summary>
        private FileConfig.UserAppWnd[] UserAppWnd_aGetMatches(IntPtr hWnd, out int iListed)
        {
            ArrayList aWnds;
            lock (FileConfig.lockGenAccess) { aWnds = new ArrayList(FileConfig.cfg.val.UserApp.UserAppWnds ?? new ArrayList()); }
            iListed = aWnds.Count;
            StringBuilder sbTitle = new StringBuilder(256);
            W32.GetWindowText(hWnd, sbTitle, sbTitle.Capacity);
            string strTitle = sbTitle.ToString();
            return aWnds.Cast<FileConfig.UserAppWnd>()
                        .Where(w => !string.IsNullOrWhiteSpace(w.strWndTitle) && strTitle.IndexOf(w.strWndTitle.Trim(), StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
        }

        /// <summary>Keystrokes may go to a window the config's user-app list names (to any window when the list is empty).</summary>
        private bool UserAppWnd_bIsTopWndAllowed(IntPtr hWnd)
        {
            int iListed;
            bool bOK = UserAppWnd_aGetMatches(hWnd, out iListed).Length > 0 || iListed == 0;
            DebugView.Write(bOK ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "UserAppWnd_bIsTopWndAllowed",
                            "Window 0x" + hWnd.ToString("X") + (bOK ? " Allowed." : " Not Listed...") + " (UserAppWnds=" + iListed.ToString() + ").");
            return bOK;
        }

        /// <summary>True when the window is CI3FX's: the user-app list names it with the program ID CI3FX.</summary>
        private bool UserAppWnd_bIsTopWndCI3FX(IntPtr hWnd)
        {
            int iListed;
            return UserAppWnd_aGetMatches(hWnd, out iListed).Any(w => string.Equals((w.strProgramID ?? "").Trim(), c_strUserAppPrgID_CI3FX, StringComparison.OrdinalIgnoreCase));
        }

        #endregion

        #region After the save

        /// <summary>
        /// Runs the program set in PRIRENIX.ini [Archive] RunAppAfterSave with the archived front image (F1) as its
        /// argument; WRN_Disabled when none is set.
        /// </summary>
        private Archive_RunAppAfterSave_ResultType Archive_eRunAppAfterSave()
        {
            Archive_RunAppAfterSave_ResultType eRes = Archive_RunAppAfterSave_ResultType.OK;
            try
            {
                string strApp = (m_Archive_strRunAppAfterSave ?? "").Trim();
                string strImg = ZalnoNex.Parser_LangH.VarF_strFimg1;
                string strDir = "", strName = "";
                if (strApp.Length == 0) { eRes = Archive_RunAppAfterSave_ResultType.WRN_Disabled; }
                else if (!m_ChequeArchive.status_Imgs.F1.bEnabled) { eRes = Archive_RunAppAfterSave_ResultType.ERR_Arch_Fimg1_SaveDisabled; }
                else if (!m_ChequeArchive.status_Imgs.F1.bSaveDone) { eRes = Archive_RunAppAfterSave_ResultType.ERR_Arch_Fimg1_SaveFailure; }
                else if (string.IsNullOrWhiteSpace(strImg) || !File.Exists(strImg)) { eRes = Archive_RunAppAfterSave_ResultType.ERR_Arch_Fimg1_NameMismatch; }
                else
                {
                    strApp = Path.GetFullPath(strApp);
                    strDir = Path.GetDirectoryName(strApp);
                    strName = Path.GetFileName(strApp);
                    if (string.IsNullOrEmpty(strDir)) { eRes = Archive_RunAppAfterSave_ResultType.ERR_App_FolderMismatch; }
                    else if (!Directory.Exists(strDir)) { eRes = Archive_RunAppAfterSave_ResultType.ERR_App_FolderMissing; }
                    else if (string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(strName))) { eRes = Archive_RunAppAfterSave_ResultType.ERR_App_FileNameMismatch; }
                    else if (!c_astrRunAppAfterSave_Exts.Contains(Path.GetExtension(strName).ToLowerInvariant())) { eRes = Archive_RunAppAfterSave_ResultType.ERR_App_FileExtMismatch; }
                    else if (!File.Exists(strApp)) { eRes = Archive_RunAppAfterSave_ResultType.ERR_App_FileMissing; }
                    else
                    {
                        try
                        {
                            Process.Start(new ProcessStartInfo(strApp, "\"" + Path.GetFullPath(strImg) + "\"") { UseShellExecute = false, WorkingDirectory = strDir }).Dispose();
                        }
                        catch (Exception exRun)
                        {
                            eRes = Archive_RunAppAfterSave_ResultType.ERR_App_RunFailure;
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "Archive_eRunAppAfterSave", "Run Failure..." + exRun.Message);
                        }
                    }
                }
                DebugView.Write(eRes < Archive_RunAppAfterSave_ResultType.ERR_Start ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "frmMain", "Archive_eRunAppAfterSave", eRes.ToString() + " - App=\"" + strApp + "\", Fimg1=\"" + strImg + "\".");
            }
            catch (Exception ex)
            {
                eRes = Archive_RunAppAfterSave_ResultType.ERR_General;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Archive_eRunAppAfterSave", "Fatal error..." + ex.Message);
            }
            return eRes;
        }

        /// <summary>
        /// One cheque into the text database (the config's Data: Enable, TargetType, TargetPath), as a line of the
        /// file (bFirst: at its top rather than its end):
        /// <para>TextFile: cheque, bank, branch, action code, account, payment date (dd/MM/yyyy) and amount, Tab
        /// between them; TextFileEx: the same and the time it was written; TextFileTree: TargetPath is a folder, the
        /// line is the cheque number, in bank\branch\account.txt (the tree CI3FX searches its cheques in).</para>
        /// True when written or when the database is off.
        /// </summary>
        private bool DBTextFile_bAddChequeDetails(string strChqNo, string strBankNo, string strBranchNo, string strOprCode, string strChqAcc,
                                                  DateTime dtPaydate, string strChqAmnt, bool bFirst)
        {
            try
            {
                FileConfig.Data sData;
                lock (FileConfig.lockGenAccess) { sData = FileConfig.cfg.val.Data; }
                if (!sData.bEnable) { return true; }

                string strPath = (sData.strTargetPath ?? "").Replace('\\', Path.DirectorySeparatorChar);
                string strLine = string.Join("\t", strChqNo, strBankNo, strBranchNo, strOprCode, strChqAcc, dtPaydate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), strChqAmnt);
                if (sData.eTargetType == FileConfig.DataTargetTypes.TextFileEx)
                {
                    strLine += "\t" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                }
                else if (sData.eTargetType == FileConfig.DataTargetTypes.TextFileTree)
                {
                    strPath = Path.Combine(strPath, strBankNo.PadLeft(2, '0'), strBranchNo.PadLeft(3, '0'), strChqAcc + ".txt");
                    strLine = strChqNo;
                }

                string strDir = Path.GetDirectoryName(Path.GetFullPath(strPath));
                Directory.CreateDirectory(strDir);
                if (bFirst && File.Exists(strPath))
                {
                    File.WriteAllText(strPath, strLine + Environment.NewLine + File.ReadAllText(strPath));
                }
                else
                {
                    File.AppendAllText(strPath, strLine + Environment.NewLine);
                }
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "DBTextFile_bAddChequeDetails",
                                sData.eTargetType.ToString() + " \"" + strPath + "\" += \"" + strLine + "\"" + (bFirst ? " (First)." : "."));
                return true;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "DBTextFile_bAddChequeDetails", "Fatal error..." + ex.Message);
                return false;
            }
        }

        #endregion
    }

    /// <summary>
    /// The image-quality and account tests' results the cheque flow names: the account-limit test's VALID result is
    /// the account service's OK answer.
    /// </summary>
    public static class IQAPN_Entry
    {
        public static class Fail_ChqLmt_Ac
        {
            public static class ResultCode_t
            {
                public const Utils.Web.WebUtils.TransSafety VALID = Utils.Web.WebUtils.TransSafety.OK;
            }
        }
    }
}
