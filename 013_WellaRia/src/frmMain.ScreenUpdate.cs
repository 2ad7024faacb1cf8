/*
 * Fills and clears the main form's controls from the configuration in FileConfig.cfg.val and from
 * the form's edit-state members m_sKbdPrgToEdit, m_sINFileToEdit and m_sOUTFileToEdit. It also
 * builds Hebrew text descriptions of a keyboard program and of an input-file template. Each
 * Screen_Update method checks the bEnable flag of its edit-state member: when it is set, the
 * record's fields are copied into text boxes, check boxes and combos (the combos through
 * Cmb_bSetVal); when it is clear, the controls are blanked, and the info labels are cleared only
 * if the argument asks for it. Prg_iAddFromScreen works in the other direction: it reads the
 * program controls into m_sKbdPrgToEdit, adds that program to FileConfig.cfg.val.KbdPrgs or
 * replaces an existing entry, and then resets the edit state. Every method wraps its body in a try
 * block that logs start, end and any exception through DebugView and never rethrows.
 */
using System;
using System.Security.Policy;
using System.Windows.Forms;
using DalriNia;
using WellaRia.Utils.DebugViewer;


namespace WellaRia
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the output-files group box. The caption shows the number of entries in
        /// Files_OUT, the file-name combo is refilled with each entry's strName, and the first
        /// entry is selected. For example, three configured output files give a caption ending
        /// "(3)." and the combo shows the first of the three names. A null Files_OUT list is
        /// treated as zero entries, so the caption uses the "(-)" form and the combo stays empty.
        /// </summary>
        private void Screen_SetVals_OUTFilesInfo()
        {
            try
            {
                String sTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals_OUTFilesInfo", sTmp);

                // Mapping a null list to 0 here means the Count and the foreach below are never
                // reached on a null list.
                int iNofFiles = (FileConfig.cfg.val.IOFiles.Files_OUT == null) ? 0 : FileConfig.cfg.val.IOFiles.Files_OUT.Count;

                gbxOUTFilesInfo.Text = (iNofFiles > 0) ? "חשבונות פעילים (" + iNofFiles.ToString() + ")." : "חשבונות פעילים (-).";

                // Clear
                cmbOUTFilesInfo_FileName.Items.Clear();
                // The typed text and the details label are reset together with Items, so no value
                // from an earlier fill remains when there are no files.
                cmbOUTFilesInfo_FileName.Text = "";
                lblOUTFilesInfo_FileDetails.Text = "";

                // Fill Combo Box with output file names
                if (iNofFiles > 0)
                {
                    foreach (FileConfig.IOFiles_OUTFile sTmpOUTFile in FileConfig.cfg.val.IOFiles.Files_OUT)
                    {
                        cmbOUTFilesInfo_FileName.Items.Add(sTmpOUTFile.strName);
                    }

                    // Setting SelectedIndex raises SelectedIndexChanged, so any handler attached
                    // to this combo runs at this point. It is only set when at least one item was
                    // added, because index 0 on an empty combo throws ArgumentOutOfRangeException.
                    cmbOUTFilesInfo_FileName.SelectedIndex = 0;
                }

                // Refresh repaints the tab control immediately instead of waiting for the message
                // loop.
                tabctrlMain.Refresh();

                sTmp = "End(" + iNofFiles.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals_OUTFilesInfo", sTmp);
            }
            catch (Exception ex)
            {
                // The exception is logged with its message and swallowed. A failure partway
                // through leaves the caption and combo in whatever state they had reached.
                String sTmp = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Screen_SetVals_OUTFilesInfo", sTmp);
            }
        }

        /// <summary>
        /// Shows the program held in m_sKbdPrgToEdit on the Programs controls when its bEnable is
        /// set; otherwise blanks those controls. bUpdatePrgsInfo matters only in the blank path,
        /// where true also clears the program-details and keyboard-template labels. When a program
        /// is shown, those two labels are not touched whatever the flag.
        /// </summary>
        private void Screen_Update_Prg(Boolean bUpdatePrgsInfo)
        {
            try
            {
                String sTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Screen_Update_Prg", sTmp);

                if (this.m_sKbdPrgToEdit.bEnable)
                {
                    // Text Boxs
                    this.tbxPrg_Name.Text = this.m_sKbdPrgToEdit.sKbdPrg.strID;
                    // The front and rear image flags map one-to-one to the two check boxes.
                    this.cbxPrg_Fimg.Checked = this.m_sKbdPrgToEdit.sKbdPrg.bImgF;
                    this.cbxPrg_Rimg.Checked = this.m_sKbdPrgToEdit.sKbdPrg.bImgR;
                    this.tbxPrg_PrintLine.Text = this.m_sKbdPrgToEdit.sKbdPrg.strPrintLine;
                    this.tbxPrg_KbdLine.Text = this.m_sKbdPrgToEdit.sKbdPrg.strKbdTemplate;

                    // Combos are set by combo type and enum value through Cmb_bSetVal, so the
                    // mapping from value to list item lives in that helper. Its bool result is not
                    // checked here.
                    this.Cmb_bSetVal(FormComboboxTypes.PrgWindow, this.m_sKbdPrgToEdit.sKbdPrg.eWndType);
                    this.Cmb_bSetVal(FormComboboxTypes.PrgDocEndPos, this.m_sKbdPrgToEdit.sKbdPrg.eDocEndPos);
                    this.Cmb_bSetVal(FormComboboxTypes.PrgPrintEn, this.m_sKbdPrgToEdit.sKbdPrg.ePrintType);
                    this.Cmb_bSetVal(FormComboboxTypes.PrgDocCheckEn, this.m_sKbdPrgToEdit.sKbdPrg.eDocCheck);
                }
                else
                {
                    // Text Boxs
                    this.tbxPrg_Name.Text = "";
                    this.cbxPrg_Fimg.Checked = false;
                    this.cbxPrg_Rimg.Checked = false;
                    this.tbxPrg_PrintLine.Text = "";
                    this.tbxPrg_KbdLine.Text = "";

                    // Combo Boxs
                    this.cmbPrg_Window.Text = "";
                    this.cmbPrg_DocEndPos.Text = "";
                    this.cmbPrg_PrintEn.Text = "";
                    this.cmbPrg_CheckCheque.Text = "";

                    // Only with this flag do the info labels lose their text, so a caller can
                    // blank the edit fields while keeping the details of the last program on
                    // screen.
                    if (bUpdatePrgsInfo)
                    {
                        this.lblPrgsInfo_PrgDetails.Text = "";
                        this.lblPrgsInfo_KbdTemplate.Text = "";
                    }
                }

                tabctrlMain.Refresh();

                sTmp = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Screen_Update_Prg", sTmp);
            }
            catch (Exception ex)
            {
                String sTmp = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Screen_Update_Prg", sTmp);
            }
        }

        /// <summary>
        /// Shows the input-file template held in m_sINFileToEdit on the input-file controls when
        /// its bEnable is set; otherwise blanks them. bUpdateINFilesInfo matters only in the blank
        /// path, where it also clears the details label and the details text box.
        /// </summary>
        private void Screen_Update_INFile(Boolean bUpdateINFilesInfo)
        {
            try
            {
                String sTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Screen_Update_INFile", sTmp);

                // Re-Initialize 
                cmbINFiles_ParsingMode.SelectedIndex = -1;  
                // The parsing-mode selection is cleared and repainted before either branch runs.
                // In the enabled path Cmb_bSetVal then sets it again from eParsingMode; in the
                // blank path it stays unselected.
                cmbINFiles_ParsingMode.Refresh();

                if (this.m_sINFileToEdit.bEnable)
                {
                    this.tbxINFiles_FileName.Text = this.m_sINFileToEdit.sINFile.strName;
                    this.cbxINFiles_Enable.Checked = this.m_sINFileToEdit.sINFile.bEnable;
                    // Any operating mode other than ByCmd counts as auto-run, so the check box
                    // cannot tell apart several modes that are not ByCmd.
                    this.cbxINFiles_AutoRunEn.Checked = (this.m_sINFileToEdit.sINFile.eOprMode == FileConfig.IOFiles_INFile_OprMode.ByCmd) ? false : true;
                    this.cbxINFiles_DelAtEnd.Checked = this.m_sINFileToEdit.sINFile.bFileDeleteAtEnd;
                    this.tbxINFiles_FilePath.Text = this.m_sINFileToEdit.sINFile.strPath;

                    // The account-fields check box follows AccountFields.bEnable. When it ends up
                    // unchecked, both account path boxes and their browse buttons are disabled.
                    // This branch has no step that enables them when the box is checked, so they
                    // keep the Enabled state they already had.
                    this.accountLoadEnabledCheckBox.Checked = this.m_sINFileToEdit.sINFile.AccountFields.bEnable;
                    if(this.accountLoadEnabledCheckBox.Checked == false)
                    {
                        this.tbxINFiles_AccFields_Path.Enabled = false;
                        this.tbxINFiles_AccFields_PathSafe.Enabled = false;
                        this.btnINFiles_AccFields_PathBrowse.Enabled = false;
                        this.btnINFiles_AccFields_PathSafeBrowse.Enabled = false;
                    }
                    // The account paths are filled even when their boxes are disabled, so the
                    // stored values stay visible.
                    this.tbxINFiles_AccFields_Path.Text = this.m_sINFileToEdit.sINFile.AccountFields.strPath;
                    this.tbxINFiles_AccFields_PathSafe.Text = this.m_sINFileToEdit.sINFile.AccountFields.strPathSafe;

                    this.cbxINFiles_DecimalPoint.Checked = this.m_sINFileToEdit.sINFile.bSumDotEn;

                    // The five combos are set by type. Header size is passed as the integer
                    // iHeaderNofLines and date format as the string strDateFormat, so Cmb_bSetVal
                    // takes values of different kinds for different combo types.
                    this.Cmb_bSetVal(FormComboboxTypes.INFile_FileType, this.m_sINFileToEdit.sINFile.eFileType );
                    this.Cmb_bSetVal(FormComboboxTypes.INFile_ParsingMode, this.m_sINFileToEdit.sINFile.eParsingMode);
                    this.Cmb_bSetVal(FormComboboxTypes.INFile_ParsingDir, this.m_sINFileToEdit.sINFile.eParsingDir);
                    this.Cmb_bSetVal(FormComboboxTypes.INFile_HeaderSize, this.m_sINFileToEdit.sINFile.iHeaderNofLines );
                    this.Cmb_bSetVal(FormComboboxTypes.INFile_DateFormat, this.m_sINFileToEdit.sINFile.strDateFormat );
                }
                else
                {
                    this.tbxINFiles_FileName.Text = "";
                    this.cbxINFiles_Enable.Checked = false;
                    this.cbxINFiles_AutoRunEn.Checked = false;
                    this.cbxINFiles_DelAtEnd.Checked = false;
                    this.tbxINFiles_FilePath.Text = "";

                    // The account path boxes are emptied here, but their Enabled state and the
                    // account-fields check box are not assigned in this path.
                    this.tbxINFiles_AccFields_Path.Text = "";
                    this.tbxINFiles_AccFields_PathSafe.Text = "";

                    this.cmbINFiles_FileType.Text = "";
                    this.cmbINFiles_ParsingMode.Text = "";
                    this.cmbINFiles_ParsingDir.Text = "";
                    this.cmbINFiles_FileHeaderNofLines.Text = "";
                    this.cmbINFiles_DateFormat.Text = "";
                    this.cbxINFiles_DecimalPoint.Checked = false;

                    // When requested, the details label and the multiline details box are both
                    // cleared; Clear empties the text box content.
                    if (bUpdateINFilesInfo)
                    {
                        this.lblINFilesInfo_FileDetails.Text = "";
                        this.tbxINFilesInfo_FileDetails.Clear();
                    }
                }

                tabctrlMain.Refresh();

                sTmp = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Screen_Update_INFile", sTmp);
            }
            catch (Exception ex)
            {
                String sTmp = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Screen_Update_INFile", sTmp);
            }
        }

        /// <summary>
        /// Shows the output-file account held in m_sOUTFileToEdit on the output-file controls when
        /// its bEnable is set; otherwise blanks them. bUpdateOUTFilesInfo matters only in the blank
        /// path, where it also clears the details label.
        /// </summary>
        private void Screen_Update_OUTFile(Boolean bUpdateOUTFilesInfo)
        {
            try
            {
                String sTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Screen_Update_OUTFile", sTmp);

                if (this.m_sOUTFileToEdit.bEnable)
                {
                    this.cbxOUTFiles_ImagesEn.Checked = this.m_sOUTFileToEdit.sOUTFile.bImagesEn;
                    this.tbxOUTFiles_FileName.Text = this.m_sOUTFileToEdit.sOUTFile.strName;
                    this.tbxOUTFiles_BankNo.Text = this.m_sOUTFileToEdit.sOUTFile.strBankNo;
                    this.tbxOUTFiles_BranchNo.Text = this.m_sOUTFileToEdit.sOUTFile.strBranchNo;
                    this.tbxOUTFiles_AccountType.Text = this.m_sOUTFileToEdit.sOUTFile.strAccountType;
                    this.tbxOUTFiles_AccountNo.Text = this.m_sOUTFileToEdit.sOUTFile.strAccountNo;
                    // The deposit combo is driven by index: 1 when depositToChex is true, 0
                    // otherwise. The blank path also selects 0, so index 0 is the default choice.
                    // The combo must hold at least two items, or index 1 throws
                    // ArgumentOutOfRangeException.
                    this.comboOUTFiles_deposit2.SelectedIndex = (this.m_sOUTFileToEdit.sOUTFile.depositToChex == true) ? 1 : 0;
                    this.tbxOUTFiles_Path.Text = this.m_sOUTFileToEdit.sOUTFile.strPath;
                    this.tbxOUTFiles_PathSafe.Text = this.m_sOUTFileToEdit.sOUTFile.strPathSafe;
                    
                }
                else
                {
                    this.cbxOUTFiles_ImagesEn.Checked = false;
                    this.tbxOUTFiles_FileName.Text = "";
                    this.tbxOUTFiles_BankNo.Text = "";
                    this.tbxOUTFiles_BranchNo.Text = "";
                    this.tbxOUTFiles_AccountType.Text = "";
                    this.tbxOUTFiles_AccountNo.Text = "";
                    this.tbxOUTFiles_Path.Text = "";
                    this.tbxOUTFiles_PathSafe.Text = "";
                    this.comboOUTFiles_deposit2.SelectedIndex = 0;

                    // Only the details label is cleared; the output-file name combo filled by
                    // Screen_SetVals_OUTFilesInfo is left as it is.
                    if (bUpdateOUTFilesInfo)
                    {
                        this.lblOUTFilesInfo_FileDetails.Text = "";
                    }
                }

                tabctrlMain.Refresh();

                sTmp = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Screen_Update_OUTFile", sTmp);
            }
            catch (Exception ex)
            {
                String sTmp = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Screen_Update_OUTFile", sTmp);
            }
        }

        /// <summary>
        /// Builds a multi-line Hebrew summary of one keyboard program. The lines are separated by
        /// "\n" alone, unlike the "\r\n" used by the input-file description. Each enum switch has a
        /// default branch, so an unrecognised value still adds a line instead of leaving a gap.
        /// Returns an empty string if anything throws.
        /// </summary>
        private String Prg_strGetDescriptionHeb(FileConfig.KbdPrg sKbdPrg)
        {
            try
            {
                String sTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Prg_strGetDescriptionHeb", sTmp);

                String sRes = "";

                // The header holds strID in quotes, followed by a dashed rule; the feature lines
                // below are appended after it in a fixed order: window, print, print line, images,
                // cheque check, speed, end position.
                sRes = "\nמידע על תוכנית \"" + sKbdPrg.strID + "\"\n------------------------------------\n";
                
                // Window behaviour has three known values (Off, On, On_Reject); any other value
                // gets the "not defined" line.
                switch (sKbdPrg.eWndType)
                {
                    case FileConfig.KbdPrgWinAppearTypes.Off:
                        sRes += "\n  - ללא חלון.";
                        break;

                    case FileConfig.KbdPrgWinAppearTypes.On:
                        sRes += "\n  - עם חלון.";
                        break;

                    case FileConfig.KbdPrgWinAppearTypes.On_Reject:
                        sRes += "\n  - חלון בשגיאה.";
                        break;

                    default:
                        sRes += "\n  - פעילות חלון לא מוגדרת...";
                        break;
                }


                // Print type has four known values (Off, On_File, On_String, On_Clipboard); any
                // other value gets the "not defined" line.
                switch (sKbdPrg.ePrintType)
                {
                    case FileConfig.KbdPrgPrintTypes.Off:
                        sRes += "\n  - ללא הדפסה.";
                        break;

                    case FileConfig.KbdPrgPrintTypes.On_File:
                        sRes += "\n  - הדפסת קובץ.";
                        break;

                    case FileConfig.KbdPrgPrintTypes.On_String:
                        sRes += "\n  - הדפסת מחרוזת.";
                        break;

                    case FileConfig.KbdPrgPrintTypes.On_Clipboard:
                        sRes += "\n  - הדפסה מהלוח.";
                        break;

                    default:
                        sRes += "\n  - פעילות הדפסה לא מוגדרת...";
                        break;
                }

                sRes += "\n  - שורת הדפסה ";
                // The print line is used only by On_File and On_String. For every other
                // print type it is marked inactive but still shown. The & operator works here
                // because both sides are plain bool checks.
                if (sKbdPrg.ePrintType != FileConfig.KbdPrgPrintTypes.On_File &
                    sKbdPrg.ePrintType != FileConfig.KbdPrgPrintTypes.On_String)
                {
                    sRes += " (לא פעילה) ";
                }
                // The print line is always quoted, even when empty, so an empty line shows as a
                // pair of quotes.
                sRes += " \"" + sKbdPrg.strPrintLine + "\".";


                // The four branches cover every combination of bImgF and bImgR. For example, bImgF
                // true with bImgR false reaches the second branch, the front-image-only line. The
                // & operator evaluates both bool operands, which has no side effects here.
                if (sKbdPrg.bImgF & sKbdPrg.bImgR)
                {
                    sRes += "\n  - תמונות קדמית ואחורית.";
                }
                else if (sKbdPrg.bImgF & !sKbdPrg.bImgR)
                {
                    sRes += "\n  - תמונה קדמית בלבד.";
                }
                else if (!sKbdPrg.bImgF & sKbdPrg.bImgR)
                {
                    sRes += "\n  - תמונה אחורית בלבד.";
                }
                else
                {
                    sRes += "\n  - ללא תמונות.";
                }

                // The default branch writes the same text as OFF, so any value other than ON_BOI
                // reads as no cheque check.
                switch (sKbdPrg.eDocCheck)
                {
                    case FileConfig.DocCheckEnTypes.OFF:
                        sRes += "\n  - ללא בדיקת שיק.";
                        break;

                    case FileConfig.DocCheckEnTypes.ON_BOI:
                        sRes += "\n  - בדיקת שיק פעילה - בנק ישראל.";
                        break;
                    
                    default:
                        sRes += "\n  - ללא בדיקת שיק.";
                        break;
                }

                // The keyboard speed appears as its raw number in parentheses after a tab;
                // Prg_iAddFromScreen does not set iKbdSpeed from the screen.
                sRes += "\n  - קצב הקשות \t(" + sKbdPrg.iKbdSpeed.ToString() + ").";

                // The end position has two known values, Feeder and Output; any other value gets
                // the "not defined" line.
                switch (sKbdPrg.eDocEndPos)
                {
                    case FileConfig.DocEndPosTypes.Feeder:
                        sRes += "\n  - מסמך יצא בסיום לתא הכניסה.";
                        break;

                    case FileConfig.DocEndPosTypes.Output:
                        sRes += "\n  - מסמך יצא בסיום לתא היציאה.";
                        break;

                    default:
                        sRes += "\n  - מיקום יציאת המסמך בסיום לא מוגדר...";
                        break;
                }

                sTmp = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Prg_strGetDescriptionHeb", sTmp);
                return sRes;
            }
            catch (Exception ex)
            {
                String sTmp = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Prg_strGetDescriptionHeb", sTmp);

                // On failure the caller receives an empty string, so a label showing it appears
                // blank rather than holding an error text.
                return "";
            }
        }

        /// <returns>
        ///  0 - Successful
        ///  2 - Program name missing
        ///  3 - Program already exists
        /// -1 - Fatal error
        /// </returns>
        private Int32 Prg_iAddFromScreen( Boolean bCheckOnly, Boolean bOvrEn)
        {
            // Validates the program fields on screen and, unless bCheckOnly is set, stores them as
            // a keyboard program in FileConfig.cfg.val.KbdPrgs. With bCheckOnly true, only the
            // checks run and the result is 0, 2 or 3, with nothing changed. An existing name is
            // overwritten only when bOvrEn is true and bCheckOnly is false. With bCheckOnly set,
            // an existing name always yields 3, even if bOvrEn is also set.
            try
            {
                String sTmp = "Start (CheckOnly=" + bCheckOnly.ToString() + " , OvrEn=" + bOvrEn.ToString() + ").";
                // Log entries from this method carry the name "Prg_bAddFromScreen", so search the
                // log by that name.
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Prg_bAddFromScreen", sTmp);

                Int32 iRes = 0;
                Int32 iFindIndex = 0;
                Boolean bPrgExists = false;
                String sName = "";
                
                FileConfig.KbdPrg sTmpKbdPrg = new FileConfig.KbdPrg(0);

                // - Checking Fields Content
                //---------------------------------------
                if( iRes == 0 )
                {
                    // Get Program Name
                    sName = this.tbxPrg_Name.Text;

                    // Identificator Name ?
                    if (sName == null || sName.Length <= 0)
                    {
                        // Once iRes is nonzero, every later step is skipped, because each one is
                        // guarded by iRes == 0.
                        iRes = 2;
                        sTmp = "Program-ID name mismatch...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "Prg_bAddFromScreen", sTmp);
                    }
                }

                // Check ID Already exist
                if (iRes == 0)
                {
                    // Matching ignores case: "Cheque1" on screen matches a stored "cheque1". The
                    // stored strID below takes the text box value with its original case, not this
                    // lower-cased copy.
                    sName = sName.ToLower();

                    foreach (FileConfig.KbdPrg sTmpKbdPrg2 in FileConfig.cfg.val.KbdPrgs)
                    {
                        if (sTmpKbdPrg2.strID.ToLower() == sName)
                        {
                            bPrgExists = true;
                            break;
                        }
                        // iFindIndex counts entries passed before a match, so after the break it
                        // is the index of the first matching entry. Later duplicates are never
                        // reached. With no match it ends equal to the list count, but it is then
                        // unused because bPrgExists is false.
                        iFindIndex++;
                    }
                   
                    // Does file identificator already exist ?
                    if (bPrgExists)
                    {
                        if (!bCheckOnly & bOvrEn)
                        {
                            iRes = 0;
                            sTmp = "Program already exist, Overwriting...";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Prg_bAddFromScreen", sTmp);
                        }
                        else
                        {
                            iRes = 3;
                            sTmp = "Program already exist...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "Prg_bAddFromScreen", sTmp);
                        }
                    }
                }

                // - Add Name
                //--------------------
                if ( !bCheckOnly & iRes == 0)
                {
                    // A fresh KbdPrg(0) is built rather than editing the previous record. Fields
                    // not read from the screen here, such as iKbdSpeed, take whatever that
                    // constructor gives them.
                    this.m_sKbdPrgToEdit.sKbdPrg = new FileConfig.KbdPrg(0);
                    this.m_sKbdPrgToEdit.sKbdPrg.strID = this.tbxPrg_Name.Text;
                    this.m_sKbdPrgToEdit.sKbdPrg.bImgF = this.cbxPrg_Fimg.Checked;
                    this.m_sKbdPrgToEdit.sKbdPrg.bImgR = this.cbxPrg_Rimg.Checked;
                    this.m_sKbdPrgToEdit.sKbdPrg.strPrintLine = this.tbxPrg_PrintLine.Text;    
                    this.m_sKbdPrgToEdit.sKbdPrg.strKbdTemplate = this.tbxPrg_KbdLine.Text;

                    // Show window by default
                    Object oRes = new Object();
                    Boolean bRes = this.Cmb_bGetVal(FormComboboxTypes.PrgWindow, ref oRes);
                    // When the combo has no valid choice the defaults are On, Output,
                    // Off and OFF, so a program can be saved with these combos left
                    // empty.
                    this.m_sKbdPrgToEdit.sKbdPrg.eWndType = (bRes) ? (FileConfig.KbdPrgWinAppearTypes)oRes : FileConfig.KbdPrgWinAppearTypes.On;

                    oRes = new Object();
                    bRes = this.Cmb_bGetVal(FormComboboxTypes.PrgDocEndPos, ref oRes);
                    this.m_sKbdPrgToEdit.sKbdPrg.eDocEndPos = (bRes) ? (FileConfig.DocEndPosTypes)oRes : FileConfig.DocEndPosTypes.Output;

                    oRes = new Object();
                    bRes = this.Cmb_bGetVal(FormComboboxTypes.PrgPrintEn, ref oRes);
                    this.m_sKbdPrgToEdit.sKbdPrg.ePrintType = (bRes) ? (FileConfig.KbdPrgPrintTypes)oRes : FileConfig.KbdPrgPrintTypes.Off;

                    oRes = new Object();
                    bRes = this.Cmb_bGetVal(FormComboboxTypes.PrgDocCheckEn, ref oRes);
                    this.m_sKbdPrgToEdit.sKbdPrg.eDocCheck = (bRes) ? (FileConfig.DocCheckEnTypes)oRes : FileConfig.DocCheckEnTypes.OFF;

                    // Enable is stored as 1 or 0 from the check box. When checked, the two codes
                    // go through Int32.Parse, so empty or non-numeric text throws FormatException.
                    // That exception reaches the catch and returns -1 after
                    // m_sKbdPrgToEdit.sKbdPrg has already been replaced but before the list is
                    // updated.
                    sDB_CheckInput2Edit.Enable = this.enableBdCheckBox.Checked ? 1 : 0;
                    if (this.enableBdCheckBox.Checked)
                    {
                        sDB_CheckInput2Edit.SubsCode = Int32.Parse(this.SubsCodeText.Text);
                        sDB_CheckInput2Edit.PrmtCode = Int32.Parse(this.PrmtCodeText.Text);
                        sDB_CheckInput2Edit.UserName =  this.UserNameText.Text;
                        sDB_CheckInput2Edit.PassWord =  this.PassWordText.Text;
                    }
                    else
                    {
                        // When the check box is cleared, the codes are zeroed and the name and
                        // password strings emptied, so no earlier values carry over.
                        sDB_CheckInput2Edit.SubsCode = 0;
                        sDB_CheckInput2Edit.PrmtCode = 0;
                        sDB_CheckInput2Edit.UserName = "";
                        sDB_CheckInput2Edit.PassWord = "";
                    }   
                }

                // - Copy FromTo Configuration
                //--------------------
                if (!bCheckOnly & iRes == 0)
                {
                    // An existing program is replaced at its found index, keeping its position in
                    // the list; a new program is appended at the end.
                    if (bPrgExists)
                    {
                        FileConfig.cfg.val.KbdPrgs[iFindIndex] = this.m_sKbdPrgToEdit.sKbdPrg;
                    }
                    else
                    {
                        FileConfig.cfg.val.KbdPrgs.Add(this.m_sKbdPrgToEdit.sKbdPrg);
                    }

                    // After storing, the edit state is reset with KbdPrgToEdit(0) and the Programs
                    // tab is repainted.
                    this.m_sKbdPrgToEdit = new KbdPrgToEdit(0) ;
                    this.tabpagePrograms.Refresh();


                    // sName is the lower-cased copy at this point, so the log shows the name in
                    // lower case.
                    sTmp = "Program \"" + sName + "\" Added.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "Prg_bAddFromScreen", sTmp);
                }

                sTmp = "End(Res=" + iRes.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "Prg_bAddFromScreen", sTmp);

                return iRes;
            }
            catch (Exception ex)
            {
                String sTmp = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Prg_bAddFromScreen", sTmp);
                // -1 covers any exception, including a parse failure of the codes, and is distinct
                // from the validation results 2 and 3.
                return (-1);
            }
        }
    
        /// <summary>
        /// Builds a Hebrew description of one input-file template, using "\r\n" line breaks, which
        /// a Windows multiline TextBox needs in order to break lines. The text has four sections in
        /// order: general settings, parsing settings, cheque field definitions and account field
        /// definitions. On failure it returns a fixed error text instead of an empty string.
        /// </summary>
        private String INFile_strGetDescriptionHeb(FileConfig.IOFiles_INFile sINFile)
        {
            try
            {
                String sTmp = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "INFile_strGetDescriptionHeb", sTmp);
                String sRes;

                sRes = "\r\nמידע על תבנית קובץ קלט \"" + sINFile.strName + "\"\r\n------------------------------------\r\n";
                // Each flag becomes one of two fixed lines: active or off, delete or keep at end,
                // and so on.
                sRes += ((sINFile.bEnable) ? "  - תבנית פעילה.\r\n" : "  - תבנית כבויה.\r\n");
                sRes += "  - מיקום קובץ \r\n    \"" + sINFile.strPath + "\".\r\n";
                // As with the auto-run check box, only ByCmd gives the run-by-command line; every
                // other operation mode gives the background line.
                sRes += ((sINFile.eOprMode == FileConfig.IOFiles_INFile_OprMode.ByCmd) ? "  - הפעלה לפי פקודה.\r\n" : "  - הפעלה שקטה ברקע.\r\n");
                // eFileType is written through ToString, so the enum member name appears as is,
                // not in Hebrew.
                sRes += "  - סוג קובץ \"" + sINFile.eFileType.ToString() + "\".\r\n";
                sRes += ((sINFile.bFileDeleteAtEnd) ? "  - קובץ ימחק בסיום הטיפול.\r\n" : "  - קובץ ישאר בסיום הטיפול.\r\n");
                sRes += "\r\n";
                // Any parsing mode other than ByPos is described as column based, and any
                // direction other than R2L as left to right.
                sRes += ((sINFile.eParsingMode == FileConfig.IOFiles_ParsingMode.ByPos) ? "  - איתור נתונים בקובץ לפי פוזיציות.\r\n" : "  - איתור נתונים בקובץ לפי עמודות.\r\n");
                sRes += "  - גודל כותרת קובץ " + sINFile.iHeaderNofLines.ToString() + " שורות.\r\n";
                sRes += ((sINFile.eParsingDir == FileConfig.IOFiles_ParsingDir.R2L) ? "  - כיוון פיענוח מימין לשמאל.\r\n" : "  - כיוון פיענוח משמאל לימין.\r\n");
                sRes += "  - מבנה תאריך \"" + sINFile.strDateFormat + "\".\r\n";
                sRes += ((sINFile.bSumDotEn) ? "  - סכום מציג נקודה עשרונית.\r\n" : "  - סכום ללא נקודה עשרונית.\r\n");
                sRes += "\r\n";
                sRes += "  - נתוני שדות צ'ק:\r\n    ----------------\r\n";
                // The cheque and account field values are written in quotes exactly as stored, so
                // an empty field shows as empty quotes.
                sRes += "  - מספר צ'ק \"" + sINFile.ChequeFields.strChequeNo + "\".\r\n";
                sRes += "  - מספר בנק \"" + sINFile.ChequeFields.strBankNo + "\".\r\n";
                sRes += "  - מספר סניף \"" + sINFile.ChequeFields.strBranchNo + "\".\r\n";
                sRes += "  - קוד פעולה \"" + sINFile.ChequeFields.strOpcode + "\".\r\n";
                sRes += "  - מספר חשבון \"" + sINFile.ChequeFields.strAccount + "\".\r\n";
                sRes += "  - סכום \"" + sINFile.ChequeFields.strSum + "\".\r\n";
                sRes += "  - תאריך \"" + sINFile.ChequeFields.strDate + "\".\r\n";
                sRes += "\r\n";
                // The account section title carries an active or off marker from
                // AccountFields.bEnable, but its fields are listed in both cases.
                sRes += "  - נתוני שדות חשבון " + ((sINFile.AccountFields.bEnable) ? "(פעיל)." : "(כבוי).") + "\r\n    ----------------\r\n";
                sRes += "  - שם \"" + sINFile.AccountFields.strName + "\".\r\n";
                sRes += "  - מספר בנק \"" + sINFile.AccountFields.strBankNo + "\".\r\n";
                sRes += "  - מספר סניף \"" + sINFile.AccountFields.strBranchNo + "\".\r\n";
                sRes += "  - סוג חשבון \"" + sINFile.AccountFields.strAccountType + "\".\r\n";
                sRes += "  - מספר חשבון \"" + sINFile.AccountFields.strAccountNo + "\".\r\n";
                sRes += "  - נתיב קבצי פלט \"" + sINFile.AccountFields.strPath + "\".\r\n";
                sRes += "  - נתיב קובץ כספת \"" + sINFile.AccountFields.strPathSafe + "\".\r\n";
                sRes += ((sINFile.AccountFields.bImagesEn) ? "  - שידור תסריקים.\r\n" : "  - ללא תסריקים.\r\n");
                // The "N0" format gives a whole number with group separators for the current
                // culture; for example, 25000 shows as "25,000" under an English culture.
                sRes += "  - סכום מירבי ללא הצגת מסמך: \"" + sINFile.AccountFields.iSumLimit.ToString("N0") + "\".\r\n";
                sRes += "  - רשימת בנקים אסורים \"" + sINFile.AccountFields.strRestrictedBankNums  + "\".\r\n";
                // The deposit target is written as one of two fixed names: true gives "Chex",
                // false gives "CI3GS".
                sRes += "  - יעד ההפקדה \"" + ((sINFile.AccountFields.deposit2Chex) ? "Chex" : "CI3GS") + "\".\r\n";

                sTmp = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "INFile_strGetDescriptionHeb", sTmp);

                return sRes;
            }
            catch (Exception ex)
            {
                String sTmp = "Fatal error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "INFile_strGetDescriptionHeb", sTmp);

                // A failure here returns a visible error text, so the caller shows that message
                // rather than a blank.
                return "Fatal Error...";
            }
        }
    }
}
