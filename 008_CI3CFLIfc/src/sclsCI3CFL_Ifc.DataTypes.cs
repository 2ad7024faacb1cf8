/*
 * Holds the value types that carry one document read through this interface, plus the public calls
 * that connect and read. The types are string fields for the cheque numbers and amount, a size and
 * DPI pair for each image, byte buffers for five images, the read options, and a combined read
 * result. eConnect runs a fixed chain: check the link, open the IN file, clear the queue, read the
 * data package, then check the link again. It disconnects whenever the chain ends in an error or
 * with the link down. Each public eRead overload fills a CI3CFL_ReadOptions and passes it, with a
 * fresh CI3CFL_ReadProps, to the options-based eRead. When the result is below ERR_Start, it
 * copies the needed parts back to the caller's ref arguments.
 */
using System;
using System.Runtime.CompilerServices;

using CI3CFL_Ifc.Utils.DebugViewer;

using CI3DF_Ifc;
using System.Drawing;
using System.Linq;

namespace CI3CFL_Ifc
{
	public partial class sclsCI3CFL_Ifc
	{





		/// <summary>
		/// All fields are public and are set in place by readers. Build it with the int constructor
		/// and not with new() or default, because only that constructor turns the strings from null
		/// into empty.
		/// </summary>
		public struct CI3CFL_ChequeProps_Str
		{



		    /// <summary>
		    /// Starts false. The shown code only prints this flag in ToString and never sets it to
		    /// true.
		    /// </summary>
		    public bool bValid;
		    public string strChequeNo;
		    /// <summary>
		    /// The _slim fields sit next to their full forms, and ToString prints each pair joined
		    /// by a backslash.
		    /// </summary>
		    public string strChequeNo_slim;
		    public string strBankNo;
		    public string strBranchNo;
		    public string strOpCode;
		    public string strAccountNo;
		    public string strAccountNo_slim;
		    public string strDispBankNo;
		    public string strAmount;
            /// <summary>
            /// The int argument is ignored. It exists only to give the struct a constructor that
            /// sets every field, which C# structs of this kind cannot do without a parameter.
            /// </summary>
            public CI3CFL_ChequeProps_Str(int x)
		    {
		        bValid = false;
		        strChequeNo = "";
		        strChequeNo_slim = "";
		        strBankNo = "";
		        strBranchNo = "";
		        strOpCode = "";
		        strAccountNo = "";
		        strAccountNo_slim = "";
		        strDispBankNo = "";
				strAmount = "";
			}
		    public override string ToString()
		    {
		        try
		        {
		            // Builds one bracketed line. For example, an invalid record with cheque
		            // "00123" and slim "123" starts as "[<<NonValid>>:Chq=00123\123".
		            String strTemp = "[" + (bValid ? "(Valid)" : "<<NonValid>>") + ":";
		            strTemp += "Chq=" + strChequeNo + "\\" + strChequeNo_slim + "";
		            strTemp += " , Bank=" + strBankNo + "";
		            strTemp += " , Branch=" + strBranchNo + "";
		            strTemp += " , OpCode=" + strOpCode + "";
		            strTemp += " , Acc=" + strAccountNo + "\\" + strAccountNo_slim + "";
		            strTemp += " , DispBank=" + strDispBankNo + "";
		            strTemp += " , Amount=" + strAmount + "]";

                    return strTemp;
                }
                catch (System.Exception exp)
                {
                    // Logs the exception and returns the error text in place of the field dump, so
                    // callers that print this never see an exception.
                    String strRes = "Fatal Error (Struct)..." + exp.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CI3CFL.CI3CFL_ChequeProps_Str", "ToString", strRes);
                    return strRes;
                }
            }
		};

		/// <summary>
		/// A size and DPI pair for one image. The int constructor sets both to zero.
		/// </summary>
		public struct CI3CFL_ImgInfo
		{
			public uint dwSize;
			public ushort wDPI;

			public CI3CFL_ImgInfo(int x)
			{
				dwSize = 0;
				wDPI = 0;
			}
			public override string ToString()
			{
				try
				{
					// For example, dwSize 20480 and wDPI 200 give "(20480, 200 DPI)".
					return ("(" + dwSize.ToString() + ", " + wDPI.ToString() + " DPI)");
				}
				catch (Exception exp)
				{
					String strRes = "Fatal Error (Struct)..." + exp.Message;
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CI3CFL.CI3CFL_ImgInfo", "ToString", strRes);
					return strRes;
				}
			}

		}

