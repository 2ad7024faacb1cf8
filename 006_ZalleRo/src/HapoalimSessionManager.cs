/*
 * Prepares SFTP sessions on top of PelroniaSessionManager, using a private key stored as a .txt
 * file whose name, without extension, is the SFTP user name. findUserNameByPpkFileInFolder picks
 * the newest such file. It then writes the user name and the SFTP folders into the current Bank
 * entry, converts an old PEM key and saves the whole FtpConfiguration. openNewSession runs that
 * lookup on the archive folder before opening. performEnablingOperation can also copy a key in
 * from the folder given by getCyberarkFolder. The key always lands in the archive folder as
 * Username plus .txt, which is where getPrivateKeyFullPath looks.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using WinSCP;

namespace ZalleRo
{
    public class HapoalimSessionManager : PelroniaSessionManager
    {
        public HapoalimSessionManager(FtpConfiguration ftpConfiguration, AcceptorAccountData acceptorAccountData, FtpConfiguration.Bank _currentBankAccountSftpConfiguration, string archiveFolder) :
            base(ftpConfiguration, acceptorAccountData, _currentBankAccountSftpConfiguration, archiveFolder)
        {
            m_versionFileName = "hapoalim_ci3gs_version.txt";
        }

        /// <summary>
        /// The archive-folder lookup also stores the user name and folders and saves the
        /// configuration file, so opening a session may rewrite that file. Returns null, with no
        /// session, when no usable key file is found.
        /// </summary>
        public override WinSCP.Session openNewSession()
        {
            ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:openNewSession: not first run - try to find and convert the ppk nevertheless");
            Tuple<string, string> res = findUserNameByPpkFileInFolder(m_archiveFolder, "*@*.txt");
            if (res == null || res.Item1 == null || res.Item2 == null)
            {
                ZalleRoAPI.s_logger.Error("HapoalimSessionManager:openNewSession: either user name or ppk file is null. Bailing out");
                return null;
            }

            return base.openNewSession();
        }
                          

        /// <summary>
        /// Derives the folder from the directory of the account's PostprocessExePath. Throws when
        /// there is no account data, no path, or no folder, so callers must catch.
        /// </summary>
        protected string getCyberarkFolder()
        {
            string cyberarkFeedbacksFolder = null;

            if (m_acceptorAccountData != null && m_acceptorAccountData.PostprocessExePath != null)
            {
                cyberarkFeedbacksFolder = FeedbackFilesHandler.findFeedbackFolderName(FeedbackFilesHandler.Mode.CyberArk, Path.GetDirectoryName(m_acceptorAccountData.PostprocessExePath));
            }

            if (string.IsNullOrEmpty(cyberarkFeedbacksFolder))
            {
                ZalleRoAPI.s_logger.Error("HapoalimSessionManager:getCyberarkFolder, cyberarkFeedbacksFolder is null. Bailing out");
                throw new Exception("cyberarkFeedbacksFolder is null");
            }

            return cyberarkFeedbacksFolder;
        }



        /// <summary>
        /// Looks for a key in the archive folder first, then in the folder from getCyberarkFolder.
        /// A key found only there is copied into the archive so that later lookups and
        /// getPrivateKeyFullPath find it. If getCyberarkFolder throws, the method returns without
        /// the first-time steps.
        /// </summary>
        protected virtual void performEnablingOperation()
        {
            ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:performEnablingOperation start");

            Tuple<string, string> res = findUserNameByPpkFileInFolder(m_archiveFolder, "*@*.txt");

            if (res == null)
            {
                string cyberarkFeedbacksFolder;
                try
                {
                    cyberarkFeedbacksFolder = getCyberarkFolder();
                }
                catch (Exception)
                {
                    return;
                }
                res = findUserNameByPpkFileInFolder(cyberarkFeedbacksFolder, "*@*.txt");
                if (res != null)
                    copyPpkFromCyberarkToArchive(res.Item2, res.Item1);
            }

            if (res != null)
            {
                performFirstTimeOperationsBase();
            }
            else
                ZalleRoAPI.s_logger.Warn("HapoalimSessionManager: performEnablingOperation, failed to find ppk file");  
        }


        /// <summary>
        /// An existing destination is deleted first because File.Copy without overwrite throws when
        /// the target exists. The destination path has the same form as getPrivateKeyFullPath.
        /// </summary>
        protected void copyPpkFromCyberarkToArchive(string srcFileMainPart, string destFileMainPart)
        {
            string srcFullName = Path.GetFullPath(srcFileMainPart);
            string destFullName = Path.GetFullPath(string.Format("{0}{1}{2}.txt", m_archiveFolder, Path.DirectorySeparatorChar, destFileMainPart));
            deleteFileIfExists(destFullName);
            ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:performEnablingOperation, copy ppk file " + srcFullName + " to archive folder: " + destFullName);
            System.IO.File.Copy(srcFullName, destFullName);                       
        }

      

        public override void performFirstTimeOperations()
        {
            ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:performFirstTimeOperations start");
            // The result of isNewInstallation is also stored in IsNewInstallation. Only a new
            // installation goes on to performEnablingOperation.
            if (!(IsNewInstallation = isNewInstallation()))
            {
                ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:performFirstTimeOperations not first installation. Stop");
                return;
            }

            performEnablingOperation();

        }

        private void transformPpkFormat(string ppkName)
        {
            try
            {

                // Only PEM keys are converted. The original is copied to a temporary file in the
                // app data folder, converted with WinScp.com /keygen, and the output is copied
                // over the original. Errors are logged and swallowed; a failed conversion leaves
                // the original key in place.
                string text = File.ReadAllText(ppkName);
                if (text.Contains("BEGIN RSA PRIVATE KEY"))
                {

                    string inFullName = Path.GetFullPath(ppkName);
                    ZalleRoAPI.s_logger.Debug("HapoalimSessionManager: transformPpkFormat, gonna transform old pem ppk in file: " + inFullName);

                    string appDataFolderPath = DepositProcessor.getAppDataFolderEnsureCreated();
                    string tempInName = String.Format("{0}{1}_hapoalim_in_temp_key.ppk", appDataFolderPath, Path.DirectorySeparatorChar);
                    string tempOutName = String.Format("{0}{1}_hapoalim_out_temp_key.ppk", appDataFolderPath, Path.DirectorySeparatorChar);
                    // Stale temporary files are removed first, because File.Copy without overwrite
                    // throws if tempInName already exists.
                    deleteFileIfExists(tempInName);
                    deleteFileIfExists(tempOutName);
                    File.Copy(inFullName, tempInName);

                    runFileGenProc("WinSCP.com", "/keygen \"" + tempInName + "\" /output=\"" + tempOutName + "\"");

                    ZalleRoAPI.s_logger.Debug("HapoalimSessionManager: transformPpkFormat, copy " + tempOutName + " to " + inFullName);
                    File.Copy(tempOutName, inFullName, true);
                    deleteFileIfExists(tempOutName);
                    deleteFileIfExists(tempInName);
                }
                else
                {
                    ZalleRoAPI.s_logger.Debug("HapoalimSessionManager: transformPpkFormat, ppk file is not in old format, skip transform");
                }
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("HapoalimSessionManager:transformPpkFormat exception thrown for file" + ppkName + ": " + e.Message + ", " + e.StackTrace);
            }
        }

        protected virtual string getUsername(string filename)
        {
            string pureName = Path.GetFileNameWithoutExtension(filename);
            if (pureName.StartsWith("11.") || pureName.StartsWith("17."))
                return null;
            else
                return pureName;
        }

        /// <summary>
        /// Tries files newest first by creation time, and the first one yielding a user name wins.
        /// Returns the user name and the key file path, or null if no file qualifies.
        /// Directory.GetFiles throws if the folder is missing.
        /// </summary>
        protected Tuple<string, string> findUserNameByPpkFileInFolder(string folderName, string filePatternForSearch)
        {
            ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:findUserNameByPpkFileInFolder search in folder " + folderName);
            DirectoryInfo folderInfo = new DirectoryInfo(folderName);
            var files = from d in Directory.GetFiles(folderInfo.FullName, filePatternForSearch)
                        orderby new FileInfo(d).CreationTime descending
                        select d;
            foreach (string curPPkName in files)
            {
                ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:findUserNameByPpkFileInFolder: found valid private key in file " + curPPkName);

                string username = getUsername(curPPkName);

                if (username.NonEmpty())
                {
                    ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:findUserNameByPpkFileInFolder got username " + username);
                    FileTransferConfiguration.Username = username;

                    var sftpfolders = getSftpFoldersFromCyberArk();
                    // A null entry in the tuple keeps the folder already configured.
                    if (sftpfolders != null)
                    {
                        if (sftpfolders.Item1 != null)
                        {
                            ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:findUserNameByPpkFileInFolder: got download (FROM BANK) directory name " + sftpfolders.Item1);
                            FileTransferConfiguration.FTPFromBankFolder = sftpfolders.Item1;
                        }
                        if (sftpfolders.Item2 != null)
                        {
                            ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:findUserNameByPpkFileInFolder: got upload (TO BANK) directory name " + sftpfolders.Item2);
                            FileTransferConfiguration.FTPToBankFolder = sftpfolders.Item2;
                        }
                    }

                    transformPpkFormat(curPPkName);
                    m_ftpConfiguration.saveUpdatedConfiguration();

                    return Tuple.Create(username, curPPkName);
                }
                else
                    continue;
            }

            return null;

        }


        /// <summary>
        /// Builds the JSON by hand: bank 12 with user name u gives {"BankNumber":
        /// 12,"SafeUsername": "u"}.
        /// </summary>
        protected override string constructPostPayload()
        {
            return string.Format("{{\"BankNumber\": {0},\"SafeUsername\": \"{1}\"}}", FileTransferConfiguration.BankNumber, FileTransferConfiguration.Username);

        }

        protected override string getPrivateKeyFullPath()
        {
            char dirSep = Path.DirectorySeparatorChar;
            // Reads Username from CurrentBankAccountSftpConfiguration and keeps the same
            // archive-folder name form as copyPpkFromCyberarkToArchive.
            string privateKeyfullPath = Path.GetFullPath(string.Format("{0}{1}{2}.txt", m_archiveFolder, dirSep, CurrentBankAccountSftpConfiguration.Username));
            ZalleRoAPI.s_logger.Debug("HapoalimSessionManager:getPrivateKeyFullPath = " + privateKeyfullPath);
            return privateKeyfullPath;
        }

        /// <summary>
        /// Item1 is the download (from bank) folder and Item2 the upload (to bank) folder.
        /// Configured values are used only when both are non-empty; otherwise both come from
        /// getSftpFoldersFromCyberArk.
        /// </summary>
        protected Tuple<string, string> getSftpFolders()
        {
            if (FileTransferConfiguration != null && FileTransferConfiguration.FTPFromBankFolder.NonEmpty() && FileTransferConfiguration.FTPToBankFolder.NonEmpty())
                return new Tuple<string, string>(FileTransferConfiguration.FTPFromBankFolder, FileTransferConfiguration.FTPToBankFolder);
            else
                return getSftpFoldersFromCyberArk();
        }


        /// <summary>
        /// SafeName from entry 1 of the ini files becomes the download folder and entry 2 the
        /// upload folder. Returns null when no ini files are found.
        /// </summary>
        protected virtual Tuple<string, string> getSftpFoldersFromCyberArk()
        {
            string[] fileNames = getIniFilesInServicesDirectory();

            if (fileNames != null && fileNames.Count() > 0)
            {
                string firstSafeName = getDataEntryFromIniFile(fileNames, 1, "SafeName");
                string secondSafeName = getDataEntryFromIniFile(fileNames, 2, "SafeName");

                return new Tuple<string, string>(firstSafeName, secondSafeName);

            }
            return null;
        }

        /// <summary>
        /// Appends the upload folder as a last path segment, so a base ending in /api with folder
        /// out becomes /api/out. A null base stays null.
        /// </summary>
        protected override string getPostUrl()
        {
            string baseUrl = base.getPostUrl();

            if (baseUrl != null)
                baseUrl += "/" + CurrentBankAccountSftpConfiguration.FTPToBankFolder;

            return baseUrl;
        }


 

    }
}
