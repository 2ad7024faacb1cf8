/*
 * Shows a dialog for viewing and editing a cheque's bank, branch, action code, account, cheque
 * number, amount, payment date and up to four optional fields, next to indicator labels for its
 * front, rear and M images. Values pass in and out through static properties, so a caller sets
 * them before the dialog is used and reads them back afterwards, and every instance shares them. A
 * constructor runs InitializeComponent and, in full mode, InitVars; the mobile constructor then
 * works out which images exist from the metadata's file paths. UpdateDisplay(false) checks the
 * static values and copies them onto the controls, while UpdateDisplay(true) first decides whether
 * the user changed any of the five identity fields and then copies the controls back. SetDlgView
 * applies the operation-mode settings to visibility and editability and paints the image
 * indicators, and showWarningDialog and adjustAmount handle the accept-or-reject prompt and amount
 * padding.
 */
using DalriNia;
using PRIRENIX.Utils;
using DebugViewer = PRIRENIX.Utils.DebugViewer;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;

namespace PRIRENIX
{
    public partial class frmChequeDetails : Form
    {
        #region General Dialog's Vars (Shared by all Operation Modes)

        #region (Properties:)

        /// <summary>
        /// Image type the indicator labels mark as current; SetDlgView gives the matching label a
        /// light green background, but only when that image's file exists. InitVars resets it to
        /// Fimg0.
        /// </summary>
        private DispImgTypes m_DispImg_eType = DispImgTypes.Fimg0;
        /// <summary>
        /// List of image types; InitVars gives it a new empty ArrayList, but a dialog built with
        /// bInitAll false has no initializer for it, so there it stays null.
        /// </summary>
        private ArrayList m_DispImg_arAvailTypes;
        /// <summary>
        /// Starts at -1, and InitVars sets it back to -1 on every full-mode construction.
        /// </summary>
        private int m_DispImg_iIdx = -1;

        /// <summary>
        /// The cheque properties in this region are static, so a value set for one dialog is seen
        /// by every instance and stays after the form closes; UpdateDisplay(false) reads them into
        /// the text boxes and UpdateDisplay(true) writes the edited text back into them.
        /// </summary>
        public static string strBankNo
        {
            get { return m_strBankNo; }
            set { m_strBankNo = value; }
        }

        public static string strBranchNo
        {
            get { return m_strBranch; }
            set { m_strBranch = value; }
        }

        public static string strActionCode
        {
            get { return m_strActionCode; }
            set { m_strActionCode = value; }
        }

        public static string strAccount
        {
            get { return m_strAccount; }
            set { m_strAccount = value; }
        }

        public static string strChequeNo
        {
            get { return m_strChequeNo; }
            set { m_strChequeNo = value; }
        }

        /// <summary>
        /// The amount is copied to and from tbxAmount as it stands; unlike the five identity
        /// fields, UpdateDisplay does not check its length before showing it.
        /// </summary>
        public static string strAmount
        {
            get { return m_strAmount; }
            set { m_strAmount = value; }
        }

        /// <summary>
        /// When true, UpdateDisplay(false) ignores dtmPaymentDate: it sets the date to now only if
        /// the GUI configuration asks for Today, and otherwise leaves the date control holding
        /// whatever value it already had.
        /// </summary>
        public static bool bPaymentDateInitBlank
        {
            get { return m_bPaymentDateInitBlank; }
            set { m_bPaymentDateInitBlank = value; }
        }

        /// <summary>
        /// The full-mode constructor overwrites this with DateTime.Now, so a caller who wants
        /// another date must assign it after creating the dialog, not before.
        /// </summary>
        public static DateTime dtmPaymentDate
        {
            get { return m_dtmPaymentDate; }
            set { m_dtmPaymentDate = value; }
        }

        public static string strDBIdNum
        {
            get { return m_strDBIdNum; }
            set { m_strDBIdNum = value; }
        }

        public static DalriNia.FileConfig.DocCheckEnTypes eDocCheck
        {
            get { return m_eDocCheck; }
            set { m_eDocCheck = value; }
        }

        /// <summary>
        /// Each optional field carries an enabled flag, a read-only flag, a label and a text;
        /// UpdateDisplay and SetDlgView treat all four the same way, each tied to the label and
        /// combo box with the same number.
        /// </summary>
        public static OptFieldTyp eOptField1
        {
            get { return m_eOptField1; }
            set { m_eOptField1 = value; }
        }

        public static OptFieldTyp eOptField2
        {
            get { return m_eOptField2; }
            set { m_eOptField2 = value; }
        }

        public static OptFieldTyp eOptField3
        {
            get { return m_eOptField3; }
            set { m_eOptField3 = value; }
        }

        public static OptFieldTyp eOptField4
        {
            get { return m_eOptField4; }
            set { m_eOptField4 = value; }
        }

