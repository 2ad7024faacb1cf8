using System.Drawing;
using System.Windows.Forms;

namespace PRIRENIX
{
    /// <summary>
    /// The program's message box with one OK button: an icon (large or small) beside the text.
    /// </summary>
    public class frmMsgBox1 : Form
    {
        private readonly PictureBox pbxIcon = new PictureBox();
        private readonly Label lblMsg = new Label();

        public frmMsgBox1()
        {
            Text = "[PRIRENIX]: הודעת מערכת...";
            ClientSize = new Size(420, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            RightToLeft = RightToLeft.Yes;

            pbxIcon.SizeMode = PictureBoxSizeMode.Zoom;
            lblMsg.Bounds = new Rectangle(10, 10, 330, 170);
            Button btnOK = new Button { Text = "אישור", Bounds = new Rectangle(170, 190, 80, 27), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { pbxIcon, lblMsg, btnOK });
            AcceptButton = CancelButton = btnOK;
            SetMsgIcon(null, true);
        }

        public void SetMsgText(string strText)
        {
            lblMsg.Text = strText;
        }

        /// <summary>
        /// The icon at the text's right-hand side: 64 pixels when bBig, else 32.
        /// </summary>
        public void SetMsgIcon(Image img, bool bBig)
        {
            int iSize = bBig ? 64 : 32;
            pbxIcon.Image = img;
            pbxIcon.Bounds = new Rectangle(ClientSize.Width - iSize - 10, 10, iSize, iSize);
            lblMsg.Width = ClientSize.Width - iSize - 30;
        }
    }
}
