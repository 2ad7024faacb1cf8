/*
 * Formats one debug trace line per call and sends it to Debug.WriteLine. The two enums pick the
 * type tag and the optional sub-type tag shown in that line.
 */
using System.Diagnostics;
using System.Linq;

namespace WellaRia.Utils.DebugViewer
{
    public class DebugView
    {
        public enum MsgTypes
        {
            All = 0,
            Error = 3,
            Warning = 2,
            Info = 1,
            InfoEx = 4
        }

        public enum MsgSubTypes
        {
            None = 0,
            Event,
        }

        /// <summary>
        /// The line reads Class.Function | (Type-SubType) - message, and "-SubType" is left out for
        /// None; e.g. (Warning, Event, "frmMain", "X", "m") gives "frmMain.X | (Warning-Event) -
        /// m".
        /// </summary>
        public static void Write(MsgTypes eType, MsgSubTypes eSubType, string strClass, string strFunciton, string strMsg)
        {
            Debug.WriteLine(string.Concat
            (
                strClass,
                ".",
                strFunciton,
                " | ",
                "(",
                eType.ToString(),
                (eSubType != MsgSubTypes.None) ? ("-" + eSubType.ToString()) : "",
                ")",
                " - ",
                strMsg
            ));
        }
    }
}
