using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.Utils.Sounds;
using PRIRENIX.VX.Docs.DataHandler;

namespace PRIRENIX
{
    /// <summary>
    /// The GS dialog's own members: its load (images, fields, optional fields), OK, the field rules and the check
    /// that runs without the dialog.
    /// </summary>
    public partial class frmChequeDetails : Form
    {
        /// <summary>
        /// Shows the images of the last document ready (of the mobile scan in the mobile mode), the cheque's
        /// details and the optional fields' lists, in the display and edit modes set.
        /// </summary>
        private void frmChequeDetails_Load(object sender, EventArgs e)
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Event, "frmChequeDetails", "frmChequeDetails_Load", "Start.");
                dateTimeInputHandler = new DateTimeInputHandler(mtbxPaymentDate);

                // F0, F1, R0, R1, M: the sides' main and secondary images, then the code line's.
                string[] astrFiles = new string[5];
                uint dwDocNo = 0;
                if (m_mobileMode)
                {
                    astrFiles = new[] { m_mobileCheckMetadataFromWeb.FrontJpegFileName, m_mobileCheckMetadataFromWeb.FrontTiffFileName,
                                        m_mobileCheckMetadataFromWeb.RearJpegFileName, m_mobileCheckMetadataFromWeb.RearTiffFileName, "" };
                }
                else if (sclsVXData_Docs.bGetLastDDR(true, ref dwDocNo))
                {
                    for (int i = 0; i < 5; i++)
                    {
                        sclsVXData_Docs.bGetImgFile(true, dwDocNo, (sclsVXData_Docs.ImgSrcs)(i / 2), i % 2, ref astrFiles[i]);
                    }
                }
                Label[] albl = { lblImgIndicator_F0, lblImgIndicator_F1, lblImgIndicator_R0, lblImgIndicator_R1, lblImgIndicator_M };
                bool[] abExist = astrFiles.Select(f => !string.IsNullOrEmpty(f) && File.Exists(f)).ToArray();
                m_bFileExist_F0 = abExist[0]; m_bFileExist_F1 = abExist[1]; m_bFileExist_R0 = abExist[2]; m_bFileExist_R1 = abExist[3]; m_bFileExist_M = abExist[4];
                // The front image is the scan the D&B check sends when its service asks for one.
                m_imageFullPathForDBSendDB = abExist[0] ? astrFiles[0] : "";
                m_DispImg_arAvailTypes = new ArrayList();
                for (int i = 0; i < 5; i++)
                {
                    if (abExist[i])
                    {
                        albl[i].Tag = new Bitmap(Image.FromStream(new MemoryStream(File.ReadAllBytes(astrFiles[i]))));
                        m_DispImg_arAvailTypes.Add((DispImgTypes)i);
                    }
                }
                if (m_DispImg_arAvailTypes.Count > 0)
                {
                    m_DispImg_iIdx = 0;
                    m_DispImg_eType = (DispImgTypes)m_DispImg_arAvailTypes[0];
                    pbxImg.Image = (Bitmap)albl[(int)m_DispImg_eType].Tag;
                }

