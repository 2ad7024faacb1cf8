using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using CI3CFL_Ifc.Utils.DebugViewer;


namespace CI3CFL_Ifc
{
    //******************************************************************************
    public partial class sclsCI3CFL_Ifc
    {
		//=================================================================
		/// <summary>
        /// INFile_eReadPackage [Process data coming from the cfl file ]
		/// </summary>
		/// <param name="iNofLinesRead">iNofLinesRead</param>
		/// <returns></returns>
		public static CI3CFLIFC_ResultType INFile_eReadPackage(
			ref int iNofLinesRead)
		{
			try
			{
				string strFName = "INFile_eReadPackage";											// This Function/Method Name
				CI3CFLIFC_ResultType eRes;															// Function/Method Result

				// Flags
				bool ThrLnd;
				bool bDoFileRd = false;
				bool bCloseFile = false;
				bool bInLineHasData = false;

				int strQLines = 0;						// Count of Lines in the Queue
				int iThrNofLinesToCopyToQueue = 0;		// Threshold in lines to be copy to the Queue
				int ithrNofLinesInPacket = 0;			// Threshold in lines Contained in each packet
				string INLineWhiteSpaceTrimmed = "";	// Line without www

				string strMsg = "Start.";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);

				// Function Initialization
				eRes = CI3CFLIFC_ResultType.OK;											// Default Return Result

				// Variables Init
				ThrLnd = false;
				bDoFileRd = false;
				bCloseFile = false;
				strQLines = 0;
				iThrNofLinesToCopyToQueue = 0;
				ithrNofLinesInPacket = 0;
				INLineWhiteSpaceTrimmed = "";

				// Message
				DebugView.MsgTypes eDebugViewMsgType = DebugView.MsgTypes.InfoEx;		// Message Type

				//=================================================================
				// Check File is OPEN (in this case do OPEN after Reached a Threshold of Data Transferd
				// to the Environment by the Get Function
				if (!INFile_bIsOpen(true))
				{
					eRes = CI3CFLIFC_ResultType.ERR_INFile_IsClose;
					strMsg = "File is Close...";
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				}

				//=================================================================
				if (eRes < CI3CFLIFC_ResultType.ERR_General)
				{
					// The depth is sampled under the queue lock, but the lock is released before
					// reading. The consumer can dequeue meanwhile, so the budget is computed from
					// a snapshot.
					lock (m_buflock_objChqDetails)
					{
						strQLines = m_buf_strChqDetails.Count;
					}

					// check if Data Queu needs to be propbulated
                    if (strQLines > 8)
                    {
						ThrLnd = false;
					}
					else
					{
						ThrLnd = true;
					}

					//-----------------------------------------------------
					// bDoFileRd: flag used to disable read from file if the Queu depth is greater
					// than 8. if we are still way out form this threshold then
					// do not read the file in this cycle
                    bDoFileRd = ThrLnd;
					if (!bDoFileRd)
					{
						eRes = CI3CFLIFC_ResultType.WRN_Queue_Wr_Disabled;
					}
					strMsg = "Queue Contains " + strQLines.ToString() + " Lines (ThrMin=" + "8" + ") - File-Read ";
					strMsg += bDoFileRd ? "ON." : "OFF.";
					DebugView.Write(DebugView.MsgTypes.InfoEx, 
                        DebugView.MsgSubTypes.None, 
                        "sclsCI3CFL_Ifc", 
                        strFName, 
                        strMsg);
				}

				//=================================================================
				if (eRes < CI3CFLIFC_ResultType.ERR_General && bDoFileRd)
				{
                    //-----------------------------------------------------
					// calculate max count of lines to be copied to the queu.
					iThrNofLinesToCopyToQueue = c_CI3CFL_INQueue_iThrMax - strQLines;  // Constant c_CI3CFL_INQueue_iThrMax = 1,000 + 16
					// determine if there is space in the 2nd queu.
                    bDoFileRd = iThrNofLinesToCopyToQueue > 0;
					ThrLnd = bDoFileRd;
					if (!bDoFileRd)
					{
						eRes = CI3CFLIFC_ResultType.WRN_INFile_Rd_Bypassed;
					}
					strMsg = "File-Read Loop ";
					strMsg += ThrLnd ? "ON" : "OFF";
					strMsg += " (Max Pkt Count = " + iThrNofLinesToCopyToQueue.ToString() + ").";
					eDebugViewMsgType =
                        (
							ThrLnd ? 
							DebugView.MsgTypes.InfoEx : 
							DebugView.MsgTypes.Warning
						);
					DebugView.Write(eDebugViewMsgType, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);

					//=============================================================
					// Read the file until No-More-To-Read (EOP) or the threshold is reached

					// Read Line
					ithrNofLinesInPacket = 0;

					while (ThrLnd)
					{
						string sInLine = null;
						bInLineHasData = false;
						// read next line from file
						try
						{
							// Set before the read so that a null return, meaning end of file,
							// reaches the end-of-file branch below with the flag still set. A
							// thrown read clears it again in the catch.
							bInLineHasData = true;
							sInLine = m_CI3CFL_INFile_eReader.ReadLine();
						}
						catch (System.Exception ex)
						{
							eRes = CI3CFLIFC_ResultType.ERR_INFile_Rd_LineFailure;
							ThrLnd = false;
							bInLineHasData = false;
							bCloseFile = true;
							strMsg = "File Line-Reading Failure..." + ex.Message;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", strFName, strMsg);
						}

						//-----------------------------------------------------
						// eof packet?
						if ((eRes < CI3CFLIFC_ResultType.ERR_General) && (ThrLnd && sInLine == null))
						{
							ThrLnd = false;
							bInLineHasData = false;
							bCloseFile = true;
							strMsg = "File-End arrived...";
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "sclsCI3CFL_Ifc", strFName, strMsg);
						}

						//-----------------------------------------------------
						// process the read line if no errors occurred
						if ((eRes < CI3CFLIFC_ResultType.ERR_General) && (ThrLnd && bInLineHasData))
						{

							// Remove Empty Lines
							if (string.IsNullOrWhiteSpace(sInLine))
							{
								bInLineHasData = false;
								strMsg = "Line: Ignoring (Empty)...";
								eDebugViewMsgType = DebugView.MsgTypes.Warning;
								DebugView.Write(eDebugViewMsgType, DebugView.MsgSubTypes.None,
                                    "sclsCI3CFL_Ifc", strFName, strMsg);
							}

							//-------------------------------------------------
							// If The Line is Not Empty - Process it
							if (bInLineHasData)
							{
								// Trim the line
								INLineWhiteSpaceTrimmed = sInLine.Trim();

                                //-----------------------------------------
                                // Copy Line to Queue
                                lock (m_buflock_objChqDetails)
                                {
                                    // Add the received line to Queue
                                    m_buf_strChqDetails.Enqueue(INLineWhiteSpaceTrimmed);

                                    // Assign Message
                                    strMsg = "Line [" + (ithrNofLinesInPacket + 1).ToString() + "]: "
                                        + "Added \""
                                        + INLineWhiteSpaceTrimmed
                                        + "\".";
                                    eDebugViewMsgType = DebugView.MsgTypes.InfoEx;
                                }


								//-----------------------------------------
								ithrNofLinesInPacket++;
								// Only queued lines count against the budget. For example, with 3
								// lines left in the budget and 3 more non-blank lines read, the
								// loop stops with "End of Package", and the file stays open for
								// the next call.
								iThrNofLinesToCopyToQueue--;
								if (iThrNofLinesToCopyToQueue <= 0)			// break if end of packet
								{
									ThrLnd = false;
									strMsg += "..End of Package.";													// Message
									eDebugViewMsgType = DebugView.MsgTypes.Warning;									// Message Type
								}
								DebugView.Write(eDebugViewMsgType, DebugView.MsgSubTypes.None,
                                    "sclsCI3CFL_Ifc", strFName, strMsg);

							}//if bInLineHasData
						}//if (eRes < CI3CFIFC_ResultType.ERR_General && ThrLnd && bInLineHasData)
					}//while (ThrLnd)

					//-----------------------------------------------------
					// No Lines are available in the INFile
					if (bDoFileRd && (ithrNofLinesInPacket <= 0) && (eRes < CI3CFLIFC_ResultType.ERR_General))
					{
						eRes = CI3CFLIFC_ResultType.WRN_INFile_Rd_EmptyPacket;
						strMsg = "No Lines were Read from INFile...";
						DebugView.Write(DebugView.MsgTypes.Warning,
                            DebugView.MsgSubTypes.None,
                            "sclsCI3CFL_Ifc",
                            strFName,
                            strMsg);
					}
				}//if (eRes < CI3CFIFC_ResultType.ERR_General && bDoFileRd)

