/*
 * Writes configuration groups held in memory back into an XML document through an XPathNavigator,
 * with one private static method per group: general hardware settings, feeder settings, GUI option
 * fields and image-quality thresholds. Every method has the same shape. It logs a start message,
 * rejects a null navigator, makes a series of setter calls that each return a bool, logs an
 * End(OK) or End(Error) line and returns the combined result. The general, feeder and GUI writers
 * use absolute paths under /CI3GS, while the image-parameter writer uses paths relative to
 * wherever the caller has positioned the navigator. Each method catches any exception, logs its
 * message and returns false, so callers only ever get a bool, and values already passed to the
 * setters before a failure are not reverted here.
 */
namespace DalriNia
{
  using DalriNia.Utils.DebugViewer;
  using System;
  using System.Xml.XPath;



  public partial class FileConfig
  {
    /// <summary>
    /// Each setter call is guarded by the running bSuccess flag, so the first call that returns
    /// false stops every later tag in this group from being written. For example, if the MobileScan
    /// write fails, Upload_Chex through the final WorkspaceId are skipped and the method returns
    /// false. Booleans are stored here as the words ON and OFF, unlike the feeder and
    /// image-parameter writers, which store the True or False text from bool.ToString().
    /// </summary>
    private static bool XMLDOM_bSave_General(XPathNavigator navigator, FileConfig.General sGenVal)
    {
      try
      {
        const string prefix = "FileCfg";

        string strMsg = "Start.";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_General", strMsg);

        // bSuccess starts true and is the only gate for the rest of the method: the null check
        // below can clear it, and each setter result then replaces it.
        bool bSuccess = true;
        DebugView.MsgTypes eMsgType = DebugView.MsgTypes.InfoEx;


        //Validate Inputs..
        if (navigator == null)
        {
          // A null navigator leaves bSuccess false, so every setter call below is skipped; the
          // method logs the input error and End(Error) and returns false without throwing.
          bSuccess = false;
        }

        // This is logged at Error, while a failed setter later only produces a Warning end line,
        // so an input problem and a write failure show up at different levels.
        if (!bSuccess)
        {
          strMsg = "Input vars mismatch...";
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_General", strMsg);
        }




        // ScannerType is stored as the text from the enum's ToString(), which is the member name
        // for a defined value rather than its number.
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "ScannerType", sGenVal.eScannerType.ToString(), true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "MobileScan", sGenVal.MobileScanEnabled ? "ON" : "OFF", true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "Upload_Chex", sGenVal.Upload_ChexEnabled ? "ON" : "OFF", true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "ApiKey", sGenVal.ApiKey.ToString(), true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "WorkspaceId", sGenVal.WorkspaceId, true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "MobileUrl", sGenVal.MobileUrl, true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "MobileMode", sGenVal.MobileMode, true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "TerminalId", sGenVal.TerminalId, true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "ApiKey", sGenVal.ApiKey, true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "QrKey", sGenVal.QrKey, true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "FetchFromChex", sGenVal.FetchFromChex ? "ON" : "OFF", true);
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW", "WorkspaceId", sGenVal.WorkspaceId, true);


        // A failed setter is reported only through this closing Warning line; no log written here
        // names the tag that failed.
        if (bSuccess)
        {
          strMsg = "End(OK).";
          eMsgType = DebugView.MsgTypes.Info;
        }
        else
        {
          strMsg = "End(Error)...";
          eMsgType = DebugView.MsgTypes.Warning;
        }

        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_General", strMsg);

        // True means all twelve setter calls above returned true; false means a null navigator or
        // the first failing call, with the tags after it left unwritten.
        return bSuccess;
      }
      catch (Exception e)
      {
        // prefix and strMsg are declared again because the try block's locals are not in scope in
        // the catch clause. Any exception from the setters lands here, for example a
        // NullReferenceException when a member that ToString() is called on is null, and becomes a
        // logged message and a false result.
        const string prefix = "FileCfg";
        string strMsg = "Fatal Error..." + e.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_General", strMsg);
        // Only the exception's Message is logged, not its type or stack trace.
        return false;
      }
    }




