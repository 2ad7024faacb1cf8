using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Globalization;

using System.Windows.Forms;

using ZalnoNex.Utils.DebugViewer;

namespace ZalnoNex
{
    public static class Parser_LangH
    {
        #region Const

        private const FontTypes c_LangL_eFontDef = FontTypes.VKNSC;
        private const bool c_LangL_bExtKeyDef = false;

        #endregion Const

        #region Variables

        // Var-Object-C =================================
        private static long m_VarC_lChequeNo = 0;
        private static int m_VarC_iBankNo = 0;
        private static int m_VarC_iBranchNo = 0;
        private static int m_VarC_iActionCode = 0;
        private static long m_VarC_lAccountNo = 0;
        private static int m_VarC_iDispBankNo = 0;
        private static string m_VarC_strAmount = "";

        // Var-Object-D =================================
        private static DateTime m_VarD_eDate = DateTime.Now;
        private static long m_VarD_lDBNo = 0;
        private static string m_LangL_strDateFormat;

        // Var-Object-F =================================
        private static string m_VarF_strFimg1 = "";
        private static string m_VarF_strFimg2 = "";
        private static string m_VarF_strRimg1 = "";
        private static string m_VarF_strRimg2 = "";
        private static string m_VarF_strMimg = "";

        // Var-Object-U =================================
        private static long[] m_VarU_lUser = new long[5];
        private static double[] m_VarU_dUser = new double[5];
        private static string[] m_VarU_strUser = new string[8];

        private static FontTypes m_LangL_eActiveFont;
        private static bool m_LangL_bExtKey;

        #endregion Variables

        #region Properties

