/*
 * Sends the module's diagnostic messages through System.Diagnostics.Trace. Each message is
 * filtered by a global on/off switch and a numeric debug level, then prefixed with a module tag, a
 * timestamp and a type marker. All settings live in static fields shared by every caller. The
 * module-tagged and API-tagged Write overloads build a bracketed prefix and hand off to the basic
 * Write, which does all filtering and formatting. bSetListener_TextFile can add a text-file
 * listener once, Dispose flushes and closes Trace only after that listener was added, and Indent
 * and Unindent shift Trace's indent, which iDebugIndentLevel reads back.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace CI3CFL_Ifc.Utils.DebugViewer
{
    public static class DebugView 
    {
        /// <summary>
        /// Master switch: when false, Write drops every message, whatever its type or the debug
        /// level.
        /// </summary>
        private static bool m_bDebugEn = true;

        /// <summary>
        /// Each type needs a minimum level: Error 1, Warning 2, Info 3, InfoEx 4. The default of
        /// 100 lets all four through, and 0 silences even errors.
        /// </summary>
        private static int m_iDebugLevel = 100;

        /// <summary>
        /// Cached copy of Trace.IndentLevel; the property keeps the two in step in both directions.
        /// </summary>
        private static int m_iDebugIndentLevel = 0;

        /// <summary>
        /// Only a successful bSetListener_TextFile sets this to true. Once true it blocks a second
        /// listener and makes Dispose flush and close Trace.
        /// </summary>
        private static bool m_bDebugFileLogEn = false;

        private static string m_strDebugFileLogName = ".\\CI3CFL_Ifc_debug.log";



        public static bool bDebugEn
        {
            set { m_bDebugEn = value; }
            get { return m_bDebugEn; }
        }



        public static int iDebugLevel
        {
            set { m_iDebugLevel = value; }
            get { return m_iDebugLevel; }
        }



        public static int iDebugIndentLevel
        {
            // Setting writes through to Trace.IndentLevel, so all later Trace output, including
            // Write's, is indented by this amount.
            set 
            {
                m_iDebugIndentLevel = value;
                Trace.IndentLevel = m_iDebugIndentLevel;
            }

            // The getter re-reads Trace.IndentLevel, so changes made by Indent, Unindent or any
            // other Trace user show up here.
            get 
            {
                m_iDebugIndentLevel = Trace.IndentLevel;
                return m_iDebugIndentLevel; 
            }
        }



        public static bool bDebugFileLogEn
        {
            set { m_bDebugFileLogEn = value; }
            get { return m_bDebugFileLogEn; }
        }



        public static string strDebugFileLogName
        {
            set { m_strDebugFileLogName = value; }
            get { return m_strDebugFileLogName; }
        }

        

        public enum MsgTypes : int
        {
            InfoEx, 
            Info, 
            Warning, 
            Error,
        }



        /// <summary>
        /// Only refines the tag of InfoEx and Info messages; Warning and Error output ignores the
        /// subtype.
        /// </summary>
        public enum MsgSubTypes : int
        {
            None, 
            Event, 
            Call
        }



        static DebugView()
        {
            // originaaly initialized in the decalaration section
        }



        /// <summary>
        /// Does nothing unless a file listener was added. If one was, it pushes buffered text to
        /// the file and then closes the Trace listeners.
        /// </summary>
        public static void Dispose()
        {
            if( m_bDebugFileLogEn )
            {
                System.Diagnostics.Trace.Flush();
                System.Diagnostics.Trace.Close();
            }
        }



        /// <summary>
        /// Adds a file listener only once, and only for a name 1 to 512 characters long. It returns
        /// false when already enabled, when the name is bad, or when opening fails. New text is
        /// appended to an existing log.
        /// </summary>
        public static bool bSetListener_TextFile(string strFileName)
        {
            try
            {
                bool bRes = true;

                if (m_bDebugFileLogEn)
                { // already enabled...
                    bRes = false;
                }

                if (strFileName == null || strFileName.Length == 0 || strFileName.Length > 512)
                {// bad file name...
                    bRes = false;
                }

                if (bRes)
                {
                    // FileMode.Append creates the file if it is missing and writes at its end. If
                    // the open throws, the catch returns false and the enabled flag stays false.
                    TextWriterTraceListener twtl = 
                        new TextWriterTraceListener( new FileStream(strFileName, FileMode.Append));
                    System.Diagnostics.Trace.Listeners.Add(twtl);
                    m_bDebugFileLogEn = true;
                }

                return bRes;
            }
            catch
            { // ignore exceptions....
                return false; 
            }
        }



        /// <summary>
        /// Single filter and formatter that every overload ends in. Any exception is swallowed, so
        /// logging never throws to the caller.
        /// </summary>
        public static void Write(MsgTypes  iMsgType,
                                 MsgSubTypes iMsgSubType,
                                 string strMsg)
        {
            try
            {
                bool bIfDisplay = true;

                // send it to debug ?
                if (m_bDebugEn == false)
                { // nope
                    bIfDisplay = false;
                }

                // send it to debug ?
                switch (iMsgType)
                {
                    // Example: with m_iDebugLevel 3, Info (needs 3) passes and InfoEx (needs 4) is
                    // dropped. A value outside the four defined types is always dropped by the
                    // default case.
                    case MsgTypes.InfoEx:
                        if (m_iDebugLevel < 4) // not enough debug-level ?
                            bIfDisplay = false;
                        break;
                    case MsgTypes.Info: 
                        if (m_iDebugLevel < 3) // not enough debug-level ?
                            bIfDisplay = false;
                        break;
                    case MsgTypes.Warning: 
                        if (m_iDebugLevel < 2) // not enough debug-level ?
                            bIfDisplay = false;
                        break;
                    case MsgTypes.Error: 
                        if (m_iDebugLevel < 1) // not enough debug-level ?
                            bIfDisplay = false;
                        break;
                    default: 
                        bIfDisplay = false;
                        break;            
                }

                // The output line is the fixed prefix, a timestamp in the dd/MM/yyyy HH:mm:ss.ff
                // pattern, a type tag and a tab, then strMsg. For example, a Warning gets <WRN>
                // after the timestamp.
                if (bIfDisplay)
                {                        
                    // set output string
                    string strOutMsg = "  -M- " + 
                                       "[CI3CFL_IFC] " + // message comes from this module
                                       DateTime.Now.ToString("[dd/MM/yyyy  HH:mm:ss.ff]  ");
                    // set output string detailed

                    switch (iMsgType)
	                {
                        case MsgTypes.InfoEx:
                        case MsgTypes.Info:
                            switch (iMsgSubType)
	                        {
                                case MsgSubTypes.Event: 
                                        strOutMsg += "<EVNT> \t";
                                        break;
                                case MsgSubTypes.Call: 
                                        strOutMsg += "<CALL> \t";
                                        break;
                                // Subtype None lands here, so the tag still tells Info (<INFO>)
                                // apart from InfoEx (<INFX>).
                                default:
                                    strOutMsg = 
                                        (iMsgType == MsgTypes.Info) ? 
                                                    (strOutMsg + "<INFO> \t") : 
                                                    (strOutMsg + "<INFX> \t");
                                    break;
	                        }
                            break;            
                        case MsgTypes.Warning:
                            strOutMsg += "<WRN> \t";
                            break;

                        case MsgTypes.Error:
                            strOutMsg += "<ERR> \t";
                            break;

                        default:
                            strOutMsg += "<???> \t";
                            break;
	                }
    
                    // add msg
                    strOutMsg += strMsg;

                    // display
                    Trace.WriteLine(strOutMsg);
                }
            }
            catch
            { // ignore exceptions....
            }
        }

        /// <summary>
        /// Example: module "A", routine null and message "x" give "[A-?]: x". That text then passes
        /// through the same level filter as the basic overload.
        /// </summary>
        public static void Write(MsgTypes iMsgType,
                                 MsgSubTypes iMsgSubType,
                                 string   strModule,
                                 string   strRoutine,
                                 string   strMsg)
        {
            try
            {
                string str = "";

                // is any of the controlling param null (?)
                if (strModule == null || strModule.Length <= 0)
                {
                    strModule = "?";
                }
                if (strRoutine == null || strRoutine.Length <= 0)
                {
                    strRoutine = "?";
                }

                // create comprehensive msg
                str = "[" + strModule + "-" + strRoutine + "]: " + strMsg;

                // Write single msg
                Write(iMsgType, iMsgSubType, str);
            }
            catch
            { } //ignore
        }

        /// <summary>
        /// Same as the module/routine overload but with an API name added: "A", "B", "" and "x"
        /// give "[A-B(API=?)]: x".
        /// </summary>
        public static void Write(MsgTypes iMsgType,
                                 MsgSubTypes iMsgSubType,
                                 string strModule,
                                 string strRoutine,
                                 string strApi,
                                 string strMsg)
        {
            try
            {
                string str = "";

                // is any of the controlling param null (?)
                if (strModule == null || strModule.Length <= 0)
                {
                    strModule = "?";
                }
                if (strRoutine == null || strRoutine.Length <= 0)
                {
                    strRoutine = "?";
                }
                if (strApi == null || strApi.Length <= 0)
                {
                    strApi = "?";
                }

                // create comprehensive msg
                str = "[" + strModule + "-" + strRoutine + "(API=" + strApi + ")]: " + strMsg;

                // Write single msg
                Write(iMsgType, iMsgSubType, str);
            }
            catch
            { } //ignore
        }



        /// <summary>
        /// Indent and Unindent move Trace.IndentLevel by one step and nest later Write output. Pair
        /// the calls so the level returns to where it started.
        /// </summary>
        public static void Indent()
        {
            Trace.Indent();
        }



        public static void Unindent()
        {
            Trace.Unindent();
        }

    }
}
