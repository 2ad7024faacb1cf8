using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DalriNia;
using PRIRENIX;
using Xunit;
using CFL = CI3CFL_Ifc.sclsCI3CFL_Ifc;
using DF = CI3DF_Ifc.sclsCI3DF_Ifc;
using Docs = PRIRENIX.VX.Docs.DataHandler.sclsVXData_Docs;

/// <summary>
/// CI3GS's cheque flow (011) through the real frmMain and frmChequeDetails, from behind the licence check:
/// the file-line reader's IN file and archived images, the dialog, the archive, the text database, the program run
/// after the save and the keystrokes into a clerk's window (an xterm on the X display).
/// </summary>
public class CI3GSChequeFlowTests : IDisposable
{
    public void Dispose() => CI3GSTests.CloseBalloons();

    // Cheque 1234, bank 12, branch 345, action code 11, account 567890.
    const string c_strLine = "000000123412345110000567890";
    /// <summary>
    /// What the clerk's window receives: cheque, bank, branch, action and account, with tabs
    /// between and an Enter at the end.
    /// </summary>
    const string c_strTyped = "0000001234\t12\t345\t11\t0000567890\n";

    /// <summary>
    /// A station from the shipped samples: the archive by payment date (the reader loads from today's folder),
    /// the text database on, program 1 typing the cheque's fields into the "deposit" window, the deposit app off,
    /// a script run after the save; the IN file holds the cheque and the archive its two images.
    /// </summary>
    internal static string Station(string name, Func<string, string> cfg = null)
    {
        string dir = TestUtil.NewDir(name);
        // The reader loads today's images, so the archive is named by date.
        string strCfg = File.ReadAllText(Path.Combine(TestUtil.BinDir, "CI3GS_Config.xml")).Replace("<NameType>ByChequeDetails</NameType>", "<NameType>ByDate</NameType>");
        // Turns the text database on and points it at a file under the work folder.
        strCfg = Regex.Replace(strCfg, @"<Data>\s*<Enable>False</Enable>", "<Data><Enable>True</Enable>").Replace(@"c:\chequein\database.gns", "db/cheques.txt");
        // Program 1's keyboard template becomes the one that types c_strTyped.
        strCfg = Regex.Replace(strCfg, @"<KbdTemplate>[^<]*Prg-1[^<]*</KbdTemplate>", "<KbdTemplate>C1:0atC2:02tC3:03tC4:02tC5:0ae</KbdTemplate>");
        File.WriteAllText(Path.Combine(dir, "CI3GS_Config.xml"), cfg == null ? strCfg : cfg(strCfg));
        File.WriteAllText(Path.Combine(dir, "PRIRENIX.ini"), File.ReadAllText(Path.Combine(TestUtil.BinDir, "PRIRENIX.ini"))
                                                                 .Replace("AppEn=1", "AppEn=0").Replace("RunAppAfterSave=", "RunAppAfterSave=./after.sh"));
        File.WriteAllText(Path.Combine(dir, "after.sh"), "#!/bin/sh\necho \"$1\" > ran.txt\n");
        // The script needs the execute bit, or running it fails.
        Process.Start("chmod", "+x " + Path.Combine(dir, "after.sh")).WaitForExit();
        File.WriteAllText(Path.Combine(dir, "CI3CFL_INFile_01.txt"), c_strLine + "\n");
        Directory.SetCurrentDirectory(dir);
        FileConfig.Gen_strFileName = @".\CI3GS_Config.xml";

        DF.ArchiveProps sProps = Archived(DateTime.Now.ToString("dd/MM/yyyy"));
        Directory.CreateDirectory(sProps.strPath);
        foreach (string f in new[] { sProps.F1.strFileNameFull, sProps.R1.strFileNameFull })
            Process.Start("convert", "-size 300x120 xc:gray -density 200 -units PixelsPerInch " + f).WaitForExit();
        return dir;
    }

