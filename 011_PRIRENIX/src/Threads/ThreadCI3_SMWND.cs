using System;
using System.Threading;
using System.Windows.Forms;

using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.VX.Window;

namespace PRIRENIX.Threads.SMWND
{
    /// <summary>
    /// The device thread: it owns the hidden window "winCI3GS_VX" (clsVxWin) that the scanner's library posts its
    /// notifications to, and runs that window's message loop, so a busy main window never holds the device up.
    /// </summary>
    public static class ThreadCI3_SMWND
    {
        /// <summary>
        /// Set once the window's handle exists (or its creation failed).
        /// </summary>
        public static readonly ManualResetEvent m_evtWndReady = new ManualResetEvent(false);

        /// <summary>
        /// objParam: the clsVxWin to create here. Runs until the application ends.
        /// </summary>
        public static void threadDeviceSMWND(object objParam)
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "ThreadCI3_SMWND", "threadDeviceSMWND", "Start.");

                ((clsVxWin)objParam).Init();
                m_evtWndReady.Set();
                // An exception out of a handler run by this loop (Mono raises Application.Idle on every thread's
                // loop) ends Application.Run: the loop goes on, the window stays.
                while (true)
                {
                    try
                    {
                        Application.Run();
                        break;
                    }
                    catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
                    {
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ThreadCI3_SMWND", "threadDeviceSMWND", "Message-Loop error..." + ex.Message);
                    }
                }

                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "ThreadCI3_SMWND", "threadDeviceSMWND", "End.");
            }
            catch (Exception ex)
            {
                m_evtWndReady.Set();
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ThreadCI3_SMWND", "threadDeviceSMWND", "Fatal error..." + ex.Message);
            }
        }
    }
}
