using System;
using System.Threading;

using ZalnoNex.Utils.DebugViewer;
using XUser32;

namespace ZalnoNex
{
    public static class ZalnoNex
    {
        /////////////////////////////////////////////////////////////////////////////////////////
        // Public - Perform the keystrokes, in order and with their delays, into the window that has the focus.
        // The key events go through SendInput (XUser32: user32's SendInput on the X display).
        public static bool bPerformKeyStrokes_raw(KBDKEYSTROKES sStrokes)
        {
            try
            {
                // Vars
                bool bRes;
                String strMsg;
                int iSent = 0;

                strMsg = "Start - NoOfStrokes=" + ((sStrokes.arStrokes != null) ? sStrokes.arStrokes.Count.ToString() : "null") + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "ZalnoNex", "bPerformKeyStrokes_raw", strMsg);
                bRes = (sStrokes.arStrokes != null);

                if (bRes)
                {
                    foreach (KBDKEYSTROKE sStroke in sStrokes.arStrokes)
                    {
                        if (sStroke.eType != KbdStrokeTypes.Delay)
                        {
                            KEYBDINPUT sInput = new KEYBDINPUT();
                            switch (sStroke.eFont)
                            {
                                case Parser_LangH.FontTypes.VK:
                                    sInput.wVk = (ushort)sStroke.uiCode;
                                    break;
                                case Parser_LangH.FontTypes.SC:
                                    sInput.wScan = (ushort)sStroke.uiCode;
                                    sInput.dwFlags = User32.KEYEVENTF_SCANCODE;
                                    break;
                                case Parser_LangH.FontTypes.VK2SC:
                                    sInput.wScan = (ushort)User32.MapVirtualKey(sStroke.uiCode, User32.MAPVK_VK_TO_VSC);
                                    sInput.dwFlags = User32.KEYEVENTF_SCANCODE;
                                    break;
                                case Parser_LangH.FontTypes.VKNSC:
                                    sInput.wVk = (ushort)sStroke.uiCode;
                                    sInput.wScan = (ushort)User32.MapVirtualKey(sStroke.uiCode, User32.MAPVK_VK_TO_VSC);
                                    break;
                                default:    // UNC, UNCC
                                    sInput.wScan = (ushort)sStroke.uiCode;
                                    sInput.dwFlags = User32.KEYEVENTF_UNICODE;
                                    break;
                            }
                            if (sStroke.bExtKey)
                            {
                                sInput.dwFlags |= User32.KEYEVENTF_EXTENDEDKEY;
                            }

                            KEYBDINPUT sInputUp = sInput;
                            sInputUp.dwFlags |= User32.KEYEVENTF_KEYUP;
                            KEYBDINPUT[] arInputs = (sStroke.eType == KbdStrokeTypes.Press) ? new[] { sInput, sInputUp } :
                                                    (sStroke.eType == KbdStrokeTypes.Down) ? new[] { sInput } : new[] { sInputUp };
                            bRes = (User32.SendInput(arInputs) == arInputs.Length);
                            if (!bRes)
                            {
                                break;
                            }
                            iSent++;
                        }
                        if (sStroke.iDelay_ms > 0)
                        {
                            Thread.Sleep(sStroke.iDelay_ms);
                        }
                    }
                }

                strMsg = (bRes ? "End - OK." : "End - Error.") + " Sent=" + iSent.ToString() + ".";
                DebugView.Write(bRes ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ZalnoNex", "bPerformKeyStrokes_raw", strMsg);
                return bRes;
            }
            catch (Exception exErr)
            {
                String strMsg;
                strMsg = "Fatal Error..." + exErr.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ZalnoNex", "bPerformKeyStrokes_raw", strMsg);
                return false;
            }
        }
    }
}