                CmbView_OptFields_SetItems();
                UpdateDisplay(false);
                SetDlgView();
                ActiveControl = tbxAmount.Visible ? (Control)tbxAmount : btnOK;

                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmChequeDetails", "frmChequeDetails_Load",
                                "End - Doc " + dwDocNo.ToString() + ", Images [" + m_DispImg_arAvailTypes.Count.ToString() + "].");
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmChequeDetails", "frmChequeDetails_Load", "Fatal Error..." + ex.Message);
            }
        }

        /// <summary>
        /// Refused, with the first wrong field marked, until every field is right; then the fields are kept and the
        /// account is checked: an account the check refuses keeps the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (tbxAmount.Visible && tbxAmount.Text.Trim().Length > 0) { adjustAmount(); }
                FieldTypes eErrField = eAreAllFieldsOK(true, true);
                SetFieldError(eErrField);
                bool bOK = (eErrField == FieldTypes.None);
                if (bOK)
                {
                    UpdateDisplay(true);
                    bOK = bIsAccountOK();
                }
                DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.Event, "frmChequeDetails", "btnOK_Click",
                                bOK ? "Cheque Accepted." : "Refused (" + eErrField.ToString() + ")...");
                Sounds.bSound(bOK ? Sounds.SoundTypes.Success : Sounds.SoundTypes.Warning);
                if (bOK) { DialogResult = DialogResult.OK; }
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmChequeDetails", "btnOK_Click", "Fatal Error..." + ex.Message);
            }
        }

        /// <summary>Enter in an optional field: on to the next empty one that may be edited, or OK when none is.</summary>
        private void cmbOptField_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)Keys.Return) { return; }
            e.Handled = true;
            ComboBox[] acmb = { cmbOptField1, cmbOptField2, cmbOptField3, cmbOptField4 };
            OptFieldTyp[] aOpt = { m_eOptField1, m_eOptField2, m_eOptField3, m_eOptField4 };
            for (int i = 0; i < 4; i++)
            {
                if (aOpt[i].bEn && !aOpt[i].bReadOnly && acmb[i] != sender && acmb[i].Text.Trim().Length == 0)
                {
                    acmb[i].Focus();
                    return;
                }
            }
            btnOK.PerformClick();
        }

        /// <summary>A number field: iMinSize to iMaxSize digits.</summary>
        private static bool bIsFieldOK(string strField, int iMinSize, int iMaxSize)
        {
            return strField != null && strField.Length >= iMinSize && strField.Length <= iMaxSize && strField.All(char.IsDigit);
        }

        /// <summary>Optional field iFieldIdx (1 to 4): a text of the optional fields' size.</summary>
        private static bool bIsFieldOK_OptField(int iFieldIdx, string strText)
        {
            return iFieldIdx >= 1 && iFieldIdx <= 4 && strText != null &&
                   strText.Trim().Length >= c_ChequeDetails_OptField_iMinSize && strText.Length <= c_ChequeDetails_OptField_iMaxSize;
        }

        /// <summary>True when each optional field shown has a text.</summary>
        private bool bAreAllOptFieldsFull()
        {
            ComboBox[] acmb = { cmbOptField1, cmbOptField2, cmbOptField3, cmbOptField4 };
            OptFieldTyp[] aOpt = { m_eOptField1, m_eOptField2, m_eOptField3, m_eOptField4 };
            return Enumerable.Range(0, 4).All(i => !aOpt[i].bEn || acmb[i].Text.Trim().Length > 0);
        }

        /// <summary>
        /// The first wrong field of the dialog, in the fields' order (None when all are right): the amount and, with
        /// bCheckDate, the date when they are shown, the code-line fields, and with bCheckOptFields the mandatory
        /// optional fields.
        /// </summary>
        private FieldTypes eAreAllFieldsOK(bool bCheckDate, bool bCheckOptFields)
        {
            bool bFull = (m_DlgOprMode_eFieldsDispTyp == DlgOprMode_FieldDispTypes.Full);
            string strAmount = tbxAmount.Text.Trim();
            decimal dAmount;
            if (bFull && !(strAmount.Length >= c_ChequeDetails_Amount_iMinSize && strAmount.Length <= c_ChequeDetails_Amount_iMaxSize &&
                           decimal.TryParse(strAmount, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out dAmount) && dAmount > 0))
            {
                return FieldTypes.Amount;
            }
            if (bFull && bCheckDate && !dateTimeInputHandler.dateIsValid()) { return FieldTypes.Date; }
            if (!bIsFieldOK(tbxChequeNo.Text.Trim(), c_ChequeDetails_ChequeNo_iMinSize, c_ChequeDetails_ChequeNo_iMaxSize)) { return FieldTypes.ChequeNo; }
            if (!bIsFieldOK(tbxBankNo.Text.Trim(), c_ChequeDetails_BankNo_iMinSize, c_ChequeDetails_BankNo_iMaxSize)) { return FieldTypes.BankNo; }
            if (!bIsFieldOK(tbxBranchNo.Text.Trim(), c_ChequeDetails_BranchNo_iMinSize, c_ChequeDetails_BranchNo_iMaxSize)) { return FieldTypes.BranchNo; }
            if (!bIsFieldOK(tbxActionCode.Text.Trim(), c_ChequeDetails_OprCode_iMinSize, c_ChequeDetails_OprCode_iMaxSize)) { return FieldTypes.OprCode; }
            if (!bIsFieldOK(tbxAccount.Text.Trim(), c_ChequeDetails_AccountNo_iMinSize, c_ChequeDetails_AccountNo_iMaxSize)) { return FieldTypes.AccountNo; }
            if (bCheckOptFields)
            {
                ComboBox[] acmb = { cmbOptField1, cmbOptField2, cmbOptField3, cmbOptField4 };
                OptFieldTyp[] aOpt = { m_eOptField1, m_eOptField2, m_eOptField3, m_eOptField4 };
                for (int i = 0; i < 4; i++)
                {
                    if (bFull && aOpt[i].bEn && aOpt[i].bMandatory && !bIsFieldOK_OptField(i + 1, acmb[i].Text)) { return FieldTypes.Option1 + i; }
                }
            }
            return FieldTypes.None;
        }

        /// <summary>
        /// The check without the dialog: the cheque's code-line fields and its mandatory optional fields as set.
        /// </summary>
        public bool bAreChequeDetailsOK()
        {
            OptFieldTyp[] aOpt = { m_eOptField1, m_eOptField2, m_eOptField3, m_eOptField4 };
            bool bOK = bIsFieldOK(m_strBankNo, c_ChequeDetails_BankNo_iMinSize, c_ChequeDetails_BankNo_iMaxSize) &&
                       bIsFieldOK(m_strBranch, c_ChequeDetails_BranchNo_iMinSize, c_ChequeDetails_BranchNo_iMaxSize) &&
                       bIsFieldOK(m_strActionCode, c_ChequeDetails_OprCode_iMinSize, c_ChequeDetails_OprCode_iMaxSize) &&
                       bIsFieldOK(m_strAccount, c_ChequeDetails_AccountNo_iMinSize, c_ChequeDetails_AccountNo_iMaxSize) &&
                       bIsFieldOK(m_strChequeNo, c_ChequeDetails_ChequeNo_iMinSize, c_ChequeDetails_ChequeNo_iMaxSize) &&
                       Enumerable.Range(0, 4).All(i => !aOpt[i].bEn || !aOpt[i].bMandatory || bIsFieldOK_OptField(i + 1, aOpt[i].strText));
            DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "frmChequeDetails", "bAreChequeDetailsOK",
                            "Cheque-Details " + (bOK ? "OK" : "Mismatch...") + " (Bank=\"" + m_strBankNo + "\", Branch=\"" + m_strBranch + "\", Op=\"" + m_strActionCode +
                            "\", Acc=\"" + m_strAccount + "\", Chq=\"" + m_strChequeNo + "\").");
            return bOK;
        }
    }

    /// <summary>
    /// The payment date over the dialog's masked box (dd/MM/20yy).
    /// </summary>
    public class DateTimeInputHandler
    {
        private readonly MaskedTextBox m_mtbx;

        public DateTimeInputHandler(MaskedTextBox mtbx)
        {
            m_mtbx = mtbx;
            m_mtbx.Culture = CultureInfo.InvariantCulture;
        }

        /// <summary>The date typed (now while it is no date); setting it shows the date.</summary>
        public DateTime Value
        {
            get { DateTime dt; return bTryGet(out dt) ? dt : DateTime.Now; }
            set { m_mtbx.Text = value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture); }
        }

        /// <summary>True when the box holds a whole, real date.</summary>
        public bool dateIsValid()
        {
            DateTime dt;
            return bTryGet(out dt);
        }

        private bool bTryGet(out DateTime dt)
        {
            dt = DateTime.MinValue;
            return m_mtbx.MaskCompleted && DateTime.TryParseExact(m_mtbx.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
        }
    }

    /// <summary>
    /// The image files of a cheque scanned on a mobile phone (the mobile constructor of the dialog; nothing in
    /// this product makes one).
    /// </summary>
    public class MobileCheckMetadataFromWeb
    {
        public string FrontJpegFileName { get; set; }
        public string FrontTiffFileName { get; set; }
        public string RearJpegFileName { get; set; }
        public string RearTiffFileName { get; set; }
    }
}
