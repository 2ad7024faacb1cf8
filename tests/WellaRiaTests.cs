using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using DalriNia;
using WellaRia;
using Xunit;

/// <summary>WellaRia (013), the configuration editor: start, defaults/new, edit and save, close, a failing file, through the real frmMain.</summary>
public class WellaRiaTests
{
    /// <summary>A working folder holding the shipped sample config (or the text cfg makes of it) and the SFTP defaults.</summary>
    internal static string Station(string name, Func<string, string> cfg = null)
    {
        string dir = TestUtil.NewDir(name);
        string strCfg = File.ReadAllText(Path.Combine(TestUtil.BinDir, "CI3GS_Config.xml"));
        File.WriteAllText(Path.Combine(dir, "CI3GS_Config.xml"), cfg == null ? strCfg : cfg(strCfg));
        // The SFTP tab's fallback list, as in bin/ (without it, entering the tab shows 006's error box).
        File.Copy(Path.Combine(TestUtil.BinDir, "Default_sftp.xml"), Path.Combine(dir, "Default_sftp.xml"));
        // The engine, the editor and the relative paths all read from the process's current
        // directory, which is shared by every test.
        Directory.SetCurrentDirectory(dir);
        // This relative path resolves against the current directory set just above, so the two
        // steps stay in this order.
        FileConfig.Gen_strFileName = @".\CI3GS_Config.xml";
        return Path.Combine(dir, "CI3GS_Config.xml");
    }

    /// <summary>A shown frmMain: its Load opens the file (btnOpen.PerformClick needs a visible form).</summary>
    internal static frmMain Loaded()
    {
        frmMain frm = new frmMain();
        frm.Show();
        return frm;
    }

    internal static T C<T>(frmMain frm, string name) => TestUtil.Get<T>(frm, name);
    internal static void Click(object frm, string handler) => TestUtil.Call(frm, handler, null, EventArgs.Empty);
    static string[] Items(frmMain frm, string combo) => C<ComboBox>(frm, combo).Items.Cast<object>().Select(o => o.ToString()).ToArray();

    /// <summary>Runs act; each time the message loop it runs goes idle, onIdle gets the open forms until it says done.</summary>
    internal static void WhileModal(Action act, Func<Form[], bool> onIdle)
    {
        bool bDone = false;
        // Mono raises Idle for the loop of every UI thread (006's tests keep one running): only this one's count.
        int iThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
        // onIdle runs inside the message loop that act starts (a dialog's or Application.Run's).
        // If act never pumps messages, onIdle is never called.
        EventHandler h = (s, e) =>
        {
            // Once onIdle returns true, it is not called again for this act.
            if (!bDone && System.Threading.Thread.CurrentThread.ManagedThreadId == iThread)
                bDone = onIdle(Application.OpenForms.Cast<Form>().ToArray());
        };
        Application.Idle += h;
        // The handler is removed in finally, so a throwing act leaves no idle callback behind for
        // later tests.
        try { act(); } finally { Application.Idle -= h; }
    }

    /// <summary>Answers the save question (CustomMsgBox) with its Yes or No button.</summary>
    static bool Answer(Form[] forms, bool bYes)
    {
        CustomMsgBox box = forms.OfType<CustomMsgBox>().FirstOrDefault();
        // On CustomMsgBox, btnOK is the Yes answer and btnCancel is the No answer.
        if (box != null) TestUtil.Get<Button>(box, bYes ? "btnOK" : "btnCancel").PerformClick();
        return box != null;
    }