    /// <summary>
    /// Unlike the general writer, this one combines its setter calls with &amp;=, which on bool
    /// always evaluates the right side, so all three tags are attempted even after one fails. The
    /// result is true only when all three returned true. Values are stored with ToString(), so the
    /// two flags become True or False, and a delay of 250 becomes the text 250.
    /// </summary>
    private static bool XMLDOM_bSave_Feeder(XPathNavigator navigator, FileConfig.Feeder sFeederVal)
    {
      try
      {
        const string prefix = "FileCfg";

        string strMsg = "Start.";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_Feeder", strMsg);

        bool bSuccess = true;
        DebugView.MsgTypes eMsgType = DebugView.MsgTypes.InfoEx;


        //Validate Inputs..
        if (navigator == null)
        {
          // Only the navigator is validated; a null navigator skips all three writes and nothing
          // in sFeederVal is checked.
          bSuccess = false;
        }

        if (!bSuccess)
        {
          strMsg = "Input vars mismatch...";
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_Feeder", strMsg);
        }


        if (bSuccess)
        {
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW/Feeder", "Enable", sFeederVal.bEnable.ToString(), true);
          // Trace: Enable fails while OneDoc and Delay_ms succeed, giving false & true & true =
          // false, yet OneDoc and Delay_ms were still written.
          bSuccess &= FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW/Feeder", "OneDoc", sFeederVal.bOneDoc.ToString(), true);
          bSuccess &= FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/HW/Feeder", "Delay_ms", sFeederVal.iDelayMs.ToString(), true);
        }


        //Final Log...
        if (bSuccess)
        {
          strMsg = "End(OK).";
          eMsgType = DebugView.MsgTypes.Info;
        }
        else
        {
          strMsg = "End(Error)...";
          eMsgType = DebugView.MsgTypes.Warning;
        }

        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_Feeder", strMsg);

        return bSuccess;
      }
      catch (Exception e)
      {
        // As in the other writers, the exception message is logged at Error and false is returned,
        // leaving any tags already set in place.
        const string prefix = "FileCfg";
        string strMsg = "Fatal Error..." + e.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_Feeder", strMsg);
        return false;
      }
    }






