using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalriNia;
using PRIRENIX;
using Xunit;

/// <summary>CI3GS (011): start, window and tray, operator programs, the menu dialogs, the config and PRIRENIX.ini, through the real frmMain.</summary>
public class CI3GSTests
{
    /// <summary>A working folder with the shipped sample config and PRIRENIX.ini (deposit app off), edited by the test.</summary>
    internal static string Station(string name, Func<string, string> cfg = null, Func<string, string> ini = null)
    {
        string dir = TestUtil.NewDir(name);
        string strCfg = File.ReadAllText(Path.Combine(TestUtil.BinDir, "CI3GS_Config.xml"));
        // The literal, case-sensitive Replace turns the deposit app off. If the shipped file
        // spells the key any other way, nothing is replaced and the app stays on.
        string strIni = File.ReadAllText(Path.Combine(TestUtil.BinDir, "PRIRENIX.ini")).Replace("AppEn=1", "AppEn=0");
        File.WriteAllText(Path.Combine(dir, "CI3GS_Config.xml"), cfg == null ? strCfg : cfg(strCfg));
        File.WriteAllText(Path.Combine(dir, "PRIRENIX.ini"), ini == null ? strIni : ini(strIni));
        // The current directory is process-wide. The relative name below resolves against
        // whichever test set it last, and so do the reads of PRIRENIX.ini.
        Directory.SetCurrentDirectory(dir);
        // FileConfig.Gen_strFileName is static. It is relative so that it follows the folder set
        // above.
        FileConfig.Gen_strFileName = @".\CI3GS_Config.xml";
        return dir;
    }

