using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRENIX
{
    /// <summary>
    /// The cheque-details dialog's designer part and the generic control handlers it wires, moved out of the other
    /// product's version of the dialog (frmChequeDetails.TUIFX.cs, out of the build), whose own handlers it no longer wires.
    /// </summary>
    public partial class frmChequeDetails : Form
    {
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

            // tbxChequeNo
            tbxChequeNo.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 177);
            tbxChequeNo.Location = new Point(530, 343);
            tbxChequeNo.MaxLength = 20;
            tbxChequeNo.Name = "tbxChequeNo";
            tbxChequeNo.Size = new Size(130, 24);
            tbxChequeNo.TabIndex = 6;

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
