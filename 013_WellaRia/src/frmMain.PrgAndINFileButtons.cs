using System;

namespace WellaRia
{
    public partial class frmMain {

        #region Buttons / box related Code

        /// <summary>
        /// Button to delete one programs (form "Programs Info" TAB).
        /// </summary>

        private void btnPrgsInfo_PrgDelete_Click ( System.Object sender, System.EventArgs e ) {

            // The steps run in order: lookup, confirmation, removal, refresh. Each one is gated on
            // bOK, so the first failure skips the rest and leaves its own status text.
            try {

                // Chk vars declaration.
                bool bOK = true;
                bool bProgramIDFound = false;
                string strDbgMsg = "", strScreenStatus = "";
                
                // Var declaration.
                DalriNia.FileConfig.KbdPrg sKbdPrg = new DalriNia.FileConfig.KbdPrg(0) ;
                string strDelProgramName;

                // Chk info message.
                strDbgMsg = "Start.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrgsInfo_PrgDelete_Click", strDbgMsg ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "מוחק תוכנית...";
                // The handler runs on the UI thread, so without Refresh the new status text would
                // not paint before the lookup and the dialog below.
                stsMain.Refresh();

                // Start deleting...
                strDelProgramName = this.cmbPrgsInfo_PrgName.Text.ToLower();

                // Action OK ?
                if ( bOK ) {

                    // Program name ?
                    foreach ( DalriNia.FileConfig.KbdPrg sPrgCur in DalriNia.FileConfig.cfg.val.KbdPrgs ) {

                        // The match on strID ignores case, and the first match wins. Later entries
                        // with the same lowered ID are left in the list.
                        if ( sPrgCur.strID.ToLower() == strDelProgramName) {

                            // Remove below is given this value, so it must be the entry read from
                            // KbdPrgs, not the placeholder made above.
                            sKbdPrg = sPrgCur ; 
                            bProgramIDFound = true;
                            break;
                        }
                    }

                    // Error ?
                    if ( !bProgramIDFound ) {

                        // Clearing bOK here also keeps the confirmation dialog from showing,
                        // because its condition tests bOK first.
                        bOK = false;
                        strScreenStatus = "שגיאה: תוכנית לא קיימת...";

                        strDbgMsg = "Program not found..." ;
                        Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                            Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                            "btnPrgsInfo_PrgDelete_Click", strDbgMsg ) ;
                    }
                }

                // Form Yes / No dialog box.
                if ( bOK && (CustomMsgBox.Show("מחיקת תוכנית.\n\nהאם את\\ה בטוח\\ה?", "CI3GS Builder", "כן", "לא") != System.Windows.Forms.DialogResult.Yes) ) {

                    // User's deletion abort. 
                    bOK = false;
                    strScreenStatus = "מחיקה בוטלה ע\"י המשתמש...";

                    // Chk warning message.
                    strDbgMsg = "Deletion aborted by the user..." ;
                    Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                        "btnPrgsInfo_PrgDelete_Click", strDbgMsg ) ;
                }

                // Action OK ?
                if ( bOK ) {

                    try {

                        // Reached only when a match was found and the user answered Yes.
                        DalriNia.FileConfig.cfg.val.KbdPrgs.Remove(sKbdPrg) ;
                    }

                    catch (Exception ex) {

                        // Enable error message on form.
                        bOK = false;
                        strScreenStatus = "שגיאה: מחיקה נכשלה...";

                        // Chk warning message.
                        strDbgMsg = "Program remove error..." + ex.Message;
                        Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                        "btnPrgsInfo_PrgDelete_Click", strDbgMsg ) ;
                    }
                }

                // Action OK ?
                if ( bOK ) {

                    // Update info.
                    Screen_SetVals_PrgsInfo();
                    strScreenStatus = "התוכנית נמחקה.";
                }

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = strScreenStatus;

