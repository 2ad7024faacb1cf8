using System.Drawing;
using System.Windows.Forms;

namespace PRIRENIX
{
    /// <summary>
    /// The notice that the restricted-accounts check of the licence ends soon: SetMsgText gives when
    /// ("in N days." or "today..."), SetScannerDetailsText the serial numbers to quote to support.
    /// </summary>
    public class FrmMsgBoxAccountExpired : Form
    {
        private readonly Label lblMsg = new Label();
        private readonly Label lblScannerDetails = new Label();

        public FrmMsgBoxAccountExpired()
        {
            Text = "[PRIRENIX]: הודעת מערכת...";
            ClientSize = new Size(420, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            // RightToLeftLayout stays off, so bounds count from the left edge and the icon at x
            // 346 sits on the right.
            RightToLeft = RightToLeft.Yes;

            PictureBox pbxIcon = new PictureBox { Image = Properties.Resources.warning, SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(346, 10, 64, 64) };
            Label lblTitle = new Label { Text = "תוקף שרות בדיקת חשבונות מוגבלים מסתיים", Bounds = new Rectangle(10, 10, 326, 25), Font = new Font(Font, FontStyle.Bold) };
            // Only lblMsg and lblScannerDetails are fields, so SetMsgText and
            // SetScannerDetailsText can fill them after construction. They stay empty until then.
            lblMsg.Bounds = new Rectangle(10, 40, 326, 45);
            Label lblSupport = new Label { Text = "אנא פנו למרכז התמיכה,\r\nטל' 03-5550123", Bounds = new Rectangle(10, 95, 326, 40) };
            lblScannerDetails.Bounds = new Rectangle(10, 140, 400, 30);
            Button btnOK = new Button { Text = "אישור", Bounds = new Rectangle(170, 180, 80, 27), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { pbxIcon, lblTitle, lblMsg, lblSupport, lblScannerDetails, btnOK });
            // With btnOK as the only button, Enter and Escape both close the box, and ShowDialog
            // returns OK either way.
            AcceptButton = CancelButton = btnOK;
        }

        public void SetMsgText(string strText)
        {
            lblMsg.Text = strText;
        }

        public void SetScannerDetailsText(string strText)
        {
            lblScannerDetails.Text = strText;
        }
    }
}
