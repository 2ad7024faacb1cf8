using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CI3RC;
using DalriNia;
using PRIRENIX;
using Xunit;

/// <summary>
/// The account checks of CI3GS's cheque-details dialog (011): the restricted-accounts service, the cheque post
/// (tracking) and the D&amp;B check, against the stand-in stubs/AccountCheckServer on the port tests/App.config names;
/// through the real frmMain's cheque flow, behind the licence check, with licence values loaded from a file.
/// </summary>
public class CI3GSAccountCheckTests : IDisposable
{
    const string c_strAsk = "החשבון מוגבל. האם לקבל?";
    const string c_strCantCheck = "לא ניתן לבצע בדיקה זו כעת, האם לקבל?";
    readonly string m_dir = TestUtil.NewDir("acc_server");
    Process m_server;

    /// <summary>Mono's System.Web, once it encodes a URL (the cheque post does), hands the process's configuration to its
    /// web system, which reads no test run's Tests.dll.config (a program's own .exe.config stays read): it is made to
    /// do so now, and the client system put back.</summary>
    public CI3GSAccountCheckTests()
    {
        Type.GetType("System.Web.HttpUtility, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a").GetMethod("UrlEncode", new[] { typeof(string) }).Invoke(null, new object[] { "@" });
        Type t = typeof(System.Configuration.ConfigurationManager);
        object sys = Activator.CreateInstance(t.Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true);
        t.GetMethod("ChangeConfigurationSystem", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new[] { sys });
    }

    public void Dispose()
    {
        if (m_server != null && !m_server.HasExited) { m_server.Kill(); m_server.WaitForExit(); }
        CI3GSTests.CloseBalloons();
    }

    /// <summary>The stand-in on the tests' port, waiting DELAYMS before each answer, with the account list (the cheque's
    /// account is 12/345/567890). A stand-in of another run on the port is waited for.</summary>
    void Serve(int iDelayMs, params string[] accounts)
    {
        Accounts(accounts);
        for (int i = 0; i < 120; i++)
        {
            m_server = Process.Start(new ProcessStartInfo(Path.Combine(TestUtil.BinDir, "AccountCheckServer.exe"), "18379 \"" + m_dir + "\" " + iDelayMs)
                { UseShellExecute = false, RedirectStandardOutput = true });
            if ((m_server.StandardOutput.ReadLine() ?? "").Contains("listening")) return;
            m_server.WaitForExit();
            Thread.Sleep(1000);
        }
        Assert.True(false, "The tests' port stays taken.");
    }

    void Accounts(params string[] accounts) => File.WriteAllLines(Path.Combine(m_dir, "accounts.txt"), accounts);

    string[] Kept(string strFile)
    {
        string strPath = Path.Combine(m_dir, strFile);
        return File.Exists(strPath) ? File.ReadAllLines(strPath) : new string[0];
    }

    /// <summary>The services the stand-in was asked, in order: a path or a SOAP operation each.</summary>
    string[] Asked() => Kept("requests.log").Select(l => l.Split(' ', '?')[1]).ToArray();

    /// <summary>A licence as the server would send it (40 days), loaded by CI3RC from a file.</summary>
    static void Licence(int iDandb, int iTracking)
    {
        string strFile = Path.GetFullPath("licence.json");
        File.WriteAllText(strFile, "{\"id\":\"7\",\"hw_serial_number\":\"DEV7\",\"sw_serial_number\":\"SN-7\",\"authorized\":1,\"support\":0,\"days\":40,\"allbanks\":1," +
                                   "\"client_name\":\"Acme\",\"vat\":\"5123\",\"phone\":\"03-1234567\",\"email\":\"a@acme.example\",\"dandb\":" + iDandb + ",\"tracking\":" + iTracking + "}");
        try { Assert.Equal(sclsCI3RC.RCTransResult.OK, sclsCI3RC.RC_GSLicense_eLoadFromFile(strFile)); }
        finally { ZalleRo.ZalleRoAPI.finalizeApi(); }
    }

    /// <summary>
    /// The cheque-flow station with program 1 checking accounts (ON_BOI) and a D&amp;B subscriber; the main window shown
    /// behind the licence check, then the licence from a file and the check's step that sets the programs by it.
    /// </summary>
    static frmMain Station(string name, int iDandb, int iTracking)
    {
        CI3GSChequeFlowTests.Station(name, cfg => new Regex("<DocCheck>OFF</DocCheck>").Replace(cfg, "<DocCheck>ON_BOI</DocCheck>", 1)
                                                   .Replace("<SubsCode>0</SubsCode>", "<SubsCode>77</SubsCode>"));
        frmMain frm = CI3GSChequeFlowTests.Loaded();
        Relicense(frm, iDandb, iTracking);
        return frm;
    }

