/*
 * Two public entry points take an archive record's five image slots (F1, F2, R1, R2, M) and act on
 * each slot that is both enabled and flagged as existing: one reads the whole file into a byte
 * buffer, the other collects the file's size and horizontal DPI. Both first run eCheck on the
 * record and do no file work when that result is at or above ERR_Start. Per-slot problems become
 * slot-specific warning codes that are combined with eMerge rather than ending the run.
 * eGet_ImagesInfo gets each slot's data by calling eGet_ImgInfo and turns that method's error
 * codes into warnings. Each method builds its data in a local working value, logs every step
 * through the DebugView writer, and on an unexpected exception resets the ref output and returns
 * ERR_General.
 */
using System;
using System.IO;

using dcutils = CI3CFL_Ifc.Utils.DebugViewer.DebugView;
using ci3dfifc = CI3DF_Ifc.sclsCI3DF_Ifc;

using System.Drawing;

namespace CI3CFL_Ifc
{
    public partial class sclsCI3CFL_Ifc
    {
        #region "  Interface Functions...  Image-Buffers  "

        /// <summary>
        /// Loads the image files of the enabled slots F1, F2, R1, R2 and M of one archive record
        /// into byte buffers. Missing, empty or unreadable files become per-slot warnings.
        /// ERR_General is returned only for an unexpected exception. sImgs holds loaded data only
        /// when the result is below ERR_Start.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_ImagesBuffers(ci3dfifc.ArchiveProps sArchiveProps, ref CI3CFL_Imgs sImgs)
        {

            try
            {

                #region "  Declarations...  "

                // eRst2 carries the overall result, first from eCheck and later merged, and it
                // decides every branch and log level. eRst1 holds the latest slot outcome and
                // starts at OK, so a run with no slot warnings merges OK.
                CI3CFLIFC_ResultType eRst1 = CI3CFLIFC_ResultType.OK, eRst2 = CI3CFLIFC_ResultType.OK;


                // sImgsC is the working set filled slot by slot. The caller only ever receives a
                // copy of it, so a failed check leaves sImgs at the empty value set below.
                CI3CFL_Imgs sImgsC;

                int nLen;

                string strMsg1, strInfo;

                #endregion

                #region "  Initializations...    "

                // ArchPropsToString renders the record so that the start line in the log shows
                // which archive was asked for.
                strMsg1 = "Start(" + ArchPropsToString(sArchiveProps) + ").";

                dcutils.Write(dcutils.MsgTypes.InfoEx , dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_(ArchiveProps)ImagesBuffers", strMsg1);


                eRst1 = CI3CFLIFC_ResultType.OK;
                eRst2 = CI3CFLIFC_ResultType.OK;

                strInfo = "";


                // The ref output is reset on entry, so whatever the caller passed in is discarded
                // even when the method later fails, and no buffers from an earlier record can be
                // returned.
                sImgs = new CI3CFL_Imgs(0);

                sImgsC = new CI3CFL_Imgs(0);

                #endregion


                #region "   ArchiveProps checking...   "

                ////   ArchiveProps checking...

                dcutils.MsgTypes sMsgType = dcutils.MsgTypes.InfoEx;

                eRst2 = eCheck(sArchiveProps);

                // Results are compared by their numeric order. A value below WRN_General is logged
                // as info, one below ERR_Start counts as success, and one at or above ERR_Start is
                // treated as a failure. Every branch and log level in this file depends on that
                // order.
                dcutils.MsgTypes eMsgType = (eRst2 < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning;

                // The message text only says OK or Failure by the ERR_Start threshold, while the
                // log level set above uses the lower WRN_General threshold. A warning-level check
                // result therefore logs "OK" at Warning level.
                strMsg1 = "Archive-Props " + ((eRst2 < CI3CFLIFC_ResultType.ERR_Start) ?   ("OK - " + eRst2.ToString() + ".")
                                                                                     : ("Failure..." + eRst2.ToString() + "...")  );


                dcutils.Write(eMsgType, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_(ArchiveProps)ImagesBuffers", strMsg1);


                // When the check result is at or above ERR_Start, no file is touched and eRst1 is
                // never merged, so the method returns eCheck's own code unchanged.
                if (eRst2 < CI3CFLIFC_ResultType.ERR_Start)
                {

                    ////   ArchiveProps checking...   **** File/Image-Names checking... ****

                    #region  "  AProps checking...   **** Images-Buffers... ****   "


                    eRst1 = CI3CFLIFC_ResultType.OK;

                    // This is re-created here so the slot reads always start from the
                    // zero-constructed set. A slot that is skipped or whose read throws keeps
                    // whatever that constructor set.
                    sImgsC = new CI3CFL_Imgs(0);

 
                    #region "  Images-Buffers...   **** File/Image-Names checking... ****   "

                    // strInfo is read before the enabled test for each slot but is only used
                    // inside the branch. A null name is handled by String.IsNullOrWhiteSpace.
                    strInfo = sArchiveProps.F1.strFileNameFull;

                    // Both flags must be true. A slot that is disabled, or is enabled but flagged
                    // as not existing, is skipped with no log line and no warning code.
                    if (sArchiveProps.F1.bEnabled && sArchiveProps.F1.bExist)   // File(F1) ?...   Checking image-files ...
                    {
                        // Null, empty or whitespace names short-circuit before File.Exists is
                        // called. Both a bad name and a file that is not found fall into the
                        // FileName warning branch below.
                        if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))
                        {

                            // This inner try keeps a read failure local to the slot, so the
                            // remaining slots are still read and the outer catch is not reached.
                            try
                            {
                                sImgsC.abyFimg1 = File.ReadAllBytes(strInfo);


                                // File.ReadAllBytes on a zero-byte file returns an empty array,
                                // giving nLen 0. The empty buffer is still stored in the slot
                                // field.
                                nLen = sImgsC.abyFimg1.Length;

                                // For example, a 0-byte F1 file yields WRN_ImgBuf_Empty_F1 and a
                                // Warning-level log line showing Len=0.
                                if (nLen <= 0)  // Image-Buffer empty...
                                { eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_Empty_F1; }  // Warning!...

                                strMsg1 = "ImgBuf(F1) Filled (Len=" + nLen.ToString() + ") - \"" + strInfo + "\".";

                                // The log level follows the length: 1 byte or more logs InfoEx,
                                // and 0 bytes logs Warning.
                                sMsgType = (nLen > 0) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning;
                            }
                            catch (System.Exception e3)
                            {

                                // This is reached when the read throws, for example when access is
                                // denied or the file is removed after the File.Exists check. The
                                // buffer field is not assigned in that case.
                                eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_General_F1;  // Warning!...

                                strMsg1 = "ImgBuf(F1) Fill Failure..." + e3.Message;

                                sMsgType = dcutils.MsgTypes.Warning;
                            }   // Try-Cacth...

                        }
                        else  // !(!String.IsNullOrWhiteSpace(strInfo) && File.Exists(strInfo))
                        {
                            // This code is raised both for an empty name and for a name whose file
                            // is not found. The log line quotes the name, so the two cases can be
                            // told apart there.
                            eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_FileName_F1;  // Warning!...

                            strMsg1 = "File(F1) Missing/EmptyName...\"" + strInfo + "\".";

                            sMsgType = dcutils.MsgTypes.Warning;
                        }   // if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))

                        // One log line is written per processed slot, after whichever branch set
                        // strMsg1 and sMsgType.
                        dcutils.Write(sMsgType, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_(ArchiveProps)ImagesBuffers", strMsg1);

                    }   // if (sArchiveProps.F1.bEnabled && sArchiveProps.F1.bExist) ...


                    // F2 repeats the F1 steps with its own buffer field and its own F2 warning
                    // codes.
                    strInfo = sArchiveProps.F2.strFileNameFull;

                    if (sArchiveProps.F2.bEnabled && sArchiveProps.F2.bExist)   // File(F2) ?...   Checking image-files ...
                    {
                        if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))
                        {

                            try
                            {
                                sImgsC.abyFimg2 = File.ReadAllBytes(strInfo);


                                nLen = sImgsC.abyFimg2.Length;

                                if (nLen <= 0)  // Image-Buffer empty...
                                { eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_Empty_F2; }  // Warning!...

                                strMsg1 = "ImgBuf(F2) Filled (Len=" + nLen.ToString() + ") - \"" + strInfo + "\".";

                                sMsgType = (nLen > 0) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning;
                            }
                            catch (System.Exception e3)
                            {

                                eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_General_F2;  // Warning!...

                                strMsg1 = "ImgBuf(F2) Fill Failure..." + e3.Message;

                                sMsgType = dcutils.MsgTypes.Warning;
                            }   // Try-Cacth...

                        }
                        else  // !(!String.IsNullOrWhiteSpace(strInfo) && File.Exists(strInfo))
                        {
                            eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_FileName_F2;  // Warning!...

                            strMsg1 = "File(F2) Missing/EmptyName...\"" + strInfo + "\".";

                            sMsgType = dcutils.MsgTypes.Warning;
                        }   // if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))

                        dcutils.Write(sMsgType, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_(ArchiveProps)ImagesBuffers", strMsg1);

                    }   // if (sArchiveProps.F2.bEnabled && sArchiveProps.F2.bExist) ...


                    // R1 repeats the same steps, filling abyRimg1 and using the R1 warning codes.
                    strInfo = sArchiveProps.R1.strFileNameFull;

                    if (sArchiveProps.R1.bEnabled && sArchiveProps.R1.bExist)   // File(R1) ?...   Checking image-files ...
                    {
                        if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))
                        {

                            try
                            {
                                sImgsC.abyRimg1 = File.ReadAllBytes(strInfo);


                                nLen = sImgsC.abyRimg1.Length;

                                if (nLen <= 0)  // Image-Buffer empty...
                                { eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_Empty_R1; }  // Warning!...

                                strMsg1 = "ImgBuf(R1) Filled (Len=" + nLen.ToString() + ") - \"" + strInfo + "\".";

                                sMsgType = (nLen > 0) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning;
                            }
                            catch (System.Exception e3)
                            {

                                eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_General_R1;  // Warning!...

                                strMsg1 = "ImgBuf(R1) Fill Failure..." + e3.Message;

                                sMsgType = dcutils.MsgTypes.Warning;
                            }   // Try-Cacth...

                        }
                        else  // !(!String.IsNullOrWhiteSpace(strInfo) && File.Exists(strInfo))
                        {
                            eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_FileName_R1;  // Warning!...

                            strMsg1 = "File(R1) Missing/EmptyName...\"" + strInfo + "\".";

                            sMsgType = dcutils.MsgTypes.Warning;
                        }   // if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))

                        dcutils.Write(sMsgType, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_(ArchiveProps)ImagesBuffers", strMsg1);

                    }   // if (sArchiveProps.R1.bEnabled && sArchiveProps.R1.bExist) ...


                    // R2 repeats the same steps, filling abyRimg2 and using the R2 warning codes.
                    strInfo = sArchiveProps.R2.strFileNameFull;

                    if (sArchiveProps.R2.bEnabled && sArchiveProps.R2.bExist)   // File(R2) ?...   Checking image-files ...
                    {
                        if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))
                        {

                            try
                            {
                                sImgsC.abyRimg2 = File.ReadAllBytes(strInfo);


                                nLen = sImgsC.abyRimg2.Length;

                                if (nLen <= 0)  // Image-Buffer empty...
                                { eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_Empty_R2; }  // Warning!...

                                strMsg1 = "ImgBuf(R2) Filled (Len=" + nLen.ToString() + ") - \"" + strInfo + "\".";

                                sMsgType = (nLen > 0) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning;
                            }
                            catch (System.Exception e3)
                            {

                                eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_General_R2;  // Warning!...

                                strMsg1 = "ImgBuf(R2) Fill Failure..." + e3.Message;

                                sMsgType = dcutils.MsgTypes.Warning;
                            }   // Try-Cacth...

                        }
                        else  // !(!String.IsNullOrWhiteSpace(strInfo) && File.Exists(strInfo))
                        {
                            eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_FileName_R2;  // Warning!...

                            strMsg1 = "File(R2) Missing/EmptyName...\"" + strInfo + "\".";

                            sMsgType = dcutils.MsgTypes.Warning;
                        }   // if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))

                        dcutils.Write(sMsgType, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_(ArchiveProps)ImagesBuffers", strMsg1);

                    }   // if (sArchiveProps.R2.bEnabled && sArchiveProps.R2.bExist) ...


                    // M repeats the same steps, filling abyMimg and using the M warning codes.
                    strInfo = sArchiveProps.M.strFileNameFull;

                    if (sArchiveProps.M.bEnabled && sArchiveProps.M.bExist)   // File(M) ?...   Checking image-files ...
                    {
                        if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))
                        {

                            try
                            {
                                sImgsC.abyMimg = File.ReadAllBytes(strInfo);


                                nLen = sImgsC.abyMimg.Length;

                                if (nLen <= 0)  // Image-Buffer empty...
                                { eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_Empty_M; }  // Warning!...

                                strMsg1 = "ImgBuf(M) Filled (Len=" + nLen.ToString() + ") - \"" + strInfo + "\".";

                                sMsgType = (nLen > 0) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning;
                            }
                            catch (System.Exception e3)
                            {

                                eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_General_M;  // Warning!...

                                strMsg1 = "ImgBuf(M) Fill Failure..." + e3.Message;

                                sMsgType = dcutils.MsgTypes.Warning;
                            }   // Try-Cacth...

                        }
                        else  // !(!String.IsNullOrWhiteSpace(strInfo) && File.Exists(strInfo))
                        {
                            eRst1 = CI3CFLIFC_ResultType.WRN_ImgBuf_FileName_M;  // Warning!...

                            strMsg1 = "File(M) Missing/EmptyName...\"" + strInfo + "\".";

                            sMsgType = dcutils.MsgTypes.Warning;
                        }   // if ((!String.IsNullOrWhiteSpace(strInfo)) && File.Exists(strInfo))

                        dcutils.Write(sMsgType, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_(ArchiveProps)ImagesBuffers", strMsg1);

                    }   // if (sArchiveProps.M.bEnabled && sArchiveProps.M.bExist) ...

                    #endregion   // Images-Buffers...   **** File/Image-Names checking... ****

                    #region "  Merge...   "

                    // eRst1 is merged once, after all five slots, so it carries the code from the
                    // last slot that set a warning. Earlier slot warnings appear only in the log.
                    // For example, if F1 is missing and R2 is empty, eMerge receives
                    // WRN_ImgBuf_Empty_R2.
                    eRst2 = CI3CFL_Ifc.sclsCI3CFL_Ifc.eMerge(eRst2, eRst1);

                    #endregion   // Merge...   

                    #endregion   // AProps checking...   **** Images... ****
                }   // if (eRst2 < CI3CFLIFC_ResultType.ERR_Start)   //  ArchiveProps checking...   **** File/Image-Names checking... ****

