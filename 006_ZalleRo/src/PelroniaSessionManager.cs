/*
 * Manages a WinSCP SFTP connection that logs in with a key pair. ssh-keygen creates the pair in
 * the application data folder and WinSCP.com converts it to a .ppk file. The files are then copied
 * into the archive folder under the bank configuration's username, and sessions open with that
 * .ppk file. constructPostPayload wraps the public key in JSON. New installations regenerate the
 * keys before the base first-time steps run, and generateMissingKeys regenerates them when a file
 * is missing and then calls sendHttpRequestToServer.
 */
namespace ZalleRo {
  using NLog;
  using System;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;
  using WinSCP;

  public class PelroniaSessionManager : SftpSessionManager {

    /// <summary>
    /// This folder holds the installed key files, named &lt;username&gt;.pub and
    /// &lt;username&gt;.ppk after the bank configuration's username.
    /// </summary>
    protected string m_archiveFolder;

    public PelroniaSessionManager(FtpConfiguration ftpConfiguration, AcceptorAccountData acceptorAccountData, FtpConfiguration.Bank _currentBankAccountSftpConfiguration, string archiveFolder)
                            : base(acceptorAccountData, ftpConfiguration, _currentBankAccountSftpConfiguration) {
      m_archiveFolder = archiveFolder;
      m_versionFileName = "pelronia_ci3gs_version.txt";
    }

    public string PublicKeyPath { get; set; }
    public string PrivateKeyPath { get; set; }

    /// <summary>
    /// An open session is closed and its Session object reused. A closed or missing one is replaced
    /// by a new Session with a 7 second reconnect time. Errors from openNewSessionImp reach the
    /// caller.
    /// </summary>
    public override Session openNewSession() {
      if (CurrentSession != null && CurrentSession.Opened) {
        CurrentSession.Close();
      } else {
        CurrentSession = new WinSCP.Session {
          ReconnectTimeInMilliseconds = 7000
        };
      }


      openNewSessionImp();

      return CurrentSession;
    }

    /// <summary>
    /// Returns &lt;archive folder&gt;\&lt;username&gt;.ppk as an absolute path, e.g. username "b12"
    /// gives ...\b12.ppk. The method is virtual, so a subclass can return another key file.
    /// </summary>
    protected virtual string getPrivateKeyFullPath() {
      char delimiter = Path.DirectorySeparatorChar;
      return Path.GetFullPath(String.Format("{0}{1}{2}.ppk", m_archiveFolder, delimiter, CurrentBankAccountSftpConfiguration.Username));
    }

