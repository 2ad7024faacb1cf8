/*
 * Reads Excel workbooks through COM interop. One method builds the acceptor bank account record
 * from cells whose positions are given as "row:column" strings. The other walks every data row of
 * the first sheet and feeds each row's fields into a ParsedInputChecksData collection. Both start
 * their own Excel instance, open the workbook and take the first sheet's used range. Afterwards
 * they release the range, the sheet, the workbook and the application, in that order.
 */
namespace ZalleRo {
  using Microsoft.Office.Interop.Excel;
  using NLog;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text.RegularExpressions;
  using System.Windows.Forms;

  class CheckDataExcelParser {
    /// <summary>
    /// Resolves a reference such as "12:C" to row 12 and column "C". The row part must be all
    /// digits and the column part must match the letter pattern; otherwise the error is logged and
    /// InputMalformattedException is thrown. The column is passed before the range and the parsed
    /// row.
    /// </summary>
    private static string extractStringFromExcel(string rowAndColumnInput, Range range) {
      string[] splittedString = rowAndColumnInput.Split(':');
      if (splittedString.Length != 2 || !Regex.IsMatch(splittedString[0], "^[0-9]+$") || !Regex.IsMatch(splittedString[1], "^[A-z]+$")) {
        ZalleRoAPI.s_logger.Error("extractStringFromExcel: got wrong format for data: " + rowAndColumnInput);
        throw new InputMalformattedException("extractStringFromExcel: got wrong format for data: " + rowAndColumnInput);
      }
      return InputCheckData.extractStringFromExcelCell(splittedString[1], range, int.Parse(splittedString[0]));
    }

