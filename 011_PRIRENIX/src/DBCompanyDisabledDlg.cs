using System;
using System.Windows.Forms;

namespace PRIRENIX
{
    /// <summary>
    /// The D&amp;B check's answer that is neither a pass nor a list of reasons (the service's own message, or no scan):
    /// the text and the question whether to take the cheque; OK takes it, Cancel goes back to the cheque's details.
    /// </summary>
    public partial class DBCompanyDisabledDlg : Form
    {
        public DBCompanyDisabledDlg(string strText)
        {
            InitializeComponent();
            errorLabelActualText.Text = strText;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
