using System;

namespace PRIRENIX
{
    /// <summary>
    /// Started by Program.Main before the message loop: the program's shutdown work then runs by itself
    /// when the process ends, after Main's last log lines (the debug log file is flushed and closed).
    /// </summary>
    internal class AutoShutdown
    {
        public void start()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Utils.DebugViewer.DebugView.Dispose();
        }
    }
}
