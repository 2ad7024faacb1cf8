/*
 * Moves deposit files between the acceptor's output directory and the bank's SFTP server through
 * WinSCP. The constructor selects the bank's FTP entry, taking the account's own entry or else the
 * one marked All. It then builds a bank-specific session manager and may prompt for a password
 * that is stored encrypted. runTransfer repeats runTransferImp, which opens the session when
 * needed and then uploads, downloads or does both. The nested FileUploader records the local files
 * that were sent, and they move into the SentFiles subfolder only when backupUploadedFiles is
 * called. Results reach callers through TransferSucceded, the handler's events and message boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using WinSCP;
using System.Threading;
using ZalleRo;


namespace ZalleRo
{
    public class SFTPFilesManager
    {
        /// <summary>
        /// Stays null when the constructor returns early; createSessionManager can also return null
        /// for one bank type.
        /// </summary>
        public SftpSessionManager m_sftpSessionManager { get; set; }
        private String m_uploadSrcDir;
        private String m_downloadTargetDir;
        private SftpEventsHandler m_handler;
        private String m_archiveFolder;
        private FtpConfiguration m_ftpConfiguration;
        private AcceptorAccountData m_acceptorAccountData;
        private FileUploader m_fileUploader;

        /// <summary>
        /// The bank entry of the current session manager, or null without one. runTransferImp reads
        /// it and replaces its Password after a re-entry.
        /// </summary>
        public FtpConfiguration.Bank FileTransferConfiguration
        {
            get
            {
                if (m_sftpSessionManager != null)
                    return m_sftpSessionManager.FileTransferConfiguration;
                else
                    return null;
            }
        }
        /// <summary>
        /// Set true when each attempt starts and again on the upload and download success paths;
        /// set false on the failure paths that raise the failed event.
        /// </summary>
        public bool TransferSucceded { get; set; }

        /// <summary>
        /// Count of uploaded files waiting to be moved to SentFiles; m_fileUploader is only created
        /// by the first upload.
        /// </summary>
        public int getBackupFilesNumber() { return m_fileUploader.getBackupList().Count(); }

        public SFTPFilesManager(SftpEventsHandler handler, Configuration configuration, AcceptorAccountData acceptorAccountData, String downloadTargetDir)
        {

            String s = Crypto.Encrypt("Aa123456", true);
            String s2 = Crypto.Decrypt(s, true);

            // The account's output path serves as the upload source directory, and SentFiles is
            // created inside it.
            m_acceptorAccountData = acceptorAccountData;
            m_handler = handler;
            m_uploadSrcDir = m_acceptorAccountData.OutputPath;
            m_downloadTargetDir = downloadTargetDir;
            if (configuration == null)
            {
                ZalleRoAPI.s_logger.Error("SFTPFilesManager: Got null configuration");
                return;
            }
            m_ftpConfiguration = configuration.FtpConfig;
            m_archiveFolder = configuration.m_sw.m_ioFiles.ArchivePath;
            // Passes true to getEnabledConfigurationForBank; with no entries for the bank number,
            // construction stops here.
            var relevantBankConfigurationList = configuration.FtpConfig.getEnabledConfigurationForBank(
                m_acceptorAccountData.BankNumber, true);
            if (!relevantBankConfigurationList.Any())
            {
                ZalleRoAPI.s_logger.Error(String.Format("SFTPFilesManager: No valid configuration for bank {0}",
                    m_acceptorAccountData.BankNumber));
                return;
            }
            var relevantBankFileTransferConfiguration = relevantBankConfigurationList
                .Where(b => b.Account == m_acceptorAccountData.AccountNumber.ToString()).FirstOrDefault();

            if (relevantBankFileTransferConfiguration == null)
            {
                // no bank account found - try to find the 'All' for all type
                relevantBankFileTransferConfiguration = relevantBankConfigurationList
                    .Where(b => b.Account == "All").FirstOrDefault();
                if (relevantBankFileTransferConfiguration == null)
                {
                    ZalleRoAPI.s_logger.Error(String.Format("SFTPFilesManager: No valid configuration for bank {0}",
                        m_acceptorAccountData.BankNumber));

                    return;
                }
            }

            m_sftpSessionManager = createSessionManager(m_acceptorAccountData,
                configuration.FtpConfig, relevantBankFileTransferConfiguration, m_uploadSrcDir, m_archiveFolder);
            // Pelronia and Leumi never get a password prompt; their authentication errors below
            // refer to a private key. The other banks are asked for a password if none is stored,
            // and it is saved encrypted.
            if (String.IsNullOrEmpty(relevantBankFileTransferConfiguration.Password) &&
                m_acceptorAccountData.BankType != AcceptorAccountData.Bank.Pelronia &&
                m_acceptorAccountData.BankType != AcceptorAccountData.Bank.Leumi)
            {
                // create dialog for password configuration
                NewPasswordDlg newPasswordDlg = new NewPasswordDlg(relevantBankFileTransferConfiguration.BankNumber);

                // On OK the password is encrypted, stored in the bank entry and persisted through
                // the session manager. On cancel it stays empty, and runTransferImp later stops
                // with its empty-password message for bank types it checks.
                if (DialogResult.OK == newPasswordDlg.ShowDialog())
                {
                    relevantBankFileTransferConfiguration.Password = Crypto.Encrypt(newPasswordDlg.Password, true);
                    m_sftpSessionManager.saveUpdatedConfiguration();
                }
                else
                {
                    ZalleRoAPI.s_logger.Error("user canceled sftp password edit");
                }
            }
        }

           /// <summary>
           /// Picks the session manager subclass by bank type; any other type gets the base
           /// SftpSessionManager. For Pelronia, an exception in its constructor is logged and null
           /// is returned.
           /// </summary>
           public static SftpSessionManager createSessionManager(AcceptorAccountData acceptorAccountData,
               FtpConfiguration ftpConfig, FtpConfiguration.Bank fileTransferConfiguration, 
               String uploadSrcDir, String archiveFolder)
            {
                SftpSessionManager sftpSessionManager = null;
                switch (acceptorAccountData.BankType)
                {
                    case AcceptorAccountData.Bank.Leumi:
                        sftpSessionManager = new LeumiSftpSessionManager(ftpConfig, uploadSrcDir,
                            acceptorAccountData,fileTransferConfiguration);
                        break;
                    case AcceptorAccountData.Bank.Mizrahi:
                        sftpSessionManager = new MizrachiSessionManager(ftpConfig,
                            acceptorAccountData,fileTransferConfiguration);
                        break;
                    case AcceptorAccountData.Bank.Pelronia:
                        try
                        {
                            sftpSessionManager = new PelroniaSessionManager(ftpConfig,
                                                acceptorAccountData,fileTransferConfiguration,archiveFolder);
                    }
                    catch (Exception ex )
                        {
                            ZalleRoAPI.s_logger.Error("createSessionManager: exception inside Pelronia constructor: "
                                + ex.Message + ", "+ex.StackTrace);
                            sftpSessionManager = null;
                        }
                    
                        break;
                    case AcceptorAccountData.Bank.Hapoalim:
                        sftpSessionManager = new HapoalimSessionManager(ftpConfig,
                            acceptorAccountData,fileTransferConfiguration,archiveFolder);
                        break;
                    case AcceptorAccountData.Bank.Discount:
                        sftpSessionManager = new DiscontSessionManager(ftpConfig,
                            acceptorAccountData,fileTransferConfiguration,archiveFolder);
                    break;
                        default:
                        // The base class takes the account data first, unlike the subclass
                        // constructors, which take ftpConfig first.
                        sftpSessionManager = new SftpSessionManager(acceptorAccountData, ftpConfig,fileTransferConfiguration);
                            break;
                }
                return sftpSessionManager;
            }

        /// <summary>
        /// Does nothing until an upload has created m_fileUploader.
        /// </summary>
        public void backupUploadedFiles()
        {
            if (m_fileUploader != null)
            {
                m_fileUploader.backupUploadedFiles();
            }
        }

        /// <summary>
        /// Both uploads first and then downloads even when the upload failed; the result is true
        /// only if both succeeded.
        /// </summary>
        public enum Transfer
        { 
            Download,
            Upload,
            Both
        }

        /// <summary>
        /// Makes one transfer attempt. retry is set true only when the user enters a new password
        /// after an authentication failure, which tells runTransfer to try again without counting a
        /// failure.
        /// </summary>
        private bool runTransferImp(Transfer transferMode, String singleFile2Upload, ref bool retry)
        {
            retry = false;
            // For bank types other than these three, a missing bank entry or an empty stored
            // password stops the attempt before any network work. These three types skip the
            // check.
            if (m_acceptorAccountData.BankType != AcceptorAccountData.Bank.Pelronia &&
                m_acceptorAccountData.BankType != AcceptorAccountData.Bank.Leumi && 
                m_acceptorAccountData.BankType != AcceptorAccountData.Bank.Discount)
            {
                if (FileTransferConfiguration == null)
                {
                    ZalleRoAPI.s_logger.Debug("runTransferImp: FileTransferConfiguration is null");
                    return false;
                }
                if (String.IsNullOrEmpty(FileTransferConfiguration.Password))
                {
                    MessageBox.Show("סיסמה לשרת ריקה", "שגיאה");
                    TransferSucceded = false;
                    m_handler?.handleSftpTransferFailed(this, new SftpTransferEventArgs(
                        m_acceptorAccountData,m_sftpSessionManager.CurrentBankAccountSftpConfiguration));
                    return false;
                }
            }
            try
            {
                // The slow-transfer warning starts here; the download path and the failure paths
                // in the catch and in uploadToRemote stop it.
                m_handler?.handleSlowSftpWarningStart(this, null);
                TransferSucceded = true;

                // An open session is reused. If openNewSession returns null, the attempt ends with
                // false, which runTransfer counts as a failure.
                if (m_sftpSessionManager.CurrentSession == null || !m_sftpSessionManager.CurrentSession.Opened)
                {
                    bool isSessionOpen = m_sftpSessionManager.openNewSession() != null;
                    if (!isSessionOpen)
                    {
                        ZalleRoAPI.s_logger.Debug("failed to open an SFTP session");
                        return false;
                    }
                }

                // The same options serve both directions: resume is off, binary mode is used, and
                // existing files are overwritten.
                TransferOptions transferOptions = new TransferOptions();
                transferOptions.ResumeSupport.State = TransferResumeSupportState.Off;
                transferOptions.TransferMode = TransferMode.Binary;
                transferOptions.OverwriteMode = OverwriteMode.Overwrite;

                if (transferMode == Transfer.Upload)
                {
                    return uploadToRemote(transferOptions, singleFile2Upload);
                }
                else if (transferMode == Transfer.Download)
                {
                    return downloadFromRemote(transferOptions);
                }
                else
                {
                    bool uploadSucceeded = uploadToRemote(transferOptions, singleFile2Upload);
                    bool downloadSucceeded = downloadFromRemote(transferOptions);
                    return uploadSucceeded && downloadSucceeded;
                }

            }
            catch (Exception ex)
            {
                // Exceptions from the session or the transfer are sorted by message text into
                // authentication failures, timeouts and everything else. everSftpSucceed asks
                // whether this bank number and account has ever transferred successfully.
                bool everSftpSucceed = DepositProcessor.isSftpTranferSuccededAtLeastOnce(FileTransferConfiguration.BankNumber,
                    FileTransferConfiguration.Account);
                ZalleRoAPI.s_logger.Error(String.Format("SFTP transfer failed: Error: {0}, stack trace: {1}, site is {2}, username is {3}",
                    ex, ex.StackTrace, FileTransferConfiguration.Ftpsite, FileTransferConfiguration.Username));
                if (ex.Message.Contains("Authentication failed"))
                {
                    MessageBox.Show(null,"03-5550100 - הזדהות נכשלה. פנה לתמיכה", "הזדהות נכשלה",
                        MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    // No password re-entry is offered on a new installation or for an entry that
                    // has never succeeded. Returning false without retry counts toward
                    // runTransfer's two failures.
                    if (m_sftpSessionManager.IsNewInstallation)
                    {
                        ZalleRoAPI.s_logger.Debug("first time run, skip to cyberarc");
                        return false;
                    }
                    if (!everSftpSucceed)
                    {
                        ZalleRoAPI.s_logger.Debug("sftp never succeeded, skip to cyberarc");
                        return false;
                    }
                    if (m_acceptorAccountData.BankType != AcceptorAccountData.Bank.Pelronia &&
                        m_acceptorAccountData.BankType != AcceptorAccountData.Bank.Leumi &&
                        m_acceptorAccountData.BankType != AcceptorAccountData.Bank.Discount)
                    {
                        SftpPasswordInputDialog sftpPasswordInput = new SftpPasswordInputDialog(m_acceptorAccountData.BankNumber,
                            m_acceptorAccountData.AccountNumber, m_sftpSessionManager.FileTransferConfiguration.Username);
                        sftpPasswordInput.TopMost = true;
                        // The dialog gets the decrypted previous password. The new password is
                        // encrypted, stored and saved before retry is set, so the next attempt
                        // uses it.
                        sftpPasswordInput.oldPassword = Crypto.Decrypt(FileTransferConfiguration.OldPassword, true);
                        if (DialogResult.OK == sftpPasswordInput.ShowDialog())
                        {

                            FileTransferConfiguration.Password = Crypto.Encrypt(sftpPasswordInput.newPassword, true);

                            sftpPasswordInput.Dispose();
                            m_sftpSessionManager.saveUpdatedConfiguration();
                            retry = true;
                            return false;
                        }
                        else
                        {
                            m_handler?.handleSftpTransferFailed(this, new SftpTransferEventArgs(
                                    m_acceptorAccountData, m_sftpSessionManager.CurrentBankAccountSftpConfiguration));
                            TransferSucceded = false;
                            m_handler?.handleSlowSftpWarningStop(this, null);
                            return false;
                        }
                    }
                    else
                    {
                        // These three bank types get no password dialog, and retry stays false, so
                        // the failure is counted.
                        ZalleRoAPI.s_logger.Error("Private key sftp - auth failed, check your private key");
                        MessageBox.Show("            הזדהות נכשלה. בדוק מפתח פרטי\n\n" +
                            " אנא פנו לתמיכה טכנית במספר 03-5550100");
                        retry = false;
                        return false;
                    }

                }
                else if (ex.Message.Contains("timed out"))
                {

                    
                    // The timeout dialog appears only if this entry has worked before; the failed
                    // event is raised either way.
                    if (everSftpSucceed )
                    {
                        TimeOutErrorDlg timeDlg = new TimeOutErrorDlg(m_sftpSessionManager.CurrentBankAccountSftpConfiguration.BankNumber,
                            m_sftpSessionManager.CurrentBankAccountSftpConfiguration.Ftpsite);
                        timeDlg.ShowDialog();
                    }
                    m_handler?.handleSftpTransferFailed(this, new SftpTransferEventArgs(
                        m_acceptorAccountData,m_sftpSessionManager.CurrentBankAccountSftpConfiguration));
                    TransferSucceded = false;
                    m_handler?.handleSlowSftpWarningStop(this, null);
                    return false;
                }
                else
                {
                    var msg = ex.Message;
                    // Only this WinSCP message is replaced with a fixed local text; other messages
                    // are shown as they arrive.
                    if (msg.Contains("Cannot overwrite remote file")) // translate
                    {
                        msg = "העתקת קבצים לשרת נכשלה. בדוק הרשאות";
                    }
                    System.Windows.Forms.MessageBox.Show(msg,"העברת קבצים לבנק נכשלה",
                        System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
                    m_handler?.handleSftpTransferFailed(this, new SftpTransferEventArgs(
                        m_acceptorAccountData,m_sftpSessionManager.CurrentBankAccountSftpConfiguration));
                    TransferSucceded = false;
                    m_handler?.handleSlowSftpWarningStop(this, null);
                    return false;
                }
            }
        }

        private bool uploadToRemote(TransferOptions transferOptions, String singleFile2Upload)
        {
            // m_uploadSrcDir is treated as a directory. FileUploader is rebuilt only when the
            // SentFiles path changes, so its list of files to back up survives across attempts
            // with the same source.
            FileInfo fileInfo = new FileInfo(m_uploadSrcDir);
            DirectoryInfo directoryInfo = new DirectoryInfo(fileInfo.FullName);
            string sentFilesDirName = directoryInfo.FullName + Path.DirectorySeparatorChar + "SentFiles";

            if (!Directory.Exists(sentFilesDirName))
            {
                ZalleRoAPI.s_logger.Debug("Gonna create folder " + sentFilesDirName);
                Directory.CreateDirectory(sentFilesDirName);
            }

            m_handler?.handleSftpUploadStarted(this, new EventArgs());
            ZalleRoAPI.s_logger.Debug("SFTP upload started");

            if (m_fileUploader == null || !m_fileUploader.SentFilesDir.Equals(sentFilesDirName))
            {
                m_fileUploader = new FileUploader(m_sftpSessionManager, sentFilesDirName);
            }

            if (singleFile2Upload == null)
            {
                // With no single file given, each file directly in the source directory is
                // uploaded, but not subdirectories such as SentFiles. An exception on one file
                // leaves the rest unsent and goes to runTransferImp's catch, while the files sent
                // before it stay in the backup list.
                directoryInfo.EnumerateFiles().ToList().ForEach(f =>
                m_fileUploader.uploadFile(transferOptions, f.FullName)
                );
            }
            else
            {
                // A missing single file produces a message and false, which runTransfer counts as
                // a failure.
                if (File.Exists(singleFile2Upload))
                {
                    m_fileUploader.uploadFile(transferOptions, singleFile2Upload);
                }
                else
                {
                    MessageBox.Show("הקובץ לא קיים יותר, יש ליצור אותו מחדש בעזרת ממשק ההפקדות. נא לחצו פעמיים על השורה של ההפקדה המתאימה",
                            "העברת קבצים לבנק נכשלה",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    m_handler?.handleSftpTransferFailed(this, new SftpTransferEventArgs(
                            m_acceptorAccountData,m_sftpSessionManager.CurrentBankAccountSftpConfiguration));

                    m_handler?.handleSlowSftpWarningStop(this, null);
                    TransferSucceded = false;
                    return false;
                }
            }

            m_handler?.handleSftpUploadCompleted(this, new EventArgs());
            // Reached only after every upload returned without an exception.
            m_sftpSessionManager.markSessionSuccessful();
            ZalleRoAPI.s_logger.Debug("SFTP upload completed");
            TransferSucceded = true;
            return true;
        }

        private bool downloadFromRemote(TransferOptions transferOptions)
        {
            ZalleRoAPI.s_logger.Debug("Download started");
            FileInfo fileInfo = new FileInfo(m_downloadTargetDir);
            m_handler?.handleSftpDownloadStarted(this, new EventArgs());
            // The full path is made to end in a backslash so GetFiles treats it as a local
            // directory.
            String localDir = fileInfo.FullName;
            if (!localDir.EndsWith("\\"))
                localDir += "\\";
            // ArchiveForm.SftpDownloadMutex is held across both the fetch and the remote deletes,
            // so two downloads that share that lock never overlap.
            lock (ArchiveForm.SftpDownloadMutex)
            {
                ZalleRoAPI.s_logger.Debug("Sftp Download - syncronized code remoteDir = " + FileTransferConfiguration.constructDownloadPath() + "/*, localDir = " + localDir);

                // Fetches every file under the remote download path without removing it. Check
                // throws if any file failed, which sends control to the catch before any remote
                // file is deleted.
                TransferOperationResult transferResult = m_sftpSessionManager.CurrentSession.GetFiles(FileTransferConfiguration.constructDownloadPath() + "/*",
                            localDir, false, transferOptions);

                ZalleRoAPI.s_logger.Debug("Gonna check the overall Download status");
                transferResult.Check();

                foreach (TransferEventArgs transfer in transferResult.Transfers)
                {
                    ZalleRoAPI.s_logger.Debug("Download of {0} succeeded, going to remove it: ", transfer.FileName);

                    try
                    {
                        // Each downloaded file is then removed from the server one at a time; an
                        // error reported in the removal result is only logged.
                        RemovalEventArgs removeResult = m_sftpSessionManager.CurrentSession.RemoveFile(transfer.FileName);
                        if (removeResult.Error != null && !String.IsNullOrEmpty(removeResult.Error.Message))
                        {
                            ZalleRoAPI.s_logger.Debug("runTransfer: RemoveFile: error is " + removeResult.Error.Message);
                        }
                    }
                    catch (Exception ex)
                    {
                        String exString = ex.ToString();
                        ZalleRoAPI.s_logger.Error("runTransfer: exception occurred during the removal of remote file "
                            +transfer.FileName+" : "+exString);
                        // A permission error only shows a message and moves on to the next file,
                        // so that file stays on the server and a later download fetches it again.
                        // Any other removal exception ends the download with false while the rest
                        // of the files stay remote.
                        if (exString.Contains(@"Permission denied") ||
                            exString.Contains(@"code: 3") ||
                            (exString.Contains(@"Permission") && exString.Contains(@"denied")))
                        {
                            MessageBox.Show("חסרות הרשאות לתיקיית הורדה מרוחקת");
                        }
                        else
                        {
                            TransferSucceded = false;
                            return false;
                        }

                    }

                }
            }
            m_handler?.handleSftpDownloadCompleted(this, new SftpTransferEventArgs(
                    m_acceptorAccountData, m_sftpSessionManager.CurrentBankAccountSftpConfiguration));
            m_handler?.handleSlowSftpWarningStop(this, null);
            // The configuration is saved only after a complete download, once the completed event
            // has been raised.
            m_sftpSessionManager.saveUpdatedConfiguration();
            TransferSucceded = true;
            ZalleRoAPI.s_logger.Debug("runTransferImp end");
            return true;
        }

        /// <summary>
        /// Calls runTransferImp repeatedly. A password re-entry (retry true) repeats at once
        /// without being counted, and each other failure is counted and followed by a five-second
        /// pause. Example: two failed attempts throw "transfer cancelled" after about ten seconds
        /// of sleeping, while success on the second attempt returns true. The method therefore
        /// returns true or throws.
        /// </summary>
        public bool runTransfer(Transfer transferMode, String singleFile2Upload)
        {
            bool retry = false;
            bool transferSucceeded = false;
            int failureCount = 0;
            do
            {
                retry = false;
                transferSucceeded = runTransferImp(transferMode, singleFile2Upload, ref retry);
                if (!transferSucceeded && !retry)
                {
                    failureCount++;
                    ZalleRoAPI.s_logger.Debug(String.Format("failed to run transfer: for {0} time", failureCount));
                    Thread.Sleep(5000);
                }
            }
            while (failureCount < 2 && !transferSucceeded);

            if (failureCount == 2 && !transferSucceeded)
            {
                throw new Exception("transfer cancelled");
            }
            return transferSucceeded;
        }


        /// <summary>
        /// Uploads single files through the shared session manager and keeps the local paths that
        /// WinSCP reports as transferred until backupUploadedFiles moves them.
        /// </summary>
        protected class FileUploader
        {
            public String SentFilesDir { get; set; }
            private List<string> m_filesToBackup = new List<string>();
            protected SftpSessionManager m_sftpSessionManager;

            public FileUploader(SftpSessionManager sftpSessionManager, String uploadSrcDir)
            {
                m_sftpSessionManager = sftpSessionManager;
                SentFilesDir = uploadSrcDir;
            }

            public List<string> getBackupList()
            { return m_filesToBackup; }

            public void backupUploadedFiles()
            {
                // An empty list returns before the folder is created.
                if (m_filesToBackup.Count == 0)
                {
                    ZalleRoAPI.s_logger.Debug("backupUploadedFiles: Got empty m_sentFilesDirName or an empty sent files list. Bailing out...");
                    return;
                }

                if (!Directory.Exists(SentFilesDir))
                {

                    ZalleRoAPI.s_logger.Debug("Gonna create folder " + SentFilesDir);
                    Directory.CreateDirectory(SentFilesDir);
                }
                // Moves each sent file into SentFiles and replaces a file of the same name. A file
                // that is already in SentFiles, or no longer at its source (moved already or listed
                // twice), is left where it is.
                m_filesToBackup.ForEach(
                    f =>
                    {
                        if (SentFilesDir != null)
                        {
                            string sentFileName = Path.GetFullPath(SentFilesDir + Path.DirectorySeparatorChar + Path.GetFileName(f));

                            // Paths are compared case-insensitively, so a file listed from inside
                            // SentFiles is never moved onto itself.
                            if (File.Exists(f) && !sentFileName.Equals(Path.GetFullPath(f), StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (File.Exists(sentFileName))
                                {
                                    ZalleRoAPI.s_logger.Debug("Gonna delete " + sentFileName);
                                    File.Delete(sentFileName);
                                }
                                ZalleRoAPI.s_logger.Debug("Gonna move file " + f + " to " + sentFileName);
                                File.Move(f, sentFileName);
                            }
                        }
                    }
                );
                // The list is cleared even for skipped entries, so a later backup never retries
                // them.
                m_filesToBackup.Clear();                
            }


            public virtual void uploadFile(TransferOptions transferOptions,String fileName)
            {
                // A file that is no longer on disk is skipped without error and without being
                // recorded.
                if (File.Exists(fileName))
                {
                    ZalleRoAPI.s_logger.Debug("SFTP uploadFile: " + fileName);
                    TransferOperationResult transferResult;
                    // The remote path is built by the session manager for each file. PutFiles
                    // keeps the local file, and Check throws on failure before anything is added
                    // to the backup list.
                    string remotePath = m_sftpSessionManager.constructfullUploadPath(fileName);
                    transferResult = m_sftpSessionManager.CurrentSession.PutFiles(
                       fileName,
                       remotePath, 
                       false, transferOptions);
                    transferResult.Check();
                    foreach (TransferEventArgs transfer in transferResult.Transfers)
                    {
                        ZalleRoAPI.s_logger.Debug("Upload of " + transfer.FileName + " succeeded");
                        m_filesToBackup.Add(transfer.FileName);
                    }
                }
            }
        }
    }
}
