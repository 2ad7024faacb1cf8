using System.Drawing;
using System.Windows.Forms;

namespace PRIRENIX
{
    /// <summary>
    /// The program's yes/no question: ShowDialog gives DialogResult.Yes or No (closing the box is No).
    /// </summary>
    public class frmMsgBox2_YN : Form
    {
        private readonly PictureBox pbxIcon = new PictureBox();
        private readonly Label lblMsg = new Label();

        public frmMsgBox2_YN()
        {
            Text = "[PRIRENIX]: הודעת מערכת...";
            ClientSize = new Size(420, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            RightToLeft = RightToLeft.Yes;

            pbxIcon.SizeMode = PictureBoxSizeMode.Zoom;
            // The icon sits at the right edge (x 358 to 410), beside the 338-wide label.
            pbxIcon.Bounds = new Rectangle(358, 10, 52, 52);
            lblMsg.Bounds = new Rectangle(10, 10, 338, 120);
            Button btnYes = new Button { Text = "כן", Bounds = new Rectangle(120, 140, 80, 27), DialogResult = DialogResult.Yes };
            Button btnNo = new Button { Text = "לא", Bounds = new Rectangle(220, 140, 80, 27), DialogResult = DialogResult.No };
            Controls.AddRange(new Control[] { pbxIcon, lblMsg, btnYes, btnNo });
            // Enter answers Yes; Esc clicks No.
            AcceptButton = btnYes;
            CancelButton = btnNo;
        }

        public void SetMsgText(string strText)
        {
            lblMsg.Text = strText;
        }

        public void SetMsgIcon(Image img)
        {
            pbxIcon.Image = img;
        }
    }
}
