using System.Drawing;
using System.Windows.Forms;

namespace ZalleRo
{
    /// <summary>
    /// A message box that closes itself after the given number of seconds if nobody answers it.
    /// </summary>
    public class AutoClosingMessageBox : Form
    {
        private readonly Timer m_timer = new Timer();

        private AutoClosingMessageBox(string text, string caption, int timeoutSeconds)
        {
            Text = caption;
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            TopMost = true;
            ClientSize = new Size(360, 110);
            var label = new Label { Text = text, Location = new Point(12, 12), Size = new Size(336, 50) };
            var okButton = new Button { Text = "אישור", DialogResult = DialogResult.OK, Location = new Point(142, 70), Size = new Size(75, 28) };
            Controls.Add(label);
            Controls.Add(okButton);
            AcceptButton = okButton;
            // The interval is in milliseconds, so 5 seconds gives 5000. A timeout below one second
            // gives an interval under 1, and the Timer throws on that.
            m_timer.Interval = timeoutSeconds * 1000;
            // A Windows Forms Timer ticks on the window's thread, so Close runs there. Closing a
            // modal form this way ends ShowDialog.
            m_timer.Tick += (sender, e) => Close();
            m_timer.Start();
        }

        public static void Show(string text, string caption, int timeoutSeconds)
        {
            using (var box = new AutoClosingMessageBox(text, caption, timeoutSeconds))
            {
                // ShowDialog does not dispose the form; the using does.
                box.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not held in a components container, so it is disposed here.
                m_timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
