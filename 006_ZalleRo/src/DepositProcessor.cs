/*
 * Turns configured cheque input files into deposit files and sends them on. processDeposits either
 * opens the deposit form for stand-alone accounts, starts one directory watcher per auto-run input
 * on pool threads, or resolves one input file and hands it to processFile, which picks the column,
 * position or Excel parser. Parsed cheques and accounts go to DepositMainForm or, in silent mode,
 * to writeOutputFileSilentMode, which splits cash from deferred cheques and calls writeDepositFile
 * for each set. writeDepositFile builds the shared static DepositGenerator, sends by the
 * Deposit2Chex path, by SFTP or by a post-process program on the shared s_task, then writes the
 * archive.
 */
using System;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using NLog;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.ComponentModel;

namespace ZalleRo
{
    using System.Data;
    using System.Text;

    /// <summary>
    /// Implements SftpEventsHandler through the handleSftp* and handleSlowSftp* methods, and passes
    /// itself as the first argument when it creates an SFTPFilesManager. Instance fields hold the
    /// current input file and the outcome of the last transfer. The static fields s_task and
    /// m_depositGenerator are shared by every instance, so two processors running at once would
    /// overwrite each other's task and generator.
    /// </summary>
    public class DepositProcessor : SftpEventsHandler
    {
        /// <summary>
        /// Set only by the constructor and read by almost every method; its m_sw.m_ioFiles section
        /// supplies the input and output file lists, MergeDuplicates and ArchivePath.
        /// </summary>
        Configuration m_configuration;
        /// <summary>
        /// Directory part of the chosen input path, filled by processDeposits. If listing it
        /// throws, it is replaced with the user's Desktop folder and the same pattern is searched
        /// there.
        /// </summary>
        string m_workDirectoryName;
        /// <summary>
        /// The input file currently being processed. processDeposits, processChangedFile and
        /// processFile assign it. writeDepositFile reads its FullPath, and
        /// writeOutputFileSilentMode reads its directory, FullPath and DeleteAtEnd. It is null in
        /// stand-alone runs and after processDeposits resets it.
        /// </summary>
        IN_File m_inputConfigurationFile = null;
        /// <summary>
        /// File-name wildcard taken from the input path, for example "*.txt", used with
        /// Directory.GetFiles in processDeposits.
        /// </summary>
        string m_pattern2Observe;

        /// <summary>
        /// Starts signalled. cancelWaitForFileSystemChanges takes the signal with a short wait and
        /// puts it back at once, so a successful cancel leaves the event signalled again.
        /// </summary>
        public AutoResetEvent m_fileSystemHandlingEvent = new AutoResetEvent(true);
        /// <summary>
        /// One observer per watched directory. processDeposits clears the list before a watch run,
        /// and cancelWaitForFileSystemChanges walks it to signal each observer's exit handle.
        /// </summary>
        private List<SingleInFileChangeObserver> m_filesWatchersList = new List<SingleInFileChangeObserver>();
        /// <summary>
        /// The position of a letter in this string gives its zero-based value in
        /// convertColumnLetterToNumber: 'A' is 0 and 'Z' is 25.
        /// </summary>
        static string strAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Task of the most recent post-process launch. Each runPostprocessExe call replaces it,
        /// and callers wait on it before archiving or returning so the program has finished.
        /// </summary>
        private static Task s_task = null;
        /// <summary>
        /// Generator built by the latest writeDepositFile call. showFinalReport,
        /// getDepositGenerator and the silent-mode SFTP step all read whichever generator was built
        /// last.
        /// </summary>
        static DepositGenerator m_depositGenerator = null;
        /// <summary>
        /// The ini file is read and rewritten in this same code page, so lines that are not changed
        /// keep their exact bytes.
        /// </summary>
        static Encoding win1255 = Encoding.GetEncoding("windows-1255");
        /// <summary>
        /// Result reported by writeDepositFile on its normal path. It starts true, and the SFTP
        /// completion handlers, the failure handler and writeDepositFile itself all assign it, so
        /// the value returned can depend on events raised during the transfer.
        /// </summary>
        private bool m_fileTransferSucceded = true;
        public Configuration InputConfiguration
        {
            get { return m_configuration; }
        }

        public bool FileWatchIsCancelled { get; set; }

        public delegate void ChangeFinishHandler(object sender, EventArgs e);

        public delegate void ChangeStartHandler(object sender, EventArgs e);

        /// <summary>
        /// These seven events are raised only by the matching handle* relay methods below, with the
        /// sender and arguments those methods receive. Each relay checks for null, so the events
        /// need no subscribers.
        /// </summary>
        public event EventHandler SftpUploadStarted;

        public event EventHandler SftpUploadCompleted;

        public event EventHandler SftpDownloadStarted;

        public event EventHandler SftpDownloadCompleted;

        public event EventHandler SftpTransportFailed;

        public event EventHandler SlowSftpWarningStart;

        public event EventHandler SlowSftpWarningStop;

        /// <summary>
        /// Captured once in the constructor. When it is null, processChangedFile processes
        /// synchronously on the caller's thread.
        /// </summary>
        public SynchronizationContext synchronizationContext { get; set; }

        /// <summary>
        /// Copied from the SFTP session manager in try2EnableSftp. When no SFTP setting is found,
        /// writeDepositFile reads it to decide whether it may skip transfer altogether. A run whose
        /// bank is not permitted for SFTP leaves the value from an earlier run.
        /// </summary>
        public bool SftpPrivateKeyMissing { get; set; }

        /// <summary>
        /// Carries everything UiPostCallback needs through the single object argument that
        /// SendOrPostCallback accepts.
        /// </summary>
        class UiCallbackData
        {
            public DepositProcessor Processor { get; set; }
            public IN_File InFile { get; set; }
            public string fileName { get; set; }
            public bool SilentMode { get; set; }
            public bool DeleteFileWhenReady { get; set; }
        }

        /// <summary>
        /// SynchronizationContext.Current is taken on the constructing thread. Built on a WinForms
        /// UI thread, later file events are posted back to that thread; built on a thread with no
        /// context, they run wherever the event fires.
        /// </summary>
        public DepositProcessor(Configuration configuration)
        {
            synchronizationContext = SynchronizationContext.Current;

            m_configuration = configuration;
        }

