/*
 * Helpers on the FileConfig partial class that read and edit an XML configuration through
 * XPathNavigator. The cluster methods first require trimmed, non-empty arguments. They then run a
 * series of stages gated by one XMLFileStatus value that stays OK until a step fails, and they log
 * each step through DebugView. An outer catch turns any exception into Err_General. The
 * keyboard-program reader fills a local KbdPrg and KbdPrg_map from a Program node's children, then
 * hands them to the caller only when the required ID was read. The program finder matches a
 * Program node by its normalised ID, and strSetModuleVersion records the assembly version under
 * lockGenAccess.
 */
using System;
using System.Reflection;
using System.Text;
using System.Xml.XPath;
using System.Security;
using System.Security.Policy;
using DalriNia.Utils.DebugViewer;

namespace DalriNia
{
public partial class FileConfig
{

	/// <summary>
	/// Adds an item under an existing cluster, unless XMLDOM_ClusterItem_eGet already finds one
	/// matching strItemIDName and strItemIDVal. The returned status tells the caller which case
	/// happened, and nodeItem receives a node only on a success-range result.
	/// </summary>
	public static XMLFileStatus XMLDOM_ClusterItem_eSet(XPathNavigator navigator, string strCluster, string strItem, string strItemIDName, string strItemIDVal, ref XPathNavigator nodeItem, bool bUpdateEn)
	{
		try
		{
			// eFuncRes gates every later block: each stage runs only while it is still OK, so the
			// first failure skips the rest and is the value returned.
			XMLFileStatus eFuncRes;
			bool bOK;
			string strDbg = "Start("
				+ "Cluster=\"" + strCluster + "\" , "
				+ "Item=\"" + strItem + "\" , "
				+ "ItemIDName=\"" + strItemIDName + "\" , "
				+ "ItemIDVal=\"" + strItemIDVal + "\", "
				+ "UpdateEn=" + bUpdateEn.ToString() + ").";
			DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eSet", strDbg);
			eFuncRes = XMLFileStatus.OK;
			DebugView.MsgTypes dbgMsgType;
			XPathNavigator navigator_nodeItem = null;

// Check input parameters.
			bOK = true;
			// All five arguments are required, and the null checks come first so the Trim calls
			// below never see null.
			if(navigator == null){ bOK = false; }
			if(strCluster == null){ bOK = false; }
			if(strItem == null){ bOK = false; }
			if(strItemIDName == null){ bOK = false; }
			if(strItemIDVal == null){ bOK = false; }
			if(bOK)
			{
				strCluster = strCluster.Trim();
				if(strCluster.Length <= 0){ bOK = false; }
				strItem = strItem.Trim();
				if(strItem.Length <= 0){ bOK = false; }
				strItemIDName = strItemIDName.Trim();
				if(strItemIDName.Length <= 0){ bOK = false; }
				// The ID value is lowercased as well as trimmed, so "Prg1 " reaches the lookup as
				// "prg1". The cluster, item and ID-name strings keep their case.
				strItemIDVal = strItemIDVal.Trim().ToLower();
				if(strItemIDVal.Length <= 0){ bOK = false; }
			}
			if(!bOK)
			{
				eFuncRes = XMLFileStatus.Err_InputParamsMismatch;
				strDbg = "Input Params mismatch...";
				DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eSet", strDbg);
			}

// Verifying if a Cluster exists.
			if((eFuncRes == XMLFileStatus.OK) && (navigator.SelectSingleNode(strCluster) == null))
			{
				// Reached when strCluster, evaluated as an XPath relative to the navigator's
				// position, selects nothing. This method never creates a missing cluster.
				eFuncRes = XMLFileStatus.Err_Cluster_None;
				strDbg = "Cluster not found...";
				DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eSet", strDbg);
			}

// Getting Cluster-Item node.
			if(eFuncRes == XMLFileStatus.OK)
			{
				// The lookup result is remapped. Found becomes Wrn_ or
				// Err_Cluster_ItemAlreadyExist depending on bUpdateEn, and Err_Cluster_NoItem
				// becomes OK so the add stage runs. Any other error passes through unchanged. With
				// bUpdateEn an existing item is not rewritten, because the warning status skips
				// the add stage.
				eFuncRes = XMLDOM_ClusterItem_eGet(navigator, strCluster, strItem, strItemIDName, strItemIDVal, ref navigator_nodeItem);
				if(eFuncRes == XMLFileStatus.OK){ eFuncRes = bUpdateEn ? XMLFileStatus.Wrn_Cluster_ItemAlreadyExist : XMLFileStatus.Err_Cluster_ItemAlreadyExist; }
				if(eFuncRes == XMLFileStatus.Err_Cluster_NoItem){ eFuncRes = XMLFileStatus.OK; }
				strDbg = "Get Cluster Item - " + eFuncRes.ToString();
				dbgMsgType = (eFuncRes == XMLFileStatus.OK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
				DebugView.Write(dbgMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eSet", strDbg);
			}

// Preparing Cluster node.
			if(eFuncRes == XMLFileStatus.OK)
			{
				// SelectSingleNode returns a new navigator, so rebinding the parameter moves only
				// this method's copy and the caller's navigator keeps its position. The add helper
				// then works beneath the cluster node.
				navigator = navigator.SelectSingleNode(strCluster);
				bOK = XMLDOM_ClusterItem_bAddByNav(navigator, strItem, strItemIDName, strItemIDVal, ref navigator_nodeItem);
				if(!bOK)
				{
					// Set when XMLDOM_ClusterItem_bAddByNav returns false; nodeItem is then left
					// as the caller passed it.
					eFuncRes = XMLFileStatus.Err_Cluster_ItemWr;
					strDbg = "Error writing cluster item \"" + strItem + "\".";
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eSet", strDbg);
				}
			}

// Finishing...
			strDbg = "End (Res=" + eFuncRes.ToString() + ").";
			// Results numbered below 200 count as success: OK, plus the "already exists" warning
			// set on the Get step with bUpdateEn. Only then is nodeItem written back to the caller. On
			// any error the caller's reference is left as it was.
			if((int)eFuncRes < 200)
			{
				nodeItem = navigator_nodeItem;
				dbgMsgType = DebugView.MsgTypes.Info;
			}
			else
			{
				dbgMsgType = DebugView.MsgTypes.Warning;
			}
			DebugView.Write(dbgMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eSet", strDbg);
			return eFuncRes;
		}
		catch(Exception Ex)
		{
			// Any exception thrown inside the method ends here, returning Err_General with
			// nodeItem untouched.
			string strDbg = "Fatal Error..." + Ex.Message;
			DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_ClusterItem_eSet", strDbg);
			return XMLFileStatus.Err_General;
		}
	}

	/// <summary>
	/// Empties a cluster by deleting the first node matched by strBase/strCluster and appending a
	/// fresh empty element named strCluster. The replacement keeps neither the old node's
	/// attributes nor its position, since it becomes the parent's last child. When several nodes
	/// match, only the first is cleared.
	/// </summary>
	public static XMLFileStatus XMLDOM_eClrCluster(XPathNavigator navigator, string strBase, string strCluster)
	{
		try
		{
			XMLFileStatus eFuncRes;
			bool bOK;
			string strDbg = "Start(Base=\"" + strBase + "\" , Cluster=\"" + strCluster + "\").";
			DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrCluster", strDbg);
			eFuncRes = XMLFileStatus.OK;
			DebugView.MsgTypes dbgMsgType;
			XPathNavigator navigator_nodeItem = null;
			string strXpath;

// Check input parameters.
			bOK = true;
			if(navigator == null){ bOK = false; }
			if(strBase == null){ bOK = false; }
			if(strCluster == null){ bOK = false; }
			if(bOK)
			{
				strBase = strBase.Trim();
				if(strBase.Length <= 0){ bOK = false; }
				strCluster = strCluster.Trim();
				if(strCluster.Length <= 0){ bOK = false; }
			}
			if(!bOK)
			{
				eFuncRes = XMLFileStatus.Err_InputParamsMismatch;
				strDbg = "Input Params mismatch...";
				DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrCluster", strDbg);
			}

// Searching for the cluster.
			if(eFuncRes == XMLFileStatus.OK)
			{
				// For example, strBase "Root" and strCluster "Items" give the XPath "Root/Items",
				// evaluated relative to the navigator.
				strXpath = strBase + "/" + strCluster;
				navigator_nodeItem = navigator.SelectSingleNode(strXpath);
				if(navigator_nodeItem == null)
				{
					eFuncRes = XMLFileStatus.Err_Cluster_None;
					strDbg = "Cluster not found...";
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrCluster", strDbg);
				}
			}

// Deleting the cluster.
			if(eFuncRes == XMLFileStatus.OK)
			{
				try
				{
					// After DeleteSelf the navigator is moved to the parent of the deleted node,
					// so the following AppendChildElement acts on that parent.
					navigator_nodeItem.DeleteSelf();
				}
				catch(Exception Ex)
				{
					// A failed DeleteSelf leaves the document as it was, and the non-OK status
					// skips the recreation stage.
					eFuncRes = XMLFileStatus.Err_Cluster_Failure;
					strDbg = "Cluster deletion mismatch..." + Ex.Message;
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eGetClusterItem", strDbg);
				}
			}

// Recreating the cluster.
			if(eFuncRes == XMLFileStatus.OK)
			{
				try
				{
					navigator_nodeItem.SelectSingleNode(strBase);
					// Empty prefix and namespace with a null value create an empty element, such
					// as <Items/> for strCluster "Items". If this throws, the old cluster is
					// already deleted and the result is Err_Cluster_Failure.
					navigator_nodeItem.AppendChildElement(string.Empty, strCluster, string.Empty, null);
				}
				catch(Exception Ex)
				{
					eFuncRes = XMLFileStatus.Err_Cluster_Failure;
					strDbg = "Cluster ReCreation mismatch..." + Ex.Message;
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eGetClusterItem", strDbg);
				}
			}

// Finishing.
			if(eFuncRes == XMLFileStatus.OK)
			{
				strDbg = "End(OK).";
				dbgMsgType = DebugView.MsgTypes.Info;
			}
			else
			{
				strDbg = "End (Res=" + eFuncRes.ToString() + ").";
				dbgMsgType = DebugView.MsgTypes.Warning;
			}
			DebugView.Write(dbgMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrCluster", strDbg);
			return eFuncRes;
		}
		catch(Exception Ex)
		{
			string strDbg = "Fatal Error..." + Ex.Message;
			DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrCluster", strDbg);
			return XMLFileStatus.Err_General;
		}

	}


	/// <summary>
	/// Deletes every node matched by strCluster/strItem. For example, "Programs" and "Program"
	/// remove each Program child of each Programs child of the navigator's node. Children with
	/// other names stay in place.
	/// </summary>
	public static XMLFileStatus XMLDOM_eClrClusterItems(XPathNavigator navigator, string strCluster, string strItem)
	{
		try
		{
			XMLFileStatus eFuncRes;
			bool bOK;
			string strDbg = "Start(Cluster=\"" + strCluster + "\" , Item=\"" + strItem + "\").";
			DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrClusterItems", strDbg);
			eFuncRes = XMLFileStatus.OK;
			DebugView.MsgTypes dbgMsgType;
			string strXpath;

// Check input parameters.
			bOK = true;
			if(navigator == null){ bOK = false; }
			if(strCluster == null){ bOK = false; }
			if(strItem == null){ bOK = false; }
			if(bOK)
			{
				strCluster = strCluster.Trim();
				if(strCluster.Length <= 0){ bOK = false; }
				strItem = strItem.Trim();
				if(strItem.Length <= 0){ bOK = false; }
			}
			if(!bOK)
			{
				eFuncRes = XMLFileStatus.Err_InputParamsMismatch;
				strDbg = "Input Params mismatch...";
				DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrClusterItems", strDbg);
			}

// Searching for the cluster.
			if(eFuncRes == XMLFileStatus.OK)
			{
				strXpath = strCluster + "/" + strItem;
				// With no matching item the result is Err_Cluster_None, so a cluster that exists
				// but is already empty reports an error, not OK.
				if(navigator.SelectSingleNode(strXpath) == null)
				{
					eFuncRes = XMLFileStatus.Err_Cluster_None;
					strDbg = "Cluster not found...";
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrClusterItems", strDbg);
				}
			}

// Deleting all cluster items.
			if(eFuncRes == XMLFileStatus.OK)
			{
				try
				{
					strXpath = strCluster + "/" + strItem;
					// Nodes are deleted one by one, each found again by a fresh selection. Any
					// exception from the document is caught below and reported as
					// Err_Cluster_Failure, and some items may already be gone at that point.
					XPathNavigator navigator_nodeItem;
					while((navigator_nodeItem = navigator.SelectSingleNode(strXpath)) != null)
					{
						navigator_nodeItem.DeleteSelf();
					}
				}
				catch(Exception Ex)
				{
					eFuncRes = XMLFileStatus.Err_Cluster_Failure;
					strDbg = "Cluster locaion mismatch..." + Ex.Message;
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrClusterItems", strDbg);
				}
			}


// Finishing.
			if(eFuncRes == XMLFileStatus.OK)
			{
				strDbg = "End(OK).";
				dbgMsgType = DebugView.MsgTypes.Info;
			}
			else
			{
				strDbg = "End (Res=" + eFuncRes.ToString() + ").";
				dbgMsgType = DebugView.MsgTypes.Warning;
			}
			DebugView.Write(dbgMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrClusterItems", strDbg);
			return eFuncRes;
		}
		catch(Exception Ex)
		{
			string strDbg = "Fatal Error..." + Ex.Message;
			DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eClrClusterItems", strDbg);
			return XMLFileStatus.Err_General;
		}

	}

	//////////////////////////////////
	/// KBD Related tasks
	/////////////////////////////////

	private static bool XMLDOM_bGetKbdPrg(XPathNavigator navigator, ref KbdPrg sKbdPrg, ref KbdPrg_map sKbdPrg_map, ref bool bLoadOK)
	{
		// Reads one Program node's fields relative to the navigator. The ID is mandatory; every
		// other field is optional for the return value and only affects bLoadOK and the per-field
		// map flags.
		try
		{
			bool bOK, bFnd;
			int iTemp;
			string strTemp;
			string strDbg;
			StringBuilder strVal = new StringBuilder(1024);
			KbdPrg 	local_sKbdPrg = new KbdPrg(0);
			KbdPrg_map 	local_sKbdPrg_map = new KbdPrg_map(0);

			strDbg = "Start.";
			DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);

			bOK = true;
			bFnd = false;
			// bLoadOK is cleared before any check, so a failed call always reports false there
			// while sKbdPrg and sKbdPrg_map keep the caller's values.
			bLoadOK = false;
			bool local_bLoadOK = true; // Defines if loaded locally everything in defined order

			iTemp = 0;
			strTemp = "";
			strVal = new StringBuilder(1024);

			local_sKbdPrg = new KbdPrg(0);
			local_sKbdPrg_map = new KbdPrg_map(0);

			if(navigator == null){ bOK = false; }
			if(!bOK)
			{
				strDbg = "Input Params mismatch...";
				DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);
			}

//// KbdPrg - ID
			if(bOK)
			{
				// bOK follows bFnd only for the ID, so a missing or blank ID stops all remaining
				// reads and nothing is published. A missing later field clears just local_bLoadOK
				// and reading continues.
				bFnd = XMLDOM_bGetVal(navigator, "./ID", strVal);
				if(bFnd)
				{
					// Trimmed and lowercased, so " Prg1 " becomes "prg1", the same normalisation
					// XML_bSetKbdPrg applies when matching IDs.
					strTemp = strVal.ToString().Trim().ToLower();
					if((strTemp != null ) && (strTemp.Length > 0))
					{
						local_sKbdPrg.strID = strTemp;
						local_sKbdPrg_map.bLoaded_ID = true; // Mark as loaded
					}
					else
					{
						bFnd = false;
						strDbg = "Node [SW/Keyboard/Programs/Program]: Unknown Kbd-ProgramID...\"" + strTemp + "\"";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);
					}
				}
				if(!bFnd){ local_bLoadOK = false; }
				bOK = bFnd;
			}

//// KbdPrg.Window
			if(bOK)
			{
				bFnd = XMLDOM_bGetVal(navigator, "./Window", strVal);
				if(bFnd)
				{
					// Window is lowercased but not trimmed here: "On" maps to On while " on" is
					// rejected. Both the numeric and the named spelling are accepted, so "2" and
					// "on_reject" give the same value.
					strTemp = strVal.ToString().ToLower();
					if(strTemp == "0" || strTemp == "off"){ local_sKbdPrg.eWndType = KbdPrgWinAppearTypes.Off; }
					else if(strTemp == "1" || strTemp == "on"){ local_sKbdPrg.eWndType = KbdPrgWinAppearTypes.On; }
					else if(strTemp == "2" || strTemp == "on_reject"){ local_sKbdPrg.eWndType = KbdPrgWinAppearTypes.On_Reject;  }
					else
					{
						bFnd = false;
						strDbg = "Node [SW/Keyboard/Programs/Program/Window]: Unknown value...\"" + strTemp + "\"";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);
					}
					// An unrecognised value leaves eWndType as constructed and bLoaded_WndType
					// false; the caller can tell a real value from a default only through the map.
					if(bFnd){ local_sKbdPrg_map.bLoaded_WndType = true; }  // Mark as loaded
				}
				if(!bFnd){ local_bLoadOK = false; }
			}

//// KbdPrg.Print
			if(bOK)
			{
				bFnd = XMLDOM_bGetVal(navigator, "./Print", strVal);
				if(bFnd)
				{
					strTemp = strVal.ToString().ToLower();
					// Four values are accepted, 0 to 3 or their names. For example "3" and
					// "ON_CLIPBOARD" both become On_Clipboard, and anything else clears
					// local_bLoadOK.
					if(strTemp == "0" || strTemp == "off"){ local_sKbdPrg.ePrintType = KbdPrgPrintTypes.Off; }
					else if(strTemp == "1" || strTemp == "on_string"){ local_sKbdPrg.ePrintType = KbdPrgPrintTypes.On_String; }
					else if(strTemp == "2" || strTemp == "on_file"){ local_sKbdPrg.ePrintType = KbdPrgPrintTypes.On_File; }
					else if(strTemp == "3" || strTemp == "on_clipboard"){ local_sKbdPrg.ePrintType = KbdPrgPrintTypes.On_Clipboard; }
					else
					{
						bFnd = false;
						strDbg = "Node [SW/Keyboard/Programs/Program/Print]: Unknown value...\"" + strTemp + "\"";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);
					}
					if(bFnd){ local_sKbdPrg_map.bLoaded_PrintType = true; } // Mark as loaded
				}
				if(!bFnd){ local_bLoadOK = false; }
			}


//// KbdPrg.PrintLine
			if(bOK)
			{
				bFnd = XMLDOM_bGetVal(navigator, "./PrintLine", strVal);
				if(bFnd)
				{
					// PrintLine is taken with its case and spacing kept, and an empty text still
					// counts as loaded, unlike KbdTemplate below.
					strTemp = strVal.ToString();
					if(strTemp != null){
						local_sKbdPrg.strPrintLine = strTemp;
						local_sKbdPrg_map.bLoaded_PrintLine = true; // Mark as loaded
					}
					else
					{
						bFnd = false;
						strDbg = "Node [SW/Keyboard/Programs/Program/PrintLine]: Unknown value...\"" + strTemp + "\"";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);
					}
				}
				if(!bFnd){ local_bLoadOK = false; }
			}


//// KbdPrg.DocEndPos
			if(bOK)
			{
				bFnd = XMLDOM_bGetVal(navigator, "./DocEndPos", strVal);
				if(bFnd)
				{
					strTemp = strVal.ToString().ToLower();
					// DocEndPos has no 0 or off value: only 1/feeder and 2/output are accepted, so
					// "0" is rejected and clears local_bLoadOK.
					if(strTemp == "1" || strTemp == "feeder"){ local_sKbdPrg.eDocEndPos = DocEndPosTypes.Feeder; }
					else if(strTemp == "2" || strTemp == "output"){ local_sKbdPrg.eDocEndPos = DocEndPosTypes.Output; }
					else
					{
						bFnd = false;
						strDbg = "Node [SW/Keyboards/Program/Program/DocEndPos]: Unknown value...\"" + strTemp + "\"";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);
					}
					if(bFnd) { local_sKbdPrg_map.bLoaded_DocEndPos = true; } // Mark as loaded
				}
				if(!bFnd){ local_bLoadOK = false; }
			}

//// KbdPrg.ImgF
			if(bOK)
			{
				bool bTemp = false;
				// ImgFront and ImgRear are parsed by XMLDOM_bGetVal_bool. When that fails, the
				// flag stays as constructed and its map entry stays false.
				bFnd = XMLDOM_bGetVal_bool(navigator, "./ImgFront", ref bTemp);
				if(bFnd)
				{
					local_sKbdPrg.bImgF = bTemp;
					local_sKbdPrg_map.bLoaded_ImgF = true; // Mark as loaded
				}
				if(!bFnd){ local_bLoadOK = false; }
			}


//// KbdPrg.ImgR
			if(bOK)
			{
				bool bTemp = false;
				bFnd = XMLDOM_bGetVal_bool(navigator, "./ImgRear", ref bTemp);
				if(bFnd)
				{
					local_sKbdPrg.bImgR = bTemp;
					local_sKbdPrg_map.bLoaded_ImgR = true; // Mark as loaded
				}
				if(!bFnd){ local_bLoadOK = false; }
			}


//// KbdPrg.DocCheck
			if(bOK)
			{
				bFnd = XMLDOM_bGetVal(navigator, "./DocCheck", strVal);
				if(bFnd)
				{
					strTemp = strVal.ToString().ToLower();
					if(strTemp == "0" || strTemp == "off"){ local_sKbdPrg.eDocCheck = DocCheckEnTypes.OFF; }
					else if(strTemp == "1" || strTemp == "on_boi"){ local_sKbdPrg.eDocCheck = DocCheckEnTypes.ON_BOI; }
					else
					{
						bFnd = false;
						strDbg = "Node [SW/Keyboard/Programs/Program/DocCheck]: Unknown value...\"" + strTemp + "\"";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);
					}
					if(bFnd){ local_sKbdPrg_map.bLoaded_DocCheck = true; } // Mark as loaded
				}
				if(!bFnd){ local_bLoadOK = false; }
			}


//// KbdPrg.KbdSpeed
			if(bOK)	// Optionnal
			{
				// KbdSpeed is the only field whose absence leaves local_bLoadOK untouched;
				// bLoaded_KbdSpeed alone tells whether iKbdSpeed was read.
				bool bFnd_local = XMLDOM_bGetVal_int(navigator, "./KbdSpeed", ref iTemp);	// It's optional
				if(bFnd_local)
				{
					local_sKbdPrg.iKbdSpeed = iTemp;
					local_sKbdPrg_map.bLoaded_KbdSpeed = true; // Mark as loaded
				}
			}
			
