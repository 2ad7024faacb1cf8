/*
 * Reads the input-file part of an XML configuration into typed settings. For each IN_File node it
 * also records which values were really loaded. The list loader selects every IN_File node and
 * passes each one to the single-file loader. The single-file loader reads scalar fields and then
 * calls the cheque-field loader and the account-field loader for the nested groups. Each level
 * returns two flags: the return value is false only for a null navigator, an exception or an
 * unusable IN_File/Name. The ref bLoadOK flag is true only when every value that level counts as
 * required was found and valid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.XPath;

using DalriNia.Utils;

namespace DalriNia
{
    public partial class FileConfig
    {
        /// <summary>
        /// XML-DOM API per ottenere i valori di configurazione dei files di scambio.
        /// </summary>
        /// <param name="navigator">navigatore XML-DOM del documento di configurazione nel punto utile (es.: /CI3GS/SW/IO_Files)</param>
        /// <param name="sINFilesVal">Variabile in cui restituire la configurazione relativa ai files di input</param>
        /// <param name="sINFilesMap">Variabile in cui restituire la mappatura della configurazione relativa ai files di input</param>
        /// <param name="bLoadOK">Variabile in cui restituire se il caricamento dei parametri è avvenuto o meno</param>
        private static bool XMLDOM_bLoad_IOFiles_INFiles(XPathNavigator navigator,
                                                         ref ArrayList sINFilesVal,
                                                         ref ArrayList sINFilesMap,
                                                         ref bool bLoadOK)
        {
            // Any exception not caught by the inner blocks lands in the outer catch, which logs it
            // and returns false. bLoadOK is not set again there, so it keeps whatever value it had
            // reached.
            try
            {
                //Utility vars
                bool bOK, bMapping, bMapping_IN_File;
                string sMsg = "";

                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFiles", sMsg = "Start.");
                bOK = true;
                // bLoadOK is cleared first so every early-failure path reports "not loaded"; it
                // becomes true only at the end, from bMapping.
                bLoadOK = false;
                // bMapping starts true and is only ever cleared, so one missing or invalid IN_File
                // makes the whole list count as not fully mapped.
                bMapping = true;

                StringBuilder sb = new StringBuilder(1024);

                //Local vars
                ArrayList saINFilesLS = new ArrayList(0);
                // Results go into these local lists first, so the caller's lists are replaced only
                // after the whole node scan has finished without an exception.
                ArrayList saINFilesLSMap = new ArrayList(0);

                //Check Input Variables
                if (navigator == null) { bOK = false; }
                // With a null navigator both later blocks are skipped: the caller's lists stay as
                // they were, bLoadOK stays false and false is returned.
                if (!bOK) { Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFiles", sMsg = "Input vars mismatch..."); }

                //Parsing
                if (bOK)
                {
                    sb = new StringBuilder(1024);
                    try
                    {
                        // The XPath starts at the document root, so it selects the same IN_File
                        // nodes wherever the navigator is positioned inside the document.
                        XPathNodeIterator ni1 = navigator.Select("/CI3GS/SW/IO_Files/IN_Files/IN_File");
                        while (ni1.MoveNext())
                        {
                            // Reset for each node; the single-file loader overwrites it through
                            // ref with that node's own mapping result.
                            bMapping_IN_File = true;
                            // A new value and map pair is built for each node, so no settings
                            // carry over from one IN_File to the next.
                            IOFiles_INFile sINFile = new IOFiles_INFile(0);
                            IOFiles_INFile_map sINFileMap = new IOFiles_INFile_map(0);
                            // The navigator is moved to the current IN_File, so the single-file
                            // loader resolves its relative "./..." paths under that node. The
                            // iterator was created before this line, so reassigning the variable
                            // does not disturb the loop.
                            navigator = ni1.Current;
                            // Example: three IN_File nodes where the second has an empty Name. The
                            // first and third are added, the second is dropped and bMapping
                            // becomes false. The method then returns true with two entries and
                            // bLoadOK false.
                            bool ret = XMLDOM_bLoad_IOFiles_INFile(navigator, ref sINFile, ref sINFileMap, ref bMapping_IN_File);
                            // A node that loads is added even when its own mapping is incomplete;
                            // that only clears bMapping. The value and map lists are filled in
                            // step, so index i in one matches index i in the other.
                            if (ret) { bMapping &= bMapping_IN_File; saINFilesLS.Add(sINFile); saINFilesLSMap.Add(sINFileMap); Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFiles", sMsg = "Nodes [SW/IO_Files/IN_Files/IN_File]: OK - \"" + sINFile.ToString() + "\""); }
                            // A rejected node is not added, but the scan continues with the next
                            // node.
                            if (!ret) { bMapping = false; }
                        }
                    }
                    catch (Exception ex) { bOK = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFiles", sMsg = "Nodes [/CI3GS/SW/IO_Files/IN_Files/IN_File]: Mismatch..." + ex.Message); }
                }

                //Check parsing result
                if (bOK)
                {
                    try
                    {
                        // The caller's lists are emptied before the copy, so the old contents
                        // never mix with the new ones. If no IN_File node exists, both lists end
                        // up empty and bLoadOK stays true.
                        sINFilesVal.Clear(); sINFilesMap.Clear();
                        if (saINFilesLS != null && saINFilesLS.Count > 0)
                        {
                            sINFilesVal.AddRange(saINFilesLS);
                        }
                        if (saINFilesLSMap != null && saINFilesLSMap.Count > 0)
                        {
                            sINFilesMap.AddRange(saINFilesLSMap);
                        }
                        // bLoadOK is set only after both copies have succeeded; if the copy
                        // throws, the catch empties both lists and bLoadOK stays false.
                        bLoadOK = bMapping;
                    }
                    catch (Exception ex) { bOK = false; sINFilesVal.Clear(); sINFilesMap.Clear(); Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFiles", sMsg = "Error copying result..." + ex.Message); }
                }

                // The end message is logged as Info on success and as Warning otherwise; the count
                // is taken from the caller's list after the copy.
                Utils.DebugViewer.DebugView.MsgTypes eMsgType = bOK == true ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning;
                Utils.DebugViewer.DebugView.Write(eMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFiles", sMsg = "End (bOK=" + bOK.ToString() + " , Count=" + sINFilesVal.Count.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").");
                return bOK;
            }
            catch (Exception ex) { Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFiles", "Fatal Error..." + ex.Message); return false; }
        }

        /// <summary>
        /// XML-DOM API per ottenere i valori di configurazione dei files di scambio.
        /// </summary>
        /// <param name="navigator">navigatore XML-DOM del documento di configurazione nel punto utile (es.: /CI3GS/SW/IO_Files/IN_Files/IN_File)</param>
        /// <param name="sINFileVal">Variabile in cui restituire la configurazione relativa al file di input</param>
        /// <param name="sINFileMap">Variabile in cui restituire la mappatura della configurazione relativa al file di input</param>
        /// <param name="bLoadOK">Variabile in cui restituire se il caricamento dei parametri è avvenuto o meno</param>
        private static bool XMLDOM_bLoad_IOFiles_INFile(XPathNavigator navigator,
                                                        ref IOFiles_INFile sINFileVal,
                                                        ref IOFiles_INFile_map sINFileMap,
                                                        ref bool bLoadOK)
        {
            // Loads one IN_File node. The Name is mandatory: without it bOK becomes false and
            // nothing is returned. Every other field only affects the mapping flag, and most of
            // them count only when the file is enabled.
            try
            {
                //Utility vars
                int iCount;
                bool bOK, bRet, bMapping, bMapping_Val;
                string sMsg = "";

                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", sMsg = "Start.");
                // bOK controls whether the parsed values are handed back. bMapping collects
                // whether every required field loaded. bRet holds the result of the most recent
                // field read.
                bOK = true;
                bRet = false;
                bLoadOK = false;
                bMapping = true;
                bMapping_Val = true;
                // bVal and iCount are reused for every bool and int read. They are used only when
                // the read reports success, so a value left over from an earlier field is never
                // applied.
                bool bVal = false;
                iCount = 0;
                string sVal = "";

                StringBuilder sb = new StringBuilder(1024);
                //Parsing Variables
                IOFiles_INFile_ChequeFields sINFileChqVal; IOFiles_INFile_ChequeFields_map sINFileChqMap;
                IOFiles_INFile_AccountFields sINFileAccVal; IOFiles_INFile_AccountFields_map sINFileAccMap;

                //Local vars
                IOFiles_INFile sIOFile = new IOFiles_INFile(0);
                IOFiles_INFile_map sIOFile_map = new IOFiles_INFile_map(0);
                sINFileChqVal = new IOFiles_INFile_ChequeFields(0); sINFileChqMap = new IOFiles_INFile_ChequeFields_map(0);
                sINFileAccVal = new IOFiles_INFile_AccountFields(0); sINFileAccMap = new IOFiles_INFile_AccountFields_map(0);

                //Check Input Variables
                if (navigator == null) { bOK = false; }
                if (!bOK) { Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", sMsg = "Input Params mismatch..."); }

                //Parsing
                if (bOK)
                {
                    // Name is read first because a missing or blank Name makes bOK false. All the
                    // remaining fields are then skipped and the ref outputs are left unchanged.
                    bRet = XMLDOM_bGetVal(navigator, "./Name", sb);
                    if (bRet)
                    {
                        // The value is trimmed and lowercased, so " IN01 " is stored as "in01". A
                        // value that is blank after trimming is rejected.
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal != null && sVal.Length > 0)
                        {
                            sIOFile.strName = sVal;
                            sIOFile_map.bLoaded_Name = true;
                        }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", sMsg = "Node [SW/IO_Files/IN_Files/IN_File]: Unknown IN-File Name...\"" + sVal + "\""); }
                    }
                    if (!bRet) { bMapping = false; }
                    // Here a failed Name turns into a failed load, unlike the later fields, which
                    // only clear bMapping.
                    bOK = bRet;
                }
                if (bOK)
                {
                    // A missing or invalid Enable clears bMapping whatever the value of bEnable.
                    // When the read fails, bEnable keeps its constructor value, and that value
                    // then decides whether the later fields are required.
                    bRet = XMLDOM_bGetVal_bool(navigator, "./Enable", ref bVal);
                    if (bRet) { sIOFile.bEnable = bVal; sIOFile_map.bLoaded_Enable = true; }
                    if (!bRet) { bMapping = false; }
                    // Path is trimmed and lowercased like Name, and a blank value counts as a
                    // failure.
                    bRet = XMLDOM_bGetVal(navigator, "./Path", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal != null && sVal.Length > 0)
                        {
                            sIOFile.strPath = sVal;
                            sIOFile_map.bLoaded_Path = true;
                        }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/Path]: Unknown value...\"" + sVal + "\""); }
                    }
                    // For a disabled file, a missing Path or any later scalar field does not
                    // affect bMapping, so a disabled entry can have gaps and still count as fully
                    // mapped.
                    if (sIOFile.bEnable && !bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal_bool(navigator, "./AutoRunEnable", ref bVal);
                    // AutoRunEnable true selects the Listen mode and false selects ByCmd. If the
                    // node is missing, eOprMode keeps its constructor value and bLoaded_OprMode
                    // stays false.
                    if (bRet) { sIOFile.eOprMode = bVal ? IOFiles_INFile_OprMode.Listen : IOFiles_INFile_OprMode.ByCmd; sIOFile_map.bLoaded_OprMode = true; }
                    if (sIOFile.bEnable && !bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal(navigator, "./FileType", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        // Either the number or the name is accepted: " XLS " becomes "xls" and
                        // then XLS. An unknown value such as "csv" is logged and leaves eFileType
                        // at its previous value with bLoaded_FileType false.
                        if (sVal == "0" || sVal == "txt") { sIOFile.eFileType = IOFiles_FileType.TXT; }
                        else if (sVal == "1" || sVal == "xls") { sIOFile.eFileType = IOFiles_FileType.XLS; }
                        else if (sVal == "2" || sVal == "pdf") { sIOFile.eFileType = IOFiles_FileType.PDF; }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/FileType]: Unknown value...\"" + sVal + "\""); }
                        if (bRet) { sIOFile_map.bLoaded_FileType = true; }
                    }
                    if (sIOFile.bEnable && !bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal_bool(navigator, "./DeleteAtEnd", ref bVal);
                    if (bRet) { sIOFile.bFileDeleteAtEnd = bVal; sIOFile_map.bLoaded_FileDeleteAtEnd = true; }
                    if (sIOFile.bEnable && !bRet) { bMapping = false; }
                    // Parsing accepts "0"/"bypos" or "1"/"bycol" after trimming and lowercasing.
                    // Any other value is logged and not applied.
                    bRet = XMLDOM_bGetVal(navigator, "./Parsing", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal == "0" || sVal == "bypos") { sIOFile.eParsingMode = IOFiles_ParsingMode.ByPos; }
                        else if (sVal == "1" || sVal == "bycol") { sIOFile.eParsingMode = IOFiles_ParsingMode.ByCol; }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/Parsing]: Unknown value...\"" + sVal + "\""); }
                        if (bRet) { sIOFile_map.bLoaded_ParsingMode = true; }
                    }
                    if (sIOFile.bEnable && !bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal(navigator, "./Direction", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        // Direction accepts "0"/"r2l" or "1"/"l2r". As with the other coded
                        // fields, the map flag is set only for a recognised value.
                        if (sVal == "0" || sVal == "r2l") { sIOFile.eParsingDir = IOFiles_ParsingDir.R2L; }
                        else if (sVal == "1" || sVal == "l2r") { sIOFile.eParsingDir = IOFiles_ParsingDir.L2R; }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/Direction]: Unknown value...\"" + sVal + "\""); }
                        if (bRet) { sIOFile_map.bLoaded_ParsingDir = true; }
                    }
                    if (sIOFile.bEnable && !bRet) { bMapping = false; }
                    // Header is stored as a line count exactly as the int read returns it. This
                    // code checks no range.
                    bRet = XMLDOM_bGetVal_int(navigator, "./Header", ref iCount);
                    if (bRet) { sIOFile.iHeaderNofLines = iCount; sIOFile_map.bLoaded_HeaderNofLines = true; }
                    if (sIOFile.bEnable && !bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal(navigator, "./DateFormat", sb);
                    if (bRet)
                    {
                        // DateFormat is trimmed but not lowercased, so a value such as
                        // "dd/MM/yyyy" keeps its case. A blank value is rejected.
                        sVal = sb == null ? "" : sb.ToString().Trim();
                        if (sVal != null && sVal.Length > 0) { sIOFile.strDateFormat = sVal; sIOFile_map.bLoaded_DateFormat = true; }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/DateFormat]: Unknown value...\"" + sVal + "\""); }
                    }
                    if (sIOFile.bEnable && !bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal_bool(navigator, "./SumDotEnable", ref bVal);
                    if (bRet) { sIOFile.bSumDotEn = bVal; sIOFile_map.bLoaded_SumDotEn = true; }
                    if (sIOFile.bEnable && !bRet) { bMapping = false; }
                    // The nested groups are read from the same IN_File node. Their results replace
                    // the defaults only when the call returns true; otherwise the constructor
                    // values stay in place.
                    bRet = XMLDOM_bLoad_IOFiles_INFile_ChequeFields(navigator, ref sINFileChqVal, ref sINFileChqMap, ref bMapping_Val);
                    if (bRet) { sIOFile.ChequeFields = sINFileChqVal; sIOFile_map.ChequeFields = sINFileChqMap; }
                    // For an enabled file, a group makes bMapping false when its loader fails or
                    // reports an incomplete mapping. bMapping_Val is shared by both group calls
                    // and is overwritten through ref by each one.
                    if (sIOFile.bEnable) { if ((!bRet) || (!bMapping_Val)) { bMapping = false; } }
                    bRet = XMLDOM_bLoad_IOFiles_INFile_AccountFields(navigator, ref sINFileAccVal, ref sINFileAccMap, ref bMapping_Val);
                    if (bRet) { sIOFile.AccountFields = sINFileAccVal; sIOFile_map.AccountFields = sINFileAccMap; }
                    if (sIOFile.bEnable) { if ((!bRet) || (!bMapping_Val)) { bMapping = false; } }
                }

                //Check parsing result
                if (bOK)
                {
                    // The results are handed back only when the Name was accepted. On failure the
                    // caller's ref values are left as they were.
                    sINFileVal = sIOFile;
                    sINFileMap = sIOFile_map;
                    bLoadOK = bMapping;
                }

                Utils.DebugViewer.DebugView.MsgTypes eMsgType = bOK == true ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning;
                // The end message prints sINFileVal, so after a failure it shows the caller's
                // unchanged value and not the partly parsed one.
                Utils.DebugViewer.DebugView.Write(eMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", sMsg = bOK == true ? "End(OK, LoadOK=" + bLoadOK.ToString() + ") - " + sINFileVal.ToString() + "." : "End(ERROR, LoadOK=" + bLoadOK.ToString() + ")..." + sINFileVal.ToString() + "...");
                return bOK;
            }
            catch (Exception ex) { Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile", "Fatal Error..." + ex.Message); return false; }
        }

        /// <summary>
        /// XML-DOM API per ottenere i valori di configurazione dei files di scambio.
        /// </summary>
        /// <param name="navigator">navigatore XML-DOM del documento di configurazione nel punto utile (es.: /CI3GS/SW/IO_Files/IN_Files/IN_File)</param>
        /// <param name="sINFileChqVal">Variabile in cui restituire la configurazione relativa alle info di parsing per i campi degli assegni di input</param>
        /// <param name="sINFileChqMap">Variabile in cui restituire la mappatura della configurazione relativa alle info di parsing per i campi degli assegni di input</param>
        /// <param name="bLoadOK">Variabile in cui restituire se il caricamento dei parametri è avvenuto o meno</param>
        private static bool XMLDOM_bLoad_IOFiles_INFile_ChequeFields(XPathNavigator navigator,
                                                                     ref IOFiles_INFile_ChequeFields sINFileChqVal,
                                                                     ref IOFiles_INFile_ChequeFields_map sINFileChqMap,
                                                                     ref bool bLoadOK)
        {
            // Reads the seven cheque-field texts under ./ChequeFields. Each one must be present
            // and non-blank for bLoadOK to be true. A missing field only clears bMapping: the
            // return value is false only for a null navigator or an exception.
            try
            {
                //Utility vars
                bool bOK, bRet, bMapping;
                string sMsg = "";

                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = "Start.");
                bOK = true;
                bRet = false;
                // bLoadOK is cleared here, so a caller's ref flag reads false when this method
                // leaves early.
                bLoadOK = false;
                bMapping = true;

                StringBuilder sb = new StringBuilder(1024);
                //Parsing Variables
                string sVal;

                //Local vars
                IOFiles_INFile_ChequeFields sIOFileChq = new IOFiles_INFile_ChequeFields(0);
                IOFiles_INFile_ChequeFields_map sIOFileChq_map = new IOFiles_INFile_ChequeFields_map(0);

                //Check Input Variables
                if (navigator == null) { bOK = false; }
                if (!bOK) { Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = "Input Params mismatch..."); }

                //Parsing
                if (bOK)
                {
                    // The paths are relative to the IN_File node passed in, not to a ChequeFields
                    // node.
                    bRet = XMLDOM_bGetVal(navigator, "./ChequeFields/ChequeNo", sb);
                    if (bRet)
                    {
                        // Like Name, each field value is trimmed and lowercased, so " A1 " is
                        // stored as "a1". A value that is blank after trimming is logged and not
                        // stored.
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal != null && sVal.Length > 0)
                        {
                            sIOFileChq.strChequeNo = sVal;
                            sIOFileChq_map.bLoaded_ChequeNo = true;
                        }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/ChequeFields/ChequeNo]: Unknown value...\"" + sVal + "\""); }
                    }
                    // A failed field does not stop the remaining reads, so every missing field
                    // gets its own warning in one pass.
                    if (!bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal(navigator, "./ChequeFields/BankNo", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal != null && sVal.Length > 0)
                        {
                            sIOFileChq.strBankNo = sVal;
                            sIOFileChq_map.bLoaded_BankNo = true;
                        }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/ChequeFields/BankNo]: Unknown value...\"" + sVal + "\""); }
                    }
                    if (!bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal(navigator, "./ChequeFields/BranchNo", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal != null && sVal.Length > 0)
                        {
                            sIOFileChq.strBranchNo = sVal;
                            sIOFileChq_map.bLoaded_BranchNo = true;
                        }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/ChequeFields/BranchNo]: Unknown value...\"" + sVal + "\""); }
                    }
                    if (!bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal(navigator, "./ChequeFields/OpCode", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal != null && sVal.Length > 0)
                        {
                            sIOFileChq.strOpcode = sVal;
                            sIOFileChq_map.bLoaded_Opcode = true;
                        }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/ChequeFields/OpCode]: Unknown value...\"" + sVal + "\""); }
                    }
                    if (!bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal(navigator, "./ChequeFields/Account", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal != null && sVal.Length > 0)
                        {
                            sIOFileChq.strAccount = sVal;
                            sIOFileChq_map.bLoaded_Account = true;
                        }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/ChequeFields/Account]: Unknown value...\"" + sVal + "\""); }
                    }
                    // Example: if only Sum is missing, six fields are stored, bLoaded_Sum stays
                    // false, the method returns true and bLoadOK is false.
                    if (!bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal(navigator, "./ChequeFields/Sum", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal != null && sVal.Length > 0)
                        {
                            sIOFileChq.strSum = sVal;
                            sIOFileChq_map.bLoaded_Sum = true;
                        }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/ChequeFields/Sum]: Unknown value...\"" + sVal + "\""); }
                    }
                    if (!bRet) { bMapping = false; }
                    bRet = XMLDOM_bGetVal(navigator, "./ChequeFields/Date", sb);
                    if (bRet)
                    {
                        sVal = sb == null ? "" : sb.ToString().Trim().ToLower();
                        if (sVal != null && sVal.Length > 0)
                        {
                            sIOFileChq.strDate = sVal;
                            sIOFileChq_map.bLoaded_Date = true;
                        }
                        else { bRet = false; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = "Node [SW/IO_Files/IN_Files/IN_File/ChequeFields/Date]: Unknown value...\"" + sVal + "\""); }
                    }
                    if (!bRet) { bMapping = false; }
                }

                //Check parsing result
                if (bOK)
                {
                    // With a non-null navigator this handover happens even when some fields are
                    // missing; the map flags show which fields were loaded.
                    sINFileChqVal = sIOFileChq;
                    sINFileChqMap = sIOFileChq_map;
                    bLoadOK = bMapping;
                }

                Utils.DebugViewer.DebugView.MsgTypes eMsgType = bOK == true ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning;
                // On failure the message prints the map argument instead of the value, and at that
                // point both still hold the caller's unchanged data.
                Utils.DebugViewer.DebugView.Write(eMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", sMsg = bOK == true ? "End(OK, LoadOK=" + bLoadOK.ToString() + ") - " + sINFileChqVal.ToString() + "." : "End(ERROR, LoadOK=" + bLoadOK.ToString() + ")..." + sINFileChqMap.ToString() + "...");
                return bOK;
            }
            catch (Exception ex) { Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles_INFile_ChequeFields", "Fatal Error..." + ex.Message); return false; }
        }
    }
}
