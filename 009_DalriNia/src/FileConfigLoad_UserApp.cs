/*
 * Reads configuration sections from an XML document through XPathNavigator into FileConfig value
 * structs, each paired with a _map struct whose bLoaded_ flags record which fields came from the
 * file. Each loader builds into local copies and hands them to the caller's ref outputs at the
 * end, so a load that fails while reading leaves the caller's previous values in place. Two
 * results come back: the return value says whether the section could be read at all, and bLoadOK
 * says whether every expected value was found rather than left at its default. List loaders walk
 * an absolute XPath with an iterator, call a per-node getter and collect parallel value and map
 * lists whose indexes line up. Each method logs its steps through DebugView, catches its own
 * exceptions and then returns false.
 */
using System;
using System.Text;
using System.Xml.XPath;
using System.Collections;

namespace DalriNia {
	public partial class FileConfig {
		/// <summary>
		/// Loads the UserApp section, which here holds only the window list. A true return needs
		/// the window loader to succeed and to report bLoadOK true, because a list that fell back
		/// to defaults is turned into a failure below. The caller's structs are written only on a
		/// true return. bLoadOK is whatever the window loader reported, or false when navigator is
		/// null.
		/// </summary>
		private static bool XMLDOM_bLoad_UserApp(XPathNavigator navigator, ref FileConfig.UserApp sUserAppVal, ref FileConfig.UserApp_map sUserAppMap, ref bool bLoadOK) {
			try {
				StringBuilder sbBuild = new StringBuilder(1024);
				bool bOK = true;
				string strMsg = "Start.";

				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_UserApp", strMsg);

				bOK = true;
				bLoadOK = false;

				// Fresh structs receive the list, so a failure below never leaves the caller's
				// UserApp half filled.
				FileConfig.UserApp sUserAppVal_copy = new FileConfig.UserApp(0);
				FileConfig.UserApp_map sUserAppMap_copy = new FileConfig.UserApp_map(0);

				if (navigator == null) { bOK = false; }

				if (!bOK) { strMsg = "Input vars mismatch..."; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_UserApp", strMsg); }

				if (bOK) {
					ArrayList Arr = new ArrayList();
					ArrayList ArrMap = new ArrayList();
					// The window loader fills Arr and ArrMap and sets bLoadOK. It returns false on
					// a null navigator or on an exception while selecting or copying.
					if (XMLDOM_bLoad_UserApp_UserAppWnds(navigator, ref Arr, ref ArrMap, ref bLoadOK)) {
						try {
							// Both lists are filled together, so index i in the value list and in
							// the map list still describes the same window.
							sUserAppVal_copy.UserAppWnds.AddRange(Arr);
							sUserAppMap_copy.UserAppWnds.AddRange(ArrMap);

							Utils.DebugViewer.DebugView.MsgTypes msgType = Utils.DebugViewer.DebugView.MsgTypes.Info;
							strMsg = "\"UserApp-UserAppWnds\" packet loaded [" + sUserAppVal_copy.UserAppWnds.Count.ToString() + "].";

							// Example: three UserAppWnd nodes where the second has a blank
							// WndTitle give a two-entry list and bLoadOK false. This line then
							// sets bOK false, so the two good windows are not committed and the
							// caller keeps its old UserApp. The log level stays Info even in this
							// case.
							if(!bLoadOK) { bOK = false; strMsg += " [DefValsUsed]"; }

							Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_UserApp", strMsg);
						} catch (Exception ex) {
							bOK = false;

							// Drops whatever AddRange copied before the exception.
							sUserAppVal_copy.UserAppWnds = new ArrayList();
							sUserAppMap_copy.UserAppWnds = new ArrayList();

							Utils.DebugViewer.DebugView.MsgTypes msgType = Utils.DebugViewer.DebugView.MsgTypes.Warning;
							strMsg = "\"UserApp-UserAppWnds\" packet copying mismatch..." + ex.Message;
							Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
									"FileCfg", "XMLDOM_bLoad_UserApp", strMsg);
						}
					} else {
						// The window loader failed outright, so the copy stays empty and nothing
						// is committed.
						bOK = false;

						Utils.DebugViewer.DebugView.MsgTypes msgType = Utils.DebugViewer.DebugView.MsgTypes.Warning;
						strMsg = "\"UserApp-UserAppWnds\" packet load mismatch...";
						Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_UserApp", strMsg);
					}
				}

				// This is the commit point and the only place where the caller's sUserAppVal and
				// sUserAppMap are written.
				if (bOK) {
					sUserAppVal = sUserAppVal_copy;
					sUserAppMap = sUserAppMap_copy;
				}

				strMsg = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
				{
					Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_UserApp", strMsg);
				}
				return bOK;
			} catch (Exception ex) {
				// Any exception outside the inner handlers lands here. The ref structs stay
				// untouched, and bLoadOK holds whatever was last assigned to it.
				string _strMsg_ = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_UserApp", _strMsg_);
				return false;
			}
		}

