using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZalleRo
{
    /// <summary>
    /// Base of the bank generators: writes one bank's deposit file and image zip from the cheques
    /// of one deposit, archives it and shows its final report.
    /// Only the members the first commit calls are here so far, with the simple ones written; the
    /// others are written with the bank generators (see the README) and throw until then.
    /// </summary>
    public abstract class DepositGenerator
    {
        public enum ErrorCodes { NO_ERROR, CERTIFICATE_ERROR }

        /// <summary>Recovery lines that ImageFetcher took from the text archive of cheque data.</summary>
        public class RecoveryJanitor
        {
            public void addRecoveryLine(string fileName, string line)
            {
                throw new NotImplementedException("RecoveryJanitor.addRecoveryLine");
            }

            public void cleanupRecoveryData()
            {
                throw new NotImplementedException("RecoveryJanitor.cleanupRecoveryData");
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

        public static DepositGenerator createGenerator(string inputFileName, string inputDirName, AcceptorAccountData acceptorAccountData,
            OutputExtraProperties extraProperties, List<InputCheckData> checkDataList)
        {
            throw new NotImplementedException("DepositGenerator.createGenerator");
        }

        protected virtual string getDepositId()
        {
            throw new NotImplementedException("DepositGenerator.getDepositId");
        }

        protected abstract bool writeDepositFile(List<InputCheckData> inputCheckList);

        public bool writeDepositFile()
        {
            return writeDepositFile(m_inputCheckDataList);
        }

        public void calculateTotalAmountOfDeposit()
        {
            m_totalChecksValuesSum = m_inputCheckDataList.Sum(check => check.Amount);
        }

        public void generateArchive(bool sent, ArchiveDataHolder.SentBy sentBy)
        {
            throw new NotImplementedException("DepositGenerator.generateArchive");
        }

        public void showFinalReport()
        {
            throw new NotImplementedException("DepositGenerator.showFinalReport");
        }

        public void showFinalReport(List<InputCheckData> cashChecks, List<InputCheckData> deferredChecks)
        {
            throw new NotImplementedException("DepositGenerator.showFinalReport");
        }

        protected string configureOutputDirectory(string outputPath)
        {
            throw new NotImplementedException("DepositGenerator.configureOutputDirectory");
        }

        protected string getZipTempDir()
        {
            throw new NotImplementedException("DepositGenerator.getZipTempDir");
        }

        protected void createNotificationFile(FileInfo depositFile)
        {
            throw new NotImplementedException("DepositGenerator.createNotificationFile");
        }

        public static string getDirName4Cab(string tempPath, InputCheckData inputCheckData)
        {
            throw new NotImplementedException("DepositGenerator.getDirName4Cab");
        }

        protected string getDirName4Cab(InputCheckData inputCheckData)
        {
            throw new NotImplementedException("DepositGenerator.getDirName4Cab");
        }

        public static void DeleteDirectory(string directoryName)
        {
            Directory.Delete(directoryName, true);
        }

        public static void copyCyberarkFiles2ArchiveFolder(string postprocessExePath, string archivePath)
        {
            throw new NotImplementedException("DepositGenerator.copyCyberarkFiles2ArchiveFolder");
        }

        public void copyCyberarkFiles2ArchiveFolder(string postprocessExePath)
        {
            copyCyberarkFiles2ArchiveFolder(postprocessExePath, m_extraProperties.ArchivePath);
        }
    }
}
