using System.Text;

namespace CM_Interface.Parser
{
    /// <summary>
    /// Framing of the CM serial line: a frame is STX, its text, ETX; a command may be followed by
    /// CR LF. The unwrapper keeps the frame being received between calls, since an answer may come
    /// in several reads: callers hold m_lock_objDataAccess around every call.
    /// </summary>
    public static class Parser
    {
        public const char c_chSTX = (char)0x02;
        public const char c_chETX = (char)0x03;

        public static readonly object m_lock_objDataAccess = new object();

        /// <summary>
        /// The frame being received; null while waiting for its STX.
        /// </summary>
        private static StringBuilder m_strbFrame = null;

        /// <summary>
        /// Drops a frame received in part.
        /// </summary>
        public static bool bReset()
        {
            m_strbFrame = null;
            return true;
        }

        /// <summary>
        /// One frame for a command: STX + text + ETX (+ CR LF). A double pipe "||" in the text
        /// stands for one pipe.
        /// </summary>
        public static string strWrapper(string strData, bool bAddCRLF)
        {
            string strFrame = c_chSTX + ((strData == null) ? "" : strData.Replace("||", "|")) + c_chETX;
            return bAddCRLF ? (strFrame + "\r\n") : strFrame;
        }

        /// <summary>
        /// Takes one received char. Chars outside a frame (CR LF after ETX, line noise) are dropped;
        /// an STX inside a frame starts it again. Returns true when the char closed a frame:
        /// strbAnswer then holds the frame's text and nothing else.
        /// </summary>
        public static bool bUnWrapper2(char ch, StringBuilder strbAnswer)
        {
            if (ch == c_chSTX)
            {
                m_strbFrame = new StringBuilder();
                return false;
            }
            if (m_strbFrame == null)
            {
                return false;
            }
            if (ch != c_chETX)
            {
                m_strbFrame.Append(ch);
                return false;
            }

            strbAnswer.Remove(0, strbAnswer.Length);
            strbAnswer.Append(m_strbFrame.ToString());
            m_strbFrame = null;
            return true;
        }

        /// <summary>
        /// The text with its control chars shown by name, e.g. "&lt;STX&gt;I&lt;ETX&gt;&lt;CR&gt;&lt;LF&gt;".
        /// </summary>
        public static string strAdjustRsString4Display(string str)
        {
            StringBuilder strb = new StringBuilder();
            foreach (char ch in (str ?? ""))
            {
                switch (ch)
                {
                    case c_chSTX: strb.Append("<STX>"); break;
                    case c_chETX: strb.Append("<ETX>"); break;
                    case '\r': strb.Append("<CR>"); break;
                    case '\n': strb.Append("<LF>"); break;
                    default: strb.Append((ch < ' ') ? ("<" + ((int)ch).ToString("X2") + ">") : ch.ToString()); break;
                }
            }
            return strb.ToString();
        }
    }
}
