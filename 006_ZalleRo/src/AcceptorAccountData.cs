/*
 * Builds an account record (bank, branch, account number, account type, amount limit, restricted
 * banks, output and post-process settings) from configuration values and the header lines of an
 * input file, and sorts the account's bank into a known group. Four static parsers take their
 * settings from either AccountFields or OUT_File. Each number field is either a literal value or a
 * reference into the header lines, written as "line:column letters" or "line:begin:end" character
 * positions, and every parser ends in the full constructor. That constructor trims the
 * post-process executable path and then looks in a services folder beside that executable for an
 * ini file with ActionType=2. When exactly one match is found, that file's full path becomes the
 * command-line arguments; otherwise the configured command line is used. BankType maps the bank
 * number to the Bank enum, which drives the bank name, the sftp check and account type validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace ZalleRo
{
    /*
     * This class holds the account data read from the .con files
     */
    public class AcceptorAccountData
    {
        /// <summary>
        /// Empty record for filling through the setters: deposits allowed, an empty restricted-bank
        /// list, and no service ini lookup, so PostProcessExeCommandLineArgs stays null until set.
        /// </summary>
        public AcceptorAccountData()
        {
            AllowedForDeposit = true;
            RestrictedBankNumbers = new List<int>();
        }
        /// <summary>
        /// Has to run after PostprocessExePath is set, because findServiceIniFile reads that path;
        /// a null result means no usable service file.
        /// </summary>
        public void initServiceIniFile()
        {
            PostProcessExeCommandLineArgs = findServiceIniFile();
        }
        public string Name { get; set; }
        public bool AllowedForDeposit { get; set; } = true;
        public bool Deposit2Chex { get; set; }

        /// <summary>
        /// Target of every static parser; restrictedBanksNum may be null when
        /// getMaxSumAndRestrictedBanksList failed on an entry.
        /// </summary>
        public AcceptorAccountData(int bankNo, int branchNo, long AccountNo, long accountType, string output,
            long maxAmount, List<int> restrictedBanksNum, string postExe, string postExeCmdLine, string name, bool dep2Chex)
        {
            BankNumber = bankNo;
            BranchNumber = branchNo;
            AccountNumber = AccountNo;
            OutputPath = output;
            AccountType = accountType;
            MaxAmount = maxAmount;
            RestrictedBankNumbers = restrictedBanksNum;
            PostprocessExePath = postExe;
            char[] charsToTrim = { '\r', '\n', ' ' };
            // Strips CR, LF and spaces from both ends of the path read from the file, so the
            // FileInfo check in findServiceIniFile sees a clean path; this replaces the value
            // assigned just above.
            PostprocessExePath = postExe.Trim(charsToTrim);
            Name = name;
            AllowedForDeposit = true;
            Deposit2Chex = dep2Chex;

            // Runs only after PostprocessExePath is assigned; moving it earlier would make the
            // lookup always return null.
            initServiceIniFile(); // check if exe_name\services directory contains 'ini' file - then load it into command line

            if (!PostProcessExeCommandLineArgs.NonEmpty())
            {
                // No single service ini file was found, so the command line from the account
                // settings is used as given.
                PostProcessExeCommandLineArgs = postExeCmdLine;
            }
            else // check if command line is in fact file path
            {
                // A found ini path comes from Directory.GetFiles on a full directory name;
                // FileInfo.FullName turns it into an absolute path before it is passed on as the
                // arguments.
                System.IO.FileInfo argsToFileInfo = new FileInfo(PostProcessExeCommandLineArgs);
                if (argsToFileInfo.Exists)
                {
                    // use the full path of the file as command line arguments
                    this.PostProcessExeCommandLineArgs = argsToFileInfo.FullName;                    
                }
                    
            }
            GeneratedFromArchive = false; // default

        }

        /// <summary>
        /// Indexed by the Bank enum value, so the order of entries must match the enum order, with
        /// Unknown (7) reading the last entry.
        /// </summary>
        private static string[] banksNames = {"בנק הפועלים", "בנק לאומי", "בנק דיסקונט", "בנק בינלאומי", "בנק מזרחי", "קופת גמל - מזרחי", "בנק הדואר", "לא ידוע"};
        private static int HAPOALIM = 12;
        private static int[] LEUMI = { 10, 13, 34 };
        private static int[] DISCONT = { 11, 17 };
        private static int[] PELRONIA = { 31, 52 , 14,46,26};
        private static int MIZRAHI = 20;
        private static int MIZRAHI_GEMEL = 21;
        private static int[] POST = { 9, 99 };
        private static long[] LeumiValidAccountTypes = { 110, 330, 180 };
        private static long[] PelroniaValidAccountTypes = { 409, 105 };

        public enum Bank
        {
            Hapoalim = 0,
            Leumi = 1,
            Discount = 2,
            Pelronia = 3,
            Mizrahi = 4,
            MizrahiGemel = 5,
            PostBank = 6,
            Unknown = 7
        };
        /// <summary>
        /// For example bank number 34 gives Bank.Leumi (1) and so the second name in banksNames.
        /// </summary>
        public string BankName => banksNames[(int)(BankType)];

        /// <summary>
        /// Several bank numbers can map to one bank, for example 14 maps to Pelronia. Any number
        /// not listed falls to Unknown.
        /// </summary>
        public Bank BankType => BankNumber == HAPOALIM ? Bank.Hapoalim :
                                LEUMI.Contains(BankNumber) ? Bank.Leumi :
                                DISCONT.Contains(BankNumber) ? Bank.Discount :
                                PELRONIA.Contains(BankNumber) ? Bank.Pelronia :
                                BankNumber == MIZRAHI ? Bank.Mizrahi :
                                BankNumber == MIZRAHI_GEMEL ? Bank.MizrahiGemel :
                                POST.Contains(BankNumber) ? Bank.PostBank : Bank.Unknown;

        public int BankNumber { get; set; }
        public int BranchNumber { get; set; }
        public long AccountNumber { get; set; }
        public string OutputPath { get; set; }
        public long AccountType { get; set; } = 0; // for banks that need account type
        public long MaxAmount { get; set; }
        public List<int> RestrictedBankNumbers { get; set; }
        public string PostprocessExePath { get; set; }
        public string PostProcessExeCommandLineArgs { get; set; }

        public bool GeneratedFromArchive { get; set; }

        private bool _createdFromOutFile = false;
        public bool CreatedFromOutFile { get => _createdFromOutFile;  set => _createdFromOutFile = value;  }

        /// <summary>
        /// True only for Mizrahi, Leumi, Pelronia, Hapoalim and Discount; MizrahiGemel, PostBank
        /// and Unknown return false.
        /// </summary>
        public bool sftpPermittedForBank()
        {
            return (BankType == Bank.Mizrahi || BankType == Bank.Leumi || BankType == Bank.Pelronia || BankType == Bank.Hapoalim || BankType == Bank.Discount);
        }
        /// <summary>
        /// Returns the same static array that BankType checks, not a copy.
        /// </summary>
        public static int[] getPelroNiaNumbers()
        {
            return PELRONIA;
        }

        public string FeedbackDirectory { get; set; }

        public bool isValidAccountType() // added for LEUMI
        {
            // && binds tighter than ||, so this reads as (Leumi and type not in its list) or
            // (Pelronia and type not in its list). Every other bank always passes. A Leumi
            // account whose type was "NA" keeps type 0 and fails.
            if ((this.BankType == Bank.Leumi) && !LeumiValidAccountTypes.Contains(this.AccountType) || (this.BankType == Bank.Pelronia) && !PelroniaValidAccountTypes.Contains(this.AccountType))
                return false;
            else
                return true;
        }

        // parse function per data types
        public static AcceptorAccountData parseAccountDataByColumns(bool leftToRight, AccountFields accountFields, List<string> headerLines)
        {
            // parse integer account data from csv
            long accountType = 0;
            // "NA" means the account type is not configured; the type then stays 0.
            if (accountFields.AccountType.CompareTo("NA") != 0)
            {
                // The field passes through the same lookup and character stripping as the bank
                // fields before conversion.
                string accountTypeString = extractInputStringField(leftToRight, accountFields.AccountType, headerLines);
                accountType = Convert.ToInt32(accountTypeString);
            }

            long MaxAmount = 0;
            // Fills MaxAmount through the ref argument and returns the restricted banks; the list
            // is null if any entry fails to parse.
            List<int> restrictedBanksList = getMaxSumAndRestrictedBanksList(accountFields.SumLimit, accountFields.RestrictedBankNums, ref MaxAmount);

            // parse string account data (bank number, branch, account no) from csv
            string bankNoString = extractInputStringField(leftToRight, accountFields.BankNo, headerLines);
            string accountNoString = extractInputStringField(leftToRight, accountFields.AccountNo, headerLines);
            string branchNoString = extractInputStringField(leftToRight, accountFields.BranchNo, headerLines);

            // Convert.ToInt32 and ToInt64 throw FormatException on text that is not a number, so a
            // wrong column stops parsing of this account.
            return new AcceptorAccountData(Convert.ToInt32(bankNoString), Convert.ToInt32(branchNoString),
                Convert.ToInt64(accountNoString), accountType, accountFields.Path, MaxAmount,
                restrictedBanksList, accountFields.PathSafe, accountFields.SafeService, accountFields.Name, accountFields.need2Deposit2Chex());
        }

        /// <summary>
        /// Removes every '/', '\' and ',' from the field, so for example "12/3" becomes "123" and
        /// "1,234" becomes "1234".
        /// </summary>
        private static string extractInputStringField(bool left2right, string columnLetters, List<string> headerLines)
        {
            var s = extractInputStringFieldNoTrim(left2right, columnLetters, headerLines);
            return Regex.Replace(s, @"/|\\|,", "");
        }

        private static string extractInputStringFieldNoTrim(bool left2right, string columnLetters, List<string> headerLines)
        {
            // A plain run of digits is a constant value, not a cell reference, and is returned as
            // it is.
            if (Regex.IsMatch(columnLetters, @"^\d+$"))
                return columnLetters;

            string[] splitted = columnLetters.Split(':');
            // The reference must be "line:letters", for example "2:C": a 1-based line number and
            // column letters.
            if ((splitted.Length != 2) || !Regex.IsMatch(splitted[0], @"^[0-9]+$") || !Regex.IsMatch(splitted[1], @"^[A-z]+$"))
                throw new InputMalformattedException("invalid format string: " + columnLetters);

            int lineNumber = Convert.ToInt32(splitted[0]);
            if (lineNumber == 0 || (headerLines != null && lineNumber > headerLines.Count))
                throw new InputMalformattedException("invalid input line is bigger than header lines count");

            // Pre-decrement turns the 1-based line number into a list index, so "2:C" reads
            // headerLines[1].
            string headerDataLine = headerLines.ElementAt(--lineNumber);
            string[] tmpSplittedData = DepositProcessor.splitAndValidateStringByColumns(headerDataLine);
            if (tmpSplittedData == null || tmpSplittedData.Length == 0)
                throw new InputMalformattedException("failed to parse string for account data: " + headerDataLine);

            // The column letters and reading direction select the field among the columns split
            // from that header line.
            string outString = InputCheckData.extractInputStringField(left2right, splitted[1], tmpSplittedData);
            return outString;
        }

        /// <summary>
        /// Every field is read directly from the OUT_File values, with no header lookup, so each
        /// must already be a number.
        /// </summary>
        public static AcceptorAccountData parseAccountDataByConstValuesOutFile(OUT_File file)
        {
            // parse optional integer account data from out file
            long accountType = 0;
            if (file.AccountType.CompareTo("NA") != 0)
            {
                accountType = Convert.ToInt64(file.AccountType);
            }

            // parse optional restricted banks string
            long MaxAmount = 0;
            List<int> restrictedBanksList = getMaxSumAndRestrictedBanksList(file.SumLimit, file.RestrictedBankNums, ref MaxAmount);

            AcceptorAccountData ret = new AcceptorAccountData(Convert.ToInt32(file.BankNo), Convert.ToInt32(file.BranchNo),
                                              Convert.ToInt64(file.AccountNo), accountType, file.Path, MaxAmount,
                                              restrictedBanksList, file.PathSafe, file.SafeService, file.Name, file.need2Deposit2Chex());
            // Marks records built from OUT_File settings; only this parser and
            // parseAccountDataByPosOutFile set it.
            ret.CreatedFromOutFile = true;
            return ret;
        }

        /// <summary>
        /// Each field is either a literal number or a "line:begin:end" character range in the
        /// header lines.
        /// </summary>
        public static AcceptorAccountData parseAccountDataByPosAccountData(List<string> header, AccountFields accountFields)
        {
            // parse optional integer account type 
            long accountType = 0;
            if (accountFields.AccountType.CompareTo("NA") != 0)
            {
                string accountTypeString = extractStringForPositions(accountFields.AccountType, header);
                accountType = Convert.ToInt64(accountTypeString);
            }

            long MaxAmount = 0;
            List<int> restrictedBanksList = getMaxSumAndRestrictedBanksList(accountFields.SumLimit, accountFields.RestrictedBankNums, ref MaxAmount);

            // parse string account data by position and convert them in return statement
            return new AcceptorAccountData(Convert.ToInt32(extractStringForPositions(accountFields.BankNo, header)),
                Convert.ToInt32(extractStringForPositions(accountFields.BranchNo, header)),
                Convert.ToInt64(extractStringForPositions(accountFields.AccountNo, header)),
                accountType, accountFields.Path, MaxAmount,
                restrictedBanksList, accountFields.PathSafe, accountFields.SafeService, accountFields.Name, accountFields.need2Deposit2Chex());
        }

        public static AcceptorAccountData parseAccountDataByPosOutFile(List<string> header, OUT_File file)
        {
            // parse optional account type 
            long accountType = 0;
            // Here a null account type also leaves the type at 0.
            if(file.AccountType != null)
                if (file.AccountType.CompareTo("NA") != 0)
                {
                    accountType = Convert.ToInt64(file.AccountType);
                }

            // parse optional restricted banks string-
            long MaxAmount = 0;
            List<int> restrictedBanksList = getMaxSumAndRestrictedBanksList(file.SumLimit, file.RestrictedBankNums, ref MaxAmount);

            AcceptorAccountData ret = new AcceptorAccountData(Convert.ToInt32(extractStringForPositions(file.BankNo, header)),
                Convert.ToInt32(extractStringForPositions(file.BranchNo, header)),
                Convert.ToInt64(extractStringForPositions(file.AccountNo, header)),
                accountType, file.Path, MaxAmount,
                restrictedBanksList, file.PathSafe, file.SafeService, file.Name, file.need2Deposit2Chex());
            // Same marker as in parseAccountDataByConstValuesOutFile.
            ret.CreatedFromOutFile = true;
            return ret;
        }

        /// <summary>
        /// Positions are 1-based and inclusive: "3:5:10" gives line index 2, begin 4 and end 9, and
        /// Substring(4, 6) returns characters 5 to 10 of the third header line.
        /// </summary>
        private static string extractStringForPositions(string columnBeginEndData, List<string> header)
        {
            // A plain number is a constant value and skips the position lookup.
            if (Regex.IsMatch(columnBeginEndData, @"^\d+$"))
                return columnBeginEndData;

            string[] splitString = columnBeginEndData.Trim().Split(':');
            if (splitString.Length != 3) 
                throw new InputMalformattedException("invalid position indicator string" + columnBeginEndData);

            int lineIndex = Convert.ToInt32(splitString[0]) - 1;
            int begin = Convert.ToInt32(splitString[1]) - 1;
            int end = Convert.ToInt32(splitString[2]) - 1;
            // Rejects equal begin and end as well, so a range always covers at least two
            // characters.
            if (end <= begin)
                throw new InputMalformattedException("invalid format - end is less than or equal to begin: " + columnBeginEndData);

            if(lineIndex < 0 || lineIndex >= header.Count)
                throw new InputMalformattedException("invalid format - field line number is equal or greater than header lines number: " + columnBeginEndData);

            string outString1 = header.ElementAt(lineIndex);
            ZalleRoAPI.s_logger.Debug($"before extractStringForPositions: string = {outString1}, position = {end-begin+1}");

            // Substring throws ArgumentOutOfRangeException when the header line is shorter than
            // the range.
            string outString = outString1.Substring(begin, (end - begin + 1));
            ZalleRoAPI.s_logger.Debug("after extractStringForPositions: string = " + outString);

            return outString;
        }

        /// <summary>
        /// Returns the restricted bank numbers and writes the maximum amount into maxSumRef.
        /// </summary>
        private static List<int> getMaxSumAndRestrictedBanksList(string maxAmount, string restrictedBanksListString, ref long maxSumRef)
        {
            // Thousands separators are removed before conversion, so "1,500" becomes 1500; an
            // empty or non-numeric value throws, as nothing here catches it.
            string s = Regex.Replace(maxAmount, ",", "");
            maxSumRef = Convert.ToInt64(s);

            List<int> restBanksNumList = new List<int>();
            // Comma separated, for example "10,20" gives [10, 20]. An empty string splits into one
            // empty entry, which fails conversion.
            string[] tmpResBankList = restrictedBanksListString.Split(',');
            for (int i = 0; i < tmpResBankList.Length; ++i)
            {
                try
                {
                    restBanksNumList.Add(Convert.ToInt32(tmpResBankList[i]));
                }
                catch (Exception e)
                {
                    ZalleRoAPI.s_logger.Error("exception occurred during restricted bank parsing: " + e.Message + " for string " + tmpResBankList[i]);
                    // One bad entry discards the whole list, so the caller receives null rather
                    // than a partial list.
                    return null;
                }
            }
            return restBanksNumList;
        }

        /// <summary>
        /// Returns the path of the single ini file under the executable's services folder that has
        /// an ActionType=2 line, or null when the executable path is empty or missing, there is no
        /// services folder, nothing matches, or more than one line matches.
        /// </summary>
        private string findServiceIniFile()
        {
            string servicePath = null; // null is invalid value as service file path value
            if(string.IsNullOrEmpty(PostprocessExePath))
                return null;
            FileInfo fileInfo = new FileInfo(PostprocessExePath);
            if (!fileInfo.Exists) 
            {
                ZalleRoAPI.s_logger.Warn($"findServiceIniFile: exe file does not exist: {PostprocessExePath}");
                return null;
            }
            string postProcDir = fileInfo.Directory.FullName;
            DirectoryInfo directoryInfo = new DirectoryInfo(postProcDir + Path.DirectorySeparatorChar + "services");
            if (directoryInfo.Exists) {
                // then there is a services directory - locate ini file is in the directory and has ActionType=2
                string[] serviceFiles = Directory.GetFiles(directoryInfo.FullName, "*.ini");
                foreach (string fileName in serviceFiles)
                {
                    // Ini files are read as Windows-1255 text.
                    using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding("windows-1255")))
                    {
                        string lineStr;
                        while ((lineStr = sr.ReadLine()) != null)
                        {
                            // Matches are counted per line, not per file, so one file with two
                            // such lines also counts as more than one match.
                            if (Regex.IsMatch(lineStr, @"ActionType=2"))
                            {
                                if (servicePath != null)
                                { //found more than one INI file with suitable ActionType - check isValid in API will return false
                                    ZalleRoAPI.s_logger.Warn($"findServiceIniFile: more than one file with ActionType=2 is found in directory {PostprocessExePath}\\services. Bailing out");
                                    // Returning null makes the constructor fall back to the
                                    // configured command line.
                                    return null;
                                }
                                servicePath = fileName;
                            }
                        }
                    }
                }
            }
            return servicePath;
        }
    }
}