    static void Relicense(frmMain frm, int iDandb, int iTracking)
    {
        Licence(iDandb, iTracking);
        object eNone = Enum.Parse(typeof(frmMain).Assembly.GetType("PRIRENIX.LicenseLoadTypes"), "None");
        Assert.True((bool)TestUtil.Call(frm, "License_Load_bIsAppEnabled", eNone, false, false));
    }

    // The steps of a cheque: each acts on the window of ours it names, and tells what it saw there (or null).
    static (string, Func<Form, string>) Ok() => ("frmChequeDetails", f => { CI3GSChequeFlowTests.Accept((frmChequeDetails)f, "150", "15/01/2030"); return null; });
    static (string, Func<Form, string>) Cancel() => ("frmChequeDetails", f => { TestUtil.Get<Button>(f, "btnCancel").PerformClick(); return null; });
    static (string, Func<Form, string>) Box(bool bYes) => ("MessageBox", f =>
    {
        string strText = TestUtil.Get<string>(f, "msgbox_text");
        f.Controls.OfType<Button>().First(b => b.Text == (bYes ? "Yes" : "No")).PerformClick();
        return strText;
    });
    static (string, Func<Form, string>) Db(string kind, bool bOK, string strTyped = null) => (kind, f =>
    {
        string strSeen = string.Join(" / ", f.Controls.OfType<Label>().Select(l => l.Text).Where(t => t != "").OrderBy(t => t));
        if (kind == "DbCompanyRejectedReasonsDlg")
            strSeen = TestUtil.Get<Label>(f, "errorLabelActualText").Text + ": " +
                      string.Join(";", TestUtil.Get<DataGridView>(f, "rejectedReasonsDataGridView").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
        if (strTyped != null) TestUtil.Get<TextBox>(f, "companyIdTextBox").Text = strTyped;
        TestUtil.Get<Button>(f, bOK ? "okButton" : "cancelButton").PerformClick();
        return strSeen;
    });

    /// <summary>
    /// One cheque of the file-line reader (its IN file written again) through the flow. Each time the flow waits in a
    /// window of ours, the next step acts on it when it names that window's type; a window no step takes within 5 s is
    /// closed and told as "left open: {type}". Returns what the steps saw, and whether the cheque was taken (its
    /// database line written).
    /// </summary>
    static (string[], bool) Cheque(frmMain frm, params (string kind, Func<Form, string> act)[] steps)
    {
        File.WriteAllText("CI3CFL_INFile_01.txt", "000000123412345110000567890\n");
        int iLines = File.Exists(Path.Combine("db", "cheques.txt")) ? File.ReadAllLines(Path.Combine("db", "cheques.txt")).Length : 0;
        var seen = new List<string>();
        // A window another test left open is not this cheque's.
        List<Form> left = Application.OpenForms.Cast<Form>().ToList();
        int iStep = 0;
        DateTime dtLast = DateTime.Now;
        // Mono raises Idle for the loop of every UI thread (006's tests keep one running): only this one's count.
        Thread thread = Thread.CurrentThread;
        EventHandler h = (s, e) =>
        {
            if (Thread.CurrentThread != thread) return;
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !(f is frmMain) && !left.Contains(f));
            if (top == null) return;
            if (iStep < steps.Length && top.GetType().FullName.Contains(steps[iStep].kind))
            {
                dtLast = DateTime.Now;
                string strSeen = steps[iStep++].act(top);
                if (strSeen != null) seen.Add(strSeen);
                dtLast = DateTime.Now;
            }
            else if (DateTime.Now - dtLast > TimeSpan.FromSeconds(5)) { seen.Add("left open: " + top.GetType().Name); top.Close(); dtLast = DateTime.Now; }
        };
        Application.Idle += h;
        TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
        try { TestUtil.Call(frm, "tmrDoc_CFL_Tick", null, EventArgs.Empty); }
        finally
        {
            Application.Idle -= h;
            if (TestUtil.Get<bool>(frm, "m_CFL_bActive")) TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
        }
        Assert.True(steps.Length == iStep, iStep + " " + string.Join("|", seen));
        return (seen.ToArray(), File.Exists(Path.Combine("db", "cheques.txt")) && File.ReadAllLines(Path.Combine("db", "cheques.txt")).Length > iLines);
    }