    /// <summary>
    /// The log-in name comes from FileTransferConfiguration, while the key file is named after
    /// CurrentBankAccountSftpConfiguration. A missing key file throws before any connection
    /// attempt.
    /// </summary>
    protected void openNewSessionImp() {
      ZalleRoAPI.s_logger.Debug("PelroniaSessionManager.openNewSessionImp(): going to open a new session");

      char delimiter = Path.DirectorySeparatorChar;
      string fullPrivateKeyPath = getPrivateKeyFullPath();
      if (!File.Exists(fullPrivateKeyPath)) {
        ZalleRoAPI.s_logger.Error("PelroniaSessionManager.openNewSessionImp(): Private key not exist");
        throw new Exception("Private key not exist");
      }
      string errorstr = "";
      try {
        // A null port falls back to the SSH port 22. AcceptNew accepts a host key the first time
        // it is seen.
        var sessionOptions = new SessionOptions() {
          Timeout = TimeSpan.FromMinutes(1),
          Protocol = Protocol.Sftp,
          HostName = FileTransferConfiguration.Ftpsite,
          PortNumber = FileTransferConfiguration.Port ?? 22,
          UserName = FileTransferConfiguration.Username,
          SshPrivateKeyPath = fullPrivateKeyPath,
          PrivateKeyPassphrase = "",
          SshHostKeyPolicy = SshHostKeyPolicy.AcceptNew
        };

        // Open runs on a task so the wait below can bound it at 20 seconds, shorter than the
        // one-minute session timeout. Exceptions inside the task become errorstr plus a null
        // CurrentSession, which makes the next openNewSession create a fresh Session.
        var task = System.Threading.Tasks.Task.Factory.StartNew(() => {
          try {
            // Connect
            CurrentSession.Open(sessionOptions);
          } catch (Exception e) {
            errorstr = e.Message;
            CurrentSession = null;
          }
        });
        // After a timeout the task is not stopped; only this method gives up and throws.
        if (task.Wait(new TimeSpan(0, 0, 20))) {
          if (CurrentSession == null && !String.IsNullOrEmpty(errorstr)) {
            throw new Exception(errorstr);
          }
        } else {
          ZalleRoAPI.s_logger.Warn(String.Format("PelroniaSessionManager.openNewSessionImp(): connection timed out. Address {0}, port {1}", FileTransferConfiguration.Ftpsite, sessionOptions.PortNumber));
          throw new Exception("sftp connection timed out");
        }
      } catch (AggregateException ae) {
        // An AggregateException is unwrapped by rethrowing its first inner exception.
        foreach (var e in ae.InnerExceptions) {
          throw e;
        }
      }
    }
    /// <summary>
    /// Produces JSON such as {"BankNumber": 12,"SafeUsername": "u1", "pubkey":"&lt;key text&gt;"}.
    /// The user name comes from the ini file, or else from the bank configuration, and is saved
    /// into FileTransferConfiguration. The method returns null when there is no user name, no
    /// configuration, or no non-empty .pub file.
    /// </summary>
    protected override string constructPostPayload() {

      string userName = getUserNameFromIniFile();
      if (String.IsNullOrEmpty(userName)) {
        ZalleRoAPI.s_logger.Info("PelroniaSessionManager:constructPostPayload: got null or empty username from ini file, taking from sftp file");
        userName = CurrentBankAccountSftpConfiguration.Username;
      }
      if (String.IsNullOrEmpty(userName)) {
        ZalleRoAPI.s_logger.Info("PelroniaSessionManager:constructPostPayload: got null or empty CurrentBankAccountSftpConfiguration.Username");
        return null;
      }


      ZalleRoAPI.s_logger.Debug("PelroniaSessionManager:constructPostPayload got username " + userName);
      if (FileTransferConfiguration == null) {
        ZalleRoAPI.s_logger.Debug("PelroniaSessionManager:constructPostPayload got null FileTransferConfiguration");
        return null;
      }
      FileTransferConfiguration.Username = userName;
      saveUpdatedConfiguration();
      var delimiter = Path.DirectorySeparatorChar;
      // The key file is named after the bank configuration's username, which need not equal the
      // userName placed in the payload.
      string pubKeyPath = string.Format("{0}{1}{2}", m_archiveFolder, delimiter, CurrentBankAccountSftpConfiguration.Username);
      string fullpubKeyPath = pubKeyPath + ".pub";
      if (File.Exists(fullpubKeyPath)) {
        string data = File.ReadAllText(fullpubKeyPath);
        if (String.IsNullOrEmpty(data)) {
          ZalleRoAPI.s_logger.Error("constructPostPayload: file " + fullpubKeyPath + " is empty or corrupted");
          return null;
        }
        // Doubled braces are literal braces in String.Format, and doubled quotes are literal
        // quotes in the verbatim string.
        return String.Format(@"{{""BankNumber"": {0},""SafeUsername"": ""{1}"", ""pubkey"":""{2}""}}", FileTransferConfiguration.BankNumber, userName, data);
      } else {
        ZalleRoAPI.s_logger.Error("constructPostPayload: pub key file doesn't exist: " + fullpubKeyPath);
        return null;
      }
    }

    protected static void deleteFileIfExists(string fileName) {
      if (File.Exists(fileName)) {
        try {
          File.Delete(fileName);
        } catch (Exception e) {
          ZalleRoAPI.s_logger.Error("deleteFileIfExists: Exception occurred: " + e.Message);
        }
      }
    }

    