			//// KbdPrg.KbdTemplate
			if( bOK )
			{
				bFnd = XMLDOM_bGetVal( navigator, "./KbdTemplate", strVal );
				if( bFnd )
				{
					strTemp = strVal.ToString();
					// The template must be non-empty, so an empty KbdTemplate node clears
					// local_bLoadOK, while the same for PrintLine does not.
					if( strTemp != null && strTemp.Length > 0 ) {
						local_sKbdPrg.strKbdTemplate = strTemp;
						local_sKbdPrg_map.bLoaded_KbdTemplate = true; // Mark as loaded
					}
					else
					{
						bFnd = false;
						strDbg = "Node [SW/Keyboard/Programs/Program/KbdEncode]: Unknown value...\"" + strTemp + "\"";
						DebugView.Write( DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg );
					}
				}
				if(!bFnd){ local_bLoadOK = false; }
			}
			
			// Output validated local vars if all was ok...
			if(bOK)
			{
				// Reached whenever the ID was read, even if later fields failed. The map flags and
				// bLoadOK then tell the caller which fields hold values from the file.
				sKbdPrg = local_sKbdPrg;
				sKbdPrg_map = local_sKbdPrg_map;
				bLoadOK = local_bLoadOK;
			}

			DebugView.MsgTypes dbgMsgType = bOK ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning;
			strDbg = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
			DebugView.Write(dbgMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);
			return bOK;
		}
		catch(Exception Ex)
		{
			// On an exception the method returns false without assigning sKbdPrg or sKbdPrg_map,
			// though bLoadOK may already have been cleared.
			string strDbg = "Fatal Error..." + Ex.Message;
			DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XML_bGetKbdPrg", strDbg);
			return false;
		}
	}

