/*
 * Builds the printable deposit report text by filling placeholder tokens in template files read
 * from the current directory. A main template carries the header, account and total, and a row
 * template is repeated once per check. generateReport returns the finished text. It returns null
 * when the bank name is missing, and also when a template cannot be read, in which case it first
 * logs and shows a message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZalleRo
{
    class FinalReportGenerator
    {
        private List<InputCheckData> m_inputCheckDataList;
        private AcceptorAccountData m_acceptorAccountData;
        public DateTime m_depositTimestamp;
        public string m_depositId;

        public bool Cash { get; set; }

        public bool PresenceRequired { get; set; }

        public FinalReportGenerator(List<InputCheckData> inputCheckDataList, bool cash, bool presenceRequired, AcceptorAccountData acceptorAccountData, DateTime timestamp, string depositId)
        {
            m_inputCheckDataList = inputCheckDataList;
            Cash = cash;
            PresenceRequired = presenceRequired;
            m_acceptorAccountData = acceptorAccountData;
            m_depositTimestamp = timestamp;
            m_depositId = depositId;
        }

        public string generateReport()
        {
            string report = null;
            try
            {
                // Up to 10 checks use the single-page template; 11 or more use the multipage one.
                string templateFileName = m_inputCheckDataList.Count <= 10 ? "ReportTemplateMain.txt" : "ReportTemplateMainMultipage.txt";
                report = File.ReadAllText(templateFileName);

                string bankName = m_acceptorAccountData.BankName;
                if (bankName == null)
                {
                    return null;
                }
                report = Regex.Replace(report, "HEADER_BANK_NAME_REPLACE", bankName);

                string deliverToBranchText = "לאחר ביצוע השידור יש למסור צ'קים אלו לסניף הבנק";
                // Cash deposits add the branch delivery line only when PresenceRequired is set;
                // other deposits always add it.
                if (Cash)
                {
                    report = Regex.Replace(report, "HEADER_PART1_REPLACE", "  – הפקדת צ'קים אלקטרונית מזומן");
                    report = Regex.Replace(report, "HEADER_PART2_REPLACE", PresenceRequired ? deliverToBranchText : "");
                }
                else
                {
                    report = Regex.Replace(report, "HEADER_PART1_REPLACE", "  – הפקדת צ'קים אלקטרונית למשמרת");
                    report = Regex.Replace(report, "HEADER_PART2_REPLACE", deliverToBranchText);
                }

                report = Regex.Replace(report, "DEPOSIT_DATE_REPLACE", "תאריך הפקדה: " + m_depositTimestamp.ToString("dd/MM/yyyy"));
                // Example: bank 4, branch 12 and account 123456 give "04/012/123456" after the
                // label.
                report = Regex.Replace(report, "ACCOUNT_DATA_REPLACE", String.Format("חשבון: {0:D2}/{1:D3}/{2}", m_acceptorAccountData.BankNumber, m_acceptorAccountData.BranchNumber, m_acceptorAccountData.AccountNumber));
                report = Regex.Replace(report, "DEPOSIT_ID_REPLACE", m_depositId);
                report = Regex.Replace(report, "CHECK_NUMBER_REPLACE", m_inputCheckDataList.Count.ToString());

                decimal totalAmount = 0;
                foreach (InputCheckData check in m_inputCheckDataList)
                {
                    totalAmount += check.Amount;
                }
                // "{0:n}" uses the current culture with two decimals, so 1234.5 prints as
                // "1,234.50" under en-US.
                report = Regex.Replace(report, "AMOUNT_REPLACE", String.Format("{0:n}", totalAmount));

                string rowTemplate = File.ReadAllText("ReportTemplateTableRow.txt");
                StringBuilder rows = new StringBuilder();
                int rowNumber = 1;
                foreach (InputCheckData check in m_inputCheckDataList)
                {
                    string row = rowTemplate;
                    row = Regex.Replace(row, "ROW_NUMBER_REPLACE", rowNumber.ToString());
                    rowNumber++;
                    row = Regex.Replace(row, "CHECK_AMOUNT_REPLACE", String.Format("{0:n}", check.Amount));
                    row = Regex.Replace(row, "CHECK_DATE_REPLACE", check.Date.ToString("dd/MM/yyyy"));
                    row = Regex.Replace(row, "CHECK_NUMBER_REPLACE", check.CheckNumber.ToString());
                    row = Regex.Replace(row, "CHECK_BANK_NUMBER_REPLACE", check.BankNumber.ToString());
                    // Branch and operation code share one column: branch 7 with code 3 gives
                    // "00703".
                    row = Regex.Replace(row, "CHECK_BRANCH_NUMBER_REPLACE", String.Format("{0:D3}{1:D2}", check.BranchNumber, check.OperationCode));
                    row = Regex.Replace(row, "CHECK_ACCOUNT_NUMBER_REPLACE", check.AccountNumber.ToString());
                    rows.Append(row);
                }
                // Each row is filled before insertion, so no row token reaches the main report.
                report = Regex.Replace(report, "TABLE_ROWS_REPLACE", rows.ToString());
            }
            catch (Exception exc)
            {
                // Any failure in the try block, such as a missing template, is logged and shown to
                // the user, and null is returned.
                ZalleRoAPI.s_logger.Error("generateReport, failed to load text files from current dir: " + exc.Message);
                MessageBox.Show("קבצי תבנית אינם זמינים");
                return null;
            }
            return report;
        }
    }
}
