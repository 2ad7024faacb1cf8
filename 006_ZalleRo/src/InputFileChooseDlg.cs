using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleRo
{
    /// <summary>
    /// Asks which of several enabled input files to deposit from; InputFileNumber is the index of
    /// the chosen one in the list given.
    /// </summary>
    public class InputFileChooseDlg : Form
    {
        private readonly ListBox m_filesListBox = new ListBox();

        public int InputFileNumber { get { return m_filesListBox.SelectedIndex; } }

        public InputFileChooseDlg(List<IN_File> inputFiles)
        {
            Text = "בחר קובץ קלט";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 230);
            m_filesListBox.Location = new Point(12, 12);
            m_filesListBox.Size = new Size(396, 160);
            foreach (IN_File inputFile in inputFiles)
            {
                m_filesListBox.Items.Add(string.Format("{0} ({1})", inputFile.Name, inputFile.Path));
            }
            m_filesListBox.SelectedIndex = 0;
            m_filesListBox.DoubleClick += (sender, e) => { DialogResult = DialogResult.OK; };
            var okButton = new Button { Text = "אישור", DialogResult = DialogResult.OK, Location = new Point(252, 186), Size = new Size(75, 30) };
            var cancelButton = new Button { Text = "ביטול", DialogResult = DialogResult.Cancel, Location = new Point(333, 186), Size = new Size(75, 30) };
            Controls.Add(m_filesListBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
