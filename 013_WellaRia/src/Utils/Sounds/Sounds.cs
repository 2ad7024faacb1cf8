/*
 * Plays short beep patterns through Console.Beep for success, warning, error and exit. Nothing
 * plays until bSoundsEn is set to true, since the static constructor leaves sounds off. The
 * overload that takes a level also requires that level to be no greater than iSoundsLevel, then
 * delegates to the single-argument bSound. Any exception raised while beeping is written to
 * DebugView as an Error and reported as a false result.
 */
using System;

namespace WellaRia.Utils.Sounds
{
    ////////////////////////////////////////////////////////////////////////////
    //
    //  GlblSounds : Sounds Static Class
    //
    ////////////////////////////////////////////////////////////////////////////
    static class Sounds
    {
        /// <summary>
        /// Stored in a byte; any value outside these seven falls to the default single beep in
        /// bSound.
        /// </summary>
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

        //////////////////////////////////////////////
        //             Private Members              //
        //////////////////////////////////////////////


        private static bool m_bSoundsEn;
        /// <summary>
        /// Upper limit for the level passed to the two-argument bSound; the constructor starts it
        /// at 100.
        /// </summary>
        private static int m_iSoundsLevel;

        //////////////////////////////////////////////
        //            Public Properties             //
        //////////////////////////////////////////////
        public static bool bSoundsEn
        {
            get
            {
                return m_bSoundsEn;
            }
            set
            {
                m_bSoundsEn = value;
            }
        }
        
        public static int iSoundsLevel
        {
            get
            {
                return m_iSoundsLevel;
            }
            set
            {
                m_iSoundsLevel = value;
            }
        }


        //////////////////////////////////////////////
        //                 Methods                  //
        //////////////////////////////////////////////

        /*******************************************************
         * Static Class Constructor
         * *****************************************************/
        static Sounds()
        {
            // Defaults are sounds disabled and a level ceiling of 100, so nothing plays until a
            // caller enables sounds.
            m_bSoundsEn = false;
            m_iSoundsLevel = 100;

            try
            {
                m_bSoundsEn = false;
                m_iSoundsLevel = 100;
            }
            catch(Exception e)
            {
                string strMsg = "<Sound> Error: Constructor (Sounds) fatal error..." + e.Message;
                // A failure is logged rather than thrown, so the type still initializes.
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, strMsg);
            }
        }


        /*******************************************************
         * bSound -  play sound according to levels
         * *****************************************************/
        public static bool bSound(SoundTypes eType)
        {
            try
            {
                // Stays true when sounds are disabled, so true only means no error occurred, not
                // that anything played.
                bool bRetVal = true;

                //-------------------------------------
                // Check if sounds enabled  
                if (m_bSoundsEn)
                {
                    // Each call gives a frequency in hertz and a duration in milliseconds. Beep
                    // blocks until the tone ends, so Warning takes about 80+25+80 = 185 ms, Error
                    // about 290 ms and ExitApp about 300 ms.
                    switch (eType)
                    {
                        case SoundTypes.Success:
                            {
                                Console.Beep(1000, 100);
                                break;
                            }
                        case SoundTypes.Success_low:
                            {
                                Console.Beep(800, 100);
                                break;
                            }
                        case SoundTypes.Success_high:
                            {
                                Console.Beep(1200, 100);
                                break;
                            }
                        case SoundTypes.Success_vhigh:
                            {
                                Console.Beep(2000, 50);
                                break;
                            }
                        case SoundTypes.Warning:
                            {
                                // Two rising tones, 800 Hz then 1000 Hz, with a 25 ms gap between
                                // them.
                                Console.Beep(800, 80);
                                System.Threading.Thread.Sleep(25);
                                Console.Beep(1000, 80);
                                break;
                            }
                        case SoundTypes.Error:
                            {
                                Console.Beep(800, 80); 
                                System.Threading.Thread.Sleep(25);
                                Console.Beep(800, 80);
                                System.Threading.Thread.Sleep(25);
                                Console.Beep(800, 80);
                                break;
                            }
                        case SoundTypes.ExitApp:
                            {
                                // Three falling tones with no gap between them.
                                Console.Beep(1000, 100);
                                Console.Beep(800, 100);
                                Console.Beep(600, 100);
                                break;
                            }
                        default:
                            {
                                Console.Beep(1000, 100);
                                break;
                            }
                    }

                } // if (m_bSoundsEn)

                // return value
                return bRetVal;
            }
            catch (Exception e)
            {
                string strMsg = "<Sound> Error: Routine (bSound) fatal error..." + e.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, strMsg);
                // An exception from Console.Beep or from the sleeps ends here: it is logged and
                // the call returns false.
                return false;
            }
        }


        /*******************************************************
         * bSound -  play sound according to levels
         * *****************************************************/
        public static bool bSound(SoundTypes eType, UInt32 iLevel)
        {
            try
            {
                bool bRetVal = true;

                //-------------------------------------
                // Check if sounds enabled 
                if (!m_bSoundsEn || (long)iLevel > m_iSoundsLevel)
                    bRetVal = false;

                // Unlike the single-argument form, a false result here can mean sounds are off or
                // the level was too high, not only that an error occurred.
                if (bRetVal)
                    bRetVal = bSound(eType);

                // Return value
                return bRetVal;
            }
            catch (Exception e)
            {
                string strMsg = "<Sound> Error: Routine (bSound[2]) fatal error..." + e.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, strMsg);
                return false;
            }
        }
       
    }
}
