using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class UpdaterTests
{
    /// <summary>An install folder: a station with CI3GS.exe and bin/'s libraries, its config on the licence stand-in.</summary>
    static string Install(string name, out Process server)
    {
        // This reuses the station layout from CI3GSTests, then adds the program and its libraries.
        string dir = CI3GSTests.Station(name);
        foreach (string f in Directory.GetFiles(TestUtil.BinDir, "*.dll").Append(Path.Combine(TestUtil.BinDir, "CI3GS.exe")))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        // The licence server started here refuses the program, so a restart ends quickly with that
        // refusal.
        server = CI3GSLicenceTests.StartServer(TestUtil.NewDir("upd_rc"), dir);
        return dir;
    }

    /// <summary>The updater's close restarts CI3GS from the install folder: it reaches the stand-in's refusal and ends.</summary>
    static void ClosingRestartsCI3GS(Form form, string dir, Process server)
    {
        // The server is killed in finally, even when the assert fails, so it never outlives the
        // test.
        try
        {
            // The closing handler is called directly, as a user close would call it.
            TestUtil.Call(form, "frmMain_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
            Assert.Contains("App is Disabled, Exiting App...", CI3GSLicenceTests.RefusedThenEnded(dir));
        }
        finally { server.Kill(); server.WaitForExit(); }
    }

    [Fact]
    public void CI3GS_Update_CopiesUpdateFolderOverInstallFolder()
    {
        string dir = Install("upd", out Process server);
        Directory.CreateDirectory(Path.Combine(dir, "Update", "sub"));
        File.WriteAllText(Path.Combine(dir, "Update", "a.txt"), "a");
        File.WriteAllText(Path.Combine(dir, "Update", "sub", "b.txt"), "b");

        var form = new CI3GS_Update.frmMain();
        // A single call does the whole copy here, with no process by that name running.
        TestUtil.Call(form, "SM_Main");

        Assert.Equal("a", File.ReadAllText(Path.Combine(dir, "a.txt")));
        Assert.Equal("b", File.ReadAllText(Path.Combine(dir, "sub", "b.txt")));
        Assert.Equal("ההתקנה הסתיימה בהצלחה!", TestUtil.Get<Label>(form, "lblUserMsg").Text);
        ClosingRestartsCI3GS(form, dir, server);
    }

    [Fact]
    public void CI3GS_Update_GivesUpWhileCI3GSStaysActive()
    {
        string dir = TestUtil.NewDir("upd_busy");
        Directory.CreateDirectory(Path.Combine(dir, "Update"));
        File.WriteAllText(Path.Combine(dir, "Update", "a.txt"), "a");
        // A copy of sleep under that name keeps a process called CI3GS running for 60 s.
        File.Copy("/bin/sleep", Path.Combine(dir, "CI3GS"));
        Directory.SetCurrentDirectory(dir);
        using (Process ci3gs = Process.Start(Path.Combine(dir, "CI3GS"), "60"))
        {
            try
            {
                var form = new CI3GS_Update.frmMain();
                // Twenty passes give the updater its retries; the process stays active throughout,
                // so it must give up without copying.
                for (int i = 0; i < 20; i++)
                    TestUtil.Call(form, "SM_Main");

                Assert.Contains("CI3GS\" עדיין פעיל", TestUtil.Get<Label>(form, "lblUserMsg").Text);
                Assert.False(File.Exists(Path.Combine(dir, "a.txt")));
            }
            finally { ci3gs.Kill(); }
        }
    }

    [Fact]
    public void UpdateIDFW_RunsTheUpgraderAndWaitsForItsEnd()
    {
        string dir = Install("idfw", out Process server);
        // The "_1" suffix still matches the upgrader name; 0 or 2 copies fail, as the theory below
        // shows.
        File.Copy(Path.Combine(TestUtil.BinDir, "IDealUpgrader.exe"), Path.Combine(dir, "IDealUpgrader_1.exe"));

        var form = new CI3GS_UpdateIDFW.frmMain();
        var watch = Stopwatch.StartNew();
        TestUtil.Call(form, "SM_Main");
        Assert.Equal("Wait_IDFWUpdater", TestUtil.Get<Label>(form, "lblActivitySign").Text);
        // The loop polls once a second and stops at "Close" or after 30 s.
        while (TestUtil.Get<Label>(form, "lblActivitySign").Text != "Close" && watch.Elapsed.TotalSeconds < 30)
        {
            Thread.Sleep(1000);
            TestUtil.Call(form, "SM_Main");
        }

        Assert.True(watch.Elapsed.TotalSeconds >= 4, "the stand-in waits 5 s");
        Assert.Equal("ההתקנה הסתיימה בהצלחה!", TestUtil.Get<Label>(form, "lblUserMsg").Text);
        ClosingRestartsCI3GS(form, dir, server);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void UpdateIDFW_NeedsExactlyOneUpgrader(int count)
    {
        string dir = TestUtil.NewDir("idfw_n");
        for (int i = 0; i < count; i++)
            File.Copy(Path.Combine(TestUtil.BinDir, "IDealUpgrader.exe"), Path.Combine(dir, "IDealUpgrader_" + i + ".exe"));
        // An empty folder or two upgraders, so the updater stops with an error before running
        // anything.
        Directory.SetCurrentDirectory(dir);

        var form = new CI3GS_UpdateIDFW.frmMain();
        TestUtil.Call(form, "SM_Main");

        Assert.Equal("Close", TestUtil.Get<Label>(form, "lblActivitySign").Text);
        Assert.StartsWith("שגיאה", TestUtil.Get<Label>(form, "lblUserMsg").Text);
    }
}
