/*
 * Validates and converts cheque data between three forms: a fixed-width 27-digit file line, a
 * cheque-properties struct, and a punctuated code line, and also checks a set of archive
 * properties. eGet_ChqProps first runs eCheck on the file line, then slices it into five fields at
 * fixed offsets and derives "slim" forms without leading zeros. eGet_CodeLine runs eCheck on the
 * struct, then joins its fields with ':', '<' and '>' separators. Every method returns a result
 * code that the code treats as success while it is below ERR_Start, stops at the first error
 * found, and logs its start and end through DebugView. Any exception is turned into ERR_General.
 * The methods are static and keep no shared state.
 */
using System;
using System.Text;

using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

using CI3CFL_Ifc.Utils.DebugViewer;

using CI3DF_Ifc;

namespace CI3CFL_Ifc
{
    public partial class sclsCI3CFL_Ifc
    {
        //---------- Services ---------------------------------------------------------
        //  - eCheck
        //  - eGet_ChqProps
        //  - eGet_CodeLine
        //-----------------------------------------------------------------------------
        #region SERVICES

        #region eCheck_FileLine
        public static CI3CFLIFC_ResultType eCheck(string strFileLine, CI3CFL_FileLineType eFileLineType)
        {
            // The log buffer is built before the try and reused for every later message.
            // Concatenating a null strFileLine yields empty text here rather than an exception.
            String strMethName = "Start(\"" + strFileLine + "\", Type=" + eFileLineType.ToString() + ").";

            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(FileLine)", strMethName);

                CI3CFLIFC_ResultType uiResult = CI3CFLIFC_ResultType.OK;

                //
                uiResult = CI3CFLIFC_ResultType.OK;
                // Holds the trimmed length, so it is only meaningful once the emptiness guard has
                // passed.
                int iFileLineLen = 0;
                //

                #region Determinants (Empty[Input] / Length / Content)
                //
                if (String.IsNullOrWhiteSpace(strFileLine)) // Empty name...
                {
                    // Null, empty and whitespace-only lines all stop here, which keeps a null line
                    // from ever reaching the Trim call below.
                    uiResult = CI3CFLIFC_ResultType.ERR_FileLine_Empty;
                    strMethName = "FileLine Failure: Empty...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(FileLine)", strMethName);
                }

