/*
 * Reads four groups of settings from an XML configuration document through XPath queries: the
 * DoubleFeed nodes under /CI3GS/HW, and the Device, DB_CheckInput and Data nodes under /CI3GS/SW.
 * Each loader takes a navigator and fills a value struct plus a matching map whose bLoaded_ flags
 * record which nodes were read. It also reports through bLoadOK whether the required nodes were
 * all read. The typed readers XMLDOM_bGetVal_bool, XMLDOM_bGetVal_int and XMLDOM_bGetVal (text
 * into a StringBuilder) do the node lookups. Three loaders build temporaries, copy them to the
 * caller at the end, and return false only for a null navigator or an exception; the DB_CheckInput
 * loader writes straight into the caller's values and stops at the first node it cannot read.
 */
using System;
using System.Text;
using System.Xml.XPath;

namespace DalriNia
{
    public partial class FileConfig
    {
        #region Document Load - XmlNavigator - DoubleFeed

        /// <summary>
        /// Reads Enable, Power, Delay_mm and Confidence under /CI3GS/HW/DoubleFeed. The return
        /// value and bLoadOK mean different things. The return value is false only for a null
        /// navigator or a caught exception. bLoadOK is true only when all four nodes were read. A
        /// node that fails lowers bLoadOK but does not stop the later nodes from being tried.
        /// </summary>
        static bool XMLDOM_bLoad_DoubleFeed(XPathNavigator navigator, ref DoubleFeed sDoubleFeedVal, ref DoubleFeed_map sDoubleFeedMap, ref bool bLoadOK)
        {
            try
            {
                bool bFunctionOK, bNodeLoadOK, bOK;
                int iTmp;
                String sMsgFuncHeader = "", sMsg = "Start.";

                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DoubleFeed", sMsg);

                bFunctionOK = true;
                // bLoadOK is cleared up front so that the null-navigator path, which never reaches
                // the copy-out, leaves it false; bOK collects the per-node results and starts
                // true.
                bLoadOK = false;
                bOK = true;

                Utils.DebugViewer.DebugView.MsgTypes msgTypes;
                // Values are gathered in temporaries so the caller's structs are replaced only at
                // the end; on a null navigator or an exception they are left as passed in.
                DoubleFeed sDoubleFeedTmp = new DoubleFeed(0);
                DoubleFeed_map sDoubleFeedMapTmp = new DoubleFeed_map(0);

                // Every node block below is gated on bFunctionOK, so a null navigator skips all of
                // them and goes straight to the end log.
                if (navigator == null)
                    bFunctionOK = false;

                if (bFunctionOK == false)
                {
                    sMsg = "Input vars mismatch...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DoubleFeed", sMsg);
                }

                // -------------------------------------------------------------
                // General Info - DoubleFeed - Enable
                if (bFunctionOK == true)
                {
                    bool tmpBool = false;
                    // On failure tmpBool is not used: bEnable keeps whatever DoubleFeed(0) set and
                    // bLoaded_Enable stays as DoubleFeed_map(0) left it.
                    bNodeLoadOK = XMLDOM_bGetVal_bool(navigator, "/CI3GS/HW/DoubleFeed/Enable", ref tmpBool);
                    if (bNodeLoadOK)
                    {
                        sDoubleFeedTmp.bEnable = tmpBool;
                        sDoubleFeedMapTmp.bLoaded_Enable = true;

                        sMsgFuncHeader = "Node [HW/DoubleFeed/Enable]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Info;
                        sMsg = "OK - " + tmpBool.ToString();
                    }
                    else
                    {
                        sMsgFuncHeader = "Node [HW/DoubleFeed/Enable]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                        sMsg = "Value mismatch...";
                    }

                    // Once any node fails, bOK stays false for the rest of the method; no later
                    // step sets it back to true.
                    if (bNodeLoadOK == false)
                        bOK = false;

                    Utils.DebugViewer.DebugView.Write(msgTypes, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DoubleFeed", sMsgFuncHeader + sMsg);
                }
                // -------------------------------------------------------------
                // General Info - DoubleFeed - Power
                if (bFunctionOK == true)
                {
                    // iTmp must be definitely assigned before it can be passed by ref, so it is
                    // reset before each integer read.
                    iTmp = 0;
                    bNodeLoadOK = XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/DoubleFeed/Power", ref iTmp);
                    if (bNodeLoadOK)
                    {
                        sDoubleFeedTmp.iPower = iTmp;
                        sDoubleFeedMapTmp.bLoaded_Power = true;

                        sMsgFuncHeader = "Node [HW/DoubleFeed/Power]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Info;
                        sMsg = "OK - " + iTmp.ToString();
                    }
                    else
                    {
                        sMsgFuncHeader = "Node [HW/DoubleFeed/Power]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                        sMsg = "Value mismatch...";
                    }

                    if (bNodeLoadOK == false)
                        bOK = false;

                    Utils.DebugViewer.DebugView.Write(msgTypes, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DoubleFeed", sMsgFuncHeader + sMsg);
                }
                // -------------------------------------------------------------
                // General Info - DoubleFeed - Delay_mm
                if (bFunctionOK == true)
                {
                    iTmp = 0;
                    // Integers are stored exactly as the reader returns them; no range or sign
                    // check is applied to Power, Delay_mm or Confidence here.
                    bNodeLoadOK = XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/DoubleFeed/Delay_mm", ref iTmp);
                    if (bNodeLoadOK)
                    {
                        sDoubleFeedTmp.iDelayMm = iTmp;
                        sDoubleFeedMapTmp.bLoaded_DelayMm = true;

                        sMsgFuncHeader = "Node [HW/DoubleFeed/Delay_mm]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Info;
                        sMsg = "OK - " + iTmp.ToString();
                    }
                    else
                    {
                        sMsgFuncHeader = "Node [HW/DoubleFeed/Delay_mm]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                        sMsg = "Value mismatch...";
                    }

                    if (bNodeLoadOK == false)
                        bOK = false;

                    Utils.DebugViewer.DebugView.Write(msgTypes, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DoubleFeed", sMsgFuncHeader + sMsg);
                }
                // -------------------------------------------------------------
                // General Info - DoubleFeed - Confidence
                if (bFunctionOK == true)
                {
                    iTmp = 0;
                    bNodeLoadOK = XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/DoubleFeed/Confidence", ref iTmp);
                    if (bNodeLoadOK)
                    {
                        sDoubleFeedTmp.iConfidence = iTmp;
                        sDoubleFeedMapTmp.bLoaded_Confidence = true;

                        sMsgFuncHeader = "Node [HW/DoubleFeed/Confidence]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Info;
                        sMsg = "OK - " + iTmp.ToString();
                    }
                    else
                    {
                        sMsgFuncHeader = "Node [HW/DoubleFeed/Confidence]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                        sMsg = "Value mismatch...";
                    }

                    if (bNodeLoadOK == false)
                        bOK = false;

                    Utils.DebugViewer.DebugView.Write(msgTypes, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DoubleFeed", sMsgFuncHeader + sMsg);
                }
                // -------------------------------------------------------------
                
                // --> Return Ok for load - ALL or NONE
                if (bFunctionOK == true)
                {
                    // The copy happens whenever the navigator was usable, even if some nodes
                    // failed. Fields whose nodes failed keep their DoubleFeed(0) values, so
                    // callers must check the map flags or bLoadOK rather than assume every field
                    // came from the file.
                    sDoubleFeedVal = sDoubleFeedTmp;
                    sDoubleFeedMap = sDoubleFeedMapTmp;
                    bLoadOK = bOK;
                }

                // Both flags are logged. For example, with only the Power node missing the line
                // reads "End (bOK=True , LoadOK=False)."
                sMsg = "End (bOK=" + bFunctionOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DoubleFeed", sMsg);

                return bFunctionOK;
            }
            catch (Exception ex)
            {
                // An exception skips the copy-out, so sDoubleFeedVal and sDoubleFeedMap are left
                // exactly as the caller passed them.
                String sMsg = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DoubleFeed", sMsg);
                return false;
            }
        }

        #endregion

        #region Document Load - XmlNavigator - Device

        /// <summary>
        /// Reads AutoFeed as a bool and DocEndPosition as text under /CI3GS/SW/Device, with the
        /// same contract as the DoubleFeed loader. Only a null navigator or an exception gives a
        /// false return; node failures show up only in bLoadOK and the map flags.
        /// </summary>
        static bool XMLDOM_bLoad_Device(XPathNavigator navigator, ref Device sDeviceVal, ref Device_map sDeviceMap, ref bool bLoadOK)
        {
            try
            {
                bool bFunctionOK, bNodeLoadOK, bOK;
                String sMsgFuncHeader, sMsg = "Start.";
                // One builder is shared by the text nodes and is cleared before each read.
                StringBuilder sTmpSB = new StringBuilder(1024);

                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Device", sMsg);

                bFunctionOK = true;
                bLoadOK = false;
                bOK = true;

                sMsgFuncHeader = "";

                Utils.DebugViewer.DebugView.MsgTypes msgTypes;
                Device sDeviceTmp = new Device(0);
                Device_map sDeviceMapTmp = new Device_map(0);

                if (navigator == null)
                    bFunctionOK = false;

                if (bFunctionOK == false)
                {
                    sMsg = "Input vars mismatch...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Device", sMsg);
                }

                // -------------------------------------------------------------
                // General Info - Device - AutoFeed
                if (bFunctionOK == true)
                {
                    bool bVal = false;
                    bNodeLoadOK = XMLDOM_bGetVal_bool(navigator, "/CI3GS/SW/Device/AutoFeed", ref bVal);
                    if (bNodeLoadOK)
                    {
                        sDeviceTmp.bAutoFeed = bVal;
                        sDeviceMapTmp.bLoaded_AutoFeed = true;

                        sMsgFuncHeader = "Node [SW/Device/AutoFeed]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Info;
                        sMsg = "OK - " + bVal.ToString();
                    }
                    else
                    {
                        sMsgFuncHeader = "Node [SW/Device/AutoFeed]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                        sMsg = "Value mismatch...";
                    }

                    if (bNodeLoadOK == false)
                        bOK = false;

                    Utils.DebugViewer.DebugView.Write(msgTypes, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Device", sMsgFuncHeader + sMsg);
                }
                // -------------------------------------------------------------
                // General Info - Device - DocEndPosition
                if (bFunctionOK == true)
                {
                    sTmpSB.Remove(0, sTmpSB.Length);
                    // The initial Output only satisfies definite assignment; on unrecognised text
                    // the switch marks the node failed and val is not stored.
                    DocEndPosTypes val = DocEndPosTypes.Output;

                    bNodeLoadOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/Device/DocEndPosition", sTmpSB);
                    if (bNodeLoadOK)
                    {
                        // Lower-casing makes the match case-insensitive. "Feeder", "FEEDER" or "1"
                        // give Feeder, and "output" or "2" give Output. Anything else fails,
                        // including text with surrounding spaces, since nothing here trims it.
                        string sTmp = sTmpSB.ToString().ToLower();

                        switch (sTmp)
                        {
                            case "feeder":
                            case "1":
                                val = DocEndPosTypes.Feeder;
                                break;
                            case "output":
                            case "2":
                                val = DocEndPosTypes.Output;
                                break;
                            default:
                                bNodeLoadOK = false;
                                break;
                        }

                        if (bNodeLoadOK == true)
                        {
                            sDeviceTmp.eDocEndPos = val;
                            sDeviceMapTmp.bLoaded_DocEndPos = true;

                            sMsgFuncHeader = "Node [SW/Device/DocEndPosition]: ";
                            msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Info;
                            sMsg = "OK - " + val.ToString();
                        }
                        else
                        {
                            sMsgFuncHeader = "Node [SW/Device/DocEndPosition]: ";
                            msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                            sMsg = "Value mismatch - " + sTmp;
                        }

                        // This log line is written only when the node text was read. A missing
                        // DocEndPosition node produces no per-node message and only lowers bOK
                        // below.
                        Utils.DebugViewer.DebugView.Write(msgTypes, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Device", sMsgFuncHeader + sMsg);
                    }

                    // This covers both a node that could not be read and text that matched no
                    // case.
                    if (bNodeLoadOK == false)
                        bOK = false;
                }
                // -------------------------------------------------------------

                
                // --> Return Ok for load - ALL or NONE
                if (bFunctionOK == true)
                {
                    sDeviceVal = sDeviceTmp;
                    sDeviceMap = sDeviceMapTmp;
                    bLoadOK = bOK;
                }

                sMsg = "End (bOK=" + bFunctionOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Device", sMsg);

                return bFunctionOK;
            }
            catch (Exception ex)
            {
                String sMsg = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Device", sMsg);
                return false;
            }
        }

        #endregion
        
        #region Document Load - XmlNavigator - DB_CheckInput

        /// <summary>
        /// Reads Enable, SubsCode and PrmtCode as ints, then UserName and PassWord as strings,
        /// under /CI3GS/SW/DB_CheckInput, writing directly into the caller's struct and map. The
        /// first node that cannot be read throws and ends the load. Fields read before it stay
        /// written with their map flags true, the failing node's flag is set false, and later
        /// fields are left untouched.
        /// </summary>
        static bool XMLDOM_bLoad_DB_CheckInput(XPathNavigator navigator, ref DB_CheckInput sDB_CheckInput, ref DB_CheckInput_map sDB_CheckInputMap, ref bool bLoadOK)
        {
            // Cleared first so that every exit except full success leaves bLoadOK false.
            bLoadOK = false;

            // The null check sits before the try and returns at once, unlike the other loaders,
            // which fall through to their end log.
            if (navigator == null)
            {
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DB_CheckInput", "Input vars mismatch...");
                return false;
            }

            try
            {
                // The flag takes the reader's result directly, so a failed node sets its flag to
                // false rather than leaving an earlier value in place.
                sDB_CheckInputMap.bLoaded_Enable = XMLDOM_bGetVal_int(navigator, "/CI3GS/SW/DB_CheckInput/Enable", ref sDB_CheckInput.Enable);
                // The exception message is the XPath of the failing node; the catch appends it to
                // its log line so the log names the node.
                if (!sDB_CheckInputMap.bLoaded_Enable) { throw new Exception("/CI3GS/SW/DB_CheckInput/Enable"); }

                sDB_CheckInputMap.bLoaded_SubsCode = XMLDOM_bGetVal_int(navigator, "/CI3GS/SW/DB_CheckInput/SubsCode", ref sDB_CheckInput.SubsCode);
                if (!sDB_CheckInputMap.bLoaded_SubsCode) { throw new Exception("/CI3GS/SW/DB_CheckInput/SubsCode"); }

                sDB_CheckInputMap.bLoaded_PrmtCode = XMLDOM_bGetVal_int(navigator, "/CI3GS/SW/DB_CheckInput/PrmtCode", ref sDB_CheckInput.PrmtCode);
                if (!sDB_CheckInputMap.bLoaded_PrmtCode) { throw new Exception("/CI3GS/SW/DB_CheckInput/PrmtCode"); }

                // One builder serves both string nodes.
                StringBuilder sTmp = new StringBuilder();
                sDB_CheckInputMap.bLoaded_UserName = XMLDOM_bGetVal(navigator, "/CI3GS/SW/DB_CheckInput/UserName", sTmp);
                // The string field is assigned only after a successful read, so a failed UserName
                // leaves the caller's previous value.
                if (sDB_CheckInputMap.bLoaded_UserName) { sDB_CheckInput.UserName = sTmp.ToString();  }
                else { throw new Exception("/CI3GS/SW/DB_CheckInput/UserName"); }

                // Cleared so the UserName text cannot still be in the builder when PassWord is
                // read.
                sTmp.Clear();
                sDB_CheckInputMap.bLoaded_PassWord = XMLDOM_bGetVal(navigator, "/CI3GS/SW/DB_CheckInput/PassWord", sTmp);
                if (sDB_CheckInputMap.bLoaded_PassWord) { sDB_CheckInput.PassWord = sTmp.ToString(); }
                else { throw new Exception("/CI3GS/SW/DB_CheckInput/PassWord"); }

                // Here the return value and bLoadOK agree: both are true only when all five nodes
                // were read.
                bLoadOK = true;
                return true;
            }
            catch (Exception e)
            {
                // Unlike the other loaders, a single missing node also makes the return value
                // false, not just bLoadOK.
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_DB_CheckInput", "Failed to parse DB_CheckInput " + e.Message);
                return false;
            }
        }

        #endregion
        
        #region Document Load - XmlNavigator - Data

        /// <summary>
        /// Reads Enable as a bool, TargetType as text mapped to DataTargetTypes, and TargetPath as
        /// text under /CI3GS/SW/Data. TargetType and TargetPath count against bLoadOK only when
        /// Enable is true. Otherwise the contract matches the DoubleFeed loader.
        /// </summary>
        static bool XMLDOM_bLoad_Data(XPathNavigator navigator, ref Data sDataVal, ref Data_map sDataMap, ref bool bLoadOK)
        {
            try
            {
                bool bFunctionOK, bNodeLoadOK, bOK;
                String sMsgFuncHeader, sMsg = "Start.";
                StringBuilder sTmpSB = new StringBuilder(1024);

                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Data", sMsg);

                bFunctionOK = true;
                bLoadOK = false;
                bOK = true;

                sMsgFuncHeader = "";

                Utils.DebugViewer.DebugView.MsgTypes msgTypes;
                Data sDataTmp = new Data(0);
                Data_map sDataMapTmp = new Data_map(0);

                if (navigator == null)
                    bFunctionOK = false;

                if (bFunctionOK == false)
                {
                    sMsg = "Input vars mismatch...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Data", sMsg);
                }

                // -------------------------------------------------------------
                // General Info - Data - Enable
                if (bFunctionOK == true)
                {
                    bool bVal = false;
                    // Enable must be read before the other two nodes, because their blocks consult
                    // sDataTmp.bEnable to decide whether a failure lowers bOK.
                    bNodeLoadOK = XMLDOM_bGetVal_bool(navigator, "/CI3GS/SW/Data/Enable", ref bVal);
                    if (bNodeLoadOK)
                    {
                        sDataTmp.bEnable = bVal;
                        sDataMapTmp.bLoaded_Enable = true;

                        sMsgFuncHeader = "Node [SW/Data/Enable]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Info;
                        sMsg = "OK - " + bVal.ToString();
                    }
                    else
                    {
                        sMsgFuncHeader = "Node [SW/Data/Enable]: ";
                        msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                        sMsg = "Value mismatch...";
                    }

                    if (bNodeLoadOK == false)
                        bOK = false;

                    Utils.DebugViewer.DebugView.Write(msgTypes, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Data", sMsgFuncHeader + sMsg);
                }
                // -------------------------------------------------------------
                // General Info - Data - TargetType
                if (bFunctionOK == true)
                {
                    sTmpSB.Remove(0, sTmpSB.Length);
                    // The TextFile default only satisfies definite assignment; unrecognised text
                    // is rejected, not mapped to TextFile.
                    DataTargetTypes val = DataTargetTypes.TextFile;

                    bNodeLoadOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/Data/TargetType", sTmpSB);
                    if (bNodeLoadOK)
                    {
                        string sTmp = sTmpSB != null ? sTmpSB.ToString().ToLower() : "";

                        // Matching is on lower-cased text. "TextFile" or "1" give TextFile,
                        // "textfileex" or "2" give TextFileEx, and "TEXTFILETREE" or "3" give
                        // TextFileTree. Anything else, such as "4", fails.
                        switch (sTmp)
                        {
                            case "textfile":
                            case "1":
                                val = DataTargetTypes.TextFile;
                                break;
                            case "textfileex":
                            case "2":
                                val = DataTargetTypes.TextFileEx;
                                break;
                            case "textfiletree":
                            case "3":
                                val = DataTargetTypes.TextFileTree;
                                break;
                            default:
                                bNodeLoadOK = false;
                                break;
                        }

                        if (bNodeLoadOK == true)
                        {
                            sDataTmp.eTargetType = val;
                            sDataMapTmp.bLoaded_TargetType = true;

                            sMsgFuncHeader = "Node [SW/Data/TargetType]: ";
                            msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Info;
                            sMsg = "OK - " + val.ToString();
                        }
                        else
                        {
                            sMsgFuncHeader = "Node [SW/Data/TargetType]: ";
                            msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                            sMsg = "Value mismatch - " + sTmp;
                        }

                        Utils.DebugViewer.DebugView.Write(msgTypes, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Data", sMsgFuncHeader + sMsg);
                    }

                    // Example: Enable read as false and TargetType missing leaves bOK untouched,
                    // so bLoadOK can still end true. With Enable true, the same gap makes bLoadOK
                    // false.
                    if (bNodeLoadOK == false && sDataTmp.bEnable)
                        bOK = false;
                }
                // -------------------------------------------------------------
                // General Info - Data - TargetPath
                if (bFunctionOK == true)
                {
                    // The builder still holds the TargetType text, so it is cleared before the
                    // path is read.
                    sTmpSB.Remove(0, sTmpSB.Length);
                    string sTmp = "";

                    bNodeLoadOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/Data/TargetPath", sTmpSB);
                    if (bNodeLoadOK)
                    {
                        // Surrounding whitespace is trimmed, so "  out  " is stored as "out", and
                        // a whitespace-only value becomes empty and is rejected below.
                        sTmp = sTmpSB != null ? sTmpSB.ToString().Trim() : "";

                        if (sTmp == null || sTmp.Length <= 0)
                        {
                            bNodeLoadOK = false;
                        }

                        if (bNodeLoadOK == true)
                        {
                            sDataTmp.strTargetPath = sTmp;
                            sDataMapTmp.bLoaded_TargetPath = true;

                            sMsgFuncHeader = "Node [SW/Data/TargetPath]: ";
                            msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Info;
                            sMsg = "OK - " + sTmp;
                        }
                        else
                        {
                            sMsgFuncHeader = "Node [SW/Data/TargetPath]: ";
                            msgTypes = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                            sMsg = "Value mismatch - " + sTmp;
                        }

                        // As with TargetType, a missing node writes no per-node log line; only
                        // text that was read is reported.
                        Utils.DebugViewer.DebugView.Write(msgTypes, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Data", sMsgFuncHeader + sMsg);
                    }

                    // The same Enable gate applies: an empty or missing path matters only when
                    // Data is enabled.
                    if (bNodeLoadOK == false && sDataTmp.bEnable)
                        bOK = false;
                }
                // -------------------------------------------------------------


                // --> Return Ok for load - ALL or NONE
                if (bFunctionOK == true)
                {
                    // The copy also happens when Data is disabled and its target nodes were
                    // missing, so eTargetType and strTargetPath may then hold only the Data(0)
                    // values; bLoaded_TargetType and bLoaded_TargetPath tell which.
                    sDataVal = sDataTmp;
                    sDataMap = sDataMapTmp;
                    bLoadOK = bOK;
                }

                sMsg = "End (bOK=" + bFunctionOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Data", sMsg);

                return bFunctionOK;
            }
            catch (Exception ex)
            {
                // An exception skips the copy-out, leaving sDataVal and sDataMap as passed in, and
                // the method reports failure through its return value.
                String sMsg = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Data", sMsg);
                return false;
            }
        }

        #endregion
    }
}