    [Fact]
    public void Job1_ARestrictedAccountAsks_NoReturnsToTheDialog_YesTakesTheCheque()
    {
        Serve(0, "12|345|567890|restricted");
        frmMain frm = Station("acc_restricted", 0, 0);
        Process clerk = CI3GSChequeFlowTests.Clerk();
        try
        {
            var (seen, bTaken) = Cheque(frm, Ok(), Box(false), Ok(), Box(true));
            Assert.Equal(new[] { c_strAsk, c_strAsk }, seen);
            Assert.True(bTaken);
        }
        finally { clerk.Kill(); frm.Dispose(); }
        // The restricted answer asks at once: no cheque post, no D&B.
        Assert.Equal(new[] { "/limited", "/limited" }, Asked());
    }

    [Fact]
    public void Job2_DnB_RejectListsTheReasons_DisabledShowsItsMessage_MissingCompanyNumberAsked_PassTakenWithoutABox()
    {
        Serve(0, "12|345|567890|rejected||Acme Ltd|http://acme.example|Late payments;Legal claims");
        frmMain frm = Station("acc_dnb", 1, 0);
        Process clerk = CI3GSChequeFlowTests.Clerk();
        try
        {
            // Rejected: Cancel goes back to the details, whose Cancel drops the cheque.
            var (seen, bTaken) = Cheque(frm, Ok(), Db("DbCompanyRejectedReasonsDlg", false), Cancel());
            Assert.Equal(new[] { "Acme Ltd אינה עומדת בקריטריונים: Late payments;Legal claims" }, seen);
            Assert.False(bTaken);

            Accounts("12|345|567890|disabled||||Company not active");
            (seen, bTaken) = Cheque(frm, Ok(), Db("DBCompanyDisabledDlg", true));
            Assert.Equal(new[] { "Company not active / האם ברצונך לקלוט את הצ'ק?" }, seen);
            Assert.True(bTaken);

            // The company's number is asked for and the check made again with it.
            Accounts("12|345|567890|passes|51234");
            (seen, bTaken) = Cheque(frm, Ok(), Db("DbKhetPeyMissingDlg", true, "51234"));
            Assert.Equal(new[] { "חסר מספר ח\"פ\\עוסק מורשה בחברה / להשלמת הבדיקה הזן מספר ח\"פ " }, seen);
            Assert.True(bTaken);

            Accounts();
            (seen, bTaken) = Cheque(frm, Ok());
            Assert.Empty(seen);
            Assert.True(bTaken);
        }
        finally { clerk.Kill(); frm.Dispose(); }
        Assert.Equal(5, Asked().Count(a => a == "WMCheckAccountOrCompanyByScannedCheck"));
    }

    [Fact]
    public void Job3_TrackingOn_ThePostOfTheChequeIsKeptWithItsFields_TrackingOff_NothingKept()
    {
        Serve(0);
        frmMain frm = Station("acc_tracking", 0, 1);
        Process clerk = CI3GSChequeFlowTests.Clerk();
        try
        {
            Assert.True(Cheque(frm, Ok()).Item2);
            string[] kept = Kept("tracking.txt");
            Assert.Single(kept);
            Assert.Equal("bank_number=12&branch_number=345&account_number=0000567890&cheque_date=20300115&cheque_number=0000001234&hw_serial_number=&sw_serial_number=" +
                         sclsCI3RC.RC_GSLicence_sReqProps.strSerialNo_Computer + "&email=a@acme.example&name=Acme&SUM=150.00&service_status=1&cheque_name=none", kept[0]);

            Relicense(frm, 0, 0);
            Assert.True(Cheque(frm, Ok()).Item2);
            Assert.Single(Kept("tracking.txt"));
        }
        finally { clerk.Kill(); frm.Dispose(); }
        Assert.Equal(new[] { "/limited", "/boi/saveNewCheque", "/limited", "/boi/saveNewCheque" }, Asked());
    }