		/// <summary>
		/// Groups one CI3CFL_ImgInfo for each of the five image slots, F1, F2, R1, R2 and M. These
		/// match the five buffers in CI3CFL_Imgs.
		/// </summary>
		public struct CI3CFL_ImgsInfo
		{
			public CI3CFL_ImgInfo F1;
			public CI3CFL_ImgInfo F2;
			public CI3CFL_ImgInfo R1;
			public CI3CFL_ImgInfo R2;
			public CI3CFL_ImgInfo M;

			/// <summary>
			/// Each slot is built with its own zero constructor, so every size and DPI starts at 0.
			/// </summary>
			public CI3CFL_ImgsInfo(int x)
			{
				F1 = new CI3CFL_ImgInfo(0);
				F2 = new CI3CFL_ImgInfo(0);
				R1 = new CI3CFL_ImgInfo(0);
				R2 = new CI3CFL_ImgInfo(0);
				M = new CI3CFL_ImgInfo(0);
			}
			public override string ToString()
			{
				try
				{
					// Joins the five slot strings in the fixed order F1, F2, R1, R2, M inside
					// square brackets.
					return ("[" + "F1" + F1.ToString() + ", " + "F2" + F2.ToString() + ", " + "R1" + R1.ToString() + ", " + "R2=" + R2.ToString() + ", " + "M=" + M.ToString() + "]");
				}
				catch (Exception exp)
				{
					String strRes = "Fatal Error (Struct)..." + exp.Message;
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CI3CFL.CI3CFL_ImgsInfo", "ToString", strRes);
					return strRes;
				}
			}

		}

		/// <summary>
		/// Holds the raw bytes of the five images. Arrays are reference types, so copying this
		/// struct by assignment shares the same arrays. Copy exists to break that sharing.
		/// </summary>
		public struct CI3CFL_Imgs
		{
			public byte[] abyFimg1;
			public byte[] abyFimg2;
			public byte[] abyRimg1;
			public byte[] abyRimg2;
			public byte[] abyMimg;

			/// <summary>
			/// Every buffer starts as a zero-length array and not null. ToString and Copy read
			/// .Length on each one, so a default-built instance, whose arrays are null, sends both
			/// into their catch blocks.
			/// </summary>
			public CI3CFL_Imgs(int x)
			{
				abyFimg1 = new byte[0];
				abyFimg2 = new byte[0];
				abyRimg1 = new byte[0];
				abyRimg2 = new byte[0];
				abyMimg = new byte[0];
			}
			public override string ToString()
			{
				try
				{
					// Reports only lengths, never contents. For example, a 1024-byte F1 with the
					// rest empty gives "[F1_len=1024, F2_len=0, R1_len=0, R2_len=0, M_len=0]".
					String strRes = "[" + "F1_len=" + abyFimg1.Length.ToString() + ", " + "F2_len=" + abyFimg2.Length.ToString();
					strRes += ", " + "R1_len=" + abyRimg1.Length.ToString() + ", " + "R2_len=" + abyRimg2.Length.ToString() + ", " + "M_len=" + abyMimg.Length.ToString() + "]";
					return (strRes);
				}
				catch (Exception exp)
				{
					String strRes = "Fatal Error (Struct)..." + exp.Message;
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CI3CFL.CI3CFL_ImagesBuffers", "ToString", strRes);
					return strRes;
				}
			}
			/// <summary>
			/// Returns a new instance whose non-empty buffers are fresh arrays from LINQ ToArray.
			/// Changing the source bytes afterwards leaves the copy unchanged.
			/// </summary>
			public CI3CFL_Imgs Copy()
			{
				try
				{
					// Starts from the zero constructor, so empty source buffers stay as the new
					// zero-length arrays and are not copied.
					CI3CFL_Imgs sImgsBufsTemp = new CI3CFL_Imgs(0);
					if (abyFimg1.Length > 0)
						sImgsBufsTemp.abyFimg1 = abyFimg1.ToArray();
					if (abyFimg2.Length > 0)
						sImgsBufsTemp.abyFimg2 = abyFimg2.ToArray();
					if (abyRimg1.Length > 0)
						sImgsBufsTemp.abyRimg1 = abyRimg1.ToArray();
					if (abyRimg2.Length > 0)
						sImgsBufsTemp.abyRimg2 = abyRimg2.ToArray();
					if (abyMimg.Length > 0)
						sImgsBufsTemp.abyMimg = abyMimg.ToArray();

					return sImgsBufsTemp;
				}
				catch (Exception exp)
				{
					String strRes = "Fatal Error (Struct)..." + exp.Message;
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CI3CFL.CI3CFL_ImagesBuffers", "Copy", strRes);
					// On any exception, such as a null buffer, the whole result falls back to five
					// empty buffers. It does not keep the ones already copied.
					return new CI3CFL_Imgs(0);
				}
			}

		}

