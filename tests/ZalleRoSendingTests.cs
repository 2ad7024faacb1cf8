using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using ZalleRo;

/// <summary>
/// 006 sends deposits: over SFTP to the bank (Debian's sshd through stubs/sshd/sftpd.sh), with the first-time
/// registration and to CheX (stubs/ChexServer), through the CyberArk client (stubs/CyberArkClient), and shows the
/// banks' feedback files in the archive screen. Each test starts its servers and stops them.
/// </summary>
public class ZalleRoSendingTests : IDisposable
{
    readonly List<Process> m_servers = new List<Process>();
    readonly string m_xdgConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly string m_path = Environment.GetEnvironmentVariable("PATH");
    // A user's profile path often holds a space.
    readonly string m_appData = TestUtil.NewDir("app data");
    string m_sftpDir;
    int m_sftpPort, m_chexPort;

    public ZalleRoSendingTests()
    {
        // The code's first-run and success markers go to the application-data folder: the test's own.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_appData);
        // ssh-keygen.exe and WinSCP.com, which the code runs by name, stand in bin/.
        Environment.SetEnvironmentVariable("PATH", TestUtil.BinDir + ":" + m_path);
        ZalleRoAPI.id = "7";
        ZalleRoAPI.hw_serial_number = "HW7";
        ZalleRoAPI.sw_serial_number = "SW7";
    }

