using System;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRENIX
{
    /// <summary>
    /// The tray menu's About box: the program and its version, and a reload of the configuration
    /// (EvtConfigReload; the handler puts its result, 1 = loaded, in dwVarA).
    /// </summary>
    public class frmAbout : Form
    {
        public event FrmAboutEv_ConfigReload EvtConfigReload;

        private readonly Label lblText = new Label();

        public frmAbout()
        {
            Text = "[CI3GS]: אודות...";
            ClientSize = new Size(320, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            RightToLeft = RightToLeft.Yes;

            lblText.SetBounds(10, 10, 300, 60);
            lblText.Text = "\"CI3GS\" - PRIRENIX\nV" + typeof(frmAbout).Assembly.GetName().Version;
            Button btnReload = new Button { Text = "טעינת תצורה מחדש", Bounds = new Rectangle(10, 90, 140, 27) };
            Button btnOK = new Button { Text = "סגור", Bounds = new Rectangle(230, 90, 80, 27), DialogResult = DialogResult.OK };
            btnReload.Click += btnReload_Click;
            Controls.AddRange(new Control[] { lblText, btnReload, btnOK });
            AcceptButton = CancelButton = btnOK;
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            FrmAboutEventArgs args = new FrmAboutEventArgs();
            // Only a handler sets dwVarA. With none subscribed, the error line shows unless the
            // default value is 1.
            EvtConfigReload?.Invoke(this, args);
            // Each click appends another result line under the version and never replaces an
            // earlier one. Any value other than 1 shows the error text.
            lblText.Text += "\n" + ((args.dwVarA == 1) ? "קובץ תצורה נקרא בהצלחה." : "שגיאה בקריאת קובץ תצורה...");
        }
    }
}
