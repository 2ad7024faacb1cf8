// Declaration the WellaRia build needs before its issue lands: the SFTP tab (frmMain.12.cs) opens
// this dialog to add or edit a bank. Issue 20 writes it for real and replaces this block; until then
// it is an empty window that hands back the bank it was given.
using System.Windows.Forms;

namespace WellaRia
{
    public class AddEditSftpConfigration : Form
    {
        public ZalleRo.FtpConfiguration.Bank BankData { get; set; } = new ZalleRo.FtpConfiguration.Bank();
        public bool DataWasEdited { get; set; }
    }
}