//----------------------------------------------------------------

	private static bool XML_bSetKbdPrg(XPathNavigator navigator, KbdPrg sKbdPrg, bool bForce)
	{
		// Looks for the Program node under the absolute path /CI3GS/SW/Keyboard/Programs/Program
		// whose ID equals sKbdPrg.strID, with both sides trimmed and lowercased. When no node
		// matches, bForce decides the result: true keeps bOK, false makes the method return false.
		try
		{
			bool bOK, bFnd;
			string strDbg;
			string strTemp;
			StringBuilder strVal = new StringBuilder(1024);
			XPathNodeIterator navIterator;

			navIterator = navigator.Select("/CI3GS/SW/Keyboard/Programs/Program");

			bOK = true;
			bFnd = false;
			strDbg = "";
			strTemp = "";
			strVal = new StringBuilder(1024);
			if(sKbdPrg.strID != null){ sKbdPrg.strID = sKbdPrg.strID.Trim().ToLower(); }

			if(navigator == null){ bOK = false; strDbg="Nav is Null..."; }
			// The ID is normalised before this test, so an all-blank ID counts as empty.
			if((sKbdPrg.strID == null) || (sKbdPrg.strID.Length <= 0)){ bOK = false; strDbg = "Empty KbdPrg-ID string...";}
			if(!bOK)
			{
				strDbg = "Input Params mismatch..." + strDbg;
				DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bSetKbdPrg", strDbg);
			}

//// Search for a program in the current-Nav, and getting it if found.
			if(bOK)
			{
				try
				{
					bFnd = false;
					while(navIterator.MoveNext())
					{
						// navigator is rebound to each candidate so "./ID" is read relative to
						// that Program node; the loop breaks on the first match, leaving navigator
						// on it.
						navigator = navIterator.Current;
						if(XMLDOM_bGetVal(navigator, "./ID", strVal))
						{
							strTemp = strVal.ToString().Trim().ToLower();
							if((strTemp != null) && (strTemp.Length > 0))
							{
								if(sKbdPrg.strID == strTemp)
								{
									bFnd = true;
									break;
								}
							}
							else
							{
								// A Program with a blank ID is logged and skipped, and the search
								// moves on to the next node.
								strDbg = "Node [SW/Keyboard/Programs/Program]: PrgID val mismatch...\"" + strTemp + "\"";
								DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bSetKbdPrg", strDbg);
							}
						}
						else
						{
							strDbg = "Node [SW/Keyboard/Programs/Program]: PrgID GetVal failure...";
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bSetKbdPrg", strDbg);
						}
					}
					DebugView.MsgTypes eDbgType = DebugView.MsgTypes.InfoEx;
					if(bFnd){ strDbg = "Node [PrgID \"" + strTemp + "\"] was found. overwritting..."; }
					else
					{
						// With bForce a missing program still leaves bOK true; only the log text
						// differs.
						if(bForce){ strDbg = "Node [PrgID \"" + strTemp + "\"] was not found. Adding..."; }
						else
						{
							bOK = false;
							eDbgType = DebugView.MsgTypes.Warning;
							strDbg = "Node [PrgID \"" + sKbdPrg.strID + "\"] was not found...";
						}
					}
					DebugView.Write(eDbgType, DebugView.MsgSubTypes.None, "FileCfg", "XML_bSetKbdPrg", strDbg);
				}
				catch(Exception Ex)
				{
					// An exception during the search makes the result false without reaching the
					// outer handler.
					bOK = false;
					strDbg = "Program-Search Mismatch..." + Ex.Message;
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XML_bSetKbdPrg", strDbg);
				}
			}

			DebugView.MsgTypes dbgMsgType = bOK ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning;
			strDbg = "Result (" + bOK.ToString() + ").";
			DebugView.Write(dbgMsgType, DebugView.MsgSubTypes.None, "FileCfg", "XML_bSetKbdPrg", strDbg);
			return bOK;
		}
		catch(Exception Ex)
		{
			string strDbg = "Fatal Error..." + Ex.Message;
			DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XML_bSetKbdPrg", strDbg);
			return false;
		}
	}


