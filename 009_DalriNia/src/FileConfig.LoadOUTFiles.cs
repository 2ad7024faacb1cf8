/*
 * Reads two parts of an XML configuration through an XPathNavigator: the account settings of an
 * input file, and the list of output files under /CI3GS/SW/IO_Files/OUT_Files. Each loader fills a
 * local value object and a matching "map" object whose bLoaded_* flags record which fields were
 * actually read. It hands both to the caller through ref parameters only at the end, and only if
 * the load did not fail structurally. The return value reports structural success, while the
 * separate bLoadOK flag reports whether every counted field was read.
 * XMLDOM_bLoad_IOFiles_OUTFiles walks each OUT_File node, calls XMLDOM_bLoad_IOFiles_OUTFile for
 * it, and replaces the caller's two ArrayLists with the accepted results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.XPath;


using DalriNia.Utils.DebugViewer;


namespace DalriNia
{
    // ! ! ! ! ! ! !   Never write same file from two instances of Application at once   ! ! ! ! ! ! ! 
    public partial class FileConfig
    {
        // -------------------------------------------------
        //
        //                           IO_Files
        //
        // -------------------------------------------------
        #region IO_Files

        #region INFile
        /// <returns>Success flag.</returns>
        private static bool XMLDOM_bLoad_IOFiles_INFile_AccountFields(XPathNavigator navigator, ref IOFiles_INFile_AccountFields sINFileAccVal, ref IOFiles_INFile_AccountFields_map sINFileAccMap, ref bool bLoadOK)
        {
            // The whole body is guarded so that any exception is logged as a fatal error and
            // yields false. Because the ref outputs are assigned only in the final step, an
            // exception leaves sINFileAccVal and sINFileAccMap as the caller passed them.
            try
            {
                #region ***Local Vars***

                string strDTx = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);

                // bOK (the return value) becomes false only when the navigator is null. Missing or
                // bad fields never clear it; they only clear bLoadOK_total, so a partly filled
                // section still returns true.
                bool bOK = true; //retVal Success flag
                bool bVal = false; // dest value
                bool bValOk = false;

                // bLoadOK is cleared at the start so that every path that skips the final copy,
                // such as a null navigator, leaves the caller seeing false rather than a stale
                // true.
                bLoadOK = false;
                // Starts true and is only ever switched to false by a counted field that fails; it
                // becomes the caller's bLoadOK at the end.
                bool bLoadOK_total = true;

                int iVal = 0; // dest value

                String strVal = ""; // dest value

                // Data
                StringBuilder aStrNodeVal = new StringBuilder(1024);

                // Work on local copies built with the (0) constructors, so a half-read section is
                // never written into the caller's variables.
                IOFiles_INFile_AccountFields pINFileAccVal = new IOFiles_INFile_AccountFields(0);
                IOFiles_INFile_AccountFields_map pINFileAccMap = new IOFiles_INFile_AccountFields_map(0);
                #endregion

                // With a null navigator every section below is skipped by its bOK guard, and the
                // method returns false with the outputs untouched.
                if (navigator == null)
                {
                    bOK = false;
                }
                if (!bOK)
                {
                    strDTx = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);
                }

                // AccountFields
                #region

                // Enable
                if (bOK)
                {
                    // Enable is read first because the later checks on the required fields consult
                    // pINFileAccVal.bEnable. If this read fails, bEnable keeps whatever value the
                    // (0) constructor gave it, and the load is marked incomplete whether or not
                    // the section is enabled.
                    bValOk = XMLDOM_bGetVal_bool(navigator, "./AccountFields/Enable", ref bVal);
                    if (bValOk)
                    {
                        pINFileAccVal.bEnable = bVal;
                        pINFileAccMap.bLoaded_Enable = true;
                    }
                    if (!bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }

                // Name
                if (bOK)
                {
                    string paramName = "Name";

                    // A value is accepted only if the helper succeeds and the text is non-empty
                    // after trimming. It is stored lowercased; for example "  Main " becomes
                    // "main". A blank node is logged and treated like a missing one.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pINFileAccVal.strName = strVal;
                            pINFileAccMap.bLoaded_Name = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/IN_Files/IN_File/AccountFields/Name]: Unknown IN-File Name...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);
                        }
                    }
                    // A missing or blank Name counts against bLoadOK_total only when the section
                    // is enabled, so a disabled AccountFields block may leave its fields out
                    // without making the load incomplete.
                    if (pINFileAccVal.bEnable && !bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }

                #endregion

                // BankNo
                #region
                if (bOK)
                {
                    string paramName = "BankNo";

                    // BankNo follows the same read, trim, lowercase and non-empty rule as Name,
                    // and the same Enable-dependent failure rule below.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pINFileAccVal.strBankNo = strVal;
                            pINFileAccMap.bLoaded_BankNo = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/IN_Files/IN_File/AccountFields/BankNo]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);
                        }
                    }
                    // When the section is disabled, a missing BankNo only leaves bLoaded_BankNo
                    // unset in the map; bLoadOK_total stays unchanged.
                    if (pINFileAccVal.bEnable && !bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                #endregion
                // BranchNo
                #region
                if (bOK)
                {
                    string paramName = "BranchNo";

                    // BranchNo uses the same pattern. The lowercasing applies to every string
                    // field here, so consumers see only lowercase text.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pINFileAccVal.strBranchNo = strVal;
                            pINFileAccMap.bLoaded_BranchNo = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/IN_Files/IN_File/AccountFields/BranchNo]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);
                        }
                    }
                    if (pINFileAccVal.bEnable && !bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                #endregion
                // AccountType
                #region
                if (bOK)
                {
                    string paramName = "AccountType";

                    // AccountType is stored lowercased like the other strings. Any later
                    // comparison against it has to use lowercase text.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pINFileAccVal.strAccountType = strVal;
                            pINFileAccMap.bLoaded_AccountType = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/IN_Files/IN_File/AccountFields/AccountType]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);
                        }
                    }
                    if (pINFileAccVal.bEnable && !bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                #endregion
                // AccountNo
                #region
                if (bOK)
                {
                    string paramName = "AccountNo";

                    // AccountNo is read with the same rule. A value of only spaces trims to empty
                    // and is rejected with a warning.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pINFileAccVal.strAccountNo = strVal;
                            pINFileAccMap.bLoaded_AccountNo = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/IN_Files/IN_File/AccountFields/AccountNo]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);
                        }
                    }
                    if (pINFileAccVal.bEnable && !bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                #endregion
                // DepositTo
                if (bOK)
                {
                    string paramName = "DepositTo";

                    // This first DepositTo read can only set deposit2Chex to true. The second
                    // DepositTo block further down reads the same node again and sets the flag
                    // either way, so the final value comes from that later read.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        // The comparison is exact and case-sensitive, on the untrimmed text,
                        // unlike the trimmed and lowercased string fields: "Chex" matches, while
                        // "chex" or " Chex " do not.
                        if (aStrNodeVal != null && aStrNodeVal.ToString() == "Chex") pINFileAccVal.deposit2Chex = true;
                    }
                }
                // Path
                #region
                if (bOK)
                {
                    string paramName = "Path";

                    // Path is stored trimmed and lowercased. On a case-sensitive file system, the
                    // stored path can differ from the one written in the XML.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pINFileAccVal.strPath = strVal;
                            pINFileAccMap.bLoaded_Path = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/IN_Files/IN_File/AccountFields/Path]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);
                        }
                    }
                    if (pINFileAccVal.bEnable && !bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                #endregion
                // PathSafe
                #region
                if (bOK)
                {
                    string paramName = "PathSafe";

                    // PathSafe uses the same rules as Path, including lowercasing, and its failure
                    // counts only when the section is enabled.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pINFileAccVal.strPathSafe = strVal;
                            pINFileAccMap.bLoaded_PathSafe = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/IN_Files/IN_File/AccountFields/PathSafe]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);
                        }
                    }
                    if (pINFileAccVal.bEnable && !bValOk)
                    {
                        bLoadOK_total = false;
                    }

                }
                #endregion
                // ImagesEnable
                #region
                if (bOK)
                {
                    string paramName = "ImagesEnable";

                    // ImagesEnable goes through the boolean helper rather than the string one. The
                    // value and its map flag are set only when that helper reports success.
                    bValOk = XMLDOM_bGetVal_bool(navigator, ("./AccountFields/" + paramName), ref bVal);
                    if (bValOk)
                    {
                        pINFileAccVal.bImagesEn = bVal;
                        pINFileAccMap.bLoaded_ImagesEn = true;
                    }
                    if (pINFileAccVal.bEnable && !bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                #endregion
                // SumLimit
                #region
                if (bOK)
                {
                    string paramName = "SumLimit";

                    // SumLimit goes through the integer helper. On failure iSumLimit keeps its
                    // constructor value and bLoaded_SumLimit stays unset.
                    bValOk = XMLDOM_bGetVal_int(navigator, ("./AccountFields/" + paramName), ref iVal);
                    if (bValOk)
                    {
                        pINFileAccVal.iSumLimit = iVal;
                        pINFileAccMap.bLoaded_SumLimit = true;
                    }
                    if (pINFileAccVal.bEnable && !bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                #endregion
                // RestrictedBankNums
                // "Le333Le555"
                if (bOK)
                {
                    string paramName = "RestrictedBankNums";

                    // RestrictedBankNums is optional. A missing or blank value is logged when
                    // blank, but no branch here touches bLoadOK_total, whatever the Enable
                    // setting.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pINFileAccVal.strRestrictedBankNums = strVal;
                            pINFileAccMap.bLoaded_RestrictedBankNums = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/IN_Files/IN_File/AccountFields/RestrictedBankNums]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);
                        }
                    }
                }
                // DepositTo
                // "Chex"
                if (bOK)
                {
                    string paramName = "DepositTo";

                    // This second read of DepositTo decides the flag: an exact "Chex" sets it
                    // true, and any other readable text sets it false. If the node cannot be read,
                    // the flag keeps what the constructor and the first read left.
                    bValOk = XMLDOM_bGetVal(navigator, ("./AccountFields/" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        if (aStrNodeVal != null && aStrNodeVal.ToString() == "Chex") pINFileAccVal.deposit2Chex = true;
                        else pINFileAccVal.deposit2Chex = false;
                    }
                }

                // Final Results
                #region
                if (bOK)
                {
                    // The outputs are published only when bOK holds. Field failures still publish
                    // the partial objects, with the map flags showing which fields arrived and
                    // bLoadOK set false.
                    sINFileAccVal = pINFileAccVal;
                    sINFileAccMap = pINFileAccMap;

                    bLoadOK = bLoadOK_total;
                }

                DebugView.MsgTypes MsgType = (bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error);
                // The success branch logs the value object just published. The error branch logs
                // sINFileAccMap, which at that point is still the caller's incoming map because
                // nothing was assigned.
                strDTx = "End(" + (bOK ? "OK, LoadOK=" + bLoadOK.ToString() + ") - " + sINFileAccVal.ToString() + "." : "ERROR, LoadOK=" + bLoadOK.ToString() + ")..." + sINFileAccMap.ToString() + "...");
                DebugView.Write(MsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strDTx);

                return bOK;
                #endregion
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The caller receives false, and bLoadOK
                // stays false if the reset above had already run.
                string strEx = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_AccountFields", strEx);
                return false;
            }
        }
        #endregion
        #region OUTFiles
        /// <returns>Success flag.</returns>
        private static bool XMLDOM_bLoad_IOFiles_OUTFiles(XPathNavigator navigator, ref ArrayList sOUTFilesVal, ref ArrayList sOUTFilesMap, ref bool bLoadOK)
        {
            // Same outer guard as the other loaders: any exception that escapes the inner handlers
            // is logged and turns into a false return.
            try
            {
                #region ***Local Vars***
                string strDTx = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFiles", strDTx);

                bool bOK = true;      //retVal Success flag
                // Cleared up front so that a null navigator, or a failure while walking the nodes,
                // leaves the caller with false.
                bLoadOK = false;
                bool bLoadOK_total = true;
                // Per-file flag, passed by ref to XMLDOM_bLoad_IOFiles_OUTFile and set back to
                // true before each node.
                bool bLoadOK_1file = false;

                // Data
                StringBuilder aStrNodeVal = new StringBuilder(1024);
                IOFiles_OUTFile pOUTFileVal;
                IOFiles_OUTFile_map pOUTFileMap;

                // The nodes are gathered into local lists first, so the caller's lists change only
                // after every OUT_File node has been processed.
                ArrayList sOUTFilesVal_loc = new ArrayList(0);
                ArrayList sOUTFilesMap_loc = new ArrayList(0);
                #endregion

                if (navigator == null)
                {
                    bOK = false;
                }
                if (!bOK)
                {
                    strDTx = "Input vars mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFiles", strDTx);
                }

                // Nodes ...
                if (bOK)
                {
                    StringBuilder aStrNodeVal_loc = new StringBuilder(1024);
                    try
                    {
                        // The XPath is absolute, so it selects from the document root wherever the
                        // navigator is positioned. With no matching nodes the loop never runs, and
                        // the result is emptied caller lists, bLoadOK true and a true return.
                        XPathNodeIterator srcNodes = navigator.Select("/CI3GS/SW/IO_Files/OUT_Files/OUT_File");
                        while (srcNodes.MoveNext())
                        {
                            // Reset for each node because the per-file loader clears it at its
                            // start and sets it again only when it accepts the node.
                            bLoadOK_1file = true;
                            // Fresh value and map objects are created for every node so one
                            // OUT_File's fields never carry into the next.
                            pOUTFileVal = new IOFiles_OUTFile(0);
                            pOUTFileMap = new IOFiles_OUTFile_map(0);

                            XPathNavigator nav1 = srcNodes.Current;
                            // A false result means the node was rejected, for example for a
                            // missing or blank Name. It is then left out of both lists and marks
                            // the whole load incomplete. A true result adds the node even if some
                            // fields failed, folding its bLoadOK_1file into the total. Example:
                            // three nodes, one complete, one without Path and one without Name,
                            // give two entries, bLoadOK false and a return of true.
                            bool res = XMLDOM_bLoad_IOFiles_OUTFile(nav1, ref pOUTFileVal, ref pOUTFileMap, ref bLoadOK_1file);
                            if (res)
                            {
                                // The &= keeps the total false once any accepted file reports
                                // missing fields.
                                bLoadOK_total &= bLoadOK_1file;

                                sOUTFilesVal_loc.Add(pOUTFileVal);
                                sOUTFilesMap_loc.Add(pOUTFileMap);
                                strDTx = "Nodes [SW/IO_Files/OUT_Files/OUT_File]: OK - \"" + pOUTFileVal.ToString() + "\"";
                                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFiles", strDTx);
                            }
                            if (!res)
                            {
                                bLoadOK_total = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while selecting or iterating nodes marks the method failed.
                        // The caller's lists are not touched, because the copy step below is
                        // skipped.
                        bOK = false;
                        strDTx = "Nodes [/CI3GS/SW/IO_Files/OUT_Files/OUT_File]: Mismatch..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFiles", strDTx);
                    }
                }

                // Results ...
                if (bOK)
                {
                    try
                    {
                        // The caller's lists are replaced, not appended to, and they must be
                        // non-null. A null list makes Clear throw, the Clear in the inner catch
                        // throws again, and the outer catch returns false.
                        sOUTFilesVal.Clear();
                        sOUTFilesMap.Clear();
                        // When the local lists are empty, AddRange is skipped and the caller's
                        // lists stay empty after the Clear above.
                        if (sOUTFilesVal_loc != null && sOUTFilesVal_loc.Count > 0)
                        {
                            sOUTFilesVal.AddRange(sOUTFilesVal_loc);
                        }
                        if (sOUTFilesMap_loc != null && sOUTFilesMap_loc.Count > 0)
                        {
                            // The map list is filled in the same order as the value list, so index
                            // i in one matches index i in the other.
                            sOUTFilesMap.AddRange(sOUTFilesMap_loc);
                        }
                        bLoadOK = bLoadOK_total;
                    }
                    catch (Exception ex)
                    {
                        // If copying fails, both caller lists are emptied together, so values and
                        // maps are never left with different counts.
                        bOK = false;
                        sOUTFilesVal.Clear();
                        sOUTFilesMap.Clear();

                        strDTx = "Error copying result..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFiles", strDTx);
                    }
                }

                DebugView.MsgTypes MsgType = (bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error);
                // The logged count is taken from the caller's list after the copy, so it reflects
                // what the caller now holds.
                strDTx = "End (bOK=" + bOK.ToString() + " , Count=" + sOUTFilesVal.Count.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                DebugView.Write(MsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFiles", strDTx);
                return bOK;
            }
            catch (Exception ex)
            {
                string strEx = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFiles", strEx);
                return false;
            }
        }
        /// <returns>Success flag.</returns>
        private static bool XMLDOM_bLoad_IOFiles_OUTFile(XPathNavigator navigator, ref IOFiles_OUTFile sOUTFileVal, ref IOFiles_OUTFile_map sOUTFileMap, ref bool bLoadOK)
        {
            // Any exception is logged and yields false. The caller's sOUTFileVal and sOUTFileMap
            // are not assigned on that path.
            try
            {
                #region ***Local Vars***
                string strDTx = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);

                bool bOK = true;      //retVal Success flag
                bool bVal = false;    // dest value
                bool bValOk = false;

                // Cleared first so that a rejected node, such as one without a Name, reports
                // bLoadOK false back to the iterating loader.
                bLoadOK = false;
                bool bLoadOK_total = true;

                int iVal = 0; // dest value

                String strVal = ""; // dest value

                // Data
                StringBuilder aStrNodeVal = new StringBuilder(1024);
                // Local objects are published only at the end, and only if bOK still holds.
                IOFiles_OUTFile pOUTFileVal = new IOFiles_OUTFile(0);
                IOFiles_OUTFile_map pOUTFileMap = new IOFiles_OUTFile_map(0);
                #endregion

                if (navigator == null)
                {
                    bOK = false;
                }
                if (!bOK)
                {
                    strDTx = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);
                }

                // 1) IOFiles
                #region
                if (bOK)
                {
                    // Name
                    // The Only Mandatory field
                    {
                        // Name is the only field whose failure clears bOK. That skips every later
                        // field and rejects the whole node, so XMLDOM_bLoad_IOFiles_OUTFiles
                        // leaves it out of its lists.
                        bOK = XMLDOM_bGetVal(navigator, "./Name", aStrNodeVal);
                        if (bOK)
                        {
                            strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                            if ((strVal != null) && (strVal.Length > 0))
                            {
                                // An OUT_File has no Enable node of its own: a non-empty Name
                                // alone turns bEnable on and marks both Enable and Name as loaded.
                                pOUTFileVal.bEnable = true;
                                pOUTFileMap.bLoaded_Enable = true;
                                pOUTFileVal.strName = strVal;
                                pOUTFileMap.bLoaded_Name = true;
                            }
                            else
                            {
                                bOK = false;
                                strDTx = "Node [SW/IO_Files/OUT_Files/OUT_File]: Unknown OUT-File Name...\"" + strVal + "\"";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);
                            }
                        }
                        // When Name fails, bLoadOK_total is cleared, but bLoadOK itself is never
                        // assigned on this path and keeps the false set at the start.
                        if (!bOK)
                        {
                            bLoadOK_total = false;
                        }
                    }
                }

                // BankNo
                if (bOK)
                {
                    string paramName = "BankNo";

                    // Fields are read directly under the OUT_File node ("./BankNo"), whereas the
                    // input-file loader reads them under "./AccountFields/".
                    bValOk = XMLDOM_bGetVal(navigator, ("./" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pOUTFileVal.strBankNo = strVal;
                            pOUTFileMap.bLoaded_BankNo = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/OUT_Files/OUT_File/BankNo]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);
                        }
                    }
                    // Unlike the input-file loader, a missing or blank field counts here without
                    // any Enable check, because bEnable is already true whenever this point is
                    // reached.
                    if (!bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                // BranchNo
                if (bOK)
                {
                    string paramName = "BranchNo";

                    // BranchNo is trimmed, lowercased and rejected when empty, and any failure
                    // marks the file incomplete.
                    bValOk = XMLDOM_bGetVal(navigator, ("./" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pOUTFileVal.strBranchNo = strVal;
                            pOUTFileMap.bLoaded_BranchNo = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/OUT_Files/OUT_File/BranchNo]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);
                        }
                    }
                    if (!bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                // AccountType
                if (bOK)
                {
                    string paramName = "AccountType";

                    // AccountType follows the same rule. A failure sets bLoadOK_total false but
                    // the node is still accepted.
                    bValOk = XMLDOM_bGetVal(navigator, ("./" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pOUTFileVal.strAccountType = strVal;
                            pOUTFileMap.bLoaded_AccountType = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/OUT_Files/OUT_File/AccountType]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);
                        }
                    }
                    if (!bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                // AccountNo
                if (bOK)
                {
                    string paramName = "AccountNo";

                    // AccountNo is read the same way, with a blank value logged as a warning and
                    // counted as missing.
                    bValOk = XMLDOM_bGetVal(navigator, ("./" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pOUTFileVal.strAccountNo = strVal;
                            pOUTFileMap.bLoaded_AccountNo = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/OUT_Files/OUT_File/AccountNo]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);
                        }
                    }
                    if (!bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                // Path
                if (bOK)
                {
                    string paramName = "Path";

                    // Path is stored lowercased, the same as in the input-file settings.
                    bValOk = XMLDOM_bGetVal(navigator, ("./" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pOUTFileVal.strPath = strVal;
                            pOUTFileMap.bLoaded_Path = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/OUT_Files/OUT_File/Path]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);
                        }
                    }
                    if (!bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                // PathSafe
                if (bOK)
                {
                    string paramName = "PathSafe";

                    // PathSafe follows the Path rules, and its failure counts against the file's
                    // bLoadOK.
                    bValOk = XMLDOM_bGetVal(navigator, ("./" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pOUTFileVal.strPathSafe = strVal;
                            pOUTFileMap.bLoaded_PathSafe = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/OUT_Files/OUT_File/PathSafe]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);
                        }
                    }
                    if (!bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                // ImagesEnable
                if (bOK)
                {
                    string paramName = "ImagesEnable";

                    // ImagesEnable is read with the boolean helper, and its failure counts against
                    // the file's bLoadOK.
                    bValOk = XMLDOM_bGetVal_bool(navigator, ("./" + paramName), ref bVal);
                    if (bValOk)
                    {
                        pOUTFileVal.bImagesEn = bVal;
                        pOUTFileMap.bLoaded_ImagesEn = true;
                    }
                    if (!bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                // SumLimit
                if (bOK)
                {
                    string paramName = "SumLimit";

                    // SumLimit is read with the integer helper. On failure iSumLimit keeps its
                    // constructor value and the file is marked incomplete.
                    bValOk = XMLDOM_bGetVal_int(navigator, ("./" + paramName), ref iVal);
                    if (bValOk)
                    {
                        pOUTFileVal.iSumLimit = iVal;
                        pOUTFileMap.bLoaded_SumLimit = true;
                    }
                    if (!bValOk)
                    {
                        bLoadOK_total = false;
                    }
                }
                // RestrictedBankNums
                // "Le333Le555"
                if (bOK)
                {
                    string paramName = "RestrictedBankNums";

                    // RestrictedBankNums is optional here too: no branch touches bLoadOK_total,
                    // and a blank value only produces a warning.
                    bValOk = XMLDOM_bGetVal(navigator, ("./" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        strVal = (aStrNodeVal != null) ? aStrNodeVal.ToString().Trim().ToLower() : "";
                        if ((strVal != null) && (strVal.Length > 0))
                        {
                            pOUTFileVal.strRestrictedBankNums = strVal;
                            pOUTFileMap.bLoaded_RestrictedBankNums = true;
                        }
                        else
                        {
                            bValOk = false;
                            strDTx = "Node [SW/IO_Files/OUT_Files/OUT_File/RestrictedBankNums]: Unknown value...\"" + strVal + "\"";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);
                        }
                    }
                }
                // DepositTo
                // "Chex"
                if (bOK)
                {
                    string paramName = "DepositTo";

                    bValOk = XMLDOM_bGetVal(navigator, ("./" + paramName), aStrNodeVal);
                    if (bValOk)
                    {
                        // The flag is set true or false only when the node can be read, and it
                        // needs the exact, untrimmed text "Chex". A missing node leaves the
                        // constructor value.
                        pOUTFileVal.depositToChex = (aStrNodeVal != null && aStrNodeVal.ToString() == "Chex");
                    }
                }
                #endregion

                // Final Results
                #region
                if (bOK)
                {
                    // Publishing happens only for an accepted node (valid Name). Field failures
                    // are reported through bLoadOK and the map flags rather than by withholding
                    // the objects.
                    sOUTFileVal = pOUTFileVal;
                    sOUTFileMap = pOUTFileMap;

                    bLoadOK = bLoadOK_total;
                }

                DebugView.MsgTypes MsgType = (bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error);
                // Both branches log sOUTFileVal. On the error branch, that is the caller's
                // incoming object, because the assignment above was skipped.
                strDTx = "End(" + (bOK ? "OK, LoadOK=" + bLoadOK.ToString() + ") - " + sOUTFileVal.ToString() + "." : "ERROR, LoadOK=" + bLoadOK.ToString() + ")..." + sOUTFileVal.ToString() + "...");
                DebugView.Write(MsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strDTx);

                return bOK;
                #endregion
            }
            catch (Exception ex)
            {
                // The exception message is logged and false is returned, which the iterating
                // loader treats as a rejected node.
                string strEx = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_OUTFile", strEx);
                return false;
            }
        }

        #endregion

        #endregion
    }
}
