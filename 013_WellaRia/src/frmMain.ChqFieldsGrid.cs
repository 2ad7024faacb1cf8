/*
 * Builds and reads the cheque-field grid dgvINFiles_ChqFields, and handles a few small menu,
 * double-click and checkbox events of the main form. DgvChqFlds_bInit lays out either two position
 * columns or one column-number column. DgvChqFlds_bGetParsingModeFromDgv later infers the mode
 * back from that layout, so the column names and the substrings it matches must stay in step. The
 * editing-control handler uses the inferred mode to attach a digits-only key filter in ByPos mode,
 * and DgvChqFlds_Data_bSplit turns "start:end" text into two numbers. Methods catch their own
 * exceptions, log through DV.Write, and signal failure by returning false or by logging only.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using WellaRia.Utils;
using DV = WellaRia.Utils.DebugViewer.DebugView;
using static DalriNia.FileConfig;
using WellaRia.Utils.Sounds;

using PRIRENIX.Utils.AppConfig;

namespace WellaRia
{
    public partial class frmMain : Form
    {
        // The four older ...ToEdit structs (bValid + FileConfig cfg_Tmp) stood here; the code uses the ones in frmMain.EditTypes.cs.

        /* ============================================ */

        public DB_CheckInput sDB_CheckInput2Edit = new DB_CheckInput( 0 );

        // Variables
        //
        private KbdPrgToEdit        m_sKbdPrgToEdit         = new KbdPrgToEdit( 0 );
        private INFileToEdit        m_sINFileToEdit         = new INFileToEdit( 0 );
        private OUTFileToEdit       m_sOUTFileToEdit        = new OUTFileToEdit( 0 );
        private CertificatesToEdit  m_sCertificatesToEdit   = new CertificatesToEdit( 0 );

        /// <summary>
        /// Version text shown in the window title; the constructor fills it and falls back to
        /// "V???" when no usable version is found.
        /// </summary>
        private string              m_strAppVersion         = "";

        /* ============================================ */

        public frmMain()
        {
            // Any exception during construction, including one from InitializeComponent, is logged
            // as an error and swallowed, so the form is still returned with only part of its setup
            // done.
            try
            {
                string strDebugMsgEnd, strDebugMsgStart = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "frmMain(Constructor)", strDebugMsgStart);

                // Runs before this.Text is extended below, so the version is appended to whatever
                // title InitializeComponent sets instead of being overwritten by it.
                InitializeComponent();

                m_strAppVersion = "V???";
                try
                {
                    m_strAppVersion = "V" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString();
                } catch {}
                // Only a result of at most two characters, such as the bare "V" from a missing
                // Version, tries ProductVersion. If the reflection call threw, the value is still
                // "V???" (four characters), so it is kept and ProductVersion is not consulted.
                if (m_strAppVersion.Length <= 2)
                {
                    // ProductVersion is used as is, without the "V" prefix.
                    m_strAppVersion = Application.ProductVersion;    // Try for Second-Alternative...
                }
                // Final guard: a null, too short or over-50-character value is replaced, so the
                // title never shows an empty or oversized version.
                if (   (m_strAppVersion == null)
                    || (m_strAppVersion.Length <= 2)
                    || (m_strAppVersion.Length > 50)
                   )
                {
                    m_strAppVersion = "V???";
                }
                string strAppendedString = "  [" + m_strAppVersion + "].";
                this.Text += strAppendedString;

                // Load App-Config...
                AppConfig.bLoadValsFromFile();

                // Init-Vars...
                InitVars();

                // Plays the low success sound once construction reaches this point without an
                // exception.
                Sounds.bSound(Sounds.SoundTypes.Success_low);

                strDebugMsgEnd = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmMain", "frmMain(Constructor)", strDebugMsgEnd);
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "frmMain(Constructor)", strDbgMsg);
            }
        }

        /* ============================================ */
        /* ============================================ */

        private bool DgvChqFlds_bGetParsingModeFromCmb(string strText, ref IOFiles_ParsingMode eParsingMode)
        {
            // Maps the parsing-mode combo text to IOFiles_ParsingMode by comparing the trimmed,
            // lowercased text with two fixed Hebrew captions: the first gives ByCol and the second
            // gives ByPos. On a match the ref argument is set and true is returned. On null, blank
            // or any other text, the ref argument keeps the caller's value and false is returned.
            try
            {
                bool bRetVal;
                string strDbgMsgStart = "Start(\"" + strText + "\").";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bGetParsingModeFromCmb", strDbgMsgStart);

                bRetVal = true;

                string strValue = "";
                IOFiles_ParsingMode eRetVal_ParsingMode = IOFiles_ParsingMode.ByPos;

                if (bRetVal)
                {
                    // Null or whitespace becomes "", which falls into the unknown branch; Hebrew
                    // letters have no case, so ToLower leaves the captions unchanged.
                    strValue = (string.IsNullOrWhiteSpace(strText)) ? "" : strText.Trim().ToLower();

                    if (strValue == "לפי עמודות")
                    {
                        eRetVal_ParsingMode = IOFiles_ParsingMode.ByCol;
                    }
                    else if (strValue == "לפי פוזיציות")
                    {
                        eRetVal_ParsingMode = IOFiles_ParsingMode.ByPos;
                    }
                    else
                    {
                        bRetVal = false;
                        strDbgMsgStart = "Unknown \"Parsing-Mode\" string (\"" + strValue + "\")...";
                        DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bGetParsingModeFromCmb", strDbgMsgStart);
                    }
                }

                if (bRetVal)
                {
                    // The ref argument is written only on success, so callers can pre-set a
                    // default and rely on it surviving a failed lookup.
                    eParsingMode = eRetVal_ParsingMode;      // Pass value TO the REF variable...
                }

                strDbgMsgStart = "End(";
                strDbgMsgStart += (bRetVal) ? ("OK) - \"" + eParsingMode.ToString() + "\".") : "Error)...";
                DV.Write((bRetVal) ? DV.MsgTypes.Info : DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bGetParsingModeFromCmb", strDbgMsgStart);

                return bRetVal;
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bGetParsingModeFromCmb", strDbgMsg);
                return false;
            }
        }

        /* ============================================ */

        private bool DgvChqFlds_bGetParsingModeFromDgv(ref IOFiles_ParsingMode eParsingMode)
        {
            // Infers the parsing mode from the grid's current columns as built by
            // DgvChqFlds_bInit. Exactly one column whose name contains "_col" means ByCol; exactly
            // two columns whose first name contains "_posstart" means ByPos. Names are lowercased
            // before matching, so "dgvcLocation_Col" and "dgvcLocation_PosStart" both match. Any
            // other column count, including zero for a grid initialized as disabled, or any
            // unexpected name, returns false and leaves the ref argument unchanged.
            try
            {
                bool bRetVal;
                string strDbgMsgEnd, strDbgMsgStart = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bGetParsingModeFromDgv", strDbgMsgStart);

                bRetVal = true;
                IOFiles_ParsingMode eRetVal_ParsingMode = IOFiles_ParsingMode.ByPos;

                if (dgvINFiles_ChqFields.Columns != null)
                {
                    switch (dgvINFiles_ChqFields.Columns.Count)
                    {
                        case 1:
                            if (   (dgvINFiles_ChqFields.Columns[ 0 ].Name != null)
                                && (dgvINFiles_ChqFields.Columns[ 0 ].Name.ToLower().Contains("_col"))
                               )
                            {
                                eRetVal_ParsingMode = IOFiles_ParsingMode.ByCol;
                            }
                            else
                            {
                                bRetVal = false;
                            }
                            break;
                        case 2:
                            if (   (dgvINFiles_ChqFields.Columns[ 0 ].Name != null)
                                && (dgvINFiles_ChqFields.Columns[ 0 ].Name.ToLower().Contains("_posstart"))
                               )
                            {
                                eRetVal_ParsingMode = IOFiles_ParsingMode.ByPos;
                            }
                            else
                            {
                                bRetVal = false;
                            }
                            break;
                        default:
                            bRetVal = false;
                            break;
                    }
                }
                else
                {
                    bRetVal = false;
                }

                if (bRetVal)
                {
                    eParsingMode = eRetVal_ParsingMode;      // Pass value TO the REF variable...
                }

                strDbgMsgEnd = "End(";
                strDbgMsgEnd += (bRetVal) ? ("OK) - \"" + eParsingMode.ToString() + "\".") : "Error)...";
                DV.Write((bRetVal) ? DV.MsgTypes.Info : DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bGetParsingModeFromDgv", strDbgMsgEnd);

                return bRetVal;
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bGetParsingModeFromDgv", strDbgMsg);
                return false;
            }
        }

        /* ============================================ */

        private bool DgvChqFlds_bInit(bool bEnable, IOFiles_ParsingMode eParsingMode)
        {
            // Rebuilds the grid for the given mode. It clears every column; then, if enabled, it
            // adds the two position columns for ByPos or the single column-number column for any
            // other mode, plus seven rows whose headers label the cheque fields in a fixed order.
            // When disabled, the grid is left with no columns. bRetVal is never cleared here, so
            // false comes only from an exception.
            try
            {
                bool bRetVal;
                string strDbgMsgEnd, strDbgMsgStart = "Start(";
                strDbgMsgStart += (bEnable) ? "Enabled, " : "Disabled, ";
                strDbgMsgStart += eParsingMode.ToString() + ").";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bInit", strDbgMsgStart);

                bRetVal = true;

                int iRowHeaderWidth = 90;
                // Each column's width, after reserving 90 for the row headers and 10 for margin,
                // halved with integer division. Example: a 400-wide grid gives (400 - 10 - 90) / 2
                // = 150. The single ByCol column gets the same width.
                int iColWidth = (dgvINFiles_ChqFields.Width - 10 - iRowHeaderWidth) / 2;

                // All three columns are built on every call, but only those the mode needs are
                // added. Their names are what DgvChqFlds_bGetParsingModeFromDgv looks for, so
                // renaming them changes mode detection.
                DataGridViewColumn d_Col_Col = new DataGridViewColumn();
                DataGridViewColumn d_Col_Start = new DataGridViewColumn();
                DataGridViewColumn d_Col_End = new DataGridViewColumn();

                                                    // Column #1: "_Col"...
                d_Col_Col.Name = "dgvcLocation_Col";
                d_Col_Col.HeaderText = "עמודה";
                d_Col_Col.ReadOnly = false;
                d_Col_Col.Width = iColWidth;
                d_Col_Col.CellTemplate = new DataGridViewTextBoxCell();
                d_Col_Col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                d_Col_Col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                                                    // Column #2: "_PosStart"...
                d_Col_Start.Name = "dgvcLocation_PosStart";
                d_Col_Start.HeaderText = "מ-";
                d_Col_Start.ReadOnly = false;
                d_Col_Start.Width = iColWidth;
                d_Col_Start.CellTemplate = new DataGridViewTextBoxCell();
                d_Col_Start.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                d_Col_Start.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                                                    // Column #3: "_PosEnd"...
                d_Col_End.Name = "dgvcLocation_PosEnd";
                d_Col_End.HeaderText = "עד";
                d_Col_End.ReadOnly = false;
                d_Col_End.Width = iColWidth;
                d_Col_End.CellTemplate = new DataGridViewTextBoxCell();
                d_Col_End.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                d_Col_End.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // Init Cols...
                dgvINFiles_ChqFields.Columns.Clear();
                if (bEnable)
                {
                    if (eParsingMode == IOFiles_ParsingMode.ByPos)
                    {
                        dgvINFiles_ChqFields.Columns.Add(d_Col_Start);
                        dgvINFiles_ChqFields.Columns.Add(d_Col_End);
                    }
                    else
                    {
                        dgvINFiles_ChqFields.Columns.Add(d_Col_Col);
                    }
                }

                // Init Rows...
                if (bEnable)
                {
                    dgvINFiles_ChqFields.RowHeadersWidth = iRowHeaderWidth;
                    // Seven rows are appended in one call, and the header assignments below use
                    // indexes 0 to 6, so the order of these labels is the order of the cheque
                    // fields in the grid.
                    dgvINFiles_ChqFields.Rows.Add(7);
                    dgvINFiles_ChqFields.Rows[0].HeaderCell.Value = "מס' צ'ק";
                    dgvINFiles_ChqFields.Rows[1].HeaderCell.Value = "מס' בנק";
                    dgvINFiles_ChqFields.Rows[2].HeaderCell.Value = "מס' סניף";
                    dgvINFiles_ChqFields.Rows[3].HeaderCell.Value = "קוד פעולה";
                    dgvINFiles_ChqFields.Rows[4].HeaderCell.Value = "מס' חשבון";
                    dgvINFiles_ChqFields.Rows[5].HeaderCell.Value = "סכום";
                    dgvINFiles_ChqFields.Rows[6].HeaderCell.Value = "תאריך";
                }

                strDbgMsgEnd = "End(";
                strDbgMsgEnd += (bRetVal) ? ("OK) - \"" + eParsingMode.ToString() + "\".") : "Error)...";
                DV.Write((bRetVal) ? DV.MsgTypes.Info : DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bInit", strDbgMsgEnd);
                return bRetVal;
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_bInit", strDbgMsg);
                return false;
            }
        }

        private void dgvINFiles_ChqFields_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Runs each time a grid cell enters edit mode. The key filter is removed first and
            // re-added only in ByPos mode, because the grid can hand back the same editing control
            // for later cells. Without the removal, the handler would pile up, or stay attached
            // after a switch to ByCol. The filter is attached only when the editing control is a
            // TextBox, and the editing cell is painted Wheat in every mode.
            try  
            {
                string strDbgMsgEnd, strDbgMsgStart = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.Event, "frmMain", "dgvINFiles_ChqFields_EditingControlShowing", strDbgMsgStart);

                bool bNumFilterEnabled = false;

                IOFiles_ParsingMode eParsingMode = IOFiles_ParsingMode.ByPos;

                e.Control.KeyPress -= new KeyPressEventHandler(DgvChqFlds_EditCellControl_KeyPress);

                // If the mode cannot be inferred from the columns, the filter stays off instead of
                // guessing.
                bNumFilterEnabled = (DgvChqFlds_bGetParsingModeFromDgv(ref eParsingMode))
                                  ? (eParsingMode == IOFiles_ParsingMode.ByPos)
                                  : false;

                if (bNumFilterEnabled)
                {
                    strDbgMsgStart = "ParsingMode is \"ByPos\" - Preparing to activate \"NumbersOnly-Filter\" Mechanism (in KeyPress event).";
                    DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.Event, "frmMain", "dgvINFiles_ChqFields_EditingControlShowing", strDbgMsgStart);
                    TextBox tbxEditingControl = e.Control as TextBox;
                    if (tbxEditingControl != null)
                    {
                        tbxEditingControl.KeyPress += new KeyPressEventHandler(DgvChqFlds_EditCellControl_KeyPress);
                        strDbgMsgStart = "\"NumbersOnly-Filter\" Mechanism Activated.";
                        DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.Event, "frmMain", "dgvINFiles_ChqFields_EditingControlShowing", strDbgMsgStart);
                    }
                }

                e.CellStyle.BackColor = Color.Wheat;

                strDbgMsgEnd = "End(Num-Filter ";
                strDbgMsgEnd += (bNumFilterEnabled) ? "ON)." : "OFF)...";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.Event, "frmMain", "dgvINFiles_ChqFields_EditingControlShowing", strDbgMsgEnd);
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.Event, "frmMain", "dgvINFiles_ChqFields_EditingControlShowing", strDbgMsg);
            }
        }

        private void DgvChqFlds_EditCellControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digit filter for position cells: control characters such as Backspace and any
            // char.IsDigit character pass, and everything else is swallowed by setting Handled. So
            // in ByPos mode a typed ':' or letter never reaches the cell. char.IsDigit also
            // accepts non-ASCII decimal digits.
            try
            {
                string strDbgMsgEnd, strDbgMsgStart = "Start(\"" + e.KeyChar.ToString() + "\").";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.Event, "frmMain", "DgvChqFlds_EditCellControl_KeyPress", strDbgMsgStart);

                bool bValidKey = (char.IsControl(e.KeyChar)) || (char.IsDigit(e.KeyChar));

                if (!bValidKey)
                {
                    e.Handled = true;
                }

                strDbgMsgEnd = "End(KeyPress ";
                strDbgMsgEnd += (bValidKey) ? "Valid).\"." : "ByPass)...";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.Event, "frmMain", "DgvChqFlds_EditCellControl_KeyPress", strDbgMsgEnd);
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.Event, "frmMain", "DgvChqFlds_EditCellControl_KeyPress", strDbgMsg);
            }
        }

        private bool DgvChqFlds_Data_bSplit(string strSrc, ref string strDest_PosStart, ref string strDest_PosEnd)
        {
            // Parses "start:end" text into two position strings. Null, blank, or text without ':'
            // fails at once; otherwise the trimmed text is split on ':' and must give exactly two
            // parts, each parsed as uint. The parsed numbers are written back through ToString,
            // which normalizes them; e.g. " 007:15 " gives "7" and "15". On any failure, both ref
            // arguments keep their prior values and false is returned.
            try
            {
                bool bRetVal;
                string strDbgMsgEnd, strDbgMsgStart = "Start(\"" + strSrc + "\").";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_bSplit", strDbgMsgStart);

                bRetVal = true;

                char cDivider = ':';
                uint uiParsedNum_Start = 0;
                uint uiParsedNum_End = 0;

                string strRetVal_PosStart = "";
                string strRetVal_PosEnd = "";

                if (string.IsNullOrWhiteSpace(strSrc))
                {
                    bRetVal = false;
                }
                else if (!strSrc.Contains(cDivider.ToString()))
                {
                    bRetVal = false;
                }

                if (!bRetVal)
                {
                    strDbgMsgStart = "Input-Params Mismatch...";
                    DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_bSplit", strDbgMsgStart);
                }

                if (bRetVal)
                {
                    strSrc = strSrc.Trim();
                    string[] arrStrSrcNum = strSrc.Split(new char[] { cDivider });

                    // Since a ':' is known to be present, a part count other than two means more
                    // than one divider; e.g. "1:2:3" gives three parts.
                    if (arrStrSrcNum.Length != 2)
                    {
                        bRetVal = false;
                        strDbgMsgStart = "Too Many \":\"..." + arrStrSrcNum.Length.ToString();
                        DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_bSplit", strDbgMsgStart);
                    }
                    if (bRetVal)
                    {
                        try
                        {
                            // uint.Parse throws on empty, non-numeric or out-of-range parts, such
                            // as "12:" or "a:5". The inner catch turns that into a false result
                            // instead of a fatal error.
                            uiParsedNum_Start = uint.Parse(arrStrSrcNum[ 0 ]);
                            uiParsedNum_End = uint.Parse(arrStrSrcNum[ 1 ]);
                        }
                        catch (Exception parseexp)
                        {
                            bRetVal = false;
                            strDbgMsgStart = "Start/End-Pos Field Mismatch..." + parseexp.Message;
                            DV.Write(DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_bSplit", strDbgMsgStart);
                        }
                    }
                    if (bRetVal)
                    {
                        strRetVal_PosStart = uiParsedNum_Start.ToString();
                        strRetVal_PosEnd = uiParsedNum_End.ToString();
                    }
                }

                if (bRetVal)
                {
                    // Both refs are written together, and only after both numbers parsed, so a
                    // caller never sees one updated and the other stale.
                    strDest_PosStart = strRetVal_PosStart;      // Pass value TO the REF variable...
                    strDest_PosEnd = strRetVal_PosEnd;          // Pass value TO the REF variable...
                }

                strDbgMsgEnd = "End(";
                strDbgMsgEnd += (bRetVal) ? ("OK) - PosStart=\"" + strDest_PosStart.ToString() + "\" , PosEnd=\"" + strDest_PosEnd.ToString() + "\".") : "Error)...";
                DV.Write((bRetVal) ? DV.MsgTypes.Info : DV.MsgTypes.Warning, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_bSplit", strDbgMsgEnd);
                return bRetVal;
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_bSplit", strDbgMsg);
                return false;
            }
        }

        // ==========================================================

        private void tsmiPrgsInfo_KbdTemplate_Copy_Click(object sender, EventArgs e)
        {
            // Copies the keyboard-template label text to the clipboard. The clipboard is cleared
            // before the empty check, so an empty label still wipes the clipboard and plays the
            // warning sound. Non-empty text is copied and plays the low success sound.
            try
            {
                bool bCopy2Clip;
                string strDbgMsgStart = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "tsmiPrgsInfo_KbdTemplate_Copy_Click", strDbgMsgStart);

                bCopy2Clip = true;
                if (   (lblPrgsInfo_KbdTemplate.Text == null)
                    || (lblPrgsInfo_KbdTemplate.Text.Length <= 0)
                   )
                {
                    bCopy2Clip = false;
                }

                Clipboard.Clear();

                if (bCopy2Clip)
                {
                    Clipboard.SetText(lblPrgsInfo_KbdTemplate.Text);
                    Sounds.bSound(Sounds.SoundTypes.Success_low);
                }
                else
                {
                    Sounds.bSound(Sounds.SoundTypes.Warning);
                }

                strDbgMsgStart = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmMain", "tsmiPrgsInfo_KbdTemplate_Copy_Click", strDbgMsgStart);
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "tsmiPrgsInfo_KbdTemplate_Copy_Click", strDbgMsg);
            }
        }