        /// <summary>
        /// Returns false when the handling event is not signalled within 5 ms. Otherwise it
        /// restores the signal, marks the watch as cancelled and sets every observer's exit handle.
        /// This unblocks each RunWaitForFileChanges thread, which then stops and disposes its
        /// FileSystemWatcher. The method pauses one second before returning true.
        /// </summary>
        public bool cancelWaitForFileSystemChanges()
        {
            // WaitOne on an AutoResetEvent consumes the signal, which is why the next line sets it
            // again before anything else.
            if (m_fileSystemHandlingEvent.WaitOne(5))
            {
                m_fileSystemHandlingEvent.Set();
                this.FileWatchIsCancelled = true;
                foreach (SingleInFileChangeObserver dirWatcher in this.m_filesWatchersList)
                {
                    dirWatcher.m_exitHandle.Set();
                }
                Thread.Sleep(1000);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the silent-mode flag as it is at event time and stores it with the input and file
        /// name. processFile then runs either at once or later on the captured context through
        /// Post. Post returns before processing, and processFile's result is discarded by
        /// UiPostCallback, so this method returns true whatever happens.
        /// </summary>
        public bool processChangedFile(IN_File inputConfigurationFile, string inputFileName)
        {
            UiCallbackData state = new UiCallbackData();
            state.Processor = this;
            state.InFile = inputConfigurationFile;
            state.fileName = inputFileName;
            state.SilentMode = m_configuration.isSilentMode();
            // This overwrites the shared current input file. A later event can replace it before the
            // posted callback runs, so processFile sets it again to the file it processes.
            m_inputConfigurationFile = inputConfigurationFile;
            // With no captured context, the file is processed synchronously here, on the thread
            // that raised the file event.
            if (synchronizationContext == null)
            {
                UiPostCallback(state);
            }
            else
            {
                synchronizationContext.Post(new SendOrPostCallback(UiPostCallback), state);
            }

            return true;
        }

        /// <summary>
        /// Static, so it can be wrapped in a SendOrPostCallback. The processor to use travels in
        /// the state object.
        /// </summary>
        private static void UiPostCallback(Object state)
        {
            UiCallbackData data = (UiCallbackData)state;
            data.Processor.processFile(data.InFile, data.fileName, data.SilentMode);
        }

        /// <summary>
        /// Opens the deposit form for an existing archive file. Accounts come only from the
        /// constant values of the configured output files, and accounts not allowed for deposit are
        /// dropped rather than flagged. A missing archive file is logged and nothing opens.
        /// </summary>
        public void processArchive(string archiveFileName, bool GUIMode)
        {
            FileInfo archiveFileInfo = new FileInfo(archiveFileName);
            if (!archiveFileInfo.Exists)
            {
                ZalleRoAPI.s_logger.Error("processArchive: file doesn't exist: " + archiveFileName);
                return;
            }

            List<AcceptorAccountData> arAcceptorAccountsData = new List<AcceptorAccountData>();

            // If either output list is null, the form still opens, with an empty account list.
            if (m_configuration.m_sw.m_ioFiles.outFiles != null && m_configuration.m_sw.m_ioFiles.outFiles.outFiles != null)
            {
                foreach (OUT_File outputConfigurationFile in m_configuration.m_sw.m_ioFiles.outFiles.outFiles)
                {
                    AcceptorAccountData acceptorAccountData = AcceptorAccountData.parseAccountDataByConstValuesOutFile(outputConfigurationFile);
                    // This filters by the allowed-bank rule, whereas parseAcceptorAccountData
                    // keeps every account and records the rule in AllowedForDeposit.
                    if (accountAllowedForDeposit(acceptorAccountData))
                    {
                        arAcceptorAccountsData.Add(acceptorAccountData);
                    }
                }
            }

            var savedChangesForm = new DepositMainForm(m_configuration, arAcceptorAccountsData, archiveFileInfo);

            runDepositMainForm(savedChangesForm);
        }

        //  return 
        //          true if successful
        //          false otherwise
        public bool processDeposits()
        {
            // In stand-alone mode no input file is read. parseAcceptorAccountData gets a null
            // input configuration, so only output-file accounts are built, and the form opens with
            // accounts and no cheques. A null or empty account list shows a message and returns
            // false.
            if (m_configuration.StandAlone)
            {
                if (m_configuration.m_sw == null || m_configuration.m_sw.m_ioFiles == null)
                {
                    ZalleRoAPI.s_logger.Error("processDeposits: invalid configuration - missing or null data");
                    return false;
                }

                List<AcceptorAccountData> arAcceptorAccountsData = parseAcceptorAccountData(null, null, false);
                if (arAcceptorAccountsData == null || arAcceptorAccountsData.Count == 0)
                {
                    MessageBox.Show("אין חשבונות להפקדה");
                    return false;
                }

                var savedChangesForm = new DepositMainForm(m_configuration, arAcceptorAccountsData);

                runDepositMainForm(savedChangesForm);
                return true;
            }

            // Cleared before the input lookup, so a failure below does not leave a file from an
            // earlier run as the current input.
            m_inputConfigurationFile = null;

            if (m_configuration.m_sw == null || m_configuration.m_sw.m_ioFiles == null ||
                m_configuration.m_sw.m_ioFiles.inFiles == null || m_configuration.m_sw.m_ioFiles.inFiles.inFiles == null)
            {
                ZalleRoAPI.s_logger.Error("processDeposits: invalid configuration - missing or null data");
                return false;
            }

            int inFilesCount = m_configuration.m_sw.m_ioFiles.inFiles.inFiles.Count;

            bool silentMode = m_configuration.isSilentMode();

            var inFilesIt = m_configuration.m_sw.m_ioFiles.inFiles.inFiles.GetEnumerator();

            // Only files whose Enable is exactly "ON" take part. The comparison is case-sensitive,
            // unlike the accountFields check in parseAcceptorAccountData.
            var enabledInputFiles = m_configuration.m_sw.m_ioFiles.inFiles.inFiles.Where(inputFile => inputFile.Enable.Equals("ON")).ToList();

            if (enabledInputFiles.Count == 0)
            {
                ZalleRoAPI.s_logger.Error("processDeposits: Got empty list of input files");
                if (!silentMode)
                {
                    MessageBox.Show("אין שום קובץ קלט");
                }

                return false;
            }

            // Watch mode keeps only inputs whose AutoRunEnable is exactly "ON". For each one whose
            // directory exists, it creates an observer, optionally feeds it the files already
            // there, and queues a watcher thread. It returns true once at least one directory is
            // watched, while the watching goes on in the background until
            // cancelWaitForFileSystemChanges.
            if (m_configuration.WaitForFileChange)
            {
                this.FileWatchIsCancelled = false;
                this.m_filesWatchersList.Clear();

                // This loop only logs the paths of the auto-run inputs. The filtering happens in
                // the statement after it.
                foreach (IN_File inputFile in enabledInputFiles)
                {
                    if (inputFile.AutoRunEnable.Equals("ON"))
                    {
                        ZalleRoAPI.s_logger.Debug(inputFile.Path);
                    }
                }

                enabledInputFiles = enabledInputFiles.Where(inputFile2 => inputFile2.AutoRunEnable.Equals("ON")).ToList();

                int dirsFound = 0;

                foreach (IN_File autoEnabledInputFile in enabledInputFiles)
                {
                    try
                    {
                        // The extractor or DirectoryInfo may throw on a bad path. The catch below
                        // logs it, and the loop moves on to the next input without counting it.
                        InputDirectoryAndFilePatternExtractor dirParser = new InputDirectoryAndFilePatternExtractor(autoEnabledInputFile);

                        DirectoryInfo directory = new DirectoryInfo(dirParser.DirectoryName);
                        // A directory that does not exist is skipped silently and is not counted
                        // in dirsFound.
                        if (directory.Exists)
                        {
                            // next run's
                            SingleInFileChangeObserver dirWatcher = new SingleInFileChangeObserver(this, dirParser);

                            // first run - inspect existing files of the folder
                            FileInfo[] files = directory.GetFiles();
                            // The initial pass over existing files depends on this ini value. An
                            // empty result skips it, a value above 0 runs it, and 0 or a negative
                            // value skips it. A non-numeric value makes int.Parse throw, which
                            // sends control to the catch, so that directory is neither scanned nor
                            // watched.
                            string runInitialStr = Configuration.GetValueFromIni("CI3GS.ini", @"^Talvenix=[\w-]+$");
                            if (runInitialStr.NonEmpty())
                            {
                                int runInitialVal = int.Parse(runInitialStr);
                                if (runInitialVal > 0)
                                {
                                    ZalleRoAPI.s_logger.Debug("processDeposits - before initial processing of observed dir: " + dirParser.DirectoryName);
                                    foreach (FileInfo f in files)
                                    {
                                        // directory.GetFiles() lists every file, not only those
                                        // matching the observed pattern. Each is handed to the
                                        // observer as a Changed event with a null sender.
                                        dirWatcher.HandleFSEvent(null, f, WatcherChangeTypes.Changed);
                                    }
                                    ZalleRoAPI.s_logger.Debug("processDeposits - after initial processing of observed dir: " + dirParser.DirectoryName);
                                }
                            }

                            // RunWaitForFileChanges holds a pool thread until this observer's exit
                            // handle is set. The observer is added to the list so
                            // cancelWaitForFileSystemChanges can reach it.
                            ThreadPool.QueueUserWorkItem(RunWaitForFileChanges, dirWatcher);
                            this.m_filesWatchersList.Add(dirWatcher);
                            dirsFound++;
                        }
                    }
                    catch (Exception e)
                    {
                        ZalleRoAPI.s_logger.Error("processDeposits directory not found for the watching: " + e.Message);
                    }
                }

                // Zero means every auto-run input either threw or pointed at a missing directory,
                // so no watcher is running.
                if (dirsFound == 0)
                {
                    ZalleRoAPI.s_logger.Error("processDeposits - no patterns for Wait for file change found ");
                    return false;
                }

                return true;
            }

            // With exactly one enabled input, this is the file used. The count check below only
            // runs when there are several, because the empty case has already returned.
            m_inputConfigurationFile = enabledInputFiles.FirstOrDefault();
            // With several enabled inputs, silent mode gives up. Otherwise the user picks one in a
            // dialog, and cancelling ends the run with false.
            if (enabledInputFiles.Count != 1)
            {
                if (silentMode)
                {
                    ZalleRoAPI.s_logger.Error("number of enabled files is not 1");
                    return false;
                }

                InputFileChooseDlg chooseInputDlg = new InputFileChooseDlg(enabledInputFiles);
                DialogResult result = chooseInputDlg.ShowDialog(null);

                if (result == DialogResult.OK)
                {
                    // The dialog was built from this same list, so its InputFileNumber indexes
                    // straight into enabledInputFiles.
                    m_inputConfigurationFile = enabledInputFiles.ElementAt(chooseInputDlg.InputFileNumber);
                }
                else
                {
                    ZalleRoAPI.s_logger.Info("User choose to cancel the process, while there are multiple input files");
                    return false;
                }
            }

            InputDirectoryAndFilePatternExtractor dirParser2;
            try
            {
                // Any error parsing the configured path is shown to the user unless the run is
                // silent, and the run returns false.
                dirParser2 = new InputDirectoryAndFilePatternExtractor(m_inputConfigurationFile);
            }
            catch (Exception e)
            {
                if (!silentMode)
                {
                    MessageBox.Show(e.Message);
                }
                return false;
            }

            m_workDirectoryName = dirParser2.DirectoryName;
            m_pattern2Observe = dirParser2.FilePattern2Observe;

            string[] observedFilesList = null;
            try
            {
                // If the listing throws, for example because the directory is missing, the same
                // pattern is searched on the Desktop. That second listing is outside any try, so
                // an exception there leaves the method.
                observedFilesList = Directory.GetFiles(m_workDirectoryName, m_pattern2Observe);
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Info("deposit file " + m_workDirectoryName + "- directory not found");
                m_workDirectoryName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                observedFilesList = Directory.GetFiles(m_workDirectoryName, m_pattern2Observe);
            }

            string inputFileName = null;
            // Exactly one match is used without asking. With zero or several matches, silent mode
            // logs which case it was and returns false, and GUI mode opens a file dialog rooted at
            // the work directory or the home directory.
            if (observedFilesList.Length != 1)
            {
                if (silentMode)
                {
                    if (observedFilesList.Length == 0)
                    {
                        ZalleRoAPI.s_logger.Error("deposit file " + m_inputConfigurationFile.Path + "not found");
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Error("got multiple files for input of the deposit in silent mode. Exiting");
                    }

                    return false;
                }

                //  couldn't find input file, switch to GUI mode
                DirectoryInfo workDirectory = new DirectoryInfo(m_workDirectoryName);
                string dirFullName;
                if (workDirectory.Exists)
                {
                    dirFullName = workDirectory.FullName;
                    ZalleRoAPI.s_logger.Debug("input directory full name: " + m_workDirectoryName);
                }
                else
                {
                    dirFullName = getDefaultDirectoryName();
                    ZalleRoAPI.s_logger.Debug("input directory does not exist. Use default: " + dirFullName);
                }

                inputFileName = getInputFileFromGui(dirFullName, m_inputConfigurationFile.Path, m_inputConfigurationFile.FileType);
                ZalleRoAPI.s_logger.Debug("Got input file name from file dialog: " + inputFileName);

            }
            else
            {
                inputFileName = observedFilesList[0];
            }

            // A null name here comes from a cancelled file dialog, since the single-match branch
            // always yields a path.
            if (inputFileName == null)
            {
                ZalleRoAPI.s_logger.Error("got null file path - user canceled file choice. Exiting");
                return false;
            }

            m_inputConfigurationFile.FullPath = inputFileName;
            // In .NET date formats "mm" means minutes and "MM" means month, so a format like
            // "dd/mm/yyyy" becomes "dd/MM/yyyy". Every "mm" is replaced, so "HH:mm" would also
            // become "HH:MM". A second run changes nothing. Inputs that arrive through
            // processChangedFile reach processFile without this step.
            m_inputConfigurationFile.DateFormat = Regex.Replace(m_inputConfigurationFile.DateFormat, "mm", "MM");
            return processFile(m_inputConfigurationFile, inputFileName, silentMode);
        }

        /// <summary>
        /// Sets the shared current input and its FullPath again, because a posted callback may run
        /// after another event has replaced them. FileType "txt" in any case goes to the text
        /// parser. Only the exact upper-case "XLS" reaches the Excel parser, and any other value is
        /// logged and returns false.
        /// </summary>
        private bool processFile(IN_File inputConfigurationFile, string inputFileName, bool silentMode)
        {
            m_inputConfigurationFile = inputConfigurationFile;
            inputConfigurationFile.FullPath = inputFileName;
            if (inputConfigurationFile.FileType.ToUpper().Equals("TXT"))
            {
                return processTextFile(inputConfigurationFile, inputFileName, silentMode);
            }
            else if (inputConfigurationFile.FileType.Equals("XLS"))
            {
                return processExcelFile(inputConfigurationFile, inputFileName, silentMode);
            }
            else
            {
                ZalleRoAPI.s_logger.Error("Got invalid format string for the input file: " + inputConfigurationFile.FileType);
                return false;
            }
        }

        /// <summary>
        /// Joins HOMEDRIVE and HOMEPATH, for example "C:" and "\Users\name" into "C:\Users\name".
        /// FileInfo(...).Directory is the parent, so the check is on "C:\Users". If that parent is
        /// missing, the bare drive "C:" is returned.
        /// </summary>
        private static string getDefaultDirectoryName()
        {
            string hDrive = Environment.GetEnvironmentVariable("HOMEDRIVE");
            string hPath = Environment.GetEnvironmentVariable("HOMEPATH");

            string actName = hDrive + hPath;
            FileInfo hDir = new FileInfo(actName);
            if (!hDir.Directory.Exists)
            {
                actName = "C:";
            }
            return actName;
        }

        /// <summary>
        /// Builds the dialog filter from the file type. For a text type, the last
        /// backslash-separated piece of the configured path becomes the pattern, so
        /// "C:\in\dep*.txt" gives "dep*.txt". Returns the chosen full path, or null when the dialog
        /// is cancelled.
        /// </summary>
        private string getInputFileFromGui(string inputDirName, string inputFilePattern, string fileType)
        {
            OpenFileDialog inputFileFileDlg = new OpenFileDialog();

            inputFileFileDlg.Title = "בחר קובץ קלט";
            if (fileType.ToUpper().Equals("XLS"))
            {
                inputFileFileDlg.Filter = "MS Excel files|*.xls*|All Files (*.*)|*.*";
            }
            else 
            {
                string[] pieces = inputFilePattern.Split(new char[] { '\\' });
                if ((pieces == null) || (pieces.Length == 0))
                {
                    inputFileFileDlg.Filter = "All Files (*.*)|*.*";
                }
                else
                {
                    inputFileFileDlg.Filter = string.Format("Text files|{0}|All Files (*.*)|*.*", pieces.Last());
                }
                
            }
            inputFileFileDlg.InitialDirectory = inputDirName;

            // The process's current directory is saved here and restored after the dialog, because
            // an OpenFileDialog can change it when the user browses, and relative paths elsewhere
            // depend on it.
            var currentdirectoryInfo = Directory.GetCurrentDirectory();

            string actualInputFileName = null;
            if (inputFileFileDlg.ShowDialog() == DialogResult.OK)
            {
                actualInputFileName = inputFileFileDlg.FileName.ToString();
            }

            Directory.SetCurrentDirectory(currentdirectoryInfo);

            return actualInputFileName;
        }

        public static int convertColumnLetterToNumber(string columnLetter)
        {
            int accumulatedNumber = 0;

            if (string.IsNullOrEmpty(columnLetter))
            {
                return -1;
            }

            // Trimming and upper-casing let " ab " read as "AB". A whitespace-only input becomes
            // empty, skips the loop and returns 0 - 1 = -1.
            columnLetter = columnLetter.Trim().ToUpper();

            // Letters are read from left to right. Single letters are zero-based, so "A" gives 0
            // and "C" gives 2. Empty input or any character outside A-Z gives -1.
            for (int i = 0; i < columnLetter.Length; i++)
            {
                accumulatedNumber *= 26;
                char digit = columnLetter[i];

                // Every letter appears once in the alphabet string, so LastIndexOf gives the same
                // position as IndexOf. Digits, spaces and other characters give -1.
                int charMapToInt = strAlphabet.LastIndexOf(digit);
                if (charMapToInt == -1)
                {
                    return -1;
                }

                // Each letter adds its one-based value after the running total is shifted by 26.
                // For "AB": after 'A' the total is 1, after 'B' it is 1*26+2 = 28, and the final
                // step returns 27. "AA" gives 26 and "Z" gives 25.
                accumulatedNumber += charMapToInt + 1;
            }

            return accumulatedNumber - 1;
        }


        /// <summary>
        /// Parsing must be exactly "ByCol" or "ByPos", matched case-sensitively. Any other value is
        /// logged and shown in a message box, and the method returns false.
        /// </summary>
        private bool processTextFile(IN_File inputConfigurationFile, string inputFileName, bool silentMode)
        {
            string parsingStr = inputConfigurationFile.Parsing;
            if (parsingStr.Equals("ByCol"))
            {
                return processTextFileParseColumns(inputConfigurationFile, inputFileName, silentMode);
            }
            else if (parsingStr.Equals("ByPos"))
            {
                return processTextFileParsePositions(inputConfigurationFile, inputFileName, silentMode);
            }
            else
            {
                ZalleRoAPI.s_logger.Error("invalid parsing type found: " + inputConfigurationFile.Parsing);
                MessageBox.Show("צורת העיבוד נתנוים לא חוקית:" + parsingStr);

                return false;
            }
        }

        //  split a line into columns
        //  1. Filter out empty columns
        //  2. Filter out columns with non-numeric data
        //  Returns:
        //  the remaining numeric columns
        public static string[] splitAndValidateStringByColumns(string line)
        {
            // Split(null) splits on whitespace, and empty pieces are dropped. A token is kept if
            // it contains only digits and the characters | / . \ , ' and ", or if it is digit
            // groups joined by hyphens such as "12-34". For "abc 12 3/4 1,500.00 -5", only "12",
            // "3/4" and "1,500.00" remain. Column indices in the configuration therefore count
            // only kept tokens.
            string[] columns = line.Split(null).Where(s => s.Length > 0).ToArray();
            Regex filter = new Regex(@"(^[0-9|\/|\.|\\|,''\""]+$)|(^(\d+\-\d+)+$)");

            string[] splittedNumericLine = columns.Where(s => filter.IsMatch(s)).ToArray();
            
            return splittedNumericLine;
        }

        /// <summary>
        /// Reads the file line by line. The configured number of leading lines are set aside as
        /// headers for account parsing. Empty lines and lines with no numeric token are skipped
        /// without notice. A line whose extraction throws is lost, but a line whose extracted
        /// values fail in addParsedData is recorded as invalid. In GUI mode each failing line shows
        /// its own message box.
        /// </summary>
        private bool processTextFileParseColumns(IN_File inputConfigurationFile, string inputFileName, bool silentMode)
        {
            int headerLinesCount = inputConfigurationFile.Header;
            List<string> allHeaderLines = new List<string>();
            

            List<Dictionary<string, string>> malformedLines = new List<Dictionary<string, string>>();

            // MergeDuplicates is handed to the container, which sorts added rows into the valid,
            // duplicate and malformed lists read further down.
            ParsedInputChecksData parsedInputCheckData = new ParsedInputChecksData(m_configuration.m_sw.m_ioFiles.MergeDuplicates);

            

            int lineNum = 0;

            using (StreamReader sr = new StreamReader(inputFileName))
            {
                string currLine;

                while ((currLine = sr.ReadLine()) != null)
                {
                    if (headerLinesCount > 0) // skipping header lines
                    {
                        headerLinesCount--;
                        allHeaderLines.Add(currLine);
                        continue;
                    }

                    if (currLine.Length == 0)   // dropping malformed / empty lines
                        continue;

                    string[] splittedNumericLine = splitAndValidateStringByColumns(currLine);
                    if (splittedNumericLine.Length == 0)
                        continue;

                    Dictionary<string, string> targetTableTextColumns = null;
                    try
                    {
                        // A null here when the catch runs means extraction itself failed, so there
                        // is nothing to record as invalid data.
                        targetTableTextColumns = null;

                        targetTableTextColumns = InputCheckData.extractStringDictionaryByColumns(inputConfigurationFile, splittedNumericLine);
                        parsedInputCheckData.addParsedData(inputConfigurationFile, targetTableTextColumns);
                    }
                    catch (Exception e)
                    {
                        ZalleRoAPI.s_logger.Error("Malformed exception caught, check out input files " + e.Message);
                        if (!silentMode)
                        {
                            System.Windows.Forms.MessageBox.Show("מבנה לא חוקי לקובץ קלט", "שגיאת קלט", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        if (targetTableTextColumns != null)
                        {
                            parsedInputCheckData.addInvalidData(targetTableTextColumns);
                        }
                    }

                    ++lineNum;
                }
            }

            // true selects column-based parsing of the header lines, with text direction taken
            // from the input configuration.
            List<AcceptorAccountData> arAcceptorAccountsData = parseAcceptorAccountData(inputConfigurationFile, allHeaderLines, true);
            if (arAcceptorAccountsData == null || arAcceptorAccountsData.Count == 0)
            {
                ZalleRoAPI.s_logger.Error("processTextFileParseColumns: got empty acceptorAccountDataList");
                if (!silentMode)
                {
                    MessageBox.Show("אין חשבונות להפקדה");
                }
                return false;
            }
            

            // Silent mode ignores duplicate and malformed rows and writes only the valid list. An
            // empty valid list still gets here, and writeOutputFileSilentMode rejects it.
            if (silentMode)
            {
                if (arAcceptorAccountsData == null || m_inputConfigurationFile == null || parsedInputCheckData == null || parsedInputCheckData.ValidChecksList == null)
                {
                    ZalleRoAPI.s_logger.Error("processTextFileParseColumns: m_inputConfigurationFile == null or parsedInputCheckData == null or parsedInputCheckData.ValidChecksList == null");
                    return false;
                }
                return writeOutputFileSilentMode(arAcceptorAccountsData,
                                    parsedInputCheckData.ValidChecksList, inputConfigurationFile);
            }

            // hasAnyInput decides whether there is anything to show. If not, an empty-list message
            // is shown and nothing opens.
            if (m_inputConfigurationFile == null || parsedInputCheckData == null || !parsedInputCheckData.hasAnyInput())
            {
                MessageBox.Show("רשימת צ'קים ריקה");
                return false;
            }

            // The form receives this processor, the current input and all three result lists, and
            // opens modal or as its own message loop depending on GUIMode.
            var savedChangesForm = new DepositMainForm(this,
                    m_inputConfigurationFile,
                    parsedInputCheckData.ValidChecksList,
                    parsedInputCheckData.DuplicateChecksList,
                    parsedInputCheckData.MalformattedLines,
                    arAcceptorAccountsData,
                    m_configuration);
            runDepositMainForm(savedChangesForm);
            return true;
        }

        /// <summary>
        /// Same flow as the column parser, but the whole line goes to position-based extraction
        /// with no numeric filtering. Failures are only logged, with their stack trace, and no
        /// message box is shown. In stand-alone mode the form opens with accounts only, and the
        /// parsed cheques are not shown.
        /// </summary>
        private bool processTextFileParsePositions(IN_File inputConfigurationFile, string inputFileName, bool silentMode)
        {
            StreamReader sr = new StreamReader(inputFileName);

            string currLine;

            int headerLinesCount = inputConfigurationFile.Header;
            List<string> allHeaderLines = new List<string>();

            ParsedInputChecksData parsedInputCheckData = new ParsedInputChecksData(m_configuration.m_sw.m_ioFiles.MergeDuplicates);

            while ((currLine = sr.ReadLine()) != null)
            {
                if (headerLinesCount > 0) // skipping header lines
                {
                    headerLinesCount--;
                    allHeaderLines.Add(currLine);
                    continue;
                }

                if (currLine.Length == 0)   // dropping malformed / empty lines
                    continue;

                Dictionary<string, string> targetTableTextColumns = null;
                try
                {
                    targetTableTextColumns = null;
                    targetTableTextColumns = InputCheckData.extractStringDictionaryByPositions(inputConfigurationFile, currLine);

                    parsedInputCheckData.addParsedData(inputConfigurationFile, targetTableTextColumns);
                }
                catch (Exception e)
                {
                    ZalleRoAPI.s_logger.Error("Parsing exception caught: " + e.Message + ", with stack: " + e.StackTrace + ", check out input files");
                    if (targetTableTextColumns != null)
                    {
                        parsedInputCheckData.addInvalidData(targetTableTextColumns);
                    }
                }
            }

            sr.Close();

            // false selects position-based parsing of the header lines for the account data.
            List<AcceptorAccountData> arAcceptorAccountsData = parseAcceptorAccountData(inputConfigurationFile, allHeaderLines, false);
            if (arAcceptorAccountsData == null || arAcceptorAccountsData.Count == 0)
            {
                ZalleRoAPI.s_logger.Error("processTextFileParseColumns: got null or empty acceptorAccountDataList");
                if (!silentMode)
                {
                    MessageBox.Show("אין חשבונות להפקדה");
                }
                return false;
            }

            if (m_configuration.StandAlone)
            {
                var savedChangesForm = new DepositMainForm(m_configuration, arAcceptorAccountsData);
                runDepositMainForm(savedChangesForm);
                return true;
            }

            // Unlike the column parser, this path checks for an empty valid list itself before
            // calling the silent writer.
            if (silentMode)
            {
                if (parsedInputCheckData.ValidChecksList == null || parsedInputCheckData.ValidChecksList.Count == 0)
                {
                    ZalleRoAPI.s_logger.Error("processTextFileParseColumns: silent mode: parsedInputCheckData.ValidChecksList == null || parsedInputCheckData.ValidChecksList.Count == 0");
                    return false;
                }
                return writeOutputFileSilentMode(arAcceptorAccountsData,
                                    parsedInputCheckData.ValidChecksList, inputConfigurationFile);
            }

            if (!parsedInputCheckData.hasAnyInput())
            {
                MessageBox.Show("רשימת צ'קים ריקה");
                return false;
            }

            var savedChangesForm2 = new DepositMainForm(this,
                    m_inputConfigurationFile,
                    parsedInputCheckData.ValidChecksList,
                    parsedInputCheckData.DuplicateChecksList,
                    parsedInputCheckData.MalformattedLines,
                    arAcceptorAccountsData,
                    m_configuration);
            runDepositMainForm(savedChangesForm2);
            return true;
        }

        /// <summary>
        /// Builds at most one account from the workbook, when accountFields.Enable is exactly "ON",
        /// then one account per output file with its AllowedForDeposit flag set. The cheques are
        /// then read by CheckDataExcelParser. A missing workbook, or an enabled but unreadable
        /// account block, returns false.
        /// </summary>
        private bool processExcelFile(IN_File inputConfigurationFile, string inputFileName, bool silentMode)
        {
            if (!File.Exists(inputFileName))
            {
                ZalleRoAPI.s_logger.Error("processExcelFile: file " + inputFileName + " does not exist");
                return false;
            }

            List<AcceptorAccountData> arAcceptorAccountsData = new List<AcceptorAccountData>();

            if (inputConfigurationFile.accountFields.Enable.Equals("ON"))
            {
                AcceptorAccountData acceptorAccountData = CheckDataExcelParser.parseAcceptorAccountData(inputConfigurationFile.accountFields, inputFileName);
                if (acceptorAccountData == null)
                {
                    ZalleRoAPI.s_logger.Error("processExcelFile: got empty acceptorAccountDataList");
                    if (!silentMode)
                    {
                        MessageBox.Show("אין חשבונות להפקדה");
                    }
                    return false;
                }

                arAcceptorAccountsData.Add(acceptorAccountData);
            }

            // without this piece, for deposit of checks from Excel files, there were empty valid banks
            if (m_configuration.m_sw.m_ioFiles.outFiles != null && m_configuration.m_sw.m_ioFiles.outFiles.outFiles != null)
            foreach (OUT_File outputConfigurationFile in m_configuration.m_sw.m_ioFiles.outFiles.outFiles)
            {
                AcceptorAccountData acceptorAccountData = AcceptorAccountData.parseAccountDataByConstValuesOutFile(outputConfigurationFile);
                acceptorAccountData.AllowedForDeposit = accountAllowedForDeposit(acceptorAccountData);
                arAcceptorAccountsData.Add(acceptorAccountData);
            }

            // Read data of each checks form Exel file
            ParsedInputChecksData parsedInputCheckData = CheckDataExcelParser.parseExcelDataIntoCheckArray(inputConfigurationFile, inputFileName, m_configuration.m_sw.m_ioFiles.MergeDuplicates);

            // writeOutputFileSilentMode accepts exactly one account. A workbook account plus any
            // output-file account, or two output files, makes the silent run fail there. For
            // example, one workbook account and two output files give three accounts.
            if (silentMode)
            {
                if (arAcceptorAccountsData == null || parsedInputCheckData.ValidChecksList == null || parsedInputCheckData.ValidChecksList.Count == 0)
                {
                    ZalleRoAPI.s_logger.Error("processExcelFile: silent mode: (acceptorAccountDataList == null || parsedInputCheckData.ValidChecksList == null || parsedInputCheckData.ValidChecksList.Count == 0 ");
                    return false;
                }
                return writeOutputFileSilentMode(arAcceptorAccountsData, parsedInputCheckData.ValidChecksList, inputConfigurationFile);
            }

            if (!parsedInputCheckData.hasAnyInput())
            {
                MessageBox.Show("רשימת צ'קים ריקה");
                return false;
            }
           
            var savedChangesForm = new DepositMainForm(this,
                                         m_inputConfigurationFile,
                                        parsedInputCheckData.ValidChecksList,
                                        parsedInputCheckData.DuplicateChecksList,
                                        parsedInputCheckData.MalformattedLines,
                                        arAcceptorAccountsData,
                                        m_configuration);

            runDepositMainForm(savedChangesForm);
            return true;

        }

        /// <summary>
        /// Builds at most one account from the input header lines, then one per configured output
        /// file. Each account is flagged with AllowedForDeposit rather than filtered out. An
        /// exception in either part returns null instead of a partial list. With neither source
        /// present the list is empty, and callers treat null and empty the same way.
        /// </summary>
        private List<AcceptorAccountData> parseAcceptorAccountData(IN_File inputConfigurationFile, List<string> headerLines, bool parseByColumns)
        {
            List<AcceptorAccountData> arAcceptorAccountsData = new List<AcceptorAccountData>();

            if (inputConfigurationFile != null && inputConfigurationFile.accountFields != null)
            {
                if (inputConfigurationFile.accountFields.Enable.ToUpper().Equals("ON"))
                {
                    try
                    {
                        AcceptorAccountData acceptorAccountData = null;
                        if (parseByColumns)
                        {
                            // Only "L2R", in any case, yields true. Every other value, including
                            // an empty string, is passed to the column parser as false.
                            bool direction = inputConfigurationFile.Direction.ToUpper().Equals("L2R");
                            acceptorAccountData = AcceptorAccountData.parseAccountDataByColumns(direction, inputConfigurationFile.accountFields, headerLines);
                        }
                        else
                        {
                            acceptorAccountData = AcceptorAccountData.parseAccountDataByPosAccountData(headerLines, inputConfigurationFile.accountFields);
                        }

                        acceptorAccountData.AllowedForDeposit = accountAllowedForDeposit(acceptorAccountData);
                        arAcceptorAccountsData.Add(acceptorAccountData);
                    }
                    catch (Exception e)
                    {
                        ZalleRoAPI.s_logger.Error("got exception while accessing the list of output files: " + e.Message + ", Stack: " + e.StackTrace);
                        return null;
                    }
                }
            }

            try
            {
                if (m_configuration.m_sw.m_ioFiles.outFiles != null && m_configuration.m_sw.m_ioFiles.outFiles.outFiles != null)
                {
                    foreach (OUT_File outputConfigurationFile in m_configuration.m_sw.m_ioFiles.outFiles.outFiles)
                    {
                        AcceptorAccountData acceptorAccountData = AcceptorAccountData.parseAccountDataByConstValuesOutFile(outputConfigurationFile);
                        acceptorAccountData.AllowedForDeposit = accountAllowedForDeposit(acceptorAccountData);
                        arAcceptorAccountsData.Add(acceptorAccountData);
                    }
                }
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("got exception while accessing the list of output files: " + e.Message + ", Stack: " + e.StackTrace);
                return null;
            }

            return arAcceptorAccountsData;
        }

        /// <summary>
        /// A null restricted-bank list shows a message (unless silent) and returns false. Each
        /// cheque is then checked in order: an amount at or above MaxAmount throws
        /// CheckSumAboveMaxException, and a cheque from a restricted bank returns true. Order
        /// matters. For [restricted bank, 100] followed by [other bank, over the maximum], the
        /// method returns true at the first cheque and never throws.
        /// </summary>
        public static bool requiresPresence(List<InputCheckData> checkDataList, AcceptorAccountData acceptorAccount,
            bool silent)
        {
            if (acceptorAccount.RestrictedBankNumbers == null)
            {
                if (!silent)
                {
                    MessageBox.Show(@"נכשל הפענוח של רשימת בנקים לבדיקה", "קלט שגוי", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                ZalleRoAPI.s_logger.Error("requiresPresence: failed to parse restricted banks list: ");
                return false;
            }

            foreach (var inputCheckData in checkDataList)
            {
                if (inputCheckData.Amount >= (decimal)acceptorAccount.MaxAmount)
                {
                    if (!silent)
                    {
                        string displayMsg = "קיים צ'ק בסכום גבוה מהסכום המותר להפקדה ללא מסירת הצ'קים לסניף." +
                                            "יש לסמן מחויב הגעה, לשדר את ההפקדה ולמסור את הצ'קים לסניף";
                        MessageBox.Show(displayMsg, "חובת הגעה", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    ZalleRoAPI.s_logger.Debug("requiresPresence: The Check Amount is higher than permitted maximum");
                    throw new CheckSumAboveMaxException();
                }

                // Building an array and calling Any() gives the same result as Any with the
                // predicate: true if the cheque's bank number appears in the list.
                var restrictedBankNumFound = acceptorAccount.RestrictedBankNumbers
                    .Where(bankNo => bankNo == inputCheckData.BankNumber).ToArray().Any();

                if (restrictedBankNumFound)
                {
                    String dispMsg = String.Format("צ'קים המשוכים על בנק {0} ניתן להפקיד רק כמחויבי הגעה", inputCheckData.BankNumber);
                    if (!silent)
                    {
                        MessageBox.Show(dispMsg, "חובת הגעה", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Applies only to one bank type; every other account returns false at once. In silent mode
        /// each cheque from a restricted bank is given HasImagesFlagForArchive = 2, and the loop
        /// goes on to the end, so silent calls always return false. In GUI mode the first such
        /// cheque shows a message and returns true.
        /// </summary>
        public static bool applyHapoalimRestriction(List<InputCheckData> checkDataList, AcceptorAccountData acceptorAccount,
            bool silent)
        {
            if (acceptorAccount.BankType != AcceptorAccountData.Bank.Hapoalim)
            {
                return false;
            }

            if (acceptorAccount.RestrictedBankNumbers == null)
            {
                if (!silent)
                {
                    MessageBox.Show(@"נכשל הפענוח של רשימת בנקים לבדיקה", "קלט שגוי", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                ZalleRoAPI.s_logger.Error("applyHapoalimRestriction: failed to parse restricted banks list: ");
                return false;
            }

            foreach (InputCheckData inputCheckData in checkDataList)
            {
                // BankNumber is cast to int because RestrictedBankNumbers is searched with
                // Contains here, while requiresPresence compares the two values directly.
                if (acceptorAccount.RestrictedBankNumbers.Contains((int)inputCheckData.BankNumber))
                {
                    if (silent)
                    {
                        inputCheckData.HasImagesFlagForArchive = 2;
                    }
                    else
                    {
                        MessageBoxIcon icon = MessageBoxIcon.Hand;
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        MessageBox.Show("לא ניתן לשדר הפקדות הכוללות צ’קים המשוכים על בנקים ברשות הפלסטינאית", "צ'ק מוגבל", buttons, icon);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Does nothing until writeDepositFile has built a generator. After that it reports on the
        /// last generator built, by any instance.
        /// </summary>
        public static void showFinalReport()
        {
            if (m_depositGenerator != null)
            {
                m_depositGenerator.showFinalReport();
            }
        }

        public static void showFinalReport(List<InputCheckData> cashChecks,
            List<InputCheckData> deferredChecks)
        {
            if (m_depositGenerator != null)
            {
                m_depositGenerator.showFinalReport(cashChecks, deferredChecks);
            }
        }

        /// <summary>
        /// True for exactly one bank type. writeDepositFile also exempts that type from its early
        /// exit when no transfer is configured.
        /// </summary>
        public bool isCyberArkEnabled(AcceptorAccountData acceptorAccountData)
        {
            return acceptorAccountData.BankType == AcceptorAccountData.Bank.Discount;
        }

        /// <summary>
        /// Runs the post-process program and blocks until it exits. Only an empty path or an
        /// exception gives false. A path that names no file is logged and still gives true. The
        /// quoted path is used only for the log line, since ProcessStartInfo takes the unquoted
        /// full name.
        /// </summary>
        public static bool runPostprocessImpl(string postprocessExePath, string commandLineArguments, string tempFolderPath)
        {
            if (string.IsNullOrEmpty(postprocessExePath))
            {
                ZalleRoAPI.s_logger.Debug("runPostprocessExe: postprocess exe is empty or null");
                return false;
            }

            try
            {
                FileInfo fi = new FileInfo(postprocessExePath);
                if (fi.Exists)
                {
                    postprocessExePath = fi.FullName;
                    if (postprocessExePath.Contains(' '))
                    {
                        postprocessExePath = "\"" + postprocessExePath + "\"";
                    }

                    ZalleRoAPI.s_logger.Info("runPostprocessExe, run command: " + postprocessExePath);

                    ProcessStartInfo psi = null;
                    if (string.IsNullOrEmpty(commandLineArguments))
                    {
                        psi = new ProcessStartInfo(fi.FullName);
                    }
                    else
                    {
                        // Any character outside 7-bit ASCII in the argument counts. The argument
                        // is then treated as a file path: it is copied over tempFolder\temp.ini
                        // and that copy's path is passed instead.
                        bool hasNonAsciiConfigPath = Regex.IsMatch(commandLineArguments, @"[^\x00-\x7F]+");
                        if (hasNonAsciiConfigPath)
                        {
                            string tempConfigFilePath = string.Format("{0}{1}temp.ini", tempFolderPath, Path.DirectorySeparatorChar);
                            File.Copy(commandLineArguments, tempConfigFilePath, true);
                            commandLineArguments = tempConfigFilePath;
                        }

                        // An argument with a space is wrapped in quotes so it reaches the program
                        // as one argument. For example, C:\My Files\a.ini becomes "C:\My
                        // Files\a.ini".
                        if (commandLineArguments.Contains(' '))
                        {
                            commandLineArguments = "\"" + commandLineArguments + "\"";
                        }

                        psi = new ProcessStartInfo(fi.FullName, commandLineArguments);
                    }

                    // Standard output is redirected and read to the end. WaitForExit blocks this
                    // thread, which is a pool thread when called through runPostprocessExe, until
                    // the tool exits.
                    psi.RedirectStandardOutput = true;
                    psi.UseShellExecute = false;
                    psi.CreateNoWindow = true;

                    Process p = new Process();
                    p.StartInfo = psi;

                    p.Start();
                    // All output is read before WaitForExit, so the child never blocks on a full
                    // output pipe while this thread waits for it to exit.
                    p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                }
                else
                {
                    ZalleRoAPI.s_logger.Debug("runPostprocessExe: postprocess exe doesn't exist: " + postprocessExePath);
                }
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("runPostprocessExe: Process.Start threw exception: " + e.Message + "path: " + postprocessExePath + e.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A thin wrapper: the manager's own runTransfer result tells whether this one file was
        /// uploaded.
        /// </summary>
        public static bool runSFTPUpload(SFTPFilesManager manager, string fileName)
        {
            return manager.runTransfer(SFTPFilesManager.Transfer.Upload, fileName);
        }

        /// <summary>
        /// A download names no file, so null is passed and the manager decides what to fetch.
        /// </summary>
        public static bool runSFTPDownload(SFTPFilesManager manager)
        {
            return manager.runTransfer(SFTPFilesManager.Transfer.Download, null);
        }

        /// <summary>
        /// Both the path and the arguments must be non-empty. The program then runs on a new task
        /// stored in s_task, and true is returned as soon as it is started. The program's own
        /// result ends up in the task, not in this return value. Callers that need the program
        /// finished wait on s_task.
        /// </summary>
        private static bool runPostprocessExe(string postprocessExePath, string commandLineArgs, string tempFolderPath)
        {
            if (!postprocessExePath.NonEmpty() || !commandLineArgs.NonEmpty())
            {
                ZalleRoAPI.s_logger.Debug("runPostprocessExe got null or empty PostprocessExePath or PostProcessExeCommandLineArgs");
                return false;
            }

            s_task = Task.Factory.StartNew(() => { return runPostprocessImpl(postprocessExePath, commandLineArgs, tempFolderPath); });
            return true;
        }

        //  normalize the settings of the post-process ini file
        //  Returns:
        //  false if the file doesn't exist or nothing had to be changed
        //  true if the file was rewritten
        private static bool substituteStringsInIniFile(string fileName, string outputFileName)
        {
            // Rewrites only lines that start with one of six exact, case-sensitive keys and copies
            // all other lines unchanged. The file is written back only when at least one line
            // changed.
            if ((!fileName.NonEmpty()) || (!File.Exists(fileName)))
            {
                ZalleRoAPI.s_logger.Error("substituteStringsInIniFile: file " + fileName + "doesn't exist, bailing out");
                return false;
            }

            List<string> fileLines = new List<string>();

            bool fileModified = false;
            using (var reader = new StreamReader(fileName, win1255))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("FilePattern="))
                    {
                        // A pattern ending in "*.*" or "*.zip" is kept. Anything else, for example
                        // "FilePattern=*.txt", becomes "FilePattern=*.*".
                        if (!line.EndsWith("*.*") && !line.EndsWith("*.zip"))
                        {
                            fileModified = true;
                            line = "FilePattern=*.*";
                        }
                    }
                    else if (line.StartsWith("AddTimeStamp="))
                    {
                        if (!line.EndsWith("NO"))
                        {
                            fileModified = true;
                            line = "AddTimeStamp=NO";
                        }
                    }
                    else if (line.StartsWith("AddTimestampOnArchive="))
                    {
                        if (!line.EndsWith("NO"))
                        {
                            fileModified = true;
                            line = "AddTimestampOnArchive=NO";
                        }
                    }
                    else if (line.StartsWith("FolderName="))
                    {
                        // The line is kept only when it already ends with the output path and that
                        // path is absolute. A relative output such as "out" is resolved against
                        // the current directory, giving for example "FolderName=C:\app\out".
                        if ((!line.EndsWith(outputFileName))||(!IsFullPath(outputFileName)))
                        {
                            fileModified = true;
                            var outputDir = new FileInfo(outputFileName);
                            line = "FolderName=" + outputDir.FullName;
                        }
                    }
                    else if (line.StartsWith("SafeFolderName="))
                    {
                        // Only a value ending in exactly this folder is replaced. Any other
                        // SafeFolderName value is left as it is.
                        if ( line.EndsWith(@"=Root\Keshev"))
                        {
                            fileModified = true;
                            line = @"SafeFolderName=Root\KeshevPic";
                        }
                    }
                    else if (line.StartsWith("DisplayInteractiveMsg=") && !line.EndsWith("=YES"))
                    {
                        fileModified = true;
                        line = "DisplayInteractiveMsg=YES";
                    }
                    fileLines.Add(line);
                }
            }
            // write back to ini only if it was modified
            if (fileModified)
            {
                // The old file is deleted and the collected lines are written in the same code
                // page, each ending with a newline.
                File.Delete(fileName); // to make sure that the next write won't fail

                using (var sw = new StreamWriter(fileName, false, win1255))
                {
                    foreach (string l in fileLines)
                    {
                        sw.WriteLine(l);
                    }
                }
            }
            else
            {
                // Reached when no line needed a change. The method then returns false, just as for
                // a missing file.
                ZalleRoAPI.s_logger.Debug("substituteStringsInIniFile: no changes found in file " + fileName + "doesn't exist, skip overwrite");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Relays the start of an upload to subscribers with the original sender and arguments.
        /// </summary>
        public void handleSftpUploadStarted(object sender, System.EventArgs e)
        {
            if (SftpUploadStarted != null)
            {
                SftpUploadStarted(sender, e);
            }
        }

        /// <summary>
        /// An upload that completes marks the transfer as succeeded before subscribers are told.
        /// </summary>
        public void handleSftpUploadCompleted(object sender, System.EventArgs e)
        {
            this.m_fileTransferSucceded = true;

            if (SftpUploadCompleted != null)
            {
                SftpUploadCompleted(sender, e);
            }
        }

        /// <summary>
        /// Relays the start of a download to subscribers unchanged.
        /// </summary>
        public void handleSftpDownloadStarted(object sender, System.EventArgs e)
        {
            if (SftpDownloadStarted != null)
            {
                SftpDownloadStarted(sender, e);
            }
        }

        /// <summary>
        /// A completed download counts as success. The per-account marker file is created before
        /// subscribers run, so isSftpTranferSuccededAtLeastOnce sees it from then on.
        /// </summary>
        public void handleSftpDownloadCompleted(object sender, System.EventArgs e)
        {
            m_fileTransferSucceded = true;

            SftpTransferEventArgs sftpArgs = e as SftpTransferEventArgs;
            // in case SFTP succeeded mark that fact in the file for the account
            this.markSftpTranferSucceededInFile(sftpArgs.bankFtpConfiguration);

            if (SftpDownloadCompleted != null)
            {
                SftpDownloadCompleted(sender, e);
            }
        }

        /// <summary>
        /// A failure sets the flag to the opposite of "this bank and account has succeeded before".
        /// With a marker file present the flag becomes false. With no earlier success it becomes
        /// true.
        /// </summary>
        public void handleSftpTransferFailed(object sender, System.EventArgs e)
        {
            SftpTransferEventArgs sftpArgs = e as SftpTransferEventArgs;

            m_fileTransferSucceded = !isSftpTranferSuccededAtLeastOnce(sftpArgs.bankFtpConfiguration.BankNumber, sftpArgs.bankFtpConfiguration.Account);

            if (SftpTransportFailed != null)
            {
                SftpTransportFailed(sender, e);
            }
        }

        /// <summary>
        /// Relays the slow-transfer warning start unchanged.
        /// </summary>
        public void handleSlowSftpWarningStart(object sender, System.EventArgs e)
        {
            if (SlowSftpWarningStart != null)
            {
                SlowSftpWarningStart(sender, e);
            }
        }

        /// <summary>
        /// Relays the slow-transfer warning stop unchanged.
        /// </summary>
        public void handleSlowSftpWarningStop(object sender, System.EventArgs e)
        {
            if (SlowSftpWarningStop != null)
            {
                SlowSftpWarningStop(sender, e);
            }
        }
        
        /// <summary>
        /// Returns the CI3GS folder under the user's roaming application-data folder and creates it
        /// on first use. The marker files are kept there.
        /// </summary>
        public static string getAppDataFolderEnsureCreated()
        {
            string appDataDirectoryName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string ci3gsDirectoryName = string.Format("{0}{1}CI3GS", appDataDirectoryName, Path.DirectorySeparatorChar);
            if (!Directory.Exists(ci3gsDirectoryName))
            {
                ZalleRoAPI.s_logger.Debug("getAppDataFolderEnsureCreated: create app data directory for CI3GS: " + ci3gsDirectoryName);
                Directory.CreateDirectory(ci3gsDirectoryName);
            }
            return ci3gsDirectoryName;
        }

        /// <summary>
        /// Writes the marker file once. For bank 12 and account "345" the name is
        /// "12_345_sftp_success.txt". Only its existence is checked later, so its content does not
        /// matter. The name format must match isSftpTranferSuccededAtLeastOnce.
        /// </summary>
        private void markSftpTranferSucceededInFile(FtpConfiguration.Bank bankFtpConfiguration)
        {
            string ci3gsDirectoryName = getAppDataFolderEnsureCreated();
            string sftpSuccessFileName = string.Format("{0}{1}{2}_{3}_sftp_success.txt",
                ci3gsDirectoryName,
                Path.DirectorySeparatorChar,
                bankFtpConfiguration.BankNumber,
                bankFtpConfiguration.Account);

            if (!File.Exists(sftpSuccessFileName))
            {
                ZalleRoAPI.s_logger.Debug("markSftpTranferSucceededInFile: mark sftp transfer succeded for account " + bankFtpConfiguration.Account + ". Create file " + sftpSuccessFileName);

                File.WriteAllText(sftpSuccessFileName, "1");
            }
        }

        /// <summary>
        /// Builds the same bank_account file name as markSftpTranferSucceededInFile and reports
        /// whether that file exists.
        /// </summary>
        public static bool isSftpTranferSuccededAtLeastOnce(int bankNum, string accountNum)
        {
            string ci3gsDirectoryName = getAppDataFolderEnsureCreated();
            string sftpSuccessFileName = string.Format("{0}{1}{2}_{3}_sftp_success.txt",
                ci3gsDirectoryName,
                Path.DirectorySeparatorChar,
                bankNum,
                accountNum);

            bool fileExists = File.Exists(sftpSuccessFileName);
            if (fileExists)
            {
                ZalleRoAPI.s_logger.Debug("isSftpTranferSuccededAtLeastOnce: File " + sftpSuccessFileName + " exists: found successfull SFTP for account " + accountNum);
            }
            else
            {
                ZalleRoAPI.s_logger.Debug("isSftpTranferSuccededAtLeastOnce: File " + sftpSuccessFileName + " doesn't exist: no successfull SFTP so far for account " + accountNum);
            }

            return fileExists;
        }

        /// <summary>
        /// Prepares Sftp manager.
        /// Currently only checks for private key.
        /// </summary>
        private void try2EnableSftp(AcceptorAccountData acceptorAccountData)
        {
            // Returns early without an FTP configuration or when the bank is not permitted for
            // SFTP. Otherwise it looks up a bank setting with false as the second argument
            // (writeDepositFile uses true), prepares a session manager, runs its first-time
            // operations and records whether the private key is missing. Both callers catch its
            // exceptions, so a failure here does not stop the deposit.
            ZalleRoAPI.s_logger.Debug("Deposit processor:try2EnableSftp start");
            if (m_configuration.FtpConfig == null)
            {
                ZalleRoAPI.s_logger.Debug("Deposit processor:try2EnableSftp no FTP conifg. Bailing out");
                return;
            }

            if (acceptorAccountData.sftpPermittedForBank())
            {
                ZalleRoAPI.s_logger.Debug($"try2EnableSftp: looking for bank number {acceptorAccountData.BankNumber} among the following: ");
                FtpConfiguration.Bank ftpBankConfiguration = m_configuration.FtpConfig.findAnyAppropriateSetting(acceptorAccountData, false);
                if (ftpBankConfiguration == null)
                {
                    ZalleRoAPI.s_logger.Debug($"Deposit processor: No valid configuration for bank {acceptorAccountData.BankNumber}");
                    return;
                }

                SftpSessionManager sftpManager = SFTPFilesManager.createSessionManager(acceptorAccountData, m_configuration.FtpConfig, ftpBankConfiguration, acceptorAccountData.OutputPath, m_configuration.m_sw.m_ioFiles.ArchivePath);
                sftpManager.FileTransferConfiguration = ftpBankConfiguration;
                sftpManager.performFirstTimeOperations();
                SftpPrivateKeyMissing = sftpManager.PrivateKeyMissing;
            }
            ZalleRoAPI.s_logger.Debug("Deposit processor:try2EnableSftp end");
        }

        /// <summary>
        /// With an empty cheque list, it shows an error and returns false. Otherwise it builds the
        /// generator, and either deposits through the Deposit2Chex path or writes the deposit file
        /// and normalises the post-process ini. It then sends by SFTP or starts the post-process
        /// program, or skips transfer, and writes the archive. On the normal path it returns the
        /// shared transfer flag.
        /// </summary>
        public bool writeDepositFile(string inputDirName, AcceptorAccountData acceptorAccountData, OutputExtraProperties extraProperties, List<InputCheckData> checkDataList)
        {
            if (checkDataList.Count > 0)
            {
                string inputFileNameString = string.Empty;
                // In stand-alone runs there is no input file, so the generator gets an empty input
                // name and a warning is logged.
                if (( null != m_inputConfigurationFile) && (m_inputConfigurationFile.FullPath.NonEmpty()))
                {
                    inputFileNameString = m_inputConfigurationFile.FullPath;
                }
                else
                {
                    ZalleRoAPI.s_logger.Warn("Got null m_inputConfigurationFile or Input file - Stand Alone mode?");
                }

                m_depositGenerator = DepositGenerator.createGenerator(inputFileNameString, inputDirName, acceptorAccountData, extraProperties, checkDataList);
                if (m_depositGenerator == null)
                {
                    return false;
                }

                // This branch returns before the deposit file, ini and transfer steps. The archive
                // is written only when depositToChex succeeds.
                if (acceptorAccountData.Deposit2Chex)
                {
                    ZalleRoAPI.s_logger.Debug("Deposit2Chex enabled");
                    ChexDeposit cd = new ChexDeposit(m_configuration);
                    // The cheques' images are uploaded: fetched first where no screen has, as for a deposit file.
                    checkDataList.ForEach(check => check.fetchImages());
                    bool res;
                    if (res = cd.depositToChex(acceptorAccountData, checkDataList))
                    {
                        ZalleRoAPI.s_logger.Error("Deposit2Chex succeeded");
                        m_depositGenerator.calculateTotalAmountOfDeposit();
                        m_depositGenerator.generateArchive(false, ArchiveDataHolder.SentBy.Chex);
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Error("Deposit2Chex failed");
                    }

                    return res;
                }

                try
                {
                    this.try2EnableSftp(acceptorAccountData);
                }
                catch (Exception e)
                {
                    ZalleRoAPI.s_logger.Error("Exception occurred in writeDepositFile: try2EnableSftp: " + e.Message + ", stack: " + e.StackTrace);
                }

                // The generator writes the deposit file itself. A failure shows a message and
                // stops before any transfer.
                if (!m_depositGenerator.writeDepositFile())
                {
                    MessageBox.Show("שגיאה בשמירה לארכיון הפקדות");
                    return false;
                }

                bool fileIsSentBySft = false;
                ArchiveDataHolder.SentBy sentBy = ArchiveDataHolder.SentBy.NA;
                try
                {
                    // writes to the post-process ini file
                    substituteStringsInIniFile(acceptorAccountData.PostProcessExeCommandLineArgs, acceptorAccountData.OutputPath);
                }
                catch (Exception e)
                {
                    ZalleRoAPI.s_logger.Error("exception occurred during substituteStringsInIniFile() call: " + e.Message + " " + e.StackTrace);
                    // Before returning, the method waits for any post-process task left by an
                    // earlier call, so it is not still running when this call ends.
                    if (s_task != null)
                    {
                        s_task.Wait();
                    }

                    return false;
                }

                // SFTP counts as enabled only when the FTP configuration has a setting for this
                // account, looked up with true as the second argument.
                bool sftpEnabled = (m_configuration.FtpConfig == null) ? false : m_configuration.FtpConfig.findAnyAppropriateSetting(acceptorAccountData, true) != null;
                if (!sftpEnabled)
                {
                    // No SFTP setting, a bank type other than the one isCyberArkEnabled accepts,
                    // and no missing key: the archive is written as not sent, and the flag is set
                    // to true and returned.
                    if (acceptorAccountData.BankType != AcceptorAccountData.Bank.Discount && !this.SftpPrivateKeyMissing)
                    {
                        ZalleRoAPI.s_logger.Info("SFTP and CyberArk are Disabled. Bailing out");
                        m_depositGenerator.generateArchive(false, ArchiveDataHolder.SentBy.NA);
                        return m_fileTransferSucceded = true;
                    }
                }

                // With no FTP configuration this is true. Otherwise it is simply !sftpEnabled. So
                // the SFTP branch below runs exactly when an FTP configuration exists and a
                // setting was found.
                bool cyberArkEnabled = (m_configuration.FtpConfig == null) ? true : sftpEnabled == false;
                // The post-process scan runs unless this is a stand-alone run for a bank type
                // other than the one isCyberArkEnabled accepts.
                bool doRunScan = (!m_configuration.StandAlone) || (acceptorAccountData.BankType == AcceptorAccountData.Bank.Discount);
                if (!cyberArkEnabled)
                {
                    SFTPFilesManager sftpManager = new SFTPFilesManager(this, m_configuration, acceptorAccountData, extraProperties.ArchivePath);

                    int backupfilesCount = 0;
                    if (sftpManager.FileTransferConfiguration != null)
                    {
                        bool uploadFailed = false;

                        // The zip goes first, then the output file. Names that are empty or point
                        // to missing files are skipped and not counted.
                        List<string> filesToSend = new List<string>();
                        filesToSend.Add(m_depositGenerator.ZipFileName);
                        filesToSend.Add(m_depositGenerator.OutputFileName);

                        foreach (string fileName in filesToSend)
                        {
                            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                            {
                                try
                                {
                                    if (!uploadFailed)
                                    {                                                        
                                        // A false result from the upload returns false at once,
                                        // without writing an archive. An exception instead writes
                                        // the archive with the current state, clears the flag and
                                        // leaves the loop.
                                        fileIsSentBySft = runSFTPUpload(sftpManager, fileName);
                                        if (fileIsSentBySft)
                                        {
                                            sentBy = ArchiveDataHolder.SentBy.SFTP;
                                            ++backupfilesCount;
                                        }
                                        else
                                        {
                                            sentBy = ArchiveDataHolder.SentBy.NA;
                                            return false;
                                        }
                                    }
                                    else if (doRunScan)
                                    {
                                        sentBy = ArchiveDataHolder.SentBy.Cyberark;
                                        runPostprocessExe(acceptorAccountData.PostprocessExePath, acceptorAccountData.PostProcessExeCommandLineArgs, m_configuration.m_hw.m_scan.Path);
                                        DepositGenerator.copyCyberarkFiles2ArchiveFolder(acceptorAccountData.PostprocessExePath, extraProperties.ArchivePath);
                                    }
                                    else
                                    {
                                        sentBy = ArchiveDataHolder.SentBy.NA;
                                    }
                                }
                                catch (Exception e)
                                {
                                    uploadFailed = true;
                                    ZalleRoAPI.s_logger.Info("SFTP transfer failed. got exception: " + e.Message + ", stack is " + e.StackTrace);
                                    m_depositGenerator.generateArchive(fileIsSentBySft, sentBy);
                                    m_fileTransferSucceded = false;
                                    sentBy = ArchiveDataHolder.SentBy.NA;
                                    break;
                                }
                            }
                        }

                        // Backup and download happen only when every expected file was uploaded.
                        // If the manager expects 2 and only the output file existed, the count is
                        // 1, and the method warns and returns false. Otherwise the flag becomes
                        // the download result.
                        if ((sentBy == ArchiveDataHolder.SentBy.SFTP) && (backupfilesCount == sftpManager.getBackupFilesNumber()))
                        {
                            sftpManager.backupUploadedFiles();
                            m_fileTransferSucceded = runSFTPDownload(sftpManager);
                        }
                        else
                        {
                            ZalleRoAPI.s_logger.Warn("the number of sent files and backed up files mismatch");
                            m_fileTransferSucceded = false;
                            return false;
                        }
                    }
                }
                else if (doRunScan)
                {
                    // runPostprocessExe only reports that the program was started, so the flag
                    // here means "launched". The static copy runs right after the launch, and the
                    // instance copy below runs after the task has finished.
                    sentBy = ArchiveDataHolder.SentBy.Cyberark;
                    m_fileTransferSucceded = runPostprocessExe(acceptorAccountData.PostprocessExePath, acceptorAccountData.PostProcessExeCommandLineArgs, m_configuration.m_hw.m_scan.Path);
                    DepositGenerator.copyCyberarkFiles2ArchiveFolder(acceptorAccountData.PostprocessExePath, extraProperties.ArchivePath);
                }
                else
                {
                    ZalleRoAPI.s_logger.Info("SFTP and CyberArk are Disabled. Bailing out");
                    m_depositGenerator.generateArchive(false, ArchiveDataHolder.SentBy.NA);
                    return m_fileTransferSucceded = true;
                }

                // Waits for the post-process program, so the copy and the archive below see its
                // finished output.
                if (s_task != null)
                {
                    s_task.Wait();
                }

                if ((sentBy == ArchiveDataHolder.SentBy.Cyberark) && m_fileTransferSucceded)
                {
                    m_depositGenerator.copyCyberarkFiles2ArchiveFolder(acceptorAccountData.PostprocessExePath);
                }

                // The archive records whether SFTP sent the file and by which route the deposit
                // went.
                m_depositGenerator.generateArchive(fileIsSentBySft, sentBy);
            }
            else
            {
                ZalleRoAPI.s_logger.Info("The list of checks is empty");
                MessageBox.Show("שגיאה בשמירה לארכיון הפקדות");
                return false;
            }

            // This may differ from what this method set, because the SFTP event handlers assign
            // the same field during the transfer.
            return m_fileTransferSucceded;
        }

        /// <summary>
        /// Gives false, and clears the flag, for bank types other than the one isCyberArkEnabled
        /// accepts. If the account has never had an SFTP success, it starts the post-process
        /// program and copies its files to the archive, returning whether the start succeeded.
        /// Otherwise it shows a dialog and returns false.
        /// </summary>
        private bool runCyberArkInCaseSftpFailed(AcceptorAccountData acceptorAccountData, SFTPFilesManager manager, OutputExtraProperties extraProperties)
        {
            if (!this.isCyberArkEnabled(acceptorAccountData))
            {
                ZalleRoAPI.s_logger.Info("runCyberArkInCaseSftpFailed CyberArk is disabled");
                m_fileTransferSucceded = false;
                return false;
            }

            bool bankSftSucceededAtLeastOnce = isSftpTranferSuccededAtLeastOnce(manager.m_sftpSessionManager.FileTransferConfiguration.BankNumber, 
                manager.m_sftpSessionManager.FileTransferConfiguration.Account);

            if (!bankSftSucceededAtLeastOnce)
            {
                bool cyberRes = runPostprocessExe(acceptorAccountData.PostprocessExePath, 
                    acceptorAccountData.PostProcessExeCommandLineArgs,
                    m_configuration.m_hw.m_scan.Path);
                if (cyberRes)
                {
                    DepositGenerator.copyCyberarkFiles2ArchiveFolder(acceptorAccountData.PostprocessExePath, 
                        extraProperties.ArchivePath);
                    return true;
                }
                else
                {
                    return false;
                }                
            }
            else
            {
                // Cyberark execution is disabled if there has already been a successful sftp transfer
                LongErrorMsgDlg dlg = new LongErrorMsgDlg();
                dlg.ShowDialog();
                m_fileTransferSucceded = false;
                return false;
            }
        }

        public static string convertAmountToString(decimal amount)
        {
            // Formatted with two decimals in the current culture, after which every "." is
            // removed. For example 12.5 gives "12.50" then "1250", 1.234 gives "1250"'s sibling
            // "1.23" then "123", and -3.1 gives "-310".
            string theText = amount.ToString("0.00");
            return Regex.Replace(theText, @"\.", ""); 
        }

        public static string convertAmountToStringForArchive(decimal amount)
        {
            ZalleRoAPI.s_logger.Debug(string.Format("convertAmountToStringForArchive start: amount = {0}", amount));
            // Same two-decimal format but keeping the separator, so 12.5 gives "12.50".
            string theText = amount.ToString("0.00");
            ZalleRoAPI.s_logger.Debug("convertAmountToStringForArchive end");
            return theText;
        }

        /// <summary>
        /// Needs exactly one account and a non-empty cheque list. Cheques are split by date against
        /// the current time, and the cash and deferred sets each go to writeDepositFile. The input
        /// file is then optionally deleted, the ini normalised again, and a transfer tried. Any
        /// exception returns false, though deposit files already written stay on disk.
        /// </summary>
        private bool writeOutputFileSilentMode(List<AcceptorAccountData> acceptorAccountDataList, List<InputCheckData> inputCheckDataList, IN_File inputConfigurationFile)
        {
            ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: start");
            try
            {
                if (acceptorAccountDataList == null)
                {
                    ZalleRoAPI.s_logger.Error("writeOutputFileSilentMode: acceptorAccountDataList == null! Exiting");
                    return false;
                }

                if (inputCheckDataList == null)
                {
                    ZalleRoAPI.s_logger.Error("writeOutputFileSilentMode: inputCheckDataList == null! Exiting");
                    return false;
                }

                if (acceptorAccountDataList.Count != 1)
                {
                    ZalleRoAPI.s_logger.Error("writeOutputFileSilentMode: Multiple Acceptor Accounts Data found in silent mode! Exiting");
                    return false;
                }

                if (acceptorAccountDataList.Count == 0)
                {
                    ZalleRoAPI.s_logger.Error("writeOutputFileSilentMode: No Acceptor Accounts Data found in silent mode! Exiting");
                    return false;
                }

                if (inputCheckDataList.Count == 0)
                {
                    ZalleRoAPI.s_logger.Error("no valid deposit check data found in silent mode! Exiting");
                    return false;
                }

                DateTime depositDateTime = DateTime.Now;

                // CheckDate <= LocalDate -> cash
                List<InputCheckData> cashChecks = inputCheckDataList.Where(inputCheck => inputCheck.Date.CompareTo(depositDateTime) <= 0).ToList();

                // CheckDate > LocalDate -> deferred
                List<InputCheckData> deferredChecks = inputCheckDataList.Where(inputCheck => inputCheck.Date.CompareTo(depositDateTime) > 0).ToList();

                AcceptorAccountData acceptorAccountData = acceptorAccountDataList.First();

                try
                {
                    this.try2EnableSftp(acceptorAccountData);
                }
                catch (Exception e)
                {
                    ZalleRoAPI.s_logger.Error("Exception occurred in try2EnableSftp: " + e.Message + ", stack: " + e.StackTrace);
                }
                ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before isValidAccountType()");
                if (!acceptorAccountData.isValidAccountType())
                {
                    ZalleRoAPI.s_logger.Error("writeOutputFileSilentMode: got invalid account type for Leumi or Pelronia. bank no:"
                        + acceptorAccountData.BankNumber.ToString() + ", AccountType: " + acceptorAccountData.AccountType.ToString());
                    return false;
                }

                OutputExtraProperties cashExtraProperties = null;
                ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before applyHapoalimRestriction()");
                // In silent mode applyHapoalimRestriction only flags cheques and returns false, so
                // the cash set is written whenever it is non-empty.
                if (!applyHapoalimRestriction(cashChecks, acceptorAccountData, true) && cashChecks.Count > 0)
                {
                    ZalleRoAPI.s_logger.Debug("Gonna write cash files");

                    bool presenceRequired = false;
                    try
                    {
                        if (cashChecks == null)
                        {
                            ZalleRoAPI.s_logger.Error("writeOutputFileSilentMode: cashChecks is null");
                            return false;
                        }
                        // A cheque at or above the account maximum throws, and the catch below
                        // turns that into presence required instead of failing the run.
                        presenceRequired = requiresPresence(cashChecks, acceptorAccountData, true);
                    }
                    catch (CheckSumAboveMaxException)
                    {
                        presenceRequired = true;
                    }

                    ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before OutputExtraProperties ctor");
                    cashExtraProperties =
                        new OutputExtraProperties(true, //cashCheck - this is the majority of the deposits
                            depositDateTime,
                            presenceRequired,
                             false, //scan by scanner
                             m_configuration,
                            m_inputConfigurationFile.FullPath);
                    
                    ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before InputDirectoryAndFilePatternExtractor ctor");

                    InputDirectoryAndFilePatternExtractor dirParser2 = new InputDirectoryAndFilePatternExtractor(m_inputConfigurationFile);

                    if (!writeDepositFile(dirParser2.DirectoryName, acceptorAccountData, cashExtraProperties, cashChecks))
                    {
                        return false;
                    }
                }

                ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before deferredChecks");
                
                if (deferredChecks.Count > 0)
                {
                    ZalleRoAPI.s_logger.Debug("Gonna write deferred files");

                    // Deferred deposits always require presence. The same variable is reused, so
                    // the archive copy after the transfer uses the deferred set's properties
                    // whenever deferred cheques exist.
                    cashExtraProperties =
                        new OutputExtraProperties(false, //cashCheck,
                            depositDateTime,
                            true,//presenceRequired,
                             false, //scanByScanner
                            m_configuration,
                            m_inputConfigurationFile.FullPath);

                    ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before InputDirectoryAndFilePatternExtractor ctor 2");

                    InputDirectoryAndFilePatternExtractor dirParser = new InputDirectoryAndFilePatternExtractor(m_inputConfigurationFile);

                    if (!writeDepositFile(dirParser.DirectoryName, acceptorAccountData, cashExtraProperties, deferredChecks))
                    {
                        return false;
                    }                    
                }

                ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: after deferredChecks");

                // DeleteAtEnd in any case of "ON" removes the input file after both deposits are
                // written. A failed delete is only logged at debug level.
                if (m_inputConfigurationFile != null && 
                    m_inputConfigurationFile.DeleteAtEnd != null &&
                    m_inputConfigurationFile.DeleteAtEnd.ToUpper().Equals("ON"))
                {
                    // actually delete the input file
                    try
                    {
                        File.Delete(m_inputConfigurationFile.FullPath);
                    }
                    catch (Exception e)
                    {
                        ZalleRoAPI.s_logger.Debug("exception during file deletion: " + e.Message);
                    }
                }

                
                try
                {
                    ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before substituteStringsInIniFile");
                    // writeDepositFile has already normalised this ini. This second call finds
                    // nothing to change unless the file was edited in between.
                    substituteStringsInIniFile(acceptorAccountData.PostProcessExeCommandLineArgs, acceptorAccountData.OutputPath);
                }
                catch (Exception e)
                {
                    ZalleRoAPI.s_logger.Error("writeOutputFileSilentMode: exception occurred during substituteStringsInIniFile() call: " + e.Message + " " + e.StackTrace);
                    if (s_task != null)
                    {
                        s_task.Wait();
                    }
                    return false;
                }

                // Transfer uses the generator from the last writeDepositFile call, which is the
                // deferred one when deferred cheques exist.
                if (m_configuration.FtpConfig != null)
                {
                    // Without a configured archive path, ".\archive" is resolved against the
                    // current directory.
                    string archiveDir = m_configuration.m_sw.m_ioFiles.ArchivePath == null ? ".\\archive" : m_configuration.m_sw.m_ioFiles.ArchivePath;

                    ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before SFTPFilesManager ctor");

                    SFTPFilesManager sftpManager = new SFTPFilesManager(this, m_configuration, acceptorAccountData, archiveDir);
                    if (sftpManager.FileTransferConfiguration != null)
                    {
                        ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before runSFTPTransferImpl()");
                        
                        List<string> filesToSend = new List<string>();
                        filesToSend.Add(m_depositGenerator.OutputFileName);
                        filesToSend.Add(m_depositGenerator.ZipFileName);

                        // The loop stops after the first non-empty name, so only the output file
                        // (or the zip, when the output name is empty) is tried. A failed upload or
                        // download, or an exception, starts the post-process program instead.
                        foreach (string fileName in filesToSend)
                        {
                            if (!string.IsNullOrEmpty(fileName))
                            {
                                try
                                {
                                    bool res = (runSFTPUpload(sftpManager, fileName) && runSFTPDownload(sftpManager));
                                    if (!res)
                                    {
                                        ZalleRoAPI.s_logger.Info("SFTP transfer failed. run CyberArk process");
                                        runPostprocessExe(acceptorAccountData.PostprocessExePath, acceptorAccountData.PostProcessExeCommandLineArgs, m_configuration.m_hw.m_scan.Path);
                                    }
                                    break;
                                }
                                catch (Exception e)
                                {
                                    ZalleRoAPI.s_logger.Error("SFTP transfer threw exception: " + e.Message + ", stack: " + e.StackTrace + ". run CyberArk process");
                                    runPostprocessExe(acceptorAccountData.PostprocessExePath, acceptorAccountData.PostProcessExeCommandLineArgs, m_configuration.m_hw.m_scan.Path);
                                    break;
                                }
                            }
                        }

                        ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: after runSFTPTransferImpl()");
                    }
                    else
                    {                        
                        ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before runPostprocessExe()");
                       
                        bool res = runPostprocessExe(acceptorAccountData.PostprocessExePath, acceptorAccountData.PostProcessExeCommandLineArgs, m_configuration.m_hw.m_scan.Path);
                        // The copy runs only when the program was started and at least one deposit
                        // was written. Otherwise the else branch logs and skips it.
                        if (res && ((cashExtraProperties != null)))
                        {
                            // The post-process program runs on s_task: its files are there once it ends.
                            s_task.Wait();
                            DepositGenerator.copyCyberarkFiles2ArchiveFolder(acceptorAccountData.PostprocessExePath, cashExtraProperties.ArchivePath);
                        }
                        else
                        {
                            ZalleRoAPI.s_logger.Error("extraProperties is null, skip copyCyberarkFiles2ArchiveFolder");
                        }
                        ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: after runPostprocessExe()");
                    }
                }
                else
                {
                    ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: before runPostprocessExe() 2");
                    
                    // Without an FTP configuration the program is started and its files are copied
                    // at once. The wait on s_task comes only after this block.
                    bool res = runPostprocessExe(acceptorAccountDataList.First().PostprocessExePath, acceptorAccountDataList.First().PostProcessExeCommandLineArgs, m_configuration.m_hw.m_scan.Path);
                    if (res && ((cashExtraProperties != null)))
                    {
                        DepositGenerator.copyCyberarkFiles2ArchiveFolder(acceptorAccountData.PostprocessExePath, cashExtraProperties.ArchivePath);
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Error("extraProperties is null, skip copyCyberarkFiles2ArchiveFolder");
                    }
                    ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: after runPostprocessExe() 2");
                }

                // Every route through the transfer step ends here, waiting for a started
                // post-process program before success is reported.
                if (s_task != null)
                {
                    s_task.Wait();
                }
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("writeOutputFileSilentMode: exception occurred: " + e.Message + " " + e.StackTrace);
                return false;
            }
            ZalleRoAPI.s_logger.Debug("writeOutputFileSilentMode: end");
            return true;
        }

        /// <summary>
        /// Runs on a pool thread for the lifetime of one watch. Events are raised on the watcher's
        /// own threads and handed to the observer, while this thread only blocks until the exit
        /// handle is set. It then stops events and disposes the watcher.
        /// </summary>
        private static void RunWaitForFileChanges(Object state)
        {
            SingleInFileChangeObserver observerData = (SingleInFileChangeObserver)state;

            FileSystemWatcher dirWatcher = new FileSystemWatcher();
            dirWatcher.Path = observerData.DirectoryName;
            /* Watch for changes in file and directory names, sizes and
               LastWrite times. */
            dirWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName |
               NotifyFilters.Size | NotifyFilters.LastWrite;
            // A single wildcard pattern from the input path, for example "*.txt". Only matching
            // names raise events.
            dirWatcher.Filter = observerData.FilePattern2Observe;

            // Add event handlers.
            dirWatcher.Created += new FileSystemEventHandler(observerData.OnCreated);
            dirWatcher.Changed += new FileSystemEventHandler(observerData.OnChanged);
            dirWatcher.Deleted += new FileSystemEventHandler(observerData.OnDeleted);
            dirWatcher.Renamed += new RenamedEventHandler(observerData.OnRenamed);
            dirWatcher.Error += new ErrorEventHandler(observerData.OnError);

            // Begin watching.
            dirWatcher.EnableRaisingEvents = true;

            // Wait until the watching is cancelled.
            observerData.m_exitHandle.WaitOne();

            // Reached only after cancelWaitForFileSystemChanges sets the exit handle. Events are
            // stopped before the watcher is disposed.
            dirWatcher.EnableRaisingEvents = false;


            dirWatcher.Changed -= new FileSystemEventHandler(observerData.OnChanged);
            dirWatcher.Created -= new FileSystemEventHandler(observerData.OnCreated);
            dirWatcher.Deleted -= new FileSystemEventHandler(observerData.OnDeleted);

            dirWatcher.Dispose();
        }

        /// <summary>
        /// In GUI mode the form opens modally and any exception from it is logged and swallowed.
        /// Otherwise Application.Run makes it the main form of a message loop on this thread, and
        /// the call blocks until the form closes.
        /// </summary>
        private void runDepositMainForm(DepositMainForm form)
        {
            if (m_configuration.GUIMode)
            {
                try
                {
                    form.ShowDialog();
                }
                catch(Exception e)
                {
                    ZalleRoAPI.s_logger.Error("Exception occurred during runDepositMainForm(). e: " + e.ToString());
                }

            }
            else
            {
                Application.Run(form);
            }
        }

        /// <summary>
        /// Static, so subscribers hear progress from every processor. The sender is always null,
        /// and the arguments are ProgressChangedEventArgs.
        /// </summary>
        public static event EventHandler DepositProgressUpdated;

        /// <summary>
        /// Wraps the percentage in ProgressChangedEventArgs with no user state. Nothing happens
        /// when no one has subscribed.
        /// </summary>
        public static void updateProgressBar(int percentage)
        {
            if (DepositProgressUpdated != null)
            {
                System.ComponentModel.ProgressChangedEventArgs progressChanged = new ProgressChangedEventArgs(percentage, null);
                DepositProgressUpdated(null, progressChanged);
            }
        }
        public static bool IsFullPath(string path)
        {
            // "C:\out" passes. "\out" fails because its root is a lone separator. "out" fails
            // because it is not rooted. A blank string, or one with invalid path characters, also
            // fails.
            return !String.IsNullOrWhiteSpace(path)
                && path.IndexOfAny(Path.GetInvalidPathChars().ToArray()) == -1
                && Path.IsPathRooted(path)
                && !Path.GetPathRoot(path).Equals(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal);
        }
        //See http://stackoverflow.com/q/15793847

        private bool accountAllowedForDeposit(AcceptorAccountData acceptorAccountData)
        {
            // Only the bank number is passed to the configuration to decide whether deposits to
            // the account are allowed.
            return m_configuration.accountAllowedForDeposit(acceptorAccountData.BankNumber);
        }

        public static DepositGenerator getDepositGenerator()
        {
            // Null until the first writeDepositFile call in the process. After that it returns the
            // most recently built generator.
            return m_depositGenerator;
        }
    }



}
