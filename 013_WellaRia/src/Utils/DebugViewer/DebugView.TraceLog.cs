/*
 * Wraps System.Diagnostics.Trace as a static logger. Write filters each message by its type
 * against iDebugLevel, adds a fixed marker, a timestamp and a type tag, and passes the line to
 * Trace.WriteLine, which reaches every registered listener. The longer Write overloads only build
 * a bracketed module and routine prefix and then call the basic Write. bSetListener_TextFile adds
 * at most one appending file listener, and Dispose flushes and closes Trace only when that
 * listener was added. Indentation is kept by Trace itself: Indent, Unindent and iDebugIndentLevel
 * all read or change Trace.IndentLevel.
 */
using System;
using System.Diagnostics;

namespace WellaRia.Utils.DebugViewer
{
    ////////////////////////////////////////////////////////////////////////////
    //
    //  DebugView :
    //
    ////////////////////////////////////////////////////////////////////////////
    //
    // Uses : Trace.Writeline();
    //
    ////////////////////////////////////////////////////////////////////////////
    static class DebugView
    {
        /// <summary>
        /// Lower values are more verbose: Write requires an iDebugLevel of at least 4, 3, 2 and 1
        /// for InfoEx, Info, Warning and Error.
        /// </summary>
        public enum MsgTypes : int
        {
            InfoEx = 0,
            Info = 1,
            Warning = 2,
            Error = 3
        }

        /// <summary>
        /// Only changes the tag of InfoEx and Info lines; Warning and Error lines ignore it.
        /// </summary>
        public enum MsgSubTypes : int
        {
            None = 0,
            Event = 1,
            Call = 2
        }
        
        //////////////////////////////////////////////
        //             Private Members              //
        //////////////////////////////////////////////
        private static bool m_bDebugEn = true;
        /// <summary>
        /// 100 is far above the highest threshold of 4, so by default every message type is
        /// written.
        /// </summary>
        private static int m_iDebugLevel = 100;
        /// <summary>
        /// Only a cache: the getter overwrites it from Trace.IndentLevel, so changes made through
        /// Indent or Unindent are still reported.
        /// </summary>
        private static int m_iDebugIndentLevel = 0;
        /// <summary>
        /// Becomes true once a file listener is added and is never reset in this class, which makes
        /// it the guard against adding a second file listener.
        /// </summary>
        private static bool m_bDebugFileLogEn = false;
        /// <summary>
        /// The static constructor assigns this field again, and that value is the one in effect.
        /// </summary>
        private static string m_strDebugFileLogName = ".\\WellaRia_debug.log";

        //////////////////////////////////////////////
        //            Public Properties             //
        //////////////////////////////////////////////
        public static bool bDebugEn
        {
            get
            {
                return m_bDebugEn;
            }
            set
            {
                m_bDebugEn = value;
            }

        }

        public static int iDebugLevel
        {
            get
            {
                return m_iDebugLevel;
            }
            set
            {
                m_iDebugLevel = value;
            }
        }

        public static int iDebugIndentLevel
        {
            get
            {
                // Read back from Trace so the value matches indentation changed by Indent,
                // Unindent or any other Trace user.
                m_iDebugIndentLevel = Trace.IndentLevel;
                return m_iDebugIndentLevel;
            }
            set
            {
                m_iDebugIndentLevel = value;
                // Setting the property changes the indentation of every later Trace line, not only
                // lines written through this class.
                Trace.IndentLevel = m_iDebugIndentLevel;
            }
        }

        public static bool bDebugFileLogEn
        {
            get
            {
                return m_bDebugFileLogEn;
            }
            set
            {
                m_bDebugFileLogEn = value;
            }
        }

        /// <summary>
        /// bSetListener_TextFile does not read this value; it takes its file name as an argument.
        /// </summary>
        public static string strDebugFileLogName
        {
            get
            {
                return m_strDebugFileLogName;
            }
            set
            {
                m_strDebugFileLogName = value;
            }
        }

        //////////////////////////////////////////////
        //              Constructor                 //
        //////////////////////////////////////////////
        static DebugView()
        {
            // Static constructors run after static field initializers, so these assignments set
            // the starting values, including the file name spelled with a capital D.
            m_bDebugEn = true;
            m_iDebugLevel = 100;
            m_iDebugIndentLevel = 0;
            m_strDebugFileLogName = ".\\WellaRia_Debug.log";
            m_bDebugFileLogEn = false;
        }

        //////////////////////////////////////////////
        //             Public Functions             //
        //////////////////////////////////////////////

        /*******************************************************
         * Dispose
         * *****************************************************/
        public static void Dispose()
        {
            // Closes Trace only if this class opened a file listener. Trace.Close closes all
            // registered listeners, not only the file.
            if (m_bDebugFileLogEn)
            {
                Trace.Flush();
                Trace.Close();
            }
        }

        /*******************************************************
         * bSetListener_TextFile -  set Logger and return status
         * *****************************************************/
        public static bool bSetListener_TextFile(string strFileName)
        {
            try
            {
                // A failed check only clears the flag, so every check still runs and the method
                // returns false without touching the listeners.
                bool bRetVal = true;

                // Check if it is already opened. log file can not be closed!
                if (m_bDebugFileLogEn)
                    bRetVal = false;

                // Verify buffer size
                if (strFileName.Length <= 0 || strFileName.Length > 512)
                    bRetVal = false;

                // Change to insert new textwriter
                if (bRetVal)
                {
                    // Append keeps the earlier log and writes after it.
                    TextWriterTraceListener _listener = new TextWriterTraceListener(new System.IO.FileStream(strFileName, System.IO.FileMode.Append));
                    // Added alongside any listeners already registered, so each line goes to all
                    // of them as well as the file.
                    Trace.Listeners.Add(_listener);
                    // Set only after the listener is in place. A failure while opening the stream
                    // jumps to the catch with the flag still false, so a later call can try again.
                    m_bDebugFileLogEn = true;
                }

                // Return value
                return bRetVal;
            }
            catch
            {
                // Also covers a null file name, whose Length access throws, and any error opening
                // the file.
                return false;
            }
        }
        
