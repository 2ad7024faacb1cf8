using System;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRENIX
{
    /// <summary>
    /// A step of the CheX sign-in (connect2ChexMenuItem_Click): its fields over OK and Cancel. OK runs the step
    /// through the handler and closes the form, a refused step after saying why, so the caller reads the outcome
    /// from the handler (Succeded).
    /// </summary>
    public abstract class ChexStepForm : Form
    {
        protected readonly ChexAuthHandler m_handler;
        protected readonly Button btnOK = new Button { Text = "אישור" };
        protected readonly Button btnCancel = new Button { Text = "ביטול", DialogResult = DialogResult.Cancel };
        private int m_iTop = 15;

        protected ChexStepForm(ChexAuthHandler handler, string strTitle)
        {
            m_handler = handler;
            Text = "[CI3GS]: CheX - " + strTitle;
            RightToLeft = RightToLeft.Yes;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            btnOK.Click += btnOK_Click;
        }

        /// <summary>The text the clerk gets when the service refuses the step (its reason follows).</summary>
        protected abstract string strRefused { get; }

        protected abstract bool bDoStep();

        /// <summary>A field under the previous one, its label on the right.</summary>
        protected void AddRow(string strLabel, Control ctl)
        {
            Controls.Add(new Label { Text = strLabel, Location = new Point(195, m_iTop + 3), Size = new Size(140, 20) });
            ctl.Location = new Point(15, m_iTop);
            ctl.Size = new Size(170, 20);
            Controls.Add(ctl);
            m_iTop += 30;
        }

        protected void AddButtons()
        {
            btnOK.Location = new Point(180, m_iTop + 10);
            btnCancel.Location = new Point(70, m_iTop + 10);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            ClientSize = new Size(350, m_iTop + 45);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            if (!bDoStep())
            {
                MessageBox.Show(strRefused + "\n\n" + m_handler.ErrorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>CheX sign-in, step 1: user and password.</summary>
    public class ChexAuthForm : ChexStepForm
    {
        private readonly TextBox tbxUser = new TextBox();
        private readonly TextBox tbxPassword = new TextBox { UseSystemPasswordChar = true };

        public ChexAuthForm(ChexAuthHandler handler) : base(handler, "התחברות")
        {
            AddRow("שם משתמש:", tbxUser);
            AddRow("סיסמה:", tbxPassword);
            AddButtons();
        }

        protected override string strRefused => "ההתחברות ל-CheX נכשלה...";

        protected override bool bDoStep() => m_handler.bLogin(tbxUser.Text.Trim(), tbxPassword.Text);
    }

    /// <summary>CheX sign-in, step 2: the one-time code the service sent.</summary>
    public class OTPForm : ChexStepForm
    {
        private readonly TextBox tbxCode = new TextBox();

        public OTPForm(ChexAuthHandler handler) : base(handler, "קוד חד-פעמי")
        {
            AddRow("הקוד שנשלח אליך:", tbxCode);
            AddButtons();
        }

        protected override string strRefused => "הקוד החד-פעמי שגוי...";

        protected override bool bDoStep() => m_handler.bVerifyOTP(tbxCode.Text.Trim());
    }

    /// <summary>CheX sign-in, step 3: one of the workspaces the service offers.</summary>
    public class ChexWorkspaceChoseForm : ChexStepForm
    {
        private readonly ComboBox cmbWorkspaces = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public ChexWorkspaceChoseForm(ChexAuthHandler handler) : base(handler, "סביבת עבודה")
        {
            foreach (var ws in handler.Workspaces) { cmbWorkspaces.Items.Add(ws.Value); }
            if (cmbWorkspaces.Items.Count > 0) { cmbWorkspaces.SelectedIndex = 0; }
            AddRow("סביבת עבודה:", cmbWorkspaces);
            AddButtons();
        }

        protected override string strRefused => "בחירת סביבת העבודה נכשלה...";

        protected override bool bDoStep() =>
            m_handler.bChooseWorkspace(cmbWorkspaces.SelectedIndex < 0 ? "" : m_handler.Workspaces[cmbWorkspaces.SelectedIndex].Key);
    }

    /// <summary>CheX sign-in, the end: all three steps passed.</summary>
    public class ChexAuthSuccessForm : Form
    {
        public ChexAuthSuccessForm()
        {
            Text = "[CI3GS]: CheX";
            RightToLeft = RightToLeft.Yes;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(350, 90);
            Button btnOK = new Button { Text = "אישור", DialogResult = DialogResult.OK, Location = new Point(135, 50) };
            Controls.Add(new Label { Text = "ההתחברות ל-CheX הושלמה בהצלחה.", Location = new Point(15, 15), Size = new Size(320, 20) });
            Controls.Add(btnOK);
            AcceptButton = CancelButton = btnOK;
        }
    }
}