    public void Dispose()
    {
        foreach (Process server in m_servers.Where(s => !s.HasExited))
        {
            // A stopped server is woken first; sshd's connections are its children.
            Process.Start("kill", "-CONT " + server.Id).WaitForExit();
            Process.Start("pkill", "-P " + server.Id).WaitForExit();
            server.Kill();
            server.WaitForExit();
        }
        if (m_sftpDir != null && m_sftpDir.StartsWith("/run/"))
        {
            Directory.Delete(m_sftpDir, true);
        }
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_xdgConfig);
        Environment.SetEnvironmentVariable("PATH", m_path);
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    Process StartServer(string program, string arguments, int port)
    {
        Process server = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false });
        m_servers.Add(server);
        for (int i = 0; ; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                return server;
            }
            catch (SocketException) when (i < 100)
            {
                Thread.Sleep(100);
            }
        }
    }

    /// <summary>The bank's SFTP server with its users (name:password); returns the folder where their files stand.</summary>
    string Sftpd(params string[] users)
    {
        // As root, sshd locks the users in its folder, which must then be root's all the way up: not under /tmp.
        m_sftpDir = Environment.UserName == "root" ? "/run/ci3sftp_" + Guid.NewGuid().ToString("N") : TestUtil.NewDir("sftpd");
        m_sftpPort = FreePort();
        string script = Path.Combine(TestUtil.BinDir, "..", "stubs", "sshd", "sftpd.sh");
        StartServer("sh", string.Join(" ", new[] { script, m_sftpDir, m_sftpPort.ToString() }.Concat(users)), m_sftpPort);
        string root = Path.Combine(m_sftpDir, "root");
        Directory.CreateDirectory(Path.Combine(root, "ToBank"));
        Directory.CreateDirectory(Path.Combine(root, "FromBank"));
        return root;
    }

    /// <summary>The CheX and registration server; it keeps its data beside the SFTP server's, so a registered key lets its owner in.</summary>
    string Chex()
    {
        m_chexPort = FreePort();
        string data = m_sftpDir ?? TestUtil.NewDir("chex");
        StartServer(Path.Combine(TestUtil.BinDir, "ChexServer.exe"), m_chexPort + " \"" + data + "\"", m_chexPort);
        SftpSessionManager.SftpRequestUrl = "http://127.0.0.1:" + m_chexPort + "/sftprequest";
        return data;
    }

    /// <summary>An sftp.xml entry for all the bank's accounts on the local server.</summary>
    FtpConfiguration.Bank Bank(int number, string enable, string user, string password) => new FtpConfiguration.Bank
    {
        BankNumber = number, Enable = enable, Account = "All", Ftpsite = "127.0.0.1", Port = m_sftpPort, Username = user,
        Password = password == null ? null : Crypto.Encrypt(password, true), OldPassword = Crypto.Encrypt("", true),
        FTPToBankFolder = "ToBank", FTPFromBankFolder = "FromBank",
    };

    static void SftpXml(params FtpConfiguration.Bank[] banks) =>
        new FtpConfiguration { FileName = "sftp.xml", BanksList = banks.ToList() }.saveUpdatedConfiguration();

    /// <summary>The CyberArk client beside its services: the upload ini names the safe's user, the download ini the folder of the bank's answers.</summary>
    static string CyberArk(string user, string safe)
    {
        string dir = Directory.CreateDirectory("CyberArk").FullName;
        Directory.CreateDirectory(Path.Combine(dir, "services"));
        Directory.CreateDirectory(Path.Combine(dir, "FromBank"));
        File.Copy(Path.Combine(TestUtil.BinDir, "CyberArkClient.exe"), Path.Combine(dir, "CyberArkClient.exe"));
        Encoding hebrew = Encoding.GetEncoding(1255);
        File.WriteAllLines(Path.Combine(dir, "services", "upload.ini"), new[] { "ActionType=2", "Name=upload", "UserName=" + user, "SafeName=To" + safe,
            "SafeFolderName=Root\\Keshev", "FolderName=ToBank", "FilePattern=*.txt", "AddTimeStamp=YES", "DisplayInteractiveMsg=NO" }, hebrew);
        File.WriteAllLines(Path.Combine(dir, "services", "download.ini"), new[] { "ActionType=1", "Name=download", "SafeName=From" + safe, "FolderName=FromBank" }, hebrew);
        return Path.Combine(dir, "CyberArkClient.exe");
    }

    static void PatchConfig(string text, string replacement) =>
        File.WriteAllText("CI3GS_Config.xml", File.ReadAllText("CI3GS_Config.xml").Replace(text, replacement));

    /// <summary>
    /// Runs the call with a timer on this thread, which the call's modal windows keep running: each window shown is
    /// noted (type and title), then answered, or else closed; windows open before the call are left alone.
    /// </summary>
    static T Answering<T>(List<string> shown, Func<T> call, Func<Form, bool> answer = null)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 500 };
        var answered = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && answered.Add(f)).ToList())
            {
                shown.Add(form.GetType().Name + ": " + form.Text);
                if (answer == null || !answer(form))
                {
                    form.Close();
                }
            }
        };
        timer.Start();
        try
        {
            return call();
        }
        finally
        {
            timer.Dispose();
        }
    }

    /// <summary>Opens the archive screen as 012 does and returns the deposit's row once it is ready.</summary>
    static DataGridViewRow ArchiveRow(Func<ArchiveDataHolder, bool> ready)
    {
        DataGridViewRow row = null;
        // As in a new run of the program: the screen fetches an account's files over SFTP once a run.
        ArchiveForm.SftpConnectionsDataSet.Clear();
        ZalleRoTests.DriveUi(() => ZalleRoAPI.processArchive(".\\CI3GS_Config.xml", "sftp.xml", true, new List<int> { -1 }), () =>
        {
            DataGridView grid = TestUtil.Get<DataGridView>(Application.OpenForms.OfType<ArchiveForm>().Single(), "archivesDataGridView");
            row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells["ArchiveDataHolder"].Value is ArchiveDataHolder holder && ready(holder));
            if (row == null)
            {
                throw new ZalleRoTests.NotYet();
            }
            grid.Refresh();
        });
        return row;
    }

    static bool FeedbackFound(ArchiveDataHolder holder, int feedback) =>
        holder.FeedbackHandler.getFeedbackStatus()[feedback] == FeedbackFilesHandler.FeedbackStatus.OK;

    static string ArchiveFile() => Directory.GetFiles("Archive", "VER1#*.txt").Single();

    static bool Deposit() => Answering(new List<string>(), ZalleRoDepositTests.Deposit);

    [Fact]
    public void Deposit_Mizrahi_RegistersThenSendsToTheBankAndSentFiles_ReplyFetchedIntoTheArchiveScreen()
    {
        ZalleRoDepositTests.Setup("send20");
        File.WriteAllText("In/cheques.txt", ZalleRoDepositTests.ChequeLines);
        ZalleRoDepositTests.Config("ByCol", "20", "123456", "NA", "Deposits20");
        PatchConfig("<PathSafe></PathSafe>", "<PathSafe>" + CyberArk("CI3User20", "Safe20") + "</PathSafe>");
        string remote = Sftpd("ci3user20:Secret20");
        string received = Chex();
        SftpXml(Bank(20, "no", null, "Secret20"));

        Assert.True(Deposit());

        // Registered first: the bank and the safe's user from the CyberArk ini, no key; then marked and enabled.
        JObject registration = JObject.Parse(File.ReadAllText(Path.Combine(received, "sftprequest_20.json")));
        Assert.Equal("/sftprequest/id/7/h/HW7/s/SW7", (string)registration["path"]);
        Assert.Equal("{\"BankNumber\":20,\"SafeUsername\":\"ci3user20\"}", registration["request"].ToString(Formatting.None));
        Assert.True(File.Exists(Path.Combine(m_appData, "CI3GS", "mizrachi_ci3gs_version.txt")));
        FtpConfiguration.Bank saved = ZalleRoAPI.processFtpConfiguration(Path.Combine("Archive", "mSftp.xml"), false).BanksList
            .Single(b => b.BankNumber == 20 && b.Account == "All");
        Assert.Equal("yes", saved.Enable);
        Assert.Equal("ci3user20", saved.Username);

        // The deposit's zip is in the bank's folder and in SentFiles, no longer beside the deposit.
        string zip = Directory.GetFiles(Path.Combine(remote, "ToBank")).Single();
        Assert.Matches(@"^00123456##\d{8}_\d{6}##\.L20\.zip$", Path.GetFileName(zip));
        Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(Path.Combine("Deposits20", "SentFiles", Path.GetFileName(zip))));
        Assert.False(File.Exists(Path.Combine("Deposits20", Path.GetFileName(zip))));
        Assert.Contains("SentBy:SFTP", File.ReadAllLines(ArchiveFile()));
        Assert.True(File.Exists(Path.Combine(m_appData, "CI3GS", "20_All_sftp_success.txt")));

        // The bank's answer comes later: the archive screen fetches it, takes it off the server and shows it.
        string reply = "1_2_" + Path.GetFileNameWithoutExtension(zip) + ".pdf";
        File.WriteAllText(Path.Combine(remote, "FromBank", reply), "%PDF-1.4");
        DataGridViewRow row = ArchiveRow(holder => FeedbackFound(holder, 0));
        Assert.IsAssignableFrom<Image>(row.Cells["FirstFeedback"].FormattedValue);
        Assert.True(File.Exists(Path.Combine("Archive", reply)));
        Assert.Empty(Directory.GetFiles(Path.Combine(remote, "FromBank")));
    }

    [Fact]
    public void Deposit_Pelronia_RegistersANewKeyPairThenSendsWithIt_BothFeedbackColumns()
    {
        ZalleRoDepositTests.Setup("send31");
        File.WriteAllText("In/cheques.txt", ZalleRoDepositTests.ChequeLines);
        ZalleRoDepositTests.Config("ByCol", "31", "123456", "409", "Deposits31");
        PatchConfig("<PathSafe></PathSafe>", "<PathSafe>" + CyberArk("CI3Pel", "Safe31") + "</PathSafe>");
        string remote = Sftpd("ci3pel:NoPassword");
        string received = Chex();
        SftpXml(Bank(31, "no", null, null));

        Assert.True(Deposit());

        // The key pair made by ssh-keygen and WinSCP's /keygen stands in the archive; its public half was registered.
        JObject request = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(received, "sftprequest_31.json")))["request"];
        Assert.Equal(31, (int)request["BankNumber"]);
        Assert.Equal("ci3pel", (string)request["SafeUsername"]);
        Assert.Equal(File.ReadAllText(Path.Combine("Archive", "ci3pel.pub")), (string)request["pubkey"]);
        Assert.StartsWith("PuTTY-User-Key-File-", File.ReadAllText(Path.Combine("Archive", "ci3pel.ppk")));
        Assert.True(File.Exists(Path.Combine(m_appData, "CI3GS", "pelronia_ci3gs_version.txt")));

        // Sent with the key: the zip of the records and the signed cabinets.
        string zip = Directory.GetFiles(Path.Combine(remote, "ToBank")).Single();
        Assert.Matches(@"^MZUMAN##\d{8}_\d{6}##\.ZIP$", Path.GetFileName(zip));
        Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(Path.Combine("Deposits31", "SentFiles", Path.GetFileName(zip))));

        // The bank's reception and check reports (first feedback) and its answer (second) are fetched and shown.
        string depositId = File.ReadAllLines(ArchiveFile()).Single(l => l.StartsWith("DepositID:")).Substring(10);
        foreach (string report in new[] { "TAKIN_1.", "SHGUY_1.", "Mashov_1." })
        {
            File.WriteAllText(Path.Combine(remote, "FromBank", report + depositId + ".TXT"), "3 cheques\n");
        }
        DataGridViewRow row = ArchiveRow(holder => FeedbackFound(holder, 0) && FeedbackFound(holder, 1));
        Assert.IsAssignableFrom<Image>(row.Cells["FirstFeedback"].FormattedValue);
        Assert.IsAssignableFrom<Image>(row.Cells["SecondFeedback"].FormattedValue);
        Assert.Empty(Directory.GetFiles(Path.Combine(remote, "FromBank")));
    }

    /// <summary>A local file to send and the bank's answer waiting in the server's folder; returns the local file.</summary>
    static string FileAndAnswer(string remoteFrom, string name)
    {
        File.WriteAllText(Path.Combine(remoteFrom, "ANS_" + name), "answer " + name);
        Directory.CreateDirectory("Out");
        File.WriteAllText(Path.Combine("Out", name), "deposit " + name);
        return Path.GetFullPath(Path.Combine("Out", name));
    }

    static void Keygen(string arguments) =>
        Process.Start(new ProcessStartInfo("ssh-keygen", "-q -N \"\" " + arguments) { UseShellExecute = false }).WaitForExit();

    [Fact]
    public void RunTransferBoth_LeumiOldPassword_HapoalimAndDiscountKeysWithFoldersFromCyberArk()
    {
        ZalleRoDepositTests.Setup("sendboth");
        ZalleRoDepositTests.Config("ByCol", "20", "123456", "NA", "Out");
        string cyberArk = CyberArk("CI3Other", "Safe777");
        string remote = Sftpd("ci3leumi:Current10", "ci3hap@bank12:unused", "ci3disc@bank11:unused");
        // The bank's keys for Hapoalim (an old PEM key) and Discount, in the archive; the server knows their public halves.
        Keygen("-m PEM -t rsa -b 2048 -f Archive/ci3hap@bank12.txt");
        Keygen("-t ed25519 -f Archive/11.ci3disc@bank11.txt");
        File.WriteAllText(Path.Combine(m_sftpDir, "authorized_keys"),
            File.ReadAllText("Archive/ci3hap@bank12.txt.pub") + File.ReadAllText("Archive/11.ci3disc@bank11.txt.pub"));
        // Leumi's folders stand under its user's name; Hapoalim's are the CyberArk safes; Discount's are named from the safe's number.
        foreach (string folder in new[] { "ci3leumi/ToBank", "ci3leumi/FromBank", "ToSafe777", "FromSafe777", "ToDisc_KesPic_777", "FromDisc_KesMes_777" })
        {
            Directory.CreateDirectory(Path.Combine(remote, folder));
        }
        FtpConfiguration.Bank leumi = Bank(10, "yes", "ci3leumi", "NotYetActive10");
        leumi.OldPassword = Crypto.Encrypt("Current10", true);
        SftpXml(leumi, Bank(12, "yes", null, "unused"), Bank(11, "yes", null, "unused"));
        Configuration configuration = Configuration.reloadConfiguration("CI3GS_Config.xml");
        Assert.True(configuration.processFtpConfiguration("sftp.xml", true));

        foreach (var bank in new[] { new[] { "10", "ci3leumi/ToBank", "ci3leumi/FromBank" }, new[] { "12", "ToSafe777", "FromSafe777" }, new[] { "11", "ToDisc_KesPic_777", "FromDisc_KesMes_777" } })
        {
            string file = FileAndAnswer(Path.Combine(remote, bank[2]), "DEP" + bank[0] + ".txt");
            var account = new AcceptorAccountData(int.Parse(bank[0]), 461, 123456, 110, "Out", 500000, new List<int>(), bank[0] == "10" ? "" : cyberArk, "", "Account", false);
            var manager = new SFTPFilesManager(null, configuration, account, "Archive");

            Assert.True(manager.runTransfer(SFTPFilesManager.Transfer.Both, file), "bank " + bank[0]);
            Assert.Equal("deposit DEP" + bank[0] + ".txt", File.ReadAllText(Path.Combine(remote, bank[1], "DEP" + bank[0] + ".txt")));
            Assert.Equal("answer DEP" + bank[0] + ".txt", File.ReadAllText(Path.Combine("Archive", "ANS_DEP" + bank[0] + ".txt")));
            Assert.Empty(Directory.GetFiles(Path.Combine(remote, bank[2])));
        }

        // Leumi's first login starts its password's lifetime; Hapoalim's PEM key became a PuTTY key; the folders were kept.
        FtpConfiguration saved = ZalleRoAPI.processFtpConfiguration(Path.Combine("Archive", "mSftp.xml"), false);
        Assert.NotNull(saved.BanksList.Single(b => b.BankNumber == 10 && b.Account == "All").PasswordUpdate);
        Assert.StartsWith("PuTTY-User-Key-File-", File.ReadAllText("Archive/ci3hap@bank12.txt"));
        Assert.Equal("FromSafe777", saved.BanksList.Single(b => b.BankNumber == 12 && b.Account == "All").FTPFromBankFolder);
        Assert.Equal("ci3disc@bank11", saved.BanksList.Single(b => b.BankNumber == 11 && b.Account == "All").Username);
    }

    [Fact]
    public void Hapoalim_AKeyThatCannotBeConvertedStaysInTheArchive()
    {
        ZalleRoDepositTests.Setup("hapkey");
        ZalleRoDepositTests.Config("ByCol", "20", "123456", "NA", "Out");
        Keygen("-m PEM -t rsa -b 2048 -f Archive/ci3hap@bank12.txt");
        string key = File.ReadAllText("Archive/ci3hap@bank12.txt");
        SftpXml(Bank(12, "yes", null, "unused"));
        Configuration configuration = Configuration.reloadConfiguration("CI3GS_Config.xml");
        configuration.processFtpConfiguration("sftp.xml", true);
        // WinSCP.com, the converter, is not on this machine's PATH.
        Environment.SetEnvironmentVariable("PATH", m_path);
        var account = new AcceptorAccountData(12, 461, 123456, 110, "Out", 500000, new List<int>(), "", "", "Account", false);
        SftpSessionManager manager = SFTPFilesManager.createSessionManager(account, configuration.FtpConfig,
            configuration.FtpConfig.BanksList.Single(b => b.BankNumber == 12), "Out", "Archive");

        Record.Exception(() => manager.openNewSession());

        Assert.Equal(key, File.ReadAllText("Archive/ci3hap@bank12.txt"));
    }

    [Fact]
    public void RunTransferErrors_WrongPasswordAsksForIt_ADroppedServerTimesOut()
    {
        ZalleRoDepositTests.Setup("senderrors");
        ZalleRoDepositTests.Config("ByCol", "20", "123456", "NA", "Out");
        string remote = Sftpd("ci3user20:Changed20");
        SftpXml(Bank(20, "yes", "ci3user20", "Old20"));
        Configuration configuration = Configuration.reloadConfiguration("CI3GS_Config.xml");
        configuration.processFtpConfiguration("sftp.xml", true);
        var account = new AcceptorAccountData(20, 461, 123456, 0, "Out", 500000, new List<int>(), "", "", "Account", false);
        string file = FileAndAnswer(Path.Combine(remote, "FromBank"), "DEP20.txt");
        // Sent before: a refused password is asked for again, a time-out is told.
        Directory.CreateDirectory(Path.Combine(m_appData, "CI3GS"));
        File.WriteAllText(Path.Combine(m_appData, "CI3GS", "20_All_sftp_success.txt"), "1");

        var shown = new List<string>();
        Assert.True(Answering(shown, () => new SFTPFilesManager(null, configuration, account, "Archive").runTransfer(SFTPFilesManager.Transfer.Upload, file), form =>
        {
            if (!(form is SftpPasswordInputDialog))
            {
                return false;
            }
            TestUtil.Get<TextBox>(form, "passwordTextBox").Text = "Changed20";
            TestUtil.Get<Button>(form, "okBtn").PerformClick();
            return true;
        }));
        Assert.Equal(new[] { "MessageBoxForm: הזדהות נכשלה", "SftpPasswordInputDialog" }, shown.Select(s => s.StartsWith("Sftp") ? s.Split(':')[0] : s));
        Assert.True(File.Exists(Path.Combine(remote, "ToBank", "DEP20.txt")));
        Assert.Equal("Changed20", Crypto.Decrypt(ZalleRoAPI.processFtpConfiguration(Path.Combine("Archive", "mSftp.xml"), false).BanksList
            .Single(b => b.BankNumber == 20 && b.Account == "All").Password, true));

        // A server that takes the connection and no longer answers: after 20 seconds the time-out dialog, twice, then given up.
        Process.Start("kill", "-STOP " + m_servers[0].Id).WaitForExit();
        shown.Clear();
        Exception error = Record.Exception(() => Answering(shown, () => new SFTPFilesManager(null, configuration, account, "Archive").runTransfer(SFTPFilesManager.Transfer.Upload, file)));
        Assert.Equal("transfer cancelled", error?.Message);
        Assert.Equal(2, shown.Count(s => s.StartsWith("TimeOutErrorDlg")));
    }

    [Fact]
    public void Deposit_WithoutSftp_GoesThroughTheCyberArkClient_ItsAnswerInTheArchive_SentShownFromItsLog()
    {
        ZalleRoDepositTests.Setup("cyberark");
        File.WriteAllText("In/cheques.txt", ZalleRoDepositTests.ChequeLines);
        ZalleRoDepositTests.Config("ByCol", "20", "123456", "NA", "Deposits20");
        string client = CyberArk("CI3User20", "Safe20");
        PatchConfig("<PathSafe></PathSafe>", "<PathSafe>" + client + "</PathSafe>");

        Assert.True(Deposit());

        // The client was given the upload ini, set to take every file of the deposit folder.
        string services = Path.Combine(Path.GetDirectoryName(client), "services");
        string[] ini = File.ReadAllLines(Path.Combine(services, "upload.ini"), Encoding.GetEncoding(1255));
        Assert.Contains("FolderName=" + Path.GetFullPath("Deposits20"), ini);
        Assert.Contains("FilePattern=*.*", ini);
        Assert.Contains("AddTimeStamp=NO", ini);
        string zip = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(client), "Vault", "ToSafe20"), "*.zip").Single();
        Assert.Matches(@"^00123456##\d{8}_\d{6}##\.L20\.zip$", Path.GetFileName(zip));
        Assert.Empty(Directory.GetFiles("Deposits20"));
        // The bank's answer, left by the client in its download folder, is copied into the archive.
        Assert.Contains("received " + Path.GetFileName(zip), File.ReadAllText(Path.Combine("Archive", Path.GetFileName(zip) + ".HTM")));

        // The archive screen reads the client's log: the deposit counts as sent, with the time it was.
        var holder = (ArchiveDataHolder)ArchiveRow(h => h.DepositSucceeded).Cells["ArchiveDataHolder"].Value;
        Assert.Matches(@"^\d{2}/\d{2}/\d{4} \d{2}:\d{2}:\d{2} ", holder.Tooltip);
        Assert.Contains("Distributing file from " + Path.GetFullPath("Deposits20"), File.ReadAllText(Path.Combine(Path.GetDirectoryName(client), "logs", "upload.log")));
    }

    [Fact]
    public void Chex_DepositUploadsEachImageAndTheCheques_MicrLookupAndTransactionChecks()
    {
        ZalleRoDepositTests.Setup("chex");
        File.WriteAllText("In/cheques.txt", ZalleRoDepositTests.ChequeLines);
        ZalleRoDepositTests.Config("ByCol", "20", "123456", "NA", "Deposits20");
        string received = Chex();
        PatchConfig("<DepositTo>CI3GS</DepositTo>", "<DepositTo>Chex</DepositTo>");
        PatchConfig("<MobileScan>OFF</MobileScan>", "<MobileScan>OFF</MobileScan><MobileUrl>http://127.0.0.1:" + m_chexPort +
            "</MobileUrl><ApiKey>key7</ApiKey><WorkspaceId>ws7</WorkspaceId><TerminalId>term7</TerminalId>");

        Assert.True(Deposit());

        // Each cheque's four images went up to their pre-signed addresses; the cheques came with their keys.
        Assert.Contains("SentBy:Chex", File.ReadAllLines(ArchiveFile()));
        JArray checks = JArray.Parse(File.ReadAllText(Path.Combine(received, "checks.json")));
        Assert.Equal(new[] { 77L, 555L, 1234L }, checks.Select(c => (long)c["checkNumber"]).OrderBy(n => n));
        JObject first = (JObject)checks.Single(c => (long)c["checkNumber"] == 1234);
        Assert.Equal(new object[] { "100.50", 12L, 345L, 567890L, "01-03-2024" }, new object[] { (string)first["amount"], (long)first["bank"], (long)first["branch"], (long)first["account"], (string)first["checkDate"] });
        string images = Path.Combine("Archive", "12", "345", "0000567890", "CHQ_12_345_00_0000567890_0000001234_");
        Assert.Equal(File.ReadAllBytes(images + "F11.jpg"), File.ReadAllBytes(Path.Combine(received, "s3", (string)first["frontJpeg200"])));
        Assert.Equal(File.ReadAllBytes(images + "R1G.tif"), File.ReadAllBytes(Path.Combine(received, "s3", (string)first["rearTiff200"])));
        Assert.Equal(12, Directory.GetFiles(Path.Combine(received, "s3")).Length);

        // The service knows the cheque by its MICR, and not one it never got.
        Configuration configuration = Configuration.reloadConfiguration("CI3GS_Config.xml");
        var known = new InputCheckData { CheckNumber = 1234, BankNumber = 12, BranchNumber = 345, AccountNumber = 567890, Amount = 100.50m, Date = new DateTime(2024, 3, 1) };
        Assert.True(new ChexDeposit(configuration).getCheckByMicr(known));
        Assert.Equal((string)first["checkID"], known.CheckId);
        Assert.False(new ChexDeposit(configuration).getCheckByMicr(new InputCheckData { CheckNumber = 99, BankNumber = 12, BranchNumber = 345, AccountNumber = 567890 }));

        // A transaction's cheques go as one form with their images; each gets its id back.
        Assert.True(known.fetchImages());
        Assert.True(new ChexDeposit(configuration).createTransactionChecks(new List<InputCheckData> { known }));
        Assert.Equal("CHK4", known.CheckId);
        Assert.Equal(File.ReadAllBytes(images + "F1G.tif"), File.ReadAllBytes(Path.Combine(received, "images", "CHK4.frontTiff200")));

        // A cheque whose image is gone goes neither as a transaction nor in a deposit.
        File.Delete(images + "R1G.tif");
        Assert.False(new ChexDeposit(configuration).createTransactionChecks(new List<InputCheckData> { known }));
        new ChexDeposit(configuration).depositToChex(null, new List<InputCheckData> { known });
        Assert.Equal(4, JArray.Parse(File.ReadAllText(Path.Combine(received, "checks.json"))).Count);
    }
}