    /// <summary>
    /// Builds &lt;folder&gt;\&lt;username&gt; paths with .pub and .ppk variants, first in the
    /// application data folder and then in the archive folder. For example, username "b12" gives
    /// appdata\b12, b12.pub and b12.ppk, each copied to archive\b12 and so on. The method returns
    /// false only for the '@' case, and otherwise true after copying.
    /// </summary>
    public bool initAuthKeys(bool regenerate) {
      char delimiter = Path.DirectorySeparatorChar;

      var archiveFolder = DepositProcessor.getAppDataFolderEnsureCreated();
      var targetFolder = Path.GetFullPath(m_archiveFolder);
      ZalleRoAPI.s_logger.Debug("initAuthKeys: targetFolder = " + targetFolder);

      string tempIdFilePath = string.Format("{0}{1}{2}", archiveFolder, delimiter, CurrentBankAccountSftpConfiguration.Username);
      string idFilePath = string.Format("{0}{1}{2}", targetFolder, delimiter, CurrentBankAccountSftpConfiguration.Username);
      var fullTmpIdFilePath = Path.GetFullPath(tempIdFilePath);
      var fullIdFilePath = Path.GetFullPath(idFilePath);

      var tmpPubKeyFilePath = Path.GetFullPath(tempIdFilePath + ".pub");
      string pubKeyFilePath = getTargetPathForGeneratedKeys("pub");

      var tmpPrivateKeyFilePath = Path.GetFullPath(fullTmpIdFilePath + ".ppk");
      string privateKeyFilePath = getTargetPathForGeneratedKeys("ppk");

      ZalleRoAPI.s_logger.Debug("initAuthKeys: tmpIdFilePath = " + fullTmpIdFilePath + ", tmpPubKeyFilePath = " + tmpPubKeyFilePath +
             ", tmpPrivateKeyFilePath = " + tmpPrivateKeyFilePath);
      ZalleRoAPI.s_logger.Debug("initAuthKeys: idFilePath = " + fullIdFilePath + ", pubKeyFilePath = " + pubKeyFilePath + 
             ", privateKeyFilePath = " + privateKeyFilePath);
      var pathes = new string[] { fullTmpIdFilePath, tmpPubKeyFilePath, tmpPrivateKeyFilePath };
      var filePathes = new string[]{ fullIdFilePath, pubKeyFilePath, privateKeyFilePath };

      for (int i = 0; i < pathes.Count(); i++) {
        // All three temporary paths share one prefix, so an '@' is found at index 0 and the method
        // returns before any file is deleted.
        if (pathes[i].Contains("@")) {
          AutoClosingMessageBox.Show("שם הקובץ שגוי", "שם הקובץ מכיל תווים לא חוקיים", 15);
          return false;
        }
        // Existing files are removed first because File.Copy does not overwrite its target.
        deleteFileIfExists(pathes[i]);
        deleteFileIfExists(filePathes[i]);
      }
      string[] progs = new String[] { "ssh-keygen.exe", @"WinSCP.com" };
      string[] progArgs1 = new String[] { "-f \"" + fullTmpIdFilePath + "\" -N \"\"",
                                          "/keygen \"" + fullTmpIdFilePath + "\" /OUTPUT=\"" + tmpPrivateKeyFilePath + "\"" };

      // After the deletions the temporary files are absent unless a delete failed, so keys are
      // generated on each call that gets here.
      if (regenerate || pathes.Where(f => !File.Exists(f)).Any()) {
        // ssh keys generation
        int arg1Id = 0;
        // The order matters: ssh-keygen writes the private key and its .pub with an empty
        // passphrase, then WinSCP.com /keygen converts that private key into the .ppk file.
        foreach (var exe in progs) {
          runFileGenProc(exe, progArgs1[arg1Id]);
          arg1Id++;
        }
      }

      int copyFilesId = 0;
      foreach (var curPath in pathes) {
        ZalleRoAPI.s_logger.Debug("initAuthKeys: copy " + curPath + " to " + filePathes[copyFilesId]);
        // Temporary file i is copied to target i. A missing source, e.g. after a failed generator
        // run, makes File.Copy throw out of this method.
        File.Copy(curPath, filePathes[copyFilesId]);
        copyFilesId++;
      }
      return true;
    }


