using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ZalleRo
{
    /// <summary>
    /// Base of the bank generators: writes one bank's deposit file and image zip from the cheques
    /// of one deposit, archives it and shows its final report.
    /// </summary>
    public abstract class DepositGenerator
    {
        public enum ErrorCodes { NO_ERROR, CERTIFICATE_ERROR }

        /// <summary>
        /// Keeps the lines of the cheque-data text tree from which ImageFetcher recovered a
        /// cheque's account and number. The next run of the engine takes them out of their files,
        /// so that one line recovers one cheque only.
        /// </summary>
        public class RecoveryJanitor
        {
            private readonly List<KeyValuePair<string, string>> m_recoveryLines = new List<KeyValuePair<string, string>>();

            public void addRecoveryLine(string fileName, string line)
            {
                m_recoveryLines.Add(new KeyValuePair<string, string>(fileName, line));
            }

            public void cleanupRecoveryData()
            {
                foreach (var fileLines in m_recoveryLines.GroupBy(l => l.Key))
                {
                    try
                    {
                        // Each recorded line is taken out once, so a repeated line stays as often
                        // as it was not used.
                        List<string> usedLines = fileLines.Select(l => l.Value).ToList();
                        File.WriteAllLines(fileLines.Key, File.ReadAllLines(fileLines.Key).Where(l => !usedLines.Remove(l)).ToList());
                    }
                    catch (Exception e)
                    {
                        ZalleRoAPI.s_logger.Error("cleanupRecoveryData: failed to clean up " + fileLines.Key + ": " + e.Message);
                    }
                }
                m_recoveryLines.Clear();
            }
        }

        public static RecoveryJanitor s_recoveryJanitor = new RecoveryJanitor();

        protected string m_inputFileName;
        protected string m_inputDirName;
        protected OutputExtraProperties m_extraProperties;
        protected List<InputCheckData> m_inputCheckDataList;
        protected AcceptorAccountData m_acceptorAccountData;
        protected string m_bankName;
        protected string m_outputFileName;
        protected string m_zipFileName;
        protected decimal m_totalChecksValuesSum;
        protected int errorCode;

        public string OutputFileName { get { return m_outputFileName; } }
        public string ZipFileName { get { return m_zipFileName; } }
        /// <summary>The deposit's name as the bank's feedback files and the archive know it.</summary>
        public string OutputFileNameForFeedback { get; set; }

        protected DepositGenerator(string inputFileName, string inputDirName, OutputExtraProperties extraProperties,
            List<InputCheckData> inputCheckDataList, AcceptorAccountData acceptorAccountData, string bankName)
        {
            m_inputFileName = inputFileName;
            m_inputDirName = inputDirName;
            m_extraProperties = extraProperties;
            m_inputCheckDataList = inputCheckDataList;
            m_acceptorAccountData = acceptorAccountData;
            m_bankName = bankName;
        }

        /// <summary>
        /// The generator of the acceptor account's bank; null for a bank that has none, which the
        /// caller takes as a failed deposit.
        /// </summary>
        public static DepositGenerator createGenerator(string inputFileName, string inputDirName, AcceptorAccountData acceptorAccountData,
            OutputExtraProperties extraProperties, List<InputCheckData> checkDataList)
        {
            switch (acceptorAccountData.BankType)
            {
                case AcceptorAccountData.Bank.Mizrahi:
                    return new MizrahiDepositGenerator(inputFileName, inputDirName, extraProperties, checkDataList, acceptorAccountData);
                case AcceptorAccountData.Bank.MizrahiGemel:
                    return new MizrahiGemelDepositGenerator(inputFileName, inputDirName, extraProperties, checkDataList, acceptorAccountData);
                case AcceptorAccountData.Bank.Leumi:
                    return new LeumiDepositGenerator(inputFileName, inputDirName, extraProperties, checkDataList, acceptorAccountData);
                case AcceptorAccountData.Bank.PostBank:
                    return new PostBankDepositGenerator(inputFileName, inputDirName, extraProperties, checkDataList, acceptorAccountData);
                case AcceptorAccountData.Bank.Pelronia:
                    return new PelroniaDepositGenerator(inputFileName, inputDirName, extraProperties, checkDataList, acceptorAccountData);
                default:
                    ZalleRoAPI.s_logger.Error("createGenerator: no deposit generator for bank " + acceptorAccountData.BankNumber);
                    return null;
            }
        }

        protected virtual string getDepositId()
        {
            return string.Empty;
        }

        protected abstract bool writeDepositFile(List<InputCheckData> inputCheckList);

        /// <summary>
        /// The cheques' images are fetched first where no screen has fetched them (a deposit made
        /// without the deposit screen).
        /// </summary>
        public bool writeDepositFile()
        {
            m_inputCheckDataList.ForEach(check => check.fetchImages());
            return writeDepositFile(m_inputCheckDataList);
        }

        public void calculateTotalAmountOfDeposit()
        {
            m_totalChecksValuesSum = m_inputCheckDataList.Sum(check => check.Amount);
        }

        /// <summary>
        /// Writes the deposit into the archive folder as VER1#ddMMyyHHmmss#bank#branch#account#cheques#total.txt,
        /// the file the archive screen lists; the time steps a second while the name is taken.
        /// </summary>
        public void generateArchive(bool sent, ArchiveDataHolder.SentBy sentBy)
        {
            try
            {
                string archiveDir = configureOutputDirectory(m_extraProperties.ArchivePath ?? ".\\archive");
                DateTime timestamp = m_extraProperties.Date;
                string archiveFileName;
                while (File.Exists(archiveFileName = Path.Combine(archiveDir, string.Format("{0}{1}#{2}#{3}#{4}#{5}#{6}.txt",
                    ArchiveVersion.ARCHIVE_FILE_NAME_FULL_PREFIX, timestamp.ToString("ddMMyyHHmmss", CultureInfo.InvariantCulture),
                    m_acceptorAccountData.BankNumber, m_acceptorAccountData.BranchNumber, m_acceptorAccountData.AccountNumber,
                    m_inputCheckDataList.Count, DepositProcessor.convertAmountToStringForArchive(m_totalChecksValuesSum)))))
                {
                    timestamp = timestamp.AddSeconds(1);
                }

                var archive = new ArchiveDataHolder(m_inputCheckDataList, m_acceptorAccountData, m_inputFileName, OutputFileNameForFeedback,
                    m_zipFileName, m_extraProperties.Cash, m_extraProperties.PresenceRequired, timestamp, getDepositId(),
                    archiveFileName, m_extraProperties.StationID, sent, sentBy);
                archive.saveToFile();
                ZalleRoAPI.s_logger.Info("generateArchive: wrote " + archiveFileName);
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("generateArchive: exception occurred: " + e.Message + ", stack: " + e.StackTrace);
            }
        }

        public void showFinalReport()
        {
            showFinalReport(m_inputCheckDataList, m_extraProperties.Cash, m_extraProperties.PresenceRequired);
        }

        /// <summary>
        /// One report for each part of a deposit split into cash and deferred cheques; a deferred
        /// deposit always goes to the branch.
        /// </summary>
        public void showFinalReport(List<InputCheckData> cashChecks, List<InputCheckData> deferredChecks)
        {
            showFinalReport(cashChecks, true, m_extraProperties.Cash && m_extraProperties.PresenceRequired);
            showFinalReport(deferredChecks, false, true);
        }

        private void showFinalReport(List<InputCheckData> checks, bool cash, bool presenceRequired)
        {
            if (checks == null || checks.Count == 0)
            {
                return;
            }
            string report = new FinalReportGenerator(checks, cash, presenceRequired, m_acceptorAccountData, m_extraProperties.Date, getDepositId()).generateReport();
            if (report == null)
            {
                return;
            }
            try
            {
                FinalReportForm form = new FinalReportForm();
                form.setDocument(report);
                form.ShowDialog();
                form.Close();
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("showFinalReport, exception occurred: " + e.Message);
            }
        }

        /// <summary>
        /// The full path of the account's output folder, created when missing; null when none is
        /// configured or it cannot be made.
        /// </summary>
        protected string configureOutputDirectory(string outputPath)
        {
            if (string.IsNullOrEmpty(outputPath))
            {
                ZalleRoAPI.s_logger.Error("configureOutputDirectory: no output directory configured for account " + m_acceptorAccountData.AccountNumber);
                return null;
            }
            try
            {
                return Directory.CreateDirectory(outputPath).FullName;
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("configureOutputDirectory: failed to create " + outputPath + ": " + e.Message);
                return null;
            }
        }

        /// <summary>The folder where the zip's files are gathered; an absolute path.</summary>
        protected string getZipTempDir()
        {
            return Path.Combine(Path.GetTempPath(), "CI3FX_deposit");
        }

        /// <summary>
        /// Marks a deposit file as complete for the programs that take it from the output folder:
        /// beside it, the same name with ".ok", holding its name and size.
        /// </summary>
        protected void createNotificationFile(FileInfo depositFile)
        {
            depositFile.Refresh();
            File.WriteAllText(depositFile.FullName + ".ok", depositFile.Name + " " + depositFile.Length + Environment.NewLine);
        }

        /// <summary>A folder of its own for one cheque's cabinet files, under tempPath.</summary>
        public static string getDirName4Cab(string tempPath, InputCheckData inputCheckData)
        {
            return Path.Combine(tempPath, string.Format("cab_{0:D2}{1:D3}{2:D10}{3:D10}", inputCheckData.BankNumber,
                inputCheckData.BranchNumber, inputCheckData.AccountNumber, inputCheckData.CheckNumber));
        }

        protected string getDirName4Cab(InputCheckData inputCheckData)
        {
            return getDirName4Cab(getZipTempDir(), inputCheckData);
        }

        public static void DeleteDirectory(string directoryName)
        {
            Directory.Delete(directoryName, true);
        }

        /// <summary>
        /// Copies the bank's feedback pages that the post-process program downloaded (the folder
        /// of its download service) into the archive folder, where the archive screen looks for
        /// them.
        /// </summary>
        public static void copyCyberarkFiles2ArchiveFolder(string postprocessExePath, string archivePath)
        {
            try
            {
                string feedbackFolder = FeedbackFilesHandler.findFeedbackFolderName(FeedbackFilesHandler.Mode.CyberArk,
                    new FileInfo(postprocessExePath).DirectoryName);
                if (feedbackFolder == null)
                {
                    ZalleRoAPI.s_logger.Warn("copyCyberarkFiles2ArchiveFolder: no feedback folder for " + postprocessExePath);
                    return;
                }
                foreach (string file in Directory.GetFiles(feedbackFolder, "*.HTM*"))
                {
                    File.Copy(file, Path.Combine(archivePath, Path.GetFileName(file)), true);
                }
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("copyCyberarkFiles2ArchiveFolder: exception occurred: " + e.Message);
            }
        }

        public void copyCyberarkFiles2ArchiveFolder(string postprocessExePath)
        {
            copyCyberarkFiles2ArchiveFolder(postprocessExePath, m_extraProperties.ArchivePath);
        }
    }
}
