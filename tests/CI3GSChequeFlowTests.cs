using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DalriNia;
using PRIRENIX;
using Xunit;
using CFL = CI3CFL_Ifc.sclsCI3CFL_Ifc;
using DF = CI3DF_Ifc.sclsCI3DF_Ifc;

/// <summary>
/// CI3GS's cheque flow (011, issue 14) through the real frmMain and frmChequeDetails, from behind the licence check:
/// the file-line reader's IN file and archived images, the dialog, the archive, the text database, the program run
/// after the save and the keystrokes into a clerk's window (an xterm on the X display).
/// </summary>
public class CI3GSChequeFlowTests
{
    // Cheque 1234, bank 12, branch 345, action code 11, account 567890.
    const string c_strLine = "000000123412345110000567890";
    const string c_strTyped = "0000001234\t12\t345\t11\t0000567890\n";

    /// <summary>
    /// A station from the shipped samples: the archive by payment date (the reader loads from today's folder),
    /// the text database on, program 1 typing the cheque's fields into the "deposit" window, the deposit app off,
    /// a script run after the save; the IN file holds the cheque and the archive its two images.
    /// </summary>
    static string Station(string name, Func<string, string> cfg = null)
    {
        string dir = TestUtil.NewDir(name);
        string strCfg = File.ReadAllText(Path.Combine(TestUtil.BinDir, "CI3GS_Config.xml")).Replace("<NameType>ByChequeDetails</NameType>", "<NameType>ByDate</NameType>");
        strCfg = Regex.Replace(strCfg, @"<Data>\s*<Enable>False</Enable>", "<Data><Enable>True</Enable>").Replace(@"c:\chequein\database.gns", "db/cheques.txt");
        strCfg = Regex.Replace(strCfg, @"<KbdTemplate>[^<]*Prg-1[^<]*</KbdTemplate>", "<KbdTemplate>C1:0atC2:02tC3:03tC4:02tC5:0ae</KbdTemplate>");
        File.WriteAllText(Path.Combine(dir, "CI3GS_Config.xml"), cfg == null ? strCfg : cfg(strCfg));
        File.WriteAllText(Path.Combine(dir, "PRIRENIX.ini"), File.ReadAllText(Path.Combine(TestUtil.BinDir, "PRIRENIX.ini"))
                                                                 .Replace("AppEn=1", "AppEn=0").Replace("RunAppAfterSave=", "RunAppAfterSave=./after.sh"));
        File.WriteAllText(Path.Combine(dir, "after.sh"), "#!/bin/sh\necho \"$1\" > ran.txt\n");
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

    /// <summary>The main window, shown (its Load runs) as Program.Main shows it after the licence check.</summary>
    static frmMain Loaded()
    {
        frmMain frm = new frmMain();
        frm.Show();
        return frm;
    }

    /// <summary>The clerk's window: an xterm titled "deposit" (program 1's user-app window) that writes what it is
    /// typed into typed.txt, with the X focus.</summary>
    static Process Clerk()
    {
        Process p = Process.Start("xterm", "-T deposit -e sh -c 'cat > typed.txt'");
        Process s = Process.Start(new ProcessStartInfo("xdotool", "search --sync --name ^deposit$") { UseShellExecute = false, RedirectStandardOutput = true });
        string strId = s.StandardOutput.ReadToEnd().Split('\n')[0].Trim();
        s.WaitForExit();
        Process.Start("xdotool", "windowfocus --sync " + strId).WaitForExit();
        return p;
    }

    /// <summary>The text that arrives within a few seconds in a file (null when it never comes).</summary>
    static string Arrived(string strFile)
    {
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
        TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
        bool bDone = false;
        EventHandler h = (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
            if (box != null) { boxes.Add(box.Controls.Cast<Control>().Select(c => c.Text).FirstOrDefault(t => t.Length > 10) ?? box.Text); box.Close(); return; }
            frmChequeDetails dlg = Application.OpenForms.OfType<frmChequeDetails>().FirstOrDefault(f => f.Visible);
            if (dlg != null && bDone) { boxes.Add("dialog left open"); dlg.Close(); }
            else if (dlg != null) bDone = step(dlg);
        };
        Application.Idle += h;
        try { TestUtil.Call(frm, "tmrDoc_CFL_Tick", null, EventArgs.Empty); }
        finally
        {
            Application.Idle -= h;
            if (TestUtil.Get<bool>(frm, "m_CFL_bActive")) TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
        }
        return boxes.ToArray();
    }

    static T Ctl<T>(Form f, string name) => TestUtil.Get<T>(f, name);

    static void Accept(frmChequeDetails dlg, string strAmount, string strDate)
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
            Assert.Equal("קליטה מקובץ - הפעלה", item.Text);
            TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
            Assert.Equal("קליטה מקובץ - עצירה", item.Text);
            CFL.eIsConnected(ref bConnected);
            Assert.True(bConnected);
            Assert.Equal(1, CFL.Queue_iGetCount());

            TestUtil.Call(frm, "tsmSetOprMode_CFL_Click", null, EventArgs.Empty);
            Assert.Equal("קליטה מקובץ - הפעלה", item.Text);
            CFL.eIsConnected(ref bConnected);
            Assert.False(bConnected);

            File.Delete("CI3CFL_INFile_01.txt");
            string caption = null;
            EventHandler h = (s, e) =>
            {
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
                shown = new[] { "tbxBankNo", "tbxBranchNo", "tbxActionCode", "tbxAccount", "tbxChequeNo" }.Select(n => Ctl<TextBox>(dlg, n).Text).ToArray();
                bImage = Ctl<PictureBox>(dlg, "pbxImg").Image != null && Ctl<Label>(dlg, "lblImgIndicator_F0").Enabled && Ctl<Label>(dlg, "lblImgIndicator_R0").Enabled;
                Ctl<TextBox>(dlg, "tbxBankNo").Text = "1";
                Accept(dlg, "150", "15/01/2030");
                refusedColor = Ctl<TextBox>(dlg, "tbxBankNo").BackColor;
                bRefusedOpen = dlg.Visible && dlg.DialogResult == DialogResult.None;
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
            Assert.Empty(RunCheque(frm, dlg => { Accept(dlg, "150.5", "15/01/2030"); return true; }));
            Assert.Equal(c_strTyped, Arrived("typed.txt"));
        }
        finally { clerk.Kill(); frm.Dispose(); }

        DF.ArchiveProps sProps = Archived("15/01/2030");
        Assert.EndsWith(Path.Combine("Archive", "20300115"), sProps.strPath);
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
            Thread.Sleep(1000);
        }
        finally { clerk.Kill(); frm.Dispose(); }

        Assert.Single(Directory.GetDirectories("Archive"));
        Assert.False(File.Exists(Path.Combine("db", "cheques.txt")));
        Assert.False(File.Exists("ran.txt"));
        Assert.Equal("", File.ReadAllText("typed.txt"));
    }

    [Fact]
    public void Job4_AProgramWithoutTheDialogRunsTheFlowWithoutIt()
    {
        Station("flow_nodlg", cfg => cfg.Replace("<Window>On</Window>", "<Window>Off</Window>"));
        frmMain frm = Loaded();
        Process clerk = Clerk();
        bool bDialog = false;
        try
        {
            Assert.Empty(RunCheque(frm, dlg => bDialog = true));
            Assert.Equal(c_strTyped, Arrived("typed.txt"));
        }
        finally { clerk.Kill(); frm.Dispose(); }

        Assert.False(bDialog);
        Assert.Single(File.ReadAllLines(Path.Combine("db", "cheques.txt")));
        Assert.True(File.Exists(Archived(DateTime.Now.ToString("dd/MM/yyyy")).F1.strFileNameFull));
    }
}
