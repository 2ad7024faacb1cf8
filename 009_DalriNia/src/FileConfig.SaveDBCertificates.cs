/*
 * Writes in-memory configuration sections into an XML document through an XPathNavigator: database
 * access values and rule tables, per-bank certificate entries, keyboard programs, and input/output
 * file settings. Each method follows one pattern. It logs a start message and checks its inputs.
 * It writes single values with XMLDOM_bSetVal, or writes repeated keyed elements by locating the
 * element with XMLDOM_ClusterItem_eSet and filling its children with XMLDOM_bSetTagByNav. It folds
 * every result into a boolean, logs an end message at Info or Warning, and returns that boolean.
 * Any exception is caught, logged at Error level with its message, and turned into a false return.
 */
using System;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Collections;

using DalriNia.Utils.DebugViewer;

namespace DalriNia
{
	public partial class FileConfig
	{
		//
		// Supporting functions...
		//

		private static bool XMLDOM_bSave_db(XPathNavigator navigator, FileConfig.DB sDBVal)
		{
			// Writes three groups in a fixed order: access values, then company-check rules, then
			// customer-credit rules. Each group keeps its own flag, so a failure in one group does
			// not stop the later groups from being written. The three flags are combined only at
			// the end.
			try
			{
				string strInfo = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_db", strInfo);

				// Local Vars Definition...
				bool bRtnVal = true;
				// Despite its name, this flag holds the result of whichever rule is being written
				// in both rule groups, not only the Grade rule. Each successful lookup overwrites
				// it before it is read.
				bool bRtnVal_Grade = true;
				bool bRtnVal_Access = true;
				bool bRtnVal_CheckCompany = true;
				bool bRtnVal_CustomerCredit = true;

				string strTmpVal = "";

				int iTmpVal = 0;

				// Holds the rule being written at the moment. The initial value is replaced before
				// every use.
				DB_CC_Rule strTmpVal_CCRules = new DB_CC_Rule(0);

				// Starts at InfoEx and is set to Info on success or Warning on failure before the
				// closing log line.
				DebugView.MsgTypes eDbgLevel = DebugView.MsgTypes.InfoEx;

				// Supporting Vars Definition...
				XPathNavigator nRule = null;

				// ---------------
				// 1. Check if input vars are valid...
				// ---------------
				if (navigator == null)
					bRtnVal = false;

				// Only a null navigator is rejected here; sDBVal is not checked before its fields
				// are read.
				if (!bRtnVal)
				{
					strInfo = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_db", strInfo);
				}

				// ---------------
				// 2. Access...
				// ---------------
				if (bRtnVal)
				{
					// All three access groups share the parent path "/CD2TR/WP/SJ/Waywlk". One
					// failed write clears bRtnVal_Access, and the writes after it still run.
					bRtnVal_Access = true;

					// BI
					{
						// The BI, CS and BA blocks differ only in the source field and the child
						// tag name. Each value passes through strTmpVal unchanged, with no
						// conversion or trimming.
						strTmpVal = sDBVal.Access.strUserName_BI;
						bRtnVal_Access &= XMLDOM_bSetVal(navigator, "/CD2TR/WP/SJ/Waywlk", "UserName_BI", strTmpVal, true);
						strTmpVal = sDBVal.Access.strPassword_BI;
						bRtnVal_Access &= XMLDOM_bSetVal(navigator, "/CD2TR/WP/SJ/Waywlk", "Password_BI", strTmpVal, true);
						strTmpVal = sDBVal.Access.strSubsCode_BI;
						bRtnVal_Access &= XMLDOM_bSetVal(navigator, "/CD2TR/WP/SJ/Waywlk", "SubsCode_BI", strTmpVal, true);
					}

					// CS
					{
						strTmpVal = sDBVal.Access.strUserName_CS;
						bRtnVal_Access &= XMLDOM_bSetVal(navigator, "/CD2TR/WP/SJ/Waywlk", "UserName_CS", strTmpVal, true);
						strTmpVal = sDBVal.Access.strPassword_CS;
						bRtnVal_Access &= XMLDOM_bSetVal(navigator, "/CD2TR/WP/SJ/Waywlk", "Password_CS", strTmpVal, true);
						strTmpVal = sDBVal.Access.strSubsCode_CS;
						bRtnVal_Access &= XMLDOM_bSetVal(navigator, "/CD2TR/WP/SJ/Waywlk", "SubsCode_CS", strTmpVal, true);
					}

					// BA
					{
						strTmpVal = sDBVal.Access.strPermissionCode;
						bRtnVal_Access &= XMLDOM_bSetVal(navigator, "/CD2TR/WP/SJ/Waywlk", "PermissionCode", strTmpVal, true);
					}
				}

				// ---------------
				// 3. CheckCompany...
				// ---------------
				if (bRtnVal)
				{
					// Reset so the group starts as successful; the threshold write below decides
					// its first real value.
					bRtnVal_CheckCompany = true;

					// Threshold
					{
						// This is a plain assignment, not &=, so the threshold result becomes the
						// starting value of the group flag. The rule writes below can only set it
						// to false and never back to true.
						bRtnVal_CheckCompany = XMLDOM_bSetVal(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Threshold", sDBVal.CC_Rules.iThreshold.ToString(), true);
					}


					// Rule Nodes (Group...)
					{
						// One status variable is shared by the eleven rule lookups below, and each
						// lookup overwrites it.
						FileConfig.XMLFileStatus retXMLReadStatus;

						// 1. Grade
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "Grade", ref nRule, true);
						// Every status value ordered below Err_Start counts as a usable rule
						// node, so this test depends on the declared order of the XMLFileStatus
						// values. Adding a status value on the wrong side of Err_Start
						// changes which results are treated as success.
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							// The three values of the matched rule are converted with ToString and
							// stored as the text of child tags of the node returned through nRule.
							strTmpVal_CCRules = sDBVal.CC_Rules.Grade;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						// A rule fails the group either when its lookup status is at or above
						// Err_Start or when any of its three tag writes failed. For example, if
						// the lookup succeeds but the Period write fails, bRtnVal_Grade becomes
						// false and so does bRtnVal_CheckCompany. On a failed lookup the writes
						// are skipped and bRtnVal_Grade keeps an older value, which does not
						// matter because the first condition already fails the group.
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 2. RankAgainstBranch
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "rank against branch", ref nRule, true);
						// The same pattern repeats for every rule; only the Name value passed and
						// the CC_Rules field change. These Name values are lower case with spaces,
						// unlike "Grade" above, and are passed exactly as written.
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.RankAgainstBranch;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 3. LimitedAccounts
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "limited accounts", ref nRule, true);
						// A failure recorded by an earlier rule is never cleared by a later
						// success, since these checks only ever assign false to the group flag.
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.LimitedAccounts;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 4. LegalStatus
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "legal status", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.LegalStatus;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 5. PaymentsLag
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "payments lag", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.PaymentsLag;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 6. LegalClaims
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "legal claims", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.LegalClaims;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 7. ReturnedCheques
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "returned cheques", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.ReturnedCheques;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 8. Alerts
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "alerts", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.Alerts;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 9. SevereAlerts
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "severe alerts", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.SevereAlerts;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 10. Rank
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "rank", ref nRule, true);
						// "rank" and "rank against branch" are passed as distinct Name values and
						// fill different fields, Rank and RankAgainstBranch.
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.Rank;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;

						// 11. Seniority
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CheckCompany_Rules", "Rule", "Name", "seniority", ref nRule, true);
						// This is the last of the eleven company-check rules. Adding a rule means
						// adding another block with its own Name value and CC_Rules field.
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							strTmpVal_CCRules = sDBVal.CC_Rules.Seniority;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Amount", strTmpVal_CCRules.iAmount.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Period", strTmpVal_CCRules.iPeriod.ToString(), true);
							bRtnVal_Grade &= XMLDOM_bSetTagByNav(nRule, "Importance", strTmpVal_CCRules.iImportance.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CheckCompany = false;
					}
				}

