/*
 * Lets the user create or edit one option field and hands the outcome back through the Result
 * property. The one-argument constructor opens the dialog in Add mode. The two-argument one opens
 * it in Edit mode for one key of the parent's OptionFields2Edit, which Load uses to fill the
 * controls. Every control change recomputes whether Save is enabled. Save maps the type combo back
 * to a field type, stores a new OptionField in Result and closes with OK, while Discard closes
 * with Cancel without assigning Result.
 */
using System;
using WellaRia.Utils.DebugViewer;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DalriNia;


namespace WellaRia
{
    /// <summary>
    /// Summary description for OptEditDlg.
    /// </summary>
    public class OptEditDlg : System.Windows.Forms.Form
    {
        public enum OptDlgMode
        {
            Add,
            Edit
        }

        public OptDlgMode Mode { get; set; }

        /// <summary>
        /// Parent form whose OptionFields2Edit supplies the record to edit and the names checked
        /// for duplicates.
        /// </summary>
        private frmMain m_parent;
        /// <summary>
        /// Key looked up in Load; it is set only by the Edit-mode constructor.
        /// </summary>
        private String m_keyOfOpt2Edit;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label optionTitle;
        private System.Windows.Forms.TextBox optNameTextBox;
        private System.Windows.Forms.TextBox optTextContentTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button discardBtn;
        private System.Windows.Forms.CheckBox mandatoryCheckBox;
        private System.Windows.Forms.CheckBox readOnlyCheckBox;
        private System.Windows.Forms.ComboBox optDataTypeComboBox;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Assigned only in saveBtn_Click, so it holds a new value only when the dialog closed
        /// through Save.
        /// </summary>
        public FileConfig.OptionField Result { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public OptEditDlg(frmMain parent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_parent = parent;

            Mode = OptDlgMode.Add;
        }

        public OptEditDlg(frmMain parent, String key)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_parent = parent;

            Mode = OptDlgMode.Edit;

            m_keyOfOpt2Edit = key;
        }

        private void OptEditDlg_Load(object sender, EventArgs e)
        {
            if (Mode == OptDlgMode.Edit)
            {
                try
                {
                    // An exception here, such as one from looking up an absent key, is caught
                    // below and logged, and the controls keep their designer defaults.
                    FileConfig.OptionField opt = m_parent.OptionFields2Edit[m_keyOfOpt2Edit];

                    optNameTextBox.Text = opt.strID;
                    // The name is the key, so it is locked: in Edit mode keyIsValidForAddition
                    // never checks it for duplicates.
                    optNameTextBox.Enabled = false;
                    optTextContentTextBox.Text = opt.strPreText;
                    readOnlyCheckBox.Checked = opt.bReadOnly;
                    mandatoryCheckBox.Checked = opt.bMandatory;

                    // Index order must match the combo items Long, Double, String, and
                    // saveBtn_Click applies the inverse mapping. Moving SelectedIndex from its
                    // initial -1 raises SelectedIndexChanged, which in Edit mode enables Save.
                    switch (opt.eFieldType)
                    {
                        case FileConfig.GUIOptionFieldType.Long:
                            {
                                optDataTypeComboBox.SelectedIndex = 0;
                            }
                            break;

                        case FileConfig.GUIOptionFieldType.Double:
                            {
                                optDataTypeComboBox.SelectedIndex = 1;
                            }
                            break;

                        // Any other field type is shown as String, so saving the record unchanged
                        // rewrites its type as String.
                        case FileConfig.GUIOptionFieldType.String:
                        default:
                            {
                                optDataTypeComboBox.SelectedIndex = 2;
                            }
                            break;
                    }
                }
                catch (Exception)
                {
                    DebugView.Write(DebugView.MsgTypes.Error, (Utils.DebugViewer.DebugView.MsgSubTypes)Utils.DebugViewer.DebugView.MsgSubTypes.None, ("OptEditDlg" + ""), "OptEditDlg_Load", (m_keyOfOpt2Edit + " not found among keys of OptValues: seek for a bug"));
                }
            }
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // No selection (-1) and index 2 both map to String.
            FileConfig.GUIOptionFieldType gui = FileConfig.GUIOptionFieldType.String;

            int selIdx = optDataTypeComboBox.SelectedIndex;

            switch (selIdx)
            {
                case 0:
                    {
                        gui = FileConfig.GUIOptionFieldType.Long;
                    }
                    break;

                case 1:
                    {
                        gui = FileConfig.GUIOptionFieldType.Double;
                    }
                    break;
            }

            // Both texts are taken as typed, without trimming. In Add mode the name has already
            // passed the empty and duplicate checks that gate Save.
            Result = new FileConfig.OptionField
            {
                strID = optNameTextBox.Text,
                strPreText = optTextContentTextBox.Text,
                bReadOnly = readOnlyCheckBox.Checked,
                bMandatory = mandatoryCheckBox.Checked,
                eFieldType = gui,
            };

            // saveBtn carries DialogResult.OK, so the caller's ShowDialog returns OK after this
            // close.
            Close();
        }

        private void discardBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The fixed-text box's TextChanged is also wired to this handler, so edits there recompute
        /// Save as well.
        /// </summary>
        private void optNameTextBox_TextChanged(object sender, EventArgs e)
        {
            saveBtn.Enabled = keyIsValidForAddition();
        }

        private void readOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            saveBtn.Enabled = keyIsValidForAddition();
        }

