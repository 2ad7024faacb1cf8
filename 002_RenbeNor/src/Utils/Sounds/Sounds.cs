using System;
using System.Threading;
using RenbeNor.Utils.DebugViewer;

namespace RenbeNor.Utils.Sounds
{
    /// <summary>
    /// Static helper that plays short beep patterns for scan outcomes; every call does nothing
    /// until bSoundsEn is set true.
    /// </summary>
    static class Sounds
    {
        static private bool m_bSoundsEn;

        static public bool bSoundsEn
        {
            get { return Sounds.m_bSoundsEn; }
            set { Sounds.m_bSoundsEn = value; }
        }

        static Sounds()
        {
            m_bSoundsEn = false;

            try
            {
                m_bSoundsEn = false;    // Default
            }
            catch (Exception ex)
            {
                string strMsg = "<Sound> Error: Constructor (Sounds) fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, strMsg);
            }
        }

        public enum SoundTypes : byte
        {
            Success = 0,
            Success_low,
            Success_high,
            Success_vhigh,
            Warning,
            Error,
            ExitApp,
        }

        /// <summary>
        /// Returns true when the pattern played or sounds are disabled, false only if a beep call
        /// threw; the error is logged rather than rethrown.
        /// </summary>
        static public bool bSound(SoundTypes eType)
        {
            try
            {
                bool bRetVal = true;

                // With sounds disabled no beep is attempted, so the call returns true at once.
                if (bSoundsEn)
                {
                    switch (eType)
                    {
                        case SoundTypes.Success:
                            Console.Beep(1000, 50);
                            break;

                        case SoundTypes.Success_low:
                            Console.Beep(800, 50);
                            break;

                        case SoundTypes.Success_high:
                            Console.Beep(1200, 50);
                            break;

                        case SoundTypes.Success_vhigh:
                            Console.Beep(2000, 25);
                            break;

                        // Warning rises from 800 Hz to 1000 Hz with a 25 ms gap, about 105 ms in
                        // total, so it is heard as different from the single success tones.
                        case SoundTypes.Warning:
                            Console.Beep(800, 40);
                            Thread.Sleep(25);
                            Console.Beep(1000, 40);
                            break;

                        // Error is three equal 800 Hz beeps with 25 ms gaps, about 170 ms of
                        // blocking on the calling thread.
                        case SoundTypes.Error:
                            Console.Beep(800, 40);
                            Thread.Sleep(25);
                            Console.Beep(800, 40);
                            Thread.Sleep(25);
                            Console.Beep(800, 40);
                            break;

                        // Exit falls 1000, 800, 600 Hz with no gaps, the reverse of the rising
                        // warning pattern.
                        case SoundTypes.ExitApp:
                            Console.Beep(1000, 50);
                            Console.Beep(800, 50);
                            Console.Beep(600, 50);
                            break;

                        // Any value outside the enum plays the plain success tone.
                        default:
                            Console.Beep(1000, 50);
                            break;
                    }
                }

                return bRetVal;
            }
            catch (Exception ex)
            {
                string strMsg = "<Sound> Error: Routine (bSound) fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, strMsg);
                return false;
            }
        }
    }
}
