/*
 * Holds shared static state: a lock object and a sounds-enabled flag with its property, plus a
 * bSound check. The static constructor and bSound both wrap their work in Info messages to
 * DebugView, and they log any exception as an Error message instead of letting it escape.
 */
using System;

namespace PRIRENIX
{
    public static class Example
    {
        /// <summary>
        /// Readonly, so the reference callers lock on cannot be replaced.
        /// </summary>
        public static readonly object m_lockGenAccess = new Object();
        private static bool m_bSoundsEn = false;
#pragma warning disable CA2211 // Non-constant fields should not be visible
        /// <summary>
        /// Get and set pass straight through to m_bSoundsEn without taking m_lockGenAccess.
        /// </summary>
        public static bool bSoundsEn {
#pragma warning restore CA2211 // Non-constant fields should not be visible
            get { return m_bSoundsEn; }
            set { m_bSoundsEn = value; }
        }

        /// <summary>
        /// Runs once, before the first use of any Example member; an exception here is logged, not
        /// rethrown.
        /// </summary>
        static Example()
        {
            try
            {
                // Start/End
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "Example", strMsg);

                // Init sounds flag
                m_bSoundsEn = false;

                // Start/End
                strMsg = "End.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "Example", strMsg);
            }
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "Example", strMsg);
            }
        }

        public static bool bSound()
        {
            try
            {
                // Start/End
                string strMsg = "Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "Ini_SaveAll", strMsg);

                // bRes is fixed at true, so bSound returns false only through the catch path.
                bool bRes = true;

                // Start/End
                strMsg = "End (" + bRes.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "Example", strMsg);

                return bRes;
            }
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "Example", strMsg);
                // Any throw inside the try, including from DebugView.Write, gives false.
                return false;
            }
        }

    }
}