        /// <summary>
        /// In Edit mode this always returns true. In Add mode it is true only for a non-empty name
        /// that is not already a key of OptionFields2Edit. For example, typing an existing key
        /// gives false, and an empty box also gives false, so Save stays disabled in both cases.
        /// </summary>
        private bool keyIsValidForAddition()
        {
            bool valid = true;

            if (Mode == OptDlgMode.Add)
            {
                valid = (String.IsNullOrEmpty(optNameTextBox.Text) == false);

                if (valid)
                {
                    valid = (m_parent.OptionFields2Edit.ContainsKey(optNameTextBox.Text)) ? false : true;
                }
            }
            
            return valid;
        }

        private void mandatoryCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            saveBtn.Enabled = keyIsValidForAddition();
        }

        private void optDataTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            saveBtn.Enabled = keyIsValidForAddition();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptEditDlg));
            this.optionTitle = new System.Windows.Forms.Label();
            this.optNameTextBox = new System.Windows.Forms.TextBox();
            this.optTextContentTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.saveBtn = new System.Windows.Forms.Button();
            this.discardBtn = new System.Windows.Forms.Button();
            this.mandatoryCheckBox = new System.Windows.Forms.CheckBox();
            this.readOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.optDataTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // optionTitle
            // 
            this.optionTitle.AutoSize = true;
            this.optionTitle.Location = new System.Drawing.Point(26, 24);
            this.optionTitle.Name = "optionTitle";
            this.optionTitle.Size = new System.Drawing.Size(56, 13);
            this.optionTitle.TabIndex = 7;
            this.optionTitle.Text = "שם השדה";
            // 
            // optNameTextBox
            // 
            this.optNameTextBox.Location = new System.Drawing.Point(116, 21);
            this.optNameTextBox.Name = "optNameTextBox";
            this.optNameTextBox.Size = new System.Drawing.Size(162, 20);
            this.optNameTextBox.TabIndex = 0;
            this.optNameTextBox.TextChanged += new System.EventHandler(this.optNameTextBox_TextChanged);
            // 
            // optTextContentTextBox
            // 
            this.optTextContentTextBox.Location = new System.Drawing.Point(116, 57);
            this.optTextContentTextBox.Name = "optTextContentTextBox";
            this.optTextContentTextBox.Size = new System.Drawing.Size(162, 20);
            this.optTextContentTextBox.TabIndex = 1;
            this.optTextContentTextBox.TextChanged += new System.EventHandler(this.optNameTextBox_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "טקסט קבוע";
            // 
            // saveBtn
            // 
            this.saveBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.saveBtn.Enabled = false;
            this.saveBtn.Location = new System.Drawing.Point(57, 206);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.TabIndex = 5;
            this.saveBtn.Text = "שמור";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // discardBtn
            // 
            this.discardBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.discardBtn.Location = new System.Drawing.Point(168, 206);
            this.discardBtn.Name = "discardBtn";
            this.discardBtn.Size = new System.Drawing.Size(75, 23);
            this.discardBtn.TabIndex = 5;
            this.discardBtn.Text = "בטל";
            this.discardBtn.UseVisualStyleBackColor = true;
            this.discardBtn.Click += new System.EventHandler(this.discardBtn_Click);
            // 
            // mandatoryCheckBox
            // 
            this.mandatoryCheckBox.AutoSize = true;
            this.mandatoryCheckBox.Location = new System.Drawing.Point(200, 133);
            this.mandatoryCheckBox.Name = "mandatoryCheckBox";
            this.mandatoryCheckBox.Size = new System.Drawing.Size(78, 17);
            this.mandatoryCheckBox.TabIndex = 6;
            this.mandatoryCheckBox.Text = "שדה חובה";
            this.mandatoryCheckBox.UseVisualStyleBackColor = true;
            this.mandatoryCheckBox.CheckedChanged += new System.EventHandler(this.mandatoryCheckBox_CheckedChanged);
            // 
            // readOnlyCheckBox
            // 
            this.readOnlyCheckBox.AutoSize = true;
            this.readOnlyCheckBox.Location = new System.Drawing.Point(29, 133);
            this.readOnlyCheckBox.Name = "readOnlyCheckBox";
            this.readOnlyCheckBox.Size = new System.Drawing.Size(97, 17);
            this.readOnlyCheckBox.TabIndex = 3;
            this.readOnlyCheckBox.Text = "לקריאה בלבד";
            this.readOnlyCheckBox.UseVisualStyleBackColor = true;
            this.readOnlyCheckBox.CheckedChanged += new System.EventHandler(this.readOnlyCheckBox_CheckedChanged);
            // 
            // optDataTypeComboBox
            // 
            this.optDataTypeComboBox.FormattingEnabled = true;
            this.optDataTypeComboBox.ItemHeight = 13;
            this.optDataTypeComboBox.Items.AddRange(new object[] {
            "Long",
            "Double",
            "String"});
            this.optDataTypeComboBox.Location = new System.Drawing.Point(117, 94);
            this.optDataTypeComboBox.Name = "optDataTypeComboBox";
            this.optDataTypeComboBox.Size = new System.Drawing.Size(161, 21);
            this.optDataTypeComboBox.TabIndex = 12;
            this.optDataTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.optDataTypeComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(34, 99);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "סוג הנתון:";
            // 
            // OptEditDlg
            // 
            this.AcceptButton = this.saveBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 240);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.optDataTypeComboBox);
            this.Controls.Add(this.readOnlyCheckBox);
            this.Controls.Add(this.mandatoryCheckBox);
            this.Controls.Add(this.discardBtn);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.optTextContentTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.optNameTextBox);
            this.Controls.Add(this.optionTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(306, 279);
            this.MinimumSize = new System.Drawing.Size(306, 259);
            this.Name = "OptEditDlg";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "אופצייה נוספת";
            this.Load += new System.EventHandler(this.OptEditDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
