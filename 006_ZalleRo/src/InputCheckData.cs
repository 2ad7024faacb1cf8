/*
 * Holds one cheque record and carries it from raw input to typed fields and then to an archive
 * line. Raw rows become string dictionaries keyed "CheckNumber", "BankNumber", "Date" and so on.
 * The rows can be delimited text read by column letter, fixed-width lines read by begin:end
 * positions, Excel ranges, or a fixed seven-column layout. correctDate repairs the date in place,
 * and inputDataIsValid records the first problem it finds under VALIDATION_ERROR_TAG.
 * fromStringDictionary parses the strings into numbers, a decimal amount and a DateTime, derives
 * branch and operation code, and may rewrite the account number for bank numbers 10, 13 and 34.
 * fetchImages drives the owned ImageFetcher through local, archive and web sources and sets
 * HasImagesFlagForArchive, which getStringForArchiveRecord writes as the first character of a
 * fixed-width record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;

namespace ZalleRo
{
    /**
     * This class is used to hold the data read from the Excel file
     * */
    public class InputCheckData
    {
        /// <summary>
        /// Raw branch value as assigned; the BranchNumber getter normalizes it on every read, so
        /// code inside the class that needs the unnormalized value must read this field directly.
        /// </summary>
        private long _branchNumber;
        /// <summary>
        /// Bank numbers matched by isPostalBank; for these, calculateOpCode returns 0 and
        /// BranchNumber collapses to 1 or 2.
        /// </summary>
        private static long[] POSTAL_BANK_NUMBER = { 9, 99 };
        /// <summary>
        /// Dictionary key under which correctDate and inputDataIsValid store a validation message;
        /// an empty value means the row passed inputDataIsValid.
        /// </summary>
        public static string VALIDATION_ERROR_TAG = "ValidationError";
        private static Regex s_numericPattern = new Regex("^[0-9]+$");
        /// <summary>
        /// Digits, optionally followed by a dot, one or two digits and up to two trailing zeros:
        /// "12", "12.5", "12.50" and "12.5000" match, while "12." and "12.345" do not.
        /// </summary>
        private static Regex s_numericOrPeriodPattern = new Regex(@"^[0-9]+(\.([0-9]){1,2}0{0,2})?$");
        public bool DataChangedDuringImageFetch { get; set; }
        public long CheckNumber { get; set; }
        public long BankNumber { get; set; }
        /// <summary>
        /// Created in the constructor with a back reference to this record, so every image-fetch
        /// call in this class works on the same fetcher state.
        /// </summary>
        public ImageFetcher m_fetcher;
        public bool AccountNumberWasConverted { get; set; }
        public string OriginalAccountNumberString { get; set; }
        /// <summary>
        /// Written as 1 or 0 by the fetch methods and emitted as the first field of
        /// getStringForArchiveRecord.
        /// </summary>
        public int HasImagesFlagForArchive { get; set; }
        public long OperationCode { get; set; }
        private long _realAccountNumberForDeposit;
        /// <summary>
        /// Plain pass-through to _realAccountNumberForDeposit; fromStringDictionary sets it twice,
        /// first with the raw value used for the operation code and then with the possibly
        /// converted value.
        /// </summary>
        public long AccountNumber
        {
            get
            {
                return _realAccountNumberForDeposit;
            }
            set
            {
                _realAccountNumberForDeposit = value;
            }
        }
        public decimal Amount { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// When true, calculateOpCode returns the stored OperationCode instead of recomputing it,
        /// so a code read from input is never overwritten.
        /// </summary>
        public bool OpCodeReady { get; set; }
        public string BranchNumberForDisplayOnly { get; set; }
        public bool WasMergedWithDuplicate { get; set; }
        public string GemelBranchNo { get; set; }
        public string FundNumber { get; set; }
        public bool Try2DownloadImgFromWeb { get; set; }
        public bool ImagesFetchedFromWeb { get; set; }
        public string DepositType { get; set; }
        public string GemelAccountNo { get; set; }
        public string CheckId { get; set; }

        /// <summary>
        /// Starts the string fields as empty rather than null, so the later ToString and Regex
        /// calls on them do not throw for records that never received those fields.
        /// </summary>
        public InputCheckData()
        {
            DataChangedDuringImageFetch = false;
            AccountNumberWasConverted = false;
            m_fetcher = new ImageFetcher(this);
            OriginalAccountNumberString = null;
            HasImagesFlagForArchive = 0;
            GemelBranchNo = "";
            FundNumber = "";
            DepositType = "";
            GemelAccountNo = "";
            ImagesFetchedFromWeb = false;
            CheckId = string.Empty;
        }

        public bool isCheckManualInput()
        {
            return m_fetcher.isManualInput;
        }

        /// <summary>
        /// Restores the account number saved by fromStringDictionary before it prepended the branch
        /// digits; if no conversion took place, it does nothing.
        /// </summary>
        private void resetAccountNumberForLeumi()
        {
            if (AccountNumberWasConverted == true)
            {
                AccountNumber = Convert.ToInt64(OriginalAccountNumberString);
                AccountNumberWasConverted = false;
            }
        }

        /// <summary>
        /// Tries image sources in order and stops at the first that leaves the fetcher with
        /// complete data. The order is: data already present, fetchImages(true), archive recovery
        /// when a path is given, then fetchImages(false) if recovery failed. Only a success on the
        /// first real fetch restores the original account number here; fetchImages handles the
        /// later cases. Any exception returns false and leaves HasImagesFlagForArchive as it was.
        /// </summary>
        public bool fetchImagesForLeumiCheck(string path2RecoveryImagesData)
        {
            try
            {
                if (m_fetcher.hasAllImageData())
                {
                    HasImagesFlagForArchive = 1;
                    return true;
                }

                m_fetcher.fetchImages(true);
                if (m_fetcher.hasAllImageData())
                {
                    HasImagesFlagForArchive = 1;
                    resetAccountNumberForLeumi();
                    return true;
                }

                // Short-circuits so that a null path skips the archive and counts as a failed
                // recovery.
                bool recorveryRes = path2RecoveryImagesData != null && m_fetcher.try2FetchDataFromArchive(path2RecoveryImagesData);
                ZalleRoAPI.s_logger.Info("recovery result {0}", recorveryRes ? "succeeded" : "failed");
                if (!recorveryRes)
                {
                    m_fetcher.fetchImages(false);
                }

                HasImagesFlagForArchive = m_fetcher.hasAllImageData() ? 1 : 0;
                return m_fetcher.hasAllImageData();
            }
            catch (Exception err)
            {
                ZalleRoAPI.s_logger.Info("fetchImagesForLeumiCheck: exception caught: " + err.Message);
                return false;
            }
        }

        /// <summary>
        /// For bank numbers 10, 13 and 34, runs the sequence in fetchImagesForLeumiCheck and, if it
        /// fails, falls back to the MICR interface plus web download. Other banks run the same
        /// local/archive sequence with the fetchImages arguments in the opposite order. The return
        /// value always comes from the fetcher's data state or the web result, never from the
        /// archive step alone.
        /// </summary>
        public bool fetchImages(string path2RecoveryImagesData = null)
        {
            if (isLeumiBank())
            {
                var res = fetchImagesForLeumiCheck(path2RecoveryImagesData);
                if (!res)
                {
                    var getCheckByMicrIntefOk = false;
                    // The assignment inside the condition records whether getCheckByMicrInterface
                    // was reached and succeeded, so the log line in the else branch can report
                    // both values.
                    if (!res && (getCheckByMicrIntefOk = ChexDeposit.getCheckByMicrInterface(this)))
                    {
                        ImagesFetchedFromWeb = m_fetcher.fetchImagesFromWeb();
                        res = ImagesFetchedFromWeb;
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Info(string.Format("skip fetchImagesFromWeb(): res = {0}, getCheckByMicrInterface = {1}", res, getCheckByMicrIntefOk));
                    }
                    
                    // The converted account number is kept only when images came from the web; any
                    // other outcome puts the original number back.
                    if (!ImagesFetchedFromWeb)
                    {
                        resetAccountNumberForLeumi();
                    }
                }
                return res;
            }

            try
            {
                if (m_fetcher.hasAllImageData())
                {
                    HasImagesFlagForArchive = 1;
                    return true;
                }

                m_fetcher.fetchImages(false);
                if (m_fetcher.hasAllImageData())
                {
                    HasImagesFlagForArchive = 1;
                    return true;
                }

                bool recorveryRes = path2RecoveryImagesData != null && m_fetcher.try2FetchDataFromArchive(path2RecoveryImagesData);
                ZalleRoAPI.s_logger.Info("recovery result {0}", recorveryRes ? "succeeded" : "failed");
                if (!recorveryRes)
                {
                    m_fetcher.fetchImages(true);
                }

                // res is true only when archive recovery succeeded and left complete data, so
                // after a non-archive fetch the MICR and web step below is still attempted.
                bool res = recorveryRes && m_fetcher.hasAllImageData();
                
                var getCheckByMicrInterfOk = false;
                if (!res && (getCheckByMicrInterfOk = ChexDeposit.getCheckByMicrInterface(this)))
                {
                    ImagesFetchedFromWeb = m_fetcher.fetchImagesFromWeb();
                }
                else
                {
                    ZalleRoAPI.s_logger.Info(string.Format("skip fetchImagesFromWeb(): res = {0}, getCheckByMicrInterface = {1}", res, getCheckByMicrInterfOk));
                }
                
                // The flag and the return value are both read from the fetcher here, so a web
                // download that completed the data sets the flag to 1.
                HasImagesFlagForArchive = m_fetcher.hasAllImageData() ? 1 : 0;
                return m_fetcher.hasAllImageData();
            }
            catch (Exception err)
            {
                ZalleRoAPI.s_logger.Info("fetchImages: exception caught: " + err.Message);
                return false;
            }
        }

        /// <summary>
        /// Normalizes the stored branch on read. For postal banks, 2 stays 2 and every other value
        /// reads as 1. Values above 999 lose their last two digits, for example 60812 reads as 608.
        /// Duplicate checks, the archive record and toStringDictionary all see this normalized
        /// value.
        /// </summary>
        public long BranchNumber
        {
            get
            {
                if (isPostalBank())
                {
                    return _branchNumber == 2 ? 2 : 1;
                }
                if (_branchNumber > 999)
                {
                    return _branchNumber / 100;
                }
                return _branchNumber;
            }
            set
            {
                _branchNumber = value;
            }
        }

        /// <summary>
        /// Computes the code once from BankNumber, AccountNumber and the normalized BranchNumber,
        /// then caches it through OpCodeReady; later changes to those fields do not update the
        /// cached code.
        /// </summary>
        public long calculateOpCode()
        {
            if (!OpCodeReady)
            {
                OperationCode = calculateOpCode(BankNumber, AccountNumber, BranchNumber);
                OpCodeReady = true;
            }
            return OperationCode;
        }

        /// <summary>
        /// Derives a two-digit operation code from bank, account and branch. Postal banks give 0. A
        /// branch above 999 gives its last two digits, for example 60812 gives 12. Bank numbers not
        /// handled below give 0.
        /// </summary>
        public static int calculateOpCode(long bankNumber, long accountNumber, long branchNumber)
        {
            if (isPostalBank(bankNumber))
            {
                return 0;
            }

            if (branchNumber > 999)
            {
                // The cast binds before the modulo, so the long is narrowed to int first and then
                // reduced to its last two digits.
                return (int)branchNumber % 100;
            }

            if (bankNumber <= 17)
            {
                switch (bankNumber)
                {
                    case 10:
                    case 13:
                        {
                            // Banks 10 and 13 use the same rule as bank 34 below: branch 989 gives
                            // 41; otherwise digits 3-4 from the right of the account decide.
                            if (branchNumber == 989)
                            {
                                return 41;
                            }
                            // Account 12340056: 56 % 10000 = 56, / 100 = 0, giving 11; account
                            // 12341256: 1256 / 100 = 12, giving 31.
                            long temp1 = (accountNumber % 10000) / 100;
                            if (temp1 == 0)
                            {
                                return 11;
                            }
                            return 31;
                        }

                    case 11:
                    case 17:
                        {
                            int branch = (int)branchNumber;
                            // Sums the branch digits plus 4, for example branch 123 gives 1 + 2 +
                            // (3 + 4) = 10. The ladder below maps this to the distance up to the
                            // next multiple of 9: 18 - 10 = 8, so the code is 48. Branch 999 gives
                            // 31, so 36 - 31 = 5 and the code is 45. Branch values 0 to 999 always
                            // give a sum between 4 and 31.
                            int tempResult = (branch / 100) + ((branch % 100) / 10) + ((branch % 10) + 4);

                            int tempVal = 0;
                            if ((tempResult >= 0) && (tempResult <= 9))
                            {
                                tempVal = 9 - tempResult;
                            }
                            else if ((tempResult >= 10) && (tempResult <= 18))
                            {
                                tempVal = 18 - tempResult;
                            }
                            else if ((tempResult >= 19) && (tempResult <= 27))
                            {
                                tempVal = 27 - tempResult;
                            }
                            else if ((tempResult >= 28) && (tempResult <= 36))
                            {
                                tempVal = 36 - tempResult;
                            }
                            else
                            {
                                throw new InputMalformattedException("failed to calculate opcode for bank Discont");
                            }

                            int opCode = 40 + tempVal;
                            return opCode;
                        }
                }
            }
            else if (bankNumber == 34 || bankNumber == 54)
            {
                if (bankNumber == 34)
                {
                    if (branchNumber == 989)
                    {
                        return 41;
                    }
                    else
                    {
                        long temp1 = (accountNumber % 10000) / 100;
                        if (temp1 == 0)
                        {
                            return 11;
                        }
                        return 31;
                    }
                }
                // Bank 54 always gets 11, whatever the branch or account.
                return 11;
            }

            // Also reached by bank numbers up to 17 that are not in the switch.
            return 0;
        }

        /// <summary>
        /// Concatenates three-digit branch and two-digit code, e.g. branch 608 and code 12 give
        /// "60812"; it must run after OperationCode is final.
        /// </summary>
        private void InitBranchNumberForDisplay()
        {
            BranchNumberForDisplayOnly = string.Format("{0:D3}{1:D2}", BranchNumber, OperationCode);
            return;
        }

        public bool isPostalBank()
        {
            return isPostalBank(BankNumber);
        }

        public bool isLeumiBank()
        {
            return BankNumber == 10 || BankNumber == 13 || BankNumber == 34;
        }
        public static bool isPostalBank(long bankNumber)
        {
            return (POSTAL_BANK_NUMBER.Contains(bankNumber));
        }

        /// <summary>
        /// Ensures the "Date" entry can be parsed with dateFormat, editing the dictionary in place.
        /// An empty or all-zero date becomes today's date. An unparsable yyMMdd or yyyyMMdd date
        /// gets its day pushed to the first of the next month when the day is too large. Any other
        /// format tries an Excel serial number. Failures are added under VALIDATION_ERROR_TAG and
        /// return false. Exceptions from Substring or Convert on short or non-numeric strings are
        /// not caught here and reach the caller.
        /// </summary>
        public static bool correctDate(string dateFormat, Dictionary<string, string> inputCheckData)
        {
            string datestr = inputCheckData["Date"];
            var zerosRegex = new Regex(@"^0+$");
            // Lowercase "mm" means minutes to DateTime formatting, so it is mapped to months; only
            // the today's-date branch uses this corrected copy.
            var dateFormat1 = Regex.Replace(dateFormat, "mm", "MM");
            if (zerosRegex.IsMatch(datestr) || datestr.Length == 0)
            {
                try
                {
                    inputCheckData["Date"] = DateTime.Now.ToString(dateFormat1, System.Globalization.CultureInfo.InvariantCulture);
                    return true;
                }

                catch (Exception err)
                {
                    ZalleRoAPI.s_logger.Error("correctDate, exception occurred during present date conversion to string : " + err.Message);
                    inputCheckData.Add(VALIDATION_ERROR_TAG, "מבנה שגוי לתאריך");
                    return false;
                }
            }

            try
            {
                // The parsed value is discarded; the call only tests that the string fits the
                // format.
                DateTime test_date = InputCheckData.adaptiveParseDate(datestr, dateFormat);
                return true;
            }
            catch (Exception err)
            {
                ZalleRoAPI.s_logger.Debug("correctDate: invalid date, try to fix it: " + err.Message);
                string year, month, day;
                if (dateFormat.Equals("yyMMdd"))
                {
                    year = datestr.Substring(0, 2);
                    month = datestr.Substring(2, 2);
                    day = datestr.Substring(4, 2);
                }
                else if (dateFormat.Equals("yyyyMMdd"))
                {
                    year = datestr.Substring(0, 4);
                    month = datestr.Substring(4, 2);
                    day = datestr.Substring(6, 2);
                }
                else
                {
                    try
                    {
                        // Treats the text as an Excel serial day number, for example "45000.0";
                        // the result is written back in dateFormat so later parsing with the same
                        // format succeeds.
                        double excelDate = double.Parse(datestr);
                        DateTime dt = DateTime.FromOADate(excelDate);
                        datestr = dt.ToString(dateFormat, System.Globalization.CultureInfo.InvariantCulture);
                        inputCheckData["Date"] = datestr;
                        return true;
                    }
                    catch (Exception)
                    {
                        inputCheckData.Add(VALIDATION_ERROR_TAG, "מבנה שגוי לתאריך");
                        return false;
                    }
                }
                int month_num = Convert.ToInt32(month);
                int day_num = Convert.ToInt32(day);
                if (month_num == 2)
                {
                    if (day_num > 28)
                    {
                        // The pattern replaces the last four characters, month and day, so
                        // "230230" becomes "230301" and "20230229" becomes "20230301"; February
                        // days up to 28 are left unchanged.
                        datestr = Regex.Replace(datestr, "02..$", "0301");
                    }
                }
                else if (day_num == 31 && month_num < 13)
                {
                    // Day 31 in a 30-day month moves to day 1 of the next month, e.g. "230431"
                    // becomes "230501". Day 31 in any other month below 13 leaves the string as it
                    // is and still returns true.
                    if (month_num == 4 || month_num == 6 || month_num == 9 || month_num == 11)
                    {
                        month_num += 1;
                        datestr = string.Format("{0}{1:D2}01", year, month_num);
                    }
                }
                else
                {
                    // Reached for a month of 13 or more, unless that month is 2 or the day is 31,
                    // and for any day other than 31 in a month other than February.
                    inputCheckData.Add(VALIDATION_ERROR_TAG, "מבנה שגוי לתאריך");
                    return false;
                }                    
                inputCheckData["Date"] = datestr;
                return true;
            };
        }

        // verify that values passed in an Excel line are valid
        public static bool inputDataIsValid(Dictionary<string, string> inputData)
        {
            // A message left by correctDate makes the row invalid before the field checks run.
            if (inputData.ContainsKey(VALIDATION_ERROR_TAG) && inputData[VALIDATION_ERROR_TAG].Length > 0)
            {
                return false;
            }
            try
            {
                // Each check throws on the first failure, so at most one message is recorded,
                // taken from the first failing field in this order.
                checkStringFieldIsValid(1, 10, s_numericPattern, "מספר צ'ק", inputData["CheckNumber"]);
                checkStringFieldIsValid(1, 2, s_numericPattern, "מספר בנק", inputData["BankNumber"]);
                checkStringFieldIsValid(1, 5, s_numericPattern, "מספר סניף", inputData["BranchNumber"]);
                checkStringFieldIsValid(1, 10, s_numericPattern, "מספר חשבון", inputData["AccountNumber"]);
                checkStringFieldIsValid(1, 11, s_numericOrPeriodPattern, "סכום", inputData["Amount"]);

                if (inputData.ContainsKey("OperationCode"))
                {
                    if (inputData["OperationCode"].Length > 2)
                    {
                        throw new InputMalformattedException("קוד פעולה ארוך מדי");
                    }
                }
            }
            catch (InputMalformattedException ime)
            {
                inputData.Add(VALIDATION_ERROR_TAG, ime.Message);
                return false;
            }
            // Success is marked by an empty message under the tag rather than by the absence of
            // the key.
            inputData.Add(VALIDATION_ERROR_TAG, "");
            return true;
        }

        /// <summary>
        /// Checks run in the order length, pattern, then all-zero, so "000" passes the numeric
        /// pattern and is rejected as zero, while an amount like "0.00" is not caught by the zero
        /// check.
        /// </summary>
        static private void checkStringFieldIsValid(int minLen, int maxLen, Regex pattern, string fieldName, string fieldValue)
        {
            if (fieldValue.Length < minLen)
            {
                throw new InputMalformattedException(fieldName + " קצר מדי");
            }
            if (fieldValue.Length > maxLen)
            {
                throw new InputMalformattedException(fieldName + " ארוך מדי");
            }
            if (!pattern.IsMatch(fieldValue))
            {
                throw new InputMalformattedException(fieldName + " מבנה לא תקין");
            }
            if (Regex.IsMatch(fieldValue, "^0+$"))
            {
                throw new InputMalformattedException(fieldName + " שווה לאפס");
            }
        }

        /// <summary>
        /// Uses the same four-field match as getDuplicateIndex.
        /// </summary>
        public bool hasDuplicatesInList(List<InputCheckData> checksList)
        {
            return !(getDuplicateIndex(checksList) == -1);
        }

        /// <summary>
        /// Matches on check, account, normalized branch and bank numbers only; amount and date are
        /// ignored. Returns -1 when there is no match, and finds this record itself if it is
        /// already in the list.
        /// </summary>
        public int getDuplicateIndex(List<InputCheckData> checksList)
        {
            return checksList.FindIndex(inputCheckData => this.CheckNumber == inputCheckData.CheckNumber
                                          && this.AccountNumber == inputCheckData.AccountNumber
                                          && this.BranchNumber == inputCheckData.BranchNumber
                                          && this.BankNumber == inputCheckData.BankNumber);
        }


        /// <summary>
        /// Builds the raw string dictionary for one delimited row, locating each field by its
        /// configured column letters. Required fields are always added. OperationCode is skipped
        /// when configured as "NA", and the optional fields only when configured. The date is then
        /// run through correctDate, and any date problem is left under VALIDATION_ERROR_TAG rather
        /// than returned.
        /// </summary>
        public static Dictionary<string, string> extractStringDictionaryByColumns(IN_File inputConfiguration, string[] values)
        {
            Dictionary<string, string> stringDictionary = new Dictionary<string, string>();
            // Any direction other than "L2R" counts columns from the end of the row, so column 0
            // of a 10-value row reads values[9].
            bool direction = inputConfiguration.Direction.Equals("L2R");

            stringDictionary.Add("CheckNumber", extractInputStringField(direction,
                                  inputConfiguration.chequeFields.ChequeNo, values));

            stringDictionary.Add("BankNumber", extractInputStringField(direction,
                                   inputConfiguration.chequeFields.BankNo, values));

            stringDictionary.Add("BranchNumber", extractInputStringField(direction,
                                  inputConfiguration.chequeFields.BranchNo, values));

            if (!inputConfiguration.chequeFields.OpCode.Equals("NA"))
            {
                stringDictionary.Add("OperationCode", extractInputStringField(direction,
                    inputConfiguration.chequeFields.OpCode, values));
            }

            stringDictionary.Add("AccountNumber", extractInputStringField(direction,
                                   inputConfiguration.chequeFields.Account, values));

            stringDictionary.Add("Amount", extractInputStringField(direction,
                                  inputConfiguration.chequeFields.Sum, values));

            // The optional fields share one try block, so an exception on one skips the ones after
            // it, and the dictionary is returned without them.
            try
            {
                if (inputConfiguration.chequeFields.GemelBranchNo.NonEmpty())
                {
                    stringDictionary.Add("GemelBranchNo", extractInputStringField(direction,
                                         inputConfiguration.chequeFields.GemelBranchNo, values));
                }

                if (inputConfiguration.chequeFields.FundNumber.NonEmpty())
                {
                    stringDictionary.Add("FundNumber", extractInputStringField(direction,
                                          inputConfiguration.chequeFields.FundNumber, values));
                }

                if (inputConfiguration.chequeFields.DepositType.NonEmpty())
                {
                    stringDictionary.Add("DepositType", extractInputStringField(direction,
                                          inputConfiguration.chequeFields.DepositType, values));
                }

                if (inputConfiguration.chequeFields.GemelAccountNo.NonEmpty())
                {
                    stringDictionary.Add("GemelAccountNo", extractInputStringField(direction,
                                          inputConfiguration.chequeFields.GemelAccountNo, values));
                }
            }
            catch (Exception)
            {
            }

            // The untrimmed variant keeps the slashes, backslashes and commas that the other
            // fields lose, since date formats such as dd/MM/yyyy need them.
            var dateData = extractInputStringFieldNoTrim(direction,
                                  inputConfiguration.chequeFields.Date, values);
            stringDictionary.Add("Date", dateData);
            InputCheckData.correctDate(inputConfiguration.DateFormat, stringDictionary);

            return stringDictionary;
        }

        /// <summary>
        /// Reads a fixed layout: check, bank, branch, op code, account, date, amount in indexes 0
        /// to 6, with dates in dd/MM/yyyy. Fewer than seven values makes the indexing throw.
        /// </summary>
        public static Dictionary<string, string> extractStringDictionaryByColumnsGns(string[] values)
        {
            Dictionary<string, string> stringDictionary = new Dictionary<string, string>();
            stringDictionary.Add("CheckNumber", values[0]);
            stringDictionary.Add("BankNumber", values[1]);
            stringDictionary.Add("BranchNumber", values[2]);
            stringDictionary.Add("OperationCode", values[3]);
            stringDictionary.Add("AccountNumber", values[4]);
            stringDictionary.Add("Date", values[5]);
            stringDictionary.Add("Amount", values[6]);
            InputCheckData.correctDate("dd/MM/yyyy", stringDictionary);

            return stringDictionary;
        }

        /// <summary>
        /// Removes every "/", "\" and "," and then surrounding whitespace, so "1,234" becomes
        /// "1234".
        /// </summary>
        public static string extractInputStringField(bool left2right, string columnLetters, string[] values)
        {
            string res = extractInputStringFieldNoTrim(left2right, columnLetters, values);
            return Regex.Replace(res, @"/|\\|,", "").Trim();
        }

        /// <summary>
        /// Column letters are converted to a 0-based index; an unknown column (-1) or one past the
        /// row end yields "" instead of throwing. All single and double quote characters are
        /// stripped from the value.
        /// </summary>
        private static string extractInputStringFieldNoTrim(bool left2right, string columnLetters, string[] values)
        {
            int colNumber = DepositProcessor.convertColumnLetterToNumber(columnLetters);
            if (colNumber == -1 || colNumber >= values.Length)
            {
                ZalleRoAPI.s_logger.Debug("extractInputStringField: got out of range index:" + colNumber.ToString());
                return "";
            }

            string res = left2right ? values[colNumber] : values[values.Length - 1 - colNumber];
            res = Regex.Replace(res, @"(""|')+", @"");

            ZalleRoAPI.s_logger.Debug("extractInputStringFieldNoTrim, value : " + res);

            return res;
        }

        /// <summary>
        /// Fixed-width version of extractStringDictionaryByColumns. Here the optional fields are
        /// always attempted, and an empty position spec produces "" instead of skipping the key.
        /// correctDate runs before the optional fields are read.
        /// </summary>
        public static Dictionary<string, string> extractStringDictionaryByPositions(IN_File inputConfiguration, string line)
        {
            Dictionary<string, string> stringDictionary = new Dictionary<string, string>();

            stringDictionary.Add("CheckNumber", extractInputStringField(inputConfiguration.chequeFields.ChequeNo, line));
            stringDictionary.Add("BankNumber", extractInputStringField(inputConfiguration.chequeFields.BankNo, line));
            stringDictionary.Add("BranchNumber", extractInputStringField(inputConfiguration.chequeFields.BranchNo, line));
            if (!inputConfiguration.chequeFields.OpCode.Equals("NA"))
            {
                stringDictionary.Add("OperationCode", extractInputStringField(inputConfiguration.chequeFields.OpCode, line));
            }
            stringDictionary.Add("AccountNumber", extractInputStringField(inputConfiguration.chequeFields.Account, line));
            stringDictionary.Add("Amount", extractInputStringField(inputConfiguration.chequeFields.Sum, line));
            string date = extractStringForPositions(inputConfiguration.chequeFields.Date, line);
            stringDictionary.Add("Date", date);
            InputCheckData.correctDate(inputConfiguration.DateFormat, stringDictionary);

            try
            {
                stringDictionary.Add("GemelBranchNo", extractInputStringField(inputConfiguration.chequeFields.GemelBranchNo, line));
                stringDictionary.Add("FundNumber", extractInputStringField(inputConfiguration.chequeFields.FundNumber, line));
                stringDictionary.Add("DepositType", extractInputStringField(inputConfiguration.chequeFields.DepositType, line));
                stringDictionary.Add("GemelAccountNo", extractInputStringField(inputConfiguration.chequeFields.GemelAccountNo, line));
            }
            catch (Exception)
            {
            }

            return stringDictionary;
        }

        /// <summary>
        /// Same cleanup as the column-based overload, but without Trim, which
        /// extractStringForPositions has already applied.
        /// </summary>
        static private string extractInputStringField(string columnBeginEndData, string checkData)
        {
            string res = extractStringForPositions(columnBeginEndData, checkData);
            res = Regex.Replace(res, @"/|\\|,", "");
            ZalleRoAPI.s_logger.Debug("extractInputStringField, value : " + res);
            return res;
        }

        /// <summary>
        /// Cuts a field from a fixed-width line using a "begin:end" spec with 1-based inclusive
        /// positions, so "5:10" returns characters 5 to 10 via Substring(4, 6). A null or empty
        /// spec, or an end not after the begin, returns "". A spec without exactly one colon throws
        /// InputMalformattedException. A line shorter than end makes Substring throw.
        /// </summary>
        static private string extractStringForPositions(string columnBeginEndData, string checkData)
        {
            if (String.IsNullOrEmpty(columnBeginEndData))
            {
                return "";
            }
            string[] beginEndLengthStr = (columnBeginEndData.Trim()).Split(':');
            if (beginEndLengthStr.Length != 2)
            {
                throw new InputMalformattedException("invalid position indicator string" + columnBeginEndData);
            }

            int begin = Convert.ToInt32(beginEndLengthStr[0]);
            int end = Convert.ToInt32(beginEndLengthStr[1]);
            if (end <= begin)
            {
                ZalleRoAPI.s_logger.Error("invalid format - end is less than or equal to begin: " + columnBeginEndData);
                return "";
            }

            ZalleRoAPI.s_logger.Debug(string.Format("before extractStringForPositions: string = {0}, position = {1}", checkData, end - begin + 1));
            string checkNumberString = checkData.Substring(begin - 1, end - begin + 1);
            ZalleRoAPI.s_logger.Debug("after extractStringForPositions: string = " + checkNumberString);
            return checkNumberString.Trim();
        }


        //////// New functions for Excel file processing ////////

        /*
	         *  Read data from Excel file
	         */

        public static Dictionary<string, string> extractStringsFromExcelFile(IN_File inputConfiguration, Range xlRange, int rowNumber)
        {
            // Same field set and order as extractStringDictionaryByPositions, but the optional
            // fields are read only when configured, and any exception in that block drops the
            // remaining ones.
            Dictionary<string, string> stringDictionary = new Dictionary<string, string>();

            stringDictionary.Add("CheckNumber", extractStringFromExcelCell(inputConfiguration.chequeFields.ChequeNo, xlRange, rowNumber));
            stringDictionary.Add("BankNumber", extractStringFromExcelCell(inputConfiguration.chequeFields.BankNo, xlRange, rowNumber));
            stringDictionary.Add("BranchNumber", extractStringFromExcelCell(inputConfiguration.chequeFields.BranchNo, xlRange, rowNumber));
            if (!inputConfiguration.chequeFields.OpCode.Equals("NA"))
            {
                stringDictionary.Add("OperationCode", extractStringFromExcelCell(inputConfiguration.chequeFields.OpCode, xlRange, rowNumber));
            }
            stringDictionary.Add("AccountNumber", extractStringFromExcelCell(inputConfiguration.chequeFields.Account, xlRange, rowNumber));
            stringDictionary.Add("Amount", extractStringFromExcelCell(inputConfiguration.chequeFields.Sum, xlRange, rowNumber));
            var dateData = extractStringFromExcelCellNoTrim(inputConfiguration.chequeFields.Date, xlRange, rowNumber);
            stringDictionary.Add("Date", dateData);
            InputCheckData.correctDate(inputConfiguration.DateFormat, stringDictionary);

            try
            {
                if (inputConfiguration.chequeFields.GemelBranchNo.NonEmpty())
                {
                    stringDictionary.Add("GemelBranchNo", extractStringFromExcelCell(inputConfiguration.chequeFields.GemelBranchNo, xlRange, rowNumber));
                }

                if (inputConfiguration.chequeFields.FundNumber.NonEmpty())
                {
                    stringDictionary.Add("FundNumber", extractStringFromExcelCell(inputConfiguration.chequeFields.FundNumber, xlRange, rowNumber));
                }

                if (inputConfiguration.chequeFields.DepositType.NonEmpty())
                {
                    stringDictionary.Add("DepositType", extractStringFromExcelCell(inputConfiguration.chequeFields.DepositType, xlRange, rowNumber));
                }

                if (inputConfiguration.chequeFields.GemelAccountNo.NonEmpty())
                {
                    stringDictionary.Add("GemelAccountNo", extractStringFromExcelCell(inputConfiguration.chequeFields.GemelAccountNo, xlRange, rowNumber));
                }
            }
            catch (Exception)
            {
            }

            return stringDictionary;
        }


        /// <summary>
        /// Keeps only digits and dots, so "1,234.50" becomes "1234.50" and a leading minus sign or
        /// a letter is dropped.
        /// </summary>
        public static string extractStringFromExcelCell(string columnLetters, Range xlRange, int rowNumber)
        {
            string value = extractStringFromExcelCellNoTrim(columnLetters, xlRange, rowNumber);
            return Regex.Replace(value, @"[^0-9.]", "");
        }

        /// <summary>
        /// Column letters are 0-based, while the interop Range indexer is 1-based, hence the +1. An
        /// empty cell returns "". Value2 gives the raw cell value, so a date-formatted cell arrives
        /// as its serial number, which the serial-number fallbacks in correctDate and
        /// getDateFromString can parse.
        /// </summary>
        private static string extractStringFromExcelCellNoTrim(string columnLetters, Range xlRange, int rowNumber)
        {
            int colNumber = DepositProcessor.convertColumnLetterToNumber(columnLetters);
            if (colNumber < 0)
            {
                throw new InputMalformattedException("invalid col number " + columnLetters);
            }
            Range range = (Range)xlRange[rowNumber, colNumber + 1];
            if (range == null)
            {
                throw new InputMalformattedException("Excel range is null for row number " + rowNumber + " column number " + colNumber);
            }
            if (range.Value2 == null)
            {
                ZalleRoAPI.s_logger.Debug(string.Format("extractStringFromExcelCell: Excel range is null for row number = {0}, column number {1}", rowNumber, colNumber));
                return "";
            }
            string value = ((string)(Convert.ToString(range.Value2))).Trim();
            ZalleRoAPI.s_logger.Debug("extractStringFromExcelCell: string = " + value);
            return value;
        }

        /// <summary>
        /// Reads the cell with the same 1-based indexing and parses it with adaptiveParseDate;
        /// unlike extractStringFromExcelCellNoTrim, it has no check for an empty cell.
        /// </summary>
        private static DateTime getDateForExcelRow(string dateFormat, string dateLetters, Range xlRange, int rowNumber)
        {
            int colNumber = DepositProcessor.convertColumnLetterToNumber(dateLetters);
            if (colNumber < 0)
            {
                throw new InputMalformattedException("invalid date col number: " + dateLetters);
            }

            Range range = (Range)xlRange[rowNumber, colNumber + 1];
            string value = ((string)(Convert.ToString(range.Value2))).Trim();
            DateTime dt = adaptiveParseDate(value, dateFormat);
            return dt;
        }

        /// <summary>
        /// Converts the typed record back to strings, using the normalized BranchNumber and the
        /// current OperationCode. Each "m" in the configured date format becomes "M" so it formats
        /// months. A null optional field makes ToString throw, which skips that field and the ones
        /// after it.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> toStringDictionary(IN_File inputConfigurationFile)
        {
            System.Collections.Generic.Dictionary<string, string> dictToSend = new System.Collections.Generic.Dictionary<string, string>();
            dictToSend.Add("CheckNumber", CheckNumber.ToString());
            dictToSend.Add("BankNumber", BankNumber.ToString());
            dictToSend.Add("BranchNumber", BranchNumber.ToString());
            dictToSend.Add("OperationCode", OperationCode.ToString());
            dictToSend.Add("AccountNumber", AccountNumber.ToString());
            dictToSend.Add("Amount", Amount.ToString());
            var dateFormat1 = Regex.Replace(inputConfigurationFile.DateFormat, "m", "M");
            dictToSend.Add("Date", Date.ToString(dateFormat1));

            try
            {
                dictToSend.Add("GemelBranchNo", GemelBranchNo.ToString());
                dictToSend.Add("FundNumber", FundNumber.ToString());
                dictToSend.Add("DepositType", DepositType.ToString());

            }
            catch (Exception)
            {
            }
            return dictToSend;
        }

        /// <summary>
        /// A null configuration means: no operation code column, dotted amounts accepted as
        /// written, and dates in dd/MM/yyyy.
        /// </summary>
        public static InputCheckData fromStringDictionary(IN_File inputConfigurationFile, System.Collections.Generic.Dictionary<string, string> stringDictionary)
        {
            bool operationCodeAvailable = inputConfigurationFile != null && !inputConfigurationFile.chequeFields.OpCode.Equals("NA");
            bool sumDotEnabled = inputConfigurationFile == null || inputConfigurationFile.SumDotEnable.ToUpper().Equals("ON");
            return fromStringDictionary(operationCodeAvailable, sumDotEnabled, inputConfigurationFile == null ? "dd/MM/yyyy" : inputConfigurationFile.DateFormat, stringDictionary);
        }

        /// <summary>
        /// Parses a raw string dictionary into a new record, and the order of steps matters. Bank
        /// and raw account number are set before the branch, because calculateOpCode reads them.
        /// The display branch is built only after the operation code is final. The account
        /// conversion below uses the possibly shortened branch string. Missing required keys or
        /// non-numeric text throw to the caller.
        /// </summary>
        public static InputCheckData fromStringDictionary(bool operationCodeAvailable, bool sumDotEnabled, string dateFormat, System.Collections.Generic.Dictionary<string, string> stringDictionary)
        {
            InputCheckData res = new InputCheckData();

            res.CheckNumber = convertInputStringToLongField(stringDictionary["CheckNumber"]);
            res.BankNumber = convertInputStringToLongField(stringDictionary["BankNumber"]);
            res.AccountNumber = convertInputStringToLongField(stringDictionary["AccountNumber"]);

            string branchNumStr = stringDictionary["BranchNumber"];

            if (operationCodeAvailable && stringDictionary.ContainsKey("OperationCode"))
            {
                res.OperationCode = convertInputStringToLongField(stringDictionary["OperationCode"]);
                res.OpCodeReady = true;
            }

            // A four-character branch gains a leading zero, so "6081" becomes "06081" and is then
            // split into branch 60 and code 81.
            if (branchNumStr.Length == 4)
            {
                branchNumStr = branchNumStr.PadLeft(5, '0');
            }

            if (branchNumStr.Length == 5)
            {
                // A five-character branch holds branch and code together, e.g. "60812" gives
                // branch 608 and code 12; the code is used only if no separate OperationCode was
                // read.
                string opcodeString = branchNumStr.Substring(3, 2);
                branchNumStr = branchNumStr.Substring(0, 3);
                res.BranchNumber = convertInputStringToLongField(branchNumStr);
                if (!res.OpCodeReady)
                {
                    res.OperationCode = convertInputStringToLongField(opcodeString);
                }
            }
            else
            {
                res.BranchNumber = convertInputStringToLongField(branchNumStr);
                if (!res.OpCodeReady)
                {
                    res.OperationCode = res.calculateOpCode();
                }
            }

            res.InitBranchNumberForDisplay();
            res.Amount = getAmountFromString(sumDotEnabled, stringDictionary["Amount"]);
            res.Date = getDateFromString(stringDictionary["Date"], dateFormat);

            var accNum = stringDictionary["AccountNumber"];
            // Leumi bank, branches 100-899 are converted to be under the range 10-99
            // and under this load, 608 becomes 08 .... therefore we need to convert the acc number.
            if (res.isLeumiBank() && branchNumStr.Length > 2 && !branchNumStr.Equals("989") && accNum.Length >= 8)
            {
                // Example: branch "608" and account "12345678" give "08" + "12345678", parsed as
                // 812345678 because the leading zero is lost. The raw string is saved so
                // resetAccountNumberForLeumi can restore it. The check uses branchNumStr after the
                // five-character split, so "60812" counts as "608".
                res.AccountNumberWasConverted = true;
                string branchPostfix = branchNumStr.Substring(branchNumStr.Length - 2, 2);
                res.OriginalAccountNumberString = accNum;
                accNum = branchPostfix + accNum.Substring(accNum.Length - 8);
            }

            res.AccountNumber = convertInputStringToLongField(accNum);
            // The four optional keys are read in one try block, so the first missing key leaves it
            // and all later ones at their constructor defaults.
            try
            {
                res.GemelBranchNo = stringDictionary["GemelBranchNo"];
                res.FundNumber = stringDictionary["FundNumber"];
                res.DepositType = stringDictionary["DepositType"];
                res.GemelAccountNo = stringDictionary["GemelAccountNo"];
            }
            catch (Exception)
            {
            }

            return res;
        }

        /// <summary>
        /// A dot is rejected before conversion. Convert.ToInt64 itself throws on empty or non-digit
        /// text and on values beyond the range of long.
        /// </summary>
        static private long convertInputStringToLongField(string value)
        {
            if (value.Contains("."))
            {
                throw new InputMalformattedException("integer can't contain dot");
            }
            return Convert.ToInt64(value);
        }

        /// <summary>
        /// Normalizes an amount string before converting it. Commas are removed, and trailing zeros
        /// past two decimals are dropped: "12.500" becomes "12.50" and "12.5000" becomes "12.50". A
        /// second dot, or a dot followed by anything other than one or two digits once zeros are
        /// removed, throws IllegalContentException.
        /// </summary>
        static private decimal getAmountFromString(bool sumDotEnabled, string amount)
        {
            amount = amount.Trim(new char[] { '"', ',' });
            amount = Regex.Replace(amount, ",", "");
            int firstDotIndex = amount.IndexOf(".");
            int lastDotIndex = amount.LastIndexOf(".");
            if (lastDotIndex != -1)
            {
                if (firstDotIndex != lastDotIndex)
                {
                    throw new IllegalContentException("מבנה שגוי לסכום - נקודות מרובות בסכום");
                }
                else if ((amount.Length - lastDotIndex) == 5 && amount.EndsWith("00"))
                {
                    amount = amount.Substring(0, amount.Length - 2); // remove 00 at the end.
                }
                else if ((amount.Length - lastDotIndex) == 4 && amount.EndsWith("0"))
                {
                    amount = amount.Substring(0, amount.Length - 1); // remove 0 at the end.
                }
                else if ((amount.Length - lastDotIndex) != 3 && (amount.Length - lastDotIndex) != 2)
                {
                    throw new IllegalContentException("מבנה שגוי לסכום - נקודה עשרונית לא במקום");
                }
            }

            ZalleRoAPI.s_logger.Debug("getAmountFromString, amount : " + amount);

            decimal res = Convert.ToDecimal(amount);
            // With the dot option off, an amount without a dot is read in hundredths, so "1250"
            // becomes 12.50. A dotted amount such as "12.50" is taken as written whichever way the
            // option is set.
            if (!sumDotEnabled && (lastDotIndex == -1))
            {
                res = (decimal)(res / 100);
            }
            return res;
        }

        /// <summary>
        /// Never fails on a bad date: it tries the configured format, then an Excel serial number,
        /// and otherwise returns the current date and time, so a bad input becomes today's date.
        /// </summary>
        public static DateTime getDateFromString(string dateStr, string dateFormat)
        {
            dateStr = dateStr.Trim(new char[] { '"' });
            DateTime dt = DateTime.Now;
            if (dateStr == null)
            {
                ZalleRoAPI.s_logger.Info("getAmountFromString, date string is null, bailing out");
                return dt;
            }

            try
            {
                ZalleRoAPI.s_logger.Debug("getAmountFromString, try to convert string to DateTime: " + dateStr);
                dt = adaptiveParseDate(dateStr, dateFormat);

            }
            catch (Exception ex)
            {
                ZalleRoAPI.s_logger.Error("getAmountFromString, got exception: " + ex.Message);
                try
                {
                    double excelDate = double.Parse(dateStr);
                    dt = DateTime.FromOADate(excelDate);
                }
                catch (Exception ex2)
                {
                    ZalleRoAPI.s_logger.Error("getAmountFromString, failed to convert the string to ADO DateTime: " + ex2.Message);
                    dt = DateTime.Now;
                }
            }
            return dt;
        }

        // Since we can't allow the format string to be dynamic, we cheat and try few options
        public static DateTime adaptiveParseDate(string inputString, string dateFormat)
        {
            try
            {
                DateTime dt = DateTime.ParseExact(inputString, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
                return dt;
            }
            catch (FormatException)
            {
                if (inputString.Count() != dateFormat.Count())
                {
                    if (Regex.IsMatch(dateFormat, "^d{1,2}\\/M{1,2}\\/y{2,4}$"))
                    {
                        string[] tokens = inputString.Split('/');
                        if (tokens.Count() != 3)
                        {
                            ZalleRoAPI.s_logger.Error("adaptiveParseDate: failed to parse DateTime from string: " + inputString + ", format " + dateFormat);
                            throw new FormatException();
                        }
                        // For d/M/y formats the parts are read as day, month, year. A two-digit
                        // year is expanded by the invariant calendar, so "1/2/23" becomes year 2023.
                        DateTime dt = new DateTime(System.Globalization.CultureInfo.InvariantCulture.Calendar.ToFourDigitYear(int.Parse(tokens[2])), int.Parse(tokens[1]), int.Parse(tokens[0]));
                        return dt;
                    }

                    if (dateFormat.Equals("ddMMyy") || dateFormat.Equals("ddMMyyyy"))
                    {
                        // Handles only a one-digit day; an input two characters short still fails
                        // in the ParseExact below.
                        inputString = inputString.Insert(0, "0");
                        DateTime dt = DateTime.ParseExact(inputString, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
                        return dt;
                    }
                    throw new FormatException();
                }
                else
                {
                    throw new FormatException();
                }
            }
        }

        /// <summary>
        /// Checks the four fields that the fromStringDictionary optional keys fill. For a cash
        /// cheque, DepositType must be one of the four listed codes. GemelBranchNo must have 1 to 3
        /// digits, FundNumber 1 to 5 digits and GemelAccountNo 1 to 6 digits. The first failure is
        /// logged and returns false.
        /// </summary>
        public bool MizrahiGemelFieldsValid(bool cashCheck)
        {
            if (cashCheck)
            {
                string[] depositcodes = { "984", "985", "986", "987" };
                if (!depositcodes.Contains(DepositType))
                {
                    ZalleRoAPI.s_logger.Error("MizrahiGemelFieldsValid: got wrong DepositType: " + DepositType);
                    return false;
                }
            }

            if (string.IsNullOrEmpty(GemelBranchNo) || !Regex.IsMatch(GemelBranchNo, @"^\d{1,3}$"))
            {
                ZalleRoAPI.s_logger.Error("MizrahiGemelFieldsValid: got wrong GemelBranchNo: " + GemelBranchNo);
                return false;
            }

            if (string.IsNullOrEmpty(FundNumber) || !Regex.IsMatch(FundNumber, @"^\d{1,5}$"))
            {
                ZalleRoAPI.s_logger.Error("MizrahiGemelFieldsValid: got wrong FundNumber: " + FundNumber);
                return false;
            }

            if (string.IsNullOrEmpty(GemelAccountNo) || !Regex.IsMatch(GemelAccountNo, @"^\d{1,6}$"))
            {
                ZalleRoAPI.s_logger.Error("MizrahiGemelFieldsValid: got wrong GemelAccountNo: " + GemelAccountNo);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a fixed-width line of flag, then 10-digit check, 2-digit bank, 3-digit normalized
        /// branch, 2-digit code, 10-digit account, ddMMyy date and 11-character amount. Example:
        /// flag 1, check 123, bank 10, branch 608, code 12, account 812345678 and 5 March 2023 give
        /// "1000000012310608120812345678050323" followed by the amount. D formats only pad, so a
        /// value wider than its field shifts every later field.
        /// </summary>
        public string getStringForArchiveRecord()
        {
            ZalleRoAPI.s_logger.Debug(string.Format("getStringForArchiveRecord start, Amount = {0}", Amount));
            string amountStr = DepositProcessor.convertAmountToStringForArchive(this.Amount);
            // Left-pads the amount text to 11 characters; text already longer is kept whole.
            amountStr = amountStr.PadLeft(11, '0');
            ZalleRoAPI.s_logger.Debug(string.Format("getStringForArchiveRecord: HasImagesFlagForArchive = {0}, CheckNumber = {1}, BankNumber = {2}, BranchNumber = {3}, OperationCode = {4}, AccountNumber = {5}, Date = {6}",
                                                  HasImagesFlagForArchive, CheckNumber, BankNumber, BranchNumber, OperationCode, AccountNumber, Date.ToString()));
            string res = string.Format("{0}{1:D10}{2:D2}{3:D3}{4:D2}{5:D10}{6:ddMMyy}{7}", HasImagesFlagForArchive, CheckNumber,
                BankNumber, BranchNumber, OperationCode, AccountNumber, Date, amountStr);
            ZalleRoAPI.s_logger.Debug("getStringForArchiveRecord end");
            return res;
        }
    }
}
