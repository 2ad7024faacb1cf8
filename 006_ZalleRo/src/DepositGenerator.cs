/*
 * Builds Mizrahi deposit packages. Each generator first picks an unused, timestamped file name in
 * the account's output directory. It then switches the working directory to a temporary folder and
 * copies each check's four images there, naming them from the check's bank, branch, account and
 * check numbers. Next it writes a fixed-width text file of deposit records and zips the images and
 * the text file into the output directory. The regular generator writes a header line with totals
 * followed by one line per check, while the Gemel generator writes two lines per check and no
 * header. On any exception both restore the working directory, delete the temp folder, show a
 * message box and return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Globalization;
using System.Windows.Forms;
using System.Diagnostics;
using FreeImageAPI;
using Ionic.Zip;

namespace ZalleRo
{
    /// <summary>
    /// Regular deposit generator: one header record that carries the totals and a per-run id,
    /// followed by one record per check.
    /// </summary>
    class MizrahiDepositGenerator : DepositGenerator
    {
        public MizrahiDepositGenerator(string inputFileName, string inputDirName, OutputExtraProperties extraProperties,
        List<InputCheckData> inputCheckDataList, AcceptorAccountData acceptorAccountData) :
        base(inputFileName, inputDirName, extraProperties, inputCheckDataList, acceptorAccountData, "בנק מזרחי")
        {
        }

        /// <summary>
        /// Returns the id built from the time of day inside writeDepositFile; it stays null until
        /// that method has run.
        /// </summary>
        protected override string getDepositId()
        {
            return m_uniqueId;
        }

        /// <summary>
        /// Returns true once the zip and the notification file are created, and false if the output
        /// directory is not usable or any step threw. The locals are declared outside the try so
        /// the catch block can undo the directory change and remove the temp folder.
        /// </summary>
        protected override bool writeDepositFile(List<InputCheckData> inputCheckList)
        {
            string outputDir = "";
            string zipTempDir = "";
            string currDir = "";
            try
            {
                // A null result means there is no usable output directory; nothing has been
                // created yet, so returning false needs no cleanup.
                outputDir = configureOutputDirectory(m_acceptorAccountData.OutputPath);
                if (outputDir == null)
                {
                    return false;
                }

                DateTime clock = m_extraProperties.Date;
                string depositTag = null;
                bool depositExists = false;
                string fileExtension;
                int bankTransactionType;

                // Cash deposits get M20 or L20 depending on whether presence is required, and
                // non-cash deposits get D20; the transaction type chosen with the extension
                // prefixes every record line.
                if (m_extraProperties.Cash == true)
                {
                    if (m_extraProperties.PresenceRequired == true)
                    {
                        fileExtension = "M20";
                        bankTransactionType = 999;
                    }
                    else
                    {
                        fileExtension = "L20";
                        bankTransactionType = 989;
                    }
                }
                else
                {
                    fileExtension = "D20";
                    bankTransactionType = 818;
                }

                // Starts from the deposit date and moves forward one second per try until the tag
                // is unused, so two deposits with the same date get tags one second apart.
                do
                {
                    depositTag = clock.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
                    m_outputFileName = String.Format("{0:D8}##{1}##.{2}", m_acceptorAccountData.AccountNumber, depositTag, fileExtension);
                    FileInfo fileInfo = new FileInfo(m_outputFileName);

                    // Any file in the output directory whose name contains the tag counts as a
                    // collision, whatever its account or extension.
                    depositExists = Directory.GetFiles(outputDir, "*" + depositTag + "*").Any();

                    clock = clock.AddSeconds(1);
                }
                while (depositExists == true);


                // D8 left-pads the account number to eight digits, so 12345 becomes 00012345. The
                // feedback name is the bare zip name, and m_zipFileName is its full path in
                // outputDir.
                OutputFileNameForFeedback = String.Format("{0:D8}##{1}##.{2}.zip", m_acceptorAccountData.AccountNumber, depositTag, fileExtension);
                m_zipFileName = String.Format("{0}\\{1:D8}##{2}##.{3}.zip", outputDir, m_acceptorAccountData.AccountNumber, depositTag, fileExtension);

                ZipFile zip = new ZipFile();

                //----------------------------------------
                //4. Calculate all relevant info for the deposit:
                //  Total amount of checks, total number of checks, etc.
                zipTempDir = getZipTempDir();
                // Working inside the temp folder lets the image copies and the text file be
                // created and zipped under bare names. The previous directory is kept in currDir
                // so the catch block can return to it.
                if (!Directory.Exists(zipTempDir))
                {
                    Directory.CreateDirectory(zipTempDir);
                }

                string cur = Directory.GetCurrentDirectory();
                currDir = cur;

                Directory.SetCurrentDirectory(zipTempDir);

                // Created in the temp folder, because the current directory was just changed.
                using (StreamWriter file = new StreamWriter(m_outputFileName))
                {
                    // Records are buffered because the header must come first but needs the amount
                    // total and the date sum, which are known only after the loop.
                    List<string> allRecords = new List<string>();
                    long totalDepositDateSummary = 0;
                    m_totalChecksValuesSum = 0.0m;
                    int progBarIndexCounter = 0;
                    // The step is integer division: 3 checks give 33 per check and end at 99, and
                    // more than 100 checks give 0. An empty list throws DivideByZeroException
                    // here, which the catch turns into a false result.
                    int progBarStep = 100 / inputCheckList.Count();
                    foreach (InputCheckData currCheck in inputCheckList)
                    {
                        m_totalChecksValuesSum += (currCheck.Amount);
                        // Formatting the date as ddMMyy and parsing it to an int drops a leading
                        // zero of the day; the D6 field in the record restores it. The same ints
                        // are summed for the header.
                        int checkdIntDate = Convert.ToInt32(String.Format("{0:ddMMyy}", currCheck.Date));
                        totalDepositDateSummary += checkdIntDate;
                        string curCheckVal = DepositProcessor.convertAmountToString(currCheck.Amount);
                        // The amount string is left-padded with zeros to 13 characters; its digits
                        // come from convertAmountToString.
                        curCheckVal = curCheckVal.PadLeft(13, '0');
                        // Manual input is coded 2, otherwise 0, and is written into a nine-digit
                        // field, for example 000000002.
                        int manualInput = (currCheck.isCheckManualInput()) ? 2 : 0;
                        int foreinCurrency = 0;
                        //3.Write transactions to deposit .txt file and files to .zip
                        //Wirte a transactions to string in format
                        string tranRecord = String.Format("{0}2999{1}{2:D6}{3:D10}{4:D2}{5:D3}{6:D10}{7}0{8:D9}{9}", bankTransactionType, curCheckVal, checkdIntDate,
                        currCheck.CheckNumber, currCheck.BankNumber, currCheck.BranchNumber, currCheck.AccountNumber, currCheck.OperationCode, manualInput, foreinCurrency);

                        // Record layout: transaction type, 2999, amount(13), date(6), check
                        // number(10), bank(2), branch(3), account(10), operation code, 0, manual
                        // flag(9), currency flag.
                        allRecords.Add(tranRecord);

                        // One bank-branch-account-check key names all four images: F or R for
                        // front or rear, and 2 or 1 for JPEG or TIFF. The true flag lets a copy
                        // replace a file of the same name already in the temp folder.
                        string currSuffix = String.Format("{0:D2}{1:D3}{2:D10}{3:D10}", currCheck.BankNumber, currCheck.BranchNumber, currCheck.AccountNumber, currCheck.CheckNumber);
                        string JpegFrontFileName = String.Format("{0}F2.jpg", currSuffix);
                        File.Copy(currCheck.m_fetcher.JpegFront.FullPath, JpegFrontFileName, true);
                        zip.AddFile(JpegFrontFileName);
                        string JpegRearFileName = String.Format("{0}R2.jpg", currSuffix);
                        File.Copy(currCheck.m_fetcher.JpegRear.FullPath, JpegRearFileName, true);
                        zip.AddFile(JpegRearFileName);
                        string TiffFrontFileName = String.Format("{0}F1.tif", currSuffix);
                        File.Copy(currCheck.m_fetcher.TiffFront.FullPath, TiffFrontFileName, true);
                        zip.AddFile(TiffFrontFileName);
                        string TiffRearFileName = String.Format("{0}R1.tif", currSuffix);
                        File.Copy(currCheck.m_fetcher.TiffRear.FullPath, TiffRearFileName, true);
                        zip.AddFile(TiffRearFileName);
                        progBarIndexCounter += progBarStep;
                        DepositProcessor.updateProgressBar(progBarIndexCounter);
                    }
                    DateTime now = DateTime.Now;
                    TimeSpan CurrTime = new TimeSpan(now.Hour, now.Minute, now.Second);
                    // Seconds since midnight of the current time, left-padded to five digits:
                    // 00:10:00 gives 600, written as 00600, while the largest value, 86399,
                    // already has five digits.
                    m_uniqueId = ((long)CurrTime.TotalSeconds).ToString().PadLeft(5, '0'); //5 digits

                    string uuuu = DepositProcessor.convertAmountToString(m_totalChecksValuesSum);
                    uuuu = uuuu.PadLeft(15, '0');
                    // Header layout: transaction type, 1999, acceptor branch(3), acceptor
                    // account(6), unique id(5), total amount(15), date sum(8).
                    string collectionInfo = String.Format("{0}1999{1:D3}{2:D6}{3}{4}{5:D8}", bankTransactionType, m_acceptorAccountData.BranchNumber, m_acceptorAccountData.AccountNumber, m_uniqueId, uuuu, totalDepositDateSummary);
                    file.WriteLine(collectionInfo);
                    foreach (string record in allRecords)
                    {
                        file.WriteLine(record);
                    }
                }

                ZalleRoAPI.s_logger.Debug("MizrahiDepositGenerator. Gonna add a file to zip: " + m_outputFileName);
                // The text file is added after the using block has closed its writer.
                zip.AddFile(m_outputFileName);

                ZalleRoAPI.s_logger.Debug("MizrahiDepositGenerator. Gonna save zip: " + m_zipFileName);
                zip.Save(m_zipFileName);
                zip.Dispose();

                // The original working directory is restored before the notification step runs.
                Directory.SetCurrentDirectory(cur);

                //if everything is OK so far, create the notification file
                createNotificationFile(new FileInfo(m_zipFileName));

                // Clearing currDir and zipTempDir marks the cleanup as done, so the catch block
                // does not repeat it if deleting the temp folder throws.
                currDir = "";
                DeleteDirectory(zipTempDir);
                zipTempDir = "";
            }
            catch (Exception exc)
            {
                ZalleRoAPI.s_logger.Error("MizrahiDepositGenerator: Exception caught during opening working dir info: " + exc.Message);
                // Empty means the directory was never changed or was already restored.
                if (!String.IsNullOrEmpty(currDir))
                {
                    Directory.SetCurrentDirectory(currDir);
                    currDir = "";
                }

                if (!String.IsNullOrEmpty(zipTempDir) && Directory.Exists(zipTempDir))
                {
                    DeleteDirectory(zipTempDir);
                }
                MessageBox.Show(outputDir + " לא ניתן לשמור את הקבצים בתיקיית היעד");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Set by writeDepositFile and read by getDepositId.
        /// </summary>
        private string m_uniqueId;
    }

    /// <summary>
    /// Gemel fund deposit generator: two records per check and no header, with ten-digit account
    /// numbers in the file names.
    /// </summary>
    class MizrahiGemelDepositGenerator : DepositGenerator
    {
        public MizrahiGemelDepositGenerator(string inputFileName, string inputDirName, OutputExtraProperties extraProperties,
    List<InputCheckData> inputCheckDataList, AcceptorAccountData acceptorAccountData) :
            base(inputFileName, inputDirName, extraProperties, inputCheckDataList, acceptorAccountData, "קופת גמל - מזרחי")
        {
        }

        protected override bool writeDepositFile(List<InputCheckData> inputCheckList)
        {
            string outputDir = "";
            string zipTempDir = "";
            string currDir = "";
            try
            {
                outputDir = configureOutputDirectory(m_acceptorAccountData.OutputPath);
                if (outputDir == null)
                {
                    return false;
                }

                DateTime clock = m_extraProperties.Date;
                string depositTag = null;
                bool depositExists = false;
                string fileExtension;

                // Here only the extension depends on Cash and PresenceRequired; the record type is
                // chosen per check below.
                if (m_extraProperties.Cash == true)
                {
                    if (m_extraProperties.PresenceRequired == true)
                    {
                        fileExtension = "M20";
                    }
                    else
                    {
                        fileExtension = "L20";
                    }
                }
                else
                {
                    fileExtension = "D20";
                }

                // Unlike the regular generator, only a zip with exactly this name counts as a
                // collision; the clock still moves forward one second per try.
                do
                {
                    depositTag = clock.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
                    // D10 pads the account number to ten digits, so 12345 becomes 0000012345.
                    m_outputFileName = String.Format("{0:D10}##{1}##.{2}", m_acceptorAccountData.AccountNumber, depositTag, fileExtension);
                    // The zip that this name would produce is checked in outputDir.
                    depositExists = File.Exists(String.Format("{0}\\{1}.zip", outputDir, m_outputFileName));

                    clock = clock.AddSeconds(1);
                }
                while (depositExists == true);


                OutputFileNameForFeedback = String.Format("{0:D10}##{1}##.{2}.zip", m_acceptorAccountData.AccountNumber, depositTag, fileExtension);
                m_zipFileName = String.Format("{0}\\{1:D10}##{2}##.{3}.zip", outputDir, m_acceptorAccountData.AccountNumber, depositTag, fileExtension);

                ZipFile zip = new ZipFile();

                //----------------------------------------
                //4. Calculate all relevant info for the deposit:
                //  Total amount of checks, total number of checks, etc.
                zipTempDir = getZipTempDir();
                if (!Directory.Exists(zipTempDir))
                {
                    Directory.CreateDirectory(zipTempDir);
                }

                string cur = Directory.GetCurrentDirectory();
                currDir = cur;

                Directory.SetCurrentDirectory(zipTempDir);

                using (StreamWriter file = new StreamWriter(m_outputFileName))
                {
                    List<string> allRecords = new List<string>();
                    long totalDepositDateSummary = 0;
                    m_totalChecksValuesSum = 0.0m;
                    int progBarIndexCounter = 0;
                    // Same integer step as the regular generator; an empty list throws here and
                    // ends in the catch block.
                    int progBarStep = 100 / inputCheckList.Count();
                    foreach (InputCheckData currCheck in inputCheckList)
                    {
                        m_totalChecksValuesSum += currCheck.Amount;
                        string curCheckVal = DepositProcessor.convertAmountToString(currCheck.Amount);
                        int checkdIntDate = Convert.ToInt32(String.Format("{0:ddMMyy}", currCheck.Date));
                        int foreinCurrency = 0;
                        string depositType = null;
                        // Cash deposits take each check's own DepositType, and non-cash deposits
                        // use 818.
                        if (m_extraProperties.Cash == true)
                        {
                            depositType = currCheck.DepositType;
                        }
                        else
                        {
                            depositType = "818";// fixed value, used for REgular (D) files
                        }

                        // Fund line layout: deposit type, 1000, Gemel branch(3), Gemel account(6),
                        // fund number(5), amount(15), today's date as yyyyMMdd. PadLeft only adds
                        // zeros and never shortens a longer value.
                        string cl = String.Format("{0}1000{1}{2}{3}{4}{5}", depositType, currCheck.GemelBranchNo.PadLeft(3,'0'), currCheck.GemelAccountNo.PadLeft(6, '0'), currCheck.FundNumber.PadLeft(5, '0'), curCheckVal.PadLeft(15, '0'), System.DateTime.Now.ToString("yyyyMMdd"));
                        allRecords.Add(cl);

                        // Check line in the regular generator's layout, with 2000 in place of
                        // 2999, the manual flag fixed at 0 and a trailing 1.
                        string tranRecord2 = String.Format("{0}2000{1}{2:D6}{3:D10}{4:D2}{5:D3}{6:D10}{7}0{8:D9}{9}1", depositType, curCheckVal.PadLeft(13,'0'), checkdIntDate,
                        currCheck.CheckNumber, currCheck.BankNumber, currCheck.BranchNumber, currCheck.AccountNumber, currCheck.OperationCode, 0, foreinCurrency);
                        allRecords.Add(tranRecord2);

                        string currSuffix = String.Format("{0:D2}{1:D3}{2:D10}{3:D10}", currCheck.BankNumber, currCheck.BranchNumber, currCheck.AccountNumber, currCheck.CheckNumber);
                        string JpegFrontFileName = String.Format("{0}F2.jpg", currSuffix);
                        File.Copy(currCheck.m_fetcher.JpegFront.FullPath, JpegFrontFileName, true);
                        zip.AddFile(JpegFrontFileName);
                        string JpegRearFileName = String.Format("{0}R2.jpg", currSuffix);
                        File.Copy(currCheck.m_fetcher.JpegRear.FullPath, JpegRearFileName, true);
                        zip.AddFile(JpegRearFileName);
                        string TiffFrontFileName = String.Format("{0}F1.tif", currSuffix);
                        File.Copy(currCheck.m_fetcher.TiffFront.FullPath, TiffFrontFileName, true);
                        zip.AddFile(TiffFrontFileName);
                        string TiffRearFileName = String.Format("{0}R1.tif", currSuffix);
                        File.Copy(currCheck.m_fetcher.TiffRear.FullPath, TiffRearFileName, true);
                        zip.AddFile(TiffRearFileName);
                        progBarIndexCounter += progBarStep;
                        DepositProcessor.updateProgressBar(progBarIndexCounter);
                    }

                    // Lines are written in input order, with each fund line directly before its
                    // check line.
                    foreach (string record in allRecords)
                    {
                        file.WriteLine(record);
                    }
                }

                ZalleRoAPI.s_logger.Debug("MizrahiGemelDepositGenerator. Gonna add a file to zip: " + m_outputFileName);
                zip.AddFile(m_outputFileName);
                ZalleRoAPI.s_logger.Debug("MizrahiGemelDepositGenerator. Gonna save zip: " + m_zipFileName);
                zip.Save(m_zipFileName);
                zip.Dispose();

                // FileInfo resolves the bare text-file name against the temp folder, because the
                // working directory is restored only on the next line.
                createNotificationFile(new FileInfo(m_outputFileName));

                Directory.SetCurrentDirectory(cur);

                currDir = "";
                DeleteDirectory(zipTempDir);
                zipTempDir = "";
            }
            catch (Exception exc)
            {
                ZalleRoAPI.s_logger.Error("MizrahiGemelDepositGenerator: Exception caught during opening working dir info: " + exc.Message);
                if (!String.IsNullOrEmpty(currDir))
                {
                    Directory.SetCurrentDirectory(currDir);
                    currDir = "";
                }

                if (!String.IsNullOrEmpty(zipTempDir) && Directory.Exists(zipTempDir))
                {
                    DeleteDirectory(zipTempDir);
                }
                MessageBox.Show(outputDir + " לא ניתן לשמור את הקבצים בתיקיית היעד");
                return false;
            }
            return true;
        }
    }

}