                // Results below ERR_Start count as success throughout. Each later step runs only
                // while no error has been set, so the first failure found is the one returned.
                if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                {
                    // Length is measured after trimming, so surrounding whitespace is tolerated: a
                    // 27-digit line padded with spaces on both sides still passes.
                    strFileLine = strFileLine.Trim();
                    iFileLineLen = strFileLine.Length;

                    // Only the Standard layout is handled; any other type value falls to the else
                    // branch and is reported as a type mismatch.
                    if (eFileLineType == CI3CFL_FileLineType.Standard)
                    {
                        // 27 = 10 cheque no + 2 bank no + 3 branch no + 2 op code + 10 account no,
                        // which matches the Substring offsets used in eGet_ChqProps.
                        if (iFileLineLen != 27)
                        {
                            uiResult = CI3CFLIFC_ResultType.ERR_FileLine_Length;
                            strMethName = "FileLine Length Mismatch(!=27)..." + iFileLineLen.ToString() + "...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(FileLine)", strMethName);
                        }

                        // Content is checked only after the length passes, so a line that is both
                        // the wrong length and non-numeric reports ERR_FileLine_Length.
                        if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                        {
                            foreach (char cEntry in strFileLine)
                            {
                                // This range test accepts only the ASCII digits '0' to '9'. Unlike
                                // char.IsDigit, it rejects other Unicode digits.
                                if (cEntry < '0' || cEntry > '9') // Only Digits...
                                {
                                    uiResult = CI3CFLIFC_ResultType.ERR_FileLine_Content;
                                    strMethName = "FileLine Content Mismatch (Not Only Digits)...\"" + cEntry.ToString() + "\"...\"" + strFileLine + "\"...";
                                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(FileLine)", strMethName);

                                    // Stops at the first offending character, which is the one
                                    // named in the warning just logged.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any non-Standard type is rejected before its length or content is looked
                        // at.
                        uiResult = CI3CFLIFC_ResultType.ERR_FileLine_TypeMismatch;
                        strMethName = "FileLine-Type Mismatch...(" + eFileLineType.ToString() + ").";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(FileLine)", strMethName);
                    }
                }
                #endregion

                strMethName = "End(" + uiResult.ToString() + ").";
                // The log level comes from the numeric value of the result: below 1000 is
                // informational, anything else is a warning. This threshold is separate from the
                // ERR_Start comparisons that decide success.
                DebugView.Write(((int)uiResult < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(FileLine)", strMethName);
                return uiResult;
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(FileLine)", strMsg);
                // Callers never see an exception from this method; every unexpected failure
                // collapses into ERR_General, and only the log keeps the message.
                return CI3CFLIFC_ResultType.ERR_General;
            }
        }
        #endregion

        #region eCheck_ChqProps
        /// <summary>
        /// Validates a cheque-properties struct in three stages, each run only if the previous one
        /// passed: the bValid flag, then exact field lengths, then digit-only content.
        /// </summary>
        public static CI3CFLIFC_ResultType eCheck(CI3CFL_ChequeProps_Str sChqProps)
        {
            try
            {
                // The struct's ToString is used for logging inside the try, so a failure while
                // formatting it is also reported as ERR_General.
                String strMethName = "Start(" + sChqProps.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ChqProps)", strMethName);

                CI3CFLIFC_ResultType uiResult = CI3CFLIFC_ResultType.OK;

                //
                uiResult = CI3CFLIFC_ResultType.OK;
                //

                #region Determinants (Valid[...] / Length [Input] / Content)
                //
                if (!sChqProps.bValid)
                {
                    // A struct whose bValid is false is rejected without looking at its fields.
                    // eGet_ChqProps sets bValid only after all fields were sliced and the slim
                    // forms derived.
                    uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_NotValid;
                    strMethName = "Cheque-Props Not Valid...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ChqProps)", strMethName);
                } // Must be Valid...

                if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                {
                    // The else-if chain stops at the first bad field, in this fixed order: cheque
                    // no, slim cheque no, bank, branch, op code, account, slim account. Full
                    // fields need exact lengths (10, 2, 3, 2, 10), while slim fields only need to
                    // be non-blank. A slim failure reports the same code as its full field, so the
                    // code alone cannot tell them apart.
                    if ( String.IsNullOrWhiteSpace(sChqProps.strChequeNo) || sChqProps.strChequeNo.Length != 10) // Cheque-No...
                        uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_ChequeNo;
                    else if (String.IsNullOrWhiteSpace(sChqProps.strChequeNo_slim) || sChqProps.strChequeNo_slim.Length <= 0) // Cheque-No (Slim)...
                        uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_ChequeNo;
                    else if (String.IsNullOrWhiteSpace(sChqProps.strBankNo) || sChqProps.strBankNo.Length != 2) // Bank-No...
                        uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_BankNo;
                    else if (String.IsNullOrWhiteSpace(sChqProps.strBranchNo) || sChqProps.strBranchNo.Length != 3) // Branch-No...
                        uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_BranchNo;
                    else if (String.IsNullOrWhiteSpace(sChqProps.strOpCode) || sChqProps.strOpCode.Length != 2) // Op-Code...
                        uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_OpCode;
                    else if (String.IsNullOrWhiteSpace(sChqProps.strAccountNo) || sChqProps.strAccountNo.Length != 10) // Account-No...
                        uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_AccountNo;
                    else if (String.IsNullOrWhiteSpace(sChqProps.strAccountNo_slim) || sChqProps.strAccountNo_slim.Length <= 0) // Account-No (Slim)...
                        uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_AccountNo;

                    // Whichever length check failed, a single warning names the result code.
                    if (uiResult >= CI3CFLIFC_ResultType.ERR_Start)
                    {
                        strMethName = "Cheque-Props Field-Length Failure..." + uiResult.ToString() + "...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ChqProps)", strMethName);
                    }
                }

                // The digit checks follow the same field order as the length checks, and each runs
                // only while no error is set. A field can pass the length test yet fail here:
                // "00001234A5" has 10 characters but contains a letter.
                if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                {
                    // - Cheque-No...
                    foreach (char cEntry in sChqProps.strChequeNo)
                    {
                        if (cEntry < '0' || cEntry > '9') // Only Digits...
                        {
                            uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_ChequeNo;
                            break;
                        }
                    }
                    // - Cheque-No (Slim)...
                    if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                    {
                        // The slim cheque number, for example "1234" derived from "0000001234",
                        // must also be all digits.
                        foreach (char cEntry in sChqProps.strChequeNo_slim)
                        {
                            if (cEntry < '0' || cEntry > '9') // Only Digits...
                            {
                                uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_ChequeNo;
                                break;
                            }
                        }
                    }

                    // - Bank-No...
                    if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                    {
                        // Bank no: exactly 2 characters by now, and both must be digits.
                        foreach (char cEntry in sChqProps.strBankNo)
                        {
                            if (cEntry < '0' || cEntry > '9') // Only Digits...
                            {
                                uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_BankNo;
                                break;
                            }
                        }
                    }
                    // - Branch-No...
                    if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                    {
                        // Branch no: exactly 3 characters by now, and each must be a digit.
                        foreach (char cEntry in sChqProps.strBranchNo)
                        {
                            if (cEntry < '0' || cEntry > '9') // Only Digits...
                            {
                                uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_BranchNo;
                                break;
                            }
                        }
                    }
                    // - Op-Code...
                    if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                    {
                        // Op code: exactly 2 characters by now, and both must be digits.
                        foreach (char cEntry in sChqProps.strOpCode)
                        {
                            if (cEntry < '0' || cEntry > '9') // Only Digits...
                            {
                                uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_OpCode;
                                break;
                            }
                        }
                    }
                    // - Account-No...
                    if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                    {
                        // Account no: exactly 10 characters by now, and each must be a digit.
                        foreach (char cEntry in sChqProps.strAccountNo)
                        {
                            if (cEntry < '0' || cEntry > '9') // Only Digits...
                            {
                                uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_AccountNo;
                                break;
                            }
                        }
                    }
                    // - Account-No (Slim)...
                    if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                    {
                        // The slim account number has variable length, but every character must
                        // still be a digit.
                        foreach (char cEntry in sChqProps.strAccountNo_slim)
                        {
                            if (cEntry < '0' || cEntry > '9') // Only Digits...
                            {
                                uiResult = CI3CFLIFC_ResultType.ERR_ChqProps_Content_AccountNo;
                                break;
                            }
                        }
                    }

                    // One warning is logged for whichever content check failed first.
                    if (uiResult >= CI3CFLIFC_ResultType.ERR_Start)
                    {
                        strMethName = "Cheque-Props Field-Content Failure..." + uiResult.ToString() + "...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ChqProps)", strMethName);
                    }
                }
                #endregion