		/// <summary>
		/// Tells the options-based eRead where to take the file line from, whether to decode the
		/// code line, whether to keep leading zeros, and which images to load.
		/// </summary>
		public struct CI3CFL_ReadOptions
		{
			public CI3CFL_FileLineSrc FileLine_eSrc;
			public CI3CFL_FileLineType FileLine_eType;
			public bool CodeLine_bLeadingZeroEn;
			public bool CodeLine_bEn;
			public CI3CFL_ReadImgsType ReadImgs_eType;

            /// <summary>
            /// The defaults are queue source, standard type, leading zero off, code line off and no
            /// images, so a read with these options decodes nothing and loads no image.
            /// </summary>
            public CI3CFL_ReadOptions(int x)
			{
                FileLine_eSrc = CI3CFL_FileLineSrc.Queue;
                FileLine_eType = CI3CFL_FileLineType.Standard;
                CodeLine_bLeadingZeroEn = false;
				CodeLine_bEn = false;
                ReadImgs_eType = CI3CFL_ReadImgsType.None;
            }
            public override string ToString()
			{
				try
				{
					// For the defaults this gives "FileLine Src = Queue(Standard), Leading Zero
					// OFF, Codeline Ignore, ReadImgType = None".
					return (
						"FileLine Src = " +
						FileLine_eSrc.ToString() +
						"(" +
						FileLine_eType.ToString() +
						")" +
						", Leading Zero " +
						(CodeLine_bLeadingZeroEn ? ("ON") : ("OFF")) +
						", Codeline " +
						(CodeLine_bEn ? "Decode" : "Ignore") +
						", ReadImgType = " +
						(ReadImgs_eType.ToString())
						);
				}
				catch (Exception exp)
				{
					String strRes = "Fatal Error (Struct)..." + exp.Message;
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CI3CFL.CI3CFL_ReadOptions", "ToString", strRes);
					return strRes;
				}
			}
		}

		public partial struct CI3CFL_ReadProps
		{
			public bool bValid;

			/// <summary>
			/// Holds the options this result was read with.
			/// </summary>
			public CI3CFL_ReadOptions sReadOpt;

			public string strFileLine;
			public string strCodeLine;

			/// <summary>
			/// The remaining fields hold the decoded cheque fields, the archive properties, the
			/// image buffers and the image sizes. The three public eRead overloads copy only the
			/// archive properties, buffers, sizes and code line back to their callers.
			/// </summary>
			public CI3CFL_ChequeProps_Str sChqDetails;

			public CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps sArchProps;
			public CI3CFL_Imgs sArchImgsBufs;
			public CI3CFL_ImgsInfo sArchImgsInfo;

			/// <summary>
			/// This interface's own result code. eResDF holds the result code of the CI3DF_Ifc
			/// layer beside it.
			/// </summary>
			public CI3CFLIFC_ResultType eRes;
			public CI3DF_Ifc.sclsCI3DF_Ifc.CI3DFIFC_ResultType eResDF;

