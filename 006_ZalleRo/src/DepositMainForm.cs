using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace ZalleRo
{
    /// <summary>
    /// The deposit screen: the cheques of one input file (or typed in), the account to deposit to,
    /// and Continue to write the deposit. Only the members the first commit calls are here so far;
    /// the screen itself is written later (see the README) and its constructors throw until then.
    /// </summary>
    public class DepositMainForm : Form
    {
        public List<InputCheckData> m_inputCheckDataList;
        public DataTable m_validChecksTable;

        public DepositMainForm(Configuration configuration, List<AcceptorAccountData> acceptorAccounts)
        {
            throw new NotImplementedException("DepositMainForm");
        }

        public DepositMainForm(Configuration configuration, List<AcceptorAccountData> acceptorAccounts, FileInfo archiveFile)
        {
            throw new NotImplementedException("DepositMainForm");
        }

        public DepositMainForm(DepositProcessor processor, IN_File inputFile, List<InputCheckData> validChecks, List<InputCheckData> duplicateChecks,
            List<Dictionary<string, string>> malformedLines, List<AcceptorAccountData> acceptorAccounts, Configuration configuration)
        {
            throw new NotImplementedException("DepositMainForm");
        }

        public void enableContinue(bool enable)
        {
            throw new NotImplementedException("DepositMainForm.enableContinue");
        }

        public void updateDepositDataUi()
        {
            throw new NotImplementedException("DepositMainForm.updateDepositDataUi");
        }

        public void validDataRowCheckboxClicked(int rowNumber)
        {
            throw new NotImplementedException("DepositMainForm.validDataRowCheckboxClicked");
        }
    }
}
