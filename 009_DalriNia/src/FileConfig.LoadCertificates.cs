/*
 * Reads the certificate list of an XPath-navigable configuration document into two parallel
 * structures: a Certificates value object and a Certificates_map that records which fields were
 * actually read. XMLDOM_bLoad_Certificates calls XMLDOM_bLoad_CertificateItems, which walks each
 * /CI3GS/SW/Certificates/Certificate node and hands it to XMLDOM_bGetCertificate, which reads the
 * Bank attribute and the CertificatePath and CertificatePassword children through XMLDOM_bGetVal.
 * Each certificate method returns a bool for hard failure and reports through a ref bLoadOK
 * whether every expected value was present, so a true result with bLoadOK false means partial
 * data. Outputs are reset first and assigned only at the end on success, and every step logs
 * through DebugView with passwords masked. The int and DateTime readers follow the same contract
 * as the string reader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DalriNia.Utils.DebugViewer;

using System.Text;
using System.IO.Compression;
using System.Security.AccessControl;
using System.Xml.XPath;
using System.Globalization;

namespace DalriNia
{
    public partial class FileConfig
    {
        #region Certificates
        /// <summary>
        /// Top-level certificate loader. It returns false only when the navigator is null, the item
        /// loader fails, or copying throws. bLoadOK is passed straight down to the item loader, so
        /// a true result with bLoadOK false means at least one certificate node was skipped or
        /// incomplete. On a failure the ref outputs keep the empty objects created below, never a
        /// partial list.
        /// </summary>
        private static bool XMLDOM_bLoad_Certificates(XPathNavigator navigator, ref Certificates sCertificatesVal, ref Certificates_map sCertificatesMap, ref bool bLoadOK)
        {
            try
            {
                StringBuilder sbVal = new StringBuilder(1024);

                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Certificates", strMsg);

                bool bTotalResult = true;
                // Outputs are reset before any check, so a caller that ignores the return value
                // sees an empty list and bLoadOK false rather than data left over from an earlier
                // call.
                bLoadOK = false;
                sCertificatesVal = new Certificates(0);
                sCertificatesMap = new Certificates_map(0);
                // Results are staged in these copies and published only at the end; this is what
                // keeps a failure from leaving half-filled outputs.
                Certificates sCertificatesValCopy = new Certificates(0);
                Certificates_map sCertificatesMapCopy = new Certificates_map(0);

                // A null navigator is the only precondition checked; it fails the call without
                // ever reaching the item loader.
                if (null == navigator)
                {
                    bTotalResult = false;
                }
                if (!bTotalResult)
                {
                    strMsg = "Input vars mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Certificates", strMsg);
                }

                if (bTotalResult)
                {
                    DebugView.MsgTypes eMsgType;
                    // ArrayList is untyped, so code reading CrtItems must cast elements back to
                    // CertificateSingle and CertificateSingle_map.
                    ArrayList sCrtItemsVal = new ArrayList(0);
                    ArrayList sCrtItemsMap = new ArrayList(0);

                    strMsg = "\"Certificate-Items\" Packet ";
                    eMsgType = DebugView.MsgTypes.InfoEx;
                    // The same bLoadOK reference is handed down, so its final value here comes
                    // from the item loader.
                    if (XMLDOM_bLoad_CertificateItems(navigator, ref sCrtItemsVal, ref sCrtItemsMap, ref bLoadOK))
                    {
                        try
                        {
                            // A document with no Certificate nodes is still a success: both lists
                            // stay empty, bLoadOK comes back true, and the log reads "Loaded
                            // [0].".
                            if (null != sCrtItemsVal && sCrtItemsVal.Count > 0)
                            {
                                sCertificatesValCopy.CrtItems.AddRange(sCrtItemsVal);
                            }
                            if (null != sCrtItemsMap && sCrtItemsMap.Count > 0)
                            {
                                sCertificatesMapCopy.CrtItems.AddRange(sCrtItemsMap);
                            }

                            // The logged count is the number of accepted certificates in the value
                            // list, not the number of nodes in the file.
                            strMsg += "Loaded [" + sCertificatesValCopy.CrtItems.Count.ToString() + "].";
                            // A true load with bLoadOK false means some node was rejected or
                            // lacked a path or password; the accepted items are kept and the
                            // message is tagged [DefValsUsed].
                            if (!bLoadOK)
                            {
                                strMsg += " [DefValsUsed]";
                            }
                            eMsgType = DebugView.MsgTypes.Info;
                        }
                        catch (Exception exc)
                        {
                            bTotalResult = false;
                            // After a copy exception the staging lists are replaced with empty
                            // ones, and bTotalResult false also stops them from being published.
                            sCertificatesValCopy.CrtItems = new ArrayList(0);
                            sCertificatesMapCopy.CrtItems = new ArrayList(0);

                            strMsg += "Copying Failure..." + exc.Message;
                            eMsgType = DebugView.MsgTypes.Warning;
                        }
                    }
                    else
                    {
                        bTotalResult = false;
                        strMsg += "Load Failure...";
                        eMsgType = DebugView.MsgTypes.Warning;
                    }
                    // One summary line per call, logged as a warning when the item loader or the
                    // copy failed.
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Certificates", strMsg);
                }

                if (bTotalResult)
                {
                    // Publishing happens only here, through sGetCopy of the staging objects; after
                    // any earlier failure the caller keeps the empty objects from the reset above.
                    sCertificatesVal = sCertificatesValCopy.sGetCopy();
                    sCertificatesMap = sCertificatesMapCopy.sGetCopy();
                }

                // Both flags are logged because they mean different things: ResTotal is a hard
                // failure, ResLoad is missing or rejected data.
                strMsg = "End (ResTotal " + (bTotalResult ? "OK" : "Failure") + " , ResLoad " + (bLoadOK ? "OK" : "Failure") + ").";
                if (bTotalResult)
                {
                    // The full contents of both objects are logged only on success.
                    strMsg += "\r\nAnswer(Val) = " + sCertificatesVal.ToString() + "\r\nAnswer(Map) = " + sCertificatesMap.ToString();
                }
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Certificates", strMsg);

                return bTotalResult;
            }
            catch (Exception exc)
            {
                // Any unexpected exception returns false; the ref outputs then hold the reset
                // values, or the caller's originals if the failure came before the reset.
                string bugMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_Certificates", bugMsg);
                return false;
            }
        }
        /// <summary>
        /// Reads every /CI3GS/SW/Certificates/Certificate node in document order. A node that
        /// fails is skipped rather than aborting the scan, so the lists hold only the accepted
        /// certificates. The value list and the map list always grow together, index for index.
        /// </summary>
        private static bool XMLDOM_bLoad_CertificateItems(XPathNavigator navigator, ref ArrayList sCrtItemsVal, ref ArrayList sCrtItemsMap, ref bool bLoadOK)
        {
            try
            {
                StringBuilder sbVal = new StringBuilder(1024);

                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_CertificateItems", strMsg);

                bool bTotalResult = true;
                // bLoadOK is cleared first and set from bSectionLoadOK only after the results are
                // copied out, so every failure path leaves it false.
                bLoadOK = false;
                // bSectionLoadOK starts true and is only ever cleared, so it ends true only if
                // every node gave all three fields; with no nodes at all it stays true.
                bool bSectionLoadOK = true;
                sCrtItemsVal = new ArrayList(0);
                sCrtItemsMap = new ArrayList(0);
                // Crts and Crts_map collect the per-node results, and the ref lists are filled
                // from them only after the whole scan, so an exception mid-scan discards every
                // node read so far.
                ArrayList Crts = new ArrayList(0);
                ArrayList Crts_map = new ArrayList(0);

                if (null == navigator)
                {
                    bTotalResult = false;
                }
                if (!bTotalResult)
                {
                    strMsg = "Input vars mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_CertificateItems", strMsg);
                }

                if (bTotalResult)
                {
                    StringBuilder sbNodeItems = new StringBuilder(1024);
                    try
                    {
                        // The path is absolute, so the search starts at the document root wherever
                        // navigator is positioned.
                        XPathNodeIterator nodes = navigator.Select("/CI3GS/SW/Certificates/Certificate");
                        while (nodes.MoveNext())
                        {
                            bool bLoadOK_TmpElem = true;

                            CertificateSingle sCrtItem = new CertificateSingle(0);
                            CertificateSingle_map sCrtItem_map = new CertificateSingle_map(0);

                            // The parameter is reused to hold the current node. The iterator
                            // already exists, so the scan is not affected, and the relative XPaths
                            // in XMLDOM_bGetCertificate resolve against this node.
                            navigator = nodes.Current;
                            strMsg = "Node [SW/Certificates/Certificate]: ";
                            DebugView.MsgTypes eMsgType = DebugView.MsgTypes.InfoEx;

                            // A true return with bLoadOK_TmpElem false means the Bank was read but
                            // the path or password was missing or blank; that certificate is still
                            // added, and the gap shows only in bSectionLoadOK.
                            if (XMLDOM_bGetCertificate(navigator, ref sCrtItem, ref sCrtItem_map, ref bLoadOK_TmpElem))
                            {
                                bSectionLoadOK &= bLoadOK_TmpElem;

                                Crts.Add(sCrtItem);
                                Crts_map.Add(sCrtItem_map);

                                strMsg += "Added OK - Bank[\"" + sCrtItem.strBankName;
                                strMsg += "\"]-> CrtPath=\"" + sCrtItem.strCrtPath;
                                // Only a mask is logged in place of the password.
                                strMsg += "\" , CrtPassword=\"***\".";
                                eMsgType = DebugView.MsgTypes.InfoEx;
                            }
                            else
                            {
                                // A false return means the Bank attribute was missing or blank, or
                                // the read threw; the node is left out of both lists and the
                                // section flag is cleared.
                                bSectionLoadOK = false;
                                strMsg += "Adding Failure...";
                                eMsgType = DebugView.MsgTypes.Warning;
                            }
                            DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_CertificateItems", strMsg);
                        }
                    }
                    catch (Exception exc)
                    {
                        // An XPath or iteration exception fails the whole call, not just one node.
                        bTotalResult = false;
                        strMsg = "Nodes [/CI3GS/SW/Certificates/Certificate]: Mismatch..." + exc.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_CertificateItems", strMsg);
                    }
                }

                if (bTotalResult)
                {
                    try
                    {
                        // The lists are cleared before AddRange so the ref lists hold exactly this
                        // call's results.
                        sCrtItemsVal.Clear();
                        sCrtItemsMap.Clear();
                        if (null != Crts && Crts.Count > 0)
                        {
                            sCrtItemsVal.AddRange(Crts);
                        }
                        if (null != Crts_map && Crts_map.Count > 0)
                        {
                            sCrtItemsMap.AddRange(Crts_map);
                        }
                        // Example: three nodes, one without Bank and one without
                        // CertificatePassword, gives two items in each list, a true return, and
                        // bLoadOK false.
                        bLoadOK = bSectionLoadOK;
                    }
                    catch (Exception exc)
                    {
                        bTotalResult = false;
                        bLoadOK = false;
                        sCrtItemsVal.Clear();
                        sCrtItemsMap.Clear();
                        strMsg = "Error copying result." + exc.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_CertificateItems", strMsg);
                    }
                }

                // The end message is a warning only for hard failure; a true result with bLoadOK
                // false still logs as Info.
                DebugView.MsgTypes eMsgTypeEnd = (bTotalResult ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                strMsg = "End (ResTotal " + (bTotalResult ? "OK" : "Failure") +
                    " , Count=" + (null == sCrtItemsVal ? "NULL" : sCrtItemsVal.Count.ToString()) +
                    " , ResLoad " + (bLoadOK ? "OK" : "Failure") + ").";
                DebugView.Write(eMsgTypeEnd, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_CertificateItems", strMsg);

                return bTotalResult;
            }
            catch (Exception exc)
            {
                string bugMsg = "Fatal Error..." + exc.Message;
                // On an unexpected exception the ref lists may already have been reset to empty,
                // and bLoadOK stays false.
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_CertificateItems", bugMsg);
                return false;
            }
        }
        /// <summary>
        /// Reads one Certificate node. Bank is required: if it is missing or blank, the path and
        /// password steps are skipped and the method returns false. CertificatePath and
        /// CertificatePassword do not affect the return value; a missing one only clears bLoadOK
        /// and leaves its bLoaded_ flag as the constructor set it. The ref outputs are assigned
        /// only when the result is true.
        /// </summary>
        private static bool XMLDOM_bGetCertificate(XPathNavigator navigator, ref CertificateSingle sCertificateVal, ref CertificateSingle_map sCertificateMap, ref bool bLoadOK)
        {
            try
            {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetCertificate", strMsg);

                bool bTotalResult = true;
                bool bResult = false;
                bLoadOK = false;
                bool bSectionLoadOK = true;
                string strVal = "";
                // One builder is reused for all three reads. XMLDOM_bGetVal overwrites it only on
                // success, which is why each block reads it only when bResult is true.
                StringBuilder sbVal = new StringBuilder(1024);
                CertificateSingle sCertificate = new CertificateSingle(0);
                CertificateSingle_map sCertificate_map = new CertificateSingle_map(0);

                if (null == navigator)
                {
                    bTotalResult = false;
                }
                if (!bTotalResult)
                {
                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetCertificate", strMsg);
                }

                DebugView.MsgTypes eMsgType;
                if (bTotalResult)
                {
                    strVal = "";
                    strMsg = "Node [SW/Certificates/Certificate/@Bank]: ";
                    bResult = XMLDOM_bGetVal(navigator, "./@Bank", sbVal);
                    if (!bResult)
                    {
                        strMsg += "Missing...";
                    }
                    if (bResult)
                    {
                        // Bank is trimmed and lower-cased, so " Alpha " in the file is stored as
                        // "alpha".
                        strVal = (null == sbVal ? "" : sbVal.ToString().Trim().ToLower());
                        // An attribute that is present but holds only whitespace counts as
                        // missing.
                        if (string.IsNullOrWhiteSpace(strVal))
                        {
                            bResult = false;
                            strMsg += "Value is Empty...";
                        }
                    }
                    if (bResult)
                    {
                        sCertificate.strBankName = strVal;
                        // The map flag records that this field came from the file, apart from the
                        // value itself.
                        sCertificate_map.bLoaded_BankName = true;
                        strMsg += "OK (\"" + strVal + "\").";
                    }
                    if (!bResult)
                    {
                        bSectionLoadOK = false;
                    }
                    // Only the Bank step feeds bTotalResult; the later steps run only when it is
                    // true but never change it.
                    bTotalResult = bResult;
                    eMsgType = (bResult ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning);
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetCertificate", strMsg);
                }

                if (bTotalResult)
                {
                    strVal = "";
                    strMsg = "Node [SW/Certificates/Certificate/CertificatePath]: ";
                    bResult = XMLDOM_bGetVal(navigator, "./CertificatePath", sbVal);
                    if (!bResult)
                    {
                        strMsg += "Missing...";
                    }
                    if (bResult)
                    {
                        // The path is also trimmed and lower-cased, so "Certs\A.PFX" becomes
                        // "certs\a.pfx".
                        strVal = (null == sbVal ? "" : sbVal.ToString().Trim().ToLower());
                        if (string.IsNullOrWhiteSpace(strVal))
                        {
                            bResult = false;
                            strMsg += "Value is Empty...";
                        }
                    }
                    if (bResult)
                    {
                        sCertificate.strCrtPath = strVal;
                        sCertificate_map.bLoaded_CrtPath = true;
                        strMsg += "OK (\"" + strVal + "\").";
                    }
                    if (!bResult)
                    {
                        bSectionLoadOK = false;
                    }
                    eMsgType = (bResult ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning);
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetCertificate", strMsg);
                }

                if (bTotalResult)
                {
                    strVal = "";
                    strMsg = "Node [SW/Certificates/Certificate/CertificatePassword]: ";
                    bResult = XMLDOM_bGetVal(navigator, "./CertificatePassword", sbVal);
                    if (!bResult)
                    {
                        strMsg += "Missing...";
                    }
                    if (bResult)
                    {
                        // The password is trimmed but, unlike Bank and path, keeps its case.
                        strVal = (null == sbVal ? "" : sbVal.ToString().Trim());
                        if (string.IsNullOrWhiteSpace(strVal))
                        {
                            bResult = false;
                            strMsg += "Value is Empty...";
                        }
                    }
                    if (bResult)
                    {
                        sCertificate.strCrtPassword = strVal;
                        sCertificate_map.bLoaded_CrtPassword = true;
                        strMsg += "OK (\"***\").";
                    }
                    if (!bResult)
                    {
                        bSectionLoadOK = false;
                    }
                    eMsgType = (bResult ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning);
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetCertificate", strMsg);
                }

                if (bTotalResult)
                {
                    // The outputs are assigned only on success, so a failed node leaves the
                    // caller's objects as passed in; the item loader creates fresh ones for each
                    // node.
                    sCertificateVal = sCertificate;
                    sCertificateMap = sCertificate_map;
                    bLoadOK = bSectionLoadOK;
                }

                // The end message is a warning only when Bank failed; a missing path or password
                // shows as LoadResult Failure under an Info message.
                eMsgType = (bTotalResult ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                strMsg = "End (TotalResult " + (bTotalResult ? "OK" : "Failure") + " , LoadResult " + (bLoadOK ? "OK" : "Failure") + ").";
                if (bTotalResult)
                {
                    strMsg += " - (Val):" + sCertificateVal.ToString() + " , (Map): " + sCertificateMap.ToString() + ".";
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetCertificate", strMsg);

                return bTotalResult;
            }
            catch (Exception exc)
            {
                string bugMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetCertificate", bugMsg);
                return false;
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Public helper that copies the trimmed string value of the first node matching strPos,
        /// relative to navigator, into strbVal. The builder is cleared and filled only on success;
        /// on any failure it keeps its previous contents and false is returned. An element that
        /// exists but is empty counts as success with an empty string, so callers check for blank
        /// values themselves.
        /// </summary>
        public static bool XMLDOM_bGetVal(XPathNavigator navigator, string strPos, StringBuilder strbVal)
        {
            try
            {
                string strMsg = "Start (Pos=" + strPos + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal", strMsg);

                bool bResult = true;
                string strVal = "";
                // Each input is checked on its own; any null one makes the call return false
                // without touching strbVal.
                if (null == navigator) { bResult = false; }
                if (null == strPos) { bResult = false; }
                if (null == strbVal) { bResult = false; }
                if (!bResult)
                {
                    if (null == strPos) { strPos = "null"; }
                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal", strMsg);
                }

                if (bResult)
                {
                    try
                    {
                        // SelectSingleNode returns the first match in document order, so a
                        // duplicated child resolves to the first one; an invalid XPath expression
                        // throws and is caught below.
                        XPathNavigator nav_Val = navigator.SelectSingleNode(strPos);
                        if (null != nav_Val && null != nav_Val.Value)
                        {
                            strVal = nav_Val.Value.Trim();
                        }
                        else
                        {
                            bResult = false;
                            strMsg = "Node [" + strPos + "]: Not found...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal", strMsg);
                        }
                    }
                    catch (Exception exc)
                    {
                        bResult = false;
                        strMsg = "Node [" + strPos + "]: Failure..." + exc.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal", strMsg);
                    }
                }

                strMsg = "End (bOK=" + bResult.ToString() + "). ";
                DebugView.MsgTypes eMsgType = (bResult ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                if (bResult)
                {
                    // The builder is emptied before Append so it holds only this value, not text
                    // from an earlier read.
                    strbVal.Remove(0, strbVal.Length);
                    strbVal.Append(strVal);
                    // Any path containing "Password" in any case, such as "./CertificatePassword",
                    // has its value logged as "***".
                    strMsg += "Node [" + strPos + "]: Val=\"" + (strPos.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0 ? "***" : strVal) + "\".";
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal", strMsg);

                return bResult;
            }
            catch (Exception exc)
            {
                string bugMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal", bugMsg);
                return false;
            }
        }


        /// <summary>
        /// Reads an integer. It first tries ValueAsInt, which follows XML Schema number rules; if
        /// that throws, it retries Int32.TryParse with AllowThousands under the invariant culture,
        /// so "1,234" gives 1234. iVal is written only on success and otherwise keeps the caller's
        /// value.
        /// </summary>
        private static bool XMLDOM_bGetVal_int(XPathNavigator navigator, string strPos, ref int iVal)
        {
            try
            {
                string strMsg = "Start (Pos=" + strPos + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_int", strMsg);

                bool bResult = true;
                int iValTmp = 0;
                if (null == navigator) { bResult = false; }
                if (null == strPos) { bResult = false; }
                if (!bResult)
                {
                    if (null == strPos) { strPos = "null"; }
                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_int", strMsg);
                }

                if (bResult)
                {
                    try
                    {
                        XPathNavigator nav_Val = navigator.SelectSingleNode(strPos);
                        if (null != nav_Val && null != nav_Val.Value)
                        {
                            try
                            {
                                iValTmp = nav_Val.ValueAsInt;
                            }
                            catch (Exception exc)
                            {
                                bResult = false;
                                strMsg = "Node [" + strPos + "]: Value mismatch (" + nav_Val.Value + ")..." + exc.Message;
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_int", strMsg);
                            }
                            if (!bResult)
                            {// general int conversion(decimal integer)
                                try
                                {
                                    iValTmp = 0;
                                    // AllowThousands alone permits no sign and no surrounding
                                    // whitespace, so "-1,000" still fails here; a plain "-5" has
                                    // already been handled by ValueAsInt.
                                    if (Int32.TryParse(nav_Val.Value,
                                        NumberStyles.AllowThousands, CultureInfo.InvariantCulture,
                                        out iValTmp))
                                    {
                                        bResult = true;
                                    }
                                    strMsg = "Conversion #2 (Commas) ";
                                    // The "N0" format affects only the log text, using the current
                                    // culture's separators.
                                    strMsg += (bResult ? "OK: [\"" + nav_Val.Value + "\"]->[(int)" + iValTmp.ToString("N0") + "]." : "Failled: [\"" + nav_Val.Value + "\"]...");
                                    DebugView.MsgTypes eMsgType = (bResult ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning);
                                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_int", strMsg);
                                }
                                catch (Exception exc)
                                {
                                    bResult = false;
                                    strMsg = "Node [" + strPos + "]: Value (Convert-With-Commas) mismatch (" + nav_Val.Value + ")..." + exc.Message;
                                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_int", strMsg);
                                }
                            }
                        }
                        else
                        {
                            bResult = false;
                            strMsg = "Node [" + strPos + "]: Not found...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_int", strMsg);
                        }
                    }
                    catch (Exception exc)
                    {
                        bResult = false;
                        strMsg = "Node [" + strPos + "]: Failure..." + exc.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_int", strMsg);
                    }
                }

                strMsg = "End (bOK=" + bResult.ToString() + "). ";
                DebugView.MsgTypes eMsgTypeEnd = (bResult ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                if (bResult)
                {
                    // The caller's iVal changes only here, after one of the two conversions
                    // succeeded.
                    iVal = iValTmp;
                    strMsg += "Node [" + strPos + "]: Val=" + iVal.ToString();
                }
                DebugView.Write(eMsgTypeEnd, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_int", strMsg);

                return bResult;
            }
            catch (Exception exc)
            {
                string bugMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_int", bugMsg);
                return false;
            }
        }


        /// <summary>
        /// Reads a DateTime through ValueAsDateTime, the XML date/time conversion, with no fallback
        /// parser; text in any other format fails. eVal is written only on success and otherwise
        /// keeps the caller's value.
        /// </summary>
        private static bool XMLDOM_bGetVal_datetime(XPathNavigator navigator, string strPos, ref DateTime eVal)
        {
            try
            {
                string strMsg = "Start (Pos=" + strPos + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_datetime", strMsg);

                bool bResult = true;
                // The initial DateTime.Now is never returned; eVal is assigned from eValTmp only
                // after parsing succeeded.
                DateTime eValTmp = DateTime.Now;
                if (null == navigator) { bResult = false; }
                if (null == strPos) { bResult = false; }
                if (!bResult)
                {
                    if (null == strPos) { strPos = "null"; }
                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_datetime", strMsg);
                }

                if (bResult)
                {
                    try
                    {
                        XPathNavigator nav_Val = navigator.SelectSingleNode(strPos);
                        // A missing node and a node whose text does not convert both return false,
                        // and each logs its own warning.
                        if (null != nav_Val && null != nav_Val.Value)
                        {
                            try
                            {
                                eValTmp = nav_Val.ValueAsDateTime;
                            }
                            catch (Exception exc)
                            {
                                bResult = false;
                                strMsg = "Node [" + strPos + "]: Value mismatch (" + nav_Val.Value + ")..." + exc.Message;
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_datetime", strMsg);
                            }
                        }
                        else
                        {
                            bResult = false;
                            strMsg = "Node [" + strPos + "]: Not found...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_datetime", strMsg);
                        }
                    }
                    catch (Exception exc)
                    {
                        bResult = false;
                        strMsg = "Node [" + strPos + "]: Failure..." + exc.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_datetime", strMsg);
                    }
                }

                strMsg = "End (bOK=" + bResult.ToString() + "). ";
                DebugView.MsgTypes eMsgType = (bResult ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
                if (bResult)
                {
                    eVal = eValTmp;
                    strMsg += "Node [" + strPos + "]: OK - " + eVal.ToString();
                }
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_datetime", strMsg);

                return bResult;
            }
            catch (Exception exc)
            {
                string bugMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetVal_datetime", bugMsg);
                return false;
            }
        }
        #endregion
    }
}
