using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using CI3RC;
using PRIRENIX;
using Xunit;

/// <summary>
/// CI3GS's licence check (frmMain.License.cs License_Load_bIsAppEnabled over CI3RC): the start against the licence-server
/// stand-in, which always refuses; then, behind the check, a frmMain after its Load with a licence from a file.
/// </summary>
public class CI3GSLicenceTests : IDisposable
{
    readonly string m_strServerDir = TestUtil.NewDir("gs_rcserver");
    Process m_server;

    public void Dispose()
    {
        if (m_server != null && !m_server.HasExited) { m_server.Kill(); m_server.WaitForExit(); }
        frmMain.m_License_eDocCheckEn = LicenseDocCheckEnTypes.Disabled;
    }

    static object LoadType(string strName) => Enum.Parse(typeof(frmMain).Assembly.GetType("PRIRENIX.LicenseLoadTypes"), strName);

    static int FreePort()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int iPort = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        return iPort;
    }

    static bool Xdotool(string strArgs, int iTimeoutMs)
    {
        using (Process p = Process.Start(new ProcessStartInfo("xdotool", strArgs) { UseShellExecute = false }))
        {
            if (p.WaitForExit(iTimeoutMs)) return p.ExitCode == 0;
            p.Kill();
            return false;
        }
    }

    /// <summary>A licence as the server would send it, loaded by CI3RC from a file.</summary>
    static void LicenceFromFile(int iAuthorized, int iDays)
    {
        string strFile = Path.GetFullPath("licence.json");
        File.WriteAllText(strFile, "{\"id\":\"7\",\"hw_serial_number\":\"DEV7\",\"sw_serial_number\":\"SN-7\",\"authorized\":" + iAuthorized +
            ",\"support\":0,\"days\":" + iDays + ",\"allbanks\":1,\"client_name\":\"Acme\",\"vat\":\"5123\",\"phone\":\"03-1234567\",\"email\":\"a@acme.example\"}");
        // Each licence conversion takes ZalleRo's single-copy mutex for this thread: given back at once.
        try { Assert.Equal(sclsCI3RC.RCTransResult.OK, sclsCI3RC.RC_GSLicense_eLoadFromFile(strFile)); }
        finally { ZalleRo.ZalleRoAPI.finalizeApi(); }
    }

    /// <summary>The check on the licence CI3RC holds (load type None: no server).</summary>
    static bool Check(frmMain frm, bool bGUI, bool bExitApp = true) =>
        (bool)TestUtil.Call(frm, "License_Load_bIsAppEnabled", LoadType("None"), bGUI, bExitApp);

    /// <summary>The labels' texts of the first visible dialog of type T that act shows (closed at once).</summary>
    static string[] DialogOf<T>(Action act) where T : Form
    {
        string[] texts = null;
        CI3GSTests.WhileModal(act, forms =>
        {
            T box = forms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (box != null) { texts = box.Controls.OfType<Label>().Select(l => l.Text).ToArray(); box.Close(); }
            return box != null;
        });
        return texts;
    }

    /// <summary>The licence stand-in on a free port, its data in strDataDir with this computer's customer details (no
    /// dialog asks for them); CI3GS's config in dir points at it.</summary>
    internal static Process StartServer(string strDataDir, string dir)
    {
        File.WriteAllText(Path.Combine(strDataDir, "userdata_" + CI3RC.Utils.CompInfo.sclsCI3RC_CompInfo.SerialNoSw_strGet() + ".json"),
            "{\"client_name\":\"Acme\",\"vat\":\"5123\",\"phone\":\"03-1234567\",\"email\":\"a@acme.example\"}");
        int iPort = FreePort();
        Process server = Process.Start(new ProcessStartInfo(Path.Combine(TestUtil.BinDir, "CI3RCServer.exe"), iPort + " \"" + strDataDir + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
        Assert.Contains("listening", server.StandardOutput.ReadLine());
        string strConfig = File.ReadAllText(Path.Combine(TestUtil.BinDir, "CI3GS.exe.config"));
        Assert.Contains("\"RC_strURIBase\" value=\"http://127.0.0.1:8377\"", strConfig);
        File.WriteAllText(Path.Combine(dir, "CI3GS.exe.config"), strConfig.Replace(":8377", ":" + iPort));
        return server;
    }

    /// <summary>A CI3GS started in dir: its main window, then the disabled message over it (Enter is its OK); its log once it ended.</summary>
    internal static string RefusedThenEnded(string dir)
    {
        Assert.True(Xdotool("search --sync --name \"^PRIRENIX$\"", 60000));
        Assert.True(Xdotool("search --sync --name \"^\\[PRIRENIX\\]: \" sleep 1 windowfocus key Return", 60000));
        string strFile = Path.Combine(dir, "CI3GS_Debug.log"), strLog = "";
        for (int i = 0; i < 60 && !strLog.Contains("\"CI3GS\" Application End."); i++)
        {
            System.Threading.Thread.Sleep(500);
            if (File.Exists(strFile)) strLog = File.ReadAllText(strFile);
        }
        return strLog;
    }

    [Fact]
    public void Start_TheStandInRefuses_AppInfoArrives_DisabledMessage_AppExits()
    {
        string dir = CI3GSTests.Station("gs_lic_start", null, ini => ini.Replace("UpdateSwAtStartup=0", "UpdateSwAtStartup=1"));
        string strSN = CI3RC.Utils.CompInfo.sclsCI3RC_CompInfo.SerialNoSw_strGet();
        m_server = StartServer(m_strServerDir, dir);

        // The program from its folder (bin/) with its own settings, but the stand-in's port: CI3GS.exe copied into
        // the station, its libraries found in bin/.
        File.Copy(Path.Combine(TestUtil.BinDir, "CI3GS.exe"), Path.Combine(dir, "CI3GS.exe"));
        var psi = new ProcessStartInfo("mono", "CI3GS.exe") { UseShellExecute = false, WorkingDirectory = dir };
        psi.EnvironmentVariables["MONO_PATH"] = TestUtil.BinDir;
        string strLog;
        using (Process ci3gs = Process.Start(psi))
        {
            try
            {
                strLog = RefusedThenEnded(dir);
                Assert.True(ci3gs.WaitForExit(30000));
            }
            finally { if (!ci3gs.HasExited) ci3gs.Kill(); }
        }

        Assert.Contains("LoadLicense:[Res=OK / ResCfgXML=OK]: SNSw=\"" + strSN + "\"", strLog);
        Assert.Equal(File.ReadAllText(Path.Combine(dir, "CI3GS_Config.xml")), File.ReadAllText(Path.Combine(m_strServerDir, "appinfo_" + strSN + ".xml")));
        Assert.Contains("Active Program Set - \"1\"", strLog);
        Assert.Contains("User was notified by MsgBox...\r\n\r\n[PRIRENIX]: הודעת מערכת...\r\n\r\nתקלת מערכת.", strLog);
        Assert.Contains("App is Disabled, Exiting App...", strLog);
        Assert.Contains("\"CI3GS\" Application End.", strLog);
        Assert.Equal("0", new Ini.IniFile(Path.Combine(dir, "PRIRENIX.ini")).IniReadValue("Internal", "UpdateSwAtStartup"));
    }

    [Fact]
    public void DaysLeftGiveTheDocCheckLevelAndItsBox_ARefusedLicenceGivesFalse()
    {
        CI3GSTests.Station("gs_lic_levels", cfg => cfg.Replace("<DocCheck>OFF</DocCheck>", "<DocCheck>ON_BOI</DocCheck>"));
        frmMain frm = CI3GSTests.Loaded();

        // More than 30 days: the full level.
        LicenceFromFile(1, 31);
        Assert.True(Check(frm, false));
        Assert.Equal(LicenseDocCheckEnTypes.Enabled, frmMain.m_License_eDocCheckEn);

        // 1 to 30 days: the low level and the expiry box with the days left.
        bool bEn = false;
        string[] texts = DialogOf<FrmMsgBoxAccountExpired>(() => { LicenceFromFile(1, 10); bEn = Check(frm, true); });
        Assert.True(bEn);
        Assert.Equal(LicenseDocCheckEnTypes.EnabledLow, frmMain.m_License_eDocCheckEn);
        Assert.Contains("בעוד 10 ימים.", texts);
        Assert.Contains("SNSw=\"\" , SNHw=\"\"", texts);

        // None: the check is off, with a notice, since the active program uses it.
        texts = DialogOf<frmMsgBox1>(() => { LicenceFromFile(1, 0); Assert.True(Check(frm, true)); });
        Assert.StartsWith("שרות בדיקת חשבונות מוגבלים אינו בתוקף.", texts.Single(t => t.Contains("03-5550123")));
        Assert.Equal(LicenseDocCheckEnTypes.Disabled, frmMain.m_License_eDocCheckEn);
        Assert.Equal(DalriNia.FileConfig.DocCheckEnTypes.OFF, TestUtil.Get<DalriNia.FileConfig.KbdPrg>(frm, "m_OprPrg_eActivePrg").eDocCheck);

        // Refused: false, and (without bExitApp) the caller goes on.
        LicenceFromFile(0, 40);
        Assert.False(Check(frm, false, false));
        frm.Dispose();
    }
}
