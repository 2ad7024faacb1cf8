using System;
using System.Windows;
using System.Windows.Forms;
using FreeImageAPI;
using System.Text.RegularExpressions;

namespace ZalleRo
{
    public partial class NewPasswordDlg : Form
    {
        public string Password { get; set; }

        public NewPasswordDlg(int bn) : base()
        {
            m_bankNumber = bn;
            InitializeComponent();
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            this.Password = passwordInput.Text;
            this.Close();
        }

        private void textBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void NewPasswordDlg_Load(object sender, EventArgs e)
        {
            passwordPrompt.Text = String.Format("{0} {1}", passwordPrompt.Text, m_bankNumber);
        }

        private void passwordInput_TextChanged(object sender, EventArgs e)
        {
            if ((passwordInput.Text.Length >= 6) && Regex.IsMatch(passwordInput.Text, @"[0-9]+") && Regex.IsMatch(passwordInput.Text, @"[A-Z]+") &&
                Regex.IsMatch(passwordInput.Text, @"[a-z]+") && Regex.IsMatch(passwordInput.Text, @"[^A-Za-z0-9]+"))
            {
                okBtn.Enabled = true;
            }
            else
            {
                okBtn.Enabled = false;
            }
        }
    }

}