                #endregion


                #region "  Return...  "

                ////  Return...

                if (eRst2 < CI3CFLIFC_ResultType.ERR_Start)
                {
                    // The caller receives sImgsC's contents through Copy(). When the result is at
                    // or above ERR_Start, sImgs keeps the empty value set on entry.
                    sImgs = sImgsC.Copy();
                }   // if (eRst2 < CI3CFLIFC_ResultType.ERR_Start)


                // sImgs.ToString() is appended on both paths, so an error run logs the empty set.
                strMsg1 = "End(" + eRst2.ToString() + ((eRst2 < CI3CFLIFC_ResultType.ERR_Start) ? ") - " : ")...") + sImgs.ToString() + ".";

                // The closing line uses Info rather than InfoEx, and it switches to Warning for
                // any result at or above WRN_General.
                dcutils.Write((eRst2 < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.Info : dcutils.MsgTypes.Warning,
                              dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_(ArchiveProps)ImagesBuffers", strMsg1);


                // The returned code can be eCheck's result alone (when the check failed) or the
                // merge of that result with the last slot warning.
                return eRst2;

                #endregion

            }   // try...
            catch (System.Exception e)
            {
                // The reset sits in its own empty try so that a throwing constructor cannot escape
                // this catch, and the method still logs and returns.
                try { sImgs = new CI3CFL_Imgs(0); } catch { }

                string strMsg = "Fatal Error..." + e.Message;

                dcutils.Write(dcutils.MsgTypes.Error, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_(ArchiveProps)ImagesBuffers", strMsg);


                // Callers get this single code for any unexpected exception, together with a reset
                // output.
                return CI3CFLIFC_ResultType.ERR_General;
            }   // Try-Cacth...
        }


        #endregion   // Interface Functions...

        #region "  Interface Functions...  Image-Info...  "

        /// <summary>
        /// Reads one file's size in bytes and its horizontal resolution. The steps run in order
        /// (name check, size, DPI), each gated on the result still being below ERR_Start, so the
        /// first failure skips the rest. Only a fully successful run copies the collected values to
        /// sImgInfo; otherwise it keeps the zero value set on entry.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_ImgInfo(string strFileNameFull, ref CI3CFL_ImgInfo sImgInfo)
        {

            try
            {

                #region "  Declarations...  "

                CI3CFLIFC_ResultType eRst = CI3CFLIFC_ResultType.OK;


                CI3CFL_ImgInfo sImgInfoX;


                string strMsg;

                #endregion


                #region "  Initializations...   "

                strMsg = "Start(\"" + strFileNameFull + "\").";

                dcutils.Write(dcutils.MsgTypes.InfoEx, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImgInfo", strMsg);


                eRst = CI3CFLIFC_ResultType.OK;


                // The reset comes first so that a caller passing a slot field by ref, as
                // eGet_ImagesInfo does, ends up with a zero entry for that slot on failure.
                sImgInfo = new CI3CFL_ImgInfo(0);

                // sImgInfoX gathers the size and DPI, and it reaches the caller only at the end.
                sImgInfoX = new CI3CFL_ImgInfo(0);

                #endregion


                #region "  Getting image-info...  "

                dcutils.MsgTypes sMsgType = dcutils.MsgTypes.InfoEx;


                // The size and resolution steps below each run only while the result is below
                // ERR_Start. This error code is what stops them for an empty or missing name.
                if (String.IsNullOrWhiteSpace(strFileNameFull) || !File.Exists(strFileNameFull))
                {
                    // This is the only path that returns ERR_FileName_Failure. eGet_ImagesInfo
                    // tests for this exact value to choose its FileName warning.
                    eRst = CI3CFLIFC_ResultType.ERR_FileName_Failure;

                    strMsg = "FileName \"" + strFileNameFull + "\" Empty/Missing...";

                    dcutils.Write(dcutils.MsgTypes.Warning, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImgInfo", strMsg);
                }

                // This is false only after the name check failed, since eRst starts at OK.
                if (eRst < CI3CFLIFC_ResultType.ERR_Start)
                {

                    try
                    {
                        FileInfo sFileInfo;

                        // The file length is read from the file system here. If the file is gone
                        // by now, the exception lands in the catch below as ERR_FileInfo_Failure.
                        sFileInfo = new FileInfo(strFileNameFull);


                        // The length is a long narrowed to UInt32. For example, a 250,000-byte
                        // file gives dwSize 250000.
                        sImgInfoX.dwSize = (UInt32)sFileInfo.Length;

                        strMsg = "File-Size is " + sImgInfoX.dwSize.ToString() + " Bytes.";

                        sMsgType = dcutils.MsgTypes.InfoEx;
                    }
                    catch (System.Exception e)
                    {

                        // Setting an error here makes the DPI step below skip, so the file is
                        // never opened as an image.
                        eRst = CI3CFLIFC_ResultType.ERR_FileInfo_Failure;

                        sImgInfoX.dwSize = 0;

                        strMsg = "File-Size Failure..." + e.Message;

                        sMsgType = dcutils.MsgTypes.Warning;

                    }   // Try-Cacth...
                    ////  // Getting file-size...


                    dcutils.Write(sMsgType, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImgInfo", strMsg);
                }   // if (eRst < CI3CFLIFC_ResultType.ERR_Start)   //  File-Size...


                // This runs only when the size step succeeded.
                if (eRst < CI3CFLIFC_ResultType.ERR_Start)
                {

                    try
                    {
                        // Image.FromFile throws for files GDI+ cannot decode, which lands in the
                        // catch below. The using block disposes the image, which releases the file
                        // lock that FromFile holds until disposal.
                        using (Image sImage = Image.FromFile(strFileNameFull))
                        {
                            // HorizontalResolution is a float in dots per inch, and the cast
                            // truncates: 96.0 gives 96 and 299.9 gives 299. The vertical
                            // resolution is not read.
                            sImgInfoX.wDPI = (UInt16)sImage.HorizontalResolution;
                        }

                        strMsg = "File-DPI is " + sImgInfoX.wDPI.ToString() + ".";

                        sMsgType = dcutils.MsgTypes.InfoEx;
                    }
                    catch (System.Exception e)
                    {

                        // Size and DPI failures share this code, so only the log line tells which
                        // step failed.
                        eRst = CI3CFLIFC_ResultType.ERR_FileInfo_Failure;

                        sImgInfoX.wDPI = 0;

                        strMsg = "File-DPI Failure..." + e.Message;

                        sMsgType = dcutils.MsgTypes.Warning;

                    }   // Try-Cacth...
                    ////  // Getting file-dpi...


                    dcutils.Write(sMsgType, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImgInfo", strMsg);
                }   // if (eRst < CI3CFLIFC_ResultType.ERR_Start)   //  File-DPI...


                // A DPI failure also discards the size already read, because sImgInfoX is copied
                // only when every step passed.
                if (eRst < CI3CFLIFC_ResultType.ERR_Start)
                {
                    sImgInfo = sImgInfoX;
                }

                #endregion


                #region "  Return...  "

                // The collected values are logged only on success; a failure logs just the code.
                strMsg = "End(" + eRst.ToString() + ((eRst < CI3CFLIFC_ResultType.ERR_Start) ? (") - " + sImgInfo.ToString() + ".") : ")...");

                dcutils.Write((eRst < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.Info : dcutils.MsgTypes.Warning,
                              dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImgInfo", strMsg);


                // The possible results are OK, ERR_FileName_Failure, ERR_FileInfo_Failure, or
                // ERR_General from the outer catch.
                return eRst;

                #endregion

            }   // try...
            catch (System.Exception e)
            {
                // The reset is wrapped so that a throwing constructor cannot escape the catch.
                try { sImgInfo = new CI3CFL_ImgInfo(0); } catch { }

                string strMsg = "Fatal Error..." + e.Message;

                dcutils.Write(dcutils.MsgTypes.Error, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImgInfo", strMsg);


                return CI3CFLIFC_ResultType.ERR_General;
            }   // Try-Cacth...
        }


        /// <summary>
        /// Collects size and DPI for each enabled, existing slot of an archive record by calling
        /// eGet_ImgInfo, which writes into that slot's field of a working set. Slot errors are
        /// turned into slot-specific warnings and merged one at a time, so one bad slot does not
        /// stop the others.
        /// </summary>
        public static CI3CFLIFC_ResultType eGet_ImagesInfo(ci3dfifc.ArchiveProps sArchiveProps, ref CI3CFL_ImgsInfo sImgsInfo)
        {

            try
            {

                #region "  Declarations...  "

                CI3CFLIFC_ResultType eRst1 = CI3CFLIFC_ResultType.OK, eRst2 = CI3CFLIFC_ResultType.OK;


                CI3CFL_ImgsInfo sImgInfos;


                string strMsg1;

                #endregion

                #region "  Initializations...   "

                strMsg1 = "Start(" + ArchPropsToString(sArchiveProps) + ").";

                dcutils.Write(dcutils.MsgTypes.InfoEx, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImagesInfo", strMsg1);


                eRst1 = CI3CFLIFC_ResultType.OK;
                eRst2 = CI3CFLIFC_ResultType.OK;


                // The ref output is reset on entry, so a failed check or merge leaves the caller
                // with an all-zero set.
                sImgsInfo = new CI3CFL_ImgsInfo(0);

                // This is the working set whose slot fields are passed by ref to eGet_ImgInfo
                // below.
                sImgInfos = new CI3CFL_ImgsInfo(0);

                #endregion


                #region "   ArchiveProps checking...   "

                ////   ArchiveProps checking...   

                eRst2 = eCheck(sArchiveProps);

                strMsg1 = "Archive-Props " + ((eRst2 < CI3CFLIFC_ResultType.ERR_Start) ? ("OK - " + eRst2.ToString() + ".")
                                                                                    : ("Failure..." + eRst2.ToString() + "...")  );


                dcutils.Write(((eRst2 < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning),
                              dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImagesInfo", strMsg1);


                // A check result at or above ERR_Start skips all slots, and eCheck's code is
                // returned as is.
                if (eRst2 < CI3CFLIFC_ResultType.ERR_Start)
                {

                    ////   ArchiveProps checking...   *** Getting file-info via image-names... ***

                    #region  "  AProps checking...   *** Images-Info... ***   "


                    eRst1 = CI3CFLIFC_ResultType.OK;

                    sImgInfos = new CI3CFL_ImgsInfo(0);


                    #region "  Getting Images-Info...   **** File-Info via image-names... ****   "

                    // A disabled slot, or one flagged as not existing, is skipped silently and its
                    // entry stays at the zero value.
                    if (sArchiveProps.F1.bEnabled && sArchiveProps.F1.bExist)   // File(F1) ?...   Getting file-info ...
                    {
                        // eGet_ImgInfo resets sImgInfos.F1 through the ref before doing anything,
                        // so a failed slot ends with a zero entry while the other slots keep their
                        // own values.
                        eRst1 = eGet_ImgInfo(sArchiveProps.F1.strFileNameFull, ref sImgInfos.F1);

                        // Any code at or above ERR_Start, including ERR_General from
                        // eGet_ImgInfo's catch, is converted before merging, so eMerge never sees
                        // the raw error.
                        if (eRst1 >= CI3CFLIFC_ResultType.ERR_Start)
                        {
                            // Only ERR_FileName_Failure maps to the FileName warning; every other
                            // error maps to the FileInfo warning. For example, a missing F1 file
                            // gives WRN_ImgInfo_FileName_F1, while an undecodable image gives
                            // WRN_ImgInfo_FileInfo_F1.
                            eRst1 = (eRst1 == CI3CFLIFC_ResultType.ERR_FileName_Failure) ? CI3CFLIFC_ResultType.WRN_ImgInfo_FileName_F1
                                                                                         : CI3CFLIFC_ResultType.WRN_ImgInfo_FileInfo_F1;
                        }
                        // Unlike the buffer method, each slot is merged as soon as it is done, so
                        // eRst2 accumulates every slot's outcome in the order F1, F2, R1, R2, M.
                        eRst2 = eMerge(eRst2, eRst1);


                        // The line shows the slot's own code and the running total after this
                        // merge.
                        strMsg1 = "File-Info (F1) " + ((eRst1 < CI3CFLIFC_ResultType.ERR_Start) ? "OK - " : "Failure...") + eRst1.ToString() + "(Total=" + eRst2.ToString() + ").";


                        // The level follows the slot's code, not the running total.
                        dcutils.Write((eRst1 < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning,
                                      dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImagesInfo", strMsg1);


                    }   // if (sArchiveProps.F1.bEnabled && sArchiveProps.F1.bExist) ...


                    // F2 follows the same steps, writing into sImgInfos.F2 and mapping errors to
                    // the F2 warnings.
                    if (sArchiveProps.F2.bEnabled && sArchiveProps.F2.bExist)   // File(F2) ?...   Getting file-info ...
                    {
                        eRst1 = eGet_ImgInfo(sArchiveProps.F2.strFileNameFull, ref sImgInfos.F2);

                        if (eRst1 >= CI3CFLIFC_ResultType.ERR_Start)
                        {
                            eRst1 = (eRst1 == CI3CFLIFC_ResultType.ERR_FileName_Failure) ? CI3CFLIFC_ResultType.WRN_ImgInfo_FileName_F2
                                                                                         : CI3CFLIFC_ResultType.WRN_ImgInfo_FileInfo_F2;
                        }
                        eRst2 = eMerge(eRst2, eRst1);


                        strMsg1 = "File-Info (F2) " + ((eRst1 < CI3CFLIFC_ResultType.ERR_Start) ? "OK - " : "Failure...") + eRst1.ToString() + "(Total=" + eRst2.ToString() + ").";

                        dcutils.Write((eRst1 < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning,
                                      dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImagesInfo", strMsg1);


                    }   // if (sArchiveProps.F2.bEnabled && sArchiveProps.F2.bExist) ...


                    // R1 follows the same steps, writing into sImgInfos.R1 and mapping errors to
                    // the R1 warnings.
                    if (sArchiveProps.R1.bEnabled && sArchiveProps.R1.bExist)   // File(R1) ?...   Getting file-info ...
                    {
                        eRst1 = eGet_ImgInfo(sArchiveProps.R1.strFileNameFull, ref sImgInfos.R1);

                        if (eRst1 >= CI3CFLIFC_ResultType.ERR_Start)
                        {
                            eRst1 = (eRst1 == CI3CFLIFC_ResultType.ERR_FileName_Failure) ? CI3CFLIFC_ResultType.WRN_ImgInfo_FileName_R1
                                                                                         : CI3CFLIFC_ResultType.WRN_ImgInfo_FileInfo_R1;
                        }
                        eRst2 = eMerge(eRst2, eRst1);


                        strMsg1 = "File-Info (R1) " + ((eRst1 < CI3CFLIFC_ResultType.ERR_Start) ? "OK - " : "Failure...") + eRst1.ToString() + "(Total=" + eRst2.ToString() + ").";

                        dcutils.Write((eRst1 < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning,
                                      dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImagesInfo", strMsg1);


                    }   // if (sArchiveProps.R1.bEnabled && sArchiveProps.R1.bExist) ...


                    // R2 follows the same steps, writing into sImgInfos.R2 and mapping errors to
                    // the R2 warnings.
                    if (sArchiveProps.R2.bEnabled && sArchiveProps.R2.bExist)   // File(R2) ?...   Getting file-info ...
                    {
                        eRst1 = eGet_ImgInfo(sArchiveProps.R2.strFileNameFull, ref sImgInfos.R2);

                        if (eRst1 >= CI3CFLIFC_ResultType.ERR_Start)
                        {
                            eRst1 = (eRst1 == CI3CFLIFC_ResultType.ERR_FileName_Failure) ? CI3CFLIFC_ResultType.WRN_ImgInfo_FileName_R2
                                                                                         : CI3CFLIFC_ResultType.WRN_ImgInfo_FileInfo_R2;
                        }
                        eRst2 = eMerge(eRst2, eRst1);


                        strMsg1 = "File-Info (R2) " + ((eRst1 < CI3CFLIFC_ResultType.ERR_Start) ? "OK - " : "Failure...") + eRst1.ToString() + "(Total=" + eRst2.ToString() + ").";

                        dcutils.Write((eRst1 < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning,
                                      dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImagesInfo", strMsg1);


                    }   // if (sArchiveProps.R2.bEnabled && sArchiveProps.R2.bExist) ...


                    // M follows the same steps, writing into sImgInfos.M and mapping errors to the
                    // M warnings.
                    if (sArchiveProps.M.bEnabled && sArchiveProps.M.bExist)   // File(M) ?...   Getting file-info ...
                    {
                        eRst1 = eGet_ImgInfo(sArchiveProps.M.strFileNameFull, ref sImgInfos.M);

                        if (eRst1 >= CI3CFLIFC_ResultType.ERR_Start)
                        {
                            eRst1 = (eRst1 == CI3CFLIFC_ResultType.ERR_FileName_Failure) ? CI3CFLIFC_ResultType.WRN_ImgInfo_FileName_M
                                                                                         : CI3CFLIFC_ResultType.WRN_ImgInfo_FileInfo_M;
                        }
                        eRst2 = eMerge(eRst2, eRst1);


                        strMsg1 = "File-Info (M) " + ((eRst1 < CI3CFLIFC_ResultType.ERR_Start) ? "OK - " : "Failure...") + eRst1.ToString() + "(Total=" + eRst2.ToString() + ").";

                        dcutils.Write((eRst1 < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.InfoEx : dcutils.MsgTypes.Warning,
                                      dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImagesInfo", strMsg1);


                    }   // if (sArchiveProps.M.bEnabled && sArchiveProps.M.bExist) ...

                    #endregion   // Getting Images-Info...   **** File-Info via image-names... ****


                    #endregion   // AProps checking...   *** Images-Info... ***


                }   // if (eRst2 < CI3CFLIFC_ResultType.ERR_Start)   //  ArchiveProps checking... 


                // The working set, including any zeroed failed slots, is handed out only if the
                // merged total is still below ERR_Start.
                if (eRst2 < CI3CFLIFC_ResultType.ERR_Start)
                {
                    // Otherwise sImgsInfo keeps the all-zero value set on entry.
                    sImgsInfo = sImgInfos;
                }


                #endregion


                #region "  Return...  "

                ////  Return...

                strMsg1 = "End(" + eRst2.ToString() + ((eRst2 < CI3CFLIFC_ResultType.ERR_Start) ? (") - " + sImgsInfo.ToString() + ".") : ")...");


                // The closing line uses Info, or Warning when any merged code is at or above
                // WRN_General.
                dcutils.Write(((eRst2 < CI3CFLIFC_ResultType.WRN_General) ? dcutils.MsgTypes.Info : dcutils.MsgTypes.Warning),
                              dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImagesInfo", strMsg1);


                return eRst2;

                #endregion

            }   // try...
            catch (System.Exception e)
            {
                // The output is reset inside its own empty try, so the fatal path still logs and
                // returns even if the constructor throws.
                try { sImgsInfo = new CI3CFL_ImgsInfo(0); } catch { }

                string strMsg = "Fatal Error..." + e.Message;

                dcutils.Write(dcutils.MsgTypes.Error, dcutils.MsgSubTypes.None, "sclsCI3CFL_Ifc", "eGet_ImagesInfo", strMsg);


                // Callers get this single code for any unexpected exception, whichever slot was
                // being processed.
                return CI3CFLIFC_ResultType.ERR_General;
            }   // Try-Cacth...
        }


        #endregion   // Interface Functions...
    }
}
