/*
 * Declares the result codes, image and read-data structures and option enums that the
 * sclsCI3CFL_Ifc class uses to report a read and its archived images. Result codes fall into
 * bands: OK and NYET at the bottom, warnings from 1000 and errors from 2000, each band bracketed
 * by Start and End markers. Here CI3CFL_ReadProps gains a text dump and a Copy. CI3CFL_ImgProps
 * uses CI3CFL_ImgType to pull one image's archive file properties, image info and an unshared copy
 * of its buffer out of a read result. Every method catches its own exceptions, logs them as Error
 * through DebugView, and returns a default or message value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using System.IO;
using System.IO.Ports;
using System.Collections;

using CI3DF_Ifc;
using CI3CFL_Ifc.Utils.DebugViewer;


namespace CI3CFL_Ifc
{
    public partial class sclsCI3CFL_Ifc
    {
        /// <summary>
        /// Position within the bands carries meaning. 0 and 1 lie below WRN_Start (1000), warnings
        /// sit between WRN_Start and WRN_End, errors between ERR_Start and ERR_End, and
        /// cRTI_Invalid at 9999 lies above them all.
        /// </summary>
        public enum CI3CFLIFC_ResultType : int
        {
            OK = 0x00,
            NYET = 0x01,

            WRN_Start = 1000,
            /// <summary>
            /// Implicit numbering continues from WRN_Start, so WRN_General is 1001, WRN_INFile_AlreadyOpen
            /// 1002, and so on. Inserting a member here renumbers every later warning. WRN_General
            /// stands first: callers test "below WRN_General" for no warning.
            /// </summary>
            WRN_General,
            WRN_INFile_AlreadyOpen,
            WRN_INFile_AlreadyClose,
            WRN_INFile_Rd_Bypassed,
            WRN_INFile_Rd_LineFailure,

            WRN_INFile_Rd_EmptyPacket,
            WRN_INFile_HasNonValidLines,
            WRN_Queue_Wr_Disabled,
            WRN_FileLine_Empty,
            WRN_Connection_AlreadyOpen,

            WRN_Connection_AlreadyClose,
            WRN_ImgBuf_FileName_F1,
            WRN_ImgBuf_FileName_F2,
            WRN_ImgBuf_FileName_R1,
            WRN_ImgBuf_FileName_R2,

            WRN_ImgBuf_FileName_M,
            WRN_ImgBuf_General_F1,
            WRN_ImgBuf_General_F2,
            WRN_ImgBuf_General_R1,
            WRN_ImgBuf_General_R2,

            WRN_ImgBuf_General_M,
            WRN_ImgBuf_Empty_F1,
            WRN_ImgBuf_Empty_F2,
            WRN_ImgBuf_Empty_R1,
            WRN_ImgBuf_Empty_R2,

            WRN_ImgBuf_Empty_M,
            WRN_ImgInfo_FileName_F1,
            WRN_ImgInfo_FileName_F2,
            WRN_ImgInfo_FileName_R1,
            WRN_ImgInfo_FileName_R2,

            WRN_ImgInfo_FileName_M,
            WRN_ImgInfo_FileInfo_F1,
            WRN_ImgInfo_FileInfo_F2,
            WRN_ImgInfo_FileInfo_R1,
            WRN_ImgInfo_FileInfo_R2,

            WRN_ImgInfo_FileInfo_M,
            WRN_DF,
            /// <summary>
            /// WRN_End is one past the last warning. Its value moves as warnings are added or
            /// removed, but with the present list it stays far below ERR_Start.
            /// </summary>
            WRN_End, 

            /// <summary>
            /// The explicit value restarts numbering for the error band, so error codes do not
            /// depend on how many warnings exist.
            /// </summary>
            ERR_Start = 2000,
            /// <summary>
            /// Implicit numbering continues from ERR_Start, so ERR_General is 2001 and ERR_InputParams
            /// 2002. Inserting a member shifts every later error code. ERR_General stands first:
            /// callers test "below ERR_General" for no error.
            /// </summary>
            ERR_General,
            ERR_InputParams,
            ERR_FileName_Failure,
            ERR_FileInfo_Failure,
            ERR_INFile_NameMismatch,

            ERR_INFile_NotExist,
            ERR_INFile_OpenFailure,
            ERR_INFile_CloseFailure,
            ERR_INFile_IsOpen,
            ERR_INFile_IsClose,

            ERR_INFile_Rd_LineFailure,
            ERR_INFile_HasNoValidLines,
            ERR_Queue_Empty,
            ERR_Queue_NotEmpty,
            ERR_Queue_General,

            ERR_FileLine_Empty,
            ERR_FileLine_TypeMismatch,
            ERR_FileLine_Length,
            ERR_FileLine_Content,
	        ERR_FileLine_Content_ChequeNo,

	        ERR_FileLine_Content_BankNo,
            ERR_FileLine_Content_BranchNo,
            ERR_FileLine_Content_OpCode,
            ERR_FileLine_Content_AccountNo,
            ERR_FileLine_Content_DispBankNo,

            ERR_FileLine_Content_Amount,
            ERR_ChqProps_NotValid,
            ERR_ChqProps_Content,
            ERR_ChqProps_Content_ChequeNo,
            ERR_ChqProps_Content_BankNo,

            ERR_ChqProps_Content_BranchNo,
            ERR_ChqProps_Content_OpCode,
            ERR_ChqProps_Content_AccountNo,
            ERR_ChqProps_Content_DispBankNo,
            ERR_ChqProps_Content_Amount,

            ERR_CodeLine_Length,
            ERR_CodeLine_Empty,
            ERR_CodeLine_Content,
            ERR_Connection,
            ERR_Connection_IsOpen,

            ERR_Connection_IsClose,
            ERR_Connection_Unknown,
            ERR_ArchiveProps,
            ERR_ArchiveProps_Path,
            ERR_ArchiveProps_F1,
            
            ERR_ArchiveProps_F2,
            ERR_ArchiveProps_R1,
            ERR_ArchiveProps_R2,
            ERR_ArchiveProps_M,
            ERR_DF,

            /// <summary>
            /// Closes the error band well below 9999, so cRTI_Invalid falls outside both bands.
            /// </summary>
            ERR_End,

            // Not a result: the value a caller's result holds before any call.
            cRTI_Invalid = 9999,
        }

        # region Data

        public partial struct CI3CFL_ReadProps
        {
            /// <summary>
            /// Builds a multi-line dump with one field per line. Each line ends in CRLF except the
            /// last, the final result, and nested structs add their own ToString text.
            /// </summary>
            public override string ToString()
            {
                try
                {
                    string strRes = "";

                    strRes = strRes + ((bValid) ? "Valid. \r\n" : "NonValid. \r\n");

                    strRes = strRes + "ReadOpt   = " + sReadOpt.ToString() + ".\r\n";
                    strRes = strRes + "FileLine  = \"" + strFileLine + "\".\r\n";
                    strRes = strRes + "CodeLine  = \"" + strCodeLine + "\".\r\n";
                    strRes = strRes + "ChqDtl    = " + sChqDetails.ToString() + ".\r\n";
                    strRes = strRes + "Arch Prop = " + this.ArchPropsToString();
                    strRes = strRes + "Imgs Buf  = " + sArchImgsBufs.ToString() + ".\r\n";
                    strRes = strRes + "Imgs Info = " + sArchImgsInfo.ToString() + ".\r\n";
                    strRes = strRes + "Result(DF)= " + eResDF.ToString() + ".\r\n";
                    strRes = strRes + "Result(Final)= " + eRes.ToString() + ".";
                    return strRes;
                }
                catch (Exception ex)
                {
                    // Logged under routine "ToString". The returned text carries the same "Fatal
                    // Error (Struct)..." prefix, so a caller that prints it sees the failure in
                    // place of the dump.
                    string strMsg = "Fatal Error (Struct)..." + ex.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                              "CI3CFL.CI3CFL_ReadProps", "ToString", strMsg);
                    return strMsg;
                }
            }

            /// <summary>
            /// The image buffers are taken through their own Copy(), while every other field is
            /// assigned as-is. If an exception occurs, the error is logged and a fresh
            /// (0)-constructed struct is returned, never a half-filled copy.
            /// </summary>
            public CI3CFL_ReadProps Copy()
            {
                try
                {
                    CI3CFL_ReadProps structRet = new CI3CFL_ReadProps(0);

                    // copy of data in class-struct
                    structRet.bValid = this.bValid;
                    structRet.sReadOpt = this.sReadOpt;
                    structRet.strFileLine = this.strFileLine;
                    structRet.strCodeLine = this.strCodeLine;
                    structRet.sChqDetails = this.sChqDetails;
                    structRet.sArchProps = this.sArchProps;
                    structRet.sArchImgsBufs = this.sArchImgsBufs.Copy();
                    structRet.sArchImgsInfo = this.sArchImgsInfo;
                    structRet.eRes = this.eRes;
                    structRet.eResDF = this.eResDF;

                    return structRet;
                }
                catch (Exception ex)
                {
                    string strMsg = "Fatal Error (Struct)..." + ex.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                              "CI3CFL.CI3CFL_ReadProps", "Copy", strMsg);
                    return new CI3CFL_ReadProps(0);
                }
            }
        }
        # endregion


        # region Data Images

        /// <summary>
        /// Picks one of five image slots; GetFrom maps each member to the matching archive props,
        /// image info and buffer field of a read result.
        /// </summary>
        public enum CI3CFL_ImgType : int
        {
            F1,
            F2,
            R1,
            R2,
            M,
        }

        /// <summary>
        /// Sequential layout keeps the fields in memory in the order they are declared.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential)]
        public struct CI3CFL_ImgProps
        {
            public bool bValid;

            public string strArchPath;
            public CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveFileProps sArchFileProps;

            public byte[] abyImg;
            public CI3CFL_ImgInfo sImgInfo;

            /// <summary>
            /// The argument x is not read. The constructor only sets non-null defaults: not valid,
            /// an empty path, a zero-length buffer and (0)-constructed nested structs.
            /// default(CI3CFL_ImgProps) skips it and leaves strArchPath and abyImg null.
            /// </summary>
            public CI3CFL_ImgProps(int x)
            {
                bValid = false;
                strArchPath = "";
                abyImg = new byte[0];
                sArchFileProps = new CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveFileProps(0);
                sImgInfo = new CI3CFL_ImgInfo(0);
            }

            /// <summary>
            /// Reads nothing from the instance it is called on and builds a new struct from
            /// sReadProps. The valid flag and the archive path are set before the type switch. An
            /// eImgType outside the five members therefore still returns them, with file props,
            /// info and buffer at their constructor defaults.
            /// </summary>
            public CI3CFL_ImgProps GetFrom
                            (
                            sclsCI3CFL_Ifc.CI3CFL_ReadProps sReadProps,
                            CI3CFL_ImgType eImgType
                            )
            {
                try
                {
                    CI3CFL_ImgProps structRet = new CI3CFL_ImgProps(0);

                    // is data valid ?
                    structRet.bValid = sReadProps.bValid;

                    // fill in data
                    structRet.strArchPath =
                        (string.IsNullOrWhiteSpace(sReadProps.sArchProps.strPath)) ?
                        ("") : (sReadProps.sArchProps.strPath.Trim()) ; 

                    // A null or whitespace-only path has already become "", and any other path is
                    // trimmed. Each case fills one slot. A null buffer becomes a zero-length
                    // array, and a non-null one is copied by LINQ ToArray, so the result never
                    // shares the source array.
                    switch (eImgType)
	                {
		                case CI3CFL_ImgType.F1:
                            structRet.sArchFileProps = sReadProps.sArchProps.F1;
                            structRet.sImgInfo = sReadProps.sArchImgsInfo.F1;
                            structRet.abyImg =
                                (sReadProps.sArchImgsBufs.abyFimg1 == null) ?
                                (new byte[0]) : 
                                (sReadProps.sArchImgsBufs.abyFimg1.ToArray());
                            break;

                        case CI3CFL_ImgType.F2:
                            structRet.sArchFileProps = sReadProps.sArchProps.F2;
                            structRet.sImgInfo = sReadProps.sArchImgsInfo.F2;
                            structRet.abyImg =
                                (sReadProps.sArchImgsBufs.abyFimg2 == null) ?
                                (new byte[0]) :
                                (sReadProps.sArchImgsBufs.abyFimg2.ToArray());
                            break;
                        
                        case CI3CFL_ImgType.R1:
                            structRet.sArchFileProps = sReadProps.sArchProps.R1;
                            structRet.sImgInfo = sReadProps.sArchImgsInfo.R1;
                            structRet.abyImg =
                                (sReadProps.sArchImgsBufs.abyRimg1 == null) ?
                                (new byte[0]) :
                                (sReadProps.sArchImgsBufs.abyRimg1.ToArray());
                            break;

                        case CI3CFL_ImgType.R2:
                            structRet.sArchFileProps = sReadProps.sArchProps.R2;
                            structRet.sImgInfo = sReadProps.sArchImgsInfo.R2;
                            structRet.abyImg =
                                (sReadProps.sArchImgsBufs.abyRimg2 == null) ?
                                (new byte[0]) :
                                (sReadProps.sArchImgsBufs.abyRimg2.ToArray());
                            break;

                        case CI3CFL_ImgType.M:
                            structRet.sArchFileProps = sReadProps.sArchProps.M;
                            structRet.sImgInfo = sReadProps.sArchImgsInfo.M;
                            structRet.abyImg =
                                (sReadProps.sArchImgsBufs.abyMimg == null) ?
                                (new byte[0]) :
                                (sReadProps.sArchImgsBufs.abyMimg.ToArray());
                            break;

	                }

                    return structRet;
                }
                catch (Exception ex)
                {
                    // A failure yields a fresh, not-valid struct and discards any fields already
                    // filled in.
                    string strMsg = "Fatal Error (Struct)..." + ex.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                              "CI3CFL.CI3CFL_ImgProps", "GetFrom(ReadProps)", strMsg);
                    return new CI3CFL_ImgProps(0);
                }
            }

            /// <summary>
            /// Dumps validity, path, archive file flags and names, image info and buffer length,
            /// one item per line. If abyImg is null, as in a default-initialized struct, reading
            /// Length throws; the catch then logs and returns the error message instead.
            /// </summary>
            public override String ToString()
            {
                try
                {
                    string strRes = "";

                    strRes = strRes + (this.bValid ? "Valid. \r\n" : "NonValid. \r\n");
                    strRes = strRes + "Arch-Path = \"" + this.strArchPath + "\".\r\n";

                    strRes = strRes +
                             "Arch-File Props: (" +
                                  ((this.sArchFileProps.bEnabled) ? "Enabled" : "Disabled") + ")," +
                                  "(" +
                                  ((this.sArchFileProps.bExist) ? "Exist" : "Missing") + ")," +
                                  "\"" + this.sArchFileProps.strFileName + "\" , " +
                                  "\"" + this.sArchFileProps.strFileNameFull + "\"" +
                                  ".\r\n";

                    strRes = strRes +
                             "Img Info = " +
                              this.sImgInfo.ToString() +
                              ".\r\n";

                    strRes = strRes +
                             "ImgBuf_Len = " +
                              this.abyImg.Length.ToString() +
                              ".\r\n";

                    return strRes;
                }
                catch (Exception ex)
                {
                    string strMsg = "Fatal Error (Struct)..." + ex.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                              "CI3CFL.CI3CFL_ImgProps", "ImgPropsToString", strMsg);
                    return strMsg;
                }
            }
        }
        # endregion


        # region Explicit Enums

        public enum CI3CFL_ReadImgsType : int
        {
            /// <summary>
            /// None is 0, so a zero-initialized field of this type asks for no images.
            /// </summary>
            None,
            Props,
            All,
        }

        // Read line may be from the queue
        //           or from the last line that was succesfuly read.
        public enum CI3CFL_FileLineSrc : int
        {
            /// <summary>
            /// Queue is 0, so a zero-initialized CI3CFL_FileLineSrc selects the queue.
            /// </summary>
            Queue,
            LastRead,
        }

        public enum CI3CFL_FileLineType : int
        {
            /// <summary>
            /// Only member, value 0, which is also what a zero-initialized field of this type
            /// holds.
            /// </summary>
            Standard,
        }

        # endregion
    }
}
