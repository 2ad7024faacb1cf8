/*
 * Reads the feeder and scan settings of an XML configuration through an XPathNavigator into value
 * structs, alongside parallel map structs whose flags record which fields were actually found.
 * Each loader builds fresh structs, tries each node in turn, and logs an Info or Warning line per
 * node through DebugView. A node that is missing or malformed keeps its default value, leaves its
 * map flag false, and does not stop the remaining nodes. Results reach the ref outputs only at the
 * end and only when the navigator was non-null. The return value means "parsing ran", while
 * bLoadOK means "every expected node parsed".
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Policy;

using System.Xml.XPath;

using DalriNia.Utils;
using DebugViewer = DalriNia.Utils.DebugViewer;

namespace DalriNia
{
    #region XMLDOM-Related: Functions
    //
    public partial class FileConfig
    {
        /// <summary>
        /// Loads Enable, OneDoc and Delay_ms from /CI3GS/HW/Feeder. It returns false only for a
        /// null navigator or an exception. With a valid navigator it returns true even if every
        /// node is missing, and then reports that through bLoadOK = false.
        /// </summary>
        private static bool XMLDOM_bLoad_Feeder(XPathNavigator navigator, ref Feeder sFeederVal, ref Feeder_map sFeederMap, ref bool bLoadOK)
        {
            bool bOK = false;
            try
            {
                StringBuilder sbVal = new StringBuilder(1024);
                bool vali;
                bool bVal;
                int iVal;
                string strLog = "Start.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Feeder", strLog);

                bOK = true;
                // Cleared before any check so a null navigator reports false for both the return
                // value and bLoadOK.
                bLoadOK = false;
                // Collects per-node success; any failed node flips it false, but the following
                // nodes are still read so a partial configuration still fills what it can.
                vali = true;

                DebugViewer.DebugView.MsgTypes eDbgMsgTypes;
                // Starts from the constructor defaults; any node that fails to load leaves its
                // field at that default.
                Feeder sFeeder = new Feeder(0);
                Feeder_map sFeeder_map = new Feeder_map(0);

                // The only precondition checked. Every later "if (bOK)" block is skipped when it
                // fails, so the ref outputs stay untouched.
                if (navigator == null) { bOK = false; }
                if (!bOK) { strLog = "Input vars mismatch..."; DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Feeder", strLog); }

                //////////////////////////////////////
                // Parsing-Loop Node(s)...
                //////////////////////////////////////
                //
                if (bOK)
                {
                    // Reset before the read; on failure the else branch never stores it, so the
                    // default in sFeeder survives.
                    bVal = false;
                    if (XMLDOM_bGetVal_bool(navigator, "/CI3GS/HW/Feeder/Enable", ref bVal))
                    {
                        sFeeder.bEnable = bVal;
                        // The map flag is what lets a caller tell a loaded "false" apart from the
                        // default "false".
                        sFeeder_map.bLoaded_Enable = true;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Info; strLog = "Node [HW/Feeder/Enable]: OK - " + bVal.ToString();
                    }
                    else
                    {
                        vali = false;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Warning; strLog = "Node [HW/Feeder/Enable]: Value mismatch...";
                    }
                    DebugViewer.DebugView.Write(eDbgMsgTypes, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Feeder", strLog);
                }
                if (bOK)
                {
                    bVal = false;
                    if (XMLDOM_bGetVal_bool(navigator, "/CI3GS/HW/Feeder/OneDoc", ref bVal))
                    {
                        sFeeder.bOneDoc = bVal;
                        sFeeder_map.bLoaded_OneDoc = true;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Info; strLog = "Node [HW/Feeder/OneDoc]: OK - " + bVal.ToString();
                    }
                    else
                    {
                        vali = false;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Warning; strLog = "Node [HW/Feeder/OneDoc]: Value mismatch...";
                    }
                    DebugViewer.DebugView.Write(eDbgMsgTypes, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Feeder", strLog);
                }
                if (bOK)
                {
                    // Delay_ms is taken as any int the helper accepts; no range check here, so
                    // zero or negative values are stored as read.
                    iVal = 0;
                    if (XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/Feeder/Delay_ms", ref iVal))
                    {
                        sFeeder.iDelayMs = iVal;
                        sFeeder_map.bLoaded_DelayMs = true;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Info; strLog = "Node [HW/Feeder/Delay_ms]: OK - " + iVal.ToString();
                    }
                    else
                    {
                        vali = false;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Warning; strLog = "Node [HW/Feeder/Delay_ms]: Value mismatch...";
                    }
                    DebugViewer.DebugView.Write(eDbgMsgTypes, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Feeder", strLog);
                }
                //
                //////////////////////////////////////

                if (bOK)
                {
                    // Both outputs are assigned together at the end, so an exception part-way
                    // through never leaves the caller with a half-filled struct from this call.
                    sFeederVal = sFeeder;
                    sFeederMap = sFeeder_map;
                    // True only when all three nodes loaded, e.g. Enable and OneDoc present but
                    // Delay_ms missing gives return true, LoadOK false.
                    bLoadOK = vali;
                    //
                }

                strLog = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Feeder", strLog);
                //
                return bOK;

            }
            catch (Exception ex)
            {
                // Neither struct output is assigned on this path; bLoadOK is false if the
                // exception came after it was cleared.
                string strLog = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Feeder", strLog);
                return false;
            }
        }

        /// <summary>
        /// Loads the Path string, four brightness and contrast ints for Fimg and Rimg, then every
        /// Image element into the F1, F2, R1 or R2 slot. The return and bLoadOK follow the same
        /// rules as the feeder loader, with valiAll as the aggregate flag.
        /// </summary>
        private static bool XMLDOM_bLoad_Scan(XPathNavigator navigator, ref Scan sScanVal, ref Scan_map sScanMap, ref bool bLoadOK)
        {
            bool bOK = false;
            try
            {
                bool vali;
                bool valiAll;
                int iVal;
                string strVal;
                string strLog;
                StringBuilder sbVal = new StringBuilder(1024);
                strLog = "Start.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);

                bOK = true;
                bLoadOK = false;
                // valiAll is the aggregate across all nodes, while vali is reused per node and per
                // Image entry.
                valiAll = true;
                strVal = "";
                DebugViewer.DebugView.MsgTypes eDbgMsgTypes;
                Scan sScan = new Scan(0);
                Scan_map sScan_map = new Scan_map(0);

                if (navigator == null) { bOK = false; }
                if (!bOK) { strLog = "Input vars mismatch..."; DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog); }

                //////////////////////////////////////
                // Parsing-Loop Node(s)...
                //////////////////////////////////////
                //
                if (bOK)
                {
                    vali = true;
                    // The builder is emptied before the Path read so no earlier text is mixed into
                    // the value.
                    sbVal.Remove(0, sbVal.Length);
                    vali = XMLDOM_bGetVal(navigator, "/CI3GS/HW/Scan/Path", sbVal);
                    // When the node itself cannot be read no log line is written here, but valiAll
                    // is still cleared below.
                    if (vali)
                    {
                        strVal = sbVal.ToString().Trim();
                        // Whitespace-only text such as "   " trims to an empty string and is
                        // rejected with a Warning, leaving bLoaded_Path false.
                        if (strVal == null || strVal.Length <= 0) { vali = false; }
                        if (vali)
                        {
                            sScan.strPath = strVal;
                            sScan_map.bLoaded_Path = true;
                            eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Info; strLog = "OK - " + strVal;
                        }
                        else
                        {
                            eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Warning; strLog = "Value mismatch - " + strVal;
                        }
                        strLog = "Node [HW/Scan/Path]: " + strLog;
                        DebugViewer.DebugView.Write(eDbgMsgTypes, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                    }
                    // Covers both a missing Path node and an empty value.
                    if (!vali) { valiAll = false; }
                }
                if (bOK)
                {
                    vali = true;
                    iVal = 0;
                    // Brightness and contrast follow one pattern: read as int, store with its map
                    // flag on success, otherwise warn and clear valiAll; no range check is
                    // applied.
                    vali = XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/Scan/Adjust/Fimg/Brightness", ref iVal);
                    if (vali)
                    {
                        sScan.Adj.Fimg_iBrightness = iVal;
                        sScan_map.Adj.bLoaded_Fimg_Brightness = true;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Info; strLog = "OK - " + iVal.ToString();
                    }
                    else
                    {
                        valiAll = false;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Warning; strLog = "Value mismatch...";
                    }
                    strLog = "Node [HW/Scan/Adjust/Fimg/Brightness]: " + strLog;
                    DebugViewer.DebugView.Write(eDbgMsgTypes, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                }
                if (bOK)
                {
                    vali = true;
                    iVal = 0;
                    vali = XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/Scan/Adjust/Rimg/Brightness", ref iVal);
                    if (vali)
                    {
                        sScan.Adj.Rimg_iBrightness = iVal;
                        sScan_map.Adj.bLoaded_Rimg_Brightness = true;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Info; strLog = "OK - " + iVal.ToString();
                    }
                    else
                    {
                        valiAll = false;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Warning; strLog = "Value mismatch...";
                    }
                    strLog = "Node [HW/Scan/Adjust/Rimg/Brightness]: " + strLog;
                    DebugViewer.DebugView.Write(eDbgMsgTypes, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                }
                if (bOK)
                {
                    vali = true;
                    iVal = 0;
                    vali = XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/Scan/Adjust/Fimg/Contrast", ref iVal);
                    if (vali)
                    {
                        sScan.Adj.Fimg_iContrast = iVal;
                        sScan_map.Adj.bLoaded_Fimg_Contrast = true;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Info; strLog = "OK - " + iVal.ToString();
                    }
                    else
                    {
                        valiAll = false;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Warning; strLog = "Value mismatch...";
                    }
                    strLog = "Node [HW/Scan/Adjust/Fimg/Contrast]: " + strLog;
                    DebugViewer.DebugView.Write(eDbgMsgTypes, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                }
                if (bOK)
                {
                    vali = true;
                    iVal = 0;
                    vali = XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/Scan/Adjust/Rimg/Contrast", ref iVal);
                    if (vali)
                    {
                        sScan.Adj.Rimg_iContrast = iVal;
                        sScan_map.Adj.bLoaded_Rimg_Contrast = true;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Info; strLog = "OK - " + iVal.ToString();
                    }
                    else
                    {
                        valiAll = false;
                        eDbgMsgTypes = DebugViewer.DebugView.MsgTypes.Warning; strLog = "Value mismatch...";
                    }
                    strLog = "Node [HW/Scan/Adjust/Rimg/Contrast]: " + strLog;
                    DebugViewer.DebugView.Write(eDbgMsgTypes, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                }
                if (bOK)
                {
                    // Image entries are read in a nested try so a failure here only marks the load
                    // incomplete instead of ending the whole method.
                    ImageFormat eFormatVal = ImageFormat.None;
                    ImagePaging ePagingVal = ImagePaging.Single;
                    vali = true;
                    iVal = 0;
                    try
                    {
                        int iResVal;
                        int iThrVal;
                        bool bIQAVal;
                        bool bf; bool br; bool bres; bool bthr; bool biqa;
                        bf = false; br = false; bres = false; bthr = false; biqa = false;
                        eFormatVal = ImageFormat.None;
                        ePagingVal = ImagePaging.Single;
                        iResVal = 0;
                        iThrVal = 0;
                        bIQAVal = false;
                        XPathNodeIterator myNode;
                        // Selects every Image element. With zero matches the loop body never runs
                        // and valiAll is not touched, so LoadOK can still be true.
                        myNode = navigator.Select("/CI3GS/HW/Scan/Images/Image");
                        while (myNode.MoveNext())
                        {
                            // Per-entry reset so flags and values from the previous Image never
                            // carry into this one.
                            bf = false; br = false; bres = false; bthr = false; biqa = false;
                            eFormatVal = ImageFormat.None;
                            ePagingVal = ImagePaging.Single;
                            iResVal = 0;
                            iThrVal = 0;
                            bIQAVal = false;
                            // The parameter is replaced by the current Image node so the "./"
                            // paths below resolve relative to it; nothing after the loop uses
                            // navigator again.
                            navigator = myNode.Current;
                            vali = XMLDOM_bGetVal(navigator, "./Source", sbVal);
                            if (vali)
                            {
                                // Lower-cased so "F1" matches "f1"; the text is not trimmed, so "
                                // f1" is rejected as an unknown source.
                                strVal = sbVal.ToString().ToLower();
                                // An entry with an unknown source stores nothing, and the check at
                                // the loop end clears valiAll.
                                if (strVal != "f1" && strVal != "f2" && strVal != "r1" && strVal != "r2")
                                {
                                    vali = false;
                                    strLog = "Nodes [HW/Scan/Images/Image]: Unknown Image-Source..." + strVal;
                                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                                }
                            }
                            if (vali)
                            {
                                // Format accepts a name or a digit, e.g. "JPG" lowercases to "jpg"
                                // and maps to ImageFormat.jpg, and "2" maps to the same value.
                                bf = XMLDOM_bGetVal(navigator, "./Format", sbVal);
                                if (bf)
                                {
                                    string strVal2 = sbVal.ToString().ToLower();
                                    if (strVal2 == "none" || strVal2 == "0") { eFormatVal = ImageFormat.None; }
                                    else if (strVal2 == "tiff" || strVal2 == "1") { eFormatVal = ImageFormat.tiff; }
                                    else if (strVal2 == "jpg" || strVal2 == "2") { eFormatVal = ImageFormat.jpg; }
                                    else if (strVal2 == "jpg_color" || strVal2 == "3") { eFormatVal = ImageFormat.jpg_color; }
                                    else if (strVal2 == "jpg_color_true" || strVal2 == "4") { eFormatVal = ImageFormat.jpg_color_true; }
                                    else if (strVal2 == "bmp" || strVal2 == "5") { eFormatVal = ImageFormat.bmp; }
                                    else if (strVal2 == "bmp_native" || strVal2 == "6") { eFormatVal = ImageFormat.bmp_native; }
                                    else if (strVal2 == "bmp_color" || strVal2 == "7") { eFormatVal = ImageFormat.bmp_color; }
                                    else if (strVal2 == "bmp_color_true" || strVal2 == "8") { eFormatVal = ImageFormat.bmp_color_true; }
                                    else
                                    {
                                        // An unrecognised format clears bf so the slot's format is
                                        // not stored and the entry counts as incomplete.
                                        bf = false;
                                        strLog = "Nodes [HW/Scan/Images/Image/Format]: Unknown value..." + strVal + "_Format=" + strVal2;
                                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                                    }
                                }
                                br = XMLDOM_bGetVal(navigator, "./Paging", sbVal);
                                if (br)
                                {
                                    string strVal2 = sbVal.ToString().ToLower();
                                    // Paging digits start at 1, so "0" falls through to the
                                    // unknown-value branch.
                                    if (strVal2 == "single" || strVal2 == "1") { ePagingVal = ImagePaging.Single; }
                                    else if (strVal2 == "multi" || strVal2 == "2") { ePagingVal = ImagePaging.Multi; }
                                    else if (strVal2 == "single_and_multi" || strVal2 == "3") { ePagingVal = ImagePaging.Single_and_Multi; }
                                    else
                                    {
                                        br = false;
                                        strLog = "Nodes [HW/Scan/Images/Image/Paging]: Unknown value..." + strVal + "_Paging=" + strVal2;
                                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                                    }
                                }
                                // Resolution, threshold and IQA flag are read with no value
                                // validation; each success flag decides separately whether that
                                // field is stored.
                                bres = XMLDOM_bGetVal_int(navigator, "./Resolution", ref iResVal);
                                bthr = XMLDOM_bGetVal_int(navigator, "./Threshold", ref iThrVal);
                                biqa = XMLDOM_bGetVal_bool(navigator, "./IQA_En", ref bIQAVal);
                            }
                            if (vali)
                            {
                                // Stores only the fields whose read succeeded. A second Image with
                                // the same Source overwrites those fields, so the last entry wins
                                // field by field.
                                if (strVal == "f1")
                                {
                                    if (bf) { sScan_map.Imgs.F1.bLoaded_Format = true; sScan.Imgs.F1.eFormat = eFormatVal; }
                                    if (br) { sScan_map.Imgs.F1.bLoaded_Paging = true; sScan.Imgs.F1.ePaging = ePagingVal; }
                                    if (bres) { sScan_map.Imgs.F1.bLoaded_Resolution = true; sScan.Imgs.F1.iResolution = iResVal; }
                                    if (bthr) { sScan_map.Imgs.F1.bLoaded_Thr = true; sScan.Imgs.F1.iThr = iThrVal; }
                                    if (biqa) { sScan_map.Imgs.F1.bLoaded_IQAEn = true; sScan.Imgs.F1.bIQAEn = bIQAVal; }
                                }
                                else if (strVal == "f2")
                                {
                                    if (bf) { sScan_map.Imgs.F2.bLoaded_Format = true; sScan.Imgs.F2.eFormat = eFormatVal; }
                                    if (br) { sScan_map.Imgs.F2.bLoaded_Paging = true; sScan.Imgs.F2.ePaging = ePagingVal; }
                                    if (bres) { sScan_map.Imgs.F2.bLoaded_Resolution = true; sScan.Imgs.F2.iResolution = iResVal; }
                                    if (bthr) { sScan_map.Imgs.F2.bLoaded_Thr = true; sScan.Imgs.F2.iThr = iThrVal; }
                                    if (biqa) { sScan_map.Imgs.F2.bLoaded_IQAEn = true; sScan.Imgs.F2.bIQAEn = bIQAVal; }
                                }
                                else if (strVal == "r1")
                                {
                                    if (bf) { sScan_map.Imgs.R1.bLoaded_Format = true; sScan.Imgs.R1.eFormat = eFormatVal; }
                                    if (br) { sScan_map.Imgs.R1.bLoaded_Paging = true; sScan.Imgs.R1.ePaging = ePagingVal; }
                                    if (bres) { sScan_map.Imgs.R1.bLoaded_Resolution = true; sScan.Imgs.R1.iResolution = iResVal; }
                                    if (bthr) { sScan_map.Imgs.R1.bLoaded_Thr = true; sScan.Imgs.R1.iThr = iThrVal; }
                                    if (biqa) { sScan_map.Imgs.R1.bLoaded_IQAEn = true; sScan.Imgs.R1.bIQAEn = bIQAVal; }
                                }
                                else if (strVal == "r2")
                                {
                                    if (bf) { sScan_map.Imgs.R2.bLoaded_Format = true; sScan.Imgs.R2.eFormat = eFormatVal; }
                                    if (br) { sScan_map.Imgs.R2.bLoaded_Paging = true; sScan.Imgs.R2.ePaging = ePagingVal; }
                                    if (bres) { sScan_map.Imgs.R2.bLoaded_Resolution = true; sScan.Imgs.R2.iResolution = iResVal; }
                                    if (bthr) { sScan_map.Imgs.R2.bLoaded_Thr = true; sScan.Imgs.R2.iThr = iThrVal; }
                                    if (biqa) { sScan_map.Imgs.R2.bLoaded_IQAEn = true; sScan.Imgs.R2.bIQAEn = bIQAVal; }
                                }
                                else
                                {
                                    vali = false;
                                    strLog = "Nodes [HW/Scan/Images/Image]: Unknown Image-Source..." + strVal;
                                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                                }
                                if (vali)
                                {
                                    // Fields that failed to load print their per-entry reset
                                    // values (None, Single, 0, disabled), not what is stored in
                                    // the slot.
                                    strLog = "Nodes [HW/Scan/Images/Image]: OK - " + "Image[" + strVal + "]-> " + "Format=" + eFormatVal.ToString() + ", " + "Paging=" + ePagingVal.ToString() + ", " + "Resolution=" + iResVal.ToString() + ", " + "Thr=" + iThrVal.ToString();
                                    if (bIQAVal) strLog += ", IQA-Enabled."; else strLog += ", IQA-Disabled.";
                                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                                }
                            }
                            // An entry counts as complete only with a valid source and all five
                            // children parsed. One missing child clears valiAll, but the fields
                            // that did load stay stored.
                            if (!(vali && bf && br && bres && bthr && biqa))
                                valiAll = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception stops the remaining Image entries. Slots already filled
                        // stay in sScan and are still returned, since bOK is not changed here.
                        valiAll = false; vali = false;
                        strLog = "Nodes [HW/Scan/Images/Image]: Mismatch..." + ex.Message;
                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                    }
                }
                //
                //////////////////////////////////////

                if (bOK)
                {
                    // Assigned together at the end, as in the feeder loader, so an outer exception
                    // leaves both outputs as the caller passed them.
                    sScanVal = sScan;
                    sScanMap = sScan_map;
                    bLoadOK = valiAll;
                    //
                }

                strLog = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                //
                return bOK;

            }
            catch (Exception ex)
            {
                // Neither struct output is assigned on this path; the caller sees false regardless
                // of how many nodes had already loaded.
                string strLog = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Scan", strLog);
                return false;
            }
        }
    }
    //
    #endregion
}