/////////////////////////////////////////
//// CI3GS-FileCfg API-Funcs
////////////////////////////////////////

//-----------------------------------------------------------------
	public static object objGetVal (int iType)
	{
		try
		{
			return 0;
		}
		catch(Exception Ex)
		{
			string strDbg = "Fatal Error..." + Ex.Message;
			DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "objGetVal", strDbg);
			return null;
		}
	}

//-----------------------------------------------------------------
	public static bool bSetVal(int iType, object objVal)
	{
		try
		{
			return true;
		}
		catch(Exception Ex)
		{
			string strDbg = "Fatal Error..." + Ex.Message;
			DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "bSetVal", strDbg);
			return false;
		}
	}

//-----------------------------------------------------------------
	public static string strSetModuleVersion()
	{
		try
		{
			string strVers = "V???";
			try
			{
				// Version.ToString gives the dotted form of the defined parts, so the result
				// depends on how many parts the assembly version sets.
				strVers = "V" + Assembly.GetExecutingAssembly().GetName().Version;
			}
			catch{}
			lock(lockGenAccess){ m_strDLLVersion = strVers; }
			return strVers;
		}
		catch(Exception Ex)
		{
			string strDbg = "Fatal Error..." + Ex.Message;
			DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "FileCfg", "strSetModuleVersion", strDbg);
			return "V???";
		}
	}


}
}
