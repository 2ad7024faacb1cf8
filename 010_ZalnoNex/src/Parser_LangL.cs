using System;
using System.Globalization;

using ZalnoNex.Utils.DebugViewer;

namespace ZalnoNex
{
    /// <summary>
    /// L-commands (as Parser_LangH writes them, separated by spaces) to keystrokes:
    ///   K{P|D|U}{font}{-|E}:{code}  press / down / up of a key; font 1..4 (VK, SC, VK2SC, VK&amp;SC) with a hex code of
    ///                               up to 2 digits, 5 (UNC) with a hex Unicode of up to 4 digits, U (UNCC) with the char itself
    ///   DM:{ms}  a delay here     DS:{ms}  the start delay     DC:{ms}  the delay after every following key
    /// </summary>
    public static class Parser_LangL
    {
        /////////////////////////////////////////////////////////////////////////////////////////
        // Public - Convert all L-Commands to Keystrokes (appended to sStrokes)
        public static bool bConvertAllCmds2Strokes(string strCmdL, ref KBDKEYSTROKES sStrokes)
        {
            try
            {
                // Vars
                bool bRes, bAdd;
                String strMsg;
                int i, iEnd, iCharDelay;
                KBDKEYSTROKE sStroke;

                strMsg = "Start - \"" + strCmdL + "\"";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangL", "bConvertAllCmds2Strokes", strMsg);
                bRes = (strCmdL != null && sStrokes.arStrokes != null);
                strMsg = "Input-Params Mismatch...";
                iCharDelay = 0;
                i = 0;

                while (bRes && i < strCmdL.Length)
                {
                    if (strCmdL[i] == ' ')
                    {
                        i++;
                        continue;
                    }
                    sStroke = new KBDKEYSTROKE();
                    bAdd = true;
                    bRes = false;
                    strMsg = "Cmd mismatch at " + i.ToString() + " (\"" + strCmdL.Substring(i) + "\").";

                    if (strCmdL[i] == 'K' && i + 5 < strCmdL.Length && strCmdL[i + 4] == ':')
                    {
                        int iType = "PDU".IndexOf(strCmdL[i + 1]);
                        int iFont = "12345U".IndexOf(strCmdL[i + 2]);
                        int iExt = "-E".IndexOf(strCmdL[i + 3]);
                        if (iType >= 0 && iFont >= 0 && iExt >= 0)
                        {
                            sStroke.eType = (KbdStrokeTypes)iType;
                            sStroke.eFont = (Parser_LangH.FontTypes)iFont;
                            sStroke.bExtKey = (iExt == 1);
                            sStroke.iDelay_ms = iCharDelay;
                            if (sStroke.eFont == Parser_LangH.FontTypes.UNCC)
                            {
                                // The char itself, which may be a space
                                sStroke.uiCode = strCmdL[i + 5];
                                iEnd = i + 6;
                                bRes = (iEnd == strCmdL.Length || strCmdL[iEnd] == ' ');
                            }
                            else
                            {
                                iEnd = strCmdL.IndexOf(' ', i + 5);
                                iEnd = (iEnd < 0) ? strCmdL.Length : iEnd;
                                int iMaxDigits = (sStroke.eFont == Parser_LangH.FontTypes.UNC) ? 4 : 2;
                                bRes = (iEnd - (i + 5) <= iMaxDigits) &&
                                       uint.TryParse(strCmdL.Substring(i + 5, iEnd - (i + 5)), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out sStroke.uiCode);
                            }
                            i = iEnd;
                        }
                    }
                    else if (strCmdL[i] == 'D' && i + 3 < strCmdL.Length && strCmdL[i + 2] == ':' && "MSC".IndexOf(strCmdL[i + 1]) >= 0)
                    {
                        int iDelay;
                        iEnd = strCmdL.IndexOf(' ', i + 3);
                        iEnd = (iEnd < 0) ? strCmdL.Length : iEnd;
                        bRes = int.TryParse(strCmdL.Substring(i + 3, iEnd - (i + 3)), NumberStyles.None, CultureInfo.InvariantCulture, out iDelay);
                        if (strCmdL[i + 1] == 'C')
                        {
                            iCharDelay = iDelay;
                            bAdd = false;
                        }
                        else
                        {
                            sStroke.eType = KbdStrokeTypes.Delay;
                            sStroke.iDelay_ms = iDelay;
                        }
                        i = iEnd;
                    }

                    if (bRes && bAdd)
                    {
                        sStrokes.arStrokes.Add(sStroke);
                    }
                }

                if (bRes)
                {
                    strMsg = "End - OK. NoOfStrokes=\"" + sStrokes.arStrokes.Count.ToString() + "\".";
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "Parser_LangL", "bConvertAllCmds2Strokes", strMsg);
                }
                else
                {
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangL", "bConvertAllCmds2Strokes", "End - Error. " + strMsg);
                }
                return bRes;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Parser_LangL", "bConvertAllCmds2Strokes", strMsg);
                return false;
            }
        }
    }
}
