/*
 * Reads three hardware sections of an XML configuration (the archive, in a main or extended form,
 * the printer and the MICR reader) from an XPathNavigator into value structs. Each value struct is
 * paired with a "map" struct whose flags record which fields were actually taken from the file.
 * Each loader builds its struct and map in locals, reads one node at a time through the
 * XMLDOM_bGetVal helpers, parses and range-checks the text, and writes one DebugView message per
 * node. A failed node leaves the local default in place and clears a local all-loaded flag instead
 * of stopping the load. Only when the navigator is non-null are the locals copied to the ref
 * outputs together; the return value says the section was processed, and bLoadOK says whether
 * every counted node was valid.
 */
using System;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Xml.Schema;

using DalriNia.Utils.DebugViewer;

using NLog;

namespace DalriNia
{
    public partial class FileConfig
    {
        #region "Structs (archive)"

        //
        // Main Archive
        //
        private static bool XMLDOM_bLoad_Archive(
            XPathNavigator navigator,
            ref Archive sArchiveVal,
            ref Archive_map sArchiveMap,
            ref bool bLoadOK,
            bool bLoadArchiveEx)
        {
            // Loads one archive section. When bLoadArchiveEx is false it reads under
            // /CI3GS/HW/Archive; when true it reads under /CI3GS/HW/ArchivesEx/ArchiveEx, and the
            // flag also picks the Archive constructor argument. It returns true when the navigator
            // is non-null and no exception reaches the outer catch. bLoadOK then ends true only if
            // Enable loaded, every Image entry had a valid Source, NameType and Name, and, for an
            // enabled archive, Path and both SubDirs values loaded.
            try
            {
                // Local - Vars
                //
                bool bOK, bLoaded, bLoadOK_tmp;
                string strTmp, strTmp2, strTmpVal, strTmpVal2;
                // A single text buffer is shared by every string read in this method; 1024 is only
                // its starting capacity, and it grows if a node is longer.
                System.Text.StringBuilder strVals = new System.Text.StringBuilder(1024);

                // The start message names which variant is being loaded, so the per-node messages
                // that follow can be told apart in the log.
                strTmp = "Start(";
                strTmp += (bLoadArchiveEx == false) ? "Main)." : "Extended).";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Archive", strTmp);

                bOK = true;
                // bLoadOK is reset before anything else can fail, so it reads false on the
                // null-navigator path and after any later exception, while sArchiveVal and
                // sArchiveMap keep their old contents. bLoadOK_tmp starts true and is cleared by
                // each failing node; it is only published in the save step.
                bLoadOK = false;
                bLoadOK_tmp = true;
                strTmpVal = "";
                strTmpVal2 = "";
                DebugView.MsgTypes eMsgType;
                // Fields the file does not supply keep whatever the chosen Archive constructor
                // gives them. The map always starts from Archive_map(0), so any true flag in it
                // was set by a node read here.
                Archive sArchive_tmp = (bLoadArchiveEx == false) ?
                    new Archive(0) :
                    new Archive(1);
                Archive_map sArchiveMap_tmp = new Archive_map(0);


                //
                // Verify input vars
                //
                if (navigator == null)
                    bOK = false;

                // A null navigator leaves bOK false, so every read step and the save step are
                // skipped and the method returns false after logging this error.
                if (bOK == false)
                {
                    strTmp = "Input vars mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Archive", strTmp);
                }


                //
                // Node: HW/Archive/Enable - OR - HW/ArchiveEx/Enable
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    bool bTmp = false;
                    // Enable is read first because the Path and SubDirs steps test
                    // sArchive_tmp.bEnable to decide whether their own failure counts against
                    // bLoadOK.
                    strTmpVal = (bLoadArchiveEx == false) ?
                        "/CI3GS/HW/Archive/Enable" :
                        "/CI3GS/HW/ArchivesEx/ArchiveEx/Enable";
                    // Read node
                    bLoaded = XMLDOM_bGetVal_bool(navigator, strTmpVal, ref bTmp);
                    // Got value
                    if (bLoaded == true)
                    {
                        // Save to struct
                        sArchive_tmp.bEnable = bTmp;
                        // Save map
                        sArchiveMap_tmp.bLoaded_Enable = true;
                        // msg
                        eMsgType = DebugView.MsgTypes.Info;
                        // The parsed boolean is logged, not the raw node text, so the message
                        // shows the value that was actually stored.
                        strTmpVal2 = "OK - \"" + bTmp.ToString() + "\".";
                    }
                    else
                    {
                        // A missing or unreadable Enable always clears the all-loaded flag, unlike
                        // the later nodes whose failures depend on the archive being enabled.
                        bLoadOK_tmp = false;        // Msg: Some values mismatch and was not loaded... (wait to end_of_all)
                        eMsgType = DebugView.MsgTypes.Warning;
                        strTmpVal2 = "Value mismatch...";
                    }
                    // Msg
                    strTmpVal2 = "Node [" + strTmpVal + "]: " + strTmpVal2;
                    // This message is written whether the read succeeded or not; only its type
                    // (Info or Warning) and its text differ.
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Archive", strTmpVal2);
                }



