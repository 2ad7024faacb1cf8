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
        private bool bFload = true;         /* To avoid 'on-focus' events, during load. */
        private TUIFX tuiFX = null;

        #region ---[ Constructors ]---

        private frmChequeDetails()
        {
        }

        /// <summary>
        /// Fills the form from cso. cso is written back only when OK passes every check. An
        /// exception is rendered and leaves the form partly filled.
        /// </summary>
        public frmChequeDetails(TUIFX tuiFX, ref TcicBoxChequeBody cso, string language = "he")
        {
            try
            {
                InitializeComponent();

                eLang = (language == "en") ? ENM_Language.LNG_ENG : ENM_Language.LNG_HEB;

                this.tuiFX = tuiFX;
                ResetUIcontrols();
                // Handlers hooked here stay inert until bFload is cleared at the end of the
                // constructor.
                InitUIcontrols();

                pbxImg.Image = null;
                this.cso = cso;
                tbxBankNo.Text = cso.Bank.ToString();
                tbxBranchNo.Text = cso.Branch.ToString();
                tbxActionCode.Text = cso.ActionCode.ToString();
                tbxAccount.Text = cso.Account.ToString();

                // A copy of the current culture with "/" as the date separator. In a format string
                // "/" stands for the culture's separator, so a culture using "." would otherwise
                // render dd.MM.yyyy and not match the slashes of the mask.
                CultureInfo ci = new CultureInfo(CultureInfo.CurrentCulture.Name)
                {
                    DateTimeFormat = { DateSeparator = "/" }
                };

                mtbxPaymentDate.Culture = ci;
                mtbxPaymentDate.Text = string.Format(ci, "{0:" + "dd/MM/yyyy" + "}", cso.ChequeDate);
                // Leaves the caret at the start with nothing selected.
                mtbxPaymentDate.Select(0, 0);

                // Rebuilds the text from its parts: IntegralAmount 12, Point "." and
                // FractionalAmount 75 give "12.75".
                tbxAmount.Text = cso.IntegralAmount.ToString() + cso.Point + cso.FractionalAmount.ToString();
                tbxChequeNo.Text = cso.ChequeNo.ToString();
                tbxOptField1.Text = cso.OptionalField1;
                tbxOptField2.Text = cso.OptionalField2;
                tbxOptField3.Text = cso.OptionalField3;
                tbxOptField4.Text = cso.OptionalField4;

                // Cleared only after every field above has been filled, so those assignments never
                // reach the LostFocus validators. If any step throws, this line is skipped and
                // focus validation stays off for the life of the form.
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

            // This local shadows the eLang field, so the amount validator gets the language from
            // configuration, not the one passed to the constructor.
            ENM_Language eLang = (tuiFX.myCFE_ConfigUtilities.ConfigContent.LanguageCombination == "en") ? ENM_Language.LNG_ENG : ENM_Language.LNG_HEB;

            // The lambdas read Text when they run at LostFocus, not the value passed as the second
            // argument now.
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
            // 51, 51, 51 is the unselected indicator colour; 0, 64, 64 marks the chosen image.
            lblImgIndicator_F0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_F1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_M .BackColor = Color.FromArgb(51, 51, 51);

            pbxImg.Image = null;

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

        /// <summary>
        /// The designer defaults are right-to-left with Hebrew texts, so only the English case
        /// needs changes here.
        /// </summary>
        private void frmChequeDetails_Load(object sender, EventArgs e)
        {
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
                // A null configured name falls back to the generic caption.
                lblOptField1.Text = (tuiFX.tcicParameters.OptField1_Nmae == null) ? "Optional Field 1:" : tuiFX.tcicParameters.OptField1_Nmae;
                lblOptField2.Text = (tuiFX.tcicParameters.OptField2_Nmae == null) ? "Optional Field 2:" : tuiFX.tcicParameters.OptField2_Nmae;
                lblOptField3.Text = (tuiFX.tcicParameters.OptField3_Nmae == null) ? "Optional Field 3:" : tuiFX.tcicParameters.OptField3_Nmae;
                lblOptField4.Text = (tuiFX.tcicParameters.OptField4_Nmae == null) ? "Optional Field 4:" : tuiFX.tcicParameters.OptField4_Nmae;

                // ShadowText is nullable, and null counts as false.
                string shadwText =
                    (tuiFX.myCFE_ConfigUtilities.ConfigContent.ShadowText != null && tuiFX.myCFE_ConfigUtilities.ConfigContent.ShadowText == true)
                        ? "Cheque No."
                        : "XXXXXXXXXXXX";
                tbxChequeNo.Text = shadwText;
            }
        }

        #endregion

        private void pbxImg_MouseClick(object sender, MouseEventArgs e)
        {
            // The nullable height must be checked before the arithmetic below, because a null
            // would make the cast to int throw. With zero, the band's bottom would be clamped to
            // -1.
            if (tuiFX.tcicParameters == null || tuiFX.tcicParameters.CropImage_Height == null || tuiFX.tcicParameters.CropImage_Height == 0)
            {
                return;
            }

            int iMouseX = e.X;
            int iMouseY = e.Y;
            int iW = pbxImg.Width;
            int iH = pbxImg.Height;

            int iX = iMouseX;
            // Maps the click from picture-box pixels to crop-image rows, then adds the offset.
            // With CropImage_Height 600, a 300 px high box and a click at Y 100, this gives 100 *
            // 600 / 300 = 200 plus the offset. The product is taken as long so a large height
            // times Y cannot overflow int.
            int iY = tuiFX.tcicParameters.CropNumberIndex1_YOffset + (int)(((long)iMouseY * tuiFX.tcicParameters.CropImage_Height) / iH);
            int iX2 = iW;
            int iY2 = tuiFX.tcicParameters.CropNumberIndex1_YOffset + (int)(((long)iMouseY * tuiFX.tcicParameters.CropImage_Height) / iH) + tuiFX.tcicParameters.CropImage_WdithOffsetTwoLines;
            // Clamps the band to the last image row. With height 600, a computed bottom of 650
            // becomes 599.
            if (iY2 > tuiFX.tcicParameters.CropImage_Height)
            {
                iY2 = tuiFX.tcicParameters.CropImage_Height - 1;
            }
            // Rectangle takes a width and height, not a second corner, hence iY2 - iY.
            Rectangle rect = new Rectangle(iX, iY, iX2, iY2 - iY);

            // rect is passed by ref, so the callee may move or resize it.
            bool bValueObtained = tuiFX.cCallBacks.BarCode_FindMICR(chequeBmp, ref rect, true);
            if (bValueObtained == true)
            {
                // This cast throws InvalidCastException if cCallBacks is of another type.
                var micrRes = ((TcicFactoryCallBacks)tuiFX.cCallBacks).MICRRes;
                tbxBankNo.Text = micrRes.Bank;
                tbxBranchNo.Text = micrRes.Branch;
                tbxActionCode.Text = micrRes.ActionCode;
                tbxAccount.Text = micrRes.Account;
                mtbxPaymentDate.Text = micrRes.ChequeDate;
                tbxAmount.Text = micrRes.Amount;
                tbxChequeNo.Text = micrRes.ChequeNo;

                // Only the cheque number is rechecked here. The other fields filled from the code
                // line are checked when they lose focus or on OK.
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

        /// <summary>
        /// Keeps the picture 5 px inside the panel, shifted by the scroll position. A horizontal
        /// scroll of 40 puts its left edge at -35.
        /// </summary>
        private void pnlImg_Scroll(object sender, ScrollEventArgs e)
        {
            pbxImg.Left = 5 - pnlImg.HorizontalScroll.Value;
            pbxImg.Top = 5 - pnlImg.VerticalScroll.Value;
        }

        /// <summary>
        /// Every call adds another pair of handlers, so calling it twice for one control runs its
        /// validator twice.
        /// </summary>
        private void SetControlFrame(Control ctrl, string val, Func<bool> FuncOfValidator)
        {
            ctrl.LostFocus += (sender, evenrArgs) => { ValidateValueRange(ctrl.Text.Trim(), FuncOfValidator, ctrl); };
            ctrl.GotFocus += (sender, evenrArgs) => { ControlGotFocus(ctrl); };
        }

        /// <summary>
        /// Skipped while loading and for empty text, so empty fields are rejected only by the OK
        /// checks. A failing value is cleared and focus returned; the next LostFocus then sees
        /// empty text and lets the user leave.
        /// </summary>
        private void ValidateValueRange(string val, Func<bool> FuncOfValidator, Control ctrl)
        {
            if (bFload == true)
            {
                return;
            }

            if (val == null || val == string.Empty)
            {
                return;
            }

            if (FuncOfValidator() == false)
            {
                ctrl.Text = string.Empty;
                ctrl.Focus();
            }
        }

        /// <summary>
        /// Only text boxes, the masked date box included, get their text selected on focus.
        /// </summary>
        private void ControlGotFocus(Control ctrl)
        {
            (ctrl as TextBoxBase)?.SelectAll();
        }

        /// <summary>
        /// Counts the parts left after splitting the parsed amount on the decimal separator.
        /// "12.75" gives 2 and enables the combo boxes. "12" gives 1 and empty text gives 0; both
        /// clear and disable them. Text that doesn't parse shows a message on each key release and
        /// also disables them.
        /// </summary>
        private void tbxAmount_KeyUp(object sender, KeyEventArgs e)
        {
            int nDigits = 0;
            decimal OutDec = 0;

            if (!string.IsNullOrEmpty(tbxAmount.Text.Trim()))
            {
                if (decimal.TryParse(tbxAmount.Text.Trim(), out OutDec))
                {
                    var Arr = OutDec.ToString().Split(Ci3.Fx.BLL.Util.Instance.DecimalSeparator.ToCharArray());
                    nDigits = Arr.GetLength(0);
                }
                else
                {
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

        /// <summary>
        /// Letters are dropped when LettersInCheque is false. Symbols and punctuation are always
        /// dropped.
        /// </summary>
        private void tbxChequeNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsLetterOrDigit(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }

            if (Char.IsLetter(e.KeyChar) == true && tuiFX.myCFE_ConfigUtilities.ConfigContent.LettersInCheque == false)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// The caret ends at the start of the box.
        /// </summary>
        private void mtbxPaymentDate_Enter(object sender, EventArgs e)
        {
            mtbxPaymentDate.SelectionStart = mtbxPaymentDate.Text.Length;
            mtbxPaymentDate.SelectionStart = 0;
        }

        private void mtbxPaymentDate_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Tries three ways to read the date. The first that parses is written back and ends the
        /// handler. Text ending in "/" is left alone so partly typed input isn't rewritten.
        /// </summary>
        private void mtbxPaymentDate_KeyUp(object sender, KeyEventArgs e)
        {
            string Format = mtbxPaymentDate.Text;

            if (Format.EndsWith("/"))
            {
                return;
            }

            try
            {
                mtbxPaymentDate.ValidatingType = System.Type.GetType("System.DateTime");
                DateTime Date = System.DateTime.Parse(mtbxPaymentDate.Text);
                return;
            }
            catch
            {
            }

            // Text too short for these Substring calls throws, and the empty catch moves on to the
            // next attempt.
            try
            {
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
                String Day = Format.Substring(0, 2);
                String Month = Format.Substring(3, 2);
                String Year = Format.Substring(6, 4);

                if (Day.Substring(0, 1) != "0")
                    Day = "0" + Day.Substring(0, 1);
                if (Month.Substring(0, 1) != "0")
                    Month = "0" + Month.Substring(0, 1);

                Format = Day + "/" + Month + "/" + Year;
                mtbxPaymentDate.ValidatingType = System.Type.GetType("System.DateTime");
                DateTime Date = System.DateTime.Parse(Format);
                mtbxPaymentDate.Text = Format;
                return;
            }
            catch
            {
                // Reached only when no attempt parsed. The box stops type-checking as DateTime
                // until a later key release parses again.
                mtbxPaymentDate.ValidatingType = typeof(System.String);
            }
        }

        #endregion

        #region ---[ Validation ]---

        /// <summary>
        /// Empty passes, since the minimum is 0.
        /// </summary>
        private bool ValidateChequeNo(string ChequeNo)
        {
            return ValidateStringLength(ChequeNo, 0, 20);
        }
        /// <summary>
        /// Only the integral part is length-checked, at 1 to 15 characters. "1234.56" passes with
        /// "1234". ".5" parses, but its empty integral part fails.
        /// </summary>
        private bool ValidateAmount(string Amount, ENM_Language eLng)
        {
            if (decimal.TryParse(Amount, out _) == false)
            {
                return false;
            }

            var Arr = Amount.Split(Ci3.Fx.BLL.Util.Instance.DecimalSeparator.ToCharArray());
            return ValidateStringLength(Arr[0], 1, 15);
        }

        /// <summary>
        /// MaskCompleted is true once every required position is filled. It does not check that the
        /// day and month form a real date.
        /// </summary>
        private bool ValidateDateFormat(ref MaskedTextBox MaskedTxtBoxDateInsert)
        {
            return (MaskedTxtBoxDateInsert.MaskCompleted == true);
        }

        /// <summary>
        /// Account needs 1 to 20 characters.
        /// </summary>
        private bool ValidateAccount(string Account)
        {
            return ValidateStringLength(Account, 1, 20);
        }

        /// <summary>
        /// 0 to 3 characters. An empty action code is saved as 0 on OK.
        /// </summary>
        private bool ValidateActionCode(string ActionCode)
        {
            return ValidateStringLength(ActionCode, 0, 3);
        }
        /// <summary>
        /// Bank and branch both need 1 to 3 characters.
        /// </summary>
        private bool ValidateBankNo(string BankNo)
        {
            return ValidateStringLength(BankNo, 1, 3);
        }
        private bool ValidateBranchNo(string BranchNo)
        {
            return ValidateStringLength(BranchNo, 1, 3);
        }

        /// <summary>
        /// A null string throws on Length; the exception is rendered and the result is false.
        /// </summary>
        private static bool ValidateStringLength(string str, int nMin, int nMax)
        {
            try
            {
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

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which clears that field and
        /// focuses it. cso is written only after every check passes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (ValidateAmount(tbxAmount.Text.Trim(), eLang) == false)
            {
                tbxAmount.Text = string.Empty;
                tbxAmount.Focus();
                return;
            }

            if (ValidateDateFormat(ref mtbxPaymentDate) == false)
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

            // Must run before the copies below so unused optional fields are saved as empty
            // strings. A TextBox given null text reads back as empty.
            NullOptionalFieleds();
            cso.Bank = int.Parse(tbxBankNo.Text.Trim());
            cso.Branch = int.Parse(tbxBranchNo.Text.Trim());
            cso.ActionCode = (tbxActionCode.Text.Trim() == string.Empty) ? 0 : int.Parse(tbxActionCode.Text.Trim());
            cso.ChequeDate = DateTime.Parse(mtbxPaymentDate.Text.Trim());
            // The cast truncates toward zero: "12.75" gives 12.
            cso.IntegralAmount = (int)decimal.Parse(tbxAmount.Text.Trim());
            // The fraction is the digits after the separator read as an int: "12.75" gives 75. No
            // separator, or nothing after it, gives 0.
            int iSeparator = tbxAmount.Text.IndexOf(Ci3.Fx.BLL.Util.Instance.DecimalSeparator);
            string sFraction = (iSeparator < 0) ? string.Empty : tbxAmount.Text.Substring(iSeparator + 1).Trim();
            cso.FractionalAmount = (sFraction == string.Empty) ? 0 : int.Parse(sFraction);
            cso.ChequeNo = tbxChequeNo.Text.Trim();
            cso.OptionalField1 = tbxOptField1.Text.Trim();
            cso.OptionalField2 = tbxOptField2.Text.Trim();
            cso.OptionalField3 = tbxOptField3.Text.Trim();
            cso.OptionalField4 = tbxOptField4.Text.Trim();

            Close();
        }
        /// <summary>
        /// iOptFields counts the optional fields in use, and boxes past that count are emptied.
        /// With 2, fields 3 and 4 are emptied. Values outside 0 to 3 clear nothing.
        /// </summary>
        private void NullOptionalFieleds()
        {
            switch (iOptFields)
            {
                case 0:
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

        /// <summary>
        /// Only typed characters are filtered; text set from code, such as the code-line fill, is
        /// not. Control characters such as Backspace are allowed.
        /// </summary>
        private void tbxBankNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsNumber(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }
        }

        private void tbxBranchNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsNumber(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }
        }

        private void tbxActionCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsNumber(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }
        }

        private void tbxAccount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsNumber(e.KeyChar) == false && Char.IsControl(e.KeyChar) == false)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter as the cheque number, but governed by LettersInRestOfCheque.
        /// </summary>
        private void tbxOptField1_KeyPress(object sender, KeyPressEventArgs e)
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

        #region ---[ Labels ]---

        /// <summary>
        /// The image comes from the label's Tag. A null Tag clears the picture, and any Tag that
        /// isn't a Bitmap throws. The clicked indicator takes the highlight colour and the others
        /// return to grey.
        /// </summary>
        private void lblImgIndicator_F0_Click(object sender, EventArgs e)
        {
            pbxImg.Image = (Bitmap)((Label)sender).Tag;
            lblImgIndicator_F0.BackColor = Color.FromArgb(0, 64, 64);
            lblImgIndicator_R0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_F1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_M.BackColor = Color.FromArgb(51, 51, 51);
        }

        private void lblImgIndicator_F1_Click(object sender, EventArgs e)
        {
            pbxImg.Image = (Bitmap)((Label)sender).Tag;
            lblImgIndicator_F0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_F1.BackColor = Color.FromArgb(0, 64, 64);
            lblImgIndicator_R1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_M.BackColor = Color.FromArgb(51, 51, 51);
        }

        private void lblImgIndicator_R0_Click(object sender, EventArgs e)
        {
            pbxImg.Image = (Bitmap)((Label)sender).Tag;
            lblImgIndicator_F0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R0.BackColor = Color.FromArgb(0, 64, 64);
            lblImgIndicator_F1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_M.BackColor = Color.FromArgb(51, 51, 51);
        }

        private void lblImgIndicator_R1_Click(object sender, EventArgs e)
        {
            pbxImg.Image = (Bitmap)((Label)sender).Tag;
            lblImgIndicator_F0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_F1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R1.BackColor = Color.FromArgb(0, 64, 64);
            lblImgIndicator_M.BackColor = Color.FromArgb(51, 51, 51);
        }

        private void lblImgIndicator_M_Click(object sender, EventArgs e)
        {
            pbxImg.Image = (Bitmap)((Label)sender).Tag;
            lblImgIndicator_F0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R0.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_F1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_R1.BackColor = Color.FromArgb(51, 51, 51);
            lblImgIndicator_M.BackColor = Color.FromArgb(0, 64, 64);
        }

        #endregion

        #region ---[ Designer ]---

        /// <summary>
        /// The date mask has "2" and "0" as escaped literals, so the year always starts with 20 and
        /// only its last two digits are typed.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmChequeDetails));
            pbxImg = new PictureBox();
            tbxChequeNo = new TextBox();
            lblImgIndicator_F0 = new Label();
            lblImgIndicator_R0 = new Label();
            lblImgIndicator_F1 = new Label();
            lblImgIndicator_R1 = new Label();
            lblImgIndicator_M = new Label();
            pnlImg = new Panel();
            tbxBranchNo = new TextBox();
            tbxBankNo = new TextBox();
            tbxActionCode = new TextBox();
            tbxAccount = new TextBox();
            tbxAmount = new TextBox();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            lblAmount = new Label();
            lblPaymentDate = new Label();
            btnCancel = new Button();
            btnOK = new Button();
            lblOptField1 = new Label();
            tbxOptField1 = new TextBox();
            lblOptField2 = new Label();
            tbxOptField2 = new TextBox();
            lblOptField3 = new Label();
            tbxOptField3 = new TextBox();
            lblOptField4 = new Label();
            tbxOptField4 = new TextBox();
            cmbOptField1 = new ComboBox();
            cmbOptField2 = new ComboBox();
            cmbOptField3 = new ComboBox();
            cmbOptField4 = new ComboBox();
            mtbxPaymentDate = new MaskedTextBox();
            ((ISupportInitialize)pbxImg).BeginInit();
            pnlImg.SuspendLayout();
            this.SuspendLayout();

            // pbxImg
            pbxImg.BorderStyle = BorderStyle.FixedSingle;
            pbxImg.Location = new Point(0, 0);
            pbxImg.Name = "pbxImg";
            pbxImg.Size = new Size(650, 300);
            pbxImg.SizeMode = PictureBoxSizeMode.StretchImage;
            pbxImg.TabIndex = 0;
            pbxImg.TabStop = false;
            pbxImg.MouseClick += new MouseEventHandler(pbxImg_MouseClick);

            // tbxChequeNo
            tbxChequeNo.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxChequeNo.Location = new Point(530, 343);
            tbxChequeNo.MaxLength = 20;
            tbxChequeNo.Name = "tbxChequeNo";
            tbxChequeNo.Size = new Size(130, 24);
            tbxChequeNo.TabIndex = 6;
            tbxChequeNo.KeyPress += new KeyPressEventHandler(tbxChequeNo_KeyPress);

            // lblImgIndicator_F0
            lblImgIndicator_F0.Anchor = AnchorStyles.None;
            lblImgIndicator_F0.BorderStyle = BorderStyle.FixedSingle;
            lblImgIndicator_F0.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblImgIndicator_F0.Location = new Point(664, 12);
            lblImgIndicator_F0.Name = "lblImgIndicator_F0";
            lblImgIndicator_F0.Size = new Size(40, 40);
            lblImgIndicator_F0.TabIndex = 14;
            lblImgIndicator_F0.Text = "F0";
            lblImgIndicator_F0.TextAlign = ContentAlignment.MiddleCenter;
            lblImgIndicator_F0.Click += new EventHandler(lblImgIndicator_F0_Click);

            // lblImgIndicator_R0
            lblImgIndicator_R0.Anchor = AnchorStyles.None;
            lblImgIndicator_R0.BorderStyle = BorderStyle.FixedSingle;
            lblImgIndicator_R0.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblImgIndicator_R0.Location = new Point(664, 92);
            lblImgIndicator_R0.Name = "lblImgIndicator_R0";
            lblImgIndicator_R0.Size = new Size(40, 40);
            lblImgIndicator_R0.TabIndex = 16;
            lblImgIndicator_R0.Text = "R0";
            lblImgIndicator_R0.TextAlign = ContentAlignment.MiddleCenter;
            lblImgIndicator_R0.Click += new EventHandler(lblImgIndicator_R0_Click);

            // lblImgIndicator_F1
            lblImgIndicator_F1.Anchor = AnchorStyles.None;
            lblImgIndicator_F1.BorderStyle = BorderStyle.FixedSingle;
            lblImgIndicator_F1.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblImgIndicator_F1.Location = new Point(664, 52);
            lblImgIndicator_F1.Name = "lblImgIndicator_F1";
            lblImgIndicator_F1.Size = new Size(40, 40);
            lblImgIndicator_F1.TabIndex = 15;
            lblImgIndicator_F1.Text = "F1";
            lblImgIndicator_F1.TextAlign = ContentAlignment.MiddleCenter;
            lblImgIndicator_F1.Click += new EventHandler(lblImgIndicator_F1_Click);

            // lblImgIndicator_R1
            lblImgIndicator_R1.Anchor = AnchorStyles.None;
            lblImgIndicator_R1.BorderStyle = BorderStyle.FixedSingle;
            lblImgIndicator_R1.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblImgIndicator_R1.Location = new Point(664, 132);
            lblImgIndicator_R1.Name = "lblImgIndicator_R1";
            lblImgIndicator_R1.Size = new Size(40, 40);
            lblImgIndicator_R1.TabIndex = 17;
            lblImgIndicator_R1.Text = "R1";
            lblImgIndicator_R1.TextAlign = ContentAlignment.MiddleCenter;
            lblImgIndicator_R1.Click += new EventHandler(lblImgIndicator_R1_Click);

            // lblImgIndicator_M
            lblImgIndicator_M.Anchor = AnchorStyles.None;
            lblImgIndicator_M.BorderStyle = BorderStyle.FixedSingle;
            lblImgIndicator_M.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblImgIndicator_M.Location = new Point(664, 172);
            lblImgIndicator_M.Name = "lblImgIndicator_M";
            lblImgIndicator_M.Size = new Size(40, 40);
            lblImgIndicator_M.TabIndex = 18;
            lblImgIndicator_M.Text = "M";
            lblImgIndicator_M.TextAlign = ContentAlignment.MiddleCenter;
            lblImgIndicator_M.Click += new EventHandler(lblImgIndicator_M_Click);

            // pnlImg
            pnlImg.AutoScroll = true;
            pnlImg.Controls.Add(pbxImg);
            pnlImg.Location = new Point(15, 12);
            pnlImg.Name = "pnlImg";
            pnlImg.Size = new Size(650, 305);
            pnlImg.TabIndex = 13;
            pnlImg.Scroll += new ScrollEventHandler(pnlImg_Scroll);

            // tbxBranchNo
            tbxBranchNo.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxBranchNo.Location = new Point(444, 343);
            tbxBranchNo.MaxLength = 3;
            tbxBranchNo.Name = "tbxBranchNo";
            tbxBranchNo.Size = new Size(40, 24);
            tbxBranchNo.TabIndex = 4;
            tbxBranchNo.KeyPress += new KeyPressEventHandler(tbxBranchNo_KeyPress);

            // tbxBankNo
            tbxBankNo.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxBankNo.Location = new Point(487, 343);
            tbxBankNo.MaxLength = 3;
            tbxBankNo.Name = "tbxBankNo";
            tbxBankNo.Size = new Size(40, 24);
            tbxBankNo.TabIndex = 5;
            tbxBankNo.KeyPress += new KeyPressEventHandler(tbxBankNo_KeyPress);

            // tbxActionCode
            tbxActionCode.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxActionCode.Location = new Point(401, 343);
            tbxActionCode.MaxLength = 3;
            tbxActionCode.Name = "tbxActionCode";
            tbxActionCode.Size = new Size(40, 24);
            tbxActionCode.TabIndex = 3;
            tbxActionCode.KeyPress += new KeyPressEventHandler(tbxActionCode_KeyPress);

            // tbxAccount
            tbxAccount.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxAccount.Location = new Point(268, 343);
            tbxAccount.MaxLength = 20;
            tbxAccount.Name = "tbxAccount";
            tbxAccount.Size = new Size(130, 24);
            tbxAccount.TabIndex = 2;
            tbxAccount.KeyPress += new KeyPressEventHandler(tbxAccount_KeyPress);

            // tbxAmount
            tbxAmount.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxAmount.Location = new Point(12, 343);
            tbxAmount.MaxLength = 20;
            tbxAmount.Name = "tbxAmount";
            tbxAmount.RightToLeft = RightToLeft.No;
            tbxAmount.Size = new Size(150, 24);
            tbxAmount.TabIndex = 0;
            tbxAmount.TextAlign = HorizontalAlignment.Right;
            tbxAmount.KeyUp += new KeyEventHandler(tbxAmount_KeyUp);

            // label1
            label1.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            label1.ForeColor = Color.FromArgb(0, 64, 64);
            label1.Location = new Point(484, 320);
            label1.Name = "label1";
            label1.Size = new Size(40, 20);
            label1.TabIndex = 15;
            label1.Text = "בנק:";
            label1.TextAlign = ContentAlignment.MiddleLeft;

            // label2
            label2.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            label2.ForeColor = Color.FromArgb(0, 64, 64);
            label2.Location = new Point(441, 320);
            label2.Name = "label2";
            label2.Size = new Size(40, 20);
            label2.TabIndex = 16;
            label2.Text = "סניף:";
            label2.TextAlign = ContentAlignment.MiddleLeft;

            // label3
            label3.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            label3.ForeColor = Color.FromArgb(0, 64, 64);
            label3.Location = new Point(398, 321);
            label3.Name = "label3";
            label3.Size = new Size(40, 20);
            label3.TabIndex = 17;
            label3.Text = "קוד:";
            label3.TextAlign = ContentAlignment.MiddleLeft;

            // label4
            label4.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            label4.ForeColor = Color.FromArgb(0, 64, 64);
            label4.Location = new Point(265, 320);
            label4.Name = "label4";
            label4.Size = new Size(100, 20);
            label4.TabIndex = 18;
            label4.Text = "חשבון:";
            label4.TextAlign = ContentAlignment.MiddleLeft;

            // label5
            label5.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            label5.ForeColor = Color.FromArgb(0, 64, 64);
            label5.Location = new Point(527, 321);
            label5.Name = "label5";
            label5.Size = new Size(100, 20);
            label5.TabIndex = 19;
            label5.Text = "מספר צ'ק:";
            label5.TextAlign = ContentAlignment.MiddleLeft;

            // lblAmount
            lblAmount.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblAmount.ForeColor = Color.FromArgb(0, 64, 64);
            lblAmount.Location = new Point(9, 321);
            lblAmount.Name = "lblAmount";
            lblAmount.Size = new Size(120, 20);
            lblAmount.TabIndex = 20;
            lblAmount.Text = "סכום:";
            lblAmount.TextAlign = ContentAlignment.MiddleLeft;

            // lblPaymentDate
            lblPaymentDate.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblPaymentDate.ForeColor = Color.FromArgb(0, 64, 64);
            lblPaymentDate.Location = new Point(162, 320);
            lblPaymentDate.Name = "lblPaymentDate";
            lblPaymentDate.Size = new Size(100, 20);
            lblPaymentDate.TabIndex = 21;
            lblPaymentDate.Text = "תאריך פרעון:";
            lblPaymentDate.TextAlign = ContentAlignment.MiddleLeft;

            // btnCancel
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Image = (Image)resources.GetObject("btnCancel.Image");
            btnCancel.Location = new Point(608, 376);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(50, 50);
            btnCancel.TabIndex = 8;
            btnCancel.UseVisualStyleBackColor = true;

            // btnOK
            btnOK.FlatAppearance.BorderSize = 0;
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.Image = (Image)resources.GetObject("btnOK.Image");
            btnOK.Location = new Point(664, 376);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(50, 50);
            btnOK.TabIndex = 7;
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);

            // lblOptField1
            lblOptField1.Enabled = false;
            lblOptField1.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblOptField1.ForeColor = Color.FromArgb(0, 64, 64);
            lblOptField1.Location = new Point(9, 376);
            lblOptField1.Name = "lblOptField1";
            lblOptField1.Size = new Size(143, 20);
            lblOptField1.TabIndex = 23;
            lblOptField1.Text = "שדה אפשרות 1:";
            lblOptField1.TextAlign = ContentAlignment.MiddleLeft;
            lblOptField1.Visible = false;

            // tbxOptField1
            tbxOptField1.Enabled = false;
            tbxOptField1.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxOptField1.Location = new Point(12, 428);
            tbxOptField1.MaxLength = 256;
            tbxOptField1.Name = "tbxOptField1";
            tbxOptField1.RightToLeft = RightToLeft.No;
            tbxOptField1.Size = new Size(140, 24);
            tbxOptField1.TabIndex = 7;
            tbxOptField1.TextAlign = HorizontalAlignment.Right;
            tbxOptField1.Visible = false;
            tbxOptField1.KeyPress += new KeyPressEventHandler(tbxOptField1_KeyPress);

            // lblOptField2
            lblOptField2.Enabled = false;
            lblOptField2.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblOptField2.ForeColor = Color.FromArgb(0, 64, 64);
            lblOptField2.Location = new Point(155, 376);
            lblOptField2.Name = "lblOptField2";
            lblOptField2.Size = new Size(143, 20);
            lblOptField2.TabIndex = 25;
            lblOptField2.Text = "שדה אפשרות 2:";
            lblOptField2.TextAlign = ContentAlignment.MiddleLeft;
            lblOptField2.Visible = false;

            // tbxOptField2
            tbxOptField2.Enabled = false;
            tbxOptField2.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxOptField2.Location = new Point(158, 428);
            tbxOptField2.MaxLength = 32;
            tbxOptField2.Name = "tbxOptField2";
            tbxOptField2.RightToLeft = RightToLeft.No;
            tbxOptField2.Size = new Size(140, 24);
            tbxOptField2.TabIndex = 8;
            tbxOptField2.TextAlign = HorizontalAlignment.Right;
            tbxOptField2.Visible = false;
            tbxOptField2.KeyPress += new KeyPressEventHandler(tbxOptField2_KeyPress);

            // lblOptField3
            lblOptField3.Enabled = false;
            lblOptField3.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblOptField3.ForeColor = Color.FromArgb(0, 64, 64);
            lblOptField3.Location = new Point(301, 376);
            lblOptField3.Name = "lblOptField3";
            lblOptField3.Size = new Size(143, 20);
            lblOptField3.TabIndex = 27;
            lblOptField3.Text = "שדה אפשרות 3:";
            lblOptField3.TextAlign = ContentAlignment.MiddleLeft;
            lblOptField3.Visible = false;

            // tbxOptField3
            tbxOptField3.Enabled = false;
            tbxOptField3.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxOptField3.Location = new Point(304, 428);
            tbxOptField3.MaxLength = 32;
            tbxOptField3.Name = "tbxOptField3";
            tbxOptField3.RightToLeft = RightToLeft.No;
            tbxOptField3.Size = new Size(140, 24);
            tbxOptField3.TabIndex = 9;
            tbxOptField3.TextAlign = HorizontalAlignment.Right;
            tbxOptField3.Visible = false;
            tbxOptField3.KeyPress += new KeyPressEventHandler(tbxOptField3_KeyPress);

            // lblOptField4
            lblOptField4.Enabled = false;
            lblOptField4.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Pixel, 177);
            lblOptField4.ForeColor = Color.FromArgb(0, 64, 64);
            lblOptField4.Location = new Point(447, 376);
            lblOptField4.Name = "lblOptField4";
            lblOptField4.Size = new Size(143, 20);
            lblOptField4.TabIndex = 29;
            lblOptField4.Text = "שדה אפשרות 4:";
            lblOptField4.TextAlign = ContentAlignment.MiddleLeft;
            lblOptField4.Visible = false;

            // tbxOptField4
            tbxOptField4.Enabled = false;
            tbxOptField4.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxOptField4.Location = new Point(450, 428);
            tbxOptField4.MaxLength = 32;
            tbxOptField4.Name = "tbxOptField4";
            tbxOptField4.RightToLeft = RightToLeft.No;
            tbxOptField4.Size = new Size(140, 24);
            tbxOptField4.TabIndex = 10;
            tbxOptField4.TextAlign = HorizontalAlignment.Right;
            tbxOptField4.Visible = false;
            tbxOptField4.KeyPress += new KeyPressEventHandler(tbxOptField4_KeyPress);

            // cmbOptField1
            cmbOptField1.Enabled = false;
            cmbOptField1.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            cmbOptField1.FormattingEnabled = true;
            cmbOptField1.Location = new Point(12, 398);
            cmbOptField1.MaxLength = 256;
            cmbOptField1.Name = "cmbOptField1";
            cmbOptField1.RightToLeft = RightToLeft.Yes;
            cmbOptField1.Size = new Size(140, 24);
            cmbOptField1.TabIndex = 9;
            cmbOptField1.Visible = false;
            cmbOptField1.KeyPress += new KeyPressEventHandler(cmbOptField_KeyPress);

            // cmbOptField2
            cmbOptField2.Enabled = false;
            cmbOptField2.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            cmbOptField2.FormattingEnabled = true;
            cmbOptField2.Location = new Point(158, 398);
            cmbOptField2.MaxLength = 256;
            cmbOptField2.Name = "cmbOptField2";
            cmbOptField2.RightToLeft = RightToLeft.Yes;
            cmbOptField2.Size = new Size(140, 24);
            cmbOptField2.TabIndex = 10;
            cmbOptField2.Visible = false;
            cmbOptField2.KeyPress += new KeyPressEventHandler(cmbOptField_KeyPress);

            // cmbOptField3
            cmbOptField3.Enabled = false;
            cmbOptField3.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            cmbOptField3.FormattingEnabled = true;
            cmbOptField3.Location = new Point(304, 398);
            cmbOptField3.MaxLength = 256;
            cmbOptField3.Name = "cmbOptField3";
            cmbOptField3.RightToLeft = RightToLeft.Yes;
            cmbOptField3.Size = new Size(140, 24);
            cmbOptField3.TabIndex = 11;
            cmbOptField3.Visible = false;
            cmbOptField3.KeyPress += new KeyPressEventHandler(cmbOptField_KeyPress);

            // cmbOptField4
            cmbOptField4.Enabled = false;
            cmbOptField4.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            cmbOptField4.FormattingEnabled = true;
            cmbOptField4.Location = new Point(450, 398);
            cmbOptField4.MaxLength = 256;
            cmbOptField4.Name = "cmbOptField4";
            cmbOptField4.RightToLeft = RightToLeft.Yes;
            cmbOptField4.Size = new Size(140, 24);
            cmbOptField4.TabIndex = 12;
            cmbOptField4.Visible = false;
            cmbOptField4.KeyPress += new KeyPressEventHandler(cmbOptField_KeyPress);

            // mtbxPaymentDate
            mtbxPaymentDate.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 177);
            mtbxPaymentDate.Location = new Point(165, 342);
            mtbxPaymentDate.Mask = "00/00/\\2\\000";
            mtbxPaymentDate.Name = "mtbxPaymentDate";
            mtbxPaymentDate.RightToLeft = RightToLeft.No;
            mtbxPaymentDate.Size = new Size(100, 26);
            mtbxPaymentDate.TabIndex = 1;
            mtbxPaymentDate.ValidatingType = typeof(DateTime);
            mtbxPaymentDate.Click += new EventHandler(mtbxPaymentDate_Click);
            mtbxPaymentDate.Enter += new EventHandler(mtbxPaymentDate_Enter);
            mtbxPaymentDate.KeyUp += new KeyEventHandler(mtbxPaymentDate_KeyUp);

            // frmChequeDetails
            this.AutoScaleDimensions = new SizeF(6F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(718, 428);
            this.Controls.Add(mtbxPaymentDate);
            this.Controls.Add(cmbOptField4);
            this.Controls.Add(cmbOptField3);
            this.Controls.Add(cmbOptField2);
            this.Controls.Add(cmbOptField1);
            this.Controls.Add(lblOptField4);
            this.Controls.Add(tbxOptField4);
            this.Controls.Add(lblOptField3);
            this.Controls.Add(tbxOptField3);
            this.Controls.Add(lblOptField2);
            this.Controls.Add(tbxOptField2);
            this.Controls.Add(lblOptField1);
            this.Controls.Add(tbxOptField1);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.Controls.Add(lblPaymentDate);
            this.Controls.Add(lblAmount);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(tbxAmount);
            this.Controls.Add(tbxAccount);
            this.Controls.Add(tbxActionCode);
            this.Controls.Add(tbxBankNo);
            this.Controls.Add(tbxBranchNo);
            this.Controls.Add(pnlImg);
            this.Controls.Add(lblImgIndicator_M);
            this.Controls.Add(lblImgIndicator_R1);
            this.Controls.Add(lblImgIndicator_F1);
            this.Controls.Add(lblImgIndicator_R0);
            this.Controls.Add(lblImgIndicator_F0);
            this.Controls.Add(tbxChequeNo);
            this.Font = new Font("Arial", 11F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChequeDetails";
            this.RightToLeft = RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "פרטי צ'ק";
            this.Load += new EventHandler(frmChequeDetails_Load);
            ((ISupportInitialize)pbxImg).EndInit();
            pnlImg.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
