/*
 * Converts cheque file lines into code lines and archive properties through a chain of static
 * calls on this shared partial class. A line comes either from an internal queue, which
 * INFile_eReadPackage is called to refill before each read, or from a line the caller passes in.
 * eGet_CodeLine turns a line into cheque properties and those into a code line, while
 * eGet_ArchiveProps checks cheque properties and hands them to the document formatter. Every
 * method uses the same result-code bands: below 1000 is logged as info, 1000 to 1999 still counts
 * as success, and 2000 or more is a failure that leaves the ref outputs at their reset values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CI3CFL_Ifc.Utils.DebugViewer;

namespace CI3CFL_Ifc
{
    public partial class sclsCI3CFL_Ifc
    {
        #region Interface Functions
        /// <summary>
        /// Runs the two-stage conversion: eGet_ChqProps parses the file line into cheque
        /// properties, then the properties overload of eGet_CodeLine builds the code line from
        /// them. Both ref outputs are reset on entry and are filled only when the final result is
        /// below 2000, so a caller never sees half-converted data.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_CodeLine
            (
            string strFileLine,
            CI3CFL_FileLineType eFileLineType,
            bool bLeadingZero,
            ref CI3CFL_ChequeProps_Str sChqProps,
            ref string strCodeLine
            )
        {
            try 
            {
                CI3CFLIFC_ResultType eRes, eRes2;
                CI3CFL_ChequeProps_Str sChqProps_Final;
                string strCodeLine_Final;
                
                // Logs the call arguments before any work, so a failing call can be traced back to
                // its exact input line and flags.
                string strDbg = "Start(\"" + strFileLine + "\", Type=" + eFileLineType.ToString() +
                                                    ", Leading-Zeros " + (bLeadingZero ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_CodeLine(FileLine)", strDbg);

                eRes = CI3CFLIFC_ResultType.OK;
                // Resetting the ref outputs first means every early failure path returns an empty
                // code line and default properties, not whatever the caller passed in.
                strCodeLine = "";
                strCodeLine_Final = "";
                sChqProps = new CI3CFL_ChequeProps_Str(0);
                sChqProps_Final = new CI3CFL_ChequeProps_Str(0);

                //------------------------------------------------------
                //==> Get-ChqProps from File-Line...
                eRes = eGet_ChqProps(strFileLine, eFileLineType, ref sChqProps_Final);
                
                // The text and the log level use different thresholds: a result from 1000 to 1999
                // still reads OK here but is written at Error level, while below 1000 it is
                // written at Info level.
                strDbg = "File-Line To ChqProps Conversion " +
                            ((int)eRes < 2000 ? "OK" + "(" + eRes.ToString() + ") - " + "<" + sChqProps_Final.ToString()
                            + ">." : "Failure..." + eRes.ToString() + "...");
                DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_CodeLine(FileLine)", strDbg);

                //------------------------------------------------------
                //==> ChqProps ended OK (Not-Finite Errror) ?
                if ((int)eRes < 2000)
                {
                    //--------------------------------------------------
                    //==> Generate CodeLine from ChqProps...
                    eRes2 = eGet_CodeLine(sChqProps_Final, bLeadingZero, ref strCodeLine_Final);
                    // eMerge combines the parse result and the code-line result into one code, so
                    // the outcome of the first stage is carried into the value this method
                    // returns.
                    eRes = eMerge(eRes, eRes2);
                    strDbg = "ChqProps To Code-Line Conversion " +
                                ((int)eRes < 2000 ? "OK" + "(" + eRes.ToString() + ") - " +
                                " \"" + strCodeLine_Final + "\"." : "Failure..." + eRes.ToString() + "...");
                    DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3CFL_Ifc", "eGet_CodeLine(FileLine)", strDbg);
                }

                //------------------------------------------------------
                //==> Final OK / NotOK?
                if ((int)eRes < 2000)
                {
                    // Outputs are copied only on success. For example, if eGet_ChqProps returns a
                    // code of 2000 or more, the second stage is skipped and the caller gets an
                    // empty code line and the properties as reset at the start.
                    sChqProps = sChqProps_Final;
                    strCodeLine = strCodeLine_Final;
                }
                strDbg = "End(" + eRes.ToString() + ") - \"" + strCodeLine + "\" / <" + sChqProps.ToString() + ">.";
                DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_CodeLine(FileLine)", strDbg);
                return (eRes);
                }
            catch (Exception ex)
                {
                // Clearing the outputs is wrapped in its own try with an empty catch, so the error
                // log line and the ERR_General return still happen even if the reset throws.
                try
                    {
                    strCodeLine = "";
                    sChqProps = new CI3CFL_ChequeProps_Str(0);
                    }
                catch { }
                string strDbg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_CodeLine(FileLine)", strDbg);
                return (CI3CFLIFC_ResultType.ERR_General);
                }
            }
        /// <summary>
        /// Wrapper for callers that need only the code line: it delegates to the full overload and
        /// discards the cheque properties, which appear only in its debug log.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_CodeLine
            (
            string strFileLine,
            CI3CFL_FileLineType eFileLineType,
            bool bLeadingZero,
            ref string strCodeLine
            )
            {
            try
                {
                CI3CFLIFC_ResultType eRes;
                CI3CFL_ChequeProps_Str sChqProps;
                string strCodeLine_Final;

                string strDbg = "Start(\"" + strFileLine + "\", Type=" + eFileLineType.ToString() +
                                                        ", Leading-Zeros " + (bLeadingZero ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_CodeLine(FileLine[Wrp1])", strDbg);

                eRes = CI3CFLIFC_ResultType.OK;
                // Reset up front, so any failure, including one inside the delegated call, returns
                // an empty code line.
                strCodeLine = "";
                strCodeLine_Final = "";
                sChqProps = new CI3CFL_ChequeProps_Str(0);

                //------------------------------------------------------
                //==> Generate Code-Line...
                eRes = eGet_CodeLine(strFileLine, eFileLineType, bLeadingZero, ref sChqProps, ref strCodeLine_Final);

                strDbg = "File-Line To CodeLine Conversion " +
                            ((int)eRes < 2000 ? "OK" + "(" + eRes.ToString() + ")" + " - " + "\"" + strCodeLine_Final
                            + "\" / <" + sChqProps.ToString() + ">." : "Failure..." + eRes.ToString() + "...");
                DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_CodeLine(FileLine[Wrp1])", strDbg);

                //------------------------------------------------------
                //==> Final OK / NotOK?
                if ((int)eRes < 2000)
                {
                    // Only a result below 2000 publishes the code line; otherwise strCodeLine
                    // stays empty.
                    strCodeLine = strCodeLine_Final;                    
                }
                strDbg = "End(" + eRes.ToString() + ") - \"" + strCodeLine + "\".";
                DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_CodeLine(FileLine[Wrp1])", strDbg);
                return (eRes);
                }
            catch (Exception ex)
                {
                try
                    {
                    // Same guarded reset as the other overload, so the catch path always reaches
                    // the error log and the ERR_General return.
                    strCodeLine = "";
                    }
                catch { }
                string strDbg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_CodeLine(FileLine[Wrp1])", strDbg);
                return (CI3CFLIFC_ResultType.ERR_General);
                }
            }

        /// <summary>
        /// Convenience entry point that always reads from the queue source; it passes an empty last
        /// line because the Queue branch of the core overload never reads that argument.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_FileLine
            (
            CI3CFL_FileLineType FileLine_eType,
            ref string strFileLine
            )
            {
            try
                {
                CI3CFLIFC_ResultType eRes;
                string strFileLine_Final;

                string strDbg = "Start(" + "Type=" + FileLine_eType.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_FileLine(FromQueue)", strDbg);

                eRes = CI3CFLIFC_ResultType.OK;
                // Cleared first so a failed queue read hands back an empty line.
                strFileLine = "";
                strFileLine_Final = "";
                
                eRes = eGet_FileLine(CI3CFL_FileLineSrc.Queue, FileLine_eType, "", ref strFileLine_Final);
                //------------------------------------------------------
                //==> Final OK / NotOK?
                if ((int)eRes < 2000)
                {
                    // The line is published only for a result below 2000, for example not when the
                    // queue reports ERR_Queue_Empty.
                    strFileLine = strFileLine_Final;                    
                }
                strDbg = "End(" + eRes.ToString() + ") - \"" + strFileLine + "\"" + ".";
                DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_FileLine(FromQueue)", strDbg);
                return (eRes);
                }
            catch (Exception ex)
                {
                try
                    {
                    strFileLine = "";
                    }
                catch { }
                string strDbg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_FileLine(FromQueue)", strDbg);
                return (CI3CFLIFC_ResultType.ERR_General);
                }
            }
        /// <summary>
        /// Fetches one file line from the chosen source. Queue reads from the internal queue and
        /// skips blank lines, LastRead returns strFileLine_Last, and any other source value fails
        /// with ERR_InputParams. The output is set only when the result is below 2000.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_FileLine
            (
            CI3CFL_FileLineSrc FileLine_eSrc,
            CI3CFL_FileLineType FileLine_eType,
            string strFileLine_Last,
            ref string strFileLine
            )
            {
            try
                {
                CI3CFLIFC_ResultType eRes;
                Boolean bLoopOn;
                int iLoopCntr;
                string strFileLine_Final;

                string strDbg = "Start(Src=" + FileLine_eSrc.ToString() + ", " + "Type=" + FileLine_eType.ToString() + ") - " +
                                "Last=\"" + strFileLine_Last + "\"" + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_FileLine", strDbg);

                eRes = CI3CFLIFC_ResultType.OK;
                // Loop state matters only in the Queue case; the other sources never enter the
                // loop.
                bLoopOn = false;
                iLoopCntr = 0;
                strFileLine = "";
                strFileLine_Final = "";
                // Shared log level, set by the read step inside the loop and again at the final
                // log line.
                DebugView.MsgTypes eMsgTyp = DebugView.MsgTypes.InfoEx;
                switch (FileLine_eSrc)
                    {
                    case CI3CFL_FileLineSrc.Queue:
                        {
                        // Each pass refills the queue, stops with ERR_Queue_Empty if the count is
                        // zero or less, returns the first non-blank line trimmed, and counts blank
                        // lines. Three blank lines in a row (counter 1, 2, 3) end the loop with
                        // ERR_FileLine_Empty.
                        bLoopOn = true;
                        iLoopCntr = 0;
                        while (bLoopOn == true)
                            {
                            //--------------------------------------------------
                            //==> Initializations for this loop...
                            strFileLine_Final = "";
                            //--------------------------------------------------

                            INFile_eReadPackage();

                            //--------------------------------------
                            //==> Check if Queue is Empty...
                            //----------------------------------
                            if (Queue_iGetCount() <= 0)
                                {
                                //------------------------------
                                bLoopOn = false;
                                // eRes is changed only here and at the blank-line limit; a
                                // successful read leaves it at OK.
                                eRes = CI3CFLIFC_ResultType.ERR_Queue_Empty;
                                //------------------------------

                                strDbg = "[Loop]: No more File-Lines in Queue" + "..." + eRes.ToString();
                                DebugView.Write(DebugView.MsgTypes.Warning,
                                                DebugView.MsgSubTypes.None,
                                                "sclsCI3CFL_Ifc", "eGet_FileLine", strDbg);
                                }
                            //--------------------------------------

                            //--------------------------------------
                            //==> Read File-Line from Queue...
                            if (bLoopOn == true)
                                {
                                // Dequeues one line; only lines that are not null, empty or
                                // whitespace end the loop.
                                strFileLine_Final = Queue_strGetLine();

                                if (!(String.IsNullOrWhiteSpace(strFileLine_Final) == true))
                                    {
                                    //==> File-Line not Empty...
                                    strFileLine_Final = strFileLine_Final.Trim();
                                    // Clearing bLoopOn here also skips the counter step below, so
                                    // a successful read never counts as an attempt.
                                    bLoopOn = false;
                                    strDbg = "[Loop]: File-Line Read OK" + " - \"" + strFileLine_Final + "\".";
                                    eMsgTyp = DebugView.MsgTypes.InfoEx;
                                    }
                                else
                                    {
                                    //==> File-Line is Empty...
                                    strDbg = "[Loop]: File-Line Empty" + "...";
                                    // A blank line is logged as a warning and the loop keeps
                                    // running, so the counter step below runs for it.
                                    eMsgTyp = DebugView.MsgTypes.Warning;
                                    }
                                DebugView.Write(eMsgTyp,
                                                DebugView.MsgSubTypes.None,
                                                "sclsCI3CFL_Ifc", "eGet_FileLine", strDbg);
                                }
                            //--------------------------------------

                            //--------------------------------------
                            //==> Update Loop Counter...
                            if (bLoopOn == true)
                                {
                                // The counter grows only for blank lines; a queue that keeps
                                // yielding blanks is abandoned after the third so the loop cannot
                                // spin forever.
                                iLoopCntr++;
                                strDbg = "[Loop]: Loop-Counter = " + iLoopCntr.ToString();
                                // With a limit of 3, the fourth dequeue is never attempted even if
                                // non-blank lines follow in the queue.
                                if (iLoopCntr >= 3)
                                    {
                                    bLoopOn = false;
                                    eRes = CI3CFLIFC_ResultType.ERR_FileLine_Empty;
                                    strDbg = strDbg + " , " + "Max \"Read File-Line\" from Queue Reached" + "..." +
                                                eRes.ToString();
                                    }
                                DebugView.Write(DebugView.MsgTypes.Warning,
                                                DebugView.MsgSubTypes.None,
                                                "sclsCI3CFL_Ifc", "eGet_FileLine", strDbg);
                                }
                            //--------------------------------------
                            }
                        }
                        // The break follows the Queue block, so control goes straight to the
                        // shared success check.
                        break;
                    case CI3CFL_FileLineSrc.LastRead:
                        {
                        // Unlike the Queue case, the last-read line is passed through as given and
                        // is not trimmed.
                        if (!(String.IsNullOrWhiteSpace(strFileLine_Last) == true))
                            {
                            strFileLine_Final = strFileLine_Last;
                            strDbg = "Last-Read File-Line is " + "\"" + strFileLine_Final + "\"" + ".";
                            DebugView.Write(DebugView.MsgTypes.InfoEx,
                                            DebugView.MsgSubTypes.None,
                                            "sclsCI3CFL_Ifc", "eGet_FileLine", strDbg);
                            }
                        else
                            {
                            // A null, empty or whitespace last line is reported as
                            // ERR_FileLine_Empty, the same code the queue uses after three blank
                            // lines.
                            eRes = CI3CFLIFC_ResultType.ERR_FileLine_Empty;
                            strDbg = "Last-Read File-Line is Not-Valid" + "...";
                            DebugView.Write(DebugView.MsgTypes.Warning,
                                            DebugView.MsgSubTypes.None,
                                            "sclsCI3CFL_Ifc", "eGet_FileLine", strDbg);
                            }
                        }
                        break;
                    default:
                        // Catches enum values that do not match a known source; the numeric value
                        // is logged because ToString on such a value may give just a number.
                        eRes = CI3CFLIFC_ResultType.ERR_InputParams;
                        strDbg = "Unknown File-Line Source" + "..." + "(" + ((int)FileLine_eSrc).ToString() + ")" + "...";
                        DebugView.Write(DebugView.MsgTypes.Warning,
                                        DebugView.MsgSubTypes.None,
                                        "sclsCI3CFL_Ifc", "eGet_FileLine", strDbg);
                        break;
                    }

                //------------------------------------------------------
                //==> Final OK / NotOK?
                if ((int)eRes < 2000)
                    {
                    // On any failure code strFileLine keeps the empty string it was given on
                    // entry.
                    strFileLine = strFileLine_Final;
                    }

                strDbg = "End(" + eRes.ToString() + ") - \"" + strFileLine + "\"" + ".";
                // Same level rule as the other methods: below 1000 is InfoEx, anything higher,
                // warnings included, is Error.
                eMsgTyp = (int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error;
                DebugView.Write(eMsgTyp,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_FileLine", strDbg);
                return (eRes);
                }
            catch (Exception ex)
                {
                try
                    {
                    // Guarded reset so the error log and the ERR_General return always follow an
                    // exception.
                    strFileLine = "";
                    }
                catch { }
                string strDbg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_FileLine", strDbg);
                return (CI3CFLIFC_ResultType.ERR_General);
                }
            }
        #endregion

        /// <summary>
        /// Validates the cheque properties with eCheck, copies them into a document-formatter
        /// ChequeDetails, and calls the formatter's eGetArchiveProps. The formatter's raw result is
        /// returned through eResDF, and its band is mapped into this library's result codes.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_ArchiveProps
            (
            CI3CFL_ChequeProps_Str sChqProps,
            bool bLeadingZero,
            ref CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps sArchiveProps,
            ref CI3DF_Ifc.sclsCI3DF_Ifc.CI3DFIFC_ResultType eResDF
            )
            {
            try
                {
                CI3CFLIFC_ResultType eRes, eRes2;
                CI3DF_Ifc.sclsCI3DF_Ifc.CI3DFIFC_ResultType eResDF_2;
                CI3DF_Ifc.sclsCI3DF_Ifc.ChequeDetails sChqDtlsDF;
                CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps sArchPropsDF_Final;

                string strDbg = "Start(" + sChqProps.ToString() + ", " + 
                                "Leading-Zeros " + (bLeadingZero ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_(ChqProps)ArchiveProps", strDbg);

                eRes = CI3CFLIFC_ResultType.OK;
                eRes2 = CI3CFLIFC_ResultType.OK;
                // Both result codes start at 0 so that when eCheck fails and the formatter is
                // never called, eResDF still reports 0.
                eResDF = 0;
                eResDF_2 = 0;
                sChqDtlsDF = new CI3DF_Ifc.sclsCI3DF_Ifc.ChequeDetails(0);
                sArchiveProps = new CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps(0);
                sArchPropsDF_Final = new CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps(0);

                //--------------------------------------------------------
                eRes = eCheck(sChqProps);
                // A result from eCheck below 2000 lets the formatter call go ahead; a warning
                // there does not block it.
                strDbg = "Cheque-Props " + ((int)eRes < 2000 ? "OK" + " - " + eRes.ToString() + "." :
                                                                "Failure..." + eRes.ToString() + "...");;
                DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_(ChqProps)ArchiveProps", strDbg);

                //-- If No Errors...
                //--------------------------------------------------------
                if ((int)eRes < 2000)
                    {
                    //--------------------------------------------------
                    //==> Get Document-Formatter Archive-Props...

                    //-----------------------------------
                    //==> Fill Cheque-Details structure for 
                    //                  Document-Formatter eGetArchiveProps()...
                    sArchPropsDF_Final = new CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps(0);

                    //-----------------------------------
                    sChqDtlsDF.strChequeNo = bLeadingZero ? sChqProps.strChequeNo : sChqProps.strChequeNo_slim;
                    sChqDtlsDF.strBankNo = sChqProps.strBankNo;
                    sChqDtlsDF.strBranchNo = sChqProps.strBranchNo;
                    sChqDtlsDF.strActionCode = sChqProps.strOpCode;
                    sChqDtlsDF.strAccountNo = bLeadingZero ? sChqProps.strAccountNo : sChqProps.strAccountNo_slim;
                    try
                        {
                        // The payment date is always today's date in day/month/year order. If
                        // formatting throws, a fixed date string in the same format is used so the
                        // formatter still gets a value.
                        sChqDtlsDF.strPaymentDate = System.DateTime.Now.ToString("dd/MM/yyyy");
                        }
                    catch
                        {
                        sChqDtlsDF.strPaymentDate = "01/01/2018";
                        }

                    //-----------------------------------
                    eResDF_2 = CI3DF_Ifc.sclsCI3DF_Ifc.eGetArchiveProps
                                        (
                                        sChqDtlsDF,
                                        true,    // bPadAccNo
                                        ref sArchPropsDF_Final
                                        );

                    //-----------------------------------
                    eRes2 = (CI3CFLIFC_ResultType)((int)eResDF_2 < 1000 ? 0 :
                                                        (int)eResDF_2 < 2000 ? (int)CI3CFLIFC_ResultType.WRN_DF :
                                                                                (int)CI3CFLIFC_ResultType.ERR_DF);

                    // eMerge combines the check result with the mapped formatter result, so either
                    // one can push the final code into the failure band.
                    eRes = eMerge(eRes, eRes2);
                    strDbg = "Archive-Props " + ((int)eRes < 2000 ? "OK" : "Failure...");
                    strDbg = strDbg + "(" + "Res=" + eRes.ToString() + ", " + "ResL=" + eRes2.ToString() + ", " + 
                                "ResDF=" + eResDF_2.ToString() + ")...";
                    // Archive properties are appended to the log only on success, so a failed call
                    // does not print default values.
                    strDbg = strDbg + (((int)eRes < 2000) ? ArchPropsToString(sArchPropsDF_Final) : "");
                    DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3CFL_Ifc", "eGet_(ChqProps)ArchiveProps", strDbg);
                    }

                // eResDF is always set from eResDF_2, even when the check failed and the formatter
                // was not called; in that case it stays 0.
                eResDF = eResDF_2;

                if ((int)eRes < 2000)
                    {
                    // The archive properties are published only below 2000; otherwise the caller
                    // keeps the default structure set at the start.
                    sArchiveProps = sArchPropsDF_Final;
                    }

                strDbg = "End(" + eRes.ToString() + 
                                ((int)eRes < 2000 ? ") - " + ArchPropsToString(sArchPropsDF_Final) : ")...");
                DebugView.Write((int)eRes < 1000 ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_(ChqProps)ArchiveProps", strDbg);
                return (eRes);
                }
            catch (Exception ex)
                {
                try
                    {
                    // Guarded reset of the archive properties; eResDF is not touched here and
                    // keeps whatever value it held when the exception occurred.
                    sArchiveProps = new CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps(0);
                    }
                catch { }
                string strDbg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", "eGet_(ChqProps)ArchiveProps", strDbg);
                return (CI3CFLIFC_ResultType.ERR_General);
                }
            }

        }
    }