    [Fact]
    public void Start_ProgramMainShowsSevenTabsWithTheSampleLoaded()
    {
        Station("wr_start");
        string[] tabs = null, prgs = null, ins = null, outs = null;
        string device = null, font = null, archive = null, crtPath = null, status = null;
        bool bCrt = false, bAsked = false;
        // Program.Main blocks in its message loop until the main form closes, which is why it runs
        // inside WhileModal.
        WhileModal(() => TestUtil.Call(typeof(frmMain).Assembly.GetType("WellaRia.Program"), "Main"), forms =>
        {
            frmMain frm = forms.OfType<frmMain>().FirstOrDefault(f => f.Visible);
            // tabs == null makes the values be read once, from the first visible main form.
            if (tabs == null && frm != null)
            {
                tabs = C<TabControl>(frm, "tabctrlMain").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
                device = C<ComboBox>(frm, "cmbDeviceType").Text;
                font = C<ComboBox>(frm, "cmbMicrFont").Text;
                archive = C<TextBox>(frm, "tbxArchiveFilesSavePath").Text;
                bCrt = C<CheckBox>(frm, "cbxCertificate_Discount_En").Checked;
                crtPath = C<TextBox>(frm, "tbxCertificate_Discount_Path").Text;
                prgs = Items(frm, "cmbPrgsInfo_PrgName");
                ins = Items(frm, "cmbINFilesInfo_FileName");
                outs = Items(frm, "cmbOUTFilesInfo_FileName");
                status = C<ToolStripStatusLabel>(frm, "stsMain_lblStatus").Text;
                // BeginInvoke defers the close until this idle callback returns, instead of
                // closing the form from inside it.
                frm.BeginInvoke((Action)frm.Close);
                // Returning false keeps polling for the save question that the close raises.
                return false;
            }
            // |= keeps the first true. The answer is No, so the sample file is left as it was.
            bAsked |= Answer(forms, false);
            return bAsked;
        });

        Assert.Equal(new[] { "כללי", "סריקה וארכיון", "תוכניות", "קבצי קלט", "קבצי פלט", "SFTP", "מובייל" }, tabs);
        Assert.Equal("קובץ תצורה נקרא בהצלחה.", status);
        Assert.Equal("VisionX", device);
        Assert.Equal("AUTO", font);
        Assert.Equal("./Archive", archive);
        Assert.True(bCrt);
        Assert.Equal(@".\certificates\discount.pfx", crtPath);
        Assert.Equal(new[] { "1", "2" }, prgs);
        Assert.Equal(new[] { "cheques" }, ins);
        Assert.Equal(new[] { "mizrahi" }, outs);
        // The close asks to save even though nothing was edited.
        Assert.True(bAsked);
    }

