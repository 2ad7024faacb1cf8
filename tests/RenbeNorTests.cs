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
    /// Runs show; every 100 ms the newest page or message box it opened that step has not finished with
    /// is handed to step (not while step still runs for it), until step says it is done with that form.
    /// After a minute those forms are closed, so that a stuck page fails its test instead of hanging.
    /// </summary>
    static void Drive(Action show, Func<Form, bool> step)
    {
        // done holds forms step has finished with; they are never handed over again.
        var done = new HashSet<Form>();
        // busy holds forms whose step is queued or running, so a slow step is never started twice
        // for the same form.
        var busy = new HashSet<Form>();
        // Forms already open before show are excluded, so windows left from earlier tests are
        // never driven.
        var before = Application.OpenForms.Cast<Form>().ToList();
        // One deadline covers the whole run, not each form separately.
        DateTime end = DateTime.Now.AddMinutes(1);
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                var opened = Application.OpenForms.Cast<Form>().Except(before).ToList();
                // Closing everything opened since the start lets ShowDialog return, so the test's
                // asserts run and fail instead of hanging.
                if (DateTime.Now > end) { opened.ForEach(f => f.Close()); return; }
                // The newest form wins, so a message box raised by a page is answered before the
                // page. frmMain only hosts the pages and is never handed to step.
                Form form = opened.LastOrDefault(f => f.Visible && !(f is frmMain) && !done.Contains(f) && !busy.Contains(f));
                if (form == null) return;
                busy.Add(form);
                // Posted, so the timer ticks on while step waits in a message box it opened.
                form.BeginInvoke((Action)(() => { try { if (step(form)) done.Add(form); } finally { busy.Remove(form); } }));
            };
            timer.Start();
            // show blocks in ShowDialog's message loop, which is what keeps the timer ticking.
            // Disposing the timer afterwards stops further ticks.
            show();
        }
    }

    static void Wizard(Func<Form, bool> step) => Drive(() => { using (var frm = new frmMain()) frm.ShowDialog(); }, step);

    static T Get<T>(Form f, string name) => TestUtil.Get<T>(f, name);

    static bool Click(Form f, string button) { Get<Button>(f, button).PerformClick(); return true; }

    /// <summary>
    /// Message boxes are recognised by type name alone.
    /// </summary>
    static bool IsBox(Form f) => f.GetType().Name.Contains("MessageBox");

    /// <summary>
    /// The button is found by its caption, such as "Yes". First throws when no button matches,
    /// which fails the step.
    /// </summary>
    static bool Answer(Form box, string button) { box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick(); return true; }

    /// <summary>
    /// A lower-case test folder (frmConfig and frmVAPI lower-case the paths they pick) with a setup package
    /// config holding two "%%", and an application folder holding CI3GS.exe: a script that leaves "started".
    /// </summary>
    static string Station(string name, out string cfg, out string app)
    {
        string dir = TestUtil.NewDir("renbenor_" + name);
        cfg = Path.Combine(dir, "pkg_cfg.xml");
        // These two replacements are the two "%%" that the data page later counts as "[2 ...]".
        File.WriteAllText(cfg, File.ReadAllText(Path.Combine(TestUtil.BinDir, "CI3GS_Config.xml"))
            .Replace("<Path>./Images</Path>", "<Path>%%/Images</Path>").Replace("<ArchivePath>./Archive</ArchivePath>", "<ArchivePath>%%/Archive</ArchivePath>"));
        app = Path.Combine(dir, "app");
        Directory.CreateDirectory(app);
        // This script runs under the application's name, so a run after install can be seen: it
        // writes its working directory to "started".
        File.WriteAllText(Path.Combine(app, "CI3GS.exe"), "#!/bin/sh\npwd > started\n");
        // Without the execute bit the process could not be started.
        System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(app, "CI3GS.exe") + "\"").WaitForExit();
        // Pages that place things under ProgramFiles write inside the test folder instead.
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
            // Page 1 is skipped and page 2 goes back. The third page, config again, is closed
            // through its CancelButton, which ends the wizard.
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
            // The message is read right after Activate, before the wizard moves on. Any later page
            // is cancelled to end the run.
            if (f is frmConfig) { ConfigActivate(f, cfg, app); msg = Get<Label>(f, "lblMsg").Text; return true; }
            return Click(f, "btnCancel");
        });
        Assert.StartsWith("קובץ תצורה הועתק בהצלחה.", msg);
        Assert.Equal(File.ReadAllText(cfg), File.ReadAllText(Path.Combine(app, "CI3GS_Config.xml")));
    }

    [Fact]
    public void Data_Activate_MakesFolder_ReplacesPlaceholdersInInstalledConfig()
    {
        // A folder whose name has a dot is still the folder typed.
        string dir = Path.Combine(Station("data", out string cfg, out string app), "data.2024");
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
        // CI3DATA is created inside the typed folder, and the "%%" values become that path, for
        // example data + "/Images".
        string data = Path.Combine(dir, "CI3DATA");
        Assert.True(Directory.Exists(data));
        Assert.Contains("[2 החלפות]", msg);
        string installed = File.ReadAllText(Path.Combine(app, "CI3GS_Config.xml"));
        Assert.Contains("<Path>" + data + "/Images</Path>", installed);
        Assert.DoesNotContain("%%", installed);
        // The backup still holds the package config as it was, "%%" included.
        Assert.Equal(File.ReadAllText(cfg), File.ReadAllText(Path.Combine(app, "CI3GS_ConfigBkup_InstlHlpr.xml")));
    }

    [Fact]
    public void Archive_MatchToData_CreatesFolder_DalriNiaSavesArchiveInInstalledConfig()
    {
        string dir = Station("arch", out string cfg, out string app);
        // Gen_strFileName is static and shared with other tests in the process, so it is restored
        // in finally.
        string strCfgBefore = FileConfig.Gen_strFileName;    // frmArchive points DalriNia at the installed config
        try
        {
            Wizard(f =>
            {
                if (IsBox(f)) return Answer(f, "Yes");    // "create the archive folder?"
                if (f is frmConfig) return ConfigActivate(f, cfg, app);
                if (f is frmData) { Get<TextBox>(f, "tbxLocation").Text = dir; return Click(f, "btnActivate"); }
                if (!(f is frmArchive)) return Click(f, "btnCancel");
                Get<CheckBox>(f, "cbxArchiveEn").Checked = true;
                // Matching to data derives the archive path from the data folder chosen, giving
                // dir/CI3DATA/Archive as asserted below.
                Click(f, "btnLocation_MatchToData");
                return Click(f, "btnActivate");
            });
            string archive = Path.Combine(dir, "CI3DATA", "Archive");
            Assert.True(Directory.Exists(archive));
            FileConfig.Gen_strFileName = Path.Combine(app, "CI3GS_Config.xml");
            // Any code below 200 is taken as a usable load here; only the values read are checked.
            Assert.True((int)FileConfig.XML_eLoad() < 200);
            Assert.True(FileConfig.cfg.val.Archive.bEnable);
            Assert.Equal(archive, FileConfig.cfg.val.Archive.strPath);
        }
        finally { FileConfig.Gen_strFileName = strCfgBefore; }
    }

    [Fact]
    public void Sftp_ListsBanksOfDefaultFile_DuplicatedRowSaved()
    {
        string dir = TestUtil.NewDir("renbenor_sftp");
        Environment.SetEnvironmentVariable("ProgramFiles", dir);
        // The page looks for its default file at this path under ProgramFiles.
        string file = Path.Combine(dir, "CallaVio", "PRIRENIX", "Default_sftp.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.Copy(Path.Combine(TestUtil.BinDir, "Default_sftp.xml"), file);
        // The file is parsed again on every call, so the lists before and after the page can be
        // compared.
        Func<int[]> banks = () => ZalleRo.ZalleRoAPI.processFtpConfiguration(file, false).BanksList.Select(b => b.BankNumber).ToArray();
        int[] before = banks();
        int[] listed = null;
        using (var page = new frmSftp())
        {
            Drive(() => page.ShowDialog(), f =>
            {
                var table = (DataTable)Get<DataGridView>(f, "sftpDataGridView").DataSource;
                listed = table.Rows.Cast<DataRow>().Select(r => (int)r["בנק"]).ToArray();
                // Ticking the second row selects it for the duplicate button.
                table.Rows[1]["chkBxSelect"] = true;
                Click(f, "multiSftpRowButton");
                return Click(f, "btnActivate");
            });
            Assert.Equal(FormExitCodes.Accept, page.eFormExitCode);
        }
        Assert.Equal(before, listed);
        // With banks b0,b1,b2 the saved list is b0,b1,b1,b2: the copy follows the row it was made
        // from.
        Assert.Equal(before.Take(2).Concat(before.Skip(1)), banks());
    }

    [Fact]
    public void VAPI_InstallerExitCodeDecidesMessage_SuccessCloses()
    {
        string dir = TestUtil.NewDir("renbenor_vapi");
        string bat = Path.Combine(dir, "silsetup_ci3gs.bat");
        // The exit code is the first argument, and the batch file is rewritten between runs to
        // change it.
        Func<int, string> installer = code => "mono \"" + Path.Combine(TestUtil.BinDir, "VAPISetup.exe") + "\" " + code + " 0\r\n";
        File.WriteAllText(bat, installer(3));
        var msgs = new List<string>();
        // Mono posts every BackgroundWorker callback to one control, made by the first thread that made
        // a control (in a test run, another test's): for this test it is one of this thread.
        var invoke = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        // The previous control is put back in finally, so later tests keep the one they had.
        object before = invoke?.GetValue(null);
        using (var ui = new Control())
        using (var page = new frmVAPI())
        {
            // Creating the control gives it a handle on this thread before it is installed.
            ui.CreateControl();
            invoke?.SetValue(null, ui);
            try
            {
                Assert.True(page.bSetClassLocationProps_Batch(bat));
                Drive(() => page.ShowDialog(), f =>
                {
                    // Once at the start and once after the failed run: note the message, then Activate
                    // (the second time with the installer told to end with 0).
                    if (!Get<Button>(f, "btnActivate").Enabled || msgs.Count == 2) return false;
                    msgs.Add(Get<Label>(f, "lblMsg").Text);
                    if (msgs.Count == 2) File.WriteAllText(bat, installer(0));
                    // Click always returns true, so step returns false here. The page stays undone
                    // and is handed over again once Activate is enabled after the run.
                    return !Click(f, "btnActivate");
                });
                // This is read after the dialog has closed, so it is the message the successful
                // run left.
                msgs.Add(Get<Label>(page, "lblMsg").Text);
            }
            finally { invoke?.SetValue(null, before); }
        }
        // msgs[0] is the starting message; msgs[1] is the failure, ending with exit code 3.
        Assert.Equal("שגיאה במהלך ההתקנה... 3", msgs[1]);
        Assert.Equal("ההתקנה בוצעה בהצלחה.", msgs.Last());
    }

    [Fact]
    public void General_StartupShortcutAddedThenRemoved()
    {
        string dir = TestUtil.NewDir("renbenor_gen");
        string desktop = Directory.CreateDirectory(Path.Combine(dir, "desktop")).FullName;
        string startup = Directory.CreateDirectory(Path.Combine(dir, "startup")).FullName;
        // The page works from this desktop shortcut. Startup and CommonStartup both point at one
        // folder, so either location the page uses is checked.
        File.WriteAllText(Path.Combine(desktop, "CI3GS.lnk"), "shortcut");
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
        Environment.SetEnvironmentVariable("CommonStartup", startup);
        Environment.SetEnvironmentVariable("Startup", startup);
        // The second pass uses a fresh page with the option off, so it has to remove the shortcut
        // the first pass added.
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
            // Every page except config and general is skipped, so the list records the wizard's
            // full page order.
            if (!(f is frmGeneral)) return Click(f, "btnSkip");
            Get<CheckBox>(f, "cbxActivateAfterInstall").Checked = true;
            return Click(f, "btnActivate");
        });
        Assert.Equal(new[] { typeof(frmConfig), typeof(frmData), typeof(frmArchive), typeof(frmSafe), typeof(frmSftp), typeof(frmVAPI), typeof(frmGeneral) }, pages);
        string started = Path.Combine(app, "started");
        // This waits up to 5 s (50 × 100 ms) for the program started after the wizard.
        for (int i = 0; i < 50 && !File.Exists(started); i++) Thread.Sleep(100);
        // The script wrote pwd, so this shows the program was started with its own folder as
        // working directory.
        Assert.Equal(app, File.ReadAllText(started).Trim());
    }
    // frmSafe: the banks' file-transfer client packages.

    const string c_iniIn_PL = "משיכת קבצים מבנק פועלים.ini", c_iniOut_PL = "שליחת קבצים לבנק פועלים.ini";
    const string c_iniIn_LM = "משיכת קבצים מבנק לאומי.ini", c_iniOut_LM = "שליחת קבצים לבנק לאומי.ini";

    /// <summary>
    /// A source root with Poalim's and Leumi's packages (client, To/From Bank folders, the two INI files
    /// with "%%" values), an empty destination root, and a desktop folder (XDG_DESKTOP_DIR).
    /// </summary>
    static string SafePackages(out string src, out string dst, out string desktop)
    {
        string dir = TestUtil.NewDir("renbenor_safe");
        src = Path.Combine(dir, "allsafes");
        dst = Directory.CreateDirectory(Path.Combine(dir, "dst")).FullName;
        desktop = Directory.CreateDirectory(Path.Combine(dir, "desktop")).FullName;
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
        // There is one package per bank, each with its own pair of INI file names.
        foreach (var pkg in new[] { new[] { "P.Cyber-Ark", c_iniIn_PL, c_iniOut_PL }, new[] { "L.Cyber-Ark", c_iniIn_LM, c_iniOut_LM } })
        {
            string root = Path.Combine(src, pkg[0]);
            Directory.CreateDirectory(Path.Combine(root, "To Bank"));
            Directory.CreateDirectory(Path.Combine(root, "From Bank"));
            Directory.CreateDirectory(Path.Combine(root, "Services"));
            File.WriteAllText(Path.Combine(root, "DCClient.exe"), "client");
            foreach (string ini in new[] { pkg[1], pkg[2] })
                File.WriteAllText(Path.Combine(root, "Services", ini), "[MAIN]\r\nUserName=%%\r\nSafeName=%%\r\nFolderName=%%\\" + pkg[0] + "\\To Bank\r\nArchiveFolderName=%%\\Archive\r\n[OTHER]\r\nKeep=%%\r\n");
        }
        return dir;
    }

    /// <summary>
    /// frmSafe on the given roots; for each of the banks (e.g. "Poalim,Leumi") user "u_" + bank and safe
    /// "s_" + bank, each followed by tag; Activate. msg is the message Activate left.
    /// </summary>
    static frmSafe SafeActivate(out string msg, string src, string dst, string banks, string tag = "")
    {
        var page = new frmSafe();
        string strMsg = null;
        Drive(() => page.ShowDialog(), f =>
        {
            // Drive hands the page over again while it stays open. By then a failed Activate has
            // coloured the message, and Cancel ends the page.
            if (Get<Label>(f, "lblMsg").BackColor == System.Drawing.Color.LightSalmon) return Click(f, "btnCancel");
            Get<TextBox>(f, "tbxLocationSrc").Text = src;
            Get<TextBox>(f, "tbxLocationDst").Text = dst;
            foreach (string bank in banks.Split(','))
            {
                Get<CheckBox>(f, "cbx" + bank + "_Enable").Checked = true;
                Get<TextBox>(f, "tbx" + bank + "_UserName").Text = "u_" + bank + tag;
                Get<TextBox>(f, "tbx" + bank + "_SafeName").Text = "s_" + bank + tag;
            }
            Click(f, "btnActivate");
            strMsg = Get<Label>(f, "lblMsg").Text;
            return false;    // a failure keeps the page open: Exit then
        });
        msg = strMsg;
        return page;
    }

    /// <summary>
    /// The INI files are read back as UTF-8 bytes.
    /// </summary>
    static string Ini(string dst, string pkg, string ini) => System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(Path.Combine(dst, pkg, "Services", ini)));

    /// <summary>
    /// A shortcut here is a text file with one TargetPath= line; Single fails when there is none or
    /// more than one.
    /// </summary>
    static string Shortcut(string desktop, string name) => File.ReadAllLines(Path.Combine(desktop, name + ".lnk")).Single(l => l.StartsWith("TargetPath="));

    [Fact]
    public void Safe_OneBank_CopiesPackage_ThreeShortcuts_IniValues_Accept()
    {
        SafePackages(out string src, out string dst, out string desktop);
        using (frmSafe page = SafeActivate(out string msg, src, dst, "Poalim"))
        {
            Assert.Equal("כספת הועתקה בהצלחה.", msg);
            Assert.Equal(FormExitCodes.Accept, page.eFormExitCode);
            Assert.Equal(frmSafe.CopyResultTypes.OK, page.SafePL_eActionDoneOK);
        }
        Assert.True(File.Exists(Path.Combine(dst, "P.Cyber-Ark", "DCClient.exe")));
        Assert.False(Directory.Exists(Path.Combine(dst, "L.Cyber-Ark")));
        string pkg = dst + "/P.Cyber-Ark";
        Assert.Equal("TargetPath=" + pkg + "\\DCClient.exe", Shortcut(desktop, "שידור וקבלת קבצים לבנק פועלים"));
        Assert.Equal("TargetPath=" + pkg + "\\To Bank", Shortcut(desktop, "קבצים לבנק פועלים"));
        Assert.Equal("TargetPath=" + pkg + "\\From Bank", Shortcut(desktop, "אישורי הפקדות מבנק פועלים"));
        foreach (string ini in new[] { c_iniIn_PL, c_iniOut_PL })
            Assert.Equal("[MAIN]\r\nUserName=u_Poalim\r\nSafeName=s_Poalim\r\nFolderName=" + dst + "\\P.Cyber-Ark\\To Bank\r\nArchiveFolderName=" + dst + "\\Archive\r\n[OTHER]\r\nKeep=%%\r\n",
                Ini(dst, "P.Cyber-Ark", ini));
    }

    [Fact]
    public void Safe_SecondRunOnSameDestination_SkipsCopy_IniUnchanged()
    {
        SafePackages(out string src, out string dst, out string desktop);
        SafeActivate(out _, src, dst, "Poalim").Dispose();
        string before = Ini(dst, "P.Cyber-Ark", c_iniIn_PL);
        // Changing the source client makes any copy on the second run show up in the destination.
        File.WriteAllText(Path.Combine(src, "P.Cyber-Ark", "DCClient.exe"), "client 2");
        using (frmSafe page = SafeActivate(out _, src, dst, "Poalim", "2"))
        {
            Assert.Equal(FormExitCodes.Accept, page.eFormExitCode);
            Assert.Equal(frmSafe.CopyResultTypes.Skip, page.SafePL_eActionDoneOK);
        }
        Assert.Equal("client", File.ReadAllText(Path.Combine(dst, "P.Cyber-Ark", "DCClient.exe")));
        Assert.Equal(before, Ini(dst, "P.Cyber-Ark", c_iniIn_PL));
    }

    [Fact]
    public void Safe_MissingSourceFolder_SourceNotFoundMessage_PageStaysOpen()
    {
        SafePackages(out string src, out string dst, out _);
        using (frmSafe page = SafeActivate(out string msg, src + "_missing", dst, "Poalim"))
        {
            Assert.Equal("ספריית מקור הכספות לא נמצאה...", msg);
            Assert.Equal(FormExitCodes.Abort, page.eFormExitCode);    // left through Exit
        }
        // Nothing at all may appear in the destination when the source is missing.
        Assert.Empty(Directory.GetFileSystemEntries(dst));
    }

    [Fact]
    public void Safe_TwoBanks_BothInstalled()
    {
        SafePackages(out string src, out string dst, out string desktop);
        using (frmSafe page = SafeActivate(out string msg, src, dst, "Poalim,Leumi"))
        {
            Assert.Equal("כספות הועתקו בהצלחה.", msg);
            Assert.Equal(frmSafe.CopyResultTypes.OK, page.SafeLM_eActionDoneOK);
        }
        Assert.Contains("UserName=u_Poalim", Ini(dst, "P.Cyber-Ark", c_iniOut_PL));
        Assert.Contains("SafeName=s_Leumi", Ini(dst, "L.Cyber-Ark", c_iniOut_LM));
        Assert.True(File.Exists(Path.Combine(desktop, "קבצים לבנק לאומי.lnk")));
    }
}