        // Var-Object-C =================================
        public static long VarC_lChequeNo
        {
            set
            {
                m_VarC_lChequeNo = value;
                try
                {
                    string strMsg;
                    strMsg = "VarC_ChequeNo = " + m_VarC_lChequeNo.ToString();
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarC_lChequeNo; }
        }
        public static Int32 VarC_iBankNo
        {
            set
            {
                m_VarC_iBankNo = value;
                try
                {
                    string strMsg;
                    strMsg = "VarC_BankNo = " + m_VarC_iBankNo.ToString("00");
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarC_iBankNo; }
        }
        public static Int32 VarC_iBranchNo
        {
            set
            {
                m_VarC_iBranchNo = value;
                try
                {
                    string strMsg;
                    strMsg = "VarC_BranchNo = " + m_VarC_iBranchNo.ToString("000");
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarC_iBranchNo; }
        }
        public static Int32 VarC_iActionCode
        {
            set
            {
                m_VarC_iActionCode = value;
                try
                {
                    string strMsg;
                    strMsg = "VarC_ActionCode = " + m_VarC_iActionCode.ToString("00");
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarC_iActionCode; }
        }
        public static long VarC_lAccountNo
        {
            set
            {
                m_VarC_lAccountNo = value;
                try
                {
                    string strMsg;
                    strMsg = "VarC_AccountNo = " + m_VarC_lAccountNo.ToString();
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarC_lAccountNo; }
        }
        public static int VarC_iDispBankNo
        {
            set
            {
                m_VarC_iDispBankNo = value;
                try
                {
                    string strMsg;
                    strMsg = "VarC_DispBankNo = " + m_VarC_iDispBankNo.ToString("00");
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarC_iDispBankNo; }
        }
        public static string VarC_strAmount
        {
            set
            {
                m_VarC_strAmount = value;
                try
                {
                    string strMsg;
                    strMsg = "VarC_Amount = " + m_VarC_strAmount;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarC_strAmount; }
        }

        // Var-Object-D =================================
        public static DateTime VarD_eDate
        {
            set
            {
                m_VarD_eDate = value;
                try
                {
                    string strMsg;
                    strMsg = "VarD_Date = " + m_VarD_eDate.ToString("dd/MM/yyyy");
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarD_eDate; }
        }
        public static Int64 VarD_lDBNo
        {
            set
            {
                m_VarD_lDBNo = value;
                try
                {
                    string strMsg;
                    strMsg = "VarD_DBNo = " + m_VarD_lDBNo.ToString();
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarD_lDBNo; }
        }

        // Var-Object-F =================================
        public static String VarF_strFimg1
        {
            set
            {
                m_VarF_strFimg1 = value;
                try
                {
                    string strMsg;
                    strMsg = "VarF_strFimg1 = " + m_VarF_strFimg1;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarF_strFimg1; }
        }
        public static String VarF_strFimg2
        {
            set
            {
                m_VarF_strFimg2 = value;
                try
                {
                    string strMsg;
                    strMsg = "VarF_strFimg2 = " + m_VarF_strFimg2;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarF_strFimg2; }
        }
        public static String VarF_strRimg1
        {
            set
            {
                m_VarF_strRimg1 = value;
                try
                {
                    string strMsg;
                    strMsg = "VarF_strRimg1 = " + m_VarF_strRimg1;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarF_strRimg1; }
        }
        public static String VarF_strRimg2
        {
            set
            {
                m_VarF_strRimg2 = value;
                try
                {
                    string strMsg;
                    strMsg = "VarF_strRimg2 = " + m_VarF_strRimg2;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarF_strRimg2; }
        }
        public static String VarF_strMimg
        {
            set
            {
                m_VarF_strMimg = value;
                try
                {
                    string strMsg;
                    strMsg = "VarF_strMimg = " + m_VarF_strMimg;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
                catch { }
            }
            get { return m_VarF_strMimg; }
        }

        // Var-Object-U =================================
        public static long[] VarU_lUser
        {
            set
            {
                try
                {
                    m_VarU_lUser = value;
                    try
                    {
                        String strMsg;
                        strMsg = "VarU_lUser[] = " + m_VarU_lUser.ToString();
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                    }
                    catch { }
                }
                catch (Exception exErr)
                {
                    String strMsg;
                    strMsg = "\"VarU_lUser\" Set Failure - " + exErr.Message;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
            }
            get { return m_VarU_lUser; }
        }
        public static double[] VarU_dUser
        {
            set
            {
                try
                {
                    m_VarU_dUser = value;
                    try
                    {
                        String strMsg;
                        strMsg = "VarU_dUser[] = " + m_VarU_dUser.ToString();
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                    }
                    catch { }
                }
                catch (Exception exErr)
                {
                    String strMsg;
                    strMsg = "\"VarU_dUser\" Set Failure - " + exErr.Message;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
            }
            get { return m_VarU_dUser; }
        }
        public static string[] VarU_strUser
        {
            set
            {
                try
                {
                    m_VarU_strUser = value;
                    try
                    {
                        String strMsg;
                        strMsg = "m_VarU_strUser[] = " + m_VarU_strUser.ToString();
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                    }
                    catch { }
                }
                catch (Exception exErr)
                {
                    String strMsg;
                    strMsg = "\"m_VarU_strUser\" Set Failure - " + exErr.Message;
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "Props", strMsg);
                }
            }
            get { return m_VarU_strUser; }
        }

        #endregion Properties

        #region Enums

        public enum FontTypes
        {
            VK = 0,
            SC,
            VK2SC,
            VKNSC,
            UNC,
            UNCC
        }

        public enum ParserStates
        {
            Idle = 0,
            Cmd,
            Cmd_Var,
            Cmd_Spc,
            Cmd_Pre,
            Cmd_Inline,
            Text
        }

        #endregion Enums

        #region Hand-Cmd2Strokes routines

        #region public

        /////////////////////////////////////////////////////////////////////////////////////////
        // Public - Convert H-Script to Keystrokes and perform them
        public static bool bPerformHCmdsStrokes(string strCmdH)
        {
            try
            {
                // Vars
                bool bRes;
                String strMsg;
                StringBuilder strbCmdL = new StringBuilder(10240);
                StringBuilder strbCmdText = new StringBuilder();
                ArrayList arstrCmdL_Single = new ArrayList();
                KBDKEYSTROKES sKeyStrokes = new KBDKEYSTROKES(0);


                strMsg = "Start - \"" + strCmdH + "\"";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bPerformHCmdsStrokes", strMsg);
                bRes = true;    // is OK


                arstrCmdL_Single.Clear();
                strbCmdL.Remove(0, strbCmdL.Length);
                strbCmdText.Remove(0, strbCmdText.Length);

                // Validity Tests
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;

                if (!bRes)
                {
                    strMsg = "Input-Params Mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bPerformHCmdsStrokes", strMsg);
                }

                if (bRes)
                {
                    bRes = bConvertH2LCmdsEx(strCmdH, strbCmdL, strbCmdText, ref arstrCmdL_Single);
                }
                if (bRes)
                {
                    bRes = Parser_LangL.bConvertAllCmds2Strokes(strbCmdL.ToString(), ref sKeyStrokes);
                }
                if (bRes)
                {
                    bRes = ZalnoNex.bPerformKeyStrokes_raw(sKeyStrokes);
                }

                if (bRes)
                {
                    strMsg = "End - OK. NoOfStrokes=\"" + sKeyStrokes.arStrokes.Count.ToString() + "\".";
                    eMsgType = DebugView.MsgTypes.Info;
                }
                else
                {
                    strMsg = "End - Error.";
                    eMsgType = (bRes) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bPerformHCmdsStrokes", strMsg);


                return bRes;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bPerformHCmdsStrokes", strMsg);
                return false;
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Public - Convert H-Script to List of Keystrokes
        public static bool bConvertHCmds2Strokes(string strCmdH, ref KBDKEYSTROKES sStrokes, bool bPerformStrokes)
        {
            try
            {
                // Vars
                bool bRes;
                String strMsg;
                StringBuilder strbCmdL = new StringBuilder(10240);
                StringBuilder strbCmdText = new StringBuilder();
                ArrayList arstrCmdL_Single = new ArrayList();
                KBDKEYSTROKES sKeyStrokes = new KBDKEYSTROKES(0);


                strMsg = "Start - \"" + strCmdH + "\"";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertHCmds2Strokes", strMsg);
                bRes = true;    // is OK


                arstrCmdL_Single.Clear();
                strbCmdL.Remove(0, strbCmdL.Length);
                strbCmdText.Remove(0, strbCmdText.Length);

                // Validity Tests
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;

                if (!bRes)
                {
                    strMsg = "Input-Params Mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertHCmds2Strokes", strMsg);
                }

                if (bRes)
                {
                    bRes = bConvertH2LCmdsEx(strCmdH, strbCmdL, strbCmdText, ref arstrCmdL_Single);
                }
                if (bRes)
                {
                    bRes = Parser_LangL.bConvertAllCmds2Strokes(strbCmdL.ToString(), ref sKeyStrokes);
                }
                if (bRes & bPerformStrokes)
                {
                    bRes = ZalnoNex.bPerformKeyStrokes_raw(sKeyStrokes);
                }

                if (bRes)
                {
                    sStrokes = sKeyStrokes;
                    strMsg = "End - OK. NoOfStrokes=\"" + sKeyStrokes.arStrokes.Count.ToString() + "\".";
                    eMsgType = DebugView.MsgTypes.Info;
                }
                else
                {
                    strMsg = "End - Error.";
                    eMsgType = (bRes) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertHCmds2Strokes", strMsg);


                return bRes;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertHCmds2Strokes", strMsg);
                return false;
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Public - Convert H-Script to L-Commands
        public static bool bConvertH2LCmds(String strCmdH, StringBuilder strbCmdL)
        {
            try
            {
                // Vars
                bool bRes;
                String strMsg;
                StringBuilder strbCmdLTmp = new StringBuilder(10240);
                StringBuilder strbCmdText = new StringBuilder();
                ArrayList arstrCmdL_Single = new ArrayList();


                strMsg = "Start - \"" + strCmdH + "\"";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmds", strMsg);
                bRes = true;    // is OK


                arstrCmdL_Single.Clear();
                strbCmdLTmp.Remove(0, strbCmdLTmp.Length);
                strbCmdText.Remove(0, strbCmdText.Length);
                strbCmdL.Remove(0, strbCmdL.Length);

                // Validity Tests
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;
                if (strbCmdL == null)
                {
                    bRes = false;
                }

                if (!bRes)
                {
                    strMsg = "Input-Params Mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmds", strMsg);
                }

                if (bRes)
                {
                    bRes = bConvertH2LCmdsEx(strCmdH, strbCmdLTmp, strbCmdText, ref arstrCmdL_Single);
                }
                
                if (bRes)
                {
                    strMsg = "End - OK. CmdL=\"" + strbCmdLTmp.ToString() + "\".";
                    eMsgType = DebugView.MsgTypes.Info;
                    strbCmdL.Append(strbCmdLTmp);
                }
                else
                {
                    strMsg = "End - Error.";
                    eMsgType = (bRes) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmds", strMsg);


                return bRes;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmds", strMsg);
                return false;
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Public - Convert H-Script to Text
        public static bool bConvertH2Text(String strCmdH, StringBuilder strbCmdText)
        {
            try
            {
                // Vars
                bool bRes;
                String strMsg;
                StringBuilder strbCmdL = new StringBuilder(10240);
                StringBuilder strbCmdTextTmp = new StringBuilder();
                ArrayList arstrCmdL_Single = new ArrayList();


                strMsg = "Start - \"" + strCmdH + "\"";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2Text", strMsg);
                bRes = true;    // is OK


                arstrCmdL_Single.Clear();
                strbCmdL.Remove(0, strbCmdL.Length);
                strbCmdTextTmp.Remove(0, strbCmdTextTmp.Length);
                strbCmdText.Remove(0, strbCmdText.Length);

                // Validity Tests
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;
                if (strbCmdText == null)
                {
                    bRes = false;
                }

                if (!bRes)
                {
                    strMsg = "Input-Params Mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2Text", strMsg);
                }

                if (bRes)
                {
                    bRes = bConvertH2LCmdsEx(strCmdH, strbCmdL, strbCmdTextTmp, ref arstrCmdL_Single);
                }
                
                if (bRes)
                {
                    strMsg = "End - OK. CmdText=\"" + strbCmdTextTmp.ToString() + "\".";
                    eMsgType = DebugView.MsgTypes.Info;
                    strbCmdText.Append(strbCmdTextTmp);
                }
                else
                {
                    strMsg = "End - Error.";
                    eMsgType = (bRes) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2Text", strMsg);


                return bRes;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2Text", strMsg);
                return false;
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Public - Convert H-Script to L-Strings
        //
        // Remarks -
        //   A standard text (characters) must appear between double brackets (AKA within strings in: "")
        public static bool bConvertH2LCmdsEx(String strCmdH, StringBuilder strbCmdL, StringBuilder strbCmdText, ref ArrayList arstrCmdH_Single)
        {
            try
            {
                // Vars
                bool bRes;
                String strMsg;
                String strCmdL = "";
                String strText = "";
                ArrayList arstrCmdL_Single = new ArrayList();
                int i;

                strMsg = "Start - \"" + strCmdH + "\"";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdsEx", strMsg);
                bRes = true;    // is OK


                arstrCmdL_Single.Clear();

                // Validity Tests
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;
                if (strCmdH == null || strCmdH.Length <= 0)
                {
                    bRes = false;
                }
                if (strbCmdL == null)
                {
                    bRes = false;
                }
                if (strbCmdText == null)
                {
                    bRes = false;
                }
                if (arstrCmdH_Single == null)
                {
                    bRes = false;
                }

                if (!bRes)
                {
                    strMsg = "Input-Params Mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdsEx", strMsg);
                }


                if (bRes)
                {
                    bRes = bSplitHCmd(strCmdH, ref arstrCmdL_Single);
                    if (bRes)
                    {
                        eMsgType = DebugView.MsgTypes.InfoEx;
                        strMsg = "Cmd splitted ok: ";
                        i = 0;
                        
                        foreach (String strElm in arstrCmdL_Single)
                        {
                            strMsg += "[" + (++i).ToString("00") + "]:" + strElm + " , ";
                        }
                    }
                    else
                    {
                        eMsgType = DebugView.MsgTypes.Error;
                        strMsg = "Cmd splitted ok: ";
                    }
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdsEx", strMsg);
                }

                if (bRes)
                {
                    i = 0;
                    strCmdL = "";
                    strText = "";

                    StringBuilder strbCmdLSingle = new StringBuilder();
                    StringBuilder strbCmdTextSingle = new StringBuilder();

                    m_LangL_eActiveFont = c_LangL_eFontDef;
                    m_LangL_bExtKey = c_LangL_bExtKeyDef;
                    m_LangL_strDateFormat = "dd/MM/yyyy";

                    foreach (String strCmdHSingle in arstrCmdL_Single)
                    {
                        String strCmdLSingle;
                        String strTextSingle;

                        strbCmdLSingle.Remove(0, strbCmdLSingle.Length);
                        strbCmdTextSingle.Remove(0, strbCmdTextSingle.Length);
                        bRes = bConvertH2LCmdSingle(strCmdHSingle, strbCmdLSingle, strbCmdTextSingle);
                        if (bRes)       // OK
                        {
                            strCmdLSingle = strbCmdLSingle.ToString();
                            if (strCmdLSingle != null && strCmdLSingle.Length > 0)
                            {
                                strCmdL += strCmdLSingle + " ";
                            }
                            strTextSingle = strbCmdTextSingle.ToString();
                            if (strTextSingle != null && strTextSingle.Length > 0)
                            {
                                strText += strTextSingle;
                            }
                        }
                        else            // Error or Empty (no text nor cmd)
                        {
                            strMsg = "Failure converting Cmd \"" + strCmdHSingle + "\"";
                            DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdsEx", strMsg);
                            break;
                        }
                    }
                }
                if (bRes)
                {
                    strMsg = "End - OK. CmdL=" + strCmdL + " , CmdText=\"" + strText + "\".";
                    eMsgType = DebugView.MsgTypes.Info;
                    strbCmdL.Append(strCmdL);
                    strbCmdText.Append(strText);
                    arstrCmdH_Single = arstrCmdL_Single;
                }
                else
                {
                    strMsg = "End - Error.";
                    eMsgType = (bRes) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdsEx", strMsg);


                return bRes;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdsEx", strMsg);
                return false;
            }
        }

        #endregion public
        #region private

        /////////////////////////////////////////////////////////////////////////////////////////
        // Private - Split H-Script into single H-Commands
        private static bool bSplitHCmd(String strCmdF, ref ArrayList arstrCmdS)
        {
            try
            {
                // Vars
                bool bFlag, bLoopAgain, bRes, bStr;
                String strMsg;
                StringBuilder strbCmdL = new StringBuilder(10240);
                Parser_LangH.ParserStates eState;
                int iCtr, iStrPos;
                bool bStringType, bFname, bUname, bCname, bDname, bUntilEol;
                ArrayList arStrCmds = new ArrayList();

                strMsg = "Start - \"" + strCmdF + "\"";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                bRes = true;    // is OK

                iStrPos = 0;
                strMsg = "";

                // Validity Tests
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;
                if (strCmdF == null || strCmdF.Length <= 0)
                {
                    bRes = false;
                    strMsg = "CmdF mismatch...";
                }
                if (arstrCmdS == null)
                {
                    bRes = false;
                    strMsg = "Array mismatch...";
                }

                if (!bRes)
                {
                    strMsg = "Input-Params Mismatch..." + strMsg;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                }

                if (bRes)
                {
                    arstrCmdS.Clear();
                    arStrCmds.Clear();
                    strbCmdL.Remove(0, strbCmdL.Length);

                    eState = Parser_LangH.ParserStates.Idle;
                    iStrPos = 0;
                    iCtr = 0;
                    bStr = false;
                    bFlag = false;
                    bFname = false;
                    bUname = false;
                    bCname = false;
                    bDname = false;
                    bUntilEol = false;
                    bLoopAgain = false;
                    bStringType = false;

                    foreach (Char chIn in strCmdF)
                    {
                        bLoopAgain = true;
                        while (bLoopAgain)
                        {
                            bLoopAgain = false;
                            bFlag = false;
                            switch (eState)
                            {
                                case Parser_LangH.ParserStates.Idle:
                                    {
                                        switch (chIn)
                                        {
                                            case 'a':
                                            case 'c':
                                            case 'k':
                                            case 'x':
                                                iCtr = 1;
                                                bStr = true;
                                                eState = Parser_LangH.ParserStates.Cmd;
                                                strbCmdL.Remove(0, strbCmdL.Length);
                                                strbCmdL.Append(chIn);
                                                break;
                                            case 's':
                                            case 'v':
                                                iCtr = 3;
                                                bStr = true;
                                                eState = Parser_LangH.ParserStates.Cmd;
                                                strbCmdL.Remove(0, strbCmdL.Length);
                                                strbCmdL.Append(chIn);
                                                break;
                                            case 'd':
                                                iCtr = 3;
                                                bStr = false;
                                                eState = Parser_LangH.ParserStates.Cmd;
                                                strbCmdL.Remove(0, strbCmdL.Length);
                                                strbCmdL.Append(chIn);
                                                break;
                                            case 'e':
                                            case 't':
                                                iCtr = 1;
                                                bStr = false;
                                                eState = Parser_LangH.ParserStates.Cmd;
                                                strbCmdL.Remove(0, strbCmdL.Length);
                                                strbCmdL.Append(chIn);
                                                break;
                                            case 'f':
                                                iCtr = 2;
                                                bStr = false;
                                                eState = Parser_LangH.ParserStates.Cmd;
                                                strbCmdL.Remove(0, strbCmdL.Length);
                                                strbCmdL.Append(chIn);
                                                break;
                                            case 'C':
                                            case 'D':
                                            case 'F':
                                            case 'U':
                                                iCtr = 6;
                                                bStr = false;
                                                eState = Parser_LangH.ParserStates.Cmd_Var;
                                                strbCmdL.Remove(0, strbCmdL.Length);
                                                strbCmdL.Append(chIn);
                                                break;
                                            case '+':
                                                bFlag = true;
                                                bFname = true;
                                                bStringType = true;
                                                strbCmdL.Remove(0, strbCmdL.Length);
                                                strbCmdL.Append("+D");
                                                break;
                                            case '^':
                                                bFlag = true;
                                                bUname = true;
                                                bStringType = true;
                                                strbCmdL.Remove(0, strbCmdL.Length);
                                                strbCmdL.Append("^D");
                                                break;
                                            case '%':
                                                bFlag = true;
                                                bCname = true;
                                                bStringType = true;
                                                strbCmdL.Remove(0, strbCmdL.Length);
                                                strbCmdL.Append("%D");
                                                break;
                                            case '(':
                                                {
                                                    if (bFname | bUname | bCname)
                                                    {
                                                        bDname = true;
                                                    }
                                                }
                                                break;
                                            case ')':
                                                {
                                                    strbCmdL.Remove(0, strbCmdL.Length);
                                                    bDname = false;
                                                    bStringType = true;
                                                }
                                                break;
                                            case '{':
                                                eState = Parser_LangH.ParserStates.Cmd_Spc;
                                                break;
                                            default:
                                                bStringType = true;
                                                break;
                                        }
                                        break;
                                    }

                                case Parser_LangH.ParserStates.Cmd:
                                    {
                                        if (iCtr > 0)
                                        {
                                            iCtr--;
                                            if (bStr)
                                            {
                                                strbCmdL.Append(chIn);
                                            }
                                            else if (chIn >= '0' && chIn <= '9')
                                            {
                                                strbCmdL.Append(chIn);
                                            }
                                            else
                                            {
                                                iCtr = 0;
                                                bLoopAgain = true;
                                            }
                                        }
                                        else
                                        {
                                            bLoopAgain = true;
                                        }
                                        if (iCtr <= 0)
                                        {
                                            bStringType = true;
                                            eState = Parser_LangH.ParserStates.Idle;
                                        }
                                    }
                                    break;

                                case Parser_LangH.ParserStates.Cmd_Spc:
                                    {
                                        switch (chIn)
                                        {
                                            case 'c':
                                            case 's':
                                            case 't':
                                                {
                                                    strbCmdL.Remove(0, strbCmdL.Length);
                                                    strbCmdL.Append("{");
                                                    strbCmdL.Append(chIn);
                                                    eState = Parser_LangH.ParserStates.Cmd_Pre;
                                                    break;
                                                }
                                            case '"':
                                                {
                                                    strbCmdL.Remove(0, strbCmdL.Length);
                                                    strbCmdL.Append("{");
                                                    strbCmdL.Append(chIn);
                                                    bUntilEol = false;
                                                    eState = Parser_LangH.ParserStates.Text;
                                                    break;
                                                }
                                            case '[':
                                                {
                                                    strbCmdL.Remove(0, strbCmdL.Length);
                                                    strbCmdL.Append("{");
                                                    strbCmdL.Append(chIn);
                                                    bUntilEol = false;
                                                    eState = Parser_LangH.ParserStates.Cmd_Inline;
                                                    break;
                                                }
                                            case '}':
                                                {
                                                    strbCmdL.Append(chIn);
                                                    eState = Parser_LangH.ParserStates.Idle;
                                                    break;
                                                }
                                            default:
                                                {
                                                    eState = Parser_LangH.ParserStates.Idle;
                                                    bLoopAgain = true;
                                                    break;
                                                }
                                        }
                                        break;
                                    }

                                case Parser_LangH.ParserStates.Cmd_Inline:
                                    {
                                        if (chIn == '"')
                                        {
                                            strbCmdL.Append(chIn);
                                            bUntilEol = false;
                                            eState = Parser_LangH.ParserStates.Text;
                                        }
                                        else
                                        {
                                            eState = Parser_LangH.ParserStates.Idle;
                                            bLoopAgain = true;
                                        }
                                        break;
                                    }

                                case Parser_LangH.ParserStates.Cmd_Pre:
                                    {
                                        strbCmdL.Append(chIn);

                                        if (chIn == '}')
                                        {
                                            bStringType = true;
                                            eState = Parser_LangH.ParserStates.Idle;
                                        }
                                        break;
                                    }

                                case Parser_LangH.ParserStates.Cmd_Var:
                                    {
                                        iCtr--;
                                        if ((strbCmdL.Length == 2 && chIn != ':') || (strbCmdL.Length == 5 && chIn != '<'))
                                        {
                                            iCtr = 0;
                                            bLoopAgain = true;
                                        }
                                        else
                                        {
                                            strbCmdL.Append(chIn);
                                        }
                                        if (iCtr <= 0)
                                        {
                                            bStringType = true;
                                            eState = Parser_LangH.ParserStates.Idle;
                                        }
                                        break;
                                    }

                                case Parser_LangH.ParserStates.Text:
                                    {
                                        if (bUntilEol)
                                        {
                                            strbCmdL.Append(chIn);
                                            bUntilEol = false;
                                        }
                                        else if (chIn == '/')
                                        {
                                            bUntilEol = true;
                                        }
                                        else
                                        {
                                            strbCmdL.Append(chIn);
                                            if (chIn == '}')
                                            {
                                                bStringType = true;
                                                eState = Parser_LangH.ParserStates.Idle;
                                            }
                                        }
                                        break;
                                    }

                                default:
                                    {
                                        bRes = false;
                                        strMsg = "Unknown splitter state...";
                                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                                        break;
                                    }
                            }




                            if (bStringType)
                            {
                                if (strbCmdL != null && strbCmdL.Length > 0)
                                {
                                    arStrCmds.Add(strbCmdL.ToString());
                                    strMsg = "HLang Command added: " + strbCmdL.ToString();
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                                }

                                if (!bDname && !bFlag)
                                {
                                    if (bFname)
                                    {
                                        arStrCmds.Add("+U");
                                        bFname = false;
                                        strMsg = "HLang Command added: +U";
                                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                                    }
                                    if (bUname)
                                    {
                                        arStrCmds.Add("^U");
                                        bUname = false;
                                        strMsg = "HLang Command added: ^U";
                                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                                    }
                                    if (bCname)
                                    {
                                        arStrCmds.Add("%U");
                                        bCname = false;
                                        strMsg = "HLang Command added: %U";
                                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                                    }
                                }

                                strbCmdL.Remove(0, strbCmdL.Length);
                                bStringType = false;
                            }
                        }   // While (LoopAgain)
                        if (!bRes)
                        {
                            break;
                        }

                        iStrPos++;
                    }   // Foreach (String strCmdF) - go over the Cmds

                    if (bRes)
                    {
                        if (strbCmdL != null && strbCmdL.Length > 0)
                        {
                            arStrCmds.Add(strbCmdL.ToString());
                            strMsg = "HLang Command added: " + strbCmdL.ToString();
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                        }

                        if (bFname)
                        {
                            arStrCmds.Add("+U");
                            bFname = false;
                            strMsg = "HLang Command added: +U";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                        }
                        if (bUname)
                        {
                            arStrCmds.Add("^U");
                            bUname = false;
                            strMsg = "HLang Command added: ^U";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                        }
                        if (bCname)
                        {
                            arStrCmds.Add("%U");
                            bCname = false;
                            strMsg = "HLang Command added: %U";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                        }
                    }
                }
                if (bRes)
                {
                    strMsg = "End - OK (Count=" + arStrCmds.Count.ToString() + ").";
                    eMsgType = DebugView.MsgTypes.Info;
                    arstrCmdS = arStrCmds;
                }
                else
                {
                    strMsg = "End - Error (Count=" + arStrCmds.Count.ToString() + ") , Err Idx=" + iStrPos.ToString();
                    eMsgType = DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);


                return bRes;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bSplitHCmd", strMsg);
                return false;
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Private - Convert H-Script-Commands to L-Strings (Universal Keyboard key-codes)
        private static bool bConvertH2LCmdSingle(String strCmdH, StringBuilder strbCmdL, StringBuilder strbCmdText)
        {
            try
            {
                // Vars
                bool bOK;
                String strMsg, strText, strCmdL, strTmp;
                int iNofFillings, iHexCode, iNumLen;
                char ch, chTmp, chFont, chExtKey;
                StringBuilder strbCmdLTmp = new StringBuilder(10240);
                StringBuilder strbCmdTextTmp = new StringBuilder(1024);

                strMsg = "Start - \"" + strCmdH + "\"";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdSingle", strMsg);
                bOK = true;    // is OK

                iNumLen = 0;
                iHexCode = 0;
                char chType = 'P';

                // Validity Tests
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;
                ArrayList arStrCmds = new ArrayList();
                strCmdL = "";
                strText = "";
                String strNumber = "";

                if (strCmdH == null || strCmdH.Length <= 0)
                {
                    bOK = false;
                }
                if (strbCmdL == null)
                {
                    bOK = false;
                }
                if (strbCmdText == null)
                {
                    bOK = false;
                }

                if (!bOK)
                {
                    strMsg = "Input-Params Mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdSingle", strMsg);
                }

                if (bOK)
                {
                    strbCmdL.Remove(0, strbCmdL.Length);
                    strbCmdText.Remove(0, strbCmdText.Length);

                    chFont = GetChar_cFont(true);

                    // Test Cmd-First-Char:
                    switch (strCmdH[0])
                    {
                        case 'a':
                            {
                                // A Command for activating Arrow-keys
                                if (strCmdH.Length != 2)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }

                                if (bOK)
                                {
                                    chExtKey = GetChar_cExtKey();
                                    chFont = GetChar_cFont(true);
                                    strCmdL = "KP" + chFont.ToString() + chExtKey.ToString() + ":";

                                    chTmp = strCmdH[1];
                                    switch (chTmp)
                                    {
                                        case '0': iHexCode = (bIsScanCode(chFont)) ? 0x4D : 0x27; break;    // Right
                                        case '1': iHexCode = (bIsScanCode(chFont)) ? 0x4B : 0x25; break;    // Left
                                        case '2': iHexCode = (bIsScanCode(chFont)) ? 0x48 : 0x26; break;    // Up
                                        case '3': iHexCode = (bIsScanCode(chFont)) ? 0x50 : 0x28; break;    // Down

                                        case '4': iHexCode = (bIsScanCode(chFont)) ? 0x52 : 0x2D; break;    // Insert
                                        case '5': iHexCode = (bIsScanCode(chFont)) ? 0x53 : 0x2E; break;    // Delete

                                        case '6': iHexCode = (bIsScanCode(chFont)) ? 0x47 : 0x24; break;    // Home
                                        case '7': iHexCode = (bIsScanCode(chFont)) ? 0x4F : 0x23; break;    // End
                                        case '8': iHexCode = (bIsScanCode(chFont)) ? 0x49 : 0x21; break;    // PgUp
                                        case '9': iHexCode = (bIsScanCode(chFont)) ? 0x51 : 0x22; break;    // PgDn

                                        default:
                                            bOK = false;
                                            strMsg = "Cmd content mismatch...(ch='" + chTmp + "').";
                                            eMsgType = DebugView.MsgTypes.Error;
                                            break;
                                    }
                                }
                                if (bOK)
                                {
                                    strCmdL += iHexCode.ToString("X2");
                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case 'c':
                            {
                                // A Command for changing active-font
                                if (strCmdH.Length != 2)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }

                                if (bOK)
                                {
                                    chTmp = strCmdH[1];
                                    switch (chTmp)
                                    {
                                        case '1': m_LangL_eActiveFont = FontTypes.VK; strMsg = "VK"; break;
                                        case '2': m_LangL_eActiveFont = FontTypes.SC; strMsg = "SC"; break;
                                        case '3': m_LangL_eActiveFont = FontTypes.VK2SC; strMsg = "VK2SC"; break;
                                        case '4': m_LangL_eActiveFont = FontTypes.VKNSC; strMsg = "VK&SC"; break;
                                        case '5': m_LangL_eActiveFont = FontTypes.UNC; strMsg = "UNC"; break;
                                        case 'U':
                                        case 'u': m_LangL_eActiveFont = FontTypes.UNCC; strMsg = "UNCC"; break;
                                        default:
                                            bOK = false;
                                            strMsg = "Cmd content mismatch...(ch='" + chTmp + "').";
                                            eMsgType = DebugView.MsgTypes.Error;
                                            break;
                                    }
                                }
                                if (bOK)
                                {
                                    strCmdL = "";
                                    strMsg = "Conversion OK: Font='" + strCmdH[1] + "' - " + strMsg;
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case 'd':
                            {
                                // A Command for Delay for N milliseconds
                                int iDelayTime = 100;
                                iNofFillings = strCmdH.Length;
                                if (iNofFillings < 1 || iNofFillings > 4)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }
                                if (bOK)
                                {
                                    if (iNofFillings > 1)
                                    {
                                        strNumber = strCmdH.Substring(1);
                                        try
                                        {
                                            iDelayTime = Int32.Parse(strNumber) * 10;
                                        }
                                        catch (Exception ex)
                                        {
                                            bOK = false;
                                            strMsg = "Cmd content mismatch...(strDelayTime='" + strNumber + "')..." + ex.Message;
                                            eMsgType = DebugView.MsgTypes.Error;
                                        }
                                    }
                                }
                                if (bOK)
                                {
                                    strCmdL = "DM:" + iDelayTime.ToString();
                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case 'e':
                            {
                                // An Enter command
                                int iEnterCnt = 1;
                                iNofFillings = strCmdH.Length;
                                if (iNofFillings < 1 || iNofFillings > 2)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }

                                if (bOK)
                                {
                                    chFont = GetChar_cFont(true);
                                    iHexCode = (bIsScanCode(chFont)) ? 0x1C : 0x0D;
                                    if (iNofFillings > 1)
                                    {
                                        strNumber = strCmdH.Substring(1);
                                        try
                                        {
                                            iEnterCnt = Int32.Parse(strNumber);
                                        }
                                        catch (Exception ex)
                                        {
                                            bOK = false;
                                            strMsg = "Cmd content mismatch...(strNofEnters='" + strNumber + "')..." + ex.Message;
                                            eMsgType = DebugView.MsgTypes.Error;
                                        }
                                    }
                                }
                                if (bOK)
                                {
                                    chExtKey = GetChar_cExtKey();
                                    strCmdL = "KP" + chFont.ToString() + chExtKey.ToString() + ":" + iHexCode.ToString("X2");
                                    strTmp = " " + strCmdL;
                                    if (iEnterCnt > 1)
                                    {
                                        for (int k = 1; k < iEnterCnt; k++)
                                        {
                                            strCmdL += strTmp;
                                        }
                                    }
                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case 'f':
                            {
                                // An F1-F24 command
                                iNofFillings = strCmdH.Length;
                                if (iNofFillings < 2 || iNofFillings > 3)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + iNofFillings.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }

                                int iFnumber = 1;
                                if (bOK)
                                {
                                    chFont = GetChar_cFont(true);
                                    if (iNofFillings > 1)
                                    {
                                        strNumber = strCmdH.Substring(1);
                                        try
                                        {
                                            iFnumber = Int32.Parse(strNumber);
                                            if (iFnumber < 1)
                                            {
                                                bOK = false;
                                            }
                                            if (bIsScanCode(chFont))
                                            {
                                                if (iFnumber > 10)
                                                {
                                                    bOK = false;
                                                }
                                            }
                                            else
                                            {
                                                if (iFnumber > 24)
                                                {
                                                    bOK = false;
                                                }
                                            }
                                            if (!bOK)
                                            {
                                                strMsg = "Not-Valid Key number...(F" + iFnumber.ToString() + ") at Font '" + chFont + "'.";
                                                eMsgType = DebugView.MsgTypes.Error;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            bOK = false;
                                            strMsg = "Cmd content mismatch...(F-Number='" + strNumber + "')..." + ex.Message;
                                            eMsgType = DebugView.MsgTypes.Error;
                                        }
                                    }
                                }
                                if (bOK)
                                {
                                    chExtKey = GetChar_cExtKey();
                                    strCmdL = "KP" + chFont.ToString() + chExtKey.ToString() + ":";

                                    switch (iFnumber)
                                    {
                                        case 1: iHexCode = (bIsScanCode(chFont)) ? 0x3B : 0x70; break;    // F1
                                        case 2: iHexCode = (bIsScanCode(chFont)) ? 0x3C : 0x71; break;    // F2
                                        case 3: iHexCode = (bIsScanCode(chFont)) ? 0x3D : 0x72; break;    // F3
                                        case 4: iHexCode = (bIsScanCode(chFont)) ? 0x3E : 0x73; break;    // F4
                                        case 5: iHexCode = (bIsScanCode(chFont)) ? 0x3F : 0x74; break;    // F5
                                        case 6: iHexCode = (bIsScanCode(chFont)) ? 0x40 : 0x75; break;    // F6
                                        case 7: iHexCode = (bIsScanCode(chFont)) ? 0x41 : 0x76; break;    // F7
                                        case 8: iHexCode = (bIsScanCode(chFont)) ? 0x42 : 0x77; break;    // F8
                                        case 9: iHexCode = (bIsScanCode(chFont)) ? 0x43 : 0x78; break;    // F9
                                        case 10: iHexCode = (bIsScanCode(chFont)) ? 0x44 : 0x79; break;    // F10
                                        case 11: if (!bIsScanCode(chFont)) iHexCode = 0x7A; else bOK = false; break;    // F11
                                        case 12: if (!bIsScanCode(chFont)) iHexCode = 0x7B; else bOK = false; break;    // F12
                                        case 13: if (!bIsScanCode(chFont)) iHexCode = 0x7C; else bOK = false; break;    // F13
                                        case 14: if (!bIsScanCode(chFont)) iHexCode = 0x7D; else bOK = false; break;    // F14
                                        case 15: if (!bIsScanCode(chFont)) iHexCode = 0x7E; else bOK = false; break;    // F15
                                        case 16: if (!bIsScanCode(chFont)) iHexCode = 0x7F; else bOK = false; break;    // F16
                                        case 17: if (!bIsScanCode(chFont)) iHexCode = 0x80; else bOK = false; break;    // F17
                                        case 18: if (!bIsScanCode(chFont)) iHexCode = 0x81; else bOK = false; break;    // F18
                                        case 19: if (!bIsScanCode(chFont)) iHexCode = 0x82; else bOK = false; break;    // F19
                                        case 20: if (!bIsScanCode(chFont)) iHexCode = 0x83; else bOK = false; break;    // F20
                                        case 21: if (!bIsScanCode(chFont)) iHexCode = 0x84; else bOK = false; break;    // F21
                                        case 22: if (!bIsScanCode(chFont)) iHexCode = 0x85; else bOK = false; break;    // F22
                                        case 23: if (!bIsScanCode(chFont)) iHexCode = 0x86; else bOK = false; break;    // F23
                                        case 24: if (!bIsScanCode(chFont)) iHexCode = 0x87; else bOK = false; break;    // F24

                                        default:
                                            bOK = false;
                                            break;
                                    }
                                    if (bOK)
                                    {
                                        strCmdL += iHexCode.ToString("X2");
                                        strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                        eMsgType = DebugView.MsgTypes.InfoEx;
                                    }
                                    else
                                    {
                                        strMsg = "Cmd content mismatch...(Font=" + chFont.ToString() + " , F" + iFnumber.ToString() + "').";
                                        eMsgType = DebugView.MsgTypes.Error;
                                    }
                                }
                                break;
                            }

                        case 'k':
                            {
                                // A Command for activating NumPad-keys
                                if (strCmdH.Length != 2)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }

                                if (bOK)
                                {
                                    chExtKey = GetChar_cExtKey();
                                    chFont = GetChar_cFont(true);
                                    strCmdL = "KP" + chFont.ToString() + chExtKey.ToString() + ":";

                                    chTmp = strCmdH[1];
                                    switch (chTmp)
                                    {
                                        case '0': iHexCode = (bIsScanCode(chFont)) ? 0x52 : 0x60; break;    // NumPad-0
                                        case '1': iHexCode = (bIsScanCode(chFont)) ? 0x4F : 0x61; break;    // NumPad-1
                                        case '2': iHexCode = (bIsScanCode(chFont)) ? 0x50 : 0x62; break;    // NumPad-2
                                        case '3': iHexCode = (bIsScanCode(chFont)) ? 0x51 : 0x63; break;    // NumPad-3
                                        case '4': iHexCode = (bIsScanCode(chFont)) ? 0x4B : 0x64; break;    // NumPad-4
                                        case '5': iHexCode = (bIsScanCode(chFont)) ? 0x4C : 0x65; break;    // NumPad-5
                                        case '6': iHexCode = (bIsScanCode(chFont)) ? 0x4D : 0x66; break;    // NumPad-6
                                        case '7': iHexCode = (bIsScanCode(chFont)) ? 0x47 : 0x67; break;    // NumPad-7
                                        case '8': iHexCode = (bIsScanCode(chFont)) ? 0x48 : 0x68; break;    // NumPad-8
                                        case '9': iHexCode = (bIsScanCode(chFont)) ? 0x49 : 0x69; break;    // NumPad-9
                                        case 'N': iHexCode = (bIsScanCode(chFont)) ? 0x45 : 0x90; break;    // NumPad-N (Num Lock)
                                        case '/': iHexCode = (bIsScanCode(chFont)) ? 0x35 : 0x6F; break;    // NumPad-/
                                        case '*': iHexCode = (bIsScanCode(chFont)) ? 0x37 : 0x6A; break;    // NumPad-*
                                        case '-': iHexCode = (bIsScanCode(chFont)) ? 0x4A : 0x6D; break;    // NumPad--
                                        case '+': iHexCode = (bIsScanCode(chFont)) ? 0x4E : 0x6B; break;    // NumPad-+
                                        case 'E': iHexCode = (bIsScanCode(chFont)) ? 0x1C : 0x0D; break;    // NumPad-Enter
                                        case '.': iHexCode = (bIsScanCode(chFont)) ? 0x53 : 0x6E; break;    // NumPad-.
                                        default:
                                            bOK = false;
                                            strMsg = "Cmd content mismatch...(ch='" + chTmp + "').";
                                            eMsgType = DebugView.MsgTypes.Error;
                                            break;
                                    }
                                }
                                if (bOK)
                                {
                                    strCmdL += iHexCode.ToString("X2");
                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case 's':       // Keys-Scan-Codes - substring Literal-String
                        case 'v':       // Keys-Virtual-Keys - substring Literal-String
                            {
                                iNofFillings = strCmdH.Length;
                                if (iNofFillings != 4)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }

                                if (bOK)
                                {
                                    strText = strCmdH.ToUpper();
                                    chTmp = strText[1];
                                    switch (chTmp)
                                    {
                                        case 'D': break;
                                        case 'U': break;
                                        case 'P': break;
                                        default:
                                            bOK = false;
                                            strMsg = "[D/U/P].";
                                            break;
                                    }

                                    chTmp = strText[2];
                                    if (!((chTmp >= '0' && chTmp <= '9') || (chTmp >= 'A' && chTmp <= 'F')))
                                    {
                                        bOK = false;
                                        strMsg = "[Hex-Code MSB].";
                                    }

                                    chTmp = strText[3];
                                    if (!((chTmp >= '0' && chTmp <= '9') || (chTmp >= 'A' && chTmp <= 'F')))
                                    {
                                        bOK = false;
                                        strMsg = "[Hex-Code LSB].";
                                    }

                                    if (!bOK)
                                    {
                                        strMsg = "Cmd content mismatch..." + strMsg;
                                        eMsgType = DebugView.MsgTypes.Error;
                                    }
                                }
                                if (bOK)
                                {
                                    iHexCode = 0;
                                    strNumber = strCmdH.Substring(2);
                                    try
                                    {
                                        iHexCode = Int32.Parse(strNumber, NumberStyles.AllowHexSpecifier);
                                    }
                                    catch (Exception ex)
                                    {
                                        bOK = false;
                                        strMsg = ('"' + strCmdH[0]) + "\" Cmd content mismatch...(HexCode='" + strNumber + "')..." + ex.Message;
                                        eMsgType = DebugView.MsgTypes.Error;
                                    }
                                }
                                if (bOK)
                                {
                                    chFont = '2';   // Keys-Scan-Codes-Font
                                    if (strCmdH[0] == 'v')  // Keys-Virtual-Keys
                                    {
                                        // VK || VK2SC || VK&SC font mode -> Key-Font = active font
                                        // Other font modes -> Key-Font = VK&SC
                                        if (m_LangL_eActiveFont == FontTypes.VK || m_LangL_eActiveFont == FontTypes.VK2SC || m_LangL_eActiveFont == FontTypes.VKNSC)
                                        {
                                            chFont = GetChar_cFont(true);
                                        }
                                        else
                                        {
                                            chFont = '4';
                                        }
                                    }
                                    chExtKey = GetChar_cExtKey();

                                    strCmdL = "K" + strCmdH[1].ToString() + chFont.ToString() + chExtKey.ToString() + ":" + iHexCode.ToString("X2");
                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case 't':
                            {
                                // A Tab command
                                int iTabCnt = 1;
                                iNofFillings = strCmdH.Length;
                                if (iNofFillings < 1 || iNofFillings > 2)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }

                                if (bOK)
                                {
                                    chFont = GetChar_cFont(true);
                                    iHexCode = (bIsScanCode(chFont)) ? 0x0F : 0x09;
                                    if (iNofFillings > 1)
                                    {
                                        strNumber = strCmdH.Substring(1);
                                        try
                                        {
                                            iTabCnt = Int32.Parse(strNumber);
                                        }
                                        catch (Exception ex)
                                        {
                                            bOK = false;
                                            strMsg = "Cmd content mismatch...(strNofEnters='" + strNumber + "')..." + ex.Message;
                                            eMsgType = DebugView.MsgTypes.Error;
                                        }
                                    }
                                }
                                if (bOK)
                                {
                                    chExtKey = GetChar_cExtKey();
                                    strCmdL = "KP" + chFont.ToString() + chExtKey.ToString() + ":" + iHexCode.ToString("X2");
                                    strTmp = " " + strCmdL;
                                    if (iTabCnt > 1)
                                    {
                                        for (int j = 1; j < iTabCnt; j++)
                                        {
                                            strCmdL += strTmp;
                                        }
                                    }
                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case 'x':
                            {
                                // A Command for switching between extended-NumPad-keys and numbers
                                if (strCmdH.Length != 2)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }

                                if (bOK)
                                {
                                    chTmp = strCmdH[1];
                                    switch (chTmp)
                                    {
                                        case '0': m_LangL_bExtKey = false ; strMsg = "ON" ; break;
                                        case '1': m_LangL_bExtKey = true; strMsg = "OFF"; break;
                                        default:
                                            bOK = false;
                                            strMsg = "Cmd content mismatch...(ch='" + chTmp + "').";
                                            eMsgType = DebugView.MsgTypes.Error;
                                            break;
                                    }
                                }
                                if (bOK)
                                {
                                    strCmdL = "";
                                    strMsg = "Conversion OK: ExtKey='" + strCmdH[1] + "'.";
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case 'C':
                        case 'D':
                        case 'F':
                        case 'U':
                            {
                                // A Var command
                                iNofFillings = strCmdH.Length;
                                switch (iNofFillings)
                                {
                                    case 2:     // Simple Type
                                    case 5:     // Size Type
                                    case 7:
                                        break;
                                    default:
                                        bOK = false;
                                        strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                        eMsgType = DebugView.MsgTypes.Error;
                                        break;
                                }

                                if (bOK)
                                {
                                    strbCmdLTmp.Remove(0, strbCmdLTmp.Length);
                                    strbCmdTextTmp.Remove(0, strbCmdTextTmp.Length);

                                    bOK = bConvertVar2L(strCmdH, strbCmdLTmp, strbCmdTextTmp);
                                    if (bOK)
                                    {
                                        strCmdL = strbCmdLTmp.ToString();
                                        strText = strbCmdTextTmp.ToString();
                                    }
                                }
                                if (bOK)
                                {
                                    strMsg = "Conversion OK: " + strCmdH + "=\"" + strCmdL + "\".";
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case '%':
                        case '+':       // Modifiers
                        case '^':
                            {
                                // A Modifiers command ('+'=SHIFT or '^'=CTRL or '%'=ALT)
                                if (strCmdH.Length != 2)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }
                                if (bOK)
                                {
                                    strText = strCmdH.ToUpper();
                                    chType = strText[1];
                                    switch (chType)
                                    {
                                        case 'D':
                                        case 'U':
                                            break;

                                        default:
                                            bOK = false;
                                            break;
                                    }
                                }

                                if (bOK)
                                {
                                    chFont = GetChar_cFont(true);
                                    ch = strCmdH[0];
                                    switch (ch)
                                    {
                                        case '+': iHexCode = (bIsScanCode(chFont)) ? 0x2A : 0x10; break;    // Shift
                                        case '^': iHexCode = (bIsScanCode(chFont)) ? 0x1D : 0x11; break;    // Control
                                        case '%': iHexCode = (bIsScanCode(chFont)) ? 0x38 : 0x12; break;    // Alt
                                        default:
                                            bOK = false;
                                            strMsg = "Cmd content mismatch...(ch='" + ch + "').";
                                            eMsgType = DebugView.MsgTypes.Error;
                                            break;
                                    }
                                }
                                if (bOK)
                                {
                                    chExtKey = GetChar_cExtKey();
                                    strCmdL = "K" + chType.ToString() + chFont.ToString() + chExtKey.ToString() + ":" + iHexCode.ToString("X2");
                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                }
                                break;
                            }

                        case '{':
                            {
                                // A braced command (in-line text, delay, date format or text)
                                iNofFillings = strCmdH.Length;
                                if (iNofFillings < 5)
                                {
                                    bOK = false;
                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                    eMsgType = DebugView.MsgTypes.Error;
                                }
                                if (bOK)
                                {
                                    if (strCmdH[iNofFillings - 1] != '}')
                                    {
                                        bOK = false;
                                    }

                                    if (!bOK)
                                    {
                                        bOK = false;
                                        strMsg = "Cmd content mismatch...";
                                        eMsgType = DebugView.MsgTypes.Error;
                                    }
                                }

                                if (bOK)
                                {
                                    switch (strCmdH[1])
                                    {
                                        case '[':       // In-line Text
                                            {
                                                iNofFillings = strCmdH.Length;
                                                if (iNofFillings < 6)
                                                {
                                                    bOK = false;
                                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                                    eMsgType = DebugView.MsgTypes.Error;
                                                }
                                                if (bOK)
                                                {
                                                    if (strCmdH[2] != '"')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (strCmdH[iNofFillings - 3] != '"')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (strCmdH[iNofFillings - 2] != ']')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (strCmdH[iNofFillings - 1] != '}')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (!bOK)
                                                    {
                                                        bOK = false;
                                                        strMsg = "Cmd content mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                                        eMsgType = DebugView.MsgTypes.Error;
                                                    }
                                                }

                                                if (bOK)
                                                {
                                                    strText = strCmdH.Substring(3, iNofFillings - 6);
                                                }
                                                if (bOK)
                                                {
                                                    strCmdL = strText;
                                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                                }
                                            }
                                            break;

                                        case 'c':       // Delay (DC)
                                        case 's':       // Delay (DS)
                                            {
                                                iNofFillings = strCmdH.Length;
                                                if (iNofFillings < 5)
                                                {
                                                    bOK = false;
                                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                                    eMsgType = DebugView.MsgTypes.Error;
                                                }
                                                if (bOK)
                                                {
                                                    if (strCmdH[2] != '=')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (strCmdH[iNofFillings - 1] != '}')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (!bOK)
                                                    {
                                                        bOK = false;
                                                        strMsg = "Cmd content mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                                        eMsgType = DebugView.MsgTypes.Error;
                                                    }
                                                }

                                                if (bOK)
                                                {
                                                    strNumber = strCmdH.Substring(3, iNofFillings - 4);
                                                    try
                                                    {
                                                        iNumLen = Int32.Parse(strNumber) * 10;
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        bOK = false;
                                                        strMsg = "Cmd content mismatch...(strDelayStart='" + strNumber + "')..." + ex.Message;
                                                        eMsgType = DebugView.MsgTypes.Error;
                                                    }
                                                }
                                                if (bOK)
                                                {
                                                    strCmdL = (strCmdH[1] == 's') ? ("DS:") : ("DC:");
                                                    strCmdL += iNumLen.ToString();
                                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                                }
                                            }
                                            break;

                                        case 't':       // Date time format string
                                            {
                                                iNofFillings = strCmdH.Length;
                                                if (iNofFillings < 5)
                                                {
                                                    bOK = false;
                                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                                    eMsgType = DebugView.MsgTypes.Error;
                                                }
                                                if (bOK)
                                                {
                                                    if (strCmdH[2] != '=')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (strCmdH[iNofFillings - 1] != '}')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (!bOK)
                                                    {
                                                        bOK = false;
                                                        strMsg = "Cmd content mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                                        eMsgType = DebugView.MsgTypes.Error;
                                                    }
                                                }

                                                if (bOK)
                                                {
                                                    strText = strCmdH.Substring(3, iNofFillings - 4);
                                                }
                                                if (bOK)
                                                {
                                                    m_LangL_strDateFormat = strText;
                                                    strCmdL = "";
                                                    strMsg = "Conversion OK: " + strCmdH + "=\"\"/" + m_LangL_strDateFormat;
                                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                                }
                                            }
                                            break;

                                        case '"':       // Text
                                            {
                                                iNofFillings = strCmdH.Length;
                                                if (iNofFillings < 4)
                                                {
                                                    bOK = false;
                                                    strMsg = "Cmd length mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                                    eMsgType = DebugView.MsgTypes.Error;
                                                }
                                                if (bOK)
                                                {
                                                    if (strCmdH[iNofFillings - 2] != '"')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (strCmdH[iNofFillings - 1] != '}')
                                                    {
                                                        bOK = false;
                                                    }
                                                    if (!bOK)
                                                    {
                                                        bOK = false;
                                                        strMsg = "Cmd content mismatch...(Len=" + strCmdH.Length.ToString() + ").";
                                                        eMsgType = DebugView.MsgTypes.Error;
                                                    }
                                                }

                                                if (bOK)
                                                {
                                                    strText = strCmdH.Substring(2, iNofFillings - 4);
                                                    strbCmdLTmp.Remove(0, strbCmdLTmp.Length);
                                                    bOK = bConvertText2L(strText, strbCmdLTmp);
                                                    if (bOK)
                                                    {
                                                        strCmdL += strbCmdLTmp.ToString();
                                                    }
                                                }

                                                if (bOK)
                                                {
                                                    strMsg = "Conversion OK: " + strCmdH + "=" + strCmdL;
                                                    eMsgType = DebugView.MsgTypes.InfoEx;
                                                }
                                            }
                                            break;

                                        default:
                                            // UnKnown-Command
                                            bOK = false;
                                            strMsg = "Cmd type mismatch... (" + strCmdH + ").";
                                            eMsgType = DebugView.MsgTypes.Error;
                                            break;
                                    }

                                }
                                break;
                            }

                        default:
                            {
                                // UnKnown-Command
                                bOK = false;
                                strMsg = "Cmd type mismatch... (" + strCmdH + ").";
                                eMsgType = DebugView.MsgTypes.Error;
                                break;
                            }
                    }

                    if (!bOK)
                    {
                        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdSingle", strMsg);
                    }
                }
                if (bOK)
                {
                    strMsg = "End - OK (" + strCmdH + "=" + strCmdL + ").";
                    eMsgType = DebugView.MsgTypes.Info;
                    strbCmdL.Append(strCmdL);
                    strbCmdText.Append(strText);
                }
                else
                {
                    strMsg = "End - Error... (" + strCmdH + ").";
                    eMsgType = (bOK) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdSingle", strMsg);


                return bOK;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertH2LCmdSingle", strMsg);
                return false;
            }

        }


        ////////////////////////////////////////////////////////////////////////////
        // Public - Get Char value of chChar in active-font eFont
        public static bool bGetCharVal(FontTypes eFont, char cChar, ref uint dwVal)
        {
            // Vars
            bool bRes;
            string strMsg, strTmp;
            uint uiTmp;
            DebugView.MsgTypes eMsgType;

            try
            {
                strMsg = "Start - " + eFont.ToString() + ", '" + cChar + "'.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bGetCharVal", strMsg);
                bRes = true;
                uiTmp = 0;

                // Validity Tests
                eMsgType = DebugView.MsgTypes.Info;

                if (!bRes)
                {
                    strMsg = "Input-Params Mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bGetCharVal", strMsg);
                }

                if (bRes)
                {
                    strTmp = cChar.ToString().ToLower();
                    cChar = strTmp[0];

                    switch (eFont)
                    {
                        case FontTypes.VK:
                        case FontTypes.SC:
                        case FontTypes.VK2SC:
                        case FontTypes.VKNSC:
                            switch (cChar)
                            {
                                case 'a':
                                case 'ש': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x1E : 0x41); break;
                                case 'b':
                                case 'נ': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x30 : 0x42); break;
                                case 'c':
                                case 'ב': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x2E : 0x43); break;
                                case 'd':
                                case 'ג': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x20 : 0x44); break;
                                case 'e':
                                case 'ק': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x12 : 0x45); break;
                                case 'f':
                                case 'כ': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x21 : 0x46); break;
                                case 'g':
                                case 'ע': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x22 : 0x47); break;
                                case 'h':
                                case 'י': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x23 : 0x48); break;
                                case 'i':
                                case 'ן': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x17 : 0x49); break;
                                case 'j':
                                case 'ח': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x24 : 0x4A); break;
                                case 'k':
                                case 'ל': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x25 : 0x4B); break;
                                case 'l':
                                case 'ך': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x26 : 0x4C); break;
                                case 'm':
                                case 'צ': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x32 : 0x4D); break;
                                case 'n':
                                case 'מ': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x31 : 0x4E); break;
                                case 'o':
                                case 'ם': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x18 : 0x4F); break;
                                case 'p':
                                case 'פ': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x19 : 0x50); break;
                                case 'q': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x10 : 0x51); break;
                                case 'r':
                                case 'ר': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x13 : 0x52); break;
                                case 's':
                                case 'ד': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x1F : 0x53); break;
                                case 't':
                                case 'א': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x14 : 0x54); break;
                                case 'u':
                                case 'ו': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x16 : 0x55); break;
                                case 'v':
                                case 'ה': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x2F : 0x56); break;
                                case 'w': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x11 : 0x57); break;
                                case 'x':
                                case 'ס': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x2D : 0x58); break;
                                case 'y':
                                case 'ט': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x15 : 0x59); break;
                                case 'z':
                                case 'ז': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x2C : 0x5A); break;

                                case '1':
                                case '!': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x02 : 0x31); break;
                                case '2':
                                case '@': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x03 : 0x32); break;
                                case '3':
                                case '#': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x04 : 0x33); break;
                                case '4':
                                case '$': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x05 : 0x34); break;
                                case '5':
                                case '%': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x06 : 0x35); break;
                                case '6':
                                case '^': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x07 : 0x36); break;
                                case '7':
                                case '&': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x08 : 0x37); break;
                                case '8':
                                case '*': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x09 : 0x38); break;
                                case '9':
                                case '(': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x0A : 0x39); break;
                                case '0':
                                case ')': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x0B : 0x30); break;
                                case '`':
                                case '~': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x29 : 0xC0); break;
                                case '-':
                                case '_': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x0C : 0xBD); break;
                                case '=':
                                case '+': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x0D : 0xBB); break;
                                case '[':
                                case '{': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x1A : 0xDB); break;
                                case ']':
                                case '}': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x1B : 0xDD); break;
                                case ';':
                                case ':':
                                case 'ף': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x27 : 0xBA); break;
                                case '\'':
                                case '"': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x28 : 0xDE); break;
                                case '|':
                                case '\\': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x2B : 0xDC); break;
                                case '<':
                                case ',':
                                case 'ת': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x33 : 0xBC); break;
                                case '>':
                                case '.':
                                case 'ץ': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x34 : 0xBE); break;
                                case '?':
                                case '/': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x35 : 0xBF); break;

                                case ' ': uiTmp = (uint)((eFont == FontTypes.SC) ? 0x39 : 0x20); break;

                                default:
                                    bRes = false;
                                    strMsg = "Unsupporter char...";
                                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bGetCharVal", strMsg);
                                    break;
                            }
                            break;

                        case FontTypes.UNC:
                            {
                                uiTmp = (uint)cChar;
                                break;
                            }

                        case FontTypes.UNCC:
                            {
                                // Gets the native char (UniCode-16 number)
                                uiTmp = (uint)cChar;
                                break;
                            }

                        default:
                            {
                                bRes = false;
                                strMsg = "Unknown Font-Type...";
                                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bGetCharVal", strMsg);
                                break;
                            }

                    }
                }

                if (bRes)
                {
                    dwVal = uiTmp;
                    strTmp = (eFont == FontTypes.UNC || eFont == FontTypes.UNCC) ? uiTmp.ToString("X4") : uiTmp.ToString("X2");
                    strMsg = "End - OK (0x" + strTmp + ").";
                    eMsgType = DebugView.MsgTypes.Info;
                }
                else
                {
                    strMsg = "End - Error.";
                    eMsgType = DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bGetCharVal", strMsg);


                return bRes;
            }
            catch (Exception exErr)
            {
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bGetCharVal", strMsg);
                return false;
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Private - Convert L-Strings (Characters) to L-Strings (Universal Keyboard key-codes)
        private static bool bConvertText2L(String strText, StringBuilder strbCmdL)
        {
            try
            {
                // Vars
                bool bOK;
                String strMsg;
                String strTmp = "";
                String strPrefix;
                String strMiddle;
                char chElm, chExtKey;
                uint dwVal;

                strMsg = "Start - \"" + strText + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertText2L", strMsg);
                bOK = true;    // is OK
                dwVal = 0;     // None


                // Validity Tests
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;

                if (strText == null || strText.Length <= 0)
                {
                    bOK = false;
                    strMsg = "Text Mismatch...";
                }
                if (strbCmdL == null)
                {
                    bOK = false;
                    strMsg = "Null answer target...";
                }

                if (!bOK)
                {
                    strMsg = "Input-Params Mismatch..." + strMsg;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertText2L", strMsg);
                }

                if (bOK)
                {
                    FontTypes eActiveFont = m_LangL_eActiveFont;
                    chElm = GetChar_cFont(false);
                    chExtKey = GetChar_cExtKey();
                    strPrefix = "KP" + chElm.ToString() + chExtKey.ToString() + ":";
                    
                    foreach (char chTmp in strText)
                    {
                        bOK = bGetCharVal(eActiveFont, chTmp, ref dwVal);
                        if (!bOK)
                        {
                            break;
                        }

                        strTmp += strPrefix;
                        switch (eActiveFont)
                        {
                            case FontTypes.VK:
                            case FontTypes.SC:
                            case FontTypes.VK2SC:
                            case FontTypes.VKNSC:
                                strMiddle = dwVal.ToString("X2");
                                break;

                            case FontTypes.UNC:
                                strMiddle = dwVal.ToString("X4");
                                break;

                            case FontTypes.UNCC:
                                strMiddle = chTmp.ToString();
                                break;

                            default:
                                {
                                    bOK = false;
                                    strMiddle = "?";
                                    strMsg = "Unknown Font-Type...";
                                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertText2L", strMsg);
                                    break;
                                }
                        }
                        strTmp += strMiddle + " ";
                    }
                }
                if (bOK)
                {
                    strMsg = "End - OK (" + strText + "=" + strTmp + ").";
                    eMsgType = DebugView.MsgTypes.Info;
                    strbCmdL.Remove(0, strbCmdL.Length);
                    strbCmdL.Append(strTmp);
                }
                else
                {
                    strMsg = "End - Error... (" + strText + ").";
                    eMsgType = (bOK) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertText2L", strMsg);


                return bOK;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertText2L", strMsg);
                return false;
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Private - Convert Var-Command to L-Strings (Universal Keyboard key-codes)
        private static bool bConvertVar2L(String strVar, StringBuilder strbCmdL, StringBuilder strbCmdText)
        {
            try
            {
                // Vars
                bool bOK, bsubStr;
                string strMsg, strTmp, strOrVar, strText, strCmdFunc;
                char chType, chIdx, chMaxSize, chFunc;
                Int64 lMaxSize;
                object vVar;
                StringBuilder strbCmdLTmp = new StringBuilder(10240);
                StringBuilder strbCmdFunc = new StringBuilder();
                System.Type eVarType;
                bool bFilePath;
                bool bFilePathScope;

                strMsg = "Start - \"" + strVar + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                bOK = true;     // is OK
                bsubStr = false;
                vVar = 0;
                lMaxSize = 0;
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;
                strTmp = "";
                strOrVar = "";
                strText = "";
                strbCmdFunc.Remove(0, strbCmdFunc.Length);
                chType = ' ';
                chIdx = ' ';
                chFunc = ' ';
                bFilePath = false;
                bFilePathScope = false;
                Int32 iMaxChars = 100;

                if (strVar == null || strVar.Length <= 0)
                {
                    bOK = false;
                    strOrVar = "Var Mismatch...";
                }
                if (strbCmdL == null)
                {
                    bOK = false;
                    strOrVar = "Null answer target...";
                }
                if (strbCmdText == null)
                {
                    bOK = false;
                    strOrVar = "Null text target...";
                }
                if (bOK)
                {
                    lMaxSize = strVar.Length;
                }

                if (!bOK)
                {
                    strMsg = "Input-Params Mismatch..." + strOrVar;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                }

                if (bOK)
                {
                    strOrVar = strVar.ToLower();
                    chType = strOrVar[0];
                    chIdx = strOrVar[1];
                    bFilePathScope = ((lMaxSize >= 5) && (strOrVar[3] == '0'));
                    bFilePath = ((lMaxSize >= 7) && (strOrVar[5] == '<'));
                    if (bFilePath)
                    {
                        chFunc = (lMaxSize >= 7) ? strOrVar[6] : ' ';
                    }
                    if (chType == 'f')
                    {
                        iMaxChars = 512;
                        strMsg = "Max-Size for File-Field was adjusted to " + iMaxChars.ToString() + ".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                    }

                    if (lMaxSize >= 5)
                    {
                        chMaxSize = strOrVar[4];
                        if ((chMaxSize > '0') && (chMaxSize <= '9'))
                        {
                            iMaxChars = chMaxSize - '0';
                        }
                        else if ((chMaxSize >= 'a') && (chMaxSize <= 'z'))
                        {
                            iMaxChars = chMaxSize - 'a' + 10;
                        }
                        else
                        {
                            bOK = false;
                            strMsg = "Wrong Var-MaxSize char - '" + chMaxSize + "'...";
                            DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                        }
                    }
                }
                if (bOK)
                {
                    vVar = 0;
                    strText = "";

                    switch (chType)
                    {
                        case 'c':
                            {
                                // Var-Type: Cheque
                                switch (chIdx)
                                {
                                    case '1': vVar = VarC_lChequeNo; break;
                                    case '2': vVar = VarC_iBankNo; break;
                                    case '3': vVar = VarC_iBranchNo; break;
                                    case '4': vVar = VarC_iActionCode; break;
                                    case '5': vVar = VarC_lAccountNo; break;
                                    case '6': vVar = VarC_iDispBankNo; break;
                                    case '7': vVar = VarC_strAmount; break;
                                    default:
                                        bOK = false;
                                        strMsg = "Unknown 'C'-Var-Idx ('" + chIdx + "')...";
                                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                                        break;
                                }
                                if (bOK)
                                {
                                    strText = vVar.ToString();
                                }
                                break;
                            }

                        case 'd':
                            {
                                // Var-Type: Datetime
                                switch (chIdx)  // DateTime
                                {
                                    case '1':
                                        vVar = VarD_eDate; strText = ((DateTime)vVar).ToString(m_LangL_strDateFormat);
                                        break;
                                    case '2':   // Int64
                                        vVar = VarD_lDBNo; strText = VarD_lDBNo.ToString();
                                        break;
                                    default:
                                        bOK = false;
                                        strMsg = "Unknown 'D'-Var-Idx ('" + chIdx + "')...";
                                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                                        break;
                                }
                                break;
                            }

                        case 'f':
                            {
                                // Var-Type: File
                                switch (chIdx)      // string
                                {
                                    case '1': vVar = VarF_strFimg1; break;
                                    case '2': vVar = VarF_strFimg2; break;
                                    case '3': vVar = VarF_strRimg1; break;
                                    case '4': vVar = VarF_strRimg2; break;
                                    case '5': vVar = VarF_strMimg; break;
                                    default:
                                        bOK = false;
                                        strMsg = "Unknown 'F'-Var-Idx ('" + chIdx + "')...";
                                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                                        break;
                                }
                                if (bOK)
                                {
                                    strText = (String)vVar;
                                }
                                break;
                            }

                        case 'u':
                            {
                                // Var-Type: User-Defined
                                if (chIdx >= '0' && chIdx <= '4')
                                {
                                    vVar = VarU_lUser[chIdx - '0'];
                                }
                                else if (chIdx >= '5' && chIdx <= '9')
                                {
                                    vVar = VarU_dUser[chIdx - '5'];
                                }
                                else if (chIdx >= 'a' && chIdx <= 'h')
                                {
                                    vVar = VarU_strUser[chIdx - 'a'];
                                }
                                else
                                {
                                    bOK = false;
                                    strMsg = "Unknown 'U'-Var-Idx ('" + chIdx + "')...";
                                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                                }
                                if (bOK)
                                {
                                    strText = vVar.ToString();
                                }
                                break;
                            }

                        default:
                            {
                                // Uknown-Type
                                bOK = false;
                                strMsg = "Unknown Var-Type ('" + chType + "')...";
                                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                                break;
                            }

                    }
                }
                if (bOK)
                {
                    lMaxSize = strText.Length;
                    bsubStr = ((bFilePath) && (lMaxSize < iMaxChars));
                    eVarType = vVar.GetType();

                    if (lMaxSize > iMaxChars)
                    {
                        strTmp = strText.Substring((int)(lMaxSize - iMaxChars), iMaxChars);
                    }
                    else if (lMaxSize == iMaxChars)
                    {
                        strTmp = strText;
                    }
                    else if (eVarType == typeof(Int64))     // Int64
                    {
                        if (bFilePathScope)
                        {
                            strOrVar = new String('0', iMaxChars);
                            strTmp = ((Int64)vVar).ToString(strOrVar);
                        }
                        else
                        {
                            strTmp = strText;
                        }
                    }
                    else if (eVarType == typeof(UInt64))        // UInt64
                    {
                        if (bFilePathScope)
                        {
                            strOrVar = new String('0', iMaxChars);
                            strTmp = ((UInt64)vVar).ToString(strOrVar);
                        }
                        else
                        {
                            strTmp = strText;
                        }
                    }
                    else if (eVarType == typeof(Int16))         // Int16
                    {
                        if (bFilePathScope)
                        {
                            strOrVar = new String('0', iMaxChars);
                            strTmp = ((Int16)vVar).ToString(strOrVar);
                        }
                        else
                        {
                            strTmp = strText;
                        }
                    }
                    else if (eVarType == typeof(UInt16))        // UInt16
                    {
                        if (bFilePathScope)
                        {
                            strOrVar = new String('0', iMaxChars);
                            strTmp = ((UInt16)vVar).ToString(strOrVar);
                        }
                        else
                        {
                            strTmp = strText;
                        }
                    }
                    else if (eVarType == typeof(Int32))         // Int32
                    {
                        if (bFilePathScope)
                        {
                            strOrVar = new String('0', iMaxChars);
                            strTmp = ((Int32)vVar).ToString(strOrVar);
                        }
                        else
                        {
                            strTmp = strText;
                        }
                    }
                    else if (eVarType == typeof(UInt32))        // UInt32
                    {
                        if (bFilePathScope)
                        {
                            strOrVar = new String('0', iMaxChars);
                            strTmp = ((UInt32)vVar).ToString(strOrVar);
                        }
                        else
                        {
                            strTmp = strText;
                        }
                    }
                    else if (eVarType == typeof(double))        // Double
                    {
                        strTmp = strText;
                    }
                    else if (eVarType == typeof(System.DateTime))
                    {            // DateTime
                        strTmp = strText;
                    }
                    else if (eVarType == typeof(System.String))
                    {            // String
                        strTmp = strText;
                    }
                    else
                    {
                        strTmp = strText;
                    }
                }
                if (bOK)
                {
                    if (strTmp != null && strTmp.Length > 0)
                    {
                        strbCmdLTmp.Remove(0, strbCmdLTmp.Length);
                        bOK = bConvertText2L(strTmp, strbCmdLTmp);
                        if (bOK)
                        {
                            strOrVar = strbCmdLTmp.ToString();
                        }
                        else
                        {
                            strMsg = "Failed adding Cond-Action (\"" + strVar.ToLower() + "\")...";
                            DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                        }
                    }
                    else
                    {
                        strOrVar = "";
                        strMsg = "Empty Var - Ignoring...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                    }
                }
                if (bOK & bsubStr)
                {
                    strbCmdLTmp.Remove(0, strbCmdLTmp.Length);
                    strbCmdFunc.Remove(0, strbCmdFunc.Length);
                    strCmdFunc = chFunc.ToString().ToLower();
                    bOK = bConvertH2LCmdSingle(strCmdFunc, strbCmdLTmp, strbCmdFunc);
                    if (bOK)
                    {
                        strOrVar += strbCmdLTmp.ToString();
                    }
                    else
                    {
                        strMsg = "Failed adding Cond-Action (\"" + strCmdFunc + "\")...";
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                    }
                }
                if (bOK)
                {
                    strMsg = "End - OK (" + strVar + "= \"" + strOrVar + "\") [Text=\"" + strText + "\"].";
                    eMsgType = DebugView.MsgTypes.Info;
                    strbCmdText.Remove(0, strbCmdText.Length);
                    strbCmdText.Append(strTmp);
                    strbCmdL.Remove(0, strbCmdL.Length);
                    strbCmdL.Append(strOrVar);
                }
                else
                {
                    strMsg = "End - Error... (" + strVar + ").";
                    eMsgType = (bOK) ? DebugView.MsgTypes.Warning : DebugView.MsgTypes.Error;
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);


                return bOK;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bConvertVar2L", strMsg);
                return false;
            }
        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Private - Get string char of active ExtKey
        static char GetChar_cExtKey()
        {
            try
            {
                // Vars
                char rval;

                String strMsg = "Start - \"" + m_LangL_bExtKey.ToString() + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "GetChar_cExtKey", strMsg);

                rval = (m_LangL_bExtKey) ? 'E' : '-';

                strMsg = "End - OK (" + rval + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "GetChar_cExtKey", strMsg);

                return rval;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "GetChar_cExtKey", strMsg);
                return '-';
            }

        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Private - Get string char of active font
        static char GetChar_cFont(bool bCtrlKey)
        {
            try
            {
                // Vars
                char rval;
                FontTypes eFont;
                String strMsg = "Start - \"" + m_LangL_eActiveFont.ToString() + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "GetChar_cFont", strMsg);

                rval = '4';

                // Default Font
                eFont = FontTypes.VKNSC;
                switch (eFont)
                {
                    case FontTypes.VK: rval = '1'; break;
                    case FontTypes.SC: rval = '2'; break;
                    case FontTypes.VK2SC: rval = '3'; break;
                    case FontTypes.VKNSC: rval = '4'; break;
                    case FontTypes.UNC: rval = (bCtrlKey) ? '4' : '5'; break;
                    case FontTypes.UNCC: rval = (bCtrlKey) ? '4' : 'U'; break;
                    default: break;
                }

                // Current Font
                eFont = m_LangL_eActiveFont;
                switch (eFont)
                {
                    case FontTypes.VK: rval = '1'; break;
                    case FontTypes.SC: rval = '2'; break;
                    case FontTypes.VK2SC: rval = '3'; break;
                    case FontTypes.VKNSC: rval = '4'; break;
                    case FontTypes.UNC: rval = (bCtrlKey) ? '4' : '5'; break;
                    case FontTypes.UNCC: rval = (bCtrlKey) ? '4' : 'U'; break;
                    default: break;
                }

                strMsg = "End - OK (" + rval + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "GetChar_cFont", strMsg);


                return rval;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "GetChar_cFont", strMsg);
                return '4';
            }

        }


        /////////////////////////////////////////////////////////////////////////////////////////
        // Private - Is ScanCode font
        static bool bIsScanCode(char cFont)
        {
            try
            {
                // Vars
                bool bRes;

                String strMsg = "Start - \"" + m_LangL_eActiveFont.ToString() + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bIsScanCode", strMsg);

                bRes = false;

                bRes = (cFont == '2');

                strMsg = "End - OK (" + bRes.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangH", "bIsScanCode", strMsg);


                return bRes;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangH", "bIsScanCode", strMsg);
                return false;
            }
        }

        #endregion private

        #endregion Hand-Cmd2Strokes routines
    }
}
