/*
 * Holds the SFTP settings for every bank entry and reads them from and writes them back to one XML
 * file through XmlSerializer. createConfiguration loads the file and records its path in FileName.
 * The lookup methods filter BanksList by bank number, the Enable string and the Account string.
 * saveUpdatedConfiguration writes the whole object back to FileName, in some cases copying the old
 * file to a backup folder first. Code that changes a Bank entry must call saveUpdatedConfiguration
 * for the change to reach disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace ZalleRo
{
    [XmlType(Namespace = "", TypeName = "CI3GS")]
    public class FtpConfiguration
    {
        /// <summary>
        /// One entry per Bank element. Several entries may share a bank number and differ by
        /// Account, which holds either a specific account number or the word All.
        /// </summary>
        public class Bank
        {
            /// <summary>
            /// The bank number is read from the num attribute. Properties without an attribute mark
            /// are read from child elements.
            /// </summary>
            [XmlAttribute("num")]
            public int BankNumber { get; set; }
            /// <summary>
            /// Compared as an exact, case-sensitive string: only "yes" counts as enabled, and
            /// findAnyAppropriateSetting looks for "no" when asked for disabled entries.
            /// </summary>
            [XmlAttribute()]
            public string Enable { get; set; }
            public string Account { get; set; }
            public string Ftpsite { get; set; }
            public string HostFingerprint { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public string OldPassword { get; set; }
            public string FTPToBankFolder { get; set; }
            public string FTPFromBankFolder { get; set; }
            public DateTime? PasswordUpdate { get; set; }

            /// <summary>
            /// For bank numbers 10, 13 and 34 the folder is placed under a directory named after
            /// Username; for example, Username u1 with folder in or /in gives /u1/in in both cases.
            /// Every other bank gets inputPath unchanged. A null inputPath throws for the three
            /// listed banks only.
            /// </summary>
            private string constructPath(string inputPath)
            {
                if (new int[] { 10, 13, 34 }.Contains(BankNumber))
                {
                    if (inputPath.StartsWith("/"))
                        return "/" + Username + inputPath;
                    else
                        return "/" + Username + "/" + inputPath;
                }
                else
                    return inputPath;
            }

            public string constructUploadPath()
            {
                return constructPath(FTPToBankFolder);
            }

            public string constructDownloadPath()
            {
                return constructPath(FTPFromBankFolder);
            }

            public int? Port { get; set; }
            public int? PasswordLifetimeDays { get; set; }
            public int? PasswordLifetimeHours { get; set; }
        }

        /// <summary>
        /// There is no wrapper element, so each Bank child of the root element becomes one list
        /// item.
        /// </summary>
        [XmlElement("Bank")]
        public List<Bank> BanksList { get; set; }

        /// <summary>
        /// This property is public, so XmlSerializer also writes it into the file.
        /// createConfiguration replaces the loaded value with the path actually read, and
        /// saveUpdatedConfiguration writes back to that path.
        /// </summary>
        public string FileName { get; set; }

        public FtpConfiguration()
        {
            BanksList = new List<Bank>();
        }

        /// <summary>
        /// Returns null when the file is missing, so callers must check the result. Any exception
        /// from the helper's parsing is not caught here.
        /// </summary>
        public static FtpConfiguration createConfiguration(string fileName)
        {
            if (!File.Exists(fileName))
                return null;

            var xmlText = File.ReadAllBytes(fileName);
            FtpConfiguration configuration = new XmlSerializerHelper<FtpConfiguration>().BytesToObject(xmlText);
            configuration.FileName = fileName;
            return configuration;
        }

        public bool saveUpdatedConfiguration()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(FtpConfiguration));

                if (FileName == null)
                {
                    ZalleRoAPI.s_logger.Error("FtpConfiguration.saveUpdatedConfiguration: FileName is null. bailing out");
                    return false;
                }
                ZalleRoAPI.s_logger.Debug("FtpConfiguration.saveUpdatedConfiguration: FileName = " + FileName);
                String updatedFullPath = System.IO.Path.GetFullPath(FileName);
                FileInfo curInfo = new FileInfo(updatedFullPath);


                // A backup is made only when the list has entries, the target file already exists
                // and its name contains msftp in any letter case. Otherwise the file is
                // overwritten without a copy.
                if (this.BanksList != null && this.BanksList.Count() > 0 
                    && curInfo.Exists && curInfo.Name.ToLower().Contains("msftp"))
                {
                    // The backup goes to a backup subfolder beside the file, under the same name.
                    // An earlier backup is deleted first because File.Copy without overwrite
                    // throws when the destination exists, so only one backup is ever kept.
                    String backupFolderFullPath = String.Format("{0}{1}backup", curInfo.Directory.FullName, Path.DirectorySeparatorChar);
                    DirectoryInfo backFolderInfo = new DirectoryInfo(backupFolderFullPath);
                    if (!backFolderInfo.Exists)
                        Directory.CreateDirectory(backupFolderFullPath);
                    String backupFilePath = String.Format("{0}{1}{2}", backupFolderFullPath, Path.DirectorySeparatorChar, curInfo.Name);
                    FileInfo backFileInfo = new FileInfo(backupFilePath);
                    if (backFileInfo.Exists)
                        backFileInfo.Delete();
                    ZalleRoAPI.s_logger.Debug("gonna backup sftp config file " + updatedFullPath + " to " + backupFilePath);
                    File.Copy(updatedFullPath, backupFilePath);
                }


                // StreamWriter truncates the file, so the old content survives only in the backup,
                // if one was made.
                TextWriter writer = new StreamWriter(updatedFullPath);
                if (writer == null)
                {
                    ZalleRoAPI.s_logger.Error("FtpConfiguration.saveUpdatedConfiguration: TextWriter writer is null. bailing out");
                    return false;
                }
                serializer.Serialize(writer, this);
                writer.Close();
            }
            catch (Exception e)
            {
                // Any failure, whether in the backup steps or in serialization, shows an error box
                // and returns false instead of throwing.
                AutoClosingMessageBox.Show("Failed to Save Sftp Configuration", "Error", 15);
                ZalleRoAPI.s_logger.Error(String.Format("FtpConfiguration.saveUpdatedConfiguration: exception thrown: {0}", e));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns every enabled entry for the bank, whatever its Account holds, in file order.
        /// </summary>
        public List<Bank> getEnabledConfigurationForBank(int bankNum, bool performDataUpdate)
        {
            return this.BanksList.Where(b => b.BankNumber == bankNum && b.Enable == "yes").ToList();
        }

        /// <summary>
        /// Account is matched exactly, so an entry marked All is not returned for a specific
        /// account here, unlike in anyEnabledConfigForAccount.
        /// </summary>
        public List<Bank> getEnabledConfigurationForBank(int bankNum, string account)
        {
            return this.BanksList.Where(b => b.BankNumber == bankNum && b.Enable == "yes" && b.Account == account).ToList();
        }

        /// <summary>
        /// True when some entry for the account's bank is enabled and names either All or this
        /// account number, compared as its ToString text.
        /// </summary>
        public bool anyEnabledConfigForAccount(AcceptorAccountData acceptorAccountData)
        {
            bool res = this.BanksList.Where(b => {
                if (b.BankNumber == acceptorAccountData.BankNumber)
                    if (b.Account == "All" || b.Account == acceptorAccountData.AccountNumber.ToString())
                        return b.Enable == "yes";
                return false;
                }).Any();

            return res;
        }

        /// <summary>
        /// An entry naming the exact account is preferred over one marked All. With enabled set to
        /// false, the search covers entries whose Enable is "no", so values other than "yes" or
        /// "no" are never found. Returns the first match in list order, or null.
        /// </summary>
        public Bank findAnyAppropriateSetting(AcceptorAccountData acceptorAccountData, bool enabled)
        {
            string enabledString = enabled ? "yes" : "no";
            var banksList = this.BanksList.Where(b => b.BankNumber == acceptorAccountData.BankNumber && b.Enable == enabledString).ToList();
            Bank res = banksList.Where(b => b.Account == acceptorAccountData.AccountNumber.ToString()).FirstOrDefault();
            if (res == null)
                res = banksList.Where(b => b.Account == "All").FirstOrDefault();
            return res;
        }

        /// <summary>
        /// For every enabled Pelronia-family bank, keys are generated, and the first-time marker
        /// file is written only when generateMissingKeys reports success. An exception from any
        /// bank stops the rest and returns false.
        /// </summary>
        public bool generateMissingData(string archiveFolder)
        {
            try
            {
                ZalleRoAPI.s_logger.Debug("FtpConfiguration.generateMissingData: start");
                List<int> pelroniaNumbers = AcceptorAccountData.getPelroNiaNumbers().ToList();
                // Only enabled entries whose bank number appears in the Pelronia-family list are
                // processed, in list order.
                List<FtpConfiguration.Bank> pelroniaSftpConfigurationsList = this.BanksList.Where(b => pelroniaNumbers.Contains(b.BankNumber) && b.Enable == "yes").ToList();
                pelroniaSftpConfigurationsList.ForEach(
                    b => {
                        ZalleRoAPI.s_logger.Debug(String.Format("FtpConfiguration.generateMissingData for Bank Config: BankNumber = {0}, Account = {1}", b.BankNumber, b.Account));
                        // The manager is built with null account data, and its
                        // FileTransferConfiguration is then set to the same entry b.
                        PelroniaSessionManager bsm = new PelroniaSessionManager(this, null, b, archiveFolder);
                        bsm.FileTransferConfiguration = b;
                        if (bsm.generateMissingKeys())
                            bsm.writeDownTheFirstTimeFile();
                    }
                   );

                ZalleRoAPI.s_logger.Debug("FtpConfiguration.generateMissingData: end");

            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("FtpConfiguration.generateMissingData: exception thrown: " + e.Message + ", " + e.StackTrace);
                return false;
            }

            return true;
        }
    }
}
