using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using WellaRia;
using Xunit;

/// <summary>WellaRia (013): the SFTP tab's bank list (mSftp.xml) and the keyboard-line generator, through the real frmMain.</summary>
public class WellaRiaSftpTests
{
    static T C<T>(object frm, string name) => TestUtil.Get<T>(frm, name);
    /// <summary>
    /// The sender is null and the args are EventArgs.Empty. Handlers that need particular args are
    /// called through TestUtil.Call instead, as the double clicks below are.
    /// </summary>
    static void Click(object frm, string handler) => TestUtil.Call(frm, handler, null, EventArgs.Empty);

    /// <summary>The archive's bank list: bank 20 with a password and no port, bank 31 (a bank the code moves to port 65022) on port 22.</summary>
    static string ArchiveXml() =>
        "<CI3GS><Bank num=\"20\" Enable=\"yes\"><Account>111</Account><Ftpsite>sftp.b20</Ftpsite><Username>u20</Username>" +
        "<Password>" + ZalleRo.Crypto.Encrypt("pw20", true) + "</Password><FTPToBankFolder>To</FTPToBankFolder>" +
        "<FTPFromBankFolder>From</FTPFromBankFolder><PasswordLifetimeDays>30</PasswordLifetimeDays></Bank>" +
        "<Bank num=\"31\" Enable=\"no\"><Account>All</Account><Ftpsite>sftp.b31</Ftpsite><Port>22</Port></Bank></CI3GS>";

    /// <summary>A station (sample config and SFTP defaults, the archive's mSftp.xml unless bDefaultOnly), its editor on the SFTP tab.</summary>
    static frmMain SftpTab(string name, out string mSftp, bool bDefaultOnly = false)
    {
        string dir = Path.GetDirectoryName(WellaRiaTests.Station(name));
        // This is under the station folder's Archive directory, the archive path the sample config
        // gives ("./Archive").
        mSftp = Path.Combine(dir, "Archive", "mSftp.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(mSftp));
        // Without the archive file, the tab falls back to Default_sftp.xml, whose five banks the
        // first test expects.
        if (!bDefaultOnly) File.WriteAllText(mSftp, ArchiveXml());
        ZalleRo.Configuration.reloadConfiguration("CI3GS_Config.xml");   // the archive path of this station, not an earlier test's
        frmMain frm = WellaRiaTests.Loaded();
        // The SFTP tab is selected before tabctrlMain_Enter runs, the same order as a user
        // entering it. The grid is filled on Enter.
        C<TabControl>(frm, "tabctrlMain").SelectedTab = C<TabPage>(frm, "sftConfigTabPage");
        Click(frm, "tabctrlMain_Enter");
        return frm;
    }

    /// <summary>
    /// Value.ToString() throws on a null cell, so every cell in every row must hold a value; empty
    /// fields are expected as empty strings.
    /// </summary>
    static string[] Col(frmMain frm, string col) =>
        C<DataGridView>(frm, "sftpDataGridView").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[col].Value.ToString()).ToArray();

    /// <summary>Opens the bank dialog, lets fill read and change it, then presses Save (or Cancel).</summary>
    static void BankDialog(Action open, Action<AddEditSftpConfigration> fill, bool bSave = true) => WellaRiaTests.WhileModal(open, forms =>
    {
        // Returning false until a visible dialog is open keeps WhileModal polling on each idle.
        AddEditSftpConfigration dlg = forms.OfType<AddEditSftpConfigration>().FirstOrDefault(f => f.Visible);
        if (dlg == null) return false;
        fill(dlg);
        // Pressing the button, rather than setting DialogResult, runs the dialog's own save or
        // discard handler.
        C<Button>(dlg, bSave ? "saveBtn" : "discardBtn").PerformClick();
        // Returning true stops the idle callbacks, so fill runs once per dialog.
        return true;
    });

    /// <summary>
    /// The port is left at the dialog's default of 22. The 12 lifetime hours come back later in the
    /// saved file.
    /// </summary>
    static Action<AddEditSftpConfigration> NewBank(int iBank, string strPassword) => dlg =>
    {
        C<NumericUpDown>(dlg, "bankNumericUpDown").Value = iBank;
        C<TextBox>(dlg, "accountTextBox").Text = "222";
        C<TextBox>(dlg, "hostFingerprintTextBox").Text = "ssh-rsa 2048 aa:bb";
        C<TextBox>(dlg, "passwordTextBox").Text = strPassword;
        C<NumericUpDown>(dlg, "lifetimeHoursNumericUpDown").Value = 12;
    };

    /// <summary>Answers the next MessageBox with r; tells whether one came.</summary>
    static bool Answer(Action act, DialogResult r)
    {
        bool bAsked = false;
        WellaRiaTests.WhileModal(act, forms =>
        {
            // The box is matched by its type's name, not by a type the test can reference.
            Form box = forms.FirstOrDefault(f => f.GetType().FullName.Contains("MessageBox"));
            // Setting DialogResult on a modal form ends its modal loop, so act can return.
            if (box != null) box.DialogResult = r;
            // If no box appears, act finishes with bAsked false; that is how a test asserts that
            // nothing was asked.
            return bAsked = box != null;
        });
        return bAsked;
    }

