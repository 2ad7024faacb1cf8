/*
 * Static entry point of the library, shared by all callers through static state. initApi, or
 * initApiIgnoreOtherCopies, sets s_initialized. processDeposits, processArchiveFromArchiveGrid and
 * processArchivesDirectory check s_initialized and return false without it. The processing methods
 * parse configuration files into a Configuration and hand it to a DepositProcessor or an
 * ArchiveForm. processDeposits keeps its processor in s_processor so
 * cancelWaitForFileSystemChanges can reach it later. generateCab is separate: it fetches a check's
 * four images, packs them into a cabinet and signs it. s_logger is also used by other classes in
 * the namespace.
 */
using Microsoft.Deployment.Compression.Cab;

using NLog;
using NLog.Config;

using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CSCreateCabinet;

namespace ZalleRo
{
    public class ZalleRoAPI
    {
        /// <summary>
        /// Result codes of generateCab. The method returns at the first failed stage, and signing
        /// is tried only after packing succeeded.
        /// </summary>
        public enum CabGeneratorResult 
        {
            Success = 0,
            ImageFilesNotFound = 1,
            CertificateNotFound = 2,
            InvalidCertPath = 3,
            FailedToCreateCab = 4,
            FailedToSignCab = 5
        };

        /// <summary>
        /// A named mutex is visible to other processes that open the same name, which is how
        /// initApi detects another running copy.
        /// </summary>
        private static Mutex s_mutex;
        private static bool s_initialized;

        private static DepositProcessor s_processor;
        public static Logger s_logger;
        public static string id { get; set; }
        public static string hw_serial_number { get; set; }
        public static string sw_serial_number { get; set; }
        static ZalleRoAPI()
        {
            // initialOwner is false, so the mutex is not taken here; initApi acquires it.
            s_mutex = new Mutex(false, "{34F523CF-AB07-481B-B966-DDB3CC80B810}");
            s_initialized = false;

            s_logger = LogManager.GetLogger("ZalleRo");
        }

        /// <summary>
        /// Sets s_initialized without taking the mutex or SingleCopyLock, so several copies can
        /// run. ReleaseMutex in finalizeApi throws when this thread does not own the mutex.
        /// </summary>
        public static bool initApiIgnoreOtherCopies()
        {
            s_logger = LogManager.GetLogger("ZalleRo");
            s_initialized = true;
            return true;
        }

        public static bool initApi(String _id, string _hw_serial_number, string _sw_serial_number)
        {
            // WaitOne with TimeSpan.Zero returns at once: true if this thread now owns the mutex,
            // false if another holder has it. The && means SingleCopyLock.acquire runs only after
            // the mutex was taken.
            if (s_mutex.WaitOne(TimeSpan.Zero, true) && SingleCopyLock.acquire())
            {
                s_initialized = true;

                id = _id;
                hw_serial_number = _hw_serial_number;
                sw_serial_number = _sw_serial_number;

                System.Reflection.Assembly execAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                // Reads the executing assembly's file version for the log line only.
                FileVersionInfo fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(execAssembly.Location);
                String dllVersion = fileVersionInfo.FileVersion;

                s_logger.Debug("initApi _id= " + _id + ", _hw_serial_number = " + _hw_serial_number + ", _sw_serial_number = " + _sw_serial_number + ". api dll version = " + dllVersion);

                return true;
            }
            else
            {
                // A refused start shows a message box, returns false and leaves s_initialized
                // unchanged.
                MessageBox.Show("עתק אחד בלבד");
                return false;
            }
        }

        public static void finalizeApi()
        {
            // A Mutex is owned by the thread that acquired it, so this must run on the thread that
            // called initApi.
            s_mutex.ReleaseMutex();
            SingleCopyLock.release();
        }

