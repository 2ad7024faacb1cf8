/*
 * Writes device and software settings from value structs into an XML configuration document
 * through an XPathNavigator, one section per method: extended archive, printer, MICR, double feed,
 * device, DB check input and data output. Each method writes under a fixed XPath such as
 * /CI3GS/HW/Printer, mostly via XMLDOM_bSetVal, and combines the write results into one success
 * flag. A null navigator, a failed write or a caught exception makes the method return false. Enum
 * values are written either as fixed mapped strings or with ToString. Most methods log Start and
 * End(OK) or End(Error) to DebugView.
 */
using System.Xml.XPath;
using DalriNia.Utils.DebugViewer;

namespace DalriNia {
	public partial class FileConfig {
	#region Internal XMLDOM_SAVE (3)
		/// <summary>
		/// Writes the ArchiveEx section. The Enable tag is written whenever the navigator is
		/// non-null. Path, the SubDirs and Images wrappers, and the per-source Image items are
		/// written only when sArchiveVal.bEnable is true. Returns false on a null navigator, on a
		/// failed write in the enabled branch, or on an exception.
		/// </summary>
		private static bool XMLDOM_bSave_ArchiveEx(XPathNavigator navigator, FileConfig.Archive sArchiveVal) {
			const string strMethod = "XMLDOM_bSave_ArchiveEx";
			try {
				string strMessage;

				// bAlright_SaveArchiveEx is the result returned; bAlright_Set holds the result of
				// the latest single write, starting with the Enable write, until it is folded into
				// the result.
				bool bAlright_SaveArchiveEx;
				bool bAlright_Set;
				bool isEnabled;

				DebugView.MsgTypes eMsgType;

				const string strXPath_ArchiveEx = "/CI3GS/HW/ArchivesEx/ArchiveEx";
				// Receives, through the ref argument of each XMLDOM_ClusterItem_eSet call, the
				// Image node for the source being written; the same variable is reused and
				// overwritten for F1, F2, R1, R2 and M.
				XPathNavigator nav_ArchiveNode = null;

				strMessage = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);

				bAlright_SaveArchiveEx = true;
				bAlright_Set = true;
				// The initial true is only a default: isEnabled is replaced by sArchiveVal.bEnable
				// before it is read whenever the navigator is non-null.
				isEnabled = true;
				eMsgType = DebugView.MsgTypes.InfoEx;

				if (navigator == null) {
					bAlright_SaveArchiveEx = false;
				}
				if (!bAlright_SaveArchiveEx) {
					strMessage = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				}

				if (bAlright_SaveArchiveEx) {
					isEnabled = sArchiveVal.bEnable;
					bAlright_Set = XMLDOM_bSetVal(navigator, strXPath_ArchiveEx, "Enable", sArchiveVal.bEnable.ToString(), true);
					strMessage = "ArchiveEx-Saving is ";
					strMessage += isEnabled ? "Enabled." : "Disabled...";
					// A disabled archive is logged at Warning level rather than InfoEx, so it
					// stands out in the log.
					eMsgType = isEnabled ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning;
					DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				}

				if (bAlright_SaveArchiveEx && isEnabled) {
					// Seeds the result with the Enable write, so a failed Enable write makes an
					// enabled save fail even if every later write succeeds.
					bAlright_SaveArchiveEx = bAlright_Set;

					// Uses &= rather than &&: each later write still runs after an earlier one
					// fails, and the flag stays false once any write fails.
					bAlright_SaveArchiveEx &= XMLDOM_bSetVal(navigator, strXPath_ArchiveEx, "Path", sArchiveVal.strPath, true);
					// The SubDirs and Images wrapper calls come before the writes to their child
					// paths below, at strXPath_ArchiveEx + "/SubDirs" and strXPath_ArchiveEx +
					// "/Images".
					bAlright_SaveArchiveEx &= XMLDOM_bSetWrapper(navigator, strXPath_ArchiveEx, "SubDirs", true);
					bAlright_SaveArchiveEx &= XMLDOM_bSetWrapper(navigator, strXPath_ArchiveEx, "Images", true);

					bAlright_SaveArchiveEx &= XMLDOM_bSetVal(navigator, strXPath_ArchiveEx + "/SubDirs", "Enable", sArchiveVal.SubDirs.bEnable.ToString(), true);
					bAlright_SaveArchiveEx &= XMLDOM_bSetVal(navigator, strXPath_ArchiveEx + "/SubDirs", "NameType", sArchiveVal.SubDirs.eNameType.ToString(), true);

					// Image Archive
					if (sArchiveVal.Imgs.F1.bEnable) {
						// Reset so that a failure left over from the previous step cannot fail
						// this image source. A source whose bEnable is false is skipped, and its
						// Image item in the document is left untouched.
						bAlright_Set = true;
						// XMLDOM_ClusterItem_eSet puts the Image item whose Source attribute is
						// "F1" into nav_ArchiveNode through the ref argument. Any status below
						// Err_Start counts as usable, and any other status fails the whole save.
						XMLFileStatus retVal = XMLDOM_ClusterItem_eSet(navigator, strXPath_ArchiveEx + "/Images", "Image", "Source", "F1", ref nav_ArchiveNode, true);
						if (retVal < XMLFileStatus.Err_Start) {
							// NameType and Name are written as child tags of the Image node found
							// for source F1, not through an absolute XPath.
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "NameType", sArchiveVal.Imgs.F1.eNameType.ToString(), true);
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "Name", sArchiveVal.Imgs.F1.strName, true);
						}
						// Fails the overall save if the Image item could not be located or set
						// (status Err_Start or higher) or if the tag write failed. Processing
						// still continues with the remaining sources.
						if (retVal >= XMLFileStatus.Err_Start || !bAlright_Set) {
							bAlright_SaveArchiveEx = false;
						}
					}

