namespace ZalleRo
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	/// <summary>
	/// The deposit screen: the cheques of one input file (valid, duplicate and malformed lines), or
	/// cheques typed in, or the cheques of an archived deposit; the account to deposit them to; and
	/// Continue, which writes the deposit, cash and deferred cheques apart, and shows its final report.
	/// </summary>
	public class DepositMainForm : Form
	{
		/// <summary>
		/// The header of the valid grid's selection column: a check box; a click on it selects or
		/// clears every row through the form's ICheckBoxHandler.
		/// </summary>
		class CheckBoxHeaderCell : DataGridViewColumnHeaderCell
		{
			/// <summary>
			/// Starts ticked to match the Selected column's default of true.
			/// </summary>
			public bool Checked { get; set; } = true;

			protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState,
				object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
			{
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
				// Draws a 14x14 box centred in the cell. A cell 60 wide starting at X gives a box
				// at X + 23.
				ControlPaint.DrawCheckBox(graphics, cellBounds.X + (cellBounds.Width - 14) / 2, cellBounds.Y + (cellBounds.Height - 14) / 2, 14, 14,
					Checked ? ButtonState.Checked : ButtonState.Normal);
			}
		}

		/// <summary>
		/// The cheque's fields as the grid holds them and as a typed or edited row is read back.
		/// </summary>
		private static readonly string[] s_chequeFields = { "CheckNumber", "BankNumber", "BranchNumber", "OperationCode", "AccountNumber", "Amount", "Date",
			"GemelBranchNo", "FundNumber", "DepositType", "GemelAccountNo" };
		/// <summary>
		/// Shown only when a MizrahiGemel account is chosen.
		/// </summary>
		private static readonly string[] s_gemelFields = { "GemelBranchNo", "FundNumber", "DepositType", "GemelAccountNo" };
		private static readonly Dictionary<string, string> s_headerTexts = new Dictionary<string, string>
		{
			{ "Selected", "" }, { "CheckNumber", "מס. צ'ק" }, { "Amount", "סכום" }, { "Date", "תאריך" }, { "BankNumber", "בנק" }, { "BranchNumber", "סניף" },
			{ "OperationCode", "קוד פעולה" }, { "AccountNumber", "מס. חשבון" }, { "GemelBranchNo", "סניף גמל" }, { "FundNumber", "מס. קופה" },
			{ "DepositType", "סוג הפקדה" }, { "GemelAccountNo", "חשבון גמל" }, { "hasImage", "תמונות" }, { InputCheckData.VALIDATION_ERROR_TAG, "שגיאה" }
		};

		public List<InputCheckData> m_inputCheckDataList;
		public DataTable m_validChecksTable;
		private DepositProcessor m_processor;
		private IN_File m_inputFile;
		private Configuration m_configuration;
		private List<AcceptorAccountData> m_acceptorAccounts;
		private ICheckBoxHandler m_checkBoxHandler;
		/// <summary>
		/// Replaces the Selected column's header once the grid is bound.
		/// </summary>
		private CheckBoxHeaderCell m_headerCheckBox = new CheckBoxHeaderCell();
		/// <summary>
		/// Cheques are typed in: the grid keeps one empty row at its end to type the next cheque
		/// into (a table row, which the grid edits alike in .NET and in Mono, unlike its new-row line).
		/// </summary>
		private bool m_chequesTyped;
		/// <summary>
		/// Continue stays disabled until fetchImages has gone through every cheque.
		/// </summary>
		private bool m_imagesFetched;
		/// <summary>
		/// How the grid shows a cheque, and so how a typed or edited row is read: dates dd/MM/yyyy,
		/// amounts with a dot, the operation code in its own column.
		/// </summary>
		private readonly IN_File m_gridFormat = new IN_File { DateFormat = "dd/MM/yyyy", SumDotEnable = "ON", chequeFields = new ChequeFields { OpCode = "ON" } };

		private IContainer components = null;
		private Label accountLabel;
		private ComboBox accountComboBox;
		private CheckBox presenceRequiredCheckBox;
		private CheckBox securityDepositCheckBox;
		private TabControl checksTabControl;
		private TabPage validChecksTabPage;
		private TabPage duplicateChecksTabPage;
		private TabPage malformedLinesTabPage;
		private DataGridView validChecksGridView;
		private DataGridView duplicateChecksGridView;
		private DataGridView malformedLinesGridView;
		private Label checksCountLabel;
		private Label totalAmountLabel;
		private Label cashAmountLabel;
		private Label deferredAmountLabel;
		private ProgressBar depositProgressBar;
		private Label statusLabel;
		private Button refreshImagesButton;
		private Button continueButton;
		private Button closeBtn;

		/// <summary>Stand-alone intake: the accounts only; the cheques are typed into the grid.</summary>
		public DepositMainForm(Configuration configuration, List<AcceptorAccountData> acceptorAccounts)
		{
			init(new DepositProcessor(configuration), null, new List<InputCheckData>(), new List<InputCheckData>(), new List<Dictionary<string, string>>(),
				acceptorAccounts, configuration);
			m_chequesTyped = true;
			setChequeFieldsEditable(true);
			addEmptyRow();
		}

		/// <summary>The cheques of an archived deposit, to deposit them again; its account is chosen first.</summary>
		public DepositMainForm(Configuration configuration, List<AcceptorAccountData> acceptorAccounts, FileInfo archiveFile)
		{
			ArchiveDataHolder archive = null;
			try
			{
				// The station id must be loaded before the archive is read, because the archive is
				// built with it.
				configuration.loadStationId();
				archive = new ArchiveDataHolder(configuration, archiveFile, configuration.m_hw.m_scan.Path, configuration.StationID);
				archive.parsedInputChecksData();
			}
			catch (Exception e)
			{
				ZalleRoAPI.s_logger.Error("DepositMainForm: failed to load the archive " + archiveFile.FullName + ": " + e.Message);
				// Any failure to read the archive leaves the form with no cheques rather than
				// throwing.
				archive = null;
			}
			init(new DepositProcessor(configuration), null, archive == null ? new List<InputCheckData>() : archive.getCheckDataList(), new List<InputCheckData>(),
				new List<Dictionary<string, string>>(), acceptorAccounts, configuration);
			// Matched by bank, branch and account number among the accounts allowed for deposit
			// only. If there is no match, the first account stays selected.
			int archiveAccount = archive == null ? -1 : m_acceptorAccounts.FindIndex(account => account.BankNumber == archive.AcceptorAccount.BankNumber
				&& account.BranchNumber == archive.AcceptorAccount.BranchNumber && account.AccountNumber == archive.AcceptorAccount.AccountNumber);
			if (archiveAccount >= 0)
			{
				accountComboBox.SelectedIndex = archiveAccount;
			}
		}

		/// <summary>The cheques parsed from an input file.</summary>
		public DepositMainForm(DepositProcessor processor, IN_File inputFile, List<InputCheckData> validChecks, List<InputCheckData> duplicateChecks,
			List<Dictionary<string, string>> malformedLines, List<AcceptorAccountData> acceptorAccounts, Configuration configuration)
		{
			init(processor, inputFile, validChecks, duplicateChecks, malformedLines, acceptorAccounts, configuration);
		}

		/// <summary>
		/// The valid grid's columns are laid out as 015's cheque viewer reads them (GalleryConstants):
		/// the sum in column 2, the date as text in 3, the front and rear image paths in 11 and 12,
		/// and an int "hasImage". Its rows stay in the order of the table (no sorting), and each row
		/// carries its cheque in the hidden column CheckData. Accounts not allowed for deposit are
		/// not offered.
		/// </summary>
		private void init(DepositProcessor processor, IN_File inputFile, List<InputCheckData> validChecks, List<InputCheckData> duplicateChecks,
			List<Dictionary<string, string>> malformedLines, List<AcceptorAccountData> acceptorAccounts, Configuration configuration)
		{
			// Must run first: everything below uses the grids and the combo box.
			InitializeComponent();
			m_processor = processor;
			m_inputFile = inputFile;
			m_configuration = configuration;
			// A copy. Typing and editing in the grid change this list, not the caller's.
			m_inputCheckDataList = new List<InputCheckData>(validChecks);
			// Invariant: the combo box's items are added in this list's order, so SelectedIndex
			// indexes m_acceptorAccounts.
			m_acceptorAccounts = acceptorAccounts.Where(account => account.AllowedForDeposit).ToList();
			m_checkBoxHandler = new ValidCheckboxHeader(this);

			m_validChecksTable = new DataTable("ValidChecks");
			// Order matters. Selected must stay at index 0, because the click handlers test column
			// 0 and validDataRowCheckboxClicked uses row[0]. Amount, Date, FrontImage and
			// RearImage sit at 2, 3, 11 and 12 for the viewer.
			DataColumn[] dataColumns =
			{
				new DataColumn("Selected", typeof(bool)) { DefaultValue = true },
				new DataColumn("CheckNumber", typeof(string)),
				new DataColumn("Amount", typeof(decimal)),
				new DataColumn("Date", typeof(string)),
				new DataColumn("BankNumber", typeof(string)),
				new DataColumn("BranchNumber", typeof(string)),
				new DataColumn("OperationCode", typeof(string)),
				new DataColumn("AccountNumber", typeof(string)),
				new DataColumn("GemelBranchNo", typeof(string)),
				new DataColumn("FundNumber", typeof(string)),
				new DataColumn("DepositType", typeof(string)),
				new DataColumn("FrontImage", typeof(string)),
				new DataColumn("RearImage", typeof(string)),
				new DataColumn("GemelAccountNo", typeof(string)),
				new DataColumn("hasImage", typeof(int)) { DefaultValue = 0 },
				new DataColumn("CheckData", typeof(InputCheckData))
			};
			m_validChecksTable.Columns.AddRange(dataColumns);
			foreach (InputCheckData check in m_inputCheckDataList)
			{
				DataRow row = m_validChecksTable.NewRow();
				fillRow(row, check);
				m_validChecksTable.Rows.Add(row);
			}
			bindGrid(validChecksGridView, m_validChecksTable);
			validChecksGridView.Columns["Selected"].HeaderCell = m_headerCheckBox;
			// Read-only so the grid never toggles the box itself; clicks go through CellClick to
			// the handler instead.
			validChecksGridView.Columns["Selected"].ReadOnly = true;
			validChecksGridView.Columns["Amount"].DefaultCellStyle.Format = "#,##0.00";
			validChecksGridView.Columns["FrontImage"].Visible = false;
			validChecksGridView.Columns["RearImage"].Visible = false;
			validChecksGridView.Columns["CheckData"].Visible = false;
			validChecksGridView.Columns["hasImage"].ReadOnly = true;
			setChequeFieldsEditable(configuration.m_sw.enableEditData());

			// Duplicates are shown in the input file's own format. When there is no input file,
			// the grid's format is used.
			bindGrid(duplicateChecksGridView, linesTable(duplicateChecks.Select(check => check.toStringDictionary(inputFile ?? m_gridFormat))));
			bindGrid(malformedLinesGridView, linesTable(malformedLines));

			foreach (AcceptorAccountData account in m_acceptorAccounts)
			{
				accountComboBox.Items.Add(string.Format("{0} {1}/{2}/{3} {4}", account.BankName, account.BankNumber, account.BranchNumber, account.AccountNumber, account.Name));
			}
			if (accountComboBox.Items.Count > 0)
			{
				accountComboBox.SelectedIndex = 0;
			}
			// Called directly so it also runs when no account is offered (SelectedIndex stays -1).
			// In that case the Gemel columns and the security box are hidden.
			accountComboBox_SelectedIndexChanged(accountComboBox, EventArgs.Empty);

			m_processor.SftpUploadStarted += (sender, e) => showStatus("שולח את ההפקדה לבנק...");
			m_processor.SftpUploadCompleted += (sender, e) => showStatus("ההפקדה נשלחה לבנק");
			m_processor.SftpDownloadStarted += (sender, e) => showStatus("מקבל משוב מהבנק...");
			m_processor.SftpDownloadCompleted += (sender, e) => showStatus("המשוב מהבנק התקבל");
			m_processor.SftpTransportFailed += (sender, e) => showStatus("השליחה לבנק נכשלה");
			m_processor.SlowSftpWarningStart += (sender, e) => showStatus("מתחבר לשרת הבנק, נא להמתין...");
			m_processor.SlowSftpWarningStop += (sender, e) => showStatus("");
			// A static event, removed in FormClosed. While subscribed, it keeps this form
			// reachable.
			DepositProcessor.DepositProgressUpdated += depositProgressUpdated;
		}

		private void addEmptyRow()
		{
			DataRow row = m_validChecksTable.NewRow();
			// Unticked. A row is ticked only once its typing gives a cheque (see CellEndEdit).
			row["Selected"] = false;
			m_validChecksTable.Rows.Add(row);
		}

		private void setChequeFieldsEditable(bool editable)
		{
			foreach (string field in s_chequeFields)
			{
				validChecksGridView.Columns[field].ReadOnly = !editable;
			}
		}

		/// <summary>
		/// The grid's columns are made here, one for each of the table's, not generated by the grid,
		/// for the grid to keep them when it binds again (as Mono's does once its window is made).
		/// </summary>
		private static void bindGrid(DataGridView grid, DataTable table)
		{
			grid.AutoGenerateColumns = false;
			foreach (DataColumn column in table.Columns)
			{
				DataGridViewColumn gridColumn = column.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
				gridColumn.Name = gridColumn.DataPropertyName = column.ColumnName;
				gridColumn.HeaderText = s_headerTexts.ContainsKey(column.ColumnName) ? s_headerTexts[column.ColumnName] : column.ColumnName;
				// With sorting off, a grid row index stays equal to its table row index. The
				// handlers depend on this when they call m_validChecksTable.Rows[e.RowIndex].
				gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				grid.Columns.Add(gridColumn);
			}
			grid.DataSource = table;
		}

		private static DataTable linesTable(IEnumerable<Dictionary<string, string>> lines)
		{
			var table = new DataTable("Lines");
			List<Dictionary<string, string>> lineList = lines.ToList();
			// Columns are the union of all lines' keys, in first-seen order. A line missing a key
			// leaves that cell DBNull. No lines gives a table with no columns.
			foreach (string field in lineList.SelectMany(line => line.Keys).Distinct())
			{
				table.Columns.Add(field, typeof(string));
			}
			foreach (Dictionary<string, string> line in lineList)
			{
				DataRow row = table.NewRow();
				foreach (KeyValuePair<string, string> field in line)
				{
					row[field.Key] = field.Value;
				}
				table.Rows.Add(row);
			}
			return table;
		}

		private static void fillRow(DataRow row, InputCheckData check)
		{
			row["CheckNumber"] = check.CheckNumber.ToString();
			row["Amount"] = check.Amount;
			// The invariant culture keeps '/' as the separator whatever the machine's culture is.
			row["Date"] = check.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
			row["BankNumber"] = check.BankNumber.ToString();
			row["BranchNumber"] = check.BranchNumber.ToString();
			row["OperationCode"] = check.OperationCode.ToString();
			row["AccountNumber"] = check.AccountNumber.ToString();
			row["GemelBranchNo"] = check.GemelBranchNo;
			row["FundNumber"] = check.FundNumber;
			row["DepositType"] = check.DepositType;
			row["GemelAccountNo"] = check.GemelAccountNo;
			row["FrontImage"] = check.m_fetcher.JpegFront == null ? "" : check.m_fetcher.JpegFront.FullPath;
			row["RearImage"] = check.m_fetcher.JpegRear == null ? "" : check.m_fetcher.JpegRear.FullPath;
			row["hasImage"] = check.m_fetcher.hasAllImageData() ? 1 : 0;
			// The row holds the cheque object itself; fetchImages finds the row by this reference.
			row["CheckData"] = check;
		}

		/// <summary>The ticked rows' cheques, in the grid's order; a row whose typing gave no cheque has none.</summary>
		private List<InputCheckData> selectedChecks()
		{
			// A Selected cell is never DBNull: the column defaults to true, and addEmptyRow sets
			// it.
			return m_validChecksTable.Rows.Cast<DataRow>().Where(row => (bool)row["Selected"]).Select(row => row["CheckData"] as InputCheckData)
				.Where(check => check != null).ToList();
		}

		public void enableContinue(bool enable)
		{
			continueButton.Enabled = enable && m_imagesFetched;
		}

		public void updateDepositDataUi()
		{
			List<InputCheckData> checks = selectedChecks();
			DateTime now = DateTime.Now;
			checksCountLabel.Text = string.Format("צ'קים להפקדה: {0}", checks.Count);
			totalAmountLabel.Text = string.Format("סכום כולל: {0:#,##0.00}", checks.Sum(check => check.Amount));
			cashAmountLabel.Text = string.Format("מזומן: {0:#,##0.00}", checks.Where(check => check.Date.CompareTo(now) <= 0).Sum(check => check.Amount));
			deferredAmountLabel.Text = string.Format("דחויים: {0:#,##0.00}", checks.Where(check => check.Date.CompareTo(now) > 0).Sum(check => check.Amount));
			// Counts table rows, including the empty row kept for typing.
			validChecksTabPage.Text = string.Format("צ'קים תקינים ({0})", m_validChecksTable.Rows.Count);
			duplicateChecksTabPage.Text = string.Format("צ'קים כפולים ({0})", duplicateChecksGridView.Rows.Count);
			malformedLinesTabPage.Text = string.Format("שורות שגויות ({0})", malformedLinesGridView.Rows.Count);
			enableContinue(checks.Count > 0 && m_acceptorAccounts.Count > 0);
		}

		public void validDataRowCheckboxClicked(int rowNumber)
		{
			DataRow row = m_validChecksTable.Rows[rowNumber];
			row[0] = !(bool)row[0];
		}

		private void validChecksGridView_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// A header click has RowIndex -1, so this check keeps it out.
			if (e.ColumnIndex == 0 && e.RowIndex >= 0 && e.RowIndex < m_validChecksTable.Rows.Count)
			{
				m_checkBoxHandler.rowCheckBoxClicked(e.RowIndex);
			}
		}

		private void validChecksGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.ColumnIndex == 0)
			{
				m_headerCheckBox.Checked = !m_headerCheckBox.Checked;
				m_checkBoxHandler.headerCheckBoxClicked(m_headerCheckBox.Checked);
				validChecksGridView.InvalidateCell(m_headerCheckBox);
			}
		}

		/// <summary>
		/// A typed or edited row is read back into a cheque as an input line is: the date is
		/// corrected, the fields validated, the cheque built, and one repeating another cheque of
		/// the grid is refused. A row that gives no cheque shows why in its header and is left out of
		/// the deposit; a new cheque has its images fetched.
		/// </summary>
		private void validChecksGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataRow row = m_validChecksTable.Rows[e.RowIndex];
			var oldCheck = row["CheckData"] as InputCheckData;
			// DBNull reads as "", so an untouched cell is an empty string.
			Dictionary<string, string> checkData = s_chequeFields.ToDictionary(field => field, field => Convert.ToString(row[field], CultureInfo.InvariantCulture).Trim());
			// A row left entirely empty, such as the typing row, is not read.
			if (checkData.Values.All(value => value.Length == 0))
			{
				return;
			}
			// The next empty row is added before validation, so one exists even when this row is
			// refused.
			if (m_chequesTyped && e.RowIndex == m_validChecksTable.Rows.Count - 1)
			{
				addEmptyRow();
			}
			if (checkData["OperationCode"].Length == 0)
			{
				checkData.Remove("OperationCode");
			}
			InputCheckData.correctDate(m_gridFormat.DateFormat, checkData);
			InputCheckData check = null;
			string error = null;
			if (!InputCheckData.inputDataIsValid(checkData))
			{
				// On failure, inputDataIsValid leaves its reason under VALIDATION_ERROR_TAG.
				error = checkData[InputCheckData.VALIDATION_ERROR_TAG];
			}
			else
			{
				try
				{
					check = InputCheckData.fromStringDictionary(m_gridFormat, checkData);
				}
				catch (Exception ex)
				{
					error = ex.Message;
				}
			}
			// The row's previous cheque is removed first, so an edited cheque is not counted as a
			// duplicate of itself.
			m_inputCheckDataList.Remove(oldCheck);
			if (check != null && check.hasDuplicatesInList(m_inputCheckDataList))
			{
				error = "צ'ק כפול";
				check = null;
			}
			// An empty RowError clears HasErrors, which continueButton_Click tests.
			row.RowError = error ?? "";
			if (check != null)
			{
				m_inputCheckDataList.Add(check);
				// Images are fetched before fillRow, so the row gets their paths and hasImage.
				check.fetchImages(m_configuration.getImagesArchiveRecoveryDirectoryName());
				fillRow(row, check);
				// Only a new cheque is ticked; an edited one keeps the user's tick.
				if (oldCheck == null)
				{
					row["Selected"] = true;
				}
			}
			else if (oldCheck != null)
			{
				// A failed edit drops the previous cheque. selectedChecks then skips the row, and
				// Continue refuses it while it is ticked with an error.
				row["CheckData"] = DBNull.Value;
				row["hasImage"] = 0;
			}
			updateDepositDataUi();
		}

		private void validChecksGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// Raised when a cell cannot be stored in its column's type, for example text in the
			// decimal Amount column.
			MessageBox.Show(validChecksGridView.Columns[e.ColumnIndex].HeaderText + " מבנה לא תקין", "שגיאת קלט", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void validChecksGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (validChecksGridView.Columns[e.ColumnIndex].Name == "hasImage" && e.Value is int)
			{
				// Only the display changes. The cell keeps its int value, which the viewer and the
				// double click read.
				e.Value = (int)e.Value == 1 ? "יש" : "חסר";
				e.FormattingApplied = true;
			}
		}

		/// <summary>A double click on a cheque with images opens 015's viewer on it.</summary>
		private void validChecksGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Only rows whose images are all present open the viewer.
			if (e.RowIndex < 0 || e.RowIndex >= m_validChecksTable.Rows.Count || (int)m_validChecksTable.Rows[e.RowIndex]["hasImage"] != 1)
			{
				return;
			}
			try
			{
				showImagesViewer(e.RowIndex);
			}
			catch (Exception ex)
			{
				ZalleRoAPI.s_logger.Error("DepositMainForm: the cheque viewer did not open: " + ex.Message);
			}
		}

		/// <summary>
		/// 015's viewer (WPF) centred on this form over the valid grid. Kept apart, for where WPF does
		/// not load (Mono) the failure comes from this call alone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void showImagesViewer(int rowIndex)
		{
			// The viewer is given the grid itself and reads the columns by position.
			using (var viewer = new FenriLin.NewJpegDisplayWindow(Top, Left, Height, Width, ZalleRoAPI.s_logger, rowIndex, validChecksGridView))
			{
				viewer.ShowDialog();
			}
		}

		private void accountComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			AcceptorAccountData account = accountComboBox.SelectedIndex < 0 ? null : m_acceptorAccounts[accountComboBox.SelectedIndex];
			foreach (string field in s_gemelFields)
			{
				validChecksGridView.Columns[field].Visible = account != null && account.BankType == AcceptorAccountData.Bank.MizrahiGemel;
			}
			securityDepositCheckBox.Visible = account != null && account.BankType == AcceptorAccountData.Bank.Pelronia && m_configuration.CheckPelroniaSecurityDeposit();
			// Unticked whenever the box is hidden, so a hidden box never marks the deposit as a
			// security deposit.
			securityDepositCheckBox.Checked &= securityDepositCheckBox.Visible;
		}

		private void DepositMainForm_Shown(object sender, EventArgs e)
		{
			updateDepositDataUi();
			// A snapshot of the list. A cheque typed during the fetch is not in it; CellEndEdit
			// fetches that cheque's images itself.
			fetchImages(m_inputCheckDataList.ToList(), 0);
		}

		/// <summary>
		/// Fetches the cheques' images one after the other on the window's thread, which handles its
		/// messages between two cheques: the fetch works with GDI+ images, which Mono's libgdiplus
		/// does not share safely with a window drawing on another thread. A fetch may correct a
		/// cheque's numbers from the recovery data, so its row is shown anew.
		/// </summary>
		private void fetchImages(List<InputCheckData> checks, int index)
		{
			// The form may close between two posted steps. This stops the chain there.
			if (IsDisposed)
			{
				return;
			}
			if (index < checks.Count)
			{
				checks[index].fetchImages(m_configuration.getImagesArchiveRecoveryDirectoryName());
				// Found by reference. A row edited since the snapshot no longer holds this cheque
				// and is skipped.
				DataRow row = m_validChecksTable.Rows.Cast<DataRow>().FirstOrDefault(r => r["CheckData"] == checks[index]);
				if (row != null)
				{
					fillRow(row, checks[index]);
				}
				// Integer percent. The 3rd of 8 cheques gives 3 * 100 / 8 = 37; the last always
				// gives 100.
				depositProgressBar.Value = (index + 1) * 100 / checks.Count;
				// Posting the next step, instead of looping, lets the window handle its messages
				// between cheques.
				BeginInvoke(new Action<List<InputCheckData>, int>(fetchImages), checks, index + 1);
				return;
			}
			m_imagesFetched = true;
			depositProgressBar.Value = 0;
			updateDepositDataUi();
		}

		private void refreshImagesButton_Click(object sender, EventArgs e)
		{
			var view = validChecksGridView.CurrentRow == null ? null : validChecksGridView.CurrentRow.DataBoundItem as DataRowView;
			var check = view == null ? null : view["CheckData"] as InputCheckData;
			if (check == null)
			{
				return;
			}
			if (check.m_fetcher.JpegFront != null)
			{
				check.m_fetcher.refreshImagesOnDisk();
			}
			else
			{
				check.fetchImages(m_configuration.getImagesArchiveRecoveryDirectoryName());
			}
			fillRow(view.Row, check);
			updateDepositDataUi();
		}

		/// <summary>
		/// Deposits the ticked cheques to the chosen account: cheques dated up to now as a cash
		/// deposit, later ones as a deferred deposit that always goes to the branch. A cash deposit
		/// holding a cheque of a restricted bank, or one at or above the account's limit, needs
		/// "presence required" ticked; the code's warning tells so and nothing is written.
		/// </summary>
		private void continueButton_Click(object sender, EventArgs e)
		{
			// EndEdit commits the cell being edited, running CellEndEdit. EndCurrentEdit then
			// commits the row to the table before it is read.
			validChecksGridView.EndEdit();
			((CurrencyManager)BindingContext[m_validChecksTable]).EndCurrentEdit();
			// Only a ticked row with an error blocks the deposit; unticked ones are ignored.
			DataRow wrongRow = m_validChecksTable.Rows.Cast<DataRow>().FirstOrDefault(row => (bool)row["Selected"] && row.HasErrors);
			if (wrongRow != null)
			{
				MessageBox.Show(wrongRow.RowError, "שגיאת קלט", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			List<InputCheckData> checks = selectedChecks();
			if (checks.Count == 0 || accountComboBox.SelectedIndex < 0)
			{
				return;
			}
			AcceptorAccountData account = m_acceptorAccounts[accountComboBox.SelectedIndex];
			if (!account.isValidAccountType())
			{
				MessageBox.Show("סוג החשבון אינו מתאים ל" + account.BankName, "קלט שגוי", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// One timestamp serves the split and both files, so each cheque falls into exactly one
			// list.
			DateTime depositDateTime = DateTime.Now;
			List<InputCheckData> cashChecks = checks.Where(check => check.Date.CompareTo(depositDateTime) <= 0).ToList();
			List<InputCheckData> deferredChecks = checks.Where(check => check.Date.CompareTo(depositDateTime) > 0).ToList();
			if (account.BankType == AcceptorAccountData.Bank.MizrahiGemel && checks.Any(check => !check.MizrahiGemelFieldsValid(cashChecks.Contains(check))))
			{
				MessageBox.Show("נתוני קופת הגמל שגויים", "קלט שגוי", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// A true result stops the deposit; nothing is written.
			if (DepositProcessor.applyHapoalimRestriction(checks, account, false))
			{
				return;
			}
			bool presenceRequired = presenceRequiredCheckBox.Checked;
			try
			{
				// Only the cash cheques are checked. The deferred deposit below is always written
				// with presence required.
				if (!presenceRequired && DepositProcessor.requiresPresence(cashChecks, account, false))
				{
					return;
				}
			}
			catch (CheckSumAboveMaxException)
			{
				return;
			}

			enableContinue(false);
			// Cash is written first. If it fails, the deferred deposit is not written. If the
			// deferred one fails, the cash file has already been written.
			if (!writeDeposit(account, true, depositDateTime, presenceRequired, cashChecks) || !writeDeposit(account, false, depositDateTime, true, deferredChecks))
			{
				MessageBox.Show("ההפקדה נכשלה", "הפקדה", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				updateDepositDataUi();
				return;
			}
			if (cashChecks.Count > 0 && deferredChecks.Count > 0)
			{
				DepositProcessor.showFinalReport(cashChecks, deferredChecks);
			}
			else
			{
				DepositProcessor.showFinalReport();
			}
			// The input file is deleted only after both deposits have been written.
			if (m_inputFile != null && m_inputFile.DeleteAtEnd != null && m_inputFile.DeleteAtEnd.ToUpper().Equals("ON"))
			{
				try
				{
					File.Delete(m_inputFile.FullPath);
				}
				catch (Exception ex)
				{
					// A failed delete is only logged; the deposit still succeeds.
					ZalleRoAPI.s_logger.Debug("exception during file deletion: " + ex.Message);
				}
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private bool writeDeposit(AcceptorAccountData account, bool cash, DateTime depositDateTime, bool presenceRequired, List<InputCheckData> checks)
		{
			// An empty list writes nothing and counts as success, so a deposit of one kind passes
			// the other call.
			if (checks.Count == 0)
			{
				return true;
			}
			var extraProperties = new OutputExtraProperties(cash, depositDateTime, presenceRequired, false, m_configuration, m_inputFile == null ? null : m_inputFile.FullPath);
			extraProperties.isCheckSecurityDeposit = securityDepositCheckBox.Checked;
			// Typed or archived cheques have no input file and use the current directory.
			string inputDirName = m_inputFile == null ? Directory.GetCurrentDirectory() : new InputDirectoryAndFilePatternExtractor(m_inputFile).DirectoryName;
			return m_processor.writeDepositFile(inputDirName, account, extraProperties, checks);
		}

		private void depositProgressUpdated(object sender, EventArgs e)
		{
			// Capped at 100, since ProgressBar throws on a value above its Maximum of 100.
			depositProgressBar.Value = Math.Min(100, ((ProgressChangedEventArgs)e).ProgressPercentage);
			depositProgressBar.Refresh();
		}

		private void showStatus(string text)
		{
			statusLabel.Text = text;
			// Refresh paints the label at once, without waiting for the message loop.
			statusLabel.Refresh();
		}

		private void closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void DepositMainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			DepositProcessor.DepositProgressUpdated -= depositProgressUpdated;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepositMainForm));
			this.accountLabel = new Label();
			this.accountComboBox = new ComboBox();
			this.presenceRequiredCheckBox = new CheckBox();
			this.securityDepositCheckBox = new CheckBox();
			this.checksTabControl = new TabControl();
			this.validChecksTabPage = new TabPage();
			this.duplicateChecksTabPage = new TabPage();
			this.malformedLinesTabPage = new TabPage();
			this.validChecksGridView = new DataGridView();
			this.duplicateChecksGridView = new DataGridView();
			this.malformedLinesGridView = new DataGridView();
			this.checksCountLabel = new Label();
			this.totalAmountLabel = new Label();
			this.cashAmountLabel = new Label();
			this.deferredAmountLabel = new Label();
			this.depositProgressBar = new ProgressBar();
			this.statusLabel = new Label();
			this.refreshImagesButton = new Button();
			this.continueButton = new Button();
			this.closeBtn = new Button();
			((System.ComponentModel.ISupportInitialize)(this.validChecksGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.duplicateChecksGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.malformedLinesGridView)).BeginInit();
			this.checksTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// accountLabel
			// 
			this.accountLabel.AutoSize = true;
			this.accountLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(177)));
			this.accountLabel.Location = new Point(12, 16);
			this.accountLabel.Name = "accountLabel";
			this.accountLabel.Text = "חשבון להפקדה:";
			// 
			// accountComboBox
			// 
			this.accountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.accountComboBox.Location = new Point(130, 12);
			this.accountComboBox.Name = "accountComboBox";
			this.accountComboBox.Size = new Size(380, 21);
			this.accountComboBox.TabIndex = 0;
			this.accountComboBox.SelectedIndexChanged += new EventHandler(this.accountComboBox_SelectedIndexChanged);
			// 
			// presenceRequiredCheckBox
			// 
			this.presenceRequiredCheckBox.AutoSize = true;
			this.presenceRequiredCheckBox.Location = new Point(540, 14);
			this.presenceRequiredCheckBox.Name = "presenceRequiredCheckBox";
			this.presenceRequiredCheckBox.TabIndex = 1;
			this.presenceRequiredCheckBox.Text = "מחויב הגעה";
			// 
			// securityDepositCheckBox
			// 
			this.securityDepositCheckBox.AutoSize = true;
			this.securityDepositCheckBox.Location = new Point(680, 14);
			this.securityDepositCheckBox.Name = "securityDepositCheckBox";
			this.securityDepositCheckBox.TabIndex = 2;
			this.securityDepositCheckBox.Text = "הפקדת ביטחון";
			// 
			// validChecksGridView, duplicateChecksGridView, malformedLinesGridView
			// 
			foreach (DataGridView grid in new[] { this.validChecksGridView, this.duplicateChecksGridView, this.malformedLinesGridView })
			{
				grid.AllowUserToAddRows = false;
				grid.AllowUserToDeleteRows = false;
				grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
				grid.BackgroundColor = SystemColors.Control;
				grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
				grid.Dock = DockStyle.Fill;
				grid.GridColor = SystemColors.ControlDarkDark;
				grid.ReadOnly = grid != this.validChecksGridView;
			}
			this.validChecksGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			this.validChecksGridView.Name = "validChecksGridView";
			this.validChecksGridView.CellClick += new DataGridViewCellEventHandler(this.validChecksGridView_CellClick);
			this.validChecksGridView.CellDoubleClick += new DataGridViewCellEventHandler(this.validChecksGridView_CellDoubleClick);
			this.validChecksGridView.CellEndEdit += new DataGridViewCellEventHandler(this.validChecksGridView_CellEndEdit);
			this.validChecksGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.validChecksGridView_CellFormatting);
			this.validChecksGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.validChecksGridView_ColumnHeaderMouseClick);
			this.validChecksGridView.DataError += new DataGridViewDataErrorEventHandler(this.validChecksGridView_DataError);
			this.duplicateChecksGridView.Name = "duplicateChecksGridView";
			this.malformedLinesGridView.Name = "malformedLinesGridView";
			// 
			// checksTabControl
			// 
			this.validChecksTabPage.Controls.Add(this.validChecksGridView);
			this.duplicateChecksTabPage.Controls.Add(this.duplicateChecksGridView);
			this.malformedLinesTabPage.Controls.Add(this.malformedLinesGridView);
			this.checksTabControl.Controls.Add(this.validChecksTabPage);
			this.checksTabControl.Controls.Add(this.duplicateChecksTabPage);
			this.checksTabControl.Controls.Add(this.malformedLinesTabPage);
			this.checksTabControl.Location = new Point(12, 45);
			this.checksTabControl.Name = "checksTabControl";
			this.checksTabControl.SelectedIndex = 0;
			this.checksTabControl.Size = new Size(900, 420);
			this.checksTabControl.TabIndex = 3;
			// 
			// checksCountLabel, totalAmountLabel, cashAmountLabel, deferredAmountLabel
			// 
			Label[] summaryLabels = { this.checksCountLabel, this.totalAmountLabel, this.cashAmountLabel, this.deferredAmountLabel };
			for (int i = 0; i < summaryLabels.Length; i++)
			{
				summaryLabels[i].AutoSize = true;
				summaryLabels[i].Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(177)));
				summaryLabels[i].Location = new Point(12 + i * 225, 475);
			}
			// 
			// depositProgressBar
			// 
			this.depositProgressBar.Location = new Point(12, 502);
			this.depositProgressBar.Name = "depositProgressBar";
			this.depositProgressBar.Size = new Size(900, 20);
			// 
			// statusLabel
			// 
			this.statusLabel.AutoSize = true;
			this.statusLabel.Location = new Point(12, 530);
			this.statusLabel.Name = "statusLabel";
			// 
			// refreshImagesButton
			// 
			this.refreshImagesButton.Location = new Point(580, 552);
			this.refreshImagesButton.Name = "refreshImagesButton";
			this.refreshImagesButton.Size = new Size(110, 40);
			this.refreshImagesButton.TabIndex = 6;
			this.refreshImagesButton.Text = "רענון תמונות";
			this.refreshImagesButton.UseVisualStyleBackColor = true;
			this.refreshImagesButton.Click += new EventHandler(this.refreshImagesButton_Click);
			// 
			// continueButton
			// 
			this.continueButton.Enabled = false;
			this.continueButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(177)));
			this.continueButton.Location = new Point(812, 552);
			this.continueButton.Name = "continueButton";
			this.continueButton.Size = new Size(100, 40);
			this.continueButton.TabIndex = 4;
			this.continueButton.Text = "המשך";
			this.continueButton.UseVisualStyleBackColor = true;
			this.continueButton.Click += new EventHandler(this.continueButton_Click);
			// 
			// closeBtn
			// 
			this.closeBtn.DialogResult = DialogResult.Cancel;
			this.closeBtn.Location = new Point(700, 552);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new Size(100, 40);
			this.closeBtn.TabIndex = 5;
			this.closeBtn.Text = "ביטול";
			this.closeBtn.UseVisualStyleBackColor = true;
			this.closeBtn.Click += new EventHandler(this.closeBtn_Click);
			// 
			// DepositMainForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.closeBtn;
			this.ClientSize = new Size(924, 604);
			this.Controls.Add(this.accountLabel);
			this.Controls.Add(this.accountComboBox);
			this.Controls.Add(this.presenceRequiredCheckBox);
			this.Controls.Add(this.securityDepositCheckBox);
			this.Controls.Add(this.checksTabControl);
			this.Controls.AddRange(summaryLabels);
			this.Controls.Add(this.depositProgressBar);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.refreshImagesButton);
			this.Controls.Add(this.continueButton);
			this.Controls.Add(this.closeBtn);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DepositMainForm";
			this.RightToLeft = RightToLeft.Yes;
			this.RightToLeftLayout = true;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "הפקדת צ'קים";
			this.FormClosed += new FormClosedEventHandler(this.DepositMainForm_FormClosed);
			this.Shown += new EventHandler(this.DepositMainForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.validChecksGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.duplicateChecksGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.malformedLinesGridView)).EndInit();
			this.checksTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