        public static bool processDeposits(String configFileName, String configFtpFileName, bool waitForFileChange, bool standAlone, bool GUIMode, List<int> permittedBanksList)
        {
            if (!s_initialized)
            {
                s_logger.Error("API is not initialized. Exiting");
                return false;
            }
            Configuration configuration = null;
            
            try
            {
                // parseConfiguration catches its own exceptions, shows a message box and returns
                // null. A null here means the failure was already reported.
                configuration = parseConfiguration(configFileName, configFtpFileName, permittedBanksList);
                if (configuration == null)
                {
                    return false;
                }

                // GUIMode - indicates that configuration is extracted from xml file
                configuration.GUIMode = GUIMode;

                // stand alone - i.e. command line. no waitForFile change
                configuration.StandAlone = standAlone;
                
                // When stand-alone, WaitForFileChange is not assigned and keeps the value in the
                // parsed configuration.
                if (!configuration.StandAlone)
                {
                    configuration.WaitForFileChange = waitForFileChange;
                }

                configuration.AllowedBanksList = permittedBanksList;
                // Each call replaces the stored processor; cancelWaitForFileSystemChanges reaches
                // only the latest one.
                s_processor = new DepositProcessor(configuration);

                // Recovery data is cleaned before every processing run.
                DepositGenerator.s_recoveryJanitor.cleanupRecoveryData();
                
                return s_processor.processDeposits();
            }
            catch (System.Reflection.TargetInvocationException tiEx)
            {
                s_logger.Error("Exception occurred during configuration startup: " + tiEx.Message + "Stack: " + tiEx.StackTrace);
                // A message box is shown only when a configuration was parsed and it is not in
                // silent mode; otherwise the error is only logged.
                if ((configuration != null) && (!configuration.isSilentMode()))
                {
                    MessageBox.Show("Exception occurred. Contact support");
                }
                return false;
            }
            catch (Exception ex)
            {
                s_logger.Error("Exception occurred during configuration startup: " + ex.Message + "Stack: " + ex.StackTrace);
                if ((configuration != null) && (!configuration.isSilentMode()))
                {
                    MessageBox.Show("Exception occurred. Contact support");
                }
                return false;
            }
        }

        public static bool processArchive(String configFileName, String configFtpFileName, bool gui, List<int> permittedBanksList)
        {
            // The archive directory path opens a modal ArchiveForm.
            return processArchivesDirectory(configFileName, configFtpFileName, permittedBanksList);
        }

        /// <summary>
        /// Uses an already built configuration instead of parsing files. Its processor is not
        /// stored in s_processor, so cancelWaitForFileSystemChanges cannot reach it.
        /// </summary>
        public static bool processArchiveFromArchiveGrid(String inputFileName, Configuration configuration)
        {
            if (!s_initialized)
            {
                return false;
            }
            if (configuration == null)
            {
                s_logger.Error("processArchive: Failed to parse configuration. Exiting");
                return false;
            }
            
            // Forces GUI mode and non-stand-alone whatever the passed configuration held.
            configuration.GUIMode = true;
            configuration.StandAlone = false;

            DepositProcessor processor = new DepositProcessor(configuration);

            DepositGenerator.s_recoveryJanitor.cleanupRecoveryData();
       
            processor.processArchive(inputFileName, true);
            
            // The result reflects only the initialization and null checks; processArchive's
            // outcome is not read.
            return true;
        }

        public static bool processArchivesDirectory(String configFileName, String configFtpFileName, List<int> permittedBanksList)
        {
            if (!s_initialized)
            {
                return false;
            }

            Configuration configuration = parseConfiguration(configFileName, configFtpFileName, permittedBanksList);
            if (configuration == null )
            {
                s_logger.Error("failed to load configuration");
                return false;
            }

            configuration.AllowedBanksList = permittedBanksList;

            configuration.processFtpConfiguration(configFtpFileName, true);
            
            // Falls back to ".\\archive" relative to the current directory only when ArchivePath
            // is null.
            String inputDirectory = (configuration.m_sw.m_ioFiles.ArchivePath == null) ? ".\\archive" : configuration.m_sw.m_ioFiles.ArchivePath;
            var form = new ArchiveForm(inputDirectory, configuration);

            // ShowDialog blocks until the form is closed; the method then returns true.
            form.ShowDialog();
            return true;
        }

