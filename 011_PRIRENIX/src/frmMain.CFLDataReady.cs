/*
 * Handles one data-ready event from the CFL reader by building a single document, numbered 1, in
 * the shared document store and then releasing it again. Each step runs only while bSucc is still
 * true: clear and free the store, create the document and set its length, confirm the reader is
 * connected, read the codeline, store it, mark the type and update counters, then read and attach
 * images if archiving is on. Store calls run under sclsVXData_Docs.m_lockGenAccess, and the
 * outcome goes to CFL_Evt_OnDocReady or to the error delegate. When CFL mode is off, scan-module
 * feeding is then stopped and restarted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CI3CFL_Ifc;
using CI3DF_Ifc;
using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.VX.Docs;
using DataHandler = PRIRENIX.VX.Docs.DataHandler;
using DalriNia;

namespace PRIRENIX
{
    #region [ Class frmMain ]
    public partial class frmMain : Form
    {
        #region [ Private Methods ]
        #region [ CFL Event handling ]
        #region [ CFL_Evt_OnDataReady() ]
        /// <summary>
        /// Takes no arguments and returns nothing; results are reported only through DebugView,
        /// CFL_Evt_OnDocReady or sclsVXOpr_EvtDlgt_Error, and any exception ends the sequence where
        /// it was thrown and is only logged.
        /// </summary>
        private void CFL_Evt_OnDataReady()
        {
            try
            {
                string strLogTitle = "frmMain";
                string strLogSubTitle = "CFL_Evt_OnDataReady";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, "Start.");

                // bSucc gates every later step, so the first step that clears it skips the rest
                // and leaves its own message in strErr. bIsViewUpdateSucc is reused for each image
                // result and for the feeder restart.
                bool bSucc = true, bIsViewUpdateSucc = true, bCFLIsActive = true, bIsSMConnected = false, bArchiveEnabled = false, bImagesGood = false;

                // Only document number 1 is ever used, because the store is emptied before it is
                // created and freed again at the end.
                UInt32 dwDocNo = 1;
                string strCodeline = "";
                // strErr starts as a generic user-facing message. Each failing step overwrites it,
                // and it is shown only on the error path near the end.
                string strErr = "שגיאה כללית...";
                DateTime dtScanDateTime = System.DateTime.Now;

                // initializing DF lib struct for checking read img props...
                sclsCI3DF_Ifc.ArchiveProps dfProps = new sclsCI3DF_Ifc.ArchiveProps(0);
                // eDFResult stays cRTI_Invalid unless the reader's last-read properties are marked
                // valid, so image logs can show Invalid.
                sclsCI3DF_Ifc.CI3DFIFC_ResultType eDFResult = sclsCI3DF_Ifc.CI3DFIFC_ResultType.cRTI_Invalid;

                // eResCFL keeps the result of the most recent CFL call, whether that was the
                // connection check, the codeline read or the image read. The closing log reports
                // whichever of these ran last, and it leaves the result out if the value is still
                // cRTI_Invalid.
                sclsCI3CFL_Ifc.CI3CFLIFC_ResultType eResCFL = sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.cRTI_Invalid;

                // Images info & buffers, prepare...
                sclsCI3CFL_Ifc.CI3CFL_Imgs imgs = new sclsCI3CFL_Ifc.CI3CFL_Imgs(0);
                sclsCI3CFL_Ifc.CI3CFL_ImgsInfo imgsInfo = new sclsCI3CFL_Ifc.CI3CFL_ImgsInfo(0);

                // Clearing all docs...
                lock (DataHandler.sclsVXData_Docs.m_lockGenAccess)
                {
                    // The scan files are cleared and the 100 ms pause is taken while the docs lock
                    // is held, so any other user of the store waits at least that long.
                    ScanFiles_Clear();
                    Thread.Sleep(100);
                    bSucc = DataHandler.sclsVXData_Docs.bFreeAll();
                }
                if (!bSucc)
                {
                    strErr = "שגיאה כללית (שחרור זיכרון מסמכים)...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, "Failed freeing all docs...");
                }

                // New doc....                            
                if (bSucc)
                {
                    lock (DataHandler.sclsVXData_Docs.m_lockGenAccess)
                    {
                        bSucc = DataHandler.sclsVXData_Docs.bNewDoc(dwDocNo, dtScanDateTime);
                    }
                    if (!bSucc)
                    {
                        strErr = "שגיאה כללית (יצירת מסמך חדש)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, "Failed Marking new document...");
                    }
                }

                // Setting doc. length...
                if (bSucc)
                {
                    strErr = "שגיאה כללית (אורך מסמך)...";
                    // The cast to UInt32 turns the computed length into the unit that
                    // bSetDocLength takes.
                    UInt32 dwDocLength1000UM = (UInt32)(DataHandler.sclsVXData_Docs.c_MAX_CHEQUE_LENGTH_MM * 10 / 15);
                    lock (DataHandler.sclsVXData_Docs.m_lockGenAccess)
                    {
                        bSucc = DataHandler.sclsVXData_Docs.bSetDocLength(dwDocNo, dwDocLength1000UM);
                    }
                    if (!bSucc)
                    {
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, "Failed setting document length...");
                    }
                }

                // Retrieving CFL Connection status && CodeLine from CFL_Ifc...
                if (bSucc)
                {
                    // Result codes fall into three bands: below WRN_Start is success, from
                    // WRN_Start up to ERR_Start is a warning, and from ERR_Start upward is an
                    // error. bIsSMConnected is filled in by reference.
                    eResCFL = sclsCI3CFL_Ifc.eIsConnected(ref bIsSMConnected);

                    // Checking if CFL is Connected...
                    if (eResCFL < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.ERR_Start)
                    {
                        // A non-error result that reports the reader as disconnected still fails
                        // the step. The result name is appended only when the result falls in the
                        // warning band.
                        if (!bIsSMConnected)
                        {
                            bSucc = false;
                            strErr = "מנגנון CFL מנותק...";
                            // if CFL Result type is not OK then log resource message too...
                            strErr += (eResCFL >= sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.WRN_Start) ? "\r\n" + eResCFL.ToString() : "";
                        }
                        // else - CFL is connected
                    }
                    // Or error occured...
                    else
                    {
                        bSucc = false;
                        strErr = "מנגנון CFL, בדיקת חיבור נכשלה...\r\n" + eResCFL.ToString();
                    }
                    // Severity is Info only for results below WRN_Start. A connected reader that
                    // still returned a status at or above WRN_Start is logged as a warning.
                    DebugView.MsgTypes sevResTypeCFL = (eResCFL < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.WRN_Start) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
                    // For example, a non-error result while connected logs "CFL-Connection ON -
                    // (Res=…)", while an error result logs "CFL-Connection Failure...(Res=…)".
                    string strTempCFLConnStatus = "CFL-Connection " + ((eResCFL < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.ERR_Start) ? ((bIsSMConnected ? "ON" : "OFF") + " - ") : "Failure...") + "(Res=" + eResCFL.ToString() + ").";
                    DebugView.Write(sevResTypeCFL, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, strTempCFLConnStatus);
                }
                if (bSucc)
                {
                    // The codeline is taken from the Queue source, and the image read later uses
                    // the LastRead source.
                    eResCFL = sclsCI3CFL_Ifc.eRead(sclsCI3CFL_Ifc.CI3CFL_FileLineSrc.Queue, true, ref strCodeline);
                    if (eResCFL < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.ERR_Start)
                    {
                        // A null, empty or whitespace-only codeline counts as a failure even when
                        // the read call itself returned success.
                        if (String.IsNullOrWhiteSpace(strCodeline))
                        {
                            bSucc = false;
                            strErr = "מנגנון CFL, קריאת שורה ריקה...";
                            // if CFL Result type is not OK then log resource message too...
                            strErr += (eResCFL >= sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.WRN_Start) ? "\r\n(Res=" + eResCFL.ToString() + "\")." : "";
                        }
                    }
                    // Or error occured...
                    else
                    {
                        bSucc = false;
                        strErr = "מנגנון CFL, קריאת שורה נכשלה...\r\n(Res=\"" + eResCFL.ToString() + "\").";
                    }
                    DebugView.MsgTypes sevResTypeCFL = (eResCFL < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.WRN_Start) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
                    // The codeline text appears in the log only when every step so far has
                    // succeeded.
                    DebugView.Write(sevResTypeCFL, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, "CFL-CodeLine " + (bSucc ? "OK - \"" + strCodeline + "\"." : "Error...") + "(ResCFL=" + eResCFL.ToString() + "\").");
                }

                // Setting CodeLine in doc...
                if (bSucc)
                {
                    // The codeline is copied into a StringBuilder because bSetCodeline takes one.
                    StringBuilder strTempCodeline = new StringBuilder();
                    strTempCodeline.Remove(0, strTempCodeline.Length);
                    strTempCodeline.Append(strCodeline);
                    lock (DataHandler.sclsVXData_Docs.m_lockGenAccess)
                    {
                        bSucc = DataHandler.sclsVXData_Docs.bSetCodeline(dwDocNo, strTempCodeline);
                    }
                    if (!bSucc)
                    {
                        strErr = "שגיאה כללית (הצבת שורה מגנטית)...\"" + strCodeline + "\".";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, "Failed setting document codeline...\"" + strCodeline + "\".");
                    }
                }

                // Setting last doc to unknown (so user can force marking)...
                if (bSucc)
                {
                    lock (DataHandler.sclsVXData_Docs.m_lockGenAccess)
                    {
                        // The results of bSetDocType, bInc and bSetLastDDR are not checked, so a
                        // failure in any of them does not stop the sequence. Each call takes and
                        // releases its own lock, and the counters use a separate lock object.
                        DataHandler.sclsVXData_Docs.bSetDocType(dwDocNo, DataHandler.sclsVXData_Docs.DocTypes.Unknown, true);
                    }
                    lock (DataHandler.sclsVXData_Counters.m_lockGenAccess)
                    {
                        DataHandler.sclsVXData_Counters.bInc(DataHandler.sclsVXData_Counters.CountersTypes.Total);
                    }
                    lock (DataHandler.sclsVXData_Docs.m_lockGenAccess)
                    {
                        DataHandler.sclsVXData_Docs.bSetLastDDR(dwDocNo);
                    }
                }

                // If archive is disabled - don't read images...
                if (bSucc)
                {
                    // The archive flag is read under the config lock. When it is off, the image
                    // steps are skipped, but the document still reaches doc-ready with only its
                    // codeline.
                    lock (FileConfig.lockGenAccess)
                    {
                        bArchiveEnabled = FileConfig.cfg.val.Archive.bEnable;
                    }
                    DebugView.MsgTypes evMsgType;
                    string strTempArchiveEn;
                    if (bArchiveEnabled)
                    {
                        evMsgType = DebugView.MsgTypes.InfoEx;
                        strTempArchiveEn = "Archive is Enabled.";
                    }
                    else
                    {
                        evMsgType = DebugView.MsgTypes.Warning;
                        strTempArchiveEn = "Archive is disabled - Ignoring Images.";
                    }
                    DebugView.Write(evMsgType, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, strTempArchiveEn);
                }

                if (bSucc && bArchiveEnabled)
                {
                    // bImagesGood is cleared only by a result in the error band, so a warning-band
                    // image read still lets the images be attached.
                    bImagesGood = true;
                    #region [ Read CFL_Ifc imgs.... ]
                    // Read CFL images buffers and properties....
                    // Checking for read images...
                    eResCFL = sclsCI3CFL_Ifc.eRead(sclsCI3CFL_Ifc.CI3CFL_FileLineSrc.LastRead, true, ref dfProps, ref imgs, ref imgsInfo);
                    // sLastReadProps is shared reader state, so it is read under the interface
                    // lock, and its DF result is used only when bValid is set.
                    lock (sclsCI3CFL_Ifc.m_lockGenAccess)
                    {
                        if (sclsCI3CFL_Ifc.sLastReadProps.bValid)
                        {
                            eDFResult = sclsCI3CFL_Ifc.sLastReadProps.eResDF;
                        }
                    }

                    // A failed image read sets strErr but leaves bSucc true. The document is then
                    // still reported as ready without images, and this message is not shown to the
                    // user.
                    if (eResCFL >= sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.ERR_Start)
                    {
                        bImagesGood = false;
                        strErr = "מנגנון CFL, קריאת נתוני תמונה נכשלה...\r\n(ResCFL=\"" + eResCFL.ToString() + "\").\r\n(ResDF=\"" + eDFResult.ToString() + "\").";
                    }
                    DebugView.MsgTypes sevResTypeCFL = (eResCFL < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.WRN_Start) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
                    DebugView.Write(sevResTypeCFL, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, "CFL-ImgsBufs&Props " + (bImagesGood ? "OK - \"" + strCodeline + "\"." : "Error...") + "(ResCFL=\"" + eResCFL.ToString() + "\" , ResDF=\"" + eDFResult.ToString() + "\").");
                    #endregion
                }

                #region [ Add images to the doc. ]
                if (bSucc && bArchiveEnabled && bImagesGood)
                {
                    // Setting files extenstion to the chequeIQ related extenstion...
                    CFL_SetScanFilesExt();

                    // Adding CFL F-images
                    bIsViewUpdateSucc = CFL_bSetImg(dwDocNo, DataHandler.sclsVXData_Docs.ImgSrcs.Fimg, 0, imgs.abyFimg1, imgsInfo.F1, true);
                    // Index 0 and 1 tell apart the two images from the same source. Each
                    // CFL_bSetImg result only records ON or OFF for the log and never changes
                    // bSucc, giving for example "[F1 ON],[F2 OFF],[R1 ON],[R2 ON],[M ON]."
                    string strTempImgsRes = "[F1 " + (bIsViewUpdateSucc ? "ON" : "OFF") + "],";
                    bIsViewUpdateSucc = CFL_bSetImg(dwDocNo, DataHandler.sclsVXData_Docs.ImgSrcs.Fimg, 1, imgs.abyFimg2, imgsInfo.F2, true);
                    strTempImgsRes += "[F2 " + (bIsViewUpdateSucc ? "ON" : "OFF") + "],";

                    // Adding CFL R-images
                    bIsViewUpdateSucc = CFL_bSetImg(dwDocNo, DataHandler.sclsVXData_Docs.ImgSrcs.Rimg, 0, imgs.abyRimg1, imgsInfo.R1, true);
                    strTempImgsRes += "[R1 " + (bIsViewUpdateSucc ? "ON" : "OFF") + "],";
                    bIsViewUpdateSucc = CFL_bSetImg(dwDocNo, DataHandler.sclsVXData_Docs.ImgSrcs.Rimg, 1, imgs.abyRimg2, imgsInfo.R2, true);
                    strTempImgsRes += "[R2 " + (bIsViewUpdateSucc ? "ON" : "OFF") + "],";

                    // Adding CFL M-image
                    bIsViewUpdateSucc = CFL_bSetImg(dwDocNo, DataHandler.sclsVXData_Docs.ImgSrcs.Mimg, 0, imgs.abyMimg, imgsInfo.M, true);
                    strTempImgsRes += "[M " + (bIsViewUpdateSucc ? "ON" : "OFF") + "].";
                    Thread.Sleep(100);
                    // Severity here follows the image-read result held in eResCFL, not the results
                    // of setting each image.
                    DebugView.MsgTypes sevResTypeCFL = (eResCFL < sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.WRN_Start) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
                    DebugView.Write(sevResTypeCFL, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, "CFL-ImgsSet " + strTempImgsRes);
                }
                #endregion

                // Invoke form's "DocReady" method...
                if (bSucc)
                {
                    // Document 1 is handed on while it is still in the store.
                    CFL_Evt_OnDocReady(dwDocNo);
                }
                // Or invoke with error... 
                else
                {
                    // The error report carries document number 0 and error code 0 and asks for the
                    // GUI update timer to stop. The delegate is called under the sclsVXOpr lock.
                    VX.OprS.VXEventArgsErr eArgs = new VX.OprS.VXEventArgsErr();
                    eArgs.bStopGUIUpdateTimer = true;
                    eArgs.dwDocNo = 0;
                    eArgs.dwErrCode = 0;
                    eArgs.strErrDesc = "\n[שגיאת קריאה]\n" + strErr + "\n";
                    lock (VX.OprS.sclsVXOpr.lockGenAccess)
                    {
                        sclsVXOpr_EvtDlgt_Error(0, eArgs);
                    }
                }

                // Freeing all docs...                            
                lock (DataHandler.sclsVXData_Docs.m_lockGenAccess)
                {
                    // The store is freed on both paths. On the success path this runs after
                    // CFL_Evt_OnDocReady has returned.
                    DataHandler.sclsVXData_Docs.bFreeAll();
                }

                strErr = bSucc ? "OK." : "Error.";
                strErr = strErr + ((eResCFL >= sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.WRN_Start) ? ".." + eResCFL.ToString() : "");
                strErr = strErr + (bSucc ? " - \"" + strCodeline + "\"." : "");

                #region [ Checking for reload the feeder feeding.... ]
                // The feeder is restarted only when CFL mode is reported as off.
                bCFLIsActive = this.CFL_bIsActive();

                string strLogMsg = "(SM-ReFeed?) CFL-Mode is " + (bCFLIsActive ? "ON" : "OFF") + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, strLogMsg);

                // just a normal operation of a real scan - cycle the feeder... 
                // I use cmd directly just to avoid more message logs...
                if (!bCFLIsActive)
                {
                    // The scan module's connection is checked with a direct command, and nothing
                    // is done if it is disconnected.
                    bIsSMConnected = SMH_bDoCmd_IsConnected();

                    strLogMsg = "(SM-ReFeed?) Scan-Module is " + (bIsSMConnected ? "Connected" : "Disconnected") + ".";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, strLogMsg);

                    if (bIsSMConnected)
                    {
                        // Feeding is stopped and then started again. Only the StartFeeding result
                        // decides whether the restart is logged as OK or as a warning.
                        bIsViewUpdateSucc = SMH_bDoCmd_StopFeeding();
                        bIsViewUpdateSucc = SMH_bDoCmd_StartFeeding(true);
                        strLogMsg = "Feeding Restarted " + (bIsViewUpdateSucc ? "OK." : "Failure...");
                        DebugView.MsgTypes sevResTypeFDev = bIsViewUpdateSucc ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
                        DebugView.Write(sevResTypeFDev, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, strLogMsg);
                    }
                }
                #endregion

                strLogMsg = (bSucc ? "End (OK)." : "End (Error)...");
                // For example, a successful run with a warning-band last result logs "End (OK).."
                // followed by the result name and then the quoted codeline.
                strLogMsg = strLogMsg + (eResCFL != sclsCI3CFL_Ifc.CI3CFLIFC_ResultType.cRTI_Invalid ? ".." + eResCFL.ToString() : "");
                strLogMsg = strLogMsg + (bSucc ? " \"" + strCodeline + "\"." : "");
                DebugView.MsgTypes sevResTypeCFLEnd = (bSucc) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
                DebugView.Write(sevResTypeCFLEnd, DebugView.MsgSubTypes.None, strLogTitle, strLogSubTitle, strLogMsg);
            }
            catch (Exception ex)
            {
                // Any exception anywhere in the sequence ends up here, and it is logged as an
                // error with its message only.
                string strErr = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "CFL_Evt_OnDataReady", strErr);
            }
        }
        #endregion
        #endregion
        #endregion
    }
    #endregion
}
