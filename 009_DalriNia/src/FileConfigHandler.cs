/*
 * Validates a parsed XML configuration, given as an XPathNavigator, and returns an XMLFileStatus
 * code instead of throwing. XMLDOM_eCheck first requires a root element named CI3GS, then passes
 * the same navigator to XMLDOM_eCheck_prg. That method requires at least one Program node under
 * /CI3GS/SW/Keyboard/Programs, a non-blank ID in each one, and no repeated ID. Each stage runs
 * only if every earlier stage succeeded, tracked by the bOK flag, so the first failure's code is
 * the one returned. Progress and failures go to DebugViewer.DebugView, and exceptions are caught
 * and turned into error codes.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using DebugViewer = DalriNia.Utils.DebugViewer;

namespace DalriNia
{
    public partial class FileConfig
    {

/// <summary>
/// Runs the checks in order (input, root, programs) and returns OK only if all pass. Otherwise it
/// returns the code of the first stage that failed, or Err_General if an exception escapes the
/// inner handling.
/// </summary>
private static XMLFileStatus XMLDOM_eCheck(XPathNavigator navigator)
{
    try
    {
        bool bOK; string strMsg;
        #region // Init + Check input params
        strMsg = "Start.";
        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck", strMsg);
        bOK = true;
        XMLFileStatus eRes = XMLFileStatus.OK;

        // A null navigator is the only input failure; every later stage is skipped because bOK is
        // false.
        if (navigator == null) { bOK = false; }
        if (!bOK)
        {
            eRes = XMLFileStatus.Err_InputParamsMismatch;
            strMsg = "Input params mismatch...";
            DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck", strMsg);
        }
        #endregion

        #region // Nodes: Check //CI3GS
        if (bOK)
        {
            try
            {
                XPathNavigator nav = navigator.SelectSingleNode("/CI3GS");
                // A document without a CI3GS root makes SelectSingleNode return null, which is
                // reported as Err_File_NoRootWrapper.
                if ((nav == null) || (nav.Name == null) || (nav.Name.ToLower() != "ci3gs"))
                {
                    bOK = false;
                    eRes = XMLFileStatus.Err_File_NoRootWrapper;
                    strMsg = "Failure checking cfg-file's content (Root-Name)...";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck", strMsg);
                }
            }
            catch (Exception ex)
            {
                bOK = false;
                eRes = XMLFileStatus.Err_XPath_Failure;
                strMsg = "Failure checking cfg-file's content..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck", strMsg);
            }
        }
        #endregion


        #region // Nodes: Check Programs
        if (bOK)
        {
            // eRes takes the program check's own code, so a specific result such as
            // Err_Prg_IDDuplication or Err_Prg_None reaches the caller unchanged.
            eRes = DalriNia.FileConfig.XMLDOM_eCheck_prg(navigator);
            if (eRes != XMLFileStatus.OK)
            {
                bOK = false;
                strMsg = "XML-DOM Programs Mismatch...";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck", strMsg);
            }
        }
        #endregion


        // Guarantees a failed check never returns OK, even if some branch cleared bOK without
        // setting a code.
        if (!bOK && eRes == XMLFileStatus.OK) { eRes = XMLFileStatus.Err_General; }
        strMsg = "End (bOK=" + bOK.ToString() + " , eRes=" + eRes.ToString() + ").";
        DebugViewer.DebugView.Write(bOK ? DebugViewer.DebugView.MsgTypes.InfoEx : DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck", strMsg);
        return eRes;
    }
    catch (Exception ex)
    {
        // Any exception not handled by the inner catch, for example from logging, ends here and
        // maps to Err_General.
        string sPrgMsg;
        sPrgMsg = "Fatal Error..." + ex.Message;
        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck", sPrgMsg);
        return XMLFileStatus.Err_General;
    }
}


/// <summary>
/// Checks the Program nodes in two passes. The first pass gathers each normalized ID and stops at
/// the first missing or blank one. The second pass compares every pair of gathered IDs to find
/// duplicates.
/// </summary>
private static XMLFileStatus XMLDOM_eCheck_prg(XPathNavigator navigator)
{
    try
    {
        bool bOK, bOK_Prg; string strMsg, strPrgIDTmp;
        System.Text.StringBuilder sbTmp = new System.Text.StringBuilder(1024);
        XmlDocument myXmlDoc = new XmlDocument();
        // Holds the lowercased, trimmed IDs in document order; the duplicate scan and its 1-based
        // positions rely on that order.
        System.Collections.ArrayList alPrgIDs = new System.Collections.ArrayList();

        #region // Init + Check input params
        strMsg = "Start.";
        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck_prg", strMsg);
        bOK = true;
        XMLFileStatus eRes = XMLFileStatus.OK;


        if (navigator == null) { bOK = false; }
        if (!bOK)
        {
            eRes = XMLFileStatus.Err_InputParamsMismatch;
            strMsg = "Input params mismatch...";
            DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck_prg", strMsg);
        }
        #endregion


        #region // Nodes [SW/Keyboard/Programs/Program]: Check Kbd-Programs.
        if (bOK)
        {
            strMsg = "Nodes [SW/Keyboard/Programs/Program]: Check Kbd-Programs.";
            DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck_prg", strMsg);
            bOK_Prg = true;
            XMLFileStatus eResPrg = XMLFileStatus.OK; strPrgIDTmp = "";
            try
            {
                XPathNodeIterator nodepathiterator = navigator.Select("/CI3GS/SW/Keyboard/Programs/Program");
                // Count evaluates the whole selection. Zero matches, meaning the path is absent or
                // empty, gives Err_Prg_None.
                if ((nodepathiterator == null) || (nodepathiterator.Count <= 0))
                {
                    bOK_Prg = false;
                    eResPrg = XMLFileStatus.Err_Prg_None;
                    strMsg = "No Program nodes found...";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck_prg", strMsg);
                }
                if (bOK_Prg)
                {

                    while (nodepathiterator.MoveNext())
                    {
                        strPrgIDTmp = "";

                        // The parameter is repointed to the current Program node so the relative
                        // path "./ID" reads that node's child. The original navigator is not
                        // needed after this point.
                        navigator = nodepathiterator.Current;

                        #region // getPrgID
                        bOK_Prg = FileConfig.XMLDOM_bGetVal(navigator, "./ID", sbTmp);
                        if (bOK_Prg)
                        {
                            // Normalizing makes " A7 " and "a7" the same ID, both for the blank
                            // check and for duplicate detection.
                            strPrgIDTmp = sbTmp.ToString().ToLower().Trim();
                            if ((strPrgIDTmp != null) && (strPrgIDTmp != ""))
                            {
                                alPrgIDs.Add(strPrgIDTmp);
                            }
                            else
                            {
                                bOK_Prg = false;
                                strMsg = "Non-Valid ID-Number...";
                                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck_prg", strMsg);
                            }
                        }
                        #endregion
                        // The first Program whose ID cannot be read or is blank stops the loop
                        // with Err_Prg_IDNotValid; later nodes are not examined.
                        if (!bOK_Prg) { eResPrg = XMLFileStatus.Err_Prg_IDNotValid; break; }
                    }
                }
            }
            catch (Exception ex)
            {
                bOK_Prg = false;
                eResPrg = XMLFileStatus.Err_XPath_Failure;
                strMsg = "Nodes [SW/Keyboard/Programs/Program]: Mismatch..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck_prg", strMsg);
            }
            // eResPrg keeps the specific reason, such as None, IDNotValid or XPath_Failure.
            // Err_Prg_General is used only when the flag failed while the reason stayed OK.
            if ((!bOK_Prg) || (alPrgIDs == null) || (alPrgIDs.Count <= 0))
            {
                bOK = false;
                eRes = (eResPrg == XMLFileStatus.OK) ? XMLFileStatus.Err_Prg_General : eResPrg;
            }
        }
        #endregion


        #region // Check IDs for Duplication
        if (bOK && (alPrgIDs.Count > 0))
        {
            // Pairwise comparison over n IDs takes n(n-1)/2 checks. For IDs [a, b, a], the match
            // is found at i=0, j=2 and logged as [1]=[3]=a.
            for (int i = 0; i < alPrgIDs.Count; i++)
            {
                strPrgIDTmp = (string)alPrgIDs[i];
                for (int j = i + 1; j < alPrgIDs.Count; j++)
                {
                    if (strPrgIDTmp == (string)alPrgIDs[j])
                    {
                        bOK = false; 
                        eRes = XMLFileStatus.Err_Prg_IDDuplication;
                        strMsg = "Nodes [SW/Keyboard/Programs/Program]: Duplication... [" + (i + 1).ToString() + "]=[" + (j + 1).ToString() + "]=" + strPrgIDTmp;
                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck_prg", strMsg);
                        // This break leaves only the inner loop; the check on the next line leaves
                        // the outer one, so only the first duplicate pair is reported.
                        break;
                    }
                }
                if (!bOK) { break; }
            }
        }
        #endregion


        // Same fallback as in XMLDOM_eCheck, using the program-specific general code.
        if (!bOK && eRes == XMLFileStatus.OK) { eRes = XMLFileStatus.Err_Prg_General; }
        strMsg = "End (bOK=" + bOK.ToString() + " , eRes=" + eRes.ToString() + ").";
        DebugViewer.DebugView.Write(bOK ? DebugViewer.DebugView.MsgTypes.InfoEx : DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck_prg", strMsg);
        return eRes;
    }
    catch (Exception ex)
    {
        // Unexpected exceptions from anywhere in the method return Err_Prg_General. The caller
        // treats that as a failed program check and passes it on.
        string sPrgMsg;
        sPrgMsg = "Fatal Error..." + ex.Message;
        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bCheck_prg", sPrgMsg);
        return XMLFileStatus.Err_Prg_General;
    }
}
    }
}