        /// <summary>
        /// Partial makes SetDlgView hide the amount and payment date, and it also hides every
        /// optional field, because optional fields are shown only in Full mode.
        /// </summary>
        public static DlgOprMode_FieldDispTypes DlgOprMode_eFieldsDispTyp
        {
            get { return m_DlgOprMode_eFieldsDispTyp; }
            set { m_DlgOprMode_eFieldsDispTyp = value; }
        }

        /// <summary>
        /// When false, SetDlgView disables the identity boxes, amount and date, and leaves every
        /// optional field disabled whatever its own read-only flag says.
        /// </summary>
        public static bool DlgOprMode_eFieldsEditEn
        {
            get { return m_DlgOprMode_bFieldsEditEn; }
            set { m_DlgOprMode_bFieldsEditEn = value; }
        }

        public static bool DlgOprMode_PreMsgBox_bEn
        {
            get { return m_DlgOprMode_PreMsgBox_bEn; }
            set { m_DlgOprMode_PreMsgBox_bEn = value; }
        }

        public static MessageBoxButtons DlgOprMode_PreMsgBox_eButtons
        {
            get { return m_DlgOprMode_PreMsgBox_eButtons; }
            set { m_DlgOprMode_PreMsgBox_eButtons = value; }
        }

        public static string DlgOprMode_PreMsgBox_strCaption
        {
            get { return m_DlgOprMode_PreMsgBox_strCaption; }
            set { m_DlgOprMode_PreMsgBox_strCaption = value; }
        }

        public static string DlgOprMode_PreMsgBox_strText
        {
            get { return m_DlgOprMode_PreMsgBox_strText; }
            set { m_DlgOprMode_PreMsgBox_strText = value; }
        }

        public static int DlgOprMode_iFormTopMostMethode
        {
            get { return m_DlgOprMode_iFormTopMostMethode; }
            set { m_DlgOprMode_iFormTopMostMethode = value; }
        }

        /// <summary>
        /// Static result of the last account check; InitVars resets it to NYet on each full-mode
        /// construction, which discards the result left by any earlier dialog.
        /// </summary>
        public static Utils.Web.WebUtils.TransSafety DlgStatus_eLastAccountLimitedTestResult
        {
            get { return m_DlgStatus_eLastAccountLimitedTestResult; }
            set { m_DlgStatus_eLastAccountLimitedTestResult = value; }
        }

        public static string DbCompanyName { get; set; }
        #endregion (Properties:)

        #region (Test:)
        /// <summary>
        /// The full-mode constructor clears this to false.
        /// </summary>
        public static bool CMFillChequeCmd_bActivate
        {
            get { return m_CMFillChequeCmd_bActivate; }
            set { m_CMFillChequeCmd_bActivate = value; }
        }
        #endregion (Test:)
        #region (Auto Integration:)
        public static int IsAccountOK_iTimeoutMs
        {
            get { return m_IsAccountOK_iTimeoutMs; }
            set { m_IsAccountOK_iTimeoutMs = value; }
        }
        #endregion (Auto Integration:)

        #region (Server View - IMGs:)
        /// <summary>
        /// When set, SetDlgView paints in firebrick the F0, F1, R0 and R1 indicators whose files
        /// exist; the M indicator keeps its normal text colour.
        /// </summary>
        public static bool FRimgs_bSwapped
        {
            get { return m_FRimgs_bSwapped; }
            set { m_FRimgs_bSwapped = value; }
        }

        /// <summary>
        /// When set, SetDlgView appends "/s" to every indicator label, so "F0" is shown as "F0/s".
        /// </summary>
        public static bool FRimgs_bIsFullSizeSnippet
        {
            get { return m_FRimgs_bIsFullSizeSnippet; }
            set { m_FRimgs_bIsFullSizeSnippet = value; }
        }
        #endregion (Server View - IMGs:)

        #region Variables
        /// <summary>
        /// Set by SetFlagVal_ChqDetailsManual to true when any identity field on screen differs
        /// from the value the dialog received; InitVars clears it.
        /// </summary>
        private bool m_ChqDetails_bManual = false;
        public bool ChqDetails_bManual
        {
            get { return m_ChqDetails_bManual; }
            set { m_ChqDetails_bManual = value; }
        }

        /// <summary>
        /// Whether each image file exists; SetDlgView enables each indicator label from its flag
        /// and highlights a label only when its flag is true. InitVars clears all five, and the
        /// mobile constructor sets them from file paths afterwards.
        /// </summary>
        private bool m_bFileExist_F0;
        private bool m_bFileExist_F1;
        private bool m_bFileExist_R0;
        private bool m_bFileExist_R1;
        private bool m_bFileExist_M;

        /// <summary>
        /// Image scroll start state; InitVars turns the flag off and restores the position to
        /// c_ImgScroll_sStartPos.
        /// </summary>
        private bool m_ImgScroll_bStartPosEn;
        private Point m_ImgScroll_sStartPos = c_ImgScroll_sStartPos;