                //
                // Node: HW/Archive/Path - OR - HW/ArchiveEx/Path
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    strVals.Remove(0, strVals.Length);
                    // Read node
                    strTmpVal = (bLoadArchiveEx == false) ?
                        "/CI3GS/HW/Archive/Path" :
                        "/CI3GS/HW/ArchivesEx/ArchiveEx/Path";
                    // The node path comes from the same main/extended choice as the Enable step,
                    // so both variants share the rest of this logic.
                    bLoaded = XMLDOM_bGetVal(navigator, strTmpVal, strVals);

                    // The message below is written only when the node could be read; a missing
                    // Path node logs nothing here but can still clear bLoadOK at the end of the
                    // step.
                    if (bLoaded == true)
                    {
                        // Surrounding whitespace is trimmed before the value is checked and
                        // stored, so "  D:\Data " is kept as "D:\Data" and a Path made only of
                        // spaces counts as empty and is rejected.
                        strTmp = strVals.ToString().Trim();
                        // Check Nav
                        if (strTmp == null || strTmp.Length <= 0)
                            bLoaded = false;

                        // Valid?
                        if (bLoaded == true)
                        {
                            // Save to struct
                            sArchive_tmp.strPath = strTmp;
                            // Save map
                            sArchiveMap_tmp.bLoaded_Path = true;
                            // msg
                            eMsgType = DebugView.MsgTypes.Info;
                            strTmpVal2 = "OK - \"" + strTmp + "\".";
                        }
                        else
                        {
                            // Msg: Some values mismatch and was not loaded... (wait  End_of_all)
                            eMsgType = DebugView.MsgTypes.Warning;
                            // The rejected value is quoted in the warning; after trimming it can
                            // only be empty at this point.
                            strTmpVal2 = "Value mismatch - \"" + strTmp + "\".";
                        }
                        strTmpVal2 = "Node [" + strTmpVal + "]: " + strTmpVal2;
                        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLDOM_bLoad_Archive", strTmpVal2);
                    }
                    // A missing or empty Path counts as a failure only for an enabled archive;
                    // with bEnable false it is tolerated and strPath keeps the constructor's
                    // value.
                    if (bLoaded == false && sArchive_tmp.bEnable == true)
                        bLoadOK_tmp = false;           // Msg: Some values mismatch and was not loaded... (wait  End_of_all)
                }




                //
                // Node: HW/Archive/Sub_Dirs/Enable - OR - HW/ArchiveEx/Sub_Dirs/Enable
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    bool bTmpVal_Val = false;
                    strTmpVal = (bLoadArchiveEx == false) ?
                        "/CI3GS/HW/Archive/SubDirs/Enable" :
                        "/CI3GS/HW/ArchivesEx/ArchiveEx/SubDirs/Enable";
                    // Read node
                    bLoaded = XMLDOM_bGetVal_bool(navigator, strTmpVal, ref bTmpVal_Val);

