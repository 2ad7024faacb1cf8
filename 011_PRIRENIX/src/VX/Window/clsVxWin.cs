/*
 * Creates an invisible native window captioned "winCI3GS_VX" and handles the custom window
 * messages sent to it. Init creates the handle, and OnHandleChange logs whether that handle is the
 * first one or a later replacement, using a static flag that Init and WM_DESTROY reset. WndProc
 * plays sound patterns for 0x8000, 0x8001 and 0x800B, and hands 0x800A to sclsVXOpr, either on the
 * UI thread through a SynchronizationContext or directly under two locks. Every message, handled
 * or not, is then passed to the base window procedure.
 */
using System;
using System.Windows.Forms;

using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.Utils.Sounds;
using PRIRENIX.VX.OprS;

namespace PRIRENIX.VX.Window
{
    //
    // This class is used handle the "ChangingWindowMessages" (WndProc) and respond with Sound signals...
    //
    class clsVxWin : NativeWindow
    {
        /// <summary>
        /// Guards m_syncontext_UI and m_syncontext_UI_bActive; code that sets those fields should
        /// hold this lock so WndProc sees a consistent pair.
        /// </summary>
        public readonly object lockGenAccess = new object();

        /// <summary>
        /// Static, so it is shared by every instance; true means the next handle assignment is
        /// treated as the first one.
        /// </summary>
        private static bool m_bWinHandle1stTime = true;


        // Declaring a variable of type SynchronizationContext.
        public System.Threading.SynchronizationContext m_syncontext_UI;
        /// <summary>
        /// WndProc routes 0x800A through the UI context only when this is true and m_syncontext_UI
        /// is non-null.
        /// </summary>
        public bool m_syncontext_UI_bActive;

        // Constructor for clsVxWin class.
        public clsVxWin()
        {
        }

        public void Init()
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, "VxWin", "Init", "Start.");


                // A default CreateParams has no parent and no visible style, so the window is
                // never shown and exists only to receive messages.
                CreateParams cp = new CreateParams();

                cp.Caption = "winCI3GS_VX";

                // Reset before CreateHandle because creating the handle triggers OnHandleChange,
                // which consumes this flag.
                m_bWinHandle1stTime = true;

