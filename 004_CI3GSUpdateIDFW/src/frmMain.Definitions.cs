using System.Windows.Forms;


namespace CI3GS_UpdateIDFW
{
    /// <summary>
    /// The frm main.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// The wait i timer count max.
        /// </summary>
        const int c_wait_iTimerCountMax = 20;

        /// <summary>
        /// The wait i timer count max_ i d f w.
        /// </summary>
        const int c_wait_iTimerCountMax_IDFW = 50;
    }

    /// <summary>
    /// The frm main.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// The b sounds en.
        /// </summary>
        static bool m_bSoundsEn = false;

        /// <summary>
        /// Gets or sets a value indicating whether sounds are enabled.
        /// </summary>
        public static bool bSoundsEn { get { return m_bSoundsEn; } set { m_bSoundsEn = value; } }
    }

    /// <summary>
    /// The frm main.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// The i d f w update app name full.
        /// </summary>
        string m_strIDealFwUpdateAppNameFull = string.Empty;

        /// <summary>
        /// The updater process started by Run_IDFWUpdater (Mono may list it under another name at first).
        /// </summary>
        System.Diagnostics.Process m_procIDFWUpdater;

        /// <summary>
        /// The b activity sign color.
        /// </summary>
        bool m_bActivitySignColor;

        /// <summary>
        /// The e state main.
        /// </summary>
        AppStates m_eStateMain;

        /// <summary>
        /// The wait i timer count.
        /// </summary>
        int m_wait_iTimerCount;

        /// <summary>
        /// The wait i timer count_ i d f w.
        /// </summary>
        int m_wait_iTimerCount_IDFW;

        /// <summary>
        /// The c_color_e success.
        /// </summary>
        readonly System.Drawing.Color c_color_eSuccess = System.Drawing.Color.SeaGreen;

        /// <summary>
        /// The c_color_e success dark.
        /// </summary>
        readonly System.Drawing.Color c_color_eSuccessDark = System.Drawing.Color.DarkSeaGreen;

        /// <summary>
        /// The c_color_e failure.
        /// </summary>
        readonly System.Drawing.Color c_color_eFailure = System.Drawing.Color.Salmon;

        /// <summary>
        /// The c_color_e failure dark.
        /// </summary>
        readonly System.Drawing.Color c_color_eFailureDark = System.Drawing.Color.DarkSalmon;

        /// <summary>
        /// The m_str app version.
        /// </summary>
        string m_strAppVersion = string.Empty;

        /// <summary>
        /// The m_str last error desc.
        /// </summary>
        string m_strLastErrorDesc = string.Empty;
    }
}