        private static Configuration parseConfiguration(String configFileName, String configFtpFileName, List<int> permittedBanksList)
        {
            InputFormatReader inputFormatReader = null;

            try
            {
                // The reader is built inside try, so a failing constructor is also caught and
                // turned into null.
                inputFormatReader = new InputFormatReader(configFileName);
                if (!inputFormatReader.parseConfiguration())
                {
                    s_logger.Error("Failed to parse configuration. Exiting");
                    return null;
                }
                inputFormatReader.configuration.AllowedBanksList = permittedBanksList;
                inputFormatReader.configuration.processFtpConfiguration(configFtpFileName, true);
            }

            catch (Exception ex)
            {
                s_logger.Error("Exception occurred during configuration startup: " + ex.Message + " Stack: " + ex.StackTrace);
                // The message box is shown in any mode, since no configuration is available to ask
                // about silent mode.
                MessageBox.Show("Exception occurred. Contact support");
                return null;
            }

            return inputFormatReader.configuration;
        }

        /// <summary>
        /// Deserializes an FtpConfiguration from the whole file's bytes. A read or parse failure is
        /// logged, shown in a message box and turned into null.
        /// </summary>
        public static FtpConfiguration processFtpConfiguration(String configFileName, bool rewrite2File)
        {
            FtpConfiguration parsedConfiguration;
            
            XmlSerializerHelper<FtpConfiguration> helper = new XmlSerializerHelper<FtpConfiguration>();

            try
            {
                Byte[] configBytes = File.ReadAllBytes(configFileName);
                parsedConfiguration = helper.BytesToObject(configBytes);
            }
            catch (Exception ex)
            {
                s_logger.Error("Exception occurred during FtpConfiguration parsing: " + ex.Message + " Stack: " + ex.StackTrace);
                MessageBox.Show("Exception occurred. Contact support");
                return null;
            }

            return parsedConfiguration;
        }

        public static bool cancelWaitForFileSystemChanges()
        {
            // With no processor started yet, cancelling counts as success.
            if(s_processor == null)
            {
                s_logger.Warn("cancelWaitForFileSystemChanges: s_processor is null");
                return true;
            }
            return s_processor.cancelWaitForFileSystemChanges();
        }