    /// <summary>
    /// The account type and the bank, branch and account numbers are read from sheet cells, while
    /// the sum limit and the restricted banks are parsed from the field strings themselves. The
    /// finally block shuts Excel down on every exit, including the early null return.
    /// </summary>
    public static AcceptorAccountData parseAcceptorAccountData(AccountFields accountFields, string inputFileName) {
      // parse main bank account data from excel sheet
      var myExcelApp = new Microsoft.Office.Interop.Excel.Application();
      Workbook book;
      try {
        book = myExcelApp.Workbooks.Open(inputFileName);
      } catch {
        // A workbook that cannot be opened must not leave Excel running.
        myExcelApp.Quit();
        if (System.Runtime.InteropServices.Marshal.IsComObject(myExcelApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(myExcelApp);
        // A bare throw hands the original exception and its stack trace to the caller.
        throw;
      }
      _Worksheet excelSheet = book.Sheets[1];
      Range range = excelSheet.UsedRange;
      try {
        // acc type
        int accType = 0;
        // "NA" means there is no type cell and the type stays 0. Any other value must be a
        // "row:column" reference to a cell holding an integer.
        if (accountFields.AccountType.CompareTo("NA") != 0) {
          string accountTypeStr = accountFields.AccountType;
          string[] accountTypeArr = accountTypeStr.Split(':');
          if (accountTypeArr.Length != 2) {
            ZalleRoAPI.s_logger.Error("got wrong format for bank data: accountTypeStr");
            throw new IllegalContentException("got wrong format for bank data");
          }
          string accTypeString = extractStringFromExcel(accountFields.AccountType, range);
          accType = Convert.ToInt32(accTypeString);
        }

        // Thousands separators are stripped, so "1,500,000" becomes 1500000. Other non-digit text
        // makes Convert.ToInt64 throw, which leaves the method after the finally cleanup.
        var sumLimitString = Regex.Replace(accountFields.SumLimit, ",", "");
        long sumLimit = Convert.ToInt64(sumLimitString);

        var restrictedBanksList = new List<int>();
        // The list is comma separated, e.g. "10,31" yields [10, 31]. Any entry that fails
        // conversion makes the whole method return null, and this includes the single empty entry
        // that an empty string splits into.
        string restrictedBankStrings = accountFields.RestrictedBankNums;
        var forbiddenBanks = restrictedBankStrings.Split(',');
        for (int i = 0; i < forbiddenBanks.Length; i++) {
          try {
            restrictedBanksList.Add(Convert.ToInt32(forbiddenBanks[i]));
          } catch (Exception e) {
            ZalleRoAPI.s_logger.Error("exception occurred during restricted bank parsing: " + e.Message +
               " for string " + forbiddenBanks[i]);
            return null;
          }
        }

        var bankNoString = extractStringFromExcel(accountFields.BankNo, range);
        var accountNoString = extractStringFromExcel(accountFields.AccountNo, range);
        var branchNoString = extractStringFromExcel(accountFields.BranchNo, range);
        var AccData = new AcceptorAccountData(Convert.ToInt32(bankNoString), Convert.ToInt32(branchNoString),
                                                  Convert.ToInt64(accountNoString), accType, accountFields.Path, sumLimit,
                                                  restrictedBanksList, accountFields.PathSafe, accountFields.SafeService,
                                                  accountFields.Name, accountFields.need2Deposit2Chex());

        return AccData;
      } finally {
        // Collecting and waiting for finalizers lets the runtime release COM wrappers that were
        // never stored in variables, such as the Workbooks and Sheets collections. The named
        // objects are then released child first, and Excel is quit last.
        GC.Collect(); //important !!
        GC.WaitForPendingFinalizers(); // important!!
        // Only Excel itself hands out COM objects; the objects of its stand-in have none to release.
        if (System.Runtime.InteropServices.Marshal.IsComObject(range)) System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
        if (System.Runtime.InteropServices.Marshal.IsComObject(excelSheet)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelSheet);
        book.Close();
        if (System.Runtime.InteropServices.Marshal.IsComObject(book)) System.Runtime.InteropServices.Marshal.ReleaseComObject(book);
        myExcelApp.Quit();
        if (System.Runtime.InteropServices.Marshal.IsComObject(myExcelApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(myExcelApp);
      }
    }

    /// <summary>
    /// Reads rows Header + 1 up to the used range's row count, e.g. Header 2 with 10 rows reads
    /// rows 3 to 10. A failing row is logged and skipped, and the returned collection holds
    /// whatever was added. If the header check fails, the collection is empty.
    /// </summary>
    public static ParsedInputChecksData parseExcelDataIntoCheckArray(IN_File inputConfigurationFile, string inputFileName, bool mergeDuplicateChecks) {
      var myExcelApp = new Microsoft.Office.Interop.Excel.Application();

      Workbook book;
      try {
        book = myExcelApp.Workbooks.Open(inputFileName);
      } catch {
        // A workbook that cannot be opened must not leave Excel running.
        myExcelApp.Quit();
        if (System.Runtime.InteropServices.Marshal.IsComObject(myExcelApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(myExcelApp);
        throw;
      }
      _Worksheet excelSheet = book.Sheets[1];
      Range range = excelSheet.UsedRange;
      var rowsCount = range.Rows.Count;
      var colsCount = range.Columns.Count;


      ParsedInputChecksData inputChecksData = new ParsedInputChecksData(mergeDuplicateChecks);
      try {
        int headerLines = inputConfigurationFile.Header;
        // A header at least as long as the used range leaves no data row, e.g. Header 3 with 3
        // rows. The outer catch logs this.
        if (headerLines >= rowsCount) {
          // wrong header no
          throw new InputMalformattedException("header lines no >= rowsNo");
        }
        Dictionary<string, string> extractedFieldsForRowOrNull = null;

        for (Int32 currentRow = headerLines + 1; currentRow <= rowsCount; currentRow++) {
          try {
            // This is reset per row so that a failed extraction cannot record the previous row's
            // fields as invalid.
            extractedFieldsForRowOrNull = null;
            extractedFieldsForRowOrNull = InputCheckData.extractStringsFromExcelFile(inputConfigurationFile, range, currentRow);
            inputChecksData.addParsedData(inputConfigurationFile, extractedFieldsForRowOrNull);
          } catch (Exception e) {
            ZalleRoAPI.s_logger.Error("Parsing exception caught, check out input files " + e.Message);
            // A row counts as invalid only when its fields were extracted and addParsedData then
            // threw. If the extraction itself threw, the row is only logged.
            if (extractedFieldsForRowOrNull != null) {
              inputChecksData.addInvalidData(extractedFieldsForRowOrNull);
            }
          }

        }
      } catch (InputMalformattedException e) {
        ZalleRoAPI.s_logger.Error("got exception parsing Excel file: " + e.Message);
      }

      // This is the same cleanup as in parseAcceptorAccountData, run once the loop and the header
      // check have finished.
      GC.Collect(); //important !!
      GC.WaitForPendingFinalizers(); // important!!

      if (System.Runtime.InteropServices.Marshal.IsComObject(range)) System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
      if (System.Runtime.InteropServices.Marshal.IsComObject(excelSheet)) System.Runtime.InteropServices.Marshal.ReleaseComObject(excelSheet);
      book.Close();
      if (System.Runtime.InteropServices.Marshal.IsComObject(book)) System.Runtime.InteropServices.Marshal.ReleaseComObject(book);

      myExcelApp.Quit();
      if (System.Runtime.InteropServices.Marshal.IsComObject(myExcelApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(myExcelApp);

      return inputChecksData;
    }
  }
}
