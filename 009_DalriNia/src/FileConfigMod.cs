/*
 * Writes four configuration sections (IQA, UserApp, Scan and Archive) from in-memory values into
 * an XML document through an XPathNavigator, using the partial-class helpers XMLDOM_bSetVal,
 * XMLDOM_ClusterItem_eSet, XMLDOM_bSetTagByNav, XMLDOM_bSetWrapper and
 * XMLDOM_bSave_IQA_Panini_ImgParams. Each static method follows the same path: log a start
 * message, reject a null navigator, write section-level values by absolute path, then for each
 * qualifying image source locate or create a cluster element identified by an attribute value and
 * write child tags beneath it. Failures are folded into a single bool result rather than aborting,
 * so later writes still run after an earlier one fails. The IQA writer also takes the Scan values,
 * because it only writes image sources that the scan configuration enables for IQA. Exceptions are
 * caught, logged as errors, and turned into a false return.
 */
using DalriNia.Utils.DebugViewer;
using NLog;
using System;
using System.IO;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Drawing;

namespace DalriNia
{
    public partial class FileConfig
    {
        //- XML Write Functions -------------------------------------------------------------------------------------

        // >>IQA
        //
        // - Saves the IQA-Properties Data from the local structure instance to the XML file (Creation/Overwrite).
        // - The local structure instance may be initialized from XML-file-data (sIQALocalVal.InitByRead = 1),
        //    or in another place and method (sIQALocalVal.InitByRead = 0).
        // - Data write begins from the current root-tag or child tag (navigator.MoveToRoot() needed if several
        //    sections are going to be developed).
        private static bool XMLDOM_bSave_IQA(XPathNavigator navigator, FileConfig.Scan sScanVal, FileConfig.IQA sIQAVal)
        {
            // Subtype shared by every normal log line in this method; the catch block passes
            // MsgSubTypes.None directly instead.
            const DebugView.MsgSubTypes eMsgSubType = DebugView.MsgSubTypes.None;
            // bReturnOK is the overall result; bIQAValid covers one params set, and the four
            // per-source flags cover the F1, F2, R1 and R2 writes inside that set.
            bool bReturnOK = true;
            bool bIQAValid = true;
            bool bIQAValid_F1 = true;
            bool bIQAValid_F2 = true;
            bool bIQAValid_R1 = true;
            bool bIQAValid_R2 = true;

            try
            {
                string strDebugMsg = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, eMsgSubType,
                                "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);

                // Reset method-local statuses
                bReturnOK = true;
                bIQAValid = true;
                bIQAValid_F1 = true;
                bIQAValid_F2 = true;
                bIQAValid_R1 = true;
                bIQAValid_R2 = true;

                // Scan IQA-processing condition
                bool bScanIQAEn = false;

                // Per-source IQA enables are computed once from the scan configuration and then
                // reused unchanged for every params set in the loop below.
                bool IQA_Image_F1_En = false;
                bool IQA_Image_F2_En = false;
                bool IQA_Image_R1_En = false;
                bool IQA_Image_R2_En = false;

                // Both navigators are filled through ref by XMLDOM_ClusterItem_eSet. ClusterNav
                // ends up on a ParamsSet element and ChildDataNav on one ImageParams element
                // beneath it.
                XPathNavigator ClusterNav = null;
                XPathNavigator ChildDataNav = null;

                // Prepare local IQA-Var
                FileConfig.IQA IQALocalVal = new FileConfig.IQA(0);


                // Check the input arguments
                if (navigator == null) bReturnOK = false;

                // A null navigator is only logged here. Every later block is guarded by bReturnOK,
                // so the method writes nothing and falls through to the End(Error) log, returning
                // false.
                if (!bReturnOK)
                {
                    strDebugMsg = "Input vars mismatch...";

                    DebugView.Write(DebugView.MsgTypes.Error, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                }


                if (bReturnOK)
                {
                    // GET local IQA-processing condition through Scan IQA-condition like IQA-Image-processing conditions
                    // -- IQA is not processed if the conditions are not fulfilled

                    IQA_Image_F1_En = (sScanVal.bEnable && sScanVal.Imgs.F1.eFormat != FileConfig.ImageFormat.None && sScanVal.Imgs.F1.bIQAEn) ? true : false;
                    // A source qualifies only when scanning is enabled overall, the source has an
                    // image format other than None, and its own IQA flag is set. For example,
                    // bEnable true with an F2 format set but bIQAEn false gives false. The ternary
                    // only restates the bool.
                    IQA_Image_F2_En = (sScanVal.bEnable && sScanVal.Imgs.F2.eFormat != FileConfig.ImageFormat.None && sScanVal.Imgs.F2.bIQAEn) ? true : false;
                    IQA_Image_R1_En = (sScanVal.bEnable && sScanVal.Imgs.R1.eFormat != FileConfig.ImageFormat.None && sScanVal.Imgs.R1.bIQAEn) ? true : false;
                    IQA_Image_R2_En = (sScanVal.bEnable && sScanVal.Imgs.R2.eFormat != FileConfig.ImageFormat.None && sScanVal.Imgs.R2.bIQAEn) ? true : false;

                    // If no source qualifies, only the IQA Type value is written later, no params
                    // sets are touched, and the method still returns true with an End(Bypassed)
                    // message.
                    bScanIQAEn = (IQA_Image_F1_En || IQA_Image_F2_En || IQA_Image_R1_En || IQA_Image_R2_En) ? true : false;

                    strDebugMsg = (bScanIQAEn) ? "IQA Enabled - " : "IQA Disabled...Skip Saving IQA-Properties...";

                    if (!bScanIQAEn)
                    {
                        DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                        "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                    }
                    else
                    {
                        // The enabled sources are appended to the message. With F1 and R1 enabled
                        // it reads "IQA Enabled - F1,R1,." With all four enabled it reads "IQA
                        // Enabled - F1,F2,R1,R2.", because R2 adds no trailing comma.
                        if (IQA_Image_F1_En) strDebugMsg += "F1,";
                        if (IQA_Image_F2_En) strDebugMsg += "F2,";
                        if (IQA_Image_R1_En) strDebugMsg += "R1,";
                        if (IQA_Image_R2_En) strDebugMsg += "R2";

                        strDebugMsg += ".";

                        DebugView.Write(DebugView.MsgTypes.Info, eMsgSubType,
                                        "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                    }
                }

                // This step runs whether or not IQA is enabled, so the default params set is added
                // before the bScanIQAEn check is applied.
                if (bReturnOK)
                {
                    // ASSIGN IQA-Var
                    IQALocalVal = sIQAVal;

                    // (Ex: It may happen that IQA-section not yet exists in XML-file)
                    if (IQALocalVal.ParamsSets.Panini == null || IQALocalVal.ParamsSets.Panini.Count <= 0)
                    {
                        // A default set identified by "DefIQA" guarantees at least one ParamsSet
                        // cluster to write. Its parameter values are whatever the
                        // IQAPNParamsSet(0) constructor produces.
                        FileConfig.IQAPNParamsSet PaniniParamsSet = new FileConfig.IQAPNParamsSet(0);

                        PaniniParamsSet.strID = "DefIQA";

                        IQALocalVal.ParamsSets.Panini.Add(PaniniParamsSet);

                        strDebugMsg = "Added Default IQA-Panini Params-Set to local IQA-Var...";

                        DebugView.Write(DebugView.MsgTypes.Info, eMsgSubType,
                                        "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                    }
                }


                // The Type value is written even when bScanIQAEn is false, so the IQA section and
                // its Type entry exist in the document in the bypassed case too.
                if (bReturnOK)
                {
                    // CREATE/MODIFY IQA-section
                    bReturnOK = XMLDOM_bSetVal(navigator, "/CI3GS/SW/IQA",
                                               "Type", IQALocalVal.eType.ToString(),
                                               true);

                    // A failed Type write leaves bReturnOK false, which also skips the whole
                    // PROCESS block below, so no params sets are written.
                    if (!bReturnOK)
                    {
                        strDebugMsg = "Failed Creating IQA-\"Type\" Node...";

                        DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                        "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                    }



                    // PROCESS
                    if (bReturnOK && bScanIQAEn)
                    {
                        // SETUP IQA-PROCESSING
                        if (IQALocalVal.ParamsSets.Panini != null && IQALocalVal.ParamsSets.Panini.Count > 0)
                        {
                            // Each params set becomes one ParamsSet element under
                            // ParamsSets_Panini, identified by an ID attribute holding its strID.
                            foreach (FileConfig.IQAPNParamsSet PaniniParamsSet in IQALocalVal.ParamsSets.Panini)
                            {
                                // Reset method-local statuses
                                bIQAValid = true;
                                // The flags are reset per set so each set's outcome is judged on
                                // its own. The method-wide bReturnOK is never reset, so one failed
                                // set still makes the call return false.
                                bIQAValid_F1 = true;
                                bIQAValid_F2 = true;
                                bIQAValid_R1 = true;
                                bIQAValid_R2 = true;

                                // ClusterNav is cleared before the lookup so that a navigator left
                                // over from the previous set cannot be used if the helper does not
                                // assign one.
                                ClusterNav = null;

                                // The path is absolute from the document root, so the position of
                                // the caller's navigator does not matter for this lookup.
                                FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator,
                                                                                              "/CI3GS/SW/IQA/ParamsSets_Panini",
                                                                                              "ParamsSet", "ID", PaniniParamsSet.strID, ref ClusterNav,
                                                                                              true);

                                // Statuses at or above Err_Start count as failure; lower values, such
                                // as an existing or newly created cluster, are accepted, so this
                                // check depends on the order of the XMLFileStatus values.
                                if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start)
                                {
                                    // A failed cluster skips the ImagesParams writes for this set
                                    // only. The loop continues with the next set, and the set is
                                    // counted as failed at the end of the iteration.
                                    bIQAValid = false;

                                    strDebugMsg = "Failed Creating IQA-\"ParamsSet\" Cluster(+ID)...";
                                    strDebugMsg += eXMLStatus.ToString();

                                    DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                    "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                }


                                // IQA-Panini Params Set
                                if (bIQAValid)
                                {
                                    // Images-Params Nodes Creation/Modification
                                    bIQAValid = XMLDOM_bSetWrapper(ClusterNav,
                                                                   ".",
                                                                   "ImagesParams",
                                                                   true);

                                    // The ImagesParams wrapper is addressed as "." relative to
                                    // ClusterNav, i.e. directly under this ParamsSet element. If
                                    // it fails, no source is written and the per-source flags stay
                                    // true, but bIQAValid is already false.
                                    if (!bIQAValid)
                                    {
                                        strDebugMsg = "Failed Creating IQA-ParamsSet-\"ImagesParams\" Wrapper...";

                                        DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                        "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                    }
                                    else
                                    {
                                        // ImageParams[Source] Nodes Creation(+Source)/Modification(-Source)
                                        if (IQA_Image_F1_En)
                                        {
                                            // ChildDataNav is cleared per source so a failed
                                            // lookup cannot leave it pointing at the previous
                                            // source's element.
                                            ChildDataNav = null;

                                            // The path is relative to the ParamsSet element, so
                                            // each params set gets its own ImageParams entry
                                            // identified by Source="F1".
                                            eXMLStatus = XMLDOM_ClusterItem_eSet(ClusterNav,
                                                                                 "./ImagesParams",
                                                                                 "ImageParams",
                                                                                 "Source", "F1",
                                                                                 ref ChildDataNav, true);

                                            // Same status ordering rule as for the ParamsSet
                                            // cluster: only values at or above Err_Start block the
                                            // data write.
                                            if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start)
                                            {
                                                bIQAValid_F1 = false;

                                                strDebugMsg = "Failed Creating IQA-\"ImagesParams(F1)\" Cluster...";
                                                strDebugMsg += eXMLStatus.ToString();

                                                DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                                "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                            }

                                            if (bIQAValid_F1)
                                            {
                                                // XMLDOM_bSave_IQA_Panini_ImgParams writes the F1
                                                // parameters of this set into the ImageParams
                                                // element that ChildDataNav now points at.
                                                bIQAValid_F1 = XMLDOM_bSave_IQA_Panini_ImgParams(ChildDataNav, PaniniParamsSet.F1);

                                                if (!bIQAValid_F1)
                                                {
                                                    strDebugMsg = "Failed Creating IQA-\"ImagesParams(F1)\" Data...";

                                                    DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                                    "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                                }
                                            }
                                        }


                                        // Same sequence for F2. Sources that are not enabled are
                                        // simply not visited, and this method does not remove any
                                        // element already present for them.
                                        if (IQA_Image_F2_En)
                                        {
                                            ChildDataNav = null;

                                            eXMLStatus = XMLDOM_ClusterItem_eSet(ClusterNav,
                                                                                 "./ImagesParams",
                                                                                 "ImageParams",
                                                                                 "Source", "F2",
                                                                                 ref ChildDataNav, true);

                                            if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start)
                                            {
                                                bIQAValid_F2 = false;

                                                strDebugMsg = "Failed Creating IQA-\"ImagesParams(F2)\" Cluster...";
                                                strDebugMsg += eXMLStatus.ToString();

                                                DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                                "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                            }

                                            if (bIQAValid_F2)
                                            {
                                                bIQAValid_F2 = XMLDOM_bSave_IQA_Panini_ImgParams(ChildDataNav, PaniniParamsSet.F2);

                                                if (!bIQAValid_F2)
                                                {
                                                    strDebugMsg = "Failed Creating IQA-\"ImagesParams(F2)\" Data...";

                                                    DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                                    "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                                }
                                            }
                                        }


                                        // Same sequence for R1, identified by Source="R1" under
                                        // this set's ImagesParams.
                                        if (IQA_Image_R1_En)
                                        {
                                            ChildDataNav = null;

                                            eXMLStatus = XMLDOM_ClusterItem_eSet(ClusterNav,
                                                                                 "./ImagesParams",
                                                                                 "ImageParams",
                                                                                 "Source", "R1",
                                                                                 ref ChildDataNav, true);

                                            if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start)
                                            {
                                                bIQAValid_R1 = false;

                                                strDebugMsg = "Failed Creating IQA-\"ImagesParams(R1)\" Cluster...";
                                                strDebugMsg += eXMLStatus.ToString();

                                                DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                                "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                            }

                                            if (bIQAValid_R1)
                                            {
                                                bIQAValid_R1 = XMLDOM_bSave_IQA_Panini_ImgParams(ChildDataNav, PaniniParamsSet.R1);

                                                if (!bIQAValid_R1)
                                                {
                                                    strDebugMsg = "Failed Creating IQA-\"ImagesParams(R1)\" Data...";

                                                    DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                                    "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                                }
                                            }
                                        }


                                        // Same sequence for R2. It is the last source, and its
                                        // outcome feeds the combined check below.
                                        if (IQA_Image_R2_En)
                                        {
                                            ChildDataNav = null;

                                            eXMLStatus = XMLDOM_ClusterItem_eSet(ClusterNav,
                                                                                 "./ImagesParams",
                                                                                 "ImageParams",
                                                                                 "Source", "R2",
                                                                                 ref ChildDataNav, true);

                                            if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start)
                                            {
                                                bIQAValid_R2 = false;

                                                strDebugMsg = "Failed Creating IQA-\"ImagesParams(R2)\" Cluster...";
                                                strDebugMsg += eXMLStatus.ToString();

                                                DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                                "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                            }

                                            if (bIQAValid_R2)
                                            {
                                                bIQAValid_R2 = XMLDOM_bSave_IQA_Panini_ImgParams(ChildDataNav, PaniniParamsSet.R2);

                                                if (!bIQAValid_R2)
                                                {
                                                    strDebugMsg = "Failed Creating IQA-\"ImagesParams(R2)\" Data...";

                                                    DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                                                    "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                                                }
                                            }
                                        }
                                    }

                                    // Skipped sources keep their flag at true, so only sources
                                    // that were actually attempted can mark the set as failed.
                                    if (!bIQAValid_F1 || !bIQAValid_F2 || !bIQAValid_R1 || !bIQAValid_R2)
                                    {
                                        bIQAValid = false;
                                    }
                                }


                                // A failed set turns the method result false permanently, while
                                // the remaining sets are still written.
                                if (!bIQAValid)
                                {
                                    bReturnOK = false;
                                }
                            }
                        }
                        else
                        {
                            strDebugMsg = "No IQA's Params-Sets...";

                            DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                            "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);
                        }
                    }
                }

                if (bReturnOK)
                {
                    // On success the message distinguishes a real write (OK) from the case where
                    // only Type was written because IQA was disabled (Bypassed).
                    strDebugMsg = (bScanIQAEn) ? "End(OK)." : "End(Bypassed)...";
                }
                else
                {
                    strDebugMsg = "End(Error)...";
                }

                // Info is used only for a successful write with IQA enabled. The bypassed case
                // logs a warning even though the method returns true.
                DebugView.Write(((bReturnOK && bScanIQAEn) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning),
                                eMsgSubType,
                                "FileCfg", "XMLDOM_bSave_IQA", strDebugMsg);

                return bReturnOK;
            }
            catch (Exception C)
            {
                // Any exception from the helpers or navigator ends the method with false. Edits
                // already applied through the navigator before the exception are not undone here.
                string strMsg = "Fatal Error...";

                strMsg += C.Message;

                // Message In Viewer
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "XMLDOM_bSave_IQA",
                                strMsg);

                return false;
            }
        }


        // >>UserApp
        //
        // - Saves the UserApp-Properties Data from the local structure instance to the XML file (Creation/Overwrite).
        // - The local structure instance may be initialized from XML-file-data (sUserAppLocalVal.InitByRead = 1),
        //    or in another place and method (sUserAppLocalVal.InitByRead = 0).
        // - Data write begins from the current root-tag or child tag (navigator.MoveToRoot() needed if several
        //    sections are going to be developed).
        private static bool XMLDOM_bSave_UserApp(XPathNavigator navigator, FileConfig.UserApp sUserAppVal)
        {
            // Same logging and result pattern as the IQA writer. bUserAppValid tracks the
            // ProgramID write of one window.
            const DebugView.MsgSubTypes eMsgSubType = DebugView.MsgSubTypes.None;
            bool bReturnOK = true;
            bool bUserAppValid = true;

            try
            {
                string strDebugMsg = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, eMsgSubType,
                                "FileCfg", "XMLDOM_bSave_UserApp", strDebugMsg);


                // Check the input arguments
                if (navigator == null) bReturnOK = false;
                // Only a null window list is rejected. An empty list passes, the loop writes
                // nothing, and the method returns true.
                if (sUserAppVal.UserAppWnds == null) bReturnOK = false;

                if (!bReturnOK)
                {
                    strDebugMsg = "Input vars mismatch...";

                    DebugView.Write(DebugView.MsgTypes.Error, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_UserApp", strDebugMsg);
                }

                if (bReturnOK)
                {
                    // These are declared outside the loop and reassigned for each window.
                    XPathNavigator ClusterNav = null;
                    FileConfig.XMLFileStatus eXMLStatus;

                    // Each window becomes a UserAppWnd element under UserAppWnds, identified by a
                    // WndTitle attribute holding strWndTitle, with a ProgramID child tag.
                    foreach (FileConfig.UserAppWnd UAppWnd in sUserAppVal.UserAppWnds)
                    {
                        // Reset statuses
                        bUserAppValid = true;

                        // ClusterNav is cleared per window so a failed lookup cannot reuse the
                        // previous window's element.
                        ClusterNav = null;
                        eXMLStatus = XMLDOM_ClusterItem_eSet(navigator,
                                                             "/CI3GS/SW/UserApp/UserAppWnds",
                                                             "UserAppWnd", "WndTitle", UAppWnd.strWndTitle,
                                                             ref ClusterNav, true);

                        // ProgramID is written only when the cluster lookup or creation succeeded,
                        // since ClusterNav is not usable otherwise.
                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            // bUserAppValid is true here, so the &= gives the same value as a
                            // plain assignment of the tag write's result.
                            bUserAppValid &= XMLDOM_bSetTagByNav(ClusterNav, "ProgramID", UAppWnd.strProgramID, true);
                        }

                        // A cluster error or a failed ProgramID write marks the whole call as
                        // failed, while the loop goes on with the remaining windows.
                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bUserAppValid)
                        {
                            bReturnOK = false;
                        }
                    }
                }



                // RETURN

                if (bReturnOK)
                {
                    // The method ends with a single Info or Warning line reflecting the combined
                    // result.
                    strDebugMsg = "End(OK).";

                    DebugView.Write(DebugView.MsgTypes.Info, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_UserApp", strDebugMsg);
                }
                else
                {
                    strDebugMsg = "End(Error)...";

                    DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_UserApp", strDebugMsg);
                }


                return bReturnOK;
            }
            catch (Exception C)
            {
                // Exceptions are logged with their message and reported as false. Windows written
                // before the exception stay in the document.
                string strMsg = "Fatal Error..." + C.Message;

                // Message In Viewer
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "XMLDOM_bSave_UserApp",
                                strMsg);

                return false;
            }
        }




        // >>Scan
        //
        // - Saves the Scan-Properties Data from the local structure instance to the XML file (Creation/Overwrite).
        // - The local structure instance may be initialized from XML-file-data (sScanLocalVal.InitByRead = 1),
        //    or in another place and method (sScanLocalVal.InitByRead = 0).
        // - Data write begins from the current root-tag or child tag (navigator.MoveToRoot() needed if several
        //    sections are going to be developed).
        private static bool XMLDOM_bSave_Scan(XPathNavigator navigator, FileConfig.Scan sScanVal)
        {
            // Same pattern again: bReturnOK is the method result, and bScanValid covers the tag
            // writes of one image source.
            const DebugView.MsgSubTypes eMsgSubType = DebugView.MsgSubTypes.None;
            bool bReturnOK = true;
            bool bScanValid = true;

            try
            {
                string strDebugMsg = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, eMsgSubType,
                            "FileCfg", "XMLDOM_bSave_Scan", strDebugMsg);


                // Check the input arguments
                if (navigator == null)
                {
                    // A null navigator is the only input rejected. The Scan value itself is not
                    // checked here.
                    bReturnOK = false;
                }

                if (!bReturnOK)
                {
                    strDebugMsg = "Input vars mismatch...";

                    DebugView.Write(DebugView.MsgTypes.Error, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_Scan", strDebugMsg);
                }


                // Path is assigned first and every later value uses &=. Since &= always evaluates
                // its right side, all writes run even after one fails, and any single failure
                // makes the result false.
                if (bReturnOK)
                {
                    // Scan Properties ----------------------------------------------------------------------
                    bReturnOK = XMLDOM_bSetVal(navigator, "/CI3GS/HW/Scan", "Path", sScanVal.strPath, true);


                    // Brightness is written separately for the front (Fimg) and rear (Rimg) adjust
                    // paths, as integer text.
                    bReturnOK &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Scan/Adjust/Fimg", "Brightness", sScanVal.Adj.Fimg_iBrightness.ToString(), true);
                    bReturnOK &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Scan/Adjust/Rimg", "Brightness", sScanVal.Adj.Rimg_iBrightness.ToString(), true);


                    // Contrast follows the same front/rear split as brightness, under the same two
                    // adjust paths.
                    bReturnOK &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Scan/Adjust/Fimg", "Contrast", sScanVal.Adj.Fimg_iContrast.ToString(), true);
                    bReturnOK &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Scan/Adjust/Rimg", "Contrast", sScanVal.Adj.Rimg_iContrast.ToString(), true);


                    // F1
                    if (sScanVal.Imgs.F1.eFormat != FileConfig.ImageFormat.None)
                    {
                        // A source whose format is None is skipped entirely, and its existing
                        // element in the file is left untouched. The IQA writer uses the same
                        // format test to decide which sources it writes.
                        bScanValid = true;

                        XPathNavigator MyNav = null;
                        // Each source is an Image element under /CI3GS/HW/Scan/Images, identified
                        // by a Source attribute such as "F1".
                        FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/HW/Scan/Images",
                                                                   "Image", "Source", "F1",
                                                                   ref MyNav, true);

                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            // Five child tags are written. Enum and bool values go through
                            // ToString, so for example bIQAEn true becomes the text "True".
                            bScanValid = XMLDOM_bSetTagByNav(MyNav, "Format", sScanVal.Imgs.F1.eFormat.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Paging", sScanVal.Imgs.F1.ePaging.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Resolution", sScanVal.Imgs.F1.iResolution.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Threshold", sScanVal.Imgs.F1.iThr.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "IQA_En", sScanVal.Imgs.F1.bIQAEn.ToString(), true);
                        }

                        // A cluster error or any failed tag write marks the call as failed, but
                        // the remaining sources are still processed.
                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bScanValid)
                        {
                            bReturnOK = false;
                        }
                    }


                    // F2
                    if (sScanVal.Imgs.F2.eFormat != FileConfig.ImageFormat.None)
                    {
                        // Same sequence for F2: skipped when its format is None, otherwise Image
                        // with Source="F2" and the same five tags.
                        bScanValid = true;

                        XPathNavigator MyNav = null;
                        FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/HW/Scan/Images",
                                                                   "Image", "Source", "F2",
                                                                   ref MyNav, true);

                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            bScanValid = XMLDOM_bSetTagByNav(MyNav, "Format", sScanVal.Imgs.F2.eFormat.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Paging", sScanVal.Imgs.F2.ePaging.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Resolution", sScanVal.Imgs.F2.iResolution.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Threshold", sScanVal.Imgs.F2.iThr.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "IQA_En", sScanVal.Imgs.F2.bIQAEn.ToString(), true);
                        }

                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bScanValid)
                        {
                            bReturnOK = false;
                        }
                    }


                    // R1
                    if (sScanVal.Imgs.R1.eFormat != FileConfig.ImageFormat.None)
                    {
                        // Same sequence for R1, with bScanValid reset so an earlier source's
                        // failure does not carry over into this check.
                        bScanValid = true;

                        XPathNavigator MyNav = null;
                        FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/HW/Scan/Images",
                                                                   "Image", "Source", "R1",
                                                                   ref MyNav, true);

                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            bScanValid = XMLDOM_bSetTagByNav(MyNav, "Format", sScanVal.Imgs.R1.eFormat.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Paging", sScanVal.Imgs.R1.ePaging.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Resolution", sScanVal.Imgs.R1.iResolution.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Threshold", sScanVal.Imgs.R1.iThr.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "IQA_En", sScanVal.Imgs.R1.bIQAEn.ToString(), true);
                        }

                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bScanValid)
                        {
                            bReturnOK = false;
                        }
                    }


                    // R2
                    if (sScanVal.Imgs.R2.eFormat != FileConfig.ImageFormat.None)
                    {
                        // Same sequence for R2, the last scan source. Its result only affects the
                        // method result through bReturnOK.
                        bScanValid = true;

                        XPathNavigator MyNav = null;
                        FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/HW/Scan/Images",
                                                                   "Image", "Source", "R2",
                                                                   ref MyNav, true);

                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            bScanValid = XMLDOM_bSetTagByNav(MyNav, "Format", sScanVal.Imgs.R2.eFormat.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Paging", sScanVal.Imgs.R2.ePaging.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Resolution", sScanVal.Imgs.R2.iResolution.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "Threshold", sScanVal.Imgs.R2.iThr.ToString(), true);

                            bScanValid &= XMLDOM_bSetTagByNav(MyNav, "IQA_En", sScanVal.Imgs.R2.bIQAEn.ToString(), true);
                        }

                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bScanValid)
                        {
                            bReturnOK = false;
                        }
                    }
                }



                // RETURN

                if (bReturnOK)
                {
                    // Info is logged for success and Warning for any failure, and then the
                    // combined result is returned.
                    strDebugMsg = "End(OK).";

                    DebugView.Write(DebugView.MsgTypes.Info, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_Scan", strDebugMsg);
                }
                else
                {
                    strDebugMsg = "End(Error)...";

                    DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_Scan", strDebugMsg);
                }


                return bReturnOK;
            }
            catch (Exception C)
            {
                // An exception yields false after logging. Values written before it remain in the
                // document.
                string strMsg = "Fatal Error..." + C.Message;

                // Message In Viewer
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "XMLDOM_bSave_Scan",
                                strMsg);

                return false;
            }
        }