				//=============================================================
				// Close File (Set to False the INFile_FlagIsOpen)
				// in this case do OPEN after Reached a Threshold of Data Transferd
				// to the Environment by the Get Function
				if (bCloseFile)
				{
					CI3CFLIFC_ResultType eResClose;
					eResClose = INFile_eClose();
                    // The close result replaces the read result only when it raises the severity
                    // class, from OK to a warning or from below an error to an error. A close
                    // warning never hides a read error, and a read warning is kept when the close
                    // also warns.
                    if (
                        (
                            eRes < CI3CFLIFC_ResultType.WRN_General && 
                            eResClose >= CI3CFLIFC_ResultType.WRN_General
                        ) 
                        ||
                        (
                            eRes < CI3CFLIFC_ResultType.ERR_General && 
                            eResClose >= CI3CFLIFC_ResultType.ERR_General
                        )
                    )
					{
						eRes = eResClose;
					}
					strMsg = "File Closed (ResL=" + eResClose.ToString() + ").";
					eDebugViewMsgType = (eResClose < CI3CFLIFC_ResultType.WRN_General ? 
						DebugView.MsgTypes.InfoEx : 
						DebugView.MsgTypes.Warning);
					DebugView.Write(eDebugViewMsgType, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				}

				//=============================================================
				// End the Function/Method

				// Assign Out-Params
				iNofLinesRead = ithrNofLinesInPacket;
				strMsg = "End(" + 
					eRes.ToString() + ") - " +
					iNofLinesRead.ToString() + 
					" Lines Were Read from File."; 
				eDebugViewMsgType = (eRes < CI3CFLIFC_ResultType.WRN_General ? 
					DebugView.MsgTypes.Info : 
					DebugView.MsgTypes.Warning);
				DebugView.Write(eDebugViewMsgType, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				return eRes;
			}//try
			catch (System.Exception ex)
			{
				string strMsg = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "INFile_eReadPackage", strMsg);
				// On any unexpected exception the file is closed so that a half-read stream is not
				// left open. The close result is not used, and ERR_General is returned.
				INFile_eClose();
				return CI3CFLIFC_ResultType.ERR_General;
			}//catch
		}// INFile_eReadPackage()
        //***************************************************************************************************************
        /// <summary>
		/// INFile_eReadPackage wrapper
		/// </summary>
		/// <returns></returns>
		public static CI3CFLIFC_ResultType INFile_eReadPackage()
        {
            try
            {
                string strFName = "INFile_eReadPackage(Wrp1)";                      // This Function/Method Name
				string strMsg = "Start.";											// Message
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);

                // Variables Initialization
                int iNofLinesRead = 0;											// The Count of lines that was Read
                CI3CFLIFC_ResultType eRes = CI3CFLIFC_ResultType.OK;            // Set default return result

                // Read File
                eRes = INFile_eReadPackage(ref iNofLinesRead);

                // End the Function/Method
				strMsg = "End(" + 
					eRes.ToString() + ") - " +
					iNofLinesRead.ToString() + 
					" Lines Were Read from File."; 
                DebugView.Write((eRes < CI3CFLIFC_ResultType.WRN_General ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
                return eRes;
            }//try
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "INFile_eReadPackage(Wrp1)", strMsg);
                return CI3CFLIFC_ResultType.ERR_General;
            }//catch
        }//INFile_eReadPackage()(Wrp1)
        //***************************************************************************************************************
        /// <summary>
        /// Closes the cfl file( cheque file)
        /// </summary>
        /// <returns></returns>
        public static CI3CFLIFC_ResultType INFile_eClose()
        {
            try
            {
                string strFName = "INFile_eClose";				            // This Function/Method Name

				CI3CFLIFC_ResultType eRes;						                // Function/Method Result
                // Flags
                bool FlagRes;							// Flag (bool) result from function
                bool FlagFS;							// Flag State of  File Flag
                bool FlagFR;							// Flag State of  File Object (Stream Reader)

                string strMsg =  "Start(File=\"" + m_INFile_strFullName + "\")." ;
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);

                // Function Initialization
                eRes = CI3CFLIFC_ResultType.OK;				// Default Return Result

                // Variables Init
                FlagRes = false;							            // Variable Assignment
                FlagFS = false;								// Variable Assignment
                FlagFR = false;								// Variable Assignment

                FlagRes = INFile_bIsOpen(false, ref FlagFS, ref FlagFR);
                strMsg = "File is ";
				strMsg += FlagRes ? "\"Open\" - " : "\"Close\"...";
				strMsg += "File-Flag is ";
				strMsg += FlagFS ? "Open, " : "Close, ";
				strMsg += "File-Stream is ";
				strMsg += FlagFR ? "Open." : "Close.";
				// A warning is logged when the open flag and the stream state disagree, meaning
				// only one of them was reset.
				DebugView.MsgTypes iDebugViewMsgType = 
                (
                    FlagFS == FlagFR ? 
					DebugView.MsgTypes.InfoEx : 
					DebugView.MsgTypes.Warning
				);
				DebugView.Write(iDebugViewMsgType, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				// The file counts as already closed only when all three indicators say closed. In
				// that case there is no stream to release and the result is a warning.
				if (!FlagRes && !FlagFS && !FlagFR)
				{
					eRes = CI3CFLIFC_ResultType.WRN_INFile_AlreadyClose;
				}

				//= File is Open
				if (FlagFR)
				{
					try
					{
						// The same lock guards the reader and the open flag, so other code using
						// m_lockGenAccess does not see the stream half closed.
						lock (m_lockGenAccess)
						{
							m_CI3CFL_INFile_eReader.Close();						// Close the File Object Instance
							m_CI3CFL_INFile_eReader.Dispose();						// Dispose the File Object Instance
						}
						strMsg = "CFL-INFile Closed.";
						iDebugViewMsgType = DebugView.MsgTypes.Info;
					}//try
					catch (Exception ex)
					{
						eRes = CI3CFLIFC_ResultType.ERR_INFile_CloseFailure;
						strMsg = "CFL-INFile Closing Failure..." + ex.Message;
						iDebugViewMsgType = DebugView.MsgTypes.Warning;
					}//catch
					DebugView.Write(iDebugViewMsgType, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				}//if	(FlagFR)

				//= Set File Flag Response
				if (eRes < CI3CFLIFC_ResultType.ERR_General)
				{
					lock (m_lockGenAccess)
					{
						m_CI3CFL_INFile_bIsOpen = false;
					}
				}

				//=============================================
				// End the Function/Method
				strMsg = "End(" + 
					eRes.ToString();
				strMsg += (eRes < CI3CFLIFC_ResultType.WRN_General ? ")." : ")...");
				iDebugViewMsgType = 
                (
                    eRes < CI3CFLIFC_ResultType.WRN_General ? 
					DebugView.MsgTypes.Info : 
					DebugView.MsgTypes.Warning
				);
				DebugView.Write(iDebugViewMsgType, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				return eRes;
			}//try
			catch (Exception ex)
			{
				string strMsg = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, 
                             DebugView.MsgSubTypes.None, 
                             "sclsCI3CFL_Ifc", 
                             "INFile_eClose", 
                             strMsg);
				// After an unexpected exception the file is always reported as closed, whatever
				// state the stream is in.
				m_CI3CFL_INFile_bIsOpen = false;
				return CI3CFLIFC_ResultType.ERR_General;
			}//catch

		}//INFile_eClose()

		//***************************************************************************************************************
		/// <summary>
		/// INFile_eGetNofLines
		/// </summary>
		/// <param name="bCheckLines"></param>
		/// <param name="FileLine_eType"></param>
		/// <param name="dwLineCount"></param>
		/// <returns></returns>
		public static CI3CFLIFC_ResultType INFile_eGetNofLines(
			bool bCheckLines,
			CI3CFL_FileLineType FileLine_eType,
			ref uint dwLineCount)
		{
			try
			{
				string strFName = "INFile_eGetNofLines";				// This Function/Method Name
				CI3CFLIFC_ResultType eRes;						// Function/Method Result
				// Flags
				bool FlagRes;							// Flag (bool) result from function
				bool FlagFS;							// Flag State of  File Flag
				bool FlagFR;							// Flag State of  File Object (Stream Reader)
				bool bInputIsValid;						// Is the input indform ok
				uint dwLineCnt;							// Count Lines
				string INLine;

				string strMsg = "Start(File=\"" + m_INFile_strFullName + "\" , FileLineType=" + FileLine_eType.ToString() + ", Check Lenes " + (bCheckLines ? "ON" : "OFF" ) + ")."; 
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				// Function Initialization
				eRes = CI3CFLIFC_ResultType.OK;				// Default Return Result
				// Variables Init
				FlagRes = false;							// Variable Assignment
				FlagFS = false;								// Variable Assignment
				FlagFR = false;								// Variable Assignment
				bInputIsValid = true;						// Variable Assignment
				// The out count is reset at once, so any early error leaves it at 0.
				dwLineCount = 0;							// Variable Assignment
				dwLineCnt = 0;								// Variable Assignment
				INLine = "";								// Variable Assignment

				//=============================================
				// Check Thet File is Open (No Flags)
				if (bInputIsValid)
				{

					//= Flags Response
					FlagRes = INFile_bIsOpen(false, ref FlagFS, ref FlagFR);
					strMsg = "File is ";
					strMsg += FlagRes ? "\"Open\" - " : "\"Close\"...";
					strMsg += "File-Flag is ";
					strMsg += FlagFS ? "Open, " : "Close, ";
					strMsg += "File-Stream is ";
					strMsg += FlagFR ? "Open." : "Close.";
					DebugView.Write(FlagFS == FlagFR ? 
                                 DebugView.MsgTypes.InfoEx : 
                                 DebugView.MsgTypes.Warning, 
                     DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", 
                     strFName, 
                     strMsg);

					//= File is Open
					if (FlagRes)
					{
						eRes = CI3CFLIFC_ResultType.ERR_INFile_IsOpen;
						strMsg = "INFile is Open (\"" + m_INFile_strFullName + "\")...";
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
					}

				}//if (bInputIsValid)


				//=============================================
				// Check Name
				if (eRes < CI3CFLIFC_ResultType.ERR_General && String.IsNullOrWhiteSpace(m_INFile_strFullName))
				{
					eRes = CI3CFLIFC_ResultType.ERR_INFile_NameMismatch;
					strMsg = "File-Name Mismatch...\"" + m_INFile_strFullName + "\"...";
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				}

				//=============================================
				// File not-Exist?
				if (eRes < CI3CFLIFC_ResultType.ERR_General && !File.Exists(m_INFile_strFullName))
				{
					eRes = CI3CFLIFC_ResultType.ERR_INFile_NotExist;
					strMsg = "File Not-Exist...\"" + m_INFile_strFullName + "\"...";
					DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				}

				//=============================================
				// Count Lines
				if (eRes < CI3CFLIFC_ResultType.ERR_General)
				{
					try
					{
						// The using block releases this separate reader even when ReadLine throws.
						// The throw is caught below as ERR_INFile_Rd_LineFailure.
						using (StreamReader infile = File.OpenText(m_INFile_strFullName))
						{

							// read all lines
							bInputIsValid = true;
							dwLineCnt = 0;
							while (bInputIsValid)
							{
								INLine = infile.ReadLine();
								if (INLine != null)
								{
									// Incoming Line Checking
									if (!String.IsNullOrWhiteSpace(INLine))		// Not Empty
									{

										//CheckLinesbehind the Switch
										if (bCheckLines)
										{
											if (eCheck(INLine, FileLine_eType) < CI3CFLIFC_ResultType.ERR_General)	// Count ONLY Valid Lines
											{
												dwLineCnt++;
											}
											else
											{
												// Invalid lines are not counted and do not stop the
												// scan. The warning survives as the result unless no
												// valid line is found at all.
												eRes = CI3CFLIFC_ResultType.WRN_INFile_HasNonValidLines;
											}
										}			////CheckLinesbehind the Switch
										else
										{
											dwLineCnt++;
										}

									}//if IsNullOrWhiteSpace(INLine

								}//if INline != null
								else
								{
									bInputIsValid = false;
								}
							}//while

						} // using statement
						// A file with only blank or invalid lines is an error. Its count stays 0
						// because the count is copied out only for results below ERR_General.
						if (dwLineCnt <= 0)
						{
							eRes = CI3CFLIFC_ResultType.ERR_INFile_HasNoValidLines;
							strMsg = "No valid lines in this File...(NofLines=" + dwLineCnt.ToString() + ")." ;
							DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
						}

					}//try
					catch (Exception ex)
					{
						eRes = CI3CFLIFC_ResultType.ERR_INFile_Rd_LineFailure;
						strMsg = "File Count-Lines Failure..." + ex.Message;
						DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
					}//catch

				}//if
				if (eRes < CI3CFLIFC_ResultType.ERR_General)
				{
					dwLineCount = dwLineCnt;
				}

				//=============================================
				// Function/Method is Ending
				strMsg = "End(" + eRes.ToString() + (eRes < CI3CFLIFC_ResultType.ERR_General ? ") - " : ")...");
				strMsg = strMsg + "Line-Count is " + dwLineCount.ToString() + ".";
				DebugView.Write(eRes < CI3CFLIFC_ResultType.WRN_General ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				return eRes;
			}//try
			catch (Exception ex)
			{
				string strMsg = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "INFile_eGetNofLines", strMsg);
				dwLineCount = 0;
				return CI3CFLIFC_ResultType.ERR_General;
			}//catch

		}//INFile_eGetNofLines()


        //*********************************************************************
        /// <summary>
        /// Returns the number of lines in queue
        /// </summary>
        /// <returns></returns>
        public static int Queue_iGetCount()
        {
            try
            {
                string strFName = "Queue_iGetCount";                                                                  // This Function/Method Name

                // Start Function
                string strMsg = "Start.";												                                // Message
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);

                // Variables Init
                int iCount = -1;														                                // Lines Contained

                // Get the Queue Count
                lock (m_buflock_objChqDetails)
                {
                    iCount = m_buf_strChqDetails.Count;
                }


                // Return
                strMsg = "End(Count=" + iCount.ToString() + ").";                                                      // Message
                DebugView.Write(iCount > 0 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
                return iCount;

            }//try
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "Queue_iGetCount", strMsg);
                return -1;
            }//catch
        }//iGetCount()
        //****************************************************************************

        public static string Queue_strGetLine()
        {
            try
            {
                string strFName = "Queue_strGetLine";                                                                  // This Function/Method Name

                // Start Function
                string strMsg = "Start.";												                                // Message
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);

                // Variables Init
                int iCount = -1;														                                // Lines Contained
                string strLine = "";													                                // next Line

                // Get Next Line from the Queue
                lock (m_buflock_objChqDetails)
                {
                    iCount = m_buf_strChqDetails.Count;
                    // The count check and the dequeue run under one lock, so another consumer
                    // cannot empty the queue between them.
                    strLine = (iCount > 0 ? m_buf_strChqDetails.Dequeue() : "");
                }


                // END of FUNCTION – Return Result
                strMsg = "End(\"" + strLine + "\") - Count=" + iCount.ToString();                                                        // Message
                DebugView.Write(iCount > 0 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
                return strLine;

            }//try
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "Queue_strGetLine", strMsg);
                return "";
            }//catch
        }// Queue_strGetLine()





		//*********************************************************************
        /// <summary>
		/// Queue_iClear
		/// </summary>
		/// <returns></returns>
		public static int Queue_iClear()
		{
			try
			{
				string strFName = "Queue_iClear";                                                                     // This Function/Method Name

                // Start Function
				string strMsg = "Start.";												                                // Message
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);

                // Variables Init
				int iCount = -1;														                                // Lines Contained

				// Clear the Queue
                lock (m_buflock_objChqDetails)
                {
                    m_buf_strChqDetails.Clear();                                                                            // Q&D Render the Entire Queue
                    iCount = m_buf_strChqDetails.Count;
                }
                

                // Return
				strMsg = "End(Count=" + iCount.ToString() + ").";                                                       // Message
				DebugView.Write(iCount != 0 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
                return iCount;

			}//try
			catch (Exception ex)
			{
				string strMsg = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "Queue_iClear", strMsg);
				return -1;
			}//catch
		}//iClear()








		//###########################################################################################################
		//
		//						Privates Members
		//
		//###########################################################################################################

		//===========================================================================
		//
		//						Common Functions
		//
		//===========================================================================

		//*************************************************************
		// Merge
		private static CI3CFLIFC_ResultType eMerge(
			CI3CFLIFC_ResultType a1,
			CI3CFLIFC_ResultType a2)
		{
			try
			{
				string strFName = "eMerge";				// This Function/Method Name

				// Debug Assignments
				string strMsg = "Start(a1=\"" + a1.ToString() + "\", a2=\"" + a2.ToString() + "\").";
				DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);

				// Function Initialization
				CI3CFLIFC_ResultType eRes;						// Function/Method Result
				eRes = CI3CFLIFC_ResultType.OK;

				// Variables Init
				eRes = CI3CFLIFC_ResultType.OK;						// Variable Assignment
				if (a1 >= CI3CFLIFC_ResultType.ERR_General)
				{
					eRes = a1;
				}
				else if (a1 >= CI3CFLIFC_ResultType.WRN_General)
				{
					eRes =
                    (
                        a2 >= CI3CFLIFC_ResultType.ERR_General ?
						a2 :
						a1
					);
				}
				else if (a1 < CI3CFLIFC_ResultType.WRN_General)
				{
					eRes = (a2 >= CI3CFLIFC_ResultType.WRN_General ? 
                        a2 : a1);
				}
				else
				{
					eRes = a1;
				}

				// END of FUNCTION – Return Result
				strMsg = "End(" + eRes.ToString() + ").";
				DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strFName, strMsg);
				return eRes;

			}//try
			catch (Exception ex)
			{
				string strMsg = "Fatal Error..." + ex.Message;
				DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eMerge", strMsg);
				return CI3CFLIFC_ResultType.ERR_General;
			}//catch

		}// eMerge()
        //******************************************************************************
    }// public class sclsCI3CFL_Ifc ******************************************************
}
