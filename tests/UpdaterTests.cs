using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class UpdaterTests
{
    [Fact]
    public void CI3GS_Update_CopiesUpdateFolderOverInstallFolder()
    {
        string dir = TestUtil.NewDir("upd");
        Directory.CreateDirectory(Path.Combine(dir, "Update", "sub"));
        File.WriteAllText(Path.Combine(dir, "Update", "a.txt"), "a");
        File.WriteAllText(Path.Combine(dir, "Update", "sub", "b.txt"), "b");
        Directory.SetCurrentDirectory(dir);

        var form = new CI3GS_Update.frmMain();
        TestUtil.Call(form, "SM_Main");

        Assert.Equal("a", File.ReadAllText(Path.Combine(dir, "a.txt")));
        Assert.Equal("b", File.ReadAllText(Path.Combine(dir, "sub", "b.txt")));
        Assert.Equal("ההתקנה הסתיימה בהצלחה!", TestUtil.Get<Label>(form, "lblUserMsg").Text);
    }

    [Fact]
    public void CI3GS_Update_GivesUpWhileCI3GSStaysActive()
    {
        string dir = TestUtil.NewDir("upd_busy");
        Directory.CreateDirectory(Path.Combine(dir, "Update"));
        File.WriteAllText(Path.Combine(dir, "Update", "a.txt"), "a");
        File.Copy("/bin/sleep", Path.Combine(dir, "CI3GS"));
        Directory.SetCurrentDirectory(dir);
        using (Process ci3gs = Process.Start(Path.Combine(dir, "CI3GS"), "60"))
        {
            try
            {
                var form = new CI3GS_Update.frmMain();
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
        string dir = TestUtil.NewDir("idfw");
        File.Copy(Path.Combine(TestUtil.BinDir, "IDealUpgrader.exe"), Path.Combine(dir, "IDealUpgrader_1.exe"));
        Directory.SetCurrentDirectory(dir);

        var form = new CI3GS_UpdateIDFW.frmMain();
        var watch = Stopwatch.StartNew();
        TestUtil.Call(form, "SM_Main");
        Assert.Equal("Wait_IDFWUpdater", TestUtil.Get<Label>(form, "lblActivitySign").Text);
        while (TestUtil.Get<Label>(form, "lblActivitySign").Text != "Close" && watch.Elapsed.TotalSeconds < 30)
        {
            Thread.Sleep(1000);
            TestUtil.Call(form, "SM_Main");
        }

        Assert.True(watch.Elapsed.TotalSeconds >= 4, "the stand-in waits 5 s");
        Assert.Equal("ההתקנה הסתיימה בהצלחה!", TestUtil.Get<Label>(form, "lblUserMsg").Text);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void UpdateIDFW_NeedsExactlyOneUpgrader(int count)
    {
        string dir = TestUtil.NewDir("idfw_n");
        for (int i = 0; i < count; i++)
            File.Copy(Path.Combine(TestUtil.BinDir, "IDealUpgrader.exe"), Path.Combine(dir, "IDealUpgrader_" + i + ".exe"));
        Directory.SetCurrentDirectory(dir);

        var form = new CI3GS_UpdateIDFW.frmMain();
        TestUtil.Call(form, "SM_Main");

        Assert.Equal("Close", TestUtil.Get<Label>(form, "lblActivitySign").Text);
        Assert.StartsWith("שגיאה", TestUtil.Get<Label>(form, "lblUserMsg").Text);
    }
}