    /// <summary>
    /// Writes the DateField tag and then, for each element of OptionFields, one OptField entry
    /// under /CI3GS/SW/GUI/OptFields, matched on ID with the field's strID, with four child tags
    /// filled on each entry. If the DateField write fails, every option field is skipped. Once the
    /// loop starts, a failing field clears bSuccess without stopping the loop, so later fields are
    /// still written. An empty OptionFields writes only DateField and returns that result.
    /// </summary>
    private static bool XMLDOM_bSave_GUI(XPathNavigator navigator, FileConfig.GUI sGUIVal)
    {
      try
      {
        const string prefix = "FileCfg";

        string strMsg = "Start.";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_GUI", strMsg);

        bool bSuccess = true;
        bool bRslt = true;
        DebugView.MsgTypes eMsgType = DebugView.MsgTypes.InfoEx;
        // nav_RestItmWrkg receives, by ref, the navigator that the cluster call hands back for the
        // current option field, and the four tag writes go through it rather than through
        // navigator. The same variable is reused across iterations, and each cluster call can
        // replace it.
        XPathNavigator nav_RestItmWrkg = null;


        //Validate Inputs..
        if (navigator == null)
        {
          bSuccess = false;
        }

        // OptionFields is checked because the loop below enumerates its Values; a null collection
        // fails validation here instead of throwing inside the loop.
        if (sGUIVal.OptionFields == null)
        {
          bSuccess = false;
        }


        if (!bSuccess)
        {
          strMsg = "Input vars mismatch...";
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_GUI", strMsg);
        }



        // DateField is stored as the enum text of eDateFieldInitTyp; if this write fails, bSuccess
        // is false and the whole option-field loop is skipped.
        if (bSuccess)
          bSuccess = FileConfig.XMLDOM_bSetVal(navigator, "/CI3GS/SW/GUI", "DateField", sGUIVal.eDateFieldInitTyp.ToString(), true);

        if (bSuccess)
        {
          foreach (FileConfig.OptionField optFieldItm in sGUIVal.OptionFields.Values)
          {
            FileConfig.OptionField optField = optFieldItm;
            // bRslt tracks only the current field, so one field's failure does not mark the next
            // one failed; bSuccess collects the overall outcome.
            bRslt = true;

            //Add If Doesn't Exist...
            FileConfig.XMLFileStatus eRslt = FileConfig.XMLDOM_ClusterItem_eSet(navigator, "/CI3GS/SW/GUI/OptFields", "OptField", "ID", optField.strID, ref nav_RestItmWrkg, true);
            // The status is compared by its integer value. Anything below 200 is treated as usable
            // and the tags are written, while 200 or above marks this field failed without
            // touching its tags. For example, a status whose value is 199 proceeds and one whose
            // value is 200 does not.
            if ((int)eRslt < 200)
            {
              //Set required elements...
              bRslt = FileConfig.XMLDOM_bSetTagByNav(nav_RestItmWrkg, "Type", optField.eFieldType.ToString(), true);
              // &= evaluates every call, so Mandatory, ReadOnly and PreText are still attempted
              // after the Type write fails, and the field counts as failed if any of the four
              // returned false. Type uses the enum's text and the two flags become True or False.
              bRslt &= FileConfig.XMLDOM_bSetTagByNav(nav_RestItmWrkg, "Mandatory", optField.bMandatory.ToString(), true);
              bRslt &= FileConfig.XMLDOM_bSetTagByNav(nav_RestItmWrkg, "ReadOnly", optField.bReadOnly.ToString(), true);
              bRslt &= FileConfig.XMLDOM_bSetTagByNav(nav_RestItmWrkg, "PreText", optField.strPreText, true);
            }
            else
            {
              //ERROR!!!
              bRslt = false;
            }



            // A failed field sets bSuccess false but does not break out of the loop. With three
            // fields where only the second fails, the first and third are still written and the
            // method returns false.
            if (!bRslt)
            {
              bSuccess = false;
            }
          }
        }



        // The end line reports only the overall result, not which option field failed.
        if (bSuccess)
        {
          strMsg = "End(OK).";
          eMsgType = DebugView.MsgTypes.Info;
        }
        else
        {
          strMsg = "End(Error)...";
          eMsgType = DebugView.MsgTypes.Warning;
        }

        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_GUI", strMsg);

        return bSuccess;
      }
      catch (Exception e)
      {
        // An exception inside the loop ends it at once: the remaining option fields are not
        // written, and false is returned.
        const string prefix = "FileCfg";
        string strMsg = "Fatal Error..." + e.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_GUI", strMsg);
        return false;
      }
    }



