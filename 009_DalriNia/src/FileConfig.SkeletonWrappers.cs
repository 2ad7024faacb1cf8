/*
 * Builds and queries a fixed XML configuration tree through an editable XPathNavigator, and writes
 * each step and its outcome to DebugView. XMLDOM_eCreateSkeleton needs an existing /CI3GS root. It
 * deletes every child node under that root, then rebuilds the empty HW and SW section elements by
 * calling XMLDOM_bSetWrapper once per element, parents before children. XMLDOM_bGetWrapper tests
 * whether an XPath matches a node, and XMLDOM_ClusterItem_eGet finds the first item of a repeated
 * group whose identifier matches a value, ignoring case. XMLDOM_ClusterItem_bAddByNav appends a
 * new item and its identifier under a given node, and every method turns its own exceptions into a
 * status value or false instead of throwing.
 */
using System;
using System.Text;
using System.Xml.XPath;
using DalriNia.Utils.DebugViewer;

namespace DalriNia
{
    public partial class FileConfig
    {
        //--------------
        // METODOS XML y DOM GENERICOS
        //--------------
        /// <summary>
        /// Creacion del cimientos de la estructura XML
        /// </summary>
        /// <param name="navigator"> Objeto Xml </param>
        /// <returns> Resultado de la creacion </returns>
        public static FileConfig.XMLFileStatus XMLDOM_eCreateSkeleton(XPathNavigator navigator)
        {
            // The outer try catches anything the inner blocks do not, such as a failure in a
            // logging call, and turns it into Err_General, so callers never see an exception from
            // this method.
            try
            {
                string strMsg;
                XMLFileStatus eRes;
                XPathNavigator nodeWrapper;

                // Log
                strMsg = "Start.";
                // Each method logs a Start line at InfoEx on entry and an End line with the result
                // on exit, so a trace shows the nested wrapper calls bracketed inside the skeleton
                // build.
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eCreateSkeleton", strMsg);
                // Initialize
                eRes = XMLFileStatus.OK;
                nodeWrapper = null;
                // eRes starts at OK and each later stage runs only while it is still OK, so the
                // first stage that fails decides the status that is returned.
                if (navigator == null)
                {
                    eRes = XMLFileStatus.Err_InputParamsMismatch;
                }
                if (eRes != XMLFileStatus.OK)
                {
                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eCreateSkeleton", strMsg);
                }
                // Check Root-Node
                if (eRes == XMLFileStatus.OK)
                {
                    // The root element is never created here; a document without /CI3GS stops the
                    // build with Err_File_NoRootWrapper and is left untouched.
                    if (!XMLDOM_bGetWrapper(navigator, "/CI3GS"))
                    {
                        eRes = XMLFileStatus.Err_File_NoRootWrapper;
                        strMsg = "No Root-Node...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg",
                            "XMLDOM_eCreateSkeleton", strMsg);
                    }
                }
                // Clear Root-Node's childs (if any)
                if (eRes == XMLFileStatus.OK)
                {
                    try
                    {
                        XPathNavigator nodeLastChild = null;

                        // This is not null here, because the existence check above succeeded on
                        // the same path.
                        nodeWrapper = navigator.SelectSingleNode("/CI3GS");
                        // Check existance of at least 1 Node-Child
                        if (nodeWrapper.MoveToFirstChild())  // Note that nodeWrapper points to the 1st Node-Child
                        {
                            // node() matches every kind of child node (elements, text, comments)
                            // and last() picks the final one. DeleteRange then removes the sibling
                            // run from the first child through that last one, which leaves the
                            // root with no children. With a single child, first and last are the
                            // same node and only that node is removed. With no children, nothing
                            // is deleted and the build continues.
                            nodeLastChild = navigator.SelectSingleNode("/CI3GS/node()[last()]");
                            if (nodeLastChild != null)
                            {
                                // Deleting needs a navigator over an editable store; if the delete
                                // throws, the catch below reports Err_XPath_Failure and no
                                // skeleton elements are added.
                                nodeWrapper.DeleteRange(nodeLastChild);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        eRes = XMLFileStatus.Err_XPath_Failure;
                        strMsg = "XMLDOM clearing Failure..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg",
                            "XMLDOM_eCreateSkeleton", strMsg);
                    }
                }
                if (eRes == XMLFileStatus.OK)
                {
                    // The single & is used instead of &&, so every call runs even after one
                    // returns false and as many elements as possible are created; the whole test
                    // is false if any call failed. Calls run left to right, so each parent such as
                    // /CI3GS/HW exists before the calls that name it as strPosFather. Because the
                    // children were just cleared, each call with bForce true creates its element.
                    // Images appears under two different parents, so it yields two separate nodes.
                    if (!(XMLDOM_bSetWrapper(navigator, "/CI3GS", "HW", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW", "Feeder", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW", "Archive", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW/Archive", "Images", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW/Archive", "SubDirs", true)
                    // Configuracion Multiple del Archivado
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW", "ArchivesEx", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW/ArchivesEx", "ArchiveEx", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW", "Printer", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW", "Micr", true)
                    &  XMLDOM_bSetWrapper(navigator, "/CI3GS/HW", "DoubleFeed", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW", "Scan", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW/Scan", "Adjust", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW/Scan/Adjust", "Fimg", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW/Scan/Adjust", "Rimg", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW/Scan", "Images", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/HW/Scan", "Path", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS", "SW", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "Device", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "Data", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "Log", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "GUI", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW/GUI", "DateField", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW/GUI", "OptFields", true)

                    // Calidad de Imagen
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "IQA", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW/IQA", "Type", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW/IQA", "ParamsSets_Panini", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "Certificates", true)

                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "IO_Files", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "UserApp", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW/UserApp", "UserAppWnds", true)

                    // Keyboard
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "Keyboard", true)
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW/Keyboard", "Programs", true)

                    // DBaccess
                    & XMLDOM_bSetWrapper(navigator, "/CI3GS/SW", "DB_CheckInput", true)))
                    {
                        // Err_File_SaveError here means at least one skeleton element could not be
                        // found or created; the elements that did succeed stay in the document.
                        eRes = XMLFileStatus.Err_File_SaveError;
                        strMsg = "Skeleton-Node Creation Failure...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eCreateSkeleton", strMsg);
                    }
                }