					// Same pattern as F1, for the Image item whose Source attribute is F2.
					if (sArchiveVal.Imgs.F2.bEnable) {
						bAlright_Set = true;
						XMLFileStatus retVal = XMLDOM_ClusterItem_eSet(navigator, strXPath_ArchiveEx + "/Images", "Image", "Source", "F2", ref nav_ArchiveNode, true);
						if (retVal < XMLFileStatus.Err_Start) {
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "NameType", sArchiveVal.Imgs.F2.eNameType.ToString(), true);
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "Name", sArchiveVal.Imgs.F2.strName, true);
						}
						if (retVal >= XMLFileStatus.Err_Start || !bAlright_Set) {
							bAlright_SaveArchiveEx = false;
						}
					}

					// Same pattern, for source R1.
					if (sArchiveVal.Imgs.R1.bEnable) {
						bAlright_Set = true;
						XMLFileStatus retVal = XMLDOM_ClusterItem_eSet(navigator, strXPath_ArchiveEx + "/Images", "Image", "Source", "R1", ref nav_ArchiveNode, true);
						if (retVal < XMLFileStatus.Err_Start) {
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "NameType", sArchiveVal.Imgs.R1.eNameType.ToString(), true);
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "Name", sArchiveVal.Imgs.R1.strName, true);
						}
						if (retVal >= XMLFileStatus.Err_Start || !bAlright_Set) {
							bAlright_SaveArchiveEx = false;
						}
					}

					// Same pattern, for source R2.
					if (sArchiveVal.Imgs.R2.bEnable) {
						bAlright_Set = true;
						XMLFileStatus retVal = XMLDOM_ClusterItem_eSet(navigator, strXPath_ArchiveEx + "/Images", "Image", "Source", "R2", ref nav_ArchiveNode, true);
						if (retVal < XMLFileStatus.Err_Start) {
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "NameType", sArchiveVal.Imgs.R2.eNameType.ToString(), true);
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "Name", sArchiveVal.Imgs.R2.strName, true);
						}
						if (retVal >= XMLFileStatus.Err_Start || !bAlright_Set) {
							bAlright_SaveArchiveEx = false;
						}
					}

					// Same pattern, for source M.
					if (sArchiveVal.Imgs.M.bEnable) {
						bAlright_Set = true;
						XMLFileStatus retVal = XMLDOM_ClusterItem_eSet(navigator, strXPath_ArchiveEx + "/Images", "Image", "Source", "M", ref nav_ArchiveNode, true);
						if (retVal < XMLFileStatus.Err_Start) {
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "NameType", sArchiveVal.Imgs.M.eNameType.ToString(), true);
							bAlright_Set = XMLDOM_bSetTagByNav(nav_ArchiveNode, "Name", sArchiveVal.Imgs.M.strName, true);
						}
						if (retVal >= XMLFileStatus.Err_Start || !bAlright_Set) {
							bAlright_SaveArchiveEx = false;
						}
					}
				}

				// The closing log entry is Info on success and Warning on failure. The early
				// "Input vars mismatch" error for a null navigator still ends here with
				// End(Error).
				if (bAlright_SaveArchiveEx) {
					strMessage = "End(OK).";
					eMsgType = DebugView.MsgTypes.Info;
				}
				else {
					strMessage = "End(Error)...";
					eMsgType = DebugView.MsgTypes.Warning;
				}
				DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				return bAlright_SaveArchiveEx;
			}
			catch (System.Exception ex) {
				string strError = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strError);
				return false;
			}
		}
		/// <summary>
		/// Writes the Printer section under /CI3GS/HW/Printer: Enable from eEnable, Enable_Smart,
		/// and the two ink-level warning thresholds. All four writes are attempted, and any one
		/// failure makes the result false.
		/// </summary>
		private static bool XMLDOM_bSave_Printer(XPathNavigator navigator, FileConfig.Printer sPrinterVal) {
			const string strMethod = "XMLDOM_bSave_Printer";
			try {
				string strMessage;

				bool bAlright_Printer;

				DebugView.MsgTypes eMsgType;

				strMessage = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);

				bAlright_Printer = true;
				eMsgType = DebugView.MsgTypes.InfoEx;

				if (navigator == null) {
					bAlright_Printer = false;
				}
				if (!bAlright_Printer) {
					strMessage = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				}
				if (bAlright_Printer) {
					// The first write assigns the flag and the later ones combine into it with &=.
					// All three later writes therefore run even if this one fails.
					bAlright_Printer = XMLDOM_bSetVal(navigator, "/CI3GS/HW/Printer", "Enable", sPrinterVal.eEnable.ToString(), true);

					bAlright_Printer &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Printer", "Enable_Smart", sPrinterVal.bEnableSmart.ToString(), true);
					bAlright_Printer &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Printer", "InkLevel_Warning_Low", sPrinterVal.InkLevel_Warning_byLow.ToString(), true);
					bAlright_Printer &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Printer", "InkLevel_Warning_VeryLow", sPrinterVal.InkLevel_Warning_byVeryLow.ToString(), true);
				}
				if (bAlright_Printer) {
					strMessage = "End(OK).";
					eMsgType = DebugView.MsgTypes.Info;
				}
				else {
					strMessage = "End(Error)...";
					eMsgType = DebugView.MsgTypes.Warning;
				}
				DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				return bAlright_Printer;
			}
			catch (System.Exception ex) {
				string strError = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strError);
				return false;
			}
		}
		/// <summary>
		/// Writes the Micr section: the font as a mapped text value and the SaveSamples flag. Both
		/// writes are attempted, and the result is false if either fails, if the navigator is null,
		/// or if an exception occurs.
		/// </summary>
		private static bool XMLDOM_bSave_MICR(XPathNavigator navigator, FileConfig.Micr sMicrVal) {
			const string strMethod = "XMLDOM_bSave_MICR";
			try {
				string strMessage;

				bool bAlright_MICR;

				DebugView.MsgTypes eMsgType;

				strMessage = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);

				bAlright_MICR = true;
				eMsgType = DebugView.MsgTypes.InfoEx;

				if (navigator == null) {
					bAlright_MICR = false;
				}
				if (!bAlright_MICR) {
					strMessage = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				}
				if (bAlright_MICR) {
					string strMicrFont = "";
					// Five font members map to text that an enum member name cannot contain, such
					// as '+' and " OR ". For example, CMC7_N_OCR is stored as "CMC7+OCR" and
					// CMC7_N_OCR_OR_OCRLINE as "CMC7+OCR OR OCRLINE". Any other member is written
					// as its enum name.
					switch (sMicrVal.eFont) {
						case MicrFontTypes.CMC7_N_OCR: { strMicrFont = "CMC7+OCR"; break;}
						case MicrFontTypes.E13B_N_OCR: { strMicrFont = "E13B+OCR"; break; }
						case MicrFontTypes.AUTO_N_OCR: { strMicrFont = "AUTO+OCR"; break; }
						case MicrFontTypes.CMC7_OR_OCRLINE: { strMicrFont = "CMC7 OR OCRLINE"; break; }
						case MicrFontTypes.CMC7_N_OCR_OR_OCRLINE: { strMicrFont = "CMC7+OCR OR OCRLINE"; break; }
						default: { strMicrFont = sMicrVal.eFont.ToString(); break; }
					}
					bAlright_MICR = XMLDOM_bSetVal(navigator, "/CI3GS/HW/Micr", "Font", strMicrFont, true);
					bAlright_MICR &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/Micr", "SaveSamples", sMicrVal.bSaveSamples.ToString(), true);
				}
				if (bAlright_MICR) {
					strMessage = "End(OK).";
					eMsgType = DebugView.MsgTypes.Info;
				}
				else {
					strMessage = "End(Error)...";
					eMsgType = DebugView.MsgTypes.Warning;
				}
				DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				return bAlright_MICR;
			}
			catch (System.Exception ex) {
				string strError = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strError);
				return false;
			}
		}
		/// <summary>
		/// Writes the DoubleFeed section under /CI3GS/HW/DoubleFeed: Enable, Power, Delay_mm and
		/// Confidence. Numbers are written with ToString, and every write is attempted before the
		/// combined result is returned.
		/// </summary>
		private static bool XMLDOM_bSave_DoubleFeed(XPathNavigator navigator, FileConfig.DoubleFeed sDoubleFeedVal) {
			const string strMethod = "XMLDOM_bSave_DoubleFeed";
			try {
				string strMessage;

				bool bAlright_DoubleFeed;

				DebugView.MsgTypes eMsgType;

				strMessage = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);

				bAlright_DoubleFeed = true;
				eMsgType = DebugView.MsgTypes.InfoEx;

				if (navigator == null) {
					bAlright_DoubleFeed = false;
				}
				if (!bAlright_DoubleFeed) {
					strMessage = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				}
				if (bAlright_DoubleFeed) {
					bAlright_DoubleFeed = XMLDOM_bSetVal(navigator, "/CI3GS/HW/DoubleFeed", "Enable", sDoubleFeedVal.bEnable.ToString(), true);

					bAlright_DoubleFeed &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/DoubleFeed", "Power", sDoubleFeedVal.iPower.ToString(), true);
					bAlright_DoubleFeed &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/DoubleFeed", "Delay_mm", sDoubleFeedVal.iDelayMm.ToString(), true);
					bAlright_DoubleFeed &= XMLDOM_bSetVal(navigator, "/CI3GS/HW/DoubleFeed", "Confidence", sDoubleFeedVal.iConfidence.ToString(), true);
				}
				if (bAlright_DoubleFeed) {
					strMessage = "End(OK).";
					eMsgType = DebugView.MsgTypes.Info;
				}
				else {
					strMessage = "End(Error)...";
					eMsgType = DebugView.MsgTypes.Warning;
				}
				DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				return bAlright_DoubleFeed;
			}
			catch (System.Exception ex) {
				string strError = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strError);
				return false;
			}
		}
		/// <summary>
		/// Writes the Device section under /CI3GS/SW/Device: DocEndPosition and AutoFeed. Both
		/// writes are attempted, and the result is false if either fails.
		/// </summary>
		private static bool XMLDOM_bSave_Device(XPathNavigator navigator, FileConfig.Device sDeviceVal) {
			const string strMethod = "XMLDOM_bSave_Device";
			try {
				string strMessage;

				bool bAlright_Device;

				DebugView.MsgTypes eMsgType;

				strMessage = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);

				bAlright_Device = true;
				eMsgType = DebugView.MsgTypes.InfoEx;

				if (navigator == null) {
					bAlright_Device = false;
				}
				if (!bAlright_Device) {
					strMessage = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				}
				if (bAlright_Device) {
					string strDocEndPos = "";
					// Output and Feeder map to the same text their enum names give. The default
					// branch writes the enum name of any other value, so every value produces a
					// non-empty string.
					switch (sDeviceVal.eDocEndPos) {
						case DocEndPosTypes.Output: { strDocEndPos = "Output"; break; }
						case DocEndPosTypes.Feeder: { strDocEndPos = "Feeder"; break; }
						default: { strDocEndPos = sDeviceVal.eDocEndPos.ToString(); break; }
					}
					bAlright_Device = XMLDOM_bSetVal(navigator, "/CI3GS/SW/Device", "DocEndPosition", strDocEndPos, true);

					bAlright_Device &= XMLDOM_bSetVal(navigator, "/CI3GS/SW/Device", "AutoFeed", sDeviceVal.bAutoFeed.ToString(), true);
				}
				if (bAlright_Device) {
					strMessage = "End(OK).";
					eMsgType = DebugView.MsgTypes.Info;
				}
				else {
					strMessage = "End(Error)...";
					eMsgType = DebugView.MsgTypes.Warning;
				}
				DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				return bAlright_Device;
			}
			catch (System.Exception ex) {
				string strError = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strError);
				return false;
			}
		}
		/// <summary>
		/// Unlike the other save methods, this one returns false for a null navigator before
		/// logging anything. It stops at the first failed write by throwing, so later tags are not
		/// written. It writes no End log on success.
		/// </summary>
		private static bool XMLDOM_bSave_DB_CheckInput(XPathNavigator navigator, FileConfig.DB_CheckInput sDB_CheckInput) {
			const string Method_Name = "XMLDOM_bSave_DB_CheckInput";

			if (navigator == null)
				return false;

			try {
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", Method_Name, "Start.");

				// Each failed write throws an exception whose message is the full XPath of that
				// tag. The catch below logs it, so the log shows which tag failed. Enable,
				// SubsCode and PrmtCode are formatted with string.Format("{0}", ...), which turns
				// a null value into an empty string.
				if (!XMLDOM_bSetVal(navigator, "/CI3GS/SW/DB_CheckInput", "Enable", string.Format("{0}", sDB_CheckInput.Enable),      true))
					throw new System.Exception("/CI3GS/SW/DB_CheckInput/Enable");
				if (!XMLDOM_bSetVal(navigator, "/CI3GS/SW/DB_CheckInput", "SubsCode", string.Format("{0}", sDB_CheckInput.SubsCode),  true))
					throw new System.Exception("/CI3GS/SW/DB_CheckInput/SubsCode");
				if (!XMLDOM_bSetVal(navigator, "/CI3GS/SW/DB_CheckInput", "PrmtCode", string.Format("{0}", sDB_CheckInput.PrmtCode),  true))
					throw new System.Exception("/CI3GS/SW/DB_CheckInput/PrmtCode");
				// A null UserName or PassWord is written as an empty string rather than being
				// passed to XMLDOM_bSetVal as null.
				if (!XMLDOM_bSetVal(navigator, "/CI3GS/SW/DB_CheckInput", "UserName", sDB_CheckInput.UserName ?? "",  true))
					throw new System.Exception("/CI3GS/SW/DB_CheckInput/UserName");
				if (!XMLDOM_bSetVal(navigator, "/CI3GS/SW/DB_CheckInput", "PassWord", sDB_CheckInput.PassWord ?? "",  true))
					throw new System.Exception("/CI3GS/SW/DB_CheckInput/PassWord");
			
				return true;
			}
			catch (System.Exception e) {
				// Logs the whole exception through string.Format rather than only its Message, so
				// the text includes the exception type, and a stack trace when one exists.
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", Method_Name, string.Format("Fatal Error: {0}", e));

				return false;
			}
		}

		/// <summary>
		/// Writes the Data section under /CI3GS/SW/Data: Enable, TargetType and TargetPath. All
		/// three writes are attempted, and any failed write, null navigator or exception gives
		/// false.
		/// </summary>
		private static bool XMLDOM_bSave_Data(XPathNavigator navigator, FileConfig.Data sDataVal) {
			const string strMethod = "XMLDOM_bSave_Data";
			try {
				string strMessage;

				bool bAlright_Data;

				DebugView.MsgTypes eMsgType;

				strMessage = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);

				bAlright_Data = true;
				eMsgType = DebugView.MsgTypes.InfoEx;

				if (navigator == null) {
					bAlright_Data = false;
				}
				if (!bAlright_Data) {
					strMessage = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				}
				if (bAlright_Data) {
					string strType = "";
					// TextFile, TextFileEx and TextFileTree map to their own names, and any other
					// target type falls back to its enum name. The stored text therefore always
					// equals the enum member name.
					switch (sDataVal.eTargetType) {
						case DataTargetTypes.TextFile: { strType = "TextFile"; break; }
						case DataTargetTypes.TextFileEx: { strType = "TextFileEx"; break; }
						case DataTargetTypes.TextFileTree: { strType = "TextFileTree"; break; }
						default: { strType = sDataVal.eTargetType.ToString(); break; }
					}
					bAlright_Data = XMLDOM_bSetVal(navigator, "/CI3GS/SW/Data", "Enable", sDataVal.bEnable.ToString(), true);

					bAlright_Data &= XMLDOM_bSetVal(navigator, "/CI3GS/SW/Data", "TargetType", strType, true);
					bAlright_Data &= XMLDOM_bSetVal(navigator, "/CI3GS/SW/Data", "TargetPath", sDataVal.strTargetPath, true);
				}
				if (bAlright_Data) {
					strMessage = "End(OK).";
					eMsgType = DebugView.MsgTypes.Info;
				}
				else {
					strMessage = "End(Error)...";
					eMsgType = DebugView.MsgTypes.Warning;
				}
				DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strMessage);
				return bAlright_Data;
			}
			catch (System.Exception ex) {
				string strError = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", strMethod, strError);
				return false;
			}
		}
	#endregion
	}
}
