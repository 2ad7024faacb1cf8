using System;
using System.Linq;
using System.Windows.Forms;
using m_DbgViewer = WellaRia.Utils.DebugViewer.DebugView;
using MsgTypes = WellaRia.Utils.DebugViewer.DebugView.MsgTypes;
using MsgSubTypes = WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes;

namespace WellaRia
{
    public partial class frmMain
    {
        //------------------Prototypes------------------------
        private bool Certificate_Config_bSetVals()
        {
            // Copies both certificate settings from the screen into the configuration array. An
            // enabled certificate is added and a disabled one is removed by its bank name. Returns
            // true only when the screen read and both array updates all succeed.
            try
            {
                bool bRet, bRetEx;
                CertificateSingleToEdit sCrt;
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                // Build Function Params
                bRet = true;

                //-------------------------------

                sCrt = new CertificateSingleToEdit(0);

                // A failed screen read does not stop the method. The array updates below still run
                // with whatever m_sCertificatesToEdit holds, and the failure shows only in the
                // returned value.
                bRet = Certificate_Screen_bGetVals();
                strRet = "Get Certificates-Vals from Screen " + (bRet ? "OK - " : "Failure...") + "(" + m_sCertificatesToEdit.ToString() + ").";
                m_DbgViewer.Write(bRet ? MsgTypes.Info : MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                // Handle 'Discount'-Certificate
                sCrt = m_sCertificatesToEdit.sDiscount;
                if (sCrt.bEnable == true)
                {
                    bRetEx = Certificate_Config_bItemAdd(sCrt.sCrtItem, true);
                    strRet = "Set GUI-\"Discount\"-Certificate into";
                }
                else
                {
                    // Removal goes by strBankName alone, so a disabled certificate is dropped from
                    // the array whatever its other fields hold.
                    bRetEx = Certificate_Config_bItemDel(sCrt.sCrtItem.strBankName);
                    strRet = "Remove GUI-\"Discount\"-Certificate from";
                }
                // Accumulated with &= instead of returning early, so the BLL certificate is still
                // handled after a Discount failure, and any single false makes the whole result
                // false.
                bRet &= bRetEx;
                strRet += " \"FileConfig.Cfg.val.Certificates\" Array " + (bRetEx ? "OK - " : "Failure...") + "(" + sCrt.ToString() + ").";
                m_DbgViewer.Write(bRet ? MsgTypes.Info : MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                // Handle 'BLL'-Certificate
                sCrt = m_sCertificatesToEdit.sBLL;
                if (sCrt.bEnable == true)
                {
                    bRetEx = Certificate_Config_bItemAdd(sCrt.sCrtItem, true);
                    strRet = "Set GUI-\"BLL\"-Certificate into";
                }
                else
                {
                    // Same rule as for Discount: removal is keyed by bank name only.
                    bRetEx = Certificate_Config_bItemDel(sCrt.sCrtItem.strBankName);
                    strRet = "Remove GUI-\"BLL\"-Certificate from";
                }
                bRet &= bRetEx;
                strRet += " \"FileConfig.Cfg.val.Certificates\" Array " + (bRetEx ? "OK - " : "Failure...") + "(" + sCrt.ToString() + ").";
                m_DbgViewer.Write(bRet ? MsgTypes.Info : MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                // Build Return Message
                strRet = "End(" + (bRet ? "OK)." : "Failure)...");
                m_DbgViewer.Write(bRet ? MsgTypes.InfoEx : MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                // Return Function Success
                return bRet;

            } // try

            catch (Exception exErr)
            {
                string strError = "Fatal error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
                // Any exception skips the remaining steps. A certificate not yet reached keeps its
                // previous array state, and the caller only sees false.
                return false;
            } // catch
        } // Certificate_Config_bSetVals()

        //----------------------------------------------
        private void tbxCertificate_Discount_Password_TextChanged(object sender, EventArgs e)
        {
            // Shows the password length, never its content, in the label beside the box. "abc"
            // gives "(3)", and empty or null text gives "(0)".
            try
            {
                int iLen = 0;
                string strPassLen = "";
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                //Initialize
                iLen = 0;
                strPassLen = "";

                // Get length of the password
                iLen = (string.IsNullOrEmpty(this.tbxCertificate_Discount_Password.Text) ? "" : this.tbxCertificate_Discount_Password.Text).Length;
                strPassLen = "(" + iLen.ToString() + ")";

                this.lblCertificate_Discount_Password.Text = strPassLen;

                strRet = "End(PassLen=" + iLen.ToString() + ").";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // tbxCertificate_Discount_Password_TextChanged()

        //----------------------------------------------
        private void lblCertificate_Discount_Password_DoubleClick(object sender, EventArgs e)
        {
            // Reveals the Discount password for two seconds when the label is double-clicked with
            // Ctrl held.
            try
            {
                bool bIsCtrlKeyDown, bChar;
                string strShowPass;
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                bIsCtrlKeyDown = false;
                bChar = false;

                //check if CTRL key was pressed
                bIsCtrlKeyDown = ((Control.ModifierKeys & Keys.Control) == Keys.Control);

                // The password is revealed only on a double-click made while Ctrl is held. A plain
                // double-click only writes the log line.
                bChar = bIsCtrlKeyDown;

                //-------------------------------
                strRet = "KeyPress Check: ";
                strRet += bChar ? "ON - " : "OFF...";
                strRet += bIsCtrlKeyDown ? "Ctrl ON)." : "Ctrl OFF).";
                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                // Afterwards the mask is always set to '*', whatever PasswordChar held before the
                // double-click.
                if (bChar == true)
                {
                    //show password
                    this.tbxCertificate_Discount_Password.PasswordChar = '\0';
                    // Refresh paints the unmasked text now. Without it the change would only be
                    // drawn after the sleep, when the mask is already back, and nothing would be
                    // seen.
                    this.tbxCertificate_Discount_Password.Refresh();

                    // Sleep blocks the UI thread for 2000 ms, so the form takes no input and does
                    // not repaint until the password is masked again.
                    System.Threading.Thread.Sleep(2000);

                    //hide password
                    this.tbxCertificate_Discount_Password.PasswordChar = '*';
                } // if (bChar == true)

                //-------------------------------
                strShowPass = bChar ? "ON" : "OFF";
                strRet = "End(Display " + strShowPass + ").";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // lblCertificate_Discount_Password_DoubleClick()

        //----------------------------------------------
        private void cbxCertificate_Discount_En_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the group box disables every control inside it, so the Discount fields can
            // be edited only while the checkbox is ticked.
            try
            {
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                gbxCertificate_Discount.Enabled = cbxCertificate_Discount_En.Checked;

                //-------------------------------
                strRet = "End(" + (gbxCertificate_Discount.Enabled ? "ON" : "OFF") + ").";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // cbxCertificate_Discount_En_CheckedChanged()

        //----------------------------------------------
        private void btnCertificate_Discount_PathBrowse_Click(object sender, EventArgs e)
        {
            // "." marks "no usable folder found yet". It is replaced further down by the process's
            // current directory.
            const string tcDefInitDir = ".";

            try
            {
                // Decalre Mein Vars
                char cDirSep;
                System.IO.FileInfo dirFile;
                string strInitFileName, strInitDir, strIn, strRet, strFile;

                // Create File-Dialog Object
                System.Windows.Forms.OpenFileDialog oDlg = new System.Windows.Forms.OpenFileDialog();

                //-------------------------------
                strRet = "Start.";
                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                // Init dirs & files to defaults
                strInitFileName = "---";        // Use empty in case of errors...
                // "---" is what the dialog's file-name box shows when the current path does not
                // name an existing file.
                strInitDir = tcDefInitDir;      // hard-code it till get to the app dir...

                //-------------------------------
                // Get initial file&dir from current password-file
                if (!String.IsNullOrWhiteSpace(this.tbxCertificate_Discount_Path.Text) == true)
                {
                    try
                    {
                        // Initialize with current password-file path+name
                        strIn = this.tbxCertificate_Discount_Path.Text.Trim();

                        // Check end-of-path...
                        cDirSep = strIn.Last<char>();

                        // Check if last char is Dir-Spearator/Alt OR NO a file...
                        if ((System.IO.Path.HasExtension(strIn) == false) &&
                                (cDirSep != System.IO.Path.DirectorySeparatorChar) && (cDirSep != System.IO.Path.AltDirectorySeparatorChar))
                            strIn += System.IO.Path.DirectorySeparatorChar;

                        // A path with no extension and no trailing separator gets a separator
                        // appended, so FileInfo treats it as a folder. "C:\certs" becomes
                        // "C:\certs\", giving an empty Name and DirectoryName "C:\certs".
                        // "C:\certs\a.pfx" keeps Name "a.pfx" and DirectoryName "C:\certs".
                        dirFile = new System.IO.FileInfo(strIn);

                        // Check if name
                        strIn = dirFile.Name;
                        // The file name is taken only when that file exists. Otherwise "---"
                        // stays.
                        strInitFileName = (!String.IsNullOrWhiteSpace(strIn) && (dirFile.Exists == true)) ? strIn.Trim() : strInitFileName;

                        // Check if path
                        strIn = dirFile.DirectoryName;
                        // A folder that does not exist falls back to ".", which is resolved to the
                        // current directory below.
                        strInitDir = ((!String.IsNullOrWhiteSpace(strIn) && dirFile.Directory.Exists == true)) ? strIn.Trim() : ".";

                        //-------------------------------
                        // Update state
                        strRet = "Initial Dir - \"" + strInitDir + "\" , Initial File - \"" + strInitFileName + "\".";
                        m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
                    } // try
                    catch (Exception exErr1)
                    {
                        // Text the path APIs reject, for instance invalid characters, lands here.
                        // The dialog still opens with the defaults, and the click does not fail.
                        strInitFileName = "---";    // Use empty
                        strInitDir = ".";           // hard-code it till get to the app dir...
                        strRet = "Failure getting initial Dir & Filename..." + exErr1.Message;
                        m_DbgViewer.Write(MsgTypes.Warning, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
                    } // catch

                } // if

                //-------------------------------
                // Complete evetual missing path using current directory if needed...
                // Check if to complete the curr-Dir
                if (strInitDir == ".")
                {
                    try
                    {
                        // This is the process working directory, which need not be the
                        // application's folder. If it cannot be read, the dialog gets "." as it
                        // is.
                        strInitDir = System.IO.Directory.GetCurrentDirectory();
                    } // try
                    catch
                    {
                        strInitDir = ".";
                    } // catch
                } // if (strInitDir == ".")

                //-------------------------------
                // Set the Open File-Dialog with defaults
                oDlg.InitialDirectory = strInitDir; // Default folder
                oDlg.FileName = strInitFileName;    // Default File-Name
                // With both checks on, the dialog returns OK only for an existing file in an
                // existing folder. The text box therefore never gets the name of a file that is
                // not there.
                oDlg.CheckFileExists = true;
                oDlg.CheckPathExists = true;
                oDlg.Title = "חתימה דיגיטלית - דיסקונט";

                // Show Dialog and get The Result
                // Using START folder set above
                if (oDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Cancel skips this block and leaves the text box unchanged.
                    strFile = oDlg.FileName;

                    // Check if no Name?
                    if (String.IsNullOrWhiteSpace(strFile) == false)
                    {
                        // Cleanup but preserve dir setting style
                        strFile = strFile.Trim(); // Clenup white spaces

                        try
                        {
                            dirFile = new System.IO.FileInfo(strFile);
                            // FullName turns the choice into an absolute path. If that fails, the
                            // text box is cleared so that it never holds a half-built path.
                            strFile = dirFile.FullName;
                        } // try
                        catch
                        {
                            strFile = "";
                        } // catch
                    } // if (String.IsNullOrWhiteSpace(strFile) == false)
                    else
                    {
                        strFile = "";
                    } // if/else (String.IsNullOrWhiteSpace(strFile) == false)

                    // Update the path text-box
                    this.tbxCertificate_Discount_Path.Text = strFile;
                } // if (oDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)

                //-------------------------------
                // Build Return Message
                strRet = "End.";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // btnCertificate_Discount_PathBrowse_Click()

        //----------------------------------------------
        private void tbxCertificate_Discount_Path_MouseHover(object sender, EventArgs e)
        {
            try
            {
                string strTooltipInfo;
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
                
                //-------------------------------
                strTooltipInfo = this.tbxCertificate_Discount_Path.Text;

                // Check if to display
                if (String.IsNullOrWhiteSpace(strTooltipInfo) == false)
                {
                    strTooltipInfo = "נתיב קובץ חתימה:" + "\r\n" + strTooltipInfo;
                    // Shown for 2 s, appears 1 s after the pointer rests, and 0.5 s before another
                    // tooltip when the pointer moves on.
                    toolTip_General_01.AutoPopDelay = 2000;         // milliseconds
                    toolTip_General_01.InitialDelay = 1000;         // milliseconds
                    toolTip_General_01.ReshowDelay = 500;           // milliseconds
                    toolTip_General_01.IsBalloon = true;
                    toolTip_General_01.ShowAlways = true;
                    // SetToolTip registers the text with the control so it comes back on later
                    // hovers, and Show displays it at once. ShowAlways lets it appear even while
                    // the form is inactive.
                    toolTip_General_01.SetToolTip(this.tbxCertificate_Discount_Path, strTooltipInfo);
                    // The balloon is placed at the box's right edge (x = Width) and a tenth of its
                    // height down. Integer division gives 2 px for a 20 px high box.
                    toolTip_General_01.Show(strTooltipInfo, this.tbxCertificate_Discount_Path, this.tbxCertificate_Discount_Path.Width, ((this.tbxCertificate_Discount_Path.Height) / 10));
                } // if (String.IsNullOrWhiteSpace(strTooltipInfo) == false)
                else
                {
                    // With an empty path the tooltip is hidden and ShowAlways is turned off, so no
                    // empty balloon appears.
                    toolTip_General_01.ShowAlways = false;
                    toolTip_General_01.Hide(this.tbxCertificate_Discount_Path);
                } // if/else (String.IsNullOrWhiteSpace(strTooltipInfo) == false)
                
                //-------------------------------
                strRet = "End.";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // tbxCertificate_Discount_Path_MouseHover()

        //----------------------------------------------
        private void tbxCertificate_Discount_Path_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                this.toolTip_General_01.ShowAlways = false;
                // Leaving the box hides the tooltip at once instead of waiting for AutoPopDelay to
                // run out.
                this.toolTip_General_01.Hide(this.tbxCertificate_Discount_Path);

                //-------------------------------
                strRet = "End.";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // tbxCertificate_Discount_Path_MouseLeave()

        //----------------------------------------------
        private void tbxCertificate_BLL_Password_TextChanged(object sender, EventArgs e)
        {
            // Same as the Discount handler: only the length is shown, "(0)" for empty or null
            // text.
            try
            {
                int iLen = 0;
                string strPassLen = "";
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                //Initialize
                iLen = 0;
                strPassLen = "";

                // Get length of the password
                iLen = (string.IsNullOrEmpty(this.tbxCertificate_BLL_Password.Text) ? "" : this.tbxCertificate_BLL_Password.Text).Length;
                strPassLen = "(" + iLen.ToString() + ")";

                this.lblCertificate_BLL_Password.Text = strPassLen;

                strRet = "End(PassLen=" + iLen.ToString() + ").";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // tbxCertificate_BLL_Password_TextChanged()

        //----------------------------------------------
        private void lblCertificate_BLL_Password_DoubleClick(object sender, EventArgs e)
        {
            // Same as the Discount handler: Ctrl plus double-click reveals the BLL password for
            // two seconds.
            try
            {
                bool bIsCtrlKeyDown, bChar;
                string strShowPass;
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                bIsCtrlKeyDown = false;
                bChar = false;

                //check if CTRL key was pressed
                bIsCtrlKeyDown = ((Control.ModifierKeys & Keys.Control) == Keys.Control);

                bChar = bIsCtrlKeyDown;

                //-------------------------------
                strRet = "KeyPress Check: ";
                strRet += bChar ? "ON - " : "OFF...";
                strRet += bIsCtrlKeyDown ? "Ctrl ON)." : "Ctrl OFF).";
                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                // The mask is always set back to '*' afterwards, whatever PasswordChar held
                // before.
                if (bChar == true)
                {
                    //show password
                    this.tbxCertificate_BLL_Password.PasswordChar = '\0';
                    // Forces the unmasked text to paint before the blocking sleep. Without it
                    // nothing visible would change.
                    this.tbxCertificate_BLL_Password.Refresh();

                    // Blocks the UI thread for 2000 ms. The form takes no input and does not
                    // repaint until the mask is back.
                    System.Threading.Thread.Sleep(2000);

                    //hide password
                    this.tbxCertificate_BLL_Password.PasswordChar = '*';
                } // if (bChar == true)

                //-------------------------------
                strShowPass = bChar ? "ON" : "OFF";
                strRet = "End(Display " + strShowPass + ").";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.Event, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // lblCertificate_BLL_Password_DoubleClick()

        //----------------------------------------------
        private void cbxCertificate_BLL_En_CheckedChanged(object sender, EventArgs e)
        {
            // Enabling the group box follows the checkbox, which locks or unlocks every BLL field
            // at once.
            try
            {
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                gbxCertificate_BLL.Enabled = cbxCertificate_BLL_En.Checked;

                //-------------------------------
                strRet = "End(" + (gbxCertificate_BLL.Enabled ? "ON" : "OFF") + ").";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // cbxCertificate_BLL_En_CheckedChanged()

        //----------------------------------------------
        private void btnCertificate_BLL_PathBrowse_Click(object sender, EventArgs e)
        {
            // Same path handling as the Discount browse button. "." marks a missing folder and is
            // later resolved to the current directory.
            const string tcDefInitDir = ".";

            try
            {
                // Decalre Mein Vars
                char cDirSep;
                System.IO.FileInfo dirFile;
                string strInitFileName, strInitDir, strIn, strRet, strFile;

                // Create File-Dialog Object
                System.Windows.Forms.OpenFileDialog oDlg = new System.Windows.Forms.OpenFileDialog();

                //-------------------------------
                strRet = "Start.";
                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                // Init dirs & files to defaults
                strInitFileName = "---";        // Use empty in case of errors...
                strInitDir = tcDefInitDir;      // hard-code it till get to the app dir...

                //-------------------------------
                // Get initial file&dir from current password-file
                if (!String.IsNullOrWhiteSpace(this.tbxCertificate_BLL_Path.Text) == true)
                {
                    try
                    {
                        // Initialize with current password-file path+name
                        strIn = this.tbxCertificate_BLL_Path.Text.Trim();

                        // Check end-of-path...
                        cDirSep = strIn.Last<char>();

                        // Check if last char is Dir-Spearator/Alt OR NO a file...
                        if ((System.IO.Path.HasExtension(strIn) == false) &&
                                (cDirSep != System.IO.Path.DirectorySeparatorChar) && (cDirSep != System.IO.Path.AltDirectorySeparatorChar))
                            strIn += System.IO.Path.DirectorySeparatorChar;

                        // The separator was appended to an extension-less path, so FileInfo reads
                        // it as a folder with an empty Name.
                        dirFile = new System.IO.FileInfo(strIn);

                        // Check if name
                        strIn = dirFile.Name;
                        // The file name is taken only when that file exists. Otherwise the dialog
                        // shows "---".
                        strInitFileName = (!String.IsNullOrWhiteSpace(strIn) && (dirFile.Exists == true)) ? strIn.Trim() : strInitFileName;

                        // Check if path
                        strIn = dirFile.DirectoryName;
                        // A folder that does not exist falls back to ".".
                        strInitDir = ((!String.IsNullOrWhiteSpace(strIn) && dirFile.Directory.Exists == true)) ? strIn.Trim() : ".";

                        //-------------------------------
                        // Update state
                        strRet = "Initial Dir - \"" + strInitDir + "\" , Initial File - \"" + strInitFileName + "\".";
                        m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
                    } // try
                    catch (Exception exErr1)
                    {
                        // Invalid path text resets the defaults, and the dialog still opens.
                        strInitFileName = "---";    // Use empty
                        strInitDir = ".";           // hard-code it till get to the app dir...
                        strRet = "Failure getting initial Dir & Filename..." + exErr1.Message;
                        m_DbgViewer.Write(MsgTypes.Warning, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
                    } // catch
                } // if

                //-------------------------------
                // Complete evetual missing path using current directory if needed...
                // Check if to complete the curr-Dir
                if (strInitDir == ".")
                {
                    try
                    {
                        strInitDir = System.IO.Directory.GetCurrentDirectory();
                    } // try
                    catch
                    {
                        strInitDir = ".";
                    } // catch
                } // if (strInitDir == ".")

                //-------------------------------
                // Set the Open File-Dialog with defaults
                oDlg.InitialDirectory = strInitDir; // Default folder
                oDlg.FileName = strInitFileName;    // Default File-Name
                // Only an existing file in an existing folder lets the dialog return OK.
                oDlg.CheckFileExists = true;
                oDlg.CheckPathExists = true;
                oDlg.Title = "חתימה דיגיטלית - בינלאומי";

                // Show Dialog and get The Result
                // Using START folder set above
                if (oDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Cancel skips this block and keeps the current text.
                    strFile = oDlg.FileName;

                    // Check if no Name?
                    if (String.IsNullOrWhiteSpace(strFile) == false)
                    {
                        // Cleanup but preserve dir setting style
                        strFile = strFile.Trim(); // Clenup white spaces

                        try
                        {
                            dirFile = new System.IO.FileInfo(strFile);
                            // Stored as an absolute path. If that fails, the text box is cleared.
                            strFile = dirFile.FullName;
                        } // try
                        catch
                        {
                            strFile = "";
                        } // catch
                    } // if (String.IsNullOrWhiteSpace(strFile) == false)
                    else
                    {
                        strFile = "";
                    } // if/else (String.IsNullOrWhiteSpace(strFile) == false)

                    // Update the path text-box
                    this.tbxCertificate_BLL_Path.Text = strFile;
                } // if (oDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)

                //-------------------------------
                // Build Return Message
                strRet = "End.";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // btnCertificate_BLL_PathBrowse_Click()
        
        //----------------------------------------------
        private void tbxCertificate_BLL_Path_MouseHover(object sender, EventArgs e)
        {
            // Same tooltip rules as the Discount path box: balloon at the right edge, hidden when
            // the path is empty.
            try
            {
                string strTooltipInfo;
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                strTooltipInfo = this.tbxCertificate_BLL_Path.Text;

                // Check if to display
                if (String.IsNullOrWhiteSpace(strTooltipInfo) == false)
                {
                    strTooltipInfo = "נתיב קובץ חתימה:" + "\r\n" + strTooltipInfo;
                    toolTip_General_01.AutoPopDelay = 2000;         // milliseconds
                    toolTip_General_01.InitialDelay = 1000;         // milliseconds
                    toolTip_General_01.ReshowDelay = 500;           // milliseconds
                    toolTip_General_01.IsBalloon = true;
                    toolTip_General_01.ShowAlways = true;
                    toolTip_General_01.SetToolTip(this.tbxCertificate_BLL_Path, strTooltipInfo);
                    // The x offset is the box width and the y offset is Height / 10 by integer
                    // division, e.g. 2 px for a 20 px box.
                    toolTip_General_01.Show(strTooltipInfo, this.tbxCertificate_BLL_Path, this.tbxCertificate_BLL_Path.Width, ((this.tbxCertificate_BLL_Path.Height) / 10));
                } // if (String.IsNullOrWhiteSpace(strTooltipInfo) == false)
                else
                {
                    toolTip_General_01.ShowAlways = false;
                    toolTip_General_01.Hide(this.tbxCertificate_BLL_Path);
                } // if/else (String.IsNullOrWhiteSpace(strTooltipInfo) == false)
                
                //-------------------------------
                strRet = "End.";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // tbxCertificate_BLL_Path_MouseHover()

        //----------------------------------------------
        private void tbxCertificate_BLL_Path_MouseLeave(object sender, EventArgs e)
        {
            // Hides the tooltip at once when the pointer leaves the box.
            try
            {
                string strRet = "Start.";

                m_DbgViewer.Write(MsgTypes.InfoEx, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);

                //-------------------------------
                this.toolTip_General_01.ShowAlways = false;
                this.toolTip_General_01.Hide(this.tbxCertificate_BLL_Path);
                
                //-------------------------------
                strRet = "End.";
                m_DbgViewer.Write(MsgTypes.Info, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strRet);
            } // try
            catch (Exception exErr)
            {
                string strError = "Fatal Error..." + exErr.Message;
                m_DbgViewer.Write(MsgTypes.Error, MsgSubTypes.None, this.GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, strError);
            } // catch
        } // tbxCertificate_BLL_Path_MouseLeave()

    } //public partial class frmMain...
} // namespace WellaRia
