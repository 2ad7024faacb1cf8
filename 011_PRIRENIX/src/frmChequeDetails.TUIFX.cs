/*
 * Shows one cheque record's bank, branch, action code, account, payment date, amount, cheque
 * number and four optional fields in a dialog, lets the operator correct them, and writes them
 * back to the record when OK is pressed. The constructor fills the controls from the record while
 * bFload is true, so the LostFocus validators that InitUIcontrols attaches stay silent until
 * loading ends. Each validator is a length check on trimmed text, and btnOK_Click runs the same
 * checks in a fixed order before parsing the text back into the record. Clicking the cheque image
 * maps the click to a band of the cropped image and asks tuiFX's callbacks to read the MICR line
 * into the fields. Key handlers filter typed characters, repad the date, and enable the option
 * combo boxes once the amount has a fractional part.
 */
using GS_GeneralLib;
using GS_MKLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PRIRENIX
{
    /// <summary>
    /// Cheque details form.
    /// </summary>
    public partial class frmChequeDetails : Form
    {
        /// <summary>
        /// Cleared as the last step of the public constructor; ValidateValueRange returns at once
        /// while it is true.
        /// </summary>
        private bool bFload = true;         /* To avoid 'on-focus' events, during load. */
        /// <summary>
        /// Supplies the configuration, the crop parameters and the MICR callbacks; it must be set
        /// before InitUIcontrols and before the Load handler, because both read it.
        /// </summary>
        private TUIFX tuiFX = null;

        #region ---[ Constructors ]---

        /// <summary>
        /// Leaves tuiFX null and does not call InitializeComponent, so the handlers below need an
        /// instance built by the public constructor.
        /// </summary>
        private frmChequeDetails()
        {
        }

        public frmChequeDetails(TUIFX tuiFX, ref TcicBoxChequeBody cso, string language = "he")
        {
            try
            {
                InitializeComponent();

                // Any value other than "en", including null, selects Hebrew.
                eLang = (language == "en") ? ENM_Language.LNG_ENG : ENM_Language.LNG_HEB;

                // Assigned before InitUIcontrols, which reads tuiFX's configuration to pick the
                // language for amount validation.
                this.tuiFX = tuiFX;
                // Controls are cleared and focus handlers wired before any record value is
                // written, and bFload is still true, so writing the texts below triggers no
                // validation.
                ResetUIcontrols();
                InitUIcontrols();

                pbxImg.Image = null;
                this.cso = cso;
                tbxBankNo.Text = cso.Bank.ToString();
                tbxBranchNo.Text = cso.Branch.ToString();
                tbxActionCode.Text = cso.ActionCode.ToString();
                tbxAccount.Text = cso.Account.ToString();

                // A copy of the current culture with "/" as the date separator, so the mask and
                // the format string below show slashes whatever the machine's own separator is.
                CultureInfo ci = new CultureInfo(CultureInfo.CurrentCulture.Name)
                {
                    DateTimeFormat = { DateSeparator = "/" }
                };

                mtbxPaymentDate.Culture = ci;
                // Example: a ChequeDate of 5 March 2024 is shown as "05/03/2024".
                mtbxPaymentDate.Text = string.Format(ci, "{0:" + "dd/MM/yyyy" + "}", cso.ChequeDate);
                mtbxPaymentDate.Select(0, 0);

                // The amount is rebuilt from its parts with the record's own separator between
                // them: 125, "." and 50 give "125.50".
                tbxAmount.Text = cso.IntegralAmount.ToString() + cso.Point + cso.FractionalAmount.ToString();
                tbxChequeNo.Text = cso.ChequeNo.ToString();
                tbxOptField1.Text = cso.OptionalField1;
                tbxOptField2.Text = cso.OptionalField2;
                tbxOptField3.Text = cso.OptionalField3;
                tbxOptField4.Text = cso.OptionalField4;

                // Only reached when every step above succeeded; if an exception is thrown earlier,
                // bFload stays true and the focus validators never run.
                bFload = false;
            }
            catch (Exception ex)
            {
                RenderException(ex);
            }
        }

        private void InitUIcontrols()
        {
            lblImgIndicator_F0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_F1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_M.BackColor = Color.FromArgb(51, 51, 51);

            // Language here comes from the configuration's LanguageCombination, not from the
            // constructor argument, and is captured by the amount validator below.
            ENM_Language eLang = (tuiFX.myCFE_ConfigUtilities.ConfigContent.LanguageCombination == "en") ? ENM_Language.LNG_ENG : ENM_Language.LNG_HEB;

            // Each lambda reads the control's text again when it runs, so it checks the value at
            // focus loss rather than the empty text present now.
            SetControlFrame(tbxAmount, tbxAmount.Text.Trim(), () => { return ValidateAmount(tbxAmount.Text.Trim(), eLang); });
            SetControlFrame(mtbxPaymentDate, mtbxPaymentDate.Text.Trim(), () => { return ValidateDateFormat(ref mtbxPaymentDate); });
            SetControlFrame(tbxAccount, tbxAccount.Text.Trim(), () => { return ValidateAccount(tbxAccount.Text.Trim());});
            SetControlFrame(tbxActionCode, tbxActionCode.Text.Trim(), () => { return ValidateActionCode(tbxActionCode.Text.Trim()); });
            SetControlFrame(tbxBankNo, tbxBankNo.Text.Trim(), () => { return ValidateBankNo(tbxBankNo.Text.Trim()); });
            SetControlFrame(tbxBranchNo, tbxBranchNo.Text.Trim(), () => { return ValidateBranchNo(tbxBranchNo.Text.Trim()); });
            SetControlFrame(tbxChequeNo, tbxChequeNo.Text.Trim(), () => { return ValidateChequeNo(tbxChequeNo.Text.Trim()); });
        }

        /// <summary>
        /// Reset UI controls.
        /// </summary>
        private void ResetUIcontrols()
        {
            // Each indicator label gets the same fixed colour that InitUIcontrols applies.
            lblImgIndicator_F0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_F1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_M .BackColor = Color.FromArgb(51, 51, 51);

            pbxImg.Image = null;

            // All fields start empty so that a value left from the designer cannot survive if the
            // record assignment fails part way.
            tbxBankNo.Text = string.Empty;
            tbxBranchNo.Text = string.Empty;
            tbxActionCode.Text = string.Empty;
            tbxAccount.Text = string.Empty;
            tbxAmount.Text = string.Empty;
            mtbxPaymentDate.Text = string.Empty;
            tbxChequeNo.Text = string.Empty;
            tbxOptField1.Text = string.Empty;
            tbxOptField2.Text = string.Empty;
            tbxOptField3.Text = string.Empty;
            tbxOptField4.Text = string.Empty;
        }

        #endregion

        #region ---[ Form ]---

        private void frmChequeDetails_Load(object sender, EventArgs e)
        {
            // Only the English layout is changed here; for Hebrew the designer's right-to-left
            // layout and texts stay as they are.
            if (eLang == ENM_Language.LNG_ENG)
            {
                this.RightToLeft = RightToLeft.No;
                lblAmount.RightToLeft = RightToLeft.Yes;
                label4.RightToLeft = RightToLeft.Yes;
                label5.RightToLeft = RightToLeft.Yes;
                lblPaymentDate.RightToLeft = RightToLeft.Yes;
                label3.RightToLeft = RightToLeft.Yes;
                label2.RightToLeft = RightToLeft.Yes;
                label1.RightToLeft = RightToLeft.Yes;

                tbxAmount.TextAlign = HorizontalAlignment.Left;
                lblOptField1.RightToLeft = RightToLeft.Yes;
                tbxOptField1.TextAlign = HorizontalAlignment.Left;
                lblOptField2.RightToLeft = RightToLeft.Yes;
                tbxOptField2.TextAlign = HorizontalAlignment.Left;
                lblOptField3.RightToLeft = RightToLeft.Yes;
                tbxOptField3.TextAlign = HorizontalAlignment.Left;
                lblOptField4.RightToLeft = RightToLeft.Yes;
                tbxOptField4.TextAlign = HorizontalAlignment.Left;
                cmbOptField1.RightToLeft = RightToLeft.Yes;
                cmbOptField2.RightToLeft = RightToLeft.Yes;
                cmbOptField3.RightToLeft = RightToLeft.Yes;
                cmbOptField4.RightToLeft = RightToLeft.Yes;

                this.Text = "Cheque Details";
                lblAmount.Text = "Amount:";
                label4.Text = "Account No.:";
                label5.Text = "Cheque Number:";
                lblPaymentDate.Text = "Payment Date:";
                label3.Text = "Action:";
                label2.Text = "Branch:";
                label1.Text = "Bank:";
                // A configured optional field name replaces the default English label; a null name
                // keeps the default.
                lblOptField1.Text = (tuiFX.tcicParameters.OptField1_Nmae == null) ? "Optional Field 1:" : tuiFX.tcicParameters.OptField1_Nmae;
                lblOptField2.Text = (tuiFX.tcicParameters.OptField2_Nmae == null) ? "Optional Field 2:" : tuiFX.tcicParameters.OptField2_Nmae;
                lblOptField3.Text = (tuiFX.tcicParameters.OptField3_Nmae == null) ? "Optional Field 3:" : tuiFX.tcicParameters.OptField3_Nmae;
                lblOptField4.Text = (tuiFX.tcicParameters.OptField4_Nmae == null) ? "Optional Field 4:" : tuiFX.tcicParameters.OptField4_Nmae;

                // ShadowText is tested against null first, so a missing setting selects the X
                // placeholder just as false does.
                string shadwText =
                    (tuiFX.myCFE_ConfigUtilities.ConfigContent.ShadowText != null && tuiFX.myCFE_ConfigUtilities.ConfigContent.ShadowText == true)
                        ? "Cheque No."
                        : "XXXXXXXXXXXX";
                // The placeholder is written only when the record gave no cheque number.
                if (tbxChequeNo.Text.Trim() == string.Empty)
                {
                    tbxChequeNo.Text = shadwText;
                }
            }
        }

        #endregion

        private void pbxImg_MouseClick(object sender, MouseEventArgs e)
        {
            // Without crop parameters, or with a crop height of null or zero, a click on the image
            // does nothing.
            if (tuiFX.tcicParameters == null || tuiFX.tcicParameters.CropImage_Height == null || tuiFX.tcicParameters.CropImage_Height == 0)
            {
                return;
            }

            int iMouseX = e.X;
            int iMouseY = e.Y;
            int iW = pbxImg.Width;
            int iH = pbxImg.Height;

            int iX = iMouseX;
            // Scales the click's Y from picture box pixels to crop image rows and adds the
            // configured offset; with Y 50, box height 200, crop height 400 and offset 10, iY is
            // 10 + 50*400/200 = 110. The long cast keeps the product from overflowing int.
            int iY = tuiFX.tcicParameters.CropNumberIndex1_YOffset + (int)(((long)iMouseY * tuiFX.tcicParameters.CropImage_Height) / iH);
            int iX2 = iW;
            // The band's bottom lies a fixed number of rows below iY and is pulled back to the
            // last row of the crop image if it goes past it.
            int iY2 = tuiFX.tcicParameters.CropNumberIndex1_YOffset + (int)(((long)iMouseY * tuiFX.tcicParameters.CropImage_Height) / iH) + tuiFX.tcicParameters.CropImage_WdithOffsetTwoLines;
            if (iY2 > tuiFX.tcicParameters.CropImage_Height)
            {
                iY2 = tuiFX.tcicParameters.CropImage_Height - 1;
            }
            // Rectangle takes a width, so iX2 is the picture box width, not a right edge; the
            // height is the band between iY and iY2.
            Rectangle rect = new Rectangle(iX, iY, iX2, iY2 - iY);

            // The rectangle is passed by ref, so the callback may change it; on success the
            // decoded fields are read from the callbacks object, which must be a
            // TcicFactoryCallBacks.
            bool bValueObtained = tuiFX.cCallBacks.BarCode_FindMICR(chequeBmp, ref rect, true);
            if (bValueObtained == true)
            {
                var micrRes = ((TcicFactoryCallBacks)tuiFX.cCallBacks).MICRRes;
                // These assignments happen while the boxes may lack focus, so no LostFocus
                // validation runs; only the cheque number is checked here.
                tbxBankNo.Text = micrRes.Bank;
                tbxBranchNo.Text = micrRes.Branch;
                tbxActionCode.Text = micrRes.ActionCode;
                tbxAccount.Text = micrRes.Account;
                mtbxPaymentDate.Text = micrRes.ChequeDate;
                tbxAmount.Text = micrRes.Amount;
                tbxChequeNo.Text = micrRes.ChequeNo;

                if (ValidateChequeNo(micrRes.ChequeNo) == false)
                {
                    tbxChequeNo.Text = string.Empty;
                    tbxChequeNo.Focus();
                }
            }
            else
            {
                MessageBox.Show("!!! MICR extraction failed !!!", "!!! MICR !!!");
            }
        }

        #region ---[ Controls ]---

        private void SetControlFrame(Control ctrl, string val, Func<bool> FuncOfValidator)
        {
            // Attaches handlers each time it is called, so calling it twice for one control would
            // validate twice. The val argument is not read; the handler takes the text at focus
            // loss.
            ctrl.LostFocus += (sender, evenrArgs) => { ValidateValueRange(ctrl.Text.Trim(), FuncOfValidator, ctrl); };
            ctrl.GotFocus += (sender, evenrArgs) => { ControlGotFocus(ctrl); };
        }

        private void ValidateValueRange(string val, Func<bool> FuncOfValidator, Control ctrl)
        {
            // Stops validation while the constructor is still writing record values into the
            // controls.
            if (bFload == true)
            {
                return;
            }

            // An empty field may be left on focus loss; fields with a minimum length are enforced
            // only by btnOK_Click.
            if (val == null || val == string.Empty)
            {
                return;
            }

            // A failing value is wiped and focus is put back, so the operator cannot leave the
            // field holding an invalid value.
            if (FuncOfValidator() == false)
            {
                ctrl.Text = string.Empty;
                ctrl.Focus();
            }
        }

        private void ControlGotFocus(Control ctrl)
        {
            (ctrl as TextBoxBase)?.SelectAll();
        }

        private void tbxAmount_KeyUp(object sender, KeyEventArgs e)
        {
            int nDigits = 0;
            decimal OutDec = 0;

            if (!string.IsNullOrEmpty(tbxAmount.Text.Trim()))
            {
                // The parse uses the current culture, while the split below uses the separator
                // from Util, so both must agree for the count to be right.
                if (decimal.TryParse(tbxAmount.Text.Trim(), out OutDec))
                {
                    var Arr = OutDec.ToString().Split(Ci3.Fx.BLL.Util.Instance.DecimalSeparator.ToCharArray());
                    // The count of parts after splitting the parsed value: "125" gives 1 and
                    // "125.50" gives 2 when the separator is "."; "125." parses to 125 and gives
                    // 1.
                    nDigits = Arr.GetLength(0);
                }
                else
                {
                    // Unparsable text shows a message and leaves nDigits at 0, so the combo boxes
                    // are cleared and disabled.
                    MessageBox.Show("סכום לא תקני");
                }
            }

            if (nDigits > 1)
            {
                cmbOptField1.Enabled = true;
                cmbOptField2.Enabled = true;
                cmbOptField3.Enabled = true;
                cmbOptField4.Enabled = true;
            }
            else if (nDigits == 0 || nDigits == 1)
            {
                cmbOptField1.Text = string.Empty;
                cmbOptField1.Enabled = false;
                cmbOptField2.Text = string.Empty;
                cmbOptField2.Enabled = false;
                cmbOptField3.Text = string.Empty;
                cmbOptField3.Enabled = false;
                cmbOptField4.Text = string.Empty;
                cmbOptField4.Enabled = false;
            }
        }

        private void tbxChequeNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Letters, digits and control keys such as Backspace pass; setting Handled drops any
            // other character before it reaches the box.
            if (Char.IsLetterOrDigit(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }

            // Letters are also dropped unless the configuration allows letters in the cheque
            // number.
            if (Char.IsLetter(e.KeyChar) == true && tuiFX.myCFE_ConfigUtilities.ConfigContent.LettersInCheque == false)
            {
                e.Handled = true;
            }
        }
        private void mtbxPaymentDate_KeyUp(object sender, KeyEventArgs e)
        {
            string Format = mtbxPaymentDate.Text;

            // A trailing slash means the operator is between date parts, so no reformatting is
            // tried yet.
            if (Format.EndsWith("/"))
            {
                return;
            }

            try
            {
                mtbxPaymentDate.ValidatingType = System.Type.GetType("System.DateTime");
                // The parsed value is discarded; the call only tests whether the text is already a
                // date in the current culture.
                DateTime Date = System.DateTime.Parse(mtbxPaymentDate.Text);
                return;
            }
            catch
            {
            }

            try
            {
                // Second attempt keeps the first three characters, puts "0" before each of the
                // characters at positions 3 and 4, then adds "/" and the four characters from
                // position 6, and writes the result back only if it parses.
                Format = Format.Substring(0, 3) + "0" + Format.Substring(3, 1) + "0" + Format.Substring(4, 1) + "/" + Format.Substring(6, 4);
                mtbxPaymentDate.ValidatingType = System.Type.GetType("System.DateTime");
                DateTime Date = System.DateTime.Parse(Format);
                mtbxPaymentDate.Text = Format;
                return;
            }
            catch
            {
            }

            try
            {
                // Third attempt splits fixed positions into day, month and year and pads a
                // single-digit day or month: "5 /3 /2024" becomes "05/03/2024".
                String Day = Format.Substring(0, 2);
                String Month = Format.Substring(3, 2);
                String Year = Format.Substring(6, 4);

                if (Day.Trim().Length == 1)
                    Day = "0" + Day.Trim();
                if (Month.Trim().Length == 1)
                    Month = "0" + Month.Trim();

                Format = Day + "/" + Month + "/" + Year;
                mtbxPaymentDate.ValidatingType = System.Type.GetType("System.DateTime");
                DateTime Date = System.DateTime.Parse(Format);
                mtbxPaymentDate.Text = Format;
                return;
            }
            catch
            {
                // Reached when every attempt failed, including text too short for the Substring
                // calls, which throws.
                mtbxPaymentDate.ValidatingType = typeof(System.String);
            }
        }

        #endregion

        #region ---[ Validation ]---

        private bool ValidateChequeNo(string ChequeNo)
        {
            // An empty cheque number is accepted here; anything over 20 characters is not.
            return ValidateStringLength(ChequeNo, 0, 20);
        }
        private bool ValidateAmount(string Amount, ENM_Language eLng)
        {
            if (decimal.TryParse(Amount, out _) == false)
            {
                return false;
            }

            // Only the part before the first separator character is measured, so it must hold 1 to
            // 15 characters: "1234.56" passes, while ".5" parses but fails because that part is
            // empty.
            var Arr = Amount.Split(Ci3.Fx.BLL.Util.Instance.DecimalSeparator.ToCharArray());
            return ValidateStringLength(Arr[0], 1, 15);
        }

        private bool ValidateDateFormat(ref MaskedTextBox MaskedTxtBoxDateInsert)
        {
            // Only checks that every required mask position is filled; btnOK_Click also parses the
            // text to reject impossible dates.
            return (MaskedTxtBoxDateInsert.MaskCompleted == true);
        }

        private bool ValidateAccount(string Account)
        {
            return ValidateStringLength(Account, 1, 20);
        }

        private bool ValidateActionCode(string ActionCode)
        {
            return ValidateStringLength(ActionCode, 0, 3);
        }
        private bool ValidateBankNo(string BankNo)
        {
            return ValidateStringLength(BankNo, 1, 3);
        }
        private bool ValidateBranchNo(string BranchNo)
        {
            return ValidateStringLength(BranchNo, 1, 3);
        }

        private static bool ValidateStringLength(string str, int nMin, int nMax)
        {
            try
            {
                // Bounds are inclusive. A null string throws here, is reported through
                // TUIErrHandler and yields false.
                return (str.Length >= nMin && str.Length <= nMax);
            }
            catch (Exception ex)
            {
                TUIErrHandler.SbRender(ex);
            }

            return false;
        }

        #endregion

        #region ---[ Buttons ]---

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Fields are checked in a fixed order; the first failing one is cleared and focused,
            // and the dialog stays open with the record untouched.
            if (ValidateAmount(tbxAmount.Text.Trim(), eLang) == false)
            {
                tbxAmount.Text = string.Empty;
                tbxAmount.Focus();
                return;
            }

            if (ValidateDateFormat(ref mtbxPaymentDate) == false || DateTime.TryParse(mtbxPaymentDate.Text.Trim(), out _) == false)
            {
                mtbxPaymentDate.Text = string.Empty;
                mtbxPaymentDate.Focus();
                return;
            }

            if (ValidateAccount(tbxAccount.Text.Trim()) == false)
            {
                tbxAccount.Text = string.Empty;
                tbxAccount.Focus();
                return;
            }

            if (ValidateActionCode(tbxActionCode.Text.Trim()) == false)
            {
                tbxActionCode.Text = string.Empty;
                tbxActionCode.Focus();
                return;
            }

            if (ValidateBankNo(tbxBankNo.Text.Trim()) == false)
            {
                tbxBankNo.Text = string.Empty;
                tbxBankNo.Focus();
                return;
            }

            if (ValidateBranchNo(tbxBranchNo.Text.Trim()) == false)
            {
                tbxBranchNo.Text = string.Empty;
                tbxBranchNo.Focus();
                return;
            }

            if (ValidateChequeNo(tbxChequeNo.Text.Trim()) == false)
            {
                tbxChequeNo.Text = string.Empty;
                tbxChequeNo.Focus();
                return;
            }

            // Optional fields beyond the configured count are cleared first, so the assignments
            // below store empty values for them.
            NullOptionalFieleds();
            cso.Bank = int.Parse(tbxBankNo.Text.Trim());
            cso.Branch = int.Parse(tbxBranchNo.Text.Trim());
            // An empty action code is allowed by its validator and is stored as 0.
            cso.ActionCode = (tbxActionCode.Text.Trim() == string.Empty) ? 0 : int.Parse(tbxActionCode.Text.Trim());
            cso.ChequeDate = DateTime.Parse(mtbxPaymentDate.Text.Trim());
            // The cast truncates: "125.75" gives 125.
            cso.IntegralAmount = (int)decimal.Parse(tbxAmount.Text.Trim());
            int iSeparator = tbxAmount.Text.IndexOf(Ci3.Fx.BLL.Util.Instance.DecimalSeparator);
            // The fraction is the raw text after the first separator: "125.75" gives 75 and
            // "125.5" gives 5; with no separator it becomes 0.
            string sFraction = (iSeparator < 0) ? string.Empty : tbxAmount.Text.Substring(iSeparator + 1).Trim();
            cso.FractionalAmount = (sFraction == string.Empty) ? 0 : int.Parse(sFraction);
            cso.ChequeNo = tbxChequeNo.Text.Trim();
            cso.OptionalField1 = tbxOptField1.Text.Trim();
            cso.OptionalField2 = tbxOptField2.Text.Trim();
            cso.OptionalField3 = tbxOptField3.Text.Trim();
            cso.OptionalField4 = tbxOptField4.Text.Trim();

            Close();
        }
        private void NullOptionalFieleds()
        {
            // iOptFields is the count of optional fields in use; the boxes after that count are
            // cleared, so 0 clears all four, 3 clears only the fourth, and any other value clears
            // none.
            switch (iOptFields)
            {
                case 0:
                    // Windows Forms reads a null Text back as an empty string, so the Trim calls
                    // in btnOK_Click still work on these boxes.
                    tbxOptField1.Text = null;
                    tbxOptField2.Text = null;
                    tbxOptField3.Text = null;
                    tbxOptField4.Text = null;
                    break;

                case 1:
                    tbxOptField2.Text = null;
                    tbxOptField3.Text = null;
                    tbxOptField4.Text = null;
                    break;

                case 2:
                    tbxOptField3.Text = null;
                    tbxOptField4.Text = null;
                    break;

                case 3:
                    tbxOptField4.Text = null;
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region ---[ TextBoxes ]---

        private void tbxOptField1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsLetterOrDigit(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }

            // Same filter as the cheque number box, but letters depend on the
            // LettersInRestOfCheque setting; the other three optional field handlers repeat this
            // rule.
            if (Char.IsLetter(e.KeyChar) == true && tuiFX.myCFE_ConfigUtilities.ConfigContent.LettersInRestOfCheque == false)
            {
                e.Handled = true;
            }
        }

        private void tbxOptField2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsLetterOrDigit(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }

            if (Char.IsLetter(e.KeyChar) == true && tuiFX.myCFE_ConfigUtilities.ConfigContent.LettersInRestOfCheque == false)
            {
                e.Handled = true;
            }
        }

        private void tbxOptField3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsLetterOrDigit(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }

            if (Char.IsLetter(e.KeyChar) == true && tuiFX.myCFE_ConfigUtilities.ConfigContent.LettersInRestOfCheque == false)
            {
                e.Handled = true;
            }
        }

        private void tbxOptField4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsLetterOrDigit(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }

            if (Char.IsLetter(e.KeyChar) == true && tuiFX.myCFE_ConfigUtilities.ConfigContent.LettersInRestOfCheque == false)
            {
                e.Handled = true;
            }
        }

        #endregion
    }
}
