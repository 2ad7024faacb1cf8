/*
 * Holds one check deposit's archive record, built either from a live deposit (first constructor)
 * or by reading an archive text file whose name carries the timestamp, bank, branch, account,
 * check count and total. While loading, header lines of the form Key:value are handed to
 * ArchiveFileParser's dispatch table. Check lines with no colon are kept raw and become
 * InputCheckData only when parsedInputChecksData runs, which saveToFile triggers before rewriting
 * the file. Each instance owns one bank-specific FeedbackFilesHandler, chosen by
 * AcceptorAccount.BankType, which uses SFTP mode and folder when the configuration has an enabled
 * FTP entry for the bank. loadOnDemand, try2DepositAgain and depositSucceeded recompute
 * DepositSucceeded from SentFiles/output folders, an SFTP resend or a distribution log, and
 * persist through saveToFile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Globalization;

namespace ZalleRo
{
  /// <summary>
  /// Instance state is mutable and shared by the loading, feedback and save paths; Changed is true
  /// while the in-memory record differs from the archive file, is cleared by saveToFile and is
  /// reassigned by reloadFeedbackFiles.
  /// </summary>
  public class ArchiveDataHolder
  {
    /// <summary>
    /// Null when built by the live-deposit constructor; createFeedbackFilesHandler then skips the
    /// FTP lookup, try2DepositAgain skips the resend branch and reloadFeedbackFiles skips the SFTP
    /// download.
    /// </summary>
    private Configuration m_configuration;
    /// <summary>
    /// The live-deposit constructor stores the caller's list; the file constructor starts it empty,
    /// and it fills only when parsedInputChecksData runs.
    /// </summary>
    private List<InputCheckData> m_inputCheckDataList;

    /// <summary>
    /// Summed from the check amounts in the first constructor, or parsed from the archive file name
    /// in the second; it is not recomputed when checks are parsed later.
    /// </summary>
    private decimal m_totalDepositAmount;
    public FeedbackFilesHandler m_feedbackFilesHandler;
    private bool m_additionalDataLoaded;

    /// <summary>
    /// Matches the amount just before the trailing ".txt" of the full path, e.g. "...#1250.50.txt"
    /// yields 1250.50; digits are required on both sides of the dot, so "#1250.txt" does not match
    /// and the total falls back to 0.
    /// </summary>
    private Regex totalSumPattern = new Regex(@"#(?<total_amount>\d+\.\d+)\.txt$");

    /// <summary>
    /// Raw check lines (no colon) collected by loadArchiveDataFromFile; parsedInputChecksData
    /// converts them, and their count is what loadArchiveDataFromFile returns as success.
    /// </summary>
    private List<string> m_unparsedChecksData = new List<string>();

    /// <summary>
    /// Copied into the feedback handler's UploadDate only when distributionDateFound is true after
    /// loading.
    /// </summary>
    public DateTime updateDate = DateTime.Now;
    /// <summary>
    /// Guards parsedInputChecksData so the raw lines are converted once; without it every save
    /// would append the same checks to m_inputCheckDataList again.
    /// </summary>
    private bool m_checksDataParsed;
    /// <summary>
    /// Only the file constructor sets this; it is the fallback feedback folder when the folder
    /// derived from PostprocessExePath does not exist.
    /// </summary>
    private string m_tempFolderPath;

    public ArchiveVersion Version { get; set; }
    public AcceptorAccountData AcceptorAccount { get; set; }
    public string DepositInputFileName { get; set; }
    // full path name, e.g. C:\TEMP\depo_cr53e.OUT
    public string DepositOutFilename { get; set; }
    // full path name, e.g. C:\TEMP\depozip_dMBAZ.zip
    public string DepositZipFilename { get; set; }
    public bool Cash { get; set; }
    public bool PresenceRequired { get; set; }
    public DateTime DepositTimestamp { get; set; }
    public string OldFileName { get; set; }
    public string FileName { get; set; }
    public bool Changed { get; set; }
    public string StationID { get; set; }
    public decimal TotalDepositAmount { get { return m_totalDepositAmount; } }
    public string DepositID { get; set; }
    public int ChecksNumber { get; set; }
    public bool DepositSucceeded { get; set; }
    public string Tooltip { get; set; }
    /// <summary>
    /// The file constructor sets NA and try2DepositAgain sets SFTP or Cyberark; saveToFile writes
    /// it as the enum name.
    /// </summary>
    public SentBy m_sentBy { get; set; }

    public enum SentBy { NA = -1, SFTP, Cyberark, Chex };

    /// <summary>
    /// Read after the header lines are dispatched and copied into the handler's
    /// DistiributionDateFound.
    /// </summary>
    public bool distributionDateFound = false;
    public string DepositDistributionTimeTooltip { get; set; }

    public FeedbackFilesHandler FeedbackHandler { get { return m_feedbackFilesHandler; } }
    
    /// <summary>
    /// The CyberArk fallback paths in try2DepositAgain are taken only for Discount accounts.
    /// </summary>
    public bool isCyberArkEnabled()
    {
        return (AcceptorAccount.BankType == AcceptorAccountData.Bank.Discount);
    }

    public List<InputCheckData> getCheckDataList()
    {
      return m_inputCheckDataList;
    }

    /// <summary>
    /// Resolves the feedback folder first, then the download mode and folder from FTP
    /// configuration, then the bank subclass; the folder starts as c:\TEMP and stays there when
    /// PostprocessExePath is empty or has no usable backslash.
    /// </summary>
    public FeedbackFilesHandler createFeedbackFilesHandler()
    {
        FeedbackFilesHandler handler = null;

        string feedbackFilesLocation = @"c:\TEMP";
        {
            // try to extract the feedback files location from PostprocessExePath AcceptorAccount parameter
            if (string.IsNullOrEmpty(AcceptorAccount.PostprocessExePath))
            {
                ZalleRoAPI.s_logger.Warn("FeedbackFilesHandler ctor: PostprocessExePath: is null or empty");
            }
            else
            {
                // An existing file yields its containing directory; a path that does not exist
                // falls to the else branch, which derives the folder from the text.
                if (File.Exists(AcceptorAccount.PostprocessExePath))
                {
                    FileAttributes attr = File.GetAttributes(AcceptorAccount.PostprocessExePath);
                    if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        feedbackFilesLocation = AcceptorAccount.PostprocessExePath;
                    }
                    else
                    {
                        feedbackFilesLocation = (new FileInfo(AcceptorAccount.PostprocessExePath)).Directory.FullName;
                    }
                }
                else
                {
                    ZalleRoAPI.s_logger.Warn("FeedbackFilesHandler ctor: PostprocessExePath: file does not exist: " + AcceptorAccount.PostprocessExePath + ", try to find the containing folder");
                    // E.g. "svc\post.exe" missing gives "svc"; lastBackslash must be above 0, so a
                    // path with no backslash or one starting with it keeps the default folder.
                    int lastBackslash = AcceptorAccount.PostprocessExePath.LastIndexOf("\\");
                    if (lastBackslash > 0)
                    {
                        feedbackFilesLocation = AcceptorAccount.PostprocessExePath.Substring(0, lastBackslash);
                        if (!Directory.Exists(feedbackFilesLocation))
                        {
                            ZalleRoAPI.s_logger.Warn("FeedbackFilesHandler ctor: PostprocessExePath: Directory does not exist: " + feedbackFilesLocation + ", switch to " + m_tempFolderPath);
                            feedbackFilesLocation = m_tempFolderPath;
                        }
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Warn("FeedbackFilesHandler ctor: PostprocessExePath: failed to get containing folder for PostprocessExePath " + AcceptorAccount.PostprocessExePath);
                    }
                }
            }
        }
  
        // The mode stays CyberArk unless a configuration exists and has at least one enabled FTP
        // entry for the account's bank number.
        FeedbackFilesHandler.Mode downloadMode = FeedbackFilesHandler.Mode.CyberArk;
        string downloadDir = feedbackFilesLocation;
        if (m_configuration != null)
        {
            var ftpConfig = m_configuration.FtpConfig.getEnabledConfigurationForBank(AcceptorAccount.BankNumber, true);
            if (ftpConfig.Any())
            {
                downloadMode = FeedbackFilesHandler.Mode.SFTP;


                // Prefers the entry whose Account equals the account number as text; otherwise the
                // first enabled entry for the bank supplies the download path.
                var ftpConfigBankOfBankNumber = ftpConfig.Where(b => (b.Account == AcceptorAccount.AccountNumber.ToString()))
                    .FirstOrDefault();

                if (ftpConfigBankOfBankNumber == null)
                {
                    downloadDir = ftpConfig.First().constructDownloadPath();
                }
                else
                {
                    downloadDir = ftpConfigBankOfBankNumber.constructDownloadPath();
                }


            }
        }

        // Leumi always gets SFTP mode and the default branch always gets CyberArk, whatever
        // downloadMode is; only Discount also receives the total and the Cash flag, and the
        // constructors differ in taking DepositID and/or DepositOutFilename.
        switch (AcceptorAccount.BankType)
        {
            case AcceptorAccountData.Bank.Leumi:
                handler = new LeumiFeedbackFilesHandler(downloadDir, FileName, DepositOutFilename, FeedbackFilesHandler.Mode.SFTP);
                break;
            case AcceptorAccountData.Bank.Hapoalim:
                handler = new HapoalimFeedbackFilesHandler(downloadDir, FileName, DepositID, downloadMode, DepositOutFilename);
                break;
            case AcceptorAccountData.Bank.Pelronia:
                handler = new PelroniaFeedbackFilesHandler(downloadDir, FileName, DepositID, downloadMode);
                break;
            case AcceptorAccountData.Bank.Discount:
                handler = new DiscontFeedbackFilesHandler(downloadDir, FileName, DepositID, downloadMode, m_totalDepositAmount);
                handler.Cash = Cash;
                break;
            case AcceptorAccountData.Bank.Mizrahi:
                handler = new MizrachiFeedbackFilesHandler(downloadDir, FileName, DepositOutFilename, downloadMode);
                break;           
            default:
                handler = new FeedbackFilesHandler(downloadDir, FileName, FeedbackFilesHandler.Mode.CyberArk);
                break;
        }
        return handler;
    }

    /// <summary>
    /// Built from a freshly made deposit: the total is the sum of check amounts (e.g. 100.00 and
    /// 250.50 give 350.50), Changed is true so the record counts as unsaved, and m_configuration
    /// stays null.
    /// </summary>
    public ArchiveDataHolder(List<InputCheckData> inputCheckDataList, AcceptorAccountData acceptorAccountData, string depositInputFileName, string depositOutFilename, string depositZipFilename, bool cash, bool presenceRequired, DateTime depositTimestamp, string depositId, string outputFileName, string stationID, bool sftpDepoSucceded, SentBy sb)
    {
      OldFileName = null;
      DepositSucceeded = sftpDepoSucceded;
      Changed = true;
      m_sentBy = sb;
      m_inputCheckDataList = inputCheckDataList;
      foreach (var check in m_inputCheckDataList)
      {
        m_totalDepositAmount += check.Amount;
      }
      AcceptorAccount = acceptorAccountData;
      AcceptorAccount.initServiceIniFile();
      DepositInputFileName = depositInputFileName;
      DepositOutFilename = depositOutFilename;
      DepositZipFilename = depositZipFilename;
      Cash = cash;
      PresenceRequired = presenceRequired;
      DepositTimestamp = depositTimestamp;
      FileName = outputFileName;
      DepositID = depositId;
      StationID = stationID;
      // Null is normalised to an empty string, so saveToFile omits the StationID line instead of
      // writing a null value.
      if (StationID == null)
      {
        StationID = "";
      }

        // Created last because the handler reads AcceptorAccount, FileName, DepositID,
        // DepositOutFilename, Cash and the total, all assigned above.
        m_feedbackFilesHandler = createFeedbackFilesHandler();

    }

    #region reading from file
    /// <summary>
    /// Loads an existing archive: the name gives the key fields, the file contents fill the rest,
    /// and checks stay unparsed until parsedInputChecksData runs.
    /// </summary>
    public ArchiveDataHolder(Configuration configuration, FileInfo inputFileInfo, string tempFolder, string iniFileStationId)
    {
      m_configuration = configuration;
      Changed = false;
      DepositID = "None";
      AcceptorAccount = new AcceptorAccountData();
      m_tempFolderPath = tempFolder;
      FileName = inputFileInfo.FullName;
      DepositSucceeded = false;
      m_sentBy = SentBy.NA;

      ZalleRoAPI.s_logger.Debug("ArchiveDataHolder ctor: Got input file name: " + FileName);

      m_inputCheckDataList = new List<InputCheckData>();
      Cash = true;
      PresenceRequired = false;
      // The name must split on '#' into exactly 7 parts: index 1 is a ddMMyyHHmmss timestamp, 2
      // bank, 3 branch, 4 account, 5 check count and 6 the total plus ".txt", e.g.
      // "X#010124093000#12#345#678901#3#1250.50.txt".
      string[] tokens = inputFileInfo.Name.Split(@"\".ToCharArray()).Last().Split(@"#".ToCharArray());
      if (tokens.Count() != 7)
      {
        throw new InvalidDataException("Invalid archive file name: " + inputFileInfo.FullName);
      }
      Version = new ArchiveVersion(this);

      // Convert throws on non-numeric tokens, and that exception leaves the constructor unhandled.
      DepositTimestamp = InputCheckData.adaptiveParseDate(tokens[1], "ddMMyyHHmmss");
      AcceptorAccount.BankNumber = Convert.ToInt32(tokens[2]);
      AcceptorAccount.BranchNumber = Convert.ToInt32(tokens[3]);
      AcceptorAccount.AccountNumber = Convert.ToInt64(tokens[4]);
      ChecksNumber = Convert.ToInt32(tokens[5]);

      var totalSumMatch = totalSumPattern.Match(FileName);
      try
      {
        m_totalDepositAmount = Decimal.Parse(totalSumMatch.Groups["total_amount"].Value);
      }
      catch (Exception ex)
      {
        ZalleRoAPI.s_logger.Error("ArchiveDataHolder ctor: failed to parse total amount of the deposit fom the archive file name: " + FileName + ", " + ex.Message);
        m_totalDepositAmount = 0;
      }

      // The handler is created inside this call after the header lines are dispatched, so it sees
      // the AcceptorAccount values read from the file; the boolean result is ignored, so an
      // archive with no checks still constructs.
      loadArchiveDataFromFile(inputFileInfo.FullName);

      // Throws a bare Exception when both the ini station id and the archive's StationID are
      // non-empty and differ, so an archive from another station fails construction.
      if (iniFileStationId.NonEmpty() && StationID.NonEmpty() && !iniFileStationId.Equals(StationID))
      {
        throw new Exception();
      }
    }


    /// <summary>
    /// Returns true when at least one raw check line was found; header lines are applied
    /// immediately, check lines are only collected.
    /// </summary>
    private bool loadArchiveDataFromFile(string fileName)
    {
      var parser = new ArchiveFileParser(this);

      // Blank lines and lines starting with '#' are skipped.
      var lines = File.ReadAllLines(fileName)
         .Where(l => l.NonEmpty() && !l.StartsWith("#"));

      foreach (var tt in lines)
      {
        // Splits on every colon: "Key:value" passes tokens[1], while "Key:a:b" passes everything
        // after the first colon ("a:b"), which keeps values such as timestamps and "Restricted"
        // lists intact; lines with an empty value are skipped.
        var tokens = tt.Split(@":".ToCharArray());
        if (tokens.Length < 2)
        {
          m_unparsedChecksData.Add(tt);
        }
        else if (!tokens[1].Empty())
        {
          try
          {
            if (tokens.Length == 2)
            {
              parser.DispatchTable[tokens[0]].Invoke(tokens[1]);
            }
            else
            {
              parser.DispatchTable[tokens[0]].Invoke(tt.Substring(tokens[0].Length + 1));
            }
          }
          catch (Exception ex)
          {
            // An unknown key raises from the dispatch lookup and is logged here, so one bad header
            // line does not abort the load.
            ZalleRoAPI.s_logger.Error("failed to parse token " + tokens[0] + ": " + ex.Message);
          }
        }
      }

      // In the constructor path the handler is still null here, so it is built now that the header
      // values are known.
      if (m_feedbackFilesHandler == null)
      {
        m_feedbackFilesHandler = createFeedbackFilesHandler();
      }

      m_feedbackFilesHandler.DistiributionDateFound = distributionDateFound;
      if (distributionDateFound)
      {
        m_feedbackFilesHandler.UploadDate = updateDate;
      }

      if (m_unparsedChecksData.Count == 0)
      {
        ZalleRoAPI.s_logger.Error("no checks found in archive " + fileName + ". Skip");
      }

      return m_unparsedChecksData.Count > 0;
    }

    /// <summary>
    /// Runs its work once per instance; later calls return false. A true result means the success
    /// state was evaluated, and false from the second branch means a stored success could not be
    /// confirmed.
    /// </summary>
    public bool loadOnDemand()
    {
      if (m_additionalDataLoaded)
      {
        return false;
      }
      m_additionalDataLoaded = true;

      // Saves only when feedback status was initialised, all feedback files are present and the
      // handler reports new data; this happens before DepositSucceeded is recomputed below, so
      // that recomputation is not saved here.
      if (m_feedbackFilesHandler.initFeedbackStatus() && m_feedbackFilesHandler.AllFeedbacksFilesFound && m_feedbackFilesHandler.DataUpdated)
      {
        saveToFile();
      }

      if (DepositSucceeded)
      {
        // Assigns and tests in one step: a stored success is downgraded to false when the SFTP
        // backup files are missing.
        if (!(DepositSucceeded = allSftpBackFilesPresent()))
        {
          return false;
        }
      }
      else
      {
        DepositSucceeded = depositSucceeded();
      }

      return true;
    }

    /// <summary>
    /// Returns false only for SFTP-sent deposits whose OutputPath\SentFiles folder exists but lacks
    /// a backup: a .zip when DepositZipFilename is set, and for Leumi or Unknown banks also a
    /// non-zip file; missing folders or empty names count as present.
    /// </summary>
    private bool allSftpBackFilesPresent()
    {
      ZalleRoAPI.s_logger.Debug("allSftpBackFilesPresent(): start");
      if (m_sentBy == SentBy.SFTP)
      {
        ZalleRoAPI.s_logger.Debug("allSftpBackFilesPresent(): m_sentBy == SentBy.SFTP");
        if (AcceptorAccount.OutputPath.NonEmpty())
        {
          string sftpSentFilesDir = string.Format(@"{0}{1}SentFiles", AcceptorAccount.OutputPath, Path.DirectorySeparatorChar);
          var sftpDirInfo = new DirectoryInfo(sftpSentFilesDir);
          if (sftpDirInfo.Exists)
          {
            if (DepositOutFilename.NonEmpty())
            {
              // The pattern is the out file's bare name plus "*", e.g. "C:\TEMP\depo_cr53e.OUT"
              // gives "depo_cr53e*", so it matches both the out file and its zip.
              var files = Directory.GetFiles(sftpSentFilesDir, Path.GetFileNameWithoutExtension(DepositOutFilename) + "*");
              if (DepositZipFilename.NonEmpty())
              {
                // .ZIP file
                if (!files.Any(f => f.ToLower().EndsWith("zip", StringComparison.InvariantCultureIgnoreCase)))
                {
                  ZalleRoAPI.s_logger.Warn("allSftpBackFilesPresent(): Backup Zip File doesn't exist");
                  return false;
                }
              }

              if (AcceptorAccount.BankType == AcceptorAccountData.Bank.Leumi || AcceptorAccount.BankType == AcceptorAccountData.Bank.Unknown)
              {
                if (!files.Any(f => !f.ToLower().EndsWith("zip", StringComparison.InvariantCultureIgnoreCase)))
                {
                  ZalleRoAPI.s_logger.Warn("allSftpBackFilesPresent(): Backup Out File doesn't exist");
                  return false;
                }
              }
            }
            else
            {
              ZalleRoAPI.s_logger.Info("allSftpBackFilesPresent(): DepositOutFilename is null or empty. Skip check");
            }
          }
        }
      }
      ZalleRoAPI.s_logger.Debug("allSftpBackFilesPresent(): end");
      return true;
    }

    /// <summary>
    /// Lines that fail conversion are logged and dropped, and the flag is set anyway, so they are
    /// not retried on later calls.
    /// </summary>
    public void parsedInputChecksData()
    {
      if (!m_checksDataParsed)
      {
        foreach (string tt in m_unparsedChecksData)
        {
          if (!handleExternalTextInputForNewCheckDeposit(tt))
          {
            ZalleRoAPI.s_logger.Error("parsedInputChecksData(): failed to parse check data: " + tt);
          }
        }

        m_checksDataParsed = true;
      }
    }

    /// <summary>
    /// Clears DataUpdated first, and parses the raw checks before writing because
    /// saveToFile(string) refuses to write an empty check list, which a file-loaded record has
    /// until parsing.
    /// </summary>
    public bool saveToFile()
    {
      m_feedbackFilesHandler.DataUpdated = false;
      parsedInputChecksData();
      return saveToFile(FileName);
    }
    #endregion

    /// <summary>
    /// Writes the same Key:value headers that loadArchiveDataFromFile reads back, followed by one
    /// raw record per check; it returns false only when there are no checks, and I/O exceptions
    /// propagate to the caller.
    /// </summary>
    public bool saveToFile(string outputFileName)
    {
      if (m_inputCheckDataList.Count == 0)
      {
        ZalleRoAPI.s_logger.Error("can not write into archive " + outputFileName + " - no deposit checks present");
        return false;
      }

      // After a rename by try2DepositAgain the file on disk still has the old name, so that file
      // is deleted and OldFileName cleared; otherwise the target itself is removed before
      // rewriting.
      if (OldFileName.NonEmpty())
      {
        if (File.Exists(OldFileName))
        {
          File.Delete(OldFileName);
        }
        OldFileName = null;
      }
      else
      {
        if (File.Exists(outputFileName))
        {
          File.Delete(outputFileName);
        }
      }
      
      using (var outf = new StreamWriter(outputFileName))
      {
        if (m_feedbackFilesHandler.DistiributionDateFound)
        {
          // The "u" format contains colons (yyyy-MM-dd HH:mm:ssZ), which the loader keeps by
          // passing everything after the first colon.
          outf.WriteLine("UploadDate:" + m_feedbackFilesHandler.UploadDate.ToString("u"));
        }

        outf.WriteLine("DepositInputFileName:" + DepositInputFileName);
        outf.WriteLine("DepositOutFilename:" + DepositOutFilename);
        outf.WriteLine("DepositZipFilename:" + DepositZipFilename);
        outf.WriteLine("PathSafe:" + AcceptorAccount.PostprocessExePath);
        if (AcceptorAccount.PostProcessExeCommandLineArgs != null)
        {
          outf.WriteLine("PostProcessExeCommandLineArgs:" + AcceptorAccount.PostProcessExeCommandLineArgs);
        }
        outf.WriteLine("OutputPath:" + AcceptorAccount.OutputPath);
        outf.WriteLine("AccountType:" + AcceptorAccount.AccountType.ToString());
        outf.WriteLine("Name:" + AcceptorAccount.Name);
        outf.WriteLine("BankNumber:" + AcceptorAccount.BankNumber.ToString());
        outf.WriteLine("BranchNumber:" + AcceptorAccount.BranchNumber.ToString());
        outf.WriteLine("AccountNumber:" + AcceptorAccount.AccountNumber.ToString());
        outf.WriteLine("MaxAmount:" + AcceptorAccount.MaxAmount.ToString());
        outf.WriteLine("PresenceRequired:" + (PresenceRequired ? "yes" : "no"));
        outf.WriteLine("DepositType:" + (Cash ? "cash" : "deferred"));
        outf.WriteLine("Deposit2chex:" + (AcceptorAccount.Deposit2Chex ? "true" : "false"));
        if (!string.IsNullOrEmpty(StationID))
        {
          outf.WriteLine("StationID:" + StationID);
        }
        outf.WriteLine("DepositID:" + DepositID);

        outf.WriteLine("DepositSuceeded:" + (DepositSucceeded ? "true" : "false"));
        // The tooltip is persisted only for successful deposits; depositSucceeded fills it from
        // the distribution log time.
        if (DepositSucceeded && !String.IsNullOrEmpty(Tooltip))
          outf.WriteLine("Tooltip:" + Tooltip);
        
        outf.WriteLine("SentBy:" + m_sentBy.ToString());

        if (m_feedbackFilesHandler != null)
        {
          // One FirstBankFeedback line per name, or a single empty one; lines with an empty value
          // are skipped when the file is read back.
          string[] bankFirstFeedbackFileNames = m_feedbackFilesHandler.getBankFirstFeedbackFileNames();
          if (bankFirstFeedbackFileNames.Count() > 0)
          {
            foreach (string path in bankFirstFeedbackFileNames)
            {
              outf.WriteLine("FirstBankFeedback:" + path);
            }
          }
          else
          {
            outf.WriteLine("FirstBankFeedback:");
          }
        }
        else
        {
          outf.WriteLine("FirstBankFeedback:");
        }

        if (m_feedbackFilesHandler != null)
        {
          outf.WriteLine("SecondBankFeedback:" + m_feedbackFilesHandler.getBankSecondFeedbackFileName());
        }
        else
        {
          ZalleRoAPI.s_logger.Error("saveToFile:m_feedbackFilesHandler == null, skip feedback output");
        }


        // All numbers go on one line, e.g. banks 12 and 20 give "Restricted:12:20", which the
        // loader passes on as "12:20".
        if (AcceptorAccount.RestrictedBankNumbers != null && AcceptorAccount.RestrictedBankNumbers.Count > 0)
        {
          string res = "Restricted";
          foreach (int bankNum in AcceptorAccount.RestrictedBankNumbers)
          {
            res = res + ":" + bankNum.ToString();
          }
          outf.WriteLine(res);
        }

        // A check that fails to serialise is logged and left out, yet Changed is still cleared and
        // true returned, so the file can hold fewer checks than the list.
        foreach (var cd in m_inputCheckDataList)
        {
          try
          {
            string str = cd.getStringForArchiveRecord();
            ZalleRoAPI.s_logger.Debug("write string into archive "+ str);
            outf.WriteLine(str);
          }
          catch (Exception ex)
          {
            ZalleRoAPI.s_logger.Error("Exception thrown during output to archive: " + ex.Message + ", stack " + ex.StackTrace);
          }
        }
      }
      Changed = false;
      return true;
    }

    /// <summary>
    /// Parses one fixed-width raw check record of at least 34 characters: a flag character, then
    /// check number (10), bank (2), branch (3), operation code (2), account (10), ddMMyy date (6)
    /// and the amount as the rest, which is empty at exactly 34 characters.
    /// </summary>
    private bool handleExternalTextInputForNewCheckDeposit(string inputTxt)
    {
      ZalleRoAPI.s_logger.Debug("handleExternalTextInputForNewCheckDeposit start, input line is " + inputTxt);
      if (inputTxt.Length < 34)
      {
        ZalleRoAPI.s_logger.Error("handleExternalTextInputForNewCheckDeposit got invalid line for parsing, bailing out");
        return false;
      }

      // Only '1' marks images; any other first character gives 0, and the flag is removed before
      // the field offsets are taken.
      int hasImagesFlag = inputTxt[0] == '1' ? 1 : 0;
      inputTxt = inputTxt.Substring(1);

      string checkNumber = inputTxt.Substring(0, 10);
      string bankNumber = inputTxt.Substring(10, 2);
      string branchNumber = inputTxt.Substring(12, 3);
      string operationCode = inputTxt.Substring(15, 2);
      string acountNumber = inputTxt.Substring(17, 10);
      string checkDate = inputTxt.Substring(27, 6);
      string checkSum = inputTxt.Substring(33);

      var checkData = new Dictionary<string, string>();
      checkData.Add("CheckNumber", checkNumber);
      checkData.Add("BankNumber", bankNumber);
      checkData.Add("BranchNumber", branchNumber);
      checkData.Add("AccountNumber", acountNumber);
      // No name is stored in the raw record, so a fixed placeholder fills the required field.
      checkData.Add("Name", "enter name");
      checkData.Add("Amount", checkSum);
      checkData.Add("Date", checkDate);
      checkData.Add("OperationCode", operationCode);


      if (InputCheckData.inputDataIsValid(checkData))
      {
        // The DateFormat matches the six-character date field cut out above.
        var formatInfo = new IN_File();
        formatInfo.DateFormat = "ddMMyy";
        formatInfo.chequeFields = new ChequeFields();
        formatInfo.chequeFields.OpCode = "ON";
        formatInfo.SumDotEnable = "ON";

        try
        {
          var checkDataObj = InputCheckData.fromStringDictionary(formatInfo, checkData);
          checkDataObj.HasImagesFlagForArchive = hasImagesFlag;
          m_inputCheckDataList.Add(checkDataObj);
          ZalleRoAPI.s_logger.Debug("handleExternalTextInputForNewCheckDeposit succeeded");
          return true;
        }
        catch (IllegalContentException ex)
        {
          ZalleRoAPI.s_logger.Error("IllegalContentException: exception occurred during conversion of Dictionary to InputCheckData: " + ex.Message);
          checkData[InputCheckData.VALIDATION_ERROR_TAG] = ex.Message;
          return false;
        }
        catch (Exception ex)
        {
          ZalleRoAPI.s_logger.Error("validateCheckData: exception occurred during conversion of Dictionary to InputCheckData: " + ex.Message);
          checkData[InputCheckData.VALIDATION_ERROR_TAG] = "המרת הנתונים נכשלה";
          return false;
        }
      }
      else
      {
        // Invalid data opens a modal warning box, so a saveToFile that parses checks can block on
        // user input.
        MessageBox.Show(checkData[InputCheckData.VALIDATION_ERROR_TAG], "שגיאה", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
    }

    /// <summary>
    /// Resends the deposit: it looks for files named after DepositOutFilename in
    /// OutputPath\SentFiles and then in OutputPath, transfers each with Transfer.Both, renames and
    /// saves the archive with the current time, and backs up the uploaded files. Without
    /// configuration it goes straight to runCyberArcFeedback. Feedback files are reloaded, with the
    /// download service, only on success.
    /// </summary>
    public bool try2DepositAgain()
    {
      if (m_configuration != null)
      {
        if (!FileName.NonEmpty())
        {
          ZalleRoAPI.s_logger.Error("try2DepositAgain is null or empty. bailing out");
          return false;
        }

        var fileInfo = new FileInfo(FileName);
        string tempFolder = fileInfo.DirectoryName;
        var m_sftpFilesManager = new SFTPFilesManager(null, m_configuration, AcceptorAccount, tempFolder);
        try
        {
          if (!AcceptorAccount.OutputPath.NonEmpty())
          {
            ZalleRoAPI.s_logger.Error("after sftpSentFilesDir: AcceptorAccount.OutputPath is invlaid");
            DepositSucceeded = false;
            return false;
          }
          ZalleRoAPI.s_logger.Debug("before sftpSentFilesDir: AcceptorAccount.OutputPath = " + AcceptorAccount.OutputPath);
          string sftpSentFilesDir = string.Format(@"{0}{1}SentFiles", AcceptorAccount.OutputPath, Path.DirectorySeparatorChar);
          ZalleRoAPI.s_logger.Debug("after sftpSentFilesDir: sftpSentFilesDir = " + sftpSentFilesDir);
          var sftpDirInfo = new DirectoryInfo(sftpSentFilesDir);
          var outPathInfo = new DirectoryInfo(AcceptorAccount.OutputPath);
          string[] outFiles = null;
          string fileSpec = Path.GetFileNameWithoutExtension(DepositOutFilename) + "*";
          // Set true up front so the OutputPath search below still runs when SentFiles does not
          // exist; each resend then replaces it with the saveToFile result.
          DepositSucceeded = true;
          bool resent = false;

          if (sftpDirInfo.Exists)
          {
            outFiles = Directory.GetFiles(sftpSentFilesDir, fileSpec);
            if (outFiles.Count() > 0)
            {
              outFiles.ToList().ForEach(f => m_sftpFilesManager.runTransfer(SFTPFilesManager.Transfer.Both, f));
              DepositSucceeded = true;
              resent = true;
              m_sentBy = SentBy.SFTP;
              reloadFeedbackFiles(false);
              // Set only when empty, so saveToFile deletes the file that actually exists on disk;
              // saveToFile clears it after deleting.
              if (!OldFileName.NonEmpty())
              {
                OldFileName = FileName;
              }
              DateTime curTime = DateTime.Now;
              // The ddMMyyHHmmss text of the old DepositTimestamp inside FileName is swapped for
              // the current time's, keeping the archive name consistent with the new
              // DepositTimestamp.
              FileName = FileName.Replace(DepositTimestamp.ToString("ddMMyyHHmmss"), curTime.ToString("ddMMyyHHmmss"));
              DepositTimestamp = curTime;
              DepositSucceeded = saveToFile();
            }
          }

          // Runs after a successful SentFiles resend as well, so matching files in OutputPath are
          // transferred too.
          if (DepositSucceeded && outPathInfo.Exists)
          {
            ZalleRoAPI.s_logger.Debug("try2DepositAgain: directory " + sftpSentFilesDir + " doesn't exist. Try to search inside the depo directory");

            outFiles = Directory.GetFiles(outPathInfo.FullName, fileSpec);
            if (outFiles.Count() > 0)
            {
              outFiles.ToList().ForEach(f => m_sftpFilesManager.runTransfer(SFTPFilesManager.Transfer.Both, f));
              DepositSucceeded = true;
              resent = true;
              m_sentBy = SentBy.SFTP;
              reloadFeedbackFiles(false);
              if (!OldFileName.NonEmpty())
              {
                OldFileName = FileName;
              }
              DateTime curTime = DateTime.Now;
              FileName = FileName.Replace(DepositTimestamp.ToString("ddMMyyHHmmss"), curTime.ToString("ddMMyyHHmmss"));
              DepositTimestamp = curTime;
              DepositSucceeded = saveToFile();
            }

          }

          // Without a resend, only CyberArk-enabled (Discount) accounts get another attempt; all
          // others end as failed.
          if (DepositSucceeded && resent)
          {
            m_sftpFilesManager.backupUploadedFiles();
          }
          else if (isCyberArkEnabled())
          {
            m_sentBy = SentBy.Cyberark;
            DepositSucceeded = runCyberArcFeedback();
          }
          else
          {
            DepositSucceeded = false;
          }
        }
        catch (Exception)
        {
          // True when SFTP has succeeded at least once for the session's bank and account; the
          // CyberArk fallback is taken only when it has not.
          bool transferSucceded = (m_sftpFilesManager.m_sftpSessionManager != null &&
                                   m_sftpFilesManager.m_sftpSessionManager.FileTransferConfiguration != null &&
                                   DepositProcessor.isSftpTranferSuccededAtLeastOnce(m_sftpFilesManager.m_sftpSessionManager.FileTransferConfiguration.BankNumber, m_sftpFilesManager.m_sftpSessionManager.FileTransferConfiguration.Account));
          if (isCyberArkEnabled() && !transferSucceded)
          {
            m_sentBy = SentBy.Cyberark;
            DepositSucceeded = runCyberArcFeedback();
            // The record is saved even when the fallback failed, and success requires both the
            // fallback and the save.
            DepositSucceeded = saveToFile() && DepositSucceeded;
          }
        }
      }
      else
      {
        DepositSucceeded = runCyberArcFeedback();
      }

      if (DepositSucceeded)
      {
        reloadFeedbackFiles(true);
      }
      return DepositSucceeded;
    }



    /// <summary>
    /// Returns true early when the handler already has all feedback files or a local reload finds
    /// them. Otherwise it reloads again into Changed, optionally downloads over SFTP, and reloads
    /// once more, returning whether data changed; exceptions are logged and give false.
    /// </summary>
    public bool reloadFeedbackFiles(bool runSafeService)
    {
            if (m_feedbackFilesHandler == null)
            {
                ZalleRoAPI.s_logger.Error("reloadFeedbackFiles(): m_feedbackFilesHandler was not created properly and BankNumber is present in archive file");
                return false;
            }


            try
            {
                if (m_feedbackFilesHandler.AllFeedbacksFilesFound || m_feedbackFilesHandler.reloadFeedbackFiles())
                {
                    ZalleRoAPI.s_logger.Debug("ArchiveDataHodler reloadFeedbackFiles: found feedback files, skip download");
                    return true;
                }
            }
            catch (Exception ex)
            {
                ZalleRoAPI.s_logger.Error(String.Format("ArchiveDataHodler reloadFeedbackFiles: exception thrown: {0}", ex));
                return false;
            }

            try
            {
                Changed = m_feedbackFilesHandler.reloadFeedbackFiles();
            }
            catch (Exception ex)
            {
                ZalleRoAPI.s_logger.Error(String.Format("ArchiveDataHodler reloadFeedbackFiles: exception thrown: {0}", ex));
                return false;
            }

            if (runSafeService)
            {
                if (m_configuration != null)
                {
                    FileInfo fileInfo = new FileInfo(FileName);
                    string tempFolder = fileInfo.DirectoryName;

                    // With the shared set enabled, only the first archive for a bank/account pair
                    // downloads; later ones return false without touching SFTP while the pair
                    // stays recorded.
                    if (ArchiveForm.UseSftpConnectionsDataSet)
                    {
                        Tuple<int, int> bankNumberAndAccount = new Tuple<int, int>(AcceptorAccount.BankNumber,(int)AcceptorAccount.AccountNumber);
                        bool firstRun;
                        lock (ArchiveForm.SftpConnectionsDataSet)
                        {
                            // firstRun is the Add result; false means the pair was already
                            // recorded, and the lock guards the shared set against concurrent
                            // callers.
                            firstRun = ArchiveForm.SftpConnectionsDataSet.Add(bankNumberAndAccount);
                        }
                        if (!firstRun)
                        {
                            ZalleRoAPI.s_logger.Debug(string.Format("founded cached sftp data: BankNumber = {0}, AccountNumber={1}. Bailing out", AcceptorAccount.BankNumber, AcceptorAccount.AccountNumber));
                            return false;
                        }
                    }

                    var sftp_files_manager = new SFTPFilesManager(null, m_configuration, AcceptorAccount, tempFolder);
                    // No transfer configuration for this account falls through to the CyberArk
                    // path.
                    if (sftp_files_manager.FileTransferConfiguration != null)
                    {
                        try
                        {
                            bool sftp_res = sftp_files_manager.runTransfer(SFTPFilesManager.Transfer.Download, null);
                            if (!sftp_res)
                            {
                                bool success_once = DepositProcessor.isSftpTranferSuccededAtLeastOnce(sftp_files_manager.m_sftpSessionManager.FileTransferConfiguration.BankNumber, sftp_files_manager.m_sftpSessionManager.FileTransferConfiguration.Account);
                                // The CyberArk fallback runs when SFTP never succeeded for this
                                // configuration, or for every Discount account.
                                if (!success_once || AcceptorAccount.BankType == AcceptorAccountData.Bank.Discount)
                                {
                                    ZalleRoAPI.s_logger.Error("ArchiveDataHodler reloadFeedbackFiles: sftp transfer failed, retry with CyberArc");
                                    runCyberArcFeedback(true);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Checks the account's own bank and account first; only when those
                            // never succeeded is the configuration's pair checked before falling
                            // back.
                            if (!DepositProcessor.isSftpTranferSuccededAtLeastOnce(AcceptorAccount.BankNumber, AcceptorAccount.AccountNumber.ToString()))
                            {
                                bool success_once = DepositProcessor.isSftpTranferSuccededAtLeastOnce(sftp_files_manager.m_sftpSessionManager.FileTransferConfiguration.BankNumber, sftp_files_manager.m_sftpSessionManager.FileTransferConfiguration.Account);
                                if (!success_once || AcceptorAccount.BankType == AcceptorAccountData.Bank.Discount)
                                {
                                    runCyberArcFeedback(true);
                                }
                            }
                        }
                    }
                    else
                    {
                        runCyberArcFeedback(true);
                    }
                }
                else
                {
                    runCyberArcFeedback(true);
                }
            }

            try
            {
                // Reloads after any download so Changed reflects files fetched above.
                Changed = m_feedbackFilesHandler.reloadFeedbackFiles();
            }
            catch (Exception ex)
            {
                ZalleRoAPI.s_logger.Error(String.Format("ArchiveDataHodler reloadFeedbackFiles: exception thrown: {0}", ex));
                return false;
            } 
      
             return Changed;
    }

    #region cyberArk

    private bool runCyberArcFeedback(bool mindCache)
    {
            return false;
    }

    /// <summary>
    /// Used by try2DepositAgain with mindCache false; reloadFeedbackFiles calls the overload with
    /// true.
    /// </summary>
    private bool runCyberArcFeedback()
    {
      return runCyberArcFeedback(false);
    }

    #endregion

    /// <summary>
    /// The index is forwarded unchanged to the handler.
    /// </summary>
    public bool openFeedbackFiles(int zeroBasedFeedbackNum)
    {
      return m_feedbackFilesHandler.openFeedbackFiles(zeroBasedFeedbackNum);
    }
    
    /// <summary>
    /// Built from the current check list; for a file-loaded record that list is empty until
    /// parsedInputChecksData has run.
    /// </summary>
    public string generateReport()
    {
      FinalReportGenerator fgr = new FinalReportGenerator(m_inputCheckDataList, Cash, PresenceRequired, AcceptorAccount, DepositTimestamp, DepositID);
      return fgr.generateReport();
    }

    /// <summary>
    /// Looks for a distribution log line for this deposit: the ini file at
    /// PostProcessExeCommandLineArgs supplies a Name= value whose file name gives
    /// "&lt;PostprocessExePath folder&gt;\logs\&lt;name&gt;.log", e.g. Name=svc gives logs\svc.log.
    /// On success the line's timestamp becomes the handler's UploadDate and the tooltip.
    /// </summary>
    public bool depositSucceeded()
    {
        ZalleRoAPI.s_logger.Info("ArchiveDataHodler depositSucceeded: start");
        if (string.IsNullOrEmpty(AcceptorAccount.PostProcessExeCommandLineArgs) || string.IsNullOrEmpty(AcceptorAccount.PostprocessExePath))
        {
            ZalleRoAPI.s_logger.Warn("depositSucceeded: AcceptorAccount.PostprocessExePath or AcceptorAccount.PostProcessExeCommandLineArgs are null or empty");
            return false;
        }

        // check if there's a distribution log 
        try
        {
            // Both files are read as windows-1255, and only the first line starting with "Name="
            // is used.
            string NameLine = File.ReadAllLines(AcceptorAccount.PostProcessExeCommandLineArgs, Encoding.GetEncoding("windows-1255")).ToList()
                .Where(l => Regex.IsMatch(l, "^Name="))
                .FirstOrDefault();

            if (NameLine == null)
            {
                ZalleRoAPI.s_logger.Error("ArchiveDataHolder.depositSucceeded(): got no Name parameter in the ini file");
                return false;
            }

            // Splits on every '=', so a value containing '=' produces more than two parts and is
            // rejected.
            string[] parts = NameLine.Split(@"=".ToCharArray());
            if (parts.Length != 2)
            {
                ZalleRoAPI.s_logger.Error("ArchiveDataHolder.depositSucceeded(): got invalid Name parameter structure: " + NameLine);
                return false;
            }


            var PostprocessExeFileInfo = new FileInfo(AcceptorAccount.PostprocessExePath);

            string serviceFolderName = PostprocessExeFileInfo.Directory.FullName;

            ZalleRoAPI.s_logger.Debug("depositSucceeded: got serviceFolderName: " + serviceFolderName);

            string logFileName = string.Format(@"{0}\logs\{1}.log", serviceFolderName, Path.GetFileName(parts[1]));
            ZalleRoAPI.s_logger.Debug("depositSucceeded: got logFileName: " + logFileName);
            var logFileInfo = new FileInfo(logFileName);

            if (logFileInfo.Exists)
            {
                // Regex.Escape makes dots and backslashes in the path literal; the last matching
                // line wins, and a null DepositOutFilename matches any "Distributing file from"
                // line.
                string succLine = File.ReadAllLines(logFileName, Encoding.GetEncoding("windows-1255")).Where(l => Regex.IsMatch(l, @"Distributing file from .*" + Regex.Escape(DepositOutFilename ?? "")))
                    .LastOrDefault();

                if (succLine != null)
                {
                    ZalleRoAPI.s_logger.Debug("depositSucceeded: found a deposit line for output depo file " + DepositOutFilename);
                    ZalleRoAPI.s_logger.Debug("depositSucceeded: with the line: " + succLine);

                    // The timestamp must open the line as dd/MM/yyyy HH:mm:ss; ParseExact below
                    // uses the invariant culture, and an impossible value such as month 13 throws
                    // and is caught as a failure.
                    Regex rgx = new Regex(@"^\d{2}\/\d{2}\/\d{4}\s\d{2}:\d{2}:\d{2}");
                    var dateMatch = rgx.Match(succLine);
                    if (dateMatch.Success)
                    {
                        DepositDistributionTimeTooltip = dateMatch.Value;
                        m_feedbackFilesHandler.DistiributionDateFound = true;
                        m_feedbackFilesHandler.UploadDate = DateTime.ParseExact(dateMatch.Value, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                        DepositDistributionTimeTooltip = m_feedbackFilesHandler.UploadDate.ToString("dd/MM/yyyy HH:mm:ss");
                        // saveToFile persists this tooltip only while DepositSucceeded is true.
                        Tooltip = DepositDistributionTimeTooltip + " שודר בכספת ב-";
                        ZalleRoAPI.s_logger.Debug(String.Format("UploadDate = {0}", m_feedbackFilesHandler.UploadDate));
                        ZalleRoAPI.s_logger.Info("ArchiveDataHodler depositSucceeded: end - true");
                        return m_feedbackFilesHandler.DistiributionDateFound;
                    }
                    else
                    {
                        m_feedbackFilesHandler.DistiributionDateFound = false;
                        ZalleRoAPI.s_logger.Warn("ArchiveDataHolder.depositSucceeded(): failed to match the date pattern in line, return false");
                        return false;
                    }
                }
            }
            else
            {
                ZalleRoAPI.s_logger.Warn("ArchiveDataHolder.depositSucceeded(): log file not found: " + logFileName);
                m_feedbackFilesHandler.DistiributionDateFound = false;
            }
        }
        catch (Exception ex)
        {
            ZalleRoAPI.s_logger.Warn("ArchiveDataHolder.depositSucceeded(): exception thrown: " + ex.Message);
            m_feedbackFilesHandler.DistiributionDateFound = false;
            ZalleRoAPI.s_logger.Info("ArchiveDataHodler depositSucceeded: end - false 1");
            return false;
        }
     
        // Reached when the log exists but has no matching line; DistiributionDateFound is left as
        // it was in that case.
        ZalleRoAPI.s_logger.Info("ArchiveDataHodler depositSucceeded: end - false 2");
        return false;
    }
  }
}