				// ---------------
				// 4. CustomerCredit...
				// ---------------
				if (bRtnVal)
				{
					// Customer-credit rules carry a single Period value each, held in iTmpVal and
					// converted with ToString for the tag.
					bRtnVal_CustomerCredit = true;

					// Rule Nodes
					{
						FileConfig.XMLFileStatus retXMLReadStatus;

						// 1. Banks
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CustomerCredit_Rules", "Rule", "Name", "Banks", ref nRule, true);
						// Uses the same lookup-then-write pattern as the company-check rules, but
						// under CustomerCredit_Rules and with capitalised Name values.
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							// For example, an iBanks value of 12 is written as the Period text
							// "12" of the rule whose Name is "Banks".
							iTmpVal = sDBVal.CR_Rules.iBanks;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Period", iTmpVal.ToString(), true);
						}
						// A successful lookup always reassigns bRtnVal_Grade. A value left over
						// from the company-check section survives only after a failed lookup, and
						// that case already fails the group through the first condition.
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CustomerCredit = false;

						// 2. IsraelBank
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CustomerCredit_Rules", "Rule", "Name", "IsraelBank", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							iTmpVal = sDBVal.CR_Rules.iIsraelBank;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Period", iTmpVal.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CustomerCredit = false;

						// 3. OfficialReceiver
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CustomerCredit_Rules", "Rule", "Name", "OfficialReceiver", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							iTmpVal = sDBVal.CR_Rules.iOfficialReceiver;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Period", iTmpVal.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CustomerCredit = false;

						// 4. CollectionAgency
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CustomerCredit_Rules", "Rule", "Name", "CollectionAgency", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							iTmpVal = sDBVal.CR_Rules.iCollectionAgency;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Period", iTmpVal.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CustomerCredit = false;

						// 5. Courts
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CustomerCredit_Rules", "Rule", "Name", "Courts", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							iTmpVal = sDBVal.CR_Rules.iCourts;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Period", iTmpVal.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CustomerCredit = false;

						// 6. Sources
						retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/DB/CustomerCredit_Rules", "Rule", "Name", "Sources", ref nRule, true);
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							iTmpVal = sDBVal.CR_Rules.iSources;
							bRtnVal_Grade = XMLDOM_bSetTagByNav(nRule, "Period", iTmpVal.ToString(), true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Grade))
							bRtnVal_CustomerCredit = false;
					}
				}

				// ---------------
				// End...
				// ---------------
				bRtnVal = bRtnVal_Access & bRtnVal_CheckCompany & bRtnVal_CustomerCredit;

				// The final status is the AND of the three group flags, so success is reported
				// only when every group succeeded.
				if (bRtnVal)
				{
					strInfo = "End(OK).";
					eDbgLevel = DebugView.MsgTypes.Info;
				}
				else
				{
					// The failed groups are appended in a fixed order. For example, access OK with
					// both rule groups failed gives "End(Error)...CheckCompanyErr,
					// CustomerCreditErr."
					strInfo = "End(Error)...";
					if (!bRtnVal_Access)
						strInfo = strInfo + "AccessErr, ";
					if (!bRtnVal_CheckCompany)
						strInfo = strInfo + "CheckCompanyErr, ";
					if (!bRtnVal_CustomerCredit)
						strInfo = strInfo + "CustomerCreditErr.";
					eDbgLevel = DebugView.MsgTypes.Warning;
				}

				// A partial failure is logged at Warning. The Error level is used only for the
				// input check and for exceptions.
				DebugView.Write(eDbgLevel, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_db", strInfo);
				return bRtnVal;
			}
			catch (Exception e)
			{
				// An exception from any helper or field read ends the whole save with false. No
				// code here undoes writes already made through the navigator.
				string strError = "Fatal Error..." + e.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_db", strError);
				return false;
			}
		}

		/// <summary>
		/// Writes one Certificate element per entry in CrtItems. Each element is keyed by its Bank
		/// attribute, and the entry's path and password are stored as child tags.
		/// </summary>
		private static bool XMLDOM_bSave_Certificates(XPathNavigator navigator, Certificates sCertificates)
		{
			try
			{
				string strInfo = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_Certificates", strInfo);

				// Local Vars Definition...
				bool bRtnVal = true;
				// Reset for each certificate so that one entry's result does not leak into the
				// next.
				bool bRtnVal_Node = true;

				// Supporting Vars Definition...
				XPathNavigator nCertificatePath = null;

				// ---------------
				// 1. Check if input vars are valid...
				// ---------------
				if (navigator == null)
					bRtnVal = false;
				// A null collection fails the method. An empty one passes, the loop writes
				// nothing, and the method returns true.
				if (sCertificates.CrtItems == null)
					bRtnVal = false;

				if (!bRtnVal)
				{
					strInfo = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_Certificates", strInfo);
				}

				// ---------------
				// 2. Set...
				// ---------------
				if (bRtnVal)
				{
					// A failing entry sets the overall result to false, but the loop goes on with
					// the remaining entries, so one bad bank entry does not block the others.
					foreach (CertificateSingle sItemTmp in sCertificates.CrtItems)
					{
						bRtnVal_Node = true;

						// Set Node...
						FileConfig.XMLFileStatus retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/Certificates", "Certificate", "@Bank", sItemTmp.strBankName, ref nCertificatePath, true);
						// A status below Err_Start means nCertificatePath now refers to a usable
						// Certificate node for this bank.
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							// Path and password strings are written as given, with no conversion.
							bRtnVal_Node = XMLDOM_bSetTagByNav(nCertificatePath, "CertificatePath", sItemTmp.strCrtPath, true);
							bRtnVal_Node &= XMLDOM_bSetTagByNav(nCertificatePath, "CertificatePassword", sItemTmp.strCrtPassword, true);
						}
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnVal_Node))
							bRtnVal = false;
					}
				}

				// ---------------
				// End...
				// ---------------
				strInfo = "End(" + (bRtnVal ? "OK)" : "Error)..") + ".";
				// The closing text comes from concatenation: success gives "End(OK)." and failure
				// gives "End(Error)...".
				DebugView.Write(bRtnVal ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_Certificates", strInfo);

				return bRtnVal;
			}
			catch (Exception e)
			{
				string strError = "Fatal Error..." + e.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_Certificates", strError);

				return false;
			}
		}

		/// <summary>
		/// Writes one Program element per entry of the ArrayList. Each element is matched by its ID
		/// and receives nine child tags describing window, image, print, document-check, keyboard
		/// speed and template settings.
		/// </summary>
		private static bool XMLDOM_bSave_KbdPrgs(XPathNavigator navigator, ArrayList sKbdPrgsVal)
		{
			// Starts true and is only ever set to false, by the input check or by a failed
			// program.
			bool bRtn = true;
			bool bRtnSingle;

			string strInfo;

			DebugView.MsgTypes eDbgLevel = DebugView.MsgTypes.InfoEx;

			try
			{
				strInfo = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_KbdPrgs", strInfo);

				if (navigator == null)
					bRtn = false;
				// A null list fails the call. An empty list skips the loop and returns true
				// without writing anything.
				if (sKbdPrgsVal == null)
					bRtn = false;
				if (bRtn != true)
				{
					strInfo = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_KbdPrgs", strInfo);
				}
				else
				{
					// Local Vars Definition...
					KbdPrg sKbdPrgTmp;

					// Supporting Vars Definition...
					XPathNavigator nKbdPrg = null;

					// ---------------
					// 1. Iteration...
					// ---------------
					foreach (object vObjTmp in sKbdPrgsVal)
					{
						// Get Single...
						sKbdPrgTmp = (KbdPrg)vObjTmp;

						// The cast just above throws for an element of another type, and the catch
						// then turns the whole call into false. Programs written before that
						// element stay in the document.
						bRtnSingle = true;

						// Add Node...
						FileConfig.XMLFileStatus retXMLReadStatus = XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/Keyboard/Programs", "Program", "ID", sKbdPrgTmp.strID, ref nKbdPrg, true);
						// A status below Err_Start means nKbdPrg refers to the Program node
						// matching this ID.
						if (retXMLReadStatus < FileConfig.XMLFileStatus.Err_Start)
						{
							// Non-string fields are converted with ToString, so the stored text is
							// whatever each field's type produces. String fields such as PrintLine
							// and KbdTemplate go in unchanged.
							bRtnSingle = XMLDOM_bSetTagByNav(nKbdPrg, "Window", sKbdPrgTmp.eWndType.ToString(), true);
							bRtnSingle &= XMLDOM_bSetTagByNav(nKbdPrg, "ImgFront", sKbdPrgTmp.bImgF.ToString(), true);
							bRtnSingle &= XMLDOM_bSetTagByNav(nKbdPrg, "ImgRear", sKbdPrgTmp.bImgR.ToString(), true);
							bRtnSingle &= XMLDOM_bSetTagByNav(nKbdPrg, "Print", sKbdPrgTmp.ePrintType.ToString(), true);
							bRtnSingle &= XMLDOM_bSetTagByNav(nKbdPrg, "PrintLine", sKbdPrgTmp.strPrintLine, true);
							bRtnSingle &= XMLDOM_bSetTagByNav(nKbdPrg, "DocCheck", sKbdPrgTmp.eDocCheck.ToString(), true);
							bRtnSingle &= XMLDOM_bSetTagByNav(nKbdPrg, "DocEndPos", sKbdPrgTmp.eDocEndPos.ToString(), true);
							// KbdSpeed is read back by the program loader, so it is written as well.
							bRtnSingle &= XMLDOM_bSetTagByNav(nKbdPrg, "KbdSpeed", sKbdPrgTmp.iKbdSpeed.ToString(), true);
							bRtnSingle &= XMLDOM_bSetTagByNav(nKbdPrg, "KbdTemplate", sKbdPrgTmp.strKbdTemplate, true);

						}
						// A failure marks the overall result false, but the remaining programs are
						// still written.
						if ((retXMLReadStatus >= FileConfig.XMLFileStatus.Err_Start) || (!bRtnSingle))
						{
							bRtn = false;
						}
					}
				}

				// The end message reports only success or failure, not which program failed; the
				// per-program outcome is not logged.
				if (bRtn)
				{
					strInfo = "End(OK).";
					eDbgLevel = DebugView.MsgTypes.Info;
				}
				else
				{
					strInfo = "End(Error)...";
					eDbgLevel = DebugView.MsgTypes.Warning;
				}

				// Logged at Info on success and Warning on failure; Error is used only for bad
				// input and exceptions.
				DebugView.Write(eDbgLevel, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_KbdPrgs", strInfo);
				return bRtn;
			}
			catch (Exception e)
			{
				// Reached for exceptions from the helpers and from the element cast in the loop.
				string strError = "Fatal Error..." + e.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_KbdPrgs", strError);
				return false;
			}
		}

		/// <summary>
		/// Writes the IO_Files settings: general and personal values as single tags, then the IN
		/// and OUT file collections through their own save methods. bRtn gates every later step, so
		/// the first failure it records skips everything after it.
		/// </summary>
		private static bool XMLDOM_bSave_IOFiles(XPathNavigator navigator, IOFiles sIOFilesVal)
		{
			try
			{
				string strInfo = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);

				// Local Vars Definition...
				bool bRtn = true;
				// bRtnStep holds the result of single writes that are only logged. The
				// ArchivePath, personal, DupMerge and ArchiveName writes store into it and do not
				// change bRtn, so they do not affect the return value.
				bool bRtnStep;
				string strTmpVal;

				// ---------------
				// 1. Check if input vars are valid...
				// ---------------
				if (navigator == null)
					bRtn = false;

				if (!bRtn)
				{
					strInfo = "Input vars mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
				}

				// ---------------
				// 2. Get settings...
				// ---------------
				if (bRtn)
				{
					// Reset before the general settings are written.
					bRtnStep = true;

					// Silent-Mode (General-Settings)
					{
						// A visual mode of GUI_OFF stores "ON"; every other mode stores "OFF".
						// Silent mode is therefore on exactly when the GUI is off.
						strTmpVal = sIOFilesVal.eVisualMode == FileConfig.IOFiles_VisualMode.GUI_OFF ? "ON" : "OFF";
						// SilentMode is the only general write assigned to bRtn. A failure here
						// skips every later step, including both file collections.
						bRtn = XMLDOM_bSetVal(navigator, "/CI3GS/SW/IO_Files", "SilentMode", strTmpVal, true);
						if (!bRtn)
						{
							strInfo = "Failed Creating \"SW/IO_Files/SilentMode\" Node...";
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
						}
					}

					// Archive-path (General-Settings)
					if (bRtn)
					{
						// The archive path string is written as given.
						strTmpVal = sIOFilesVal.strArchivePath;
						bRtnStep = XMLDOM_bSetVal(navigator, "/CI3GS/SW/IO_Files", "ArchivePath", strTmpVal, true);
						if (!bRtnStep)
						{
							strInfo = "Failed Creating \"SW/IO_Files/ArchivePath\" Node...";
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
						}
					}

					// Save CyberArk (Personal-Settings)
					if (bRtn)
					{
						// This personal setting is passed straight from its field, without a
						// temporary.
						bRtnStep = XMLDOM_bSetVal(navigator, "/CI3GS/SW/IO_Files", "CyberArk", sIOFilesVal.CyberArk, true);
						if (!bRtnStep)
						{
							strInfo = "Failed Creating \"SW/IO_Files/CyberArk\" Node...";
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
						}
					}

					// Save Duplicate-Merge setting (Personal-Settings)
					if (bRtn)
					{
						// bDupMerge true stores "ON" and false stores "OFF", the same text values
						// used for SilentMode.
						strTmpVal = sIOFilesVal.bDupMerge ? "ON" : "OFF";
						bRtnStep &= XMLDOM_bSetVal(navigator, "/CI3GS/SW/IO_Files", "DupMerge", strTmpVal, true);
						if (!bRtnStep)
						{
							strInfo = "Failed Creating \"SW/IO_Files/DupMerge\" Node...";
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
						}
					}

					// The archive name is written last among the single settings, under the same
					// bRtn gate as the others.
					if (bRtn)
					{
						strTmpVal = sIOFilesVal.strArchiveName;
						bRtnStep = XMLDOM_bSetVal(navigator, "/CI3GS/SW/IO_Files", "ArchiveName", strTmpVal, true);
						if (!bRtnStep)
						{
							strInfo = "Failed Creating \"SW/IO_Files/ArchiveName\" Node...";
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
						}
					}
				}

				// ---------------
				// 3. IN-Files
				// ---------------
				if (bRtn)
				{
					// A null or empty Files_IN collection logs a warning and skips the IN save
					// without failing the method.
					bRtnStep = sIOFilesVal.Files_IN != null && sIOFilesVal.Files_IN.Count > 0;
					if (!bRtnStep)
					{
						strInfo = "No IN-Files to save (Collection is null or Empty)...";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
					}

					if (bRtnStep)
					{
						// bRtn takes the result of the IN save, so a false here also skips the OUT
						// section.
						bRtn = XMLDOM_bSave_IOFiles_INFiles(navigator, sIOFilesVal.Files_IN);
						if (!bRtn)
						{
							strInfo = "Failed Saving IN-Files...";
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
						}
					}
				}

				// ---------------
				// 4. OUT-Files
				// ---------------
				if (bRtn)
				{
					// Same rule as for IN files: a null or empty OUT collection is only a warning.
					bRtnStep = sIOFilesVal.Files_OUT != null && sIOFilesVal.Files_OUT.Count > 0;
					if (!bRtnStep)
					{
						strInfo = "No OUT-Files to save (Collection is null or Empty)...";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
					}

					if (bRtnStep)
					{
						// The OUT save result becomes the method's return value when every earlier
						// step succeeded.
						bRtn = XMLDOM_bSave_IOFiles_OUTFiles(navigator, sIOFilesVal.Files_OUT);
						if (!bRtn)
						{
							strInfo = "Failed Saving OUT-Files...";
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);
						}
					}
				}

				// ---------------
				// End...
				// ---------------
				strInfo = bRtn ? "End(OK)." : "End(Error)...";
				// Logged at Info on success and Warning on failure, with "End(OK)." or
				// "End(Error)..." as the text.
				DebugView.Write(bRtn ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strInfo);

				return bRtn;
			}
			catch (Exception e)
			{
				// Any exception, including from the IN or OUT save methods, makes the whole call
				// return false after the message is logged.
				string strError = "Fatal Error..." + e.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bSave_IOFiles", strError);
				return false;
			}
		}
	}
}
