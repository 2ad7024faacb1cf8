/*
 * Turns a slash-command print script into the compact command string for the CM device, and turns
 * money amounts into a digit string and a Hebrew word string for printing. bTranslatePrintStrToCM
 * reads the script one character at a time through a state machine. It keeps the last emitted
 * line's attributes so it outputs only the codes that changed, and it keeps a model of the print
 * head to choose each line's print direction. When the options ask for it, it calls
 * bAdjustHebWords to reorder Hebrew text. The money path runs bConvertStrNums2Nums, then
 * bConvertMoney2StrNum and bConvertMoney2StrHeb, which build words through bConvertNum2StrHeb and
 * bConvertNum2StrHeb999. Every method catches its own exceptions, logs them through DebugView and
 * returns false or an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CM_Interface.Utils;
using CM_Interface.Utils.DebugViewer;

namespace CM_Interface.CMPrint
{
    /// <summary>
    /// All members are static and the class keeps no mutable static state. Each method works only
    /// on its arguments and locals, so the order of calls between methods does not matter.
    /// </summary>
    public static class sclsCMPrint
    {
        #region Print-Options API Defs (others are in CMIfc...)
        /// <summary>
        /// Layout of the print options word: bits 0–2 hold the eject position (mask 7, values 0–3).
        /// For example, front bin plus a forced-forward first line is 1 | 512 = 513, and 513 &amp;
        /// c_PRINT_OPT_EJECT_MASK gives back 1.
        /// </summary>
        public const uint c_PRINT_OPT_EJECT_DEFAULT = 0;
        public const uint c_PRINT_OPT_EJECT_FRONT_BIN = 1;
        public const uint c_PRINT_OPT_EJECT_REAR_BIN = 2;
        public const uint c_PRINT_OPT_EJECT_STAY_INSIDE = 3;
        public const uint c_PRINT_OPT_EJECT_MASK = 7;

        /// <summary>
        /// Each single-bit option has a mask equal to its flag, so (word &amp; MASK) != 0 tests it.
        /// Stamp preparation uses bit 3 (8).
        /// </summary>
        public const uint c_PRINT_OPT_PREP_STAMP = 8;
        public const uint c_PRINT_OPT_PREP_STAMP_MASK = 8;

        /// <summary>
        /// Bit 4 (16) is a disable flag: when set, Hebrew adjustment is off; when clear, it stays
        /// on.
        /// </summary>
        public const uint c_PRINT_OPT_HEB_ADJUST_DISABLE = 16;
        public const uint c_PRINT_OPT_HEB_ADJUST_MASK = 16;

        /// <summary>
        /// Bit 5 (32) is the diagonal-print flag.
        /// </summary>
        public const uint c_PRINT_OPT_DIAGONAL_ENABLE = 32;
        public const uint c_PRINT_OPT_DIAGONAL_MASK = 32;

        /// <summary>
        /// The payee-only cheque-fill flag uses the same bit 5 (32) as the diagonal flag. A set bit
        /// therefore reads as either option, and only the context the word is used in tells them
        /// apart.
        /// </summary>
        public const uint c_FILLCHQ_OPT_PAYEE_ONLY_ENABLE = 32;
        public const uint c_FILLCHQ_OPT_PAYEE_ONLY_MASK = 32;

        /// <summary>
        /// Bit 6 (64) turns CM access off. Bit 7 (128), below, asks for an immediate return.
        /// </summary>
        public const uint c_PRINT_OPT_CM_ACCESS_DISABLE = 64;
        public const uint c_PRINT_OPT_CM_ACCESS_MASK = 64;

        public const uint c_PRINT_OPT_RETURN_IMMEDIATELY = 128;
        public const uint c_PRINT_OPT_RETURN_IMMEDIATELY_MASK = 128;

        /// <summary>
        /// Bit 8 (256) is a second stamp-preparation flag, separate from bit 3.
        /// </summary>
        public const uint c_PRINT_OPT_PREP_STAMP2 = 256;
        public const uint c_PRINT_OPT_PREP_STAMP2_MASK = 256;

        /// <summary>
        /// Bits 9–10 (mask 1536) choose the direction of the first print line: 0 leaves it to the
        /// document position, 512 forces forward and 1024 forces backward. bTranslatePrintStrToCM
        /// makes the same three-way choice from sOptions.e1stPrintLineDir.
        /// </summary>
        public const uint c_PRINT_OPT_1ST_LINE_DIR_BY_DOC_POS = 0;
        public const uint c_PRINT_OPT_1ST_LINE_DIR_FORCE_FWD = 512;
        public const uint c_PRINT_OPT_1ST_LINE_DIR_FORCE_BKWD = 1024;
        public const uint c_PRINT_OPT_1ST_LINE_DIR_MASK = 1024 + 512;

        /// <summary>
        /// Bits 11–12 (mask 6144) form a two-bit print-side field: 0 is front only, 2048 rear only,
        /// and 4096 and 6144 are the two front-and-rear variants. Compare the masked value with
        /// these constants rather than testing single bits, because 6144 contains both 2048 and
        /// 4096.
        /// </summary>
        public const uint c_PRINT_OPT_SIDE_F = 0;
        public const uint c_PRINT_OPT_SIDE_R = 2048;
        public const uint c_PRINT_OPT_SIDE_FR_F = 4096;
        public const uint c_PRINT_OPT_SIDE_FR_R = 6144;
        public const uint c_PRINT_OPT_SIDE_MASK = 6144;

        /// <summary>
        /// Bits 13–14 (mask 24576) hold the diagonal slope as another two-bit field with values 0,
        /// 8192, 16384 and 24576. As with the side field, 24576 overlaps both other non-zero
        /// values, so compare the masked value instead of testing bits.
        /// </summary>
        public const uint c_PRINT_OPT_DIAGONAL_SLOPE_DEF = 0;
        public const uint c_PRINT_OPT_DIAGONAL_SLOPE_MAX = 8192;
        public const uint c_PRINT_OPT_DIAGONAL_SLOPE_MID = 16384;
        public const uint c_PRINT_OPT_DIAGONAL_SLOPE_MIN = 24576;
        public const uint c_PRINT_OPT_DIAGONAL_SLOPE_MASK = 24576;

        /// <summary>
        /// Bit 15 (32768) is the numbers-without-delimiter flag. It is the highest bit this layout
        /// uses, so every option fits in the low 16 bits.
        /// </summary>
        public const uint c_PRINT_OPT_NUMS_WITHOUT_DLMTR_EN = 32768;
        public const uint c_PRINT_OPT_NUMS_WITHOUT_DLMTR_MASK = 32768;
        #endregion

        #region Definitions and vars
        /// <summary>
        /// Public lock object for callers that need to serialise their use of this class; none of
        /// the methods here take it themselves.
        /// </summary>
        public readonly static object m_lockGenAccess = new object();

        /// <summary>
        /// Size limit shared by the line buffers. Text collected inside &lt;...&gt; stops growing
        /// at this many characters, bAdjustHebWords rejects input of this length or more, and the
        /// Hebrew money text is built with this as its length argument.
        /// </summary>
        public const int c_PrintLine_iMaxLength = 1024;
        /// <summary>
        /// Ceiling for the Y position after /Y scaling. Because Y is the three-digit value times 7,
        /// any value of 25 or more (25 × 7 = 175) lands on this limit.
        /// </summary>
        private const int c_PrintLine_iHeadMaxRawPosY = 175;
        /// <summary>
        /// Largest slope angle that /S accepts; larger values are clamped to it before being mapped
        /// to the 1–9 slope index.
        /// </summary>
        private const int c_PrintLine_iSlopeAngleMax = 35;

        /// <summary>
        /// Per-character widths for fonts 1–4, in the same units as X positions. A line's extent is
        /// its character count times its font's width; for example, 5 characters of font 3 span 5 ×
        /// 14 = 70.
        /// </summary>
        private const byte c_FONT1_WIDHT = 10;
        private const byte c_FONT2_WIDHT = 10;
        private const byte c_FONT3_WIDHT = 14;
        private const byte c_FONT4_WIDHT = 12;

        /// <summary>
        /// Attributes of one printed line as built from the script: text, start X and Y, slope
        /// index, bold, font digit, alignment, and whether the line goes under the previous one.
        /// The translator keeps two of these, the line being parsed and the last emitted one, and
        /// compares them to decide which attribute codes to output.
        /// </summary>
        internal struct PRINT_LINE_DESC
        {
            internal StringBuilder strbLine;
            internal int iStrLength;
            internal int iXpos;
            internal int iYpos;
            internal int iSlopeAngle;
            internal bool bBold;
            internal char cFont; //ASCII({'0'-'9'});
            internal char cAllign; //{'R','C','L'};
            internal bool bPrintDirF;
            internal bool bPrintUnderPreLine;

            /// <summary>
            /// Allocates the line buffer and sets the defaults: font '1', alignment 'R', forward
            /// direction. The translator overrides several of these on its current-line copy, but
            /// the last-line copy keeps font '1'. That is why the first emitted line carries a font
            /// code unless the script itself selects font 1.
            /// </summary>
            public PRINT_LINE_DESC(int iSize)
            {
                this.strbLine = new StringBuilder(c_PrintLine_iMaxLength);
                this.iStrLength = 0;
                this.iXpos = 0;
                this.iYpos = 0;
                this.iSlopeAngle = 0;
                this.bBold = false;
                this.cFont = (char)('1');
                this.cAllign = (char)('R');
                this.bPrintDirF = true;
                this.bPrintUnderPreLine = true;
            }
        }

        /// <summary>
        /// Model of the print head across lines. iXposR and iXposL are the low and high X ends of
        /// the current line, and iXposPrePrint and iXposPostPrint are where the head sits before
        /// and after printing it. iXposCMcur is the start X actually sent to the device and
        /// iXposCMpre the one before it. iYpos is the head row, and bInitXY marks that no line has
        /// been emitted yet.
        /// </summary>
        internal struct PRINT_HEAD_DESC
        {
            internal int iXposPrePrint;
            internal int iXposPostPrint;
            internal int iXposR;
            internal int iXposL;
            internal int iXposOffst;
            internal int iXposCMpre;
            internal int iXposCMcur;
            internal int iYpos;
            internal bool bPrintDirF;
            internal bool bInitXY;

            public PRINT_HEAD_DESC(int iSize)
            {
                this.iXposPrePrint = 0;
                this.iXposPostPrint = 0;
                this.iXposR = 0;
                this.iXposL = 0;
                this.iXposOffst = 0;
                this.iXposCMpre = 0;
                this.iXposCMcur = 0;
                this.iYpos = 0;
                this.bPrintDirF = true;
                this.bInitXY = true;
            }
        }

        /// <summary>
        /// States of the script parser in bTranslatePrintStrToCM. Idle waits for '/' or '&lt;',
        /// Ctrl reads the command letter, Ctrl_X, Ctrl_Y and Ctrl_S collect up to three digits, and
        /// Ctrl_F, Ctrl_A and Ctrl_D read one argument character. Ctrl_Text collects text up to
        /// '&gt;', and Ctrl_Text_Re marks a /P repeat of the previous line.
        /// </summary>
        private enum States_PrintTrans : byte
        {
            Idle = 0,
                Ctrl,
                Ctrl_X,
                Ctrl_Y,
                Ctrl_F,
                Ctrl_B,
                Ctrl_b,
                Ctrl_A,
                Ctrl_S,
                Ctrl_D,
                Ctrl_n,
                Ctrl_Smaller,
                Ctrl_Bigger,
                Ctrl_Text,
                Ctrl_Text_Re,
        }
        #endregion

        #region CMIfcPrint Translation aux-code functions
        /// <summary>
        /// Only writes start and end trace messages; the class holds no state that needs setting
        /// up.
        /// </summary>
        private static void Init()
        {
            try
            {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "Init", strMsg);


                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "CMPrint", "Init", strMsg);
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CMPrint", "Init", strMsg);
            }
        }

        #region Hebrew Utilities

        /// <summary>
        /// Returns strOrg with its characters in reverse order; for example, "abc" gives "cba".
        /// Null or empty input returns an empty string and logs a warning, and any exception also
        /// yields an empty string. bAdjustHebWords uses it on single words and, in front mode, on
        /// the whole assembled line.
        /// </summary>
        private static string strStringRevert(string strOrg)
        {
            try
            {
                int iSrcLen, iCI;
                bool bOK;
                string strMsg;
                string strRet;

                StringBuilder strbSrc = new StringBuilder(c_PrintLine_iMaxLength);

                strMsg = "Start(\"" + strOrg + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "strStringRevert", strMsg);

                bOK = true;
                iCI = 0;
                strRet = "";

                // Null is treated as empty so that the single length check below covers both
                // cases.
                if (strOrg == null)
                {
                    strOrg = "";
                }
                iSrcLen = strOrg.Length;

                strbSrc.Remove(0, strbSrc.Length);

                if (iSrcLen <= 0)
                {
                    bOK = false;
                    strMsg = "Input Params Mismatch (Empty String)...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "strStringRevert", strMsg);
                }

                if (bOK)
                {
                    // Walks from the last index down to 0 and appends each char, which builds the
                    // reversed string in one pass.
                    for (iCI = iSrcLen - 1; iCI >= 0; iCI--)
                    {
                        strbSrc.Append(strOrg[iCI]);
                    }

                    strRet = strbSrc.ToString();
                }

                strMsg = "End(" + strRet + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "CMPrint", "strStringRevert", strMsg);

                return strRet;
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CMPrint", "strStringRevert", strMsg);
                return "";
            }
        }

        /// <summary>
        /// Returns true as soon as str contains any character in the Unicode Hebrew block
        /// U+0590–U+05FF, which covers letters, points and punctuation. Null returns false with a
        /// warning, and an empty string returns false without one. bAdjustHebWords calls it on the
        /// whole line first and then on each word.
        /// </summary>
        private static bool bHebCharsInStr(string str)
        {
            try
            {
                int iLastPos;
                bool bOK, bRet;
                string strMsg;

                strMsg = "Start(\"" + str + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bHebCharsInStr", strMsg);

                bOK = true;
                iLastPos = 0;
                bRet = false;

                if (str == null)
                {
                    bOK = false;
                    strMsg = "Input Params Mismatch (NULL String)...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bHebCharsInStr", strMsg);
                }

                if (bOK)
                {
                    string strSrc = str;

                    foreach(char ch in strSrc)
                    {
                        // iLastPos keeps the code of the last char examined, so the end-of-call
                        // trace can report which character matched.
                        iLastPos = (int)ch;
                        if ((iLastPos >= 0x590) && (iLastPos <= 0x5FF))
                        {
                            bRet = true;
                            break; //foreach; just to see what is going on while Debugging.
                        }
                    }
                }

                strMsg = "End(" + bRet.ToString() + ").";
                if (bRet)
                {
                    strMsg += " [Pos = " + iLastPos.ToString() + "].";
                }
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "CMPrint", "bHebCharsInStr", strMsg);

                return bRet;
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CMPrint", "bHebCharsInStr", strMsg);
                return false;
            }
        }
        #endregion
        #endregion

        #region CMIfc - Init class
        /// <summary>
        /// Public entry point for class setup. It only calls Init, so it has no effect beyond trace
        /// output and can be called any number of times.
        /// </summary>
        public static void InitClassVars()
        {
            try
            {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "InitClassVars", strMsg);

                Init();

                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "CMPrint", "InitClassVars", strMsg);
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CMPrint", "InitClassVars", strMsg);
            }
        }
        #endregion

        #region CMIfc - Print API

        /*
         * Options for DocLoc[0&1].
            * DocLoc[2] == '0'
                * DocLoc[0] == '0', DocLoc[1] == '0'
                    * FF to FR, Top/Bottom To Top-Magnetic. 
                    * F 1st line is ok.
                * DocLoc[0] == '0', DocLoc[1] == '1'
                    * FF to FR, Bottom/Top To Top-Magnetic.
                    * F 1st line is destroyed (need compensation).
                * DocLoc[0] == '1', DocLoc[1] == '0'
                    * FF to FR, Top/Bottom To Top-Non-Magnetic.
                    * F 1st line is ok.
                * DocLoc[0] == '1', DocLoc[1] == '1'
                    * FF to FF, Bottom/Top To Bottom-Non-Magnetic.
                    * F 1st line is destroyed (need compensation).
            * DocLoc[2] == '1'
                * DocLoc[0] == '0', DocLoc[1] == '0'
                    * FR to FF, Top/Bottom To Top-Magnetic.
                    * R 1st line is destroyed (need compensation).
                * DocLoc[0] == '0', DocLoc[1] == '1'
                    * FR to FF, Bottom/Top To Top-Magnetic.
                    * R 1st line is always ok.
                * DocLoc[0] == '1', DocLoc[1] == '0'
                    * FR to FF, Top/Bottom To Top-Non-Magnetic.
                    * R 1st line is destroyed (need compensation).
                * DocLoc[0] == '1', DocLoc[1] == '1'
                    * FF to FF, Bottom/Top To Bottom-Non-Magnetic.
                    * R 1st line is always ok.

            * First line direction is taken from DocLoc[3] ('0' = Forward).
        */
        public static bool bTranslatePrintStrToCM(CMIfc.CM_CmdOptions_Print sOptions, string strUser, StringBuilder strbCM, int iCMStrMaxLength, string strDocLoc)
        {
            // Appends to strbCM the device command string for the script in strUser and returns
            // true on success. Script commands are: /Xnnn and /Ynnn set the next line's position,
            // /Snn its slope, /F1–/F4 the font, /B and /b turn bold on and off, and /AR, /AC or
            // /AL set the alignment. /DD or /DH choose diagonal or straight output, /n puts the
            // next line under the previous one, /P repeats the previous line, and <text> is a line
            // of text in which '/' escapes the next character.
            try
            {
                //Misc Vars.
                int iCM = 0, iCMcount = 0;
                // i is the read index into strUser. iCM accumulates the digits of a numeric
                // argument while iTempPointSize counts them, so at most three digits are read per
                // argument.
                int i, iCI, iCurCmStrPos, iXposPrint, iYposPrint, iTempPointSize, iTempPositionAdjustP;
                // bPassedMidPoint is set when a line is complete (closing '>' or /P) and triggers
                // the emission block after the state switch. b3HebCrIn remembers that the previous
                // text character was the '/' escape. bOutAddOnDiagonal holds the /D mode for all
                // later lines.
                bool bOK, bEndTrans, bPassedMidPoint, bFirstLineFwd, b3HebCrIn, bOutAddOnDiagonal;
                char ch;
                byte byCM_CH;
                string strMsg, strTemp;
                // Scratch buffer that receives the Hebrew-adjusted text before it replaces the
                // current line.
                StringBuilder strbTemp = new StringBuilder(c_PrintLine_iMaxLength);

                //Paint vars.
                States_PrintTrans eState;
                // sPrintLast holds the attributes of the last emitted line and sPrintCur those of
                // the line being parsed. After each emission the current line is copied into the
                // last one, so Y, slope, font and bold codes are output only when they differ from
                // the previous line.
                PRINT_LINE_DESC sPrintLast = new PRINT_LINE_DESC(0);
                PRINT_LINE_DESC sPrintCur = new PRINT_LINE_DESC(0);
                // Head model shared by all lines of one call; the PostPrint position one line
                // leaves behind decides the direction of the next.
                PRINT_HEAD_DESC sHeadPos = new PRINT_HEAD_DESC(0);

                //Initialize.
                bOK = true; bOutAddOnDiagonal = false; iCMcount = 0;
                strMsg = "Start (\"" + strUser + "\" , DocLoc=\"" + strDocLoc + "\" , MaxLen=" + iCMStrMaxLength.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                strMsg = "Options(Print): ";
                strMsg += sOptions.bCMAccessBypass ? "[CM-Bypass], " : "[CM-Access], ";
                strMsg += sOptions.bCMAnswerImmediatly ? "[CM-Answer-Imd], " : "[CM-Answer-After], ";
                strMsg += sOptions.bSetStampTemplate ? "[PrepStamp], " : "[PrintRegular], ";
                strMsg += sOptions.bHebAdjust ? "[Heb-Adjust], " : "[No Heb-Adjust], ";
                strMsg += sOptions.bDiagonal ? "[Diagonal], " : "[Straight], ";
                strMsg += sOptions.bPayeeOnly ? "[PayeeOnly], " : "[Everybody], ";
                strMsg += sOptions.bNumsWithDelimiter ? "[NumsDelimtr], " : "[NumsNatural], ";
                strMsg += "[PrintDir=" + sOptions.e1stPrintLineDir.ToString() + "], ";
                strMsg += "[PrintSide=" + sOptions.ePrintSide.ToString() + "], ";
                strMsg += "[DiagSlope=" + sOptions.eDiagonalPrintSlope.ToString() + "], ";
                strMsg += "[EjectPos=" + sOptions.eEjectPos.ToString() + "].";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, "CMPrint", "bTranslatePrintStrToCM", strMsg);

                //Check Input Params.
                if ((strUser == null) || (strbCM == null))
                {
                    bOK = false;
                }
                // The output limit must allow at least 10 characters; a smaller limit fails the
                // call before anything is appended.
                if (iCMStrMaxLength < 10) //Min Limitation.
                {
                    bOK = false;
                }
                if (bOK)
                {
                    // An empty script fails here, which also guarantees the main loop reads at
                    // least one character.
                    iCMcount = strUser.Length;
                    if (iCMcount < 1)
                    {
                        bOK = false;
                    }
                }
                // The document-location string is validated only when the first-line direction is
                // not forced, because only that case reads strDocLoc[3]. After trimming it must be
                // exactly six '0' or '1' characters. Anything else, including null, is replaced by
                // "000000", which selects a forward first line.
                if (bOK && ((sOptions.e1stPrintLineDir != CMIfc.CMDoc_1stPrintLineDirTypes.ForceFWD) && (sOptions.e1stPrintLineDir != CMIfc.CMDoc_1stPrintLineDirTypes.ForceBKWD)))
                {
                    bool boolTemp;
                    boolTemp = true;

                    if (String.IsNullOrWhiteSpace(strDocLoc))
                    {
                        boolTemp = false;
                    }
                    if (boolTemp)
                    {
                        strDocLoc = strDocLoc.Trim();
                        if (strDocLoc.Length != 6)
                        {
                            boolTemp = false;
                        }
                        if (boolTemp)
                        {
                            foreach(char chr in strDocLoc)
                            {
                                if ((chr != '0') && (chr != '1'))
                                {
                                    boolTemp = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (!boolTemp)
                    {
                        strDocLoc = "000000";
                        strMsg = "Doc-Location String Adjusted...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                    }
                }
                if (!bOK)
                {
                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                }

                //Start Main-Loop of Translate of Input-Data -> Output-Data.
                if (bOK)
                {
                    // Resets the parse state and the attribute defaults before the loop: the
                    // current line starts in font 3, alignment R, slope index 4, not bold. The
                    // last line's slope is also set to 4, so no slope code is emitted until /S
                    // changes it. Its font stays '1', so the first line does emit its font.
                    bEndTrans = true;
                    b3HebCrIn = false;
                    bPassedMidPoint = false;

                    eState = States_PrintTrans.Idle;
                    i = 0;
                    iCurCmStrPos = 0;
                    iTempPointSize = 0;
                    iXposPrint = 0;
                    iYposPrint = 0;
                    sPrintCur.bBold = false;
                    sPrintCur.bPrintUnderPreLine = false;
                    sPrintCur.cAllign = (char)'R';
                    sPrintCur.cFont = (char)'3';
                    sPrintCur.iSlopeAngle = 4;
                    sPrintLast.iSlopeAngle = 4;
                    // With bInitXY true, the first completed line uses uppercase X and Y codes and
                    // takes its direction from the options or the document location rather than
                    // from the head position.
                    sHeadPos.bInitXY = true;
                    sHeadPos.bPrintDirF = true;
                    sHeadPos.iXposPrePrint = 0;
                    sHeadPos.iXposPostPrint = 0;
                    sHeadPos.iXposR = 0;
                    sHeadPos.iXposL = 0;
                    sHeadPos.iXposOffst = 0;
                    sHeadPos.iXposCMcur = 0;
                    sHeadPos.iXposCMpre = 0;
                    sHeadPos.iYpos = 0;

                    // Each pass consumes one character and may complete a line. Worked example
                    // with a forced forward first line and no Hebrew adjustment: "/X020/Y010<AB>"
                    // sets X = 20 × 5 = 100 and Y = 10 × 7 = 70, and AB in font 3 spans 2 × 14 =
                    // 28. The emission appends "X100", then "Y070" (Y differs from the initial 0),
                    // then "S3" (the font differs from '1'), then "<AB>", "F" and a space, giving
                    // "X100Y070S3<AB>F ".
                    while (bEndTrans)
                    {
                        // The post-increment leaves i one past ch. States that must hand ch back
                        // do --i, so the next pass reads the same character again.
                        ch = strUser[i++];
                        switch (eState)
                        {
                            case States_PrintTrans.Idle:
                                // In Idle only '/' and '<' matter; any other character, such as a
                                // space between commands, is skipped.
                                if (ch == '/')
                                {
                                    eState = States_PrintTrans.Ctrl;
                                }
                                else if (ch == (char)'<')
                                {
                                    // An opening '<' starts a new text line. The buffer and the
                                    // escape flag are cleared so that no text from an earlier line
                                    // leaks in.
                                    eState = States_PrintTrans.Ctrl_Text;
                                    b3HebCrIn = false;
                                    sPrintCur.iStrLength = 0;
                                    sPrintCur.strbLine.Remove(0, sPrintCur.strbLine.Length);
                                }
                                break;
                            // Command letters are case-sensitive except X and Y. An unknown letter
                            // just returns to Idle without failing the call.
                            case States_PrintTrans.Ctrl:
                                switch (ch)
                                {
                                    case 'X':
                                    case 'x':
                                        eState = States_PrintTrans.Ctrl_X;
                                        iTempPointSize = 0;
                                        iCM = 0;
                                        break;
                                    case 'Y':
                                    case 'y':
                                        eState = States_PrintTrans.Ctrl_Y;
                                        iTempPointSize = 0;
                                        iCM = 0;
                                        break;
                                    case 'S':
                                        eState = States_PrintTrans.Ctrl_S;
                                        iTempPointSize = 0;
                                        iCM = 0;
                                        break;
                                    case 'F':
                                        eState = States_PrintTrans.Ctrl_F;
                                        break;
                                    // Bold is only recorded here. A D or d code is emitted with
                                    // the next line whose bold state differs from the last emitted
                                    // one.
                                    case 'b':
                                        eState = States_PrintTrans.Idle;
                                        sPrintCur.bBold = false;
                                        break;
                                    case 'B':
                                        eState = States_PrintTrans.Idle;
                                        sPrintCur.bBold = true;
                                        break;
                                    case 'A':
                                        eState = States_PrintTrans.Ctrl_A;
                                        break;
                                    case 'D':
                                        eState = States_PrintTrans.Ctrl_D;
                                        break;
                                    // /P replays the last emitted line: its text is copied into
                                    // the current line, and bPassedMidPoint triggers emission in
                                    // this same pass. Because the state is Ctrl_Text_Re, the
                                    // emission skips Hebrew adjustment and the <text> block, so
                                    // only position, attribute and direction codes are output,
                                    // using the current X, Y and attributes. The --i makes the
                                    // next pass re-read 'P' in Idle, where it is ignored.
                                    case 'P':
                                        eState = States_PrintTrans.Ctrl_Text_Re;
                                        --i;
                                        bPassedMidPoint = true;
                                        sPrintCur.strbLine.Remove(0, sPrintCur.strbLine.Length);
                                        sPrintCur.strbLine.Append(sPrintLast.strbLine.ToString());
                                        sPrintCur.iStrLength = sPrintLast.iStrLength;
                                        break;
                                    // /n affects only the next emitted line; the flag is cleared
                                    // again after every emission.
                                    case 'n':
                                        eState = States_PrintTrans.Idle;
                                        sPrintCur.bPrintUnderPreLine = true;
                                        break;
                                    default:
                                        eState = States_PrintTrans.Idle;
                                        break;
                                }
                                break;
                            case States_PrintTrans.Ctrl_X:
                                // Digits accumulate in base 10 until three have been read. A
                                // non-digit ends the number early and is handed back with --i, so
                                // "/X5<" gives 5 and the '<' still opens text. With no digits at
                                // all the value is 0.
                                if ((ch >= '0') && (ch <= '9'))
                                {
                                    iCM = iCM * 10 + (ch - '0');
                                    if (++iTempPointSize >= 3)
                                    {
                                        eState = States_PrintTrans.Idle;
                                    }
                                }
                                else
                                {
                                    --i;
                                    eState = States_PrintTrans.Idle;
                                }
                                if (eState == States_PrintTrans.Idle)
                                {
                                    // X uses 5 positions per script step: /X020 gives 100. The
                                    // largest three-digit value, 999, gives 4995, which the
                                    // emission later clips to 999.
                                    sPrintCur.iXpos = iCM * 5;
                                    strMsg = "[Translate Loop/Ctrl_X]: CurLine.iXPos = " + sPrintCur.iXpos.ToString();
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                                }
                                break;
                            case States_PrintTrans.Ctrl_Y:
                                if ((ch >= '0') && (ch <= '9'))
                                {
                                    iCM = iCM * 10 + (ch - '0');
                                    if (++iTempPointSize >= 3)
                                    {
                                        eState = States_PrintTrans.Idle;
                                    }
                                }
                                else
                                {
                                    --i;
                                    eState = States_PrintTrans.Idle;
                                }
                                if (eState == States_PrintTrans.Idle)
                                {
                                    // Y uses 7 positions per step: /Y010 gives 70, while /Y030
                                    // gives 210 and is clamped to 175.
                                    sPrintCur.iYpos = iCM * 7;
                                    if (sPrintCur.iYpos > c_PrintLine_iHeadMaxRawPosY)
                                    {
                                        sPrintCur.iYpos = c_PrintLine_iHeadMaxRawPosY;
                                    }
                                    strMsg = "[Translate Loop/Ctrl_Y]: CurLine.iYPos = " + sPrintCur.iYpos.ToString();
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                                }
                                break;
                            case States_PrintTrans.Ctrl_S:
                                if ((ch >= '0') && (ch <= '9'))
                                {
                                    iCM = iCM * 10 + (ch - '0');
                                    if (++iTempPointSize >= 3)
                                    {
                                        eState = States_PrintTrans.Idle;
                                    }
                                }
                                else
                                {
                                    --i;
                                    eState = States_PrintTrans.Idle;
                                }
                                if (eState == States_PrintTrans.Idle)
                                {
                                    if (iCM > c_PrintLine_iSlopeAngleMax)
                                        iCM = c_PrintLine_iSlopeAngleMax;

                                    // Angle (10..35) -> Slope index (1..9).
                                    if (iCM > 0)
                                    {
                                        // Angles from 1 to 9 are raised to 10, so any non-zero
                                        // angle yields at least index 1. An angle of 0 stays 0,
                                        // which turns off the slope-based Y lowering in diagonal
                                        // output.
                                        if (iCM < 10)
                                            iCM = 10;

                                        // Integer division buckets the angle in steps of 3
                                        // degrees: 10–12 give 1, 22 gives (12 / 3) + 1 = 5, and 35
                                        // gives (25 / 3) + 1 = 9.
                                        iCM = ((iCM - 10) / 3) + 1; //Errors Of Int type rounding...
                                    }

                                    sPrintCur.iSlopeAngle = iCM;
                                    strMsg = "[Translate Loop/Ctrl_S]: CurLine.iSlopeAngle = " + sPrintCur.iSlopeAngle.ToString();
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                                }
                                break;
                            case States_PrintTrans.Ctrl_F:
                                // Only fonts 1 to 4 are valid. Any other character fails the whole
                                // translation, and the loop stops after this pass.
                                if (((ch == '1') || (ch == '2') || (ch == '3') || (ch == '4')))
                                {
                                    sPrintCur.cFont = ch;
                                    strMsg = "[Translate Loop/Ctrl_F]: CurLine.cFont = \"" + sPrintCur.cFont.ToString() + "\".";
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                                }
                                else
                                {
                                    bOK = false;
                                    strMsg = "[Translate Loop/Ctrl_F]: Failure...Bad Font - \"" + ch.ToString() + "\".";
                                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                                }
                                eState = States_PrintTrans.Idle;
                                break;
                            case States_PrintTrans.Ctrl_A:
                                // Alignment letters are accepted in either case. Only 'L' changes
                                // how a /n line is placed; 'R' and 'C' both keep the previous
                                // start X.
                                if ((ch == 'r') || (ch == 'R'))
                                    sPrintCur.cAllign = (char)'R';
                                else if ((ch == 'c') || (ch == 'C'))
                                    sPrintCur.cAllign = (char)'C';
                                else if ((ch == 'l') || (ch == 'L'))
                                    sPrintCur.cAllign = (char)'L';
                                else
                                {
                                    bOK = false;
                                }
                                if (bOK)
                                {
                                    strMsg = "[Translate Loop/Ctrl_A]: CurLine.cAllign = \"" + sPrintCur.cAllign.ToString() + "\".";
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                                }
                                else
                                {
                                    strMsg = "[Translate Loop/Ctrl_A]: Failure...Bad Allignment - \"" + ch.ToString() + "\".";
                                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                                }
                                eState = States_PrintTrans.Idle;
                                break;
                            case States_PrintTrans.Ctrl_D:
                                // Unlike alignment, these letters are case-sensitive: only 'H' and
                                // 'D' are accepted, and anything else fails the call.
                                if (ch == 'H')
                                    bOutAddOnDiagonal = false;
                                else if (ch == 'D')
                                    bOutAddOnDiagonal = true;
                                else
                                {
                                    bOK = false;
                                }
                                if (bOK)
                                {
                                    strMsg = "[Translate Loop/Ctrl_D]: bDiagonal = \"" + bOutAddOnDiagonal.ToString() + "\".";
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                                }
                                else
                                {
                                    strMsg = "[Translate Loop/Ctrl_D]: Failure...Bad Diagonal Mode - \"" + ch.ToString() + "\".";
                                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                                }
                                eState = States_PrintTrans.Idle;
                                break;
                            // Inside text, an unescaped '/' sets the escape flag and an unescaped
                            // '>' ends the line. Every other character is stored, including an
                            // escaped '/' or '>', so "<a/>b>" stores "a>b".
                            case States_PrintTrans.Ctrl_Text:
                                if (!b3HebCrIn && (ch == '/'))
                                {
                                    b3HebCrIn = true;
                                }
                                else if (!b3HebCrIn && (ch == '>'))
                                {
                                    bPassedMidPoint = true;
                                }
                                else
                                {
                                    // Characters beyond c_PrintLine_iMaxLength are dropped
                                    // silently instead of failing the call.
                                    if (sPrintCur.strbLine.Length < c_PrintLine_iMaxLength)
                                    {
                                        sPrintCur.strbLine.Append(ch);
                                    }
                                    b3HebCrIn = false;
                                }
                                break;
                            case States_PrintTrans.Ctrl_Text_Re:
                                //Do Nothing...Next...
                                break;
                        }
                        // Emission block: runs once for each completed line and turns the current
                        // line and the head model into device codes.
                        if (bPassedMidPoint) //MidPoint == '>'
                        {
                            bPassedMidPoint = false; b3HebCrIn = false;
                            // The length is taken before Hebrew adjustment. The adjustment only
                            // reorders characters, so the count still matches the text that is
                            // output.
                            sPrintCur.iStrLength = sPrintCur.strbLine.Length;
                            // Font 4 and any unexpected font value fall back to width 12.
                            switch (sPrintCur.cFont)
                            {
                                case '1':
                                    byCM_CH = c_FONT1_WIDHT;
                                    break;
                                case '2':
                                    byCM_CH = c_FONT2_WIDHT;
                                    break;
                                case '3':
                                    byCM_CH = c_FONT3_WIDHT;
                                    break;
                                case '4':
                                default:
                                    byCM_CH = c_FONT4_WIDHT;
                                    break;
                            }

                            switch (sPrintCur.cFont)
                            {
                                case '1':
                                case '2':
                                    iTempPositionAdjustP = 0;
                                    break;
                                case '3':
                                case '4':
                                default:
                                    iTempPositionAdjustP = 0;
                                    break;
                            }

                            // Hebrew reordering applies only to text lines, not to /P repeats,
                            // whose text was already adjusted when it was first emitted. It runs
                            // in rear mode (bFront false), which reverses the order of words and
                            // the letters of each Hebrew word.
                            if ((eState == States_PrintTrans.Ctrl_Text) && (sOptions.bHebAdjust))
                            {
                                strbTemp.Remove(0, strbTemp.Length);
                                bAdjustHebWords(false, sPrintCur.strbLine.ToString(), strbTemp);
                                strTemp = ((strbTemp == null) ? "" : strbTemp.ToString());
                                sPrintCur.strbLine.Remove(0, sPrintCur.strbLine.Length);
                                sPrintCur.strbLine.Append(strTemp);
                            }

                            // First line: the direction comes from the forced option or, by
                            // default, from strDocLoc[3], where '0' means forward.
                            if (sHeadPos.bInitXY) //First Command...
                            {
                                if (sOptions.e1stPrintLineDir == CMIfc.CMDoc_1stPrintLineDirTypes.ForceFWD)
                                {
                                    bFirstLineFwd = true;
                                }
                                else if (sOptions.e1stPrintLineDir == CMIfc.CMDoc_1stPrintLineDirTypes.ForceBKWD)
                                {
                                    bFirstLineFwd = false;
                                }
                                else
                                {
                                    // strDocLoc is six '0' or '1' characters here, because this
                                    // default case passed the validation before the loop.
                                    bFirstLineFwd = ((strDocLoc[3] == '0') ? true : false);
                                }

                                // Forward printing goes from the low end, so the head starts at R
                                // and ends at L; backward starts at L and ends at R. With X = 100
                                // and 3 characters of font 3, L = 100 + 42 = 142, so a forward
                                // first line sends X100 and a backward one sends X142.
                                if (bFirstLineFwd)
                                {
                                    sHeadPos.bPrintDirF = true;
                                    sHeadPos.iYpos = sPrintCur.iYpos;
                                    sHeadPos.iXposPrePrint = 0;
                                    sHeadPos.iXposR = sPrintCur.iXpos; //Original_Xpos
                                    sHeadPos.iXposL = sHeadPos.iXposR + sPrintCur.iStrLength * byCM_CH;
                                    sHeadPos.iXposPostPrint = sHeadPos.iXposL;
                                    sHeadPos.iXposOffst = -iTempPositionAdjustP;
                                    sHeadPos.iXposCMcur = sHeadPos.iXposR;
                                    sHeadPos.iXposCMpre = 0; //Taking care of the next line - it always has to be at the edge of the last one.
                                }
                                else
                                {
                                    sHeadPos.bPrintDirF = false;
                                    sHeadPos.iYpos = sPrintCur.iYpos;
                                    sHeadPos.iXposPrePrint = 0;
                                    sHeadPos.iXposR = sPrintCur.iXpos; //Original_Xpos
                                    sHeadPos.iXposL = sHeadPos.iXposR + sPrintCur.iStrLength * byCM_CH;
                                    sHeadPos.iXposPostPrint = sHeadPos.iXposR;
                                    sHeadPos.iXposOffst = 0;
                                    sHeadPos.iXposCMcur = sHeadPos.iXposL;
                                    sHeadPos.iXposCMpre = 0; //Taking care of the next line - it always has to be at the edge of the last one.
                                }
                            }
                            else
                            {
                                // A /n line sits 30 Y units above the head's current row, stopping
                                // at 0: head Y 70 becomes 40, and 20 becomes 0. The line's own /X
                                // and /Y values are ignored.
                                if (sPrintCur.bPrintUnderPreLine)
                                {
                                    if (sHeadPos.iYpos > 30)
                                    {
                                        sHeadPos.iYpos -= 30;
                                    }
                                    else
                                    {
                                        sHeadPos.iYpos = 0;
                                    }
                                    sPrintCur.iYpos = sHeadPos.iYpos;
                                    // Left alignment keeps the high end L fixed and moves R down
                                    // by the text width, first widening L if the text is longer
                                    // than L. Other alignments keep R fixed. For example, with L =
                                    // 142 and 2 characters of font 3 (width 28), R becomes 114.
                                    if (sPrintCur.cAllign == (char)('L'))
                                    {
                                        if (sPrintCur.iStrLength * byCM_CH > sHeadPos.iXposL)
                                        {
                                            sHeadPos.iXposL = sPrintCur.iStrLength * byCM_CH;
                                        }
                                        sHeadPos.iXposR = sHeadPos.iXposL - sPrintCur.iStrLength * byCM_CH;
                                    }
                                    else
                                    {
                                        sHeadPos.iXposL = sHeadPos.iXposR + sPrintCur.iStrLength * byCM_CH;
                                    }
                                }
                                else
                                {
                                    // A normal line takes its start from its own X and Y, and the
                                    // head row follows it.
                                    sHeadPos.iYpos = sPrintCur.iYpos;
                                    sHeadPos.iXposR = sPrintCur.iXpos;
                                    sHeadPos.iXposL = sHeadPos.iXposR + sPrintCur.iStrLength * byCM_CH;
                                }

                                //New Line Dir Theory - Always goes from one document edge (right or left) to the center of the document. In this way, line dir can be told
                                // by the Print center line location compared with the beginning of the line)

                                if (sHeadPos.iXposL < sHeadPos.iXposR) //Diagonal.
                                {
                                    sHeadPos.iXposR = 0;
                                    sHeadPos.iXposL = 0;
                                }

                                // Prepare PostPrint position before swap.
                                sHeadPos.iXposPrePrint = sHeadPos.iXposPostPrint;
                                if (sHeadPos.iXposPrePrint > (sHeadPos.iXposR + (sHeadPos.iXposL - sHeadPos.iXposR) / 2))
                                {
                                    sHeadPos.bPrintDirF = false;
                                }
                                else
                                {
                                    sHeadPos.bPrintDirF = true;
                                }
                                if (sHeadPos.bPrintDirF)
                                {
                                    sHeadPos.iXposOffst = 0;
                                    sHeadPos.iXposPostPrint = sHeadPos.iXposL;
                                    sHeadPos.iXposCMpre = sHeadPos.iXposCMcur;
                                    sHeadPos.iXposCMcur = sHeadPos.iXposR + sHeadPos.iXposOffst;
                                }
                                else
                                {
                                    //One Chr len Back-Adjust for SPECIAL-BOLD-MAGNETIC-FONT (Reverse Diagonal-Swaps Also)
                                    sHeadPos.iXposOffst = -iTempPositionAdjustP;
                                    sHeadPos.iXposPostPrint = sHeadPos.iXposR;
                                    sHeadPos.iXposCMpre = sHeadPos.iXposCMcur;
                                    sHeadPos.iXposCMcur = sHeadPos.iXposL + sHeadPos.iXposOffst;
                                }
                            }

                            /* Add Position Value */
                            iXposPrint = sHeadPos.iXposCMcur;
                            // Position codes are three decimal digits, so X is clipped to 999
                            // before being split into hundreds, tens and units; 142 is written as
                            // '1', '4', '2'.
                            if (iXposPrint > 999)
                            {
                                iXposPrint = 999;
                            }
                            // Uppercase X and Y mark the first line's coordinates; later lines use
                            // lowercase.
                            if (sHeadPos.bInitXY)
                            {
                                // Each append checks the length limit on its own, so output is cut
                                // off at iCMStrMaxLength, even in the middle of a code, rather
                                // than failing. Text already in strbCM when the call starts counts
                                // toward the limit.
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append('X');
                            }
                            else
                            {
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append('x');
                            }
                            if (strbCM.Length < iCMStrMaxLength)
                                strbCM.Append((char)((iXposPrint / 100) + '0'));
                            iXposPrint %= 100;
                            if (strbCM.Length < iCMStrMaxLength)
                                strbCM.Append((char)((iXposPrint / 10) + '0'));
                            if (strbCM.Length < iCMStrMaxLength)
                                strbCM.Append((char)((iXposPrint % 10) + '0'));

                            // Add Position Value - Limited/Different.
                            if ((sPrintCur.iYpos != sPrintLast.iYpos) || (bOutAddOnDiagonal))
                            {
                                iYposPrint = sPrintCur.iYpos;
                                // A backward diagonal line starts at its high X end, so its Y is
                                // lowered by about the slope's rise over the text width. Worked
                                // numbers: slope index 4 maps back to 10 + 3 × 3 = 19 degrees, and
                                // 100 × sin 19° ≈ 32.6 truncates to 32. Three characters of font 3
                                // give 42 × 32 / 100 = 13, adding 10 − 4 = 6 makes 19, so a Y of
                                // 70 is sent as 51.
                                if ((bOutAddOnDiagonal) && (!sHeadPos.bPrintDirF))
                                {
                                    double dbPixAngleSin, dbPixAngle;
                                    double dbPi = 3.1415926535;
                                    ushort wDiagonalAdd;

                                    //Slope index -> Angle (10 + (N-1)*3 degrees).
                                    dbPixAngle = sPrintCur.iSlopeAngle;
                                    dbPixAngle = ((dbPixAngle > 0) ? ((dbPixAngle - 1) * 3 + 10) : 0);
                                    dbPixAngle = dbPixAngle * dbPi / 180;
                                    dbPixAngleSin = 100 * Math.Sin(dbPixAngle);
                                    // The sine is scaled to a whole percentage and clamped to
                                    // 0–100 before the integer arithmetic below.
                                    if (dbPixAngleSin < 0)
                                    {
                                        dbPixAngleSin = 0;
                                    }
                                    if (dbPixAngleSin > 100)
                                    {
                                        dbPixAngleSin = 100;
                                    }

                                    wDiagonalAdd = (ushort)(sPrintCur.iStrLength * byCM_CH * ((ushort)dbPixAngleSin) / 100);

                                    if (sPrintCur.iSlopeAngle > 0)
                                    {
                                        wDiagonalAdd += (ushort)(10 - sPrintCur.iSlopeAngle);
                                    }

                                    // The steepest slopes, index 7 to 9, get a further 10 units.
                                    if (sPrintCur.iSlopeAngle >= 7)
                                    {
                                        wDiagonalAdd += 10;
                                    }

                                    // Y never goes below 0.
                                    if (iYposPrint > wDiagonalAdd)
                                    {
                                        iYposPrint -= wDiagonalAdd;
                                    }
                                    else
                                    {
                                        iYposPrint = 0;
                                    }
                                }
                                if (sHeadPos.bInitXY)
                                {
                                    if (strbCM.Length < iCMStrMaxLength)
                                        strbCM.Append('Y');
                                }
                                else
                                {
                                    if (strbCM.Length < iCMStrMaxLength)
                                        strbCM.Append('y');
                                }
                                // Y / 100 stays a single digit because Y is capped at 175 and
                                // lowering only reduces it.
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append((char)((iYposPrint / 100) + '0'));
                                iYposPrint %= 100;
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append((char)((iYposPrint / 10) + '0'));
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append((char)((iYposPrint % 10) + '0'));
                            }
                            // Slope code 'a' followed by one digit, emitted only when the slope
                            // index changed; indexes 0–9 always fit in one digit.
                            if ((sPrintCur.iSlopeAngle != sPrintLast.iSlopeAngle))
                            {
                                iYposPrint = sPrintCur.iSlopeAngle;
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append('a');
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append((char)((iYposPrint % 10) + '0'));
                            }
                            // Font code 'S' followed by the font digit, emitted when the font
                            // differs from the last line's.
                            if (sPrintCur.cFont != sPrintLast.cFont)
                            {
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append('S');
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append((char)(sPrintCur.cFont));
                            }
                            // Bold changes are sent as 'D' (on) or 'd' (off).
                            if (sPrintCur.bBold != sPrintLast.bBold)
                            {
                                if (sPrintCur.bBold)
                                {
                                    if (strbCM.Length < iCMStrMaxLength)
                                        strbCM.Append('D');
                                }
                                else
                                {
                                    if (strbCM.Length < iCMStrMaxLength)
                                        strbCM.Append('d');
                                }
                            }

                            // Text is output only for lines closed with '>'; /P repeats never
                            // resend text.
                            if (eState == States_PrintTrans.Ctrl_Text)
                            {
                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append('<');

                                for (iCI = 0; iCI < sPrintCur.iStrLength; iCI++)
                                {
                                    if (strbCM.Length < iCMStrMaxLength)
                                        strbCM.Append(sPrintCur.strbLine[iCI]);
                                }

                                if (strbCM.Length < iCMStrMaxLength)
                                    strbCM.Append('>');
                            }

                            // The closing letter gives the print direction: 'K' or 'k' in diagonal
                            // mode and 'F' or 'B' otherwise, with the first of each pair meaning
                            // forward. A space then separates this line's codes from the next
                            // line's.
                            if (bOutAddOnDiagonal)
                            {
                                if (sHeadPos.bPrintDirF)
                                {
                                    if (strbCM.Length < iCMStrMaxLength)
                                        strbCM.Append('K');
                                }
                                else
                                {
                                    if (strbCM.Length < iCMStrMaxLength)
                                        strbCM.Append('k');
                                }
                            }
                            else
                            {
                                if (sHeadPos.bPrintDirF)
                                {
                                    if (strbCM.Length < iCMStrMaxLength)
                                        strbCM.Append('F');
                                }
                                else
                                {
                                    if (strbCM.Length < iCMStrMaxLength)
                                        strbCM.Append('B');
                                }
                            }


                            if (strbCM.Length < iCMStrMaxLength)
                                strbCM.Append(' ');

                            // Copies every attribute into the last-line record field by field and
                            // copies the text into that record's own buffer, so the two records
                            // never share a buffer. The next line's change checks compare against
                            // these values.
                            sPrintLast.bBold = sPrintCur.bBold;
                            sPrintLast.bPrintDirF = sPrintCur.bPrintDirF;
                            sPrintLast.bPrintUnderPreLine = sPrintCur.bPrintUnderPreLine;
                            sPrintLast.cAllign = sPrintCur.cAllign;
                            sPrintLast.cFont = sPrintCur.cFont;
                            sPrintLast.iSlopeAngle = sPrintCur.iSlopeAngle;
                            sPrintLast.iStrLength = sPrintCur.iStrLength;
                            sPrintLast.iXpos = sPrintCur.iXpos;
                            sPrintLast.iYpos = sPrintCur.iYpos;
                            sPrintLast.strbLine.Remove(0, sPrintLast.strbLine.Length);
                            sPrintLast.strbLine.Append(sPrintCur.strbLine.ToString());

                            sPrintCur.strbLine.Remove(0, sPrintCur.strbLine.Length);
                            sPrintCur.iStrLength = 0;

                            // From here on every line is placed relative to the head, and the /n
                            // flag is consumed.
                            sHeadPos.bInitXY = false;
                            sPrintCur.bPrintUnderPreLine = false;
                            eState = States_PrintTrans.Idle;
                        }

                        if (iCurCmStrPos >= iCMStrMaxLength)
                        {
                            bOK = false;
                            strMsg = "Reached Max Answer Length...(" + iCMStrMaxLength.ToString() + ").";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                        }
                        if (i < 0)
                        {
                            bOK = false;
                            strMsg = "Read index value mismatch...(" + i.ToString() + ").";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                        }
                        // The loop ends when the script is used up or any step has failed, so an
                        // unclosed <text> at the end of the script is never emitted.
                        if (i >= iCMcount)
                        {
                            bEndTrans = false;
                        }
                        if (!bOK)
                        {
                            bEndTrans = false;
                        }
                    }
                }


                /* Output Handling */
                strMsg = "End(";
                strMsg += (bOK ? ("OK): Translated line: \"" + strbCM.ToString() + "\".") : ("Error)..."));
                DebugView.Write(((bOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);

                // On failure, strbCM still keeps whatever was appended before the failing
                // character.
                return bOK;
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CMPrint", "bTranslatePrintStrToCM", strMsg);
                return false;
            }
        }

        /// <summary>
        /// Run types for bAdjustHebWords: spaces between words, or a word, meaning any run of
        /// non-space characters.
        /// </summary>
        private enum States_HebAdjust : byte
        {
            InGapArea = 0,
            InWordArea = 1,
        };

        /// <summary>
        /// Reorders a line that contains Hebrew characters and writes the result to strbDest. The
        /// text is cut into alternating runs of spaces and words; each word that contains Hebrew is
        /// reversed letter by letter, and the runs are placed in reverse order. Rear mode (bFront
        /// false) does this by inserting each run at the front. Front mode appends the runs in
        /// order and then reverses the whole result, so Hebrew words keep their letter order and
        /// other words are reversed instead. Lines without Hebrew are copied unchanged.
        /// </summary>
        public static bool bAdjustHebWords(bool bFront, string strSrc, StringBuilder strbDest)
        {
            try
            {
                //Misc Vars.
                int iSrcLen;
                bool bOK, b3HebChars;
                char chCur;
                string strMsg, strTemp;
                // strbRawAdjustedStr collects the finished runs, and strbCurTrans holds the run
                // being read.
                StringBuilder strbRawAdjustedStr = new StringBuilder(c_PrintLine_iMaxLength);
                StringBuilder strbCurTrans = new StringBuilder(c_PrintLine_iMaxLength);

                //Transformations vars.
                States_HebAdjust eState_HebAdjust;

                //Initialize.
                strMsg = "Start(";
                strMsg += (bFront ? "Front, " : "Rear, ");
                strMsg += ("\"" + strSrc + "\").");
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bAdjustHebWords", strMsg);
                bOK = true; b3HebChars = false; iSrcLen = 0;

                //Check Input Params.
                if ((strSrc == null) || (strbDest == null))
                {
                    bOK = false;
                    strMsg = "Input Params Mismatch...";
                    if (strSrc == null)
                    {
                        strMsg += "SRC, ";
                    }
                    if (strbDest == null)
                    {
                        strMsg += "DEST.";
                    }
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bAdjustHebWords", strMsg);
                }

                if (bOK)
                {
                    iSrcLen = strSrc.Length;
                    // Input must be 1 to 1023 characters long. On any input failure strbDest is
                    // left as the caller passed it, because it is cleared only after validation.
                    if ((iSrcLen < 1) || (iSrcLen >= c_PrintLine_iMaxLength))
                    {
                        bOK = false;
                        strMsg = "Input String Length Mismatch..." + iSrcLen.ToString();
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "CMPrint", "bAdjustHebWords", strMsg);
                    }
                }

                if (bOK)
                {
                    b3HebChars = bHebCharsInStr(strSrc);
                    strMsg = b3HebChars ? "Heb-Chars Exist - Need to Heb-Adjust String." : "No Heb-Chars - String Stays the same.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "CMPrint", "bAdjustHebWords", strMsg);
                }
                if (bOK)
                {
                    strbDest.Remove(0, strbDest.Length);
                    strbRawAdjustedStr.Remove(0, strbRawAdjustedStr.Length);
                    strbCurTrans.Remove(0, strbCurTrans.Length);
                    if (b3HebChars)
                    {
                        // Worked example, where a and b are Latin letters and x and y Hebrew
                        // letters. The input "ab xy" has the runs "ab", " " and "xy". Rear mode
                        // inserts "ab", then " " in front of it, then the reversed "yx" in front,
                        // giving "yx ab". Front mode appends "ab", " " and "yx", then reverses the
                        // whole to "xy ba".
                        eState_HebAdjust = States_HebAdjust.InGapArea;
                        string str = strSrc;
                        foreach(char chr in str)
                        {
                            chCur = chr;
                            switch (eState_HebAdjust)
                            {
                                case States_HebAdjust.InGapArea:
                                    // A non-space ends the current space run. That run holds only
                                    // spaces, so it is flushed without any reversal; leading
                                    // spaces are kept the same way.
                                    if (chCur != (char)' ')
                                    {
                                        eState_HebAdjust = States_HebAdjust.InWordArea;
                                        if (strbCurTrans.Length > 0)
                                        {
                                            if (bFront)
                                            {
                                                strbRawAdjustedStr.Append(strbCurTrans.ToString());
                                            }
                                            else
                                            {
                                                strbRawAdjustedStr.Insert(0, strbCurTrans.ToString());
                                            }
                                            strbCurTrans.Remove(0, strbCurTrans.Length);
                                        }
                                    }
                                    // The character is stored after any flush, so it starts the
                                    // new run.
                                    strbCurTrans.Append(chCur);
                                    break;
                                case States_HebAdjust.InWordArea:
                                    // A space ends a word. The word is reversed only if it
                                    // contains Hebrew, so numbers and Latin words keep their
                                    // character order in rear mode.
                                    if (chCur == (char)' ')
                                    {
                                        eState_HebAdjust = States_HebAdjust.InGapArea;
                                        if (strbCurTrans.Length > 0)
                                        {
                                            if (bHebCharsInStr(strbCurTrans.ToString()))
                                            {
                                                strTemp = strStringRevert(strbCurTrans.ToString());
                                            }
                                            else
                                            {
                                                strTemp = strbCurTrans.ToString();
                                            }
                                            if ((strTemp != null) && (strTemp.Length > 0))
                                            {
                                                if (bFront)
                                                {
                                                    strbRawAdjustedStr.Append(strTemp);
                                                }
                                                else
                                                {
                                                    strbRawAdjustedStr.Insert(0, strTemp);
                                                }
                                            }
                                            strbCurTrans.Remove(0, strbCurTrans.Length);
                                        }
                                    }
                                    strbCurTrans.Append(chCur);
                                    break;
                            }
                        }
                        // Flushes the final run, a word or trailing spaces, which the loop leaves
                        // pending.
                        if (strbCurTrans.Length > 0)
                        {
                            if (bHebCharsInStr(strbCurTrans.ToString()))
                            {
                                strTemp = strStringRevert(strbCurTrans.ToString());
                            }
                            else
                            {
                                strTemp = strbCurTrans.ToString();
                            }
                            if ((strTemp != null) && (strTemp.Length > 0))
                            {
                                if (bFront)
                                {
                                    strbRawAdjustedStr.Append(strTemp);
                                }
                                else
                                {
                                    strbRawAdjustedStr.Insert(0, strTemp);
                                }
                            }
                            strbCurTrans.Remove(0, strbCurTrans.Length);
                        }

                        // In front mode this final full reversal undoes the per-word reversal of
                        // Hebrew words and reverses the other words instead.
                        if (bFront)
                        {
                            if (strbRawAdjustedStr.Length > 0)
                            {
                                strTemp = strStringRevert(strbRawAdjustedStr.ToString());
                                strbRawAdjustedStr.Remove(0, strbRawAdjustedStr.Length);
                                strbRawAdjustedStr.Append(strTemp);
                            }
                        }
                    }
                    else
                    {
                        if (strSrc.Length > 0)
                        {
                            strbRawAdjustedStr.Append(strSrc);
                        }
                    }
                }
                // strbDest receives the result only after the whole line is built; its length
                // always equals the input's, because runs are only reordered.
                if (bOK && (strbRawAdjustedStr.Length > 0))
                {
                    strbDest.Append(strbRawAdjustedStr.ToString());
                }

                strMsg = "End(";
                strMsg += ((bOK) ? "OK)..." : "Error)...");
                strMsg += ((bOK && (strbDest != null)) ? ("\"" + strbDest.ToString() + "\".") : "No Adjusted String...");
                DebugView.Write(((bOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "CMPrint", "bAdjustHebWords", strMsg);

                return bOK;
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CMPrint", "bAdjustHebWords", strMsg);
                return false;
            }
        }


            #region Money String Translations...
            /// <summary>
            /// Gender selection as bit values (mask 1, male 1, female 0); the methods below take
            /// the same choice as the bool bMale.
            /// </summary>
            private const int c_NUMS2HEB_OPT_GENDER_MASK = 0x0001;
            private const int c_NUMS2HEB_OPT_MALE = 0x0001;
            private const int c_NUMS2HEB_OPT_FEMALE = 0x0000;

            /// <summary>
            /// Converts a money string such as "1234.50" into two outputs: strbNumNew gets the
            /// digit form from bConvertMoney2StrNum, and strbNumHeb the Hebrew words from
            /// bConvertMoney2StrHeb. The steps run in order and stop at the first failure. Both
            /// outputs are replaced only when all three steps succeed, so on failure they keep
            /// their previous content. bMale picks the grammatical gender of the number words.
            /// </summary>
            public static bool bConvertStrNums2StrHeb(bool bMale, string strNum, StringBuilder strbNumHeb, StringBuilder strbNumNew)
            {
                try
                {
                    bool bOK;
                    byte byAgorot;

                    uint dwShekels;
                    string strNewNum;
                    string strMsg;
                    string strSkl;
                    CM_Interface.Utils.DebugViewer.DebugView.MsgTypes eMsgType;
                    StringBuilder strbTmp = new StringBuilder();

                    strMsg = "Start(\"" + strNum + "\")...";
                    strMsg += bMale ? "Male" : "Female";
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2StrHeb", strMsg);


                    bOK = true;
                    byAgorot = 0;
                    dwShekels = 0;
                    strNewNum = "";
                    strSkl = "";
                    strbTmp = new StringBuilder();
                    eMsgType = DebugView.MsgTypes.InfoEx;

                    //Check Input Params.
                    if (strNum == null)
                    {
                        bOK = false;
                    }
                    else if (strbNumNew == null)
                    {
                        bOK = false;
                    }
                    else if (strbNumHeb == null)
                    {
                        bOK = false;
                    }
                    if (bOK)
                    {
                        // Surrounding whitespace is trimmed first, and the trimmed text must be 1
                        // to 50 characters long.
                        strNum = strNum.Trim();
                        if ((strNum.Length < 1) || (strNum.Length > 50))
                        {
                            bOK = false;
                        }
                    }
                    if (!bOK)
                    {
                        strMsg = "Input Params Mismatch (NULL String / Length)...";
                        CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Warning, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2StrHeb", strMsg);
                    }


                    if (bOK)
                    {
                        strMsg = "Conversion [StrMoney 2 Numbers]: ";
                        // Parses the string into whole units and hundredths; "1234.50" gives 1234
                        // and 50, while "1234.5" fails because the fraction must have exactly two
                        // digits.
                        bOK = bConvertStrNums2Nums(strNum, ref dwShekels, ref byAgorot);
                        if (bOK)
                        {
                            strMsg += "OK - Skl=" + dwShekels.ToString() + " , Agr=" + byAgorot.ToString();
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        else
                        {
                            strMsg += "Failure...";
                            eMsgType = DebugView.MsgTypes.Warning;
                        }
                        CM_Interface.Utils.DebugViewer.DebugView.Write(eMsgType, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2StrHeb", strMsg);
                    }
                    if (bOK)
                    {
                        strMsg = "Conversion [NumMoney 2 StrMoneyNew]: ";
                        strbTmp.Remove(0, strbTmp.Length);
                        // Builds the digit form with group separators, for example "1,234.50"
                        // under a culture that groups digits with commas.
                        bOK = bConvertMoney2StrNum(dwShekels, byAgorot, strbTmp, 256);
                        if (bOK)
                        {
                            strNewNum = strbTmp.ToString();
                        }
                        if (bOK)
                        {
                            strMsg += "OK - \"" + strNewNum + "\".";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        else
                        {
                            strMsg += "Failure...";
                            eMsgType = DebugView.MsgTypes.Warning;
                        }
                        CM_Interface.Utils.DebugViewer.DebugView.Write(eMsgType, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2StrHeb", strMsg);
                    }
                    if (bOK)
                    {
                        strMsg = "Conversion [NumMoney 2 StrMoneyHeb]: ";
                        strbTmp.Remove(0, strbTmp.Length);
                        // The word form is limited by c_PrintLine_iMaxLength and fails above
                        // 999,999,999 units, a limit that the parse step does not apply.
                        bOK = bConvertMoney2StrHeb(bMale, dwShekels, byAgorot, strbTmp, c_PrintLine_iMaxLength);
                        if (bOK)
                        {
                            strSkl = strbTmp.ToString();
                        }
                        if (bOK)
                        {
                            strMsg += "OK - \"" + strSkl + "\".";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        else
                        {
                            strMsg += "Failure...";
                            eMsgType = DebugView.MsgTypes.Warning;
                        }
                        CM_Interface.Utils.DebugViewer.DebugView.Write(eMsgType, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2StrHeb", strMsg);
                    }

                    if (bOK)
                    {
                        strbNumNew.Remove(0, strbNumNew.Length);
                        strbNumNew.Append(strNewNum);
                        strbNumHeb.Remove(0, strbNumHeb.Length);
                        strbNumHeb.Append(strSkl);
                    }

                    /* Output Handling */
                    strMsg = "End(";
                    strMsg += ((bOK) ? ("OK): \"" + strSkl + " , " + strSkl + "\".") : "Error)...");
                    eMsgType = ((bOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                    CM_Interface.Utils.DebugViewer.DebugView.Write(DebugView.MsgTypes.Info, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2StrHeb", strMsg);

                    return bOK;
                }
                catch (Exception exc)
                {
                    string strMsg = "Fatal Error..." + exc.Message;
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Error, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2StrHeb", strMsg);
                    return false;
                }
            }

            /// <summary>
            /// Builds the Hebrew wording of an amount in three parts: the units part, then the
            /// hundredths part written with digits, then a closing word. For units, 1 and 2 have
            /// fixed phrases, and larger values go through bConvertNum2StrHeb followed by the
            /// currency abbreviation. The hundredths part gets a connecting prefix when there are
            /// whole units. Amounts over 999,999,999 or hundredths over 99 fail. A zero amount
            /// succeeds and clears strbNumHeb to empty.
            /// </summary>
            public static bool bConvertMoney2StrHeb(bool bMale, uint dwShekels, byte byAgorot, StringBuilder strbNumHeb, int iMaxLen)
            {
                try
                {
                    bool bOK;
                    string strM, strSkl, strArg;
                    string strMsg;
                    CM_Interface.Utils.DebugViewer.DebugView.MsgTypes eMsgType;
                    StringBuilder strbTmp = new StringBuilder();

                    strMsg = "Start(Skl=" + dwShekels.ToString() + " , Argt=" + byAgorot.ToString() + "MaxLen=" + iMaxLen.ToString() + ")...";
                    strMsg += (bMale ? "Male" : "Female");
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrHeb", strMsg);


                    bOK = true;
                    strM = "";
                    strSkl = "";
                    strArg = "";
                    strbTmp = new StringBuilder();
                    eMsgType = DebugView.MsgTypes.InfoEx;


                    //Check Input Params.
                    if (strbNumHeb == null)
                    {
                        bOK = false;
                    }
                    else if (dwShekels > 999999999) //Max.
                    {
                        bOK = false;
                    }
                    else if (byAgorot > 99) //Max.
                    {
                        bOK = false;
                    }
                    else if ((byAgorot == 0) && (iMaxLen < 2)) //String len.
                    {
                        bOK = false;
                    }
                    else if ((byAgorot > 0) && (iMaxLen < 4)) //String len.
                    {
                        bOK = false;
                    }
                    if (!bOK)
                    {
                        strMsg = "Input Params Mismatch (NULL String / iMaxLen / dwShekels / byAgorot)...";
                        CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Warning, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrHeb", strMsg);
                    }


                    if (bOK)
                    {
                        strMsg = "Set Heb Sub-String [Shekels]: ";
                        // Zero whole units skip this part, so an amount made only of hundredths
                        // starts directly with the hundredths text.
                        if (dwShekels > 0)
                        {
                            switch (dwShekels)
                            {
                                case 1:
                                    // Amounts of 1 and 2 use fixed phrases instead of number words
                                    // followed by the abbreviation.
                                    strSkl = "ש\"ח אחד";
                                    break;
                                case 2:
                                    strSkl = "שני ש\"ח";
                                    break;
                                default:
                                    if (dwShekels > 2)
                                    {
                                        strbTmp.Remove(0, strbTmp.Length);
                                        bOK = bConvertNum2StrHeb(bMale, dwShekels, strbTmp, c_PrintLine_iMaxLength);
                                        if (bOK)
                                        {
                                            // Larger amounts put the abbreviation after the number
                                            // words; for example, 1234 becomes the words for 1234
                                            // followed by the abbreviation.
                                            strSkl = strbTmp.ToString() + " ש\"ח";
                                        }
                                    }
                                    break;
                            }
                            if (bOK)
                            {
                                strMsg += "OK - \"" + strSkl + "\".";
                                eMsgType = DebugView.MsgTypes.InfoEx;
                            }
                            else
                            {
                                strMsg += "Failure...";
                                eMsgType = DebugView.MsgTypes.Warning;
                            }
                        }
                        else
                        {
                            strMsg += "Bypassed...";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        CM_Interface.Utils.DebugViewer.DebugView.Write(eMsgType, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrHeb", strMsg);
                    }
                    if (bOK)
                    {
                        strMsg = "Set Heb Sub-String [Agorot]: ";
                        if (byAgorot > 0)
                        {
                            if (byAgorot == 1)
                            {
                                // One hundredth has a fixed phrase. Larger counts are written in
                                // digits, so 50 becomes "50" with the abbreviation, preceded by
                                // the connector when whole units are present.
                                strArg = (dwShekels > 0) ? " ואג' אחת" : " אג' אחת";
                            }
                            else if (byAgorot > 1)
                            {
                                strArg = (dwShekels > 0) ? (" ו- " + byAgorot.ToString() + " אג'") : (" " + byAgorot.ToString() + " אג'");
                            }
                            strMsg += "OK - \"" + strArg + "\".";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        else
                        {
                            strMsg += "Bypassed...";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        CM_Interface.Utils.DebugViewer.DebugView.Write(eMsgType, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrHeb", strMsg);
                    }
                    if (bOK)
                    {
                        strMsg = "Set Heb Final String: ";
                        if ((dwShekels > 0) || (byAgorot > 0))
                        {
                            strM = strSkl;
                            if (byAgorot > 0)
                            {
                                strM += strArg;
                            }
                            // Every non-zero amount ends with the same closing word after the
                            // units and hundredths parts.
                            strM += " בלבד";
                            strMsg += "OK - \"" + strM + "\".";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        else
                        {
                            strMsg += "Bypassed...(Empty)";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        CM_Interface.Utils.DebugViewer.DebugView.Write(eMsgType, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrHeb", strMsg);
                    }

                    if (bOK)
                    {
                        // strbNumHeb is replaced rather than appended to, and only on success.
                        strbNumHeb.Remove(0, strbNumHeb.Length);
                        strbNumHeb.Append(strM);
                    }

                    /* Output Handling */
                    strMsg = "End(";
                    strMsg += ((bOK) ? ("OK): \"" + strM + "\".") : "Error)...");
                    eMsgType = ((bOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Info, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrHeb", strMsg);

                    return bOK;
                }
                catch (Exception exc)
                {
                    string strMsg = "Fatal Error..." + exc.Message;
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Error, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrHeb", strMsg);
                    return false;
                }
            }

            /// <summary>
            /// Writes the Hebrew words for numbers from 0 to 999,999,999. The number is split into
            /// three groups of 0–999. Each non-zero group is worded separately, and the groups are
            /// joined with spaces and, where the rules below call for it, the connector 'ו'.
            /// Despite their names, dwN000 holds the units group, dwN000000 the thousands group and
            /// dwG the millions group; strN999, strN000 and strN000000 hold their texts in that
            /// order.
            /// </summary>
            public static bool bConvertNum2StrHeb(bool bMale, uint dwNum, StringBuilder strbNumHeb, int iMaxLen)
            {
                try
                {
                    bool bOK;
                    char chVav;
                    uint dwN000, dwN000000, dwG;
                    string strMsg, strRes, strN000, strN000000, strN999;
                    CM_Interface.Utils.DebugViewer.DebugView.MsgTypes eMsgType;
                    StringBuilder strbTmp = new StringBuilder();
                    strMsg = "Start(" + dwNum.ToString() + ") - ";
                    strMsg += bMale ? "Male." : "Female.";
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb", strMsg);


                    bOK = true;
                    dwG = dwNum;
                    chVav = (char)'ו';
                    strRes = "";
                    strN999 = "";
                    strN000 = "";
                    strN000000 = "";
                    eMsgType = CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.InfoEx;

                    //"Block" N-Operator Parts.	
                    dwN000 = dwNum % 1000;
                    dwN000000 = (dwNum / 1000) % 1000;
                    dwG = (dwNum / 1000000) % 1000;
                    strMsg = "Sub Numbers: [M]=" + dwG.ToString() + " , [K]=" + dwN000000.ToString() + " , [1]=" + dwN000.ToString() + ".";
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb", strMsg);

                    // The range and iMaxLen checks come after the split. iMaxLen must be at least
                    // 10 but does not limit the length of the output.
                    if (strbNumHeb == null)
                    {
                        bOK = false;
                    }
                    else if (dwNum > 999999999)
                    {
                        bOK = false;
                    }
                    else if (iMaxLen < 10)
                    {
                        bOK = false;
                    }
                    if (!bOK)
                    {
                        strMsg = "Input Params Mismatch...";
                        CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Warning, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb", strMsg);
                    }



                    //Convert String dwN000
                    if (bOK)
                    {
                        strMsg = "Conversion (0-999) [1] (Phase 1/3): ";
                        if (dwN000 > 0)
                        {
                            strbTmp.Remove(0, strbTmp.Length);
                            bOK = bConvertNum2StrHeb999(bMale, dwN000, strbTmp, 256);
                            if (bOK)
                                strN999 = strbTmp.ToString();
                            if (bOK)
                            {
                                strMsg += "OK - \"" + strN999 + "\".";
                                eMsgType = DebugView.MsgTypes.InfoEx;
                            }
                            else
                            {
                                strMsg += "Failled...";
                                eMsgType = DebugView.MsgTypes.Warning;
                            }
                        }
                        else
                        {
                            strMsg += "Bypassed...";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        CM_Interface.Utils.DebugViewer.DebugView.Write(eMsgType, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb", strMsg);
                    }


                    //Convert String dwN000000
                    if (bOK)
                    {
                        strMsg = "Conversion (0-999) [K] (Phase 2/3): ";
                        if (dwN000000 > 0)
                        {
                            // Thousands from 1 to 10 have fixed phrases. From 11 up, the group is
                            // worded by bConvertNum2StrHeb999 and followed by the thousand word,
                            // with the gender passed through.
                            switch (dwN000000)
                            {
                                case 1:
                                    strN000 = "אלף";
                                    break;
                                case 2:
                                    strN000 = "אלפיים";
                                    break;
                                case 3:
                                    strN000 = "שלושת אלפים";
                                    break;
                                case 4:
                                    strN000 = "ארבעת אלפים";
                                    break;
                                case 5:
                                    strN000 = "חמשת אלפים";
                                    break;
                                case 6:
                                    strN000 = "ששת אלפים";
                                    break;
                                case 7:
                                    strN000 = "שבעת אלפים";
                                    break;
                                case 8:
                                    strN000 = "שמונת אלפים";
                                    break;
                                case 9:
                                    strN000 = "תשעת אלפים";
                                    break;
                                case 10:
                                    strN000 = "עשרת אלפים";
                                    break;
                                default:
                                    if (dwN000000 > 10)
                                    {
                                        strbTmp.Remove(0, strbTmp.Length);
                                        bOK = bConvertNum2StrHeb999(bMale, dwN000000, strbTmp, 256);
                                        if (bOK)
                                            strN000 = strbTmp.ToString() + " אלף";
                                    }
                                    break;
                            }
                            if (bOK)
                            {
                                strMsg += "OK - \"" + strN000 + "\".";
                                eMsgType = DebugView.MsgTypes.InfoEx;
                            }
                            else
                            {
                                strMsg += "Failled...";
                                eMsgType = DebugView.MsgTypes.Warning;
                            }
                        }
                        else
                        {
                            strMsg += "Bypassed...";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        CM_Interface.Utils.DebugViewer.DebugView.Write(eMsgType, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb", strMsg);
                    }

                    //Convert String dwG
                    if (bOK)
                    {
                        strMsg = "Conversion (0-999) [M] (Phase 3/3): ";
                        if (dwG > 0)
                        {
                            // Millions 1 and 2 have fixed phrases; larger groups are worded and
                            // followed by the million word.
                            switch (dwG)
                            {
                                case 1:
                                    strN000000 = "מליון";
                                    break;
                                case 2:
                                    strN000000 = "שני מליון";
                                    break;
                                default:
                                    if (dwG > 2)
                                    {
                                        strbTmp.Remove(0, strbTmp.Length);
                                        bOK = bConvertNum2StrHeb999(bMale, dwG, strbTmp, 256);
                                        if (bOK)
                                            strN000000 = strbTmp.ToString() + " מליון";
                                    }
                                    break;
                            }
                            if (bOK)
                            {
                                strMsg += "OK - \"" + strN000000 + "\".";
                                eMsgType = DebugView.MsgTypes.InfoEx;
                            }
                            else
                            {
                                strMsg += "Failled...";
                                eMsgType = DebugView.MsgTypes.Warning;
                            }
                        }
                        else
                        {
                            strMsg += "Bypassed...";
                            eMsgType = DebugView.MsgTypes.InfoEx;
                        }
                        CM_Interface.Utils.DebugViewer.DebugView.Write(eMsgType, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb", strMsg);
                    }

                    //Assemble Final String.
                    if (bOK)
                    {
                        // Without millions, the connector goes before the units text in three
                        // cases: units under 20, a round ten under 100, or a whole hundred with
                        // thousands over 10. So 2005 and 2030 get it, 2150 and 2300 do not, and
                        // 15,300 does because the thousands are 15 and 300 % 100 == 0.
                        if (dwG == 0)
                        {
                            if (dwN000000 == 0)
                            {
                                // A number with only a units group is that group's text alone, and
                                // 0 overall gives the word for zero.
                                strRes = (dwN000 == 0) ? "אפס" : strN999;
                            }
                            else if (dwN000 == 0)
                            {
                                strRes = strN000;
                            }
                            else if ((dwN000 < 20) ||
                                    ((dwN000 < 100) && (dwN000 % 10 == 0)) ||
                                    ((dwN000000 > 10) && (dwN000 % 100 == 0))
                                )
                            {
                                strRes = strN000 + " " + chVav.ToString() + strN999;
                            }
                            else
                            {
                                strRes = strN000 + " " + strN999;
                            }
                        }
                        else
                        {
                            // With millions present, the connector always goes before the last
                            // non-empty group: the units after millions, the thousands after
                            // millions, or the units after millions and thousands.
                            if (dwN000000 == 0)
                            {
                                strRes = (dwN000 == 0) ? strN000000 : (strN000000 + " " + chVav.ToString() + strN999);
                            }
                            else
                            {
                                strRes = (dwN000 == 0) ? (strN000000 + " " + chVav.ToString() + strN000) : (strN000000 + " " + strN000 + " " + chVav.ToString() + strN999);
                            }
                        }
                    }

                    if (bOK)
                    {
                        strbNumHeb.Remove(0, strbNumHeb.Length);
                        strbNumHeb.Append(strRes);
                    }

                    /* Output Handling */
                    strMsg = "End(";
                    strMsg += ((bOK) ? ("OK): \"" + strRes + "\".") : "Error)...");
                    eMsgType = ((bOK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Info, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb", strMsg);

                    return bOK;
                }
                catch (Exception exc)
                {
                    string strMsg = "Fatal Error..." + exc.Message;
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Error, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb", strMsg);
                    return false;
                }
            }

            /// <summary>
            /// Writes the Hebrew words for the last three digits of dwNum (it takes dwNum % 1000)
            /// from its units, tens and hundreds. Units have masculine and feminine forms chosen by
            /// bMale, and hundreds do not depend on gender. A value of 0 succeeds with an empty
            /// string; the callers here pass only non-zero groups.
            /// </summary>
            public static bool bConvertNum2StrHeb999(bool bMale, uint dwNum, StringBuilder strbNumHeb, int iMaxLen)
            {
                try
                {
                    bool bOK;
                    byte byX, byD, byS;
                    char chVav;
                    uint dwNew;
                    string strMsg, strN999, strD, strX, strS;

                    strMsg = "Start(" + dwNum.ToString() + ") - ";
                    strMsg += bMale ? "Male." : "Female.";
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb999", strMsg);

                    bOK = true;
                    dwNew = dwNum;
                    chVav = (char)'ו';
                    strN999 = "";
                    strD = "";
                    strX = "";
                    strS = "";

                    if (strbNumHeb == null)
                    {
                        bOK = false;
                    }
                    if (bOK)
                    {
                        if (iMaxLen < 10)
                        {
                            bOK = false;
                        }
                    }
                    if (!bOK)
                    {
                        strMsg = "Input Params Mismatch...";
                        CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Warning, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb999", strMsg);
                    }




                    if (bOK)
                    {
                        //Decompose N999 into seperate digits - x, d, s.
                        dwNew %= 1000;
                        // For example, 345 gives units 5, tens 4 and hundreds 3.
                        byX = (byte)(dwNew % 10);
                        byD = (byte)((dwNew / 10) % 10);
                        byS = (byte)((dwNew / 100) % 10);


                        //Conversion 'x'.
                        switch (byX)
                        {
                            case 1:
                                // bMale picks the masculine form of each units word; for 8 both
                                // branches give the same word.
                                strX = bMale ? "אחד" : "אחת";
                                break;
                            case 2:
                                strX = bMale ? "שניים" : "שתיים";
                                break;
                            case 3:
                                strX = bMale ? "שלושה" : "שלוש";
                                break;
                            case 4:
                                strX = bMale ? "ארבעה" : "ארבע";
                                break;
                            case 5:
                                strX = bMale ? "חמישה" : "חמש";
                                break;
                            case 6:
                                strX = bMale ? "שישה" : "שש";
                                break;
                            case 7:
                                strX = bMale ? "שבעה" : "שבע";
                                break;
                            case 8:
                                strX = bMale ? "שמונה" : "שמונה";
                                break;
                            case 9:
                                strX = bMale ? "תשעה" : "תשע";
                                break;
                        }



                        //Conversion 'd'.
                        switch (byD)
                        {
                            case 1:
                                // The ten word depends on gender and on whether units follow:
                                // feminine teens such as 13 take one form, while masculine teens
                                // and the plain number 10 take the other.
                                strD = ((bMale) || (byX == 0)) ? "עשר" : "עשרה";
                                break;
                            case 2:
                                strD = "עשרים";
                                break;
                            case 3:
                                strD = "שלושים";
                                break;
                            case 4:
                                strD = "ארבעים";
                                break;
                            case 5:
                                strD = "חמישים";
                                break;
                            case 6:
                                strD = "שישים";
                                break;
                            case 7:
                                strD = "שבעים";
                                break;
                            case 8:
                                strD = "שמונים";
                                break;
                            case 9:
                                strD = "תשעים";
                                break;
                        }



                        //Conversion 's'.
                        switch (byS)
                        {
                            // Hundreds words do not vary with gender; 1 and 2 are single words and
                            // 3–9 are two words each.
                            case 1:
                                strS = "מאה";
                                break;
                            case 2:
                                strS = "מאתיים";
                                break;
                            case 3:
                                strS = "שלוש מאות";
                                break;
                            case 4:
                                strS = "ארבע מאות";
                                break;
                            case 5:
                                strS = "חמש מאות";
                                break;
                            case 6:
                                strS = "שש מאות";
                                break;
                            case 7:
                                strS = "שבע מאות";
                                break;
                            case 8:
                                strS = "שמונה מאות";
                                break;
                            case 9:
                                strS = "תשע מאות";
                                break;
                        }



                        //Conversion '999' by ORing all sub digits.
                        if (byS == 0)
                        {
                            switch (byD)
                            {
                                case 0:
                                    strN999 = (byX > 0) ? strX : "";
                                    break;
                                case 1:
                                    strN999 = (byX > 0) ? (strX + " " + strD) : strD;
                                    break;
                                default:
                                    strN999 = (byX > 0) ? (strD + " " + chVav.ToString() + strX) : strD;
                                    break;
                            }
                        }
                        else
                        {
                            switch (byD)
                            {
                                case 0:
                                    strN999 = (byX > 0) ? (strS + " " + chVav.ToString() + strX) : strS;
                                    break;
                                case 1:
                                    strN999 = (byX > 0) ? (strS + " " + chVav.ToString() + strX + " " + strD) : (strS + " " + chVav.ToString() + strD);
                                    break;
                                default:
                                    strN999 = (byX > 0) ? (strS + " " + strD + " " + chVav.ToString() + strX) : (strS + " " + chVav.ToString() + strD);
                                    break;
                            }
                        }
                    }

                    if (bOK)
                    {
                        strbNumHeb.Remove(0, strbNumHeb.Length);
                        strbNumHeb.Append(strN999);
                    }

                    /* Output Handling */
                    strMsg = "End(";
                    strMsg += ((bOK) ? ("OK): \"" + strN999 + "\".") : "Error)...");
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Info, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb999", strMsg);


                    return bOK;
                }
                catch (Exception exc)
                {
                    string strMsg = "Fatal Error..." + exc.Message;
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Error, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertNum2StrHeb999", strMsg);
                    return false;
                }
            }

            /// <summary>
            /// Parses a money string into whole units and hundredths. The trimmed text must be 1–50
            /// characters and may contain at most one '.'. The part after the '.', if not blank,
            /// must be exactly two characters, and each part is parsed with the current culture.
            /// "12" gives 12 and 0, ".50" gives 0 and 50, and "12." gives 12 and 0, while "12.5"
            /// and "1.2.3" fail.
            /// </summary>
            public static bool bConvertStrNums2Nums(string strNum, ref uint dwShekels, ref byte byAgorot)
            {
                try
                {
                    bool bOK, bOkShekel, bOKArg;
                    uint dwNum;
                    byte byGuf;
                    string strLeft, strRight;
                    string strMsg;

                    strMsg = "Start(\"" + strNum + "\").";
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2Nums", strMsg);

                    bOK = true;
                    strLeft = "";
                    strRight = "";
                    dwNum = 0;
                    byGuf = 0;

                    // Null or whitespace-only input fails before trimming.
                    if (String.IsNullOrWhiteSpace(strNum))
                    {
                        bOK = false;
                    }
                    if (bOK)
                        strNum = strNum.Trim();
                    if (bOK)
                    {
                        if ((strNum.Length <= 0) || (strNum.Length > 50))
                        {
                            bOK = false;
                        }
                    }
                    if (!bOK)
                    {
                        strMsg = "Input Params Mismatch...";
                        CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Warning, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2Nums", strMsg);
                    }

                    if (bOK)
                    {
                        if (strNum.Contains("."))
                        {

                            // Split keeps empty pieces, so a leading or trailing '.' still yields
                            // two parts, one of them empty.
                            string[] strTmp = strNum.Split('.');
                            if (strTmp != null)
                            {
                                if (strTmp.Length == 1)
                                {
                                    strLeft = strTmp[0];
                                    strRight = "";
                                }
                                else if (strTmp.Length == 2)
                                {
                                    strLeft = strTmp[0];
                                    strRight = strTmp[1];
                                }
                                else
                                {
                                    // Three or more pieces mean more than one '.', which is
                                    // rejected.
                                    bOK = false;
                                }
                            }
                            else
                            {
                                bOK = false;
                            }
                        } 
                        else
                        {
                            strLeft = strNum;
                            strRight = "";
                        }

                        if (!String.IsNullOrWhiteSpace(strRight))
                        {
                            strRight = strRight.Trim();
                            // Exactly two characters are required after trimming, so "5" fails
                            // instead of being read as 50 or 05.
                            if (strRight.Length != 2)
                            {
                                bOK = false;
                            }
                        }

                        if (!bOK)
                        {
                            strMsg = "Splitting Mismatch...";
                            CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Warning, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2Nums", strMsg);
                        }
                    }
                    if (bOK)
                    {
                        bOkShekel = true;
                        // The outputs are zeroed as soon as the split succeeds. A later parse
                        // failure therefore leaves 0 in both, while an earlier failure leaves them
                        // as they were passed in.
                        dwShekels = 0;
                        bOKArg = true;
                        byAgorot = 0;

                        if (!String.IsNullOrEmpty(strLeft))
                        {
                            // An empty left part, as in ".50", skips parsing and leaves 0 units.
                            // uint.TryParse rejects values above 4,294,967,295 and grouped input
                            // such as "1,234".
                            bOkShekel = uint.TryParse(strLeft,out dwNum);
                        }
                        if (!String.IsNullOrEmpty(strRight))
                        {
                            // The hundredths text is two characters here, so a successful parse
                            // gives a value from 0 to 99.
                            bOKArg = byte.TryParse(strRight, out byGuf);
                        }

                        if ((!bOkShekel) || (!bOKArg))
                        {
                            bOK = false;
                            strMsg = "Conversion Mismatch...";
                            if (!bOkShekel)
                            {

                                strMsg += ("[Shekels=\"" + strLeft + "\"] , ");
                            }
                            if (!bOKArg)
                            {
                                strMsg += ("[Agorot=\"" + strRight + "\"].");
                            }
                            CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Warning, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2Nums", strMsg);
                        }
                    }

                    if (bOK)
                    {
                        dwShekels = dwNum;
                        byAgorot = byGuf;
                    }

                    /* Output Handling */
                    strMsg = "End(";
                    strMsg += ((bOK) ? ("OK): Skl=" + dwNum.ToString() + " , Agr=" + byGuf.ToString() + ").") : "Error)...");
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Info, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2Nums", strMsg);

                    return bOK;
                }
                catch (Exception exc)
                {
                    string strMsg = "Fatal Error..." + exc.Message;
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Error, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertStrNums2Nums", strMsg);
                    return false;
                }
            }

            /// <summary>
            /// Formats an amount as digits: whole units with the current culture's group separators
            /// and no decimals ("N0"), then, when the hundredths are non-zero, a literal '.' and
            /// two digits. Under a comma-grouping culture, 1234 and 5 give "1,234.05", and 1234 and
            /// 0 give "1,234". Hundredths over 99 fail, and iMaxLen is checked only against a
            /// minimum of 2 or 4.
            /// </summary>
            public static bool bConvertMoney2StrNum(uint dwShekels, byte byAgorot, StringBuilder strbNum, int iMaxLen)
            {
                try
                {
                    bool bOK;
                    string strMsg;
                    string strSkl, strArg;

                    strMsg = "Start(Skl=" + dwShekels.ToString() + " , Argt=" + byAgorot.ToString() + "MaxLen=" + iMaxLen.ToString() + ").";
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrNum", strMsg);

                    bOK = true;
                    strSkl = "";
                    strArg = "";

                    if (strbNum == null)
                    {
                        bOK = false;
                    }
                    else if (byAgorot > 99)
                    {
                        bOK = false;
                    }
                    else if (byAgorot == 0)
                    {
                        if (iMaxLen < 2)
                        {
                            bOK = false;
                        }
                    }
                    else if (byAgorot > 0)
                    {
                        if (iMaxLen < 4)
                        {
                            bOK = false;
                        }
                    }
                    if (!bOK)
                    {
                        strMsg = "Input Params Mismatch (NULL String / iMaxLen / byAgorot)...";
                        CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Warning, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrNum", strMsg);
                    }

                    if (bOK)
                    {
                        string sTmp = dwShekels.ToString("N0");
                        // "D2" pads the hundredths to two digits, so 5 becomes "05".
                        strArg = byAgorot.ToString("D2");
                        strSkl = sTmp;
                        if (byAgorot > 0)
                        {
                            strSkl += ("." + strArg);
                        }
                    }

                    if (bOK)
                    {
                        strbNum.Remove(0, strbNum.Length);
                        strbNum.Append(strSkl);
                    }

                    /* Output Handling */
                    strMsg = "End(";
                    strMsg += ((bOK) ? ("OK): \"" + strSkl + "\".") : "Error)...");
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Info, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrNum", strMsg);

                    return bOK;
                }
                catch (Exception exc)
                {
                    string strMsg = "Fatal Error..." + exc.Message;
                    CM_Interface.Utils.DebugViewer.DebugView.Write(CM_Interface.Utils.DebugViewer.DebugView.MsgTypes.Error, CM_Interface.Utils.DebugViewer.DebugView.MsgSubTypes.None, "CMPrint", "bConvertMoney2StrNum", strMsg);
                    return false;
                }
            }
            #endregion

        #endregion
    }
}