    /// <summary>Closes the tray balloons a test's frmMain leaves open (nothing pumps their thread's timer after the test).</summary>
    internal static void CloseBalloons()
    {
        // ToList comes first because closing a form removes it from Application.OpenForms, and
        // that collection cannot change while it is being enumerated.
        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "BalloonWindow").ToList()) f.Close();
    }

    /// <summary>A frmMain after its Load, not shown; behind the licence check should the code show it.</summary>
    internal static frmMain Loaded()
    {
        frmMain frm = new frmMain();
        // A delegate built for the same target and method compares equal, so this removes the
        // Shown handler the form registered. Load is then run directly, and the window is never
        // displayed.
        frm.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, "frmMain_Shown");
        TestUtil.Call(frm, "frmMain_Load", frm, EventArgs.Empty);
        return frm;
    }

    /// <summary>Runs act; each time the message loop it runs goes idle, onIdle gets the open forms until it says done.</summary>
    internal static void WhileModal(Action act, Func<Form[], bool> onIdle)
    {
        bool bDone = false;
        // Mono raises Idle for the loop of every UI thread (006's tests keep one running): only this one's count.
        var thread = System.Threading.Thread.CurrentThread;
        // Once onIdle returns true, bDone stops further calls, though Idle keeps firing until the
        // handler is removed.
        EventHandler h = (s, e) => { if (!bDone && System.Threading.Thread.CurrentThread == thread) bDone = onIdle(Application.OpenForms.Cast<Form>().ToArray()); };
        Application.Idle += h;
        // The handler is removed in finally, so an act that throws does not leave it attached for
        // later tests.
        try { act(); } finally { Application.Idle -= h; }
    }

    /// <summary>The caption of the message box act shows (closed at once), or null.</summary>
    static string MessageBoxOf(Action act)
    {
        string caption = null;
        WhileModal(act, forms =>
        {
            Form box = forms.FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
            if (box != null) { caption = box.Text; box.Close(); }
            // Returning false keeps waiting; a later idle looks again.
            return box != null;
        });
        return caption;
    }

    /// <summary>
    /// Collects trace output so tests can check frmMain's log lines. Write and WriteLine each add
    /// an entry, so Has matches only within one entry.
    /// </summary>
    internal class Log : TraceListener
    {
        public readonly List<string> Lines = new List<string>();
        public override void Write(string s) { Lines.Add(s); }
        public override void WriteLine(string s) { Lines.Add(s); }
        public bool Has(string s) => Lines.Any(l => l.Contains(s));
    }

    /// <summary>
    /// Trace.Listeners is global: callers remove the listener in finally, or it keeps collecting
    /// from later tests.
    /// </summary>
    internal static Log Listen() { Log log = new Log(); Trace.Listeners.Add(log); return log; }

    /// <summary>
    /// Every dropdown item is taken as a ToolStripMenuItem; Cast throws on any other kind.
    /// </summary>
    static ToolStripMenuItem[] Programs(frmMain frm) => TestUtil.Get<ToolStripMenuItem>(frm, "tsmPrograms").DropDownItems.Cast<ToolStripMenuItem>().ToArray();

    [Fact]
    public void HideWindow_TrayDoubleClickShowsIt_TrayExitClosesIt()
    {
        Station("gs_hide");
        Log log = Listen();
        try
        {
            using (frmMain frm = new frmMain())
            {
                // Behind the start's licence check (CI3GSLicenceTests): the window is shown without it.
                frm.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, "frmMain_Shown");
                // Show runs the real Load here, unlike Loaded.
                frm.Show();
                TestUtil.Get<Button>(frm, "btnHideWindow").PerformClick();
                Assert.False(frm.Visible);
                TestUtil.Call(frm, "ntfMain_DoubleClick", null, EventArgs.Empty);
                Assert.True(frm.Visible);

                // The tray exit closes and disposes the form; the Dispose that using calls
                // afterwards finds it already disposed.
                TestUtil.Call(frm, "tsmExitApp_Click", null, EventArgs.Empty);
                Assert.True(frm.IsDisposed);
                Assert.True(log.Has("[frmMain-frmMain_FormClosed]: End."));
            }
        }
        finally { Trace.Listeners.Remove(log); }
    }

    [Fact]
    public void Programs_TrayItemAndComboEachMakeTheirProgramActiveAndCheckedInBoth()
    {
        Station("gs_prg");
        frmMain frm = Loaded();
        ComboBox cbx = TestUtil.Get<ComboBox>(frm, "cbxOprPrograms");
        ToolStripMenuItem[] items = Programs(frm);
        // The sample config holds programs 1 and 2, and after Load the first one is active.
        Assert.Equal(new[] { "1", "2" }, items.Select(i => i.Text));
        Assert.True(items[0].Checked);

        TestUtil.Call(frm, "tsmiPrg_Click", items[1], EventArgs.Empty);
        Assert.Equal("2", TestUtil.Get<FileConfig.KbdPrg>(frm, "m_OprPrg_eActivePrg").strID);
        Assert.Equal("2", cbx.Text);
        Assert.Equal(new[] { false, true }, items.Select(i => i.Checked));
        // The menu caption carries the active program's ID in parentheses.
        Assert.Equal("תוכניות (2)", TestUtil.Get<ToolStripMenuItem>(frm, "tsmPrograms").Text);

        // Setting SelectedIndex raises the combo's change handler, which must do what the tray
        // item did.
        cbx.SelectedIndex = 0;
        Assert.Equal("1", TestUtil.Get<FileConfig.KbdPrg>(frm, "m_OprPrg_eActivePrg").strID);
        Assert.Equal(new[] { true, false }, items.Select(i => i.Checked));
        Assert.StartsWith("Prg: 1", TestUtil.Get<Label>(frm, "lblOprPrgDetails").Text);
        frm.Dispose();
    }

    [Fact]
    public void Programs_ReloadKeepsTheActiveOne_AnUnknownIdIsRefused()
    {
        Station("gs_prg_reload");
        frmMain frm = Loaded();
        TestUtil.Call(frm, "tsmiPrg_Click", Programs(frm)[1], EventArgs.Empty);
        // A rebuild from an unchanged config keeps the active program.
        TestUtil.Call(frm, "InitVars_OprPrgs");
        Assert.Equal("2", TestUtil.Get<FileConfig.KbdPrg>(frm, "m_OprPrg_eActivePrg").strID);

        // The config without program 2: the reload falls back to the first.
        File.WriteAllText("CI3GS_Config.xml", File.ReadAllText("CI3GS_Config.xml").Replace("<ID>2</ID>", "<ID>7</ID>"));
        // Config_bLoad rereads the edited file; InitVars_OprPrgs then rebuilds the programs from
        // it.
        TestUtil.Call(frm, "Config_bLoad");
        TestUtil.Call(frm, "InitVars_OprPrgs");
        Assert.Equal("1", TestUtil.Get<FileConfig.KbdPrg>(frm, "m_OprPrg_eActivePrg").strID);
        Assert.Equal(new[] { "1", "7" }, Programs(frm).Select(i => i.Text));

        // A refused ID leaves the active program as it was.
        Assert.False((bool)TestUtil.Call(frm, "OprPrgs_bSetActivePrg", "2"));
        Assert.Equal("1", TestUtil.Get<FileConfig.KbdPrg>(frm, "m_OprPrg_eActivePrg").strID);
        frm.Dispose();
    }

    [Fact]
    public void Programs_DocCheckOffWithoutTheLicenceService_UsedWhenAProgramAsksForIt()
    {
        Station("gs_doccheck", cfg => cfg.Replace("<DocCheck>OFF</DocCheck>", "<DocCheck>ON_BOI</DocCheck>"));
        // A static shared by all tests, so it is set before the test and restored in finally.
        frmMain.m_License_eDocCheckEn = LicenseDocCheckEnTypes.Disabled;     // as at start (other tests load licences)
        frmMain frm = Loaded();
        // The config asks for the document check even though the active program's level was
        // lowered.
        Assert.True((bool)TestUtil.Call(frm, "OprPrgs_bIsDocCheckUsed"));
        // The licence level is Disabled until a licence is loaded: the active program checks nothing.
        Assert.Equal(FileConfig.DocCheckEnTypes.OFF, TestUtil.Get<FileConfig.KbdPrg>(frm, "m_OprPrg_eActivePrg").eDocCheck);

        frmMain.m_License_eDocCheckEn = LicenseDocCheckEnTypes.Enabled;
        try
        {
            // Activating the program again applies the new licence level. The change of the static
            // alone is not asserted to recompute it.
            TestUtil.Call(frm, "OprPrgs_bSetActivePrg", "2");
            Assert.Equal(FileConfig.DocCheckEnTypes.ON_BOI, TestUtil.Get<FileConfig.KbdPrg>(frm, "m_OprPrg_eActivePrg").eDocCheck);
        }
        finally { frmMain.m_License_eDocCheckEn = LicenseDocCheckEnTypes.Disabled; }
        frm.Dispose();
    }

    [Fact]
    public void MenuDialogs_PropertiesHelpAboutDebugOpenTheirWindows_AboutReloadsTheConfig_ControlPanelNeedsTheEditor()
    {
        Station("gs_menu");
        Log log = Listen();
        try
        {
            frmMain frm = Loaded();
            Type Opened(string handler, Func<Form, bool> act = null)
            {
                Type t = null;
                WhileModal(() => TestUtil.Call(frm, handler, null, EventArgs.Empty), forms =>
                {
                    // The last visible form other than frm is taken as the dialog just opened.
                    Form f = forms.LastOrDefault(x => x != frm && x.Visible);
                    if (f == null) return false;
                    t = f.GetType();
                    // If act returns false, the dialog stays open and the next idle calls act
                    // again.
                    if (act == null || act(f)) { f.Close(); return true; }
                    return false;
                });
                return t;
            }
            Assert.Equal(typeof(frmProps), Opened("tsmProps_Click"));
            Assert.Equal(typeof(frmDevErrDesc), Opened("btnDebug_Click"));
            Assert.Equal("[CI3GS]: עזרה...", MessageBoxOf(() => TestUtil.Call(frm, "tsmHelp_Click", null, EventArgs.Empty)));

            string aboutText = null;
            Assert.Equal(typeof(frmAbout), Opened("tsmAbout_Click", f =>
            {
                // This is the only button without a closing DialogResult. The test expects it to
                // reload the config and report the result in the first label.
                f.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.None).PerformClick();
                aboutText = f.Controls.OfType<Label>().First().Text;
                return true;
            }));
            Assert.Contains("קובץ תצורה נקרא בהצלחה.", aboutText);
            Assert.True(log.Has("[frmMain-frmAbout_EvtConfigReload]: End."));

            // The working folder has no config editor, so the click only logs.
            TestUtil.Call(frm, "tsmCtrlPanel_Click", null, EventArgs.Empty);
            Assert.True(log.Has("Config-Editor Missing..."));
            frm.Dispose();
        }
        finally { Trace.Listeners.Remove(log); }
    }

    [Fact]
    public void Config_MissingOrBrokenFileGivesTheMessageAndTheWindowRunsWithoutPrograms()
    {
        // null stands for a deleted file; the other entry is cut-off XML.
        foreach (string text in new[] { null, "<?xml version=\"1.0\"?><CI3GS><HW>" })
        {
            Station("gs_nocfg");
            if (text == null) File.Delete("CI3GS_Config.xml"); else File.WriteAllText("CI3GS_Config.xml", text);
            // FileConfig.cfg is static; it is reset so that programs from an earlier test cannot
            // stay behind.
            FileConfig.cfg = new FileConfig.Cfg(0);
            frmMain frm = new frmMain();
            Assert.Equal("[CI3GS]: שגיאה...", MessageBoxOf(() => TestUtil.Call(frm, "frmMain_Load", frm, EventArgs.Empty)));
            Assert.Empty(Programs(frm));
            Assert.Equal("No Prg...", TestUtil.Get<Label>(frm, "lblOprPrgDetails").Text);
            frm.Dispose();
        }
    }

    [Fact]
    public void Ini_SettingsComeFromPrirenixIni_CflItemOnlyForOne_WriterKeepsTheOtherKeys()
    {
        // Both CRLF and LF forms are replaced because the shipped file's line endings are not
        // fixed. The key is rewritten in lower case with spaces around '=' to show that the reader
        // ignores case and trims.
        Station("gs_ini", null, ini => ini.Replace("[CFL]\r\nEn=1", "[CFL]\r\nEn=2").Replace("[CFL]\nEn=1", "[CFL]\nEn=2").Replace("WebAccessTimeoutMs=10000", "webaccesstimeoutms = 4321"));
        frmMain frm = Loaded();
        Assert.Equal(4321, TestUtil.Get<int>(frm, "m_RC_iWebAccessTimeoutMs"));
        Assert.Equal(2, TestUtil.Get<int>(frm, "m_CFL_iEn"));
        // With CFL En=2 the CFL mode item is not available; only 1 shows it.
        Assert.False(TestUtil.Get<ToolStripMenuItem>(frm, "tsmSetOprMode_CFL").Available);
        frm.Dispose();

        // The licence load writes [Internal] UpdateSwAtStartup this way.
        Ini.IniFile ini = new Ini.IniFile(Path.GetFullPath("PRIRENIX.ini"));
        ini.IniWriteValue("Internal", "UpdateSwAtStartup", "1");
        ini.IniWriteValue("New", "Key", "v");
        // Section and key lookups ignore case.
        Assert.Equal("1", ini.IniReadValue("internal", "UPDATESWATSTARTUP"));
        Assert.Equal("v", ini.IniReadValue("New", "Key"));
        // A missing key reads as an empty string, not null.
        Assert.Equal("", ini.IniReadValue("New", "Other"));
        Assert.Equal("4321", ini.IniReadValue("RC", "WebAccessTimeoutMs"));
        // Writing an existing key rewrites its line rather than adding a second one.
        Assert.Single(File.ReadAllLines("PRIRENIX.ini"), l => l.StartsWith("UpdateSwAtStartup"));
    }

    [Fact]
    public void ArchiveItem_OpenOnlyForAnExistingFolder_CloudAndMissingSayWhy()
    {
        // A URL path counts as a cloud archive: the item is disabled, and its tooltip says why.
        Station("gs_archive", cfg => cfg.Replace("<Path>./Archive</Path>", "<Path>https://cloud.example/archive</Path>"));
        frmMain frm = Loaded();
        ToolStripMenuItem item = TestUtil.Get<ToolStripMenuItem>(frm, "tsmArchiveOpen");
        Assert.False(item.Enabled);
        Assert.Equal("ארכיון בענן - https://cloud.example/archive", item.ToolTipText);

        File.WriteAllText("CI3GS_Config.xml", File.ReadAllText("CI3GS_Config.xml").Replace("https://cloud.example/archive", "./Archive"));
        TestUtil.Call(frm, "Config_bLoad");
        // cmsMain_Opening recomputes the item on every opening, so a folder made later enables it
        // with no reload.
        TestUtil.Call(frm, "cmsMain_Opening", null, new System.ComponentModel.CancelEventArgs());
        Assert.Equal("ארכיון חסר - ./Archive", item.ToolTipText);
        Directory.CreateDirectory("Archive");
        TestUtil.Call(frm, "cmsMain_Opening", null, new System.ComponentModel.CancelEventArgs());
        Assert.True(item.Enabled);
        frm.Dispose();
    }
}
