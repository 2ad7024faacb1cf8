/*
 * Reads the GUI section of the XML configuration into a GUI value and its GUI_map of loaded flags.
 * The DateField text is mapped to a GUIDateFieldInitTypes value, then the option field list is
 * loaded by XMLDOM_bLoad_GUI_OptFields and copied, keyed by strID, into the local GUI value. The
 * outputs are assigned only when the option fields loaded and copied without a failure, so the
 * return value covers them as well as the navigator check.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.XPath;
using DalriNia.Utils.DebugViewer;

namespace DalriNia
{
	public partial class FileConfig
	{

		/// <summary>
		/// bLoadOK is set true by a valid DateField and then passed on by ref to
		/// XMLDOM_bLoad_GUI_OptFields; its value after that call decides whether the result is
		/// kept.
		/// </summary>
		private static bool XMLDOM_bLoad_GUI(XPathNavigator navigator, ref DalriNia.FileConfig.GUI sGUIVal, ref DalriNia.FileConfig.GUI_map sGUIMap, ref bool bLoadOK)
		{
			try
			{

				bool bLOK, bOK;
				string sTmp;
				System.Text.StringBuilder sbTmpx = new System.Text.StringBuilder(1024);

				/*	debug-msg
				*/
				sTmp = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_GUI", sTmp);

				/*	checking calling vars
				*/
				bLOK = true;
				bLoadOK = false;

				/*	initialize vars
				*/
				FileConfig.GUI sGUIxVal = new FileConfig.GUI(0);
				DebugView.MsgTypes DebugMsgTyp;
				FileConfig.GUI_map sGUIxMap = new FileConfig.GUI_map(0);

				/*	INIT input vars
				*/
				if (navigator == null) { bLOK = false; }

				if (bLOK == false)
				{
					sTmp = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
									"FileCfg", "XMLDOM_bLoad_GUI", sTmp);
				}

				/*	br: [/CI3GS/SW/GUI/DateField]
				*/

				if (bLOK == true)
				{
					bOK = true;
					FileConfig.GUIDateFieldInitTypes eValTmp = FileConfig.GUIDateFieldInitTypes.Blank;
					sbTmpx.Remove(0, sbTmpx.Length);
					bOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/GUI/DateField", sbTmpx);

					if (bOK == true)
					{
						sTmp = sbTmpx.ToString().ToLower().Trim();

						// The word or the digit is accepted, e.g. "Today" or "1" both give Today;
						// any other text logs a warning and leaves the field and flag unset.
						if (sTmp == "blank" || sTmp == "0")
						{
							eValTmp = FileConfig.GUIDateFieldInitTypes.Blank;
						}
						else if (sTmp == "today" || sTmp == "1")
						{
							eValTmp = FileConfig.GUIDateFieldInitTypes.Today;
						}
						else if (sTmp == "auto" || sTmp == "2")
						{
							eValTmp = FileConfig.GUIDateFieldInitTypes.Auto;
						}
						else
						{
							bOK = false;
						}

						if (bOK == true)
						{
							sGUIxVal.eDateFieldInitTyp = eValTmp;
							sGUIxMap.bLoaded_DateFieldInitTyp = true;

							DebugMsgTyp = DebugView.MsgTypes.Info;
							sTmp = "Node [SW/GUI/DateField]: OK - " + eValTmp.ToString();
							bLoadOK = true;
						}
						else
						{
							DebugMsgTyp = DebugView.MsgTypes.Warning;
							sTmp = "Node [SW/GUI/DateField]: Value mismatch - " + sTmp;
						}
						DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_GUI", sTmp);

					}

				}


				/*	br: [/CI3GS/SW/GUI/OptionFields/Field]
				*/
				if (bLOK == true)
				{
					bool bInmTmp;
					List<OptionField> arrOptionInmTmp = new List<OptionField>();
					ArrayList arrMapTmp = new ArrayList(0);

					bInmTmp = XMLDOM_bLoad_GUI_OptFields(navigator, ref arrOptionInmTmp, ref arrMapTmp, ref bLoadOK);

					if (bInmTmp == true)
					{
						try
						{
							// If any Add throws, the catch empties both collections, so no partly
							// copied list reaches the output.
							arrOptionInmTmp.ForEach(o => sGUIxVal.OptionFields.Add(o.strID, o));
							sGUIxMap.OptionFields.AddRange(arrMapTmp);

							DebugMsgTyp = DebugView.MsgTypes.Info;
							sTmp = "\"GUI-OptionFields\" packet loaded [" + sGUIxVal.OptionFields.Count.ToString() + "].";

							// A false bLoadOK after the option loader makes the whole call fail,
							// so the caller's GUI values stay as they were.
							if (bLoadOK == false) { bLOK = false; sTmp += " [DefValsUsed]"; }
						}
						catch (Exception x)
						{
							bLOK = false;

							sGUIxVal.OptionFields.Clear();
							sGUIxMap.OptionFields = new ArrayList(0);

							DebugMsgTyp = DebugView.MsgTypes.Warning;
							sTmp = "\"GUI-OptionFields\" packet copying mismatch..." + x.Message;
						} // try
					}
					else
					{
						bLOK = false;

						DebugMsgTyp = DebugView.MsgTypes.Warning;
						sTmp = "\"GUI-OptionFields\" packet load mismatch...";
					}

					DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
									"FileCfg", "XMLDOM_bLoad_GUI", sTmp);
				}

				/*	packages readings to output
				*/
				if (bLOK == true)
				{
					sGUIVal = sGUIxVal;
					sGUIMap = sGUIxMap;
				}

				/*	relief
				*/
				sTmp = "End (bOK=" + bLOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
				DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_GUI", sTmp);

				return (bLOK);
			}
			catch (Exception x)
			{
				String strMsg = "Fatal Error..." + x.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_GUI", strMsg);
				return (false);
			}
		}

	}
}