    /**
     * Method runs exe passed to it, with passes command line arguments
     */
    public static void runFileGenProc(string exePath, string commandLineArguments) {
      ZalleRoAPI.s_logger.Debug("runFileGenProc: " + exePath + " " + commandLineArguments);
      var info = new ProcessStartInfo(exePath, commandLineArguments) {
        RedirectStandardOutput = true,
        UseShellExecute = false,
        CreateNoWindow = true
      };
      Process proc = new Process {
        StartInfo = info
      };
      try {

        proc.Start();
        StringBuilder sb = new StringBuilder();
        // Output is read to the end before WaitForExit so that a full pipe cannot block the child.
        // Errors are logged and swallowed, so a failure shows up only as missing files.
        while (!proc.StandardOutput.EndOfStream) {
          sb.Append(proc.StandardOutput.ReadLine());
          sb.Append("\n");
        }
        ZalleRoAPI.s_logger.Debug(String.Format("run process output: {0}", sb));

        proc.WaitForExit();
      } catch (Exception e) {
        ZalleRoAPI.s_logger.Error(String.Format("runFileGenProc: got exception: {0}", e));
      }
    }

    public override string constructfullUploadPath(string srcFilePath) {
      FileInfo fileInfo = new FileInfo(srcFilePath);
      // For example, source "...\a.csv" gives "<upload folder>//a.csv".
      return (FileTransferConfiguration.constructUploadPath() + "//" + fileInfo.Name);
    }

    public override void performFirstTimeOperations() {
      IsNewInstallation = isNewInstallation();
      if (IsNewInstallation) {
        string userName = getUserNameFromIniFile();
        // An empty user name or a missing configuration returns early and skips
        // base.performFirstTimeOperations.
        if (String.IsNullOrEmpty(userName)) {
          ZalleRoAPI.s_logger.Error("PelroniaSessionManager:performFirstTimeOperations: got null or empty username from ini file");
          return;
        }
        ZalleRoAPI.s_logger.Debug("PelroniaSessionManager:performFirstTimeOperations got username " + userName);
        if (FileTransferConfiguration == null || m_ftpConfiguration == null) {
          ZalleRoAPI.s_logger.Warn("PelroniaSessionManager:performFirstTimeOperations: got null FileTransferConfiguration or m_ftpConfiguration");
          return;
        }
        FileTransferConfiguration.Username = userName;
        m_ftpConfiguration.saveUpdatedConfiguration();

        initAuthKeys(true);
      }
      base.performFirstTimeOperations();
    }

    protected static string ProgramFilesx86() {
      // IntPtr.Size 8 means a 64-bit process, and PROCESSOR_ARCHITEW6432 is set for a 32-bit
      // process on 64-bit Windows. Both cases return the x86 Program Files folder.
      if (8 == System.IntPtr.Size || (!String.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))) {
        return System.Environment.GetEnvironmentVariable("ProgramFiles(x86)");
      }
      return System.Environment.GetEnvironmentVariable("ProgramFiles");
    }

    /// <summary>
    /// Returns &lt;absolute archive folder&gt;\&lt;username&gt;.&lt;keyExt&gt;, e.g. "pub" gives
    /// ...\b12.pub.
    /// </summary>
    public string getTargetPathForGeneratedKeys(string keyExt) {

      var targetFolder = Path.GetFullPath(m_archiveFolder);
      char delimiter = Path.DirectorySeparatorChar;
      string idFilePath = string.Format("{0}{1}{2}", targetFolder, delimiter, CurrentBankAccountSftpConfiguration.Username);
      var fullIdFilePath = Path.GetFullPath(idFilePath);
      return Path.GetFullPath(idFilePath + "." + keyExt);
    }

    /// <summary>
    /// The .ppk is checked only when the .pub exists. If either file is missing, the keys are
    /// regenerated without forcing and the server request's result is returned. With both files
    /// present, false is returned.
    /// </summary>
    public bool generateMissingKeys() {
      string pubKeyFilePath = getTargetPathForGeneratedKeys("pub");
      var pubKeyFile = new System.IO.FileInfo(pubKeyFilePath);
      bool keyMissing = !pubKeyFile.Exists;
      if (!keyMissing) {
        string privateKeyFilePath = getTargetPathForGeneratedKeys("ppk");
        var privateKeyFile = new System.IO.FileInfo(privateKeyFilePath);
        keyMissing = !privateKeyFile.Exists;
      }
      if (keyMissing) {
        initAuthKeys(false);
        return sendHttpRequestToServer();
      }
      return false;
    }
  }

}