        /*******************************************************
         * Write
         * *****************************************************/
        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strMsg)
        {
            try
            {
                // Starts permitted; the enable flag and the level check can each only forbid, so
                // both must pass.
                bool bAllowWrite = true;

                if (!m_bDebugEn)
                    bAllowWrite = false;

                // Example: with iDebugLevel 2, Error (needs 1) and Warning (needs 2) pass, while
                // Info (needs 3) and InfoEx (needs 4) are dropped. At 0 nothing is written. A
                // value outside the four types is dropped at any level.
                switch (iMsgType)
                {
                    case MsgTypes.InfoEx:
                        {
                            if (m_iDebugLevel < 4)
                                bAllowWrite = false;
                            break;
                        }
                    case MsgTypes.Info:
                        {
                            if (m_iDebugLevel < 3)
                                bAllowWrite = false;
                            break;
                        }
                    case MsgTypes.Warning:
                        {
                            if (m_iDebugLevel < 2)
                                bAllowWrite = false;
                            break;
                        }
                    case MsgTypes.Error:
                        {
                            if (m_iDebugLevel < 1)
                                bAllowWrite = false;
                            break;
                        }
                    default:
                        {
                            bAllowWrite = false;
                            break;
                        }
                }

                if (bAllowWrite)
                {
                    // After the fixed marker comes the local time in brackets as dd/MM/yyyy, two
                    // spaces and HH:mm:ss.ff (hundredths of a second), then two more spaces before
                    // the tag.
                    string strFormat = "  -M- [GnSign] " + DateTime.Now.ToString("[dd/MM/yyyy  HH:mm:ss.ff]  ");
                
                    switch (iMsgType)
                    {
                        case MsgTypes.InfoEx:
                        case MsgTypes.Info:
                            {
                                // Event and Call replace the plain tag for both InfoEx and Info.
                                // Only subtype None, or any unlisted subtype, tells the two apart
                                // as INFO versus INFX.
                                switch (iMsgSubType)
                                {
                                    case MsgSubTypes.Event:
                                        {
                                            strFormat += "<EVNT> \t";
                                            break;
                                        }
                                    case MsgSubTypes.Call:
                                        {
                                            strFormat += "<CALL> \t";
                                            break;
                                        }
                                    default:
                                        {
                                            if (iMsgType == MsgTypes.Info)
                                                strFormat += "<INFO> \t";
                                            else
                                                strFormat += "<INFX> \t";
                                            break;                                    
                                        }
                                }
                                break;
                            }
                        case MsgTypes.Warning:
                            {
                                strFormat += "<WRN> \t";
                                break;
                            }
                        case MsgTypes.Error:
                            {
                                strFormat += "<ERR> \t";
                                break;
                            }
                        default:
                            {
                                strFormat += "<???> \t";
                                break;
                            }
                    }
                    strFormat += strMsg;
                
                    // WriteLine applies Trace's current indentation, so earlier Indent and
                    // Unindent calls shift this line.
                    Trace.WriteLine(strFormat);

                }
            }
            catch
            {
            }
        }

        /*******************************************************
         * Write - overload 
         * *****************************************************/
        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strModule, string strRoutine, string strMsg)
        {
            try
            {
                string strBuff = "";

                // Null or empty module and routine names become "?" so the prefix keeps its shape;
                // for example, module null and routine "Load" give "[?-Load]: " before the
                // message.
                if (strModule == null || strModule.Length <= 0)
                    strModule = "?";

                if (strRoutine == null || strRoutine.Length <= 0)
                    strRoutine = "?";

                strBuff = "[" + strModule + "-" + strRoutine + "]: " + strMsg;    

                // The combined text goes through the same level filter and formatting as any other
                // message; errors in either step are swallowed.
                Write(iMsgType, iMsgSubType, strBuff);
            }
            catch
            {
            }
        }

        /*******************************************************
         * Write - overload 
         * *****************************************************/
        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strModule, string strRoutine, string strApi, string strMsg)
        {
            try
            {
                string strBuff = "";

                if (strModule == null || strModule.Length <= 0)
                    strModule = "?";

                if (strRoutine == null || strRoutine.Length <= 0)
                    strRoutine = "?";

                if (strApi == null || strApi.Length <= 0)
                    strApi = "?";

                // Gives lines such as "[Module-Routine(API=Name)]: message", with "?" for any null
                // or empty part.
                strBuff = "[" + strModule + "-" + strRoutine + "(API=" + strApi + ")]: " + strMsg;

                Write(iMsgType, iMsgSubType, strBuff);
            }
            catch
            {
            }
        }

        /*******************************************************
         * Indent
         * *****************************************************/
        public static void Indent()
        {
            // Trace.Indent raises the shared indent level by one, which iDebugIndentLevel then
            // reports; each call should be paired with Unindent.
            Trace.Indent();
        }

        /*******************************************************
         * Unindent
         * *****************************************************/
        public static void Unindent()
        {
            // Lowers the shared Trace indent level by one; Trace keeps the level from going below
            // zero.
            Trace.Unindent();
        }


    }
}
