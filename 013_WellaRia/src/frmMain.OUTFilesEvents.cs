/*
 * Event handlers for the main form. Most of them work on the OUT file templates held in the shared
 * configuration CI3FXCfgFile.cfg.val; the rest handle form load and close, combo selections and
 * the cheque-field grid. Each handler follows the same pattern: log "Start", show a progress text
 * in stsMain, run its steps while a success flag holds, then set the final status text, play a
 * success or error sound and log the result. Edit and New fill m_sOUTFileToEdit and hand it to
 * Screen_Update_OUTFile. Delete, delete-all and add change IOFiles.Files_OUT and then call
 * Screen_SetVals_OUTFilesInfo. Every handler catches all exceptions and only logs them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalleRo;
using Microsoft.Win32;

using WellaRia.Utils.DebugViewer;
using WellaRia.Utils.Sounds;

using CI3FXCfgFile = DalriNia.FileConfig;



namespace WellaRia
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Loads the OUT file named in cmbOUTFilesInfo_FileName into m_sOUTFileToEdit for editing,
        /// then redraws the edit area through Screen_Update_OUTFile. The result is reported through
        /// the status label, a sound and a debug log entry.
        /// </summary>
        private void btnOUTFilesInfo_FileEdit_Click(object sender, EventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileEdit_Click", strDbgMsg);
                // The progress text is set, and the strip repainted, before the lookup so the user
                // sees it while the handler runs.
                this.stsMain_lblStatus.Text = "מכין עדכון תבנית...";
                // Refresh redraws the status strip at once. Without it the new text would only
                // show after the handler returns, when it has already been replaced.
                this.stsMain.Refresh();

                bool bToDo;

                bool bFileFound;

                string strErrMsg;

                
                // Start.
                bToDo = true;
                bFileFound = false;
                strErrMsg = "";
                
                // Get the OUT file.
                string strKey = this.cmbOUTFilesInfo_FileName.Text.Trim().ToLower();
                // Placeholder value. It is only copied into m_sOUTFileToEdit when a match sets
                // bFileFound.
                CI3FXCfgFile.IOFiles_OUTFile sOUTFile = new CI3FXCfgFile.IOFiles_OUTFile(0);
                // m_sOUTFileToEdit is reset to a blank object before the search. A failed lookup
                // therefore leaves no earlier entry enabled for editing.
                this.m_sOUTFileToEdit = new OUTFileToEdit(0);
                // Linear scan that stops at the first match. Any later entry with the same
                // normalised name is never selected.
                foreach (CI3FXCfgFile.IOFiles_OUTFile cur in CI3FXCfgFile.cfg.val.IOFiles.Files_OUT)
                {
                    if (cur.strName.Trim().ToLower() == strKey)
                    {
                        sOUTFile = cur;
                        bFileFound = true;
                        break;
                    }
                }
                if (!bFileFound)
                // The OUTFile does not exist.
                {
                    bToDo = false;
                    strErrMsg = "שגיאה: תבנית לא קיימת...";
                    strDbgMsg = "OUTFile not found...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileEdit_Click", strDbgMsg);
                }
                else
                {
                    // Data object to edit - set.
                    this.m_sOUTFileToEdit.sOUTFile = sOUTFile;
                    // bEnable marks the object as holding a real entry. It is only set on a
                    // successful match.
                    this.m_sOUTFileToEdit.bEnable = true;
                }

                if (bToDo)
                {
                    // On success the ready text replaces the empty message. On failure the
                    // not-found message set above is kept for the status label.
                    strErrMsg = "התבנית מוכנה לעדכון.";
                }

                // Runs on both outcomes, so after a miss the screen is redrawn from the blank
                // m_sOUTFileToEdit.
                Screen_Update_OUTFile(true);
                this.stsMain_lblStatus.Text = strErrMsg;

                if (bToDo)
                {
                    WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Success);
                }
                else
                {
                    WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Error);
                }

                strDbgMsg = "End (";
                strDbgMsg += bToDo ? "OK)." : "Error)...";

                DebugView.Write(bToDo ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error,
                    DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileEdit_Click", strDbgMsg);
            }
            catch (Exception ex)
            {
                // An exception only gets logged. The status label keeps the progress text and no
                // sound plays.
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileEdit_Click", strErrMsg);

                return;
            }
        }

        /// <summary>
        /// Deletes the OUT file named in the combo from Files_OUT, after a yes/no confirmation. It
        /// then calls Screen_SetVals_OUTFilesInfo so the info controls are rebuilt without it.
        /// </summary>
        private void btnOUTFilesInfo_FileDel_Click(object sender, EventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileDel_Click", strDbgMsg);
                this.stsMain_lblStatus.Text = "מוחק תבנית...";
                this.stsMain.Refresh();

                bool bToDo;

                bool bFileFound;

                string strErrMsg;


                // Start.
                bToDo = true;
                bFileFound = false;
                strErrMsg = "";

                // Get the OUT file.
                CI3FXCfgFile.IOFiles_OUTFile sOUTFile = new CI3FXCfgFile.IOFiles_OUTFile(0);
                strErrMsg = "";
                // Same trimmed, case-insensitive match as the edit handler. Only the first
                // matching entry is removed.
                string strKey = this.cmbOUTFilesInfo_FileName.Text.Trim().ToLower();
                foreach (CI3FXCfgFile.IOFiles_OUTFile cur in CI3FXCfgFile.cfg.val.IOFiles.Files_OUT)
                {
                    if (cur.strName.Trim().ToLower() == strKey)
                    {
                        sOUTFile = cur;
                        bFileFound = true;
                        break;
                    }
                }
                if (!bFileFound)
                // The OUTFile does not exist.
                {
                    bToDo = false;
                    strErrMsg = "שגיאה: תבנית לא קיימת...";
                    // The normalised key is logged so a failed lookup shows exactly which text was
                    // searched for.
                    strDbgMsg = "OUTFile not found (\"" + strKey + "\")...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileDel_Click", strDbgMsg);
                }

                if (bToDo)
                // Ask the user if to delete the file.
                {

                    // The confirmation is shown only when a match was found. Any result other than
                    // DialogResult.Yes, including closing the box, cancels the delete.
                    if (CustomMsgBox.Show("מחיקת תבנית.\n\nהאם את\\ה בטוח\\ה?", "CI3GS Builder", "כן", "לא") !=
                        DialogResult.Yes)
                    {
                        bToDo = false;
                        strErrMsg = "מחיקה בוטלה ע\"י המשתמש...";
                        strDbgMsg = "Deletion aborted by the user...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileDel_Click", strDbgMsg);
                    }
                }

                if (bToDo)
                {
                    // The inner try keeps a removal failure inside this handler. It becomes a
                    // status message and an error sound instead of reaching the outer catch, which
                    // would only log it.
                    try
                    {
                        // Removes the entry found by the scan from the shared configuration list.
                        CI3FXCfgFile.cfg.val.IOFiles.Files_OUT.Remove(
                                sOUTFile);
                    }
                    catch (Exception ex)
                    {
                        bToDo = false;
                        strErrMsg = "שגיאה: מחיקה נכשלה...";
                        strDbgMsg = "OUTFile remove error..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileDel_Click", strDbgMsg);
                    }
                }

                if (bToDo)
                // OK.
                {
                    // The info controls are rebuilt only after a successful removal. After a
                    // cancel or a failure the screen is left unchanged.
                    Screen_SetVals_OUTFilesInfo();
                    strErrMsg = "התבנית נמחקה.";
                }

                // Shows the last message set on the path taken: not found, cancelled, failed or
                // deleted.
                this.stsMain_lblStatus.Text = strErrMsg;

                if (bToDo)
                {
                    WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Success);
                }
                else
                {
                    WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Error);
                }

                strDbgMsg = "End (";
                strDbgMsg += bToDo ? "OK)." : "Error)...";

                DebugView.Write(bToDo ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, 
                    DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileDel_Click", strDbgMsg);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FileDel_Click", strErrMsg);

                return;
            }
        }

        /// <summary>
        /// Empties Files_OUT after a yes/no confirmation, then rebuilds the OUT file info controls.
        /// m_sOUTFileToEdit is not touched here.
        /// </summary>
        private void btnOUTFilesInfo_FilesDelAll_Click(object sender, EventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FilesDelAll_Click", strDbgMsg);
                this.stsMain_lblStatus.Text = "מוחק את כל התבניות...";
                this.stsMain.Refresh();

                bool bToDo;

                string strErrMsg;


                // Start.
                bToDo = true;
                strErrMsg = "";
                // bToDo is always true at this point. The check only keeps the same step layout as
                // the other handlers.
                if (bToDo)
                // Ask the user if to delete the files.
                {

                    // Any answer other than Yes leaves the list intact and ends with the cancel
                    // message and an error sound.
                    if (CustomMsgBox.Show("מחיקת כל התבניות.\n\nהאם את\\ה בטוח\\ה?", "CI3GS Builder", "כן", "לא") !=
                        DialogResult.Yes)
                    {
                        bToDo = false;
                        strErrMsg = "מחיקת כל התבניות בוטלה ע\"י המשתמש...";
                        strDbgMsg = "Deletion aborted by the user...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FilesDelAll_Click", strDbgMsg);
                    }
                }

                if (bToDo)
                {
                    try
                    {
                        // Clear removes every OUT file entry in one call, so there is no per-item
                        // lookup as in the single delete.
                        CI3FXCfgFile.cfg.val.IOFiles.Files_OUT.Clear();
                    }
                    catch (Exception ex)
                    {
                        bToDo = false;
                        strErrMsg = "שגיאה: מחיקת כל התבניות נכשלה...";
                        strDbgMsg = "OUTFiles remove error..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FilesDelAll_Click", strDbgMsg);
                    }
                }

                if (bToDo)
                // OK.
                {
                    // Called only after a successful Clear, so the combo and details reflect the
                    // empty list.
                    Screen_SetVals_OUTFilesInfo();
                    strErrMsg = "כל התבניות נמחקו.";
                }

                this.stsMain_lblStatus.Text = strErrMsg;

                if (bToDo)
                {
                    WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Success);
                }
                else
                {
                    WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Error);
                }

                strDbgMsg = "End (";
                strDbgMsg += bToDo ? "OK)." : "Error)...";

                DebugView.Write(bToDo ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, 
                    DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FilesDelAll_Click", strDbgMsg);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFilesInfo_FilesDelAll_Click", strErrMsg);

                return;
            }
        }

        /// <summary>
        /// Starts a new OUT file by giving Screen_Update_OUTFile a blank m_sOUTFileToEdit. It does
        /// not touch Files_OUT, and it reports success unless an exception is thrown.
        /// </summary>
        private void btnOUTFiles_FileNew_Click(object sender, EventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                    DebugView.MsgSubTypes.None, "frmMain", "btnOUTFiles_FileNew_Click", strDbgMsg);
                this.stsMain_lblStatus.Text = "מכין תבנית חדשה...";
                this.stsMain.Refresh();

                // Data object to edit - new blank.
                this.m_sOUTFileToEdit = new OUTFileToEdit(0);

                // Passes false, unlike the edit handler, which passes true after loading an
                // existing entry.
                Screen_Update_OUTFile(false);

                WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Success);
                this.stsMain_lblStatus.Text = "תבנית חדשה מוכנה.";

                strDbgMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFiles_FileNew_Click", strDbgMsg);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFiles_FileNew_Click", strErrMsg);

                return;
            }
        }

        /// <summary>
        /// Saves the OUT file on screen in two calls to OUTFile_iAddFromScreen: a check pass first,
        /// then the real save. Result codes, as handled here: 0 ok, 1 no data, 2 invalid name, 3
        /// name already exists, anything else a general error.
        /// </summary>
        private void btnOUTFiles_FileAdd_Click(object sender, EventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, 
                    DebugView.MsgSubTypes.None, "frmMain", "btnOUTFiles_FileAdd_Click", strDbgMsg);
                this.stsMain_lblStatus.Text = "שומר תבנית...";
                this.stsMain.Refresh();

                // Should save be performed.
                int iRes = 0;

                // Should save overwrite - if file exists.
                bool bOverwrite = false;

                string strErrMsg = "";

                // Check if OUTFile already exists.
                // Don't save.
                iRes = OUTFile_iAddFromScreen(true, false);
                switch (iRes)
                // File exists...
                {
                    // Overwrite?
                    case 3:
                        // If the user says Yes, iRes goes back to 0 and bOverwrite is set, so the
                        // save pass runs with overwriting allowed. If not, iRes stays 3, the save
                        // is skipped and the handler ends with an error sound.
                        if (CustomMsgBox.Show("תבנית קיימת, האם לעדכן?", "CI3GS Builder", "כן", "לא") == DialogResult.Yes)
                        // Yes. Do overwrite.
                        {
                            // Do overwrite.
                            iRes = 0;
                            bOverwrite = true;

                            strDbgMsg = "Overwriting approved by the user.";
                            DebugView.Write(DebugView.MsgTypes.InfoEx, 
                                DebugView.MsgSubTypes.None, "frmMain", "btnOUTFiles_FileAdd_Click", strDbgMsg);
                        }
                        else
                        {
                            strErrMsg = "עדכון תבנית בוטל ע\"י המשתמש...";
                            strDbgMsg = "Deletion aborted by the user...";
                            DebugView.Write(DebugView.MsgTypes.Warning, 
                                DebugView.MsgSubTypes.None, "frmMain", "btnOUTFiles_FileAdd_Click", strDbgMsg);
                        }
                        break;
                    // No data to save.
                    case 1:
                        strErrMsg = "טעות: אין נתונים לשמירה...";
                        break;
                    // Invalid name.
                    case 2:
                        strErrMsg = "תקלה: שם תבנית לא תקין...";
                        break;
                    // A clean check leaves strErrMsg empty; the save pass below sets the final
                    // message.
                    case 0:
                        break;
                    default:
                        strErrMsg = "תקלה כללית בשמירת התבנית...";
                        break;
                }

                if (iRes == 0)
                // Ok or overwrite - do save the data from the Screen.
                {
                    // Now do save.
                    iRes = OUTFile_iAddFromScreen(false, bOverwrite);
                    switch (iRes)
                    {
                        // OK.
                        case 0:
                            // The info controls are rebuilt first so the saved entry appears
                            // there, then the edit area is redrawn with false, the same call the
                            // New handler uses.
                            Screen_SetVals_OUTFilesInfo();
                            Screen_Update_OUTFile(false);
                            strErrMsg = "תבנית חדשה נשמרה.";
                            break;
                        // No data to save.
                        case 1:
                            strErrMsg = "טעות: אין נתונים לשמירה...";
                            break;
                        // Invalid name.
                        case 2:
                            strErrMsg = "תקלה: שם תבנית לא תקין...";
                            break;
                        // Reached when the save pass reports an existing name although this
                        // handler did not approve an overwrite.
                        case 3:
                            strErrMsg = "תקלה: תבנית בשם זה כבר קיימת...";
                            break;
                        default:
                            strErrMsg = "תקלה כללית בשמירת התבנית...";
                            break;
                    }
                }

                this.stsMain_lblStatus.Text = strErrMsg;

                // The sound and the log level follow the final iRes. A refused overwrite ends with
                // 3 and plays the error sound.
                if (iRes == 0)
                {
                    WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Success);
                }
                else
                {
                    WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Error);
                }

                // The final result code is logged, so a failed save shows which code stopped it.
                strDbgMsg = "End(Res=" + iRes + ").";

                DebugView.Write(iRes == 0 ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, 
                    DebugView.MsgSubTypes.None, "frmMain", "btnOUTFiles_FileAdd_Click", strDbgMsg);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "btnOUTFiles_FileAdd_Click", strErrMsg);

                return;
            }
        }

        /// <summary>
        /// Form start-up. It initialises the ZalleRoAPI layer, resets the screen, opens the
        /// configuration through the Open button's handler and then copies the option values into
        /// the controls.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                // ### GS: INIT ###
                ZalleRoAPI.initApiIgnoreOtherCopies();
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "frmMain_Load", strDbgMsg);

                // The controls are cleared and put in their starting state before the open, so the
                // open handler fills a clean screen.
                Screen_Clear();
                Screen_SetState(true);
                // This ready text is shown before the open runs; the Open button's handler may
                // replace it.
                this.stsMain_lblStatus.Text = "מערכת יצירת קובץ אתחול ל- CI3GS מוכנה לפעולה.";

                // Do open from system path.
                this.btnOpen.PerformClick();

                // Init the screen i/p for the options.
                this.cbxDupMerge.Checked = CI3FXCfgFile.cfg.val.IOFiles.bDupMerge;
                this.LoadOptionFields2Gui();

                strDbgMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "frmMain_Load", strDbgMsg);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "frmMain_Load", strErrMsg);

                return;
            }
        }

        /// <summary>
        /// On close, asks whether to save the configuration. If the user says Yes and XML_eSave
        /// fails, the close is cancelled. After a successful save, or if the user declines, the
        /// form closes.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "frmMain_FormClosing", strDbgMsg);

                // bToDo stays true unless a requested save fails. It alone decides whether
                // e.Cancel keeps the form open.
                bool bToDo = true;

                if (CustomMsgBox.Show("האם לשמור את הנתונים?", "CI3GS Builder", "כן", "לא") == DialogResult.Yes)
                {
                    strDbgMsg = "Overwriting approved by the user.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "frmMain_FormClosing", strDbgMsg);

                    // XML_eSave reports success only as XMLFileStatus.OK; any other status
                    // counts as a failed save and keeps the form open so the user can retry
                    // instead of losing the edits.
                    if (XML_eSave() != CI3FXCfgFile.XMLFileStatus.OK)
                    {
                        strDbgMsg = "Overwriting failed...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "frmMain_FormClosing", strDbgMsg);

                        bToDo = false;
                        stsMain_lblStatus.Text = "טעות בשמירת קובץ תצורה...";
                        this.stsMain.Refresh();

                        WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.Error);
                    }
                    else
                    {
                        strDbgMsg = "Overwriting OK.";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "frmMain_FormClosing", strDbgMsg);
                    }
                }
                else
                {
                    // Declining the save is not an error: bToDo stays true and the application
                    // closes without writing the configuration.
                    strDbgMsg = "Saving aborted by the user...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmMain", "frmMain_FormClosing", strDbgMsg);
                }

                if (bToDo)
                {
                    // On the closing path, DebugView is disposed and the exit sound is played
                    // before the form goes.
                    e.Cancel = false;
                    DebugView.Dispose();
                    WellaRia.Utils.Sounds.Sounds.bSound(WellaRia.Utils.Sounds.Sounds.SoundTypes.ExitApp);
                }
                else
                {
                    // Keeps the form open so the user can correct the problem and close again.
                    e.Cancel = true;
                }

                strDbgMsg = "End";
                strDbgMsg += e.Cancel ? "(Canceled)..." : "(Exiting App).";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "frmMain_FormClosing", strDbgMsg);
            }
            catch (Exception ex)
            {
                // If an exception is thrown before e.Cancel is assigned, the handler returns
                // without changing it.
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "frmMain_FormClosing", strErrMsg);

                return;
            }
        }

        /// <summary>
        /// Shows the description and keyboard template of the program chosen in
        /// cmbPrgsInfo_PrgName. The program is found in KbdPrgs by a case-insensitive match on
        /// strID.
        /// </summary>
        private void cmbPrgsInfo_PrgName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "frmMain", "cmbPrgsInfo_PrgName_SelectedIndexChanged", strDbgMsg);
                
                // Both texts start empty, so when no program matches, the two labels are cleared.
                string strDesc = "";
                string strIniFileDesc = "";

                // Only lower-cased, not trimmed, unlike the file-name combos. Leading or trailing
                // spaces in the combo text prevent a match.
                string strKey = this.cmbPrgsInfo_PrgName.Text.ToLower();
                foreach (CI3FXCfgFile.KbdPrg cur in CI3FXCfgFile.cfg.val.KbdPrgs)
                {
                    if (cur.strID.ToLower() == strKey)
                    {
                        strDesc = Prg_strGetDescriptionHeb(cur);
                        // The template field is shown through its ToString form.
                        strIniFileDesc = cur.strKbdTemplate.ToString();

                        break;
                    }
                }

                this.lblPrgsInfo_PrgDetails.Text = strDesc;
                this.lblPrgsInfo_KbdTemplate.Text = strIniFileDesc;
                
                strDbgMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain", "cmbPrgsInfo_PrgName_SelectedIndexChanged", strDbgMsg);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "cmbPrgsInfo_PrgName_SelectedIndexChanged", strErrMsg);

                return;
            }
        }

        /// <summary>
        /// Shows the description of the input file chosen in cmbINFilesInfo_FileName. The file is
        /// found in Files_IN by a trimmed, case-insensitive name match.
        /// </summary>
        private void cmbINFilesInfo_FileName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "cmbINFilesInfo_FileName_SelectedIndexChanged", strDbgMsg);
                
                string strDesc = "";

                string strKey = this.cmbINFilesInfo_FileName.Text.Trim().ToLower();
                foreach (CI3FXCfgFile.IOFiles_INFile cur in CI3FXCfgFile.cfg.val.IOFiles.Files_IN)
                {
                    if (cur.strName.Trim().ToLower() == strKey)
                    {
                        // Stops at the first match; the text comes from
                        // INFile_strGetDescriptionHeb.
                        strDesc = INFile_strGetDescriptionHeb(cur);
                        break;
                    }
                }

                // The same text goes to both the label and the text box. With no match, both are
                // cleared.
                this.lblINFilesInfo_FileDetails.Text = strDesc;
                this.tbxINFilesInfo_FileDetails.Text = strDesc;

                strDbgMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmMain", "cmbINFilesInfo_FileName_SelectedIndexChanged", strDbgMsg);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmMain", "cmbINFilesInfo_FileName_SelectedIndexChanged", strErrMsg);

                return;
            }
        }

        /// <summary>
        /// Shows the description of the OUT file chosen in cmbOUTFilesInfo_FileName. It uses the
        /// same trimmed, case-insensitive match as the edit and delete handlers, and clears the
        /// label when nothing matches.
        /// </summary>
        private void cmbOUTFilesInfo_FileName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "cmbOUTFilesInfo_FileName_SelectedIndexChanged", strDbgMsg);

                string strDesc = "";

                string strKey = this.cmbOUTFilesInfo_FileName.Text.Trim().ToLower();
                foreach (CI3FXCfgFile.IOFiles_OUTFile cur in CI3FXCfgFile.cfg.val.IOFiles.Files_OUT)
                {
                    if (cur.strName.Trim().ToLower() == strKey)
                    {
                        strDesc = this.OUTFile_strGetDescriptionHeb(cur);
                        break;
                    }
                }

                this.lblOUTFilesInfo_FileDetails.Text = strDesc;

                strDbgMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmMain", "cmbOUTFilesInfo_FileName_SelectedIndexChanged", strDbgMsg);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmMain", "cmbOUTFilesInfo_FileName_SelectedIndexChanged", strErrMsg);

                return;
            }
        }

        #region ### DataGridView - Chq Flds Events ###

        /// <summary>
        /// Rebuilds the cheque-field grid for the parsing mode chosen in the combo, then refills it
        /// from the input file being edited.
        /// </summary>
        private void cmbINFiles_ParsingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string strDbgMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmMain", "cmbINFiles_ParsingMode_SelectedIndexChanged", strDbgMsg);

                // ByPos is only the default passed by reference; whether the combo text was
                // recognised is carried in bGotParsingMode to the grid init.
                CI3FXCfgFile.IOFiles_ParsingMode eParsingMode = CI3FXCfgFile.IOFiles_ParsingMode.ByPos;
                // The cast expects the event to come from a ComboBox. The following line treats a
                // null sender or an empty selection as an empty mode string.
                ComboBox cmb = (ComboBox)sender;
                string strParsingMode = (cmb != null && cmb.SelectedItem != null) ? (string)cmb.SelectedItem : "";
                bool bGotParsingMode = this.DgvChqFlds_bGetParsingModeFromCmb(strParsingMode, ref eParsingMode);
                // The grid is set up for the mode before any data is loaded, so the data below is
                // laid out for the new mode.
                this.DgvChqFlds_bInit(bGotParsingMode, eParsingMode);

                // Refills the grid from m_sINFileToEdit. Its bEnable flag and ChequeFields are
                // passed as they stand.
                this.DgvChqFlds_Data_bSetView(this.m_sINFileToEdit.bEnable, this.m_sINFileToEdit.sINFile.ChequeFields);

                strDbgMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmMain", "cmbINFiles_ParsingMode_SelectedIndexChanged", strDbgMsg);
            }
            catch (Exception ex)
            {
                string strErrMsg = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmMain", "cmbINFiles_ParsingMode_SelectedIndexChanged", strErrMsg);

                return;
            }
        }

        #endregion
    }
}
