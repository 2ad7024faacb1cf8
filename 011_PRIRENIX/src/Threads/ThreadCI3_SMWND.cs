using System;
using System.Threading;
using System.Windows.Forms;

using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.VX.Window;

namespace PRIRENIX.Threads.SMWND
{
    /// <summary>
    /// The device thread: it owns the hidden window "winCI3GS_VX" (clsVxWin) that the scanner's library posts its
    /// notifications to, and runs that window's message loop while a device is connected, so a busy main window never
    /// holds the device up. (Mono raises Application.Idle on every thread's message loop, so the loop runs no longer.)
    /// </summary>
    public static class ThreadCI3_SMWND
    {
        private const int c_WM_QUIT = 0x12;

        /// <summary>
        /// Set once the window's handle exists (or its creation failed).
        /// </summary>
        public static readonly ManualResetEvent m_evtWndReady = new ManualResetEvent(false);

        private static readonly AutoResetEvent m_evtLoopStart = new AutoResetEvent(false);

        /// <summary>
        /// A device was connected: the window's messages are taken.
        /// </summary>
        public static void LoopStart()
        {
            m_evtLoopStart.Set();
        }

        /// <summary>
        /// The device went: the loop ends once it has taken the messages before this one.
        /// </summary>
        public static void LoopStop(IntPtr hWnd)
        {
            XUser32.User32.PostMessage(hWnd, c_WM_QUIT, IntPtr.Zero, IntPtr.Zero);
        }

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
                while (true)
                {
                    m_evtLoopStart.WaitOne();
                    // An exception out of a handler run by the loop ends Application.Run: the loop goes on.
                    bool bRun = true;
                    while (bRun)
                    {
                        try
                        {
                            Application.Run();
                            bRun = false;
                        }
                        catch (Exception ex) when (!(ex is ThreadAbortException))
                        {
                            DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ThreadCI3_SMWND", "threadDeviceSMWND", "Message-Loop error..." + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_evtWndReady.Set();
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ThreadCI3_SMWND", "threadDeviceSMWND", "Fatal error..." + ex.Message);
            }
        }
    }
}
