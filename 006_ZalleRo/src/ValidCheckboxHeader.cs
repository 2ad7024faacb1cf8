/*
 * Relays checkbox clicks in a deposit form's valid-checks grid back to that form. A header click
 * copies its state into column 0 of every row when input check data exists, and either kind of
 * click then refreshes the deposit UI.
 */
using System.Data;

namespace ZalleRo
{
    class ValidCheckboxHeader : ICheckBoxHandler
    {
        private DepositMainForm m_depositMainForm;
        public ValidCheckboxHeader(DepositMainForm depositMainForm)
        {
            m_depositMainForm = depositMainForm;
        }
        public void headerCheckBoxClicked(bool isChecked)
        {
            if (m_depositMainForm.m_inputCheckDataList != null && m_depositMainForm.m_inputCheckDataList.Count > 0)
			{
				m_depositMainForm.enableContinue(isChecked);
				foreach (DataRow row in m_depositMainForm.m_validChecksTable.Rows)
				{
					row[0] = isChecked;
				}
			}
			else
			{
				// Without input check data, continue stays off even when the header is ticked.
				m_depositMainForm.enableContinue(false);
            }
            m_depositMainForm.updateDepositDataUi();
        }
       
        public void rowCheckBoxClicked(int rowNumber)
        {
            m_depositMainForm.validDataRowCheckboxClicked(rowNumber);
            m_depositMainForm.updateDepositDataUi();
        }
    }
}
