/*
 * Builds a deposit for one acceptor account as a fixed-width text file plus a ZIP of check images,
 * both placed in the configured output directory. writeDepositFile first picks a time-stamped name
 * that no file in that directory uses yet. It then copies each check's four images into a
 * temporary working directory and adds them to the ZIP. The text file gets an A header, one B
 * record per check and a Z trailer with the amount total, the sum of check numbers and the record
 * count. The HHmmss part of the chosen time is kept for getDepositId, so that id is only set once
 * writeDepositFile has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;

using System.Windows.Forms;
using ZalleRo;
using System.Globalization;

namespace ZalleRo
{
    class PostBankDepositGenerator : DepositGenerator
    {
        /// <summary>
        /// Set inside the naming loop of writeDepositFile; stays empty until then.
        /// </summary>
        private string m_timeString = "";

        public PostBankDepositGenerator(string inputFileName, string inputDirName, OutputExtraProperties extraProperties, List<InputCheckData> inputCheckDataList, AcceptorAccountData acceptorAccountData)
            : base(inputFileName, inputDirName, extraProperties, inputCheckDataList, acceptorAccountData, "בנק הדואר")
        {

        }


        /// <summary>
        /// Returns the HHmmss of the chosen file name, or an empty string if writeDepositFile has
        /// not run yet.
        /// </summary>
        protected override string getDepositId()
        {
            return m_timeString;
        }

        protected override bool writeDepositFile(List<InputCheckData> inputCheckList)
        {
            // These three are declared outside the try so the catch can restore the working
            // directory and remove the temp directory; an empty value means there is nothing to
            // undo.
            string currentOutputDirName = "";
            string tempZipSubdirName = "";
            string currentDir = "";
            try
            {
 
               // A null result ends the deposit with false before any file is written.
               currentOutputDirName= configureOutputDirectory(m_acceptorAccountData.OutputPath);
                if (currentOutputDirName == null)
                    return false;

                DateTime dt = m_extraProperties.Date;
                string timeStr = null;
                string creationDateYYYYMMDD = null;
                bool fileExists = false;
                // Starts at the extra-properties date and moves on one second while any file in
                // the output directory contains the time string. Example: 05 March 14:30:07 gives
                // MEZU0503143007; if a file matching *0503143007* exists, the next try is
                // MEZU0503143008. When the loop ends, dt is one second past the chosen name, and
                // that later second's date is what the header uses.
                do
                {
                    timeStr = dt.ToString("ddMMHHmmss",CultureInfo.InvariantCulture);
                    creationDateYYYYMMDD = dt.Date.ToString("ddMMyy",CultureInfo.InvariantCulture);
                    m_timeString = dt.ToString("HHmmss",CultureInfo.InvariantCulture);
                    this.OutputFileNameForFeedback = String.Format("{0}{1}", "MEZU", timeStr);
                    m_outputFileName = String.Format("{0}\\{1}{2}", currentOutputDirName, "MEZU", timeStr);
                    var currentFile = new FileInfo(m_outputFileName);

                    fileExists = Directory.GetFiles(currentOutputDirName, "*" + timeStr + "*").Any();

                    dt = dt.AddSeconds(1.0);
                }
                while (fileExists);

                // The ZIP takes the text file's full path plus .ZIP, so it lands beside it
                // whatever the working directory is.
                string zipFileName = m_outputFileName + ".ZIP";
                var currentZip = new ZipFile();

                tempZipSubdirName = getZipTempDir();
                if (!Directory.Exists(tempZipSubdirName))
                {
                    Directory.CreateDirectory(tempZipSubdirName);
                }
                string oldCurrentDir = Directory.GetCurrentDirectory();
                currentDir = oldCurrentDir;


                // Switching the working directory makes the relative image names below copy into
                // the temp directory and enter the ZIP by bare name; the text file itself uses an
                // absolute path.
                Directory.SetCurrentDirectory(tempZipSubdirName);

                using (StreamWriter depositStreamWriter = new StreamWriter(m_outputFileName))
                {
                    // Zero fills every unused numeric field in the A, B and Z records.
                    Int32 bankAccountNumber = 0;
                    // Header layout: A, ten zeros, bank number (2 digits), branch (3), account
                    // (10), date yyyyMMdd, a literal 0, then 37 zeros.
                    String accountHeaderStr = String.Format("A{0:D10}{1:D2}{2:D3}{3:D10}{4:yyyyMMdd}0{5:D37}",
                        bankAccountNumber, m_acceptorAccountData.BankNumber, m_acceptorAccountData.BranchNumber,
                        m_acceptorAccountData.AccountNumber, dt.Date, bankAccountNumber);
                    depositStreamWriter.WriteLine(accountHeaderStr);

                    List<string> innerStringList = new List<string>();
                    Int64 sumOfCheckNumbers = 0;
                    Int32 checkCounter = 0;
                    Int32 innerStringCounter = 0;

                    Int32 innerStringTotalLength = 0;
                    m_totalChecksValuesSum = 0.0M;
                    var progressStep = 0;
                    // Integer percent per check. With 3 checks each step adds 33, so the bar ends
                    // at 99 rather than 100.
                    var progressdetails = 100 / inputCheckList.Count();
                    foreach (var inputCheck in inputCheckList)
                    {
                        m_totalChecksValuesSum += inputCheck.Amount;
                        sumOfCheckNumbers += inputCheck.CheckNumber;
                        string convertedCheckAmount = DepositProcessor.convertAmountToString(inputCheck.Amount);
                        // The amount is padded to 12 characters here because the D10 in the record
                        // format has no effect on a string argument, so the padded string is
                        // written as is.
                        convertedCheckAmount = convertedCheckAmount.PadLeft(12, '0');
                        // Per-check record: B, ten zeros, the 12-character amount, check number
                        // (10), 00, bank (2), branch (3), operation code (2), account (10), check
                        // date yyyyMMdd, then 12 zeros.
                        string checkStr = String.Format("B{0:D10}{1:D10}{2:D10}00{3:D2}{4:D3}{5:D2}{6:D10}{7:yyyyMMdd}{8:D12}",
                            bankAccountNumber, convertedCheckAmount, inputCheck.CheckNumber, inputCheck.BankNumber, inputCheck.BranchNumber,
                            inputCheck.OperationCode, inputCheck.AccountNumber, inputCheck.Date, bankAccountNumber);
                        checkCounter++;
                        innerStringList.Add(checkStr);
                        innerStringCounter++;
                        // Shared image name core. Example: bank 9, branch 1, account 12345 and
                        // check 77 give 0900100000123450000000077, which then takes F2.jpg,
                        // R2.jpg, F1.tif or R1.tif for the front or rear images.
                        string outZipItemCoreName = String.Format("{0:D2}{1:D3}{2:D10}{3:D10}", inputCheck.BankNumber,
                            inputCheck.BranchNumber, inputCheck.AccountNumber, inputCheck.CheckNumber);

                        string outZipItemNameFrontJpeg = String.Format("{0}F2.jpg", outZipItemCoreName);
                        // Copying overwrites, so checks with identical bank, branch, account and
                        // number reuse one set of image files.
                        File.Copy(inputCheck.m_fetcher.JpegFront.FullPath,outZipItemNameFrontJpeg,true);
                        currentZip.AddFile(outZipItemNameFrontJpeg);

                        string outZipItemNameRearJpeg = String.Format("{0}R2.jpg", outZipItemCoreName);
                        File.Copy(inputCheck.m_fetcher.JpegRear.FullPath, outZipItemNameRearJpeg,true);
                        currentZip.AddFile(outZipItemNameRearJpeg);

                        string outZipItemNameFrontTiff = String.Format("{0}F1.tif", outZipItemCoreName);
                        File.Copy(inputCheck.m_fetcher.TiffFront.FullPath, outZipItemNameFrontTiff,true);
                        currentZip.AddFile(outZipItemNameFrontTiff);

                        string outZipItemNameRearTiff = String.Format("{0}R1.tif", outZipItemCoreName);
                        File.Copy(inputCheck.m_fetcher.TiffRear.FullPath, outZipItemNameRearTiff,true);
                        currentZip.AddFile(outZipItemNameRearTiff);
                        progressStep += progressdetails;
                        DepositProcessor.updateProgressBar(progressStep);
                    }
                    ZalleRoAPI.s_logger.Debug("PostBankDepositGenerator. Gonna save zip file " + zipFileName);
                    // The ZIP reads the temp copies when saved, so it has to be saved before the
                    // temp directory is deleted below.
                    currentZip.Save(zipFileName);
                    currentZip.Dispose();

                    // Restoring the directory and clearing the two names here keeps the catch from
                    // repeating these steps.
                    Directory.SetCurrentDirectory(oldCurrentDir);
                    currentDir = "";
                    DeleteDirectory(tempZipSubdirName);
                    tempZipSubdirName = "";
                    // The buffered B records are written after the header and only once the ZIP is
                    // saved.
                    foreach (var item in innerStringList)
                    {
                        depositStreamWriter.WriteLine(item);
                    }
                    string convertedChecksAmount = DepositProcessor.convertAmountToString(m_totalChecksValuesSum);
                    convertedChecksAmount = convertedChecksAmount.PadLeft(17, '0');

                    // Trailer: Z, ten zeros, total amount padded to 17, sum of check numbers (14
                    // digits), count of B records (5), then 25 zeros. Example: checks numbered 100
                    // and 250 give 00000000000000350 as the sum field.
                    string inZipFileTailerStr = String.Format("Z{0:D10}{1}{2:D14}{3:D5}{4:D25}",
                        bankAccountNumber, convertedChecksAmount, sumOfCheckNumbers, innerStringCounter, bankAccountNumber);
                    depositStreamWriter.WriteLine(inZipFileTailerStr);

                    depositStreamWriter.Close();

                    // The notification file is created only after the deposit file has been
                    // closed.
                    createNotificationFile(new FileInfo(m_outputFileName));
                }
            }
            catch (Exception ex)
            {
                // On any exception, the working directory and temp directory are restored if still
                // pending, a message naming the output directory is shown, and false is returned;
                // files already written to the output directory are left in place.
                ZalleRoAPI.s_logger.Error("PostBankDepositGenerator: Exception caught during opening working dir info: " + ex.Message);
                if (!String.IsNullOrEmpty(currentDir))
                {
                    Directory.SetCurrentDirectory(currentDir);
                    currentDir = "";
                }
                if (!String.IsNullOrEmpty(tempZipSubdirName) && Directory.Exists(tempZipSubdirName))
                {
                    DeleteDirectory(tempZipSubdirName);
                }

                MessageBox.Show(currentOutputDirName + " לא ניתן לשמור את הקבצים בתיקיית היעד");
                return false;
            }

            return true;
        }


    }
}