                this.CreateHandle(cp);
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "VxWin", "Init", strMsg);
            }
        }

        /// <summary>
        /// NativeWindow calls this whenever its handle is assigned or replaced. Only the first call
        /// after Init or WM_DESTROY is logged as normal; later calls are logged as errors.
        /// </summary>
        protected override void OnHandleChange()
        {
            try
            {
                if (m_bWinHandle1stTime)
                {
                    m_bWinHandle1stTime = false;
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "VxWin", "OnHandleChange", "VX-Window's Handle is set for the 1st time [" + this.Handle.ToString() + "].");
                }
                else
                {
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "VxWin", "OnHandleChange", "Change of VX-Window's handle after StartUp... (may lose connection to the VX) - [" + this.Handle.ToString() + "]...");
                }
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "VxWin", "OnHandleChange", strMsg);
            }
        }

        /// <summary>
        /// Has an event-handler signature; it only logs, at error level, the handle current at the
        /// time of the call.
        /// </summary>
        internal void OnHandleCreated(object sender, EventArgs e)
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "VxWin", "OnHandleCreated", "VX-Window's \"OnHandleCreated\"... (may lose connection to the VX) - [" + this.Handle.ToString() + "]...");
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "VxWin", "OnHandleCreated", strMsg);
            }
        }

        /// <summary>
        /// Counterpart of OnHandleCreated for handle destruction; it only logs.
        /// </summary>
        internal void OnHandleDestroyed(object sender, EventArgs e)
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "VxWin", "OnHandleDestroyed", "VX-Window's \"OnHandleDestroyed\"... (may lose connection to the VX) - [" + this.Handle.ToString() + "]...");
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "VxWin", "OnHandleDestroyed", strMsg);
            }
        }

        protected override void WndProc(ref Message msg)
        {
            try
            {
                switch (msg.Msg)
                {
                    // Plays seven beeps with gaps shrinking from 300 ms to 50 ms, then pauses 500
                    // ms. The sleeps total 1550 ms and block this window's thread, so other
                    // messages queue until the sequence ends.
                    case 0x8000:
                        DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "VxWin", "WndProc",
                                        "0x8000 message handler.");

                        Sounds.bSound(Sounds.SoundTypes.Success_vhigh);
                        System.Threading.Thread.Sleep(300);
                        Sounds.bSound(Sounds.SoundTypes.Success_vhigh);
                        System.Threading.Thread.Sleep(250);
                        Sounds.bSound(Sounds.SoundTypes.Success_vhigh);
                        System.Threading.Thread.Sleep(200);
                        Sounds.bSound(Sounds.SoundTypes.Success_vhigh);
                        System.Threading.Thread.Sleep(150);
                        Sounds.bSound(Sounds.SoundTypes.Success_vhigh);
                        System.Threading.Thread.Sleep(100);
                        Sounds.bSound(Sounds.SoundTypes.Success_vhigh);
                        System.Threading.Thread.Sleep(50);
                        Sounds.bSound(Sounds.SoundTypes.Success_vhigh);
                        System.Threading.Thread.Sleep(500);

                        break;

                    // Same timing as 0x8000 but with the plain Success sound.
                    case 0x8001:
                        DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "VxWin", "WndProc",
                                        "0x8001 message handler.");

                        Sounds.bSound(Sounds.SoundTypes.Success);
                        System.Threading.Thread.Sleep(300);
                        Sounds.bSound(Sounds.SoundTypes.Success);
                        System.Threading.Thread.Sleep(250);
                        Sounds.bSound(Sounds.SoundTypes.Success);
                        System.Threading.Thread.Sleep(200);
                        Sounds.bSound(Sounds.SoundTypes.Success);
                        System.Threading.Thread.Sleep(150);
                        Sounds.bSound(Sounds.SoundTypes.Success);
                        System.Threading.Thread.Sleep(100);
                        Sounds.bSound(Sounds.SoundTypes.Success);
                        System.Threading.Thread.Sleep(50);
                        Sounds.bSound(Sounds.SoundTypes.Success);
                        System.Threading.Thread.Sleep(500);

                        break;

                    case 0x800A:         // Handling "Simulated-PostMessages" for interaction with VX-Sim (CASH-Interface)...
                        // The decision is made under the lock, but the lock is released before
                        // Send, so lockGenAccess is not held while Send waits for the UI thread to
                        // run UpdateUI.
                        bool bCutEx = false;

                        lock (lockGenAccess)
                        {
                            if (m_syncontext_UI_bActive && (m_syncontext_UI != null))
                                bCutEx = true;
                        }

                        if (bCutEx)
                        {
                            // Boxing copies the Message struct, so UpdateUI works on a copy, and
                            // nothing it changes reaches the msg later given to base.WndProc.
                            object param = (object)msg;
                            m_syncontext_UI.Send(new System.Threading.SendOrPostCallback(sclsVXOpr.UpdateUI), param);
                        }
                        else
                        {
                            // The locks are taken in the order clsVxWin, then sclsVXOpr; any other
                            // code that holds both must use the same order, or two threads can
                            // deadlock.
                            lock (lockGenAccess)
                            {
                                lock (sclsVXOpr.lockGenAccess)
                                {
                                    // Passed by ref, so any change PreFilterMessage makes to msg
                                    // is what base.WndProc receives.
                                    sclsVXOpr.PreFilterMessage(ref msg);
                                }
                            }
                        }
                        break;

                    case 0x800B:
                        DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "VxWin", "WndProc",
                                        "\"VX-Debug\" message handler.");

                        Sounds.bSound(Sounds.SoundTypes.Success);
                        System.Threading.Thread.Sleep(300);
                        Sounds.bSound(Sounds.SoundTypes.Success);

                        break;

                    case 0x02:          // WM_DESTROY
                        DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "VxWin", "WndProc",
                                        "DestroyWindow.");

                        // Lets the handle of a recreated window be logged as a first assignment
                        // again.
                        m_bWinHandle1stTime = true;

                        break;

                }
                // Reached for every message, including those handled above; if a handler throws,
                // the catch logs the exception and this call is skipped for that message.
                base.WndProc(ref msg);
            }
            catch (Exception exp)
            {
                string strMsg = "Fatal Error..." + exp.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "VxWin", "WndProc", strMsg);
            }
        } // protected override void WndProc(ref Message msg)
    } // class clsVxWin
} // namespace CI3GS.VX.Window
