using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalleRo;
using D = ZalleRoDepositTests;

/// <summary>
/// 006's deposit screen, opened by ZalleRoAPI.processDeposits as 012 calls it (GUI mode), and the
/// silent deposit. A timer on the test thread works the screen and closes the reports and message
/// boxes it opens, keeping their captions.
/// </summary>
public class ZalleRoDepositScreenTests
{
    /// <summary>What came up while a deposit ran: the final reports' pages and the other windows' captions.</summary>
    class Screen
    {
        public List<string> Reports = new List<string>();
        public List<string> Boxes = new List<string>();
        public DepositMainForm Form;
        public bool Result;
    }

    static readonly string Later = DateTime.Now.AddDays(30).ToString("dd/MM/yyyy");

    /// <summary>
    /// The work folder of 006's deposit tests with its images and a configuration for the bank's
    /// account in GUI mode (message boxes shown), changed further by the pairs given.
    /// </summary>
    static void Setup(string name, string bank, params string[] replace)
    {
        if (name != null)
        {
            D.Setup(name);
        }
        D.Config("ByCol", bank, "123456", "NA", "Deposits" + bank);
        string config = File.ReadAllText("CI3GS_Config.xml").Replace("<SilentMode>ON", "<SilentMode>OFF");
        for (int i = 0; i < replace.Length; i += 2)
        {
            config = config.Replace(replace[i], replace[i + 1]);
        }
        File.WriteAllText("CI3GS_Config.xml", config);
    }