    /// <summary>Where the archive scheme puts the cheque's images for a payment date.</summary>
    static DF.ArchiveProps Archived(string strPayDate)
    {
        var sChq = new DF.ChequeDetails(0);
        sChq.strChequeNo = "1234"; sChq.strBankNo = "12"; sChq.strBranchNo = "345"; sChq.strActionCode = "11"; sChq.strAccountNo = "567890";
        sChq.strPaymentDate = strPayDate;
        var sProps = new DF.ArchiveProps(0);
        DF.eGetArchiveProps(sChq, true, ref sProps);
        return sProps;
    }

    /// <summary>The main window shown (its Load runs, as when Program.Main shows it), behind the licence check
    /// that its Shown event makes.</summary>
    internal static frmMain Loaded()
    {
        frmMain frm = new frmMain();
        // The Shown handler is private, so a delegate to it is built by name. An equal delegate
        // (same target and method) removes it.
        frm.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, "frmMain_Shown");
        frm.Show();
        return frm;
    }

    /// <summary>The clerk's window: an xterm titled "deposit" (program 1's user-app window) that writes what it is
    /// typed into typed.txt, with the X focus.</summary>
    internal static Process Clerk()
    {
        // cat writes what is typed into typed.txt in the working folder; the shell creates the
        // file empty at once.
        Process p = Process.Start("xterm", "-T deposit -e sh -c 'cat > typed.txt'");
        // --sync waits until the window is visible; the first id found is used.
        Process s = Process.Start(new ProcessStartInfo("xdotool", "search --sync --onlyvisible --name ^deposit$") { UseShellExecute = false, RedirectStandardOutput = true });
        string strId = s.StandardOutput.ReadToEnd().Split('\n')[0].Trim();
        s.WaitForExit();
        // Keystrokes go to the focused window.
        Process.Start("xdotool", "windowfocus --sync " + strId).WaitForExit();
        return p;
    }

    /// <summary>The text that arrives within a few seconds in a file (null when it never comes).</summary>
    internal static string Arrived(string strFile)
    {
        // Up to five seconds (50 × 100 ms) for the file to have content. An existing but still
        // empty file returns "".
        for (int i = 0; i < 50 && !(File.Exists(strFile) && new FileInfo(strFile).Length > 0); i++) Thread.Sleep(100);
        return File.Exists(strFile) ? File.ReadAllText(strFile) : null;
    }

    /// <summary>
    /// Starts the file-line mode and lets one timer tick take the cheque; while the flow waits in a dialog, step gets
    /// the dialog (null for a message box, which is closed) until it says done. Returns the message boxes' texts.
    /// </summary>
    static string[] RunCheque(frmMain frm, Func<frmChequeDetails, bool> step)
    {
        var boxes = new System.Collections.Generic.List<string>();
        // The same menu item turns the file-line mode on and off.
        TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
        DateTime dtDone = DateTime.MaxValue;
        // Mono raises Idle for the loop of every UI thread (006's tests keep one running): only this one's count.
        Thread thread = Thread.CurrentThread;
        EventHandler h = (s, e) =>
        {
            if (Thread.CurrentThread != thread) return;
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
            // The message text is the first control's text longer than ten characters, or else the
            // box's caption.
            if (box != null) { boxes.Add(box.Controls.Cast<Control>().Select(c => c.Text).FirstOrDefault(t => t.Length > 10) ?? box.Text); box.Close(); return; }
            frmChequeDetails dlg = Application.OpenForms.OfType<frmChequeDetails>().FirstOrDefault(f => f.Visible);
            if (dlg == null) return;
            // A dialog the step left open (no result) is closed after a while, rather than waited for forever.
            if (dtDone == DateTime.MaxValue) { if (step(dlg)) dtDone = DateTime.Now; }
            else if (dlg.DialogResult == DialogResult.None && DateTime.Now - dtDone > TimeSpan.FromSeconds(5)) { boxes.Add("dialog left open"); dlg.Close(); }
        };
        Application.Idle += h;
        // The tick runs the whole cheque synchronously. Dialogs and message boxes run modal loops,
        // whose Idle events drive the handler.
        try { TestUtil.Call(frm, "tmrDoc_CFL_Tick", null, EventArgs.Empty); }
        finally
        {
            Application.Idle -= h;
            // A mode the flow left on is turned off, so the next test starts disconnected.
            if (TestUtil.Get<bool>(frm, "m_CFL_bActive")) TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
        }
        return boxes.ToArray();
    }

    static T Ctl<T>(Form f, string name) => TestUtil.Get<T>(f, name);

    internal static void Accept(frmChequeDetails dlg, string strAmount, string strDate)
    {
        Ctl<TextBox>(dlg, "tbxAmount").Text = strAmount;
        Ctl<MaskedTextBox>(dlg, "mtbxPaymentDate").Text = strDate;
        Ctl<Button>(dlg, "btnOK").PerformClick();
    }

    [Fact]
    public void Job1_TrayStartsTheFileLineReaderOnItsInFile_StopDisconnects_MissingFileRefused()
    {
        Station("flow_cfl");
        frmMain frm = Loaded();
        ToolStripMenuItem item = Ctl<ToolStripMenuItem>(frm, "tsmSetOprMode_CFL");
        bool bConnected = false;
        try
        {
            // The caption switches between its start and stop texts with each click.
            Assert.Equal("קליטה מקובץ - הפעלה", item.Text);
            TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
            Assert.Equal("קליטה מקובץ - עצירה", item.Text);
            CFL.eIsConnected(ref bConnected);
            Assert.True(bConnected);
            // Connecting queues the IN file's one line.
            Assert.Equal(1, CFL.Queue_iGetCount());

            TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
            Assert.Equal("קליטה מקובץ - הפעלה", item.Text);
            CFL.eIsConnected(ref bConnected);
            Assert.False(bConnected);

            // Without the IN file the start is refused with an error box, and the caption stays on
            // start.
            File.Delete("CI3CFL_INFile_01.txt");
            string caption = null;
            Thread thread = Thread.CurrentThread;
            EventHandler h = (s, e) =>
            {
                if (Thread.CurrentThread != thread) return;
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
                if (box != null) { caption = box.Text; box.Close(); }
            };
            Application.Idle += h;
            try { TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty); } finally { Application.Idle -= h; }
            Assert.Equal("[CI3GS]: שגיאה...", caption);
            Assert.Equal("קליטה מקובץ - הפעלה", item.Text);
        }
        finally { CFL.eDisconnect(); frm.Dispose(); }
    }

    [Fact]
    public void Job2_DialogShowsTheChequeAndItsImage_AWrongFieldIsMarkedAndRefused_AmountAndDateTypedAccepted()
    {
        Station("flow_dlg");
        frmMain frm = Loaded();
        Process clerk = Clerk();
        string[] shown = null;
        bool bImage = false, bRefusedOpen = false;
        Color refusedColor = Color.Empty;
        try
        {
            string[] boxes = RunCheque(frm, dlg =>
            {
                // What the dialog shows is recorded before anything is changed.
                shown = new[] { "tbxBankNo", "tbxBranchNo", "tbxActionCode", "tbxAccount", "tbxChequeNo" }.Select(n => Ctl<TextBox>(dlg, n).Text).ToArray();
                bImage = Ctl<PictureBox>(dlg, "pbxImg").Image != null && Ctl<Label>(dlg, "lblImgIndicator_F0").Enabled && Ctl<Label>(dlg, "lblImgIndicator_R0").Enabled;
                // A one-digit bank makes OK refuse: the field is marked LightSalmon and the dialog
                // stays open.
                Ctl<TextBox>(dlg, "tbxBankNo").Text = "1";
                Accept(dlg, "150", "15/01/2030");
                refusedColor = Ctl<TextBox>(dlg, "tbxBankNo").BackColor;
                bRefusedOpen = dlg.Visible && dlg.DialogResult == DialogResult.None;
                // Restoring the two-digit bank lets the same OK close the dialog.
                Ctl<TextBox>(dlg, "tbxBankNo").Text = "12";
                Ctl<Button>(dlg, "btnOK").PerformClick();
                return true;
            });
            Assert.Empty(boxes);
        }
        finally { clerk.Kill(); frm.Dispose(); }

        Assert.Equal(new[] { "12", "345", "11", "0000567890", "0000001234" }, shown);
        Assert.True(bImage);
        Assert.Equal(Color.LightSalmon, refusedColor);
        Assert.True(bRefusedOpen);
        // The amount is kept with two decimals: 150 gives 150.00.
        Assert.Equal("150.00", frmChequeDetails.strAmount);
        Assert.Equal(new DateTime(2030, 1, 15), frmChequeDetails.dtmPaymentDate.Date);
    }

    [Fact]
    public void Job3_AfterOk_ImagesArchivedUnderTheSchemeNames_DatabaseLine_ScriptRun_TemplateTypedIntoTheClerksWindow()
    {
        Station("flow_ok");
        frmMain frm = Loaded();
        Process clerk = Clerk();
        try
        {
            // The amount 150.5 is written as 150.50 in the database line.
            Assert.Empty(RunCheque(frm, dlg => { Accept(dlg, "150.5", "15/01/2030"); return true; }));
            Assert.Equal(c_strTyped, Arrived("typed.txt"));
        }
        finally { clerk.Kill(); frm.Dispose(); }

        DF.ArchiveProps sProps = Archived("15/01/2030");
        // By date the folder is yyyyMMdd: 15/01/2030 gives 20300115.
        Assert.EndsWith(Path.Combine("Archive", "20300115"), sProps.strPath);
        // The archived front image is byte for byte the one the reader loaded from today's folder.
        Assert.Equal(File.ReadAllBytes(Archived(DateTime.Now.ToString("dd/MM/yyyy")).F1.strFileNameFull), File.ReadAllBytes(sProps.F1.strFileNameFull));
        Assert.True(File.Exists(sProps.R1.strFileNameFull));
        Assert.Equal(new[] { "0000001234\t12\t345\t11\t0000567890\t15/01/2030\t150.50" }, File.ReadAllLines(Path.Combine("db", "cheques.txt")));
        Assert.Equal(Path.GetFullPath(sProps.F1.strFileNameFull) + "\n", Arrived("ran.txt"));
    }

    [Fact]
    public void Job4_CancelArchivesWritesAndTypesNothing()
    {
        Station("flow_cancel");
        frmMain frm = Loaded();
        Process clerk = Clerk();
        try
        {
            Assert.Empty(RunCheque(frm, dlg => { Ctl<Button>(dlg, "btnCancel").PerformClick(); return true; }));
            // Gives any late keystrokes or script output time to arrive.
            Thread.Sleep(1000);
        }
        finally { clerk.Kill(); frm.Dispose(); }

        // Only today's folder made by Station exists, so nothing was archived under another date.
        Assert.Single(Directory.GetDirectories("Archive"));
        Assert.False(File.Exists(Path.Combine("db", "cheques.txt")));
        Assert.False(File.Exists("ran.txt"));
        // typed.txt exists from the shell redirect but holds nothing.
        Assert.Equal("", File.ReadAllText("typed.txt"));
    }

    [Fact]
    public void Job4_AProgramWithoutTheDialogRunsTheFlowWithoutIt()
    {
        // With the window off, the program takes the cheque without the dialog.
        Station("flow_nodlg", cfg => cfg.Replace("<Window>On</Window>", "<Window>Off</Window>"));
        frmMain frm = Loaded();
        Process clerk = Clerk();
        bool bDialog = false;
        // The date an earlier cheque's dialog took stays in the window; this cheque is of today.
        typeof(frmMain).GetField("LastCheckDateFromCheckDetailsForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(frm, new DateTime(2030, 1, 15));
        try
        {
            Assert.Empty(RunCheque(frm, dlg => bDialog = true));
            Assert.Equal(c_strTyped, Arrived("typed.txt"));
        }
        finally { clerk.Kill(); frm.Dispose(); }

        Assert.False(bDialog);
        // Without the dialog the cheque takes today's date, not the one left in the window.
        Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), File.ReadAllLines(Path.Combine("db", "cheques.txt")).Single().Split('\t')[5]);
        Assert.True(File.Exists(Archived(DateTime.Now.ToString("dd/MM/yyyy")).F1.strFileNameFull));
    }

    [Fact]
    public void Keystrokes_OnlyIntoAWindowTheUserAppListNames_NoWindowAtAllStopsTheCheque()
    {
        Station("flow_wnd", cfg => cfg.Replace("<Window>On</Window>", "<Window>Off</Window>"));
        frmMain frm = Loaded();
        // A focused window whose name the user-app list does not hold.
        Process other = Process.Start("xterm", "-T notepad -e sh -c 'cat > typed.txt'");
        Process s = Process.Start(new ProcessStartInfo("xdotool", "search --sync --onlyvisible --name ^notepad$ windowfocus --sync") { UseShellExecute = false });
        s.WaitForExit();
        try
        {
            Assert.Empty(RunCheque(frm, dlg => true));
            Thread.Sleep(1000);
            // Nothing is typed into that window, yet the cheque is still saved to the database.
            Assert.Equal("", File.ReadAllText("typed.txt"));
            Assert.Single(File.ReadAllLines(Path.Combine("db", "cheques.txt")));

            // The window is gone once it has exited and a short time has passed.
            other.Kill();
            other.WaitForExit();
            Thread.Sleep(500);
            // The first run took the IN file's line, so it is written again for a second cheque.
            File.WriteAllText("CI3CFL_INFile_01.txt", c_strLine + "\n");
            Assert.Empty(RunCheque(frm, dlg => true));
            // With no window at all, the cheque stops before the database, so the line count stays
            // one.
            Assert.Single(File.ReadAllLines(Path.Combine("db", "cheques.txt")));
        }
        finally { if (!other.HasExited) other.Kill(); frm.Dispose(); }
    }

    [Fact]
    public void FieldRules_EachFieldChecksItsDigitsAndSize_InTheFieldsOrder_AmountAndDateOnlyWhenShown_MandatoryOptionalFields()
    {
        Station("flow_rules");
        // Full display with editing, so every field is checked.
        frmChequeDetails.DlgOprMode_eFieldsDispTyp = frmChequeDetails.DlgOprMode_FieldDispTypes.Full;
        frmChequeDetails.DlgOprMode_eFieldsEditEn = true;
        var opt = new frmChequeDetails.OptFieldTyp(0) { bEn = true, bMandatory = true, strLabel = "Ref" };
        frmChequeDetails.eOptField1 = opt;
        // A one-digit bank, the wrong size for the field.
        frmChequeDetails.strBankNo = "1";
        frmChequeDetails.strBranchNo = "345"; frmChequeDetails.strActionCode = "11"; frmChequeDetails.strAccount = "567890"; frmChequeDetails.strChequeNo = "1234";
        using (frmChequeDetails dlg = new frmChequeDetails(false))
        {
            TestUtil.Call(dlg, "frmChequeDetails_Load", dlg, EventArgs.Empty);
            // A stored field of the wrong size is not shown.
            Assert.Equal("", Ctl<TextBox>(dlg, "tbxBankNo").Text);
            Assert.False(dlg.bAreChequeDetailsOK());

            // Gives the first failing field, or None; the flags ask for the date and the optional
            // fields to be checked.
            string First(bool bDate = true, bool bOpt = true) => TestUtil.Call(dlg, "eAreAllFieldsOK", bDate, bOpt).ToString();
            void Set(string name, string text) { if (name == "date") Ctl<MaskedTextBox>(dlg, "mtbxPaymentDate").Text = text; else Ctl<Control>(dlg, name).Text = text; }
            Set("tbxBankNo", "12"); Set("tbxAmount", "10.50"); Set("date", "15/01/2030"); Set("cmbOptField1", "A7");
            Assert.Equal("None", First());
            // Each bad value on its own: a zero amount, a comma amount, 31 February, an empty
            // cheque, a three-digit bank, a two-digit branch, a letter in the action code, an
            // empty account, a blank mandatory optional field.
            foreach (var bad in new[] { Tuple.Create("tbxAmount", "0", "Amount"), Tuple.Create("tbxAmount", "1,5", "Amount"), Tuple.Create("date", "31/02/2030", "Date"),
                                        Tuple.Create("tbxChequeNo", "", "ChequeNo"), Tuple.Create("tbxBankNo", "123", "BankNo"), Tuple.Create("tbxBranchNo", "34", "BranchNo"),
                                        Tuple.Create("tbxActionCode", "1A", "OprCode"), Tuple.Create("tbxAccount", "", "AccountNo"), Tuple.Create("cmbOptField1", " ", "Option1") })
            {
                // The good value is restored after each case, so every case fails only on its own
                // field.
                string good = bad.Item1 == "date" ? Ctl<MaskedTextBox>(dlg, "mtbxPaymentDate").Text : Ctl<Control>(dlg, bad.Item1).Text;
                Set(bad.Item1, bad.Item2);
                Assert.Equal(bad.Item3, First());
                Set(bad.Item1, good);
            }
            // The earlier field wins; the date and the optional fields only when asked for.
            Set("tbxBankNo", "1"); Set("tbxAccount", "");
            Assert.Equal("BankNo", First());
            Set("tbxBankNo", "12"); Set("tbxAccount", "567890"); Set("date", "31/02/2030"); Set("cmbOptField1", "");
            // With both flags off, a bad date and an empty optional field pass.
            Assert.Equal("None", First(false, false));
            // Partial display hides the amount and date, so they pass even when asked for.
            frmChequeDetails.DlgOprMode_eFieldsDispTyp = frmChequeDetails.DlgOprMode_FieldDispTypes.Partial;
            Set("tbxAmount", "");
            Assert.Equal("None", First(true, true));

            // Without the dialog: the stored fields and the mandatory optional fields' text.
            frmChequeDetails.strBankNo = "12";
            // The stored bank is valid now, but the mandatory optional field's stored text is
            // still empty.
            Assert.False(dlg.bAreChequeDetailsOK());
            opt.strText = "A7"; frmChequeDetails.eOptField1 = opt;
            Assert.True(dlg.bAreChequeDetailsOK());
        }
        // The dialog's settings are static and are reset for the other tests.
        frmChequeDetails.eOptField1 = new frmChequeDetails.OptFieldTyp(0);
        frmChequeDetails.DlgOprMode_eFieldsDispTyp = frmChequeDetails.DlgOprMode_FieldDispTypes.Full;
    }

    /// <summary>A document 1 with the code line and the station's two images as its F1/R1 scan files.</summary>
    static void Doc(string strCodeline)
    {
        DF.ArchiveProps sSrc = Archived(DateTime.Now.ToString("dd/MM/yyyy"));
        // All documents are freed first, so document 1 is the only one.
        Docs.bFreeAll();
        Docs.bNewDoc(1, DateTime.Now);
        Docs.bSetCodeline(1, new System.Text.StringBuilder(strCodeline));
        Docs.bSetImgFile(1, Docs.ImgSrcs.Fimg, 0, sSrc.F1.strFileNameFull);
        Docs.bSetImgFile(1, Docs.ImgSrcs.Rimg, 0, sSrc.R1.strFileNameFull);
    }

    [Fact]
    public void Codeline_FieldsFromTheReadersLine_AnUnreadCharacterOrAnotherLayoutFailsThem()
    {
        Station("flow_codeline");
        using (frmMain frm = new frmMain())
        {
            // The two flags come back in a[1] and a[2]: the first is true for a complete line of
            // this layout, the second when it holds an unread character.
            object[] Full(string strLine) { Doc(strLine); var a = new object[] { 1u, false, false }; return new[] { TestUtil.Call(frm, "strGetCodelineStringFull", a), a[1], a[2] }; }
            var sb = new System.Text.StringBuilder();
            Assert.Equal(new object[] { ":0000001234<12:34511>0000567890<", true, false }, Full(":0000001234<12:34511>0000567890<"));
            Assert.True(Docs.bGetCodeline(true, 1, Docs.CodelineFieldTypes.BranchNo_Short, sb, 1023));
            Assert.Equal("345", sb.ToString());
            // A five-character buffer is too small for the ten-digit account.
            Assert.False(Docs.bGetCodeline(true, 1, Docs.CodelineFieldTypes.AccountNo, sb, 5));
            Assert.Equal(new object[] { ":0000001234<12:34511>00005?7890<", false, true }, Full(":0000001234<12:34511>00005?7890<"));
            // The cheque number still reads when only the account has an unread character.
            Assert.True(Docs.bGetCodeline(true, 1, Docs.CodelineFieldTypes.ChequeNo, sb, 1023));
            Assert.Equal(false, Full("1234 12 34511 567890")[1]);
            // There is no document 2.
            Assert.False(Docs.bGetCodeline(true, 2, Docs.CodelineFieldTypes.ChequeNo, sb, 1023));
        }
    }

    [Fact]
    public void Archive_MainAndSecondaryTakeTheSchemeNamesUnderTheirFoldersAndSides_AnEnabledSideWithoutImageFails()
    {
        // The secondary archive is turned on, by cheque details, with F1 only. The text replaced
        // must match the sample file's layout exactly.
        Station("flow_archive", cfg => cfg.Replace("<ArchiveEx>\n        <Enable>False</Enable>\n      </ArchiveEx>",
            "<ArchiveEx><Enable>True</Enable><Path>./ArchiveEx</Path><SubDirs><Enable>True</Enable><NameType>ByChequeDetails</NameType></SubDirs>" +
            "<Images><Image><Source>f1</Source></Image></Images></ArchiveEx>"));
        // Reloaded so that ChequeArchive sees the secondary archive.
        Assert.True(FileConfig.XML_eLoad() < FileConfig.XMLFileStatus.Err_Start);
        Doc(":0000001234<12:34511>0000567890<");
        var chq = new ChequeArchive.ChequeDetailsType(0) { strBankNo = "12", strBranchNo_Short = "345", strActionCode = "11", strAccount = "0000567890", strChequeNo = "0000001234",
                                                            ePaymentDate = new DateTime(2030, 1, 15) };
        var main = new ChequeArchive(false) { Cheque = chq };
        var ex = new ChequeArchive(true) { Cheque = chq };

        Assert.True(main.bSaveImages(true, 1, true, false, false, false));
        DF.ArchiveProps sProps = Archived("15/01/2030");
        Assert.Equal(sProps.F1.strFileNameFull, main.status_Imgs.F1.strFileNameFull);
        Assert.True(File.Exists(sProps.R1.strFileNameFull) && main.status_Imgs.R1.bSaveDone && !main.status_Imgs.F2.bEnabled);

        Assert.True(ex.bSaveImages(true, 1, true, false, false, false));
        // The secondary folder follows cheque details: bank/branch/account.
        Assert.Equal(Path.Combine(".", "ArchiveEx", "12", "345", "0000567890"), ex.Dir.strDirName);
        // The same file name as the main archive, under the secondary folder.
        Assert.True(File.Exists(Path.Combine(ex.Dir.strDirName, sProps.F1.strFileName)));
        Assert.False(ex.status_Imgs.R1.bEnabled);

        // The rear scan file gone: the main archive (F1 and R1) fails, the secondary (F1 only) does not.
        Docs.bSetImgFile(1, Docs.ImgSrcs.Rimg, 0, "");
        Assert.False(main.bSaveImages(true, 1, true, false, false, false));
        Assert.True(main.status_Imgs.F1.bSaveDone && !main.status_Imgs.R1.bSaveDone);
        Assert.True(ex.bSaveImages(true, 1, true, false, false, false));
    }

    [Fact]
    public void TextDatabase_EachTargetTypeWritesItsForm_FirstGoesOnTop_OffWritesNothing()
    {
        Station("flow_db");
        using (frmMain frm = new frmMain())
        {
            // bFirst puts the new line at the top of the file.
            bool Add(string strChqNo, bool bFirst) => (bool)TestUtil.Call(frm, "DBTextFile_bAddChequeDetails", strChqNo, "12", "345", "11", "0000567890", new DateTime(2030, 1, 15), "150.00", bFirst);
            FileConfig.XML_eLoad();
            Assert.True(Add("0000001234", false));
            Assert.True(Add("0000001235", true));
            // Each line holds cheque, bank, branch, action, account, dd/MM/yyyy date and amount,
            // tab-separated.
            Assert.Equal(new[] { "0000001235\t12\t345\t11\t0000567890\t15/01/2030\t150.00", "0000001234\t12\t345\t11\t0000567890\t15/01/2030\t150.00" },
                         File.ReadAllLines(Path.Combine("db", "cheques.txt")));

            void Target(FileConfig.DataTargetTypes eType, string strPath, bool bEnable = true)
            {
                FileConfig.Cfg c = FileConfig.cfg;
                c.val.Data.eTargetType = eType; c.val.Data.strTargetPath = strPath; c.val.Data.bEnable = bEnable;
                FileConfig.cfg = c;
            }
            Target(FileConfig.DataTargetTypes.TextFileEx, "ex.txt");
            Assert.True(Add("0000001234", false));
            // TextFileEx writes eight tab-separated fields, one more than TextFile's seven.
            Assert.Equal(8, File.ReadAllText("ex.txt").Split('\t').Length);

            Target(FileConfig.DataTargetTypes.TextFileTree, "tree");
            Assert.True(Add("0000001234", false));
            // TextFileTree writes bank/branch/account.txt holding the cheque number.
            Assert.Equal(new[] { "0000001234" }, File.ReadAllLines(Path.Combine("tree", "12", "345", "0000567890.txt")));

            Target(FileConfig.DataTargetTypes.TextFile, "off.txt", false);
            // A disabled target still reports success but writes nothing.
            Assert.True(Add("0000001234", false));
            Assert.False(File.Exists("off.txt"));
        }
    }

    [Fact]
    public void RunAppAfterSave_NoneSetIsAWarning_TheArchivedFrontImageAndARunnableProgramMustBeThere()
    {
        Station("flow_runapp");
        using (frmMain frm = new frmMain())
        {
            ChequeArchive arch = TestUtil.Get<ChequeArchive>(frm, "m_ChequeArchive");
            string Run(string strApp, bool bEnabled = true, bool bDone = true, string strImg = "after.sh")
            {
                typeof(frmMain).GetField("m_Archive_strRunAppAfterSave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(frm, strApp);
                arch.status_Imgs.F1.bEnabled = bEnabled;
                arch.status_Imgs.F1.bSaveDone = bDone;
                // Any existing file passes the front image check; a missing one is a name
                // mismatch.
                ZalnoNex.Parser_LangH.VarF_strFimg1 = strImg;
                return TestUtil.Call(frm, "Archive_eRunAppAfterSave").ToString();
            }
            File.WriteAllText("noexec.sh", "#!/bin/sh\n");
            File.WriteAllText("notes.txt", "");
            Assert.Equal("WRN_Disabled", Run(""));
            Assert.Equal("ERR_Arch_Fimg1_SaveDisabled", Run("./after.sh", bEnabled: false));
            Assert.Equal("ERR_Arch_Fimg1_SaveFailure", Run("./after.sh", bDone: false));
            Assert.Equal("ERR_Arch_Fimg1_NameMismatch", Run("./after.sh", strImg: "missing.jpg"));
            Assert.Equal("ERR_App_FolderMissing", Run("./nodir/after.sh"));
            Assert.Equal("ERR_App_FileExtMismatch", Run("./notes.txt"));
            Assert.Equal("ERR_App_FileMissing", Run("./missing.sh"));
            // noexec.sh has no execute bit, so running it fails.
            Assert.Equal("ERR_App_RunFailure", Run("./noexec.sh"));
            Assert.Equal("OK", Run("./after.sh"));
            // The program gets the full path of the front image name, here after.sh.
            Assert.Equal(Path.GetFullPath("after.sh") + "\n", Arrived("ran.txt"));
        }
    }
}