    /// <summary>
    /// Writes sixteen image-quality groups, each one a wrapper call followed by that group's value
    /// calls, for sixty-three value calls in all. The paths are relative, "." and "./Group", so
    /// they resolve from the navigator's current node, and the caller must position it on the node
    /// that holds these groups. No call is guarded by an earlier result: every wrapper and value
    /// call is attempted even after failures, so one bad group does not stop the rest.
    /// </summary>
    private static bool XMLDOM_bSave_IQA_Panini_ImgParams(XPathNavigator navigator, FileConfig.IQAPNImgParams sIQAPNImgParams)
    {
      try
      {
        const string prefix = "FileCfg";

        string strMsg = "Start.";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_IQA_Panini_ImgParams", strMsg);

        bool bSuccess = true;
        // bAllCmdsSuccess records whether any call failed, while the two counters split the
        // failures into wrapper and value failures so the closing warning can report both.
        bool bAllCmdsSuccess = true;
        // iCmdsGrpFailCount ranges from 0 to 16, one per wrapper call, and iCmdsSglFailCount from
        // 0 to 63, one per value call.
        int iCmdsGrpFailCount = 0;
        int iCmdsSglFailCount = 0;



        //Validate Inputs..
        if (navigator == null)
        {
          // A null navigator skips all seventy-nine calls and leaves both counters at zero; only
          // the input error and End(Error) are logged, not the count warning.
          bSuccess = false;
        }


        if (!bSuccess)
        {
          strMsg = "Input vars mismatch...";
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_IQA_Panini_ImgParams", strMsg);
        }


        //If all input vars are correct proceed with the update operation, else skip and indicate failure...
        if (bSuccess)
        {
          //This part (...ItemCluster..) should NOT fail unless the image input params section does not exist in CI3GS xml file (s/w malfunction).
          //All sub-clusters section should exist as well, if not something wrong....
          if (!XMLDOM_bSetWrapper(navigator, ".", "UndersizeImg", true))
          {
            // A wrapper failure is counted but does not stop its group's value calls, which still
            // run and may fail and be counted too. If the UndersizeImg wrapper and all three of
            // its values fail, the counts become 1 and 3.
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          // Each value is written as ToString() text under its group's relative path: Enable flags
          // become True or False, and integer thresholds become their decimal text.
          if (!XMLDOM_bSetVal(navigator, "./UndersizeImg", "Enable", sIQAPNImgParams.UndersizeImg.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./UndersizeImg", "MinImgH", sIQAPNImgParams.UndersizeImg.iMinImgH.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./UndersizeImg", "MinImgW", sIQAPNImgParams.UndersizeImg.iMinImgW.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          // This group carries Enable plus eight limits, an H and W pair for each of the corner
          // labels BL, BR, TL and TR, so it can add up to nine to the value count.
          if (!XMLDOM_bSetWrapper(navigator, ".", "FoldedOrTornDocCorners", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocCorners", "Enable", sIQAPNImgParams.FoldedOrTornDocCorners.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocCorners", "MaxCornerFT_BL_H", sIQAPNImgParams.FoldedOrTornDocCorners.iMaxCornerFT_BL_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocCorners", "MaxCornerFT_BL_W", sIQAPNImgParams.FoldedOrTornDocCorners.iMaxCornerFT_BL_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocCorners", "MaxCornerFT_BR_H", sIQAPNImgParams.FoldedOrTornDocCorners.iMaxCornerFT_BR_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocCorners", "MaxCornerFT_BR_W", sIQAPNImgParams.FoldedOrTornDocCorners.iMaxCornerFT_BR_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocCorners", "MaxCornerFT_TL_H", sIQAPNImgParams.FoldedOrTornDocCorners.iMaxCornerFT_TL_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocCorners", "MaxCornerFT_TL_W", sIQAPNImgParams.FoldedOrTornDocCorners.iMaxCornerFT_TL_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocCorners", "MaxCornerFT_TR_H", sIQAPNImgParams.FoldedOrTornDocCorners.iMaxCornerFT_TR_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocCorners", "MaxCornerFT_TR_W", sIQAPNImgParams.FoldedOrTornDocCorners.iMaxCornerFT_TR_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          // Edges mirror the corners: Enable plus H and W pairs for BM, LT, RT and TP, nine value
          // calls.
          if (!XMLDOM_bSetWrapper(navigator, ".", "FoldedOrTornDocEdges", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocEdges", "Enable", sIQAPNImgParams.FoldedOrTornDocEdges.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocEdges", "MaxEdgeFT_BM_H", sIQAPNImgParams.FoldedOrTornDocEdges.iMaxEdgeFT_BM_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocEdges", "MaxEdgeFT_BM_W", sIQAPNImgParams.FoldedOrTornDocEdges.iMaxEdgeFT_BM_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocEdges", "MaxEdgeFT_LT_H", sIQAPNImgParams.FoldedOrTornDocEdges.iMaxEdgeFT_LT_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocEdges", "MaxEdgeFT_LT_W", sIQAPNImgParams.FoldedOrTornDocEdges.iMaxEdgeFT_LT_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocEdges", "MaxEdgeFT_RT_H", sIQAPNImgParams.FoldedOrTornDocEdges.iMaxEdgeFT_RT_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocEdges", "MaxEdgeFT_RT_W", sIQAPNImgParams.FoldedOrTornDocEdges.iMaxEdgeFT_RT_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocEdges", "MaxEdgeFT_TP_H", sIQAPNImgParams.FoldedOrTornDocEdges.iMaxEdgeFT_TP_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FoldedOrTornDocEdges", "MaxEdgeFT_TP_W", sIQAPNImgParams.FoldedOrTornDocEdges.iMaxEdgeFT_TP_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          // DocFrameErr has four limits, one per side label, and only BM and TP are named with H
          // while LT and RT are named with W.
          if (!XMLDOM_bSetWrapper(navigator, ".", "DocFrameErr", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./DocFrameErr", "Enable", sIQAPNImgParams.DocFrameErr.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./DocFrameErr", "MaxAddScanLines_BM_H", sIQAPNImgParams.DocFrameErr.iMaxAddScanLines_BM_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./DocFrameErr", "MaxAddScanLines_LT_W", sIQAPNImgParams.DocFrameErr.iMaxAddScanLines_LT_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./DocFrameErr", "MaxAddScanLines_RT_W", sIQAPNImgParams.DocFrameErr.iMaxAddScanLines_RT_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./DocFrameErr", "MaxAddScanLines_TP_H", sIQAPNImgParams.DocFrameErr.iMaxAddScanLines_TP_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "DocSkew", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./DocSkew", "Enable", sIQAPNImgParams.DocSkew.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./DocSkew", "MaxDocSkewAngle_Neg", sIQAPNImgParams.DocSkew.iMaxDocSkewAngle_Neg.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./DocSkew", "MaxDocSkewAngle_Pos", sIQAPNImgParams.DocSkew.iMaxDocSkewAngle_Pos.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "OversizeImg", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./OversizeImg", "Enable", sIQAPNImgParams.OversizeImg.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./OversizeImg", "MaxImgH", sIQAPNImgParams.OversizeImg.iMaxImgH.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./OversizeImg", "MaxImgW", sIQAPNImgParams.OversizeImg.iMaxImgW.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          // PiggyBackDoc holds only its Enable flag, so it contributes one wrapper call and one
          // value call.
          if (!XMLDOM_bSetWrapper(navigator, ".", "PiggyBackDoc", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./PiggyBackDoc", "Enable", sIQAPNImgParams.PiggyBackDoc.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "ImgTooLight", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./ImgTooLight", "Enable", sIQAPNImgParams.ImgTooLight.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./ImgTooLight", "MinPercentBlackPix", sIQAPNImgParams.ImgTooLight.iMinPercentBlackPix.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./ImgTooLight", "MaxPercentBright", sIQAPNImgParams.ImgTooLight.iMaxPercentBright.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./ImgTooLight", "MinPercentContrast", sIQAPNImgParams.ImgTooLight.iMinPercentContrast.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "ImgTooDark", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./ImgTooDark", "Enable", sIQAPNImgParams.ImgTooDark.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./ImgTooDark", "MaxPercentBlackPix", sIQAPNImgParams.ImgTooDark.iMaxPercentBlackPix.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./ImgTooDark", "MinPercentBright", sIQAPNImgParams.ImgTooDark.iMinPercentBright.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "HorzStreaks", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          // HorzStreaks is the largest group after the two corner and edge groups: Enable plus
          // seven thresholds, eight value calls.
          if (!XMLDOM_bSetVal(navigator, "./HorzStreaks", "Enable", sIQAPNImgParams.HorzStreaks.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./HorzStreaks", "MaxStreakCount_GL", sIQAPNImgParams.HorzStreaks.iMaxStreakCount_GL.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./HorzStreaks", "MaxStreakH_GL", sIQAPNImgParams.HorzStreaks.iMaxStreakH_GL.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./HorzStreaks", "StreakContrastThr", sIQAPNImgParams.HorzStreaks.iStreakContrastThr.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./HorzStreaks", "MaxStreakCount_B", sIQAPNImgParams.HorzStreaks.iMaxStreakCount_B.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./HorzStreaks", "MaxStreakH_B", sIQAPNImgParams.HorzStreaks.iMaxStreakH_B.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./HorzStreaks", "StreakPercentThr_B", sIQAPNImgParams.HorzStreaks.iStreakPercentThr_B.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./HorzStreaks", "MaxStreakH", sIQAPNImgParams.HorzStreaks.iMaxStreakH.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "MinCmprsdImgSize", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./MinCmprsdImgSize", "Enable", sIQAPNImgParams.MinCmprsdImgSize.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./MinCmprsdImgSize", "MinCmprsdImgSize_BT", sIQAPNImgParams.MinCmprsdImgSize.iMinCmprsdImgSize_BT.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./MinCmprsdImgSize", "MinCmprsdImgSize_GL", sIQAPNImgParams.MinCmprsdImgSize.iMinCmprsdImgSize_GL.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "MaxCmprsdImgSize", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./MaxCmprsdImgSize", "Enable", sIQAPNImgParams.MaxCmprsdImgSize.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./MaxCmprsdImgSize", "MaxCmprsdImgSize_BT", sIQAPNImgParams.MaxCmprsdImgSize.iMaxCmprsdImgSize_BT.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./MaxCmprsdImgSize", "MaxCmprsdImgSize_GL", sIQAPNImgParams.MaxCmprsdImgSize.iMaxCmprsdImgSize_GL.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "SpotNoise", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./SpotNoise", "Enable", sIQAPNImgParams.SpotNoise.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./SpotNoise", "MaxSpotNoise", sIQAPNImgParams.SpotNoise.iMaxSpotNoise.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "FrontRearDimMismatch", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FrontRearDimMismatch", "Enable", sIQAPNImgParams.FrontRearDimMismatch.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FrontRearDimMismatch", "FrontRearDiff_H", sIQAPNImgParams.FrontRearDimMismatch.iFrontRearDiff_H.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./FrontRearDimMismatch", "FrontRearDiff_W", sIQAPNImgParams.FrontRearDimMismatch.iFrontRearDiff_W.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "CarbonStrip", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./CarbonStrip", "Enable", sIQAPNImgParams.CarbonStrip.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./CarbonStrip", "MinCarbonStripH", sIQAPNImgParams.CarbonStrip.iMinCarbonStripH.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          if (!XMLDOM_bSetWrapper(navigator, ".", "OutOfFocus", true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsGrpFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./OutOfFocus", "Enable", sIQAPNImgParams.OutOfFocus.bEnable.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }
          if (!XMLDOM_bSetVal(navigator, "./OutOfFocus", "MinImgFocusScore", sIQAPNImgParams.OutOfFocus.iMinImgFocusScore.ToString(), true))
          {
            bAllCmdsSuccess = false;
            ++iCmdsSglFailCount;
          }

          //Are all commands executed successfully???
          if (!bAllCmdsSuccess)
          {
            // This runs only when at least one of the seventy-nine calls failed; clearing bSuccess
            // makes the end log below report End(Error) at Warning.
            bSuccess = false;
            // Example: two wrapper failures and five value failures produce the text
            // (WrapperErrCount=2 , ValueErrCount=5).
            strMsg = "Image-Params Saving Error...(WrapperErrCount=" + iCmdsGrpFailCount.ToString() + " , ValueErrCount=" + iCmdsSglFailCount.ToString() + ").";
            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_IQA_Panini_ImgParams", strMsg);
          }
        }


        // The conditional expressions choose the same messages and levels that the other writers
        // pick with if/else: Info with End(OK), or Warning with End(Error).
        strMsg = bSuccess ? "End(OK)." : "End(Error)...";
        DebugView.Write(bSuccess ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_IQA_Panini_ImgParams", strMsg);

        return bSuccess;
      }
      catch (Exception e)
      {
        // An exception stops the remaining calls at once, so later groups are left as they were
        // and the count warning is not logged; only the exception message and false come out.
        const string prefix = "FileCfg";
        string strMsg = "Fatal Error..." + e.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, prefix, "XMLDOM_bSave_IQA_Panini_ImgParams", strMsg);
        return false;
      }
    }

  }
}