    /// <summary>
    /// Runs call on this thread; once the deposit screen is up and its images fetched, act works it.
    /// Any other window is closed as it comes up: a final report after its page is kept, another
    /// window, unless answer takes it, after its caption is kept.
    /// </summary>
    static Screen Run(Func<bool> call, Action<DepositMainForm> act, Func<Form, bool> answer = null)
    {
        var screen = new Screen();
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        int ticks = 0;
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form is DepositMainForm deposit)
                {
                    // A screen that a failed step leaves open is closed after 30 s.
                    if (++ticks == 150)
                    {
                        deposit.Close();
                    }
                    else if (screen.Form == null && TestUtil.Get<bool>(deposit, "m_imagesFetched"))
                    {
                        screen.Form = deposit;
                        deposit.BeginInvoke(new Action(() => act(deposit)));
                    }
                }
                else if (form is FinalReportForm)
                {
                    screen.Reports.Add(File.ReadAllText("output.html"));
                    form.Close();
                }
                else if (form.Visible && (answer == null || !answer(form)))
                {
                    screen.Boxes.Add(form.Text);
                    form.Close();
                }
            }
        };
        timer.Start();
        ZalleRoAPI.initApiIgnoreOtherCopies();
        screen.Result = call();
        timer.Stop();
        return screen;
    }

    /// <summary>
    /// What the watcher threads post, run by the thread that pumps it, as CI3GS's window thread
    /// runs it. (Mono's WinForms context sends its posts to the first thread that used it.)
    /// </summary>
    class PostedWork : SynchronizationContext
    {
        readonly System.Collections.Concurrent.ConcurrentQueue<Action> m_work = new System.Collections.Concurrent.ConcurrentQueue<Action>();

        public override void Post(SendOrPostCallback d, object state) => m_work.Enqueue(() => d(state));

        public void Pump()
        {
            while (m_work.TryDequeue(out Action work))
            {
                work();
            }
            Application.DoEvents();
            Thread.Sleep(50);
        }
    }

    static bool ProcessDeposits(bool wait = false, bool standAlone = false) =>
        ZalleRoAPI.processDeposits(".\\CI3GS_Config.xml", "sftp.xml", wait, standAlone, true, new List<int> { -1 });

    static void Click(DepositMainForm form, string button) => TestUtil.Get<Button>(form, button).PerformClick();

    static DataGridView Grid(DepositMainForm form, string name) => TestUtil.Get<DataGridView>(form, name);

    [Fact]
    public void OneShot_TwoFilesAskWhichFirst_TheScreenListsItsCheques_TheUntickedOneStaysOut()
    {
        Setup("screen", "20");
        File.WriteAllText("In/cheques.txt", D.ChequeLines);
        File.WriteAllText("In/other.txt", "");
        string dialog = null;
        int[] rows = null;
        bool[] continueEnabled = null;
        Screen screen = Run(() => ProcessDeposits(), form =>
        {
            rows = new[] { form.m_validChecksTable.Rows.Count, Grid(form, "duplicateChecksGridView").Rows.Count, Grid(form, "malformedLinesGridView").Rows.Count,
                (int)form.m_validChecksTable.Rows[0]["hasImage"] };
            // The header's check box clears every row, then ticks them all again.
            var header = new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            TestUtil.Call(form, "validChecksGridView_ColumnHeaderMouseClick", null, header);
            continueEnabled = new[] { TestUtil.Get<Button>(form, "continueButton").Enabled, false };
            TestUtil.Call(form, "validChecksGridView_ColumnHeaderMouseClick", null, header);
            continueEnabled[1] = TestUtil.Get<Button>(form, "continueButton").Enabled;
            TestUtil.Call(form, "validChecksGridView_CellClick", null, new DataGridViewCellEventArgs(0, 1));
            Click(form, "continueButton");
        }, form =>
        {
            // Mono's file dialog: its second combo box takes the file name.
            dialog = form.Text;
            form.Controls.OfType<ComboBox>().ElementAt(1).Text = "cheques.txt";
            form.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            return true;
        });

        Assert.True(screen.Result);
        Assert.Equal("בחר קובץ קלט", dialog);
        Assert.Equal(new[] { 3, 1, 1, 1 }, rows);
        Assert.Equal(new[] { false, true }, continueEnabled);
        string[] records = D.Records("Deposits20", @"\.L20$", @"\.L20\.zip$", out List<string> entries);
        Assert.Equal(3, records.Length);
        Assert.Contains(records, r => r.Contains("0000001234"));
        Assert.DoesNotContain(records, r => r.Contains("0000000077"));
        Assert.Equal(8, entries.Count(e => e.EndsWith("jpg") || e.EndsWith("tif")));
        Assert.Single(Directory.GetFiles("Archive", "VER1#*#20#461#123456#2#137.75.txt"));
        Assert.Contains("137.75", screen.Reports.Single());
    }

    /// <summary>Types the cheques into the grid's last rows through the X keyboard (xdotool), field after field with Tab, then runs done.</summary>
    static void Type(DepositMainForm form, string[][] cheques, Action done)
    {
        DataGridView grid = Grid(form, "validChecksGridView");
        new Thread(() =>
        {
            foreach (string[] cheque in cheques)
            {
                Point cell = (Point)form.Invoke(new Func<Point>(() =>
                {
                    grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[1];
                    Rectangle r = grid.GetCellDisplayRectangle(1, grid.Rows.Count - 1, false);
                    return grid.PointToScreen(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
                }));
                D.Run("xdotool", "mousemove " + cell.X + " " + cell.Y + " click 1");
                foreach (string field in cheque)
                {
                    if (field.Length > 0)
                    {
                        D.Run("xdotool", "type " + field);
                    }
                    D.Run("xdotool", "key Tab");
                }
                Thread.Sleep(300);
            }
            form.BeginInvoke(done);
        }).Start();
    }

    [Fact]
    public void StandAlone_ChequesTypedInTheGrid_AreDeposited()
    {
        Setup("standalone", "20");
        string[] errors = null;
        Screen screen = Run(() => ProcessDeposits(standAlone: true), form => Type(form, new[]
        {
            new[] { "1234", "100.50", "01/03/2024", "12", "345", "", "567890" },
            new[] { "555", "37.25", "06/03/2024", "20", "461", "", "98765" },
            new[] { "77", "5", "01/03/2024", "31", "12", "", "" },
        }, () =>
        {
            errors = form.m_validChecksTable.Rows.Cast<DataRow>().Select(r => r.RowError).ToArray();
            Click(form, "continueButton");
        }));

        Assert.True(screen.Result);
        // The third cheque lacks its account: its row says so and stays out (unticked); an empty row waits for the next cheque.
        Assert.Equal(new[] { "", "", "מספר חשבון קצר מדי", "" }, errors);
        string[] records = D.Records("Deposits20", @"\.L20$", @"\.L20\.zip$", out List<string> entries);
        Assert.Equal(3, records.Length);
        Assert.Equal(8, entries.Count(e => e.EndsWith("jpg") || e.EndsWith("tif")));
        Assert.Single(Directory.GetFiles("Archive", "VER1#*#20#461#123456#2#137.75.txt"));
        Assert.Contains("137.75", screen.Reports.Single());
    }

    [Fact]
    public void WatchMode_ADroppedFileStartsTheDeposit_CancelEndsTheWait()
    {
        Setup("watch", "20", "<AutoRunEnable>OFF", "<AutoRunEnable>ON", "<DeleteAtEnd>OFF", "<DeleteAtEnd>ON");
        File.WriteAllText("cheques.txt", D.ChequeLines);
        SynchronizationContext context = SynchronizationContext.Current;
        var posted = new PostedWork();
        SynchronizationContext.SetSynchronizationContext(posted);
        bool cancelled = false;
        try
        {
            Screen screen = Run(() =>
            {
                bool watching = ProcessDeposits(wait: true);
                // The watchers start on pool threads.
                Thread.Sleep(1000);
                File.Move("cheques.txt", "In/cheques.txt");
                for (int i = 0; i < 400 && !Directory.GetFiles("Archive", "VER1#*").Any(); i++)
                {
                    posted.Pump();
                }
                cancelled = ZalleRoAPI.cancelWaitForFileSystemChanges();
                File.WriteAllText("In/more.txt", D.ChequeLines);
                for (int i = 0; i < 40; i++)
                {
                    posted.Pump();
                }
                return watching;
            }, form => Click(form, "continueButton"));

            Assert.True(screen.Result);
            Assert.True(cancelled);
            Assert.Single(screen.Reports);
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(context);
        }
        Assert.Single(Directory.GetFiles("Archive", "VER1#*#20#461#123456#3#2637.75.txt"));
        // The deposited file is deleted at the end; the one dropped after the wait ended is left.
        Assert.False(File.Exists("In/cheques.txt"));
        Assert.True(File.Exists("In/more.txt"));
    }

    [Fact]
    public void Silent_TheWholeDepositRunsWithoutAWindow_CashAndDeferredApart()
    {
        D.Setup("silent");
        D.Config("ByCol", "20", "123456", "NA", "Deposits");
        File.WriteAllText("In/cheques.txt", D.ChequeLines.Replace("06/03/2024", Later));
        Screen screen = Run(() => ProcessDeposits(), form => { });

        Assert.True(screen.Result);
        Assert.Null(screen.Form);
        Assert.Empty(screen.Boxes);
        Assert.Empty(screen.Reports);
        Assert.Contains("DepositType:cash", File.ReadAllText(Directory.GetFiles("Archive", "VER1#*#2#2600.50.txt").Single()));
        string deferred = File.ReadAllText(Directory.GetFiles("Archive", "VER1#*#1#37.25.txt").Single());
        Assert.Contains("DepositType:deferred", deferred);
        Assert.Contains("PresenceRequired:yes", deferred);
    }

    [Fact]
    public void Rules_RestrictedBankAndLimitWantPresence_HapoalimRefusesRestricted_CashAndDeferredApart()
    {
        Setup("rules", "20");
        File.WriteAllText("In/cheques.txt", "1234 12 345 567890 100.50 01/03/2024\n" + "88 37 12 4444 2500 05/03/2024\n" +
            "555 20 461 98765 37.25 " + Later + "\n" + "77 31 12 4444 600000 05/03/2024\n");
        int filesAfterRefusals = -1;
        Screen screen = Run(() => ProcessDeposits(), form =>
        {
            // A cheque of a restricted bank, then one at the account's limit: presence is required.
            Click(form, "continueButton");
            TestUtil.Call(form, "validChecksGridView_CellClick", null, new DataGridViewCellEventArgs(0, 1));
            Click(form, "continueButton");
            filesAfterRefusals = Directory.GetFiles("Archive", "VER1#*").Length;
            TestUtil.Get<CheckBox>(form, "presenceRequiredCheckBox").Checked = true;
            Click(form, "continueButton");
        });

        Assert.True(screen.Result);
        Assert.Equal(new[] { "חובת הגעה", "חובת הגעה" }, screen.Boxes);
        Assert.Equal(0, filesAfterRefusals);
        string cash = File.ReadAllText(Directory.GetFiles("Archive", "VER1#*#20#461#123456#2#600100.50.txt").Single());
        Assert.Contains("DepositType:cash", cash);
        Assert.Contains("PresenceRequired:yes", cash);
        Assert.Contains("DepositType:deferred", File.ReadAllText(Directory.GetFiles("Archive", "VER1#*#20#461#123456#1#37.25.txt").Single()));
        Assert.Equal(2, screen.Reports.Count);

        // To a Hapoalim account a cheque of a restricted bank is refused.
        Setup(null, "12");
        screen = Run(() => ProcessDeposits(), form =>
        {
            Click(form, "continueButton");
            form.Close();
        });
        Assert.Equal(new[] { "צ'ק מוגבל" }, screen.Boxes);
        Assert.Empty(Directory.GetFiles("Archive", "VER1#*#12#*"));
    }
}
