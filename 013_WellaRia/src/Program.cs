/*
 * Starts the application: it works out a version string, logs a start banner, sets WinForms
 * rendering defaults, runs the main form until it closes, then logs an end banner.
 */
using System;
using WellaRia.Utils.DebugViewer;
using System.Windows.Forms;

namespace WellaRia
{
    /// <summary> WellaRia main program class.
    /// </summary>
    internal static class Program
    {
        #region 1 * Main
        /// <summary> WellaRia main entry point.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Stays "V???" only if reading the assembly version throws.
            string localAppVersion = "V???";
            try
            {
                System.Reflection.Assembly curAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                localAppVersion = ('V' + curAssembly.GetName().Version?.ToString());
            }
            catch
            {
            }
            
            // If can't read by Assembly => try by application
            if (localAppVersion.Length <= 0)
            {
                localAppVersion = Application.ProductVersion;
            }

            DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, "Program", "Main", "");
            DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, "Program", "Main", "================================================>>");
            DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, "Program", "Main", ("\"WellaRia\"" + " Application Start - " + localAppVersion));

            Application.EnableVisualStyles();
            // Both calls must come before the first window is created, since
            // SetCompatibleTextRenderingDefault throws once any window exists.
            Application.SetCompatibleTextRenderingDefault(false);

            // Blocks until the main form closes, so the end lines below are logged at shutdown.
            Application.Run(new frmMain());

            DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, "Program", "Main", ("\"WellaRia\"" + " Application End."));
            DebugView.Write(DebugView.MsgTypes.Info, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, "Program", "Main", "================================================<<");
        }
        #endregion
    }
}
