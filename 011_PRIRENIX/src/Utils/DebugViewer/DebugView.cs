using System;
using System.Diagnostics;
using System.IO;

namespace PRIRENIX.Utils.DebugViewer
{
    /// <summary>
    /// Static trace writer; messages go to every Trace listener, and a text file is added only
    /// through bSetListener_TextFile.
    /// </summary>
    public static class DebugView
    {
        public enum MsgSubTypes
        {
            None = 0,
            Event = 1,
            Call = 2,
        }

        public enum MsgTypes
        {
            InfoEx = 0,
            Info = 1,
            Warning = 2,
            Error = 3,
        }

        private static bool m_bDebugEn;
        private static int m_iDebugLevel;
        private static int m_iDebugIndentLevel;
        private static bool m_bDebugFileLogEn;
        private static string m_strDebugFileLogName;

        public static bool bDebugEn
        {
            get { return DebugView.m_bDebugEn; }
            set { DebugView.m_bDebugEn = value; }
        }

        /// <summary>
        /// Threshold: Error needs at least 1, Warning 2, Info 3, InfoEx 4; 0 or less silences
        /// everything, and the default 100 passes all.
        /// </summary>
        public static int iDebugLevel
        {
            get { return DebugView.m_iDebugLevel; }
            set { DebugView.m_iDebugLevel = value; }
        }

        /// <summary>
        /// Reading this resyncs from Trace.IndentLevel, so Indent/Unindent calls made elsewhere
        /// show up here.
        /// </summary>
        public static int iDebugIndentLevel
        {
            get
            {
                DebugView.m_iDebugIndentLevel = Trace.IndentLevel;
                return DebugView.m_iDebugIndentLevel;
            }
            set
            {
                DebugView.m_iDebugIndentLevel = value;
                Trace.IndentLevel = DebugView.m_iDebugIndentLevel;
            }
        }

        public static bool bDebugFileLogEn
        {
            get { return DebugView.m_bDebugFileLogEn; }
            set { DebugView.m_bDebugFileLogEn = value; }
        }

        public static string strDebugFileLogName
        {
            get { return DebugView.m_strDebugFileLogName; }
            set { DebugView.m_strDebugFileLogName = value; }
        }

        static DebugView()
        {
            DebugView.m_bDebugEn = true;
            DebugView.m_iDebugLevel = 100;
            DebugView.m_iDebugIndentLevel = 0;
            DebugView.m_bDebugFileLogEn = false;
            DebugView.m_strDebugFileLogName = ".\\CI3GS_Debug.log";

            DebugView.m_bDebugEn = true;
            DebugView.m_iDebugLevel = 100;
            DebugView.m_iDebugIndentLevel = 0;

            DebugView.m_bDebugFileLogEn = false;
            DebugView.m_strDebugFileLogName = ".\\CI3GS_Debug.log";

            DebugView.m_bDebugFileLogEn = false;
        }

        /// <summary>
        /// Flushes and closes Trace only when a log file was opened, so buffered lines reach the
        /// file before exit.
        /// </summary>
        public static void Dispose()
        {
            if (DebugView.bDebugFileLogEn)
            {
                Trace.Flush();
                Trace.Close();
            }
        }

