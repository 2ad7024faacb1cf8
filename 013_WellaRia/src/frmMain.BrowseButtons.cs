/*
 * Button handlers for the main form let the user pick input, output, archive and PathSafe paths
 * through an OpenFileDialog, and load a keyboard program for editing. Each browse handler follows
 * the same path: it seeds the dialog from its text box, falls back to the process working
 * directory, shows the dialog, normalises the accepted path and writes it back into the same text
 * box. Folder-style browsers turn off CheckFileExists so the user can accept a placeholder name
 * inside the wanted folder, and then keep only the folder part. PathSafe browsers require an
 * existing file and keep its full path. The program-edit handler searches the shared configuration
 * list DalriNia.FileConfig.cfg.val.KbdPrgs by ID, stores the match in m_sKbdPrgToEdit and
 * refreshes the screen, while every handler logs start and end through DebugView and catches all
 * exceptions itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using WellaRia.Utils.DebugViewer;
using WellaRia.Utils.Sounds;
using Sounds = WellaRia.Utils.Sounds.Sounds;
using DebugView = WellaRia.Utils.DebugViewer.DebugView;

using DalriNia;
namespace WellaRia
{
    public partial class frmMain : Form
    {
        #region Buttons Click methods...
        #region Input Files methods...
        /// <summary>
        /// Lets the user choose an input file or folder for tbxINFiles_FilePath. An existing chosen
        /// file is kept as its full path. Any other accepted name is reduced to its folder plus a
        /// trailing backslash, so the box may end up holding either a file path or a folder path.
        /// </summary>
        private void btnINFiles_FilePathBrowse_Click(Object sender, EventArgs e)
        {
            // The outer try wraps the whole handler, so an unexpected exception is logged as an
            // error and the handler returns instead of letting it reach the WinForms event loop.
            try
            {   
                #region Local Vars...
                string strDirName;
                string strFileName;
                string strDescription;

                FileInfo fiT;
                // A new dialog is built on each click, so every setting below is applied again
                // each time and nothing carries over between clicks.
                OpenFileDialog OpenFileDialog = new OpenFileDialog();
                #endregion

                #region Code...
                strDescription = "Start.";
                // Each handler logs Start and End entries tagged with the form name and with the
                // current method name, which is obtained by reflection.
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);

                // These are the defaults for an empty or unusable text box: "---" goes into the
                // dialog's file-name box, and "." marks that no folder was found, which the check
                // further down replaces with the working directory.
                strFileName = "---";
                strDirName = ".";

                if (!String.IsNullOrWhiteSpace(tbxINFiles_FilePath.Text))
                {
                    try
                    {
                        strFileName = tbxINFiles_FilePath.Text.Trim();
                        // FileInfo only parses the text and does not open anything. Malformed
                        // text, such as illegal path characters, can throw here, and the catch
                        // below then restores the defaults.
                        fiT = new FileInfo(strFileName);

                        strFileName = fiT.Name;
                        // The name is kept only if the file exists. For example, "C:\In\a.txt"
                        // with a.txt present gives the name "a.txt" and the folder "C:\In". If
                        // a.txt is missing, the name becomes "---", but the folder is still used
                        // when it exists.
                        strFileName = (!String.IsNullOrWhiteSpace(strFileName) && fiT.Exists ? strFileName.Trim() : "---");
                        strDirName = fiT.DirectoryName;
                        // When DirectoryName is null or blank, for example for a root path, the &&
                        // short-circuits before fiT.Directory is touched.
                        strDirName = (!String.IsNullOrWhiteSpace(strDirName) && fiT.Directory.Exists ? strDirName.Trim() : ".");

                        strDescription = "Initial Dir - \"" + strDirName + "\" , Initial File - \"" + strFileName + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                    catch (Exception ex)
                    {
                        strFileName = "---";
                        strDirName = ".";
                        strDescription = "Failure getting initial Dir & Filename..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                }
                
                // The "." sentinel is the only signal that no usable folder was found. The working
                // directory is used instead, and if even that call throws, the dialog is given "."
                // unchanged.
                if (strDirName == ".")
                {
                    try
                    {
                        strDirName = Directory.GetCurrentDirectory();
                    }
                    catch
                    {
                        strDirName = ".";
                    }
                }

                OpenFileDialog.InitialDirectory = strDirName;
                OpenFileDialog.FileName = strFileName;

                // CheckFileExists is off so the user can confirm a name that does not exist. This
                // is how a folder is picked with a file dialog: navigate into the folder and
                // accept the placeholder name. CheckPathExists still makes the dialog reject a
                // folder part that does not exist.
                OpenFileDialog.CheckFileExists = false;
                OpenFileDialog.CheckPathExists = true;
                // The title only labels the dialog for the user and has no effect on how the
                // result is processed.
                OpenFileDialog.Title = "אנא בחר\\י קובץ או ספריית קלט...";

                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    strFileName = OpenFileDialog.FileName;

                    if (!String.IsNullOrWhiteSpace(strFileName))
                    {
                        strFileName = strFileName.Trim();
                        try
                        {
                            fiT = new FileInfo(strFileName);

                            // Worked case: the user opens C:\Data and accepts "---". FileName is
                            // then "C:\Data\---", which does not exist, so DirectoryName "C:\Data"
                            // is taken and a backslash is appended, giving "C:\Data\". Choosing an
                            // existing file keeps its full path instead.
                            if (fiT.Exists)
                                strFileName = fiT.FullName;
                            else
                            {
                                strFileName = fiT.DirectoryName;
                                // A DirectoryName that already ends in a separator, such as "C:\"
                                // for a file in a drive root, is left as is. If DirectoryName is
                                // null or blank, the else branch still appends to it, and
                                // concatenating null in C# gives just the separator, so the result
                                // is a lone backslash.
                                if (!String.IsNullOrWhiteSpace(strFileName))
                                {
                                    if (!strFileName.EndsWith("\\") && !strFileName.EndsWith("/"))
                                        strFileName += "\\";
                                }
                                else
                                    strFileName += "\\";
                            }
                        }
                        catch
                        {
                            // Any parse failure clears the text box rather than leaving a
                            // half-processed path in it.
                            strFileName = "";
                        }
                    }
                    else
                        strFileName = "";

                    // The text box is written only when the dialog returns OK. Cancelling leaves
                    // the previous value untouched.
                    tbxINFiles_FilePath.Text = strFileName;
                }

                // The End entry is logged whether the dialog was accepted or cancelled.
                strDescription = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                #endregion
            }
            #region Catch Exception...
            catch (Exception e2)
            {
                String strMsg = "Fatal Error..." + e2.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strMsg);
            }
            #endregion
        }

        /// <summary>
        /// Lets the user choose a folder for tbxINFiles_AccFields_Path. Unlike the input file
        /// browser, the result is always the folder of the accepted name, even when that name is an
        /// existing file.
        /// </summary>
        private void btnINFiles_AccFields_PathBrowse_Click(Object sender, EventArgs e)
        {
            try
            {
                #region Local Vars...
                string strDirName;
                string strFileName;
                string strDescription;

                FileInfo fiT;
                OpenFileDialog OpenFileDialog = new OpenFileDialog();
                #endregion

                #region Code...
                strDescription = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);

                strFileName = "---";
                strDirName = ".";

                if (!String.IsNullOrWhiteSpace(tbxINFiles_AccFields_Path.Text))
                {
                    try
                    {
                        strFileName = tbxINFiles_AccFields_Path.Text.Trim();
                        // Last() cannot fail here: the text passed IsNullOrWhiteSpace, so at least
                        // one character remains after Trim.
                        char cLast = strFileName.Last();
                        // A stored folder path has no extension and may lack a trailing separator,
                        // so one is appended to make FileInfo treat the whole text as the folder.
                        // For example, "C:\Out" becomes "C:\Out\", which gives an empty Name, the
                        // placeholder "---" and DirectoryName "C:\Out". Without this step,
                        // "C:\Out" would be read as a file "Out" in "C:\". A folder whose name
                        // contains a dot, such as "C:\Out.v2", has an extension and is still read
                        // as a file.
                        if (  (!Path.HasExtension(strFileName)) && 
                                (cLast != Path.DirectorySeparatorChar) && (cLast != Path.AltDirectorySeparatorChar)
                           )
                            strFileName += Path.DirectorySeparatorChar;

                        fiT = new FileInfo(strFileName);
                        strFileName = fiT.Name;
                        // In the usual folder case Name is empty, so the name becomes "---". Only
                        // a stored path to an existing file yields a real name here.
                        strFileName = (!String.IsNullOrWhiteSpace(strFileName) && fiT.Exists ? strFileName.Trim() : "---");
                        strDirName = fiT.DirectoryName;
                        strDirName = (!String.IsNullOrWhiteSpace(strDirName) && fiT.Directory.Exists ? strDirName.Trim() : ".");

                        strDescription = "Initial Dir - \"" + strDirName + "\" , Initial File - \"" + strFileName + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                    catch (Exception ex)
                    {
                        strFileName = "---";
                        strDirName = ".";
                        strDescription = "Failure getting initial Dir & Filename..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                }

                if (strDirName == ".")
                {
                    try
                    {
                        strDirName = Directory.GetCurrentDirectory();
                    }
                    catch
                    {
                        strDirName = ".";
                    }
                }

                OpenFileDialog.InitialDirectory = strDirName;
                OpenFileDialog.FileName = strFileName;

                OpenFileDialog.CheckFileExists = false;
                OpenFileDialog.CheckPathExists = true;
                // The dialog is used here to reach a folder, so the accepted name matters only for
                // its folder part.
                OpenFileDialog.Title = "אנא בחר\\י ספריית קבצי פלט...";

                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    strFileName = OpenFileDialog.FileName;

                    if (!String.IsNullOrWhiteSpace(strFileName))
                    {
                        strFileName = strFileName.Trim();
                        try
                        {
                            fiT = new FileInfo(strFileName);
                            // Only the folder of the accepted name is kept, with a separator added
                            // if missing. A null or blank DirectoryName becomes "." here, rather
                            // than the lone separator the input file browser produces.
                            strFileName = fiT.DirectoryName;
                            if (!String.IsNullOrWhiteSpace(strFileName))
                            {
                                if (!strFileName.EndsWith("" + Path.DirectorySeparatorChar) && !strFileName.EndsWith("" + Path.AltDirectorySeparatorChar))
                                    strFileName += Path.DirectorySeparatorChar;
                            }
                            else
                                strFileName = ".";                            
                        }
                        catch
                        {
                            // A parse failure clears the text box.
                            strFileName = "";
                        }
                    }
                    else
                        strFileName = "";

                    tbxINFiles_AccFields_Path.Text = strFileName;
                }

                strDescription = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                #endregion
            }
            #region Catch Exception...
            catch (Exception e2)
            {
                String strMsg = "Fatal Error..." + e2.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strMsg);
            }
            #endregion
        }

        /// <summary>
        /// Lets the user pick an existing file for tbxINFiles_AccFields_PathSafe and stores that
        /// file's full path.
        /// </summary>
        private void btnINFiles_AccFields_PathSafeBrowse_Click(Object sender, EventArgs e)
        {
            try
            {
                #region Local Vars...
                string strDirName;
                string strFileName;
                string strDescription;

                FileInfo fiT;
                OpenFileDialog OpenFileDialog = new OpenFileDialog();
                #endregion

                #region Code...
                strDescription = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);

                // The default name is empty here rather than "---", because the dialog below only
                // accepts files that exist.
                strFileName = "";
                strDirName = ".";

                if (!String.IsNullOrWhiteSpace(tbxINFiles_AccFields_PathSafe.Text))
                {
                    try
                    {
                        strFileName = tbxINFiles_AccFields_PathSafe.Text.Trim();
                        fiT = new FileInfo(strFileName);

                        strFileName = fiT.Name;
                        // A stored path whose file is gone still seeds the dialog's folder when
                        // that folder exists, but the file-name box is left blank.
                        strFileName = (!String.IsNullOrWhiteSpace(strFileName) && fiT.Exists ? strFileName.Trim() : "");
                        strDirName = fiT.DirectoryName;
                        strDirName = (!String.IsNullOrWhiteSpace(strDirName) && fiT.Directory.Exists ? strDirName.Trim() : ".");

                        strDescription = "Initial Dir - \"" + strDirName + "\" , Initial File - \"" + strFileName + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                    catch (Exception ex)
                    {
                        strFileName = "";
                        strDirName = ".";
                        strDescription = "Failure getting initial Dir & Filename..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                }

                if (strDirName == ".")
                {
                    try
                    {
                        strDirName = Directory.GetCurrentDirectory();
                    }
                    catch
                    {
                        strDirName = ".";
                    }
                }

                OpenFileDialog.InitialDirectory = strDirName;
                OpenFileDialog.FileName = strFileName;

                // CheckFileExists is on, so the dialog itself refuses names of files that do not
                // exist.
                OpenFileDialog.CheckFileExists = true;
                OpenFileDialog.CheckPathExists = true;
                OpenFileDialog.Title = "אנא בחר\\י קובץ כספת...";

                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    strFileName = OpenFileDialog.FileName;

                    if (!String.IsNullOrWhiteSpace(strFileName))
                    {
                        strFileName = strFileName.Trim();
                        try
                        {
                            fiT = new FileInfo(strFileName);

                            // Existence is tested again after the dialog closes. A file that is
                            // gone by then leaves the text box empty instead of holding a dead
                            // path.
                            strFileName = fiT.Exists ? fiT.FullName : "";
                        }
                        catch
                        {
                            strFileName = "";
                        }
                    }
                    else
                        strFileName = "";

                    tbxINFiles_AccFields_PathSafe.Text = strFileName;
                }

                strDescription = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                #endregion
            }
            #region Catch Exception...
            catch (Exception e2)
            {
                String strMsg = "Fatal Error..." + e2.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strMsg);
            }
            #endregion
        }

        /// <summary>
        /// Shows a message box with the fixed text "2"; no form state is read or changed.
        /// </summary>
        private void btnINFiles_FileExampleShow_Click(Object sender, EventArgs e)
        {
            MessageBox.Show("2");
        }
        #endregion

        #region Output Files methods...
        /// <summary>
        /// Lets the user choose the output folder for tbxOUTFiles_Path. The result is the folder of
        /// the accepted name plus a trailing backslash, whether or not that name exists, so a
        /// picked file is reduced to its folder.
        /// </summary>
        private void btnOUTFiles_BrowsePath_Click(Object sender, EventArgs e)
        {
            try
            {
                #region Local Vars...
                string strDirName;
                string strFileName;
                string strDescription;

                FileInfo fiT;
                OpenFileDialog OpenFileDialog = new OpenFileDialog();
                #endregion

                #region Code...
                strDescription = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);

                strFileName = "---";
                strDirName = ".";

                // The value normally stored here ends in a backslash, such as "C:\Out\", which
                // gives an empty Name, so the dialog opens in that folder with the "---"
                // placeholder. Unlike the AccFields and archive browsers, no separator is appended
                // here, so a value without one is read as a file in its parent folder.
                if (!String.IsNullOrWhiteSpace(tbxOUTFiles_Path.Text))
                {
                    try
                    {
                        strFileName = tbxOUTFiles_Path.Text.Trim();
                        fiT = new FileInfo(strFileName);

                        strFileName = fiT.Name;
                        strFileName = (!String.IsNullOrWhiteSpace(strFileName) && fiT.Exists ? strFileName.Trim() : "---");
                        strDirName = fiT.DirectoryName;
                        strDirName = (!String.IsNullOrWhiteSpace(strDirName) && fiT.Directory.Exists ? strDirName.Trim() : ".");

                        strDescription = "Initial Dir - \"" + strDirName + "\" , Initial File - \"" + strFileName + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                    catch (Exception ex)
                    {
                        strFileName = "---";
                        strDirName = ".";
                        strDescription = "Failure getting initial Dir & Filename..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                }
                
                // The working directory is used as the fallback start folder, just as in the input
                // browsers.
                if (strDirName == ".")
                {
                    try
                    {
                        strDirName = Directory.GetCurrentDirectory();
                    }
                    catch
                    {
                        strDirName = ".";
                    }
                }

                OpenFileDialog.InitialDirectory = strDirName;
                OpenFileDialog.FileName = strFileName;

                OpenFileDialog.CheckFileExists = false;
                OpenFileDialog.CheckPathExists = true;
                OpenFileDialog.Title = "אנא בחר\\י ספריית פלט...";

                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    strFileName = OpenFileDialog.FileName;

                    if (!String.IsNullOrWhiteSpace(strFileName))
                    {
                        strFileName = strFileName.Trim();
                        try
                        {
                            fiT = new FileInfo(strFileName);
                            // As in the input file browser, a null or blank DirectoryName turns
                            // into a lone backslash through the else branch.
                            strFileName = fiT.DirectoryName;
                            if (!String.IsNullOrWhiteSpace(strFileName))
                            {
                                if (!strFileName.EndsWith("\\") && !strFileName.EndsWith("/"))
                                    strFileName += "\\";
                            }
                            else
                                strFileName += "\\";
                        }
                        catch
                        {
                            // A parse failure clears the text box.
                            strFileName = "";
                        }
                    }
                    else
                        strFileName = "";

                    tbxOUTFiles_Path.Text = strFileName;
                }

                strDescription = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                #endregion
            }
            #region Catch Exception...
            catch (Exception e2)
            {
                String strMsg = "Fatal Error..." + e2.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strMsg);
            }
            #endregion
        }

        /// <summary>
        /// Lets the user pick an existing file for tbxOUTFiles_PathSafe, with the same seeding,
        /// dialog checks and result handling as the input PathSafe browser.
        /// </summary>
        private void btnOUTFiles_BrowsePathSafe_Click(Object sender, EventArgs e)
        {
            try
            {
                #region Local Vars...
                string strDirName;
                string strFileName;
                string strDescription;

                FileInfo fiT;
                OpenFileDialog OpenFileDialog = new OpenFileDialog();
                #endregion

                #region Code...
                strDescription = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);

                strFileName = "";
                strDirName = ".";

                if (!String.IsNullOrWhiteSpace(tbxOUTFiles_PathSafe.Text))
                {
                    try
                    {
                        strFileName = tbxOUTFiles_PathSafe.Text.Trim();
                        fiT = new FileInfo(strFileName);

                        strFileName = fiT.Name;
                        // The name is seeded only for an existing file. Otherwise it stays empty,
                        // because the dialog will require a real file anyway.
                        strFileName = (!String.IsNullOrWhiteSpace(strFileName) && fiT.Exists ? strFileName.Trim() : "");
                        strDirName = fiT.DirectoryName;
                        strDirName = (!String.IsNullOrWhiteSpace(strDirName) && fiT.Directory.Exists ? strDirName.Trim() : ".");

                        strDescription = "Initial Dir - \"" + strDirName + "\" , Initial File - \"" + strFileName + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                    catch (Exception ex)
                    {
                        strFileName = "";
                        strDirName = ".";
                        strDescription = "Failure getting initial Dir & Filename..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                }

                if (strDirName == ".")
                {
                    try
                    {
                        strDirName = Directory.GetCurrentDirectory();
                    }
                    catch
                    {
                        strDirName = ".";
                    }
                }

                OpenFileDialog.InitialDirectory = strDirName;
                OpenFileDialog.FileName = strFileName;

                OpenFileDialog.CheckFileExists = true;
                OpenFileDialog.CheckPathExists = true;
                OpenFileDialog.Title = "אנא בחר\\י קובץ כספת...";

                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    strFileName = OpenFileDialog.FileName;

                    if (!String.IsNullOrWhiteSpace(strFileName))
                    {
                        strFileName = strFileName.Trim();
                        try
                        {
                            fiT = new FileInfo(strFileName);
                            // A file that no longer exists after the dialog closes clears the text
                            // box.
                            strFileName = fiT.Exists ? fiT.FullName : "";
                        }
                        catch
                        {
                            strFileName = "";
                        }
                    }
                    else
                        strFileName = "";

                    tbxOUTFiles_PathSafe.Text = strFileName;
                }

                strDescription = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                #endregion
            }
            #region Catch Exception...
            catch (Exception e2)
            {
                String strMsg = "Fatal Error..." + e2.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strMsg);
            }
            #endregion
        }
        #endregion

        #region IO Files methods...
        /// <summary>
        /// Lets the user choose an archive folder for tbxIOFiles_ArchivePath. It uses the same
        /// separator-appending seeding and folder-only result as the AccFields browser, with "."
        /// when the accepted name has no folder part.
        /// </summary>
        private void btnIOFiles_BrowseArchivePath_Click(Object sender, EventArgs e)
        {
            try
            {
                #region Local Vars...
                string strDirName;
                string strFileName;
                string strDescription;

                FileInfo fiT;
                OpenFileDialog OpenFileDialog = new OpenFileDialog();
                #endregion

                #region Code...
                strDescription = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);

                strFileName = "---";
                strDirName = ".";

                if (!String.IsNullOrWhiteSpace(tbxIOFiles_ArchivePath.Text))
                {
                    try
                    {
                        strFileName = tbxIOFiles_ArchivePath.Text.Trim();
                        // Last() runs only on trimmed, non-blank text, so it always has a
                        // character to return. A path with no extension and no trailing separator
                        // gets one, so that FileInfo reads the text as a folder rather than as a
                        // file in its parent.
                        char cLast = strFileName.Last();
                        if ( (!Path.HasExtension(strFileName)) && 
                              (cLast != Path.DirectorySeparatorChar) && (cLast != Path.AltDirectorySeparatorChar) 
                           )
                            strFileName += Path.DirectorySeparatorChar;

                        fiT = new FileInfo(strFileName);
                        strFileName = fiT.Name;
                        // When the seeded text is a folder, Name is empty and the placeholder
                        // "---" fills the dialog's file-name box.
                        strFileName = (!String.IsNullOrWhiteSpace(strFileName) && fiT.Exists ? strFileName.Trim() : "---");
                        strDirName = fiT.DirectoryName;
                        strDirName = (!String.IsNullOrWhiteSpace(strDirName) && fiT.Directory.Exists ? strDirName.Trim() : ".");

                        strDescription = "Initial Dir - \"" + strDirName + "\" , Initial File - \"" + strFileName + "\".";
                        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                    catch (Exception ex)
                    {
                        strFileName = "---";
                        strDirName = ".";
                        strDescription = "Failure getting initial Dir & Filename..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                    }
                }

                if (strDirName == ".")
                {
                    try
                    {
                        strDirName = Directory.GetCurrentDirectory();
                    }
                    catch
                    {
                        strDirName = ".";
                    }
                }

                OpenFileDialog.InitialDirectory = strDirName;
                OpenFileDialog.FileName = strFileName;

                OpenFileDialog.CheckFileExists = false;
                OpenFileDialog.CheckPathExists = true;
                OpenFileDialog.Title = "אנא בחר\\י ספריית ארכיון הפקדות...";

                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    strFileName = OpenFileDialog.FileName;

                    if (!String.IsNullOrWhiteSpace(strFileName))
                    {
                        strFileName = strFileName.Trim();
                        try
                        {
                            fiT = new FileInfo(strFileName);
                            strFileName = fiT.DirectoryName;
                            if (!String.IsNullOrWhiteSpace(strFileName))
                            {
                                // The separator check uses both the platform's primary and
                                // alternate separator characters, so an existing trailing "/" is
                                // not doubled.
                                if (!strFileName.EndsWith("" + Path.DirectorySeparatorChar) && !strFileName.EndsWith("" + Path.AltDirectorySeparatorChar))
                                    strFileName += Path.DirectorySeparatorChar;
                            }
                            else
                                strFileName = ".";
                        }
                        catch
                        {
                            // A parse failure clears the text box.
                            strFileName = "";
                        }
                    }
                    else
                        strFileName = "";

                    tbxIOFiles_ArchivePath.Text = strFileName;
                }

                strDescription = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDescription);
                #endregion
            }
            #region Catch Exception...
            catch (Exception e2)
            {
                String strMsg = "Fatal Error..." + e2.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strMsg);
            }
            #endregion
        }
        #endregion
        
        #region Programs Info group...
        /// <summary>
        /// Looks up the program named in cmbPrgsInfo_PrgName, marks it for editing in
        /// m_sKbdPrgToEdit, refreshes the program part of the screen and reports the outcome
        /// through the status bar and a sound.
        /// </summary>
        private void btnPrgsInfo_PrgEdit_Click(Object sender, EventArgs e)
        {
            try
            {   
                #region Local Vars...            
                Boolean bOK, bExists;
                String strMsg, strName, strDebugTestDescription;
                DalriNia.FileConfig.KbdPrg sKbdPrg;
                #endregion

                #region Code...
                strDebugTestDescription = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDebugTestDescription);

                stsMain_lblStatus.Text = "מכין עדכון תוכנית...";
                // Refresh repaints the status strip immediately. The handler runs on the UI
                // thread, so the label would otherwise not redraw until the handler returns.
                stsMain.Refresh();

                bOK = true;
                bExists = false;
                strMsg = "";
                // Both the typed name and each program ID are lowercased before comparing, so the
                // match ignores case. An empty combo text matches only a program whose ID is
                // empty.
                strName = cmbPrgsInfo_PrgName.Text.ToLower();

                sKbdPrg = new DalriNia.FileConfig.KbdPrg(0);
                // The edit state is replaced before the search, so any previous selection is
                // discarded even when the lookup fails.
                m_sKbdPrgToEdit = new KbdPrgToEdit(0);

                // KbdPrgs is reached through the type name DalriNia.FileConfig, so it is state
                // shared beyond this form. The loop only reads it and stops at the first matching
                // entry.
                foreach (DalriNia.FileConfig.KbdPrg sKbdPrgT in DalriNia.FileConfig.cfg.val.KbdPrgs)
                {
                    if (sKbdPrgT.strID.ToLower() == strName)
                    {
                        sKbdPrg = sKbdPrgT;
                        bExists = true;
                        break;
                    }
                }

                // On a miss, m_sKbdPrgToEdit keeps the fresh value made above, and this method
                // does not set its bEnable flag.
                if (!bExists)
                {
                    bOK = false;
                    strMsg = "שגיאה: תוכנית לא קיימת...";
                    strDebugTestDescription = "Program not found...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDebugTestDescription);
                }

                if (bOK)
                {
                    // Only a found program is stored and enabled for editing.
                    m_sKbdPrgToEdit.sKbdPrg = sKbdPrg;
                    m_sKbdPrgToEdit.bEnable = true;
                }

                if (bOK)
                {
                    strMsg = "התוכנית מוכנה לעדכון.";
                }
                // Screen_Update_Prg runs whether or not the program was found, so the screen
                // reflects the new edit state in both cases.
                Screen_Update_Prg(true);

                stsMain_lblStatus.Text = strMsg;
                // The sound follows bOK, and the status text is set just before it, so the message
                // and the sound always report the same outcome.
                if (bOK) WellaRia.Utils.Sounds.Sounds.bSound(Sounds.SoundTypes.Success);
                else WellaRia.Utils.Sounds.Sounds.bSound(Sounds.SoundTypes.Error);

                strDebugTestDescription = "End (bOK=" + bOK + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strDebugTestDescription);
                #endregion
            }
            #region Catch Exception...
            catch (Exception e2)
            {
                // An exception anywhere here, including inside Screen_Update_Prg, is only logged.
                // The status label may then still show the preparing message set at the start.
                String strMsg = "Fatal Error..." + e2.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, this.Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strMsg);
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
