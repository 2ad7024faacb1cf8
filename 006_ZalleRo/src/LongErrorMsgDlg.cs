/*
 * Fixed-size error dialog with a default message; the other constructors replace the message and
 * title after InitializeComponent has built the controls.
 */
using System.Windows.Forms;

namespace ZalleRo
{
    public partial class LongErrorMsgDlg : Form
    {
        public LongErrorMsgDlg()
        {
            InitializeComponent();
        }
        public LongErrorMsgDlg(string errorDesc)
        {
            InitializeComponent();
            mainWindowErrorDescription.Text = errorDesc;
        }
        public LongErrorMsgDlg(string title, string errorDesc)
        {
            InitializeComponent();
            Text = title;
            mainWindowErrorDescription.Text = errorDesc;
        }
    }
}