        /// <summary>
        /// Counter that InitVars resets to zero.
        /// </summary>
        private int m_OptFields_iNofPassesToOptFieldsRegion;

        private string m_imageFullPathForDBSendDB;
        private bool StayOpenInCaseOfDbError;
        /// <summary>
        /// UpdateDisplay reads the payment date from this handler and writes it back through the
        /// handler, not through mtbxPaymentDate's text.
        /// </summary>
        private DateTimeInputHandler dateTimeInputHandler;

        /// <summary>
        /// True only for a dialog built through the metadata constructor; UpdateDisplay(false) then
        /// skips copying the static values into the text boxes and date.
        /// </summary>
        private bool m_mobileMode;
        private MobileCheckMetadataFromWeb m_mobileCheckMetadataFromWeb;

        #endregion Variables

        /// <summary>
        /// Chooses how showWarningDialog parents its message box: when true the form is shown and
        /// brought forward first, otherwise the box is shown with a null owner.
        /// </summary>
        public bool WindowEnabled
        {
            get;
            set;
        }

        #endregion General Dialog's Vars (Shared by all Operation Modes)

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pbxImg;
        private System.Windows.Forms.TextBox tbxChequeNo;
        private System.Windows.Forms.Label lblImgIndicator_F0;
        private System.Windows.Forms.Label lblImgIndicator_R0;
        private System.Windows.Forms.Label lblImgIndicator_F1;
        private System.Windows.Forms.Label lblImgIndicator_R1;
        private System.Windows.Forms.Label lblImgIndicator_M;
        private System.Windows.Forms.Panel pnlImg;
        private System.Windows.Forms.TextBox tbxBranchNo;
        private System.Windows.Forms.TextBox tbxBankNo;
        private System.Windows.Forms.TextBox tbxActionCode;
        private System.Windows.Forms.TextBox tbxAccount;
        private System.Windows.Forms.TextBox tbxAmount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.Label lblPaymentDate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblOptField1;
        private System.Windows.Forms.TextBox tbxOptField1;
        private System.Windows.Forms.Label lblOptField2;
        private System.Windows.Forms.TextBox tbxOptField2;
        private System.Windows.Forms.Label lblOptField3;
        private System.Windows.Forms.TextBox tbxOptField3;
        private System.Windows.Forms.Label lblOptField4;
        private System.Windows.Forms.TextBox tbxOptField4;
        /// <summary>
        /// UpdateDisplay and SetDlgView tie each optional field to these combo boxes and their
        /// labels, reading and writing the combo text.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbOptField1;
        private System.Windows.Forms.ComboBox cmbOptField2;
        private System.Windows.Forms.ComboBox cmbOptField3;
        private System.Windows.Forms.ComboBox cmbOptField4;
        private System.Windows.Forms.MaskedTextBox mtbxPaymentDate;

        #endregion Controls

        #region Constructors

        /// <summary>
        /// Chains to the full-mode constructor first, so InitializeComponent and InitVars run
        /// before this body; InitVars clears every file-exists flag, which is why the flags are set
        /// here afterwards and not before.
        /// </summary>
        public frmChequeDetails(MobileCheckMetadataFromWeb metadataFromWeb)
            : this(true)
        {
            m_mobileCheckMetadataFromWeb = metadataFromWeb;
            m_mobileMode = true;

            // File.Exists returns false for a missing file and for a null or invalid path, so an
            // absent file name just turns its indicator off. Front and rear JPEG map to F0 and R0,
            // front and rear TIFF to F1 and R1, and M is always false here.
            m_bFileExist_F0 = File.Exists(m_mobileCheckMetadataFromWeb.FrontJpegFileName);
            m_bFileExist_F1 = File.Exists(m_mobileCheckMetadataFromWeb.FrontTiffFileName);
            m_bFileExist_R0 = File.Exists(m_mobileCheckMetadataFromWeb.RearJpegFileName);
            m_bFileExist_R1 = File.Exists(m_mobileCheckMetadataFromWeb.RearTiffFileName);
            m_bFileExist_M = false;

            // SetDlgView later sets Enabled on every indicator again from the same flags, giving
            // these labels the same result.
            lblImgIndicator_F1.Enabled = File.Exists(m_mobileCheckMetadataFromWeb.FrontTiffFileName);
            lblImgIndicator_R1.Enabled = File.Exists(m_mobileCheckMetadataFromWeb.RearTiffFileName);
            lblImgIndicator_M.Enabled = false;
        }

        /// <summary>
        /// With bInitAll false only the controls are built, leaving instance fields at their
        /// initializers and the static values untouched; with true the payment date, the
        /// fill-cheque flag and all instance state are reset as well.
        /// </summary>
        public frmChequeDetails(bool bInitAll)
        {
            try
            {
                // The log message records whether full or partial initialization was asked for.
                string strMsg = "Start(Init " + (bInitAll ? "Full" : "Partial") + "-Mode).";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "frmChequeDetails(bInitAll)", strMsg);

                // Has to run before anything touches a control; every later method in the form
                // assumes the designer controls exist.
                InitializeComponent();

                if (bInitAll)
                {
                    strMsg = "Init Form's Props/Vars.";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "frmChequeDetails(bInitAll)", strMsg);

                    // Overwrites the shared static date, so a date set before construction is
                    // lost.
                    dtmPaymentDate = DateTime.Now;
                    m_CMFillChequeCmd_bActivate = false;

                    InitVars();
                }