        /// <summary>
        /// Open a text log file and enable saving debug messages on it
        /// </summary>
        public static bool bSetListener_TextFile(string strFileName)
        {
            // Returns false if a file listener is already active, the name is empty or longer than
            // 512 chars, or opening fails; only one file listener is ever added.
            try
            {
                bool bRetVal = true;

                if (DebugView.m_bDebugFileLogEn)
                    bRetVal = false;

                // A null name throws here and is caught, giving false.
                if ((strFileName.Length <= 0) || (strFileName.Length > 512))
                    bRetVal = false;

                if (bRetVal)
                {
                    // Append keeps the earlier log and writes after it.
                    FileStream fStream = new FileStream(strFileName, FileMode.Append);
                    TextWriterTraceListener listener = new TextWriterTraceListener(fStream); 
                    Trace.Listeners.Add(listener);
                    DebugView.m_bDebugFileLogEn = true;
                }

                return bRetVal;
            }
            catch { return false; }
        }

        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strMsg)
        {
            try
            {
                bool bSendMsg = true;

                if (!DebugView.m_bDebugEn)
                    bSendMsg = false;

                switch (iMsgType)
                {
                    // Lower enum values need a higher level; for example level 2 passes Warning
                    // and Error but drops Info and InfoEx.
                    case MsgTypes.InfoEx: if (DebugView.m_iDebugLevel < 4) bSendMsg = false; break;
                    case MsgTypes.Info: if (DebugView.m_iDebugLevel < 3) bSendMsg = false; break;
                    case MsgTypes.Warning: if (DebugView.m_iDebugLevel < 2) bSendMsg = false; break;
                    case MsgTypes.Error: if (DebugView.m_iDebugLevel < 1) bSendMsg = false; break;
                    // Unknown message types are always dropped, so the <???> tag further down
                    // cannot be reached.
                    default: bSendMsg = false; break;
                }

                if (bSendMsg)
                {
                    // Timestamp shows hundredths of a second, for example "[05/03/2024
                    // 14:07:09.42]".
                    string strDbgMsg = "  -M- [CI3GS] " + DateTime.Now.ToString("[dd/MM/yyyy  HH:mm:ss.ff]  ");

                    switch (iMsgType)
                    {
                        case MsgTypes.InfoEx: 
                        case MsgTypes.Info:
                            // Info and InfoEx share the EVNT/CALL tags; only with no subtype do
                            // they differ, as INFO or INFX.
                            switch (iMsgSubType)
                            {
                                case MsgSubTypes.Event: strDbgMsg += "<EVNT> \t"; break;
                                case MsgSubTypes.Call: strDbgMsg += "<CALL> \t"; break;
                                default: if (iMsgType == MsgTypes.Info) strDbgMsg += "<INFO> \t"; else strDbgMsg += "<INFX> \t"; break;
                            }
                            break;

                        case MsgTypes.Warning: strDbgMsg += "<WRN> \t"; break;
                        case MsgTypes.Error: strDbgMsg += "<ERR> \t"; break;
                        default: strDbgMsg += "<???> \t"; break;
                    }

                    strDbgMsg += strMsg;

                    Trace.WriteLine(strDbgMsg);
                }
            }
            catch { }
        }

        /// <summary>
        /// Prefixes "[Module-Routine]: "; null or empty names become "?" so the bracket layout
        /// stays fixed.
        /// </summary>
        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strModule, string strRoutine, string strMsg)
        {
            try
            {
                string strPutMsg = "";

                if ((strModule == null) || (!(strModule.Length > 0))) strModule = "?";
                if ((strRoutine == null) || (!(strRoutine.Length > 0))) strRoutine = "?";

                strPutMsg = "[" + strModule + "-" + strRoutine + "]: " + strMsg;

                DebugView.Write(iMsgType, iMsgSubType, strPutMsg);
            }
            catch { }
        }

        /// <summary>
        /// As above with the API name added, for example "[Mod-Rtn(API=Scan)]: msg".
        /// </summary>
        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strModule, string strRoutine, string strApi, string strMsg)
        {
            try
            {
                string strPutMsg = "";

                if ((strModule == null) || (!(strModule.Length > 0))) strModule = "?";
                if ((strRoutine == null) || (!(strRoutine.Length > 0))) strRoutine = "?";
                if ((strApi == null) || (!(strApi.Length > 0))) strApi = "?";

                strPutMsg = "[" + strModule + "-" + strRoutine + "(API=" + strApi + ")]: " + strMsg;

                DebugView.Write(iMsgType, iMsgSubType, strPutMsg);
            }
            catch { }
        }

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