                strMethName = "End(" + uiResult.ToString() + ").";
                // The end-of-call log level uses the same numeric threshold of 1000 as the other
                // methods.
                DebugView.Write(((int)uiResult < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ChqProps)", strMethName);
                return uiResult;
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ChqProps)", strMsg);
                // Any exception becomes ERR_General, with only its message kept in the log.
                return CI3CFLIFC_ResultType.ERR_General;
            }
        }
        #endregion

        #region eCheck_ArchiveProps
        /// <summary>
        /// Checks archive properties: the archive directory must exist on disk, then the image
        /// entries F1, F2, R1, R2 and M are checked in that order. An image is examined only when
        /// bEnabled, and it fails only when bExist is true and its short or full file name is
        /// blank. Whether the image files exist on disk is not checked.
        /// </summary>
        public static CI3CFLIFC_ResultType eCheck(sclsCI3DF_Ifc.ArchiveProps sArchiveProps)
        {
            try
            {
                String strMethName = "Start(" + sArchiveProps.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ArchiveProps)", strMethName);

                CI3CFLIFC_ResultType uiResult = CI3CFLIFC_ResultType.OK;

                //
                uiResult = CI3CFLIFC_ResultType.OK;
                //
                if (String.IsNullOrWhiteSpace(sArchiveProps.strPath) || !Directory.Exists(sArchiveProps.strPath)) // Archive Path...
                {
                    // This branch covers both a blank path and a path for which Directory.Exists
                    // returns false, so this check depends on the live file system.
                    uiResult = CI3CFLIFC_ResultType.ERR_ArchiveProps_Path;
                    strMethName = "Archive Path EmptyName/Missing...\"" + sArchiveProps.strPath + "\"...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ArchiveProps)", strMethName);
                }

                // - Image F1...
                if (uiResult < CI3CFLIFC_ResultType.ERR_Start && sArchiveProps.F1.bEnabled)
                {
                    // An enabled image marked as not existing passes whatever its names hold; only
                    // an existing one needs both names filled in.
                    if (sArchiveProps.F1.bExist && (String.IsNullOrWhiteSpace(sArchiveProps.F1.strFileName) || String.IsNullOrWhiteSpace(sArchiveProps.F1.strFileNameFull)))
                    {
                        uiResult = CI3CFLIFC_ResultType.ERR_ArchiveProps_F1;
                        strMethName = "Archive Image F1 Empty Name/Path...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ArchiveProps)", strMethName);
                    }
                }
                // - Image F2...
                if (uiResult < CI3CFLIFC_ResultType.ERR_Start && sArchiveProps.F2.bEnabled)
                {
                    // The same rule is applied to F2, and it is reached only if the path and F1
                    // passed.
                    if (sArchiveProps.F2.bExist && (String.IsNullOrWhiteSpace(sArchiveProps.F2.strFileName) || String.IsNullOrWhiteSpace(sArchiveProps.F2.strFileNameFull)))
                    {
                        uiResult = CI3CFLIFC_ResultType.ERR_ArchiveProps_F2;
                        strMethName = "Archive Image F2 Empty Name/Path...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ArchiveProps)", strMethName);
                    }
                }
                // - Image R1...
                if (uiResult < CI3CFLIFC_ResultType.ERR_Start && sArchiveProps.R1.bEnabled)
                {
                    // The same rule is applied to R1.
                    if (sArchiveProps.R1.bExist && (String.IsNullOrWhiteSpace(sArchiveProps.R1.strFileName) || String.IsNullOrWhiteSpace(sArchiveProps.R1.strFileNameFull)))
                    {
                        uiResult = CI3CFLIFC_ResultType.ERR_ArchiveProps_R1;
                        strMethName = "Archive Image R1 Empty Name/Path...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ArchiveProps)", strMethName);
                    }
                }
                // - Image R2...
                if (uiResult < CI3CFLIFC_ResultType.ERR_Start && sArchiveProps.R2.bEnabled)
                {
                    // The same rule is applied to R2.
                    if (sArchiveProps.R2.bExist && (String.IsNullOrWhiteSpace(sArchiveProps.R2.strFileName) || String.IsNullOrWhiteSpace(sArchiveProps.R2.strFileNameFull)))
                    {
                        uiResult = CI3CFLIFC_ResultType.ERR_ArchiveProps_R2;
                        strMethName = "Archive Image R2 Empty Name/Path...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ArchiveProps)", strMethName);
                    }
                }
                // - Code Line (MICR) Image...
                if (uiResult < CI3CFLIFC_ResultType.ERR_Start && sArchiveProps.M.bEnabled)
                {
                    // The same rule is applied to the code-line image M, the last entry checked.
                    if (sArchiveProps.M.bExist && (String.IsNullOrWhiteSpace(sArchiveProps.M.strFileName) || String.IsNullOrWhiteSpace(sArchiveProps.M.strFileNameFull)))
                    {
                        uiResult = CI3CFLIFC_ResultType.ERR_ArchiveProps_M;
                        strMethName = "Archive Image M Empty Name/Path...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ArchiveProps)", strMethName);
                    }
                }

                strMethName = "End(" + uiResult.ToString() + ").";
                DebugView.Write(((int)uiResult < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ArchiveProps)", strMethName);
                // Returns OK unless one of the checks above set an error; only the first failing
                // entry is reported.
                return uiResult;
            }
            catch (Exception ex)
            {
                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eCheck(ArchiveProps)", strMsg);
                return CI3CFLIFC_ResultType.ERR_General;
            }
        }
        #endregion

        #region eGet_ChqProps
        /// <summary>
        /// Decodes a Standard file line into a cheque-properties struct returned through sChqProps.
        /// The caller's struct is overwritten even on failure, so its previous contents are never
        /// kept.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_ChqProps(string strFileLine, CI3CFL_FileLineType eFileLineType, ref CI3CFL_ChequeProps_Str sChqProps)
        {
            String strMethName = "Start(\"" + strFileLine + "\", Type=" + eFileLineType.ToString() + ").";

            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ChqProps", strMethName);

                CI3CFLIFC_ResultType uiResult = CI3CFLIFC_ResultType.OK;

                //
                uiResult = CI3CFLIFC_ResultType.OK;
                // The output is reset at once, so on any error path the caller sees a freshly
                // constructed struct. Fields are filled into the local copy sChequeProps, which
                // reaches the caller only after everything succeeds.
                sChqProps = new CI3CFL_ChequeProps_Str(0);
                CI3CFL_ChequeProps_Str sChequeProps = new CI3CFL_ChequeProps_Str(0);
                //

                #region Get Cheque-Props...
                //
                uiResult = eCheck(strFileLine, eFileLineType);

                // eCheck trimmed only its own copy of the string, so the line is trimmed again
                // here. Without this, leading spaces would shift every Substring offset below.
                if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                {
                    strFileLine = strFileLine.Trim();
                }

                strMethName = "File-Line " + (uiResult < CI3CFLIFC_ResultType.ERR_Start ? "OK - " + uiResult.ToString() + "." : "Failure..." + uiResult.ToString() + "...");
                // The log level comes from the numeric value of the result, using the same
                // threshold of 1000 as the end log.
                DebugView.Write(((int)uiResult < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ChqProps", strMethName);

                if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                {
                    if (eFileLineType == CI3CFL_FileLineType.Standard)
                    {
                        // Fixed slices: chars 0-9 cheque no, 10-11 bank no, 12-14 branch no, 15-16
                        // op code, 17-26 account no. For example, "000000123401002030000056789"
                        // gives "0000001234", "01", "002", "03" and "0000056789". Each slice has
                        // its own catch that sets a field-specific code; if several failed, the
                        // last one's code would win.
                        try { sChequeProps.strChequeNo = strFileLine.Substring(0, 10); }
                        catch { sChequeProps.strChequeNo = ""; uiResult = CI3CFLIFC_ResultType.ERR_FileLine_Content_ChequeNo; }

                        try { sChequeProps.strBankNo = strFileLine.Substring(10, 2); }
                        catch { sChequeProps.strBankNo = ""; uiResult = CI3CFLIFC_ResultType.ERR_FileLine_Content_BankNo; }

                        try { sChequeProps.strBranchNo = strFileLine.Substring(12, 3); }
                        catch { sChequeProps.strBranchNo = ""; uiResult = CI3CFLIFC_ResultType.ERR_FileLine_Content_BranchNo; }

                        try { sChequeProps.strOpCode = strFileLine.Substring(15, 2); }
                        catch { sChequeProps.strOpCode = ""; uiResult = CI3CFLIFC_ResultType.ERR_FileLine_Content_OpCode; }

                        try { sChequeProps.strAccountNo = strFileLine.Substring(17, 10); }
                        catch { sChequeProps.strAccountNo = ""; uiResult = CI3CFLIFC_ResultType.ERR_FileLine_Content_AccountNo; }

                        // Slim forms are derived only when every slice succeeded.
                        if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                        {
                            // - (Slim) CnAn...
                            string strEntryNos = sChequeProps.strChequeNo;
                            if (!String.IsNullOrWhiteSpace(strEntryNos))
                            {
                                strEntryNos = strEntryNos.Trim();
                                // Stripping leading zeros turns "0000001234" into "1234". An
                                // all-zero field becomes empty and is replaced with "0", so a slim
                                // field is never blank.
                                strEntryNos = strEntryNos.TrimStart(new char[] { '0' });
                                sChequeProps.strChequeNo_slim = (String.IsNullOrWhiteSpace(strEntryNos) ? "0" : strEntryNos);
                            }

                            strEntryNos = sChequeProps.strAccountNo;
                            if (!String.IsNullOrWhiteSpace(strEntryNos))
                            {
                                strEntryNos = strEntryNos.Trim();
                                strEntryNos = strEntryNos.TrimStart(new char[] { '0' });
                                // The same derivation is applied to the account number:
                                // "0000056789" becomes "56789".
                                sChequeProps.strAccountNo_slim = (String.IsNullOrWhiteSpace(strEntryNos) ? "0" : strEntryNos);
                            }

                            // bValid is set only here, at the end of a fully successful decode,
                            // and eCheck(ChqProps) rejects any struct without it.
                            sChequeProps.bValid = true;
                        }
                    }
                    else
                    {
                        // A non-Standard type leaves the output as the blank struct from the
                        // reset.
                        uiResult = CI3CFLIFC_ResultType.ERR_FileLine_TypeMismatch;
                        strMethName = "FileLine-Type Mismatch...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ChqProps", strMethName);
                    }
                }

                if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                {
                    // This is the only point where decoded data reaches the caller.
                    sChqProps = sChequeProps;
                }
                #endregion

                // The end log shows the output struct, which is the blank reset one when decoding
                // failed.
                strMethName = "End(" + uiResult.ToString() + ") - \"" + sChqProps.ToString() + "\".";
                DebugView.Write(((int)uiResult < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ChqProps", strMethName);
                return uiResult;
            }
            catch (Exception ex)
            {
                // The output is reset again so an exception partway through cannot leave partial
                // data. The inner try keeps the catch block itself from throwing.
                try { sChqProps = new CI3CFL_ChequeProps_Str(0); }
                catch { }

                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ChqProps", strMsg);
                // Callers see ERR_General instead of the exception.
                return CI3CFLIFC_ResultType.ERR_General;
            }
        }// Decxoding a File-Line...
        #endregion

        #region eGet_CodeLine
        /// <summary>
        /// Encodes a cheque-properties struct as a code line: ':' cheque '&lt;' bank ':' branch+op
        /// '&gt;' account '&lt;'. bLeadingZero chooses the full 10-digit numbers; otherwise the
        /// slim forms are used. On failure strCodeLine is left empty.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_CodeLine(CI3CFL_ChequeProps_Str sChqProps, bool bLeadingZero, ref string strCodeLine)
        {
            try
            {
                String strMethName = "Start(" + sChqProps.ToString() + ", Leading-Zeros " + (bLeadingZero ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_CodeLine(ChqProps)", strMethName);

                CI3CFLIFC_ResultType uiResult = CI3CFLIFC_ResultType.OK;

                //
                uiResult = CI3CFLIFC_ResultType.OK;
                int iStrLen = 0;
                // The output is cleared up front, so every failure path returns an empty code
                // line.
                strCodeLine = "";
                string strCodeLineLocal = "";
                //

                #region Get CodeLine...
                //
                uiResult = eCheck(sChqProps);

                // The struct is validated first, so every field used below is known to be all
                // digits with the expected length.
                strMethName = "Cheque-Props " + (uiResult < CI3CFLIFC_ResultType.ERR_Start ? "OK - " + uiResult.ToString() + "." : "Failure..." + uiResult.ToString() + "...");
                DebugView.Write(((int)uiResult < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_CodeLine(ChqProps)", strMethName);

                if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                {
                    // For the example fields, slim gives ":1234<01:00203>56789<" and full gives
                    // ":0000001234<01:00203>0000056789<". Bank and branch are separated by ':',
                    // while branch and op code are joined with no separator.
                    strCodeLineLocal = ((!bLeadingZero) ? (":" + sChqProps.strChequeNo_slim + "<" + sChqProps.strBankNo + ":" + sChqProps.strBranchNo + sChqProps.strOpCode + ">" + sChqProps.strAccountNo_slim + "<") : (":" + sChqProps.strChequeNo + "<" + sChqProps.strBankNo + ":" + sChqProps.strBranchNo + sChqProps.strOpCode + ">" + sChqProps.strAccountNo + "<"));

                    // Only the full form has a fixed length: 5 separators + 10 + 2 + 3 + 2 + 10 =
                    // 32. Slim lengths vary with the number of leading zeros removed, so they are
                    // not checked.
                    if (bLeadingZero)
                    {
                        iStrLen = strCodeLineLocal.Length;
                        if (iStrLen != 32)
                        {
                            uiResult = CI3CFLIFC_ResultType.ERR_CodeLine_Length;
                            strMethName = "CodeLine Length Mismatch(!=32)..." + iStrLen.ToString() + "...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_CodeLine(ChqProps)", strMethName);
                        }
                    }

                    if (uiResult < CI3CFLIFC_ResultType.ERR_Start && String.IsNullOrWhiteSpace(strCodeLineLocal))
                    {
                        uiResult = CI3CFLIFC_ResultType.ERR_CodeLine_Empty;
                        strMethName = "Empty CodeLine..." + uiResult.ToString();
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_CodeLine(ChqProps)", strMethName);
                    }
                }

                if (uiResult < CI3CFLIFC_ResultType.ERR_Start)
                {
                    // The result is assigned to the caller only on success.
                    strCodeLine = strCodeLineLocal.Trim();
                }
                #endregion

                strMethName = "End(" + uiResult.ToString() + ") - \"" + strCodeLine + "\".";
                DebugView.Write(((int)uiResult < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_CodeLine(ChqProps)", strMethName);
                // Returns OK with the finished code line, or the first error with an empty string.
                return uiResult;
            }
            catch (Exception ex)
            {
                // The output is cleared again so an exception leaves no partial code line. The
                // inner try keeps the catch block itself from throwing.
                try { strCodeLine = ""; }
                catch { }

                String strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_CodeLine(ChqProps)", strMsg);
                return CI3CFLIFC_ResultType.ERR_General;
            }
        }// Encoding a Code-Line...
        #endregion

        #endregion
    }
}