        // >>Archive
        //
        // - Saves the Archive-Properties Data from the local structure instance to the XML file (Creation/Overwrite).
        // - The local structure instance may be initialized from XML-file-data (sArchiveLocalVal.InitByRead = 1),
        //    or in another place and method (sArchiveLocalVal.InitByRead = 0).
        // - Data write begins from the current root-tag or child tag (navigator.MoveToRoot() needed if several
        //    sections are going to be developed).
        private static bool XMLDOM_bSave_Archive(XPathNavigator navigator, FileConfig.Archive sArchiveVal)
        {
            // Same pattern as the other writers. bArchiveValid covers the tag writes of one
            // archive image source.
            const DebugView.MsgSubTypes eMsgSubType = DebugView.MsgSubTypes.None;
            bool bReturnOK = true;
            bool bArchiveValid = true;

            try
            {
                string strDebugMsg = "Start.";

                DebugView.Write(DebugView.MsgTypes.InfoEx, eMsgSubType,
                            "FileCfg", "XMLDOM_bSave_Archive", strDebugMsg);


                // Check the input arguments
                if (navigator == null)
                {
                    // As in the Scan writer, only the navigator is checked. The Archive value is
                    // used as given.
                    bReturnOK = false;
                }

                if (!bReturnOK)
                {
                    strDebugMsg = "Input vars mismatch...";

                    DebugView.Write(DebugView.MsgTypes.Error, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_Archive", strDebugMsg);
                }


                // Enable and Path go on the Archive section, and Enable and NameType on its
                // SubDirs child. The first call assigns and the rest use &=, so every write runs
                // and any failure makes the result false.
                if (bReturnOK)
                {
                    // Archive Properties ----------------------------------------------------------------------
                    bReturnOK = XMLDOM_bSetVal(navigator, "/CI3GS/HW/Archive", "Enable", sArchiveVal.bEnable.ToString(), true);

                    bReturnOK &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Archive", "Path", sArchiveVal.strPath, true);


                    bReturnOK &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Archive/SubDirs", "Enable", sArchiveVal.SubDirs.bEnable.ToString(), true);

                    bReturnOK &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Archive/SubDirs", "NameType", sArchiveVal.SubDirs.eNameType.ToString(), true);


                    // Archive sources are gated by their own bEnable flag rather than by an image
                    // format. There are five sources here, the four image sides plus M.
                    if (sArchiveVal.Imgs.F1.bEnable)
                    {
                        bArchiveValid = true;

                        XPathNavigator MyNav = null;
                        // Each source is an Image element under /CI3GS/HW/Archive/Images,
                        // identified by a Source attribute holding the source name.
                        FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/HW/Archive/Images",
                                                                   "Image", "Source", "F1",
                                                                   ref MyNav, true);

                        // NameType and Name child tags are written only when the cluster status is
                        // below Err_Start, since MyNav is only usable then.
                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "NameType", sArchiveVal.Imgs.F1.eNameType.ToString(), true);

                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "Name", sArchiveVal.Imgs.F1.strName, true);
                        }

                        // A cluster error or a false bArchiveValid marks the call as failed, and
                        // the next source is still processed.
                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bArchiveValid)
                        {
                            bReturnOK = false;
                        }
                    }


                    // Same sequence for F2, run only when its bEnable flag is set.
                    if (sArchiveVal.Imgs.F2.bEnable)
                    {
                        bArchiveValid = true;

                        XPathNavigator MyNav = null;
                        FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/HW/Archive/Images",
                                                                   "Image", "Source", "F2",
                                                                   ref MyNav, true);

                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "NameType", sArchiveVal.Imgs.F2.eNameType.ToString(), true);

                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "Name", sArchiveVal.Imgs.F2.strName, true);
                        }

                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bArchiveValid)
                        {
                            bReturnOK = false;
                        }
                    }


                    // Same sequence for R1, identified by Source="R1".
                    if (sArchiveVal.Imgs.R1.bEnable)
                    {
                        bArchiveValid = true;

                        XPathNavigator MyNav = null;
                        FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/HW/Archive/Images",
                                                                   "Image", "Source", "R1",
                                                                   ref MyNav, true);

                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "NameType", sArchiveVal.Imgs.R1.eNameType.ToString(), true);

                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "Name", sArchiveVal.Imgs.R1.strName, true);
                        }

                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bArchiveValid)
                        {
                            bReturnOK = false;
                        }
                    }


                    // Same sequence for R2, identified by Source="R2".
                    if (sArchiveVal.Imgs.R2.bEnable)
                    {
                        bArchiveValid = true;

                        XPathNavigator MyNav = null;
                        FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/HW/Archive/Images",
                                                                   "Image", "Source", "R2",
                                                                   ref MyNav, true);

                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "NameType", sArchiveVal.Imgs.R2.eNameType.ToString(), true);

                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "Name", sArchiveVal.Imgs.R2.strName, true);
                        }

                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bArchiveValid)
                        {
                            bReturnOK = false;
                        }
                    }


                    // M is the extra archive source with no counterpart in the Scan or IQA
                    // writers. It is stored as Source="M" with the same two tags.
                    if (sArchiveVal.Imgs.M.bEnable)
                    {
                        bArchiveValid = true;

                        XPathNavigator MyNav = null;
                        FileConfig.XMLFileStatus eXMLStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/HW/Archive/Images",
                                                                   "Image", "Source", "M",
                                                                   ref MyNav, true);

                        if (eXMLStatus < FileConfig.XMLFileStatus.Err_Start)
                        {
                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "NameType", sArchiveVal.Imgs.M.eNameType.ToString(), true);

                            bArchiveValid = XMLDOM_bSetTagByNav(MyNav, "Name", sArchiveVal.Imgs.M.strName, true);
                        }

                        if (eXMLStatus >= FileConfig.XMLFileStatus.Err_Start || !bArchiveValid)
                        {
                            bReturnOK = false;
                        }
                    }
                }



                // RETURN

                if (bReturnOK)
                {
                    // The log level reflects the combined result of the section values and all
                    // enabled sources.
                    strDebugMsg = "End(OK).";

                    DebugView.Write(DebugView.MsgTypes.Info, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_Archive", strDebugMsg);
                }
                else
                {
                    strDebugMsg = "End(Error)...";

                    DebugView.Write(DebugView.MsgTypes.Warning, eMsgSubType,
                                    "FileCfg", "XMLDOM_bSave_Archive", strDebugMsg);
                }


                return bReturnOK;
            }
            catch (Exception C)
            {
                // Exceptions are logged and reported as false. Writes made earlier in the call are
                // not rolled back by this method.
                string strMsg = "Fatal Error..." + C.Message;

                // Message In Viewer
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "XMLDOM_bSave_Archive",
                                strMsg);

                return false;
            }
        }

    }
}