    [Fact]
    public void SftpTab_ListsTheArchiveBanks_PasswordsDecrypted_ElseTheDefaultFile()
    {
        using (frmMain frm = SftpTab("wr_sftp_default", out _, true))
            Assert.Equal(new[] { "20", "10", "12", "11", "31" }, Col(frm, "בנק"));

        using (frmMain frm = SftpTab("wr_sftp_list", out _))
        {
            Assert.Equal(new[] { "20", "31" }, Col(frm, "בנק"));
            Assert.Equal(new[] { "True", "False" }, Col(frm, "מופעל"));
            Assert.Equal(new[] { "u20", "" }, Col(frm, "שם משתמש"));
            Assert.Equal(new[] { "pw20", "" }, Col(frm, "סיסמה"));
            // Bank 20 has no port in the archive and shows 22. Bank 31 shows 65022 even though the
            // archive gives 22.
            Assert.Equal(new[] { "22", "65022" }, Col(frm, "Port"));
            // A bank without PasswordLifetimeDays shows 0.
            Assert.Equal(new[] { "30", "0" }, Col(frm, "פג תוקף סיסמה -ימים"));
        }
    }

    [Fact]
    public void AddABankThroughTheDialog_EditARow_DuplicateAndDeleteTheTickedRows()
    {
        using (frmMain frm = SftpTab("wr_sftp_edit", out _))
        {
            // Cancel adds no row.
            BankDialog(() => Click(frm, "addSftpRowButton_Click"), dlg => C<TextBox>(dlg, "accountTextBox").Text = "x", false);
            Assert.Equal(2, Col(frm, "בנק").Length);

            BankDialog(() => Click(frm, "addSftpRowButton_Click"), dlg =>
            {
                Assert.Equal(22m, C<NumericUpDown>(dlg, "portNumericUpDown").Value);
                NewBank(46, "pw46")(dlg);
            });
            // Every value in its own column (the tick of a new row first).
            Assert.Equal(new[] { "True", "False", "46", "222", "", "22", "ssh-rsa 2048 aa:bb", "", "pw46", "", "", "", "12", "0" },
                C<DataGridView>(frm, "sftpDataGridView").Rows[2].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()));

            // Column 3, row 0 means the first displayed row (bank 20).
            BankDialog(() => TestUtil.Call(frm, "sftpDataGridView_CellDoubleClick", null, new DataGridViewCellEventArgs(3, 0)), dlg =>
            {
                Assert.Equal(new[] { "111", "sftp.b20", "u20", "pw20", "From", "To" },
                    new[] { "accountTextBox", "ftpsiteTextBox", "usernameTextBox", "passwordTextBox", "fromBankFolderTextBox", "toBankFolderTextBox" }
                        .Select(n => C<TextBox>(dlg, n).Text));
                Assert.Equal(new[] { 20m, 22m, 30m }, new[] { "bankNumericUpDown", "portNumericUpDown", "lifetimeDaysNumericUpDown" }
                    .Select(n => C<NumericUpDown>(dlg, n).Value));
                Assert.True(C<CheckBox>(dlg, "enableCheckBox").Checked);
                C<TextBox>(dlg, "usernameTextBox").Text = "u20b";
                C<NumericUpDown>(dlg, "portNumericUpDown").Value = 2222;
            });
            // The new bank 46 has no username.
            Assert.Equal(new[] { "u20b", "", "" }, Col(frm, "שם משתמש"));
            // The edited port 2222 is kept. The new bank stays on 22.
            Assert.Equal(new[] { "2222", "65022", "22" }, Col(frm, "Port"));

            // Only the new bank 46 row is ticked (its first cell was True above), so only that row
            // is copied. The copy keeps the tick, so the delete that follows removes both 46 rows.
            Click(frm, "multiSftpRowButton_Click");
            Assert.Equal(new[] { "20", "31", "46", "46" }, Col(frm, "בנק"));
            // Yes confirms deleting the ticked rows.
            Assert.True(Answer(() => Click(frm, "deleteSftpRowButton_Click"), DialogResult.Yes));
            Assert.Equal(new[] { "20", "31" }, Col(frm, "בנק"));

            // Sorted by a header, a double click opens the bank in the row clicked.
            DataGridView grid = C<DataGridView>(frm, "sftpDataGridView");
            // After a descending sort, display row 0 is bank 31, not the first bank in the list.
            // The double click must open the bank in the row shown, not in the list's first entry.
            grid.Sort(grid.Columns["בנק"], System.ComponentModel.ListSortDirection.Descending);
            decimal bank = 0;
            BankDialog(() => TestUtil.Call(frm, "sftpDataGridView_CellDoubleClick", null, new DataGridViewCellEventArgs(3, 0)),
                dlg => bank = C<NumericUpDown>(dlg, "bankNumericUpDown").Value, false);
            Assert.Equal(31m, bank);
        }
    }

    [Fact]
    public void Save_WritesTheRowsToMSftp_PasswordsEncrypted_ForcedBanksOnPort65022()
    {
        string mSftp;
        using (frmMain frm = SftpTab("wr_sftp_save", out mSftp))
        {
            BankDialog(() => Click(frm, "addSftpRowButton_Click"), NewBank(14, "pw14"));
            Click(frm, "sftpSaveConfigBtn_Click");
        }
        XElement[] banks = XDocument.Load(mSftp).Root.Elements("Bank").ToArray();
        Assert.Equal(new[] { "20", "31", "14" }, banks.Select(b => (string)b.Attribute("num")));
        Assert.Equal(new[] { "yes", "no", "no" }, banks.Select(b => (string)b.Attribute("Enable")));
        // Bank 20 gets an explicit 22 written even though the archive had no port. Bank 31 is
        // written with 65022.
        Assert.Equal(new[] { "22", "65022", "22" }, banks.Select(b => (string)b.Element("Port")));
        Assert.Equal(new[] { "", "", "ssh-rsa 2048 aa:bb" }, banks.Select(b => (string)b.Element("HostFingerprint")));
        Assert.Equal(new[] { "0", "0", "12" }, banks.Select(b => (string)b.Element("PasswordLifetimeHours")));
        // Bank 31 never had a password; its element decrypts to an empty string.
        Assert.Equal(new[] { "pw20", "", "pw14" }, banks.Select(b => ZalleRo.Crypto.Decrypt((string)b.Element("Password"), true)));
        // The new password appears in the file only encrypted.
        Assert.DoesNotContain("pw14", File.ReadAllText(mSftp));
    }

    [Fact]
    public void LeavingTheTabWithChanges_AsksToSave_NoKeepsTheFile_YesSaves()
    {
        string mSftp;
        using (frmMain frm = SftpTab("wr_sftp_leave", out mSftp))
        {
            byte[] orig = File.ReadAllBytes(mSftp);
            // With no changes, leaving the tab asks nothing.
            Assert.False(Answer(() => Click(frm, "tabctrlMain_Leave"), DialogResult.Yes));

            BankDialog(() => Click(frm, "addSftpRowButton_Click"), NewBank(12, "pw12"));
            Assert.True(Answer(() => Click(frm, "tabctrlMain_Leave"), DialogResult.No));
            // No leaves the file byte for byte as before.
            Assert.Equal(orig, File.ReadAllBytes(mSftp));

            Assert.True(Answer(() => Click(frm, "tabctrlMain_Leave"), DialogResult.Yes));
            Assert.Equal(new[] { "20", "31", "12" }, XDocument.Load(mSftp).Root.Elements("Bank").Select(b => (string)b.Attribute("num")));
            // After the save, leaving again asks nothing, because the change state is cleared by
            // the save.
            Assert.False(Answer(() => Click(frm, "tabctrlMain_Leave"), DialogResult.Yes));
        }
    }

    /// <summary>Selects a command in one of the generator's lists as a click does (focus, then the item) and adds it.</summary>
    static void AddCmd(frmKbdLineGenerator gen, string list, int idx, string strParam = null)
    {
        ListBox lbx = C<ListBox>(gen, list);
        // Focus comes before the selection, the order a mouse click gives, so the list is current
        // when its selection changes.
        lbx.Focus();
        lbx.SelectedIndex = idx;
        // The parameter text is set before Add so that Add reads it.
        if (strParam != null) C<TextBox>(gen, "tbxCmdParams").Text = strParam;
        C<Button>(gen, "btnCmdAdd").PerformClick();
    }

    [Fact]
    public void KbdLineGenerator_EnterTabChequeFieldAndCIPro_OKReturnsTheLineIntoTheProgramsBox()
    {
        WellaRiaTests.Station("wr_kbdgen");
        using (frmMain frm = WellaRiaTests.Loaded())
        {
            string[] cmds = null;
            WellaRiaTests.WhileModal(() => TestUtil.Call(frm, "tbxPrg_KbdLine_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)), forms =>
            {
                frmKbdLineGenerator gen = forms.OfType<frmKbdLineGenerator>().FirstOrDefault(f => f.Visible);
                if (gen == null) return false;
                AddCmd(gen, "lbxCmds_Keys", 3);      // Enter
                AddCmd(gen, "lbxCmds_Keys", 7);      // Tab
                AddCmd(gen, "lbxCmds_Fields", 0);    // Cheque No., no length
                AddCmd(gen, "lbxCmds_Pre", 5, "12345");   // CIPro inline, through 010's parser
                // The commands are captured before OK closes the generator.
                cmds = gen.m_arrCmdUser.Cast<frmKbdLineGenerator.CmdUser>().Select(c => c.eCmd.ToString()).ToArray();
                C<Button>(gen, "btnOK").PerformClick();
                return true;
            });
            Assert.Equal(new[] { "K_Enter", "K_Tab", "F_ChequeNo", "P_CmdCIPro_Inline" }, cmds);
            // OK writes the generated line into the programs tab's keyboard-line box.
            Assert.Equal("etC1C1:-AC2:02C3:03C4:02C5:-A", C<TextBox>(frm, "tbxPrg_KbdLine").Text);
        }
    }
}
