// Brief   : CheqImage dll CodeLine File API Interface Class for Base functions
// Date    : 16/02/14 Version 1.0
// Project : CI/v3
namespace CI3CFL_Ifc
{
  using System;
  using CI3DF_Ifc;


  //********************************************
  public partial class sclsCI3CFL_Ifc
  {
    //================================================================
    // Reads a line from the data queue/CodeLine File and Reads and saves the relevant Cheque Images.
    // Call with ReadOpt Clear Props and CodeLine_bEn set
    // Note: the file handle is not closed at the end of the read. Call "Close" to close the file.
    //================================================================
    public static CI3CFLIFC_ResultType
    eRead
    (
      CI3CFL_ReadOptions sReadOpt,
      ref CI3CFL_ReadProps sReadProps
    )
    {
      // eRead runs a fixed chain of stages: check options, check the connection (Queue source
      // only), get the file line, parse it into cheque details, build the code line if enabled,
      // get archive properties (Props or All), then image buffers and image info (All only). Each
      // stage runs only while eRes stays below ERR_General, so the first error skips every later
      // stage. The result record is still stored and returned, and it is marked valid.
      try
      {
        string strLogMsg = "Start(" + sReadOpt.ToString() + ").";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eRead(Base)",
          strLogMsg);

        CI3CFLIFC_ResultType eRes = CI3CFLIFC_ResultType.OK;
        bool bConnected = false;
        string strFileLine = "";
        CI3CFL_ReadProps sReadPropsWrk;

        //----------------------------------------------------------------
        // Clear Data before Start
        sReadProps = new CI3CFL_ReadProps(0);
        // The stages fill this working record. The caller's sReadProps is only overwritten at the
        // end with a copy of it, so the caller never sees a half-filled record; in the catch path
        // it gets an empty one instead.
        sReadPropsWrk = new CI3CFL_ReadProps(0);

        // Get Archive-File-Line from Parameter
        lock (m_lockGenAccess)
        {
          // The previous read's line is taken only if that record was marked valid; null or
          // whitespace becomes "", and anything else is trimmed (for example "  123 " becomes
          // "123"). This value is what a LastRead request reuses.
          string strWrk = String.IsNullOrWhiteSpace(m_sLastReadProps.strFileLine)
          ? "" : m_sLastReadProps.strFileLine.Trim();
          strFileLine = m_sLastReadProps.bValid ? strWrk : "";

          // The stored last-read record is cleared here, inside the same lock and before any
          // validation. Until the end of this call stores a new one, any other eRead sees an
          // empty, invalid record. If this call throws, the record stays empty.
          m_sLastReadProps = new CI3CFL_ReadProps(0);
        } //lock (m_lockGenAccess)

        //----------------------------------------------------------------
        // Vaildate Input Parameter
        sReadPropsWrk.sReadOpt = sReadOpt;
        // The two option checks are independent, so a call with both a bad source and a bad image
        // type logs two warnings; eRes ends as ERR_InputParams either way.
        if (sReadOpt.FileLine_eSrc != CI3CFL_FileLineSrc.Queue &&
          sReadOpt.FileLine_eSrc != CI3CFL_FileLineSrc.LastRead)
        {
          eRes = CI3CFLIFC_ResultType.ERR_InputParams;
          strLogMsg = "Unknown File-Line Source...(" +
          sReadOpt.FileLine_eSrc.ToString("d") + ")...";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning,
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eRead(Base)",
            strLogMsg);
        } //if (...)
        // Only None, Props and All are accepted; any other value, such as one produced by casting
        // an out-of-range integer to the enum, is rejected here.
        if (sReadOpt.ReadImgs_eType != CI3CFL_ReadImgsType.None &&
          sReadOpt.ReadImgs_eType != CI3CFL_ReadImgsType.Props &&
          sReadOpt.ReadImgs_eType != CI3CFL_ReadImgsType.All)
        {
          eRes = CI3CFLIFC_ResultType.ERR_InputParams;
          strLogMsg = "Unknown Read-Img Type...(" +
            sReadOpt.ReadImgs_eType.ToString("d") + ")...";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning,
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eRead(Base)",
            strLogMsg);
        } //if (...)