    [Fact]
    public void DefaultsShowTheFixedValues_NewClearsTheScreen()
    {
        Station("wr_defaults");
        using (frmMain frm = Loaded())
        {
            Click(frm, "btnDefVals_Click");
            Assert.Equal("Auto-Detect", C<ComboBox>(frm, "cmbDeviceType").Text);
            Assert.Equal("E13B", C<ComboBox>(frm, "cmbMicrFont").Text);
            Assert.Equal("TIFF", C<ComboBox>(frm, "cmbScanFileType_Fimg").Text);
            Assert.Equal("200", C<ComboBox>(frm, "cmbScanResolution_Fimg").Text);
            Assert.Equal(@".\Archive\", C<TextBox>(frm, "tbxArchiveFilesSavePath").Text);
            Assert.Equal("ללא.", C<ComboBox>(frm, "cmbArchiveSubDirType").Text);
            Assert.Equal(new[] { "1" }, Items(frm, "cmbPrgsInfo_PrgName"));
            Assert.Equal(new[] { "INFile_1", "INFile_2", "INFile_3" }, Items(frm, "cmbINFilesInfo_FileName"));
            Assert.Equal(new[] { "OUTFile_1", "OUTFile_2" }, Items(frm, "cmbOUTFilesInfo_FileName"));

            // New asks for confirmation in a MessageBox, answered Yes.
            WhileModal(() => Click(frm, "btnNew_Click"), forms =>
            {
                Form box = forms.FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
                if (box != null) box.DialogResult = DialogResult.Yes;
                return box != null;
            });
            Assert.Equal("", C<ComboBox>(frm, "cmbDeviceType").Text);
            Assert.Equal("", C<ComboBox>(frm, "cmbMicrFont").Text);
            Assert.Equal("", C<TextBox>(frm, "tbxArchiveFilesSavePath").Text);
            Assert.Empty(Items(frm, "cmbPrgsInfo_PrgName"));
            Assert.Empty(Items(frm, "cmbOUTFilesInfo_FileName"));
            Assert.Equal("המסך מאותחל.", C<ToolStripStatusLabel>(frm, "stsMain_lblStatus").Text);
        }
    }

    [Fact]
    public void EditAndSave_TheFileHoldsExactlyTheChanges_ReopenShowsThem()
    {
        string file = Station("wr_edit");
        // Each entry is "start:end" for one of the seven cheque fields, rows 0 to 6 of the grid.
        string[] pos = { "1:10", "11:12", "13:15", "16:17", "18:27", "28:37", "38:45" };
        XDocument before;
        using (frmMain frm = Loaded())
        {
            // The save rewrites the sample in the editor's own format. Without this baseline,
            // format differences from the shipped sample would show up in the comparison below.
            Click(frm, "btnSave_Click");   // DalriNia's own rewrite of the file, the base of the diff
            before = XDocument.Load(file);

            C<ComboBox>(frm, "cmbMicrFont").Text = "E13B";
            C<TextBox>(frm, "tbxArchiveFilesSavePath").Text = "./Arch2";

            Click(frm, "btnPrg_New_Click");
            C<TextBox>(frm, "tbxPrg_Name").Text = "3";
            C<ComboBox>(frm, "cmbPrg_Window").Text = "בשגיאה";
            C<ComboBox>(frm, "cmbPrg_DocEndPos").Text = "בתא כניסה";
            C<ComboBox>(frm, "cmbPrg_PrintEn").Text = "לפי מחרוזת";
            C<ComboBox>(frm, "cmbPrg_CheckCheque").Text = "לפי בנק ישראל";
            C<TextBox>(frm, "tbxPrg_PrintLine").Text = "PAID";
            C<TextBox>(frm, "tbxPrg_KbdLine").Text = "C1:0ae";
            Click(frm, "btnPrg_Add_Click");

            Click(frm, "btnINFiles_FileNew_Click");
            C<TextBox>(frm, "tbxINFiles_FileName").Text = "bankin";
            C<CheckBox>(frm, "cbxINFiles_Enable").Checked = true;
            C<TextBox>(frm, "tbxINFiles_FilePath").Text = "In2";
            C<ComboBox>(frm, "cmbINFiles_FileType").Text = "TXT";
            C<ComboBox>(frm, "cmbINFiles_ParsingDir").Text = "R2L";
            C<ComboBox>(frm, "cmbINFiles_FileHeaderNofLines").Text = "1";
            C<ComboBox>(frm, "cmbINFiles_DateFormat").Text = "dd/MM/yy";
            // SelectedItem picks the item, so the selection handler builds the grid before the
            // loop below fills it.
            C<ComboBox>(frm, "cmbINFiles_ParsingMode").SelectedItem = "לפי פוזיציות";   // builds the cheque-field grid
            DataGridView dgv = C<DataGridView>(frm, "dgvINFiles_ChqFields");
            // Cells[0] takes the start position and Cells[1] the end.
            for (int i = 0; i < 7; i++) { dgv.Rows[i].Cells[0].Value = pos[i].Split(':')[0]; dgv.Rows[i].Cells[1].Value = pos[i].Split(':')[1]; }
            Click(frm, "btnINFiles_FileAdd_Click");

            Click(frm, "btnOUTFiles_FileNew_Click");
            C<TextBox>(frm, "tbxOUTFiles_FileName").Text = "leumi";
            C<TextBox>(frm, "tbxOUTFiles_BankNo").Text = "10";
            C<TextBox>(frm, "tbxOUTFiles_BranchNo").Text = "800";
            C<TextBox>(frm, "tbxOUTFiles_AccountNo").Text = "555";
            C<TextBox>(frm, "tbxOUTFiles_Path").Text = "Dep2";
            Click(frm, "btnOUTFiles_FileAdd_Click");

            WhileModal(() => Click(frm, "generalAddOptionButton_Click"), forms =>
            {
                OptEditDlg dlg = forms.OfType<OptEditDlg>().FirstOrDefault();
                if (dlg == null) return false;
                TestUtil.Get<TextBox>(dlg, "optNameTextBox").Text = "Branch";
                TestUtil.Get<TextBox>(dlg, "optTextContentTextBox").Text = "Br:";
                TestUtil.Get<ComboBox>(dlg, "optDataTypeComboBox").SelectedIndex = 0;
                TestUtil.Get<CheckBox>(dlg, "mandatoryCheckBox").Checked = true;
                TestUtil.Get<Button>(dlg, "saveBtn").PerformClick();
                return true;
            });

            C<CheckBox>(frm, "cbxCertificate_BLL_En").Checked = true;
            C<TextBox>(frm, "tbxCertificate_BLL_Path").Text = @".\Certificates\BLL.pfx";
            C<TextBox>(frm, "tbxCertificate_BLL_Password").Text = "pw2";

            Click(frm, "btnSave_Click");
            Assert.Equal("הנתונים נשמרו לקובץ התצורה בהצלחה.", C<ToolStripStatusLabel>(frm, "stsMain_lblStatus").Text);
        }

        XDocument after = XDocument.Load(file);
        XElement sw = after.Root.Element("SW"), hw = after.Root.Element("HW");
        XElement prg = sw.Descendants("Program").Single(p => (string)p.Element("ID") == "3");
        XElement inf = sw.Descendants("IN_File").Single(p => (string)p.Element("Name") == "bankin");
        XElement outf = sw.Descendants("OUT_File").Single(p => (string)p.Element("Name") == "leumi");
        // The option is found by a child whose value is "branch" in any case, since the reopened
        // list shows it lower-cased.
        XElement opt = sw.Element("GUI").Descendants().Single(e => e.Elements().Any(c => c.Value.ToLower() == "branch"));
        // The BLL certificate is matched by its Bank attribute, compared in lower case.
        XElement crt = sw.Element("Certificates").Elements().Single(e => ((string)e.Attribute("Bank")).ToLower() == "pelronia");

        Assert.Equal("E13B", (string)hw.Element("Micr").Element("Font"));
        Assert.Equal("./Arch2", (string)hw.Element("Archive").Element("Path"));
        // Each Hebrew combo text is stored as the code at the same index.
        Assert.Equal(new[] { "On_Reject", "Feeder", "On_String", "PAID", "ON_BOI", "C1:0ae" },
            new[] { "Window", "DocEndPos", "Print", "PrintLine", "DocCheck", "KbdTemplate" }.Select(n => (string)prg.Element(n)));
        Assert.Equal(new[] { "ON", "In2", "TXT", "ByPos", "1", "R2L", "dd/MM/yy" },
            new[] { "Enable", "Path", "FileType", "Parsing", "Header", "Direction", "DateFormat" }.Select(n => (string)inf.Element(n)));
        Assert.Equal(pos, inf.Element("ChequeFields").Elements().Select(e => e.Value));
        Assert.Equal(new[] { "10", "800", "555", "Dep2" }, new[] { "BankNo", "BranchNo", "AccountNo", "Path" }.Select(n => (string)outf.Element(n)));
        Assert.Contains("Br:", opt.Elements().Select(e => e.Value));
        // Compared in lower case, since the stored path's case may differ from what was typed.
        Assert.Equal(new[] { @".\certificates\bll.pfx", "pw2" }, crt.Elements().Select(e => e.Value.ToLower()));

        // Put the five additions away and the two values back: what is left is the file before.
        foreach (XElement add in new[] { prg, inf, outf, opt, crt }) add.Remove();
        hw.Element("Micr").Element("Font").Value = "AUTO";
        hw.Element("Archive").Element("Path").Value = "./Archive";
        // Writes such as "<Path></Path>" become "<Path />", so the two empty-element forms compare
        // equal.
        Func<XDocument, string> norm = d => Regex.Replace(d.ToString(), @"<(\w+)></\1>", "<$1 />");
        Assert.Equal(norm(before), norm(after));

        // The new template's account fields are empty (the screen edits only their paths): DalriNia
        // loads them with defaults, so the editor warns in a box and still shows the file.
        frmMain re = null;
        string warn = null;
        // The warning box opens while Show runs the form's Load, so Loaded must run inside
        // WhileModal; re is set only after the box is closed.
        WhileModal(() => re = Loaded(), forms =>
        {
            Form box = forms.FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
            if (box != null) { warn = box.Text; box.Close(); }
            return box != null;
        });
        using (frmMain frm = re)
        {
            Assert.Equal("אזהרה בקריאת קובץ תצורה...Wrn_Load_DefValsUsed", C<ToolStripStatusLabel>(frm, "stsMain_lblStatus").Text);
            Assert.Equal("\"WellaRia\" Message...", warn);
            Assert.Equal("E13B", C<ComboBox>(frm, "cmbMicrFont").Text);
            Assert.Equal("./Arch2", C<TextBox>(frm, "tbxArchiveFilesSavePath").Text);
            Assert.Equal(new[] { "1", "2", "3" }, Items(frm, "cmbPrgsInfo_PrgName"));
            Assert.Equal(new[] { "cheques", "bankin" }, Items(frm, "cmbINFilesInfo_FileName"));
            Assert.Equal(new[] { "mizrahi", "leumi" }, Items(frm, "cmbOUTFilesInfo_FileName"));
            Assert.Equal(new[] { "branch" }, Items(frm, "generalOptionsComboBox").Select(i => i.ToLower()));
            Assert.True(C<CheckBox>(frm, "cbxCertificate_BLL_En").Checked);
        }
    }

    [Fact]
    public void CloseAsksToSave_YesSaves_NoLeavesTheFile()
    {
        string file = Station("wr_close");
        byte[] orig = File.ReadAllBytes(file);
        // No comes first, so that pass can check the file is unchanged before the Yes pass writes
        // CMC7. Each pass uses a new form.
        foreach (bool bYes in new[] { false, true })
        {
            frmMain frm = Loaded();
            C<ComboBox>(frm, "cmbMicrFont").Text = "CMC7";
            bool bAsked = false;
            WhileModal(() => frm.Close(), forms => bAsked = Answer(forms, bYes));
            Assert.True(bAsked);
            // A form shown with Show is disposed when it closes.
            Assert.True(frm.IsDisposed);
            if (!bYes) Assert.Equal(orig, File.ReadAllBytes(file));
        }
        Assert.Equal("CMC7", (string)XDocument.Load(file).Root.Element("HW").Element("Micr").Element("Font"));
    }

    [Fact]
    public void AFileFailingDalriNiasCheck_ShowsTheErrorAndKeepsTheScreenOff()
    {
        // Renaming the root makes the file fail DalriNia's check.
        Station("wr_bad", s => s.Replace("<CI3GS>", "<CI3XX>").Replace("</CI3GS>", "</CI3XX>"));
        using (frmMain frm = Loaded())
        {
            Assert.StartsWith("שגיאה בקריאת קובץ תצורה...Err_", C<ToolStripStatusLabel>(frm, "stsMain_lblStatus").Text);
            // After a failed load, the tabs and Save are disabled and no program is listed.
            Assert.False(C<TabControl>(frm, "tabctrlMain").Enabled);
            Assert.False(C<Button>(frm, "btnSave").Enabled);
            Assert.Empty(Items(frm, "cmbPrgsInfo_PrgName"));
        }
    }
}
