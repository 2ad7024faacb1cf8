/*
 * Reads and writes values in an XML configuration through XPathNavigator, and saves a whole
 * configuration by handing each section to its own save helper. Every method checks its inputs,
 * looks up a node by XPath, then parses, sets or creates it, and writes a DebugView trace at
 * start, on each failure and at the end. Failures come back as false or as an XMLFileStatus code,
 * and an outer catch turns any exception into that same kind of result. The setters differ in how
 * they reach the node: a full path from a navigator, a full path from an XmlDocument with optional
 * creation of the last step, a father path plus a child name, a child name under the navigator's
 * current node, or an attribute on the navigator's element. XMLDOM_eSave calls the section helpers
 * in a fixed order and folds their results into one status.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Text;


using DalriNia.Utils.DebugViewer;

namespace DalriNia
{
	/// <summary>
	/// Clase de Gestion de /Configuracion del Proyecto.
	/// </summary>
	public partial class FileConfig
	{

		/* ***************************************************************************/
		private static bool XMLDOM_bGetVal_bool( XPathNavigator navigator, string strPos, ref bool bVal )
		{
			// The outer try turns any exception into a false return after an Error trace, so
			// callers only ever get a bool.
			try
			{
				// bRes carries success through the steps, and each later block runs only while it
				// is still true.
				bool bRes = true;
				bool bBoolRes = false;
				string strVal = "";
				StringBuilder sbxVal = new StringBuilder( 1024 );
				DebugView.MsgTypes eTrace = DebugView.MsgTypes.Info;

				string strTrace = "Start (Pos=" + strPos + ").";
				DebugView.Write( DebugView.MsgTypes.InfoEx , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bGetVal_bool" , strTrace );

				sbxVal.Remove ( 0, sbxVal.Length );
				// A null navigator or a null path fails the call before any lookup, and bVal is
				// left unchanged.
				if ( navigator == null )
					bRes = false;
				if ( strPos == null )
					bRes = false;

				if ( bRes == false )
				{
					strPos = ( strPos == null )? "null" : strPos;
					strTrace = "Input Params mismatch [" + strPos +"]...";
					DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bGetVal_bool" , strTrace );
				}
				if ( bRes == true )
				{
					// XMLDOM_bGetVal does the lookup into sbxVal. When it fails, the parsing is
					// skipped and its false result is returned as is.
					bRes = XMLDOM_bGetVal( navigator, strPos , sbxVal );
					if ( bRes == true )
					{
						// The text is lower-cased and trimmed before matching. So " TRUE " becomes
						// "true" and gives true, and "Off" gives false. Any other text, such as
						// "2" or an empty string, sets bRes to false and logs a value-mismatch
						// warning.
						strVal = sbxVal.ToString().ToLower().Trim();
						if ( ((strVal == "0"   ) || (strVal == "off") || (strVal == "false") || (strVal == "no" )) ) 
							bBoolRes = false;
						else if ( ((strVal == "1"   ) || (strVal == "on" ) || (strVal == "true" ) || (strVal == "yes")) ) 
							bBoolRes = true;
						else
							bRes = false;

						if ( bRes == false )
						{
							strTrace = "Node [" + strPos + "]: Value mismatch - " + strVal;
							DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bGetVal_bool" , strTrace );
						}
					}
				}

				strTrace = "End (bOK=" + bRes.ToString() + "). ";
				eTrace = ((bRes == true) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
				// bVal is written only on success, so a caller can preset a default in bVal and it
				// survives a missing node or an unknown value.
				if ( bRes == true )
				{
					bVal = bBoolRes;
					strTrace += "Node [" + strPos + "]: Val=" + bVal.ToString() + ") - " + strVal.ToString();
				}
				DebugView.Write( eTrace , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bGetVal_bool" , strTrace );

				return bRes;
			}
			catch ( Exception exc)
			{
				string strTrace = "Fatal Error..." + exc.Message;
				DebugView.Write( DebugView.MsgTypes.Error , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bGetVal_bool" , strTrace );
				return false;
			}
		}

		/// <summary>
		/// Establece el valor de un "tag" XML.
		/// </summary>
		/// <param name="navigator">Navigator XML</param>
		/// <param name="strPos">Tag-XML a modificar.</param>
		/// <param name="strVal">Valor a establecer en el tag-XML.</param>
		/// <returns>True => OK ... False => Error</returns>
		public static bool XMLDOM_bSetVal(XPathNavigator navigator, string strPos , string strVal )
		{
			// Only sets an existing node found from the navigator's position. A missing node is
			// reported and never created.
			try
			{
				bool bRes = true;
				string strTrace = "Start (Pos=" + strPos + " , Val=" + strVal + ").";
				DebugView.Write( DebugView.MsgTypes.InfoEx , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal" , strTrace );

				// All three inputs must be non-null. An empty strVal is accepted and empties the
				// node's text.
				if ( navigator == null )
					bRes = false;
				if ( strPos == null )
					bRes = false;
				if ( strVal == null )
					bRes = false;
				if ( bRes == false )
				{
					strPos = ( strPos == null )? "null" : strPos;
					strVal = ( strVal == null )? "null" : strVal;

					strTrace = "Input Params mismatch...";
					DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal" , strTrace );
				}
				if ( bRes == true )
				{
					// The inner try keeps XPath and SetValue exceptions, such as an invalid
					// expression, apart from the outer fatal path. They are logged as a warning
					// that shows both the path and the value.
					try
					{
						// SelectSingleNode returns only the first match, so when several nodes
						// match strPos only the first one is changed.
						XPathNavigator nodes = navigator.SelectSingleNode( strPos );
						if ( nodes != null )
							nodes.SetValue( strVal );
						else
						{
							bRes = false;
							strTrace = "Node [" + strPos + "]: Not found...";
							DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal" , strTrace );
						}
					}
					catch (Exception exc )
					{
						bRes = false;
						strTrace = "Node [" + strPos + "=" + strVal + "]: Failure..." + exc.Message;
						DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal" , strTrace );
					}
				}

				strTrace = "End (bOK=" + bRes.ToString() + "). ";
				DebugView.Write( ((bRes == true) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning) , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal" , strTrace );
				return bRes;
			}
			catch ( Exception exc)
			{
				string strTrace = "Fatal Error..." + exc.Message;
				DebugView.Write( DebugView.MsgTypes.Error , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal" , strTrace );
				return false;
			}
		}

		/// <summary>
		/// Establece el valor de un "tag" XML. Incluye creacion y posterior establecimiento de valor.
		/// </summary>
		/// <param name="doc">Navigator XML</param>
		/// <param name="strPos">Tag-XML a modificar.</param>
		/// <param name="strVal">Valor a establecer en el tag-XML.</param>
		/// <param name="bForce">Indica si hay que crear el NODE si no existe en el formato XML actual.</param>
		/// <returns>True => OK ... False => Error</returns>
		public static bool XMLDOM_bSetVal(XmlDocument doc, string strPos , string strVal, bool bForce )
		{
			// The path is evaluated from a navigator freshly created on doc, so strPos is taken
			// from the document root, not from some caller position.
			try
			{
				bool bRes = true;
				string strTrace = "Start (Pos=" + strPos + " , Val=" + strVal + " , Force=" + bForce.ToString() + ").";
				DebugView.Write( DebugView.MsgTypes.InfoEx , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Doc/Force)" , strTrace );
				if ( doc == null )
					bRes = false;
				if ( strPos == null )
					bRes = false;
				if ( strVal == null )
					bRes = false;

				// Any null input is reported once here, and the node work below is skipped.
				if ( bRes == false )
				{
					strPos = ( strPos == null )? "null" : strPos;
					strVal = ( strVal == null )? "null" : strVal;
					strTrace = "Input Params mismatch...";
					DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Doc/Force)" , strTrace );
				}
				if ( bRes == true )
				{
					try
					{
						XPathNavigator navegador = doc.CreateNavigator ();
						XPathNavigator nodes = navegador.SelectSingleNode( strPos );
						// Creation is tried only when the node is missing and bForce is true. With
						// bForce false a missing node ends in the not-found warning.
						if ( ( nodes == null ) && ( bForce == true ) )
						{
							strTrace = "Creating Node \"" + strPos + "\".";
							DebugView.Write( DebugView.MsgTypes.Info , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Doc/Force)" , strTrace );
							// The last step of strPos is appended as an element under the node
							// that the rest of the path selects, and the lookup below then finds
							// it. If that parent does not exist, nothing is created.
							int iSep = strPos.LastIndexOf( '/' );
							// Example: for "/Cfg/General/Lang", iSep is 12, the parent path is
							// "/Cfg/General" and the appended element is "Lang". For "/Root" iSep
							// is 0, and a path with no '/' gives -1. Both leave parent null, so
							// nothing is created.
							XPathNavigator parent = ( iSep > 0 ) ? navegador.SelectSingleNode( strPos.Substring( 0, iSep ) ) : null;
							if ( parent != null )
								parent.AppendChildElement( "" , strPos.Substring( iSep + 1 ) , "" , "" );
							// The lookup is repeated instead of using the appended node, so a
							// created node goes through the same null check as an existing one.
							nodes = navegador.SelectSingleNode( strPos );
						}

						// SetValue replaces the node's text content with strVal.
						if ( nodes != null )
							nodes.SetValue( strVal );
						else
						{
							bRes = false;
							strTrace = "Node [" + strPos + "]: Not found...";
							DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Doc/Force)" , strTrace );
						}
					}
					catch (Exception exc )
					{
						bRes = false;
						strTrace = "Node [" + strPos + "=" + strVal + "]: Failure..." + exc.Message;
						DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Doc/Force)" , strTrace );
					}
				}

				strTrace = "End (bOK=" + bRes.ToString() + "). ";
				DebugView.Write( ((bRes == true) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning) , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Doc/Force)" , strTrace );
				return bRes;
			}
			catch ( Exception exc)
			{
				string strTrace = "Fatal Error..." + exc.Message;
				DebugView.Write( DebugView.MsgTypes.Error , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal" , strTrace );
				return false;
			}
		}
		/// <summary>
		/// Sets a child found by name under a father found by path. When bForce is true it creates
		/// the child, but never the father. The father path and child name are trimmed before use.
		/// </summary>
		public static bool XMLDOM_bSetVal(XPathNavigator navigator, string strPosFather, string strChild, string strVal, bool bForce  )
		{
			try
			{
				bool bRes = true;
				string strTrace = "Start(strFthr=\"" + strPosFather + "\" , strChld=\"" + strChild + "\" , strVal=\"" + strVal + "\" , bFrc=" + bForce.ToString() + ").";
				DebugView.Write( DebugView.MsgTypes.InfoEx , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Nav/Force)" , strTrace );

				XPathNavigator nodesFather = null;
				if ( navigator == null )
					bRes = false;
				if ( strPosFather == null )
					bRes = false;
				if ( strChild == null )
					bRes = false;
				if ( bRes == true )
				{
					// A null value becomes an empty string, so it clears the child's text rather
					// than failing. The value is also trimmed, so "  ab " is stored as "ab".
					strVal = ( strVal == null )? "" :  strVal ;
					strPosFather = strPosFather.Trim();
					// A father path or child name that is empty after trimming fails the call, in
					// the same way as a null one.
					if (  strPosFather.Length <= 0 )
						bRes = false;
					strChild = strChild.Trim();
					if (  strChild.Length <= 0 )
						bRes = false;
					strVal = strVal.Trim();
				}

				if ( bRes == false )
				{
					strTrace = "Input Params mismatch...";
					DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Nav/Force)" , strTrace );
				}
				if ( bRes == true )
				{
					try
					{
						// The father must already exist, because bForce does not apply to it. A
						// missing father ends the call with a warning.
						nodesFather = navigator.SelectSingleNode( strPosFather );
						if ( nodesFather == null )
						{
							bRes = false;
							strTrace = "Father-Node [" + strPosFather + "]: Not found...";
							DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Nav/Force)" , strTrace );
						}
					}
					catch (Exception exc )
					{
						bRes = false;
						strTrace = "Father-Node [" + strPosFather + "]: Failure..." + exc.Message;
						DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Nav/Force)" , strTrace );
					}
				}
				if ( bRes == true )
				{
					try
					{
						// The child is selected relative to the father, so strChild is an XPath
						// step. Only a plain element name can also be created by the append below.
						XPathNavigator nodesChild = nodesFather.SelectSingleNode( strChild );
						if ( ( nodesChild == null ) && ( bForce == true ) )
						{
							// The new element gets no prefix, no namespace and empty content, and
							// is added as the father's last child. It is then looked up again so
							// its value can be set.
							nodesFather.AppendChildElement("" , strChild , "" , "" );
							nodesChild = nodesFather.SelectSingleNode( strChild );
						}
						if ( nodesChild != null )
							nodesChild.SetValue( strVal );
						else
						{
							bRes = false;
							strTrace = "Child-Node [" + strChild + "]: Not found, nor created...";
							DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Nav/Force)" , strTrace );
						}
					}
					catch (Exception exc )
					{
						bRes = false;
						strTrace = "Child-Node [" + strPosFather + "]: Failure..." + exc.Message;
						DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Nav/Force)" , strTrace );
					}
				}

				strTrace = "End(" + bRes.ToString() + ").";
				DebugView.Write( ((bRes == true) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning) , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Nav/Force)" , strTrace );
				return bRes;
			}
			catch ( Exception exc)
			{
				string strTrace = "Fatal Error..." + exc.Message;
				DebugView.Write( DebugView.MsgTypes.Error , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetVal(Nav/Force)" , strTrace );
				return false;
			}
		}

		/// <summary>
		/// Works like the father/child overload, except that the navigator's current node is the
		/// father. No path lookup is done for it, so the caller must position the navigator first.
		/// </summary>
		public static bool XMLDOM_bSetTagByNav(XPathNavigator navigator, string strChildName, string strChildVal, bool bForce  )
		{
			try
			{
				bool bRes = true;
				string strTrace = "Start (ChildName=\"" + strChildName + "\" , ChildVal=\"" + strChildVal + "\" , Force=" + bForce.ToString() + ").";
				DebugView.Write( DebugView.MsgTypes.InfoEx , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetValByNav" , strTrace );

				XPathNavigator nodesFather = null;
				if ( navigator == null )
					bRes = false;
				if ( strChildName == null )
					bRes = false;
				if ( bRes == true )
				{
					// As in the father/child overload, a null value becomes an empty string and
					// the value is trimmed before it is stored.
					strChildVal = ( strChildVal == null )? "" :  strChildVal ;
					nodesFather = navigator;
					strChildName = strChildName.Trim();
					if (  strChildName.Length <= 0 )
						bRes = false;
					strChildVal = strChildVal.Trim();
				}

				if ( bRes == false )
				{
					strTrace = "Input Params mismatch...";
					DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetValByNav" , strTrace );
				}
				if ( bRes == true )
				{
					try
					{
						// The child name is looked up relative to the navigator's current node. If
						// it is missing and bForce is true, it is appended there and looked up
						// again.
						XPathNavigator nodesChild = nodesFather.SelectSingleNode( strChildName );
						if ( ( nodesChild == null ) && ( bForce == true ) )
						{
							nodesFather.AppendChildElement("" , strChildName , "" , "" );
							nodesChild = nodesFather.SelectSingleNode( strChildName );
						}
						if ( nodesChild != null )
							nodesChild.SetValue( strChildVal );
						// A child that is still null here was neither found nor created, because
						// bForce was false or the append did not produce it.
						if ( nodesChild == null )
						{
							bRes = false;
							strTrace = "Child-Node [" + strChildName + "]: Not found, nor created...";
							DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetValByNav" , strTrace );
						}
					}
					catch (Exception exc )
					{
						bRes = false;
						strTrace = "Child-Node [" + strChildName + "]: Failure..." + exc.Message;
						DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetValByNav" , strTrace );
					}
				}

				strTrace = "End(" + bRes.ToString() + ").";
				DebugView.Write( ((bRes == true) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning) , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetValByNav" , strTrace );
				return bRes;
			}
			catch ( Exception exc)
			{
				string strTrace = "Fatal Error..." + exc.Message;
				DebugView.Write( DebugView.MsgTypes.Error , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetValByNav" , strTrace );
				return false;
			}
		}

		/// <summary>
		/// Set a value to an XML attribute
		/// </summary>
		public static bool XMLDOM_bSetTagByNav_Attr(XPathNavigator navigator, string strAttrName, string strAttrVal, bool bForce  )
		{
			try
			{
				bool bRes = true;
				bool bMoved = false;
				string strTrace = "Start (AttrName=\"" + strAttrName + "\" , AttrVal=\"" + strAttrVal + "\" , Force=" + bForce.ToString() + ").";
				DebugView.Write( DebugView.MsgTypes.InfoEx , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetTagByNav_Attr" , strTrace );

				DebugView.MsgTypes eTrace;
				XPathNavigator xpNav = null;
				// A null navigator or a blank attribute name fails. The name is tested only when
				// the navigator is non-null, so only one reason is ever checked.
				if ( navigator == null )
                {
					bRes = false;
                }
				else if (string.IsNullOrWhiteSpace(strAttrName))
                {
					bRes = false;
				}

				if ( bRes == false )
				{
					strTrace = "Input Params mismatch...";
					DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetTagByNav_Attr" , strTrace );
				}
				if ( bRes == true )
				{
					// xpNav is a clone of the caller's navigator, so moving it to the attribute
					// leaves the caller's navigator on the element.
					xpNav = navigator.Clone();
					strAttrName = strAttrName.Trim();
					// A null or whitespace value becomes an empty string, and anything else is
					// trimmed. So "  5 " is stored as "5".
					strAttrVal = string.IsNullOrWhiteSpace(strAttrVal) ? "" : strAttrVal.Trim();
				}

				if ( bRes == true )
				{
					try
					{
						// MoveToAttribute with an empty namespace finds only an attribute with no
						// namespace. The HasAttributes test skips the move on an element with no
						// attributes, which leaves bMoved false.
						bMoved = xpNav.HasAttributes ? xpNav.MoveToAttribute ("", strAttrName ) : false;
						if ( xpNav == null )
							bRes = false;
						strTrace = "Attribute \"" + strAttrName + "\" " + 
										( bRes ? (bMoved ? "Exists" : "Missing") + ", " : "NULL-Failure...");

						eTrace = 		( bRes == true ) ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning;
						if ( bRes == true )
						{
							// When the clone sits on the attribute, SetValue replaces the
							// attribute's value in place.
							if ( bMoved == true )
							{
								xpNav.SetValue(strAttrVal);
								strTrace += "Value was set to \"" + strAttrVal + "\".";
								eTrace = DebugView.MsgTypes.InfoEx;
							}
							else if ( bForce )
							{
								// Creation goes through the caller's navigator, which must be on
								// an element. CreateAttribute adds the attribute to that element
								// with its value already set.
								xpNav = navigator;
								xpNav.CreateAttribute ("", strAttrName, "", strAttrVal);
								strTrace += "Created with Value \"" + strAttrVal + "\".";
								eTrace = DebugView.MsgTypes.InfoEx;
							}
							else
							{
								// Without bForce, a missing attribute is a failure and nothing in
								// the document changes.
								bRes = false;
								strTrace += "Not found, nor created...";
								eTrace = DebugView.MsgTypes.Warning;
							}
						}
						// One trace is written after the branch, at the level that branch chose.
						DebugView.Write( eTrace , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetTagByNav_Attr" , strTrace );
					}
					catch (Exception exc )
					{
						bRes = false;
						strTrace = "Attribute [" + strAttrName + "]: Failure..." + exc.Message;
						DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetTagByNav_Attr" , strTrace );
					}
				}

				strTrace = "End(" + ( bRes ? "OK" : "Error") +  ").";
				eTrace = ((bRes == true) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning);
				DebugView.Write( eTrace , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetTagByNav_Attr" , strTrace );
				return bRes;
			}
			catch ( Exception exc)
			{
				string strTrace = "Fatal Error..." + exc.Message;
				DebugView.Write( DebugView.MsgTypes.Error , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_bSetTagByNav_Attr" , strTrace );
				return false;
			}
		}

		/// <summary>
		/// Writes every section of cfg into the document under the navigator and returns a single
		/// status. Only navigator is checked for null. cfg is dereferenced directly, so a null cfg
		/// ends in the catch and returns Err_General.
		/// </summary>
		public static XMLFileStatus XMLDOM_eSave(XPathNavigator navigator, Cfg cfg )
		{
			try
			{
				bool bResPartial_00;
				bool bResPartial_01;
				bool bResPartial_02;
				bool bResPartial_03;
				bool bResPartial_04;
				bool bResPartial_05;
				bool bResPartial_06;
				bool bResPartial_07;
				bool bResPartial_08;
				bool bResPartial_09;
				bool bResPartial_10;
				bool bResPartial_11;
				bool bResPartial_12;
				bool bResPartial_14;
				bool bResPartial_15;
				bool bResPartial_16;
				bool bResPartial_17;
				XMLFileStatus eRes;
                string strTrace = "Start.";
				DebugView.Write( DebugView.MsgTypes.InfoEx , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_eSave" , strTrace );

				eRes = XMLFileStatus.OK;
				// The flags start as true so that a skipped section does not count as a failure.
				// bResPartial_17 starts false, but it is only read on the path where it is
				// assigned first.
				bResPartial_00 = bResPartial_01 = bResPartial_02 = bResPartial_03 = bResPartial_04 = bResPartial_05 = true;
				bResPartial_15 = bResPartial_06 = bResPartial_07 = bResPartial_08 = bResPartial_09 = bResPartial_10 = true;
				bResPartial_11 = bResPartial_12 = bResPartial_14 = bResPartial_16 = true;
				bResPartial_17 = false;

				// A null navigator gives Err_InputParamsMismatch and skips every section save.
				if ( navigator == null )
					eRes = XMLFileStatus.Err_InputParamsMismatch;

				if ( eRes != XMLFileStatus.OK )
				{
					strTrace = "Input Params mismatch...";
					DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_eSave" , strTrace );
				}

				if ( eRes == XMLFileStatus.OK )
				{
					// The sections are saved one after another whatever the earlier results, so
					// one failing section does not stop the later ones. The document can end up
					// partly updated.
					bResPartial_00 = XMLDOM_bSave_General( navigator , cfg.val.General );
					bResPartial_01 = XMLDOM_bSave_Feeder( navigator , cfg.val.Feeder);
					bResPartial_02 = XMLDOM_bSave_Scan( navigator , cfg.val.Scan );
					bResPartial_03 = XMLDOM_bSave_Archive( navigator , cfg.val.Archive );
					bResPartial_15 = XMLDOM_bSave_ArchiveEx( navigator, cfg.val.ArchiveEx );
					bResPartial_04 = XMLDOM_bSave_Printer( navigator , cfg.val.Printer );
					bResPartial_05 = XMLDOM_bSave_MICR( navigator , cfg.val.Micr );
					bResPartial_06 = XMLDOM_bSave_DoubleFeed( navigator , cfg.val.DoubleFeed );
					bResPartial_07 = XMLDOM_bSave_Device( navigator , cfg.val.Device );
					bResPartial_08 = XMLDOM_bSave_DB_CheckInput( navigator , cfg.val.DB_CheckInput);
					bResPartial_14 = XMLDOM_bSave_Data( navigator , cfg.val.Data );

				//	Se dejo de añadir en grabar de XML los valores de 'Res' que siempre se han de relear del fichero DAT o cert -> Se cargaran en RAM
					bResPartial_09 = true;

					bResPartial_10 = XMLDOM_bSave_GUI( navigator , cfg.val.gui );
					// The IQA save result is not stored, so its outcome does not affect eRes.
					XMLDOM_bSave_IQA( navigator, cfg.val.Scan, cfg.val.iqa );
					bResPartial_17 = XMLDOM_bSave_Certificates(navigator, cfg.val.Certificates );
                    bResPartial_16 = XMLDOM_bSave_IOFiles(navigator, cfg.val.IOFiles);

                    bResPartial_11 = XMLDOM_bSave_UserApp( navigator , cfg.val.UserApp );
					bResPartial_12 = XMLDOM_bSave_KbdPrgs( navigator , cfg.val.KbdPrgs);

					// Any false flag turns the status into Err_File_SaveError. The warning then
					// lists every failing section. For example, Scan and GUI failing gives "Error
					// Saving to XMLDOM...[Scan],[GUI],".
					if (( bResPartial_00 == false ) || ( bResPartial_01 == false ) || ( bResPartial_02 == false )
					 || ( bResPartial_03 == false ) || ( bResPartial_04 == false ) || ( bResPartial_05 == false )
					 || ( bResPartial_06 == false ) || ( bResPartial_07 == false ) || ( bResPartial_08 == false )
					 || ( bResPartial_09 == false ) || ( bResPartial_10 == false ) || ( bResPartial_11 == false ) 
					 || ( bResPartial_12 == false ) || ( bResPartial_14 == false ) 
					 || ( bResPartial_15 == false ) || ( bResPartial_16 == false ) || ( bResPartial_17 == false ))
					{
						eRes = XMLFileStatus.Err_File_SaveError;
						strTrace = "Error Saving to XMLDOM...";
						if ( bResPartial_00 == false )
							strTrace += "[General],";
						if ( bResPartial_01 == false )
							strTrace += "[Feeder],";
						if ( bResPartial_02 == false )
							strTrace += "[Scan],";
						if ( bResPartial_03 == false )
							strTrace += "[Archive],";
						if ( bResPartial_15 == false )
							strTrace += "[ArchiveEx],";
						if ( bResPartial_04 == false )
							strTrace += "[Printer],";
						if ( bResPartial_05 == false )
							strTrace += "[MICR],";
						if ( bResPartial_06 == false )
							strTrace += "[DoubleFeed],";
						if ( bResPartial_07 == false )
							strTrace += "[Device],";
						if ( bResPartial_08 == false )
							strTrace += "[DB_CheckInput],";
						if ( bResPartial_14 == false )
							strTrace += "[Data],";
						if ( bResPartial_09 == false )
							strTrace += "[D&B],";
						if ( bResPartial_10 == false )
							strTrace += "[GUI],";
						if ( bResPartial_11 == false )
							strTrace += "[UserApp],";
						if ( bResPartial_17 == false )
							strTrace += "[Certificates],";
						if ( bResPartial_16 == false )
							strTrace += "[IOFiles],";
						if ( bResPartial_12 == false )
							strTrace += "[Kbd-Programs],";
						DebugView.Write( DebugView.MsgTypes.Warning , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_eSave" , strTrace );
					}

				}

				// eRes stays OK when the navigator was present and every recorded section
				// succeeded.
				strTrace = "End (Res=" + eRes.ToString() + ").";
				DebugView.Write( ((eRes == XMLFileStatus.OK)? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning) , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_eSave" , strTrace );
				return eRes;
			}
			catch ( Exception exc)
			{
				string strTrace = "Fatal Error..." + exc.Message;
				DebugView.Write( DebugView.MsgTypes.Error , DebugView.MsgSubTypes.None, "FileCfg" , "XMLDOM_eSave" , strTrace );
				// An exception during the save returns Err_General, which callers can tell apart
				// from the per-section Err_File_SaveError.
				return XMLFileStatus.Err_General;
			}
		}


		/* ***************************************************************************/

		// cfg is declared once, in FileConfig.cs (read under lockGenAccess); its second declaration stood here.
	}

}