    [Fact]
    public void Job4_ServicesDownOrSlowPastTheirTimeOuts_TheFailedCallsQuestions_NoHang()
    {
        frmMain frm = Station("acc_down", 1, 1);
        Process clerk = CI3GSChequeFlowTests.Clerk();
        try
        {
            // Down, tracking licensed: the failure is told as the tracking's; No keeps the dialog.
            var (seen, bTaken) = Cheque(frm, Ok(), Box(false), Cancel());
            Assert.Equal(new[] { "כישלון למעקבים - לא ניתן לשמור את הצ'ק למעקב, האם לקבל?" }, seen);
            Assert.False(bTaken);

            // Slow past each time-out (2 s, 5 s, 5 s): the same question, then D&B's "cannot check now".
            Relicense(frm, 1, 0);
            Serve(6000);
            Stopwatch sw = Stopwatch.StartNew();
            (seen, bTaken) = Cheque(frm, Ok(), Box(true), Db("DBCompanyDisabledDlg", true));
            Assert.InRange(sw.Elapsed.TotalSeconds, 11, 25);
            Assert.Equal(new[] { c_strCantCheck, "האם ברצונך לקלוט את הצ'ק? / לא ניתן לבצע את הבדיקה כעת" }, seen);
            Assert.True(bTaken);
        }
        finally { clerk.Kill(); frm.Dispose(); }
        Assert.Equal(new[] { "/limited", "/boi/saveNewCheque", "WMCheckAccountOrCompanyByScannedCheck" }, Asked());
    }

    [Fact]
    public void DnBScan_TheFrontImageIsSentWithTheTypedCompanyNumber_ARefusedScanAsks()
    {
        Serve(0, "12|345|567890|scan|51234");
        frmMain frm = Station("acc_scan", 1, 0);
        Process clerk = CI3GSChequeFlowTests.Clerk();
        try
        {
            Assert.True(Cheque(frm, Ok(), Db("DbKhetPeyMissingDlg", true, "51234")).Item2);
            Assert.Equal(new[] { "SubsCode=77&PrmtCode=0&UserName=&RegisNumber=51234&Reserved1=&Reserved2=&Reserved3=&Reserved4=0&Reserved5=&BankCode=12&BranchCode=345" +
                                 "&AccountNumber=567890&SerialCheckNumber=1234&CheckAmount=150.00&Option1=false&Option2=true" }, Kept("scans.txt"));
            byte[] jpeg = File.ReadAllBytes(Path.Combine(m_dir, "scans", "1.jpg"));
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2));

            // Another number: the service refuses the scan, the cashier is asked.
            var (seen, bTaken) = Cheque(frm, Ok(), Db("DbKhetPeyMissingDlg", true, "99999"), Box(false), Cancel());
            Assert.Equal("סריקה לא נמצאה. האם להמשיך?", seen[1]);
            Assert.False(bTaken);
        }
        finally { clerk.Kill(); frm.Dispose(); }
        Assert.Single(Kept("scans.txt"));
    }

    [Fact]
    public void IsAccountOK_TheProgramsCheckTheWindowAndTheLicenceFlagsChooseTheServices()
    {
        CI3GSTests.Station("acc_flags");
        Serve(0);
        frmChequeDetails.strBankNo = "12"; frmChequeDetails.strBranchNo = "345"; frmChequeDetails.strActionCode = "11";
        frmChequeDetails.strAccount = "567890"; frmChequeDetails.strChequeNo = "1234";
        using (frmChequeDetails dlg = new frmChequeDetails(false))
        {
            TestUtil.Call(dlg, "frmChequeDetails_Load", dlg, EventArgs.Empty);
            TestUtil.Get<TextBox>(dlg, "tbxAmount").Text = "150.00";
            string Run(FileConfig.DocCheckEnTypes eCheck, bool bWindow, int iDandb)
            {
                File.Delete(Path.Combine(m_dir, "requests.log"));
                Licence(iDandb, 0);
                frmChequeDetails.eDocCheck = eCheck;
                dlg.WindowEnabled = bWindow;
                return dlg.bIsAccountOK() + ":" + string.Join(",", Asked()) + ":" + frmChequeDetails.DlgStatus_eLastAccountLimitedTestResult;
            }
            frmChequeDetails.DlgStatus_eLastAccountLimitedTestResult = PRIRENIX.Utils.Web.WebUtils.TransSafety.NYet;
            Assert.Equal("True::NYet", Run(FileConfig.DocCheckEnTypes.OFF, true, 1));
            // Without the window an OK answer is enough; with it the cheque is posted, and with dandb checked by D&B.
            Assert.Equal("True:/limited:OK", Run(FileConfig.DocCheckEnTypes.ON_BOI, false, 1));
            Assert.Equal("True:/limited,/boi/saveNewCheque:OK", Run(FileConfig.DocCheckEnTypes.ON_BOI, true, 0));
            Assert.Equal("True:/limited,/boi/saveNewCheque,WMCheckAccountOrCompanyByScannedCheck:OK", Run(FileConfig.DocCheckEnTypes.ON_BOI, true, 1));
        }
        frmChequeDetails.eDocCheck = FileConfig.DocCheckEnTypes.OFF;
    }
}