                strMsg = "End.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "frmChequeDetails(bInitAll)", strMsg);
            }
            catch (System.Exception exc)
            {
                // Exceptions are logged and not rethrown, so the caller still gets a form even if
                // InitializeComponent or InitVars failed part way.
                string strMsg = "Fatal Error..." + exc.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "frmChequeDetails(bInitAll)", strMsg);
            }
        }

        // Init Form's Vars
        private void InitVars()
        {
            try
            {
                string strMsg = "Start.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "InitVars", strMsg);

                // Called only by the full-mode constructor; it resets the display choice, manual
                // flag, file flags, scroll state and pass counter, plus the shared account-check
                // status.
                m_DispImg_eType = DispImgTypes.Fimg0;
                m_DispImg_arAvailTypes = new ArrayList(0);
                m_DispImg_iIdx = -1;

                m_ChqDetails_bManual = false;

                m_bFileExist_F0 = false;
                m_bFileExist_F1 = false;
                m_bFileExist_R0 = false;
                m_bFileExist_R1 = false;
                m_bFileExist_M = false;

                m_ImgScroll_bStartPosEn = false;
                m_ImgScroll_sStartPos = c_ImgScroll_sStartPos;

                m_OptFields_iNofPassesToOptFieldsRegion = 0;

                // This field is static, so resetting it here also changes what every other open
                // dialog reports.
                m_DlgStatus_eLastAccountLimitedTestResult = Utils.Web.WebUtils.TransSafety.NYet;

                strMsg = "End.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "InitVars", strMsg);
            }
            catch (System.Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "InitVars", strMsg);
            }
        }

        #endregion Constructors

        #region General Dialog's Functions (Shared by all Operation Modes)

        #region Settings

        /// <summary>
        /// Decides whether the user changed the cheque's identity by comparing each of the five
        /// identity text boxes with the static value the dialog was given. It has to run before
        /// UpdateDisplay(true) copies the boxes into those statics, or every comparison would match
        /// and the result would always be Auto.
        /// </summary>
        private void SetFlagVal_ChqDetailsManual()
        {
            try
            {
                string strMsg = "Start.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SetFlagVal_ChqDetailsManual", strMsg);

                bool bEn_ChqDetailsManual = false;
                bool bEn_BankNo = false;
                bool bEn_BranchNo = false;
                bool bEn_ActionCode = false;
                bool bEn_AccountNo = false;
                bool bEn_ChequeNo = false;

                // Null or whitespace-only text becomes "" and any other text is trimmed, so a
                // blank box and a missing value compare as equal.
                string strBankNo_FromGUI = tbxBankNo.Text;
                strBankNo_FromGUI = string.IsNullOrWhiteSpace(strBankNo_FromGUI) ? "" : strBankNo_FromGUI.Trim();
                string strBranch_FromGUI = tbxBranchNo.Text;
                strBranch_FromGUI = string.IsNullOrWhiteSpace(strBranch_FromGUI) ? "" : strBranch_FromGUI.Trim();
                string strActionCode_FromGUI = tbxActionCode.Text;
                strActionCode_FromGUI = string.IsNullOrWhiteSpace(strActionCode_FromGUI) ? "" : strActionCode_FromGUI.Trim();
                string strAccount_FromGUI = tbxAccount.Text;
                strAccount_FromGUI = string.IsNullOrWhiteSpace(strAccount_FromGUI) ? "" : strAccount_FromGUI.Trim();
                string strChequeNo_FromGUI = tbxChequeNo.Text;
                strChequeNo_FromGUI = string.IsNullOrWhiteSpace(strChequeNo_FromGUI) ? "" : strChequeNo_FromGUI.Trim();

                string strBankNo_FromProps = m_strBankNo;
                strBankNo_FromProps = string.IsNullOrWhiteSpace(strBankNo_FromProps) ? "" : strBankNo_FromProps.Trim();
                string strBranch_FromProps = m_strBranch;
                strBranch_FromProps = string.IsNullOrWhiteSpace(strBranch_FromProps) ? "" : strBranch_FromProps.Trim();
                string strActionCode_FromProps = m_strActionCode;
                strActionCode_FromProps = string.IsNullOrWhiteSpace(strActionCode_FromProps) ? "" : strActionCode_FromProps.Trim();
                string strAccount_FromProps = m_strAccount;
                strAccount_FromProps = string.IsNullOrWhiteSpace(strAccount_FromProps) ? "" : strAccount_FromProps.Trim();
                string strChequeNo_FromProps = m_strChequeNo;
                strChequeNo_FromProps = string.IsNullOrWhiteSpace(strChequeNo_FromProps) ? "" : strChequeNo_FromProps.Trim();


                // Comparison is ordinal and ignores case, after trimming: " 012 " on screen
                // against a given "012" stays Auto, while "12" against "012" becomes Manual.
                if (!strBankNo_FromProps.Equals(strBankNo_FromGUI, StringComparison.OrdinalIgnoreCase))
                {
                    bEn_BankNo = true;
                }
                if (!strBranch_FromProps.Equals(strBranch_FromGUI, StringComparison.OrdinalIgnoreCase))
                {
                    bEn_BranchNo = true;
                }
                if (!strActionCode_FromProps.Equals(strActionCode_FromGUI, StringComparison.OrdinalIgnoreCase))
                {
                    bEn_ActionCode = true;
                }
                if (!strAccount_FromProps.Equals(strAccount_FromGUI, StringComparison.OrdinalIgnoreCase))
                {
                    bEn_AccountNo = true;
                }
                if (!strChequeNo_FromProps.Equals(strChequeNo_FromGUI, StringComparison.OrdinalIgnoreCase))
                {
                    bEn_ChequeNo = true;
                }

                // Logs one line per field with the screen value, the given value and the Auto or
                // Manual verdict.
                strMsg = "BankNo     ([GUI]\"" + strBankNo_FromGUI + "\" / [PRP]:\"" + strBankNo_FromProps + "\") - " + (bEn_BankNo ? "Manual" : "Auto") + ".\r\n";
                strMsg += "BranchNo   ([GUI]\"" + strBranch_FromGUI + "\" / [PRP]:\"" + strBranch_FromProps + "\") - " + (bEn_BranchNo ? "Manual" : "Auto") + ".\r\n";
                strMsg += "ActionCode ([GUI]\"" + strActionCode_FromGUI + "\" / [PRP]:\"" + strActionCode_FromProps + "\") - " + (bEn_ActionCode ? "Manual" : "Auto") + ".\r\n";
                strMsg += "AccountNo  ([GUI]\"" + strAccount_FromGUI + "\" / [PRP]:\"" + strAccount_FromProps + "\") - " + (bEn_AccountNo ? "Manual" : "Auto") + ".\r\n";
                strMsg += "ChequeNo   ([GUI]\"" + strChequeNo_FromGUI + "\" / [PRP]:\"" + strChequeNo_FromProps + "\") - " + (bEn_ChequeNo ? "Manual" : "Auto") + ".\r\n";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SetFlagVal_ChqDetailsManual", strMsg);

                // Any single differing field makes the whole cheque Manual; the amount, payment
                // date and optional fields are never compared.
                bEn_ChqDetailsManual = bEn_BankNo | bEn_BranchNo | bEn_ActionCode | bEn_AccountNo | bEn_ChequeNo;
                m_ChqDetails_bManual = bEn_ChqDetailsManual;

                strMsg = "End(" + (bEn_ChqDetailsManual ? "Manual" : "Auto") + ").";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SetFlagVal_ChqDetailsManual", strMsg);
            }
            catch (System.Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SetFlagVal_ChqDetailsManual", strMsg);
            }
        }

        #endregion Settings

        #region Set Disp. And Props.

        /// <summary>
        /// With true, copies the controls into the static values; with false, checks the static
        /// values and copies them onto the controls. Errors in either direction are logged and
        /// swallowed, so a failure part way can leave only some fields updated.
        /// </summary>
        private void UpdateDisplay(bool bSaveDispToProps)
        {
            try
            {
                // The manual flag is worked out first, while the statics still hold the original
                // values; the text is then stored untrimmed, the date comes from
                // dateTimeInputHandler, and each optional field's text comes from its combo box.
                if (bSaveDispToProps)
                {
                    // ChqDetails_Manual //
                    SetFlagVal_ChqDetailsManual();
                    // //

                    // Save GUI To Props //

                    // _strBankNo_
                    m_strBankNo = tbxBankNo.Text;

                    // _strBranch_
                    m_strBranch = tbxBranchNo.Text;

                    // m_strActionCode
                    m_strActionCode = tbxActionCode.Text;

                    // _strAccount_
                    m_strAccount = tbxAccount.Text;

                    // _strChequeNo_
                    m_strChequeNo = tbxChequeNo.Text;

                    //_strAmount_
                    m_strAmount = tbxAmount.Text;

                    //_dtmPaymentDate_
                    m_dtmPaymentDate = dateTimeInputHandler.Value;

                    // m_eOptField1
                    m_eOptField1.strText = cmbOptField1.Text;
                    // m_eOptField2
                    m_eOptField2.strText = cmbOptField2.Text;
                    // m_eOptField3
                    m_eOptField3.strText = cmbOptField3.Text;
                    // m_eOptField4
                    m_eOptField4.strText = cmbOptField4.Text;
                    // // //
                }
                else
                {   // Properties->Display

                    // Each identity value is checked against its min and max size and blanked if
                    // it fails; the blank is written back to the static field, so the caller also
                    // sees "" afterwards.
                    if (!bIsFieldOK(m_strBankNo, c_ChequeDetails_BankNo_iMinSize, c_ChequeDetails_BankNo_iMaxSize))
                    {
                        m_strBankNo = "";
                    }

                    if (!bIsFieldOK(m_strBranch, c_ChequeDetails_BranchNo_iMinSize, c_ChequeDetails_BranchNo_iMaxSize))
                    {
                        m_strBranch = "";
                    }

                    if (!bIsFieldOK(m_strActionCode, c_ChequeDetails_OprCode_iMinSize, c_ChequeDetails_OprCode_iMaxSize))
                    {
                        m_strActionCode = "";
                    }

                    if (!bIsFieldOK(m_strAccount, c_ChequeDetails_AccountNo_iMinSize, c_ChequeDetails_AccountNo_iMaxSize))
                    {
                        m_strAccount = "";
                    }

                    if (!bIsFieldOK(m_strChequeNo, c_ChequeDetails_ChequeNo_iMinSize, c_ChequeDetails_ChequeNo_iMaxSize))
                    {
                        m_strChequeNo = "";
                    }

                    // In mobile mode the text boxes and date are left alone, though the statics
                    // above are still checked and the optional fields below are still filled.
                    if (!m_mobileMode)
                    {
                        tbxBankNo.Text = m_strBankNo;
                        tbxBranchNo.Text = m_strBranch;
                        tbxActionCode.Text = m_strActionCode;
                        tbxAccount.Text = m_strAccount;
                        tbxChequeNo.Text = m_strChequeNo;
                        tbxAmount.Text = m_strAmount;
                        if (m_bPaymentDateInitBlank)
                        {
                            // Any setting other than Today leaves the date control unchanged, so
                            // it keeps showing the value it held before.
                            var dateFieldInitType = DalriNia.FileConfig.cfg.val.gui.eDateFieldInitTyp;
                            if (dateFieldInitType == DalriNia.FileConfig.GUIDateFieldInitTypes.Today)
                            {
                                dateTimeInputHandler.Value = DateTime.Now;
                            }

                        }
                        else
                        {
                            dateTimeInputHandler.Value = m_dtmPaymentDate;
                        }
                    }

                    // Disabled optional fields are skipped. An enabled field whose text fails
                    // bIsFieldOK_OptField is shown empty, while its static text is kept until
                    // UpdateDisplay(true) replaces it with the empty combo text.
                    if (m_eOptField1.bEn)
                    {
                        lblOptField1.Text = m_eOptField1.strLabel;
                        cmbOptField1.Text = (bIsFieldOK_OptField(1, m_eOptField1.strText)
                                                ? m_eOptField1.strText : "");
                    }

                    if (m_eOptField2.bEn)
                    {
                        lblOptField2.Text = m_eOptField2.strLabel;
                        cmbOptField2.Text = (bIsFieldOK_OptField(2, m_eOptField2.strText)
                                                ? m_eOptField2.strText : "");
                    }

                    if (m_eOptField3.bEn)
                    {
                        lblOptField3.Text = m_eOptField3.strLabel;
                        cmbOptField3.Text = (bIsFieldOK_OptField(3, m_eOptField3.strText)
                                                ? m_eOptField3.strText : "");
                    }

                    if (m_eOptField4.bEn)
                    {
                        lblOptField4.Text = m_eOptField4.strLabel;
                        cmbOptField4.Text = (bIsFieldOK_OptField(4, m_eOptField4.strText)
                                                ? m_eOptField4.strText : "");
                    }

                    // Repaints the form and its children at once instead of waiting for the
                    // message loop.
                    this.Refresh();
                }
            }
            catch (System.Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "UpdateDisplay", strMsg);
            }
        }

        #endregion Set Disp. And Props.

        #region Preferences

        /// <summary>
        /// Applies the operation-mode flags to control visibility and editability, then paints the
        /// image indicators. The amount, date and identity boxes are only ever hidden or disabled
        /// here, never switched back on, so when the mode allows them they keep their designer
        /// state.
        /// </summary>
        private void SetDlgView()
        {
            try
            {
                /////////////////////////////////////////
                // Fields Display & Edit Related Settings
                /////////////////////////////////////////
                if (m_DlgOprMode_eFieldsDispTyp == DlgOprMode_FieldDispTypes.Partial)
                {   // Excluding:(_strAmount_)&(_dtmPaymentDate_)
                    // Partial mode hides both the amount and the payment date, together with their
                    // labels.
                    tbxAmount.Visible = false;
                    lblAmount.Visible = false;
                    mtbxPaymentDate.Visible = false;
                    lblPaymentDate.Visible = false;
                }

                if (!m_DlgOprMode_bFieldsEditEn)
                {   // Disable Editing Fields From GUI

                    tbxChequeNo.Enabled = false;
                    tbxBankNo.Enabled = false;
                    tbxBranchNo.Enabled = false;
                    tbxActionCode.Enabled = false;
                    tbxAccount.Enabled = false;
                    mtbxPaymentDate.Enabled = false;
                    tbxAmount.Enabled = false;
                }


                // Optional field 1 is visible only in Full mode with the field enabled; once
                // visible it is editable only if editing is allowed and the field is not
                // read-only. In every other case both label and combo are disabled and hidden.
                // Fields 2 to 4 repeat the same rule.
                if ((m_DlgOprMode_eFieldsDispTyp == DlgOprMode_FieldDispTypes.Full) && m_eOptField1.bEn)
                {   // We need to 'en. Display this Optional Field &
                    //      Chk if we need to Disable 'Edit' Access to it

                    // Display
                    lblOptField1.Visible = true;
                    cmbOptField1.Visible = true;

                    // Read-Only
                    if (m_DlgOprMode_bFieldsEditEn && !m_eOptField1.bReadOnly)
                    {
                        lblOptField1.Enabled = true;
                        cmbOptField1.Enabled = true;
                    }
                    else
                    {
                        lblOptField1.Enabled = false;
                        cmbOptField1.Enabled = false;
                    }
                }
                else
                {   // We need to 'dis. Display of(&Edit this Optional Field &

                    lblOptField1.Enabled = false;
                    cmbOptField1.Enabled = false;

                    lblOptField1.Visible = false;
                    cmbOptField1.Visible = false;
                }


                // Same rule as optional field 1, applied to field 2.
                if ((m_DlgOprMode_eFieldsDispTyp == DlgOprMode_FieldDispTypes.Full) && m_eOptField2.bEn)
                {   // We need to 'en. Display this Optional Field &
                    //      Chk if we need to Disable 'Edit' Access to it

                    // Display
                    lblOptField2.Visible = true;
                    cmbOptField2.Visible = true;

                    // Read-Only
                    if (m_DlgOprMode_bFieldsEditEn && !m_eOptField2.bReadOnly)
                    {
                        lblOptField2.Enabled = true;
                        cmbOptField2.Enabled = true;
                    }
                    else
                    {
                        lblOptField2.Enabled = false;
                        cmbOptField2.Enabled = false;
                    }
                }
                else
                {    // We need to 'dis. Display of(&Edit this Optional Field &

                    lblOptField2.Enabled = false;
                    cmbOptField2.Enabled = false;

                    lblOptField2.Visible = false;
                    cmbOptField2.Visible = false;
                }


                // Same rule as optional field 1, applied to field 3.
                if ((m_DlgOprMode_eFieldsDispTyp == DlgOprMode_FieldDispTypes.Full) && m_eOptField3.bEn)
                {   // We need to 'en. Display this Optional Field &
                    //      Chk if we need to Disable 'Edit' Access to it

                    // Display
                    lblOptField3.Visible = true;
                    cmbOptField3.Visible = true;

                    // Read-Only
                    if (m_DlgOprMode_bFieldsEditEn && !m_eOptField3.bReadOnly)
                    {
                        lblOptField3.Enabled = true;
                        cmbOptField3.Enabled = true;
                    }
                    else
                    {
                        lblOptField3.Enabled = false;
                        cmbOptField3.Enabled = false;
                    }
                }
                else
                {    // We need to 'dis. Display of(&Edit this Optional Field &

                    lblOptField3.Enabled = false;
                    cmbOptField3.Enabled = false;

                    lblOptField3.Visible = false;
                    cmbOptField3.Visible = false;
                }


                // Same rule as optional field 1, applied to field 4.
                if ((m_DlgOprMode_eFieldsDispTyp == DlgOprMode_FieldDispTypes.Full) && m_eOptField4.bEn)
                {   // We need to 'en. Display this Optional Field &
                    //      Chk if we need to Disable 'Edit' Access to it

                    // Display
                    lblOptField4.Visible = true;
                    cmbOptField4.Visible = true;

                    // Read-Only
                    if (m_DlgOprMode_bFieldsEditEn && !m_eOptField4.bReadOnly)
                    {
                        lblOptField4.Enabled = true;
                        cmbOptField4.Enabled = true;
                    }
                    else
                    {
                        lblOptField4.Enabled = false;
                        cmbOptField4.Enabled = false;
                    }
                }
                else
                {    // We need to 'dis. Display of(&Edit this Optional Field &

                    lblOptField4.Enabled = false;
                    cmbOptField4.Enabled = false;

                    lblOptField4.Visible = false;
                    cmbOptField4.Visible = false;
                }


                ///////////////////////////////////////
                // Images Display Related Settings
                ///////////////////////////////////////
                // Initial Img Scroll Values //
                string strSs = (FRimgs_bIsFullSizeSnippet ? @"/s" : "");
                // With the full-size snippet flag set every label gains the "/s" suffix, for
                // example "R1/s"; otherwise the plain names are shown.
                lblImgIndicator_F0.Text = @"F0" + strSs;
                lblImgIndicator_F1.Text = @"F1" + strSs;
                lblImgIndicator_R0.Text = @"R0" + strSs;
                lblImgIndicator_R1.Text = @"R1" + strSs;
                lblImgIndicator_M.Text = @"M" + strSs;

                // Labels for images whose files do not exist are disabled, so in mobile mode the M
                // label is always disabled.
                lblImgIndicator_F0.Enabled = m_bFileExist_F0;
                lblImgIndicator_F1.Enabled = m_bFileExist_F1;
                lblImgIndicator_R0.Enabled = m_bFileExist_R0;
                lblImgIndicator_R1.Enabled = m_bFileExist_R1;
                lblImgIndicator_M.Enabled = m_bFileExist_M;

                // Firebrick text marks swapped front and rear images, but only on labels whose
                // file exists; missing ones keep the normal colour.
                lblImgIndicator_F0.ForeColor = (m_bFileExist_F0 && FRimgs_bSwapped ? Color.Firebrick : SystemColors.ControlText);
                lblImgIndicator_F1.ForeColor = (m_bFileExist_F1 && FRimgs_bSwapped ? Color.Firebrick : SystemColors.ControlText);
                lblImgIndicator_R0.ForeColor = (m_bFileExist_R0 && FRimgs_bSwapped ? Color.Firebrick : SystemColors.ControlText);
                lblImgIndicator_R1.ForeColor = (m_bFileExist_R1 && FRimgs_bSwapped ? Color.Firebrick : SystemColors.ControlText);

                // A label turns light green only when it matches m_DispImg_eType and its file
                // exists: with Rimg0 chosen and R0 present, R0 is green and the others keep the
                // control colour.
                lblImgIndicator_F0.BackColor = (m_bFileExist_F0 && m_DispImg_eType == DispImgTypes.Fimg0 ? Color.LightGreen : SystemColors.Control);
                lblImgIndicator_F1.BackColor = (m_bFileExist_F1 && m_DispImg_eType == DispImgTypes.Fimg1 ? Color.LightGreen : SystemColors.Control);
                lblImgIndicator_R0.BackColor = (m_bFileExist_R0 && m_DispImg_eType == DispImgTypes.Rimg0 ? Color.LightGreen : SystemColors.Control);
                lblImgIndicator_R1.BackColor = (m_bFileExist_R1 && m_DispImg_eType == DispImgTypes.Rimg1 ? Color.LightGreen : SystemColors.Control);
                lblImgIndicator_M.BackColor = (m_bFileExist_M && m_DispImg_eType == DispImgTypes.Mimg ? Color.LightGreen : SystemColors.Control);
                // // //
            }
            catch (System.Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SetDlgView", strMsg);
            }
        }

        #endregion Preferences

        /// <summary>
        /// Asks a Yes/No question with an error icon in right-aligned, right-to-left layout and
        /// returns true only for Yes. Both outcomes are logged under the IsAccountOK name.
        /// </summary>
        private bool showWarningDialog(string text, string caption)
        {
            DialogResult result;
            if (WindowEnabled)
            {
                // A hidden form is shown first; setting TopMost on and straight off again brings
                // it to the front without leaving it pinned above other windows.
                if (!Visible)
                {
                    Show();
                    TopMost = true;
                    TopMost = false;
                }
                // With no owner argument, MessageBox takes the active window as its owner.
                result = MessageBox.Show(text, caption, MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            }
            else
            {
                // A null owner shows the box without a parent window, as the form may not be on
                // screen.
                result = MessageBox.Show(null, text, caption, MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            }

            // Any result other than Yes counts as rejecting the cheque.
            if (result == DialogResult.Yes)
            {
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "IsAccountOK", "User Decision: Accept Cheque.");
                return true;
            }
            else
            {
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "IsAccountOK", "User Decision: Reject Cheque.");
                return false;
            }
        }

        /// <summary>
        /// Pads the amount in tbxAmount to two decimals in the simple cases and puts focus back on
        /// the box. For example "12" becomes "12.00", "12." becomes "12.00" and "12.5" becomes
        /// "12.50", while "12.50" and "1.234" are left unchanged.
        /// </summary>
        private void adjustAmount()
        {
            string val = tbxAmount.Text;

            // Text with no point gets ".00" appended, so an empty box becomes ".00".
            if (!val.Contains("."))
            {
                val += ".00";
            }
            else if (val.EndsWith("."))
            {
                val += "00";
            }
            else if (Regex.IsMatch(val, @"\d+\.\d$"))
            {
                val += "0";
            }

            // The padded text replaces the box contents before focus is moved back to it.
            tbxAmount.Text = val;
            tbxAmount.Focus();
        }

        #endregion General Dialog's Functions (Shared by all Operation Modes)
    }
}