private void tsmiINFiles_DgvChqFields_Clear_Click(object sender, EventArgs e)
{
    // Hands a new IOFiles_INFile_ChequeFields built with 0, together with false, to
    // DgvChqFlds_Data_bSetView.
    try
    {
        string strDbgMsgStart = "Start.";
        DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "tsmiINFiles_DgvChqFields_Clear_Click", strDbgMsgStart);
        IOFiles_INFile_ChequeFields DgvChqFlds_tmp = new IOFiles_INFile_ChequeFields(0);
        DgvChqFlds_Data_bSetView(false, DgvChqFlds_tmp);
        strDbgMsgStart = "End.";
        DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmMain", "tsmiINFiles_DgvChqFields_Clear_Click", strDbgMsgStart);
    }
    catch (Exception ex)
    {
        string strDbgMsg = "Fatal Error..." + ex.Message;
        DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "tsmiINFiles_DgvChqFields_Clear_Click", strDbgMsg);
    }
}



        // ==========================================================



        private void tbxPrg_KbdLine_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Opens frmKbdLineGenerator modally; the keyboard-line text is replaced by its
            // strKbdLine only when the dialog closes with OK, so Cancel leaves the current text in
            // place.
            try
            {
                string strDbgMsgStart = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "tbxPrg_KbdLine_MouseDoubleClick", strDbgMsgStart);

                frmKbdLineGenerator KbdLineGenerator = new frmKbdLineGenerator();
                if (KbdLineGenerator.ShowDialog() == DialogResult.OK)
                {
                    tbxPrg_KbdLine.Text = KbdLineGenerator.strKbdLine;
                }

                strDbgMsgStart = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmMain", "tbxPrg_KbdLine_MouseDoubleClick", strDbgMsgStart);
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "tbxPrg_KbdLine_MouseDoubleClick", strDbgMsg);
            }
        }



        // ==========================================================



        private void cbxArchiveEn_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling a GroupBox also disables every control inside it, so the whole archive
            // details group follows the checkbox.
            try
            {
                string strDbgMsgStart = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "cbxArchiveEn_CheckedChanged", strDbgMsgStart);

                gbxArchiveDetails.Enabled = cbxArchiveEn.Checked;

                strDbgMsgStart = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmMain", "cbxArchiveEn_CheckedChanged", strDbgMsgStart);
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "cbxArchiveEn_CheckedChanged", strDbgMsg);
            }
        }

        private void cbxArchiveEx_En_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern for the extra archive details group.
            try
            {
                string strDbgMsgStart = "Start.";
                DV.Write(DV.MsgTypes.InfoEx, DV.MsgSubTypes.None, "frmMain", "cbxArchiveEx_En_CheckedChanged", strDbgMsgStart);

                gbxArchiveEx_Details.Enabled = cbxArchiveEx_En.Checked;

                strDbgMsgStart = "End.";
                DV.Write(DV.MsgTypes.Info, DV.MsgSubTypes.None, "frmMain", "cbxArchiveEx_En_CheckedChanged", strDbgMsgStart);
            }
            catch (Exception ex)
            {
                string strDbgMsg = "Fatal Error..." + ex.Message;
                DV.Write(DV.MsgTypes.Error, DV.MsgSubTypes.None, "frmMain", "cbxArchiveEx_En_CheckedChanged", strDbgMsg);
            }
        }

        // ==========================================================
        // ==========================================================
    }
}
