using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DalriNia;
using RenbeNor;
using Xunit;

/// <summary>RenbeNor (002), the CI3 installation wizard: its start and the pages' jobs, through the real frmMain and pages.</summary>
public class RenbeNorTests
{
    /// <summary>
    /// Runs show; every 100 ms the newest open page or message box that step has not finished with is
    /// handed to step (not while step still runs for it), until step says it is done with that form.
    /// After a minute every form is closed, so that a stuck page fails its test instead of hanging.
    /// </summary>
    static void Drive(Action show, Func<Form, bool> step)
    {
        var done = new HashSet<Form>();
        var busy = new HashSet<Form>();
        DateTime end = DateTime.Now.AddMinutes(1);
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                if (DateTime.Now > end) { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close(); return; }
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !(f is frmMain) && !done.Contains(f) && !busy.Contains(f));
                if (form == null) return;
                busy.Add(form);
                // Posted, so the timer ticks on while step waits in a message box it opened.
                form.BeginInvoke((Action)(() => { try { if (step(form)) done.Add(form); } finally { busy.Remove(form); } }));
            };
            timer.Start();
            show();
        }
    }

    static void Wizard(Func<Form, bool> step) => Drive(() => { using (var frm = new frmMain()) frm.ShowDialog(); }, step);

    static T Get<T>(Form f, string name) => TestUtil.Get<T>(f, name);

    static bool Click(Form f, string button) { Get<Button>(f, button).PerformClick(); return true; }

    static bool IsBox(Form f) => f.GetType().Name.Contains("MessageBox");

    static bool Answer(Form box, string button) { box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick(); return true; }

    /// <summary>
    /// A lower-case test folder (frmConfig and frmVAPI lower-case the paths they pick) with a setup package
    /// config holding two "%%", and an application folder holding CI3GS.exe: a script that leaves "started".
    /// </summary>
    static string Station(string name, out string cfg, out string app)
    {
        string dir = TestUtil.NewDir("renbenor_" + name);
        cfg = Path.Combine(dir, "pkg_cfg.xml");
        File.WriteAllText(cfg, File.ReadAllText(Path.Combine(TestUtil.BinDir, "CI3GS_Config.xml"))
            .Replace("<Path>./Images</Path>", "<Path>%%/Images</Path>").Replace("<ArchivePath>./Archive</ArchivePath>", "<ArchivePath>%%/Archive</ArchivePath>"));
        app = Path.Combine(dir, "app");
        Directory.CreateDirectory(app);
        File.WriteAllText(Path.Combine(app, "CI3GS.exe"), "#!/bin/sh\npwd > started\n");
        System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(app, "CI3GS.exe") + "\"").WaitForExit();
        Environment.SetEnvironmentVariable("ProgramFiles", Path.Combine(dir, "pf"));
        return dir;
    }

    /// <summary>frmConfig with the package config and CI3GS.exe picked, Activate.</summary>
    static bool ConfigActivate(Form f, string cfg, string app)
    {
        Get<TextBox>(f, "tbxLocation_CfgFiles").Text = cfg;
        Get<TextBox>(f, "tbxLocation_App").Text = Path.Combine(app, "CI3GS.exe");
        return Click(f, "btnActivate");
    }

    [Fact]
    public void Wizard_StartsOnConfig_SkipNext_BackPrevious_EscEnds()
    {
        Station("nav", out _, out _);
        var pages = new List<Type>();
        Wizard(f =>
        {
            pages.Add(f.GetType());
            if (pages.Count == 1) return Click(f, "btnSkip");
            if (pages.Count == 2) return Click(f, "btnBack");
            ((Button)f.CancelButton).PerformClick();
            return true;
        });
        Assert.Equal(new[] { typeof(frmConfig), typeof(frmData), typeof(frmConfig) }, pages);
    }

    [Fact]
    public void Config_Activate_CopiesConfigBesideCI3GS()
    {
        Station("cfg", out string cfg, out string app);
        string msg = null;
        Wizard(f =>
        {
            if (f is frmConfig) { ConfigActivate(f, cfg, app); msg = Get<Label>(f, "lblMsg").Text; return true; }
            return Click(f, "btnCancel");
        });
        Assert.StartsWith("קובץ תצורה הועתק בהצלחה.", msg);
        Assert.Equal(File.ReadAllText(cfg), File.ReadAllText(Path.Combine(app, "CI3GS_Config.xml")));
    }

    [Fact]
    public void Data_Activate_MakesFolder_ReplacesPlaceholdersInInstalledConfig()
    {
        string dir = Station("data", out string cfg, out string app);
        string msg = null;
        Wizard(f =>
        {
            if (f is frmConfig) return ConfigActivate(f, cfg, app);
            if (!(f is frmData)) return Click(f, "btnCancel");
            Get<TextBox>(f, "tbxLocation").Text = dir;
            Click(f, "btnActivate");
            msg = Get<Label>(f, "lblMsg").Text;
            return true;
        });
        string data = Path.Combine(dir, "CI3DATA");
        Assert.True(Directory.Exists(data));
        Assert.Contains("[2 החלפות]", msg);
        string installed = File.ReadAllText(Path.Combine(app, "CI3GS_Config.xml"));
        Assert.Contains("<Path>" + data + "/Images</Path>", installed);
        Assert.DoesNotContain("%%", installed);
        Assert.Equal(File.ReadAllText(cfg), File.ReadAllText(Path.Combine(app, "CI3GS_ConfigBkup_InstlHlpr.xml")));
    }

    [Fact]
    public void Archive_MatchToData_CreatesFolder_DalriNiaSavesArchiveInInstalledConfig()
    {
        string dir = Station("arch", out string cfg, out string app);
        Wizard(f =>
        {
            if (IsBox(f)) return Answer(f, "Yes");    // "create the archive folder?"
            if (f is frmConfig) return ConfigActivate(f, cfg, app);
            if (f is frmData) { Get<TextBox>(f, "tbxLocation").Text = dir; return Click(f, "btnActivate"); }
            if (!(f is frmArchive)) return Click(f, "btnCancel");
            Get<CheckBox>(f, "cbxArchiveEn").Checked = true;
            Click(f, "btnLocation_MatchToData");
            return Click(f, "btnActivate");
        });
        string archive = Path.Combine(dir, "CI3DATA", "Archive");
        Assert.True(Directory.Exists(archive));
        FileConfig.Gen_strFileName = Path.Combine(app, "CI3GS_Config.xml");
        Assert.True((int)FileConfig.XML_eLoad() < 200);
        Assert.True(FileConfig.cfg.val.Archive.bEnable);
        Assert.Equal(archive, FileConfig.cfg.val.Archive.strPath);
    }

    [Fact]
    public void Sftp_ListsBanksOfDefaultFile_DuplicatedRowSaved()
    {
        string dir = TestUtil.NewDir("renbenor_sftp");
        Environment.SetEnvironmentVariable("ProgramFiles", dir);
        string file = Path.Combine(dir, "CallaVio", "PRIRENIX", "Default_sftp.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.Copy(Path.Combine(TestUtil.BinDir, "Default_sftp.xml"), file);
        Func<int[]> banks = () => ZalleRo.ZalleRoAPI.processFtpConfiguration(file, false).BanksList.Select(b => b.BankNumber).ToArray();
        int[] before = banks();
        int[] listed = null;
        using (var page = new frmSftp())
        {
            Drive(() => page.ShowDialog(), f =>
            {
                var table = (DataTable)Get<DataGridView>(f, "sftpDataGridView").DataSource;
                listed = table.Rows.Cast<DataRow>().Select(r => (int)r["בנק"]).ToArray();
                table.Rows[1]["chkBxSelect"] = true;
                Click(f, "multiSftpRowButton");
                return Click(f, "btnActivate");
            });
            Assert.Equal(FormExitCodes.Accept, page.eFormExitCode);
        }
        Assert.Equal(before, listed);
        Assert.Equal(before.Take(2).Concat(before.Skip(1)), banks());
    }

    [Fact]
    public void VAPI_InstallerExitCodeDecidesMessage_SuccessCloses()
    {
        string dir = TestUtil.NewDir("renbenor_vapi");
        string bat = Path.Combine(dir, "silsetup_ci3gs.bat");
        Func<int, string> installer = code => "mono \"" + Path.Combine(TestUtil.BinDir, "VAPISetup.exe") + "\" " + code + " 0\r\n";
        File.WriteAllText(bat, installer(3));
        var msgs = new List<string>();
        using (var page = new frmVAPI())
        {
            Assert.True(page.bSetClassLocationProps_Batch(bat));
            Drive(() => page.ShowDialog(), f =>
            {
                // Once at the start and once after the failed run: note the message, then Activate
                // (the second time with the installer told to end with 0).
                if (!Get<Button>(f, "btnActivate").Enabled || msgs.Count == 2) return false;
                msgs.Add(Get<Label>(f, "lblMsg").Text);
                if (msgs.Count == 2) File.WriteAllText(bat, installer(0));
                return !Click(f, "btnActivate");
            });
            msgs.Add(Get<Label>(page, "lblMsg").Text);
        }
        Assert.Equal("שגיאה במהלך ההתקנה... 3", msgs[1]);
        Assert.Equal("ההתקנה בוצעה בהצלחה.", msgs.Last());
    }

    [Fact]
    public void General_StartupShortcutAddedThenRemoved()
    {
        string dir = TestUtil.NewDir("renbenor_gen");
        string desktop = Directory.CreateDirectory(Path.Combine(dir, "desktop")).FullName;
        string startup = Directory.CreateDirectory(Path.Combine(dir, "startup")).FullName;
        File.WriteAllText(Path.Combine(desktop, "CI3GS.lnk"), "shortcut");
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
        Environment.SetEnvironmentVariable("CommonStartup", startup);
        Environment.SetEnvironmentVariable("Startup", startup);
        foreach (bool bOn in new[] { true, false })
        {
            using (var page = new frmGeneral())
            {
                page.app_bActivateAtStartup = bOn;
                Drive(() => page.ShowDialog(), f => Click(f, "btnActivate"));
                Assert.Equal(FormExitCodes.Accept, page.eFormExitCode);
            }
            Assert.Equal(bOn, File.Exists(Path.Combine(startup, "CI3GS.lnk")));
        }
    }

    [Fact]
    public void Wizard_AllPagesInOrder_RunAfterInstallStartsCI3GS()
    {
        Station("all", out string cfg, out string app);
        var pages = new List<Type>();
        Wizard(f =>
        {
            pages.Add(f.GetType());
            if (f is frmConfig) return ConfigActivate(f, cfg, app);
            if (!(f is frmGeneral)) return Click(f, "btnSkip");
            Get<CheckBox>(f, "cbxActivateAfterInstall").Checked = true;
            return Click(f, "btnActivate");
        });
        Assert.Equal(new[] { typeof(frmConfig), typeof(frmData), typeof(frmArchive), typeof(frmSafe), typeof(frmSftp), typeof(frmVAPI), typeof(frmGeneral) }, pages);
        string started = Path.Combine(app, "started");
        for (int i = 0; i < 50 && !File.Exists(started); i++) Thread.Sleep(100);
        Assert.Equal(app, File.ReadAllText(started).Trim());
    }
}