		/// <summary>
		/// Collects every /CI3GS/SW/UserApp/UserAppWnds/UserAppWnd node into parallel value and
		/// map lists, where index i of each list describes the same window. With no matching nodes,
		/// both lists are emptied and the method still returns true with bLoadOK true.
		/// </summary>
		private static bool XMLDOM_bLoad_UserApp_UserAppWnds(XPathNavigator navigator, ref ArrayList sUserAppWndsVal, ref ArrayList sUserAppWndsMap, ref bool bLoadOK) {
			try {
				StringBuilder sbBuild = new StringBuilder(1024);
				bool bOK = true, bLocOK, bRetOK, bItmLoadOK;
				string strMsg = "Start.";

				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_UserApp_UserAppWnds", strMsg);

				bOK = true;
				// It starts false, so every exit other than a successful commit reports nothing
				// loaded.
				bLoadOK = false;
				// bRetOK collects per-node problems. It goes false when any node is dropped or
				// reports defaults.
				bRetOK = true;

				FileConfig.UserAppWnd sFileVal_itm;
				FileConfig.UserAppWnd_map sFileMap_itm;

				// Results gather in local lists and reach the caller's lists only at the commit
				// step.
				ArrayList sVal = new ArrayList();
				ArrayList sMap = new ArrayList();

				if (navigator == null) { bOK = false; }

				if (!bOK) { strMsg = "Input vars mismatch..."; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_UserApp_UserAppWnds", strMsg); }

				if (bOK) {
					bLocOK = false;
					StringBuilder sbXML = new StringBuilder(1024);

					try {
						// The path is absolute, so the same nodes match wherever navigator points.
						XPathNodeIterator iterator = navigator.Select("/CI3GS/SW/UserApp/UserAppWnds/UserAppWnd");
						while (iterator.MoveNext()) {
							bLocOK = false;
							bItmLoadOK = true;

							sFileVal_itm = new FileConfig.UserAppWnd(0);
							sFileMap_itm = new FileConfig.UserAppWnd_map(0);

							// navigator is reused for the current match. The iterator was already
							// built, so this does not change which nodes are visited, and the
							// getter reads its relative paths from this node.
							navigator = iterator.Current;
							// Each node gets fresh structs. On failure the getter leaves them as
							// constructed, and they are not added.
							bLocOK = XMLDOM_bGetUserAppWnd(navigator, ref sFileVal_itm, ref sFileMap_itm, ref bItmLoadOK);
							if (bLocOK) {
								// A node that loaded but reported defaults stays in the lists and
								// only clears bRetOK.
								bRetOK &= bItmLoadOK;

								sVal.Add(sFileVal_itm);
								sMap.Add(sFileMap_itm);

								strMsg = "Nodes [SW/UserApp/UserAppWnds/UserAppWnd]: OK"
									+ " - Window[" + sFileVal_itm.strWndTitle + "]"
									+ "-> ProgramID=" + sFileVal_itm.strProgramID + "\"."
									;
								Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
									"FileCfg", "XMLDOM_bLoad_UserApp_UserAppWnds", strMsg);
							}
							// A failed node is skipped, so the lists can be shorter than the node
							// count. The method still returns true, with bLoadOK false.
							if (!bLocOK) { bRetOK = false; }
						}
					} catch (Exception ex) {
						// An exception mid-iteration discards everything gathered so far and
						// leaves the caller's lists untouched.
						bOK = false;
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
							"FileCfg", "XMLDOM_bLoad_UserApp_UserAppWnds", "Nodes [/CI3GS/SW/UserApp/UserAppWnds/UserAppWnd]: Mismatch..." + ex.Message);
					}
				}

				if (bOK) {
					try {
						// The caller's lists are cleared before refilling, so both must be
						// non-null. On success they hold exactly the new entries and are not
						// appended to old ones.
						sUserAppWndsVal.Clear();
						sUserAppWndsMap.Clear();

						sUserAppWndsVal.AddRange(sVal);
						sUserAppWndsMap.AddRange(sMap);
						bLoadOK = bRetOK;
					} catch (Exception ex) {
						bOK = false;

						// If the copy throws partway, both lists are emptied so the value and map
						// lists are not left at different lengths.
						sUserAppWndsVal.Clear();
						sUserAppWndsMap.Clear();

						strMsg = "Error copying result." + ex.Message;
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_UserApp_UserAppWnds", strMsg);
					}
				}

				Utils.DebugViewer.DebugView.MsgTypes msgType = bOK ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning;
				strMsg = "End (bOK=" + bOK.ToString() + " , Count=" + sUserAppWndsVal.Count.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
				{
					Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_UserApp_UserAppWnds", strMsg);
				}
				return bOK;
			} catch (Exception ex) {
				string _strMsg_ = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_UserApp_UserAppWnds", _strMsg_);
				return false;
			}
		}