                // Plays OK sound ? Or error sound ?
                if ( bOK ) {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Success ) ;
                }
                else {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Error ) ;
                }

                // Chk info message.
                strDbgMsg = "End (bOK=" + bOK.ToString() + ").";

                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Info,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrgsInfo_PrgDelete_Click", strDbgMsg ) ;
            }

            catch (Exception ex) {

                // Fatal error. 
                string strDbgMsg2 = "Fatal Error..."+ex.Message;
                // The outer catch only logs. The status label keeps its in-progress text and no
                // sound is played.
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Error,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrgsInfo_PrgDelete_Click", strDbgMsg2 ) ;
            }
        }

        /// <summary>
        /// Button to delete all programs (form "Programs Info" TAB).
        /// </summary>

        private void btnPrgsInfo_PrgDeleteAll_Click ( System.Object sender, System.EventArgs e ) {

            try {

                // Chk vars declaration.
                bool bOK = true;
                string strDbgMsg = "", strScreenStatus = "";

                // Chk info message.
                strDbgMsg = "Start.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrgsInfo_PrgDeleteAll_Click", strDbgMsg ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "מוחק את כל התוכניות...";
                // Nothing clears bOK before the dialog, so confirmation is always asked, even when
                // there are no programs.
                stsMain.Refresh();

                // Start deleting all...

                // Form Yes / No dialog box.
                if ( bOK && (CustomMsgBox.Show("מחיקת כל התוכניות.\n\nהאם את\\ה בטוח\\ה?", "CI3GS Builder", "כן", "לא") != System.Windows.Forms.DialogResult.Yes) ) {

                    // User's deletion abort. 
                    bOK = false;
                    strScreenStatus = "מחיקת כל התוכניות בוטלה ע\"י המשתמש...";

                    // Chk warning message.
                    strDbgMsg = "Deletion aborted by the user...";
                    Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                        Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                        "btnPrgsInfo_PrgDeleteAll_Click", strDbgMsg ) ;
                }

                // Action OK ?
                if ( bOK ) {

                    try {

                        // Clearing an empty list still counts as success and reports that all
                        // programs were deleted.
                        DalriNia.FileConfig.cfg.val.KbdPrgs.Clear();
                    }

                    catch (Exception ex) {

                        // Enable error message on form.
                        bOK = false;
                        strScreenStatus = "שגיאה: מחיקת כל התוכניות נכשלה...";

                        // Chk warning message.
                        strDbgMsg = "Programs remove error..." + ex.Message;
                        Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                        "btnPrgsInfo_PrgDeleteAll_Click", strDbgMsg ) ;
                    }
                }

                // Action OK ?
                if ( bOK ) {

                    // Update info.
                    Screen_SetVals_PrgsInfo();
                    strScreenStatus = "כל התוכניות נמחקו.";
                }

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = strScreenStatus;

                // Plays OK sound ? Or error sound ?
                if ( bOK ) {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Success ) ;
                }
                else {
                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Error ) ;
                }

                // Chk info message.
                strDbgMsg = "End (bOK="+ bOK.ToString() + ").";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Info,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrgsInfo_PrgDeleteAll_Click", strDbgMsg ) ;
            }

            catch (Exception ex) {

                // Fatal error. 
                string strDbgMsg2 = "Fatal Error..." + ex.Message;
                // The outer catch only logs. The status label keeps its in-progress text and no
                // sound is played.
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Error,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrgsInfo_PrgDeleteAll_Click", strDbgMsg2 ) ;
            }
        }

        /// <summary>
        /// Button to promote to new program (form "Programs Editor" TAB - Left part).
        /// </summary>

        private void btnPrg_New_Click ( System.Object sender, System.EventArgs e ) {

            try {

                // Chk vars declaration.
                string strDbgMsg = "";

                // Chk info message.
                strDbgMsg = "Start.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrg_New_Click", strDbgMsg ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "מכין תוכנית חדשה...";
                // Refresh paints the status now. m_sKbdPrgToEdit is then replaced without a
                // prompt, so any unsaved editor data is dropped.
                stsMain.Refresh();

                // Enables a new program support.
                m_sKbdPrgToEdit = new frmMain.KbdPrgToEdit(0);

                // Update Btns / Lbl state.
                Screen_Update_Prg(false);

                // Plays OK sound.
                Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Success ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "תוכנית חדשה מוכנה.";

                // Chk info message.
                strDbgMsg = "End.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Info,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrg_New_Click", strDbgMsg ) ;
            }

            catch (Exception ex) {

                // Fatal error. 
                string strDbgMsg2 = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Error,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrg_New_Click", strDbgMsg2 ) ;
            }
        }

        /// <summary>
        /// Button to add a new program OR update one program (form "Programs Editor" TAB  - Left part).
        /// </summary>

        private void btnPrg_Add_Click ( System.Object sender, System.EventArgs e ) {

            try {

                // Chk vars declaration.
                int iRes;
                bool bForceOverwrite = false;
                string strDbgMsg = "", strScreenStatus = "";

                // Chk info message.
                strDbgMsg = "Start.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrg_Add_Click", strDbgMsg ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "שומר תוכנית...";
                // Refresh paints the status now, because the dialog may block before the handler
                // returns.
                stsMain.Refresh();

                // Start saving...

                // 1st check ... 
                iRes = 0;
                bForceOverwrite = false;
                strScreenStatus = "";

                // Check failed ? Try Overwriting...
                iRes = Prg_iAddFromScreen(true, false);

                // Codes from Prg_iAddFromScreen, as the status texts read them: 0 success, 1
                // nothing to save, 2 invalid program name, 3 a program with that name exists; any
                // other value is a general failure. The first call runs with overwrite off, and
                // the second call runs only when iRes is 0 after this switch.
                switch ( iRes ) {

                    case (3) :

                        // Form Yes / No dialog box.
                        if (CustomMsgBox.Show("תוכנית קיימת, האם לעדכן?", "CI3GS Builder", "כן", "לא") == System.Windows.Forms.DialogResult.Yes) {

                            // Zeroing iRes is what lets the second phase run, now with overwrite
                            // allowed. Declining leaves iRes at 3, so the second phase is skipped
                            // and the error sound plays.
                            iRes = 0;
                            bForceOverwrite = true;

                            // Chk info message.
                            strDbgMsg = "Overwriting approved by the user.";
                            Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                                Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                                "btnPrg_Add_Click", strDbgMsg ) ;
                        }
                        else {

                            // User's update abort. 
                            strScreenStatus = "עדכון תוכנית בוטל ע\"י המשתמש...";

                            // Chk warning message.
                            strDbgMsg = "Deletion aborted by the user...";
                            Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                                "btnPrg_Add_Click", strDbgMsg ) ;
                        }

                        break;

                    case (1) :

                        strScreenStatus = "טעות: אין נתונים לשמירה...";
                        break;

                    case (2) :

                        strScreenStatus = "תקלה: שם תוכנית לא תקין...";
                        break;

                    case (0) :

                        // Success; proceed...
                        break;

                    default :

                        strScreenStatus = "תקלה כללית בשמירת התוכנית...";
                        break;
                }

                // Action OK ?
                if ( iRes == 0) {

                    // 2nd phase checks ...
                    iRes = 0;
                    // This call can still return any code, including 3, so each one gets its own
                    // status text below.
                    iRes = Prg_iAddFromScreen(false, bForceOverwrite);

                    // 2nd phase fail ? 
                    switch (iRes) {

                        case (0) :

                            // Success; window feedback, refresh screen with data.
                            Screen_SetVals_PrgsInfo();
                            Screen_Update_Prg(false);
                            strScreenStatus = "תוכנית חדשה נשמרה.";
                            break;

                        case (1) :

                            strScreenStatus = "טעות: אין נתונים לשמירה...";
                            break;

                        case (2) :

                            strScreenStatus = "תקלה: שם תוכנית לא תקין...";
                            break;

                        case (3) :

                            strScreenStatus = "תקלה: תוכנית בשם זה כבר קיימת...";
                            break;

                        default :

                            strScreenStatus = "תקלה כללית בשמירת התוכנית...";
                            break;
                    }
                }

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = strScreenStatus;

                // Plays OK sound ? Or error sound ?
                if ( iRes == 0 ) {

                    // The success sound plays only when both phases returned 0. A declined
                    // overwrite or any failure plays the error sound.
                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Success ) ;
                }
                else {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Error ) ;
                }

                // Chk info message.
                strDbgMsg = "End.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Info,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrg_Add_Click", strDbgMsg ) ;
            }

            catch (Exception ex) {

                // Fatal error. 
                string strDbgMsg2 = "Fatal Error..." + ex.Message;
                // The outer catch only logs. The status label keeps its in-progress text, no sound
                // is played, and the entry may already be saved if the second call ran.
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Error,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnPrg_Add_Click", strDbgMsg2 ) ;
            }
        }

        /// <summary>
        /// Button to edit one INFile (form "Files Info" TAB)
        /// </summary>

        private void btnINFilesInfo_FileEdit_Click ( System.Object sender, System.EventArgs e ) {

            try {

                // Chk vars declaration.
                bool bOK = true;
                bool bINFileFound = false;
                string strDbgMsg = "", strScreenStatus = "";

                // Chk info message.
                strDbgMsg = "Start.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFilesInfo_FileEdit_Click", strDbgMsg ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "מכין עדכון תבנית...";
                stsMain.Refresh();

                // Start creating IN File...
                string strSearchINFileName = cmbINFilesInfo_FileName.Text.Trim().ToLower();
                DalriNia.FileConfig.IOFiles_INFile sINFileSearch = new DalriNia.FileConfig.IOFiles_INFile(0);
                // The reset happens before the search, so a failed lookup leaves a freshly
                // constructed editor value instead of the previously edited file.
                // Screen_Update_INFile(true) below runs on both outcomes.
                m_sINFileToEdit = new frmMain.INFileToEdit(0);

                foreach (DalriNia.FileConfig.IOFiles_INFile sCurr in DalriNia.FileConfig.cfg.val.IOFiles.Files_IN) {

                    // The name match ignores case and surrounding whitespace on both sides, and
                    // the first match wins. A null strName would throw here and end in the outer
                    // catch.
                    if (sCurr.strName.Trim().ToLower() == strSearchINFileName) {

                        sINFileSearch = sCurr;
                        bINFileFound = true;
                        break;
                    }
                }

                // INFile NOT found ? Fatal error...
                if ( !bINFileFound ) {

                    bOK = false;
                    strScreenStatus = "שגיאה: תבנית לא קיימת...";

                    // Chk error message.
                    strDbgMsg = "INFile not found...";
                    Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                        Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                        "btnINFilesInfo_FileEdit_Click", strDbgMsg ) ;
                }

                // Action OK ?
                if ( bOK ) {

                    // Copy data from the file structure to the "Screen Var".
                    m_sINFileToEdit.sINFile = sINFileSearch;

                    // Control value.
                    m_sINFileToEdit.bEnable = true;
                }

                // Action OK ?
                if ( bOK ) {

                    // Enable Screen feedback. 
                    strScreenStatus = "התבנית מוכנה לעדכון.";
                }

                // Update Screen with the proper programs' data from the memory to the TAB.
                Screen_Update_INFile(true) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = strScreenStatus;

                // Plays OK sound ? Or error sound ?
                if ( bOK ) {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Success ) ;
                }
                else {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Error ) ;
                }

                // Chk info message.
                strDbgMsg = "End (";
                strDbgMsg += ( bOK ? "OK)." : "Error)...");
                // The end entry is logged as a warning whenever the file was not found.
                Utils.DebugViewer.DebugView.Write ( (bOK ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning) ,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFilesInfo_FileEdit_Click", strDbgMsg ) ;
            }

            catch (Exception ex) {

                // Fatal error. 
                string strDbgMsg2 = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Error,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFilesInfo_FileEdit_Click", strDbgMsg2 ) ;
            }
        }


        /// <summary>
        /// Deletes the INFile whose name matches the "Files Info" combo box text, after a Yes/No
        /// confirmation. The lookup ignores case and surrounding whitespace.
        /// </summary>
        private void btnINFilesInfo_FileDel_Click ( System.Object sender, System.EventArgs e ) {

            try {

                // Chk vars declaration.
                bool bOK = true;
                bool bINFileToDeleteFound = false;
                string strDbgMsg = "", strScreenStatus = "";

                // Chk info message.
                strDbgMsg = "Start.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFilesInfo_FileDel_Click", strDbgMsg ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "מוחק תבנית...";
                stsMain.Refresh();

                // Start deleting...
                string strSearchINFileName = cmbINFilesInfo_FileName.Text.Trim().ToLower();
                // This is a placeholder. Remove is only reached after the loop has replaced it
                // with a matching entry.
                DalriNia.FileConfig.IOFiles_INFile sINFileSearch = new DalriNia.FileConfig.IOFiles_INFile(0);

                // INFile name ?
                foreach (DalriNia.FileConfig.IOFiles_INFile sCurr in DalriNia.FileConfig.cfg.val.IOFiles.Files_IN) {

                    if (sCurr.strName.Trim().ToLower() == strSearchINFileName) {

                        sINFileSearch = sCurr;
                        bINFileToDeleteFound = true;
                        break;
                    }
                }

                // Error ?
                if ( !bINFileToDeleteFound ) {

                    // Clearing bOK here also suppresses the confirmation dialog, because its
                    // condition tests bOK first.
                    bOK = false;
                    strScreenStatus = "שגיאה: תבנית לא קיימת...";

                    // Chk error message.
                    strDbgMsg = "INFile not found (\"" + strSearchINFileName + "\")..." ;
                    Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                        Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                        "btnINFilesInfo_FileDel_Click", strDbgMsg ) ;
                }

                // Form Yes / No dialog box.
                if ( bOK && (CustomMsgBox.Show("מחיקת תבנית.\n\nהאם את\\ה בטוח\\ה?", "CI3GS Builder", "כן", "לא") != System.Windows.Forms.DialogResult.Yes) ) {

                    // User's deletion abort. 
                    bOK = false;
                    strScreenStatus = "מחיקה בוטלה ע\"י המשתמש...";

                    // Chk warning message.
                    strDbgMsg = "Deletion aborted by the user..." ;
                    Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                        Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                        "btnINFilesInfo_FileDel_Click", strDbgMsg ) ;
                }

                // Action OK ?
                if ( bOK ) {

                    try {
                        // Reached only when a match was found and the user answered Yes.
                        DalriNia.FileConfig.cfg.val.IOFiles.Files_IN.Remove(sINFileSearch) ;
                    }

                    catch (Exception ex) {

                        // Enable error message on form.
                        bOK = false;
                        strScreenStatus = "שגיאה: מחיקה נכשלה...";

                        // Chk warning message.
                        strDbgMsg = "INFile remove error..." + ex.Message;
                        Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                            Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                            "btnINFilesInfo_FileDel_Click", strDbgMsg ) ;
                    }
                }

                // Action OK ?
                if ( bOK ) {

                    // Update info.
                    Screen_SetVals_INFilesInfo();
                    strScreenStatus = "התבנית נמחקה.";
                }

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = strScreenStatus;

                // Plays OK sound ? Or error sound ?
                if ( bOK ) {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Success ) ;
                }
                else {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Error ) ;
                }

                // Chk info message.
                strDbgMsg = "End (";
                strDbgMsg += ( bOK ? "OK)." : "Error)...");
                // The end entry is logged as a warning for a missing file, a declined dialog or a
                // failed removal.
                Utils.DebugViewer.DebugView.Write ( (bOK ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning) ,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFilesInfo_FileDel_Click", strDbgMsg ) ;
            }

            catch (Exception ex) {

                // Fatal error. 
                string strDbgMsg2 = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Error,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFilesInfo_FileDel_Click", strDbgMsg2 ) ;
            }
        }


        /// <summary>
        /// Deletes every INFile in the configuration after one Yes/No confirmation. It mirrors the
        /// delete-all handler for programs.
        /// </summary>
        private void btnINFilesInfo_FilesDelAll_Click ( System.Object sender, System.EventArgs e ) {

            try {

                // Chk vars declaration.
                bool bOK = true;
                string strDbgMsg = "", strScreenStatus = "";

                // Chk info message.
                strDbgMsg = "Start.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFilesInfo_FilesDelAll_Click", strDbgMsg ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "מוחק את כל התבניות...";
                // Nothing clears bOK before the dialog, so confirmation is always asked, even when
                // there are no files.
                stsMain.Refresh();

                // Start deleting all...

                // Form Yes / No dialog box.
                if ( bOK && (CustomMsgBox.Show("מחיקת כל התבניות.\n\nהאם את\\ה בטוח\\ה?", "CI3GS Builder", "כן", "לא") != System.Windows.Forms.DialogResult.Yes) ) {

                    // User's deletion abort. 
                    bOK = false;
                    strScreenStatus = "מחיקת כל התבניות בוטלה ע\"י המשתמש...";

                    // Chk warning message.
                    strDbgMsg = "Deletion aborted by the user...";
                    Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                        Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                        "btnINFilesInfo_FilesDelAll_Click", strDbgMsg ) ;
                }

                // Action OK ?
                if ( bOK ) {

                    try {

                        // Clearing an empty list still counts as success and reports that all
                        // files were deleted.
                        DalriNia.FileConfig.cfg.val.IOFiles.Files_IN.Clear();
                    }

                    catch (Exception ex) {

                        // Enable error message on form.
                        bOK = false;
                        strScreenStatus = "שגיאה: מחיקת כל התבניות נכשלה...";

                        // Chk warning message.
                        strDbgMsg = "INFiles remove error..." + ex.Message;
                        Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                            Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                            "btnINFilesInfo_FilesDelAll_Click", strDbgMsg ) ;
                    }
                }

                // Action OK ?
                if ( bOK ) {

                    // Update info.
                    Screen_SetVals_INFilesInfo();
                    strScreenStatus = "כל התבניות נמחקו.";
                }

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = strScreenStatus;

                // Plays OK sound ? Or error sound ?
                if ( bOK ) {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Success ) ;
                }
                else {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Error ) ;
                }

                // Chk info message.
                strDbgMsg = "End (";
                strDbgMsg += ( bOK ? "OK)." : "Error)...");
                // The end entry is logged as a warning for a declined dialog or a failed clear.
                Utils.DebugViewer.DebugView.Write ( (bOK ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning) ,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFilesInfo_FilesDelAll_Click", strDbgMsg ) ;
            }

            catch (Exception ex) {

                // Fatal error. 
                string strDbgMsg2 = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Error,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFilesInfo_FilesDelAll_Click", strDbgMsg2 ) ;
            }
        }

        /// <summary>
        /// Button to promote to new file (form "Files Editor" TAB).
        /// </summary>

        private void btnINFiles_FileNew_Click ( System.Object sender, System.EventArgs e ) {

            try {

                // Chk vars declaration.
                string strDbgMsg = "";

                // Chk info message.
                strDbgMsg = "Start.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFiles_FileNew_Click", strDbgMsg ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "מכין תבנית חדשה...";
                // Refresh paints the status now. m_sINFileToEdit is then replaced without a
                // prompt, so any unsaved editor data is dropped.
                stsMain.Refresh();

                // Enables a new INFile support.
                m_sINFileToEdit = new frmMain.INFileToEdit(0);

                // Update Btns / Lbl state.
                Screen_Update_INFile(false);

                // Plays OK sound.
                Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Success ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "תבנית חדשה מוכנה.";

                // Chk info message.
                strDbgMsg = "End.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Info,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFiles_FileNew_Click", strDbgMsg ) ;
            }

            catch (Exception ex) {

                // Fatal error. 
                string strDbgMsg2 = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Error,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFiles_FileNew_Click", strDbgMsg2 ) ;
            }
        }

        /// <summary>
        /// Button to add a new file OR edit one file ("Files Editor" TAB).
        /// </summary>

        private void btnINFiles_FileAdd_Click ( System.Object sender, System.EventArgs e ) {

            try {

                // Chk vars declaration.
                int iRes;
                bool bForceOverwrite = false;
                string strDbgMsg = "", strScreenStatus = "";

                // Chk info message.
                strDbgMsg = "Start.";
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", 
                    "btnINFiles_FileAdd_Click", strDbgMsg ) ;

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = "שומר תבנית...";
                stsMain.Refresh();

                // Start saving...
                iRes = 0;
                bForceOverwrite = false;
                strScreenStatus = "";

                // 1st check ... 
                iRes = INFile_iAddFromScreen(true, false);

                // The return codes match Prg_iAddFromScreen: 0 success, 1 nothing to save, 2
                // invalid name, 3 a file with that name exists, anything else a general failure.
                switch ( iRes ) {

                    case (3) :

                        // Form Yes / No dialog box.
                        if (CustomMsgBox.Show("תבנית קיימת, האם לעדכן?", "CI3GS Builder", "כן", "לא") == System.Windows.Forms.DialogResult.Yes) {

                            // This follows the same two-phase rule as for programs. Zeroing iRes
                            // lets the second call run with overwrite; declining keeps 3, skips it
                            // and plays the error sound.
                            iRes = 0;
                            bForceOverwrite = true;

                            // Chk info message.
                            strDbgMsg = "Overwriting approved by the user.";
                            Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                                Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                                "btnINFiles_FileAdd_Click", strDbgMsg ) ;
                        }

                        else {

                            // User's update abort. 
                            strScreenStatus = "עדכון תבנית בוטל ע\"י המשתמש...";

                            // Chk warning message.
                            strDbgMsg = "Deletion aborted by the user...";
                            Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Warning,
                                Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                                "btnINFiles_FileAdd_Click", strDbgMsg ) ;
                        }

                        break;

                    case (1) :

                        strScreenStatus = "טעות: אין נתונים לשמירה...";
                        break;

                    case (2) :

                        strScreenStatus = "תקלה: שם תבנית לא תקין...";
                        break;

                    case (0) :

                        // Success; proceed...
                        break;

                    default :

                        strScreenStatus = "תקלה כללית בשמירת התבנית...";
                        break;
                }

                // Action OK ?
                if ( iRes == 0) {

                    // 2nd phase checks ...
                    iRes = 0;
                    // The second phase can still report any code, including 3, so each one is
                    // mapped below.
                    iRes = INFile_iAddFromScreen(false, bForceOverwrite);

                    // 2nd phase fail ? 
                    switch (iRes) {

                        case (0) :

                            // Success; window feedback, refresh screen with data.
                            Screen_SetVals_INFilesInfo();
                            Screen_Update_INFile(false);
                            strScreenStatus = "תבנית חדשה נשמרה.";
                            break;

                        case (1) :

                            strScreenStatus = "טעות: אין נתונים לשמירה...";
                            break;

                        case (2) :

                            strScreenStatus = "תקלה: שם תבנית לא תקין...";
                            break;

                        case (3) :

                            strScreenStatus = "תקלה: תבנית בשם זה כבר קיימת...";
                            break;

                        default :

                            strScreenStatus = "תקלה כללית בשמירת התבנית...";
                            break;
                    }
                }

                // Enable Screen feedback. 
                stsMain_lblStatus.Text = strScreenStatus;

                // Plays OK sound ? Or error sound ?
                if ( iRes == 0 ) {

                    // The success sound plays only when both phases returned 0. A declined
                    // overwrite or any failure plays the error sound.
                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Success ) ;
                }
                else {

                    Utils.Sounds.Sounds.bSound ( Utils.Sounds.Sounds.SoundTypes.Error ) ;
                }

                // Chk info message.
                strDbgMsg = "End(Res=" + iRes.ToString() + ").";
                // Any non-zero result is logged as a warning, including a declined overwrite (3).
                Utils.DebugViewer.DebugView.Write ( (iRes==0 ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning) ,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFiles_FileAdd_Click", strDbgMsg ) ;
            }

            catch (Exception ex) {

                // Fatal error. 
                string strDbgMsg2 = "Fatal Error..." + ex.Message;
                // The outer catch only logs. The status label keeps its in-progress text, no sound
                // is played, and the entry may already be saved if the second call ran.
                Utils.DebugViewer.DebugView.Write ( Utils.DebugViewer.DebugView.MsgTypes.Error,
                    Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain",
                    "btnINFiles_FileAdd_Click", strDbgMsg2 ) ;
            }
        }

        #endregion
    }
}
