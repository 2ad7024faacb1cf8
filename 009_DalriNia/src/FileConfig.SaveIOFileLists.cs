/*
 * Writes the program's input-file and output-file settings into an XML configuration tree, and
 * loads, checks and saves that configuration file on disk. The two save helpers make sure a
 * wrapper node exists under /CI3GS/SW/IO_Files, then get or create one named child per settings
 * object and write its tags through a navigator returned by reference. The three file helpers
 * share the configured file name, which every one of them reads under lockGenAccess; load and save
 * both run the check first. Every method logs its start and end through DebugView and reports
 * failure as a false result or an XMLFileStatus code rather than throwing.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Windows.Forms;
using DalriNia;
using DalriNia.Utils.DebugViewer;

namespace DalriNia
{
    public partial class FileConfig
    {
        /// <summary>
        /// Writes every IOFiles_INFile in the list as an IN_File element under
        /// /CI3GS/SW/IO_Files/IN_Files, keyed by its Name. It returns true only if the inputs are
        /// non-null, the wrapper is set, and every tag of every entry is written. A failed entry
        /// does not stop the loop, so later entries are still written even after the result has
        /// turned false.
        /// </summary>
        private static bool XMLDOM_bSave_IOFiles_INFiles(XPathNavigator navigator, System.Collections.ArrayList arlINFilesVal)
        {
            // Any exception thrown inside the body, for example from the per-item cast in the
            // foreach, is logged as an Error and turned into false.
            try
            {
                bool bRes = true;
                bool bCond = true;
                string strTmpVal = "";
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bSave_IOFiles_INFiles", strDbgMsg);

                // These re-assign the same values given at declaration, so each starts at its
                // neutral state here.
                bRes = true;
                bCond = true;
                strTmpVal = "";

                // This is filled by XMLDOM_ClusterItem_eSet through its ref argument. It then
                // points at the current item's element, and all later tag writes for that item are
                // relative to it.
                XPathNavigator navigatorEntity;
                DebugView.MsgTypes iDbgMsgLvl = DebugView.MsgTypes.InfoEx;
                navigatorEntity = null;
                // Both inputs are checked before any return, so a single warning covers either one
                // being null or both.
                if (navigator == null)
                {
                    bRes = false;
                }
                if (arlINFilesVal == null)
                {
                    bRes = false;
                }
                if (!bRes)
                {
                    strDbgMsg = "Input vars mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bSave_IOFiles_INFiles", strDbgMsg);
                }
                if (bRes)
                {
                    // The IN_Files wrapper is set once before the loop, so each item's cluster
                    // call has a parent path to target.
                    bCond = XMLDOM_bSetWrapper(navigator, "/CI3GS/SW/IO_Files", "IN_Files", true);
                    if (!bCond)
                    {
                        bRes = false;
                        strDbgMsg = "Failled Creating \"IN_Files\" Wrapper...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLDOM_bSave_IOFiles_INFiles", strDbgMsg);
                    }
                }
                if (bRes)
                {
                    // The foreach casts each ArrayList element to IOFiles_INFile. A null or
                    // mistyped element throws, which ends the whole save through the outer catch
                    // with false, and later items are not written.
                    foreach (IOFiles_INFile mIOFileSettings in arlINFilesVal)
                    {
                        // bCond is reset for each item, so it records only this entry's tag
                        // writes. bRes collects the failures across entries.
                        bCond = true;
                        // Finds or creates the IN_File child whose Name matches strName, and hands
                        // back its navigator through navigatorEntity.
                        XMLFileStatus eResTmp = XMLDOM_ClusterItem_eSet(
                               navigator, "/CI3GS/SW/IO_Files/IN_Files",
                               "IN_File", "Name", mIOFileSettings.strName, ref navigatorEntity, true);
                        
                        // Status values below 200 are treated as success. From 200 upward, no tags
                        // are written for this item and the check below marks the save as failed.
                        if ((int)eResTmp < 200)
                        {
                            strTmpVal = (mIOFileSettings.bEnable) ? "ON" : "OFF";
                            // The first write uses plain assignment to start this item's chain.
                            // Every later write is combined with &=, so one false makes the item
                            // fail while the remaining tags are still attempted.
                            bCond = XMLDOM_bSetTagByNav(navigatorEntity, "Enable", strTmpVal, true);

                            strTmpVal = mIOFileSettings.strPath;
                            bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "Path", strTmpVal, true);

                            // AutoRunEnable comes from eOprMode. Any non-zero mode writes ON, and
                            // zero writes OFF.
                            strTmpVal = (mIOFileSettings.eOprMode != 0) ? "ON" : "OFF";
                            bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "AutoRunEnable", strTmpVal, true);

                            // Enum values are written by ToString(), which gives the member name.
                            // A numeric value that matches no named member comes out as its
                            // number.
                            strTmpVal = mIOFileSettings.eFileType.ToString();
                            bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "FileType", strTmpVal, true);

                            strTmpVal = (mIOFileSettings.bFileDeleteAtEnd) ? "ON" : "OFF";
                            bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "DeleteAtEnd", strTmpVal, true);

                            strTmpVal = mIOFileSettings.eParsingMode.ToString();
                            bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "Parsing", strTmpVal, true);

                            // The header line count is written as a plain integer string, for
                            // example 3 becomes "3".
                            int iTmpVal = mIOFileSettings.iHeaderNofLines;
                            strTmpVal = iTmpVal.ToString();
                            bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "Header", strTmpVal, true);

                            strTmpVal = (mIOFileSettings.eParsingDir).ToString();
                            bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "Direction", strTmpVal, true);

                            strTmpVal = mIOFileSettings.strDateFormat;
                            bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "DateFormat", strTmpVal, true);

                            strTmpVal = (mIOFileSettings.bSumDotEn) ? "ON" : "OFF";
                            bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "SumDotEnable", strTmpVal, true);

                            // Both child wrappers are set relative to the item's element (".").
                            // Their results are folded into bCond together with the other tag
                            // writes.
                            bCond &= XMLDOM_bSetWrapper(navigatorEntity, ".", "ChequeFields", true);
                            bCond &= XMLDOM_bSetWrapper(navigatorEntity, ".", "AccountFields", true);
                            // The ChequeFields wrapper call is made again here, and its result
                            // decides whether the cheque field values are written. If it returns
                            // false, the item fails without writing any of them.
                            if (XMLDOM_bSetWrapper(navigatorEntity, ".", "ChequeFields", true))
                            {
                                strTmpVal = mIOFileSettings.ChequeFields.strChequeNo;
                                // Whitespace-only or null values are stored as an empty string.
                                // Anything else is upper-cased but not trimmed, for example "
                                // 12ab" becomes " 12AB".
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                // Unlike the item tags above, these values are written through
                                // XMLDOM_bSetVal with the relative path "./ChequeFields" as the
                                // parent.
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./ChequeFields", "ChequeNo", strTmpVal, true);

                                strTmpVal = mIOFileSettings.ChequeFields.strBankNo;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./ChequeFields", "BankNo", strTmpVal, true);

                                strTmpVal = mIOFileSettings.ChequeFields.strBranchNo;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./ChequeFields", "BranchNo", strTmpVal, true);

                                strTmpVal = mIOFileSettings.ChequeFields.strOpcode;
                                // OpCode is the one cheque field whose blank value becomes "NA"
                                // instead of an empty string.
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "NA" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./ChequeFields", "OpCode", strTmpVal, true);

                                strTmpVal = mIOFileSettings.ChequeFields.strAccount;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./ChequeFields", "Account", strTmpVal, true);

                                strTmpVal = mIOFileSettings.ChequeFields.strSum;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./ChequeFields", "Sum", strTmpVal, true);

                                strTmpVal = mIOFileSettings.ChequeFields.strDate;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./ChequeFields", "Date", strTmpVal, true);


                            }
                            else
                            {
                                // This overrides any earlier true in bCond, so the item is counted
                                // as failed.
                                bCond = false;
                            }
                            // The AccountFields block follows the same pattern: its wrapper result
                            // gates the writes, and a false result fails the item.
                            if (XMLDOM_bSetWrapper(navigatorEntity, ".", "AccountFields", true))
                            {
                                strTmpVal = mIOFileSettings.AccountFields.bEnable ? "ON" : "OFF";
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "Enable", strTmpVal, true);

                                strTmpVal = mIOFileSettings.AccountFields.strName;
                                // Name is written as given, with no blank handling and no
                                // upper-casing, unlike the number fields around it.
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "Name", strTmpVal, true);

                                strTmpVal = mIOFileSettings.AccountFields.strBankNo;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "BankNo", strTmpVal, true);

                                strTmpVal = mIOFileSettings.AccountFields.strBranchNo;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "BranchNo", strTmpVal, true);

                                strTmpVal = mIOFileSettings.AccountFields.strAccountType;
                                // As with OpCode, a blank AccountType is stored as "NA".
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "NA" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "AccountType", strTmpVal, true);

                                strTmpVal = mIOFileSettings.AccountFields.strAccountNo;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "AccountNo", strTmpVal, true);

                                strTmpVal = mIOFileSettings.AccountFields.strPath;
                                // Paths keep their original letter case. Only null or
                                // whitespace-only values are replaced by an empty string.
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal;
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "Path", strTmpVal, true);

                                strTmpVal = mIOFileSettings.AccountFields.strPathSafe;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal;
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "PathSafe", strTmpVal, true);

                                strTmpVal = (mIOFileSettings.AccountFields.bImagesEn) ? "ON" : "OFF";
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "ImagesEnable", strTmpVal, true);

                                // iSumLimit is widened to long before formatting. "N0" uses the
                                // current culture's group separators and no decimals, for example
                                // 1234567 becomes "1,234,567" under an en-US culture.
                                long lTmpVal = mIOFileSettings.AccountFields.iSumLimit;
                                strTmpVal = lTmpVal.ToString("N0");
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "SumLimit", strTmpVal, true);

                                // In this input-file block the restricted bank numbers keep their
                                // case. The output-file writer upper-cases them.
                                strTmpVal = mIOFileSettings.AccountFields.strRestrictedBankNums;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal;
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields", "RestrictedBankNums", strTmpVal, true);

                                // deposit2Chex chooses between the two literal target names. True
                                // writes "Chex" and false writes "CI3GS".
                                bCond &= XMLDOM_bSetVal(navigatorEntity, "./AccountFields",
                                     "DepositTo", (mIOFileSettings.AccountFields.deposit2Chex) ? "Chex" : "CI3GS", true);
                            }
                            else
                            {
                                bCond = false;
                            }
                        }

                        // One entry fails the whole save, either through a cluster status of 200
                        // or more or through any failed tag. bRes is never set back to true.
                        if (((int)eResTmp >= 200) || (!bCond))
                        {
                            bRes = false;
                        }
                    }
                }
                // The closing log level depends on the result: Info on success and Warning on
                // failure.
                if (bRes)
                {
                    strDbgMsg = "End(OK).";
                    iDbgMsgLvl = DebugView.MsgTypes.Info;
                }
                else
                {
                    strDbgMsg = "End(Error)...";
                    iDbgMsgLvl = DebugView.MsgTypes.Warning;
                }
                DebugView.Write(iDbgMsgLvl, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bSave_IOFiles_INFiles", strDbgMsg);

                return bRes;
            }
            catch (Exception ewx)
            {
                string sErr = "Fatal Error..." + ewx.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bSave_IOFiles_INFiles", sErr);
                return false;
            }
        }

        /// <summary>
        /// Writes each enabled IOFiles_OUTFile in the list as an OUT_File element under
        /// /CI3GS/SW/IO_Files/OUT_Files, keyed by Name. The validation, wrapper, per-item and
        /// logging flow is the same as in the input-file writer. Disabled entries are logged and
        /// skipped without failing the result.
        /// </summary>
        private static bool XMLDOM_bSave_IOFiles_OUTFiles(XPathNavigator navigator, System.Collections.ArrayList arlOUTFilesVal)
        {
            try
            {
                bool bRes = true;
                bool bCond = true;
                string strTmpVal = "";
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bSave_IOFiles_OUTFiles", strDbgMsg);

                bRes = true;
                bCond = true;
                strTmpVal = "";

                XPathNavigator navigatorEntity;
                DebugView.MsgTypes iDbgMsgLvl = DebugView.MsgTypes.InfoEx;
                navigatorEntity = null;
                if (navigator == null)
                {
                    bRes = false;
                }
                if (arlOUTFilesVal == null)
                {
                    bRes = false;
                }
                if (!bRes)
                {
                    strDbgMsg = "Input vars mismatch...";
                    // Here a null input is logged at Error level, where the input-file writer logs
                    // it as a Warning.
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLDOM_bSave_IOFiles_OUTFiles", strDbgMsg);
                }
                if (bRes)
                {
                    // The OUT_Files wrapper must be set before any item is written. If it fails,
                    // no items are processed.
                    bCond = XMLDOM_bSetWrapper(navigator, "/CI3GS/SW/IO_Files", "OUT_Files", true);
                    if (!bCond)
                    {
                        bRes = false;
                        strDbgMsg = "Failled Creating \"OUT_Files\" Wrapper...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLDOM_bSave_IOFiles_OUTFiles", strDbgMsg);
                    }
                }
                if (bRes)
                {
                    // As in the input-file loop, a null or mistyped element throws and the outer
                    // catch returns false.
                    foreach (IOFiles_OUTFile mIOFileSettings in arlOUTFilesVal)
                    {
                        // Only enabled entries reach the XML. No Enable tag is written for output
                        // files, so the enable flag decides only whether the entry is written at
                        // all.
                        if (mIOFileSettings.bEnable)
                        {
                            bCond = true;
                            XMLFileStatus eResTmp = XMLDOM_ClusterItem_eSet(
                                navigator, "/CI3GS/SW/IO_Files/OUT_Files",
                                "OUT_File", "Name", mIOFileSettings.strName, ref navigatorEntity, true);

                            // Below 200 counts as success, as in the input-file writer. Tags are
                            // written straight under the item's element through
                            // XMLDOM_bSetTagByNav, with no sub-wrappers.
                            if ((int)eResTmp < 200)
                            {
                                strTmpVal = mIOFileSettings.strBankNo;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                // Plain assignment starts this item's chain. The writes that
                                // follow use &= so that all of them are attempted.
                                bCond = XMLDOM_bSetTagByNav(navigatorEntity, "BankNo", strTmpVal, true);

                                strTmpVal = mIOFileSettings.strBranchNo;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "BranchNo", strTmpVal, true);

                                strTmpVal = mIOFileSettings.strAccountType;
                                // A blank AccountType becomes "NA". Blank numeric identifiers
                                // become an empty string, and other values are upper-cased.
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "NA" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "AccountType", strTmpVal, true);

                                strTmpVal = mIOFileSettings.strAccountNo;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "AccountNo", strTmpVal, true);

                                strTmpVal = mIOFileSettings.strPath;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal;
                                bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "Path", strTmpVal, true);

                                strTmpVal = mIOFileSettings.strPathSafe;
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal;
                                bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "PathSafe", strTmpVal, true);

                                strTmpVal = (mIOFileSettings.bImagesEn) ? "ON" : "OFF";
                                bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "ImagesEnable", strTmpVal, true);

                                // The limit is formatted with "N0" in the current culture, giving
                                // grouped digits and no decimals.
                                long iTmpVal = mIOFileSettings.iSumLimit;
                                strTmpVal = iTmpVal.ToString("N0");
                                bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "SumLimit", strTmpVal, true);

                                strTmpVal = mIOFileSettings.strRestrictedBankNums;
                                // Restricted bank numbers are upper-cased here, unlike in the
                                // input-file writer.
                                strTmpVal = (string.IsNullOrWhiteSpace(strTmpVal)) ? "" : strTmpVal.ToUpper();
                                bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "RestrictedBankNums", strTmpVal, true);

                                bCond &= XMLDOM_bSetTagByNav(navigatorEntity, "DepositTo",
                                     (mIOFileSettings.depositToChex) ? "Chex" : "CI3GS", true);
                            }

                            // This check sits inside the enabled branch, so skipped entries can
                            // never set bRes to false.
                            if (((int)eResTmp >= 200) || (!bCond))
                            {
                                bRes = false;
                            }
                        }
                        else
                        {
                            // A disabled entry is reported at Warning level by its name, and the
                            // loop moves on to the next entry.
                            strDbgMsg = "OUT-File \"" + mIOFileSettings.strName + "\" is Disabled - skipping...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "FileCfg", "XMLDOM_bSave_IOFiles_OUTFiles", strDbgMsg);
                        }
                    }
                }
                if (bRes)
                {
                    strDbgMsg = "End(OK).";
                    iDbgMsgLvl = DebugView.MsgTypes.Info;
                }
                else
                {
                    strDbgMsg = "End(Error)...";
                    iDbgMsgLvl = DebugView.MsgTypes.Warning;
                }
                DebugView.Write(iDbgMsgLvl, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bSave_IOFiles_OUTFiles", strDbgMsg);

                return bRes;
            }
            catch (Exception ewx)
            {
                string sErr = "Fatal Error..." + ewx.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLDOM_bSave_IOFiles_OUTFiles", sErr);
                return false;
            }
        }

        /* XML-File functions */
        private static XMLFileStatus XMLFILE_eCheck()
        {
            // Checks the configured file name and whether the file exists, and returns OK,
            // Err_File_NameMismatch, Err_File_NotExist, or Err_General if an unexpected exception
            // occurs. The name is copied under lockGenAccess, so all checks run on a local
            // snapshot.
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLFILE_eCheck", strDbgMsg);
                string strFileName = "";
                XMLFileStatus eRes = XMLFileStatus.OK;
                lock (FileConfig.lockGenAccess)
                {
                    strFileName = FileConfig.m_Gen_strFileName;
                }
                // Names that are null or four characters or shorter are rejected. For example
                // "a.x" (length 3) fails, while "c.xml" (length 5) passes the length test.
                if ((strFileName == null) || (strFileName.Length <= 4))
                {
                    eRes = XMLFileStatus.Err_File_NameMismatch;
                }
                if (eRes != XMLFileStatus.OK)
                {
                    strDbgMsg = "Custom config filename mismatch (null or too small)...";
                    // The rejected value is appended to the message, with "null" shown when there
                    // is no name.
                    strDbgMsg += (strFileName == null) ? "null" : strFileName;
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLFILE_eCheck", strDbgMsg);
                }
                /* XML-File exist checking */
                if (eRes == XMLFileStatus.OK)
                {
                    try
                    {
                        // File.Exists returns false rather than throwing for bad or inaccessible
                        // paths. The surrounding catch maps any exception that does occur to
                        // Err_File_NotExist as well.
                        if (!System.IO.File.Exists(strFileName))
                        {
                            eRes = XMLFileStatus.Err_File_NotExist;
                        }
                        if (eRes != XMLFileStatus.OK)
                        {
                            strDbgMsg = "Custom config file \"" + strFileName + "\" not exist...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "FileCfg", "XMLFILE_eCheck", strDbgMsg);
                        }
                    }
                    catch (Exception ewy)
                    {
                        eRes = XMLFileStatus.Err_File_NotExist;
                        strDbgMsg = "Custom config file \"Exist\" Failure..." + ewy.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLFILE_eCheck", strDbgMsg);
                    }
                }

                // The end log uses Info when the result is OK and Warning otherwise, with the
                // status name included.
                strDbgMsg = "End (eRes=" + eRes.ToString() + ").";
                DebugView.Write((eRes == XMLFileStatus.OK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning,
                    DebugView.MsgSubTypes.None, "FileCfg", "XMLFILE_eCheck", strDbgMsg);

                return eRes;
            }
            catch (Exception ewx)
            {
                string sErr = "Fatal Error..." + ewx.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLFILE_eCheck", sErr);
                return XMLFileStatus.Err_General;
            }
        }
        /// <summary>
        /// Loads the configuration file into a read-only XPathDocument, handed back through the ref
        /// parameter. doc is assigned only when parsing succeeds. On any failure it keeps the value
        /// the caller passed in, and the returned status explains why.
        /// </summary>
        private static XMLFileStatus XMLFILE_eLoad(ref XPathDocument doc)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLFILE_eLoad", strDbgMsg);
                string strFileName;
                XMLFileStatus eRes = XMLFileStatus.OK;
                // The existence and name check runs first. Any status other than OK, including a
                // missing file, skips the load and is returned unchanged.
                eRes = XMLFILE_eCheck();
                if(eRes != XMLFileStatus.OK)
                {
                    strDbgMsg = "XML-File Check failed..." + eRes.ToString();
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLFILE_eLoad", strDbgMsg);
                }
                /* Loading XML-File to XMLDOM */
                if (eRes == XMLFileStatus.OK)
                {
                    try
                    {
                        // The file name is read again under the lock instead of being taken from
                        // the check, so the load uses whatever name is set at this moment.
                        lock (FileConfig.lockGenAccess)
                        {
                            strFileName = FileConfig.m_Gen_strFileName;
                        }
                        XmlReaderSettings readerSettings = new XmlReaderSettings();
                        // DtdProcessing.Ignore makes the reader skip a DOCTYPE instead of throwing
                        // on it. With a null XmlResolver, no external resources are fetched while
                        // reading.
                        readerSettings.DtdProcessing = DtdProcessing.Ignore;
                        readerSettings.XmlResolver = null;
                        // The using block disposes the reader and so releases the file once the
                        // XPathDocument has read it completely.
                        using (XmlReader reader = XmlReader.Create(strFileName, readerSettings))
                        {
                            doc = new XPathDocument(reader);
                        }
                    }
                    catch (Exception ewy)
                    {
                        // Parse or I/O errors while reading are reported as Err_File_LoadError,
                        // and the exception message is logged.
                        eRes = XMLFileStatus.Err_File_LoadError;
                        strDbgMsg = "XML-File load mismatch (XMLFILE->XMLDOM)..." + ewy.Message;
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLFILE_eLoad", strDbgMsg);
                    }
                }

                strDbgMsg = "End(" + eRes.ToString() + ").";
                DebugView.Write((eRes == XMLFileStatus.OK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning,
                    DebugView.MsgSubTypes.None, "FileCfg", "XMLFILE_eLoad", strDbgMsg);

                return eRes;
            }
            catch (Exception ewx)
            {
                string sErr = "Fatal Error..." + ewx.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLFILE_eLoad", sErr);
                return XMLFileStatus.Err_General;
            }
        }
        /// <summary>
        /// Writes an XmlDocument to the configured file name. A missing file is accepted so that it
        /// can be created. A null document returns Err_XPath_Failure, a bad name keeps the check's
        /// status, and a failed write returns Err_File_LoadError.
        /// </summary>
        private static XMLFileStatus XMLFILE_eSave(XmlDocument doc)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLFILE_eSave", strDbgMsg);
                string strFileName;
                XMLFileStatus eRes = XMLFileStatus.OK;
                // A null document is reported at InfoEx level only, and the result skips both the
                // check and the write.
                if (doc == null)
                {
                    eRes = XMLFileStatus.Err_XPath_Failure;
                }
                if (eRes != XMLFileStatus.OK)
                {
                    strDbgMsg = "XML-DOM failure(null)..." + eRes.ToString();
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                        "FileCfg", "XMLFILE_eSave", strDbgMsg);
                }
                if (eRes == XMLFileStatus.OK)
                {
                    eRes = XMLFILE_eCheck();
                    // For saving, a file that does not exist yet is not an error, so only name
                    // problems or an unexpected check failure stop the write.
                    if (eRes == XMLFileStatus.Err_File_NotExist)
                    {
                        eRes = XMLFileStatus.OK;
                    }
                    if (eRes != XMLFileStatus.OK)
                    {
                        strDbgMsg = "XML-File Check failed..." + eRes.ToString();
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLFILE_eSave", strDbgMsg);
                    }
                }
                /* Saving XMLDOM to XML-File */
                if (eRes == XMLFileStatus.OK)
                {
                    try
                    {
                        // The name is re-read under the lock just before writing, in the same way
                        // as in the load helper.
                        lock (FileConfig.lockGenAccess)
                        {
                            strFileName = FileConfig.m_Gen_strFileName;
                        }
                        // XmlDocument.Save creates or overwrites the file at that path.
                        doc.Save(strFileName);
                    }
                    catch (Exception ewy)
                    {
                        // Any exception from the write is reported with the Err_File_LoadError
                        // status and the load-style message written here.
                        eRes = XMLFileStatus.Err_File_LoadError;
                        strDbgMsg = "XML-File load mismatch (XMLFILE->XMLDOM)..." + ewy.Message;
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                            "FileCfg", "XMLFILE_eSave", strDbgMsg);
                    }
                }

                strDbgMsg = "End(" + eRes.ToString() + ").";
                DebugView.Write((eRes == XMLFileStatus.OK) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning,
                    DebugView.MsgSubTypes.None, "FileCfg", "XMLFILE_eSave", strDbgMsg);

                // The returned status matches what the end log reports: OK only if the document
                // was written.
                return eRes;
            }
            catch (Exception ewx)
            {
                string sErr = "Fatal Error..." + ewx.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                    "FileCfg", "XMLFILE_eSave", sErr);
                return XMLFileStatus.Err_General;
            }
        }
    }
}
