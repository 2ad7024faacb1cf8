/*
 * Turns the input-file and output-file template editors on the main form into stored configuration
 * records, and describes an output template as Hebrew text. Each add method checks that the name
 * box is not blank, searches the matching list in cfg.val.IOFiles for a name that is equal after
 * lowercasing and trimming, and then either stops there (check-only or a duplicate without
 * overwrite) or builds a fresh record from the screen controls and the pending edit context. The
 * result replaces the found entry or is appended, and the edit context is then reset. Results are
 * integer codes: 0 success, 2 blank name, 3 existing name, -1 exception.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Windows;

using WellaRia;
using WellaRia.Properties;
using WellaRia.Utils.DebugViewer;
using static DalriNia.FileConfig;

namespace WellaRia
{
    public partial class frmMain :Form
    {
        //----------------------------------------------------------------
        int INFile_iAddFromScreen(bool bCheckOnly, bool bOvrEn)
        {
            // With bCheckOnly set, nothing is built or stored and the code only reports 0, 2 or 3.
            // So a caller can check first and then call again with bCheckOnly false to commit.
            try
            {
                string strTmp = "Start (";
                strTmp += bCheckOnly ? "CheckOnly, " : "CheckAndAdd, ";
                strTmp += bOvrEn ? "OverWrite ON)." : "OverWrite OFF).";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);

                int iRet = 0;
                int iFindIndex = 0;
                bool bExist = false;
                string strINFileName = "";

                IOFiles_INFile eINFile = new IOFiles_INFile(0);
                IOFiles_INFile sINFileVal = new IOFiles_INFile(0);
                IOFiles_INFile_ChequeFields sChqFldsData = new IOFiles_INFile_ChequeFields(0);

                //--------
                if (iRet == 0)
                {
                    // The raw box text is kept here. It is normalised only after the blank check,
                    // and the stored record later takes the unnormalised text again.
                    strINFileName = tbxINFiles_FileName.Text;
                    if (string.IsNullOrWhiteSpace(strINFileName))
                    {
                        iRet = 2;
                        strTmp = "INFile-ID name mismatch...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);
                    }
                }

                //--------
                if (iRet == 0)
                {
                    // Both sides are lowercased and trimmed, so a typed " Bank1 " matches a stored
                    // "bank1". A stored entry whose strName is null would throw in the loop below
                    // and end in the -1 path.
                    strINFileName = strINFileName.ToLower().Trim();
                    // iFindIndex counts the entries passed before the match. With stored names
                    // "a", "b", "c" and typed "b", the loop stops with iFindIndex 1. When nothing
                    // matches it ends at the list count, but it is then not used.
                    foreach (IOFiles_INFile sINFile in cfg.val.IOFiles.Files_IN)
                    {
                        if ((sINFile.strName.ToLower().Trim() == strINFileName))
                        {
                            bExist = true;
                            break;
                        }
                        else
                        {
                            iFindIndex++;
                        }
                    }

                    if (bExist)
                    {
                        // Overwrite is allowed only when committing with bOvrEn set. A check-only
                        // call on an existing name therefore gives 3 even when bOvrEn is true.
                        if (!bCheckOnly & bOvrEn)
                        {
                            iRet = 0;
                            strTmp = "INFile already exist, Overwriting...";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);
                        }
                        else
                        {
                            iRet = 3;
                            strTmp = "INFile already exist...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);
                        }
                    }
                }

                //--------
                if (!bCheckOnly && (iRet == 0))
                {
                    // When an edit is pending, the record being edited supplies the values the
                    // screen does not show, currently only AccountFields. Otherwise a default
                    // record is used.
                    sINFileVal = m_sINFileToEdit.bEnable ? m_sINFileToEdit.sINFile : new IOFiles_INFile(0);
                    // A new record is created so that no field of the edited record survives
                    // unless it is set explicitly below.
                    m_sINFileToEdit.sINFile = new IOFiles_INFile(0);

                    m_sINFileToEdit.sINFile.strName = tbxINFiles_FileName.Text;
                    m_sINFileToEdit.sINFile.bEnable = cbxINFiles_Enable.Checked;
                    // The auto-run checkbox chooses the operation mode: checked means Listen and
                    // unchecked means ByCmd.
                    m_sINFileToEdit.sINFile.eOprMode = cbxINFiles_AutoRunEn.Checked ? IOFiles_INFile_OprMode.Listen : IOFiles_INFile_OprMode.ByCmd;
                    m_sINFileToEdit.sINFile.bFileDeleteAtEnd = cbxINFiles_DelAtEnd.Checked;

                    m_sINFileToEdit.sINFile.strPath = tbxINFiles_FilePath.Text;
                    m_sINFileToEdit.sINFile.bSumDotEn = cbxINFiles_DecimalPoint.Checked;

                    object objTmp = new object();
                    // Cmb_bGetVal reports through its return value whether the combo gave a value,
                    // and passes that value back in objTmp. The casts below assume the boxed type
                    // matches the enum or primitive expected for each combo.
                    bool bCbxVal = Cmb_bGetVal(FormComboboxTypes.INFile_FileType, ref objTmp);
                    // When a combo box gives no value, each field falls back to a fixed default:
                    // TXT, by positions, left to right, zero header lines, "dd.MM.yyyy".
                    m_sINFileToEdit.sINFile.eFileType = bCbxVal ? ((IOFiles_FileType)objTmp) : IOFiles_FileType.TXT;

                    objTmp = new object();
                    bCbxVal = Cmb_bGetVal(FormComboboxTypes.INFile_ParsingMode, ref objTmp);
                    m_sINFileToEdit.sINFile.eParsingMode = bCbxVal ? ((IOFiles_ParsingMode)objTmp) : IOFiles_ParsingMode.ByPos;

                    objTmp = new object();
                    bCbxVal = Cmb_bGetVal(FormComboboxTypes.INFile_ParsingDir, ref objTmp);
                    m_sINFileToEdit.sINFile.eParsingDir = bCbxVal ? ((IOFiles_ParsingDir)objTmp) : IOFiles_ParsingDir.L2R;

                    objTmp = new object();
                    bCbxVal = Cmb_bGetVal(FormComboboxTypes.INFile_HeaderSize, ref objTmp);
                    // Unboxing with (int) succeeds only if the combo value is a boxed int. Any
                    // other boxed type throws InvalidCastException, which ends in the -1 path.
                    m_sINFileToEdit.sINFile.iHeaderNofLines = bCbxVal ? ((int)objTmp) : 0;

                    objTmp = new object();
                    bCbxVal = Cmb_bGetVal(FormComboboxTypes.INFile_DateFormat, ref objTmp);
                    m_sINFileToEdit.sINFile.strDateFormat = bCbxVal ? ((string)objTmp) : "dd.MM.yyyy";

                    // The cheque field layout is read from the grid. If that read reports failure,
                    // an empty default layout is stored instead of partial grid data.
                    bCbxVal = DgvChqFlds_Data_bGetFromView(ref sChqFldsData);
                    m_sINFileToEdit.sINFile.ChequeFields = bCbxVal ? sChqFldsData : new IOFiles_INFile_ChequeFields(0);

                    // The account-field settings come from the edit context, or from the default
                    // record when no edit is pending. Only their two paths are then overwritten
                    // from the screen.
                    m_sINFileToEdit.sINFile.AccountFields = sINFileVal.AccountFields;
                    m_sINFileToEdit.sINFile.AccountFields.strPath = tbxINFiles_AccFields_Path.Text;
                    m_sINFileToEdit.sINFile.AccountFields.strPathSafe = tbxINFiles_AccFields_PathSafe.Text;
                }

                //--------
                if (!bCheckOnly && (iRet == 0))
                {
                    //file
                    if (bExist)
                    {
                        // The found entry is replaced in place, so its position in Files_IN is
                        // kept.
                        cfg.val.IOFiles.Files_IN[iFindIndex] = m_sINFileToEdit.sINFile;
                    }
                    else
                    {
                        cfg.val.IOFiles.Files_IN.Add(m_sINFileToEdit.sINFile);
                    }


                    // The log shows the lowercased, trimmed name, although the stored strName
                    // keeps the text exactly as typed.
                    strTmp = "INFile \"" + strINFileName + "\" Added - [" + m_sINFileToEdit.sINFile.ToString() + "].";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);

                    // The edit context is cleared after a commit, so the next add starts with no
                    // pending edit unless one is set up again.
                    m_sINFileToEdit = new INFileToEdit(0);

                    // The tab page is redrawn so the change can show on screen.
                    tabpageINFiles.Refresh();
                }

                //--------
                strTmp = "End(Res=" + iRet.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);

                //--------
                return iRet;
            }
            catch (Exception exc)
            {
                // Any exception in any step is logged with its message and mapped to -1. If it is
                // thrown after the list was changed, the change stays.
                string strError = "Fatal error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
                return -1;
            }
        }

        //----------------------------------------------------------------
        string OUTFile_strGetDescriptionHeb(IOFiles_OUTFile sOUTFile)
        {
            // Builds a read-only summary of one output template for display. It has no effect on
            // configuration.
            try
            {
                string strTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);

                // The text lists the template name, enabled state, bank, branch, account type and
                // number, file and safe paths, and the images flag. It also lists the sum limit
                // formatted with "N0" (for example 25000 becomes "25,000" under a culture that
                // groups with commas), the restricted bank list, and the deposit target, which is
                // shown as Chex or CI3GS.
                string strDescription = ""
    + "\nמידע על תבנית קובץ פלט \"" + sOUTFile.strName + "\""
    + "\n------------------------------------"
    + "\n"
    + (sOUTFile.bEnable ? "  - תבנית פעילה." : "  - תבנית כבויה.")
    + "\n"
    + "  - מס. בנק \"" + (sOUTFile.strBankNo) + "\"." + "\n"
    + "  - מס. סניף \"" + (sOUTFile.strBranchNo) + "\"." + "\n"
    + "  - סוג חשבון \"" + (sOUTFile.strAccountType) + "\"." + "\n"
    + "  - מס. חשבון \"" + (sOUTFile.strAccountNo) + "\"." + "\n"
    + "  - מיקום קובץ " + "\n    " + "\"" + (sOUTFile.strPath) + "\"." + "\n"
    + "  - מיקום כספת " + "\n    " + "\"" + (sOUTFile.strPathSafe) + "\"." + "\n"
    + (sOUTFile.bImagesEn ? "  - שידור תסריקים." : "  - שידור ללא תסריקים.") + "\n"
    + "  - סכום מירבי ללא הצגת צ'ק:  " + (sOUTFile.iSumLimit).ToString("N0") + " ש\"ח." + "\n"
    + "  - רשימת בנקים אסורים: \"" + (sOUTFile.strRestrictedBankNums) + "\"." + "\n"
    + "  - יעד שידור: \"" + (sOUTFile.depositToChex ? "Chex" : "CI3GS") + "\"." + "\n"
;



                strTmp = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);


                return strDescription;
            }
            catch (Exception exc)
            {
                string strError = "Fatal error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
                // On an exception the caller gets a fixed error text in place of a description, so
                // the return is never null.
                return "Fatal Error...";
            }
        }

        //----------------------------------------------------------------
        int OUTFile_iAddFromScreen(bool bCheckOnly, bool bOvrEn)
        {
            // Follows the same check and commit flow and return codes as the input-file add. The
            // difference is which fields are taken from the screen and which are carried over.
            try
            {
                string strTmp = "Start (";
                strTmp += bCheckOnly ? "CheckOnly, " : "CheckAndAdd, ";
                strTmp += bOvrEn ? "OverWrite ON)." : "OverWrite OFF).";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);

                int iRet = 0;
                int iFindIndex = 0;
                bool bExist = false;
                string strInFileName = "";
                IOFiles_OUTFile sOUTFileVal = new IOFiles_OUTFile(0);
                IOFiles_OUTFile eOUTFile = new IOFiles_OUTFile(0);

                //--------
                if (iRet == 0)
                {

                    // Only a blank or whitespace name is rejected here. Any other text is accepted
                    // as the template name.
                    strInFileName = tbxOUTFiles_FileName.Text;
                    if (string.IsNullOrWhiteSpace(strInFileName))
                    {
                        iRet = 2;
                        strTmp = "OUTFile-ID name mismatch...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);
                    }
                }


                //--------
                if (iRet == 0)
                {
                    strInFileName = strInFileName.ToLower().Trim();
                    foreach (IOFiles_OUTFile sOUTFile in cfg.val.IOFiles.Files_OUT)
                    {
                        if ((sOUTFile.strName.ToLower().Trim() == strInFileName))
                        {
                            bExist = true;
                            // The matching stored template is kept so that its restricted bank
                            // list can be carried into the replacement record.
                            sOUTFileVal = sOUTFile;
                            break;
                        }
                        else
                        {
                            iFindIndex++;
                        }
                    }

                    if (bExist)
                    {
                        // As with input files, a check-only call on an existing name always
                        // returns 3.
                        if (!bCheckOnly & bOvrEn)
                        {
                            iRet = 0;
                            strTmp = "OUTFile already exist, Overwriting...";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);
                        }
                        else
                        {
                            iRet = 3;
                            strTmp = "OUTFile already exist...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);
                        }
                    }
                }


                //--------
                if (!bCheckOnly && (iRet == 0))
                {
                    // The pending edit record is used only as the source of the sum limit below.
                    // Without a pending edit, a default record takes its place.
                    eOUTFile = m_sOUTFileToEdit.bEnable ? m_sOUTFileToEdit.sOUTFile : new IOFiles_OUTFile(0);
                    m_sOUTFileToEdit.sOUTFile = new IOFiles_OUTFile(0);

                    m_sOUTFileToEdit.sOUTFile.strName = tbxOUTFiles_FileName.Text;

                    // Output templates saved from this screen are always stored as enabled,
                    // because the screen's state is not read here.
                    m_sOUTFileToEdit.sOUTFile.bEnable = true;

                    m_sOUTFileToEdit.sOUTFile.bImagesEn = (cbxOUTFiles_ImagesEn.Checked ? 1 : 0) != 0;
                    m_sOUTFileToEdit.sOUTFile.strBankNo = tbxOUTFiles_BankNo.Text;
                    m_sOUTFileToEdit.sOUTFile.strBranchNo = tbxOUTFiles_BranchNo.Text;
                    m_sOUTFileToEdit.sOUTFile.strAccountType = tbxOUTFiles_AccountType.Text;
                    m_sOUTFileToEdit.sOUTFile.strAccountNo = tbxOUTFiles_AccountNo.Text;
                    // Only the second deposit option (index 1) selects Chex. Any other index,
                    // including -1 for no selection, stores false, which the description shows as
                    // CI3GS.
                    m_sOUTFileToEdit.sOUTFile.depositToChex = (comboOUTFiles_deposit2.SelectedIndex == 1);
                    m_sOUTFileToEdit.sOUTFile.strPath = tbxOUTFiles_Path.Text;
                    m_sOUTFileToEdit.sOUTFile.strPathSafe = tbxOUTFiles_PathSafe.Text;
                    // The sum limit is not read from the screen. It keeps the edited record's
                    // value, or the default record's value when no edit is pending.
                    m_sOUTFileToEdit.sOUTFile.iSumLimit = eOUTFile.iSumLimit;
                    // The restricted bank list comes from the stored template with the same name.
                    // For a new name, it is the default record's value.
                    m_sOUTFileToEdit.sOUTFile.strRestrictedBankNums = sOUTFileVal.strRestrictedBankNums;
                }

                //--------
                if (!bCheckOnly && (iRet == 0))
                {
                    //file
                    if (bExist)
                    {
                        // Overwriting keeps the template's position in Files_OUT.
                        cfg.val.IOFiles.Files_OUT[iFindIndex] = m_sOUTFileToEdit.sOUTFile;
                    }
                    else
                    {
                        cfg.val.IOFiles.Files_OUT.Add(m_sOUTFileToEdit.sOUTFile);
                    }

                    strTmp = "OUTFile \"" + strInFileName + "\" Added - [" + m_sOUTFileToEdit.sOUTFile.ToString() + "].";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);

                    // The pending output edit is cleared after a successful commit.
                    m_sOUTFileToEdit = new OUTFileToEdit(0);

                    tabpageOUTFiles.Refresh();
                }

                //--------
                strTmp = "End(Res=" + iRet.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strTmp);

                //--------
                return iRet;
            }
            catch (Exception exc)
            {
                // Exceptions are logged and reported as -1. No change already made to Files_OUT is
                // undone.
                string strError = "Fatal error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
                return -1;
            }
        }
    }
}
