/*
 * Builds a Leumi deposit from a list of checks. The deposit is a fixed-width text file with one
 * header line, one record per check and a footer with totals, plus a ZIP holding four images per
 * check: front and rear JPEG, and front and rear TIFF. writeDepositFile first picks a file name
 * that no file in the output folder uses yet. It then copies the images into a temporary working
 * directory, which it makes the current directory, and saves the ZIP. Next it restores the
 * directory, removes the temporary one, and only then writes the buffered records and the footer.
 * Any exception is logged, the working directory and temp folder are restored, a message box is
 * shown and false is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Ionic.Zip;

namespace ZalleRo
{
    class LeumiDepositGenerator : DepositGenerator
    {
        /// <summary>
        /// Six-digit HHmmss time chosen together with the file name in writeDepositFile; it is
        /// returned as the deposit id and prefixes every header, record and footer line.
        /// </summary>
        private string m_timeString = "";

        public LeumiDepositGenerator(String inputFileName, String inputDirName, OutputExtraProperties extraProperties, List<InputCheckData> inputCheckDataList, AcceptorAccountData acceptorAccountData) :
            base(inputFileName, inputDirName, extraProperties, inputCheckDataList, acceptorAccountData, "בנק לאומי")
        {
        }

        protected override String getDepositId()
        {
            return m_timeString;
        }

        protected override Boolean writeDepositFile(List<InputCheckData> inputCheckList)
        {
            String outputPath = "";
            String zipTempDir = "";
            String currentPath = "";
            try
            {
                outputPath = configureOutputDirectory(m_acceptorAccountData.OutputPath);
                if (outputPath == null)
                    return false;

                DateTime datetime = m_extraProperties.Date;
                String unique3FirstDigits, ddmmyy3LastDigits;
                Boolean exists;
                // Starts from the deposit date and moves forward one second while any file in the
                // output folder contains the candidate stamp. For example, 05/03 14:30:15.123
                // gives 0503143015123 and GVEA0503143015123.BLL (MICR for cash); if that is taken,
                // 0503143016123 is tried next. The test matches by substring, so any file
                // containing the stamp counts as taken.
                do
                {
                    unique3FirstDigits = datetime.ToString("ddMMHHmmssfff", CultureInfo.InvariantCulture);
                    ddmmyy3LastDigits = datetime.Date.ToString("ddMMyy", CultureInfo.InvariantCulture);
                    m_timeString = datetime.ToString("HHmmss", CultureInfo.InvariantCulture);
                    OutputFileNameForFeedback = String.Format("{0}{1}", m_extraProperties.Cash ? "MICR" : "GVEA", unique3FirstDigits);
                    m_outputFileName = String.Format("{0}\\{1}{2}.BLL", outputPath, m_extraProperties.Cash ? "MICR" : "GVEA", unique3FirstDigits);
                    FileInfo outPutFileInfo = new FileInfo(m_outputFileName);
                    exists = Directory.GetFiles(outputPath, "*" + unique3FirstDigits + "*").Any();
                    datetime = datetime.AddSeconds(1);
                } while (exists);
                // The ZIP name is the full .BLL path with .ZIP appended, e.g.
                // GVEA0503143015123.BLL.ZIP.
                m_zipFileName = m_outputFileName + ".ZIP";

                using (var zip = new ZipFile())
                {
                    zipTempDir = getZipTempDir();
                    if (!Directory.Exists(zipTempDir))
                    {
                        Directory.CreateDirectory(zipTempDir);
                    }
                    string saveCurrentDirName = Directory.GetCurrentDirectory();
                    currentPath = saveCurrentDirName;
                    // The image copies below use bare file names, so they land in the temp
                    // directory; currentPath keeps the original directory so the catch block can
                    // restore it.
                    Directory.SetCurrentDirectory(zipTempDir);

                    using (StreamWriter outputFile = new StreamWriter(m_outputFileName))
                    {
                        m_acceptorAccountData.AccountNumber = m_acceptorAccountData.AccountNumber % 100000000; //check if longer than 8 digits and takes last 8 digits
                        // Header: A0, HHmmss, bank (2 digits), branch (3), account type (3),
                        // account (8), date and N. The date is already formatted text, so the
                        // ddMMyy specifier on that string argument has no effect.
                        String headerToFile = String.Format("A0{0}{1:D2}{2:D3}{3:D3}{4:D8}{5:ddMMyy}N", m_timeString, m_acceptorAccountData.BankNumber, m_acceptorAccountData.BranchNumber, m_acceptorAccountData.AccountType,
                            m_acceptorAccountData.AccountNumber, /* displayed date */ ddmmyy3LastDigits); //Bank Number, Branch Number, Account Type, Account Number

                        outputFile.WriteLine(headerToFile);
                        // Records are buffered so that they are written only after the ZIP has
                        // been saved, while the header goes out first.
                        List<string> lineList = new List<string>();
                        long accountsAndChecksNumbers = 0;
                        int lastDepositNumber = 0;
                        int accountNumberIterator = 0;
                        int iterator = 0;
                        m_totalChecksValuesSum = 0;
                        int progress = 0;
                        // Integer division: 3 checks give 33 per check (99 at the end), and more
                        // than 100 checks give 0, so the bar stays still. An empty list throws
                        // DivideByZeroException here, which the catch turns into a false result.
                        int progressIncrement = 100 / inputCheckList.Count();
                        foreach (InputCheckData currentCheckData in inputCheckList)
                        {
                            m_totalChecksValuesSum += currentCheckData.Amount;
                            int ddmmyy = 0;
                            if (m_extraProperties.Cash)
                            {
                                // For cash, the footer control total sums account and check
                                // numbers; for checks it sums each check date read as the number
                                // ddMMyy.
                                accountsAndChecksNumbers += currentCheckData.AccountNumber + currentCheckData.CheckNumber;
                                // lastDepositNumber is still 0 on the first check, so the account
                                // id starts at 1. With groups of 255, checks 1 to 255 use id 1 and
                                // check 256 uses id 2.
                                if (lastDepositNumber % 255 == 0)
                                {
                                    accountNumberIterator++;
                                }
                            }
                            else
                            {
                                // A date of 05/03/24 formats as "050324" and parses to 50324; the
                                // D6 field in the record restores the leading zero. Cash records
                                // keep 0, written as 000000.
                                ddmmyy = Convert.ToInt32(String.Format("{0:ddMMyy}", currentCheckData.Date));
                                accountsAndChecksNumbers += ddmmyy;
                                // Same grouping as for cash, but 15 checks per account id for
                                // non-cash deposits.
                                if (lastDepositNumber % 15 == 0)
                                {
                                    accountNumberIterator++;
                                }
                            }
                            String amount = DepositProcessor.convertAmountToString(currentCheckData.Amount).PadLeft(12, '0');
                            // Record: D0, time, 01, account id (2), 5, 12-digit amount, check
                            // number (10), seven zeros, presence flag 1 or 0, bank (2), branch
                            // (8), operation code (2), account (10), date (6), nine zeros.
                            String recordLine = String.Format("D0{0}01{1:D2}5{2}{3:D10}0000000{4}{5:D2}{6:D8}{7:D2}{8:D10}{9:D6}000000000",
                                m_timeString
                                , accountNumberIterator //Account id, changes every 255 checks for cash and every 15 for checks
                                , amount //Amount padded to 12 characters
                                , currentCheckData.CheckNumber
                                , m_extraProperties.PresenceRequired ? 1 : 0
                                , currentCheckData.BankNumber
                                , currentCheckData.BranchNumber
                                , currentCheckData.OperationCode
                                , currentCheckData.AccountNumber
                                , ddmmyy);

                            lastDepositNumber++;
                            lineList.Add(recordLine);

                            iterator++;
                            // The image base name is bank (2), branch (3), account (10) and check
                            // (10) digits. The suffixes F2.jpg and R2.jpg mark the front and rear
                            // JPEG, and F1.tif and R1.tif the front and rear TIFF. Copies
                            // overwrite any file of the same name left in the temp directory.
                            string imageName = string.Format("{0:D2}{1:D3}{2:D10}{3:D10}", currentCheckData.BankNumber, currentCheckData.BranchNumber, currentCheckData.AccountNumber, currentCheckData.CheckNumber);
                            string checkImageNameF2 = String.Format("{0}F2.jpg", imageName);
                            File.Copy(currentCheckData.m_fetcher.JpegFront.FullPath, checkImageNameF2, true);
                            zip.AddFile(checkImageNameF2);

                            string checkImageNameR2 = String.Format("{0}R2.jpg", imageName);
                            File.Copy(currentCheckData.m_fetcher.JpegRear.FullPath, checkImageNameR2, true);
                            zip.AddFile(checkImageNameR2);

                            string checkImageNameF1 = String.Format("{0}F1.tif", imageName);
                            File.Copy(currentCheckData.m_fetcher.TiffFront.FullPath, checkImageNameF1, true);
                            zip.AddFile(checkImageNameF1);

                            string checkImageNameR1 = String.Format("{0}R1.tif", imageName);
                            File.Copy(currentCheckData.m_fetcher.TiffRear.FullPath, checkImageNameR1, true);
                            zip.AddFile(checkImageNameR1);
                            progress += progressIncrement;
                            DepositProcessor.updateProgressBar(progress);
                        }
                        ZalleRoAPI.s_logger.Debug("LeumiDepositGenerator. Gonna save zip file " + m_zipFileName);
                        // Clearing currentPath and zipTempDir after the restore and delete keeps
                        // the catch block from repeating those steps.
                        zip.Save(m_zipFileName);
                        zip.Dispose();
                        Directory.SetCurrentDirectory(saveCurrentDirName);
                        currentPath = "";
                        DeleteDirectory(zipTempDir);
                        zipTempDir = "";

                        foreach (String line in lineList)
                        {
                            outputFile.WriteLine(line);
                        }
                        // Footer: E0, time, total amount padded to 17 characters, control total
                        // (14 digits), check count (5).
                        String checksSum = DepositProcessor.convertAmountToString(m_totalChecksValuesSum);
                        checksSum = checksSum.PadLeft(17, '0');
                        String footerToFile = String.Format("E0{0}{1}{2:D14}{3:D5}", m_timeString, checksSum, accountsAndChecksNumbers, iterator);
                        outputFile.WriteLine(footerToFile);
                        outputFile.Close();

                        // The notification is created only once the deposit file is complete and
                        // closed.
                        createNotificationFile(new FileInfo(m_outputFileName));
                    }
                }
            }
            catch (Exception exc)
            {
                ZalleRoAPI.s_logger.Error("LeumiDepositGenerator: Exception caught during opening working dir info: " + exc.Message);
                // Restores the current directory only if the try had changed it and not yet put it
                // back.
                if (!String.IsNullOrEmpty(currentPath))
                {
                    Directory.SetCurrentDirectory(currentPath);
                    currentPath = "";
                }
                if (!String.IsNullOrEmpty(zipTempDir) && Directory.Exists(zipTempDir))
                {
                    DepositGenerator.DeleteDirectory(zipTempDir);
                }
                MessageBox.Show(outputPath + " לא ניתן לשמור את הקבצים בתיקיית היעד");
                return false;
            }
            return true;
        }
    }
}
