using System;
using System.Windows.Forms;

namespace CI3RC
{
    /// <summary>
    /// Asks for the customer's details that the licence server lacks; the caller reads the fields after ShowDialog.
    /// </summary>
    public partial class UserDetailsUpdateForm : Form
    {
        public string m_companyName;
        public string m_vat;
        public string m_phone;
        public string m_email;

        public UserDetailsUpdateForm(string companyName, string vat, string phone, string email)
        {
            InitializeComponent();

            txtCompanyName.Text = m_companyName = companyName;
            txtVat.Text = m_vat = vat;
            txtPhone.Text = m_phone = phone;
            txtEmail.Text = m_email = email;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_companyName = txtCompanyName.Text.Trim();
            m_vat = txtVat.Text.Trim();
            m_phone = txtPhone.Text.Trim();
            m_email = txtEmail.Text.Trim();

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
