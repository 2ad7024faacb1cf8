/*
 * Runs a WinForms dialog that installs up to five safe packages. The user picks a source root and
 * a destination root and, for each SafeTypes value, ticks an enable box and enters a user name and
 * a safe name. Load fills the controls from fields the caller may set after construction.
 * btnActivate_Click validates the input, then makes three passes over the enabled safes in a fixed
 * order: copy each package folder, create its desktop shortcuts, and replace "%%" placeholders in
 * its INI files. The first failure stops all later steps and keeps the form open. The exit code,
 * paths and per-safe results are read back by the caller.
 */
using System;
using System.Linq;
using RenbeNor.Utils.DebugViewer;
using RenbeNor.Utils.Sounds;
namespace RenbeNor
{
    /// <summary>
    /// Form state lives in private fields exposed through properties, and the controls are built in
    /// InitializeComponent. The five safe kinds are handled by parallel code blocks suffixed PL,
    /// MZ, LM, BL and DC, one per SafeTypes value. A change to one safe's handling usually has to
    /// be repeated in the other four blocks and in each of the three activation passes.
    /// </summary>
    public class frmSafe : System.Windows.Forms.Form
    {
        // Resources.
        // ----------
        // general.
        // --------
        public static readonly object m_lockGenAccess = new object();
        private static bool m_bSoundsEn = false;
        public static bool bSoundsEn
        {
            get { return m_bSoundsEn; }
            set { m_bSoundsEn = value; }
        }
        /// <summary>
        /// Tells the caller how the dialog ended. It is Unknown after InitVars or when a button
        /// handler throws. Back, Skip and Abort come from the matching buttons. Accept is set only
        /// when btnActivate_Click completes every step. Closing the window by other means leaves
        /// whatever value was last set.
        /// </summary>
        private FormExitCodes m_eFormExitCode = FormExitCodes.Unknown;
        public FormExitCodes eFormExitCode
        {
            get { return m_eFormExitCode; }
            set { m_eFormExitCode = value; }
        }
        /// <summary>
        /// Set true only at the end of a fully successful btnActivate_Click, and reset to false by
        /// InitVars. It tells the caller that the activation pass finished, including the case
        /// where no safe was checked and nothing was copied.
        /// </summary>
        private bool m_bActionDoneOK = false;
        public bool bActionDoneOK
        {
            get { return m_bActionDoneOK; }
            set { m_bActionDoneOK = value; }
        }
        /// <summary>
        /// Milliseconds the success message stays on screen before btnActivate_Click closes the
        /// form. The pause is a Thread.Sleep on the UI thread, so the form does not respond for
        /// this second. The value is cast to int at the call site.
        /// </summary>
        const uint c_gui_dwOKDelayMs = 1000; // G.u.i. OK wait Time-Out.
        /// <summary>
        /// Outcome of Safe_eCopyFiles for one safe. Skip means the safe's destination folder
        /// already existed and nothing was copied. btnActivate_Click treats Skip like OK and still
        /// runs the shortcut and INI steps for that safe. Only Error stops the activation pass.
        /// </summary>
        public enum CopyResultTypes
        {
            Error = (-1),
            OK = (0),
            Skip = (1),
        }
        // Paths.
        // ------
        // Source AllSafes.
        const string c_safe_strRootPath_Src = @"C:\PRIRENIX_SetupPkg\AllSafes";
        // Destination AllSafes.
        const string c_safe_strRootPath_Dst = @"C:\";
        /// <summary>
        /// Source root that holds one package folder per safe. InitVars(true) sets it to
        /// c_safe_strRootPath_Src. bSetClassLocationProps_AllSafes_Src clears it first and stores a
        /// trimmed path only when that directory exists, so after a failed validation it is empty.
        /// </summary>
        private string m_AllSafes_strFolderPath_Src = "";
        public string AllSafes_strFolderPath_Src
        { get { return m_AllSafes_strFolderPath_Src; } }
        /// <summary>
        /// Destination root under which each safe's folder is created; its path is also written
        /// into the INI files. It starts as c_safe_strRootPath_Dst and may be replaced in
        /// InitDlgView by the default below. bSetClassLocationProps_AllSafes_Dst clears and resets
        /// it the same way as the source root.
        /// </summary>
        private string m_AllSafes_strFolderPath_Dst = "";
        public string AllSafes_strFolderPath_Dst
        { get { return m_AllSafes_strFolderPath_Dst; } }
        /// <summary>
        /// Optional destination supplied by the caller before the form loads. InitDlgView copies
        /// it, trimmed, over m_AllSafes_strFolderPath_Dst when it is not null, empty or whitespace;
        /// otherwise the current destination is kept. InitVars never resets it.
        /// </summary>
        private string m_AllSafes_strFolderPath_Dst_Default = "";
        public string AllSafes_strFolderPath_Dst_Default
        {
            get { return m_AllSafes_strFolderPath_Dst_Default; }
            set { m_AllSafes_strFolderPath_Dst_Default = value; }
        }
        // Safes.
        // -------
        const string c_safe_strFolderName_PL = @"P.Cyber-Ark";
        const string c_safe_strFolderName_MZ = @"M.Cyber-Ark";
        const string c_safe_strFolderName_LM = @"L.Cyber-Ark";
        const string c_safe_strFolderName_BL = @"B.Cyber-Ark";
        const string c_safe_strFolderName_DC = @"D.Cyber-Ark";
        // User Names - Default.
        const string c_safe_strUserName_PL = @"xxx@xxx.xxx";
        /// <summary>
        /// Default user names, shown by InitDlgView only when the matching stored user name is null
        /// or empty. An empty default leaves the box blank, and SetDlgView then focuses that box
        /// once the safe is checked.
        /// </summary>
        const string c_safe_strUserName_MZ = @"";
        const string c_safe_strUserName_LM = @"XXX";
        const string c_safe_strUserName_BL = @"";
        const string c_safe_strUserName_DC = @"xxx@xxx.xxx";
        // Safe Names - Default.
        const string c_safe_strSafeName_PL = @"";
        /// <summary>
        /// Default safe names, all empty here. Unless the caller stored a safe name, the box starts
        /// empty and btnActivate_Click rejects a checked safe until a name is typed.
        /// </summary>
        const string c_safe_strSafeName_MZ = @"";
        const string c_safe_strSafeName_LM = @"";
        const string c_safe_strSafeName_BL = @"";
        const string c_safe_strSafeName_DC = @"";
        // Desktop Shortcut Info.
        const string c_safe_strDesktopFolderName_Src = @"shortcut desktop";
        const string c_safe_strDesktopFolderName_Dst = @"PRIRENIX";
        // INI Files Info.
        const string c_safe_strIniFolderName = @"Services";
        /// <summary>
        /// In and Out INI file names inside each destination safe's Services folder.
        /// Safe_bUpdateIni needs at least one file of the pair to exist and updates only the ones
        /// present. The names are non-ASCII; the Unicode CharSet on the kernel32 imports passes
        /// them to the API as UTF-16.
        /// </summary>
        const string c_safe_strIniFileName_In_PL = "משיכת קבצים מבנק פועלים.ini";
        const string c_safe_strIniFileName_Out_PL = "שליחת קבצים לבנק פועלים.ini";
        const string c_safe_strIniFileName_In_MZ = "משיכת קבצים מבנק מזרחי.ini";
        const string c_safe_strIniFileName_Out_MZ = "שליחת קבצים לבנק מזרחי.ini";
        const string c_safe_strIniFileName_In_LM = "משיכת קבצים מבנק לאומי.ini";
        const string c_safe_strIniFileName_Out_LM = "שליחת קבצים לבנק לאומי.ini";
        const string c_safe_strIniFileName_In_BL = "משיכת קבצים מבנק הבינלאומי.ini";
        const string c_safe_strIniFileName_Out_BL = "שליחת קבצים לבנק הבינלאומי.ini";
        const string c_safe_strIniFileName_In_DC = "משיכת קבצים מבנק דיסקונט.ini";
        const string c_safe_strIniFileName_Out_DC = "שליחת קבצים לבנק דיסקונט.ini";
        // Safe Ini-File Info.
        const string c_safeini_strSection = @"MAIN";
        /// <summary>
        /// Placeholder searched for in each INI value. Safe_bUpdateIniRaw rewrites a value only
        /// when it contains this token, and then replaces every occurrence. A value already filled
        /// in on an earlier run no longer contains the token and is left alone.
        /// </summary>
        const string c_safeini_strReplaceKey = @"%%";
        /// <summary>
        /// Keys in the MAIN section that Safe_bUpdateIni updates in both the In and the Out file.
        /// FolderName and ArchiveFolderName both receive the destination root path.
        /// </summary>
        const string c_safeini_key_strUserName = @"UserName";
        const string c_safeini_key_strSafeName = @"SafeName";
        const string c_safeini_key_strFolderName = @"FolderName";
        const string c_safeini_key_strArchiveFolderName = @"ArchiveFolderName";
        /// <summary>
        /// Suffixes appended straight to the destination safe folder, so each starts with its own
        /// backslash. Example: safe folder "D:\Safes\X" plus this constant gives "D:\Safes\X\"
        /// followed by the executable's file name. The application shortcut is created only if that
        /// file exists.
        /// </summary>
        const string c_safe_ShrtctPath_strApp_PL = @"\DCClient.exe";
        const string c_safe_ShrtctPath_strApp_MZ = @"\DCClient.exe";
        const string c_safe_ShrtctPath_strApp_LM = @"\DCClient.exe";
        const string c_safe_ShrtctPath_strApp_BL = @"\DCClient.exe";
        const string c_safe_ShrtctPath_strApp_DC = @"\DCClient.exe";
        /// <summary>
        /// Folder suffixes for the outgoing-files folder inside the destination safe. As with the
        /// executable suffixes, the leading backslash is part of the constant. A shortcut is made
        /// only when the resulting directory exists.
        /// </summary>
        const string c_safe_ShrtctPath_strToBankFolder_PL = @"\To Bank";
        const string c_safe_ShrtctPath_strToBankFolder_MZ = @"\To Bank";
        const string c_safe_ShrtctPath_strToBankFolder_LM = @"\To Bank";
        const string c_safe_ShrtctPath_strToBankFolder_BL = @"\To Bank";
        const string c_safe_ShrtctPath_strToBankFolder_DC = @"\To Bank";
        /// <summary>
        /// Folder suffixes for the incoming-files folder inside the destination safe. As with the
        /// executable suffixes, the leading backslash is part of the constant. A shortcut is made
        /// only when the resulting directory exists.
        /// </summary>
        const string c_safe_ShrtctPath_strFromBankFolder_PL = @"\From Bank";
        const string c_safe_ShrtctPath_strFromBankFolder_MZ = @"\From Bank";
        const string c_safe_ShrtctPath_strFromBankFolder_LM = @"\From Bank";
        const string c_safe_ShrtctPath_strFromBankFolder_BL = @"\From Bank";
        const string c_safe_ShrtctPath_strFromBankFolder_DC = @"\From Bank";
        /// <summary>
        /// Shortcut file names placed on the desktop, one set per safe for the application, the To
        /// Bank folder and the From Bank folder. bCreateShortcut joins each name to the desktop
        /// path with a backslash and deletes any file of the same name before writing the new one.
        /// </summary>
        const string c_safe_ShrtctName_strApp_PL = "שידור וקבלת קבצים לבנק פועלים.lnk";
        const string c_safe_ShrtctName_strApp_MZ = "שידור וקבלת קבצים לבנק מזרחי.lnk";
        const string c_safe_ShrtctName_strApp_LM = "שידור וקבלת קבצים לבנק לאומי.lnk";
        const string c_safe_ShrtctName_strApp_BL = "שידור וקבלת קבצים לבנק הבינלאומי.lnk";
        const string c_safe_ShrtctName_strApp_DC = "שידור וקבלת קבצים לבנק דיסקונט.lnk";
        const string c_safe_ShrtctName_strToBankFolder_PL = "קבצים לבנק פועלים.lnk";
        const string c_safe_ShrtctName_strToBankFolder_MZ = "קבצים לבנק מזרחי.lnk";
        const string c_safe_ShrtctName_strToBankFolder_LM = "קבצים לבנק לאומי.lnk";
        const string c_safe_ShrtctName_strToBankFolder_BL = "קבצים לבנק הבינלאומי.lnk";
        const string c_safe_ShrtctName_strToBankFolder_DC = "קבצים לבנק דיסקונט.lnk";
        const string c_safe_ShrtctName_strFromBankFolder_PL = "אישורי הפקדות מבנק פועלים.lnk";
        const string c_safe_ShrtctName_strFromBankFolder_MZ = "אישורי הפקדות מבנק מזרחי.lnk";
        const string c_safe_ShrtctName_strFromBankFolder_LM = "אישורי הפקדות מבנק לאומי.lnk";
        const string c_safe_ShrtctName_strFromBankFolder_BL = "אישורי הפקדות מהבנק הבינלאומי.lnk";
        const string c_safe_ShrtctName_strFromBankFolder_DC = "אישורי הפקדות מבנק דיסקונט.lnk";
        // Selection and Installation Info.
        public enum SafeTypes
        {
            /// <summary>
            /// Values 1 to 5 drive every per-safe switch in the file. Any other value, for example
            /// a cast 0, reaches a default branch that fails the step. Its number is what
            /// eSafeType.ToString() then shows in the messages.
            /// </summary>
            Poalim = 1,
            Mizrahi = 2,
            Leumi = 3,
            Benleumi = 4,
            Discount = 5,
        }
        /// <summary>
        /// Per-safe block, repeated for each suffix: enable flag, trimmed user and safe names, and
        /// the step result. btnActivate_Click rewrites all four from the controls on every run, so
        /// values set by the caller only seed the controls in InitDlgView.
        /// </summary>
        private bool m_SafePL_bEnable = false;
        public bool SafePL_bEnable
        {
            get { return m_SafePL_bEnable; }
            set { m_SafePL_bEnable = value; }
        }
        private string m_SafePL_strUserName = "";
        public string SafePL_strUserName
        {
            get { return m_SafePL_strUserName; }
            set { m_SafePL_strUserName = value; }
        }
        private string m_SafePL_strSafeName = "";
        public string SafePL_strSafeName
        {
            get { return m_SafePL_strSafeName; }
            set { m_SafePL_strSafeName = value; }
        }
        /// <summary>
        /// Starts as Error and becomes Skip when activation begins. It then takes the
        /// Safe_eCopyFiles result and is set to Error if the safe's shortcut or INI step fails. A
        /// safe left unchecked therefore reports Skip once an activation pass has started.
        /// </summary>
        private CopyResultTypes m_SafePL_eActionDoneOK = CopyResultTypes.Error;
        public CopyResultTypes SafePL_eActionDoneOK
        { get { return m_SafePL_eActionDoneOK; } }
        /// <summary>
        /// Same layout and lifecycle as the PL block above, for the MZ safe.
        /// </summary>
        private bool m_SafeMZ_bEnable = false;
        public bool SafeMZ_bEnable
        {
            get { return m_SafeMZ_bEnable; }
            set { m_SafeMZ_bEnable = value; }
        }
        private string m_SafeMZ_strUserName = "";
        public string SafeMZ_strUserName
        {
            get { return m_SafeMZ_strUserName; }
            set { m_SafeMZ_strUserName = value; }
        }
        private string m_SafeMZ_strSafeName = "";
        public string SafeMZ_strSafeName
        {
            get { return m_SafeMZ_strSafeName; }
            set { m_SafeMZ_strSafeName = value; }
        }
        private CopyResultTypes m_SafeMZ_eActionDoneOK = CopyResultTypes.Error;
        public CopyResultTypes SafeMZ_eActionDoneOK
        { get { return m_SafeMZ_eActionDoneOK; } }
        /// <summary>
        /// Same layout and lifecycle as the PL block above, for the LM safe.
        /// </summary>
        private bool m_SafeLM_bEnable = false;
        public bool SafeLM_bEnable
        {
            get { return m_SafeLM_bEnable; }
            set { m_SafeLM_bEnable = value; }
        }
        private string m_SafeLM_strUserName = "";
        public string SafeLM_strUserName
        {
            get { return m_SafeLM_strUserName; }
            set { m_SafeLM_strUserName = value; }
        }
        private string m_SafeLM_strSafeName = "";
        public string SafeLM_strSafeName
        {
            get { return m_SafeLM_strSafeName; }
            set { m_SafeLM_strSafeName = value; }
        }
        private CopyResultTypes m_SafeLM_eActionDoneOK = CopyResultTypes.Error;
        public CopyResultTypes SafeLM_eActionDoneOK
        { get { return m_SafeLM_eActionDoneOK; } }
        /// <summary>
        /// Same layout and lifecycle as the PL block above, for the BL safe.
        /// </summary>
        private bool m_SafeBL_bEnable = false;
        public bool SafeBL_bEnable
        {
            get { return m_SafeBL_bEnable; }
            set { m_SafeBL_bEnable = value; }
        }
        private string m_SafeBL_strUserName = "";
        public string SafeBL_strUserName
        {
            get { return m_SafeBL_strUserName; }
            set { m_SafeBL_strUserName = value; }
        }
        private string m_SafeBL_strSafeName = "";
        public string SafeBL_strSafeName
        {
            get { return m_SafeBL_strSafeName; }
            set { m_SafeBL_strSafeName = value; }
        }
        private CopyResultTypes m_SafeBL_eActionDoneOK = CopyResultTypes.Error;
        public CopyResultTypes SafeBL_eActionDoneOK
        { get { return m_SafeBL_eActionDoneOK; } }
        /// <summary>
        /// Same layout and lifecycle as the PL block above, for the DC safe.
        /// </summary>
        private bool m_SafeDC_bEnable = false;
        public bool SafeDC_bEnable
        {
            get { return m_SafeDC_bEnable; }
            set { m_SafeDC_bEnable = value; }
        }
        private string m_SafeDC_strUserName = "";
        public string SafeDC_strUserName
        {
            get { return m_SafeDC_strUserName; }
            set { m_SafeDC_strUserName = value; }
        }
        private string m_SafeDC_strSafeName = "";
        public string SafeDC_strSafeName
        {
            get { return m_SafeDC_strSafeName; }
            set { m_SafeDC_strSafeName = value; }
        }
        private CopyResultTypes m_SafeDC_eActionDoneOK = CopyResultTypes.Error;
        public CopyResultTypes SafeDC_eActionDoneOK
        { get { return m_SafeDC_eActionDoneOK; } }
        //-------------------
        //==================
        // Tools.
        // ------
        // DLL imports.
        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern long WritePrivateProfileString_Win32(string section, string key, string val, string filePath);
        /// <summary>
        /// Both kernel32 imports use Unicode marshalling. GetPrivateProfileString returns the
        /// number of characters copied into retVal, not counting the terminating null, and
        /// WritePrivateProfileString returns nonzero on success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int GetPrivateProfileString_Win32(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
        // Off Windows kernel32 is not there: its INI calls are the managed stand-in's (stubs/Kernel32Ini).
        private static readonly bool c_bWin32 = (Environment.OSVersion.Platform == PlatformID.Win32NT);
        /// <summary>
        /// Routes INI writes by c_bWin32: to kernel32 on Windows NT, otherwise to
        /// Kernel32Ini.Kernel32. Safe_bUpdateIniRaw treats a zero return as a failed write, so both
        /// routes have to return nonzero on success.
        /// </summary>
        private static long WritePrivateProfileString(string section, string key, string val, string filePath)
        { return c_bWin32 ? WritePrivateProfileString_Win32(section, key, val, filePath) : Kernel32Ini.Kernel32.WritePrivateProfileString(section, key, val, filePath); }
        /// <summary>
        /// Read counterpart with the same routing. Safe_bUpdateIniRaw relies on the returned
        /// character count to skip missing, empty and possibly truncated values.
        /// </summary>
        private static int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath)
        { return c_bWin32 ? GetPrivateProfileString_Win32(section, key, def, retVal, size, filePath) : Kernel32Ini.Kernel32.GetPrivateProfileString(section, key, def, retVal, size, filePath); }
        //-------------------
        //==================
        // Controls.
        // ---------
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Status label. After construction, its text and both colours are set only through
        /// GUI_SetUserMsg.
        /// </summary>
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSkip;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnBack;
        /// <summary>
        /// Each safe has a group box holding an enable check box, two labels and two text boxes.
        /// InitDlgView, btnActivate_Click and the browse handlers enable or disable the whole
        /// group, while SetDlgView toggles only the labels and text boxes inside it.
        /// </summary>
        private System.Windows.Forms.GroupBox gbxPoalim;
        private System.Windows.Forms.TextBox tbxPoalim_SafeName;
        private System.Windows.Forms.TextBox tbxPoalim_UserName;
        private System.Windows.Forms.Label lblPoalim_UserName;
        private System.Windows.Forms.Label lblPoalim_SafeName;
        private System.Windows.Forms.CheckBox cbxPoalim_Enable;
        private System.Windows.Forms.GroupBox gbxLeumi;
        private System.Windows.Forms.TextBox tbxLeumi_SafeName;
        private System.Windows.Forms.TextBox tbxLeumi_UserName;
        private System.Windows.Forms.Label lblLeumi_UserName;
        private System.Windows.Forms.Label lblLeumi_SafeName;
        private System.Windows.Forms.CheckBox cbxLeumi_Enable;
        private System.Windows.Forms.GroupBox gbxMizrahi;
        private System.Windows.Forms.TextBox tbxMizrahi_SafeName;
        private System.Windows.Forms.TextBox tbxMizrahi_UserName;
        private System.Windows.Forms.Label lblMizrahi_UserName;
        private System.Windows.Forms.Label lblMizrahi_SafeName;
        private System.Windows.Forms.CheckBox cbxMizrahi_Enable;
        private System.Windows.Forms.GroupBox gbxBenleumi;
        private System.Windows.Forms.TextBox tbxBenleumi_SafeName;
        private System.Windows.Forms.TextBox tbxBenleumi_UserName;
        private System.Windows.Forms.Label lblBenleumi_UserName;
        private System.Windows.Forms.Label lblBenleumi_SafeName;
        private System.Windows.Forms.CheckBox cbxBenleumi_Enable;
        /// <summary>
        /// Root path text boxes. btnActivate_Click re-validates whatever text they hold, so a path
        /// typed by hand counts just as much as one picked with the browse buttons.
        /// </summary>
        private System.Windows.Forms.TextBox tbxLocationSrc;
        private System.Windows.Forms.Button btnLocationSrc;
        private System.Windows.Forms.TextBox tbxLocationDst;
        private System.Windows.Forms.Button btnLocationDst;
        private System.Windows.Forms.GroupBox gbxDiscount;
        private System.Windows.Forms.TextBox tbxDiscount_SafeName;
        private System.Windows.Forms.TextBox tbxDiscount_UserName;
        private System.Windows.Forms.Label lblDiscount_UserName;
        private System.Windows.Forms.Label lblDiscount_SafeName;
        private System.Windows.Forms.CheckBox cbxDiscount_Enable;
        //-------------------
        //==================
        // Initialization.
        // ---------------
        /********************************************************************/
        // frmSafe() constructor.
        // ----------------------
        public frmSafe()
        {
            // Any exception from InitializeComponent or InitVars is logged and swallowed, so the
            // constructor returns normally even if initialization stopped part way.
            try
            {
                // Init process.
                //--------------
                String strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "frmSafe(constructor)", strTrcOr);
                // Init form.
                InitializeComponent();
                // Fields & Controls.
                InitVars(true);
                // Termination.
                //-------------
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                    "frmSafe", "frmSafe(constructor)", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe", "frmSafe(constructor)", strLclMsg);
            }
        }
        /********************************************************************/
        // InitVars().
        // -----------
        private void InitVars(bool bFull)
        {
            // bFull is true only from the constructor: it resets both roots to the constants and
            // every per-safe field. frmSafe_Load passes false, which resets just the exit code and
            // done flag. Values the caller set between construction and showing the form therefore
            // reach InitDlgView. The destination default is not touched in either mode.
            try
            {
                // Local data.
                string strTrcOr = (bFull ? "Start(Full)." : "Start(Partial).");
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "InitVars", strTrcOr);
                // Reset on both paths, so a form shown again starts with no exit code and no
                // success recorded.
                m_eFormExitCode = FormExitCodes.Unknown;
                m_bActionDoneOK = false;
                if (bFull)
                {
                    // Starting roots. InitDlgView later replaces the destination with
                    // m_AllSafes_strFolderPath_Dst_Default when that default is set.
                    m_AllSafes_strFolderPath_Src = c_safe_strRootPath_Src;
                    m_AllSafes_strFolderPath_Dst = c_safe_strRootPath_Dst;
                    m_SafePL_bEnable = false;
                    m_SafePL_strUserName = "";
                    m_SafePL_strSafeName = "";
                    // Results go back to Error, the same value the field initializers give.
                    m_SafePL_eActionDoneOK = CopyResultTypes.Error;
                    m_SafeMZ_bEnable = false;
                    m_SafeMZ_strUserName = "";
                    m_SafeMZ_strSafeName = "";
                    m_SafeMZ_eActionDoneOK = CopyResultTypes.Error;
                    m_SafeLM_bEnable = false;
                    m_SafeLM_strUserName = "";
                    m_SafeLM_strSafeName = "";
                    m_SafeLM_eActionDoneOK = CopyResultTypes.Error;
                    m_SafeBL_bEnable = false;
                    m_SafeBL_strUserName = "";
                    m_SafeBL_strSafeName = "";
                    m_SafeBL_eActionDoneOK = CopyResultTypes.Error;
                    m_SafeDC_bEnable = false;
                    m_SafeDC_strUserName = "";
                    m_SafeDC_strSafeName = "";
                    m_SafeDC_eActionDoneOK = CopyResultTypes.Error;
                } // (bFull)
                // Exit.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                    "frmSafe", "InitVars", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe", "InitVars", strLclMsg);
            }
        }
        /********************************************************************/
        // InitDlgView().
        // ---------------
        private void InitDlgView()
        {
            // Copies form state into the controls: the two root paths, the enabled state of the
            // five group boxes, and each safe's check box and names. It runs once per Load, after
            // InitVars(false) and before SetDlgView.
            try
            {
                // Local data.
                bool bOperationOK;
                bool bAllSafes_Src_Exist = false;
                bool bAllSafes_Dst_Exist = false;
                string strLocation, strDelMe;
                // Init Entry procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "InitDlgView", strTrcOr);
                GUI_SetUserMsg("אנא בחר\\י את הכספות המתאימות...", System.Drawing.Color.Black,
                    System.Drawing.Color.LightSkyBlue);
                // Safe Rool Location.
                bOperationOK = false;
                // Only blankness is tested here; whether the directory exists is checked later by
                // bSetClassLocationProps_AllSafes_Src. A null or whitespace source gives an empty
                // text box and disables the safe groups below.
                strLocation = m_AllSafes_strFolderPath_Src;
                strLocation = ((strLocation == null) ? "" : strLocation.Trim());
                bOperationOK = ((strLocation.Length > 0) ? true : false);
                bAllSafes_Src_Exist = bOperationOK;
                tbxLocationSrc.Text = (bOperationOK ? strLocation : "");
                // The default is read and applied to the destination together under
                // m_lockGenAccess. Example: a default of "  E:\Safes  " makes the destination
                // "E:\Safes"; a whitespace-only default leaves the destination unchanged.
                lock (m_lockGenAccess)
                {
                    strDelMe = m_AllSafes_strFolderPath_Dst_Default;
                    if (! string.IsNullOrWhiteSpace(strDelMe))
                    {
                        m_AllSafes_strFolderPath_Dst = strDelMe.Trim();
                    }
                    strLocation = m_AllSafes_strFolderPath_Dst;
                }
                // IsNullOrWhiteSpace covers a null destination before trimming. Example: a
                // destination of "   " becomes "", the text box is emptied, and the groups below
                // are disabled.
                strLocation = ((string.IsNullOrWhiteSpace(strLocation)) ? "" : strLocation.Trim());
                bOperationOK = ((strLocation.Length > 0) ? true : false);
                bAllSafes_Dst_Exist = bOperationOK;
                tbxLocationDst.Text = (bOperationOK ? strLocation : "");
                // strDelMe still holds the raw default, so the trace shows both the path used and
                // what the caller supplied.
                strTrcOr = "AllSafes(Dest) Path was Set: \"" + strLocation + "\".\n" +
                    "(Def = \"" + strDelMe + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmConfig", "InitDlgView", strTrcOr);
                // The non-short-circuit & on two bools gives the same result as &&. The groups are
                // enabled when both roots are non-blank; the browse handlers and btnActivate_Click
                // toggle them again after checking that the folders exist.
                if (bAllSafes_Src_Exist & bAllSafes_Dst_Exist)
                {
                    gbxPoalim.Enabled = true;
                    gbxMizrahi.Enabled = true;
                    gbxLeumi.Enabled = true;
                    gbxBenleumi.Enabled = true;
                    gbxDiscount.Enabled = true;
                    strTrcOr = "Archive-Location found. - " + strLocation;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmConfig", "InitDlgView", strTrcOr);
                }
                else
                {
                    gbxPoalim.Enabled = false;
                    gbxMizrahi.Enabled = false;
                    gbxLeumi.Enabled = false;
                    gbxBenleumi.Enabled = false;
                    gbxDiscount.Enabled = false;
                    strTrcOr = "Archive-Location not found...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmConfig", "InitDlgView", strTrcOr);
                } // (bAllSafes_Src_Exist & bAllSafes_Dst_Exist)
                // Safe credentials.
                cbxPoalim_Enable.Checked = m_SafePL_bEnable;
                // Stored names win; the defaults fill in only when the stored name is null or
                // empty. Setting Checked above raises CheckedChanged when the value actually
                // changes, and each of those handlers calls SetDlgView before frmSafe_Load calls
                // it again.
                bOperationOK = string.IsNullOrEmpty(m_SafePL_strUserName);
                tbxPoalim_UserName.Text = (bOperationOK ? c_safe_strUserName_PL : m_SafePL_strUserName);
                bOperationOK = string.IsNullOrEmpty(m_SafePL_strSafeName);
                tbxPoalim_SafeName.Text = (bOperationOK ? c_safe_strSafeName_PL : m_SafePL_strSafeName);
                cbxMizrahi_Enable.Checked = m_SafeMZ_bEnable;
                bOperationOK = string.IsNullOrEmpty(m_SafeMZ_strUserName);
                tbxMizrahi_UserName.Text = (bOperationOK ? c_safe_strUserName_MZ : m_SafeMZ_strUserName);
                bOperationOK = string.IsNullOrEmpty(m_SafeMZ_strSafeName);
                tbxMizrahi_SafeName.Text = (bOperationOK ? c_safe_strSafeName_MZ : m_SafeMZ_strSafeName);
                cbxLeumi_Enable.Checked = m_SafeLM_bEnable;
                bOperationOK = string.IsNullOrEmpty(m_SafeLM_strUserName);
                tbxLeumi_UserName.Text = (bOperationOK ? c_safe_strUserName_LM : m_SafeLM_strUserName);
                bOperationOK = string.IsNullOrEmpty(m_SafeLM_strSafeName);
                tbxLeumi_SafeName.Text = (bOperationOK ? c_safe_strSafeName_LM : m_SafeLM_strSafeName);
                cbxBenleumi_Enable.Checked = m_SafeBL_bEnable;
                bOperationOK = string.IsNullOrEmpty(m_SafeBL_strUserName);
                tbxBenleumi_UserName.Text = (bOperationOK ? c_safe_strUserName_BL : m_SafeBL_strUserName);
                bOperationOK = string.IsNullOrEmpty(m_SafeBL_strSafeName);
                tbxBenleumi_SafeName.Text = (bOperationOK ? c_safe_strSafeName_BL : m_SafeBL_strSafeName);
                cbxDiscount_Enable.Checked = m_SafeDC_bEnable;
                bOperationOK = string.IsNullOrEmpty(m_SafeDC_strUserName);
                tbxDiscount_UserName.Text = (bOperationOK ? c_safe_strUserName_DC : m_SafeDC_strUserName);
                bOperationOK = string.IsNullOrEmpty(m_SafeDC_strSafeName);
                tbxDiscount_SafeName.Text = (bOperationOK ? c_safe_strSafeName_DC : m_SafeDC_strSafeName);
                // The success sound plays even when the root paths were blank and the groups were
                // disabled; only an exception skips it.
                Sounds.bSound(Sounds.SoundTypes.Success);
                // Termination.
                //-------------
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                    "frmSafe", "InitDlgView", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe", "InitDlgView", strLclMsg);
            }
        }
        /********************************************************************/
        // SetDlgView().
        // -------------
        private void SetDlgView()
        {
            // Enables each safe's labels and text boxes from its check box, then moves focus to
            // the first blank field of a checked safe. Safes are scanned in the order PL, MZ, LM,
            // BL, DC, with the user name checked before the safe name. Text is trimmed first, so a
            // field holding only spaces counts as blank.
            try
            {
                // Local data.
                bool bControlsEnable;
                bool bInputOK;
                // Init Entry procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "SetDlgView", strTrcOr);
                // Unchecking a safe greys its fields but keeps their text, so checking it again
                // brings back what was typed.
                bControlsEnable = ((cbxPoalim_Enable.Checked) ? true : false);
                lblPoalim_UserName.Enabled = bControlsEnable;
                tbxPoalim_UserName.Enabled = bControlsEnable;
                lblPoalim_SafeName.Enabled = bControlsEnable;
                tbxPoalim_SafeName.Enabled = bControlsEnable;
                bControlsEnable = ((cbxMizrahi_Enable.Checked) ? true : false);
                lblMizrahi_UserName.Enabled = bControlsEnable;
                tbxMizrahi_UserName.Enabled = bControlsEnable;
                lblMizrahi_SafeName.Enabled = bControlsEnable;
                tbxMizrahi_SafeName.Enabled = bControlsEnable;
                bControlsEnable = ((cbxLeumi_Enable.Checked) ? true : false);
                lblLeumi_UserName.Enabled = bControlsEnable;
                tbxLeumi_UserName.Enabled = bControlsEnable;
                lblLeumi_SafeName.Enabled = bControlsEnable;
                tbxLeumi_SafeName.Enabled = bControlsEnable;
                bControlsEnable = ((cbxBenleumi_Enable.Checked) ? true : false);
                lblBenleumi_UserName.Enabled = bControlsEnable;
                tbxBenleumi_UserName.Enabled = bControlsEnable;
                lblBenleumi_SafeName.Enabled = bControlsEnable;
                tbxBenleumi_SafeName.Enabled = bControlsEnable;
                bControlsEnable = ((cbxDiscount_Enable.Checked) ? true : false);
                lblDiscount_UserName.Enabled = bControlsEnable;
                tbxDiscount_UserName.Enabled = bControlsEnable;
                lblDiscount_SafeName.Enabled = bControlsEnable;
                tbxDiscount_SafeName.Enabled = bControlsEnable;
                // bInputOK becomes true once a blank field has received focus, and each later
                // block is skipped while it is true. Example: PL unchecked, MZ checked with a user
                // name but no safe name: focus goes to tbxMizrahi_SafeName, and LM, BL and DC are
                // not examined.
                bInputOK = false;
                if (cbxPoalim_Enable.Checked)
                {
                    if (tbxPoalim_UserName.Text.Trim() == "")
                    {
                        tbxPoalim_UserName.Focus();
                        bInputOK = true;
                    }
                    else if (tbxPoalim_SafeName.Text.Trim() == "")
                    {
                        tbxPoalim_SafeName.Focus();
                        bInputOK = true;
                    }
                }
                if (! bInputOK)
                {
                    if (cbxMizrahi_Enable.Checked)
                    {
                        if (tbxMizrahi_UserName.Text.Trim() == "")
                        {
                            tbxMizrahi_UserName.Focus();
                            bInputOK = true;
                        }
                        else if (tbxMizrahi_SafeName.Text.Trim() == "")
                        {
                            tbxMizrahi_SafeName.Focus();
                            bInputOK = true;
                        }
                    }
                }
                if (! bInputOK)
                {
                    if (cbxLeumi_Enable.Checked)
                    {
                        if (tbxLeumi_UserName.Text.Trim() == "")
                        {
                            tbxLeumi_UserName.Focus();
                            bInputOK = true;
                        }
                        else if (tbxLeumi_SafeName.Text.Trim() == "")
                        {
                            tbxLeumi_SafeName.Focus();
                            bInputOK = true;
                        }
                    }
                }
                if (! bInputOK)
                {
                    if (cbxBenleumi_Enable.Checked)
                    {
                        if (tbxBenleumi_UserName.Text.Trim() == "")
                        {
                            tbxBenleumi_UserName.Focus();
                            bInputOK = true;
                        }
                        else if (tbxBenleumi_SafeName.Text.Trim() == "")
                        {
                            tbxBenleumi_SafeName.Focus();
                            bInputOK = true;
                        }
                    }
                }
                if (! bInputOK)
                {
                    if (cbxDiscount_Enable.Checked)
                    {
                        if (tbxDiscount_UserName.Text.Trim() == "")
                        {
                            tbxDiscount_UserName.Focus();
                            bInputOK = true;
                        }
                        else if (tbxDiscount_SafeName.Text.Trim() == "")
                        {
                            tbxDiscount_SafeName.Focus();
                            bInputOK = true;
                        }
                    }
                }
                // Termination.
                //-------------
                strTrcOr = "End.";
                // Nothing is returned; the only visible effects are the enabled states and the
                // focus change.
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                    "frmSafe", "SetDlgView", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe", "SetDlgView", strLclMsg);
            }
        }
        //-------------------
        //==================
        /********************************************************************/
        // bSetClassLocationProps_AllSafes_Src().
        // ----------------------------------------
        public bool bSetClassLocationProps_AllSafes_Src(string strLocation)
        {
            // Validates a source root and stores it. The field is cleared before any test, so on
            // any failure the source root is left empty and false is returned. That includes a
            // null argument, whose Trim throws into the outer catch.
            try
            {
                // Local data.
                bool bOperationOK = true;
                // Init Entry procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "bSetClassLocationProps_AllSafes_Src", strTrcOr);
                // Leading and trailing spaces are dropped before both the emptiness test and the
                // existence test.
                strLocation = strLocation.Trim();
                string strLocTrim = strLocation;
                m_AllSafes_strFolderPath_Src = "";
                // File String Validation tests.
                if ((bOperationOK) && (strLocTrim == ""))
                {
                    // An empty or whitespace-only path fails without touching the file system.
                    bOperationOK = false;
                    strTrcOr = "Empty Location/File string...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmSafe", "bSetClassLocationProps_AllSafes_Src", strTrcOr);
                }
                // Restore volume validation tests.
                if (bOperationOK)
                {
                    // Any exception from the existence test counts as a missing directory.
                    try { bOperationOK = System.IO.Directory.Exists(strLocTrim); }
                    catch { bOperationOK = false; }
                    if (!bOperationOK)
                    {
                        strTrcOr = "Path not exist...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "bSetClassLocationProps_AllSafes_Src", strTrcOr);
                    }
                }
                // Termination.
                //-------------
                if (bOperationOK)
                {
                    // Stored trimmed. Example: input "  D:\Pkg  " is stored as "D:\Pkg" when that
                    // directory exists.
                    m_AllSafes_strFolderPath_Src = strLocTrim;
                    strTrcOr = "End(OK)...Path=\"" + strLocTrim + "\".";
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                        "frmSafe", "bSetClassLocationProps_AllSafes_Src", strTrcOr);
                } // ==> [bOperationOK == true]
                else
                {
                    // Failure is traced as a warning; the field stays empty from the clear above.
                    strTrcOr = "End(ERROR)...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmSafe", "bSetClassLocationProps_AllSafes_Src", strTrcOr);
                } // ==> [bOperationOK == false]
                return bOperationOK;
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "bSetClassLocationProps_AllSafes_Src", strLclMsg);
                // The catch returns false and, because of the clear near the top, may leave the
                // source root empty.
                return false;
            }
        }
        /********************************************************************/
        // bSetClassLocationProps_AllSafes_Dst().
        // ----------------------------------------
        public bool bSetClassLocationProps_AllSafes_Dst(string strLocation)
        {
            // Same checks as the source version, applied to m_AllSafes_strFolderPath_Dst.
            // btnActivate_Click and btnLocationDst_Click both call it, and the INI and shortcut
            // steps later build their paths from the value it stores.
            try
            {
                // Local data.
                bool bOperationOK = true;
                // Init Entry procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "bSetClassLocationProps_AllSafes_Dst", strTrcOr);
                strLocation = strLocation.Trim();
                string strLocTrim = strLocation;
                // Clearing first means a failed check leaves no earlier destination for later path
                // building to pick up.
                m_AllSafes_strFolderPath_Dst = "";
                // File String Validation tests.
                if ((bOperationOK) && (strLocTrim == ""))
                {
                    bOperationOK = false;
                    strTrcOr = "Empty Location/File string...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmSafe", "bSetClassLocationProps_AllSafes_Dst", strTrcOr);
                }
                // Restore volume validation tests.
                if (bOperationOK)
                {
                    try { bOperationOK = System.IO.Directory.Exists(strLocTrim); }
                    catch { bOperationOK = false; }
                    if (!bOperationOK)
                    {
                        strTrcOr = "Path not exist...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "bSetClassLocationProps_AllSafes_Dst", strTrcOr);
                    }
                }
                // Termination.
                //-------------
                if (bOperationOK)
                {
                    // Stored trimmed, in exactly the form later written into the INI FolderName
                    // and ArchiveFolderName values after strPathFix.
                    m_AllSafes_strFolderPath_Dst = strLocTrim;
                    strTrcOr = "End(OK)...Path=\"" + strLocTrim + "\".";
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                        "frmSafe", "bSetClassLocationProps_AllSafes_Dst", strTrcOr);
                } // ==> [bOperationOK == true]
                else
                {
                    strTrcOr = "End(ERROR)...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmSafe", "bSetClassLocationProps_AllSafes_Dst", strTrcOr);
                } // ==> [bOperationOK == false]
                return bOperationOK;
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "bSetClassLocationProps_AllSafes_Dst", strLclMsg);
                // An exception reaching here returns false; the destination may already have been
                // cleared.
                return false;
            }
        }
        /********************************************************************/
        // bDirectoryCopy().
        // --------------------
        private static bool bDirectoryCopy(string DirName_strSrc, string DirName_strDst, bool bOverwrite, bool bCopySubDirs,
            System.Text.StringBuilder strbErrDesc)
        {
            // Copies the files of DirName_strSrc into DirName_strDst, creating the destination
            // first, and recurses into subfolders when bCopySubDirs is set. With bOverwrite false,
            // files that already exist at the destination are kept. Returns false on any failure.
            // strbErrDesc, when not null, receives a short user message only on failure.
            try
            {
                // Local data.
                bool bOperationOK = true;
                bool bErrIoDisplay;
                string strErrDescLcl;
                // Init Entry procedure.
                string strTrcOr = "Start. " + "[Src=\"" + DirName_strSrc + "\"] , " + "[Dst=\"" + DirName_strDst + "\"] , " +
                    "[CopySubDirs=" + bCopySubDirs.ToString() + "].";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "bDirectoryCopy", strTrcOr);
                // bOperationOK is the single result flag; every later block runs only while it is
                // still true.
                bOperationOK = true;
                // A null builder means the caller wants no message text. The recursive call passes
                // null, so a nested failure reports only the parent's subfolder-failed message,
                // naming the top-level subfolder.
                bErrIoDisplay = (((strbErrDesc == null) ? false : true));
                strErrDescLcl = "";
                if (!System.IO.Directory.Exists(DirName_strSrc))
                {
                    // A missing source fails before anything is created at the destination.
                    bOperationOK = false;
                    strErrDescLcl = "ספריית מקור נעדרת...\n" + DirName_strSrc;
                    strTrcOr = "Source-Directory missing \"" + DirName_strSrc + "\"...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                        "frmSafe", "bDirectoryCopy", strTrcOr);
                }
                if (bOperationOK)
                {
                    if (!System.IO.Directory.Exists(DirName_strDst))
                    {
                        strTrcOr = "Creating Dest-Dir " + "\"" + DirName_strDst + "\"" + ".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "bDirectoryCopy", strTrcOr);
                        // After creating the folder, the code waits 100 ms and checks again; if
                        // the folder still does not exist, copying is not attempted.
                        System.IO.Directory.CreateDirectory(DirName_strDst);
                        System.Threading.Thread.Sleep(100);
                        if (!System.IO.Directory.Exists(DirName_strDst))
                        {
                            bOperationOK = false;
                            strErrDescLcl = "ספריית יעד נעדרת...\n" + DirName_strDst;
                            strTrcOr = "Destination-Directory missing \"" + DirName_strDst + "\"...";
                            DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "frmSafe", "bDirectoryCopy", strTrcOr);
                        }
                    }
                }
                if (bOperationOK)
                {
                    try
                    {
                        // Copy files.
                        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(DirName_strSrc);
                        // Subfolders and files are listed before any copying starts, so entries
                        // added to the source during the copy are not picked up.
                        System.IO.DirectoryInfo[] diSubs = di.GetDirectories();
                        System.IO.FileInfo[] fi = di.GetFiles();
                        strTrcOr = "Copying dir " + "\"" + DirName_strSrc + "\"" + " to " + "\"" + DirName_strDst + "\"" + "...";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "bDirectoryCopy", strTrcOr);
                        foreach (System.IO.FileInfo fileInfo in fi)
                        {
                            strTrcOr = "Copying main-dir file - " + "\"" + fileInfo.Name + "\"" + "...";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "bDirectoryCopy", strTrcOr);
                            // Destination file paths keep the source file name; only the folder
                            // part changes.
                            string strTempPath = System.IO.Path.Combine(DirName_strDst, fileInfo.Name);
                            // With bOverwrite false, a file already at the destination is kept.
                            // The copy call itself still passes overwrite true, which matters only
                            // if the file appears between the existence check and the copy.
                            if (bOverwrite)
                            {
                                fileInfo.CopyTo(strTempPath, true);
                            }
                            else
                            {
                                if (!System.IO.File.Exists(strTempPath))
                                {
                                    fileInfo.CopyTo(strTempPath, true);
                                }
                            }
                        }
                        // If copying subdirectories, copy them and their contents to new location.
                        if (bCopySubDirs)
                        {
                            strTrcOr = "Copying Sub-Dirs " + "\"" + DirName_strSrc + "\"" + " to " + "\"" + DirName_strDst + "\"" + "...";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "bDirectoryCopy", strTrcOr);
                            // A failed subfolder marks the result false, but the loop carries on
                            // with the remaining subfolders, and the message names the last one
                            // that failed. An exception thrown anywhere in this try, such as a
                            // locked file, instead abandons all remaining files and subfolders.
                            foreach (System.IO.DirectoryInfo subdir in diSubs)
                            {
                                strTrcOr = "Copying Sub-Dir - " + "\"" + subdir.Name + "\"" + "...";
                                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                    "frmSafe", "bDirectoryCopy", strTrcOr);
                                string strTempPath = System.IO.Path.Combine(DirName_strDst, subdir.Name);
                                // Each level recurses with the same overwrite and subfolder flags,
                                // so the whole tree follows one policy.
                                if (!bDirectoryCopy(subdir.FullName, strTempPath, bOverwrite, bCopySubDirs, null))
                                {
                                    bOperationOK = false;
                                    strErrDescLcl = "שגיאה בהעתקת תת-ספריה...\n" + subdir.Name;
                                    strTrcOr = "Sub-Dir Copying Failure... " + "\"" + subdir.Name + "\"";
                                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                        "frmSafe", "bDirectoryCopy", strTrcOr);
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // The exception text goes into the user message, after a fixed Hebrew
                        // prefix and a newline.
                        bOperationOK = false;
                        strErrDescLcl = "שגיאה בתהליך העתקת הקבצים...\n" + exc.Message;
                        string strLclMsg = "Fatal Error(Copy Process)..." + exc.Message;
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                            "frmSafe", "bDirectoryCopy", strLclMsg);
                    }
                }
                // Termination.
                //-------------
                if (bOperationOK)
                {
                    strTrcOr = "End(OK).";
                } // ==> [bOperationOK == true]
                else
                {
                    strTrcOr = "End(ERROR)...";
                } // ==> [bOperationOK == false]
                // The caller's builder is cleared and refilled only on failure; on success its
                // contents are left unchanged. Example: a failure in subfolder "Bin" gives the
                // Hebrew subfolder message, a newline, then "Bin".
                if ((bOperationOK == false) & bErrIoDisplay)
                {
                    strbErrDesc.Remove(0, strbErrDesc.Length);
                    if (strErrDescLcl.Length > 0)
                    {
                        strbErrDesc.Append(strErrDescLcl);
                    }
                    strTrcOr += strErrDescLcl;
                }
                // One trace per call at Info level, whether it succeeded or failed; the failure
                // text is appended to it when a builder was given.
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                    "frmSafe", "bDirectoryCopy", strTrcOr);
                return bOperationOK;
            }
            catch (Exception exc)
            {
                // Failures outside the inner copy try, such as an exception from the existence
                // tests, return false without touching strbErrDesc.
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "bCopyDirectory", strLclMsg);
                return false;
            }
        }
        /********************************************************************/
        // GUI_SetUserMsg().
        // ---------------
        private void GUI_SetUserMsg(string strText, System.Drawing.Color eForeColor, System.Drawing.Color eBackColor)
        {
            // Sets the status label's text and colours in one place. Callers pass light sky blue
            // for progress, light sea green for success and light salmon for warnings or failures.
            try
            {
                // Init Entry procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "GUI_SetUserMsg", strTrcOr);
                // Set display.
                lblMsg.ForeColor = eForeColor;
                lblMsg.BackColor = eBackColor;
                lblMsg.Text = strText;
                // Termination.
                //-------------
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                    "frmSafe", "GUI_SetUserMsg", strTrcOr);
            }
            catch (Exception exc)
            {
                // A failure here is only traced, so the previous message stays on screen.
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe", "GUI_SetUserMsg", strLclMsg);
            }
        }
        /********************************************************************/
        // Safe_eCopyFiles().
        // ------------------
        private CopyResultTypes Safe_eCopyFiles(SafeTypes eSafeType, System.Text.StringBuilder strbGuiMsg)
        {
            // Copies one safe's package folder from the source root to the destination root in
            // four guarded stages. It locates the source folder, makes sure the destination root
            // exists, refuses a destination safe folder that already exists, then copies. Returns
            // OK, Skip when the destination folder was already there, or Error.
            try
            {
                // Local data.
                bool bOperationOK = true;
                bool bAlreadyExist = false;
                // OK is the default result; it changes only in the termination block when a stage
                // failed.
                CopyResultTypes eOperationReturn = CopyResultTypes.OK;
                string strSrcFolder, strDstFolder, strLGI_GuiMsg;
                // Init Entry procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bCopyFiles", strTrcOr);
                bOperationOK = true;
                bAlreadyExist = false;
                eOperationReturn = CopyResultTypes.OK;
                strSrcFolder = "";
                strDstFolder = "";
                strLGI_GuiMsg = "";
                // strbGuiMsg is cleared on entry and gets text only when the result is not OK. A
                // null builder makes that clear throw, which the outer catch turns into Error
                // without a message.
                string strExcMsg = "";
                // Set GUI error information.
                strbGuiMsg.Remove(0, strbGuiMsg.Length);
                // Safe - (poalim/mizrahi/leumi/benleumi/discount ) - Source-Path.
                try
                {
                    strExcMsg = "";
                    // The package folder name is appended with no separator of its own, so the
                    // prefix must end with one. Example: source root
                    // "C:\PRIRENIX_SetupPkg\AllSafes" with a separator-ending prefix and
                    // SafeTypes.Poalim gives "C:\PRIRENIX_SetupPkg\AllSafes\" followed by
                    // c_safe_strFolderName_PL.
                    strSrcFolder = frmMain.strPathFix(m_AllSafes_strFolderPath_Src, true);
                    // Unknown enum values fail here; the source path then lacks a safe folder name
                    // and appears that way in the message.
                    switch (eSafeType)
                    {
                        case SafeTypes.Poalim:
                            strSrcFolder += c_safe_strFolderName_PL;
                            break;
                        case SafeTypes.Mizrahi:
                            strSrcFolder += c_safe_strFolderName_MZ;
                            break;
                        case SafeTypes.Leumi:
                            strSrcFolder += c_safe_strFolderName_LM;
                            break;
                        case SafeTypes.Benleumi:
                            strSrcFolder += c_safe_strFolderName_BL;
                            break;
                        case SafeTypes.Discount:
                            strSrcFolder += c_safe_strFolderName_DC;
                            break;
                        default:
                            bOperationOK = false;
                            break;
                    }
                    // The && keeps the existence test from running when the switch already failed.
                    if ((bOperationOK) && (!System.IO.Directory.Exists(strSrcFolder))) { bOperationOK = false; }
                }
                catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                // The message names the safe through eSafeType.ToString() and shows the path
                // tried; any exception text follows after a blank line.
                if (!bOperationOK)
                {
                    strLGI_GuiMsg = "תקלה במציאת ספריית מקור לכספת בנק " +
                        eSafeType.ToString() + "\n\n" + strSrcFolder;
                    if (strExcMsg.Length > 0)
                    {
                        strLGI_GuiMsg += "\n\n" + strExcMsg;
                    }
                    strTrcOr = "Error locating safe source-path... " +
                        eSafeType.ToString() + " , " +
                        strSrcFolder + " , " +
                        strExcMsg;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmSafe", "Safe_bCopyFiles", strTrcOr);
                }
                // Safe - All-Safes Destination Root-Path.
                if (bOperationOK)
                {
                    // Each stage clears the exception text and message, so only the failing
                    // stage's details are reported.
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        // The destination root is created on demand, with the same 100 ms wait and
                        // recheck as bDirectoryCopy. An empty root makes CreateDirectory throw an
                        // ArgumentException, which lands in the catch and fails this stage.
                        strDstFolder = m_AllSafes_strFolderPath_Dst;
                        if (!System.IO.Directory.Exists(strDstFolder))
                        {
                            strTrcOr = "Creating destination dir - \"" + strDstFolder + "\"";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bCopyFiles", strTrcOr);
                            System.IO.Directory.CreateDirectory(strDstFolder);
                            System.Threading.Thread.Sleep(100);
                            if (!System.IO.Directory.Exists(strDstFolder))
                            {
                                bOperationOK = false;
                                strTrcOr = "Destination Root-Directory missing " +
                                    "\"" + strDstFolder + "\"" + "...";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                    "frmSafe", "Safe_bCopyFiles", strTrcOr);
                            }
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה במציאת ספריית יעד ראשית לכספת בנק " +
                            eSafeType.ToString() + "\n\n" + strDstFolder;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error locating safe Destination Root-path... " +
                            eSafeType.ToString() + " , " +
                            strDstFolder + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bCopyFiles", strTrcOr);
                    }
                }
                // Safe - (poalim/mizrahi/leumi/benleumi/discount ) - Destination-Path.
                if (bOperationOK)
                {
                    try
                    {
                        strExcMsg = "";
                        // The destination safe path is built like the source path, from the
                        // destination root and the same folder name appended directly.
                        strDstFolder = frmMain.strPathFix(strDstFolder, true);
                        switch (eSafeType)
                        {
                            case SafeTypes.Poalim:
                                strDstFolder += c_safe_strFolderName_PL;
                                break;
                            case SafeTypes.Mizrahi:
                                strDstFolder += c_safe_strFolderName_MZ;
                                break;
                            case SafeTypes.Leumi:
                                strDstFolder += c_safe_strFolderName_LM;
                                break;
                            case SafeTypes.Benleumi:
                                strDstFolder += c_safe_strFolderName_BL;
                                break;
                            case SafeTypes.Discount:
                                strDstFolder += c_safe_strFolderName_DC;
                                break;
                            default:
                                bOperationOK = false;
                                break;
                        }
                        if (bOperationOK)
                        {
                            // An existing destination safe folder is not overwritten.
                            // bAlreadyExist turns the result into Skip, and none of the package
                            // files are copied. Example: a second run with the same destination
                            // reports Skip for every safe copied by the first run.
                            if (System.IO.Directory.Exists(strDstFolder)) { bOperationOK = false; bAlreadyExist = true; }
                        }
                    }
                    catch { bOperationOK = false; }
                    if (!bOperationOK)
                    {
                        // Skip and error share this message block; bAlreadyExist picks the text.
                        // The message is passed back even for Skip, though btnActivate_Click
                        // displays it only for Error.
                        strLGI_GuiMsg = (bAlreadyExist ? "כספת קיימת, מדלג הלאה..." : "תקלה במציאת ספריית יעד לכספת בנק ");
                        strLGI_GuiMsg += eSafeType.ToString() + "\n\n" + strDstFolder;
                        strTrcOr = (bAlreadyExist ? "Safe already exist, Skipping..." :
                            "Error locating safe destination-path... ");
                        strTrcOr += eSafeType.ToString() + " , " + strDstFolder;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bCopyFiles", strTrcOr);
                    }
                }
                // Copying.
                if (bOperationOK)
                {
                    // A fresh builder collects bDirectoryCopy's failure text, which replaces this
                    // method's message when the copy fails.
                    System.Text.StringBuilder strbErrDescLcl = new System.Text.StringBuilder();
                    strbErrDescLcl.Remove(0, strbErrDescLcl.Length);
                    // Overwrite and subfolder copying are both on. The destination safe folder was
                    // absent at the check above, so bDirectoryCopy normally creates it and fills
                    // it from empty.
                    bOperationOK = bDirectoryCopy(strSrcFolder, strDstFolder, true, true, strbErrDescLcl);
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = strbErrDescLcl.ToString();
                        strTrcOr = "Safe Copy-Failure..." + eSafeType.ToString() + " , " + strDstFolder;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bCopyFiles", strTrcOr);
                    }
                } // (bOperationOK)
                // Copy - Operation termination.
                if (!bOperationOK)
                {
                    // Success leaves OK; failure becomes Skip when bAlreadyExist was set and Error
                    // otherwise.
                    eOperationReturn = ((bAlreadyExist == false) ? CopyResultTypes.Error : CopyResultTypes.Skip);
                    strbGuiMsg.Append(strLGI_GuiMsg);
                }
                // Termination.
                //-------------
                strTrcOr = "End(" + eOperationReturn.ToString() + ").";
                // Skip is traced as a warning, like an error, because it also leaves bOperationOK
                // false.
                DebugView.Write(((bOperationOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bCopyFiles", strTrcOr);
                return eOperationReturn;
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bCopyFiles", strLclMsg);
                return CopyResultTypes.Error;
            }
        }
        /********************************************************************/
        // Safe_bCopy2Desktop().
        //-----------------------
        private bool Safe_bCopy2Desktop(SafeTypes eSafeType, System.Text.StringBuilder strbGuiMsg)
        {
            // Copies the "shortcut desktop" subfolder of a safe's source package onto the current
            // user's desktop, keeping files already there. The stages and message handling match
            // Safe_eCopyFiles, but the result is a plain bool with no Skip case.
            try
            {
                // Local data.
                bool bOperationOK = true;
                string strSrcFolder, strDstFolder, strLGI_GuiMsg;
                // Init Entry procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bCopy2Desktop", strTrcOr);
                bOperationOK = true;
                strSrcFolder = "";
                strDstFolder = "";
                strLGI_GuiMsg = "";
                string strExcMsg = "";
                // Set GUI error information.
                strbGuiMsg.Remove(0, strbGuiMsg.Length);
                // Safe - (poalim/mizrahi/leumi/benleumi/discount ) - Source-Path.
                try
                {
                    strExcMsg = "";
                    strSrcFolder = frmMain.strPathFix(m_AllSafes_strFolderPath_Src, true);
                    switch (eSafeType)
                    {
                        case SafeTypes.Poalim:
                            strSrcFolder += (c_safe_strFolderName_PL);
                            break;
                        case SafeTypes.Mizrahi:
                            strSrcFolder += (c_safe_strFolderName_MZ);
                            break;
                        case SafeTypes.Leumi:
                            strSrcFolder += (c_safe_strFolderName_LM);
                            break;
                        case SafeTypes.Benleumi:
                            strSrcFolder += (c_safe_strFolderName_BL);
                            break;
                        case SafeTypes.Discount:
                            strSrcFolder += (c_safe_strFolderName_DC);
                            break;
                        default:
                            bOperationOK = false;
                            break;
                    }
                    // The desktop subfolder name is appended even when the switch failed; the
                    // existence test is then skipped because bOperationOK is already false.
                    strSrcFolder += (@"\" + c_safe_strDesktopFolderName_Src);
                    if ((bOperationOK) && (!System.IO.Directory.Exists(strSrcFolder))) { bOperationOK = false; }
                }
                catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                // The failure message shows the full subfolder path tried, including the appended
                // desktop folder name.
                if (!bOperationOK)
                {
                    strLGI_GuiMsg = "תקלה במציאת ספריית מקור ללוח העבודה של כספת הבנק " +
                        eSafeType.ToString() + "\n\n" + strSrcFolder;
                    if (strExcMsg.Length > 0)
                    {
                        strLGI_GuiMsg += "\n\n" + strExcMsg;
                    }
                    strTrcOr = "Error locating safe-desktop source-path... " +
                        eSafeType.ToString() + " , " +
                        strSrcFolder + " , " +
                        strExcMsg;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmSafe", "Safe_bCopy2Desktop", strTrcOr);
                }
                // Safe - Destination-Path - Destinaton Desktop-Path.
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        // DesktopDirectory is the current user's physical desktop folder. If it
                        // cannot be resolved, the empty string returned fails the existence test.
                        strDstFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                        if (!System.IO.Directory.Exists(strDstFolder))
                        {
                            bOperationOK = false;
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה במציאת ספריית יעד ללוח העבודה של כספת הבנק " +
                            eSafeType.ToString() + "\n\n" + strDstFolder;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error locating safe Destination Desktop-path... " +
                            eSafeType.ToString() + " , " +
                            strDstFolder + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bCopy2Desktop", strTrcOr);
                    }
                }
                // Copying.
                if (bOperationOK)
                {
                    System.Text.StringBuilder strbErrDescLcl = new System.Text.StringBuilder();
                    strbErrDescLcl.Remove(0, strbErrDescLcl.Length);
                    // bOverwrite false leaves desktop files of the same name untouched; subfolders
                    // are copied as well.
                    bOperationOK = bDirectoryCopy(strSrcFolder, strDstFolder, false, true, strbErrDescLcl);
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = strbErrDescLcl.ToString();
                        strTrcOr = "Safe Copy-Failure..." + eSafeType.ToString() + " , " + strDstFolder;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bCopy2Desktop", strTrcOr);
                    }
                } // (bOperationOK)
                // Copy - Operation termination.
                if (!bOperationOK)
                {
                    // strbGuiMsg holds text only when the result is false.
                    strbGuiMsg.Append(strLGI_GuiMsg);
                }
                // Termination.
                //-------------
                strTrcOr = "End(" + bOperationOK.ToString() + ").";
                DebugView.Write(((bOperationOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bCopy2Desktop", strTrcOr);
                return bOperationOK;
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bCopy2Desktop", strLclMsg);
                return false;
            }
        }
        /********************************************************************/
        // Safe_bUpdateIni().
        // ------------------
        private bool Safe_bUpdateIni(SafeTypes eSafeType, string strUserName, 
            string strSafeName, System.Text.StringBuilder strbGuiMsg)
        {
            // Fills placeholders in the destination safe's In and Out INI files with the user
            // name, the safe name and the destination root. At least one of the two files must
            // exist. Up to eight updates run in a fixed order, four per file, each only if every
            // earlier one succeeded. A missing file contributes four stages that pass without
            // writing.
            try
            {
                // Local data.
                bool bOperationOK = true;
                bool bInFileExist = false;
                bool bOutFileExist = false;
                string strSafePath, strIn_IniFilePath, strOut_IniFilePath, strLGI_GuiMsg;
                // Init Entry procedure.
                string strTrcOr = "Start(SafeType=" +
                    eSafeType.ToString() + " , " +
                    "UserName=" + strUserName + " , " +
                    "SafeName=" + strSafeName + ")" +
                    ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bUpdateIni", strTrcOr);
                bOperationOK = true;
                bInFileExist = false;
                bOutFileExist = false;
                strSafePath = "";
                strIn_IniFilePath = "";
                strOut_IniFilePath = "";
                strLGI_GuiMsg = "";
                string strExcMsg = "";
                // Set GUI error information.
                strbGuiMsg.Remove(0, strbGuiMsg.Length);
                // Safe - (poalim/mizrahi/leumi/benleumi/discount ) - INI-File - Paths.
                try
                {
                    strExcMsg = "";
                    // The INI paths are built from the destination root, so this has to run after
                    // Safe_eCopyFiles has placed the package there.
                    strSafePath = frmMain.strPathFix(m_AllSafes_strFolderPath_Dst, true);
                    switch (eSafeType)
                    {
                        case SafeTypes.Poalim:
                            // Example: with a fixed root "D:\Safes\", the In file path is
                            // "D:\Safes\", then the folder name, then "\Services\", then the In
                            // file name.
                            strSafePath += c_safe_strFolderName_PL + @"\" + c_safe_strIniFolderName + @"\";
                            strIn_IniFilePath = strSafePath + c_safe_strIniFileName_In_PL;
                            strOut_IniFilePath = strSafePath + c_safe_strIniFileName_Out_PL;
                            break;
                        case SafeTypes.Mizrahi:
                            strSafePath += c_safe_strFolderName_MZ + @"\" + c_safe_strIniFolderName + @"\";
                            strIn_IniFilePath = strSafePath + c_safe_strIniFileName_In_MZ;
                            strOut_IniFilePath = strSafePath + c_safe_strIniFileName_Out_MZ;
                            break;
                        case SafeTypes.Leumi:
                            strSafePath += c_safe_strFolderName_LM + @"\" + c_safe_strIniFolderName + @"\";
                            strIn_IniFilePath = strSafePath + c_safe_strIniFileName_In_LM;
                            strOut_IniFilePath = strSafePath + c_safe_strIniFileName_Out_LM;
                            break;
                        case SafeTypes.Benleumi:
                            strSafePath += c_safe_strFolderName_BL + @"\" + c_safe_strIniFolderName + @"\";
                            strIn_IniFilePath = strSafePath + c_safe_strIniFileName_In_BL;
                            strOut_IniFilePath = strSafePath + c_safe_strIniFileName_Out_BL;
                            break;
                        case SafeTypes.Discount:
                            strSafePath += c_safe_strFolderName_DC + @"\" + c_safe_strIniFolderName + @"\";
                            strIn_IniFilePath = strSafePath + c_safe_strIniFileName_In_DC;
                            strOut_IniFilePath = strSafePath + c_safe_strIniFileName_Out_DC;
                            break;
                        default:
                            bOperationOK = false;
                            break;
                    }
                    if (bOperationOK)
                    {
                        // The non-short-circuit | tests both files; only both missing fails this
                        // stage.
                        bInFileExist = ((System.IO.File.Exists(strIn_IniFilePath)) ? true : false);
                        bOutFileExist = ((System.IO.File.Exists(strOut_IniFilePath)) ? true : false);
                        bOperationOK = bInFileExist | bOutFileExist;
                    }
                }
                catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                // The message shows the In file path and any exception text.
                if (!bOperationOK)
                {
                    strLGI_GuiMsg = "תקלה במציאת קבצי אפיון לכספת בנק " +
                        eSafeType.ToString() + "\n\n" + strIn_IniFilePath;
                    if (strExcMsg.Length > 0)
                    {
                        strLGI_GuiMsg += "\n\n" + strExcMsg;
                    }
                    strTrcOr = "Error locating safe ini-files... " +
                        eSafeType.ToString() + " , " +
                        strIn_IniFilePath + " , " +
                        strExcMsg;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmSafe", "Safe_bUpdateIni", strTrcOr);
                }
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        // Each stage resets strLGI_GuiMsg first, so after a failure the caller
                        // receives only that stage's message.
                        if (bInFileExist)
                        {
                            strTrcOr = "Updating [IN-UserName].";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bUpdateIni", strTrcOr);
                            // Replaces "%%" in the In file's UserName value with the entered user
                            // name; a value without the token stays as it is and still counts as
                            // success.
                            bOperationOK = Safe_bUpdateIniRaw(strIn_IniFilePath, c_safeini_strSection,
                                c_safeini_key_strUserName, c_safeini_strReplaceKey, strUserName);
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה בכתיבת שם משתמש לקובץ תצורת קליטה, לכספת בנק " +
                            eSafeType.ToString() + "\n\n" + strIn_IniFilePath;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error Updating UserName at [IN] Ini-File... " +
                            eSafeType.ToString() + " , " +
                            strIn_IniFilePath + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bUpdateIni", strTrcOr);
                    }
                }
                // Second In stage: the SafeName value gets the entered safe name through the same
                // placeholder replacement.
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        if (bInFileExist)
                        {
                            strTrcOr = "Updating [IN-SafeName].";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bUpdateIni", strTrcOr);
                            bOperationOK = Safe_bUpdateIniRaw(strIn_IniFilePath, c_safeini_strSection,
                                c_safeini_key_strSafeName, c_safeini_strReplaceKey, strSafeName);
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה בכתיבת שם כספת לקובץ תצורת קליטה, לכספת בנק " +
                            eSafeType.ToString() + "\n\n" + strIn_IniFilePath;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error Updating SafeName at [IN] Ini-File... " +
                            eSafeType.ToString() + " , " +
                            strIn_IniFilePath + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bUpdateIni", strTrcOr);
                    }
                }
                // Third In stage: FolderName receives the destination root.
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        if (bInFileExist)
                        {
                            strTrcOr = "Updating [IN-FolderName].";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bUpdateIni", strTrcOr);

                            // FolderName and ArchiveFolderName both receive the destination root
                            // in its strPathFix(..., false) form, not the safe's own folder path.
                            string strNewAllsafesPath = 
                                frmMain.strPathFix(m_AllSafes_strFolderPath_Dst, false);
                            bOperationOK = Safe_bUpdateIniRaw(strIn_IniFilePath, c_safeini_strSection,
                                c_safeini_key_strFolderName, c_safeini_strReplaceKey, strNewAllsafesPath);
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה בכתיבת שם ספריה לקובץ תצורת קליטה, לכספת בנק " +
                            eSafeType.ToString() + "\n\n" + strIn_IniFilePath;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error Updating FolderName at [IN] Ini-File... " +
                            eSafeType.ToString() + " , " +
                            strIn_IniFilePath + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bUpdateIni", strTrcOr);
                    }
                }
                // Fourth In stage: ArchiveFolderName gets the same destination root string as
                // FolderName.
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        if (bInFileExist)
                        {
                            strTrcOr = "Updating [IN-ArchiveFolderName].";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bUpdateIni", strTrcOr);
                            string strNewAllsafesPath =
                                frmMain.strPathFix(m_AllSafes_strFolderPath_Dst, false);
                            bOperationOK = Safe_bUpdateIniRaw(strIn_IniFilePath, c_safeini_strSection,
                                c_safeini_key_strArchiveFolderName, c_safeini_strReplaceKey, strNewAllsafesPath);
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה בכתיבת שם ספרית ארכיון לקובץ תצורת קליטה, לכספת בנק " +
                            eSafeType.ToString() + "\n\n" + strIn_IniFilePath;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error Updating ArchiveFolderName at [IN] Ini-File... " +
                            eSafeType.ToString() + " , " +
                            strIn_IniFilePath + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bUpdateIni", strTrcOr);
                    }
                }
                // The Out file stages mirror the four In stages with the same values. They run
                // only after all In stages succeeded or were passed over because the In file is
                // missing.
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        if (bOutFileExist)
                        {
                            strTrcOr = "Updating [OUT-UserName].";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bUpdateIni", strTrcOr);
                            // UserName in the Out file, replaced the same way as in the In file.
                            bOperationOK = Safe_bUpdateIniRaw(strOut_IniFilePath, c_safeini_strSection,
                                c_safeini_key_strUserName, c_safeini_strReplaceKey, strUserName);
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה בכתיבת שם משתמש לקובץ תצורת שידור, לכספת בנק " +
                            eSafeType.ToString() + "\n\n" + strOut_IniFilePath;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error Updating UserName at [OUT] Ini-File... " +
                            eSafeType.ToString() + " , " +
                            strOut_IniFilePath + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bUpdateIni", strTrcOr);
                    }
                }
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        if (bOutFileExist)
                        {
                            strTrcOr = "Updating [OUT-SafeName].";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bUpdateIni", strTrcOr);
                            // SafeName in the Out file.
                            bOperationOK = Safe_bUpdateIniRaw(strOut_IniFilePath, c_safeini_strSection,
                                c_safeini_key_strSafeName, c_safeini_strReplaceKey, strSafeName);
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה בכתיבת שם כספת לקובץ תצורת שידור, לכספת בנק " +
                            eSafeType.ToString() + "\n\n" + strOut_IniFilePath;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error Updating SafeName at [OUT] Ini-File... " +
                            eSafeType.ToString() + " , " +
                            strOut_IniFilePath + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bUpdateIni", strTrcOr);
                    }
                }
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        if (bOutFileExist)
                        {
                            strTrcOr = "Updating [OUT-FolderName].";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bUpdateIni", strTrcOr);

                            string strNewAllsafesPath =
                                frmMain.strPathFix(m_AllSafes_strFolderPath_Dst, false);
                            // FolderName in the Out file, again the destination root rather than
                            // the safe folder.
                            bOperationOK = Safe_bUpdateIniRaw(strOut_IniFilePath, c_safeini_strSection,
                                c_safeini_key_strFolderName, c_safeini_strReplaceKey, strNewAllsafesPath);
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה בכתיבת שם ספריה לקובץ תצורת שידור, לכספת בנק " +
                            eSafeType.ToString() + "\n\n" + strOut_IniFilePath;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error Updating FolderName at [OUT] Ini-File... " +
                            eSafeType.ToString() + " , " +
                            strOut_IniFilePath + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bUpdateIni", strTrcOr);
                    }
                }
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        if (bOutFileExist)
                        {
                            strTrcOr = "Updating [OUT-ArchiveFolderName].";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bUpdateIni", strTrcOr);
                            string strNewAllsafesPath =
                                frmMain.strPathFix(m_AllSafes_strFolderPath_Dst, false);
                            // ArchiveFolderName in the Out file, the last of the eight stages.
                            bOperationOK = Safe_bUpdateIniRaw(strOut_IniFilePath, c_safeini_strSection,
                                c_safeini_key_strArchiveFolderName, c_safeini_strReplaceKey, strNewAllsafesPath);
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה בכתיבת שם ספרית ארכיון לקובץ תצורת שידור, לכספת בנק " +
                            eSafeType.ToString() + "\n\n" + strOut_IniFilePath;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error Updating ArchiveFolderName at [OUT] Ini-File... " +
                            eSafeType.ToString() + " , " +
                            strOut_IniFilePath + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bUpdateIni", strTrcOr);
                    }
                }
                // Update - Operation termination.
                if (!bOperationOK)
                {
                    // Only the last stage's message is handed back; on success the builder stays
                    // empty after the clear at the start.
                    strbGuiMsg.Append(strLGI_GuiMsg);
                }
                // Termination.
                //-------------
                strTrcOr = "End(" + bOperationOK.ToString() + ").";
                DebugView.Write(((bOperationOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bUpdateIni", strTrcOr);
                return bOperationOK;
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bUpdateIni", strLclMsg);
                // An exception escaping the stage-level catches, such as a null strbGuiMsg at the
                // clear, returns false with no message.
                return false;
            }
        }
        /********************************************************************/
        // Safe_bUpdateIniRaw().
        // --------------------
        private bool Safe_bUpdateIniRaw(string strIniFileName, string strSection,
            string strKey, string strSubKeyCur, string strSubKeyNew)
        {
            // Reads one key from an INI section. If its trimmed value contains strSubKeyCur, it
            // writes the value back with every occurrence replaced by strSubKeyNew. A missing key,
            // an empty value, a value without the token, or a read that may be truncated all
            // return true without writing. Only a failed write returns false.
            try
            {
                // Local data.
                bool bOperationOK = true;
                int nAnsBytes;
                string strNewVal, strLGI_TrcMessage;
                // Buffer handed to GetPrivateProfileString to receive the value.
                System.Text.StringBuilder strb_BufferLcl = new System.Text.StringBuilder();
                // Init Entry procedure.
                // ---------------------
                strLGI_TrcMessage = "Start(" +
                    "Section=" + strSection + " , " +
                    "Key=" + strKey + " , " +
                    "SubKeyCur=" + strSubKeyCur + " , " +
                    "SubKeyNew=" + strSubKeyNew + 
                    "File=" + strIniFileName + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bUpdateIniRaw", strLGI_TrcMessage);
                // Read, replace and write back.
                bOperationOK = true;
                strb_BufferLcl.Remove(0, strb_BufferLcl.Length);
                // 255 is the buffer size passed as nSize. The empty default makes a missing key
                // read as zero characters.
                nAnsBytes = GetPrivateProfileString(strSection, strKey, "",
                    strb_BufferLcl, 255, strIniFileName);
                // GetPrivateProfileString returns nSize - 1 when the value did not fit and was cut
                // off. With nSize 255 that is 254, so 254 and above are skipped to avoid writing
                // back a truncated value. Zero means a missing or empty key.
                if (nAnsBytes > 0 && nAnsBytes < 254)
                {
                    if (strb_BufferLcl != null && strb_BufferLcl.Length > 0)
                    {
                        // The value is trimmed before replacing, so surrounding spaces are dropped
                        // from what gets written back.
                        strNewVal = strb_BufferLcl.ToString().Trim();
                        strLGI_TrcMessage = "Original \"" + strNewVal + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bUpdateIniRaw", strLGI_TrcMessage);
                        if (strNewVal.IndexOf(strSubKeyCur) >= 0)
                        {
                            strLGI_TrcMessage = "Updating ...";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bUpdateIniRaw", strLGI_TrcMessage);
                            // Replace covers every occurrence. Example: a value of "%%" with
                            // strSubKeyNew "ops1" becomes "ops1", and "A%%B%%" becomes
                            // "Aops1Bops1".
                            strNewVal = strNewVal.Replace(strSubKeyCur, strSubKeyNew);
                            // A nonzero return means the write succeeded; the new text replaces
                            // the key's old value in the same section.
                            if (WritePrivateProfileString(strSection, strKey, strNewVal, strIniFileName) != 0)
                            {
                                strLGI_TrcMessage = "Update OK (" + "\"" + strNewVal + "\"" + ").";
                                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                    "frmSafe", "Safe_bUpdateIniRaw", strLGI_TrcMessage);
                            }
                            else
                            {
                                bOperationOK = false;
                                strLGI_TrcMessage = "Update Failure... (" + "\"" + strNewVal + "\"" + ").";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                    "frmSafe", "Safe_bUpdateIniRaw", strLGI_TrcMessage);
                            }
                        }
                    }
                }
                // Exit.
                strLGI_TrcMessage = "End(" + bOperationOK.ToString() + ").";
                DebugView.Write(((bOperationOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bUpdateIniRaw", strLGI_TrcMessage);
                // True also covers every case where nothing was written.
                return bOperationOK;
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bUpdateIniRaw", strLclMsg);
                return false;
            }
        }
        /********************************************************************/
        // Safe_bCreateDesktopShortcuts().
        // -------------------------------
        private bool Safe_bCreateDesktopShortcuts(SafeTypes eSafeType, System.Text.StringBuilder strbGuiMsg)
        {
            // Creates up to three desktop shortcuts for a copied safe: one to its application in
            // the destination safe folder and one each to its To Bank and From Bank folders. It
            // fails only if the safe folder or the desktop cannot be found. A missing target or a
            // failed shortcut is traced and skipped, so success does not mean all three shortcuts
            // exist.
            try
            {
                // Local data.
                bool bOperationOK = true;
                string strSafePath, strDesktop;
                string strLGI_AppShrtctPath, strLGI_ToBankShrtctPath, strLGI_FromBankShrtctPath;
                string strLGI_AppShortcutName, strLGI_ToBankShortcutName, strLGI_FromBankShortcutName, strLGI_GuiMsg;
                // Init Entry procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                bOperationOK = true;
                strSafePath = "";
                strDesktop = "";
                strLGI_AppShrtctPath = "";
                strLGI_ToBankShrtctPath = "";
                strLGI_FromBankShrtctPath = "";
                strLGI_AppShortcutName = "";
                strLGI_ToBankShortcutName = "";
                strLGI_FromBankShortcutName = "";
                strLGI_GuiMsg = "";
                string strExcMsg = "";
                // Set GUI error information.
                strbGuiMsg.Remove(0, strbGuiMsg.Length);
                // Safe - (poalim/mizrahi/leumi/benleumi/discount ) - 
                // Source-Path & Files.
                try
                {
                    strExcMsg = "";
                    // The shortcut targets point into the destination copy, so this step has to
                    // run after Safe_eCopyFiles.
                    strSafePath = frmMain.strPathFix(m_AllSafes_strFolderPath_Dst, true);
                    switch (eSafeType)
                    {
                        case SafeTypes.Poalim:
                            strSafePath += (c_safe_strFolderName_PL);
                            // The target paths are formed by direct concatenation; the suffix
                            // constants supply their own leading backslash.
                            strLGI_AppShrtctPath = strSafePath + c_safe_ShrtctPath_strApp_PL;
                            strLGI_ToBankShrtctPath = strSafePath + c_safe_ShrtctPath_strToBankFolder_PL;
                            strLGI_FromBankShrtctPath = strSafePath + c_safe_ShrtctPath_strFromBankFolder_PL;
                            strLGI_AppShortcutName = c_safe_ShrtctName_strApp_PL;
                            strLGI_ToBankShortcutName = c_safe_ShrtctName_strToBankFolder_PL;
                            strLGI_FromBankShortcutName = c_safe_ShrtctName_strFromBankFolder_PL;
                            break;
                        case SafeTypes.Mizrahi:
                            strSafePath += (c_safe_strFolderName_MZ);
                            strLGI_AppShrtctPath = strSafePath + c_safe_ShrtctPath_strApp_MZ;
                            strLGI_ToBankShrtctPath = strSafePath + c_safe_ShrtctPath_strToBankFolder_MZ;
                            strLGI_FromBankShrtctPath = strSafePath + c_safe_ShrtctPath_strFromBankFolder_MZ;
                            strLGI_AppShortcutName = c_safe_ShrtctName_strApp_MZ;
                            strLGI_ToBankShortcutName = c_safe_ShrtctName_strToBankFolder_MZ;
                            strLGI_FromBankShortcutName = c_safe_ShrtctName_strFromBankFolder_MZ;
                            break;
                        case SafeTypes.Leumi:
                            strSafePath += (c_safe_strFolderName_LM);
                            strLGI_AppShrtctPath = strSafePath + c_safe_ShrtctPath_strApp_LM;
                            strLGI_ToBankShrtctPath = strSafePath + c_safe_ShrtctPath_strToBankFolder_LM;
                            strLGI_FromBankShrtctPath = strSafePath + c_safe_ShrtctPath_strFromBankFolder_LM;
                            strLGI_AppShortcutName = c_safe_ShrtctName_strApp_LM;
                            strLGI_ToBankShortcutName = c_safe_ShrtctName_strToBankFolder_LM;
                            strLGI_FromBankShortcutName = c_safe_ShrtctName_strFromBankFolder_LM;
                            break;
                        case SafeTypes.Benleumi:
                            strSafePath += (c_safe_strFolderName_BL);
                            strLGI_AppShrtctPath = strSafePath + c_safe_ShrtctPath_strApp_BL;
                            strLGI_ToBankShrtctPath = strSafePath + c_safe_ShrtctPath_strToBankFolder_BL;
                            strLGI_FromBankShrtctPath = strSafePath + c_safe_ShrtctPath_strFromBankFolder_BL;
                            strLGI_AppShortcutName = c_safe_ShrtctName_strApp_BL;
                            strLGI_ToBankShortcutName = c_safe_ShrtctName_strToBankFolder_BL;
                            strLGI_FromBankShortcutName = c_safe_ShrtctName_strFromBankFolder_BL;
                            break;
                        case SafeTypes.Discount:
                            strSafePath += (c_safe_strFolderName_DC);
                            strLGI_AppShrtctPath = strSafePath + c_safe_ShrtctPath_strApp_DC;
                            strLGI_ToBankShrtctPath = strSafePath + c_safe_ShrtctPath_strToBankFolder_DC;
                            strLGI_FromBankShrtctPath = strSafePath + c_safe_ShrtctPath_strFromBankFolder_DC;
                            strLGI_AppShortcutName = c_safe_ShrtctName_strApp_DC;
                            strLGI_ToBankShortcutName = c_safe_ShrtctName_strToBankFolder_DC;
                            strLGI_FromBankShortcutName = c_safe_ShrtctName_strFromBankFolder_DC;
                            break;
                        default:
                            bOperationOK = false;
                            break;
                    }
                    // Only the safe folder has to exist; each target is checked separately below.
                    if ((bOperationOK) && (!System.IO.Directory.Exists(strSafePath))) { bOperationOK = false; }
                }
                catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                // The message calls this the source folder but shows the destination safe path
                // checked above.
                if (!bOperationOK)
                {
                    strLGI_GuiMsg = "תקלה במציאת ספריית מקור של כספת הבנק " +
                        eSafeType.ToString() + "\n\n" + strSafePath;
                    if (strExcMsg.Length > 0)
                    {
                        strLGI_GuiMsg += "\n\n" + strExcMsg;
                    }
                    strTrcOr = "Error locating safe source-path... " +
                        eSafeType.ToString() + " , " +
                        strSafePath + " , " +
                        strExcMsg;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                }
                // Safe - (poalim/mizrahi/leumi/benleumi/discount ) - 
                // Destinaton Desktop-Path.
                if (bOperationOK)
                {
                    strExcMsg = "";
                    strLGI_GuiMsg = "";
                    try
                    {
                        // Same desktop lookup as Safe_bCopy2Desktop: an empty or missing desktop
                        // path fails the step.
                        strDesktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                        if (!System.IO.Directory.Exists(strDesktop))
                        {
                            bOperationOK = false;
                        }
                    }
                    catch (Exception exc) { bOperationOK = false; strExcMsg = exc.Message; }
                    if (!bOperationOK)
                    {
                        strLGI_GuiMsg = "תקלה במציאת ספריית יעד ללוח העבודה של כספת הבנק " +
                            eSafeType.ToString() + "\n\n" + strDesktop;
                        if (strExcMsg.Length > 0)
                        {
                            strLGI_GuiMsg += "\n\n" + strExcMsg;
                        }
                        strTrcOr = "Error locating safe Destination Desktop-path... " +
                            eSafeType.ToString() + " , " +
                            strDesktop + " , " +
                            strExcMsg;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                    }
                }
                // Create Shortcuts.
                if (bOperationOK)
                {
                    { // #1.
                        // App-Shortcut.
                        if (System.IO.File.Exists(strLGI_AppShrtctPath))
                        {
                            // IconLocation uses the "path, index" form; this picks the icon at
                            // index 2 inside the application file itself.
                            string strStctIcon =  strLGI_AppShrtctPath + ", 2";
                            if (!bCreateShortcut(strLGI_AppShortcutName,
                                strStctIcon,
                                strLGI_AppShrtctPath,
                                strDesktop))
                            {
                                strTrcOr = "Error Creating Shortcut - App... ";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                    "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                            }
                        }
                        else
                        {
                            // A missing application file is only traced; the two folder shortcuts
                            // are still attempted.
                            strTrcOr = "No \"App\" - Skipping shortcut creation... ";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                        }
                    } // #1.
                    { // #2.
                        // ToBank-Folder-Shortcut.
                        if (System.IO.Directory.Exists(strLGI_ToBankShrtctPath))
                        {
                            // Folder shortcuts take icon index 4 from shell32.dll.
                            if (!bCreateShortcut(strLGI_ToBankShortcutName,
                                @"shell32.dll, 4",
                                strLGI_ToBankShrtctPath,
                                strDesktop))
                            {
                                strTrcOr = "Error Creating Shortcut - Folder \"ToBank\"... ";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                    "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                            }
                        }
                        else
                        {
                            strTrcOr = "No \"ToBank\" Folder - Skipping shortcut creation... ";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                        }
                    } // #2.
                    { // #3.
                        // FromBank-Folder-Shortcut.
                        if (System.IO.Directory.Exists(strLGI_FromBankShrtctPath))
                        {
                            if (!bCreateShortcut(strLGI_FromBankShortcutName,
                                @"shell32.dll, 4",
                                strLGI_FromBankShrtctPath,
                                strDesktop))
                            {
                                strTrcOr = "Error Creating Shortcut - Folder \"FromBank\"... ";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                    "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                            }
                        }
                        else
                        {
                            strTrcOr = "No \"FromBank\" Folder - Skipping shortcut creation... ";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                        }
                    } // #3.
                }
                // Shortcuts - Operation termination.
                if (!bOperationOK)
                {
                    // strbGuiMsg gets text only when the safe folder or desktop lookup failed;
                    // shortcut failures add nothing.
                    strbGuiMsg.Append(strLGI_GuiMsg);
                }
                // Termination.
                //-------------
                strTrcOr = "End(" + ((bOperationOK)? "OK" : "Error") + ").";
                DebugView.Write(((bOperationOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bCreateDesktopShortcuts", strTrcOr);
                // True here says nothing about how many of the three shortcuts were written.
                return bOperationOK;
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "Safe_bCreateDesktopShortcuts", strLclMsg);
                return false;
            }
        }
        /********************************************************************/
        // bCreateShortcut().
        // -----------------
        private bool bCreateShortcut(
            string strStctName, string strStctIconLocation, string strStctTargetPath, string strStctLocation)
        {
            // Writes one .lnk file named strStctName into the folder strStctLocation, pointing at
            // strStctTargetPath with the given icon location. An existing file of that name is
            // deleted first. Returns false on a null or empty argument, a missing folder, or a COM
            // error.
            try
            {
                // Local data.
                bool bOperationOK = true;
                string strStctPath;
                // Init.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "bCreateShortcut", strTrcOr);
                // Entry validation tests.
                bOperationOK = true;
                // A null or empty argument marks failure; the chain stops testing at the first one
                // found.
                if ((strStctName == null) || (strStctName.Length <= 0)) { bOperationOK = false; }
                else if ((strStctIconLocation == null) || (strStctIconLocation.Length <= 0)) { bOperationOK = false; }
                else if ((strStctTargetPath == null) || (strStctTargetPath.Length <= 0)) { bOperationOK = false; }
                else if ((strStctLocation == null) || (strStctLocation.Length <= 0)) { bOperationOK = false; }
                // Actions.
                strStctPath = strStctLocation;
                // Joined with a literal backslash rather than Path.Combine, so strStctName must be
                // a bare file name.
                string strTemp = strStctPath + @"\" + strStctName;
                if (!System.IO.Directory.Exists(strStctPath))
                {
                    bOperationOK = false;
                    strTrcOr = "Shortcut destination-location not exist..." + "\"" + strStctPath + "\"" + ".";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmArchive", "bCreateShortcut", strTrcOr);
                }
                // Deleting first means a rerun replaces a shortcut whose target or icon has
                // changed.
                if ((bOperationOK) && (System.IO.File.Exists(strTemp)))
                {
                    System.IO.File.Delete(strTemp);
                }
                if (bOperationOK)
                {
                    // WScript.Shell COM object; where COM is not there (off Windows), its shortcut
                    // writer in stubs/WshShell.
                    dynamic shell = c_bWin32 ? Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"))) : new IWshRuntimeLibrary.WshShell();
                    // Nested try blocks release the shortcut object before the shell object.
                    // FinalReleaseComObject runs only for actual COM objects, so the managed
                    // WshShell used off Windows is not passed to it.
                    try
                    {
                        dynamic shortcut = shell.CreateShortcut(strTemp);
                        try
                        {
                            // Save writes the .lnk file at the path given to CreateShortcut; an
                            // exception from any of these three calls makes the result false.
                            shortcut.TargetPath = strStctTargetPath;
                            shortcut.IconLocation = strStctIconLocation;
                            shortcut.Save();
                        }
                        catch (Exception exc)
                        {
                            bOperationOK = false;
                            strTrcOr = "Shortcut creation failure..." + exc.Message;
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "frmSafe", "bCreateShortcut", strTrcOr);
                        }
                        finally
                        {
                            if (System.Runtime.InteropServices.Marshal.IsComObject(shortcut)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(shortcut);
                        }
                    }
                    catch (Exception exc)
                    {
                        bOperationOK = false;
                        strTrcOr = "Shortcut shell creation failure..." + exc.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "bCreateShortcut", strTrcOr);
                    }
                    finally
                    {
                        if (System.Runtime.InteropServices.Marshal.IsComObject(shell)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(shell);
                    }
                }
                // Termination.
                //-------------
                strTrcOr = "End(" + bOperationOK.ToString() + ").";
                DebugView.Write(((bOperationOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None,
                    "frmSafe", "bCreateShortcut", strTrcOr);
                // Only the folder and COM steps decide the result; a deleted old shortcut is not
                // restored on failure.
                return bOperationOK;
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "bCreateShortcut", strLclMsg);
                return false;
            }
        }
        //-------------------
        //==================
        // Form events.
        // ------------
        /********************************************************************/
        // btnBack_Click().
        // ----------------
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Sets the Back exit code, shows a warning-coloured message with a warning sound, and
            // closes the form; what going back means is left to the caller.
            try
            {
                // Init procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnBack_Click", strTrcOr);
                // Action procedure.
                m_eFormExitCode = FormExitCodes.Back;
                GUI_SetUserMsg("פעולה בוטלה...", System.Drawing.Color.Black,
                    System.Drawing.Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);
                // Exit.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnBack_Click", strTrcOr);
                // Close follows the message and sound at once, with no pause like the one after a
                // successful activation.
                this.Close();
            }
            catch (Exception exc)
            {
                // If anything above throws, the exit code becomes Unknown and the form stays open.
                m_eFormExitCode = FormExitCodes.Unknown;
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnBack_Click", strLclMsg);
            }
        }
        /********************************************************************/
        // btnActivate_Click().
        // -------------------
        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Runs the whole install. It resets per-safe state, validates both roots, then
            // validates and stores each checked safe. Next it copies every enabled safe, creates
            // shortcuts for each, and finally updates INI files for each. bOperationOK gates every
            // block, so the first failure leaves later safes and later phases untouched, and its
            // message is the one shown.
            try
            {
                // Local data.
                bool bOperationOK;
                System.Drawing.Color eDlgBkColor;
                string strLocation, strUserName, strSafeName;
                string strGuiMsg, strExcMsg;
                System.Text.StringBuilder strbGuiMsg = new System.Text.StringBuilder();
                // Start procedure.
                // ----------------
                strExcMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "btnActivate_Click", strExcMsg);
                // The progress message is set before any work, but it is repainted only when the
                // UI thread is free again or at the refresh near the end.
                GUI_SetUserMsg("בוחר כספת...", System.Drawing.Color.Black,
                    System.Drawing.Color.LightSkyBlue);
                // Init local data.
                bOperationOK = true;
                strUserName = "";
                strSafeName = "";
                strGuiMsg = "...";
                eDlgBkColor = System.Drawing.Color.LightSkyBlue;
                // All five safes start disabled with result Skip. Only safes that pass the
                // validation below are re-enabled, so an unchecked safe, or one after a failing
                // safe, reports Skip.
                m_SafePL_bEnable = false;
                m_SafePL_strUserName = "";
                m_SafePL_strSafeName = "";
                m_SafePL_eActionDoneOK = CopyResultTypes.Skip;
                m_SafeMZ_bEnable = false;
                m_SafeMZ_strUserName = "";
                m_SafeMZ_strSafeName = "";
                m_SafeMZ_eActionDoneOK = CopyResultTypes.Skip;
                m_SafeLM_bEnable = false;
                m_SafeLM_strUserName = "";
                m_SafeLM_strSafeName = "";
                m_SafeLM_eActionDoneOK = CopyResultTypes.Skip;
                m_SafeBL_bEnable = false;
                m_SafeBL_strUserName = "";
                m_SafeBL_strSafeName = "";
                m_SafeBL_eActionDoneOK = CopyResultTypes.Skip;
                m_SafeDC_bEnable = false;
                m_SafeDC_strUserName = "";
                m_SafeDC_strSafeName = "";
                m_SafeDC_eActionDoneOK = CopyResultTypes.Skip;
                // Check settings.
                if (bOperationOK)
                {
                    // The typed text is validated, not the stored field, so a value set by the
                    // caller is replaced here.
                    strLocation = tbxLocationSrc.Text;
                    bOperationOK = bSetClassLocationProps_AllSafes_Src(strLocation);
                    if (!bOperationOK)
                    {
                        strGuiMsg = "ספריית מקור הכספות לא נמצאה...";
                        strExcMsg = "AllSafes(Src)-Directory Not Exist...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if (bOperationOK)
                {
                    strLocation = tbxLocationDst.Text;
                    // The group boxes follow the destination result only when the source passed; a
                    // bad source leaves them as they were.
                    bOperationOK = bSetClassLocationProps_AllSafes_Dst(strLocation);
                    if (bOperationOK)
                    {
                        gbxPoalim.Enabled = true;
                        gbxMizrahi.Enabled = true;
                        gbxLeumi.Enabled = true;
                        gbxBenleumi.Enabled = true;
                        gbxDiscount.Enabled = true;
                    }
                    else
                    {
                        gbxPoalim.Enabled = false;
                        gbxMizrahi.Enabled = false;
                        gbxLeumi.Enabled = false;
                        gbxBenleumi.Enabled = false;
                        gbxDiscount.Enabled = false;
                        strGuiMsg = "ספריית יעד הכספות לא נמצאה...";
                        strExcMsg = "AllSafes(Dst)-Directory Not Exist...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                } // ==> [bOperationOK == true]
                // A checked safe needs both trimmed names non-empty. Example: user "ops1" with
                // safe "  " fails here, and the MZ to DC safes are then neither validated nor
                // enabled.
                if ((bOperationOK) && (cbxPoalim_Enable.Checked))
                {
                    // Validate Poalim-Safe credentials.
                    strUserName = tbxPoalim_UserName.Text.Trim();
                    strSafeName = tbxPoalim_SafeName.Text.Trim();
                    // The empty-name test is the only validation of the credentials; they are not
                    // checked against anything else.
                    if ((strUserName == "") || (strSafeName == "")) { bOperationOK = false; }
                    if (bOperationOK)
                    {
                        m_SafePL_bEnable = true;
                        m_SafePL_strUserName = strUserName;
                        m_SafePL_strSafeName = strSafeName;
                        strExcMsg = "Safe Poalim OK [User=" + strUserName + "] , [Safe=" + strSafeName + "].";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                    else
                    {
                        strGuiMsg = "שגיאה בפרטי כספת פועלים...";
                        strExcMsg = "Safe Poalim Failure [User=" + strUserName + "] , [Safe=" + strSafeName + "]...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                // Same validation for the MZ safe, reached only if every earlier block passed.
                if ((bOperationOK) && (cbxMizrahi_Enable.Checked))
                {
                    // Validate MIzrahi-Safe credentials.
                    strUserName = tbxMizrahi_UserName.Text.Trim();
                    strSafeName = tbxMizrahi_SafeName.Text.Trim();
                    if ((strUserName == "") || (strSafeName == "")) { bOperationOK = false; }
                    if (bOperationOK)
                    {
                        m_SafeMZ_bEnable = true;
                        m_SafeMZ_strUserName = strUserName;
                        m_SafeMZ_strSafeName = strSafeName;
                        strExcMsg = "Safe Mizrahi OK [User=" + strUserName + "] , [Safe=" + strSafeName + "].";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                    else
                    {
                        strGuiMsg = "שגיאה בפרטי כספת מזרחי...";
                        strExcMsg = "Safe Mizrahi Failure [User=" + strUserName + "] , [Safe=" + strSafeName + "]...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                // Same validation for the LM safe.
                if ((bOperationOK) && (cbxLeumi_Enable.Checked))
                {
                    // Validate LEumi-Safe credentials.
                    strUserName = tbxLeumi_UserName.Text.Trim();
                    strSafeName = tbxLeumi_SafeName.Text.Trim();
                    if ((strUserName == "") || (strSafeName == "")) { bOperationOK = false; }
                    if (bOperationOK)
                    {
                        m_SafeLM_bEnable = true;
                        m_SafeLM_strUserName = strUserName;
                        m_SafeLM_strSafeName = strSafeName;
                        strExcMsg = "Safe Leumi OK [User=" + strUserName + "] , [Safe=" + strSafeName + "].";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                    else
                    {
                        strGuiMsg = "שגיאה בפרטי כספת לאומי...";
                        strExcMsg = "Safe Leumi Failure [User=" + strUserName + "] , [Safe=" + strSafeName + "]...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                // Same validation for the BL safe.
                if ((bOperationOK) && (cbxBenleumi_Enable.Checked))
                {
                    // Validate Benleumi-Safe credentials.
                    strUserName = tbxBenleumi_UserName.Text.Trim();
                    strSafeName = tbxBenleumi_SafeName.Text.Trim();
                    if ((strUserName == "") || (strSafeName == "")) { bOperationOK = false; }
                    if (bOperationOK)
                    {
                        m_SafeBL_bEnable = true;
                        m_SafeBL_strUserName = strUserName;
                        m_SafeBL_strSafeName = strSafeName;
                        strExcMsg = "Safe BenLeumi OK [User=" + strUserName + "] , [Safe=" + strSafeName + "].";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                    else
                    {
                        strGuiMsg = "שגיאה בפרטי כספת בינלאומי...";
                        strExcMsg = "Safe BenLeumi Failure [User=" + strUserName + "] , [Safe=" + strSafeName + "]...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                // Same validation for the DC safe, the last of the five.
                if ((bOperationOK) && (cbxDiscount_Enable.Checked))
                {
                    // Validate Discount-Safe credentials.
                    strUserName = tbxDiscount_UserName.Text.Trim();
                    strSafeName = tbxDiscount_SafeName.Text.Trim();
                    if ((strUserName == "") || (strSafeName == "")) { bOperationOK = false; }
                    if (bOperationOK)
                    {
                        m_SafeDC_bEnable = true;
                        m_SafeDC_strUserName = strUserName;
                        m_SafeDC_strSafeName = strSafeName;
                        strExcMsg = "Safe Discount OK [User=" + strUserName + "] , [Safe=" + strSafeName + "].";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                    else
                    {
                        strGuiMsg = "שגיאה בפרטי כספת דיסקונט...";
                        strExcMsg = "Safe Discount Failure [User=" + strUserName + "] , [Safe=" + strSafeName + "]...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                // Copy phase. Only an Error result stops the run; Skip, for an existing
                // destination safe folder, lets the shortcut and INI phases run on that existing
                // folder.
                if ((bOperationOK) && (m_SafePL_bEnable))
                {
                    // Copy Poalim-Safe related files.
                    strExcMsg = "Safe Copying (poalim)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    // Cleared here and again inside the callee; its text is read only when the
                    // call failed.
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    m_SafePL_eActionDoneOK = Safe_eCopyFiles(SafeTypes.Poalim, strbGuiMsg);
                    if (m_SafePL_eActionDoneOK == CopyResultTypes.Error)
                    {
                        // Stopping here leaves the safes copied earlier in place at the
                        // destination, with no shortcuts or INI updates yet.
                        bOperationOK = false;
                        strGuiMsg = "שגיאה בהעתקת כספת פועלים...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Copying Failure (Poalim)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                // MZ copy, reached only if the PL copy, when enabled, did not return Error.
                if ((bOperationOK) && (m_SafeMZ_bEnable))
                {
                    // Copy MIzrahi-Safe related files.
                    strExcMsg = "Safe Copying (mizrahi)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    m_SafeMZ_eActionDoneOK = Safe_eCopyFiles(SafeTypes.Mizrahi, strbGuiMsg);
                    if (m_SafeMZ_eActionDoneOK == CopyResultTypes.Error)
                    {
                        bOperationOK = false;
                        strGuiMsg = "שגיאה בהעתקת כספת מזרחי...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Copying Failure (Mizrahi)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeLM_bEnable))
                {
                    // Copy Leumi-Safe related files.
                    strExcMsg = "Safe Copying (leumi)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    m_SafeLM_eActionDoneOK = Safe_eCopyFiles(SafeTypes.Leumi, strbGuiMsg);
                    if (m_SafeLM_eActionDoneOK == CopyResultTypes.Error)
                    {
                        bOperationOK = false;
                        strGuiMsg = "שגיאה בהעתקת כספת לאומי...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Copying Failure (Leumi)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeBL_bEnable))
                {
                    // Copy Benleumi-Safe related files.
                    strExcMsg = "Safe Copying (benleumi)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    m_SafeBL_eActionDoneOK = Safe_eCopyFiles(SafeTypes.Benleumi, strbGuiMsg);
                    if (m_SafeBL_eActionDoneOK == CopyResultTypes.Error)
                    {
                        bOperationOK = false;
                        strGuiMsg = "שגיאה בהעתקת כספת בינלאומי...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Copying Failure (Benleumi)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeDC_bEnable))
                {
                    // Copy Discount-Safe related files.
                    strExcMsg = "Safe Copying (discount)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    m_SafeDC_eActionDoneOK = Safe_eCopyFiles(SafeTypes.Discount, strbGuiMsg);
                    if (m_SafeDC_eActionDoneOK == CopyResultTypes.Error)
                    {
                        bOperationOK = false;
                        strGuiMsg = "שגיאה בהעתקת כספת דיסקונט...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Copying Failure (Discount)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                // Shortcut phase, run for each enabled safe after all copies have finished. A
                // failure overwrites that safe's copy result with Error and stops the remaining
                // shortcuts and all INI updates.
                if ((bOperationOK) && (m_SafePL_bEnable))
                {
                    // Copy - Poalim-Safe Desktop-Files
                    strExcMsg = "Safe Desktop-Files Copying (poalim)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bCreateDesktopShortcuts(
                        SafeTypes.Poalim, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        m_SafePL_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה ביצירת קיצור דרך כספת פועלים ללוח העבודה...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Desktop-Files Creation Failure (Poalim)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeMZ_bEnable))
                {
                    // Copy - Mizrahi-Safe Desktop-Files
                    strExcMsg = "Safe Desktop-Files Copying (mizrahi)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bCreateDesktopShortcuts(
                        SafeTypes.Mizrahi, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        m_SafeMZ_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה ביצירת קיצור דרך כספת מזרחי ללוח העבודה...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Desktop-Files Creation Failure (Mizrahi)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeLM_bEnable))
                {
                    // Copy - Leumi-Safe Desktop-Files
                    strExcMsg = "Safe Desktop-Files Copying (leumi)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bCreateDesktopShortcuts(
                        SafeTypes.Leumi, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        m_SafeLM_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה ביצירת קיצור דרך כספת לאומי ללוח העבודה...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Desktop-Files Creation Failure (Leumi)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeBL_bEnable))
                {
                    // Copy - BenLeumi-Safe Desktop-Files
                    strExcMsg = "Safe Desktop-Files Copying (benleumi)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bCreateDesktopShortcuts(
                        SafeTypes.Benleumi, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        m_SafeBL_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה ביצירת קיצור דרך כספת בינלאומי ללוח העבודה...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Desktop-Files Creation Failure (BenLeumi)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeDC_bEnable))
                {
                    // Copy - Discount-Safe Desktop-Files
                    strExcMsg = "Safe Desktop-Files Copying (discount)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bCreateDesktopShortcuts(
                        SafeTypes.Discount, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        m_SafeDC_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה ביצירת קיצור דרך כספת דיסקונט ללוח העבודה...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Desktop-Files Creation Failure (Discount)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                // INI phase, the last one. It passes the names stored during validation, not the
                // current text box contents.
                if ((bOperationOK) && (m_SafePL_bEnable))
                {
                    // Update - Poalim-Safe INI-Files
                    strExcMsg = "Safe Ini-Files Update (poalim)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bUpdateIni(
                        SafeTypes.Poalim, m_SafePL_strUserName, m_SafePL_strSafeName, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        // A failed INI update marks only this safe as Error; the safes already
                        // updated keep their results.
                        m_SafePL_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה בעדכון קובץ תצורה לכספת פועלים...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Ini-Files Updating Failure (Poalim)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeMZ_bEnable))
                {
                    // Update - Mizrahi-Safe INI-Files
                    strExcMsg = "Safe Ini-Files Update (mizrahi)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bUpdateIni(
                        SafeTypes.Mizrahi, m_SafeMZ_strUserName, m_SafeMZ_strSafeName, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        m_SafeMZ_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה בעדכון קובץ תצורה לכספת מזרחי...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Ini-Files Updating Failure (Mizrahi)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeLM_bEnable))
                {
                    // Update - Leumi-Safe INI-Files
                    strExcMsg = "Safe Ini-Files Update (leumi)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bUpdateIni(
                        SafeTypes.Leumi, m_SafeLM_strUserName, m_SafeLM_strSafeName, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        m_SafeLM_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה בעדכון קובץ תצורה לכספת לאומי...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Ini-Files Updating Failure (Leumi)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeBL_bEnable))
                {
                    // Update - BenLeumi-Safe INI-Files
                    strExcMsg = "Safe Ini-Files Update (benleumi)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bUpdateIni(
                        SafeTypes.Benleumi, m_SafeBL_strUserName, m_SafeBL_strSafeName, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        m_SafeBL_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה בעדכון קובץ תצורה לכספת בינלאומי...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Ini-Files Updating Failure (Benleumi)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                if ((bOperationOK) && (m_SafeDC_bEnable))
                {
                    // Update - Discount-Safe INI-Files
                    strExcMsg = "Safe Ini-Files Update (Discount)...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    strbGuiMsg.Remove(0, strbGuiMsg.Length);
                    bOperationOK = Safe_bUpdateIni(
                        SafeTypes.Discount, m_SafeDC_strUserName, m_SafeDC_strSafeName, strbGuiMsg);
                    if (!bOperationOK)
                    {
                        m_SafeDC_eActionDoneOK = CopyResultTypes.Error;
                        strGuiMsg = "שגיאה בעדכון קובץ תצורה לכספת דיסקונט...\n\n" + strbGuiMsg.ToString();
                        strExcMsg = "Safe Ini-Files Updating Failure (Discount)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnActivate_Click", strExcMsg);
                    }
                }
                // The message counts checked boxes, not safes that were copied. Example: two boxes
                // checked, one Skip and one OK, gives the default-case text. No box checked still
                // counts as success and gives the case 0 text.
                if (bOperationOK)
                {
                    int nNumEnabledSafes = 0;
                    if (cbxPoalim_Enable.Checked) { nNumEnabledSafes++; }
                    if (cbxMizrahi_Enable.Checked) { nNumEnabledSafes++; }
                    if (cbxLeumi_Enable.Checked) { nNumEnabledSafes++; }
                    if (cbxBenleumi_Enable.Checked) { nNumEnabledSafes++; }
                    if (cbxDiscount_Enable.Checked) { nNumEnabledSafes++; }
                    switch (nNumEnabledSafes)
                    {
                        case 0:
                            strGuiMsg = "אין כספות להעתקה...";
                            break;
                        case 1:
                            strGuiMsg = "כספת הועתקה בהצלחה.";
                            break;
                        default:
                            strGuiMsg = "כספות הועתקו בהצלחה.";
                            break;
                    }
                    // Sea green for success, salmon otherwise; the message is whichever strGuiMsg
                    // was set last.
                    eDlgBkColor = System.Drawing.Color.LightSeaGreen;
                }
                else
                {
                    eDlgBkColor = System.Drawing.Color.LightSalmon;
                }
                GUI_SetUserMsg(strGuiMsg, System.Drawing.Color.Black, eDlgBkColor);
                if (bOperationOK) { Sounds.bSound(Sounds.SoundTypes.Success); }
                else { Sounds.bSound(Sounds.SoundTypes.Warning); }
                // End procedure.
                // --------------
                if (bOperationOK == true)
                {
                    strExcMsg = "End(OK).";
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                    // Only the fully successful path sets Accept and bActionDoneOK. On failure the
                    // exit code keeps its previous value and the form stays open for another try.
                    m_eFormExitCode = FormExitCodes.Accept;
                    m_bActionDoneOK = true;
                }
                else
                {
                    strExcMsg = "End(ERROR)...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "frmSafe", "btnActivate_Click", strExcMsg);
                }
                if (bOperationOK)
                {
                    // Refresh paints the message before the blocking one-second Sleep, so the user
                    // sees the result before Close.
                    lblMsg.Refresh();
                    System.Threading.Thread.Sleep((int)c_gui_dwOKDelayMs);
                    Close();
                }
            }
            catch (Exception exc)
            {
                // An unexpected exception resets the exit code to Unknown and keeps the form open
                // with a generic message. Steps already done, such as copied folders, are not
                // undone.
                m_eFormExitCode = FormExitCodes.Unknown;
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnActivate_Click", strLclMsg);
                GUI_SetUserMsg("טעות כללית...", System.Drawing.Color.Black, System.Drawing.Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);
            }
        }
        /********************************************************************/
        // btnSkip_Click().
        // ----------------
        private void btnSkip_Click(object sender, EventArgs e)
        {
            // Same pattern as the back button, with the Skip exit code.
            try
            {
                // Init procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnSkip_Click", strTrcOr);
                // Action procedure.
                m_eFormExitCode = FormExitCodes.Skip;
                GUI_SetUserMsg("הפעולה בוטלה...", System.Drawing.Color.Black,
                    System.Drawing.Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);
                // Exit.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnSkip_Click", strTrcOr);
                this.Close();
            }
            catch (Exception exc)
            {
                m_eFormExitCode = FormExitCodes.Unknown;
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnSkip_Click", strLclMsg);
            }
        }
        /********************************************************************/
        // btnCancel_Click().
        // -------------------
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Sets the Abort exit code. InitializeComponent makes this the form's CancelButton and
            // gives it DialogResult.Cancel. Pressing Esc therefore runs this handler too, and a
            // modally shown form closes from the button's DialogResult even if Close is not
            // reached.
            try
            {
                // Init procedure.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnCancel_Click", strTrcOr);
                // Action procedure.
                m_eFormExitCode = FormExitCodes.Abort;
                GUI_SetUserMsg("הפעולה בוטלה...", System.Drawing.Color.Black,
                    System.Drawing.Color.LightSalmon);
                Sounds.bSound(Sounds.SoundTypes.Warning);
                // Exit.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnCancel_Click", strTrcOr);
                this.Close();
            }
            catch (Exception exc)
            {
                // Any exception resets the exit code to Unknown; the message and sound may not
                // have happened.
                m_eFormExitCode = FormExitCodes.Unknown;
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "btnCancel_Click", strLclMsg);
            }
        }
        /********************************************************************/
        // frmSafe_Load().
        // --------------
        private void frmSafe_Load(object sender, EventArgs e)
        {
            // Runs when the form is first shown, after the caller has had a chance to set the
            // public properties.
            try
            {
                // General processe start.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmSafe",
                    "frmVAPI_Load", strTrcOr);
                // false keeps the paths, names and flags the caller set after construction.
                InitVars(false);
                // Turning TopMost on and then off, with short pauses and repaints, brings the
                // dialog in front of other windows without leaving it always on top.
                TopMost = true;
                System.Threading.Thread.Sleep(100);
                Refresh();
                TopMost = false;
                System.Threading.Thread.Sleep(100);
                Refresh();
                // InitDlgView must run before SetDlgView, which reads the check boxes and text
                // boxes it fills.
                InitDlgView();
                SetDlgView();
                // General processe termination.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmSafe",
                    "frmVAPI_Load", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "frmVAPI_Load", strLclMsg);
            }
        }
        /********************************************************************/
        // cbxPoalim_Enable_CheckedChanged().
        // ------------------------------------
        private void cbxPoalim_Enable_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // General processe start.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxPoalim_Enable_CheckedChanged", strTrcOr);
                // Each enable check box handler only calls SetDlgView. Toggling any safe
                // re-evaluates all five groups and may move focus to another safe's blank field.
                SetDlgView();
                // General processe termination.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxPoalim_Enable_CheckedChanged", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxPoalim_Enable_CheckedChanged", strLclMsg);
            }
        }
        /********************************************************************/
        // cbxMizrahi_Enable_CheckedChanged().
        // -------------------------------------
        private void cbxMizrahi_Enable_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // General processe start.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxMizrahi_Enable_CheckedChanged", strTrcOr);
                // Same single call for the MZ check box.
                SetDlgView();
                // General processe termination.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxMizrahi_Enable_CheckedChanged", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxMizrahi_Enable_CheckedChanged", strLclMsg);
            }
        }
        /********************************************************************/
        // cbxLeumi_Enable_CheckedChanged().
        // ------------------------------
        private void cbxLeumi_Enable_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // General processe start.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxLeumi_Enable_CheckedChanged", strTrcOr);
                // Same single call for the LM check box.
                SetDlgView();
                // General processe termination.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxLeumi_Enable_CheckedChanged", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxLeumi_Enable_CheckedChanged", strLclMsg);
            }
        }
        /********************************************************************/
        // cbxBenleumi_Enable_CheckedChanged().
        // -------------------
        private void cbxBenleumi_Enable_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // General processe start.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxBenleumi_Enable_CheckedChanged", strTrcOr);
                // Same single call for the BL check box.
                SetDlgView();
                // General processe termination.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxBenleumi_Enable_CheckedChanged", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxBenleumi_Enable_CheckedChanged", strLclMsg);
            }
        }
        /********************************************************************/
        // cbxDiscount_Enable_CheckedChanged().
        // -------------------
        private void cbxDiscount_Enable_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // General processe start.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxDiscount_Enable_CheckedChanged", strTrcOr);
                // Same single call for the DC check box.
                SetDlgView();
                // General processe termination.
                strTrcOr = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxDiscount_Enable_CheckedChanged", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmSafe",
                    "cbxDiscount_Enable_CheckedChanged", strLclMsg);
            }
        }
        /********************************************************************/
        // btnLocationSrc_Click().
        // -------------------------
        private void btnLocationSrc_Click(object sender, EventArgs e)
        {
            // Lets the user pick the source root through an OpenFileDialog. The dialog starts in
            // the folder taken from the text box, and the folder of whatever path is accepted
            // becomes the new root. The choice is validated at once, and the safe groups are
            // enabled or disabled from this result alone.
            try
            {
                // Local data.
                bool bOperationOK = true;
                bool bAllSafes_Src_Exist = true;
                char cLast;
                string strLocation, strInitFile, strInitFolder, strGuiMsg;
                System.IO.FileInfo oFileInfo;
                System.Drawing.Color eGuiBkColor;
                // A file dialog is used to choose a folder; only the directory part of the
                // accepted path is kept.
                System.Windows.Forms.OpenFileDialog dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
                // Init.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "btnLocationSrc_Click", strTrcOr);
                // Initializations.
                bOperationOK = true;
                // "---" serves both as the default file name shown in the dialog and, later, as
                // the holder for the status text.
                strGuiMsg = "---";
                strInitFile = strGuiMsg;
                // The initial folder falls back to the destination root constant, not the source
                // constant.
                strInitFolder = c_safe_strRootPath_Dst;
                eGuiBkColor = System.Drawing.Color.LightSkyBlue;
                // Popup common open file dialog.
                strLocation = tbxLocationSrc.Text;
                strTrcOr = "Last-Dir Used was " + "\"" + tbxLocationSrc.Text + "\"" + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "btnLocationSrc_Click", strTrcOr);
                // Extract initial dir.
                if (!string.IsNullOrWhiteSpace(strLocation))
                {
                    try
                    {
                        // A path with no extension and no trailing separator gets one, so FileInfo
                        // treats it as a folder. Example: "D:\Pkg" becomes "D:\Pkg\", whose Name
                        // is empty and whose DirectoryName is "D:\Pkg", so the dialog opens there
                        // with the "---" name.
                        strLocation = strLocation.Trim();
                        cLast = strLocation.Last();
                        if (!System.IO.Path.HasExtension(strLocation) &&
                            cLast != System.IO.Path.DirectorySeparatorChar &&
                            cLast != System.IO.Path.AltDirectorySeparatorChar)
                        {
                            strLocation += System.IO.Path.DirectorySeparatorChar;
                        }
                        oFileInfo = new System.IO.FileInfo(strLocation);
                        // Helper filename to show.
                        strLocation = oFileInfo.Name;
                        // A file name is suggested only for an existing file. Example: an existing
                        // "D:\Pkg\a.txt" gives "a.txt"; otherwise "---" is used.
                        strInitFile = ((!string.IsNullOrWhiteSpace(strLocation) && oFileInfo.Exists) ? strLocation.Trim() : strGuiMsg);
                        // Helper foldername to show.
                        strLocation = oFileInfo.DirectoryName;
                        // Falls back to c_safe_strRootPath_Dst when the parent folder is blank or
                        // missing.
                        strInitFolder = ((!string.IsNullOrWhiteSpace(strLocation)) && (oFileInfo.Directory.Exists) ? strLocation.Trim() : c_safe_strRootPath_Dst);
                        strTrcOr = "Initial Dir - " + "\"" + strInitFolder + "\"" +
                            " , " +
                            "Initial File - " + "\"" + strInitFile + "\"" + ".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnLocationSrc_Click", strTrcOr);
                    }
                    catch (Exception exc)
                    {
                        strInitFile = strGuiMsg;
                        strInitFolder = c_safe_strRootPath_Dst;
                        strTrcOr = "Failure getting initial Dir & Filename..." +
                            exc.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnLocationSrc_Click", strTrcOr);
                    }
                }
                // A folder of "." is turned into the process's current directory before it is
                // given to the dialog.
                if (strInitFolder == ".")
                {
                    try { strInitFolder = System.IO.Directory.GetCurrentDirectory(); }
                    catch { strInitFolder = "."; }
                }
                strTrcOr = "DialogBox Initial Dir - " + "\"" + strInitFolder + "\"" + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "btnLocationSrc_Click", strTrcOr);
                // Show dialog box.
                dlgOpenFile.InitialDirectory = strInitFolder;
                // CheckFileExists is false, so the user can accept the shown "---" name inside the
                // wanted folder; only that folder is kept below.
                dlgOpenFile.FileName = strInitFile;
                dlgOpenFile.CheckFileExists = false;
                dlgOpenFile.CheckPathExists = true;
                dlgOpenFile.Title = "אנא בחר\\י את תיקיית מקור הכספות...";
                // Cancelling the dialog changes nothing, and the method still ends with
                // bOperationOK true.
                if (dlgOpenFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Folder was selected, proceed with validation.
                    strLocation = dlgOpenFile.FileName;
                    if (!string.IsNullOrWhiteSpace(strLocation))
                    {
                        strLocation = strLocation.Trim();
                        try
                        {
                            // Example: accepting "D:\Pkg\---" gives DirectoryName "D:\Pkg", stored
                            // with a trailing separator as "D:\Pkg\". If DirectoryName comes back
                            // blank, the constant root is used; an exception empties the path.
                            oFileInfo = new System.IO.FileInfo(strLocation);
                            strLocation = oFileInfo.DirectoryName;
                            if(!string.IsNullOrWhiteSpace(strLocation))
                            {
                                if (!strLocation.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) &&
                                    !strLocation.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
                                {
                                    strLocation += System.IO.Path.DirectorySeparatorChar;
                                }
                            }
                            else { strLocation = c_safe_strRootPath_Dst; }
                        }
                        catch { strLocation = ""; }
                    }
                    else { strLocation = ""; }
                    // The text box shows the derived folder even if validation fails, so the user
                    // can see and edit what was rejected.
                    tbxLocationSrc.Text = strLocation;
                    // Validate selection location.
                    bOperationOK = bSetClassLocationProps_AllSafes_Src(strLocation);
                    bAllSafes_Src_Exist = ((bOperationOK) ? true : false);
                    gbxPoalim.Enabled = bAllSafes_Src_Exist;
                    gbxMizrahi.Enabled = bAllSafes_Src_Exist;
                    gbxLeumi.Enabled = bAllSafes_Src_Exist;
                    gbxBenleumi.Enabled = bAllSafes_Src_Exist;
                    gbxDiscount.Enabled = bAllSafes_Src_Exist;
                    // On success the status line shows the stored path, which is the derived
                    // folder with its trailing separator.
                    strGuiMsg = ((bOperationOK) ?
                        m_AllSafes_strFolderPath_Src :
                        "נבחר מיקום מקור כספות שגוי...");
                    eGuiBkColor =
                        ((bOperationOK) ? System.Drawing.Color.LightSkyBlue : System.Drawing.Color.LightSalmon);
                    GUI_SetUserMsg(strGuiMsg, System.Drawing.Color.Black, eGuiBkColor);
                    strTrcOr = "AllSafes Setup-Folder " +
                        ((bOperationOK) ? "Selected - " : "Selection Failure...") +
                        "\"" + m_AllSafes_strFolderPath_Src + "\"" + ".";
                    DebugView.Write(
                        ((bOperationOK) ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning),
                        DebugView.MsgSubTypes.None, "frmSafe", "btnLocationSrc_Click", strTrcOr);
                } // ==> [Folder was selected, proceed with validation].
                // Termination.
                //-------------
                strTrcOr = "End(" + ((bOperationOK) ? "OK)." : "Error)...");
                DebugView.Write(((bOperationOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning),
                    DebugView.MsgSubTypes.None, "frmSafe", "btnLocationSrc_Click", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "btnLocationSrc_Click", strLclMsg);
            }
        }
        /********************************************************************/
        // btnLocationDst_Click().
        // -------------------------
        private void btnLocationDst_Click(object sender, EventArgs e)
        {
            // Mirror of btnLocationSrc_Click for the destination root, validated with
            // bSetClassLocationProps_AllSafes_Dst. Here too the groups follow only the destination
            // result.
            try
            {
                // Local data.
                bool bOperationOK = true;
                bool bAllSafes_Src_Exist = true;
                char cLast;
                string strLocation, strInitFile, strInitFolder, strGuiMsg;
                System.IO.FileInfo oFileInfo;
                System.Drawing.Color eGuiBkColor;
                System.Windows.Forms.OpenFileDialog dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
                // Init.
                string strTrcOr = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "btnLocationDst_Click", strTrcOr);
                // Initializations.
                bOperationOK = true;
                strGuiMsg = "---";
                strInitFile = strGuiMsg;
                strInitFolder = c_safe_strRootPath_Dst;
                eGuiBkColor = System.Drawing.Color.LightSkyBlue;
                // Popup common open file dialog.
                strLocation = tbxLocationDst.Text;
                strTrcOr = "Last-Dir Used was " + "\"" + tbxLocationDst.Text + "\"" + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "btnLocationDst_Click", strTrcOr);
                // Extract initial dir.
                if (!string.IsNullOrWhiteSpace(strLocation))
                {
                    try
                    {
                        // The same separator rule as the source handler: "E:\Out" becomes
                        // "E:\Out\" so its DirectoryName is "E:\Out".
                        strLocation = strLocation.Trim();
                        cLast = strLocation.Last();
                        if (!System.IO.Path.HasExtension(strLocation) &&
                            cLast != System.IO.Path.DirectorySeparatorChar &&
                            cLast != System.IO.Path.AltDirectorySeparatorChar)
                        {
                            strLocation += System.IO.Path.DirectorySeparatorChar;
                        }
                        oFileInfo = new System.IO.FileInfo(strLocation);
                        // Helper filename to show.
                        strLocation = oFileInfo.Name;
                        strInitFile = ((!string.IsNullOrWhiteSpace(strLocation) && oFileInfo.Exists) ? strLocation.Trim() : strGuiMsg);
                        // Helper foldername to show.
                        strLocation = oFileInfo.DirectoryName;
                        // Falls back to c_safe_strRootPath_Dst when the parent folder is blank or
                        // missing.
                        strInitFolder = ((!string.IsNullOrWhiteSpace(strLocation)) && (oFileInfo.Directory.Exists) ? strLocation.Trim() : c_safe_strRootPath_Dst);
                        strTrcOr = "Initial Dir - " + "\"" + strInitFolder + "\"" +
                            " , " +
                            "Initial File - " + "\"" + strInitFile + "\"" + ".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnLocationDst_Click", strTrcOr);
                    }
                    catch (Exception exc)
                    {
                        strInitFile = strGuiMsg;
                        strInitFolder = c_safe_strRootPath_Dst;
                        strTrcOr = "Failure getting initial Dir & Filename..." +
                            exc.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "frmSafe", "btnLocationDst_Click", strTrcOr);
                    }
                }
                // A folder of "." is turned into the process's current directory, as in the source
                // handler.
                if (strInitFolder == ".")
                {
                    try { strInitFolder = System.IO.Directory.GetCurrentDirectory(); }
                    catch { strInitFolder = "."; }
                }
                strTrcOr = "DialogBox Initial Dir - " + "\"" + strInitFolder + "\"" + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "frmSafe", "btnLocationDst_Click", strTrcOr);
                // Show dialog box.
                dlgOpenFile.InitialDirectory = strInitFolder;
                dlgOpenFile.FileName = strInitFile;
                dlgOpenFile.CheckFileExists = false;
                dlgOpenFile.CheckPathExists = true;
                dlgOpenFile.Title = "אנא בחר\\י את תיקיית היעד לכספות...";
                // Cancelling leaves the destination text box and field unchanged.
                if (dlgOpenFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Folder was selected, proceed with validation.
                    strLocation = dlgOpenFile.FileName;
                    if (!string.IsNullOrWhiteSpace(strLocation))
                    {
                        strLocation = strLocation.Trim();
                        try
                        {
                            oFileInfo = new System.IO.FileInfo(strLocation);
                            // Example: accepting "E:\Out\---" gives "E:\Out", stored as "E:\Out\".
                            strLocation = oFileInfo.DirectoryName;
                            if(!string.IsNullOrWhiteSpace(strLocation))
                            {
                                if (!strLocation.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) &&
                                    !strLocation.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
                                {
                                    strLocation += System.IO.Path.DirectorySeparatorChar;
                                }
                            }
                            else { strLocation = c_safe_strRootPath_Dst; }
                        }
                        catch { strLocation = ""; }
                    }
                    else { strLocation = ""; }
                    // The text box is updated before validation, so a rejected folder stays
                    // visible for correction.
                    tbxLocationDst.Text = strLocation;
                    // Validate selection location.
                    bOperationOK = bSetClassLocationProps_AllSafes_Dst(strLocation);
                    bAllSafes_Src_Exist = ((bOperationOK) ? true : false);
                    gbxPoalim.Enabled = bAllSafes_Src_Exist;
                    gbxMizrahi.Enabled = bAllSafes_Src_Exist;
                    gbxLeumi.Enabled = bAllSafes_Src_Exist;
                    gbxBenleumi.Enabled = bAllSafes_Src_Exist;
                    gbxDiscount.Enabled = bAllSafes_Src_Exist;
                    // On success the status line shows the stored destination path.
                    strGuiMsg = ((bOperationOK) ?
                        m_AllSafes_strFolderPath_Dst :
                        "נבחר מיקום מקור כספות שגוי...");
                    eGuiBkColor =
                        ((bOperationOK) ? System.Drawing.Color.LightSkyBlue : System.Drawing.Color.LightSalmon);
                    GUI_SetUserMsg(strGuiMsg, System.Drawing.Color.Black, eGuiBkColor);
                    strTrcOr = "AllSafes Setup-Folder " +
                        ((bOperationOK) ? "Selected - " : "Selection Failure...") +
                        "\"" + m_AllSafes_strFolderPath_Dst + "\"" + ".";
                    DebugView.Write(
                        ((bOperationOK) ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning),
                        DebugView.MsgSubTypes.None, "frmSafe", "btnLocationDst_Click", strTrcOr);
                } // ==> [Folder was selected, proceed with validation].
                // Termination.
                //-------------
                strTrcOr = "End(" + ((bOperationOK) ? "OK)." : "Error)...");
                DebugView.Write(((bOperationOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning),
                    DebugView.MsgSubTypes.None, "frmSafe", "btnLocationDst_Click", strTrcOr);
            }
            catch (Exception exc)
            {
                string strLclMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "frmSafe", "btnLocationDst_Click", strLclMsg);
            }
        }
        //-------------------
        //==================
        // Form layout.
        // ------------
        /********************************************************************/
        // Dispose().
        // ----------
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container when disposing managed resources, then lets the base
            // Form dispose its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /********************************************************************/
        // InitializeComponent().
        // ----------------------
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSafe));
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.gbxPoalim = new System.Windows.Forms.GroupBox();
            this.tbxPoalim_SafeName = new System.Windows.Forms.TextBox();
            this.tbxPoalim_UserName = new System.Windows.Forms.TextBox();
            this.lblPoalim_UserName = new System.Windows.Forms.Label();
            this.lblPoalim_SafeName = new System.Windows.Forms.Label();
            this.cbxPoalim_Enable = new System.Windows.Forms.CheckBox();
            this.gbxLeumi = new System.Windows.Forms.GroupBox();
            this.tbxLeumi_SafeName = new System.Windows.Forms.TextBox();
            this.tbxLeumi_UserName = new System.Windows.Forms.TextBox();
            this.lblLeumi_UserName = new System.Windows.Forms.Label();
            this.lblLeumi_SafeName = new System.Windows.Forms.Label();
            this.cbxLeumi_Enable = new System.Windows.Forms.CheckBox();
            this.gbxMizrahi = new System.Windows.Forms.GroupBox();
            this.tbxMizrahi_SafeName = new System.Windows.Forms.TextBox();
            this.tbxMizrahi_UserName = new System.Windows.Forms.TextBox();
            this.lblMizrahi_UserName = new System.Windows.Forms.Label();
            this.lblMizrahi_SafeName = new System.Windows.Forms.Label();
            this.cbxMizrahi_Enable = new System.Windows.Forms.CheckBox();
            this.gbxBenleumi = new System.Windows.Forms.GroupBox();
            this.tbxBenleumi_SafeName = new System.Windows.Forms.TextBox();
            this.tbxBenleumi_UserName = new System.Windows.Forms.TextBox();
            this.lblBenleumi_UserName = new System.Windows.Forms.Label();
            this.lblBenleumi_SafeName = new System.Windows.Forms.Label();
            this.cbxBenleumi_Enable = new System.Windows.Forms.CheckBox();
            this.tbxLocationSrc = new System.Windows.Forms.TextBox();
            this.btnLocationSrc = new System.Windows.Forms.Button();
            this.tbxLocationDst = new System.Windows.Forms.TextBox();
            this.btnLocationDst = new System.Windows.Forms.Button();
            this.gbxDiscount = new System.Windows.Forms.GroupBox();
            this.tbxDiscount_SafeName = new System.Windows.Forms.TextBox();
            this.tbxDiscount_UserName = new System.Windows.Forms.TextBox();
            this.lblDiscount_UserName = new System.Windows.Forms.Label();
            this.lblDiscount_SafeName = new System.Windows.Forms.Label();
            this.cbxDiscount_Enable = new System.Windows.Forms.CheckBox();
            this.gbxPoalim.SuspendLayout();
            this.gbxLeumi.SuspendLayout();
            this.gbxMizrahi.SuspendLayout();
            this.gbxBenleumi.SuspendLayout();
            this.gbxDiscount.SuspendLayout();
            this.SuspendLayout();
            // lblMsg
            this.lblMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMsg.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblMsg.Location = new System.Drawing.Point(0, 336);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(584, 122);
            this.lblMsg.TabIndex = 23;
            this.lblMsg.Text = "אנא בחר\\י כספות להתקנה...";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // btnCancel
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnCancel.Location = new System.Drawing.Point(462, 461);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 40);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "יציאה";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // btnSkip
            this.btnSkip.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnSkip.Location = new System.Drawing.Point(308, 461);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(120, 40);
            this.btnSkip.TabIndex = 6;
            this.btnSkip.Text = "דילוג";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // btnActivate
            this.btnActivate.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnActivate.Location = new System.Drawing.Point(154, 461);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(120, 40);
            this.btnActivate.TabIndex = 5;
            this.btnActivate.Text = "ביצוע";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // btnBack
            this.btnBack.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnBack.Location = new System.Drawing.Point(0, 461);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(120, 40);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "הקודם";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // gbxPoalim
            this.gbxPoalim.BackColor = System.Drawing.SystemColors.Control;
            this.gbxPoalim.Controls.Add(this.tbxPoalim_SafeName);
            this.gbxPoalim.Controls.Add(this.tbxPoalim_UserName);
            this.gbxPoalim.Controls.Add(this.lblPoalim_UserName);
            this.gbxPoalim.Controls.Add(this.lblPoalim_SafeName);
            this.gbxPoalim.Controls.Add(this.cbxPoalim_Enable);
            this.gbxPoalim.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.gbxPoalim.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gbxPoalim.Location = new System.Drawing.Point(12, 57);
            this.gbxPoalim.Name = "gbxPoalim";
            this.gbxPoalim.Size = new System.Drawing.Size(274, 90);
            this.gbxPoalim.TabIndex = 0;
            this.gbxPoalim.TabStop = false;
            this.gbxPoalim.Text = "בנק פועלים";
            // tbxPoalim_SafeName
            this.tbxPoalim_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxPoalim_SafeName.Location = new System.Drawing.Point(15, 58);
            this.tbxPoalim_SafeName.Name = "tbxPoalim_SafeName";
            this.tbxPoalim_SafeName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxPoalim_SafeName.Size = new System.Drawing.Size(165, 20);
            this.tbxPoalim_SafeName.TabIndex = 2;
            this.tbxPoalim_SafeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // tbxPoalim_UserName
            this.tbxPoalim_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxPoalim_UserName.Location = new System.Drawing.Point(15, 38);
            this.tbxPoalim_UserName.Name = "tbxPoalim_UserName";
            this.tbxPoalim_UserName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxPoalim_UserName.Size = new System.Drawing.Size(165, 20);
            this.tbxPoalim_UserName.TabIndex = 1;
            this.tbxPoalim_UserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // lblPoalim_UserName
            this.lblPoalim_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblPoalim_UserName.Location = new System.Drawing.Point(186, 38);
            this.lblPoalim_UserName.Name = "lblPoalim_UserName";
            this.lblPoalim_UserName.Size = new System.Drawing.Size(79, 20);
            this.lblPoalim_UserName.TabIndex = 4;
            this.lblPoalim_UserName.Text = "שם משתמש:";
            this.lblPoalim_UserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblPoalim_SafeName
            this.lblPoalim_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblPoalim_SafeName.Location = new System.Drawing.Point(186, 58);
            this.lblPoalim_SafeName.Name = "lblPoalim_SafeName";
            this.lblPoalim_SafeName.Size = new System.Drawing.Size(79, 20);
            this.lblPoalim_SafeName.TabIndex = 6;
            this.lblPoalim_SafeName.Text = "שם כספת:";
            this.lblPoalim_SafeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxPoalim_Enable
            this.cbxPoalim_Enable.AutoSize = true;
            this.cbxPoalim_Enable.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.cbxPoalim_Enable.Location = new System.Drawing.Point(185, 17);
            this.cbxPoalim_Enable.Name = "cbxPoalim_Enable";
            this.cbxPoalim_Enable.Size = new System.Drawing.Size(77, 18);
            this.cbxPoalim_Enable.TabIndex = 0;
            this.cbxPoalim_Enable.Text = "התקן כספת";
            this.cbxPoalim_Enable.UseVisualStyleBackColor = true;
            this.cbxPoalim_Enable.CheckedChanged += new System.EventHandler(this.cbxPoalim_Enable_CheckedChanged);
            // gbxLeumi
            this.gbxLeumi.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbxLeumi.Controls.Add(this.tbxLeumi_SafeName);
            this.gbxLeumi.Controls.Add(this.tbxLeumi_UserName);
            this.gbxLeumi.Controls.Add(this.lblLeumi_UserName);
            this.gbxLeumi.Controls.Add(this.lblLeumi_SafeName);
            this.gbxLeumi.Controls.Add(this.cbxLeumi_Enable);
            this.gbxLeumi.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.gbxLeumi.Location = new System.Drawing.Point(12, 153);
            this.gbxLeumi.Name = "gbxLeumi";
            this.gbxLeumi.Size = new System.Drawing.Size(274, 90);
            this.gbxLeumi.TabIndex = 2;
            this.gbxLeumi.TabStop = false;
            this.gbxLeumi.Text = "בנק לאומי";
            // tbxLeumi_SafeName
            this.tbxLeumi_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxLeumi_SafeName.Location = new System.Drawing.Point(15, 58);
            this.tbxLeumi_SafeName.Name = "tbxLeumi_SafeName";
            this.tbxLeumi_SafeName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxLeumi_SafeName.Size = new System.Drawing.Size(165, 20);
            this.tbxLeumi_SafeName.TabIndex = 2;
            this.tbxLeumi_SafeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // tbxLeumi_UserName
            this.tbxLeumi_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxLeumi_UserName.Location = new System.Drawing.Point(15, 38);
            this.tbxLeumi_UserName.Name = "tbxLeumi_UserName";
            this.tbxLeumi_UserName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxLeumi_UserName.Size = new System.Drawing.Size(165, 20);
            this.tbxLeumi_UserName.TabIndex = 1;
            this.tbxLeumi_UserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // lblLeumi_UserName
            this.lblLeumi_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblLeumi_UserName.Location = new System.Drawing.Point(186, 38);
            this.lblLeumi_UserName.Name = "lblLeumi_UserName";
            this.lblLeumi_UserName.Size = new System.Drawing.Size(79, 20);
            this.lblLeumi_UserName.TabIndex = 4;
            this.lblLeumi_UserName.Text = "שם משתמש:";
            this.lblLeumi_UserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblLeumi_SafeName
            this.lblLeumi_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblLeumi_SafeName.Location = new System.Drawing.Point(186, 58);
            this.lblLeumi_SafeName.Name = "lblLeumi_SafeName";
            this.lblLeumi_SafeName.Size = new System.Drawing.Size(79, 20);
            this.lblLeumi_SafeName.TabIndex = 6;
            this.lblLeumi_SafeName.Text = "שם כספת:";
            this.lblLeumi_SafeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxLeumi_Enable
            this.cbxLeumi_Enable.AutoSize = true;
            this.cbxLeumi_Enable.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.cbxLeumi_Enable.Location = new System.Drawing.Point(185, 17);
            this.cbxLeumi_Enable.Name = "cbxLeumi_Enable";
            this.cbxLeumi_Enable.Size = new System.Drawing.Size(77, 18);
            this.cbxLeumi_Enable.TabIndex = 0;
            this.cbxLeumi_Enable.Text = "התקן כספת";
            this.cbxLeumi_Enable.UseVisualStyleBackColor = true;
            this.cbxLeumi_Enable.CheckedChanged += new System.EventHandler(this.cbxLeumi_Enable_CheckedChanged);
            // gbxMizrahi
            this.gbxMizrahi.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbxMizrahi.Controls.Add(this.tbxMizrahi_SafeName);
            this.gbxMizrahi.Controls.Add(this.tbxMizrahi_UserName);
            this.gbxMizrahi.Controls.Add(this.lblMizrahi_UserName);
            this.gbxMizrahi.Controls.Add(this.lblMizrahi_SafeName);
            this.gbxMizrahi.Controls.Add(this.cbxMizrahi_Enable);
            this.gbxMizrahi.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.gbxMizrahi.Location = new System.Drawing.Point(298, 57);
            this.gbxMizrahi.Name = "gbxMizrahi";
            this.gbxMizrahi.Size = new System.Drawing.Size(274, 90);
            this.gbxMizrahi.TabIndex = 1;
            this.gbxMizrahi.TabStop = false;
            this.gbxMizrahi.Text = "בנק מזרחי";
            // tbxMizrahi_SafeName
            this.tbxMizrahi_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxMizrahi_SafeName.Location = new System.Drawing.Point(15, 58);
            this.tbxMizrahi_SafeName.Name = "tbxMizrahi_SafeName";
            this.tbxMizrahi_SafeName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxMizrahi_SafeName.Size = new System.Drawing.Size(165, 20);
            this.tbxMizrahi_SafeName.TabIndex = 2;
            this.tbxMizrahi_SafeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // tbxMizrahi_UserName
            this.tbxMizrahi_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxMizrahi_UserName.Location = new System.Drawing.Point(15, 38);
            this.tbxMizrahi_UserName.Name = "tbxMizrahi_UserName";
            this.tbxMizrahi_UserName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxMizrahi_UserName.Size = new System.Drawing.Size(165, 20);
            this.tbxMizrahi_UserName.TabIndex = 1;
            this.tbxMizrahi_UserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // lblMizrahi_UserName
            this.lblMizrahi_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblMizrahi_UserName.Location = new System.Drawing.Point(186, 38);
            this.lblMizrahi_UserName.Name = "lblMizrahi_UserName";
            this.lblMizrahi_UserName.Size = new System.Drawing.Size(79, 20);
            this.lblMizrahi_UserName.TabIndex = 4;
            this.lblMizrahi_UserName.Text = "שם משתמש:";
            this.lblMizrahi_UserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblMizrahi_SafeName
            this.lblMizrahi_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblMizrahi_SafeName.Location = new System.Drawing.Point(186, 58);
            this.lblMizrahi_SafeName.Name = "lblMizrahi_SafeName";
            this.lblMizrahi_SafeName.Size = new System.Drawing.Size(79, 20);
            this.lblMizrahi_SafeName.TabIndex = 6;
            this.lblMizrahi_SafeName.Text = "שם כספת:";
            this.lblMizrahi_SafeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxMizrahi_Enable
            this.cbxMizrahi_Enable.AutoSize = true;
            this.cbxMizrahi_Enable.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.cbxMizrahi_Enable.Location = new System.Drawing.Point(185, 17);
            this.cbxMizrahi_Enable.Name = "cbxMizrahi_Enable";
            this.cbxMizrahi_Enable.Size = new System.Drawing.Size(77, 18);
            this.cbxMizrahi_Enable.TabIndex = 0;
            this.cbxMizrahi_Enable.Text = "התקן כספת";
            this.cbxMizrahi_Enable.UseVisualStyleBackColor = true;
            this.cbxMizrahi_Enable.CheckedChanged += new System.EventHandler(this.cbxMizrahi_Enable_CheckedChanged);
            // gbxBenleumi
            this.gbxBenleumi.Controls.Add(this.tbxBenleumi_SafeName);
            this.gbxBenleumi.Controls.Add(this.tbxBenleumi_UserName);
            this.gbxBenleumi.Controls.Add(this.lblBenleumi_UserName);
            this.gbxBenleumi.Controls.Add(this.lblBenleumi_SafeName);
            this.gbxBenleumi.Controls.Add(this.cbxBenleumi_Enable);
            this.gbxBenleumi.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.gbxBenleumi.Location = new System.Drawing.Point(298, 153);
            this.gbxBenleumi.Name = "gbxBenleumi";
            this.gbxBenleumi.Size = new System.Drawing.Size(274, 90);
            this.gbxBenleumi.TabIndex = 3;
            this.gbxBenleumi.TabStop = false;
            this.gbxBenleumi.Text = "בנק בינלאומי";
            // tbxBenleumi_SafeName
            this.tbxBenleumi_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxBenleumi_SafeName.Location = new System.Drawing.Point(15, 58);
            this.tbxBenleumi_SafeName.Name = "tbxBenleumi_SafeName";
            this.tbxBenleumi_SafeName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxBenleumi_SafeName.Size = new System.Drawing.Size(165, 20);
            this.tbxBenleumi_SafeName.TabIndex = 2;
            this.tbxBenleumi_SafeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // tbxBenleumi_UserName
            this.tbxBenleumi_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxBenleumi_UserName.Location = new System.Drawing.Point(15, 38);
            this.tbxBenleumi_UserName.Name = "tbxBenleumi_UserName";
            this.tbxBenleumi_UserName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxBenleumi_UserName.Size = new System.Drawing.Size(165, 20);
            this.tbxBenleumi_UserName.TabIndex = 1;
            this.tbxBenleumi_UserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // lblBenleumi_UserName
            this.lblBenleumi_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblBenleumi_UserName.Location = new System.Drawing.Point(186, 38);
            this.lblBenleumi_UserName.Name = "lblBenleumi_UserName";
            this.lblBenleumi_UserName.Size = new System.Drawing.Size(79, 20);
            this.lblBenleumi_UserName.TabIndex = 4;
            this.lblBenleumi_UserName.Text = "שם משתמש:";
            this.lblBenleumi_UserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblBenleumi_SafeName
            this.lblBenleumi_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblBenleumi_SafeName.Location = new System.Drawing.Point(186, 58);
            this.lblBenleumi_SafeName.Name = "lblBenleumi_SafeName";
            this.lblBenleumi_SafeName.Size = new System.Drawing.Size(79, 20);
            this.lblBenleumi_SafeName.TabIndex = 6;
            this.lblBenleumi_SafeName.Text = "שם כספת:";
            this.lblBenleumi_SafeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxBenleumi_Enable
            this.cbxBenleumi_Enable.AutoSize = true;
            this.cbxBenleumi_Enable.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.cbxBenleumi_Enable.Location = new System.Drawing.Point(185, 17);
            this.cbxBenleumi_Enable.Name = "cbxBenleumi_Enable";
            this.cbxBenleumi_Enable.Size = new System.Drawing.Size(77, 18);
            this.cbxBenleumi_Enable.TabIndex = 0;
            this.cbxBenleumi_Enable.Text = "התקן כספת";
            this.cbxBenleumi_Enable.UseVisualStyleBackColor = true;
            this.cbxBenleumi_Enable.CheckedChanged += new System.EventHandler(this.cbxBenleumi_Enable_CheckedChanged);
            // tbxLocationSrc
            this.tbxLocationSrc.Location = new System.Drawing.Point(106, 3);
            this.tbxLocationSrc.Name = "tbxLocationSrc";
            this.tbxLocationSrc.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxLocationSrc.Size = new System.Drawing.Size(466, 20);
            this.tbxLocationSrc.TabIndex = 25;
            this.tbxLocationSrc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // btnLocationSrc
            this.btnLocationSrc.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnLocationSrc.Location = new System.Drawing.Point(12, 1);
            this.btnLocationSrc.Name = "btnLocationSrc";
            this.btnLocationSrc.Size = new System.Drawing.Size(88, 25);
            this.btnLocationSrc.TabIndex = 24;
            this.btnLocationSrc.Text = "בחר\\י מקור";
            this.btnLocationSrc.UseVisualStyleBackColor = true;
            this.btnLocationSrc.Click += new System.EventHandler(this.btnLocationSrc_Click);
            // tbxLocationDst
            this.tbxLocationDst.Location = new System.Drawing.Point(106, 31);
            this.tbxLocationDst.Name = "tbxLocationDst";
            this.tbxLocationDst.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxLocationDst.Size = new System.Drawing.Size(466, 20);
            this.tbxLocationDst.TabIndex = 27;
            this.tbxLocationDst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // btnLocationDst
            this.btnLocationDst.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.btnLocationDst.Location = new System.Drawing.Point(12, 29);
            this.btnLocationDst.Name = "btnLocationDst";
            this.btnLocationDst.Size = new System.Drawing.Size(88, 25);
            this.btnLocationDst.TabIndex = 26;
            this.btnLocationDst.Text = "בחר\\י יעד";
            this.btnLocationDst.UseVisualStyleBackColor = true;
            this.btnLocationDst.Click += new System.EventHandler(this.btnLocationDst_Click);
            // gbxDiscount
            this.gbxDiscount.BackColor = System.Drawing.SystemColors.Control;
            this.gbxDiscount.Controls.Add(this.tbxDiscount_SafeName);
            this.gbxDiscount.Controls.Add(this.tbxDiscount_UserName);
            this.gbxDiscount.Controls.Add(this.lblDiscount_UserName);
            this.gbxDiscount.Controls.Add(this.lblDiscount_SafeName);
            this.gbxDiscount.Controls.Add(this.cbxDiscount_Enable);
            this.gbxDiscount.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.gbxDiscount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gbxDiscount.Location = new System.Drawing.Point(12, 243);
            this.gbxDiscount.Name = "gbxDiscount";
            this.gbxDiscount.Size = new System.Drawing.Size(274, 90);
            this.gbxDiscount.TabIndex = 28;
            this.gbxDiscount.TabStop = false;
            this.gbxDiscount.Text = "בנק דיסקונט";
            // tbxDiscount_SafeName
            this.tbxDiscount_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxDiscount_SafeName.Location = new System.Drawing.Point(15, 58);
            this.tbxDiscount_SafeName.Name = "tbxDiscount_SafeName";
            this.tbxDiscount_SafeName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxDiscount_SafeName.Size = new System.Drawing.Size(165, 20);
            this.tbxDiscount_SafeName.TabIndex = 2;
            this.tbxDiscount_SafeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // tbxDiscount_UserName
            this.tbxDiscount_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.tbxDiscount_UserName.Location = new System.Drawing.Point(15, 38);
            this.tbxDiscount_UserName.Name = "tbxDiscount_UserName";
            this.tbxDiscount_UserName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxDiscount_UserName.Size = new System.Drawing.Size(165, 20);
            this.tbxDiscount_UserName.TabIndex = 1;
            this.tbxDiscount_UserName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // lblDiscount_UserName
            this.lblDiscount_UserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblDiscount_UserName.Location = new System.Drawing.Point(186, 38);
            this.lblDiscount_UserName.Name = "lblDiscount_UserName";
            this.lblDiscount_UserName.Size = new System.Drawing.Size(79, 20);
            this.lblDiscount_UserName.TabIndex = 4;
            this.lblDiscount_UserName.Text = "שם משתמש:";
            this.lblDiscount_UserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // lblDiscount_SafeName
            this.lblDiscount_SafeName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lblDiscount_SafeName.Location = new System.Drawing.Point(186, 58);
            this.lblDiscount_SafeName.Name = "lblDiscount_SafeName";
            this.lblDiscount_SafeName.Size = new System.Drawing.Size(79, 20);
            this.lblDiscount_SafeName.TabIndex = 6;
            this.lblDiscount_SafeName.Text = "שם כספת:";
            this.lblDiscount_SafeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // cbxDiscount_Enable
            this.cbxDiscount_Enable.AutoSize = true;
            this.cbxDiscount_Enable.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.cbxDiscount_Enable.Location = new System.Drawing.Point(185, 17);
            this.cbxDiscount_Enable.Name = "cbxDiscount_Enable";
            this.cbxDiscount_Enable.Size = new System.Drawing.Size(77, 18);
            this.cbxDiscount_Enable.TabIndex = 0;
            this.cbxDiscount_Enable.Text = "התקן כספת";
            this.cbxDiscount_Enable.UseVisualStyleBackColor = true;
            this.cbxDiscount_Enable.CheckedChanged += new System.EventHandler(this.cbxDiscount_Enable_CheckedChanged);
            // frmSafe
            this.AcceptButton = this.btnActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 502);
            this.Controls.Add(this.gbxDiscount);
            this.Controls.Add(this.tbxLocationDst);
            this.Controls.Add(this.btnLocationDst);
            this.Controls.Add(this.tbxLocationSrc);
            this.Controls.Add(this.btnLocationSrc);
            this.Controls.Add(this.gbxBenleumi);
            this.Controls.Add(this.gbxMizrahi);
            this.Controls.Add(this.gbxLeumi);
            this.Controls.Add(this.gbxPoalim);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnBack);
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSafe";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "בחירת כספת...";
            this.Load += new System.EventHandler(this.frmSafe_Load);
            this.gbxPoalim.ResumeLayout(false);
            this.gbxPoalim.PerformLayout();
            this.gbxLeumi.ResumeLayout(false);
            this.gbxLeumi.PerformLayout();
            this.gbxMizrahi.ResumeLayout(false);
            this.gbxMizrahi.PerformLayout();
            this.gbxBenleumi.ResumeLayout(false);
            this.gbxBenleumi.PerformLayout();
            this.gbxDiscount.ResumeLayout(false);
            this.gbxDiscount.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