                    // The value and its map flag are written together, so bLoaded_Enable of
                    // SubDirs is true exactly when SubDirs.bEnable came from the file.
                    if (bLoaded == true)
                    {
                        // Save to struct
                        sArchive_tmp.SubDirs.bEnable = bTmpVal_Val;
                        // Save map
                        sArchiveMap_tmp.SubDirs.bLoaded_Enable = true;
                        // msg
                        eMsgType = DebugView.MsgTypes.Info;
                        strTmpVal2 = "OK - \"" + bTmpVal_Val.ToString() + "\".";
                    }
                    else
                    {
                        // As with Path, a bad SubDirs Enable clears the all-loaded flag only when
                        // the archive is enabled, but the warning below is logged in both cases.
                        if (sArchive_tmp.bEnable == true)
                            bLoadOK_tmp = false;           // Msg: Some values mismatch and was not loaded... (wait  End_of_all)
                        eMsgType = DebugView.MsgTypes.Warning;
                        strTmpVal2 = "Value mismatch...";
                    }
                    strTmpVal2 = "Node [" + strTmpVal + "]: " + strTmpVal2;
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Archive", strTmpVal2);
                }



                //
                //Node: HW/Archive/Sub_Dirs/Name_Type - OR - HW/ArchiveEx/Sub_Dirs/Name_Type
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    // ByDate is only the starting value of the local; it reaches the struct only
                    // if one of the accepted texts is matched.
                    ArchSubDirNameTypes eTmpVal = ArchSubDirNameTypes.ByDate;
                    strVals.Remove(0, strVals.Length);
                    // Read node
                    strTmpVal = (bLoadArchiveEx == false) ?
                        "/CI3GS/HW/Archive/SubDirs/NameType" :
                        "/CI3GS/HW/ArchivesEx/ArchiveEx/SubDirs/NameType";
                    bLoaded = XMLDOM_bGetVal(navigator, strTmpVal, strVals);

                    if (bLoaded == true)
                    {
                        // Check Nav
                        strTmp = strVals.ToString().Trim().ToLower();

                        if (strTmp == "bydate" || strTmp == "1")
                            eTmpVal = ArchSubDirNameTypes.ByDate;
                        else if (strTmp == "bychequedetails" || strTmp == "2")
                            eTmpVal = ArchSubDirNameTypes.ByChequeDetails;
                        else
                            bLoaded = false;

                        // Valid?
                        if (bLoaded == true)
                        {
                            // Save to struct
                            sArchive_tmp.SubDirs.eNameType = eTmpVal;
                            // Save map
                            sArchiveMap_tmp.SubDirs.bLoaded_NameType = true;
                            // msg
                            eMsgType = DebugView.MsgTypes.Info;
                            strTmpVal2 = "OK - \"" + eTmpVal.ToString() + "\".";
                        }
                        else
                        {
                            // Msg: Some values mismatch and was not loaded... (wait  End_of_all)
                            eMsgType = DebugView.MsgTypes.Warning;
                            strTmpVal2 = "Value mismatch - \"" + strTmp + "\".";
                        }
                        strTmpVal2 = "Node [" + strTmpVal + "]: " + strTmpVal2;
                        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLDOM_bLoad_Archive", strTmpVal2);
                    }
                    // As with Path, a missing NameType node writes no message here, and an unknown
                    // or missing value counts against bLoadOK only for an enabled archive.
                    if (bLoaded == false && sArchive_tmp.bEnable == true)
                        bLoadOK_tmp = false;           // Msg: Some values mismatch and was not loaded... (wait  End_of_all)

                } // endif(bOK==true)



                if (bOK == true)
                {
                    // Every node matching .../Images/Image is visited in document order; each one
                    // selects one of five image slots (f1, f2, r1, r2, m) by its Source child and
                    // may set that slot's NameType and Name.
                    ArchImageNameTypes eTmpVal_NameType = ArchImageNameTypes.Fixed;
                    string strTmpVal_Name = "";
                    bLoaded = true;
                    strTmpVal = (bLoadArchiveEx == false) ?
                      "/CI3GS/HW/Archive/Images/Image" :
                      "/CI3GS/HW/ArchivesEx/ArchiveEx/Images/Image";
                    // An exception while selecting or iterating is caught here: it clears
                    // bLoadOK_tmp and logs a warning, but images already stored stay in
                    // sArchive_tmp and the method still reaches the save step and returns true.
                    try
                    {
                        bool bTmpVal_Name = false, bTmpVal_NameType = false;
                        XPathNodeIterator iterator = navigator.Select(strTmpVal);

                        // With no Image nodes the loop body never runs, so no slot is enabled by
                        // this step and bLoadOK_tmp is left as the earlier steps set it.
                        while (iterator.MoveNext())
                        {
                            // defaults
                            bTmpVal_NameType = false;
                            eTmpVal_NameType = ArchImageNameTypes.Fixed;
                            bTmpVal_Name = false;
                            strTmpVal_Name = "Tmp";
                            // Read Source - required!!
                            // (f1, f2, r1, r2, m)
                            navigator = iterator.Current;
                            bLoaded = XMLDOM_bGetVal(navigator, "./Source", strVals);
                            if (bLoaded == true)
                            {
                                // The Source text is lower-cased and kept in strTmp for the rest
                                // of the pass, so "F1" and "f1" select the same slot; any value
                                // outside the five names rejects the whole entry with a warning.
                                strTmp = strVals.ToString().ToLower();
                                if (strTmp != "f1" && strTmp != "f2" && strTmp != "r1" &&
                                        strTmp != "r2" && strTmp != "m")
                                {
                                    bLoaded = false;
                                    strTmp2 = "Nodes [" + strTmpVal + "]: Unknown Image-Source..." + strTmp;
                                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                            "FileCfg", "XMLDOM_bLoad_Archive", strTmp2);
                                }
                            } // endif(bLoaded == true) - "./Source"
                            if (bLoaded == true)
                            {
                                // Read NameType 
                                // (Fixed, ByChequeDetails, ByTime, Custom)
                                bTmpVal_NameType = XMLDOM_bGetVal(navigator, "./NameType", strVals);
                                // NameType is optional per entry: "fixed"/"1",
                                // "bychequedetails"/"2", "bytime"/"3" and "custom"/"4" are
                                // accepted after lower-casing, without trimming.
                                if (bTmpVal_NameType == true)
                                {
                                    strTmp2 = strVals.ToString().ToLower();
                                    if (strTmp2 == "fixed" || strTmp2 == "1")
                                        eTmpVal_NameType = ArchImageNameTypes.Fixed;
                                    else if (strTmp2 == "bychequedetails" || strTmp2 == "2")
                                        eTmpVal_NameType = ArchImageNameTypes.ByChequeDetails;
                                    else if (strTmp2 == "bytime" || strTmp2 == "3")
                                        eTmpVal_NameType = ArchImageNameTypes.ByTime;
                                    else if (strTmp2 == "custom" || strTmp2 == "4")
                                        eTmpVal_NameType = ArchImageNameTypes.Custom;
                                    else
                                    {
                                        // An unknown NameType leaves the slot's stored NameType
                                        // untouched, and eTmpVal_NameType stays Fixed, which is
                                        // what the OK message for this entry will show.
                                        bTmpVal_NameType = false;
                                        // The message joins the source and the raw value, for
                                        // example "...Unknown value...r1_NameType=abc", so the
                                        // failing entry can be identified.
                                        strTmp2 = "Nodes [" + strTmpVal + "/NameType]: Unknown value..."
                                            + strTmp + "_NameType=" + strTmp2;
                                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                            "FileCfg", "XMLDOM_bLoad_Archive", strTmp2);
                                    }
                                   
                                } // endif(bLoaded == true) - "./NameType"
                                // Read Name (if node exists)
                                bTmpVal_Name = XMLDOM_bGetVal(navigator, "./Name", strVals);
                                // Name is kept exactly as read, with no trimming or case change;
                                // only an empty string is refused.
                                if (bTmpVal_Name == true)
                                {
                                    strTmp2 = strVals.ToString();
                                    // check empty!
                                    if (strTmp2 != null && strTmp2.Length > 0)
                                        strTmpVal_Name = strTmp2;
                                    else
                                    {
                                        bTmpVal_Name = false;
                                        strTmp2 = "Nodes [" + strTmpVal + "/Name]: Unknown value..."
                                            + strTmp + "_Name=" + strTmp2;
                                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                            "FileCfg", "XMLDOM_bLoad_Archive", strTmp2);
                                    }
                                    
                                } // endif(bLoaded == true) - "./Name"
                            } // endif(bLoaded == true) - "./NameType"


                            // Save to struct (all values sorted)
                            if (bLoaded == true)
                            {
                                // Each branch marks its slot enabled for any entry with a valid
                                // Source, even if NameType or Name was missing, while those fields
                                // and their map flags change only when read. A later Image with
                                // the same Source overwrites only what it supplies: if a first f1
                                // entry gives Name "a" and a second omits Name, strName stays "a"
                                // and bLoaded_Name stays true.
                                if (strTmp == "f1")
                                {
                                    sArchive_tmp.Imgs.F1.bEnable = true;    // always

                                    if (bTmpVal_NameType == true)
                                    {
                                        sArchiveMap_tmp.Imgs.F1.bLoaded_NameType = true;
                                        sArchive_tmp.Imgs.F1.eNameType = eTmpVal_NameType;
                                    }
                                    if (bTmpVal_Name == true)
                                    {
                                        sArchiveMap_tmp.Imgs.F1.bLoaded_Name = true;
                                        sArchive_tmp.Imgs.F1.strName = strTmpVal_Name;
                                    }
                                }
                                else if (strTmp == "f2")
                                {
                                    sArchive_tmp.Imgs.F2.bEnable = true;    // always

                                    if (bTmpVal_NameType == true)
                                    {
                                        sArchiveMap_tmp.Imgs.F2.bLoaded_NameType = true;
                                        sArchive_tmp.Imgs.F2.eNameType = eTmpVal_NameType;
                                    }
                                    if (bTmpVal_Name == true)
                                    {
                                        sArchiveMap_tmp.Imgs.F2.bLoaded_Name = true;
                                        sArchive_tmp.Imgs.F2.strName = strTmpVal_Name;
                                    }
                                }
                                else if (strTmp == "r1")
                                {
                                    sArchive_tmp.Imgs.R1.bEnable = true;    // always

                                    if (bTmpVal_NameType == true)
                                    {
                                        sArchiveMap_tmp.Imgs.R1.bLoaded_NameType = true;
                                        sArchive_tmp.Imgs.R1.eNameType = eTmpVal_NameType;
                                    }
                                    if (bTmpVal_Name == true)
                                    {
                                        sArchiveMap_tmp.Imgs.R1.bLoaded_Name = true;
                                        sArchive_tmp.Imgs.R1.strName = strTmpVal_Name;
                                    }
                                }
                                else if (strTmp == "r2")
                                {
                                    sArchive_tmp.Imgs.R2.bEnable = true;    // always

                                    if (bTmpVal_NameType == true)
                                    {
                                        sArchiveMap_tmp.Imgs.R2.bLoaded_NameType = true;
                                        sArchive_tmp.Imgs.R2.eNameType = eTmpVal_NameType;
                                    }
                                    if (bTmpVal_Name == true)
                                    {
                                        sArchiveMap_tmp.Imgs.R2.bLoaded_Name = true;
                                        sArchive_tmp.Imgs.R2.strName = strTmpVal_Name;
                                    }
                                }
                                else if (strTmp == "m")
                                {
                                    sArchive_tmp.Imgs.M.bEnable = true;    // always

                                    if (bTmpVal_NameType == true)
                                    {
                                        sArchiveMap_tmp.Imgs.M.bLoaded_NameType = true;
                                        sArchive_tmp.Imgs.M.eNameType = eTmpVal_NameType;
                                    }
                                    if (bTmpVal_Name == true)
                                    {
                                        sArchiveMap_tmp.Imgs.M.bLoaded_Name = true;
                                        sArchive_tmp.Imgs.M.strName = strTmpVal_Name;
                                    }
                                }
                                else
                                {
                                    bLoaded = false;
                                    strTmp2 = "Nodes [" + strTmpVal + "]: Unknown Image-Source..." + strTmp;
                                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                            "FileCfg", "XMLDOM_bLoad_Archive", strTmp2);
                                } // endelseif(bLoaded == true)
                                // The OK message reports the values used for this entry, including
                                // the Fixed and "Tmp" defaults when a field was not read.
                                if (bLoaded == true)
                                {
                                    strTmp2 = "Nodes [" + strTmpVal + "]: OK - Image[" + strTmp + "]-> NameType=" +
                                            eTmpVal_NameType.ToString() + ", Name=" + strTmpVal_Name;
                                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XMLDOM_bLoad_Archive", strTmp2);
                                } // endif(bLoaded == true)
                            }// endif(bLoaded == true)


                            // Any mismatch - Save bLoadOK state...
                            if ((bLoaded == false) || (bTmpVal_Name == false) || (bTmpVal_NameType == false))
                                bLoadOK_tmp = false;           // Msg: Some values mismatch and was not loaded... (wait  End_of_all)

                        } // endwhile MoveNext()

                    }
                    catch (Exception e)
                    {
                        bLoadOK_tmp = false;
                        // Msg: Mismatch...
                        bLoaded = false;
                        // The exception message is appended so the log shows why the Image nodes
                        // could not be processed.
                        strTmp2 = "Nodes [" + strTmpVal + "]: Mismatch..." + e.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLDOM_bLoad_Archive", strTmp2);
                    }
                }




                //
                // Save values (before end)
                //
                if (bOK == true)
                {
                    // All three outputs are assigned together and only when the navigator was
                    // present. Fields whose nodes failed hold the constructor's values, and the
                    // map tells the caller which fields came from the file.
                    sArchiveVal = sArchive_tmp;
                    sArchiveMap = sArchiveMap_tmp;
                    bLoadOK = bLoadOK_tmp;
                }

                // Msg: End - OK
                strTmp = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                // The end message reports both results, since a true bOK with a false LoadOK means
                // the section was read but some values were defaults.
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Archive", strTmp);
                // True here means the section was processed, not that it was complete; callers
                // need bLoadOK and the map flags for that.
                return bOK;



                //
                // Unpredicted events.
                //
            }
            catch (Exception e)
            {
                // Any exception outside the Image step's own try, including one thrown while
                // logging, ends here. sArchiveVal and sArchiveMap are left unchanged, and bLoadOK
                // is false if the exception came after its reset at the start.
                string strTmpVal = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bLoad_Archive", strTmpVal);
                return false;
            }
        } // XMLDOM_bLoad_Archive()

        #endregion



        #region "Structs (printer)"

        //
        // Printer
        //
        private static bool XMLDOM_bLoad_Printer(
            XPathNavigator navigator,
            ref Printer sPrinterVal,
            ref Printer_map sPrinterMap,
            ref bool bLoadOK)
        {
            // Loads the printer section from the Enable, Enable_Smart, InkLevel_Warning_Low and
            // InkLevel_Warning_VeryLow nodes under /CI3GS/HW/Printer. It uses the same
            // build-locally-then-publish pattern as the archive loader, and bLoadOK ends true only
            // if all four nodes loaded with valid values.
            try
            {
                // Local - Vars
                //
                bool bOK, bLoaded, bTmp;
                int iTmp;
                string strTmp, strTmp2;
                System.Text.StringBuilder strVals = new System.Text.StringBuilder(1024);

                strTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Printer", strTmp);

                bOK = true;
                bLoadOK = false;
                // bTmp is this method's all-loaded flag: it starts true, each failing node clears
                // it, and the save step publishes it as bLoadOK.
                bTmp = true;
                strTmp2 = "";
                // eMsgType starts as InfoEx, and each step sets it to Info or Warning before
                // writing its message.
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.InfoEx;
                Printer sPrinter_tmp = new Printer(0);
                Printer_map sPrinterMap_tmp = new Printer_map(0);

                //
                // Verify input vars
                //
                if (navigator == null)
                    bOK = false;

                if (bOK == false)
                {
                    strTmp = "Input vars mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Printer", strTmp);
                }


                //
                //Node: HW/Printer/Enable (Off/On_1_line/On_2_lines/On_4_lines)
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    PrinterEnTypes eTmpVal = PrinterEnTypes.off;
                    strVals.Remove(0, strVals.Length);
                    // Read node
                    bLoaded = XMLDOM_bGetVal(navigator, "/CI3GS/HW/Printer/Enable", strVals);
                    if (bLoaded == true)
                    {
                        // Check Nav
                        strTmp = strVals.ToString().ToLower();
                        // The text is lower-cased but not trimmed; names or digits are accepted,
                        // and the digits 0 to 3 map to off, on_lines_1, on_lines_2 and on_lines_4,
                        // so "3" means four lines. Any other text fails and eTmpVal is not stored.
                        if (strTmp == "off" || strTmp == "0")
                            eTmpVal = PrinterEnTypes.off;    // off
                        else if (strTmp == "on_lines_1" || strTmp == "1")
                            eTmpVal = PrinterEnTypes.on_lines_1;    // on_1_lines
                        else if (strTmp == "on_lines_2" || strTmp == "2")
                            eTmpVal = PrinterEnTypes.on_lines_2;   // on_2_lines
                        else if (strTmp == "on_lines_4" || strTmp == "3")
                            eTmpVal = PrinterEnTypes.on_lines_4;    // on_4_lines
                        else
                            bLoaded = false;
                        if (bLoaded == true)
                        {
                            // Write to struct
                            sPrinter_tmp.eEnable = eTmpVal;
                            // Write to map
                            sPrinterMap_tmp.bLoaded_Enable = true;
                            eMsgType = DebugView.MsgTypes.Info;
                            strTmp2 = "Node [HW/Printer/Enable]: OK - " + eTmpVal.ToString();
                        }
                        else
                        {
                            eMsgType = DebugView.MsgTypes.Warning;
                            strTmp2 = "Node [HW/Printer/Enable]: Value mismatch - " + strTmp;
                        }
                        // As in the archive steps, nothing is logged for this node when it could
                        // not be read at all; only an unreadable value gets a warning.
                        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLDOM_bLoad_Printer", strTmp2);
                    }
                    // A missing node and an unknown value both clear the all-loaded flag.
                    if (bLoaded == false)
                        bTmp = false;           // Msg: Some values mismatch and was not loaded... (wait  End_of_all)
                } // endif(bOK==true)
                // This runs even when bOK is false. When Enable was not loaded, eEnable is forced
                // to off instead of keeping the Printer(0) value.
                if (sPrinterMap_tmp.bLoaded_Enable == false)
                    sPrinter_tmp.eEnable = PrinterEnTypes.off;



                //
                //Node: HW/Printer/Enable_Smart (On/Off)
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    bool bTmpVal_Val = false;
                    // Read node
                    bLoaded = XMLDOM_bGetVal_bool(navigator, "/CI3GS/HW/Printer/Enable_Smart", ref bTmpVal_Val);

                    // When Enable_Smart loads it overrides whatever Enable produced: true sets
                    // eEnable to on_lines_4 and false sets it to off. For example, Enable
                    // "on_lines_1" with Enable_Smart "false" ends with eEnable off, while
                    // bLoaded_Enable still reflects only the Enable node.
                    if (bLoaded == true)
                    {
                        // Write to struct
                        sPrinter_tmp.bEnableSmart = bTmpVal_Val;
                        // Write to map
                        sPrinterMap_tmp.bLoaded_EnableSmart = true;
                        // Save also to a deprecated var - alternate EnableTypes
                        sPrinter_tmp.eEnable = (sPrinter_tmp.bEnableSmart == true) ?
                            PrinterEnTypes.on_lines_4 : PrinterEnTypes.off;
                        eMsgType = DebugView.MsgTypes.Info;
                        strTmp2 = "Node [HW/Printer/Enable_Smart]: OK - " + bTmpVal_Val.ToString();
                    }
                    else
                    {
                        // A missing Enable_Smart clears the all-loaded flag even when Enable
                        // loaded, so bLoadOK needs both nodes.
                        bTmp = false;        // Msg: Some values mismatch and was not loaded... (wait  End_of_all)
                        eMsgType = DebugView.MsgTypes.Warning;
                        strTmp2 = "Node [HW/Printer/Enable_Smart]: Value mismatch...";
                    }
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Printer", strTmp2);
                } // endif(bOK==true)



                //
                // Node: HW/Printer/InkLevel_Warning_Low
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    // iTmp and the message text are reset so that a value or message left over
                    // from an earlier step can't be reported for this node.
                    iTmp = 0;
                    strTmp2 = "";

                    // Read node
                    bLoaded = XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/Printer/InkLevel_Warning_Low", ref iTmp);
                    if (bLoaded == true)
                    {
                        // Check
                        if (iTmp < 0 || iTmp > 100)
                        {
                            bLoaded = false;
                            eMsgType = DebugView.MsgTypes.Warning;
                            strTmp2 = "Value mismatch (0-100) - " + iTmp.ToString();
                        }
                    }
                    else
                    {
                        // A node that could not be read as an integer gets its own warning text;
                        // in both failure cases the value is not stored.
                        eMsgType = DebugView.MsgTypes.Warning;
                        strTmp2 = "Value not loaded (0-100)...";
                    }
                    // Save values - OK
                    if (bLoaded == true)
                    {
                        // Save to struct
                        sPrinter_tmp.InkLevel_Warning_byLow = (byte)iTmp;
                        // Save map
                        sPrinterMap_tmp.bLoaded_InkLevel_Warning_Low = true;
                        // msg
                        eMsgType = DebugView.MsgTypes.Info;
                        strTmp2 = "OK - " + iTmp.ToString();
                    }

                    // Out-of-range and missing values both clear the all-loaded flag.
                    if (bLoaded == false)
                        bTmp = false;        // Msg: Some values mismatch and was not loaded... (wait  End_of_all)

                    // Unlike the Enable step, this message is written in every case: for success,
                    // for an out-of-range value and for a missing node.
                    strTmp2 = "Node [HW/Printer/InkLevel_Warning_Low]: " + strTmp2;
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Printer", strTmp2);
                } // endif(bOK==true)




                //
                // Node: HW/Printer/InkLevel_Warning_VeryLow
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    iTmp = 0;
                    strTmp2 = "";

                    // Read node
                    bLoaded = XMLDOM_bGetVal_int(navigator, "/CI3GS/HW/Printer/InkLevel_Warning_VeryLow", ref iTmp);
                    // Same rules as the Low threshold: an integer from 0 to 100 inclusive, stored
                    // as a byte, otherwise a warning and the constructor value.
                    if (bLoaded == true)
                    {
                        // Check
                        if (iTmp < 0 || iTmp > 100)
                        {
                            bLoaded = false;
                            eMsgType = DebugView.MsgTypes.Warning;
                            strTmp2 = "Value mismatch (0-100) - " + iTmp.ToString();
                        }
                    }
                    else
                    {
                        eMsgType = DebugView.MsgTypes.Warning;
                        strTmp2 = "Value not loaded (0-100)...";
                    }
                    // Save values - OK
                    if (bLoaded == true)
                    {
                        // Save to struct
                        sPrinter_tmp.InkLevel_Warning_byVeryLow = (byte)iTmp;
                        // Save map
                        sPrinterMap_tmp.bLoaded_InkLevel_Warning_VeryLow = true;
                        // msg
                        eMsgType = DebugView.MsgTypes.Info;
                        strTmp2 = "OK - " + iTmp.ToString();
                    }

                    if (bLoaded == false)
                        bTmp = false;        // Msg: Some values mismatch and was not loaded... (wait  End_of_all)

                    strTmp2 = "Node [HW/Printer/InkLevel_Warning_VeryLow]: " + strTmp2;
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Printer", strTmp2);
                } // endif(bOK==true)




                // 
                // Check VeryLow <= Low
                // 
                if (bOK == true)
                {
                    bLoaded = true;
                    strTmp2 = "";
                    // This cross-check runs after both reads, on whatever values ended up in
                    // sPrinter_tmp, whether from the file or from the constructor: VeryLow must
                    // not exceed Low. For example, Low 20 and VeryLow 30 leave VeryLow at 20 with
                    // a warning, while bTmp and the map flags are not changed, so the clamped
                    // value still counts as loaded.
                    if (sPrinter_tmp.InkLevel_Warning_byVeryLow > sPrinter_tmp.InkLevel_Warning_byLow)
                    {
                        strTmp2 = "\"VeryLow\" (" + sPrinter_tmp.InkLevel_Warning_byVeryLow.ToString() +
                                ") too big, Was coverted to " + sPrinter_tmp.InkLevel_Warning_byLow.ToString();
                        strTmp2 = "Node [HW/Printer/...]: " + strTmp2;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLDOM_bLoad_Printer", strTmp2);
                        // Save to struct
                        sPrinter_tmp.InkLevel_Warning_byVeryLow = sPrinter_tmp.InkLevel_Warning_byLow;
                    }
                }


                //
                // Save values (before end)
                //
                if (bOK == true)
                {
                    // The struct, map and all-loaded flag are published together, and only when
                    // the navigator was present.
                    sPrinterVal = sPrinter_tmp;
                    sPrinterMap = sPrinterMap_tmp;
                    bLoadOK = bTmp;
                }
                strTmp = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_Printer", strTmp);
                // True means the section was processed; bLoadOK and the map flags say which values
                // came from the file.
                return bOK;



                //
                // Unpredicted events.
                //
            }
            catch (Exception e)
            {
                // Any exception ends here. sPrinterVal and sPrinterMap are left unchanged, and
                // bLoadOK is false if the exception came after its reset near the start.
                string strTmp = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bLoad_Printer", strTmp);
                return false;
            }
        } // XMLDOM_bLoad_Printer




        #endregion


        #region "Structs (MICR)"

        //
        // Micr
        //
        private static bool XMLDOM_bLoad_MICR(
            XPathNavigator navigator,
            ref Micr sMicrVal,
            ref Micr_map sMicrMap,
            ref bool bLoadOK)
        {
            // Loads the MICR section from the Font and SaveSamples nodes under /CI3GS/HW/Micr,
            // with the same build-then-publish pattern; bLoadOK ends true only if both nodes
            // loaded with valid values.
            try
            {
                // Local - Vars
                //
                bool bOK, bLoaded, bTmpVal_Val, bLoadOK_tmp;
                string strTmp;
                System.Text.StringBuilder strVals = new System.Text.StringBuilder(1024);

                strTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_MICR", strTmp);

                bOK = true;
                bLoadOK = false;
                // bLoadOK_tmp collects node failures and is published as bLoadOK only in the save
                // step.
                bLoadOK_tmp = true;
                strTmp = "";
                DebugView.MsgTypes eMsgType;
                Micr sMicr_tmp = new Micr(0);
                Micr_map sMicrMap_tmp = new Micr_map(0);

                //
                // Verify input vars
                //
                if (navigator == null)
                    bOK = false;

                if (bOK == false)
                {
                    strTmp = "Input vars mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_MICR", strTmp);
                }


                //
                //Node: HW/Micr/type (CMC7/E13B/Auto)
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    // AUTO is only the starting value of the local; eFont is written only when one
                    // of the accepted texts matches.
                    MicrFontTypes eTmpVal = MicrFontTypes.AUTO;
                    strVals.Remove(0, strVals.Length);
                    // Read node
                    bLoaded = XMLDOM_bGetVal(navigator, "/CI3GS/HW/Micr/Font", strVals);
                    if (bLoaded == true)
                    {
                        // Check Nav
                        strTmp = strVals.ToString().ToLower();
                        // The text is lower-cased but not trimmed, and names or digits 1 to 8 are
                        // accepted. Names containing spaces must match exactly, so "CMC7+OCR or
                        // OCRline" becomes "cmc7+ocr or ocrline" and selects
                        // CMC7_N_OCR_OR_OCRLINE, the same as "8".
                        if (strTmp == "cmc7" || strTmp == "1")
                            eTmpVal = MicrFontTypes.CMC7;    // CMC7
                        else if (strTmp == "e13b" || strTmp == "2")
                            eTmpVal = MicrFontTypes.E13B;    // E13B
                        else if (strTmp == "auto" || strTmp == "3")
                            eTmpVal = MicrFontTypes.AUTO;     // Auto
                        else if (strTmp == "cmc7+ocr" || strTmp == "4")
                            eTmpVal = MicrFontTypes.CMC7_N_OCR;    // CMC7 + OCR
                        else if (strTmp == "e13b+ocr" || strTmp == "5")
                            eTmpVal = MicrFontTypes.E13B_N_OCR;    // E13B + OCR
                        else if (strTmp == "auto+ocr" || strTmp == "6")
                            eTmpVal = MicrFontTypes.AUTO_N_OCR;     // Auto + OCR
                        else if (strTmp == "cmc7 or ocrline" || strTmp == "7")
                            eTmpVal = MicrFontTypes.CMC7_OR_OCRLINE;    // CMC7 or OCR line
                        else if (strTmp == "cmc7+ocr or ocrline" || strTmp == "8")
                            eTmpVal = MicrFontTypes.CMC7_N_OCR_OR_OCRLINE;
                        else
                            bLoaded = false;

                        // Save values - OK
                        if (bLoaded == true)
                        {
                            // Save to struct
                            sMicr_tmp.eFont = eTmpVal;
                            // Save map
                            sMicrMap_tmp.bLoaded_Font = true;
                            // msg
                            eMsgType = DebugView.MsgTypes.Info;
                            strTmp = "Node [HW/Micr/Font]: OK - " + eTmpVal.ToString();
                        }
                        else
                        {
                            // Msg: Some values mismatch and was not loaded... (wait  End_of_all)
                            eMsgType = DebugView.MsgTypes.Warning;
                            // strTmp still holds the lower-cased node text here, so the rejected
                            // value is quoted in the warning before the variable is reused.
                            strTmp = "Node [HW/Micr/Font]: Value mismatch - " + strTmp;
                        }
                        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLDOM_bLoad_MICR", strTmp);
                    }
                    // A missing or unknown Font clears the all-loaded flag. Unlike the printer's
                    // Enable, no fallback is forced, so eFont keeps the Micr(0) value.
                    if (bLoaded == false)
                        bLoadOK_tmp = false;           // Msg: Some values mismatch and was not loaded... (wait  End_of_all)
                } // endif(bOK==true)




                //
                //Node: HW/Micr/SaveSamples (on/off)
                //
                if (bOK == true)
                {
                    bLoaded = true;
                    bTmpVal_Val = false;
                    strTmp = "";
                    // Read node
                    bLoaded = XMLDOM_bGetVal_bool(navigator, "/CI3GS/HW/Micr/SaveSamples", ref bTmpVal_Val);

                    // SaveSamples is read through the boolean helper; on failure the field keeps
                    // its constructor value and a warning is logged.
                    if (bLoaded == true)
                    {
                        // Save to struct
                        sMicr_tmp.bSaveSamples = bTmpVal_Val;
                        // Save map
                        sMicrMap_tmp.bLoaded_SaveSamples = true;
                        // msg
                        eMsgType = DebugView.MsgTypes.Info;
                        strTmp = "OK - " + bTmpVal_Val.ToString();
                    }
                    else
                    {
                        bLoadOK_tmp = false;        // Msg: Some values mismatch and was not loaded... (wait  End_of_all)
                        eMsgType = DebugView.MsgTypes.Warning;
                        strTmp = "Value not loaded (on/off)...";
                    }
                    strTmp = "Node [HW/Micr/SaveSamples]: " + strTmp;
                    DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_MICR", strTmp);
                }




                //
                // Save values (before end)
                //
                if (bOK == true)
                {
                    // The struct, map and all-loaded flag are published together, and only when
                    // the navigator was present.
                    sMicrVal = sMicr_tmp;
                    sMicrMap = sMicrMap_tmp;
                    bLoadOK = bLoadOK_tmp;
                }
                strTmp = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bLoad_MICR", strTmp);
                // True means the section was processed; bLoadOK and the map flags say whether Font
                // and SaveSamples came from the file.
                return bOK;



                //
                // Unpredicted events.
                //
            }
            catch (Exception e)
            {
                // Any exception ends here. sMicrVal and sMicrMap are left unchanged, and bLoadOK
                // is false if the exception came after its reset near the start.
                string strTmp = "Fatal Error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bLoad_MICR", strTmp);
                return false;
            }
        } // XMLDOM_bLoad_MICR        


        #endregion

    }
}
