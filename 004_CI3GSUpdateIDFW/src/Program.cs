using System;
using System.Windows.Forms;

namespace CI3GS_UpdateIDFW
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its dialogs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must be called before the first window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }

    enum AppStates { Init, Wait_Ci3, Run_IDFWUpdater, Wait_IDFWUpdater, End, Abort, Exception, Close }

    enum SMResTypes { NYet, OK, Error }
}
