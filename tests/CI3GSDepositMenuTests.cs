using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using PRIRENIX;
using Xunit;
using ZalleRo;
using FX = CI3FX_Ifc.sclsCI3FX_Ifc;

/// <summary>
/// CI3GS's tray items through the real frmMain, behind the licence check: the deposit and archive items
/// (012 → CI3FX.dll's screens), the CheX sign-in against the CheX stand-in, and Print again after the cheque flow
/// took a back-print line from the clerk's window.
/// </summary>
public class CI3GSDepositMenuTests : IDisposable
{
    Process m_chex;

    public void Dispose()
    {
        if (m_chex != null && !m_chex.HasExited) { m_chex.Kill(); m_chex.WaitForExit(); }
        // Tests move the current directory into their station folders, so it is put back here for
        // the next test.
        Directory.SetCurrentDirectory(TestUtil.BinDir);
        CI3GSTests.CloseBalloons();
    }

    /// <summary>The CheX stand-in on a free port with its data folder; returns its URL.</summary>
    string Chex(string strDataDir)
    {
        int iPort = (int)TestUtil.Call(typeof(CI3GSLicenceTests), "FreePort");
        m_chex = Process.Start(new ProcessStartInfo(Path.Combine(TestUtil.BinDir, "ChexServer.exe"), iPort + " \"" + strDataDir + "\"") { UseShellExecute = false });
        for (int i = 0; i < 100; i++)
        {
            // The port is polled up to 100 times, 100 ms apart (about 10 s). If it never opens,
            // the URL is returned anyway and the failure shows up later, at sign-in.
            try { new TcpClient("127.0.0.1", iPort).Close(); break; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        return "http://127.0.0.1:" + iPort;
    }

    /// <summary>The config's CheX settings: the stand-in's URL, an api-key, workspace and terminal.</summary>
    static string Hw(string cfg, string strUrl)
    {
        foreach (var kv in new[] { ("MobileUrl", strUrl), ("ApiKey", "key7"), ("WorkspaceId", "W1"), ("TerminalId", "T1") })
            cfg = System.Text.RegularExpressions.Regex.Replace(cfg, "<" + kv.Item1 + ">\\s*</", "<" + kv.Item1 + ">" + kv.Item2 + "</");
        return cfg;
    }

    /// <summary>012 looks for .\CI3FX.dll once, when it starts: here in dir.</summary>
    static void CI3FXStartsIn(string dir)
    {
        Directory.SetCurrentDirectory(dir);
        // Re-running the static initializer makes FX look for CI3FX.dll again. The current
        // directory must be set first, because the lookup is relative to it.
        typeof(FX).TypeInitializer.Invoke(null, null);
    }

    /// <summary>A licence (authorized, 40 days) checked as the start checks it, without the server.</summary>
    static bool Licence(frmMain frm)
    {
        TestUtil.Call(typeof(CI3GSLicenceTests), "LicenceFromFile", 1, 40);
        return (bool)TestUtil.Call(typeof(CI3GSLicenceTests), "Check", frm, false, true);
    }

    static ToolStripMenuItem Item(frmMain frm, string name) => TestUtil.Get<ToolStripMenuItem>(frm, name);

    /// <summary>Trace lines from every thread.</summary>
    class Log : TraceListener
    {
        public readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();
        /// <summary>
        /// A concurrent queue, because trace lines come from the worker threads as well as from the
        /// test thread.
        /// </summary>
        public override void Write(string s) { Lines.Enqueue(s); }
        public override void WriteLine(string s) { Lines.Enqueue(s); }
        public int Count(string s) => Lines.Count(l => l.Contains(s));
    }

    /// <summary>What 012's worker posts back to the window's thread, run when this thread pumps (as CI3GS's loop does).</summary>
    class Posted : SynchronizationContext
    {
        readonly ConcurrentQueue<Action> m_work = new ConcurrentQueue<Action>();
        /// <summary>
        /// Posts are queued, not run, so the worker's callbacks run only on the test thread, inside
        /// Pump.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => m_work.Enqueue(() => d(state));
        public void Pump()
        {
            while (m_work.TryDequeue(out Action work)) work();
            Application.DoEvents();
            // Each pump takes at least 50 ms. That bounds the waits: Open's 600 pumps take about
            // 30 s, Ended's 400 about 20 s, and the archive loop's 200 about 10 s.
            Thread.Sleep(50);
        }
    }

    const string c_strSilentOK = "CI3FX's Silent-Mode Activation OK.";

    /// <summary>Pumps (as CI3GS's loop does) until a form T of CI3FX is visible (on 012's thread).</summary>
    static T Open<T>(Posted posted) where T : Form
    {
        T form = null;
        for (int i = 0; i < 600 && form == null; i++)
        {
            posted.Pump();
            form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }
        Assert.NotNull(form);
        return form;
    }

    /// <summary>Pumps until the command's end has reached the window (which restarts the deposit wait, silent mode).</summary>
    static void Ended(Posted posted, Log log, int iEnds)
    {
        // Each command's end restarts the deposit wait, which logs the silent-mode line once more,
        // so exactly one more line is expected.
        for (int i = 0; i < 400 && log.Count(c_strSilentOK) == iEnds; i++) posted.Pump();
        Assert.Equal(iEnds + 1, log.Count(c_strSilentOK));
    }

    /// <summary>Clicks the tray item, waits for CI3FX's screen T, reads it on its thread and closes it, then waits for the command's end.</summary>
    static T Screen<T>(frmMain frm, string strItem, Posted posted, Log log, Func<T, int> read, out int iRead) where T : Form
    {
        // The count is taken before the click, so this command's end is told apart from earlier
        // ones.
        int iEnds = log.Count(c_strSilentOK);
        TestUtil.Call(frm, strItem, null, EventArgs.Empty);
        T form = Open<T>(posted);
        Thread.Sleep(500);
        // Reading and closing run through Invoke, on the screen's own thread and not on the test
        // thread.
        iRead = (int)form.Invoke(new Func<int>(() => { int n = read(form); form.Close(); return n; }));
        Ended(posted, log, iEnds);
        return form;
    }

    [Fact]
    public void Job1_DepositItemsOpenCI3FXsScreens_EachEndReachesTheWindow_WhichRestartsTheDepositWait()
    {
        TestUtil.Call(typeof(CI3FXIfcTests), "WaitForSingleCopyLock");
        CI3FXStartsIn(TestUtil.BinDir);
        CI3GSTests.Station("dep_menu", cfg => cfg.Replace("<AutoRunEnable>OFF", "<AutoRunEnable>ON"),
                           ini => ini.Replace("AppEn=0", "AppEn=1").Replace("AutoRunSilentMode=0", "AutoRunSilentMode=1"));
        foreach (string f in new[] { "Default_sftp.xml", "CI3GS.ini", "ReportTemplateMain.txt", "ReportTemplateMainMultipage.txt", "ReportTemplateTableRow.txt" })
            File.Copy(Path.Combine(TestUtil.BinDir, f), f);
        Directory.CreateDirectory("In");
        Directory.CreateDirectory("Archive");
        File.WriteAllText("In/cheques.txt", ZalleRoDepositTests.ChequeLines);

        Log log = new Log();
        Trace.Listeners.Add(log);
        // The current context is kept so the finally block can restore it for whatever runs on
        // this thread next.
        SynchronizationContext context = SynchronizationContext.Current;
        var posted = new Posted();
        frmMain frm = CI3GSTests.Loaded();
        try
        {
            // Behind the licence check the deposit items are on; the check starts the deposit wait (silent mode).
            Assert.True(Licence(frm));
            TestUtil.Call(frm, "cmsMain_Opening", null, new System.ComponentModel.CancelEventArgs());
            Assert.True(new[] { "tsmCreateDepositFile", "tsmArchiveDepositOpen", "tsmChqDeposit_StandAlone", "tsmArchiveOpen" }.All(n => Item(frm, n).Enabled));
            // The licence check started the deposit wait once, so exactly one silent-mode line is
            // logged before any item is clicked.
            Assert.Equal(1, log.Count(c_strSilentOK));
            // Set before the first click, so that posts made through the current context go to
            // Pump.
            SynchronizationContext.SetSynchronizationContext(posted);

            // Create deposit file: the input folder's file, its three valid cheques.
            Screen<DepositMainForm>(frm, "tsmCreateDepositFile_Click", posted, log, f => f.m_validChecksTable.Rows.Count, out int iCheques);
            Assert.Equal(3, iCheques);
            // Only the create-deposit click has run so far, so exactly one valid StartDeposit
            // completion is logged.
            Assert.Equal(1, log.Count("[sclsCI3FX_Ifc-OnASyncCmdCompleted]: Start(Valid, Methode=\"StartDeposit\", ThrdOK=\"True\", ResMthd=\"True\""));
            Assert.True(log.Count("[frmMain-sclsCI3FX_Ifc_EVH_ASyncCmdCompleted]: Start.") >= 1);

            // Stand-alone: the accounts only, no cheques.
            Screen<DepositMainForm>(frm, "tsmChqDeposit_StandAlone_Click", posted, log,
                                    f => f.m_inputCheckDataList == null ? 0 : f.m_inputCheckDataList.Count(c => c.CheckNumber != 0), out iCheques);
            Assert.Equal(0, iCheques);

            // Deposit archive: two deposits, the bank's reply to one fetched into the archive folder. The grid draws both
            // rows, that one with its first feedback; a real double click on it reopens the deposit on its cheques.
            ZalleRoTests.WriteArchive("Archive", "010125103000", 20, 461, 123456, "1", "00123456##20250101_103000##.L20", "100.00", "250.50");
            ZalleRoTests.WriteArchive("Archive", "020125113000", 10, 800, 654321, "2", "GVEA0201113000000", "75.25");
            File.WriteAllText("Archive/1_2_00123456##20250101_103000##.L20.pdf", "pdf");
            var errors = new ConcurrentQueue<Exception>();
            // Collects exceptions raised on the forms' threads while the grid draws and while the
            // double click is handled.
            ThreadExceptionEventHandler onError = (s, e) => errors.Enqueue(e.Exception);
            Application.ThreadException += onError;
            int iEnds = log.Count(c_strSilentOK);
            TestUtil.Call(frm, "tsmArchiveDepositOpen_Click", null, EventArgs.Empty);
            ArchiveForm archive = Open<ArchiveForm>(posted);
            DataGridView grid = TestUtil.Get<DataGridView>(archive, "archivesDataGridView");
            System.Drawing.Point? click = null;
            bool bReread = false;
            for (int i = 0; i < 200 && click == null; i++)
            {
                posted.Pump();
                click = (System.Drawing.Point?)archive.Invoke(new Func<System.Drawing.Point?>(() =>
                {
                    // Returns null, so the loop pumps again, until the filter box is enabled.
                    if (!TestUtil.Get<ComboBox>(archive, "filterComboBox").Enabled) return null;
                    // The first load's parallel tasks can lose a row under Mono: read again as choosing "all" does.
                    if (grid.Rows.Count != 2 && !bReread) { bReread = true; archive.resetVisibleRange(); archive.repopulateGrid(); }
                    if (grid.Rows.Count != 2) return null;
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => ((ArchiveDataHolder)r.Cells["ArchiveDataHolder"].Value)
                        .FeedbackHandler.getFeedbackStatus()[0] == FeedbackFilesHandler.FeedbackStatus.OK);
                    Assert.IsAssignableFrom<System.Drawing.Image>(row.Cells["FirstFeedback"].FormattedValue);
                    // Drawing the grid to a bitmap runs its paint path, so errors in drawing the
                    // rows surface through ThreadException.
                    grid.DrawToBitmap(new System.Drawing.Bitmap(grid.Width, grid.Height), new System.Drawing.Rectangle(0, 0, grid.Width, grid.Height));
                    System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns["Date"].Index, row.Index, false);
                    // Screen coordinates of the Date cell's centre, because xdotool moves the real
                    // pointer.
                    return grid.PointToScreen(new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
                }));
            }
            Assert.NotNull(click);
            // Two clicks of button 1, 100 ms apart. WaitForExit makes the clicks finish before
            // pumping starts.
            Process.Start("xdotool", "mousemove " + click.Value.X + " " + click.Value.Y + " click --repeat 2 --delay 100 1").WaitForExit();
            DepositMainForm reopened = Open<DepositMainForm>(posted);
            // The first deposit was written with two amounts (100.00 and 250.50), so the reopened
            // screen shows two cheque rows.
            Assert.Equal(2, (int)reopened.Invoke(new Func<int>(() => { int n = reopened.m_validChecksTable.Rows.Count; reopened.Close(); return n; })));
            Ended(posted, log, iEnds);
            Application.ThreadException -= onError;
            Assert.Empty(errors);
            Assert.False(frm.IsDisposed);

            // Scan archive: the same screen.
            Screen<ArchiveForm>(frm, "tsmArchiveOpen_Click", posted, log, f => 0, out _);
            // Four screens (create, stand-alone, deposit archive, scan archive) give four valid
            // completions.
            Assert.Equal(4, log.Count("[sclsCI3FX_Ifc-OnASyncCmdCompleted]: Start(Valid"));

            // The wait the window restarted after the last screen is on.
            DepositProcessor proc = TestUtil.Get<DepositProcessor>(typeof(ZalleRoAPI), "s_processor");
            Assert.True(proc.InputConfiguration.WaitForFileChange && !proc.FileWatchIsCancelled);
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(context);
            TestUtil.Call(frm, "frmMain_ForceEvent_FormClosingClosed", CloseReason.UserClosing);
            frm.Dispose();
            Trace.Listeners.Remove(log);
        }
    }

    [Fact]
    public void Job2_WithoutCI3FXDll_TheDepositItemsStayOff_AClickGetsTheCodesNotice()
    {
        try
        {
            // The initializer runs in a new, empty folder, where FX finds no CI3FX.dll.
            CI3FXStartsIn(TestUtil.NewDir("dep_nodll"));
            CI3GSTests.Station("dep_nodll_station", null, ini => ini.Replace("AppEn=0", "AppEn=1"));
            Directory.CreateDirectory("Archive");
            frmMain frm = CI3GSTests.Loaded();
            Assert.True(Licence(frm));
            TestUtil.Call(frm, "cmsMain_Opening", null, new System.ComponentModel.CancelEventArgs());
            // The flag is 0 even though the ini sets AppEn=1, because CI3FX.dll was not found.
            Assert.Equal(0, TestUtil.Get<int>(frm, "m_DepositFile_iAppEn"));
            Assert.True(new[] { "tsmCreateDepositFile", "tsmArchiveDepositOpen", "tsmChqDeposit_StandAlone" }.All(n => !Item(frm, n).Enabled));
            Assert.Equal("./Archive", Item(frm, "tsmArchiveDepositOpen").ToolTipText);

            TestUtil.Call(frm, "tsmCreateDepositFile_Click", null, EventArgs.Empty);
            Assert.Equal("תקלה בממשק למערכת הפקדת הקבצים - לא מאופשר, לא קיים או לא מאותחל...", TestUtil.Get<NotifyIcon>(frm, "ntfMain").BalloonTipText);
            frm.Dispose();
        }
        finally { CI3FXStartsIn(TestUtil.BinDir); }
    }

    [Fact]
    public void Job3_ChexSignIn_UserCodeWorkspace_ThenSuccess_AWrongCodeStopsThereWithItsMessage()
    {
        string strData = TestUtil.NewDir("chex_signin");
        File.WriteAllText(Path.Combine(strData, "users.json"),
            "{\"clerk\":{\"password\":\"Pass7\",\"workspaces\":[{\"id\":\"W1\",\"name\":\"Main\"},{\"id\":\"W2\",\"name\":\"Branch\"}]}}");
        string strUrl = Chex(strData);
        CI3GSTests.Station("dep_chex", cfg => Hw(cfg, strUrl));
        frmMain frm = CI3GSTests.Loaded();

        // Each step's form gets its input and OK (once); a message box is read and closed.
        (string[] forms, string box, ChexAuthHandler handler) SignIn(string strCode)
        {
            var seen = new System.Collections.Generic.List<string>();
            string strBox = null;
            ChexAuthHandler h = null;
            CI3GSTests.WhileModal(() => TestUtil.Call(frm, "connect2ChexMenuItem_Click", null, EventArgs.Empty), open =>
            {
                Form box = open.FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
                // Returning false keeps the wait going. It ends once the success form has been
                // handled.
                if (box != null) { strBox = TestUtil.Get<string>(box, "msgbox_text"); box.Close(); return false; }
                // Tag marks a form as handled, so each step gets its input and its OK only once.
                Form f = open.LastOrDefault(x => x != frm && x.Visible && x.Tag == null);
                if (f == null) return false;
                f.Tag = "done";
                seen.Add(f.GetType().Name);
                if (f is ChexStepForm) h = TestUtil.Get<ChexAuthHandler>(f, "m_handler");
                if (f is ChexAuthForm) { TestUtil.Get<TextBox>(f, "tbxUser").Text = "clerk"; TestUtil.Get<TextBox>(f, "tbxPassword").Text = "Pass7"; }
                // With no code given, the one-time code comes from the file the CheX server writes
                // for the clerk.
                if (f is OTPForm) TestUtil.Get<TextBox>(f, "tbxCode").Text = strCode ?? File.ReadAllText(Path.Combine(strData, "otp_clerk.txt"));
                if (f is ChexWorkspaceChoseForm) TestUtil.Get<ComboBox>(f, "cmbWorkspaces").SelectedIndex = 1;
                if (f is ChexStepForm) TestUtil.Get<Button>(f, "btnOK").PerformClick(); else f.Close();
                return f is ChexAuthSuccessForm;
            });
            return (seen.ToArray(), strBox, h);
        }

        var ok = SignIn(null);
        Assert.Equal(new[] { "ChexAuthForm", "OTPForm", "ChexWorkspaceChoseForm", "ChexAuthSuccessForm" }, ok.forms);
        Assert.Null(ok.box);
        Assert.Equal(new[] { "Main", "Branch" }, ok.handler.Workspaces.Select(w => w.Value));
        Assert.Equal("W2", ok.handler.WorkspaceId);

        var wrong = SignIn("000000x");
        // A wrong code stops the flow after the OTP step, so no workspace or success form appears.
        Assert.Equal(new[] { "ChexAuthForm", "OTPForm" }, wrong.forms);
        Assert.Equal("הקוד החד-פעמי שגוי...\n\nwrong code", wrong.box);
        Assert.False(wrong.handler.Succeded);
        frm.Dispose();
    }

    [Fact]
    public void Job4_TheFlowTakesTheBackPrintLine_PrintAgainPutsItBackOnce_TheArchivedChequeGoesToChex()
    {
        string strData = TestUtil.NewDir("chex_upload");
        string strUrl = Chex(strData);
        string dir = (string)TestUtil.Call(typeof(CI3GSChequeFlowTests), "Station", "dep_print", (Func<string, string>)(cfg =>
        {
            int i = cfg.IndexOf("<Print>Off</Print>");
            // Only the first Print element is switched to the clipboard mode.
            cfg = cfg.Substring(0, i) + "<Print>On_Clipboard</Print>" + cfg.Substring(i + "<Print>Off</Print>".Length);
            return Hw(cfg.Replace("<Enable_Smart>False", "<Enable_Smart>True").Replace("<Upload_Chex>OFF", "<Upload_Chex>ON"), strUrl);
        }));
        // The clerk's window: an xterm that takes the typed line and, on Ctrl+C, copies its back-print line (OSC 52).
        File.WriteAllText("clerk.sh", "#!/bin/sh\nB=$(printf 'GS<Deposit 77/n12-345>GS' | base64)\ntrap 'printf \"\\033]52;c;%s\\007\" \"$B\"' INT\n" +
                                      "while :; do cat >> typed.txt; done\n");
        Process.Start("chmod", "+x clerk.sh").WaitForExit();
        Process clerk = Process.Start("xterm", "-xrm XTerm*allowWindowOps:true -T deposit -e ./clerk.sh");
        frmMain frm = (frmMain)TestUtil.Call(typeof(CI3GSChequeFlowTests), "Loaded");
        try
        {
            // The window is found by its exact title ("deposit", set with -T), and focus is given
            // to it so the flow types into it.
            Process.Start("xdotool", "search --sync --onlyvisible --name ^deposit$ windowfocus --sync").WaitForExit();
            // Something other than the back-print line is put on the clipboard first, so the empty
            // check after the flow shows the flow took the line from it.
            Clipboard.SetText("earlier");
            Assert.Empty((string[])TestUtil.Call(typeof(CI3GSChequeFlowTests), "RunCheque", frm, (Func<frmChequeDetails, bool>)(dlg =>
            {
                TestUtil.Call(typeof(CI3GSChequeFlowTests), "Accept", dlg, "150.5", "15/01/2027");
                return true;
            })));
            Assert.Equal("", Clipboard.GetText());

            TestUtil.Call(frm, "toolStripMenuPrintAgainItem_Click", null, EventArgs.Empty);
            Assert.Equal("GS<Deposit 77/n12-345>GS", Clipboard.GetText());
            Clipboard.Clear();
            // The line is put back only once: after Clear, a second Print again leaves the
            // clipboard empty.
            TestUtil.Call(frm, "toolStripMenuPrintAgainItem_Click", null, EventArgs.Empty);
            Assert.Equal("", Clipboard.GetText());
        }
        finally { clerk.Kill(); frm.Dispose(); }

        Assert.StartsWith("0000001234\t12\t345\t11", File.ReadAllText(Path.Combine(dir, "typed.txt")));
        var check = Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(Path.Combine(strData, "checks.json"))).Single();
        // The fields are compared as long, because the JSON's integers are read as long, and the
        // boxed values are compared with Equals.
        Assert.Equal(new object[] { 12L, 345L, 567890L, 1234L }, new[] { "bank", "branch", "account", "checkNumber" }.Select(k => (object)(long)check[k]));
    }
}
