/*
 * Pulls a print line out of Windows clipboard text, where the line is wrapped between a start
 * delimiter and an end delimiter. Wrp_bGetCBAndDecodeBackPrintLine runs the steps in order: it can
 * first send a keystroke sequence through Kbd_bCaptureScreen, then reads the clipboard with
 * CB_strGetText, can clear the clipboard, and then calls Decode_strBackPrintLine. That call takes
 * the text between the first start delimiter and the next end delimiter and checks it with
 * bIsPrintLineOK. The wrapper then turns literal "\n" and "/n" sequences into newline characters.
 * Each method logs through DebugView and catches its own exceptions, returning false or "" instead
 * of throwing.
 */
namespace PRIRENIX.Utils.CB_FillChqBackPrintLineH
{
    using System;
    using System.Windows.Forms;

    using PRIRENIX.Utils.DebugViewer;

    /// <summary>
    /// Static class with no instance state; the delimiter constants and s_savedClipboardText are
    /// shared by every caller.
    /// </summary>
    public static class sclsCBFillChqBackPrintLineH
    {
        // CB_FillChqBackPrintLine-Specific Defines with Fixed Values:
        private const string c_CB_BackPrintLine_Delimiter_Start = "GS<"; // Delimiter (Start of PrintLine)
        private const string c_CB_BackPrintLine_Delimiter_End = ">GS";   // Delimiter (End of PrintLine)

        // CB_FillChqBackPrintLine-Generic / Needful Variables:
        public static readonly object lockGenAccess = new object();

        /// <summary>
        /// Written in two places: by CB_strGetText with the untrimmed clipboard text, and by the
        /// wrapper just before it clears the clipboard. It holds the last raw clipboard contents
        /// seen.
        /// </summary>
        public static string s_savedClipboardText = string.Empty;