        //----------------------------------------------------------------
        // Check Connect Status
        if (eRes < CI3CFLIFC_ResultType.ERR_General &&
          sReadOpt.FileLine_eSrc == CI3CFL_FileLineSrc.Queue)
        {
          // The connection is checked only for the Queue source, because LastRead reuses the line
          // captured above. For LastRead, bConnected stays false, so the end log reports
          // "Disconnected" even on a successful read.
          eRes = eIsConnected(ref bConnected);
          if (eRes < CI3CFLIFC_ResultType.ERR_General)
          {
            // eIsConnected can return a non-error result with bConnected false (queue empty and
            // input file closed). This is turned into ERR_Connection_IsClose so the later stages
            // are skipped.
            if (!bConnected)
            {
              eRes = CI3CFLIFC_ResultType.ERR_Connection_IsClose;
              strLogMsg = "Connection is Close...";
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                "sclsCI3CFL_Ifc", "eRead(Base)",
                strLogMsg);
            } //if (!bConnected)
          }
          else
          {
            // eRes already holds the error from eIsConnected (for example ERR_Connection_Unknown
            // when the queue is empty but the file is open), and that error is what the caller
            // gets back.
            strLogMsg = "Connection-Check Failure..." + eRes.ToString();
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning,
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
              "sclsCI3CFL_Ifc", "eRead(Base)",
              strLogMsg);
          } //if...else...
        } //if (...)

        //----------------------------------------------------------------
        // Get FileLine
        if (eRes < CI3CFLIFC_ResultType.ERR_General)
        {
          sReadPropsWrk.strFileLine = "";
          // The source and type from the options and the previous line captured above are handed
          // to eGet_FileLine, which writes into the working record's line. Its own result is
          // folded into eRes through eMerge, so a warning from an earlier stage is not simply
          // overwritten.
          CI3CFLIFC_ResultType eResWrk = eGet_FileLine(
            sReadOpt.FileLine_eSrc,
            sReadOpt.FileLine_eType,
            strFileLine,
            ref sReadPropsWrk.strFileLine);
          eRes = eMerge(eRes, eResWrk);
          // Each log line shows both the merged result (Res) and this stage's own result (ResL),
          // so a maintainer can tell which stage raised a warning.
          strLogMsg = (eRes < CI3CFLIFC_ResultType.ERR_General)
          ? "FileLine OK (Res=" + eRes.ToString() +
          "/ResL=" + eResWrk.ToString() +
          ") - \"" + sReadPropsWrk.strFileLine + "\"." :
          "FileLine Failure...(Res=" + eRes.ToString() +
          "/ResL=" + eResWrk.ToString() + ")...";
          // Results below WRN_General are logged as InfoEx, and warnings and errors are logged
          // as Warning.
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            (eRes < CI3CFLIFC_ResultType.WRN_General ?
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx :
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eRead(Base)",
            strLogMsg);
        } //if (...)

        //----------------------------------------------------------------
        // Convert FileLine to Cheque Details
        if (eRes < CI3CFLIFC_ResultType.ERR_General)
        {
          // The details are reset before parsing so a failed parse leaves a fresh default rather
          // than data from a previous call.
          sReadPropsWrk.sChqDetails = new CI3CFL_ChequeProps_Str(0);
          // The line is parsed using the same file-line type that was used to fetch it; the
          // code-line and archive stages all work from the resulting details.
          CI3CFLIFC_ResultType eResWrk = eGet_ChqProps(
            sReadPropsWrk.strFileLine, sReadOpt.FileLine_eType,
            ref sReadPropsWrk.sChqDetails);
          eRes = eMerge(eRes, eResWrk);
          strLogMsg = (eRes < CI3CFLIFC_ResultType.ERR_General)
          ? "FileLine->ChequeDetails Conversion OK (Res=" + eRes.ToString() +
          "/ResL=" + eResWrk.ToString() +
          ") - \"" + sReadPropsWrk.strFileLine + "\" -> \"" +
          sReadPropsWrk.sChqDetails.ToString() + "\"." :
          "FileLine->ChequeDetails Conversion Failure...(Res=" + eRes.ToString() +
          "/ResL=" + eResWrk.ToString() + ")...\"" +
          sReadPropsWrk.strFileLine + "\"...";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            (eRes < CI3CFLIFC_ResultType.WRN_General ?
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx :
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eRead(Base)",
            strLogMsg);
        } //if (...)

        //----------------------------------------------------------------
        // Get Codeline
        if (eRes < CI3CFLIFC_ResultType.ERR_General && sReadOpt.CodeLine_bEn)
        {
          // This runs only when CodeLine_bEn is set; otherwise strCodeLine keeps the default from
          // the CI3CFL_ReadProps(0) constructor.
          sReadPropsWrk.strCodeLine = "";
          CI3CFLIFC_ResultType eResWrk = eGet_CodeLine(
            sReadPropsWrk.sChqDetails,
            sReadOpt.CodeLine_bLeadingZeroEn, ref sReadPropsWrk.strCodeLine);
          eRes = eMerge(eRes, eResWrk);
          strLogMsg = (eRes < CI3CFLIFC_ResultType.ERR_General)
            ? "ChequeDetails->CodeLine Conversion OK (Res=" + eRes.ToString() +
            "/ResL=" + eResWrk.ToString() +
            ") - \"" + sReadPropsWrk.sChqDetails.ToString() + "\" -> \"" +
            sReadPropsWrk.strCodeLine + "\"." :
            "ChequeDetails->CodeLine Conversion Failure...(Res=" + eRes.ToString() +
            "/ResL=" + eResWrk.ToString() + ")...\"" +
            sReadPropsWrk.sChqDetails.ToString() + "\"...";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            (eRes < CI3CFLIFC_ResultType.WRN_General ?
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx :
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eRead(Base)",
            strLogMsg);
        } //if (...)

        //----------------------------------------------------------------
        // Get Archive-Path/File-Name and Default/Extra-Tags
        if (eRes < CI3CFLIFC_ResultType.ERR_General)
        {
          if (sReadOpt.ReadImgs_eType == CI3CFL_ReadImgsType.All ||
            sReadOpt.ReadImgs_eType == CI3CFL_ReadImgsType.Props)
          {
            // eResDF is reset so that it holds only this call's data-file library result. It is
            // kept apart from eRes and logged next to it.
            sReadPropsWrk.eResDF = CI3DF_Ifc.sclsCI3DF_Ifc.CI3DFIFC_ResultType.OK;
            sReadPropsWrk.sArchProps = new CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps(0);
            // Both Props and All need the archive properties, and the two image stages below read
            // from sArchProps. With Props the chain stops after this step; with None this step is
            // skipped and sArchProps keeps its default.
            CI3CFLIFC_ResultType eResWrk = eGet_ArchiveProps(
              sReadPropsWrk.sChqDetails,
              sReadOpt.CodeLine_bLeadingZeroEn,
              ref sReadPropsWrk.sArchProps, ref sReadPropsWrk.eResDF);
            eRes = eMerge(eRes, eResWrk);
            strLogMsg = (eRes < CI3CFLIFC_ResultType.ERR_General)
              ? "ChequeDetails->ArchiveProps Conversion OK (Res=" + eRes.ToString() +
              "/ResL=" + eResWrk.ToString() + "/ResDF=" + sReadPropsWrk.eResDF.ToString() +
              ") - \"" + sReadPropsWrk.sChqDetails.ToString() + "\" -> \"" +
              sReadPropsWrk.ArchPropsToString() + "\"." :
              "ChequeDetails->ArchiveProps Conversion Failure...(Res=" + eRes.ToString() +
              "/ResL=" + eResWrk.ToString() + "/ResDF=" + sReadPropsWrk.eResDF.ToString() +
              ")...\"" + sReadPropsWrk.sChqDetails.ToString() + "\"...";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
              (eRes < CI3CFLIFC_ResultType.WRN_General ?
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx :
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
              "sclsCI3CFL_Ifc", "eRead(Base)",
              strLogMsg);
          } //if (...)
        } //if (...)

        //----------------------------------------------------------------
        // Read FileLine Images into Buffers
        if (eRes < CI3CFLIFC_ResultType.ERR_General &&
          sReadOpt.ReadImgs_eType == CI3CFL_ReadImgsType.All)
        {
          // This stage is reached only for All, so it can rely on the archive-properties step
          // above having run and left eRes below ERR_General.
          sReadPropsWrk.sArchImgsBufs = new CI3CFL_Imgs(0);
          CI3CFLIFC_ResultType eResWrk = eGet_ImagesBuffers(
            sReadPropsWrk.sArchProps,
            ref sReadPropsWrk.sArchImgsBufs);
          eRes = eMerge(eRes, eResWrk);
          strLogMsg = (eRes < CI3CFLIFC_ResultType.ERR_General)
            ? "ArchiveImgBufs OK (Res=" + eRes.ToString() +
            "/ResL=" + eResWrk.ToString() +
            ") - \"" + sReadPropsWrk.sArchImgsBufs.ToString() + "\"." :
            "ArchiveImgBufs Failure...(Res=" + eRes.ToString() +
            "/ResL=" + eResWrk.ToString() + ")...";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            (eRes < CI3CFLIFC_ResultType.WRN_General ?
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx :
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eRead(Base)",
            strLogMsg);
        } //if (...)

        //----------------------------------------------------------------
        // Read FileLine Images Info
        if (eRes < CI3CFLIFC_ResultType.ERR_General &&
          sReadOpt.ReadImgs_eType == CI3CFL_ReadImgsType.All)
        {
          // Image info is fetched separately from the buffers and only if the buffer stage did not
          // push eRes to an error.
          sReadPropsWrk.sArchImgsInfo = new CI3CFL_ImgsInfo(0);
          CI3CFLIFC_ResultType eResWrk = eGet_ImagesInfo(
            sReadPropsWrk.sArchProps,
            ref sReadPropsWrk.sArchImgsInfo);
          eRes = eMerge(eRes, eResWrk);
          strLogMsg = (eRes < CI3CFLIFC_ResultType.ERR_General)
            ? "ArchiveImgInfo OK (Res=" + eRes.ToString() +
            "/ResL=" + eResWrk.ToString() +
            ") - \"" + sReadPropsWrk.sArchImgsInfo.ToString() + "\"." :
            "ArchiveImgInfo Failure...(Res=" + eRes.ToString() +
            "/ResL=" + eResWrk.ToString() + ")...";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            (eRes < CI3CFLIFC_ResultType.WRN_General ?
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx :
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eRead(Base)",
            strLogMsg);
        } //if (...)

        //================================================================
        // Exit
        // Return FileLine Details

        sReadPropsWrk.eRes = eRes;
        // bValid is set even when eRes is an error; only the exception path leaves the stored
        // record invalid. So a following LastRead call reuses whatever line this call reached,
        // which is "" if it failed before the line was fetched.
        sReadPropsWrk.bValid = true;
        lock (m_lockGenAccess)
        {
          // The stored record and the caller's record each get their own Copy() result, so the
          // caller cannot change the stored last-read state through its ref parameter.
          m_sLastReadProps = sReadPropsWrk.Copy();
        } //lock (m_lockGenAccess)

        sReadProps = sReadPropsWrk.Copy();

        strLogMsg = "End(\"" + eRes.ToString() + "\")/[" +
            (bConnected ? "Connected" : "Disconnected") + "] - \"" +
            sReadProps.ToString() + "\".";
        // The end of the call is logged as Info below WRN_General and as Warning for warnings and
        // errors, while the stages above use InfoEx for their success lines.
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          (eRes < CI3CFLIFC_ResultType.WRN_General ?
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Info :
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eRead(Base)",
          strLogMsg);
        return eRes;
      } //try
      catch (Exception e)
      {
        // Both records are reset inside a nested try with an empty catch, so a failure while
        // resetting cannot hide the original exception, whose message is logged next. The caller
        // always gets ERR_General from this path.
        try
        {
          lock (m_lockGenAccess) { m_sLastReadProps = new CI3CFL_ReadProps(0); }
          sReadProps = new CI3CFL_ReadProps(0);
        }
        catch { }
        string strLogMsg = "Fatal Error..." + e.Message;
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eRead(Base)",
          strLogMsg);
        return CI3CFLIFC_ResultType.ERR_General;
      } //catch (Exception e)
    } //eRead


    //================================================================
    // Disconnect
    //================================================================
    public static CI3CFLIFC_ResultType
    eDisconnect()
    {
      // eDisconnect clears the queue, closes the input file, then clears the queue again and
      // checks what that second clear returns. Only the second return value affects the result.
      try
      {
        // ===========================================================
        // DATA INITIALIZATIONS
        // ===========================================================
        string strLogMsg = "Start.";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eDisconnect",
          strLogMsg);
        CI3CFLIFC_ResultType eRes = CI3CFLIFC_ResultType.OK;
        // This holds the value returned by the second Queue_iClear call: a positive value is read
        // as lines still in the queue and a negative value as a queue failure.
        int iQSize = 0;

        // ===========================================================
        // CLOSE INPUT FILE
        // ===========================================================
        Queue_iClear();
        // If closing fails, the queue check below is skipped and the close error is returned; the
        // first Queue_iClear has already run by then.
        eRes = INFile_eClose();
        if (eRes >= CI3CFLIFC_ResultType.ERR_General)
        {
          strLogMsg = "INFile-Close Failure..." + eRes.ToString();
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning,
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eDisconnect",
            strLogMsg);
        } //if (eRes >= CI3CFLIFC_ResultType.ERR_General)

        // ===========================================================
        // CLEAR DATA QUEUE
        // ===========================================================
        if (eRes < CI3CFLIFC_ResultType.ERR_General)
        {
          // Example: a return of 2 gives ERR_Queue_NotEmpty, -1 gives ERR_Queue_General, and 0
          // leaves eRes as the close result.
          iQSize = Queue_iClear();
          if (iQSize > 0) { eRes = CI3CFLIFC_ResultType.ERR_Queue_NotEmpty; }
          else if (iQSize < 0) { eRes = CI3CFLIFC_ResultType.ERR_Queue_General; }
          if (eRes >= CI3CFLIFC_ResultType.ERR_General)
          {
            strLogMsg = "OUEUE-Clear Failure(Size=" + iQSize.ToString() +
            ")..." + eRes.ToString();
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning,
              CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
              "sclsCI3CFL_Ifc", "eDisconnect",
              strLogMsg);
          } //if(eRes >= CI3CFLIFC_ResultType.ERR_General)
        } //if (eRes < CI3CFLIFC_ResultType.ERR_General)

        // ===========================================================
        // Return Status
        // ===========================================================
        strLogMsg = "End(\"" + eRes.ToString() + "\").";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          (eRes < CI3CFLIFC_ResultType.WRN_General ?
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Info :
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eDisconnect",
          strLogMsg);
        return eRes;
      } // try
      catch (Exception e)
      {
        string strLogMsg = "Fatal Error..." + e.Message;
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eDisconnect",
          strLogMsg);
        return CI3CFLIFC_ResultType.ERR_General;
      } //catch
    } //End eDisconnect


    // ================================================================
    // Get Connect Status (raw)
    // ================================================================
    public static CI3CFLIFC_ResultType
    eIsConnected
    (
      bool INFile_bIsOpen,
      int Queue_iSize,
      ref bool bConnected
    )
    {
      // The raw overload decides the state only from the two values passed in and touches neither
      // the file nor the queue. Queue data wins: any lines mean connected. With an empty queue, a
      // closed file means disconnected with an OK result, and an open file gives
      // ERR_Connection_Unknown.
      try
      {
        // DATA INITIALIZATIONS
        // ===========================================================
        string strLogMsg = "Start(INFile ";
        strLogMsg += (INFile_bIsOpen ? "Open" : "Close") + " , Queue Size is " +
          Queue_iSize.ToString() + " Lines).";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected(raw)",
          strLogMsg);
        CI3CFLIFC_ResultType eRes = CI3CFLIFC_ResultType.OK;
        bool bWrk = false;
        // bConnected is cleared first so that every return path, including the error branch below,
        // leaves it false unless it is explicitly set.
        bConnected = false;

        // ===========================================================
        // CHECK IF CONNECTED
        // ===========================================================
        bWrk = false;
        // Example: Queue_iSize 3 with the file closed still counts as connected. Sizes of 0 or
        // below fall through to the file-state branches.
        if (Queue_iSize > 0)
        {
          bWrk = true;
          strLogMsg = "CFL is Connected (Queue contains Data [" + Queue_iSize.ToString() + " Lines]).";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eIsConnected(raw)",
            strLogMsg);
        } //if (Queue_iSize > 0)
        else if (!INFile_bIsOpen)
        {
          bWrk = false;
          strLogMsg = "CFL is Disconnected (Queue Empty & INFile closed).";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eIsConnected(raw)",
            strLogMsg);
        } //if ...
        else
        {
          // An empty queue with an open file cannot be classified from these two values. The
          // overload with bRecoverQueue handles this exact result by reading more data and
          // checking again.
          eRes = CI3CFLIFC_ResultType.ERR_Connection_Unknown;
          bWrk = false;
          strLogMsg = "CFL Connection-State is Unknown (Queue Empty & INFile Open).";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning,
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eIsConnected(raw)",
            strLogMsg);
        } //if ...else...

        // Return Result.
        if (eRes < CI3CFLIFC_ResultType.ERR_General)
        {
          // bConnected is copied out only for non-error results, so ERR_Connection_Unknown always
          // reports false.
          bConnected = bWrk;
        } //if (eRes < CI3CFLIFC_ResultType.ERR_General)

        // ================================================================
        // Return Status
        // ================================================================
        strLogMsg = "End(\"" + eRes.ToString() + "\") - ";
        strLogMsg += bConnected ? "Connected." : "Disconnected.";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          (eRes < CI3CFLIFC_ResultType.WRN_General ?
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Info :
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected(raw)",
          strLogMsg);
        return eRes;
      } // try
      catch (Exception e)
      {
        string strLogMsg = "Fatal Error..." + e.Message;
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected(raw)",
          strLogMsg);
        // The ref output is forced to false before the fatal result so callers never act on a
        // stale true.
        bConnected = false;
        return CI3CFLIFC_ResultType.ERR_General;
      } //catch
    } //End eIsConnected (raw)


    //================================================================
    // Get Connect Status
    //================================================================
    public static CI3CFLIFC_ResultType
    eIsConnected
    (
      ref bool bConnected
    )
    {
      // This overload gets the live file state and queue count and passes them to the raw
      // overload, which makes the decision.
      try
      {
        // ===========================================================
        // DATA INITIALIZATIONS
        // ===========================================================
        string strLogMsg = "Start.";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected",
          strLogMsg);
        CI3CFLIFC_ResultType eRes = CI3CFLIFC_ResultType.OK;
        bool bWrk = false;

        bConnected = false;

        // ===========================================================
        // CHECK IF CONNECTED - Open File if Closed - Get Queue Count
        // ===========================================================
        bWrk = false;
        int Queue_iSize = 0;
        // The file state comes from INFile_bIsOpen(true) and is logged next to the queue count
        // before the decision is made.
        bWrk = INFile_bIsOpen(true);
        Queue_iSize = Queue_iGetCount();
        strLogMsg = "INFile is ";
        strLogMsg += (bWrk ? "Open" : "Close");
        strLogMsg += ", Queue-Size is " + Queue_iSize.ToString() + ".";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected",
          strLogMsg);

        // Determine Connection Sate
        eRes = eIsConnected(bWrk, Queue_iSize, ref bWrk);

        // Return Result.
        if (eRes < CI3CFLIFC_ResultType.ERR_General)
        {
          // The connection state is copied out only for non-error results, keeping the same rule
          // as the raw overload.
          bConnected = bWrk;
        } //if (eRes < CI3CFLIFC_ResultType.ERR_General)

        // ================================================================
        // Return Status
        // ================================================================
        strLogMsg = "End(\"" + eRes.ToString() + "\") - ";
        strLogMsg += bConnected ? "Connected." : "Disconnected.";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          (eRes < CI3CFLIFC_ResultType.WRN_General ?
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Info :
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected",
          strLogMsg);
        return eRes;
      } // try
      catch (Exception e)
      {
        string strLogMsg = "Fatal Error..." + e.Message;
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected",
          strLogMsg);
        bConnected = false;
        return CI3CFLIFC_ResultType.ERR_General;
      } //catch
    } //End eIsConnected


    //================================================================
    // is Open function
    //================================================================
    // Optional: Force Recover Queue buffer if is Empty (In Case this is the first time via).
    //================================================================
    public static CI3CFLIFC_ResultType
    eIsConnected
    (
      bool bRecoverQueue,
      ref bool bConnected
    )
    {
      // This overload adds one recovery attempt on top of the live check. When bRecoverQueue is
      // set and the check gives ERR_Connection_Unknown, it calls INFile_eReadPackage once and
      // checks again. The second result is the one returned.
      try
      {
        // ===========================================================
        // DATA INITIALIZATIONS
        // ===========================================================
        string strLogMsg = "Start(";
        strLogMsg += (bRecoverQueue ? "RecoverQueue-if-Empty)." : "Info-Only).");
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected(R)",
          strLogMsg);
        CI3CFLIFC_ResultType eRes = CI3CFLIFC_ResultType.OK;
        bool bWrk = false;

        bConnected = false;

        // ===========================================================
        // CHECK IF CONNECTED - Open File if Closed - Get Queue Count
        // ===========================================================
        bWrk = false;
        // bWrk receives the connection state; the inner overload leaves it false for every error
        // result.
        eRes = eIsConnected(ref bWrk);
        if (bRecoverQueue && eRes == CI3CFLIFC_ResultType.ERR_Connection_Unknown)
        {
          strLogMsg = "Recovering Queue-Data...";
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
            "sclsCI3CFL_Ifc", "eIsConnected(R)",
            strLogMsg);
          // The return value of INFile_eReadPackage is ignored; the second eIsConnected call
          // decides the outcome. If the queue is still empty with the file open,
          // ERR_Connection_Unknown is returned again. There is no further retry.
          INFile_eReadPackage();
          eRes = eIsConnected(ref bWrk);
        } //if ...

        // This is copied without checking eRes, which is sound because the inner overload only
        // ever sets true on a non-error result.
        bConnected = bWrk;

        // ================================================================
        // Return Status
        // ================================================================
        strLogMsg = "End(\"" + eRes.ToString() + "\") - ";
        strLogMsg += bConnected ? "Connected." : "Disconnected.";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          (eRes < CI3CFLIFC_ResultType.WRN_General ?
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Info :
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning),
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected(R)",
          strLogMsg);
        return eRes;
      } // try
      catch (Exception e)
      {
        string strLogMsg = "Fatal Error..." + e.Message;
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error,
          CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
          "sclsCI3CFL_Ifc", "eIsConnected(R)",
          strLogMsg);
        // As in the other overloads, the output is forced to false when an exception ends the
        // check.
        bConnected = false;
        return CI3CFLIFC_ResultType.ERR_General;
      } //catch
    } //End eIsConnected (R)
  } //Class
  //********************************************

} //namespcce
