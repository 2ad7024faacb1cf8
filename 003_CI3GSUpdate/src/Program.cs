using System;
using System.Windows.Forms;

namespace CI3GS_Update
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must come before any window is made, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }

    enum AppStates { Init, Wait, Copy, End, Abort, Exception, Close }

    enum SMResTypes { NYet, OK, Error }
}
