/*
 * Reads one IQA parameter-set node from an XPath document into a value struct and a parallel map
 * struct, whose boolean flags record which fields were actually found in the XML. The method first
 * requires a non-empty ID. It then walks every ImagesParams/ImageParams child and accepts only
 * those whose Source is f1, f2, r1 or r2. For each accepted block it reads the check groups (an
 * enable flag plus integer limits) through the shared XMLDOM_bGetVal helpers and copies the result
 * into the matching F1, F2, R1 or R2 slot. The return value reports only whether the node and ID
 * were usable, while the bLoadOK output reports whether every accepted block was complete. The
 * caller's structs are written only after the ID check passes, and each stage logs to DebugViewer.
 */
using System;
using System.Xml.XPath;
using DebugViewer = DalriNia.Utils.DebugViewer;

namespace DalriNia
{
    public partial class FileConfig
    {
        /// <summary>
        /// Check the XML-Doc-Values of an XMLDOM-Node, read all IQA ParamsSet-Params.
        /// </summary>
        /// <param name="navigator">The XMLDOM.</param>
        /// <param name="sIQAPNParamsSetVal">The struct containing the parameters.</param>
        /// <param name="sIQAPNParamsSetMap">The struct containing a TRUE Flag for each NOT-missing parameter in the XMLDOM.</param>
        /// <param name="bLoadOK">Flag set to TRUE if all parameters are successfully read from the XMLDOM. Flag set to FALSE if the XMLDOM is missing any parameter.</param>
        /// <returns>TRUE value if the initial parameter checks pass, FALSE otherwise.</returns>
        private static bool XMLDOM_bGetIQAPNParamsSet(XPathNavigator navigator, ref IQAPNParamsSet sIQAPNParamsSetVal, ref IQAPNParamsSet_map sIQAPNParamsSetMap, ref bool bLoadOK)
        {
            // The outer try turns any unexpected exception into an Error log entry and a false
            // return, so callers get a failure code instead of an exception.
            try
            {
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetIQAPNParamsSet", "Start.");

                // bOK gates every later stage: once it is false, no further nodes are read and the
                // ref outputs stay as the caller passed them. It becomes false only for a null
                // navigator or a missing or empty ID.
                bool bOK = true;
                // bNodeOK holds the result of the most recent single read and is reused by every
                // step, so each test depends on it having been reassigned just before.
                bool bNodeOK = false;
                // bFieldOK accumulates, with &=, whether every field of the current image block
                // was found; it is reset at the start of each accepted block.
                bool bFieldOK = true;
                // drbv and iVal are scratch targets shared by all the bool and int reads. A value
                // is copied out only when its read reports success, so a value left from an
                // earlier field is never stored under a later field's name.
                bool drbv = false;
                // bLoadOK is cleared up front, so every early exit, including the null-navigator
                // case and the outer catch, reports an incomplete load to the caller.
                bLoadOK = false;
                // bLoadOK_LocalRead starts true and is only ever cleared. One incomplete or
                // rejected image block, or an exception inside the loop, makes the final bLoadOK
                // false, even if other blocks loaded fully.
                bool bLoadOK_LocalRead = true;
                int iVal;
                string strMsg;
                // sImgSrc holds first the trimmed ID and later each block's lowercased Source; the
                // slot selection after the field reads relies on it still holding the current
                // block's Source.
                string sImgSrc = "";
                // One builder is reused for every string read; 1024 is only its initial capacity,
                // not a length limit.
                System.Text.StringBuilder sbStrVal = new System.Text.StringBuilder(1024);

                IQAPNImgParams sIQAPNImgParams_Val = new IQAPNImgParams(0);
                IQAPNImgParams_map sIQAPNImgParams_Map = new IQAPNImgParams_map(0);

                // Results are built in these locals and not in the ref parameters, so the caller's
                // structs change only at the end and only when bOK is still true.
                IQAPNParamsSet sIQAPNParamsSet_Val = new IQAPNParamsSet(0);
                IQAPNParamsSet_map sIQAPNParamsSet_Map = new IQAPNParamsSet_map(0);

                //Check : Empty XML-Node
                {
                    // A null navigator is the only input check; it skips every read, leaves the
                    // refs untouched and makes the method return false.
                    if (navigator == null)
                    {
                        bOK = false;
                    }
                    // The warning is logged only when the check failed, so a normal run produces
                    // no entry here.
                    if (!bOK)
                    {
                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetIQAPNParamsSet", "Input Params mismatch...");
                    }
                }

                //ID
                if (bOK)
                {
                    // The ID comes from the ./ID child of the ParamsSet node the navigator points
                    // at on entry.
                    bNodeOK = XMLDOM_bGetVal(navigator, "./ID", sbStrVal);
                    if (bNodeOK)
                    {
                        // The ID is trimmed and lowercased before the empty check, so an element
                        // holding only whitespace fails; for example " Std " is stored as "std".
                        sImgSrc = sbStrVal.ToString().Trim().ToLower();
                        if (sImgSrc != null && sImgSrc.Length > 0)
                        {
                            sIQAPNParamsSet_Val.strID = sImgSrc;
                            sIQAPNParamsSet_Map.bLoaded_ID = true;
                        }
                        else
                        {
                            // An empty ID fails the whole set: bOK becomes false just below, the
                            // image blocks are not read and nothing is handed back to the caller.
                            bNodeOK = false;
                            strMsg = "Node [SW/IQA/ParamsSets_Panini/ParamsSet]: Unknown ParamsSet-ID..." + @"""" + sImgSrc + @"""";
                            DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetIQAPNParamsSet", strMsg);
                        }
                    }
                    if (!bNodeOK)
                    {
                        // Clearing bFieldOK here has no lasting effect, because it is reset before
                        // any image block is counted; the ID's outcome reaches the caller only
                        // through bOK.
                        bFieldOK = false;
                    }
                    // Both a missing ./ID node and an empty value end up here as bNodeOK false.
                    bOK = bNodeOK;
                }

                //ImagesParams
                if (bOK)
                {
                    bNodeOK = true;
                    iVal = 0;

                    sIQAPNImgParams_Val = new IQAPNImgParams(0);
                    sIQAPNImgParams_Map = new IQAPNImgParams_map(0);

                    // The inner try keeps an exception in the image loop from discarding the set:
                    // the error is logged and the load is marked incomplete, but bOK stays true
                    // and the blocks stored so far are still returned.
                    try
                    {
                        // If there are no ImageParams children, the loop never runs and
                        // bLoadOK_LocalRead stays true. The F1, F2, R1 and R2 slots then keep
                        // their (0)-constructed contents and map flags, and the load still counts
                        // as complete.
                        XPathNodeIterator xnl0 = navigator.Select("./ImagesParams/ImageParams");
                        while (xnl0.MoveNext())
                        {
                            // Fresh value and map structs for each block stop fields from one
                            // block leaking into the next. A field missing from a block keeps
                            // whatever the (0) constructor set, and its map flag stays as
                            // constructed.
                            sIQAPNImgParams_Val = new IQAPNImgParams(0);
                            sIQAPNImgParams_Map = new IQAPNImgParams_map(0);

                            // The navigator parameter is repointed to the current ImageParams
                            // element, so the following relative paths ("./Source",
                            // "./UndersizeImg/Enable", and so on) resolve inside this block. After
                            // the loop it no longer points at the ParamsSet node.
                            navigator = xnl0.Current;

                            //Source
                            bNodeOK = XMLDOM_bGetVal(navigator, "./Source", sbStrVal);
                            // A missing Source node leaves bNodeOK false, so the block is skipped
                            // just as it would be for an unknown Source.
                            if (bNodeOK)
                            {
                                // The Source is lowercased so that "F1" and "f1" both match the
                                // four accepted names.
                                sImgSrc = sbStrVal.ToString().ToLower();
                                if (sImgSrc != "f1" && sImgSrc != "f2" && sImgSrc != "r1" && sImgSrc != "r2")
                                {
                                    bNodeOK = false;
                                    // Only this block is skipped; the loop continues with the next
                                    // ImageParams, but bLoadOK_LocalRead is cleared at the end of
                                    // this pass.
                                    strMsg = "Nodes [SW/IQA/ParamsSets_Panini/ParamsSet/ImagesParams/ImageParams/Source]: Unknown Image-Source..." + sImgSrc + @" - Skipping this ImageParams...";
                                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetIQAPNParamsSet", strMsg);
                                }
                            }
                            //Skip the parameter block attached to the current source if no valid 'Source' parameter is configured
                            if (bNodeOK)
                            {
                                // bFieldOK is reset here, not before the loop, so neither the ID
                                // step nor an earlier block's shortfalls count against this block.
                                bFieldOK = true;

                                //UndersizeImg.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./UndersizeImg/Enable", ref drbv);
                                // Each group follows the same pattern: read, and only on success
                                // set the map flag and copy the value, then fold the read result
                                // into bFieldOK. A missing field therefore does not stop the
                                // remaining fields from being read.
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.UndersizeImg.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.UndersizeImg.bEnable = drbv;
                                }
                                // With &=, one missing field, such as MinImgW absent while Enable
                                // and MinImgH are present, leaves bFieldOK false for the whole
                                // block.
                                bFieldOK &= bNodeOK;

                                //UndersizeImg.MinImgH
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./UndersizeImg/MinImgH", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.UndersizeImg.bLoaded_MinImgH = true;
                                    sIQAPNImgParams_Val.UndersizeImg.iMinImgH = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //UndersizeImg.MinImgW
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./UndersizeImg/MinImgW", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.UndersizeImg.bLoaded_MinImgW = true;
                                    sIQAPNImgParams_Val.UndersizeImg.iMinImgW = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocCorners.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./FoldedOrTornDocCorners/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocCorners.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocCorners.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocCorners.MaxCornerFT_BL_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocCorners/MaxCornerFT_BL_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocCorners.bLoaded_MaxCornerFT_BL_H = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocCorners.iMaxCornerFT_BL_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocCorners.MaxCornerFT_BL_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocCorners/MaxCornerFT_BL_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocCorners.bLoaded_MaxCornerFT_BL_W = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocCorners.iMaxCornerFT_BL_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocCorners.MaxCornerFT_BR_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocCorners/MaxCornerFT_BR_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocCorners.bLoaded_MaxCornerFT_BR_H = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocCorners.iMaxCornerFT_BR_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocCorners.MaxCornerFT_BR_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocCorners/MaxCornerFT_BR_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocCorners.bLoaded_MaxCornerFT_BR_W = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocCorners.iMaxCornerFT_BR_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocCorners.MaxCornerFT_TL_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocCorners/MaxCornerFT_TL_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocCorners.bLoaded_MaxCornerFT_TL_H = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocCorners.iMaxCornerFT_TL_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocCorners.MaxCornerFT_TL_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocCorners/MaxCornerFT_TL_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocCorners.bLoaded_MaxCornerFT_TL_W = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocCorners.iMaxCornerFT_TL_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocCorners.MaxCornerFT_TR_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocCorners/MaxCornerFT_TR_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocCorners.bLoaded_MaxCornerFT_TR_H = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocCorners.iMaxCornerFT_TR_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocCorners.MaxCornerFT_TR_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocCorners/MaxCornerFT_TR_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocCorners.bLoaded_MaxCornerFT_TR_W = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocCorners.iMaxCornerFT_TR_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocEdges.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./FoldedOrTornDocEdges/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocEdges.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocEdges.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocEdges.MaxEdgeFT_BM_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocEdges/MaxEdgeFT_BM_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocEdges.bLoaded_MaxEdgeFT_BM_H = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocEdges.iMaxEdgeFT_BM_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocEdges.MaxEdgeFT_BM_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocEdges/MaxEdgeFT_BM_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocEdges.bLoaded_MaxEdgeFT_BM_W = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocEdges.iMaxEdgeFT_BM_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocEdges.MaxEdgeFT_LT_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocEdges/MaxEdgeFT_LT_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocEdges.bLoaded_MaxEdgeFT_LT_H = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocEdges.iMaxEdgeFT_LT_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocEdges.MaxEdgeFT_LT_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocEdges/MaxEdgeFT_LT_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocEdges.bLoaded_MaxEdgeFT_LT_W = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocEdges.iMaxEdgeFT_LT_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocEdges.MaxEdgeFT_RT_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocEdges/MaxEdgeFT_RT_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocEdges.bLoaded_MaxEdgeFT_RT_H = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocEdges.iMaxEdgeFT_RT_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocEdges.MaxEdgeFT_RT_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocEdges/MaxEdgeFT_RT_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocEdges.bLoaded_MaxEdgeFT_RT_W = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocEdges.iMaxEdgeFT_RT_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocEdges.MaxEdgeFT_TP_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocEdges/MaxEdgeFT_TP_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocEdges.bLoaded_MaxEdgeFT_TP_H = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocEdges.iMaxEdgeFT_TP_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FoldedOrTornDocEdges.MaxEdgeFT_TP_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FoldedOrTornDocEdges/MaxEdgeFT_TP_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FoldedOrTornDocEdges.bLoaded_MaxEdgeFT_TP_W = true;
                                    sIQAPNImgParams_Val.FoldedOrTornDocEdges.iMaxEdgeFT_TP_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //DocFrameErr.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./DocFrameErr/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.DocFrameErr.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.DocFrameErr.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //DocFrameErr.MaxAddScanLines_BM_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./DocFrameErr/MaxAddScanLines_BM_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.DocFrameErr.bLoaded_MaxAddScanLines_BM_H = true;
                                    sIQAPNImgParams_Val.DocFrameErr.iMaxAddScanLines_BM_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //DocFrameErr.MaxAddScanLines_LT_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./DocFrameErr/MaxAddScanLines_LT_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.DocFrameErr.bLoaded_MaxAddScanLines_LT_W = true;
                                    sIQAPNImgParams_Val.DocFrameErr.iMaxAddScanLines_LT_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //DocFrameErr.MaxAddScanLines_RT_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./DocFrameErr/MaxAddScanLines_RT_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.DocFrameErr.bLoaded_MaxAddScanLines_RT_W = true;
                                    sIQAPNImgParams_Val.DocFrameErr.iMaxAddScanLines_RT_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //DocFrameErr.MaxAddScanLines_TP_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./DocFrameErr/MaxAddScanLines_TP_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.DocFrameErr.bLoaded_MaxAddScanLines_TP_H = true;
                                    sIQAPNImgParams_Val.DocFrameErr.iMaxAddScanLines_TP_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //DocSkew.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./DocSkew/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.DocSkew.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.DocSkew.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //DocSkew.MaxDocSkewAngle_Neg
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./DocSkew/MaxDocSkewAngle_Neg", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.DocSkew.bLoaded_MaxDocSkewAngle_Neg = true;
                                    sIQAPNImgParams_Val.DocSkew.iMaxDocSkewAngle_Neg = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //DocSkew.MaxDocSkewAngle_Pos
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./DocSkew/MaxDocSkewAngle_Pos", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.DocSkew.bLoaded_MaxDocSkewAngle_Pos = true;
                                    sIQAPNImgParams_Val.DocSkew.iMaxDocSkewAngle_Pos = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //OversizeImg.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./OversizeImg/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.OversizeImg.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.OversizeImg.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //OversizeImg.MaxImgH
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./OversizeImg/MaxImgH", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.OversizeImg.bLoaded_MaxImgH = true;
                                    sIQAPNImgParams_Val.OversizeImg.iMaxImgH = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //OversizeImg.MaxImgW
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./OversizeImg/MaxImgW", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.OversizeImg.bLoaded_MaxImgW = true;
                                    sIQAPNImgParams_Val.OversizeImg.iMaxImgW = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //PiggyBackDoc.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./PiggyBackDoc/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.PiggyBackDoc.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.PiggyBackDoc.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //ImgTooLight.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./ImgTooLight/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.ImgTooLight.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.ImgTooLight.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //ImgTooLight.MinPercentBlackPix
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./ImgTooLight/MinPercentBlackPix", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.ImgTooLight.bLoaded_MinPercentBlackPix = true;
                                    sIQAPNImgParams_Val.ImgTooLight.iMinPercentBlackPix = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //ImgTooLight.MaxPercentBright
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./ImgTooLight/MaxPercentBright", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.ImgTooLight.bLoaded_MaxPercentBright = true;
                                    sIQAPNImgParams_Val.ImgTooLight.iMaxPercentBright = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //ImgTooLight.MinPercentContrast
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./ImgTooLight/MinPercentContrast", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.ImgTooLight.bLoaded_MinPercentContrast = true;
                                    sIQAPNImgParams_Val.ImgTooLight.iMinPercentContrast = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //ImgTooDark.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./ImgTooDark/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.ImgTooDark.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.ImgTooDark.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //ImgTooDark.MaxPercentBlackPix
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./ImgTooDark/MaxPercentBlackPix", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.ImgTooDark.bLoaded_MaxPercentBlackPix = true;
                                    sIQAPNImgParams_Val.ImgTooDark.iMaxPercentBlackPix = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //ImgTooDark.MinPercentBright
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./ImgTooDark/MinPercentBright", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.ImgTooDark.bLoaded_MinPercentBright = true;
                                    sIQAPNImgParams_Val.ImgTooDark.iMinPercentBright = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //HorzStreaks.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./HorzStreaks/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.HorzStreaks.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.HorzStreaks.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //HorzStreaks.MaxStreakCount_GL
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./HorzStreaks/MaxStreakCount_GL", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.HorzStreaks.bLoaded_MaxStreakCount_GL = true;
                                    sIQAPNImgParams_Val.HorzStreaks.iMaxStreakCount_GL = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //HorzStreaks.MaxStreakH_GL
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./HorzStreaks/MaxStreakH_GL", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.HorzStreaks.bLoaded_MaxStreakH_GL = true;
                                    sIQAPNImgParams_Val.HorzStreaks.iMaxStreakH_GL = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //HorzStreaks.StreakContrastThr
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./HorzStreaks/StreakContrastThr", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.HorzStreaks.bLoaded_StreakContrastThr = true;
                                    sIQAPNImgParams_Val.HorzStreaks.iStreakContrastThr = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //HorzStreaks.MaxStreakCount_B
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./HorzStreaks/MaxStreakCount_B", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.HorzStreaks.bLoaded_MaxStreakCount_B = true;
                                    sIQAPNImgParams_Val.HorzStreaks.iMaxStreakCount_B = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //HorzStreaks.MaxStreakH_B
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./HorzStreaks/MaxStreakH_B", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.HorzStreaks.bLoaded_MaxStreakH_B = true;
                                    sIQAPNImgParams_Val.HorzStreaks.iMaxStreakH_B = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //HorzStreaks.StreakPercentThr_B
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./HorzStreaks/StreakPercentThr_B", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.HorzStreaks.bLoaded_StreakPercentThr_B = true;
                                    sIQAPNImgParams_Val.HorzStreaks.iStreakPercentThr_B = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //HorzStreaks.MaxStreakH
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./HorzStreaks/MaxStreakH", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.HorzStreaks.bLoaded_MaxStreakH = true;
                                    sIQAPNImgParams_Val.HorzStreaks.iMaxStreakH = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //MinCmprsdImgSize.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./MinCmprsdImgSize/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.MinCmprsdImgSize.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.MinCmprsdImgSize.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //MinCmprsdImgSize.MinCmprsdImgSize_BT
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./MinCmprsdImgSize/MinCmprsdImgSize_BT", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.MinCmprsdImgSize.bLoaded_MinCmprsdImgSize_BT = true;
                                    sIQAPNImgParams_Val.MinCmprsdImgSize.iMinCmprsdImgSize_BT = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //MinCmprsdImgSize.MinCmprsdImgSize_GL
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./MinCmprsdImgSize/MinCmprsdImgSize_GL", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.MinCmprsdImgSize.bLoaded_MinCmprsdImgSize_GL = true;
                                    sIQAPNImgParams_Val.MinCmprsdImgSize.iMinCmprsdImgSize_GL = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //MaxCmprsdImgSize.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./MaxCmprsdImgSize/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.MaxCmprsdImgSize.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.MaxCmprsdImgSize.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //MaxCmprsdImgSize.MaxCmprsdImgSize_BT
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./MaxCmprsdImgSize/MaxCmprsdImgSize_BT", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.MaxCmprsdImgSize.bLoaded_MaxCmprsdImgSize_BT = true;
                                    sIQAPNImgParams_Val.MaxCmprsdImgSize.iMaxCmprsdImgSize_BT = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //MaxCmprsdImgSize.MaxCmprsdImgSize_GL
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./MaxCmprsdImgSize/MaxCmprsdImgSize_GL", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.MaxCmprsdImgSize.bLoaded_MaxCmprsdImgSize_GL = true;
                                    sIQAPNImgParams_Val.MaxCmprsdImgSize.iMaxCmprsdImgSize_GL = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //SpotNoise.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./SpotNoise/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.SpotNoise.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.SpotNoise.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //SpotNoise.MaxSpotNoise
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./SpotNoise/MaxSpotNoise", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.SpotNoise.bLoaded_MaxSpotNoise = true;
                                    sIQAPNImgParams_Val.SpotNoise.iMaxSpotNoise = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FrontRearDimMismatch.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./FrontRearDimMismatch/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FrontRearDimMismatch.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.FrontRearDimMismatch.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //FrontRearDimMismatch.FrontRearDiff_H
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FrontRearDimMismatch/FrontRearDiff_H", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FrontRearDimMismatch.bLoaded_FrontRearDiff_H = true;
                                    sIQAPNImgParams_Val.FrontRearDimMismatch.iFrontRearDiff_H = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //FrontRearDimMismatch.FrontRearDiff_W
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./FrontRearDimMismatch/FrontRearDiff_W", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.FrontRearDimMismatch.bLoaded_FrontRearDiff_W = true;
                                    sIQAPNImgParams_Val.FrontRearDimMismatch.iFrontRearDiff_W = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //CarbonStrip.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./CarbonStrip/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.CarbonStrip.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.CarbonStrip.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //CarbonStrip.MinCarbonStripH
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./CarbonStrip/MinCarbonStripH", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.CarbonStrip.bLoaded_MinCarbonStripH = true;
                                    sIQAPNImgParams_Val.CarbonStrip.iMinCarbonStripH = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                //OutOfFocus.Enable
                                bNodeOK = XMLDOM_bGetVal_bool(navigator, "./OutOfFocus/Enable", ref drbv);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.OutOfFocus.bLoaded_Enable = true;
                                    sIQAPNImgParams_Val.OutOfFocus.bEnable = drbv;
                                }
                                bFieldOK &= bNodeOK;

                                //OutOfFocus.MinImgFocusScore
                                bNodeOK = XMLDOM_bGetVal_int(navigator, "./OutOfFocus/MinImgFocusScore", ref iVal);
                                if (bNodeOK)
                                {
                                    sIQAPNImgParams_Map.OutOfFocus.bLoaded_MinImgFocusScore = true;
                                    sIQAPNImgParams_Val.OutOfFocus.iMinImgFocusScore = iVal;
                                }
                                bFieldOK &= bNodeOK;

                                // bNodeOK is forced back to true so that a block with missing
                                // fields is still stored, and the shortfall is carried only by
                                // bFieldOK and the map flags. Without this reset, a missing final
                                // field such as OutOfFocus/MinImgFocusScore would drop the whole
                                // block.
                                bNodeOK = true;
                            }

                            // bNodeOK is true here only when the Source was valid; a rejected or
                            // missing Source leaves it false, and the block is discarded without
                            // touching any slot.
                            if (bNodeOK)
                            {
                                //Copy this image-src parameter-set into the model-paramset object
                                if (sImgSrc == "f1")
                                {
                                    // The value and map structs are stored together, so a slot's
                                    // map flags always describe the fields of the value stored
                                    // beside them.
                                    sIQAPNParamsSet_Val.F1 = sIQAPNImgParams_Val;
                                    sIQAPNParamsSet_Map.F1 = sIQAPNImgParams_Map;
                                }
                                else if (sImgSrc == "f2")
                                {
                                    sIQAPNParamsSet_Val.F2 = sIQAPNImgParams_Val;
                                    sIQAPNParamsSet_Map.F2 = sIQAPNImgParams_Map;
                                }
                                else if (sImgSrc == "r1")
                                {
                                    sIQAPNParamsSet_Val.R1 = sIQAPNImgParams_Val;
                                    sIQAPNParamsSet_Map.R1 = sIQAPNImgParams_Map;
                                }
                                else if (sImgSrc == "r2")
                                {
                                    sIQAPNParamsSet_Val.R2 = sIQAPNImgParams_Val;
                                    sIQAPNParamsSet_Map.R2 = sIQAPNImgParams_Map;
                                }
                                else
                                {
                                    bNodeOK = false;
                                    strMsg = "Nodes [SW/IQA/ParamsSets_Panini/ParamsSet/ImagesParams/ImageParams]: Unknown Image-Source..." + sImgSrc;
                                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetIQAPNParamsSet", strMsg);
                                }

                                if (bNodeOK)
                                {
                                    strMsg = "Nodes [SW/IQA/ParamsSets_Panini/ParamsSet/ImagesParams/ImageParams]: OK - Image[" + sImgSrc + "].";
                                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetIQAPNParamsSet", strMsg);
                                }
                            }
                            // Storing success is combined with field completeness, so a stored
                            // block missing one field still clears bLoadOK_LocalRead, as a skipped
                            // block does. For a skipped block bFieldOK may still hold the previous
                            // block's result, but bNodeOK is already false, so the outcome is the
                            // same.
                            bNodeOK = bNodeOK && bFieldOK;
                            if (!bNodeOK)
                            {
                                bLoadOK_LocalRead = false;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any exception ends the loop early. Blocks stored before it stay in the
                        // local set and are still handed back below, because bOK is not changed
                        // here.
                        bLoadOK_LocalRead = false;
                        bNodeOK = false;
                        strMsg = "Nodes [SW/IQA/ParamsSets_Panini/ParamsSet]: Mismatch...(IQA ImagesParams)..." + exc.Message;
                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetIQAPNParamsSet", strMsg);
                    }
                }

                // The refs are replaced as whole structs, so every slot, including any not
                // mentioned in the XML, takes the locally built contents.
                if (bOK)
                {
                    sIQAPNParamsSetVal = sIQAPNParamsSet_Val;
                    sIQAPNParamsSetMap = sIQAPNParamsSet_Map;
                    // bLoadOK is true only when the ID was valid, no exception hit the loop, and
                    // every ImageParams block had an accepted Source and all 63 fields present.
                    bLoadOK = bLoadOK_LocalRead;
                }

                // For example, a valid ID with one block missing a field gives bOK true and
                // bLoadOK false, which logs a Warning with "End (OK , DefValsUsed)...". A full
                // load logs InfoEx with "End (OK , LoadOK).".
                DebugViewer.DebugView.MsgTypes msgtype = (bOK && bLoadOK) ? DebugViewer.DebugView.MsgTypes.InfoEx : DebugViewer.DebugView.MsgTypes.Warning;
                strMsg = "End (";
                strMsg += bOK ? @"OK" : @"ERR";
                strMsg += bLoadOK ? @" , LoadOK)." : @" , DefValsUsed)...";
                DebugViewer.DebugView.Write(msgtype, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetIQAPNParamsSet", strMsg);
                // Only bOK is returned, so a true result can still come with bLoadOK false;
                // callers need to check both to know whether defaults were kept.
                return bOK;
            }
            catch (Exception exc)
            {
                // The outer catch does not assign bLoadOK again, so it keeps whatever value it had
                // when the exception occurred. The refs likewise keep whatever was last assigned
                // to them.
                string strMsg = "Fatal Error..." + exc.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetIQAPNParamsSet", strMsg);
                return false;
            }
        }
    }
}