        /// <summary>
        /// Sets no state. It only writes the start and end log entries, and it logs an error if
        /// DebugView throws.
        /// </summary>
        public static void InitClassVars()
        {
            try
            {
                // Init Local Vars:
                string strActn = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(InitClassVars), strActn);

                // Wrap-Up and Exit...
                strActn = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(InitClassVars), strActn);
            }
            catch (Exception e)
            {
                // Log Exceptions Here...
                string strMsg = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(InitClassVars), strMsg);
            }
        } // InitClassVars()

        /// <summary>
        /// Sends a keystroke sequence, which the wrapper logs as "Ctrl-C", so that the clipboard
        /// gets filled before it is read. Returns false on a conversion failure or an exception.
        /// </summary>
        public static bool Kbd_bCaptureScreen()
        {
            try
            {
                // Init Local Vars:
                bool bOK = true;
                var strActn = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Kbd_bCaptureScreen), strActn);

                bOK = true;

                string 
                	strKbdCmdHierarch = "{s=50}{c=10} ^({\"C\"})";
                ZalnoNex.KBDKEYSTROKES 
                	newKbdStrokes = new ZalnoNex.KBDKEYSTROKES(0);

                // Clearing before the keystrokes keeps older clipboard text from being read as
                // fresh data. If the keystrokes copy nothing, the later read gets "" and decoding
                // stops with "Input-String Empty".
                System.Windows.Forms.Clipboard.Clear();

            	// The value this method returns comes from this conversion alone; the keystroke
            	// call below does not change bOK.
            	bOK = ZalnoNex.Parser_LangH.bConvertHCmds2Strokes(strKbdCmdHierarch, ref newKbdStrokes, false);

                if(bOK)
                {
                    // Runs only when the conversion succeeded, so strokes that were not parsed are
                    // never sent.
                    ZalnoNex.ZalnoNex.bPerformKeyStrokes_raw(
                		newKbdStrokes
                	);
                }
                strActn = "End(" + (bOK ? "OK)." : "Error)...");
                DebugView.Write((bOK? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Kbd_bCaptureScreen), strActn);
                return bOK;
            }
            catch (Exception e)
            {
                // Log Exceptions Here...
                string strMsg = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Kbd_bCaptureScreen), strMsg);
                return false;
            }
        } // Kbd_bCaptureScreen()

        /// <summary>
        /// Logs start and end and returns true without touching the clipboard. The catch path
        /// returns false only if logging itself throws.
        /// </summary>
        public static bool Kbd_bCopyToClipboard()
        {
            try
            {
                // Init Local Vars:
                bool bOK = true;
                var strActn = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Kbd_bCopyToClipboard), strActn);

                bOK = true;

                strActn = "End(" + (bOK ? "OK)." : "Error)...");
                DebugView.Write((bOK? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Kbd_bCopyToClipboard), strActn);
                return bOK;
            }
            catch (Exception e)
            {
                // Log Exceptions Here...
                string strMsg = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Kbd_bCopyToClipboard), strMsg);
                return false;
            }
        } // Kbd_bCopyToClipboard()

        /// <summary>
        /// Returns the trimmed clipboard text, or "" when the clipboard is empty, holds only
        /// whitespace, or cannot be read. Example: "  GS&lt;abc&gt;GS\r\n" is saved as-is in
        /// s_savedClipboardText and returned as "GS&lt;abc&gt;GS".
        /// </summary>
        public static string CB_strGetText()
        {
            try
            {
                // Init Local Vars:
                bool bOK = true;
                var strActn = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(CB_strGetText), strActn);

                bOK = true;
                string strClipboard = "";
                // Clipboard access gets its own try so a read failure comes back as "" with a
                // warning. Windows Forms clipboard calls throw ThreadStateException when not run
                // on an STA thread, and that is one such failure.
                try
                {
                    strClipboard = System.Windows.Forms.Clipboard.GetText();
                    // The raw text is saved before trimming, so the shared copy keeps its original
                    // whitespace.
                    s_savedClipboardText = strClipboard;
                    strClipboard = (string.IsNullOrWhiteSpace(strClipboard)) ? "" : strClipboard.Trim();
                }
                catch (Exception e)
                {
                    bOK = false;
                    strClipboard = "";

                    // Log Exceptions Here...
                    strActn = "Failed getting clipboard text..." + e.Message;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(CB_strGetText), strActn);
                }

                // The log entry holds the whole trimmed clipboard text, so large clipboard
                // contents give long log lines.
                strActn = "End(" + (bOK ? ("OK) - \"" + strClipboard + "\".") : "Error)...");
                DebugView.Write((bOK? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(CB_strGetText), strActn);
                return strClipboard;
            }
            catch (Exception e)
            {
                // Log Exceptions Here...
                string strMsg = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(CB_strGetText), strMsg);
                return "";
            }
        } // CB_strGetText()

        /// <summary>
        /// Every input passes, including null and empty, so the format check in
        /// Decode_strBackPrintLine never rejects content. Stricter content rules would go here and
        /// would affect the decode and wrapper results.
        /// </summary>
        public static bool bIsPrintLineOK(string strPrintLine)
        {
            try
            {
                // Init Local Vars:
                bool bOK = true;
                var strActn = "Start(" + (string.IsNullOrEmpty(strPrintLine) ? "Empty" : ("\"" + strPrintLine + "\"")) + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(bIsPrintLineOK), strActn);

                bOK = true;

                strActn = "End(" + (bOK ? "OK)." : "Error)...");
                DebugView.Write((bOK? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(bIsPrintLineOK), strActn);
                return bOK;
            }
            catch (Exception e)
            {
                // Log Exceptions Here...
                string strMsg = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(bIsPrintLineOK), strMsg);
                return false;
            }
        } // bIsPrintLineOK()

        /// <summary>
        /// Runs staged checks, each guarded by bOK and each logged. Returns the content between
        /// delimiters, or "" on any failure. A valid but empty content also returns "", so callers
        /// cannot tell the two apart.
        /// </summary>
        public static string Decode_strBackPrintLine(string strRaw)
        {
            try
            {
                // Init Local Vars:
                bool
                	bOK
                ;
                bool 
                	isDelimiterStartExist = false,          // 1st Delimiter-String
                	isDelimiterEndExist = false             // 2nd Delimiter-String
                ;
                int 
                	intPosIdx_DelimiterStart = -1, 
                	intPosIdx_DelimiterEnd = -1, 
                	intPosIdx_PrintLineStart = -1,
                	intPrintLineLength = 0,
                	lenStrRaw = 0,
                	lenMinPrnLine = 0
                ;
                string
                	strRaw4Check,
                	strPrintLine,
                	strPrintLineRet = "",
                	strErrInfo = ""
                ;

                // Init Logs:
                var strActn = "Start(" + "\"" + strRaw + "\"" + ") - " + "[" + (string.IsNullOrEmpty(strRaw) ? "0" : strRaw.Length.ToString("N0")) + " Chars]" + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strActn);

                // * Init Method-Vars...
                bOK = true;
                isDelimiterStartExist = false;
                isDelimiterEndExist = false;
                intPosIdx_DelimiterStart = -1;
                intPosIdx_DelimiterEnd = -1;
                intPosIdx_PrintLineStart = -1;
                intPrintLineLength = 0;

                // A null or whitespace input becomes "" here, so the string calls below never get
                // null.
                strRaw4Check = (string.IsNullOrWhiteSpace(strRaw)) ? "" : strRaw.Trim();
                strPrintLine = "";
                strPrintLineRet = "";
                strErrInfo = "";

                // Check for Broad Param Set Props...
                strErrInfo = "";
                // Null, empty or whitespace-only input fails at this point. The next two branches
                // test the constants, which are fixed non-empty strings.
                if(string.IsNullOrWhiteSpace(strRaw)) // Incoming Raw String...
                {
                    bOK = false;
                    strErrInfo = "Input-String Empty";
                }
                else if(string.IsNullOrWhiteSpace(c_CB_BackPrintLine_Delimiter_Start))
                {
                    bOK = false;
                    strErrInfo = "DelimiterStart-String Empty";
                }
                else if(string.IsNullOrWhiteSpace(c_CB_BackPrintLine_Delimiter_End))
                {
                    bOK = false;
                    strErrInfo = "DelimiterEnd-String Empty";
                }
                if (!bOK)
                {
                    // Log Exceptions Here...
                    strActn = "Input Param mismatch...(" + strErrInfo + ")...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strActn);
                }

                // Check and Clear Intermediate Chars...
                if(bOK)
                {
                    // Trim -> RetString...
                    char[] chars2Trim = new char[] { ' ', '\r', '\f', '\n', '\t', '\v' };
                    strRaw4Check = strRaw4Check.Trim(chars2Trim);
                    strRaw4Check = strRaw4Check.Trim();

                    // Length is measured after both trims. Example: "GS<>G" has length 5, which is
                    // less than 6, so it is rejected as "Too Small".
                    lenStrRaw = (string.IsNullOrWhiteSpace(strRaw4Check)) ? 0 : (strRaw4Check.Length);
                    lenMinPrnLine = (c_CB_BackPrintLine_Delimiter_Start.Length) + (c_CB_BackPrintLine_Delimiter_End.Length);
                    if(lenStrRaw <= 0)
                    {
                        bOK = false;
                        strErrInfo = "Empty";
                    }
                    else if(lenStrRaw < lenMinPrnLine)
                    {
                        bOK = false;
                        strErrInfo = "Too Small";
                    }

                    strActn = "Clearing Unwanted Chars from Input-String " + (bOK ? "OK - " : "Failure...(" + strErrInfo + ")...");
                    strActn += "[LenTotal=" + (lenStrRaw).ToString("N0") + "] , " + "[LenMin=" + (lenMinPrnLine).ToString("N0") + "]" + ".";
                    DebugView.Write((bOK? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strActn);
                }

                // Check if PrintLine Delimiters exist...
                if(bOK)
                {
                    isDelimiterStartExist = strRaw4Check.Contains(c_CB_BackPrintLine_Delimiter_Start);
                    isDelimiterEndExist = strRaw4Check.Contains(c_CB_BackPrintLine_Delimiter_End);
                    if((!isDelimiterStartExist) || (!isDelimiterEndExist))
                    {
                        bOK = false;
                    }

                    strActn = "PrintLine Delimitters " + (bOK ? "Exist." : "Missing...(D-Start "+(isDelimiterStartExist?"Exist":"Missing")+", D-End "+(isDelimiterEndExist?"Exist":"Missing")+")...");
                    DebugView.Write((bOK? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strActn);
                }

                // Check Positions of Delimiters...
                if(bOK)
                {
                    // Only the first start delimiter counts; any later start delimiter becomes
                    // part of the content.
                    intPosIdx_DelimiterStart = strRaw4Check.IndexOf(c_CB_BackPrintLine_Delimiter_Start, 0);
                    if(intPosIdx_DelimiterStart < 0)
                    {
                        bOK = false;
                    }
                    if(bOK == true)
                    {
                        // Trace for "xGS<abc>GSy": the start delimiter is at 1, content starts at
                        // 1+3=4, the end delimiter is found at 7, so the length is 3 and the
                        // content is "abc".
                        intPosIdx_PrintLineStart = intPosIdx_DelimiterStart + c_CB_BackPrintLine_Delimiter_Start.Length;
                        // The search starts after the start delimiter, so an end delimiter that
                        // comes earlier in the string is skipped. In "GS<>GS", the end delimiter
                        // is found at 3, equal to the content start, giving length 0.
                        intPosIdx_DelimiterEnd = strRaw4Check.IndexOf(c_CB_BackPrintLine_Delimiter_End, intPosIdx_PrintLineStart);
                        if(((intPosIdx_DelimiterEnd < 0)) || (intPosIdx_DelimiterEnd < intPosIdx_PrintLineStart))
                        {
                            bOK = false;
                        }
                    }

                    strActn = "Print-Line Delimiters-Position " + (bOK ? "OK - " : "Failure...");
                    strActn += "(" + "D-PosStart = " + (intPosIdx_DelimiterStart).ToString("N0");
                    strActn += ", " + "C-PosStart = " + (intPosIdx_PrintLineStart).ToString("N0");
                    strActn += ", " + "D-PosEnd = " + (intPosIdx_DelimiterEnd).ToString("N0") + ")" + ".";
                    DebugView.Write((bOK? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strActn);
                }

                // Get Props of Print-Line Content...
                if(bOK)
                {
                    intPrintLineLength = intPosIdx_DelimiterEnd - intPosIdx_PrintLineStart;
                    if(intPrintLineLength < 0)
                    {
                        bOK = false;
                    }

                    strActn = "Print-Line Content-Props " + (bOK ? "OK - " : "Failure...");
                    strActn += "(" + "C-PosStart = " + (intPosIdx_PrintLineStart).ToString("N0");
                    strActn += ", " + "D-PosEnd = " + (intPosIdx_DelimiterEnd).ToString("N0");
                    strActn += ", " + "C-Length = " + (intPrintLineLength).ToString("N0") + ")" + ".";
                    DebugView.Write((bOK? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strActn);
                }

                // Get-Retrieve Print-Line Content...
                if(bOK)
                {
                    // The content is not trimmed, so "GS< a >GS" yields " a " with its inner
                    // spaces kept.
                    strPrintLine = (intPrintLineLength > 0) ? strRaw4Check.Substring(intPosIdx_PrintLineStart, intPrintLineLength) : "";
                    strActn = "Print-Line Content is " + (string.IsNullOrWhiteSpace(strPrintLine) ? "Empty..." : ("\"" + strPrintLine + "\"" + "."));
                    DebugView.Write((string.IsNullOrWhiteSpace(strPrintLine)? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Info), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strActn);
                }

                // Check if Inner Print-Line Content is in Format...
                if(bOK)
                {
                    // The validator's result replaces bOK, so its verdict alone decides whether
                    // the extracted content is returned.
                    bOK = bIsPrintLineOK(strPrintLine);

                    strActn = "Print-Line Content " + (bOK ? "OK." : "Failure...");
                    DebugView.Write((bOK? DebugView.MsgTypes.Info : DebugView.MsgTypes.InfoEx), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strActn);
                }

                // Set into OutParam...
                if(bOK)
                {
                    // strPrintLineRet stays "" unless every stage succeeded, which makes "" the
                    // failure value.
                    strPrintLineRet = strPrintLine;
                }

                // Wrap-Up and Exit...
                strActn = "End(" + (bOK ? ("OK) - \"" + strPrintLineRet + "\"" + ".") : "Error)...");
                DebugView.Write((bOK ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strActn);
                return strPrintLineRet;
            }
            catch(Exception e)
            {
                // Log Exceptions Here...
                var strMsg = "Fatal Error..." + e.Message;
                // Any unexpected exception while decoding gives "", the same value as a failed
                // check.
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Decode_strBackPrintLine), strMsg);
                return "";
            }
        } // Decode_strBackPrintLine()

        /// <summary>
        /// Resets strPrintLine to "" at once and sets it only on full success, so callers get ""
        /// whenever the result is false. The clipboard read has to come before any clear, and
        /// decoding comes after both.
        /// </summary>
        public static bool Wrp_bGetCBAndDecodeBackPrintLine(bool bCopyDataToCB, bool bCBDataClearAtEnd, ref string strPrintLine)
        {
            try
            {
                // Init Local Vars:
                bool bOK = true;
                string strActn = "Start(" + (bCopyDataToCB ? "Copy Data to CB" : "Get CB as is");
                strActn += ", " + "CB-Data " + (bCBDataClearAtEnd ? "Cleared at End" : "Stays");
                strActn += ")" + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Wrp_bGetCBAndDecodeBackPrintLine), strActn);

                bOK = true;
                strPrintLine = "";
                string strPrintLineRet = "";

                // When bCopyDataToCB is false, no keystrokes are sent and whatever the clipboard
                // already holds is decoded.
                if(bCopyDataToCB)
                {
                    bOK = Kbd_bCaptureScreen();
                    strActn = "Copying to Clipboard (\"Ctrl-C\") " + (bOK ? "Done." : "Failure...");
                    DebugView.Write((bOK? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Wrp_bGetCBAndDecodeBackPrintLine), strActn);
                }

                if(bOK)
                {
                    // Reading happens before the optional clear below; swapping the two would
                    // always decode an empty string.
                    string strUnDecodedPrintLine = CB_strGetText();

                    if(bCBDataClearAtEnd)
                    {
                        // Reads the clipboard again without trimming and stores it in the shared
                        // field before clearing it. This call is outside the inner try of
                        // CB_strGetText, so a failure here goes to the outer catch and returns
                        // false.
                        s_savedClipboardText = Clipboard.GetText();
                        Clipboard.Clear();
                    }
                    strActn = "Clipboard-Data " + (bCBDataClearAtEnd ? "Cleared" : "Stays") + ".";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Wrp_bGetCBAndDecodeBackPrintLine), strActn);

                    // Decoding uses the trimmed text from CB_strGetText, not the copy saved in the
                    // shared field.
                    strPrintLineRet = Decode_strBackPrintLine(strUnDecodedPrintLine);
                    // Empty content counts as failure here even though the decoder accepts it;
                    // "GS<>GS" therefore ends with false.
                    if(string.IsNullOrWhiteSpace(strPrintLineRet))
                    {
                        bOK = false;
                    }

                    strActn = "PrintLine-Decode " + (bOK ? ("OK - \"" + strPrintLineRet + "\"" + ".") : "Failure...");
                    DebugView.Write((bOK? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Wrp_bGetCBAndDecodeBackPrintLine), strActn);
                }

                if(bOK)
                {
                    // Literal backslash-n pairs become newlines first, then slash-n pairs.
                    // Example: "a/nb" becomes "a", newline, "b", and a "/n" inside ordinary text
                    // such as a path is converted as well.
                    strPrintLineRet = strPrintLineRet.Replace("\\n", "\n"); // Final Value "\n" from "\\n".
                    strPrintLineRet = strPrintLineRet.Replace("/n", "\n");  // Final Value "\n" from "/n".

                    // Content made only of escape sequences, such as a literal "\n\n", turns into
                    // whitespace-only text after replacement and is rejected here.
                    if(string.IsNullOrWhiteSpace(strPrintLineRet))
                    {
                        bOK = false;
                    }

                    strActn = "PrintLine-Decode (\"\\n\"-Adjust) " + (bOK ? ("OK - \"" + strPrintLineRet + "\"" + ".") : "Failure...");
                    DebugView.Write((bOK? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Wrp_bGetCBAndDecodeBackPrintLine), strActn);
                }

                if(bOK)
                {
                    // The caller's variable is assigned only on success, after both the decode and
                    // the newline conversion.
                    strPrintLine = strPrintLineRet;
                }

                // Wrap-Up and Exit...
                strActn = "End(" + (bOK ? ("OK) - \"" + strPrintLineRet + "\"" + ".") : "Failure)...");
                DebugView.Write((bOK ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Wrp_bGetCBAndDecodeBackPrintLine), strActn);
                return bOK;
            }
            catch (Exception e)
            {
                // Log Exceptions Here...
                string strMsg = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CBFCBPLH", nameof(Wrp_bGetCBAndDecodeBackPrintLine), strMsg);
                return false;
            }
        } // Wrp_bGetCBAndDecodeBackPrintLine()
    }
}
