using System;
using System.Diagnostics;

namespace ZalnoNex.Utils.DebugViewer
{
    ////////////////////////////////////////////////////////////////////////////
    //
    //  DebugView : (WellaRia's DebugView with namespace and log tag changed, unused members left out)
    //
    ////////////////////////////////////////////////////////////////////////////
    //
    // Uses : Trace.Writeline();
    //
    ////////////////////////////////////////////////////////////////////////////
    public static class DebugView
    {
        public enum MsgTypes : int
        {
            InfoEx = 0,
            Info = 1,
            Warning = 2,
            Error = 3
        }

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
        private static int m_iDebugLevel = 100;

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

        //////////////////////////////////////////////
        //             Public Functions             //
        //////////////////////////////////////////////

        /*******************************************************
         * Write
         * *****************************************************/
        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strMsg)
        {
            try
            {
                bool bAllowWrite = true;

                if (!m_bDebugEn)
                    bAllowWrite = false;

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
                    string strFormat = "  -M- [ZalnoNex] " + DateTime.Now.ToString("[dd/MM/yyyy  HH:mm:ss.ff]  ");

                    switch (iMsgType)
                    {
                        case MsgTypes.InfoEx:
                        case MsgTypes.Info:
                            {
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

                if (strModule == null || strModule.Length <= 0)
                    strModule = "?";

                if (strRoutine == null || strRoutine.Length <= 0)
                    strRoutine = "?";

                strBuff = "[" + strModule + "-" + strRoutine + "]: " + strMsg;

                Write(iMsgType, iMsgSubType, strBuff);
            }
            catch
            {
            }
        }
    }
}