        public static CabGeneratorResult generateCab(long BankNumber, 
                                                     long BranchNumber, 
                                                     long OperationCode, 
                                                     long AccountNumber, 
                                                     long CheckNumber, 
                                                     decimal Amount, 
                                                     string certificatePath,
                                                     string password
            )
        {
            // The certificate checks run before any image fetching, so a bad path fails fast.
            if (String.IsNullOrEmpty(certificatePath))
            {   
                s_logger.Error("got null or empty path for the sign certificate");
                return CabGeneratorResult.InvalidCertPath;
            }

            FileInfo certFile = new System.IO.FileInfo(certificatePath);
            if (!certFile.Exists)
            {   
                s_logger.Error("wrong path to discount cert: " + certificatePath);
                return CabGeneratorResult.CertificateNotFound;
            }

            InputCheckData inputData = new InputCheckData();
            inputData.CheckNumber = CheckNumber;
            inputData.BankNumber = BankNumber;
            inputData.BranchNumber = BranchNumber;
            inputData.OperationCode = OperationCode;
            inputData.AccountNumber = AccountNumber;
            // new DateTime() is DateTime.MinValue. GenerateMissingFiles is false, so fetchImages
            // must find existing files.
            inputData.Date = new DateTime();
            inputData.m_fetcher.GenerateMissingFiles = false;
            if (!inputData.fetchImages(null))
            {
                s_logger.Error("failed to fetch images for check, account number: " + AccountNumber);
                return CabGeneratorResult.ImageFilesNotFound;
            }

            // Zero-padded fields are joined into one name: account 12345, bank 12, branch 1 and
            // check 678 give "0000012345" + "12" + "001" + "0000000678". A value wider than its
            // width is printed in full, making the name longer.
            string cabBaseName = string.Format("{0:D10}{1:D2}{2:D3}{3:D10}",
                AccountNumber, BankNumber, BranchNumber, CheckNumber);
            
            string cabFileName = cabBaseName + ".cab";
            
            FileInfo fileInfo = new System.IO.FileInfo(inputData.m_fetcher.JpegFront.FullPath);
            DirectoryInfo directoryInfo = fileInfo.Directory;
            
            // The cab goes beside the front JPEG. A same-named cab there is deleted first, because
            // File.Move at the end throws if the target already exists.
            FileInfo[] cabFiles = directoryInfo.GetFiles(cabFileName);
            if (cabFiles.Length == 1)
            {
                File.Delete(cabFiles[0].FullName);
            }
            
            string cabFullName= directoryInfo.FullName + Path.DirectorySeparatorChar + cabFileName;
            
            // create a new directory for the cabinet
            // add the relevant files
            // call the cabinet API
            
            string cabDir = null;
            
            // save current dir and replace it
            string currentDirectory = Directory.GetCurrentDirectory();

            CabGeneratorResult cabResult = CabGeneratorResult.Success;

            try
            {
                // Builds a per-check working directory under the system temp path.
                cabDir = DepositGenerator.getDirName4Cab(System.IO.Path.GetTempPath(), inputData);
                s_logger.Debug("directory for cab is " + cabDir);
                
                DirectoryInfo cabDirInfo = new DirectoryInfo(cabDir);
                if (!cabDirInfo.Exists)
                {
                    Directory.CreateDirectory(cabDir);
                }

                // Switching the current directory makes the relative file names below land in
                // cabDir.
                Directory.SetCurrentDirectory(cabDir);

                string jpegFront = string.Format("{0}f.jpg", cabBaseName);
                // Each image is copied as the base name plus f or r and its extension, overwriting
                // any same-named file.
                File.Copy(inputData.m_fetcher.JpegFront.FullPath, jpegFront, true);

                string jpegRear = string.Format("{0}r.jpg", cabBaseName);
                File.Copy(inputData.m_fetcher.JpegRear.FullPath, jpegRear, true);

                string tiffFront = string.Format("{0}f.tif", cabBaseName);
                File.Copy(inputData.m_fetcher.TiffFront.FullPath, tiffFront, true);

                string tiffRear = string.Format("{0}r.tif", cabBaseName);
                File.Copy(inputData.m_fetcher.TiffRear.FullPath, tiffRear, true);
                
                // Restore Directory
                Directory.SetCurrentDirectory(currentDirectory);
                
                // After the directory is restored, cabFileName is relative to the original current
                // directory. The cab is created there from cabDir's files, and signing loads it by
                // the same relative name.
                SignableCabinetPackage package = SignableCabinetPackage.LoadOrCreateCab(cabFileName);
                package.Pack(cabDir, true, Microsoft.Deployment.Compression.CompressionLevel.Normal, ProcessHandle);
                
                s_logger.Info("Packing cabinet succeeded: " + cabFileName);
            }
            catch (Exception exception)
            {
                s_logger.Error("Packing cabinet failed.");
                s_logger.Error(exception.Message);
                cabResult = CabGeneratorResult.FailedToCreateCab;
            }

            // Signing runs only if packing succeeded.
            if (cabResult == CabGeneratorResult.Success)
            {
                try
                {
                    //Signing
                    SignableCabinetPackage package = SignableCabinetPackage.LoadCab(cabFileName);
                    package.Sign("\"" + certificatePath + "\"", password);
                    s_logger.Info("Cabinet signature succeeded: " + cabFileName);
                    // The signed cab moves from the current directory to its final place beside
                    // the front JPEG.
                    File.Move(cabFileName, cabFullName);
                }
                catch (Exception exception)
                {
                    s_logger.Error("Cabinet signature failed.");
                    s_logger.Error(exception.Message);
                    cabResult = CabGeneratorResult.FailedToSignCab;
                }
            }

            // Restoring here covers an exception thrown between the two SetCurrentDirectory calls
            // inside the try.
            Directory.SetCurrentDirectory(currentDirectory);
            if (cabDir != null)
            {
                // The temp working directory is removed whenever its name was obtained, whatever
                // the result.
                DepositGenerator.DeleteDirectory(cabDir);
            }
            return cabResult;
        }

        /// <summary>
        /// Progress callback required by Pack; it ignores the progress it receives.
        /// </summary>
        static void ProcessHandle(object sender, Microsoft.Deployment.Compression.ArchiveProgressEventArgs e)
        {
            //  cab file packing progress hanlder
        }
    }


}
