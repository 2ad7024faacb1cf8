/*
 * Reads the GUI option-field list and the IQA settings out of an XPath-navigable configuration
 * document into caller-supplied structures, each paired with a map struct whose bLoaded_ flags
 * record which values really came from the document. The two list loaders select every matching
 * node with an absolute path and hand each node to a per-item parser. They gather the results in
 * local lists, which replace the caller's contents only when the whole pass succeeds. Each method
 * reports two outcomes: the return value says whether the structure could be read at all, and the
 * ref bLoadOK flag says whether every item and value was complete. XMLDOM_bLoad_IQA reads the IQA
 * type first and then calls the Panini params-set loader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;

namespace DalriNia
{
    public partial class FileConfig
    {
        // Module name in this file's log lines, as the other pieces write it.
        private const string strSourceModule = "FileCfg";

        //-GUI_OptField------------
        private static bool XMLDOM_bLoad_GUI_OptFields(XPathNavigator navigator, ref List<OptionField> sGuiOptFieldsVal, ref ArrayList sGuiOptFieldsMap, ref bool bLoadOK)
        {
            // Fills the caller's OptionField list and its parallel map list from every OptField
            // node, one XMLDOM_bGetGUIOptField call per node. It returns false only on a null
            // navigator, an XPath or copy exception, or an unexpected error.
            const string strSourceFunction = "XMLDOM_bLoad_GUI_OptFields";
            // Any exception not caught by the inner blocks ends in the outer catch, which returns
            // false while bLoadOK is still false from the start of the method.
            try
            {
                StringBuilder strBuf_Res = new StringBuilder(1024);
                bool bOK, _bLoadOK = true;
                string strDebugMsg = @"Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);

                bOK = true;
                // bLoadOK is cleared before anything else, so every early exit leaves it false.
                // _bLoadOK starts true and is ANDed with each node's result, so a single
                // incomplete node makes the whole load incomplete.
                bLoadOK = false;
                _bLoadOK = true;
                // Results are collected locally so the caller's lists keep their old contents
                // until every node has been read without an exception.
                List<OptionField> arGuiOptFieldsVal = new List<OptionField>();
                ArrayList arGuiOptFieldsMap = new ArrayList(0);

                //Check - Call vars..
                if (navigator == null) { bOK = false; }
                if (!bOK)
                {
                    strDebugMsg = @"Input vars mismatch...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                }

                //Handle GUI-OptField items..
                if (bOK)
                {
                    bool bNode_OK = false;
                    StringBuilder strBuf = new StringBuilder(1024);
                    try
                    {
                        // The path is absolute, so the node the navigator points at does not
                        // matter. No matching nodes gives empty lists, a true return and LoadOK
                        // true.
                        XPathNodeIterator iter = navigator.Select("/CI3GS/SW/GUI/OptFields/OptField");
                        while (iter.MoveNext())
                        {
                            bNode_OK = false;
                            bool bNodeSet_OK = true;
                            // Fresh structs for each node keep values and loaded flags from the
                            // previous node from leaking into this one.
                            OptionField sOptFieldVal = new OptionField(0);
                            OptionField_map sOptFieldMap = new OptionField_map(0);

                            // Select has already run, and the iterator keeps its own position, so
                            // replacing the parameter only changes which node the per-item parser
                            // reads from.
                            navigator = iter.Current;
                            bNode_OK = XMLDOM_bGetGUIOptField(navigator, ref sOptFieldVal, ref sOptFieldMap, ref bNodeSet_OK);
                            // A node rejected by the parser, for example one with an empty ID, is
                            // left out of the lists. It still marks the load incomplete: with
                            // three nodes where the second lacks an ID, two entries are kept,
                            // LoadOK becomes false and the method returns true.
                            if (bNode_OK)
                            {
                                // An accepted node can still be partial, for example with an
                                // unknown Type, and its own flag is folded in here.
                                _bLoadOK &= bNodeSet_OK;

                                arGuiOptFieldsVal.Add(sOptFieldVal);
                                arGuiOptFieldsMap.Add(sOptFieldMap);
                                strDebugMsg = @"Nodes [SW/GUI/OptFields/OptField]: OK" + @" - Field[" + sOptFieldVal.strID + @"]->" +
                                    @" Type=" + sOptFieldVal.eFieldType.ToString() + @" , Mandatory=" + sOptFieldVal.bMandatory.ToString() +
                                    @" , ReadOnly=" + sOptFieldVal.bReadOnly.ToString() + @" , PreText=""" + sOptFieldVal.strPreText + @"""" + @".";
                                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                            }
                            if (!bNode_OK)
                            {
                                _bLoadOK = false;
                            }
                        }
                    }
                    catch (Exception exp_XML)
                    {
                        // An XPath failure aborts the whole list. The caller's lists are not
                        // touched and bLoadOK stays false.
                        bOK = false;
                        strDebugMsg = @"Nodes [/CI3GS/SW/GUI/OptFields/OptField]: Mismatch..." + exp_XML.Message;
                        Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                    }
                }

                if (bOK)
                {
                    //Copy result..
                    try
                    {
                        // Clear followed by AddRange replaces the caller's contents rather than
                        // appending to them, so reloading does not duplicate fields.
                        sGuiOptFieldsVal.Clear();
                        sGuiOptFieldsMap.Clear();
                        sGuiOptFieldsVal.AddRange(arGuiOptFieldsVal);
                        sGuiOptFieldsMap.AddRange(arGuiOptFieldsMap);
                        bLoadOK = _bLoadOK;

                    }
                    catch (Exception exp_Copy)
                    {
                        // If the copy throws partway, both caller lists are emptied rather than
                        // left half-filled, and bLoadOK stays false.
                        bOK = false;
                        sGuiOptFieldsVal.Clear();
                        sGuiOptFieldsMap.Clear();
                        strDebugMsg = @"Error copying result." + exp_Copy.Message;
                        Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                    }
                }

                //Results..
                Utils.DebugViewer.DebugView.MsgTypes eMsgType = bOK ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Error;
                // The count is read from the caller's list, so after a failed pass it shows
                // whatever that list holds at that point.
                strDebugMsg = @"End (bOK=" + bOK.ToString() + @" , Count=" + sGuiOptFieldsVal.Count.ToString() + @" , LoadOK=" + bLoadOK.ToString() + @").";
                Utils.DebugViewer.DebugView.Write(eMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                return bOK;
            }
            catch (Exception exp)
            {
                string strDebugMsg = @"Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                return false;
            }
        }

        /// <summary>
        /// Parses one OptField node through relative child paths. Only the ID decides whether the
        /// node is accepted. Type and Mandatory decide whether it counts as complete. ReadOnly and
        /// PreText only set their own value and map flag.
        /// </summary>
        private static bool XMLDOM_bGetGUIOptField(XPathNavigator navigator, ref OptionField sGuiOptFieldVal, ref OptionField_map sGuiOptFieldMap, ref bool bLoadOK)
        {
            const string strSourceFunction = "XMLDOM_bGetGUIOptField";
            try
            {
                bool bOK, bNode_OK;
                bool bLoadOK_Node;
                bool bVal;
                string strVal;
                string strDebugMsg = @"Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                bOK = true;
                bNode_OK = false;
                bVal = false;
                // bLoadOK is set again only in the final copy step, so a rejected node reports
                // both a false return and a false load flag.
                bLoadOK = false;
                bLoadOK_Node = true;
                strVal = "";
                StringBuilder strBuf_Res = new StringBuilder(1024);
                // Working copies are used so the caller's structs are assigned only once the ID
                // has been accepted.
                OptionField sGuiOptField = new OptionField(0);
                OptionField_map sGuiOptField_map = new OptionField_map(0);


                //Check - Call vars..
                if (navigator == null) { bOK = false; }
                if (!bOK)
                {
                    strDebugMsg = @"Input Params mismatch...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                }

                // The ID is trimmed and lower-cased, so " Amount " becomes "amount". An empty
                // result rejects the whole node, and no further child is read.
                if (bOK)
                {
                    //Handle - ID..
                    bNode_OK = XMLDOM_bGetVal(navigator, @"./ID", strBuf_Res);
                    if (bNode_OK)
                    {
                        //ID..
                        strVal = strBuf_Res.ToString().Trim().ToLower();
                        if (strVal != null && strVal.Length > 0)
                        {
                            sGuiOptField.strID = strVal;
                            sGuiOptField_map.bLoaded_ID = true;
                        }
                        else
                        {
                            bNode_OK = false;
                            strDebugMsg = @"Node [SW/GUI/OptFields/OptField]: Unknown OptionField-ID..." + @"""" + strVal + @"""";
                            Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                        }
                    }
                    if (!bNode_OK)
                    {
                        bLoadOK_Node = false;
                    }
                    // bOK follows the ID result alone. A missing or empty ID stops parsing here,
                    // while later failures below leave bOK true.
                    bOK = bNode_OK;
                }

                // Type is lower-cased but not trimmed, and it accepts either the digit or the
                // name. "Double" becomes "double" and maps to Double, while " 1" matches nothing.
                // On a mismatch the default type and a false bLoaded_FieldType are kept, and the
                // node is marked incomplete but still accepted.
                if (bOK)
                {
                    //Handle - Type..
                    bNode_OK = XMLDOM_bGetVal(navigator, @"./Type", strBuf_Res);
                    if (bNode_OK)
                    {
                        strVal = strBuf_Res.ToString().ToLower();
                        if (strVal == @"0" || strVal == @"long") { sGuiOptField.eFieldType = GUIOptionFieldType.Long; }
                        else if (strVal == @"1" || strVal == @"double") { sGuiOptField.eFieldType = GUIOptionFieldType.Double; }
                        else if (strVal == @"2" || strVal == @"string") { sGuiOptField.eFieldType = GUIOptionFieldType.String; }
                        else { bNode_OK = false; strDebugMsg = @"Node [SW/GUI/OptFields/OptField/Type]: Unknown value..." + @"""" + strVal + @"""";Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg); }
                        if (bNode_OK) { sGuiOptField_map.bLoaded_FieldType = true; }
                    }
                    if (!bNode_OK)
                    {
                        bLoadOK_Node = false;
                    }

                    //Handle - Mandatory..
                    bNode_OK = XMLDOM_bGetVal_bool(navigator, @"./Mandatory", ref bVal);
                    if (bNode_OK)
                    {
                        sGuiOptField.bMandatory = bVal;
                        sGuiOptField_map.bLoaded_Mandatory = true;
                    }
                    if (!bNode_OK)
                    {
                        bLoadOK_Node = false;
                    }

                    //Handle - ReadOnly..
                    bNode_OK = XMLDOM_bGetVal_bool(navigator, @"./ReadOnly", ref bVal);
                    if (bNode_OK)
                    {
                        sGuiOptField.bReadOnly = bVal;
                        sGuiOptField_map.bLoaded_ReadOnly = true;
                    }

                    //Handle - PreText..
                    bNode_OK = XMLDOM_bGetVal(navigator, @"./PreText", strBuf_Res);
                    if (bNode_OK)
                    {
                        strVal = (strBuf_Res == null ? "" : strBuf_Res.ToString().Trim());
                        if (!string.IsNullOrWhiteSpace(strVal))
                        {
                            sGuiOptField.strPreText = strVal;
                            sGuiOptField_map.bLoaded_PreText = true;
                        }
                        else
                        {
                            bNode_OK = false;
                            strDebugMsg = @"Node [SW/GUI/OptFields/OptField/PreText]: Unknown value..." + @"""Empty/NULL""";
                            Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                        }
                    }
                }

                //Just copy result..
                if (bOK)
                {
                    //Copy the result..
                    sGuiOptFieldVal = sGuiOptField;
                    // The map is copied together with the value, so the caller can tell defaults
                    // from loaded values through the bLoaded_ flags.
                    sGuiOptFieldMap = sGuiOptField_map;
                    // The load flag becomes true only if the ID, Type and Mandatory were all read.
                    bLoadOK = bLoadOK_Node;
                }

                // The end line is logged at Error level only for a rejected node. A node that is
                // accepted but incomplete still logs at InfoEx.
                Utils.DebugViewer.DebugView.MsgTypes eMsgType = bOK ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Error;
                strDebugMsg = @"End (bOK=" + bOK.ToString() + @" , LoadOK=" + bLoadOK.ToString() + @").";
                Utils.DebugViewer.DebugView.Write(eMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                return bOK;
            }
            catch (Exception exp)
            {
                string strDebugMsg = @"Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                return false;
            }
        }

        //-IQA---------------------
        private static bool XMLDOM_bLoad_IQA(XPathNavigator navigator, ref IQA sIQAVal, ref IQA_map sIQAMap, ref bool bLoadOK)
        {
            // Loads the IQA settings in two steps, the type and then the Panini params sets, into
            // working copies. The caller's struct and map are replaced only if both steps complete
            // structurally.
            const string strSourceFunction = @"XMLDOM_bLoad_IQA";
            try
            {
                StringBuilder strBuf_Res = new StringBuilder(1024);
                bool bOK, bNode_OK, _bLoadOK = false, bLoadOK_Node;
                string strDebugMsg = @"Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);

                bOK = true;
                // Completeness is tracked separately: _bLoadOK for the Type value and bLoadOK_Node
                // for the params sets. The two are combined only at the end.
                bLoadOK = false;
                _bLoadOK = true;
                bLoadOK_Node = true;
                IQA sIQA_val = new IQA(0);
                IQA_map sIQA_map = new IQA_map(0);


                //Check - Call vars..
                if (navigator == null) { bOK = false; }
                if (!bOK)
                {
                    strDebugMsg = @"Input vars mismatch...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                }

                if (bOK)
                {
                    //Handle - IQA Type..
                    Utils.DebugViewer.DebugView.MsgTypes eMsgType;
                    // The buffer is emptied before the read, so no earlier text can mix into the
                    // value.
                    strBuf_Res.Remove(0, strBuf_Res.Length);
                    // The path is absolute, so it is read from the document root regardless of the
                    // navigator's position.
                    bNode_OK = XMLDOM_bGetVal(navigator, @"/CI3GS/SW/IQA/Type", strBuf_Res);
                    if (bNode_OK)
                    {
                        // The comparison is trimmed and lower-cased: "Panini" or " 0 " give
                        // Panini, and "RECO" or "1" give Reco. Anything else keeps the default
                        // type and marks the load incomplete, but loading continues with the
                        // params sets.
                        if ((strBuf_Res.ToString().ToLower().Trim() == "panini") || (strBuf_Res.ToString().ToLower().Trim() == "0"))
                        { sIQA_val.eType = IQAType.Panini; }
                        else if ((strBuf_Res.ToString().ToLower().Trim() == "reco") || (strBuf_Res.ToString().ToLower().Trim() == "1"))
                        { sIQA_val.eType = IQAType.Reco; }
                        else { bNode_OK = false; }
                        if (bNode_OK) 
                        { 
                            sIQA_map.bLoaded_Type = true;
                            eMsgType = Utils.DebugViewer.DebugView.MsgTypes.InfoEx; strDebugMsg = @"Node [SW/IQA/Type]: OK - " + sIQA_val.eType.ToString();
                        }
                        else
                        {
                            eMsgType = Utils.DebugViewer.DebugView.MsgTypes.Warning; strDebugMsg = @"Node [SW/IQA/Type]: Value mismatch - " + strBuf_Res.ToString().ToLower().Trim();
                        }
                        Utils.DebugViewer.DebugView.Write(eMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                    }
                    // This also covers a Type node that could not be read at all, not just an
                    // unknown value.
                    if (!bNode_OK) 
                    {
                        _bLoadOK = false;
                    }
                }


                if (bOK)
                {
                    //Handle - IQA Panini Settings..
                    Utils.DebugViewer.DebugView.MsgTypes eMsgType;
                    // Fresh local lists are handed to the loader, which clears and refills them.
                    // Its completeness comes back through bLoadOK_Node.
                    ArrayList arParamsSetsVal = new ArrayList(0);
                    ArrayList arParamsSetsMap = new ArrayList(0);
                    bNode_OK = XMLDOM_bLoad_IQAPN_ParamsSets(navigator, ref arParamsSetsVal, ref arParamsSetsMap, ref bLoadOK_Node);
                    if (bNode_OK)
                    {
                        //Copy the result..
                        try
                        {
                            // The loaded sets are appended to the Panini lists held by the working
                            // copy. The Count guards skip AddRange when nothing was loaded.
                            if (arParamsSetsVal != null && arParamsSetsVal.Count > 0) { sIQA_val.ParamsSets.Panini.AddRange(arParamsSetsVal); }
                            if (arParamsSetsMap != null && arParamsSetsMap.Count > 0) { sIQA_map.ParamsSets.Panini.AddRange(arParamsSetsMap); }
                            // Sets that loaded but were incomplete are logged at Error level with
                            // a "[DefValsUsed]" suffix. A full load logs at Info.
                            eMsgType = ((bNode_OK && bLoadOK_Node) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Error);
                            strDebugMsg = @"""IQA-ParamsSets"" packet loaded [" + sIQA_map.ParamsSets.Panini.Count.ToString() + @"].";
                            if (!bLoadOK_Node) { strDebugMsg += @" [DefValsUsed]"; }
                        }
                        catch (Exception exp_copy)
                        {
                            bOK = false;
                            // On a copy failure, both Panini lists are replaced with empty ones
                            // and bOK is cleared, so the partial copy never reaches the caller.
                            sIQA_val.ParamsSets.Panini = new ArrayList(0);
                            sIQA_map.ParamsSets.Panini = new ArrayList(0);
                            eMsgType = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                            strDebugMsg = @"""IQA-ParamsSets"" packet copying mismatch..." + exp_copy.Message;
                        }
                    }
                    else
                    {
                        //FALLBACKs
                        bOK = false;
                        // A structural failure of the params-set loader fails the whole IQA load.
                        // The caller's sIQAVal and sIQAMap then stay unchanged even when Type was
                        // read correctly.
                        eMsgType = Utils.DebugViewer.DebugView.MsgTypes.Warning;
                        strDebugMsg = @"""IQA-ParamsSets"" packet load mismatch...";
                    }
                    // This keeps the completeness flag false whenever the loader itself failed,
                    // whatever it set through the ref parameter.
                    if (!bNode_OK) { bLoadOK_Node = false; }
                    Utils.DebugViewer.DebugView.Write(eMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                }


                // The result is committed only when both steps succeeded structurally. The load
                // flag is true only if both the Type and every params set were complete.
                if (bOK)
                {
                    //Set the final result..
                    sIQAVal = sIQA_val;
                    sIQAMap = sIQA_map;
                    bLoadOK = (_bLoadOK && bLoadOK_Node);
                }

                // Unlike the option-field loaders, the end line also uses Error level when the
                // load succeeded but was incomplete.
                Utils.DebugViewer.DebugView.MsgTypes eMsgType_end = ((bOK && bLoadOK) ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Error);
                strDebugMsg = @"End (bOK=" + bOK.ToString() + @" , LoadOK=" + bLoadOK.ToString() + @").";
                Utils.DebugViewer.DebugView.Write(eMsgType_end, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                return bOK;
            }
            catch (Exception exp)
            {
                string strDebugMsg = @"Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                return false;
            }
        }
        /// <summary>
        /// Fills the caller's two ArrayLists with the params set and map from every
        /// ParamsSets_Panini/ParamsSet node. It uses the same local-collect-then-replace pattern as
        /// the option-field loader and calls XMLDOM_bGetIQAPNParamsSet once per node.
        /// </summary>
        private static bool XMLDOM_bLoad_IQAPN_ParamsSets(XPathNavigator navigator, ref ArrayList arIQAPNParamsSetsVal, ref ArrayList arIQAPNParamsSetsMap, ref bool bLoadOK)
        {
            const string strSourceFunction = "XMLDOM_bLoad_IQAPN_ParamsSets";
            try
            {
                StringBuilder strBuf_Res = new StringBuilder(1024);
                bool bOK, bNode_OK;
                bool bLoadOK_Node;
                string strDebugMsg = @"Start.";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);

                bOK = true;
                // bLoadOK stays false until the copy step. bLoadOK_Node starts true and is ANDed
                // with each node's result.
                bLoadOK = false;
                bLoadOK_Node = true;
                // Local lists keep the caller's lists unchanged if the XPath pass throws.
                ArrayList arParamsSetsVal_local = new ArrayList(0);
                ArrayList arParamsSetsMap_local = new ArrayList(0);
                

                //Check - Call vars..
                if (navigator == null) { bOK = false; }
                if (!bOK)
                {
                    strDebugMsg = @"Input vars mismatch...";
                    Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                }

                if (bOK)
                {
                    //Handle IQA-ParamSets (Panini)..
                    StringBuilder strBuf = new StringBuilder(1024);
                    try
                    {
                        IQAPNParamsSet sParamSetVal;
                        IQAPNParamsSet_map sParamSetMap;

                        // The path is absolute, so the selection does not depend on where the
                        // navigator currently points.
                        XPathNodeIterator iter = navigator.Select("/CI3GS/SW/IQA/ParamsSets_Panini/ParamsSet");
                        while (iter.MoveNext())
                        {
                            bNode_OK = true;
                            bool bNodeSet_OK = true;
                            // New structs for each node keep values from one set from carrying
                            // into the next.
                            sParamSetVal = new IQAPNParamsSet(0);
                            sParamSetMap = new IQAPNParamsSet_map(0);
                            // Reassigning the parameter only changes the node the per-set parser
                            // reads from. The iterator keeps its own position.
                            navigator = iter.Current;

                            // A set the parser rejects is left out of the lists but still marks
                            // the load incomplete at the check below.
                            bNode_OK = XMLDOM_bGetIQAPNParamsSet(navigator, ref sParamSetVal, ref sParamSetMap, ref bNodeSet_OK);
                            if (bNode_OK)
                            {
                                // An accepted set can still be partial, and its own completeness
                                // flag is folded in here.
                                bLoadOK_Node &= bNodeSet_OK;

                                arParamsSetsVal_local.Add(sParamSetVal);
                                arParamsSetsMap_local.Add(sParamSetMap);
                                strDebugMsg = @"Nodes [SW/IQA/ParamsSets_Panini/ParamsSet]: OK" + @" - Added IQA(Panini)-Params-Set[ID=" + sParamSetVal.strID + @"].";
                                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                            }
                            if (!bNode_OK)
                            {
                                bLoadOK_Node = false;
                            }
                        }
                    }
                    catch (Exception exp_XML)
                    {
                        // An XPath exception aborts the whole pass. The caller's lists keep their
                        // previous contents and bLoadOK stays false.
                        bOK = false;
                        strDebugMsg = @"Nodes [/CI3GS/SW/IQA/ParamsSets_Panini/ParamsSet]: Mismatch..." + exp_XML.Message;
                        Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                    }
                }


                if (bOK)
                {
                    //Copy result..
                    try
                    {
                        // The caller's lists are cleared even when no sets were found, so an empty
                        // section gives empty lists, a true return and LoadOK true.
                        arIQAPNParamsSetsVal.Clear();
                        arIQAPNParamsSetsMap.Clear();

                        //Local to global..
                        if (arParamsSetsVal_local != null && arParamsSetsVal_local.Count > 0) { arIQAPNParamsSetsVal.AddRange(arParamsSetsVal_local); }
                        if (arParamsSetsMap_local != null && arParamsSetsMap_local.Count > 0) { arIQAPNParamsSetsMap.AddRange(arParamsSetsMap_local); }
                        bLoadOK = bLoadOK_Node;
                    }
                    catch (Exception exp_Copy)
                    {
                        // If the copy throws, both caller lists are emptied so that values and
                        // maps never end up with different lengths.
                        bOK = false;
                        arIQAPNParamsSetsVal.Clear();
                        arIQAPNParamsSetsMap.Clear();
                        strDebugMsg = @"Error copying result." + exp_Copy.Message;
                        Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                    }
                }


                //Results..
                Utils.DebugViewer.DebugView.MsgTypes eMsgType = ((bOK && bLoadOK) ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Error);
                // The count and load flag are logged only on success. A failure logs just
                // "End(Error)".
                strDebugMsg = bOK ? (@"End(OK) - Count=" + arIQAPNParamsSetsVal.Count.ToString() + @" , LoadOK=" + bLoadOK.ToString() + @".") : (@"End(Error)...");
                Utils.DebugViewer.DebugView.Write(eMsgType, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                return bOK;
            }
            catch (Exception exp)
            {
                string strDebugMsg = @"Fatal Error..." + exp.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, strSourceModule, strSourceFunction, strDebugMsg);
                return false;
            }
        }
    }
}
