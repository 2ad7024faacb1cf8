/*
 * Reads the database section of an XML configuration through an XPathNavigator into a DB value and
 * a parallel DB_map whose boolean flags record which fields were actually found. Each access
 * string is read by absolute path and trimmed. The CheckCompany and CustomerCredit rule lists are
 * then walked, and each Rule goes to a slot chosen by its Name, which may be a number or a
 * lowercase label. Results are built in local copies and copied to the ref outputs only when the
 * navigator is non-null, so a failed call leaves the caller's values untouched. The return value
 * says whether loading ran, and bLoadOK says whether each required read succeeded.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using DalriNia.Utils.DebugViewer;

namespace DalriNia
{
	public partial class FileConfig
	{

		/// <summary>
		/// Returns false only for a null navigator or an exception escaping to the outer catch;
		/// missing or bad nodes leave it true and are reported through bLoadOK instead.
		/// </summary>
		private static bool XMLDOM_bLoad_db(XPathNavigator navigator, ref DB sDBVal, ref DB_map sDBMap, ref bool bLoadOK)
		{
			try
			{
				bool bOK, bLOK, bOKx, bTmp;
				int iTmp;
				String sSubPath, sTmp;
				System.Text.StringBuilder sbxTmp;
				DebugView.MsgTypes DebugMsgTyp;

				// One buffer serves every XMLDOM_bGetVal call; each access block empties it with
				// Remove(0, Length) before reading, so text from an earlier node is not carried
				// into the next.
				sbxTmp = new System.Text.StringBuilder(1024);

				sTmp = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_db", sTmp);

				/*	checking calling vars
				*/
				bLOK = true;
				// bLoadOK is cleared before any work, so an early return, including the outer
				// catch, reports the section as not loaded.
				bLoadOK = false;
				// bOKx starts true and any failing access node, threshold, unknown rule name or
				// rule iteration exception turns it false; it becomes bLoadOK at the end.
				bOKx = true;
				sSubPath = "";

				/*	initialize vars
				*/
				DB sDBxVal = new DB(0);
				// Values and flags are gathered here and handed to sDBVal and sDBMap only in the
				// final block, so the caller never sees a half-filled result.
				DB_map sDBxMap = new DB_map(0);

				/*	INIT input vars
				*/
				if (navigator == null) { bLOK = false; }

				// With a null navigator every block below is skipped, the outputs are not assigned
				// and the method returns false.
				if (bLOK == false)
				{
					sTmp = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
									"FileCfg", "XMLDOM_bLoad_db", sTmp);
				}

				/*	br: [DB/Access/UserName_BI]
				*/
				if (bLOK == true)
				{
					bOK = true;
					sbxTmp.Remove(0, sbxTmp.Length);
					bOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/DB/Access/UserName_BI", sbxTmp);

					if (bOK == true)
					{
						sTmp = sbxTmp.ToString().Trim();
						if (sTmp == null) { bOK = false; }

						if (bOK == true)
						{
							lock (lockGenAccess)
							{
								sDBxVal.Access.strUserName_BI = sTmp;
								sDBxMap.Access.bLoaded_UserName_BI = true;
							}

							DebugMsgTyp = DebugView.MsgTypes.Info;
							sTmp = "Node [SW/DB/Access/UserName_BI]: OK - " + sTmp;
						}
						else
						{
							DebugMsgTyp = DebugView.MsgTypes.Warning;
							sTmp = "Node [SW/DB/Access/UserName_BI]: Value mismatch - " + sTmp;
						}
						DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_db", sTmp);
					}

					// A missing node marks the whole load as incomplete but does not stop the
					// later blocks, so the remaining values are still read and stored.
					if (bOK == false)
					{
						bOKx = false;
					}
				}

				/*	br: [/CI3GS/SW/DB/Access/Password_BI]
				*/
				if (bLOK == true)
				{
					bOK = true;
					sbxTmp.Remove(0, sbxTmp.Length);
					bOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/DB/Access/Password_BI", sbxTmp);

					if (bOK == true)
					{
						sTmp = sbxTmp.ToString().Trim();
						if (sTmp == null) { bOK = false; }

						if (bOK == true)
						{
							sDBxVal.Access.strPassword_BI = sTmp;
							sDBxMap.Access.bLoaded_Password_BI = true;

							DebugMsgTyp = DebugView.MsgTypes.Info;
							// The password value is replaced by asterisks so it is not written to
							// the debug output.
							sTmp = "Node [SW/DB/Access/Password_BI]: OK - ***";
						}
						else
						{
							DebugMsgTyp = DebugView.MsgTypes.Warning;
							sTmp = "Node [SW/DB/Access/Password_BI]: Value mismatch - " + sTmp;
						}

						DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_db", sTmp);
					}

					if (bOK == false)
					{
						bOKx = false;
					}
				}

				/*	br: [/CI3GS/SW/DB/Access/SubsCode_BI]
				*/
				if (bLOK == true)
				{
					bOK = true;
					sbxTmp.Remove(0, sbxTmp.Length);
					bOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/DB/Access/SubsCode_BI", sbxTmp);

					if (bOK == true)
					{
						sTmp = sbxTmp.ToString().Trim();
						if (sTmp == null) { bOK = false; }

						if (bOK == true)
						{
							sDBxVal.Access.strSubsCode_BI = sTmp;
							sDBxMap.Access.bLoaded_SubsCode_BI = true;

							DebugMsgTyp = DebugView.MsgTypes.Info;
							sTmp = "Node [SW/DB/Access/SubsCode_BI]: OK - " + sTmp;
						}
						else
						{
							DebugMsgTyp = DebugView.MsgTypes.Warning;
							sTmp = "Node [SW/DB/Access/SubsCode_BI]: Value mismatch - " + sTmp;
						}

						DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_db", sTmp);
					}

					if (bOK == false)
					{
						bOKx = false;
					}
				}

				/*	br: [/CI3GS/SW/DB/Access/UserName_CS]
				*/
				if (bLOK == true)
				{
					bOK = true;
					sbxTmp.Remove(0, sbxTmp.Length);
					bOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/DB/Access/UserName_CS", sbxTmp);

					if (bOK == true)
					{
						sTmp = sbxTmp.ToString().Trim();
						if (sTmp == null) { bOK = false; }

						if (bOK == true)
						{
							sDBxVal.Access.strUserName_CS = sTmp;
							sDBxMap.Access.bLoaded_UserName_CS = true;

							DebugMsgTyp = DebugView.MsgTypes.Info;
							sTmp = "Node [SW/DB/Access/UserName_CS]: OK - " + sTmp;
						}
						else
						{
							DebugMsgTyp = DebugView.MsgTypes.Warning;
							sTmp = "Node [SW/DB/Access/UserName_CS]: Value mismatch - " + sTmp;
						}

						DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_db", sTmp);
					}

					if (bOK == false)
					{
						bOKx = false;
					}
				}

				/*	br: [/CI3GS/SW/DB/Access/Password_CS]
				*/
				if (bLOK == true)
				{
					bOK = true;
					sbxTmp.Remove(0, sbxTmp.Length);
					bOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/DB/Access/Password_CS", sbxTmp);

					if (bOK == true)
					{
						sTmp = sbxTmp.ToString().Trim();
						if (sTmp == null) { bOK = false; }

						if (bOK == true)
						{
							sDBxVal.Access.strPassword_CS = sTmp;
							sDBxMap.Access.bLoaded_Password_CS = true;

							DebugMsgTyp = DebugView.MsgTypes.Info;
							// As with Password_BI, the value is masked in the log.
							sTmp = "Node [SW/DB/Access/Password_CS]: OK - ***";
						}
						else
						{
							DebugMsgTyp = DebugView.MsgTypes.Warning;
							sTmp = "Node [SW/DB/Access/Password_CS]: Value mismatch - " + sTmp;
						}

						DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_db", sTmp);
					}

					if (bOK == false)
					{
						bOKx = false;
					}
				}

				/*	br: [/CI3GS/SW/DB/Access/SubsCode_CS]
				*/
				if (bLOK == true)
				{
					bOK = true;
					sbxTmp.Remove(0, sbxTmp.Length);
					bOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/DB/Access/SubsCode_CS", sbxTmp);

					if (bOK == true)
					{
						sTmp = sbxTmp.ToString().Trim();
						if (sTmp == null) { bOK = false; }

						if (bOK == true)
						{
							sDBxVal.Access.strSubsCode_CS = sTmp;
							sDBxMap.Access.bLoaded_SubsCode_CS = true;

							DebugMsgTyp = DebugView.MsgTypes.Info;
							sTmp = "Node [SW/DB/Access/SubsCode_CS]: OK - " + sTmp;
						}
						else
						{
							DebugMsgTyp = DebugView.MsgTypes.Warning;
							sTmp = "Node [SW/DB/Access/SubsCode_CS]: Value mismatch - " + sTmp;
						}

						DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_db", sTmp);
					}

					if (bOK == false)
					{
						bOKx = false;
					}
				}

				/*	br: [/CI3GS/SW/DB/Access/PermissionCode]
				*/
				if (bLOK == true)
				{
					bOK = true;
					sbxTmp.Remove(0, sbxTmp.Length);
					bOK = XMLDOM_bGetVal(navigator, "/CI3GS/SW/DB/Access/PermissionCode", sbxTmp);

					if (bOK == true)
					{
						sTmp = sbxTmp.ToString().Trim();
						if (sTmp == null) { bOK = false; }

						if (bOK == true)
						{
							sDBxVal.Access.strPermissionCode = sTmp;
							sDBxMap.Access.bLoaded_PermissionCode = true;

							DebugMsgTyp = DebugView.MsgTypes.Info;
							sTmp = "Node [SW/DB/Access/PermissionCode]: OK - " + sTmp;
						}
						else
						{
							DebugMsgTyp = DebugView.MsgTypes.Warning;
							sTmp = "Node [SW/DB/Access/PermissionCode]: Value mismatch - " + sTmp;
						}

						DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_db", sTmp);
					}

					if (bOK == false)
					{
						bOKx = false;
					}
				}


				/*	br: [/CI3GS/SW/DB/CheckCompany_Rules/Rule
				       /Name|Amount|Period|Importance]
				*/
				if (bLOK == true)
				{
					/*	INIT local/transient vars
					*/
					DB_CC_Rule sDB_CC_RuleVal = new DB_CC_Rule(0);
					// These locals are recreated for every Rule inside the loop, so a field
					// missing from one Rule keeps its default instead of the previous Rule's
					// value.
					DB_CC_Rule_map sDB_CC_RuleMap = new DB_CC_Rule_map(0);

					bOK = true;
					iTmp = 0;
					sTmp = "";

					try
					{
						// When no Rule element matches, the loop body never runs, bOKx is
						// unchanged and every rule slot keeps its default from DB(0).
						XPathNodeIterator iterator = navigator.Select("/CI3GS/SW/DB/CheckCompany_Rules/Rule");

						while (iterator.MoveNext())
						{
							bOK = false;
							sTmp = "";
							sDB_CC_RuleVal = new DB_CC_Rule(0);
							sDB_CC_RuleMap = new DB_CC_Rule_map(0);

							// Pointing navigator at the current Rule lets the relative paths such
							// as "./Name" resolve inside that Rule; later reads use paths starting
							// with '/', which XPath resolves from the document root wherever the
							// navigator stands.
							navigator = iterator.Current;

							/*	Rule/Name
							*/
							bOK = XMLDOM_bGetVal(navigator, "./Name", sbxTmp);

							if (bOK == true)
							{
								// Lowercasing and trimming make the Name match case-insensitively,
								// e.g. " Grade " and "GRADE" both become "grade".
								sTmp = sbxTmp.ToString().ToLower();
								sTmp = sTmp.Trim();
							}

							/*	Rule/Amount
							*/
						    bOK = XMLDOM_bGetVal_int(navigator, "./Amount", ref iTmp);

							if (bOK == true)
							{
								// A failed Amount, Period or Importance read only leaves its map
								// flag false; it does not clear bOKx, so a Rule with a known Name
								// still counts as loaded.
								sDB_CC_RuleVal.iAmount = iTmp;
								sDB_CC_RuleMap.bLoaded_Amount = true;
							}

							/* Rule/Period
							*/
							bOK = XMLDOM_bGetVal_int(navigator, "./Period", ref iTmp);

							if (bOK == true)
							{
								sDB_CC_RuleVal.iPeriod = iTmp;
								sDB_CC_RuleMap.bLoaded_Period = true;
							}

							/*	Rule/Importance
							*/
							bOK = XMLDOM_bGetVal_int(navigator, "./Importance", ref iTmp);

							if (bOK == true)
							{
								sDB_CC_RuleVal.iImportance = iTmp;
								sDB_CC_RuleMap.bLoaded_Importance = true;
							}

							/*	combine readings to right packet
							*/
							bTmp = true;

							// A Name given as a number or a label picks the same slot, e.g. "5" or
							// "Payments Lag" both land in PaymentsLag; a repeated Name overwrites
							// the earlier Rule, since rules are stored in document order.
							if (sTmp == "1" || sTmp == "grade")
							{
								sDBxVal.CC_Rules.Grade = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.Grade = sDB_CC_RuleMap;
							}
							else if (sTmp == "2" || sTmp == "rank against branch")
							{
								sDBxVal.CC_Rules.RankAgainstBranch = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.RankAgainstBranch = sDB_CC_RuleMap;
							}
							else if (sTmp == "3" || sTmp == "limited accounts")
							{
								sDBxVal.CC_Rules.LimitedAccounts = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.LimitedAccounts = sDB_CC_RuleMap;
							}
							else if (sTmp == "4" || sTmp == "legal status")
							{
								sDBxVal.CC_Rules.LegalStatus = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.LegalStatus = sDB_CC_RuleMap;
							}
							else if (sTmp == "5" || sTmp == "payments lag")
							{
								sDBxVal.CC_Rules.PaymentsLag = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.PaymentsLag = sDB_CC_RuleMap;
							}
							else if (sTmp == "6" || sTmp == "legal claims")
							{
								sDBxVal.CC_Rules.LegalClaims = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.LegalClaims = sDB_CC_RuleMap;
							}
							else if (sTmp == "7" || sTmp == "returned cheques")
							{
								sDBxVal.CC_Rules.ReturnedCheques = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.ReturnedCheques = sDB_CC_RuleMap;
							}
							else if (sTmp == "8" || sTmp == "alerts")
							{
								sDBxVal.CC_Rules.Alerts = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.Alerts = sDB_CC_RuleMap;
							}
							else if (sTmp == "9" || sTmp == "severe alerts")
							{
								sDBxVal.CC_Rules.SevereAlerts = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.SevereAlerts = sDB_CC_RuleMap;
							}
							else if (sTmp == "10" || sTmp == "rank")
							{
								sDBxVal.CC_Rules.Rank = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.Rank = sDB_CC_RuleMap;
							}
							else if (sTmp == "11" || sTmp == "seniority")
							{
								sDBxVal.CC_Rules.Seniority = sDB_CC_RuleVal;
								sDBxMap.CC_Rules.Seniority = sDB_CC_RuleMap;
							}
							else
							{
								// An unknown or missing Name (sTmp stays "" when the Name read
								// fails) stores nothing and fails the whole load via bOKx.
								bTmp = false;

								sTmp = "Nodes [SW/DB/CheckCompany_Rules/Rule]: Unknown Rule-Name..." + sTmp;
								DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
												"FileCfg", "XMLDOM_bLoad_db", sTmp);
							}

							if (bTmp == true)
							{
								// Fields not loaded print as X, e.g. "Rule[grade]-> Amount=3 ,
								// Period=X , Importance=1".
								sTmp = "Nodes [SW/DB/CheckCompany_Rules/Rule]: OK - Rule[" + sTmp + "]-> Amount=";
								sTmp += (sDB_CC_RuleMap.bLoaded_Amount == true) ? sDB_CC_RuleVal.iAmount.ToString() : "X";
								sTmp += " , Period=";
								sTmp += (sDB_CC_RuleMap.bLoaded_Period == true) ? sDB_CC_RuleVal.iPeriod.ToString() : "X";
								sTmp += " , Importance=";
								sTmp += (sDB_CC_RuleMap.bLoaded_Importance == true) ? sDB_CC_RuleVal.iImportance.ToString() : "X";
								DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
												"FileCfg", "XMLDOM_bLoad_db", sTmp);
							}

							if (bTmp == false) { bOKx = false; }
						}
					}
					catch (Exception x)
					{
						// Rules stored before the exception stay in sDBxVal and are still handed
						// out, but bLoadOK will be false.
						bOK = false;
						bOKx = false;

						sTmp = "Nodes [SW/DB/CheckCompany_Rules/Rule]: Mismatch..." + x.Message;
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_db", sTmp);
					}

				}

				/*	br: [/CI3GS/SW/DB/CheckCompany_Rules/Threshold]
				*/
				if (bLOK == true)
				{
					bOK = true;
					iTmp = 0;
					// Unlike the rule fields, a missing or non-integer threshold fails the whole
					// load.
					bOK = XMLDOM_bGetVal_int(navigator, "/CI3GS/SW/DB/CheckCompany_Rules/Threshold", ref iTmp);

					if (bOK == true)
					{
						sDBxVal.CC_Rules.iThreshold = iTmp;
						sDBxMap.CC_Rules.bLoaded_Threshold = true;

						DebugMsgTyp = DebugView.MsgTypes.Info;
						sTmp = "OK - " + iTmp.ToString();
					}
					else
					{
						DebugMsgTyp = DebugView.MsgTypes.Warning;
						sTmp = "Value mismatch...";
					}

					if (bOK == false) { bOKx = false; }

					// The node prefix is added after the branch so both the OK and the mismatch
					// text carry it.
					sTmp = "Node [SW/DB/CheckCompany_Rules/Threshold]: " + sTmp;
					DebugView.Write(DebugMsgTyp, DebugView.MsgSubTypes.None,
									"FileCfg", "XMLDOM_bLoad_db", sTmp);
				}


				/*	br: [/CI3GS/SW/DB/CustomerCredit_Rules/Rule
				       /Name|Period]
				*/
				if (bLOK == true)
				{
					bOK = true;
					// bInmTmp and iInmTmp hold this Rule's Period and are reset at the start of
					// each iteration, so one Rule never inherits another's Period.
					Boolean bInmTmp = false;
					iTmp = 0;
					Int32 iInmTmp = 0;
					sTmp = "";

					try
					{
						XPathNodeIterator iterator = navigator.Select("/CI3GS/SW/DB/CustomerCredit_Rules/Rule");

						while (iterator.MoveNext())
						{
							bOK = false;
							bInmTmp = false;
							sTmp = "";
							iInmTmp = 0;

							navigator = iterator.Current;

							/*	Rule/Name
							*/
							bOK = XMLDOM_bGetVal(navigator, "./Name", sbxTmp);

							if (bOK == true)
							{
								sTmp = sbxTmp.ToString().ToLower();
								sTmp = sTmp.Trim();
							}

							/*	Rule/Period
							*/
						    bOK = XMLDOM_bGetVal_int(navigator, "./Period", ref iTmp);

							if (bOK == true)
							{
								iInmTmp = iTmp;
								bInmTmp = true;
							}

							/*	combine readings to right packet
							*/
							bTmp = true;

							// Labels here have no spaces, so after lowercasing "IsraelBank"
							// matches but "Israel Bank" falls to the unknown-name branch.
							if (sTmp == "1" || sTmp == "banks")
							{
								// Only the Period is kept; a known Name without a Period leaves
								// the field and flag unset, still counts as success and logs
								// Period=X.
								if (bInmTmp == true) { sDBxVal.CR_Rules.iBanks = iInmTmp; sDBxMap.CR_Rules.bLoaded_Banks = true; }
							}
							else if (sTmp == "2" || sTmp == "israelbank")
							{
								if (bInmTmp == true) { sDBxVal.CR_Rules.iIsraelBank = iInmTmp; sDBxMap.CR_Rules.bLoaded_IsraelBank = true; }
							}
							else if (sTmp == "3" || sTmp == "officialreceiver")
							{
								if (bInmTmp == true) { sDBxVal.CR_Rules.iOfficialReceiver = iInmTmp; sDBxMap.CR_Rules.bLoaded_OfficialReceiver = true; }
							}
							else if (sTmp == "4" || sTmp == "collectionagency")
							{
								if (bInmTmp == true) { sDBxVal.CR_Rules.iCollectionAgency = iInmTmp; sDBxMap.CR_Rules.bLoaded_CollectionAgency = true; }
							}
							else if (sTmp == "5" || sTmp == "courts")
							{
								if (bInmTmp == true) { sDBxVal.CR_Rules.iCourts = iInmTmp; sDBxMap.CR_Rules.bLoaded_Courts = true; }
							}
							else if (sTmp == "6" || sTmp == "sources")
							{
								if (bInmTmp == true) { sDBxVal.CR_Rules.iSources = iInmTmp; sDBxMap.CR_Rules.bLoaded_Sources = true; }
							}
							else
							{
								bTmp = false;

								sTmp = "Nodes [SW/DB/CustomerCredit_Rules/Rule]: Unknown Rule-Name..." + sTmp;
								DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
												"FileCfg", "XMLDOM_bLoad_db", sTmp);
							}

							if (bTmp == true)
							{
								sTmp = "Nodes [SW/DB/CustomerCredit_Rules/Rule]: OK - Rule[" + sTmp + "]-> Period=";
								sTmp += (bInmTmp == true) ? iInmTmp.ToString() : "X";
								DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
												"FileCfg", "XMLDOM_bLoad_db", sTmp);
							}

							if (bTmp == false) { bOKx = false; }
						}
					}
					catch (Exception x)
					{
						bOK = false;
						bOKx = false;

						sTmp = "Nodes [SW/DB/CustomerCredit_Rules/Rule]: Mismatch..." + x.Message;
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
										"FileCfg", "XMLDOM_bLoad_db", sTmp);
					}

				}

				/*	packages readings to output
				*/
				if (bLOK == true)
				{
					// Reached only with a non-null navigator; the outputs receive everything
					// gathered, even when some nodes failed.
					sDBVal = sDBxVal;
					sDBMap = sDBxMap;
					bLoadOK = bOKx;
				}

				/*	relief
				*/
				sTmp = "End (bOK=" + bLOK.ToString() + ").";
				DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_db", sTmp);

				// bLOK only reflects the navigator check here; partial failures are visible only
				// through bLoadOK.
				return (bLOK);
			}
			catch (Exception x)
			{
				// The outputs are not assigned here, and bLoadOK keeps the false set at the start.
				String strMsg = "Fatal Error..." + x.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
								"FileCfg", "XMLDOM_bLoad_db", strMsg);
				return (false);
			}
		}

	}
}