		/// <summary>
		/// Reads the WndTitle and ProgramID children of one UserAppWnd node, addressed relative to
		/// navigator. Both are required: a missing or blank value makes it return false, and the
		/// ref structs are then left as the caller passed them. WndTitle is trimmed and
		/// lower-cased, while ProgramID is only trimmed, so its case is kept. Example: a WndTitle
		/// of "  Main Window " is stored as "main window".
		/// </summary>
		private static bool XMLDOM_bGetUserAppWnd(XPathNavigator navigator, ref FileConfig.UserAppWnd sUserAppWndVal, ref FileConfig.UserAppWnd_map sUserAppWndMap, ref bool bLoadOK) {
			try {
				bool bOK = true, bGetOK = false;
				string strMsg = "Start.";

				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bGetUserAppWnd", strMsg);

				bOK = true;
				bGetOK = false;
				// bLoadOK is written only on success, where it equals bRetOK.
				bLoadOK = false;
				// bRetOK is cleared only when WndTitle fails, which also clears bOK, so a true
				// return always comes with bLoadOK true.
				bool bRetOK = true;
				string strStrLoc = "";

				StringBuilder sbLoc = new StringBuilder(1024);
				FileConfig.UserAppWnd sUserAppWndVal_copy = new FileConfig.UserAppWnd(0);
				FileConfig.UserAppWnd_map sUserAppWndMap_copy = new FileConfig.UserAppWnd_map(0);

				if (navigator == null) { bOK = false; }

				if (!bOK) { strMsg = "Input Params mismatch..."; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetUserAppWnd", strMsg); }

				if (bOK) {
					bGetOK = XMLDOM_bGetVal(navigator, "./WndTitle", sbLoc);
					if (bGetOK) {
						// The text is trimmed before the blank check, so whitespace-only text
						// counts as missing.
						strStrLoc = (sbLoc == null ? "" : sbLoc.ToString().Trim().ToLower());
						if (!string.IsNullOrWhiteSpace(strStrLoc)) {
							sUserAppWndVal_copy.strWndTitle = strStrLoc;
							sUserAppWndMap_copy.bLoaded_WndTitle = true;
						} else {
							bGetOK = false;
							strMsg = "Node [SW/UserApp/UserAppWnds/UserAppWnd/WndTitle]: Unknown UserApp-WndTitle...\"" + strStrLoc + "\"";
							Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetUserAppWnd", strMsg);
						}
					}

					if (!bGetOK) { bRetOK = false; }
					// A failed title stops the ProgramID read.
					bOK = bGetOK;
				}

				if (bOK) {
					bGetOK = XMLDOM_bGetVal(navigator, "./ProgramID", sbLoc);
					if (bGetOK) {
						strStrLoc = (sbLoc == null ? "" : sbLoc.ToString().Trim());
						if (!string.IsNullOrWhiteSpace(strStrLoc)) {
							sUserAppWndVal_copy.strProgramID = strStrLoc;
							sUserAppWndMap_copy.bLoaded_ProgramID = true;
						} else {
							bGetOK = false;
							strMsg = "Node [SW/UserApp/UserAppWnds/UserAppWnd/ProgramID]: Unknown value...\"Empty/NULL\"";
							Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bGetUserAppWnd", strMsg);
						}
					}
					// Unlike the title block, a failed ProgramID does not clear bRetOK, but bOK
					// turning false still blocks the commit.
					bOK = bGetOK;
				}

				if (bOK) {
					// The caller's structs are replaced only after both values passed.
					sUserAppWndVal = sUserAppWndVal_copy;
					sUserAppWndMap = sUserAppWndMap_copy;
					bLoadOK = bRetOK;
				}

				Utils.DebugViewer.DebugView.MsgTypes msgType = bOK ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning;
				strMsg = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
				{
					Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bGetUserAppWnd", strMsg);
				}
				return bOK;
			} catch (Exception ex) {
				string _strMsg_ = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bGetUserAppWnd", _strMsg_);
				return false;
			}
		}

		/// <summary>
		/// Builds parallel lists from /CI3GS/SW/Keyboard/Programs/Program, following the same
		/// rules as the window list. Bad nodes are dropped and clear bLoadOK, defaults in a node
		/// clear bLoadOK only, and the caller's lists are replaced only on success. No nodes gives
		/// two empty lists and a true result.
		/// </summary>
		private static bool XMLDOM_bLoad_KbdPrgs(XPathNavigator navigator, ref ArrayList sKbdPrgsVal, ref ArrayList sKbdPrgsMap, ref bool bLoadOK) {
			try {
				StringBuilder sbBuild = new StringBuilder(1024);
				bool bOK = true, bLocOK, bRetOK, bItmLoadOK;
				string strMsg = "Start.";

				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_KbdPrgs", strMsg);

				bOK = true;
				// It is reset on entry, and only the commit step sets it, to bRetOK.
				bLoadOK = false;
				bRetOK = true;

				FileConfig.KbdPrg sFileVal_itm;
				FileConfig.KbdPrg_map sFileMap_itm;

				ArrayList sVal = new ArrayList();
				ArrayList sMap = new ArrayList();

				if (navigator == null) { bOK = false; }

				if (!bOK) { strMsg = "Input vars mismatch..."; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_KbdPrgs", strMsg); }

				if (bOK) {
					bLocOK = false;
					StringBuilder sbXML = new StringBuilder(1024);

					try {
						// The path is absolute, so each call gathers every Program node in the
						// document.
						XPathNodeIterator iterator = navigator.Select("/CI3GS/SW/Keyboard/Programs/Program");
						while (iterator.MoveNext()) {
							bLocOK = false;
							bItmLoadOK = true;

							sFileVal_itm = new FileConfig.KbdPrg(0);
							sFileMap_itm = new FileConfig.KbdPrg_map(0);

							// The current match becomes navigator, so XMLDOM_bGetKbdPrg reads that
							// Program node.
							navigator = iterator.Current;
							// Whatever the getter reports in bItmLoadOK is folded into bRetOK only
							// when the node is kept.
							bLocOK = XMLDOM_bGetKbdPrg(navigator, ref sFileVal_itm, ref sFileMap_itm, ref bItmLoadOK);
							if (bLocOK) {
								bRetOK &= bItmLoadOK;

								sVal.Add(sFileVal_itm);
								sMap.Add(sFileMap_itm);

								// Logs every field of the kept entry, with enum values written by
								// name through ToString.
								strMsg = "Nodes [SW/Keyboard/Programs/Program]: OK"
									+ " - KbdPrg[" + sFileVal_itm.strID + "]"
									+ "-> Wnd=" + sFileVal_itm.eWndType.ToString()
									+ " , Print=" + sFileVal_itm.ePrintType.ToString()
									+ " , PrintLine=" + sFileVal_itm.strPrintLine
									+ " , DocEndPos=" + sFileVal_itm.eDocEndPos.ToString()
									+ " , ImgF/R=" + sFileVal_itm.bImgF.ToString() + "/" + sFileVal_itm.bImgR.ToString()
									+ " , DocCheck=" + sFileVal_itm.eDocCheck.ToString()
									+ " , KbdSpeed=" + sFileVal_itm.iKbdSpeed.ToString()
									+ " , KbdTemplate=\"" + sFileVal_itm.strKbdTemplate + "\""
									;
									Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_KbdPrgs", strMsg);
							}
							// A node the getter rejected is left out of both lists and clears
							// bRetOK.
							if (!bLocOK) { bRetOK = false; }
						}
					} catch (Exception ex) {
						// Everything gathered so far is discarded, and the caller's lists keep
						// their old contents.
						bOK = false;
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None,
							"FileCfg", "XMLDOM_bLoad_KbdPrgs", "Nodes [/CI3GS/SW/Keyboard/Programs/Program]: Mismatch..." + ex.Message);
					}
				}

				if (bOK) {
					try {
						sKbdPrgsVal.Clear();
						sKbdPrgsMap.Clear();

						sKbdPrgsVal.AddRange(sVal);
						sKbdPrgsMap.AddRange(sMap);
						bLoadOK = bRetOK;
					} catch (Exception ex) {
						bOK = false;

						// Both lists are emptied together so they stay the same length after a
						// failed copy.
						sKbdPrgsVal.Clear();
						sKbdPrgsMap.Clear();

						strMsg = "Error copying result." + ex.Message;
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_KbdPrgs", strMsg);
					}
				}

				Utils.DebugViewer.DebugView.MsgTypes msgType = bOK ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning;
				strMsg = "End (bOK=" + bOK.ToString() + " , Count=" + sKbdPrgsVal.Count.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
				{
					Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_KbdPrgs", strMsg);
				}
				return bOK;
			} catch (Exception ex) {
				string _strMsg_ = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_KbdPrgs", _strMsg_);
				return false;
			}
		}

		/// <summary>
		/// Reads the IO_Files section: scalar settings under /CI3GS/SW/IO_Files and the IN and OUT
		/// file lists. Scalar problems only clear bRetOK, so the section is still committed with
		/// constructor values in those fields. A failing IN or OUT list loader clears bOK, and then
		/// nothing is committed. The final bLoadOK is the AND of the wrapper flag, the scalar flag
		/// and both list flags.
		/// </summary>
		private static bool XMLDOM_bLoad_IOFiles(XPathNavigator navigator, ref FileConfig.IOFiles sIOFilesVal, ref FileConfig.IOFiles_map sIOFilesMap, ref bool bLoadOK) {
			try {
				bool bOK = true, bLocOK;
				string strMsg = "Start.";

				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_IOFiles", strMsg);

				bOK = true;
				bool tmpBool = false;
				bLoadOK = false;

				// These four flags feed bLoadOK separately. bRetOK_arr_IN and bRetOK_arr_OUT are
				// set by the list loaders through ref.
				bool bRetOK_Wrapper = true;
				bool bRetOK = true;
				bool bRetOK_arr_IN = true;
				bool bRetOK_arr_OUT = true;

				string strStrLoc = "";

				StringBuilder sbLoc = new StringBuilder();
				FileConfig.IOFiles sIOFilesVal_copy = new FileConfig.IOFiles(0);
				FileConfig.IOFiles_map sIOFilesMap_copy = new FileConfig.IOFiles_map(0);

				if (navigator == null) { bOK = false; }

				if (!bOK) { strMsg = "Input vars mismatch..."; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles", strMsg); }

				if (bOK) {
					// Without the wrapper node, SilentMode and both file lists are skipped, yet
					// the other scalar reads below still run because they test only bOK. Example:
					// a document with no IO_Files element returns true with bLoadOK false, and the
					// file lists stay as the constructor left them.
					bLocOK = XMLDOM_bGetWrapper(navigator, @"/CI3GS/SW/IO_Files");
					if (!bLocOK) { bRetOK_Wrapper = false; strMsg = @"No ""/CI3GS/SW/IO_Files"" Wrapper..."; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles", strMsg); }
				}

				if (bOK & bRetOK_Wrapper) {
					// tmpBool is shared with the DupMerge read, and its value is used only right
					// after a successful read.
					bLocOK = XMLDOM_bGetVal_bool(navigator, "/CI3GS/SW/IO_Files/SilentMode", ref tmpBool);
					if (bLocOK) {
						// SilentMode true maps to GUI_OFF and false maps to GUI_ON. When the
						// node is missing, eVisualMode keeps the constructor value.
						sIOFilesVal_copy.eVisualMode = tmpBool ? IOFiles_VisualMode.GUI_OFF : IOFiles_VisualMode.GUI_ON;
						sIOFilesMap_copy.bLoaded_VisualMode = true;
					}

					// A missing SilentMode lowers bRetOK only.
					if (!bLocOK) { bRetOK = false; }
				}

				if (bOK) {
					bLocOK = true;
					sbLoc.Remove(0, sbLoc.Length);
					bLocOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/IO_Files/ArchivePath", sbLoc);
					if (bLocOK) {
						strStrLoc = (sbLoc == null ? "" : sbLoc.ToString().Trim());
						// Whitespace-only text counts as missing, the same as an absent node.
						bLocOK = string.IsNullOrWhiteSpace(strStrLoc) ? false : true;
						if (bLocOK) {
							sIOFilesVal_copy.strArchivePath = strStrLoc;
							sIOFilesMap_copy.bLoaded_ArchivePath = true;

							strMsg = "OK - \"" + strStrLoc + "\".";
							Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles", "Node [/CI3GS/SW/IO_Files/ArchivePath]: " + strMsg);
						} else {
							strMsg = "Value mismatch - \"" + strStrLoc + "\".";
							Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles", "Node [/CI3GS/SW/IO_Files/ArchivePath]: " + strMsg);
						}
					}
					// An absent or blank ArchivePath lowers bRetOK, but the load goes on.
					if (!bLocOK) { bRetOK = false; }
				}

				if (bOK) {
					// This value is optional. When it is absent or blank, the field keeps its
					// constructor value, nothing is logged, and neither bRetOK nor bOK changes.
					bLocOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/IO_Files/CyberArk", sbLoc);
					if (bLocOK) {
						strStrLoc = (sbLoc == null ? "" : sbLoc.ToString().Trim());
						bLocOK = string.IsNullOrWhiteSpace(strStrLoc) ? false : true;
						if (bLocOK) {
							sIOFilesVal_copy.CyberArk = strStrLoc;
							sIOFilesMap_copy.bLoaded_CyberArk = true;
						}
					}
				}

				if (bOK) {
					// On failure the DupMerge loaded flag is cleared explicitly and a warning is
					// logged before bRetOK drops.
					bLocOK = XMLDOM_bGetVal_bool(navigator, "/CI3GS/SW/IO_Files/DupMerge", ref tmpBool);
					if (bLocOK) {
						sIOFilesVal_copy.bDupMerge = tmpBool;
						sIOFilesMap_copy.bLoaded_DupMerge = true;

						strMsg = "OK - \"" + (tmpBool ? "ON" : "OFF") + "\".";
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles", "Node [/CI3GS/SW/IO_Files/DupMerge]: " + strMsg);
					} else { sIOFilesMap_copy.bLoaded_DupMerge = false; strMsg = "Value mismatch - \"DupMerge\"."; Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles", strMsg); }

					if (!bLocOK) { bRetOK = false; }
				}

				if (bOK) {
					bLocOK = true;
					sbLoc.Remove(0, sbLoc.Length);
					// ArchiveName follows the ArchivePath rules. Example: a blank ArchiveName with
					// everything else present leaves strArchiveName at its constructor value and
					// bLoaded_ArchiveName false, and the method returns true with bLoadOK false.
					bLocOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/IO_Files/ArchiveName", sbLoc);
					if (bLocOK) {
						strStrLoc = (sbLoc == null ? "" : sbLoc.ToString().Trim());
						bLocOK = string.IsNullOrWhiteSpace(strStrLoc) ? false : true;
						if (bLocOK) {
							sIOFilesVal_copy.strArchiveName = strStrLoc;
							sIOFilesMap_copy.bLoaded_ArchiveName = true;

							strMsg = "OK - \"" + strStrLoc + "\".";
							Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles", "Node [/CI3GS/SW/IO_Files/ArchiveName]: " + strMsg);
						} else {
							strMsg = "Value mismatch - \"" + strStrLoc + "\".";
							Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_IOFiles", "Node [/CI3GS/SW/IO_Files/ArchiveName]: " + strMsg);
						}
					}
					if (!bLocOK) { bRetOK = false; }
				}

				if (bOK & bRetOK_Wrapper) {
					ArrayList Arr = new ArrayList();
					ArrayList ArrMap = new ArrayList();
					// The IN loader sets bRetOK_arr_IN through ref, and its return value decides
					// whether the section can still be committed.
					bLocOK = XMLDOM_bLoad_IOFiles_INFiles(navigator, ref Arr, ref ArrMap, ref bRetOK_arr_IN);
					if (bLocOK) {
						try {
							// Empty results add nothing, so Files_IN keeps what the constructor
							// put in it.
							if (Arr != null && Arr.Count > 0) { sIOFilesVal_copy.Files_IN.AddRange(Arr); }
							if (ArrMap != null && ArrMap.Count > 0) { sIOFilesMap_copy.Files_IN.AddRange(ArrMap); }

							// bLocOK is true on this path, so the log level depends only on
							// bRetOK_arr_IN.
							Utils.DebugViewer.DebugView.MsgTypes msgType = (bLocOK & bRetOK_arr_IN) ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Warning;
							strMsg = "\"IOFiles-INFiles\" packet loaded [" + sIOFilesVal_copy.Files_IN.Count.ToString() + "].";
							if (!bRetOK_arr_IN) { strMsg += " [DefValsUsed]"; }

							Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_IOFiles", strMsg);
						} catch (Exception ex) {
							bOK = false;

							// Drops any partly copied IN entries in both lists.
							sIOFilesVal_copy.Files_IN = new ArrayList();
							sIOFilesMap_copy.Files_IN = new ArrayList();

							Utils.DebugViewer.DebugView.MsgTypes msgType = Utils.DebugViewer.DebugView.MsgTypes.Warning;
							strMsg = "\"IOFiles-INFiles\" packet copying mismatch..." + ex.Message;
							Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
									"FileCfg", "XMLDOM_bLoad_IOFiles", strMsg);
						}
					} else {
						// A failed IN load blocks the commit and, with bOK now false, also skips
						// the OUT load.
						bOK = false;
						// This marks the list as failed, though bLoadOK keeps the false set on
						// entry because it is not recomputed once bOK is false.
						bRetOK_arr_IN = false;

						Utils.DebugViewer.DebugView.MsgTypes msgType = Utils.DebugViewer.DebugView.MsgTypes.Warning;
						strMsg = "\"IOFiles-INFiles\" packet load mismatch...";
						Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_IOFiles", strMsg);
					}
				}

				if (bOK & bRetOK_Wrapper) {
					ArrayList Arr = new ArrayList();
					ArrayList ArrMap = new ArrayList();
					// The OUT list uses the same rules as the IN list and runs only if everything
					// before it left bOK true.
					bLocOK = XMLDOM_bLoad_IOFiles_OUTFiles(navigator, ref Arr, ref ArrMap, ref bRetOK_arr_OUT);
					if (bLocOK) {
						try {
							if (Arr != null && Arr.Count > 0) { sIOFilesVal_copy.Files_OUT.AddRange(Arr); }
							if (ArrMap != null && ArrMap.Count > 0) { sIOFilesMap_copy.Files_OUT.AddRange(ArrMap); }

							Utils.DebugViewer.DebugView.MsgTypes msgType = (bLocOK & bRetOK_arr_OUT) ? Utils.DebugViewer.DebugView.MsgTypes.InfoEx : Utils.DebugViewer.DebugView.MsgTypes.Warning;
							strMsg = "\"IOFiles-OUTFiles\" packet loaded [" + sIOFilesVal_copy.Files_OUT.Count.ToString() + "].";
							if (!bRetOK_arr_OUT) { strMsg += " [DefValsUsed]"; }

							Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_IOFiles", strMsg);
						} catch (Exception ex) {
							bOK = false;

							sIOFilesVal_copy.Files_OUT = new ArrayList();
							sIOFilesMap_copy.Files_OUT = new ArrayList();

							Utils.DebugViewer.DebugView.MsgTypes msgType = Utils.DebugViewer.DebugView.MsgTypes.Warning;
							strMsg = "\"IOFiles-OUTFiles\" packet copying mismatch..." + ex.Message;
							Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
									"FileCfg", "XMLDOM_bLoad_IOFiles", strMsg);
						}
					} else {
						// A failed OUT load discards the whole section, including the IN list
						// already gathered.
						bOK = false;
						bRetOK_arr_OUT = false;

						Utils.DebugViewer.DebugView.MsgTypes msgType = Utils.DebugViewer.DebugView.MsgTypes.Warning;
						strMsg = "\"IOFiles-OUTFiles\" packet load mismatch...";
						Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_IOFiles", strMsg);
					}
				}

				if (bOK) {
					// The commit passes through sGetCopy on both structs. This is the only write
					// to the caller's ref structs.
					sIOFilesVal = sIOFilesVal_copy.sGetCopy();
					sIOFilesMap = sIOFilesMap_copy.sGetCopy();
					// Example: a present wrapper, good lists and a missing DupMerge give bRetOK
					// false, so the section is committed with a true return but bLoadOK false.
					bLoadOK = bRetOK_Wrapper & bRetOK & bRetOK_arr_IN & bRetOK_arr_OUT;
				}

				{
					// The log uses Warning whenever the section failed or fell back to any
					// default.
					Utils.DebugViewer.DebugView.MsgTypes msgType = (bOK & bLoadOK) ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning;
					strMsg = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";

					Utils.DebugViewer.DebugView.Write(msgType, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_IOFiles", strMsg);
				}
				return bOK;
			} catch (Exception ex) {
				// An exception outside the inner handlers lands here. The ref structs stay
				// untouched, and bLoadOK keeps its last value.
				string _strMsg_ = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None,
						"FileCfg", "XMLDOM_bLoad_IOFiles", _strMsg_);
				return false;
			}
		}
	}
}
