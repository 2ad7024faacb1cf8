/*
 * Prompts for a replacement SFTP password after a failed login, showing bank, account and user
 * name, and enables OK only while the box holds text. On load the warning label shows a black
 * notice that includes the phone string from getPhoneForBank. Each edit then either hides that
 * label or, when the text equals oldPassword, brings back the red designer-time warning.
 * oldPassword has to be set before the user types for that comparison to have any effect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleRo
{
    public partial class SftpPasswordInputDialog : Form
    {
        /// <summary>
        /// Designer text of the warning label, captured in Load before the label is overwritten,
        /// and shown again whenever the typed text equals oldPassword.
        /// </summary>
        private string m_oldPasswordPrompt;

        private string m_wrongPasswordPrompt;

        /// <summary>
        /// Kept so the parameterless getPhoneForBank can pass it to the static overload.
        /// </summary>
        private long m_bankNumber;

        public string newPassword
        {
            get
            {
                // Not cached: each read returns whatever the text box holds at that moment.
                return passwordTextBox.Text;
            }
        }

        public string oldPassword
        {
            get; set;
        }

        public SftpPasswordInputDialog(int bankNum, long accountNum, string userName)
        {
            InitializeComponent();
            ZalleRoAPI.s_logger.Debug(string.Format("SftpPasswordInputDialog ctor: bankNum: {0}, accountNum: {1}, userName: {2}", bankNum, accountNum, userName));
            // Appends to the label's designer text instead of replacing it, so that text stays as
            // the prefix before the bank number.
            bankAndAccountLabel.Text = string.Format("{0} {1}, מספר חשבון: {2} שם משתמש-כספת: {3}", bankAndAccountLabel.Text, bankNum, accountNum, userName);
            m_bankNumber = bankNum;
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            Close();        
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            // Equals with a null oldPassword is false, so no warning appears if oldPassword was
            // never set; the length check keeps an empty box from matching an empty oldPassword.
            if (passwordTextBox.Text.Equals(oldPassword) && passwordTextBox.Text.Length > 0)
            {
                oldPasswordWarning.ForeColor = Color.Red;
                oldPasswordWarning.Text = m_oldPasswordPrompt;
                oldPasswordWarning.Visible = true;
            }
            else
            {
                oldPasswordWarning.Visible = false;
            }

            // Re-evaluated on every edit, so clearing the box disables OK again and Enter through
            // AcceptButton has no effect.
            okBtn.Enabled = passwordTextBox.Text.Length > 0;
        }

        private void SftpPasswordInputDialog_Load(object sender, EventArgs e)
        {
            // Must run before the text is replaced below, or the original warning text would be
            // lost.
            m_oldPasswordPrompt = oldPasswordWarning.Text;
            m_wrongPasswordPrompt = ",במקרה שאינכם יודעים את הסיסמה\n או בכל מקרה אחר הקשור לסיסמאות השידור\n" +
                " אנא פנו לבנק במספר: " + getPhoneForBank();

            // Black marks this as a notice rather than the red warning; the first edit hides it or
            // swaps in the red prompt.
            oldPasswordWarning.Visible = true;
            oldPasswordWarning.Text = m_wrongPasswordPrompt;
            oldPasswordWarning.ForeColor = Color.Black;

        }

        public string getPhoneForBank()
        {
            return getPhoneForBank(m_bankNumber);
        }

        public static string getPhoneForBank(long bankNumber)
        {
            // Two switches split at 31, and a negative number lands in the first one's fallback.
            // Example: 13 gives the same string as 10, 34 goes to the second switch, 40 gets the
            // fallback.
            if (bankNumber <= 31)
            {
                switch (bankNumber)
                {
                    case 10:
                    case 13:
                        return "076-5550100/1/2";
                    case 12:
                        return "03-5550103";
                    // 10+9 and 10+10 are constant expressions, so these labels are 19 and 20.
                    case 10+9:
                    case 10+10:
                    case 21:
                        return "03-5550104";
                    case 31:
                    case 26:
                        return "03-5550105";
                    case 11:
                    case 10+7:
                        return "076-5550106";
                    default:
                        return "ללא מספר";
                }
            }
            else
            {
                switch (bankNumber)
                {
                    case 34:
                        return "076-5550100/1/2";
                    case 46:
                    case 52:
                        return "03-5550105";
                    default:
                        return "ללא מספר";

                }
            }
        }
    }
}
