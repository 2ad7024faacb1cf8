using System;
using System.Media;
using System.Threading;

using PRIRENIX.Utils.DebugViewer;

namespace PRIRENIX.Utils.Sounds
{
  //========================================================================
  internal static class Sounds
  { // Sound helpers namespace class
    // *************************************************************************
    // Constructor, Fields, Properties
    private static bool m_bSoundsEn = false;

    /// <summary>
    /// Process-wide flag. Setting it from any thread affects every later bSound call.
    /// </summary>
    public static bool bSoundsEn
    {
      get { return m_bSoundsEn; }
      set { m_bSoundsEn = value; }
    }

    // *************************************************************************
    // Methods
    static Sounds()
    { // static constructor
      try
      {
        m_bSoundsEn = false;
      }
      catch (Exception e1)
      { // fatal
        string errTxt = "<Sound> Error: Constructor (Sounds) fatal error..." + e1.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, errTxt);
      }
    }

    // *************************************************************************
    public enum SoundTypes : byte
    {
      Success = 0,
      Success_low = 1,
      Success_high = 2,
      Success_vhigh = 3,
      Warning = 4,
      Error = 5,
      ExitApp = 6
    }
    /// <summary>
    /// Returns true even when sounds are disabled and nothing plays; false only when a beep throws.
    /// </summary>
    public static bool bSound(SoundTypes eType)
    { // play a sound
      try
      {
        bool brc;
        brc = true;

        if (m_bSoundsEn)
        { // sounds are meant to be ON
          // Console.Beep blocks the calling thread for the full pattern. Example: Error is 3×80 ms
          // plus 2×25 ms, about 290 ms on a UI thread.
          switch (eType)
          {
            case SoundTypes.Success:
              Console.Beep(1000, 100);
              break;
            case SoundTypes.Success_low:
              Console.Beep(800, 100);
              break;
            case SoundTypes.Success_high:
              Console.Beep(1200, 100);
              break;
            case SoundTypes.Success_vhigh:
              // Shorter than the other success tones (50 ms rather than 100 ms) at a higher pitch.
              Console.Beep(2000, 50);
              break;
            case SoundTypes.Warning:
              Console.Beep(800, 80);
              // The 25 ms gap keeps the two tones apart; without it they run together.
              Thread.Sleep(25);
              Console.Beep(1000, 80);
              break;
            case SoundTypes.Error:
              Console.Beep(800, 80);
              Thread.Sleep(25);
              Console.Beep(800, 80);
              Thread.Sleep(25);
              Console.Beep(800, 80);
              break;
            // Tones fall from 1000 Hz to 800 to 600 with no gaps, about 300 ms in total.
            case SoundTypes.ExitApp:
              Console.Beep(1000, 100);
              Console.Beep(800, 100);
              Console.Beep(600, 100);
              break;
            // Any value with no case, for example a cast byte, falls back to the plain Success
            // tone.
            default:
              Console.Beep(1000, 100);
              break;
          }//switch
        }//bSoundsEn
        return brc;
      }
      catch (Exception e1)
      { // fatal
        string errTxt = "<Sound> Error: Routine (bSound) fatal error..." + e1.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, errTxt);
        return false;
      }
    }//bSound


    // *************************************************************************

  }//static class Sounds
  //========================================================================
}