                // Log
                strMsg = "End (Res=" + eRes.ToString() + ").";
                // The closing log line is written at Info on success and at Warning on any other
                // status, so failures stand out in the trace.
                DebugView.Write((eRes == XMLFileStatus.OK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, 
                    DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eCreateSkeleton", strMsg);
                return eRes;
            }
            catch (Exception ex)
            {
                // Reached only for exceptions outside the inner try blocks, such as one from the
                // root check; the caller sees only Err_General, and the message goes to the log.
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg",
                    "XMLDOM_eCreateSkeleton", strMsg);

                return FileConfig.XMLFileStatus.Err_General;
            }
        }

        /// <summary>
        /// Creacion de un nuevo Nodo XML (Hijo) de un padre determinado
        /// </summary>
        /// <param name="navigator"> Objeto Xml </param>
        /// <param name="strPosFather"> Posicion del Nodo Padre en el DOM </param>
        /// <param name="strChild"> Nombre del Nodo Hijo a crear en el DOM </param>
        /// <param name="bForce"> Forzar la creacion del Nodo Hijo si no existe </param>
        /// <returns></returns>
        public static Boolean XMLDOM_bSetWrapper(XPathNavigator navigator, string strPosFather, string strChild, Boolean bForce)
        {
            try
            {
                string strMsg;
                Boolean bRes;
                XPathNavigator nodeFather, nodeChild;

                // Log
                strMsg = "Start(strFthr=\"" + strPosFather + "\" , strChld=\"" + strChild + "\" , bFrc=" + bForce.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSetWrapper", strMsg);
                // Initialize
                bRes = true;
                nodeFather = null;
                nodeChild = null;
                // The null checks only clear bRes, so every argument is tested but only a single
                // combined warning is logged.
                if (navigator == null)
                {
                    bRes = false;
                }
                if (strPosFather == null)
                {
                    bRes = false;
                }
                if (strChild == null)
                {
                    bRes = false;
                }
                if (bRes)
                {
                    // Both names are trimmed before use and an empty child name is rejected. An
                    // empty father path is not checked here; it is left to the XPath evaluation
                    // below, where any exception is caught and turned into false.
                    strPosFather = strPosFather.Trim();
                    strChild = strChild.Trim();
                    if (strChild.Length <= 0)
                    {
                        bRes = false;
                    }
                }
                // Log
                if (!bRes)
                {
                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSetWrapper", strMsg);
                }
                // Locate Father in DOM
                if (bRes)
                {
                    try
                    {
                        // strPosFather is an XPath evaluated from the navigator's current
                        // position, so an absolute path such as "/CI3GS/HW" works from anywhere;
                        // SelectSingleNode returns the first match in document order.
                        nodeFather = navigator.SelectSingleNode(strPosFather);
                        if (nodeFather == null)
                        {
                            bRes = false;
                            strMsg = "Father-Node [" + strPosFather + "]: Not found...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSetWrapper", strMsg);
                        }
                    }
                    catch (Exception ex)
                    {
                        bRes = false;
                        strMsg = "Father-Node [" + strPosFather + "]: Failure..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSetWrapper", strMsg);
                    }
                }
                // Locate Child in DOM
                if (bRes)
                {
                    try
                    {
                        // strChild is evaluated as an XPath relative to the father, so a plain
                        // name matches the father's first child element of that name. An existing
                        // child is kept as it is, which makes repeated calls with the same names
                        // leave the document unchanged.
                        nodeChild = nodeFather.SelectSingleNode(strChild);
                        if (nodeChild == null)
                        {
                            if (bForce)
                            {
                                // Create Node
                                strMsg = "Creating Child-Node...";
                                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSetWrapper", strMsg);

                                // Appends an empty element with no prefix, namespace or value as
                                // the last child of the father. The reselection on the next line
                                // finds it, because no child of that name matched before the
                                // append.
                                nodeFather.AppendChildElement("", strChild, "", "");
                                nodeChild = nodeFather.SelectSingleNode(strChild);
                            }
                            // Reached both when bForce is false and the child is missing, and when
                            // the reselection after creating it still found nothing; either way
                            // the call returns false.
                            if (nodeChild == null)
                            {
                                bRes = false;
                                strMsg = "Child-Node [" + strChild + "]: Not found, nor created...";
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSetWrapper", strMsg);
                            }
                        }
                        else
                        {
                            // Exists
                            strMsg = "Child-Node found.";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSetWrapper", strMsg);
                        }

                    }
                    catch (Exception ex)
                    {
                        bRes = false;
                        strMsg = "Child-Node [" + strPosFather + "]: Failure..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSetWrapper", strMsg);
                    }
                }

                // Log
                strMsg = "End (bOK=" + bRes.ToString() + ").";
                DebugView.Write((bRes) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bSetWrapper", strMsg);
                // true means the named child element exists under the father after the call,
                // whether it was found or newly created.
                return bRes;
            }
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg",
                    "XMLDOM_bSetWrapper", strMsg);
                // Any exception outside the inner try blocks is logged as an error and reported
                // only as false, the same value as a missing node.
                return false;
            }
        }
        /// <summary>
        /// Saber si existe un Nodo XML en un determinado Nodo Padre
        /// </summary>
        /// <param name="navigator"> Objeto Xml </param>
        /// <param name="strPos"> Nombre del Nodo Hijo en el DOM </param>
        /// <returns></returns>
        public static Boolean XMLDOM_bGetWrapper(XPathNavigator navigator, string strPos)
        {
            try
            {
                string strMsg;
                Boolean bRes;

                // Log
                strMsg = "Start(strPos=\"" + strPos + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetWrapper", strMsg);
                // Initialize
                bRes = true;
                // A null navigator, or a null or blank path, yields false without evaluating any
                // XPath.
                if (navigator == null)
                {
                    bRes = false;
                }
                if (strPos == null)
                {
                    bRes = false;
                }
                if (bRes)
                {
                    strPos = strPos.Trim();
                    if (strPos.Length <= 0)
                    {
                        bRes = false;
                    }
                }
                // Log
                if (!bRes)
                {
                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetWrapper", strMsg);
                }
                // Single-Node Retrieve
                if (bRes)
                {
                    try
                    {
                        // The path may be absolute or relative to the navigator's position. Only
                        // existence matters, so it makes no difference which of several matches is
                        // found. An invalid XPath throws and is caught below, so false covers both
                        // a missing node and a bad expression.
                        if (navigator.SelectSingleNode(strPos) == null)
                        {
                            bRes = false;
                            strMsg = "Wrapper-Node [" + strPos + "]: Not found...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetWrapper", strMsg);
                        }
                    }
                    catch (Exception ex)
                    {
                        bRes = false;
                        strMsg = "Wrapper-Node [" + strPos + "]: Failure..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetWrapper", strMsg);
                    }
                }

                // Log
                strMsg = (bRes) ? "End(NodeExist)." : "End(NodeMissing)...";
                DebugView.Write((bRes) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bGetWrapper", strMsg);

                return bRes;
            }
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg",
                    "XMLDOM_bGetWrapper", strMsg);
                return false;
            }
        }
        /// <summary>
        /// Localizar un Item de un Cluster del DOM por el valor de su identificador
        /// </summary>
        /// <param name="navigator"> Objeto Xml </param>
        /// <param name="strCluster"> Posicion del Cluster en el DOM </param>
        /// <param name="strItem"> Nombre de los Nodos Item del Cluster </param>
        /// <param name="strItemIDName"> Nombre del identificador del Item </param>
        /// <param name="strItemIDVal"> Valor buscado del identificador del Item </param>
        /// <param name="navigatorClusterItem"> Salida: Nodo Item encontrado </param>
        /// <returns></returns>
        public static XMLFileStatus XMLDOM_ClusterItem_eGet(XPathNavigator navigator, string strCluster, string strItem, string strItemIDName, string strItemIDVal, 
            ref XPathNavigator navigatorClusterItem)
        {
            try
            {
                string strMsg;
                XMLFileStatus eRes;
                Boolean bRes, bIDIsAnAttribute;
                StringBuilder sbXml_ItemID;
                string strXml_ItemID, strSearch;
                DebugView.MsgTypes eMsgType;

                // Log
                strMsg = "Start(Cluster=\"" + strCluster + "\" , Item=\"" + strItem + "\" , ItemIDName=\"" + strItemIDName + "\" , ItemIDVal=\"" + strItemIDVal + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eGet", strMsg);
                // Initialize
                eRes = XMLFileStatus.OK;
                // bIDIsAnAttribute is set only when an item's identifier matches, so it serves as
                // the found flag for the loop whatever kind of node holds the identifier.
                bIDIsAnAttribute = false;

                strXml_ItemID = "";
                // This one buffer is passed to XMLDOM_bGetVal for every item and read back after
                // each successful call.
                sbXml_ItemID = new StringBuilder(1024);

                bRes = true;
                if (navigator == null)
                {
                    bRes = false;
                }
                if (strCluster == null)
                {
                    bRes = false;
                }
                if (strItem == null)
                {
                    bRes = false;
                }
                if (strItemIDName == null)
                {
                    bRes = false;
                }
                if (strItemIDVal == null)
                {
                    bRes = false;
                }
                if (bRes)
                {
                    strCluster = strCluster.Trim();
                    if (strCluster.Length <= 0)
                    {
                        bRes = false;
                    }
                    strItem = strItem.Trim();
                    if (strItem.Length <= 0)
                    {
                        bRes = false;
                    }
                    strItemIDName = strItemIDName.Trim();
                    if (strItemIDName.Length <= 0)
                    {
                        bRes = false;
                    }
                    // The wanted value is trimmed and lowercased once here, and each stored
                    // identifier is trimmed and lowercased in the loop. The match therefore
                    // ignores case and surrounding spaces: a stored " Main " matches a requested
                    // "MAIN".
                    strItemIDVal = strItemIDVal.Trim().ToLower();
                    if (strItemIDVal.Length <= 0)
                    {
                        bRes = false;
                    }
                }
                if (!bRes)
                {
                    eRes = XMLFileStatus.Err_InputParamsMismatch;

                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eGet", strMsg);
                }

                // Cluster existance
                if (eRes == XMLFileStatus.OK)
                {
                    // This check is outside the inner try, so an invalid cluster XPath throws to
                    // the outer catch and returns Err_General rather than a cluster status.
                    if (navigator.SelectSingleNode(strCluster) == null)
                    {
                        eRes = XMLFileStatus.Err_Cluster_None;

                        strMsg = "Cluster not found...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eGet", strMsg);
                    }
                }

                // Retrieve Item list within the Cluster
                if (eRes == XMLFileStatus.OK)
                {
                    try
                    {
                        // Example: strCluster "/CI3GS/HW/ArchivesEx" and strItem "ArchiveEx" give
                        // "/CI3GS/HW/ArchivesEx/ArchiveEx", which selects every item of the group
                        // in document order.
                        strSearch = strCluster + "/" + strItem;
                        XPathNodeIterator nodeIterator = navigator.Select(strSearch);

                        while (nodeIterator.MoveNext())
                        {
                            // Origen
                            navigator = nodeIterator.Current;

                            // Retrieve and Check <ItemID> value
                            strSearch = "./" + strItemIDName;

                            // The identifier is read relative to the item as "./" + strItemIDName,
                            // so the name may be a child element name or an attribute written as
                            // "@name"; an item whose identifier cannot be read is skipped.
                            bRes = XMLDOM_bGetVal(navigator, strSearch, sbXml_ItemID);
                            if (bRes)
                            {
                                strXml_ItemID = sbXml_ItemID.ToString().ToLower().Trim();
                                // Item found
                                if (strXml_ItemID == strItemIDVal)
                                {
                                    // ItemID found
                                    bIDIsAnAttribute = true;

                                    strMsg = "ItemID match.";
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eGet", strMsg);

                                    // The first matching item in document order wins, and later
                                    // items with the same identifier are never examined.
                                    break;
                                }
                                // Item mismatch, keep looking...
                                else
                                {
                                    strMsg = "ItemID mismatch [" + strXml_ItemID + "]...";
                                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eGet", strMsg);
                                }
                            }

                            // Item mismatch, keep looking...
                            else
                            {
                                strMsg = "ItemID mismatch...";
                                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eGet", strMsg);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        eRes = XMLFileStatus.Err_Cluster_Failure;

                        strMsg = "Cluster locaion mismatch..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eGet", strMsg);
                    }
                    // Item existance
                    if (!bIDIsAnAttribute)
                    {
                        // A cluster that exists but holds no item with the wanted identifier,
                        // including a cluster with no items at all, ends with this status.
                        eRes = XMLFileStatus.Err_Cluster_NoItem;
                    }
                }
                // Backup "Item found"
                if (eRes == XMLFileStatus.OK)
                {
                    // The output is written only on OK, so on any other status
                    // navigatorClusterItem keeps whatever the caller passed in. If the loop ran
                    // out without a match, navigator holds the last item visited, but it is not
                    // returned because the status is not OK.
                    navigatorClusterItem = navigator;
                    strMsg = "End(OK).";
                    eMsgType = DebugView.MsgTypes.Info;
                }
                else
                {
                    strMsg = "End (Res=" + eRes.ToString() + ").";
                    eMsgType = DebugView.MsgTypes.Warning;
                }

                // Log
                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eGet", strMsg);
                return eRes;
            }
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eGet", strMsg);

                // Unexpected exceptions, including the one from an invalid cluster path above,
                // come here and return Err_General.
                return FileConfig.XMLFileStatus.Err_General;
            }
        }
        /// <summary>
        /// Creacion de un nuevo Nodo XML, y posterior asignacion de valores de identificacion "nombre" y "valor", si procede, en un Nodo XML determinado
        /// </summary>
        /// <param name="navigator"> Objeto Xml </param>
        /// <param name="strItem"> Nombre del Nodo Hijo a crear en el DOM </param>
        /// <param name="strIDName"> Nombre identificativo del Nodo Hijo a crear en el DOM (con prefijo "@" si es un atributo) </param>
        /// <param name="strIDVal"> Valor del identificador del Nodo Hijo a crear en el DOM </param>
        /// <param name="nodeItem"> Salida: Nodo Hijo en el DOM </param>
        /// <returns></returns>
        public static Boolean XMLDOM_ClusterItem_bAddByNav(XPathNavigator navigator, string strItem, string strIDName, string strIDVal, ref XPathNavigator nodeItem)
        {
            try
            {
                string strMsg;
                Boolean bRes, bIsAttribute;
                string strSearch;
                XPathNavigator nodeFather, nodeChild;

                strMsg = "Start (Item=\"" + strItem + "\" , ID-Name=\"" + strIDName + "\" , ID-Val=" + strIDVal + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg",
                    "XMLDOM_ClusterItem_bAddByNav", strMsg);

                bRes = true;
                bIsAttribute = false;
                nodeFather = null;
                nodeChild = null;
                if (navigator == null)
                {
                    bRes = false;
                }
                if (strItem == null)
                {
                    bRes = false;
                }
                if (strIDName == null)
                {
                    bRes = false;
                }

                if (strIDVal == null)
                {
                    bRes = false;
                }
                if (bRes)
                {
                    if (strIDVal == null)
                    {
                        strIDVal = "";
                    }

                    // navigator is used as the parent node itself rather than located through an
                    // XPath, so the caller must first position it on the cluster element, for
                    // example by selecting the cluster path.
                    nodeFather = navigator;
                    strItem = strItem.Trim();
                    if (strItem.Length <= 0)
                    {
                        bRes = false;
                    }

                    strIDName = strIDName.Trim();
                    if (strIDName.Length <= 0)
                    {
                        bRes = false;
                    }

                    // All three strings must be non-blank after trimming, so an item cannot be
                    // added with an empty identifier value.
                    strIDVal = strIDVal.Trim();
                    if (strIDVal.Length <= 0)
                    {
                        bRes = false;
                    }
                }
                // Log
                if (!bRes)
                {
                    strMsg = "Input Params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_bAddByNav", strMsg);
                }
                
                // Check
                if (bRes)
                {
                    // A leading "@" marks the identifier as an attribute and is stripped. "@Id"
                    // becomes attribute Id, "Id" stays a child element named Id, and "@" alone
                    // leaves an empty name, which fails.
                    bIsAttribute = (String.IsNullOrWhiteSpace(strIDName) || !strIDName.StartsWith("@"))? false : true;
                    if (bIsAttribute)
                    {
                        strIDName = strIDName.Substring(1);
                        if (String.IsNullOrWhiteSpace(strIDName))
                        {
                            bRes = false;
                        }
                    }
                    strMsg = "ID-Name (\"" + strIDName + "\") " + (bRes ? "is OK - " : "Failure...") + "Type is \"" + (bIsAttribute ? "Attribute" : "Node") + "\".";
                    DebugView.Write((bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "FileCfg",
                    "XMLDOM_ClusterItem_bAddByNav", strMsg);
                }

                // Create XML Nodes within the DOM
                if (bRes)
                {
                    // No check is made for an existing item with the same identifier. Adding twice
                    // creates two items, and XMLDOM_ClusterItem_eGet then returns the earlier one.
                    try
                    {
                        // Create the specified Item-Node 
                        nodeFather.AppendChildElement("", strItem, "", "");
                        // Retrieve the Created Item-Node and backup to OutPut parameter
                        strSearch = "./" + strItem + "[last()]";
                        // The new element is appended after any existing children, so "[last()]"
                        // over items of that name picks the one just added even when the cluster
                        // already holds items with the same name. Example: with two ArchiveEx
                        // items present, the append makes a third, and "./ArchiveEx[last()]"
                        // selects it.
                        nodeChild = nodeFather.SelectSingleNode(strSearch);

                        //create the Item's-IDItem-node and set its content accordingly
                        bRes = (bIsAttribute) ? XMLDOM_bSetTagByNav_Attr(nodeChild, strIDName, strIDVal, true) :
                            XMLDOM_bSetTagByNav(nodeChild, strIDName, strIDVal, true);
                        // The identifier is written by XMLDOM_bSetTagByNav_Attr or
                        // XMLDOM_bSetTagByNav with the force flag set. If that fails, the item
                        // element appended above stays in the document and nodeItem is left
                        // unchanged.
                        if (!bRes)
                        {
                            strMsg = "Error Creating Item's-IDItem-Node [" + strItem + "]: " + strIDName + "=" + strIDVal + "...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_bAddByNav", strMsg);
                        }
                    }
                    catch (Exception ex)
                    {
                        bRes = false;
                        strMsg = "Item-Node [" + strItem + "]: Failure..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_bAddByNav", strMsg);
                    }
                }

                // Success
                if (bRes)
                {
                    // nodeItem receives the new item only on success; on failure it keeps the
                    // value the caller passed in.
                    nodeItem = nodeChild;
                }

                strMsg = "End(" + bRes.ToString() + ").";
                DebugView.Write((bRes) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_bAddByNav",
                    strMsg);
                return bRes;
            }
            catch (Exception ex)
            {
                // Exceptions outside the inner try block, including any from logging, are reported
                // only as false.
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_bAddByNav", strMsg);

                return false;
            }
        }

    }
}
