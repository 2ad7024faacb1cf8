using System.Windows.Forms;


namespace CI3GS_UpdateIDFW
{
    /// <summary>
    /// The frm main.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// The gen access lock.
        /// </summary>
        public static readonly object m_lockGenAccess = new object();
    }
}
