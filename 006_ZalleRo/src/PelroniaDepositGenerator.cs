/*
 * Builds the Pelronia deposit package: a fixed-width .DAT file with a header line, one line per
 * check and a trailer line, plus one signed cabinet of check images per check, all zipped into the
 * acceptor's output directory. writeDepositFile switches the process current directory to a
 * temporary zip directory, so the .DAT and cabinet files, which are named without paths, are
 * created there. processImagesForZip relies on that, and adds each check's cabinet to the shared
 * ZipFile before the .DAT file is added and the zip is saved. The deposit id chosen while naming
 * the files is written into every record and returned by getDepositId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using Ionic.Zip;
using System.Globalization;
using NLog;
using Microsoft.Deployment.Compression;
using CSCreateCabinet;

namespace ZalleRo
{
    class PelroniaDepositGenerator : DepositGenerator
    {
        /// <summary>
        /// Stays empty until writeDepositFile picks a file name, then holds the deposit time as
        /// HHmmssf, which is seven characters.
        /// </summary>
        private string m_idString = "";

        public PelroniaDepositGenerator(string inputFileName, string inputDirName, 
            OutputExtraProperties extraProperties, List<InputCheckData> inputCheckDataList, 
            AcceptorAccountData acceptorAccountData)
            : base(inputFileName, inputDirName, 
            extraProperties, inputCheckDataList, 
            acceptorAccountData, "בנק הבינלאומי הראשון")
        {
        }
        protected override string getDepositId()
        {
            return m_idString;
        }

        protected override bool writeDepositFile(List<InputCheckData> inputCheckList)
        {
            string dirName = "";
            string zipTempDir = "";
            string currentDir = "";

            try
            {
                // A null result ends generation with false before any file or directory is
                // touched.
                dirName = configureOutputDirectory(m_acceptorAccountData.OutputPath);
                if (dirName == null)
                    return false;

                if (m_extraProperties.certificates == null)
                {
                    ZalleRoAPI.s_logger.Error("DiscontDepositGenerator: m_extraProperties.certificates is null. bailing out");
                    return false;

                }
                Certificate cert = m_extraProperties.certificates.getCertificateByBank("Pelronia");

                if (cert == null)
                {
                    ZalleRoAPI.s_logger.Error("PelroniaDepositGenerator: Certificate is null. bailing out");
                    return false;

                }

                // The certificate path must be non-empty and must point to an existing file,
                // because every newly packed cabinet is signed with it later.
                if(string.IsNullOrEmpty(cert.CertificatePath) )
                {
                    ZalleRoAPI.s_logger.Error("got null or empty path for the sign certificate");
                    return false;
                }
                FileInfo certInfo = new FileInfo(cert.CertificatePath);
                if(!certInfo.Exists )
                {
                    ZalleRoAPI.s_logger.Error("wrong path to discount cert: " + cert.CertificatePath);
                    return false;
                }
                zipTempDir = getZipTempDir();
                FileInfo zipTempDirInfo = new FileInfo(zipTempDir);
                if (!zipTempDirInfo.Exists)
                {
                    Directory.CreateDirectory(zipTempDir);
                }
                currentDir = Directory.GetCurrentDirectory();
                // From here on, bare names such as the .DAT file and each .cab resolve inside the
                // temporary directory; each exit path below restores currentDir.
                Directory.SetCurrentDirectory(zipTempDir);

                ZipFile imagesZip = new ZipFile();
                DateTime depositDate = m_extraProperties.Date;
                string itsDepositDate;
                string temp;
                string nowString;
                bool filesWithTheSameDateFound;
                string fileNameFullPath;
                // Picks the first second, starting at the deposit date, for which no file in the
                // output directory contains the yyyyMMdd_HHmmss stamp, adding one second on each
                // retry. The id, the name and the stamp all come from the same candidate time,
                // taken before the increment, so they match when the loop ends. For a deposit at
                // 14:30:05 with no clash, the id is 1430050 and a cash deposit is named
                // MZUMAN##<date>_143005##.
                do
                {
                    itsDepositDate = depositDate.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
                    temp = depositDate.Date.ToString("ddMMyyyy", CultureInfo.InvariantCulture);
                    nowString = depositDate.ToString("HHmmss", CultureInfo.InvariantCulture);

                    fileNameFullPath = string.Format("{0}##{1}##", (m_extraProperties.Cash ? "MZUMAN" : "HAMCHAOT"), itsDepositDate);
                    OutputFileNameForFeedback = fileNameFullPath;
                    m_outputFileName = fileNameFullPath + ".DAT";
                    filesWithTheSameDateFound = Directory.GetFiles(dirName, "*" + itsDepositDate + "*").Any();
                    m_idString = depositDate.ToString("HHmmssf", CultureInfo.InvariantCulture);
                    depositDate = depositDate.AddSeconds(1);
                } while (filesWithTheSameDateFound);

                m_zipFileName = dirName + System.IO.Path.DirectorySeparatorChar + fileNameFullPath + ".ZIP";

                using (StreamWriter outputFile = new StreamWriter(m_outputFileName))
                {
                    int counter = 0;
                    // Keeps only the last six digits so that the D6 header field stays six
                    // characters wide; for example, 12345678 becomes 345678. The change is made on
                    // the shared account data itself.
                    m_acceptorAccountData.AccountNumber %= 1000000;

                    // Header layout: 'A', deposit id, bank (2), branch (3), account type (3),
                    // '00', account (6), deposit day as ddMMyyyy, then 1 when presence is required
                    // and 2 otherwise, padded with spaces to 200.
                    string headerString = String.Format("A{0}{1:D2}{2:D3}{3:D3}00{4:D6}{5}{6}",
                                                m_idString,
                                                m_acceptorAccountData.BankNumber,
                                                m_acceptorAccountData.BranchNumber,
                                                m_acceptorAccountData.AccountType,
                                                m_acceptorAccountData.AccountNumber,
                                                temp,
                                                ((m_extraProperties.PresenceRequired) ? 1 : 2));

                    headerString = headerString.PadRight(200, ' ');
                    outputFile.WriteLine(headerString);
                    List<string> strings4output = new List<string>();
                    long sumOfDates = 0;
                    int checkNumber = 0;
                    m_totalChecksValuesSum = 0.0m;

                    int progressBarValue = 0;
                    // Integer share per check: with 3 checks each adds 33, so the bar ends at 99.
                    // An empty list makes this division throw, and the outer catch turns that into
                    // a false result.
                    int oneCheckProgress = (int)(100 / inputCheckList.Count());

                    foreach (InputCheckData inputData in inputCheckList)
                    {
                        m_totalChecksValuesSum += inputData.Amount;
                        // The check date is read as the number ddMMyyyy and summed into the
                        // trailer's control total, so a leading zero in the day simply drops out
                        // of each addend.
                        int sumValue = Convert.ToInt32(string.Format("{0:ddMMyyyy}", inputData.Date));
                        sumOfDates += sumValue;

                        string amountString = DepositProcessor.convertAmountToString(inputData.Amount);
                        amountString = amountString.PadLeft(9, '0');

                        // Operation code 2 marks a security deposit and 1 a regular one; for cash
                        // deposits the format argument below replaces it with 4.
                        int operationCode = m_extraProperties.isCheckSecurityDeposit ? 2 : 1;

                        // Check record: 'B', id, '00000', amount (9), check number (10), sequence
                        // (8), bank (2), branch (8), operation code (2), account (10), check date,
                        // sequence (10), '00', operation code, sequence (15), unpadded sequence,
                        // bank (2), branch (3), operation code (2), account (10), check number
                        // (10), '00'.
                        string checkString = String.Format("B{0}00000{1}{2:D10}{3:D8}{4:D2}{5:D8}{6:D2}{7:D10}{8}{9:D10}00{10}{11:D15}{12}{13:D2}{14:D3}{15:D2}{16:D10}{17:D10}00",
                                                    m_idString,
                                                    amountString,
                                                    inputData.CheckNumber,
                                                    checkNumber,
                                                    inputData.BankNumber,
                                                    inputData.BranchNumber,
                                                    inputData.OperationCode,
                                                    inputData.AccountNumber,
                                                    inputData.Date.ToString("ddMMyyyy"),
                                                    checkNumber,
                                                    (m_extraProperties.Cash) ? 4 : operationCode,//4 == מזומן
                                                    checkNumber,
                                                    checkNumber,
                                                    inputData.BankNumber,
                                                    inputData.BranchNumber,
                                                    inputData.OperationCode,
                                                    inputData.AccountNumber,
                                                    inputData.CheckNumber);

                        try
                        {
                            ZalleRoAPI.s_logger.Debug(" is input manual : " + inputData.isCheckManualInput());
                            if (inputData.isCheckManualInput())
                            {
                                // Index 80 assumes every earlier field is at its padded width:
                                // 1+7+5+9+10+8+2+8+2+10+8+10 = 80. That makes it the first
                                // character of the literal '00' after the second sequence field,
                                // and it becomes '1' for manually entered checks.
                                int  index = 80;
                                ZalleRoAPI.s_logger.Debug(" changing digit at position : " + index);

                                StringBuilder sb5 = new StringBuilder(checkString);
                                sb5[index] = '1';
                                checkString = sb5.ToString();
                            }
                        }
                        catch (Exception e)
                        {
                            // Cleanup happens here as well because the new exception lands in the
                            // outer catch. That catch restores the directory only while currentDir
                            // is still set, and deletes the temporary directory only if it still
                            // exists.
                            if (string.IsNullOrEmpty(currentDir) == false)
                            {
                                Directory.SetCurrentDirectory(currentDir);
                                currentDir = "";
                            }
                            if (string.IsNullOrEmpty(zipTempDir) == false && Directory.Exists(zipTempDir))
                            {
                                DeleteDirectory(zipTempDir);
                            }
                            ZalleRoAPI.s_logger.Debug("Exception occurred while changing digit. e : " + e);
                            throw new Exception("Exception occurred while changing digit.");
                        }

                        // Check lines are padded with zeros, unlike the header and trailer, and
                        // are written only after every check's cabinet has been added.
                        checkString = checkString.PadRight(200, '0');
                        strings4output.Add(checkString);
                        checkNumber++;

                        // Any image failure stops generation: the current directory is restored
                        // and false is returned, so no zip is saved.
                        if (!processImagesForZip(inputData, cert, imagesZip))
                        {
                            ZalleRoAPI.s_logger.Error("failed to add a cab file to zip. Canceling output file generation");
                            Directory.SetCurrentDirectory(currentDir);
                            return false;
                        }
                        
                        progressBarValue += oneCheckProgress;
                        DepositProcessor.updateProgressBar(progressBarValue);
                    }
                    foreach (string s in strings4output)
                    {
                        outputFile.WriteLine(s);
                    }
                    string resAmount = DepositProcessor.convertAmountToString(m_totalChecksValuesSum);
                    // The D14 specifier has no effect on a string argument, so this PadLeft is
                    // what makes the total 14 characters wide.
                    resAmount = resAmount.PadLeft(14, '0');
                    // Trailer layout: 'C', deposit id, total amount (14), sum of the ddMMyyyy
                    // check dates (14) and check count (5), padded with spaces to 200.
                    string fileEnd = String.Format("C{0}{1:D14}{2:D14}{3:D5}",
                                                        m_idString,
                                                        resAmount,
                                                        sumOfDates,
                                                        checkNumber);
                    fileEnd = fileEnd.PadRight(200, ' ');
                    outputFile.WriteLine(fileEnd);
                }
                ZalleRoAPI.s_logger.Info("PelroniaDepositGenerator. Gonna add file " + m_outputFileName + " to zip");
                // Added while the temporary directory is still current, because m_outputFileName
                // is a bare file name.
                imagesZip.AddFile(m_outputFileName);
                ZalleRoAPI.s_logger.Info("PelroniaDepositGenerator. Gonna save zip file " + m_zipFileName);
                imagesZip.Save(m_zipFileName);
                imagesZip.Dispose();
                Directory.SetCurrentDirectory(currentDir);
                // The notification file is created only after the zip has been saved.
                createNotificationFile(new FileInfo(m_zipFileName));
                ZalleRoAPI.s_logger.Info("PelroniaDepositGenerator. Gonna delete directory " + zipTempDir + " with temp zip files");
                DeleteDirectory(zipTempDir);
                zipTempDir = "";
            }
            catch (Exception excep)
            {
                ZalleRoAPI.s_logger.Error("PelroniaDepositGEnerator: Exception caught during opening working dir info, "
                                             + m_acceptorAccountData.OutputPath + " : " + excep.Message);
                // Any exception, including one escaping processImagesForZip, ends here with a
                // message naming the output directory, cleanup of the temporary directory and a
                // false result.
                System.Windows.Forms.MessageBox.Show(dirName + " לא ניתן לשמור את הקבצים בתיקיית היעד");

                if (string.IsNullOrEmpty(currentDir) == false)
                {
                    Directory.SetCurrentDirectory(currentDir);
                    currentDir = "";
                }
                if (string.IsNullOrEmpty(zipTempDir) == false && Directory.Exists(zipTempDir))
                {
                    DeleteDirectory(zipTempDir);
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Puts the check's cabinet into the current directory and adds it to the zip. A cabinet
        /// already lying next to the front JPEG is copied as it is. Otherwise the four images are
        /// copied into a per-check directory, packed into a new cabinet and signed with the
        /// certificate. Returns false, with errorCode set to CERTIFICATE_ERROR, only when signing
        /// fails.
        /// </summary>
        private bool processImagesForZip(InputCheckData inputCheckData, Certificate certificate, ZipFile imagesZip)
        {
            bool success = true;
            errorCode = (int)ErrorCodes.NO_ERROR;
            // Fixed-width base name: bank 12, branch 345, code 1, account 6789 and check 100 give
            // B123450100000067890000000100.
            string cabFileNameBase = string.Format("B{0:D2}{1:D3}{2:D2}{3:D10}{4:D10}", 
                (int)inputCheckData.BankNumber, 
                (int)inputCheckData.BranchNumber, 
                (int)inputCheckData.OperationCode, 
                inputCheckData.AccountNumber, 
                inputCheckData.CheckNumber);


            FileInfo frontJpegFileInfo = new FileInfo(inputCheckData.m_fetcher.JpegFront.FullPath);
            DirectoryInfo chekctDir = frontJpegFileInfo.Directory;
            string cabFileName = cabFileNameBase + ".cab";
            FileInfo[] cabFileList = chekctDir.GetFiles(cabFileName);

            // File.Copy does not overwrite here, so a second check with the same base name throws,
            // and the catch in writeDepositFile handles it.
            if (cabFileList.Length == 1)
            {
                File.Copy(cabFileList[0].FullName, cabFileName);
            }
            else
            {
                // tmp dir to contain cleartext files for cab to be unsigned with
                string dirName4Cab = null;
                string originalCurrentDir = Directory.GetCurrentDirectory();
                try
                {
                    dirName4Cab = this.getDirName4Cab(inputCheckData);
                    FileInfo dirName4CabInfo = new FileInfo(dirName4Cab);
                    if (!dirName4CabInfo.Exists)
                    {
                        Directory.CreateDirectory(dirName4Cab);
                    }
                    // The images get fixed local names: the base name plus F for front or R for
                    // rear, as .jpg and .tif copies.
                    Directory.SetCurrentDirectory(dirName4Cab);
                    String localJpegFsFileName = String.Format("{0}F.jpg", cabFileNameBase);
                    File.Copy(inputCheckData.m_fetcher.JpegFront.FullPath, localJpegFsFileName, true);

                    String localJpegBsFileName = String.Format("{0}R.jpg", cabFileNameBase);
                    File.Copy(inputCheckData.m_fetcher.JpegRear.FullPath, localJpegBsFileName, true);

                    String localTiffFsFileName = String.Format("{0}F.tif", cabFileNameBase);
                    File.Copy(inputCheckData.m_fetcher.TiffFront.FullPath, localTiffFsFileName, true);

                    String localTiffBsFileName = String.Format("{0}R.tif", cabFileNameBase);
                    File.Copy(inputCheckData.m_fetcher.TiffRear.FullPath, localTiffBsFileName, true);

                    // Back in the temporary zip directory, so the cabinet is created there under
                    // its bare name, where LoadCab and AddFile find it later.
                    Directory.SetCurrentDirectory(originalCurrentDir);
                    // finished to copy cleartext files
                    CSCreateCabinet.SignableCabinetPackage cab = CSCreateCabinet.SignableCabinetPackage.LoadOrCreateCab(cabFileName);
                    cab.Pack(dirName4Cab, true, Microsoft.Deployment.Compression.CompressionLevel.Normal, ProcessHandle);
                    ZalleRoAPI.s_logger.Info("Packing cabinet succeeded: " + cabFileName);
                }
                catch (Exception excep)
                {
                    // A packing failure is only logged; success stays true, so the signing step
                    // that follows decides the result.
                    ZalleRoAPI.s_logger.Error("Packing cabinet failed.");
                    ZalleRoAPI.s_logger.Error(excep.Message);
                }
                if (success)
                {
                    try
                    {
                        SignableCabinetPackage outCab = SignableCabinetPackage.LoadCab(cabFileName);
                        outCab.Sign(certificate.CertificatePath, certificate.CertificatePassword);
                        ZalleRoAPI.s_logger.Info("Cabinet signature succeeded: " + cabFileName);
                    }
                    catch (Exception excep)
                    {
                        string msg = excep.Message;
                        // An exception with an empty message is reported as a wrong password.
                        if (msg.Equals(""))
                        {
                            msg = "Wrong password. ";
                        }
                        System.Windows.Forms.MessageBox.Show("Pelronia Cabinet signature failed. \n Deposit number is : " + inputCheckData.CheckNumber + " \n Error is : " + msg);
                        ZalleRoAPI.s_logger.Error("Cabinet signature failed. \n Deposit number is : " + inputCheckData.CheckNumber + " \n Error is : " + msg);
                        ZalleRoAPI.s_logger.Error("Cabinet signature failed.");
                        ZalleRoAPI.s_logger.Error(excep.Message);
                        errorCode = (int)ErrorCodes.CERTIFICATE_ERROR;
                        success = false;
                    }
                }
                // Restored again in case an exception left the process inside the per-check
                // directory, which is deleted next.
                Directory.SetCurrentDirectory(originalCurrentDir);
                if (dirName4Cab != null)
                {
                    DeleteDirectory(dirName4Cab);
                }
            }
            ZalleRoAPI.s_logger.Info("add cab file " + cabFileName + " to zip");
            // The cabinet is added even when signing failed; the caller stops on the false result.
            imagesZip.AddFile(cabFileName);
            return success;
        }

        /// <summary>
        /// Progress callback passed to Pack; it does nothing with the progress.
        /// </summary>
        private static void ProcessHandle(object sender, ArchiveProgressEventArgs e) { }

    }
}
