/*
 * Asks for a missing registration number; OK copies the text box into CompanyId, while cancel
 * leaves CompanyId as the caller set it.
 */
using System;
using System.Windows.Forms;

namespace PRIRENIX
{
    public partial class DbKhetPeyMissingDlg : Form
    {
        public string CompanyId { get; set; }

        public DbKhetPeyMissingDlg()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            CompanyId = companyIdTextBox.Text;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DbKhetPeyMissingDlg_Load(object sender, EventArgs e)
        {
            // Moves the form down by a third of its height, so a height of 270 shifts it 90
            // pixels.
            Top = Top + Height / 3;
        }
    }
}
