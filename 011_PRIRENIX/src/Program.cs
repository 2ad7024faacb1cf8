/*
 * Starts the Windows Forms application. It builds a version label from the executing assembly,
 * writes a start banner to the debug log, sets up visual styles, starts an AutoShutdown instance
 * and then runs the message loop with frmMain as the main form. Main blocks in Application.Run
 * until that form closes, so the end banner is written only after the UI has shut down.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace PRIRENIX
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            string strMyVersion = "V???";
            try
            {
                strMyVersion = "V" + Assembly.GetExecutingAssembly().GetName().Version?.ToString();
            }
            catch
            {
            }
            if (strMyVersion.Length <= 0)
            {
                strMyVersion = Application.ProductVersion;
            }

            Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "Program",
                                                                "Main",
                                                                "");
            Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "Program",
                                                                "Main",
                                                                "================================================>>");

            Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "Program",
                                                                "Main",
                                                                "\"CI3GS\" Application Start - " + strMyVersion);


            // SetCompatibleTextRenderingDefault throws if a window has already been created, which
            // is why both calls stay ahead of AutoShutdown and the frmMain constructor.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Started before Application.Run, which does not return until frmMain closes.
            AutoShutdown auto = new AutoShutdown();
            auto.start();


            Application.Run(new frmMain());

            Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "Program",
                                                                "Main",
                                                                "\"CI3GS\" Application End.");

            Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                                "Program",
                                                                "Main",
                                                                "================================================<<");
        }
    } // static class Program
} // namespace CI3GS