            /// <summary>
            /// Sets every nested struct with its own int constructor, so the strings and buffers
            /// are empty and not null. The result starts as NYET, and eResDF starts at its enum's
            /// zero value.
            /// </summary>
            public CI3CFL_ReadProps(int x)
			{
				bValid = false;

                sReadOpt = new CI3CFL_ReadOptions(0);

                strFileLine = "";
				strCodeLine = "";

				sChqDetails = new CI3CFL_ChequeProps_Str(0);

				sArchProps = new CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps(0);
				sArchImgsBufs = new CI3CFL_Imgs(0);
				sArchImgsInfo = new CI3CFL_ImgsInfo(0);

				eRes = CI3CFLIFC_ResultType.NYET;
				eResDF = default(CI3DF_Ifc.sclsCI3DF_Ifc.CI3DFIFC_ResultType);
			}
			/// <summary>
			/// Writes one CRLF-ended line for the archive path, then one line for each of F1, F2,
			/// R1, R2 and M. Each slot line shows Enabled or Disabled, Exist or Missing, and the
			/// short and full file names in quotes.
			/// </summary>
			public string ArchPropsToString()
			{
				try
				{
					String strTemp = "ArchPath: \"" + sArchProps.strPath + "\". \r\n";

					strTemp += "[F1]: (" + (sArchProps.F1.bEnabled ? "Enabled" : "Disabled") + ")," + "(" + (sArchProps.F1.bExist ? "Exist" : "Missing") + ")," + "\"" + sArchProps.F1.strFileName + "\" , \"" + sArchProps.F1.strFileNameFull + "\"" + ".\r\n";
					strTemp += "[F2]: (" + (sArchProps.F2.bEnabled ? "Enabled" : "Disabled") + ")," + "(" + (sArchProps.F2.bExist ? "Exist" : "Missing") + ")," + "\"" + sArchProps.F2.strFileName + "\" , \"" + sArchProps.F2.strFileNameFull + "\"" + ".\r\n";
					strTemp += "[R1]: (" + (sArchProps.R1.bEnabled ? "Enabled" : "Disabled") + ")," + "(" + (sArchProps.R1.bExist ? "Exist" : "Missing") + ")," + "\"" + sArchProps.R1.strFileName + "\" , \"" + sArchProps.R1.strFileNameFull + "\"" + ".\r\n";
					strTemp += "[R2]: (" + (sArchProps.R2.bEnabled ? "Enabled" : "Disabled") + ")," + "(" + (sArchProps.R2.bExist ? "Exist" : "Missing") + ")," + "\"" + sArchProps.R2.strFileName + "\" , \"" + sArchProps.R2.strFileNameFull + "\"" + ".\r\n";
					strTemp += "[M ]: (" + (sArchProps.M.bEnabled ? "Enabled" : "Disabled") + ")," + "(" + (sArchProps.M.bExist ? "Exist" : "Missing") + ")," + "\"" + sArchProps.M.strFileName + "\" , \"" + sArchProps.M.strFileNameFull + "\"" + ".\r\n";

					return strTemp;
				}
				catch (System.Exception exp)
				{
					String strRes = "Fatal Error (Struct)..." + exp.Message;
					DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "CI3CFL.CI3CFL_ReadProps", "ArchPropsToString", strRes);
					return strRes;
				}
			}
		}



		/// <summary>
		/// Connects to the device. The order is: check the link, open the IN file, clear the queue,
		/// read the data package, then check the link again. Each step runs only while the result
		/// is still below ERR_Start. If the end result is an error or the link is not up, the
		/// connection is torn down, so a failed call never leaves a half-open link.
		/// </summary>
		public static CI3CFLIFC_ResultType eConnect()
		{
			try
			{
				string strRes;
				// bConnected starts false. If the first check fails before setting it, the final
				// test still treats the link as down and tears it down.
				bool bConnected;
				CI3CFLIFC_ResultType eRes, eResTemp;
				int iTemp;

				strRes = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);

				bConnected = false;
				iTemp = 0;

				eRes = CI3CFLIFC_ResultType.OK;
				// This overwrites the OK set just above. A failed check is only logged here, but
				// because it is at or above ERR_Start, every later step is skipped and the link is
				// closed at the end.
				eRes = eIsConnected(ref bConnected);
				if (eRes >= CI3CFLIFC_ResultType.ERR_Start)
				{
					strRes = "Connection-Check Failure..." + eRes.ToString();
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);
				}

