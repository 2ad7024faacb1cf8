using System;
using System.Collections.Generic;

namespace ZalnoNex
{
    public enum KbdStrokeTypes
    {
        Press = 0,      // key down and up (L "KP")
        Down,           // L "KD"
        Up,             // L "KU"
        Delay           // a pause only (L "DM", "DS")
    }

    /// <summary>One keystroke of an L-script.</summary>
    public struct KBDKEYSTROKE
    {
        public KbdStrokeTypes eType;
        public Parser_LangH.FontTypes eFont;    // what uiCode is: virtual-key, scan code, both, or a Unicode char
        public bool bExtKey;                    // extended key (L "E")
        public uint uiCode;
        public int iDelay_ms;                   // the pause of a Delay; the wait after a key (L "DC")
    }

    /// <summary>The keystrokes of a script, in the order they are performed.</summary>
    public struct KBDKEYSTROKES
    {
        public List<KBDKEYSTROKE> arStrokes;

        public KBDKEYSTROKES(int iCapacity)
        {
            arStrokes = new List<KBDKEYSTROKE>(iCapacity);
        }
    }
}
