namespace RenbeNor
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using DV = RenbeNor.Utils.DebugViewer.DebugView;

    /// <summary>
    /// How a page ended. Each page sets it from its buttons; the wizard reads it after the page
    /// closes.
    /// </summary>
    public enum FormExitCodes
    {
        Unknown,
        Back,
        Skip,
        Abort,
        Accept,
    }

    /// <summary>
    /// The CI3 installation helper: shows the pages one at a time, in the order their code needs
    /// (the configuration is copied before its data and archive folders are set, the start-up
    /// options come last). Back shows the previous page, Skip and Accept the next, Abort or a page
    /// closed any other way ends the wizard. Each page is made anew when it is shown; the values
    /// the later pages need are handed on from the earlier ones.
    /// </summary>
    public class frmMain : Form
    {
        private const int c_nPages = 7;
        private const string c_appcfg_strFileNameOnly = "CI3GS_Config.xml";

        private Label lblStep;

        // The last picks on frmConfig, shown again when the user goes back to it.
        private string m_cfg_strFileNameFull = "";
        private string m_app_strFileNameFull = "";
        // The application folder from frmConfig: the configuration stands there once copied.
        private string m_app_strFilePathOnly = "";
        private string m_data_strFolderPath = "";
        private bool m_app_bActivateAfterInstall = false;

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Trims a path and gives it this system's separators (a path typed in another form, such
        /// as "D:/Work" on Windows).
        /// </summary>
        public static string strPathFix(string strPath)
        {
            return strPath.Trim().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// As strPathFix(string), then ends the path with exactly one separator (true), ready for
        /// a name to be appended, or with none (false; "/" alone stays as it is).
        /// </summary>
        public static string strPathFix(string strPath, bool bTrailingSep)
        {
            string strFixed = strPathFix(strPath);
            string strTrimmed = strFixed.TrimEnd('\\', '/');

            if (bTrailingSep)
                return strTrimmed + Path.DirectorySeparatorChar;
            return (strTrimmed.Length > 0) ? strTrimmed : strFixed;
        }

        /// <summary>
        /// The shell folder, or where Mono has none (Program Files, the Startup folders, the
        /// all-users Desktop) the folder that the environment variable of the same name gives,
        /// e.g. CommonStartup=/srv/ci3/Startup.
        /// </summary>
        public static string strGetFolderPath(Environment.SpecialFolder eFolder)
        {
            string strPath = Environment.GetFolderPath(eFolder);
            return (strPath.Length > 0) ? strPath : (Environment.GetEnvironmentVariable(eFolder.ToString()) ?? "");
        }

        private Form NewPage(int iPage)
        {
            switch (iPage)
            {
                case 0:
                    frmConfig pageConfig = new frmConfig();
                    if (m_cfg_strFileNameFull.Length > 0) pageConfig.bSetClassLocationProps_Config(m_cfg_strFileNameFull);
                    if (m_app_strFileNameFull.Length > 0) pageConfig.bSetClassLocationProps_App(m_app_strFileNameFull);
                    return pageConfig;
                case 1:
                    return SetAppCfg(new frmData());
                case 2:
                    frmArchive pageArchive = SetAppCfg(new frmArchive());
                    // "Match the archive folder to the data": the archive under the data folder.
                    if (m_data_strFolderPath.Length > 0)
                        pageArchive.archive_strFilePathOnly_Default = strPathFix(m_data_strFolderPath, true) + "Archive";
                    return pageArchive;
                case 3:
                    return new frmSafe();
                case 4:
                    return new frmSftp();
                case 5:
                    return new frmVAPI();
                default:
                    return new frmGeneral();
            }
        }

        private T SetAppCfg<T>(T page) where T : Form
        {
            dynamic pageCfg = page;
            pageCfg.appcfg_strFileNameOnly = c_appcfg_strFileNameOnly;
            pageCfg.appcfg_strFilePathOnly = m_app_strFilePathOnly;
            pageCfg.appcfg_strFileNameFull = (m_app_strFilePathOnly.Length > 0) ? strPathFix(m_app_strFilePathOnly, true) + c_appcfg_strFileNameOnly : "";
            return page;
        }

        private void PageDone(Form page, FormExitCodes eExitCode)
        {
            if (page is frmConfig pageConfig)
            {
                m_cfg_strFileNameFull = pageConfig.cfg_strFileNameFull;
                m_app_strFileNameFull = pageConfig.app_strFileNameFull;
                m_app_strFilePathOnly = pageConfig.app_strFilePathOnly;
            }
            else if (page is frmData pageData && eExitCode == FormExitCodes.Accept)
            {
                m_data_strFolderPath = pageData.AppData_strFolderPath;
            }
            else if (page is frmGeneral pageGeneral)
            {
                m_app_bActivateAfterInstall = (eExitCode == FormExitCodes.Accept) && pageGeneral.app_bActivateAfterInstall;
            }
        }

        private void RunWizard()
        {
            int iPage = 0;

            while (iPage >= 0 && iPage < c_nPages)
            {
                FormExitCodes eExitCode;
                using (Form page = NewPage(iPage))
                {
                    lblStep.Text = (iPage + 1) + "/" + c_nPages + "  " + page.Text;
                    page.ShowDialog(this);
                    eExitCode = ((dynamic)page).eFormExitCode;
                    PageDone(page, eExitCode);
                }
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmMain", "RunWizard", "Page " + iPage + " - " + eExitCode + ".");

                if (eExitCode == FormExitCodes.Back)
                    iPage = Math.Max(iPage - 1, 0);
                else if (eExitCode == FormExitCodes.Skip || eExitCode == FormExitCodes.Accept)
                    iPage++;
                else
                    iPage = -1;
            }

            if (iPage == c_nPages && m_app_bActivateAfterInstall)
                StartApp();
        }

        /// <summary>
        /// Starts CI3GS.exe from the folder chosen on frmConfig, in that folder. frmConfig gives
        /// the name in lower case; where file names have case (Linux) the file of that name in
        /// any case is started.
        /// </summary>
        private void StartApp()
        {
            try
            {
                string strExe = Directory.GetFiles(m_app_strFilePathOnly).FirstOrDefault(
                    f => string.Equals(Path.GetFileName(f), Path.GetFileName(m_app_strFileNameFull), StringComparison.OrdinalIgnoreCase));
                ProcessStartInfo psi = new ProcessStartInfo(strExe ?? m_app_strFileNameFull);
                psi.UseShellExecute = false;
                psi.WorkingDirectory = m_app_strFilePathOnly;
                Process.Start(psi);
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmMain", "StartApp", "Started - \"" + m_app_strFileNameFull + "\".");
            }
            catch (Exception ex)
            {
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "StartApp", "Start Failure..." + ex.Message);
                MessageBox.Show("שגיאה בהפעלת היישום...\n\n" + ex.Message, "עוזר התקנת CI3", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            }
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            RunWizard();
            Close();
        }

        private void InitializeComponent()
        {
            this.lblStep = new Label();
            this.SuspendLayout();
            // 
            // lblStep
            // 
            this.lblStep.Dock = DockStyle.Fill;
            this.lblStep.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(177)));
            this.lblStep.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // frmMain
            // 
            this.ClientSize = new Size(480, 80);
            this.Controls.Add(this.lblStep);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.RightToLeft = RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "עוזר התקנת CI3";
            this.Shown += new EventHandler(this.frmMain_Shown);
            this.ResumeLayout(false);
        }
    }
}

// frmSftp imports it; nothing of it is used.
namespace RenbeNor.Consts
{
}