				if (eRes < CI3CFLIFC_ResultType.ERR_Start && bConnected)
				{
					// When the link is already up, the result becomes this warning. The open and
					// read steps below are skipped because they require bConnected to be false.
					eRes = CI3CFLIFC_ResultType.WRN_Connection_AlreadyOpen;
					strRes = "Already Connected...";
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);
				}

				if (eRes < CI3CFLIFC_ResultType.ERR_Start && (!bConnected))
				{
					eResTemp = INFile_eOpen();
					eRes = eMerge(eRes, eResTemp);
					if (eRes >= CI3CFLIFC_ResultType.ERR_Start)
					{
						strRes = "INFile-Open Failure..." + eRes.ToString();
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);
					}
					if (eRes < CI3CFLIFC_ResultType.ERR_Start)
					{
						// Queue_iClear reports a count. A positive count gives ERR_Queue_NotEmpty
						// and a negative one gives ERR_Queue_General. Zero keeps the current
						// result. For example, a return of 3 sets ERR_Queue_NotEmpty and logs
						// "Size=3".
						iTemp = Queue_iClear();
						if (iTemp > 0)
						{
							// This assigns the error directly and does not pass it through eMerge,
							// so it replaces whatever result the open step left.
							eRes = CI3CFLIFC_ResultType.ERR_Queue_NotEmpty;
						}
						else if (iTemp < 0)
						{
							eRes = CI3CFLIFC_ResultType.ERR_Queue_General;
						}
						if (eRes >= CI3CFLIFC_ResultType.ERR_Start)
						{
							strRes = "Queue-Clear Failure(Size=" + iTemp.ToString() + ")..." + eRes.ToString();
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);
						}
					}
					if (eRes < CI3CFLIFC_ResultType.ERR_Start)
					{
						eResTemp = INFile_eReadPackage();
						eRes = eMerge(eRes, eResTemp);
						if (eRes >= CI3CFLIFC_ResultType.ERR_Start)
						{
							strRes = "INFile-ReadDataPack Failure..." + eRes.ToString();
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);
						}
					}
					if (eRes < CI3CFLIFC_ResultType.ERR_Start)
					{
						// Reset before the second check so that the link state comes only from
						// this check.
						bConnected = false;
						eResTemp = eIsConnected(ref bConnected);
						eRes = eMerge(eRes, eResTemp);
						strRes = "Connection-Check(2) ";
						// This check is logged as a warning even when it succeeds, because it is
						// the only record of the final link state.
						strRes += (eResTemp < CI3CFLIFC_ResultType.ERR_Start ? ("OK (" + (bConnected ? "Connected" : "Disconnected") + ") - Res=") : "Failure...");
						strRes += eResTemp.ToString() + ".";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);
					}

					// Even when no step failed, a link that is still down turns the result into
					// ERR_Connection_IsClose. The teardown test below then fires.
					if (eRes < CI3CFLIFC_ResultType.ERR_Start && (!bConnected))
					{
						strRes = "Result Adjust: \"" + eRes.ToString() + "\" adjusted to Connection Failure(\"";
						eRes = CI3CFLIFC_ResultType.ERR_Connection_IsClose;
						strRes += eRes.ToString() + "\")...";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);
					}
				}
				// Teardown runs on any error, and also whenever bConnected is false. That covers a
				// failed first check, where bConnected never became true.
				if (eRes >= CI3CFLIFC_ResultType.ERR_Start || (!bConnected))
				{
					eDisconnect();
					strRes = "Make sure CFL-Disconnected...";
					DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);
				}

				strRes = "End(\"" + eRes.ToString() + "\").";
				// Any result at or above WRN_Start is logged as an error, so an already-open link
				// is logged at error level too.
				DebugView.Write((eRes < CI3CFLIFC_ResultType.WRN_Start ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);

				return eRes;
			}
			catch (System.Exception exp)
			{
				// Any exception thrown by a step ends here. The catch logs it and returns
				// ERR_General without calling eDisconnect.
				string strRes = "Fatal Error..." + exp.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eConnect", strRes);

				return sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.ERR_General;
			}

		}
		/// <summary>
		/// Reads the code line, archive details and all images in one pass. strCodeline is cleared
		/// on entry. The other outputs are set only when the result is below ERR_Start, so on a
		/// failed read they keep the caller's values. On an exception all outputs are reset to
		/// their empty forms.
		/// </summary>
		public static CI3CFLIFC_ResultType eRead(CI3CFL_FileLineSrc FileLine_eSrc, bool bLeadingZero, ref string strCodeline, ref sclsCI3DF_Ifc.ArchiveProps sArchProps, ref CI3CFL_Imgs sImgsBufs, ref CI3CFL_ImgsInfo sImgsInfo)
		{
			try
			{
				string strRes = "Start(" +
					"Src = " + FileLine_eSrc.ToString() +
					", " +
					"Leading Zero " + (bLeadingZero ? "ON" : "OFF") +
					").";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(All)", strRes);

				CI3CFLIFC_ResultType eRes = CI3CFLIFC_ResultType.OK;
				// Fresh options and props are built for each call, so nothing from an earlier read
				// carries into this one.
				CI3CFL_ReadOptions ropt = new CI3CFL_ReadOptions(0);
				CI3CFL_ReadProps rprop = new CI3CFL_ReadProps(0);

				strCodeline = "";

				//1. Prepare read options
				ropt.FileLine_eSrc = FileLine_eSrc;
				ropt.FileLine_eType = CI3CFL_FileLineType.Standard;
				ropt.CodeLine_bLeadingZeroEn = bLeadingZero;
				ropt.CodeLine_bEn = true; //The codeline needs to be read to complete the archive properties/filenames...
				ropt.ReadImgs_eType = CI3CFL_ReadImgsType.All;
				strRes = "Read Options: " + ropt.ToString();
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(All)", strRes);
				
				//2. Read...
				eRes = sclsCI3CFL_Ifc.eRead(ropt, ref rprop);

				//3. Read Codeline, if OK.
				if (eRes < CI3CFLIFC_ResultType.ERR_Start)
				{
					strCodeline = rprop.strCodeLine;
					sArchProps = rprop.sArchProps;
					sImgsBufs = rprop.sArchImgsBufs.Copy(); //Buffers are deep copied, to be able to survive the deletion of 'rprop' object
					// sArchProps and sImgsInfo are copied by assignment, while the buffers go
					// through Copy.
					sImgsInfo = rprop.sArchImgsInfo;
				}
				// On a failed read, the archive, buffer and size values logged here are the
				// caller's own values passed in, not values from this read.
				strRes = "End(\"" + eRes.ToString() + "\") - \"" + strCodeline + "\" , ArchProps: " + sArchProps.ToString() + ", ImgsBufs: " + sImgsBufs.ToString() + "ImgsInfo: " + sImgsInfo.ToString();
				DebugView.Write((eRes < CI3CFLIFC_ResultType.WRN_Start ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(All)", strRes);

				return eRes;
			}
			catch (System.Exception exp)
			{
				// The reset sits in its own try with an empty catch, so a failure while resetting
				// cannot throw out of the outer catch. The method still returns ERR_General.
				try
				{
					strCodeline = "";
					sArchProps = new sclsCI3DF_Ifc.ArchiveProps(0);
					sImgsBufs = new CI3CFL_Imgs(0);
					sImgsInfo = new CI3CFL_ImgsInfo(0);
				}
				catch { };

				string strRes = "Fatal Error..." + exp.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(All)", strRes);

				return CI3CFLIFC_ResultType.ERR_General;
			}
		} //Read All

		/// <summary>
		/// Reads only the code line, with images turned off. strCodeline is cleared on entry and
		/// stays empty unless the read result is below ERR_Start.
		/// </summary>
		public static CI3CFLIFC_ResultType eRead(CI3CFL_FileLineSrc FileLine_eSrc, bool bLeadingZero, ref string strCodeline)
		{
			try
			{
				string strRes = "Start(" +
					"Src = " + FileLine_eSrc.ToString() +
					", " +
					"Leading Zero " + (bLeadingZero ? "ON" : "OFF") +
					").";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(MICR)", strRes);

				CI3CFLIFC_ResultType eRes = CI3CFLIFC_ResultType.OK;
				CI3CFL_ReadOptions ropt = new CI3CFL_ReadOptions(0);
				// The props are built fully even though only strCodeLine is read back from them.
				CI3CFL_ReadProps rprop = new CI3CFL_ReadProps(0);

				strCodeline = "";
				
				//1. Prepare read options
				ropt.FileLine_eSrc = FileLine_eSrc;
				ropt.FileLine_eType = CI3CFL_FileLineType.Standard;
				ropt.CodeLine_bLeadingZeroEn = bLeadingZero;
				ropt.CodeLine_bEn = true;
				ropt.ReadImgs_eType = CI3CFL_ReadImgsType.None; //Does not interested in images.
				strRes = "Read Options: " + ropt.ToString();
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(MICR)", strRes);
		
				//2. Read...
				eRes = sclsCI3CFL_Ifc.eRead(ropt, ref rprop);

				//3. Read Codeline, if OK.
				if (eRes < CI3CFLIFC_ResultType.ERR_Start)
				{
					// Only the code line is copied out. Any archive data in rprop is dropped when
					// the method returns.
					strCodeline = rprop.strCodeLine;
				}
				strRes = "End(\"" + eRes.ToString() + "\") - \"" + strCodeline + "\".";
				DebugView.Write((eRes < CI3CFLIFC_ResultType.WRN_Start ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(MICR)", strRes);


				return eRes;
			}
			catch (System.Exception exp)
			{
				try
				{
					// Cleared again inside its own try so that an exception leaves the caller with
					// an empty code line.
					strCodeline = "";
				}
				catch { };

				string strRes = "Fatal Error..." + exp.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(MICR)", strRes);

				return CI3CFLIFC_ResultType.ERR_General;
			}
		} //Read Codeline only

		/// <summary>
		/// Loads the archive properties and all images without decoding the code line. Unlike the
		/// other two overloads it clears nothing on entry, so after a result at or above ERR_Start
		/// the three ref arguments keep exactly what the caller passed in.
		/// </summary>
		public static CI3CFLIFC_ResultType eRead(CI3CFL_FileLineSrc FileLine_eSrc, bool bLeadingZero, ref sclsCI3DF_Ifc.ArchiveProps sArchProps, ref CI3CFL_Imgs sImgsBufs, ref CI3CFL_ImgsInfo sImgsInfo)
		{

			try
			{
				string strRes = "Start(" +
					"Src = " + FileLine_eSrc.ToString() +
					", " +
					"Leading Zero " + (bLeadingZero ? "ON" : "OFF") +
					").";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(ImgAll)", strRes);

				CI3CFLIFC_ResultType eRes = CI3CFLIFC_ResultType.OK;
				CI3CFL_ReadOptions ropt = new CI3CFL_ReadOptions(0);
				CI3CFL_ReadProps rprop = new CI3CFL_ReadProps(0);

				//1. Prepare read options
				ropt.FileLine_eSrc = FileLine_eSrc;
				ropt.FileLine_eType = CI3CFL_FileLineType.Standard;
				ropt.CodeLine_bLeadingZeroEn = bLeadingZero;
				ropt.CodeLine_bEn = false; //The codeline does not need to be read
				ropt.ReadImgs_eType = CI3CFL_ReadImgsType.All; //Interested only in images.
				strRes = "Read Options: " + ropt.ToString();
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(ImgAll)", strRes);
				
				//2. Read...
				eRes = sclsCI3CFL_Ifc.eRead(ropt, ref rprop);

				//3. Read Images, if OK.
				if (eRes < CI3CFLIFC_ResultType.ERR_Start)
				{
					// As in the read-all overload, the archive and size structs are assigned and
					// the buffers are deep copied.
					sArchProps = rprop.sArchProps;
					sImgsBufs = rprop.sArchImgsBufs.Copy(); //Buffers are deep copied, to be able to survive the deletion of 'rprop' object
					sImgsInfo = rprop.sArchImgsInfo;
				}
				strRes = "End(\"" + eRes.ToString() + "\") - ArchProps: " + sArchProps.ToString() + ", ImgsBufs: " + sImgsBufs.ToString() + "ImgsInfo: " + sImgsInfo.ToString();
				DebugView.Write((eRes < CI3CFLIFC_ResultType.WRN_Start ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(ImgAll)", strRes);

				return eRes;
			}
			catch (System.Exception exp)
			{
				try
				{
					// Only an exception resets the outputs to their empty forms. A plain failed
					// result does not reset them.
					sArchProps = new sclsCI3DF_Ifc.ArchiveProps(0);
					sImgsBufs = new CI3CFL_Imgs(0);
					sImgsInfo = new CI3CFL_ImgsInfo(0);
				}
				catch { };

				string strRes = "Fatal Error..." + exp.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eRead(ImgAll)", strRes);

				return CI3CFLIFC_ResultType.ERR_General;
			}
		} //Read Images only


	} //Class: sclsCI3CFL_Ifc



} //Namespace: CI3CFL_Ifc
