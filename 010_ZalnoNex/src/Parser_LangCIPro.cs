/*
 * Converts a command string in a compact single-character command language into a concatenated
 * string of H commands, plus the literal text contained in any text tokens. bConvertCIPro2HCmds
 * and bConvertCIPro2Text are thin wrappers: each clears the caller's builder, calls
 * bConvertCIPro2HCmdsEx with temporary builders, and keeps only one of its two outputs.
 * bConvertCIPro2HCmdsEx first splits the input into tokens with the bSplitCIProCmd state machine,
 * then converts each token with bConvertCIPro2HCmdSingle and concatenates the results. The two
 * static field lengths are shared by every call and change how the '1' and '5' tokens are encoded.
 * Every method logs through DebugView and reports failure as a false return instead of throwing.
 */
using System;
using System.Text;
using System.Collections;

using ZalnoNex.Utils.DebugViewer;

namespace ZalnoNex
{
	/// <summary>
	/// All state is static, so a field length set through either property applies to every later
	/// conversion in the process.
	/// </summary>
	public static class Parser_LangCIPro
	{
		// Public functions
		// ------------------
			
		public static int
			FieldLen_iChequeNo
		{
			get { 
				return m_FieldLen_iChequeNo;
			}
			// A new value takes effect for the next '1' token converted by
			// bConvertCIPro2HCmdSingle; no conversion that is already running is changed.
			set {
				try {
					m_FieldLen_iChequeNo = value;
					// Clamped to 0..35. 0 emits "C1" without a length suffix. Any exception,
					// including from logging, is swallowed, so the setter never throws.
					if( m_FieldLen_iChequeNo < 0)
					{
						m_FieldLen_iChequeNo = 0;
					} else if( m_FieldLen_iChequeNo > 35)
					{
						m_FieldLen_iChequeNo = 35;
					}
					string msg = "ChequeNo field length = " + m_FieldLen_iChequeNo + " mSec.";
					DebugView.Write( DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangCIPro", "Props", msg);
				} catch {}
			}
		}

		public static int
			FieldLen_iAccountNo
		{
			get { 
				return m_FieldLen_iAccountNo;
			}
			// A new value takes effect for the next '5' token; the same 0..35 range keeps the
			// length encodable as a single digit or letter.
			set {
				try {
					m_FieldLen_iAccountNo = value;
					// Clamped to 0..35 as for the cheque number. 0 emits "C5" without a length
					// suffix.
					if( m_FieldLen_iAccountNo < 0)
					{
						m_FieldLen_iAccountNo = 0;
					} else if( m_FieldLen_iAccountNo > 35)
					{
						m_FieldLen_iAccountNo = 35;
					}
					string msg = "AccountNo field length = " + m_FieldLen_iAccountNo + " mSec.";
					DebugView.Write( DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "Parser_LangCIPro", "Props", msg);
				} catch {}
			}
		}

		/// <summary>
		/// Returns only the H-command output. The caller's builder is emptied first, then receives
		/// whatever the conversion produced; false means a null builder, an empty input, an unknown
		/// token or an exception.
		/// </summary>
		public static bool
			bConvertCIPro2HCmds ( string strCmdCIPro, StringBuilder strbCmdH )
		{
			try {
				bool bRet;
				string msg;
				StringBuilder strbCmdHTmp 		= new StringBuilder( 10240);
				StringBuilder strTextTmp 		= new StringBuilder();
				ArrayList arstrCmdCIProTmp	= new ArrayList();

				msg = "Start - \"" + strCmdCIPro + "\"";
				DebugView.Write(DebugView.MsgTypes.InfoEx,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmds",msg);

				bRet = true;
				arstrCmdCIProTmp.Clear();
				strbCmdHTmp.Remove(0, strbCmdHTmp.Length);
				strTextTmp.Remove(0, strTextTmp.Length);
				DebugView.MsgTypes DbgPrintMode = DebugView.MsgTypes.Info;

				if( strbCmdH == null)
				{
					bRet = false;
				} else {
					// Clearing happens before conversion, so on failure the caller never sees
					// stale content from an earlier call.
					strbCmdH.Remove(0,strbCmdH.Length);
				}

				if( bRet == false)
				{
					msg = "Input-Params Mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmds",msg);
				}

				if( bRet == true)
				{
					// The text output and the token list are filled by the call but then dropped,
					// because this wrapper returns only H commands.
					bRet = bConvertCIPro2HCmdsEx( strCmdCIPro, strbCmdHTmp, strTextTmp, ref arstrCmdCIProTmp);
					// Appended whatever the result, so after a failed token the caller's builder
					// can still hold the commands converted from the valid tokens.
					if( strbCmdHTmp != null && strbCmdHTmp.Length > 0)
					{
						strbCmdH.Append(strbCmdHTmp);
					}
				}

				if( bRet == true)
				{
					msg = "End - OK. CmdH=\"" + strbCmdHTmp.ToString() + "\".";
					DbgPrintMode = DebugView.MsgTypes.Info;
				} else {
					msg = "End - Error.";
					if( strbCmdHTmp != null && strbCmdHTmp.Length > 0)
					{
						msg = msg + " CmdH=\"" + strbCmdHTmp.ToString() + "\".";
					} else {
						msg = msg + "No CmdH...";
					}
					DbgPrintMode = (bRet==true)?DebugView.MsgTypes.Info:DebugView.MsgTypes.Error;
				}
				DebugView.Write(DbgPrintMode,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmds",msg);
				return bRet;
			} catch ( Exception e)
			{
				string msg = "Fatal Error..." + e.Message;
				DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmds",msg);
				return false;
			}
		}

		/// <summary>
		/// Same flow as bConvertCIPro2HCmds, but keeps only the text collected from "/.../" tokens.
		/// Input with no text tokens yields true with an empty builder.
		/// </summary>
		public static bool
			bConvertCIPro2Text ( string strCmdCIPro, StringBuilder strbCmdText )
		{
			try {
				bool bRet;
				string msg;
				StringBuilder strbCmdHTmp 		= new StringBuilder( 10240);
				StringBuilder strTextTmp 		= new StringBuilder();
				ArrayList arstrCmdCIProTmp	= new ArrayList();

				msg = "Start - \"" + strCmdCIPro + "\"";
				DebugView.Write(DebugView.MsgTypes.InfoEx,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2Text",msg);

				bRet = true;
				arstrCmdCIProTmp.Clear();
				strbCmdHTmp.Remove(0, strbCmdHTmp.Length);
				strTextTmp.Remove(0, strTextTmp.Length);
				DebugView.MsgTypes DbgPrintMode = DebugView.MsgTypes.Info;

				if( strbCmdText == null)
				{
					bRet = false;
				} else {
					strbCmdText.Remove(0,strbCmdText.Length);
				}

				if( bRet == false)
				{
					msg = "Input-Params Mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2Text",msg);
				}

				if( bRet == true)
				{
					// The H-command output goes into a local builder that is then discarded.
					bRet = bConvertCIPro2HCmdsEx( strCmdCIPro, strbCmdHTmp, strTextTmp, ref arstrCmdCIProTmp);
					if( strTextTmp != null && strTextTmp.Length > 0)
					{
						// As in the H wrapper, the text from successful tokens is appended even
						// when the overall result is false.
						strbCmdText.Append(strTextTmp);
					}
				}

				if( bRet == true)
				{
					msg = "End - OK. CmdText=\"" + strTextTmp.ToString() + "\".";
					DbgPrintMode = DebugView.MsgTypes.Info;
				} else {
					msg = "End - Error...";
					if( strTextTmp != null && strTextTmp.Length > 0)
					{
						msg = msg + " CmdText=\"" + strTextTmp.ToString() + "\".";
					} else {
						msg = msg + "No Text...";
					}
					DbgPrintMode = (bRet==true)?DebugView.MsgTypes.Info:DebugView.MsgTypes.Error;
				}
				DebugView.Write(DbgPrintMode,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2Text",msg);
				return bRet;
			}
			catch ( Exception e)
			{
				string msg = "Fatal Error..." + e.Message;
				DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2Text",msg);
				return false;
			}
		}

		/// <summary>
		/// Does the real work: trims the input, splits it into tokens, converts each token and
		/// appends the concatenated results to both builders. On success the caller's list
		/// reference is replaced by the token list. Both builders are appended to, not cleared, so
		/// the wrappers clear them first.
		/// </summary>
		public static bool
			bConvertCIPro2HCmdsEx ( string strCmdCIPro, StringBuilder strbCmdH, StringBuilder strbCmdText, ref ArrayList arstrCmdCIPro_Single )
		{
			try
			{
				int iCmdNum;
				bool bRet;
				string msg;

				msg = "Start - \"" + strCmdCIPro + "\"";
				DebugView.Write(DebugView.MsgTypes.InfoEx,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdsEx",msg);

				bRet = true;
				string strCmdHConv, strTextConv;
				ArrayList arstrCmdArr = new ArrayList();
				DebugView.MsgTypes DbgPrintMode = DebugView.MsgTypes.Info;
				strCmdHConv = "";
				strTextConv = "";

				if( strCmdCIPro != null)
				{
					// Trimming before the length check makes a whitespace-only input fail
					// validation like an empty one.
					strCmdCIPro = strCmdCIPro.Trim();
				}

				// Validations
				if( strCmdCIPro == null || strCmdCIPro.Length <= 0)
				{
					bRet = false;
				}
				if( strbCmdH == null)
				{
					bRet = false;
				}
				if( strbCmdText == null)
				{
					bRet = false;
				}
				if( arstrCmdCIPro_Single == null)
				{
					bRet = false;
				}
				if( bRet == false)
				{
					msg = "Input-Params Mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdsEx",msg);
				}

				// Splitting cmd-string into separate commands.
				if( bRet == true)
				{
					// The split only fails on an exception or an unknown parser state.
					// Unrecognised characters are dropped silently, so a failure from an unknown
					// token comes from bConvertCIPro2HCmdSingle.
					bRet = bSplitCIProCmd( strCmdCIPro, ref arstrCmdArr);
					if( bRet == true)
					{
						DbgPrintMode = DebugView.MsgTypes.InfoEx;
						msg = "Cmd splitted ok: ";
						iCmdNum = 0;
						foreach( string strCmd in arstrCmdArr)
						{
							msg = msg + "[" + (++iCmdNum).ToString("00") + "]:" + strCmd + " , ";
						}
					} else {
						DbgPrintMode = DebugView.MsgTypes.Error;
						msg = "Cmd splitting failure...";
					}
					DebugView.Write(DbgPrintMode,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdsEx",msg);
				}

				if( bRet == true)
				{
					iCmdNum = 0;
					strCmdHConv = "";
					strTextConv = "";
					StringBuilder strbCmdHTemp = new StringBuilder();
					StringBuilder strbTextTemp = new StringBuilder();

					// A failing token sets the result to false but does not stop the loop. The
					// remaining tokens are still converted, and their output is kept.
					foreach( string strCmd in arstrCmdArr)
					{
						strbCmdHTemp.Remove( 0, strbCmdHTemp.Length);
						strbTextTemp.Remove( 0, strbTextTemp.Length);

						if( bConvertCIPro2HCmdSingle( strCmd, strbCmdHTemp, strbTextTemp) == true)
						{
							if( strbCmdHTemp != null && strbCmdHTemp.Length > 0)
							{
								// H commands are joined with no separator. For example, the tokens
								// "1", "kf1" and "e" with the default length 10 give "C1:-Af1e".
								strCmdHConv = strCmdHConv + strbCmdHTemp.ToString();
							}
							if( strbTextTemp != null && strbTextTemp.Length > 0)
							{
								strTextConv = strTextConv + strbTextTemp.ToString();
							}
						} else {
							bRet = false;
							msg = "Failure converting Cmd \"" + strCmd + "\"";
							DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdsEx",msg);
						}
					} // -> foreach( string strCmd in arstrCmdArr)

					// Clean outputs...
					strCmdHConv = strCmdHConv.Trim();

					// This runs even when some token failed, so the builders get a partial result
					// together with a false return.
					if( strCmdHConv.Length > 0)
					{
						strbCmdH.Append( strCmdHConv);
					}
					if( strTextConv.Length > 0)
					{
						strbCmdText.Append( strTextConv);
					}
					if( arstrCmdArr.Count > 0)
					{
						// Only the local reference changes, so a caller sees the new list only
						// through the ref argument. An empty token list leaves the caller's list
						// as it was.
						arstrCmdCIPro_Single = arstrCmdArr;
					}
				}


				if( bRet == true)
				{
					msg = "End - OK. CmdH=" + strCmdHConv + " , CmdText=\"" + strTextConv + "\".";
					DbgPrintMode = DebugView.MsgTypes.Info;
				} else {
					msg = "End - Error. CmdH=" + strCmdHConv + " , CmdText=\"" + strTextConv + "\".";
					DbgPrintMode = (bRet==true)?DebugView.MsgTypes.Info:DebugView.MsgTypes.Error;
				}
				DebugView.Write(DbgPrintMode,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdsEx",msg);
				return bRet;
			} catch ( Exception e)
			{
				string msg = "Fatal Error..." + e.Message;
				DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdsEx",msg);
				return false;
			}
		}

		//
		// private functions.
		//

		private static int m_FieldLen_iChequeNo = 10;
		/// <summary>
		/// Default field lengths used by the '1' and '5' tokens. A value of 10 encodes as the
		/// letter 'A', giving "C1:-A" and "C5:-A" until a property changes it.
		/// </summary>
		private static int m_FieldLen_iAccountNo = 10;

		/// <summary>
		/// States of the bSplitCIProCmd tokenizer: Idle waits for a token start, Cmd collects the
		/// two characters after 'k', Date collects a date pattern and Text collects up to the
		/// closing '/'.
		/// </summary>
		public enum ParserStates
		{
			Idle			= 0,
			Cmd				= 1,
			Date			= 2,
			Text			= 3,
		}

		/// <summary>
		/// Tokenises the whole string in one pass and returns the tokens through the ref list, each
		/// token lowercased except for text. The tokens are shaped but not checked here, so an
		/// incomplete token at the end is still emitted and rejected later by
		/// bConvertCIPro2HCmdSingle.
		/// </summary>
		private static bool
			bSplitCIProCmd ( string strCmdF, ref ArrayList arstrCmdS)
		{
			try
			{ 
				int iSingleCmdLen;
				int iCharIndx;
				bool bRet;
				bool bAddCmd;
				char chCmd;
				string msg;
				ArrayList arstrCmdSFinal = new ArrayList();
				StringBuilder strbTemp = new StringBuilder( 10240);

				msg = "Start - \"" + strCmdF + "\"";
				DebugView.Write(DebugView.MsgTypes.InfoEx,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bSplitCIProCmd",msg);

				bRet = true;
				iCharIndx = 0;
				iSingleCmdLen = 0;
				msg = "";
				DebugView.MsgTypes DbgPrintMode = DebugView.MsgTypes.Info;
				arstrCmdSFinal = new ArrayList();
				// Set once the third character of a date token is known. True means the date has
				// separators, such as "dd/mm/yy", which changes where the date token ends.
				bool bFormatSep		= false;

				if( strCmdF == null || strCmdF.Length <= 0)
				{
					bRet = false;
					msg = "CmdF mismatch...";
				}
				if( arstrCmdS == null)
				{
					bRet = false;
					msg = "Array mismatch...";
				}

				if( bRet == false)
				{
					msg = "Input-Params Mismatch..." + msg;
					DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bSplitCIProCmd",msg);
				}

				if( bRet == true)
				{
					strCmdF = strCmdF.Trim();
					// The caller's list is emptied here, and on success its reference is then
					// replaced by the new list.
					arstrCmdS.Clear();
					arstrCmdSFinal.Clear();
					strbTemp.Remove( 0, strbTemp.Length);

					ParserStates ParserState = ParserStates.Idle;
					iCharIndx = 0;
					iSingleCmdLen = 0;
					bAddCmd = false;
					foreach( char ch in strCmdF)
					{
						// Commands and dates are matched in lowercase, but text tokens store the
						// original ch, so text keeps its case.
						chCmd = Char.ToLower( ch);

						// "retry logic..."
						bool bRetry = true;
						// A character that ends a token without belonging to it is processed a
						// second time in Idle state, so it can start the next token. Without this,
						// "ddmmyy1" would lose the '1'.
						while( bRetry == true)
						{
							bRetry = false;
							switch( ParserState)
							{
								case ParserStates.Idle:
								{
									switch( chCmd)
									{
										// Single-character commands become a complete token at
										// once; bAddCmd flushes them at the bottom of the loop.
										case '$':
										case '1':
										case '2':
										case '3':
										case '4':
										case '5':
										case 'e':
										case 't':
										case 'g':
										case 'p':
										case '~':
										case '^':
										{
											iSingleCmdLen = 0;
											ParserState = ParserStates.Idle;
											strbTemp.Remove( 0, strbTemp.Length);
											strbTemp.Append( chCmd);
											bAddCmd = true;
											break;
										}
										// 'k' expects exactly two more characters, for example "k"
										// + "f1" gives the token "kf1".
										case 'k':
										{
											iSingleCmdLen = 2;
											ParserState = ParserStates.Cmd;
											strbTemp.Remove( 0, strbTemp.Length);
											strbTemp.Append( chCmd);
											break;
										}
										// The opening '/' is stored so that
										// bConvertCIPro2HCmdSingle can recognise the token as text
										// by its first and last characters.
										case '/':
										{
											iSingleCmdLen = 0;
											ParserState = ParserStates.Text;
											strbTemp.Remove( 0, strbTemp.Length);
											strbTemp.Append( ch);
											break;
										}
										// 'd' starts a day-first date and 'm' starts a month-first
										// date. Both run through the same Date state.
										case 'd':
										case 'm':
										{
											iSingleCmdLen = 10;
											ParserState = ParserStates.Date;
											strbTemp.Remove( 0, strbTemp.Length);
											strbTemp.Append( chCmd);
											bFormatSep = false;
											break;
										}
										// In Idle the buffer is already empty, so flushing adds
										// nothing: spaces and unknown characters between tokens
										// are skipped.
										default:
										{
											bAddCmd = true;
											break;
										}
									} // <- switch( chCmd) -> '$', '1' .. '5', 't', 'k' ...
									break;
								} // <- case ParserStates.Idle:

								case ParserStates.Cmd:
								{
									// With a count of 2, the first following character leaves 1
									// and the second leaves 0, which ends the token. It takes the
									// two characters whatever they are.
									if( iSingleCmdLen > 0)
									{
										iSingleCmdLen--;
										strbTemp.Append( chCmd);
									} else {
										bRetry = true;
									}
									if( iSingleCmdLen <= 0)
									{
										bAddCmd = true;
										ParserState = ParserStates.Idle;
									}
									break;
								} // <- case ParserStates.Cmd:

								case ParserStates.Text:
								{
									strbTemp.Append( ch);
									// Every character up to and including the next '/' goes into
									// the token. A missing closing slash leaves the text
									// unterminated until the final flush.
									if( ch == '/')
									{
										bAddCmd = true;
										ParserState = ParserStates.Idle;
									}
									break;
								} // <- case ParserStates.Text:

								// The current buffer length decides what happens next; the buffer
								// already holds the leading 'd' or 'm' on entry, so lengths run
								// from 1 to 9.
								case ParserStates.Date:
								{
									int iCurLen = strbTemp.Length;
									switch( iCurLen)
									{
										case 0:
										case 1:
										case 3:
										case 4:
										case 5:
										{
											strbTemp.Append(chCmd);
											break;
										}
										case 2:
										{
											// The third character is a letter 'd' or 'm' only when
											// there are no separators. Example: for "dd.mm.yy" it
											// is '.', so bFormatSep is true.
											bFormatSep = ((chCmd=='d' || chCmd=='m')?false:true);
											strbTemp.Append(chCmd);
											break;
										}
										case 6:
										{
											// Without separators, a non-'y' here ends a
											// 6-character token such as "ddmmyy", and the
											// character is retried. A 'y' continues toward the
											// 4-digit-year form.
											if( !bFormatSep && chCmd != 'y')
											{
												bAddCmd = true;
												ParserState = ParserStates.Idle;
												bRetry = true;
											} else {
												strbTemp.Append(chCmd);
											}
											break;
										}
										case 7:
										{
											strbTemp.Append(chCmd);
											// Without separators, the 8th character completes
											// "ddmmyyyy". With separators, the length 8 is only
											// part of "dd/mm/yyyy".
											if( !bFormatSep)
											{
												bAddCmd = true;
												ParserState = ParserStates.Idle;
											}
											break;
										}
										case 8:
										{
											// With separators, a non-'y' here ends an 8-character
											// token such as "dd/mm/yy", and the character is
											// retried.
											if( chCmd != 'y')
											{
												bAddCmd = true;
												ParserState = ParserStates.Idle;
												bRetry = true;
											} else {
												strbTemp.Append(chCmd);
											}
											break;
										}
										case 9:
										{
											// The 10th character always completes a separated
											// 4-digit-year date, such as "dd.mm.yyyy".
											strbTemp.Append(chCmd);
											bAddCmd = true;
											ParserState = ParserStates.Idle;
											break;
										}
										default:
										{
											ParserState = ParserStates.Idle;
											bRetry = true;
											break;
										}
									}
									break;
								}

								// Undefined state...
								default:
								{
									bRet = false;
									msg = "Unknown splitter state...";
									DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bSplitCIProCmd",msg);
									break;
								}

							} // <- switch( ParserState)

							if( bAddCmd == true)
							{
								// The length check lets states that end with an empty buffer, such
								// as Idle on a skipped character, pass without adding an empty
								// token.
								if( strbTemp != null && strbTemp.Length > 0)
								{
									arstrCmdSFinal.Add( strbTemp.ToString());
									msg = "CIProLang Command added (" + arstrCmdSFinal.Count + "): " + strbTemp.ToString();
									DebugView.Write(DebugView.MsgTypes.InfoEx,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bSplitCIProCmd",msg);
								}
								strbTemp.Remove( 0, strbTemp.Length);
								bAddCmd = false;
							}
						} // -> while( bRetry == true)

						// Error encountered. Break...
						if( bRet == false)
						{
							break;
						}
						iCharIndx++;
					} // -> foreach( char ch in strCmdF)

					// Keeps a token that the end of the string cut short, such as "k1" or "/abc".
					// bConvertCIPro2HCmdSingle then rejects it.
					if( bRet == true && strbTemp != null && strbTemp.Length > 0)
					{
						arstrCmdSFinal.Add( strbTemp.ToString());
						msg = "CIProLang Command added (" + arstrCmdSFinal.Count + "): " + strbTemp.ToString();
						DebugView.Write(DebugView.MsgTypes.InfoEx,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bSplitCIProCmd",msg);
					}
				} // -> if( bRet == true) - controller.

				if( bRet == true)
				{
					msg = "End - OK (Count=" + arstrCmdSFinal.Count + ").";
					DbgPrintMode = DebugView.MsgTypes.Info;
					arstrCmdS = arstrCmdSFinal;
				} else {
					msg = "End - Error (Count=" + arstrCmdSFinal.Count + ") , Err Idx=" + iCharIndx;
					DbgPrintMode = (bRet==true)?DebugView.MsgTypes.Info:DebugView.MsgTypes.Error;
				}

				DebugView.Write(DbgPrintMode,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bSplitCIProCmd",msg);
				return bRet;
			} catch ( Exception e)
			{
				string msg = "Fatal Error..." + e.Message;
				DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bSplitCIProCmd",msg);
				return false;
			}
		}

		/// <summary>
		/// Converts one token, in this order: single-character command, 'k' plus a two-character
		/// code, "/text/", then date pattern. Each later check runs only while no earlier one has
		/// produced output. The output builders are cleared here and filled only on success;
		/// strbCmdText receives text only for text tokens.
		/// </summary>
		private static bool
			bConvertCIPro2HCmdSingle (string strCmdCIPro, StringBuilder strbCmdH, StringBuilder strbCmdText)
		{
			try
			{
				int iCmdLen;
				bool bRet;
				char chCmd, chCmd1;
				string msg;

				msg = "Start - \"" + strCmdCIPro + "\"";
				DebugView.Write(DebugView.MsgTypes.InfoEx,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdSingle",msg);

				bRet = true;
				iCmdLen = 0;
				string strCmdHConv = "";
				string strText = "";
				string strCmdHDefCSer1 = "";
				string strTextTemp = "";
				DebugView.MsgTypes DbgPrintMode = DebugView.MsgTypes.Info;


				if( strCmdCIPro != null)
				{
					strCmdCIPro = strCmdCIPro.Trim();
				}

				// Validations
				if( strCmdCIPro == null || strCmdCIPro.Length <= 0)
				{
					bRet = false;
				}
				if( strbCmdH == null)
				{
					bRet = false;
				}
				if( strbCmdText == null)
				{
					bRet = false;
				}

				if( bRet == false)
				{
					msg = "Input-Params Mismatch...";
					DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdSingle",msg);
				}

				// Converting.. result in strbCmdH
				if( bRet == true)
				{
					string strCmdCProLowerCase = strCmdCIPro.ToLower();

					strbCmdH.Remove( 0, strbCmdH.Length);
					strbCmdText.Remove( 0, strbCmdText.Length);
					iCmdLen = strCmdCIPro.Length;

					if( iCmdLen == 1)
					{ // Check single (2 characters) H51 commands...
						chCmd = strCmdCProLowerCase[0];
						switch( chCmd)
						{
							case '1':
							{
								// Field lengths 1..9 are written as a digit and 10..35 as a letter
								// from 'A': 10 gives "C1:-A" and 12 gives "C1:-C". Zero omits the
								// length.
								if( m_FieldLen_iChequeNo <= 0)
								{
									strCmdHConv = "C1";
								} else if( m_FieldLen_iChequeNo >= 0 && m_FieldLen_iChequeNo <= 9)
								{
									strCmdHConv = "C1:-" + m_FieldLen_iChequeNo;
								} else if( m_FieldLen_iChequeNo >= 10 && m_FieldLen_iChequeNo <= 35)
								{
									strCmdHConv = "C1:-" + (char)(m_FieldLen_iChequeNo - 10 + 'A');
								} else {
									strCmdHConv = "C1:-A";
								}
								break;
							}
							case '5':
							{
								if( m_FieldLen_iAccountNo <= 0)
								{
									strCmdHConv = "C5";
								} else if( m_FieldLen_iAccountNo >= 0 && m_FieldLen_iAccountNo <= 9)
								{
									strCmdHConv = "C5:-" + m_FieldLen_iAccountNo;
								} else if( m_FieldLen_iAccountNo >= 10 && m_FieldLen_iAccountNo <= 35)
								{
									strCmdHConv = "C5:-" + (char)(m_FieldLen_iAccountNo - 10 + 'A');
								} else {
									strCmdHConv = "C5:-A";
								}
								break;
							}
							// These commands map to fixed H strings with no parameter.
							case '2':	{ strCmdHConv = "C2:02"; break;}
							case '3':	{ strCmdHConv = "C3:03"; break;}
							case '4':	{ strCmdHConv = "C4:02"; break;}
							case 'e':	{ strCmdHConv = "e"; break;}
							case 'g':	{ strCmdHConv = "<E"; break;}
							case 't':	{ strCmdHConv = "t"; break;}
							case 'p':	{ strCmdHConv = "<T"; break;}
							case '~':	{ strCmdHConv = "d10"; break;}
							case '^':	{ strCmdHConv = "^t"; break;}
							case '$':	{ strCmdHConv = "C7"; break;}
							default:
							{
								bRet = false;
								msg = "Cmd content mismatch (single-char cmd)...(ch='" + chCmd + "').";
								DbgPrintMode = DebugView.MsgTypes.Error;
								break;
							}
						} // -> switch( chCmd)
					} // if( iCmdLen == 1)

					// Check ext (3 characters) H51 commands
					if( bRet == true && strCmdHConv.Length <= 0)
					{ 
						chCmd = strCmdCProLowerCase[0];
						iCmdLen = strCmdCIPro.Length;
						// Only an exact three-character token starting with 'k' is looked up.
						// Because the lookup uses the lowercased token, "KF1" and "kf1" both give
						// "f1".
						if( iCmdLen == 3 && chCmd == 'k')
						{
							strCmdHDefCSer1 = strCmdCProLowerCase.Substring( 1, 2);
							if( strCmdHDefCSer1 == "f1")
							{
								strCmdHConv = "f1";
							} else if( strCmdHDefCSer1 == "f2")
							{
								strCmdHConv = "f2";
							} else if( strCmdHDefCSer1 == "f3")
							{
								strCmdHConv = "f3";
							} else if( strCmdHDefCSer1 == "f4")
							{
								strCmdHConv = "f4";
							} else if( strCmdHDefCSer1 == "f5")
							{
								strCmdHConv = "f5";
							} else if( strCmdHDefCSer1 == "f6")
							{
								strCmdHConv = "f6";
							} else if( strCmdHDefCSer1 == "f7")
							{
								strCmdHConv = "f7";
							} else if( strCmdHDefCSer1 == "f8")
							{
								strCmdHConv = "f8";
							} else if( strCmdHDefCSer1 == "f9")
							{
								strCmdHConv = "f9";
							} else if( strCmdHDefCSer1 == "01")
							{
								strCmdHConv = "f10";
							} else if( strCmdHDefCSer1 == "02")
							{
								strCmdHConv = "f11";
							} else if( strCmdHDefCSer1 == "03")
							{
								strCmdHConv = "f12";
							} else if( strCmdHDefCSer1 == "33")
							{
								strCmdHConv = "a8";
							} else if( strCmdHDefCSer1 == "34")
							{
								strCmdHConv = "a9";
							} else if( strCmdHDefCSer1 == "35")
							{
								strCmdHConv = "a7";
							} else if( strCmdHDefCSer1 == "36")
							{
								strCmdHConv = "a6";
							} else if( strCmdHDefCSer1 == "18")
							{
								strCmdHConv = "a4";
							} else if( strCmdHDefCSer1 == "46")
							{
								strCmdHConv = "a5";
							} else if( strCmdHDefCSer1 == "38")
							{
								strCmdHConv = "a2";
							} else if( strCmdHDefCSer1 == "40")
							{
								strCmdHConv = "a3";
							} else if( strCmdHDefCSer1 == "37")
							{
								strCmdHConv = "a1";
							} else if( strCmdHDefCSer1 == "39")
							{
								strCmdHConv = "a0";
							} else if( strCmdHDefCSer1 == "48")
							{
								strCmdHConv = "k0";
							} else if( strCmdHDefCSer1 == "49")
							{
								strCmdHConv = "k1";
							} else if( strCmdHDefCSer1 == "50")
							{
								strCmdHConv = "k2";
							} else if( strCmdHDefCSer1 == "51")
							{
								strCmdHConv = "k3";
							} else if( strCmdHDefCSer1 == "52")
							{
								strCmdHConv = "k4";
							} else if( strCmdHDefCSer1 == "53")
							{
								strCmdHConv = "k5";
							} else if( strCmdHDefCSer1 == "54")
							{
								strCmdHConv = "k6";
							} else if( strCmdHDefCSer1 == "55")
							{
								strCmdHConv = "k7";
							} else if( strCmdHDefCSer1 == "56")
							{
								strCmdHConv = "k8";
							} else if( strCmdHDefCSer1 == "57")
							{
								strCmdHConv = "k9";
							} else if( strCmdHDefCSer1 == "43")
							{
								strCmdHConv = "k+";
							} else if( strCmdHDefCSer1 == "45")
							{
								strCmdHConv = "k-";
							} else if( strCmdHDefCSer1 == "04")
							{
								strCmdHConv = "k.";
							} else if( strCmdHDefCSer1 == "47")
							{
								strCmdHConv = "k/";
							} else if( strCmdHDefCSer1 == "42")
							{
								strCmdHConv = "k*";
							} else if( strCmdHDefCSer1 == "e1")
							{
								strCmdHConv = "UA";
							} else if( strCmdHDefCSer1 == "e2")
							{
								strCmdHConv = "UB";
							} else if( strCmdHDefCSer1 == "e3")
							{
								strCmdHConv = "UC";
							} else if( strCmdHDefCSer1 == "e4")
							{
								strCmdHConv = "UD";
							} else if( strCmdHDefCSer1 == "sp")
							{
								strCmdHConv = "{\" \"}";
							} else {
								// Any two-character code not in the table fails the token.
								bRet = false;
								msg = "Cmd content mismatch (extended cmd)...(k" + strCmdHDefCSer1 + ").";
								DbgPrintMode = DebugView.MsgTypes.Error;
							}
						}
					} // -> if( strCmdHConv.Length <= 0)
					// Text / Date handling at last...

					// Text
					if( bRet == true && strCmdHConv.Length <= 0)
					{
						// The original, not lowercased, token is used here so the text keeps its
						// case.
						chCmd1 = strCmdCIPro[0];
						iCmdLen = strCmdCIPro.Length;
						if( chCmd1 == '/')
						{
							chCmd1 = strCmdCIPro[iCmdLen-1];
							// A length above 2 rejects "//" with no content, as well as a token
							// whose last character is not '/'.
							if( chCmd1 == '/' && iCmdLen > 2)
							{
								strText = strCmdCIPro.Substring( 1, iCmdLen-2);
								// For example, "/Total/" becomes {"Total"} in the H output, and
								// "Total" is also returned as text.
								strCmdHConv = "{\"" + strText + "\"}";
							} else {
								bRet = false;
								msg = "Cmd content mismatch (text)...(" + strCmdCIPro + ").";
								DbgPrintMode = DebugView.MsgTypes.Error;
							}
						}
					}

					// Date.
					if( bRet == true && strCmdHConv.Length <= 0)
					{
						chCmd = strCmdCProLowerCase[0];
						iCmdLen = strCmdCProLowerCase.Length;
						// Only the lengths the splitter can produce for dates are accepted: 6
						// (ddmmyy), 8 (ddmmyyyy or dd/mm/yy) and 10 (dd/mm/yyyy).
						if( iCmdLen == 6 || iCmdLen == 8 || iCmdLen == 10)
						{
							if( chCmd == 'd' || chCmd == 'm')
							{
								chCmd1 = strCmdCProLowerCase[2];
								bool bFormatSep;
								bFormatSep = ((chCmd1 == 'd' || chCmd1 == 'm')?false:true);

								bool bDateCurrent;
								bDateCurrent = ((strCmdCProLowerCase[0] == 'd')?true:false);

								bool bFieldYYYY;
								// A 4-digit year applies to a length of 10, or to a length of 8
								// without separators. A separated length of 8 has a 2-digit year.
								bFieldYYYY = (((iCmdLen == 8 && !bFormatSep) || (iCmdLen == 10))?true:false);

								int iIndxDay, iIndxMonth, iIndxYear, iIndxSep;
								// Positions of each field: for "mm/dd/yy", the month starts at 0,
								// the day at 3 (2 plus 1 for the separator) and the year at 6.
								// Without separators, the second field starts at 2 and the year at
								// 4.
								iIndxDay = ((bDateCurrent==true)?0:2);
								if( (!bDateCurrent) && bFormatSep) iIndxDay++;

								iIndxMonth = ((bDateCurrent==true)?2:0);
								if( bDateCurrent && bFormatSep) iIndxMonth++;

								iIndxYear = ((bFormatSep==true)?6:4);

								iIndxSep = 2;

								if( strCmdCProLowerCase[iIndxDay] != 'd' || strCmdCProLowerCase[iIndxDay+1] != 'd')
								{
									bRet = false;
								}
								if( bRet == true)
								{
									if( strCmdCProLowerCase[iIndxMonth] != 'm' || strCmdCProLowerCase[iIndxMonth+1] != 'm')
									{
										bRet = false;
									}
								}
								if( bRet == true)
								{
									if( strCmdCProLowerCase[iIndxYear] != 'y' || strCmdCProLowerCase[iIndxYear+1] != 'y' )
									{
										bRet = false;
									}
								}
								if( bRet == true && (bFieldYYYY))
								{
									if( strCmdCProLowerCase[iIndxYear+2] != 'y' || strCmdCProLowerCase[iIndxYear+3] != 'y' )
									{
										bRet = false;
									}
								}
								if( bRet == true && (bFormatSep))
								{
									// Both separator positions, 2 and 5, must hold one of the four
									// accepted characters; the two may differ.
									if( (strCmdCProLowerCase[iIndxSep] != '/' && strCmdCProLowerCase[iIndxSep] != '.' && strCmdCProLowerCase[iIndxSep] != '-' && strCmdCProLowerCase[iIndxSep] != 'a')
										 || ( strCmdCProLowerCase[iIndxSep+3] != '/' && strCmdCProLowerCase[iIndxSep+3] != '.' && strCmdCProLowerCase[iIndxSep+3] != '-' && strCmdCProLowerCase[iIndxSep+3] != 'a'))
									{
										bRet = false;
									}
								}

								if( bRet == true)
								{
									// Only 'm' is changed to uppercase: "dd.mm.yyyy" becomes
									// "{t=dd.MM.yyyy}D1".
									strTextTemp = strCmdCProLowerCase;
									strTextTemp = strTextTemp.Replace( 'm', 'M');
									strCmdHConv = "{t=" + strTextTemp + "}D1";
								} else {
									bRet = false;
									msg = "Cmd content mismatch (date)...(" + strCmdCIPro + ").";
									DbgPrintMode = DebugView.MsgTypes.Error;
								}
							}
						}
					}

					// Any check not succeeded...
					if( bRet == true && strCmdHConv.Length <= 0)
					{
						bRet = false;
						msg = "Cmd content mismatch (unknown)...(" + strCmdCIPro + ").";
						DbgPrintMode = DebugView.MsgTypes.Error;
					}

					// Error encountered
					if( bRet == false)
					{

						DebugView.Write(DbgPrintMode, DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdSingle",msg);
					}
				} // -> if( bRet == true) ?

				// OK..
				if( bRet == true)
				{
					msg = "End - OK (\"" + strCmdCIPro + "\" -> \"" + strCmdHConv + "\").";
					DbgPrintMode = DebugView.MsgTypes.Info;
					// strText is empty unless the token was text, so other tokens add nothing to
					// the text output.
					strbCmdH.Append( strCmdHConv);
					strbCmdText.Append( strText);
				} else {
					msg = "End - Error... (" + strCmdCIPro + ").";
					DbgPrintMode = (bRet==true)?DebugView.MsgTypes.Info:DebugView.MsgTypes.Error;
				}

				DebugView.Write(DbgPrintMode,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdSingle",msg);
				return bRet;
			} catch ( Exception e)
			{
				string msg = "Fatal Error..." + e.Message;
				DebugView.Write(DebugView.MsgTypes.Error,DebugView.MsgSubTypes.None,"Parser_LangCIPro","bConvertCIPro2HCmdSingle",msg);
				return false;
			}
		}

	} // -> class Parser_LangCIPro
}
