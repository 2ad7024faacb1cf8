/*
 * Prepares and opens the SFTP session for one bank account, keyed by a key file in the archive
 * folder named "<BankNumber>.<user>.txt". performFirstTimeOperations locates that file, copying it
 * in from the folder getCyberarkFolder gives when the archive lacks it. It then enables or creates
 * the matching FtpConfiguration entry and saves it, and on a new installation also runs the base
 * first-time steps. getPrivateKeyFullPath and getUsername build and take apart the key file name,
 * and openNewSession refuses to open a session until that file is present. PrivateKeyMissing is
 * set when no key file can be found.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using WinSCP;

namespace ZalleRo
{
    public class DiscontSessionManager : HapoalimSessionManager
    {
       
        public DiscontSessionManager(FtpConfiguration ftpConfiguration, AcceptorAccountData acceptorAccountData, FtpConfiguration.Bank _currentBankAccountSftpConfiguration, string archiveFolder) : base(ftpConfiguration, acceptorAccountData, _currentBankAccountSftpConfiguration, archiveFolder)
        {
            m_versionFileName = "discont_ci3gs_version.txt";
        }
        protected override string getPrivateKeyFullPath()
        {
            char separator = System.IO.Path.DirectorySeparatorChar;
            string str = System.IO.Path.GetFullPath(m_archiveFolder + separator + m_acceptorAccountData.BankNumber + "." + CurrentBankAccountSftpConfiguration.Username + ".txt");
            return str;
        }
        protected override string getUsername(string filename)
        {
            string username = System.IO.Path.GetFileNameWithoutExtension(filename);
            string bankPrefix = String.Format("{0}.", m_acceptorAccountData.BankNumber);
            if (username.StartsWith(bankPrefix))
            {
                username = username.Substring(bankPrefix.Length);
            }
            return username;
        }
        public override void performFirstTimeOperations()
        {
            ZalleRoAPI.s_logger.Debug("DiscontSessionManager:performFirstTimeOperations start");

            // For BankNumber 17 the pattern is "17.*@*.txt", so only key files already stored with
            // the bank prefix match.
            string searchPattern = String.Format("{0}.*@*.txt", m_acceptorAccountData.BankNumber);
            Tuple<string,string> data = findUserNameByPpkFileInFolder(m_archiveFolder, searchPattern);
            // Username is filled only from the archive-folder match. After the fallback copy below
            // it stays empty, so a newly created entry keeps the template's Username.
            string Username = String.Empty;
            if (data != null)
            {
                Username = data.Item1;
            }
            if (data == null)
            {
                string cyberArkFolder;
                try
                {
                    // Any failure to find the fallback folder marks the key as missing and returns
                    // before the configuration is touched.
                    cyberArkFolder = getCyberarkFolder();
                }
                catch (Exception exc)
                {
                    PrivateKeyMissing = true;
                    ZalleRoAPI.s_logger.Warn("DiscontSessionManager: got exception in call getCyberarkFolder(), " + exc.Message + ", "+ exc.StackTrace);
                    return;
                }

                // Files in the fallback folder carry no bank prefix, so a broader pattern is used.
                // The copy stores the file under "<BankNumber>.<user>" in the archive, so later
                // searches with the prefixed pattern find it.
                data = findUserNameByPpkFileInFolder(cyberArkFolder, "*@*.txt");
                if (data == null)
                {
                    PrivateKeyMissing = true;
                    ZalleRoAPI.s_logger.Warn("DiscontSessionManager: performEnablingOperation, failed to find ppk file");
                    return;
                }
                copyPpkFromCyberarkToArchive(data.Item2, String.Format("{0}.{1}",m_acceptorAccountData.BankNumber, data.Item1));
            }
            // An existing entry for this bank and account is only enabled, and the configuration
            // is saved only when Enable actually changes.
            FtpConfiguration.Bank currentBankAccount = m_ftpConfiguration.BanksList.Where(b => b.BankNumber == m_acceptorAccountData.BankNumber && b.Account == m_acceptorAccountData.AccountNumber.ToString()).FirstOrDefault();
            if (currentBankAccount != null)
            {
                if (currentBankAccount.Enable != "yes")
                {
                    currentBankAccount.Enable = "yes";
                    m_ftpConfiguration.saveUpdatedConfiguration();
                }
            }
            else
            {
                // The template is an entry for the same bank whose Enable is not "yes" in any case
                // and whose Account is "All". Without one, no entry is created.
                FtpConfiguration.Bank templateForDiscont = m_ftpConfiguration.BanksList.Where(b => b.BankNumber == m_acceptorAccountData.BankNumber && !b.Enable.Equals("yes", StringComparison.InvariantCultureIgnoreCase) && b.Account == "All").FirstOrDefault();
                if (templateForDiscont != null)
                {
                    Tuple<string, string> sftpFolders = getSftpFoldersFromCyberArk();
                    // Cloned through JSON so the template stays in the list unchanged and the new
                    // entry is a separate object.
                    currentBankAccount = templateForDiscont.CloneJson();
                    currentBankAccount.Enable = "yes";
                    currentBankAccount.Port = 2022;
                    // Folder names are set only when the ini file yields them; otherwise the
                    // template's folders are kept.
                    if (sftpFolders != null)
                    {
                        currentBankAccount.FTPFromBankFolder = sftpFolders.Item1;
                        currentBankAccount.FTPToBankFolder = sftpFolders.Item2;
                    }
                    if (Username.NonEmpty())
                    {
                        currentBankAccount.Username = Username;
                    }

                    ZalleRoAPI.s_logger.Debug(String.Format("DiscountSessionManager: create a new entry in sftp file for Bank {0}, Account {1}, User {2}", m_acceptorAccountData.BankNumber, m_acceptorAccountData.AccountNumber, Username));
                    currentBankAccount.Ftpsite = "tdm.discountbank.co.il";

                    currentBankAccount.Account = m_acceptorAccountData.AccountNumber.ToString();
                    m_ftpConfiguration.BanksList.Add(currentBankAccount);
                    m_ftpConfiguration.saveUpdatedConfiguration();
                }
            }
            // Runs after the configuration step, and the first-time file is written only after the
            // base operations return.
            if (isNewInstallation())
            {
                performFirstTimeOperationsBase();
                writeDownTheFirstTimeFile();
            }
        }
        /// <summary>
        /// Builds the folder names from the first run of digits in the ini file's SafeName.
        /// Example: SafeName "Safe0042" with BankNumber 11 gives ("FromDisc_KesMes_0042",
        /// "ToDisc_KesPic_0042"); any other bank number uses the Merc prefixes. Returns null when
        /// there are no ini files, when SafeName is empty, or when it holds no digits.
        /// </summary>
        protected override Tuple<string, string> getSftpFoldersFromCyberArk()
        {
            string[] iniFiles = getIniFilesInServicesDirectory();
            if (iniFiles != null && iniFiles.Count() > 0)
            {
                string safeName = getDataEntryFromIniFile(iniFiles, 1, "SafeName");
                if (safeName.NonEmpty())
                {
                    Regex regex = new Regex("\\d+");
                    Match match = regex.Match(safeName);
                    if (match.Success)
                    {
                        string keySuffix = match.Value;
                        string prefix1 = m_acceptorAccountData.BankNumber == 11 ? "ToDisc" : "ToMerc";
                        string prefix2 = m_acceptorAccountData.BankNumber == 11 ? "FromDisc" : "FromMerc";
                        string sftpFolders1 = prefix1 + "_KesPic_" + keySuffix;
                        string sftpFolders2 = prefix2 + "_KesMes_" + keySuffix;
                        return new Tuple<string, string>(sftpFolders2, sftpFolders1); // first folder - from bank, second folder - to bank
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Needs a prefixed key file in the archive folder; without one it returns null and leaves
        /// CurrentSession as it was. An open session is closed and the same object is reused. A
        /// null or unopened one is replaced by a new Session with a 7000 ms reconnect time, and
        /// then openNewSessionImp is called and CurrentSession is returned.
        /// </summary>
        public override Session openNewSession()
        {
            ZalleRoAPI.s_logger.Debug("DiscountSessionManager: openNewSession: not first run - try to find and convert the ppk nevertheless");

            string searchPattern = String.Format("{0}.*@*.txt", m_acceptorAccountData.BankNumber);
            Tuple<string, string> data = findUserNameByPpkFileInFolder(m_archiveFolder, searchPattern);
            if (data == null || data.Item1 == null || data.Item2 == null)
            {
                ZalleRoAPI.s_logger.Error("DiscountSessionManager:openNewSession: either user name or ppk file is null. Bailing out");
                return null;
            }

            if (CurrentSession != null && CurrentSession.Opened)
            {
                ZalleRoAPI.s_logger.Error("DiscountSessionManager:openNewSession: closing previously opened session");
                CurrentSession.Close();
            }
            else
            {
                CurrentSession = new Session
                {
                    ReconnectTimeInMilliseconds = 7000,
                };
            }


            openNewSessionImp();
            return CurrentSession;
        }

    }
}
