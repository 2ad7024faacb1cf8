/*
 * Lists the archive text files of one folder in a grid that pages 25 rows at a time and can be
 * filtered and sorted, and lets the user print a report, reload feedback files, retry a deposit or
 * open an archive. On load, an InitialArchiveLoader scans the folder on a background worker. It
 * fills m_archivesList with one ArchiveDataHolder per file and reports the first holders back to
 * the form's thread, which adds them as rows of m_ArchivesTable. Paging buttons and filter changes
 * move the inclusive window m_currentStartingIndexInArray..m_currentEndingIndexInArray over that
 * list, then call repopulateGrid, which clears the table and refills it from the window through
 * the current filter. Static synchronized properties keep a set of post-process tool and argument
 * pairs shared by all instances, so feedback files are force-reloaded once per pair until a form
 * closes and clears the set.
 */
namespace ZalleRo
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Text.RegularExpressions;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows.Forms;

	/// <summary>
	/// The grid binds to m_ArchivesTable, and every row carries its ArchiveDataHolder in a hidden
	/// column. The four image columns after the table's columns are unbound; CellFormatting
	/// supplies their images on every paint.
	/// </summary>
	public class ArchiveForm : Form
	{
		#region Background report generator helper classes
		/// <summary>
		/// populateArchivesGrid runs on the worker thread, and each reported holder becomes a row
		/// on the form's thread. On completion the table is re-sorted by the hidden DateTime
		/// column, and a FurtherArchiveLoader is started if there is more than one page.
		/// </summary>
		class InitialArchiveLoader : BackgroundWorker
		{
			/// <summary>
			/// The form whose fields and controls the worker and its callbacks read and write;
			/// FurtherArchiveLoader uses it too.
			/// </summary>
			protected ArchiveForm m_form;

			public InitialArchiveLoader(ArchiveForm form)
			{
				m_form = form;
				this.WorkerReportsProgress = true;
				this.WorkerSupportsCancellation = true;
				this.DoWork += new DoWorkEventHandler(backgroundWorkerThread_DoWork);
				this.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerThread_RunWorkerCompleted);
				this.ProgressChanged += new ProgressChangedEventHandler(backgroundWorkerThread_ProgressChanged);
			}

			/// <summary>
			/// The worker's callbacks come back on the form's own thread, which owns the grid.
			/// </summary>
			public new void RunWorkerAsync(object argument = null)
			{
				// BackgroundWorker captures SynchronizationContext.Current when it starts, so the
				// swap must wrap the base call exactly; putting the saved context back leaves the
				// calling thread as it was.
				SynchronizationContext context = SynchronizationContext.Current;
				SynchronizationContext.SetSynchronizationContext(new FormSynchronizationContext(m_form));
				base.RunWorkerAsync(argument);
				SynchronizationContext.SetSynchronizationContext(context);
			}

			protected virtual void backgroundWorkerThread_DoWork(object sender, DoWorkEventArgs e)
			{
				ZalleRoAPI.s_logger.Debug("backgroundWorkerThread_DoWork start");
				// The argument is the folder to scan; Load passes m_folderName.
				string folderName = (string)e.Argument;
				m_form.populateArchivesGrid(folderName);
				ZalleRoAPI.s_logger.Debug("backgroundWorkerThread_DoWork end");
			}

			protected virtual void backgroundWorkerThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
			{
				// Each ReportProgress call shown here sends a BackgroundOperationUserObj. An Add
				// row is appended only while the table holds fewer than 25 rows, so 40 reports
				// still give one page of 25 rows.
				BackgroundOperationUserObj userDataObj = e.UserState as BackgroundOperationUserObj;
				if (userDataObj.operationType == BackgroundOperationUserObj.OperationType.Add)
				{
					if (m_form.m_ArchivesTable.Rows.Count < m_visibleRecordsCount)
					{
						// The static mutex guards the row add; it is shared by all ArchiveForm
						// instances.
						m_guiAccessMutex.WaitOne();
						m_form.addArchive2Grid(userDataObj.dataHolder);
						m_guiAccessMutex.ReleaseMutex();
					}
					return;
				}
				// An Update replaces the holder stored in row indexInGrid and repaints the grid,
				// so the image columns are recomputed.
				m_form.m_ArchivesTable.Rows[userDataObj.indexInGrid]["ArchiveDataHolder"] = userDataObj.dataHolder;
				m_form.archivesDataGridView.Update();
				m_form.archivesDataGridView.Refresh();
			}

			protected virtual void backgroundWorkerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
			{
				ZalleRoAPI.s_logger.Debug("backgroundWorkerThread_RunWorkerCompleted start");
				// The window end becomes the last grid row index, so 25 rows give 24 and the label
				// reads "1-25/N", where N comes from calculateFilteredArraySize.
				m_form.m_currentEndingIndexInArray = m_form.archivesDataGridView.Rows.Count - 1;
				m_form.showingMessage.Text = string.Format("{0}-{1}/{2}", m_form.m_currentStartingIndexInArray + 1, m_form.m_currentEndingIndexInArray + 1, m_form.calculateFilteredArraySize());
				// ToTable copies the rows in the view's current order into a new table; the grid
				// is then rebound to it, newest first by DateTime.
				m_form.m_ArchivesTable = m_form.m_ArchivesTable.DefaultView.ToTable();
				m_form.m_ArchivesTable.DefaultView.Sort = "DateTime DESC";
				m_form.archivesDataGridView.DataSource = m_form.m_ArchivesTable;
				m_form.archivesDataGridView.Update();
				m_form.archivesDataGridView.Refresh();
				m_form.filterComboBox.Enabled = true;
				m_form.filterInputTextBox.Visible = true;
				// With more than 25 archives, the first page is rebuilt through the filter by a
				// FurtherArchiveLoader. Otherwise paging forward is disabled, and an empty grid
				// also clears the label and hides the filter controls.
				if (m_form.m_archivesList.Count() > m_visibleRecordsCount)
				{
					m_form.forwardButton.Enabled = true;
					m_form.resetVisibleRange();
					m_form.repopulateGrid();
				}
				else
				{
					m_form.forwardButton.Enabled = false;
					if (m_form.archivesDataGridView.Rows.Count == 0)
					{
						m_form.showingMessage.Text = "";
						m_form.filterComboBox.Enabled = false;
						m_form.filterInputTextBox.Visible = false;
					}
				}
				ZalleRoAPI.s_logger.Debug("backgroundWorkerThread_RunWorkerCompleted end");
			}
		}

		/// <summary>
		/// Refills m_ArchivesTable from the current window of m_archivesList, skipping holders that
		/// fail the selected filter. The constructor runs on the calling thread: it disables both
		/// paging buttons, replaces the table with an empty copy that keeps its columns, and stores
		/// the filter index for the worker to use.
		/// </summary>
		class FurtherArchiveLoader : InitialArchiveLoader
		{
			/// <summary>
			/// Filter index taken when the loader is built; the worker reads this value and not the
			/// combo box.
			/// </summary>
			private int filterComboBoxSelectedIndex;

			public FurtherArchiveLoader(ArchiveForm form) : base(form)
			{
				m_form.forwardButton.Enabled = false;
				m_form.backwardButton.Enabled = false;
				m_form.m_ArchivesTable = m_form.m_ArchivesTable.DefaultView.ToTable();
				m_form.m_ArchivesTable.Clear();
				filterComboBoxSelectedIndex = m_form.filterComboBox.SelectedIndex;
			}

			protected override void backgroundWorkerThread_DoWork(object sender, DoWorkEventArgs e)
			{
				int added2Grid = 0;
				// The number of rows wanted equals the window size, for example start 25 and end
				// 49 give 25.
				int passedCount = m_form.m_currentEndingIndexInArray - m_form.m_currentStartingIndexInArray + 1;
				int i = m_form.m_currentStartingIndexInArray;
				// The walk stops after that many holders pass, at the end of the list, or when the
				// worker is cancelled.
				while (added2Grid < passedCount && i < m_form.m_archivesList.Count && !CancellationPending)
				{
					if (m_form.archivePassedFilter(filterComboBoxSelectedIndex, m_form.m_archivesList[i]))
					{
						m_form.m_archivesList[i].loadOnDemand();
						// Feedback files are reloaded without forcing, and the result is kept in
						// Changed; FormClosing saves only holders marked Changed.
						m_form.m_archivesList[i].Changed = m_form.m_archivesList[i].reloadFeedbackFiles(false);
						++added2Grid;
						ReportProgress(added2Grid, new BackgroundOperationUserObj { dataHolder = m_form.m_archivesList[i], operationType = BackgroundOperationUserObj.OperationType.Add, indexInGrid = 1 });
					}
					++i;
					// Skipped holders push the walk past the window, so the end index follows it
					// and the next page starts after the last index scanned. For example, with
					// start 0 and 10 failures among the first 35 holders, the 25th pass is at
					// index 34 and the end becomes 34.
					if (i > m_form.m_currentEndingIndexInArray + 1)
					{
						m_form.m_currentEndingIndexInArray = i - 1;
					}
				}
			}

			protected override void backgroundWorkerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
			{
				// The label is cleared when the folder held no archives; otherwise it shows the
				// 1-based window and the filtered total.
				if (m_form.m_archivesList.Count() == 0)
				{
					m_form.showingMessage.Text = "";
				}
				else
				{
					m_form.showingMessage.Text = string.Format("{0}-{1}/{2}", m_form.m_currentStartingIndexInArray + 1, m_form.m_currentEndingIndexInArray + 1, m_form.calculateFilteredArraySize());
				}
				m_form.archivesDataGridView.DataSource = m_form.m_ArchivesTable;
				// The refill works on a new table, so the saved RowFilter is applied again to its
				// view.
				if (m_form.m_gridFilterString != null)
				{
					(m_form.archivesDataGridView.DataSource as DataTable).DefaultView.RowFilter = m_form.m_gridFilterString;
				}
				m_form.archivesDataGridView.Refresh();
				// Forward is enabled only while holders remain past the window end; backward only
				// when the window does not start at 0.
				m_form.forwardButton.Enabled = m_form.m_currentEndingIndexInArray + 1 < m_form.m_archivesList.Count();
				m_form.backwardButton.Enabled = m_form.m_currentStartingIndexInArray > 0;
			}
		}

		/// <summary>
		/// Posts to the form's thread while its window stands. Mono's WindowsFormsSynchronizationContext posts every
		/// thread's callbacks to the process's first UI thread (CI3GS's main thread), where they would change the grid
		/// while the form's thread paints it.
		/// </summary>
		class FormSynchronizationContext : SynchronizationContext
		{
			readonly Form m_form;

			public FormSynchronizationContext(Form form)
			{
				m_form = form;
			}

			/// <summary>
			/// BeginInvoke queues the callback on the form's thread. Send is not overridden, so the
			/// base class runs a Send on the caller's thread.
			/// </summary>
			public override void Post(SendOrPostCallback d, object state)
			{
				if (m_form.IsHandleCreated)
				{
					m_form.BeginInvoke(d, state);
				}
			}
		}

		/// <summary>
		/// Payload passed through ReportProgress. indexInGrid is read only for Update; Add callers
		/// pass 1, and it is ignored.
		/// </summary>
		private class BackgroundOperationUserObj
		{
			public enum OperationType { Add, Update };
			public ArchiveDataHolder dataHolder;
			public OperationType operationType;
			public int indexInGrid;
		}
		#endregion

		/// <summary>
		/// Created on first read. The getter's type-wide lock ends when it returns, so callers lock
		/// the returned set themselves while they change it.
		/// </summary>
		public static HashSet<Tuple<string, string>> ProcessDataSet
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				if (m_runProcessDataSet == null)
				{
					m_runProcessDataSet = new HashSet<Tuple<string, string>>();
				}
				return m_runProcessDataSet;
			}
		}

		/// <summary>
		/// Created on first read under the same type-wide lock as the other synchronized static
		/// members.
		/// </summary>
		public static HashSet<Tuple<int, int>> SftpConnectionsDataSet
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				if (m_sftpConnectionsDataSet == null)
				{
					m_sftpConnectionsDataSet = new HashSet<Tuple<int, int>>();
				}
				return m_sftpConnectionsDataSet;
			}
		}

		/// <summary>
		/// populateArchivesGrid sets this flag to true before it starts its loading tasks and to
		/// false after they have all finished.
		/// </summary>
		public static bool UseSftpConnectionsDataSet
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return ArchiveForm.s_useSftpConnectionsDataSet; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { ArchiveForm.s_useSftpConnectionsDataSet = value; }
		}

		/// <summary>
		/// Lock object, created on first read.
		/// </summary>
		public static object SftpDownloadMutex
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				if (ArchiveForm.s_sftpDownloadMutex == null)
				{
					ArchiveForm.s_sftpDownloadMutex = new object();
				}
				return ArchiveForm.s_sftpDownloadMutex;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static bool tryToLockSftpDownload(string srcDownloadPath, string targetDownloadPath)
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void unlockSftpDownload(string srcDownloadPath, string targetDownloadPath)
		{
			return;
		}
		
		private static HashSet<Tuple<string, string>> m_runProcessDataSet = null;
		private static HashSet<Tuple<int, int>> m_sftpConnectionsDataSet = null;
		private static bool				s_useSftpConnectionsDataSet = true;
		private static object s_sftpDownloadMutex = null;

		/// <summary>
		/// Static, so row adds from every open ArchiveForm take turns on it.
		/// </summary>
		private static Mutex m_guiAccessMutex = new Mutex();

		public ListSortDirection SortDirectionForGrid
		{
			get
			{
				return m_sortDirectionForGrid;
			}
			set
			{
				m_sortDirectionForGrid = value;
			}
		}

		/// <summary>
		/// Every holder found in the folder, in the order the file comparator gives. The window
		/// indexes and the paging arithmetic refer to positions in this list, not in the grid.
		/// </summary>
		List<ArchiveDataHolder> m_archivesList	= new List<ArchiveDataHolder>();
		ListSortDirection m_sortDirectionForGrid = ListSortDirection.Descending;
		/// <summary>
		/// Grid index of the last column sorted by header click; -1 until the first sort.
		/// </summary>
		int m_lastSortedColumn = -1;

		/// <summary>
		/// Both window bounds are inclusive list indexes; the end is -1 when the list is empty.
		/// </summary>
		int m_currentStartingIndexInArray;
		int m_currentEndingIndexInArray;
		const int m_visibleRecordsCount = 25;
		/// <summary>
		/// Replaced by a new table on each ToTable call, so the grid's DataSource is set again
		/// after every replacement.
		/// </summary>
		DataTable m_ArchivesTable;
		string m_folderName;
		int m_gridViewPreviousSelectedRow;
		ArchiveDataHolder m_archiveData2Print;
		InitialArchiveLoader m_archivesLoader;
		Configuration m_configuration;
		/// <summary>
		/// RowFilter expression applied again after each refill; null means no filter, and empty
		/// text clears the filter.
		/// </summary>
		string m_gridFilterString;

		private System.ComponentModel.IContainer components = null;
		private DataGridView archivesDataGridView;
		private Button closeBtn;
		private Button forwardButton;
		private Button backwardButton;
		private Label showingMessage;
		private Label label1;
		private ComboBox filterComboBox;
		private TextBox filterInputTextBox;
		private Label label2;
		private DateTimePicker filterDateTimePicker;

		/// <summary>
		/// The column order here must match the value order in addArchive2Grid, because rows are
		/// added from a positional array.
		/// </summary>
		public ArchiveForm(string folderName, Configuration conf)
		{
			this.InitializeComponent();
			m_configuration = conf;
			m_folderName = folderName;

			m_ArchivesTable = new DataTable("ValidRecords");

			DataColumn[] dataColumns =
			{
				new DataColumn("ArchiveDataHolder", typeof(ArchiveDataHolder)),
				new DataColumn("Date", typeof(string)),
				new DataColumn("Time", typeof(string)),
				new DataColumn("Bank", typeof(long)),
				new DataColumn("Branch", typeof(long)),
				new DataColumn("Account", typeof(long)),
				new DataColumn("Deposit_type", typeof(string)),
				new DataColumn("Total_amount", typeof(float)),
				new DataColumn("Number_of_checks", typeof(int)),
				new DataColumn("StationID", typeof(string)),
				new DataColumn("DateTime", typeof(DateTime))
			};

			m_ArchivesTable.Columns.AddRange(dataColumns);
			// Binding first makes the grid generate its columns from the table, so the lines below
			// can look them up by name. The image columns added afterwards sit after all the table
			// columns.
			archivesDataGridView.DataSource = m_ArchivesTable;
			archivesDataGridView.Columns["ArchiveDataHolder"].Visible = false;
			archivesDataGridView.Columns["Total_amount"].DefaultCellStyle.Format = "#,##0.00";

			archivesDataGridView.Columns["Date"].HeaderText				= "תאריך"; //"Date";
			archivesDataGridView.Columns["Time"].HeaderText				= "שעה"; //"Time";
			archivesDataGridView.Columns["Bank"].HeaderText				= "בנק"; //"Bank";
			archivesDataGridView.Columns["Branch"].HeaderText			= "סניף"; //"Branch";
			archivesDataGridView.Columns["Account"].HeaderText			= "מס. חשבון"; //"Account";
			archivesDataGridView.Columns["Deposit_type"].HeaderText		= "סוג הפקדה"; //"Deposit type";
			archivesDataGridView.Columns["Total_amount"].HeaderText		= "סכום כולל"; //"Total amount";
			archivesDataGridView.Columns["Number_of_checks"].HeaderText	= "מספר צ'קים"; // "Checks number";
			archivesDataGridView.Columns["StationID"].HeaderText		= "עמדה";

			DataGridViewImageColumn depositSucceededColumn = new DataGridViewImageColumn();
			depositSucceededColumn.Name = "DepositSucceeded";
			depositSucceededColumn.HeaderText = "שידור";
			depositSucceededColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			archivesDataGridView.Columns.Add(depositSucceededColumn);

			DataGridViewImageColumn firstFeedbackColumn = new DataGridViewImageColumn();
			firstFeedbackColumn.Name = "FirstFeedback";
			firstFeedbackColumn.HeaderText = "משוב ראשון";
			archivesDataGridView.Columns.Add(firstFeedbackColumn);

			DataGridViewImageColumn secondFeedbackColumn = new DataGridViewImageColumn();
			secondFeedbackColumn.Name = "SecondFeedback";
			secondFeedbackColumn.HeaderText = "משוב שני";
			archivesDataGridView.Columns.Add(secondFeedbackColumn);

			DataGridViewImageColumn printResultColumn = new DataGridViewImageColumn();
			printResultColumn.Name = "Print";
			printResultColumn.HeaderText = "הדפס";
			// resize original image to 20x20
			printResultColumn.Image = new Bitmap(Properties.Resources.printer_32, 20, 20);
			archivesDataGridView.Columns.Add(printResultColumn);

			// hide dummy column used for sorting
			archivesDataGridView.Columns["DateTime"].Visible = false;
		}

		/// <summary>
		/// Runs on the worker thread. If the folder is missing, it logs the error and returns,
		/// leaving the list and table as they were.
		/// </summary>
		void populateArchivesGrid(string folderName)
		{
			if (!Directory.Exists(folderName))
			{
				ZalleRoAPI.s_logger.Error("directory note found: " + folderName);
				return;
			}

			m_currentStartingIndexInArray = 0;
			m_ArchivesTable.Clear();
			m_archivesList.Clear();

			var di = new DirectoryInfo(folderName);
			// Only names ending in "txt" are kept, because a three-letter extension pattern in
			// GetFiles can also match longer extensions. The files are then put in the order set
			// by FileDateTimeComparator.
			var archiveFiles = di.GetFiles(ArchiveVersion.ARCHIVE_FILE_NAME_FULL_PREFIX + "*.txt")
					.Where(f => f.Name.EndsWith("txt"))
					.Select(f => f)
					.OrderBy(f => f, new FileDateTimeComparator()).ToArray();

			int added2Grid = 0;
			List<Task> tasks = new List<Task>();
			UseSftpConnectionsDataSet = true;
			for (int index = 0; index < archiveFiles.Length; ++index)
			{
				// CancelAsync from FormClosing stops the scan here; tasks already started are
				// still awaited below.
				if (m_archivesLoader.CancellationPending)
				{
					break;
				}
				try
				{
					// If a holder cannot be built, the exception is logged and that file is
					// skipped; the loop goes on.
					ArchiveDataHolder holder = new ArchiveDataHolder(m_configuration, archiveFiles[index], m_configuration.m_hw.m_scan.Path, m_configuration.StationID);

					m_archivesList.Add(holder);
					if (added2Grid < m_visibleRecordsCount)
					{
						// Each task loads its holder, runs runServicesForArchive with the shared
						// ProcessDataSet, and reports an Add. The report is posted to the form's
						// thread through the context installed in RunWorkerAsync.
						tasks.Add(Task.Factory.StartNew(() => 
						{
							holder.loadOnDemand();							
							runServicesForArchive(ProcessDataSet, holder);
							int currentRetry = ++added2Grid;
							m_archivesLoader.ReportProgress(currentRetry, new BackgroundOperationUserObj { dataHolder = holder, operationType = BackgroundOperationUserObj.OperationType.Add, indexInGrid = 1 });
						}));
					}
				}
				catch (Exception e)
				{
					ZalleRoAPI.s_logger.Error("populateArchivesGrid: exception occurred during archive folder processing; " + e.Message + ", " + e.StackTrace);
				}

			} // for all holders

			// The flag is turned off only after every task has finished. A task exception
			// resurfaces here from WaitAll as an AggregateException and ends DoWork with that
			// error.
			Task.WaitAll(tasks.ToArray());
			UseSftpConnectionsDataSet = false;
		}

		void addArchive2Grid(ArchiveDataHolder holder)
		{
			// The deposit type is one of three: Cash with PresenceRequired gives the presence
			// text, Cash alone gives the cash text, and any non-cash deposit gives the deferred
			// text.
			string depositType = "מזומן"; // "Cash";
			if (holder.Cash)
			{
				if (holder.PresenceRequired)
				{
					depositType = "מחוייב הגעה"; // "Presence Required";
				}
			}
			else
			{
				depositType = "דחוי"; // "Deferred";
			}
			// Date and Time are stored as display strings, while the raw timestamp goes to the
			// hidden DateTime column, which sorting uses.
			m_ArchivesTable.Rows.Add(new object[]
				{
					holder,
					holder.DepositTimestamp.ToString("dd/MM/yyyy"),
					holder.DepositTimestamp.ToString("HH:mm:ss"),
					holder.AcceptorAccount.BankNumber,
					holder.AcceptorAccount.BranchNumber,
					holder.AcceptorAccount.AccountNumber,
					depositType,
					holder.TotalDepositAmount,
					holder.ChecksNumber,
					holder.StationID,
					holder.DepositTimestamp
				}
			);
		}

		private void closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// Uses a new local set, so within one batch each tool and argument pair is force-reloaded
		/// once. Parallel.For excludes its end value, so start 0 and end 25 cover indexes 0 to 24.
		/// </summary>
		void batchRunOfSafeServiceForArchivesList(int start, int end)
		{
			HashSet<Tuple<string, string>> runProcessDataSet = new HashSet<Tuple<string, string>>();
			
			Parallel.For(start, end, i =>
			{
				runServicesForArchive(runProcessDataSet, m_archivesList[i]);
			});			
		}

		/// <summary>
		/// Once all feedback files are found, the deposit result is checked again only while it is
		/// false, and the method returns. Otherwise the holder's post-process path and arguments
		/// form a key: HashSet.Add returns true only for the first holder with that key in the set,
		/// so that holder forces a reload and later holders do not.
		/// </summary>
		void runServicesForArchive(HashSet<Tuple<string, string>> runProcessDataSet, ArchiveDataHolder archiveHolder)
		{
			if (archiveHolder.FeedbackHandler.AllFeedbacksFilesFound)
			{ // files associated with this archive (including its feedbacks) was already found; simply check if there a new file inside
				if (archiveHolder.DepositSucceeded == false)
				{// check this periodically, to avoid unneccessary connections
					archiveHolder.DepositSucceeded = archiveHolder.depositSucceeded();
				}
				return;
			}
			
			Tuple<string, string> featuresSetTuple = new Tuple<string, string>(archiveHolder.AcceptorAccount.PostprocessExePath, archiveHolder.AcceptorAccount.PostProcessExeCommandLineArgs);
			bool firstRun;
			// Callers run this in parallel tasks and Parallel.For, so the set is changed only
			// under its own lock.
			lock (runProcessDataSet)
			{
				firstRun = runProcessDataSet.Add(featuresSetTuple);
			}
			if (firstRun)
			{
				archiveHolder.reloadFeedbackFiles(true);
			}
			else // already ran with the dataSet, reload = false
			{
				archiveHolder.reloadFeedbackFiles(false);
			}
		}

		public void repopulateGrid()
		{
			// The new loader replaces m_archivesLoader, and its constructor clears the table at
			// once, on the calling thread.
			m_archivesLoader = new FurtherArchiveLoader(this);
			m_archivesLoader.RunWorkerAsync();
		}

		bool archivePassedFilter(int filterComboBoxSelectedIndex, ArchiveDataHolder holder)
		{
			// Index 0 passes every holder. Index 1 compares the station ID with the input text,
			// and passes when both are empty. Index 2 compares the amount. Index 3 compares the
			// calendar day. Any other index passes.
			switch (filterComboBoxSelectedIndex)
			{
				case 0:
					{
						return true;
					}
				case 1:
					{
						if (holder.StationID.NonEmpty() || filterInputTextBox.Text.NonEmpty())
						{
							return holder.StationID == filterInputTextBox.Text;
						}
						return true;
					}
				case 2:
					{
						bool retVal;
						try
						{
							if (filterInputTextBox.Text.NonEmpty())
							{
								// The text is parsed as a decimal number, so "12.50" matches 12.5.
								// An exception is logged, and the record passes.
								retVal = holder.TotalDepositAmount == decimal.Parse(filterInputTextBox.Text, System.Globalization.CultureInfo.InvariantCulture);
							}
							else
							{
								retVal = true;
							}
						}
						catch (Exception e)
						{
							ZalleRoAPI.s_logger.Error(string.Format("archivePassedFilter case 2 - threw exception {0}, for TotalDepositAmount = {1}", e, filterInputTextBox.Text));
							retVal = true;
						}
						return retVal;
					}
				case 3:
					{
						bool retVal;
						try
						{
							// Comparing formatted day strings ignores the time, so 10:15 and 23:59
							// on the same day both match. Any exception here makes the holder fail
							// the filter.
							retVal = holder.DepositTimestamp.ToString("dd/MM/yyyy") == filterDateTimePicker.Value.ToString("dd/MM/yyyy");
						}
						catch (Exception e)
						{
							ZalleRoAPI.s_logger.Error(string.Format("archivePassedFilter: case 3 - threw exception: {0}, left = {1}, right = filterDateTimePicker.Value", e, holder.DepositTimestamp));
							retVal = false;
						}
						return retVal;
					}
				default:
					return true;
			}
		}

		private void forwardButton_Click(object sender, EventArgs e)
		{
			if (m_currentEndingIndexInArray < m_archivesList.Count())
			{
				// The new end is the old end plus 25, capped at the last index. With 60 archives
				// and end 24, the window becomes 25..49, then 50..59.
				int endingIndexInArray = m_currentEndingIndexInArray + m_visibleRecordsCount;
				endingIndexInArray = endingIndexInArray >= m_archivesList.Count() ? m_archivesList.Count() - 1 : endingIndexInArray;
				m_currentStartingIndexInArray = m_currentEndingIndexInArray + 1;
				m_currentEndingIndexInArray = endingIndexInArray;

				// The end is exclusive, so the holder at the new end index is left for
				// FurtherArchiveLoader, which also loads each holder that passes. This loop blocks
				// the form's thread until it is done.
				Parallel.For(m_currentStartingIndexInArray, m_currentEndingIndexInArray, i =>
				{
					m_archivesList[i].loadOnDemand();
					runServicesForArchive(ProcessDataSet, m_archivesList[i]);
				});

				repopulateGrid();
				archivesDataGridView.Refresh();
			}
		}

		private void backwardButton_Click(object sender, EventArgs e)
		{
			if (m_currentStartingIndexInArray > 0)
			{
				// The page before the current start: start 50 gives 25..49, and a start below 25
				// clamps to 0.
				m_currentEndingIndexInArray = m_currentStartingIndexInArray - 1;
				m_currentStartingIndexInArray -= m_visibleRecordsCount;
				if (m_currentStartingIndexInArray < 0)
				{
					m_currentStartingIndexInArray = 0;
				}
				repopulateGrid();
				archivesDataGridView.Refresh();
			}
		}

		#region NorvaRia files
		private void archivesDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				// Clicks on the Print, feedback and deposit columns act on the row's holder.
				// Holders whose m_sentBy is SentBy.Chex are excluded from the feedback and retry
				// actions.
				ArchiveDataHolder holder = (ArchiveDataHolder)archivesDataGridView.Rows[e.RowIndex].Cells["ArchiveDataHolder"].Value;

				if (e.ColumnIndex == archivesDataGridView.Columns["Print"].Index)
				{
					m_archiveData2Print = holder;
					showFinalReport();
				}
				else if ((e.ColumnIndex == archivesDataGridView.Columns["FirstFeedback"].Index) && (holder.m_sentBy != ArchiveDataHolder.SentBy.Chex))
				{
					triggerArchiveFeedbackReload(holder, 0);
					archivesDataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
				}
				else if ((e.ColumnIndex == archivesDataGridView.Columns["SecondFeedback"].Index) && (holder.m_sentBy != ArchiveDataHolder.SentBy.Chex))
				{
					triggerArchiveFeedbackReload(holder, 1);
					archivesDataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
				}
				else if ((e.ColumnIndex == archivesDataGridView.Columns["DepositSucceeded"].Index) && (!holder.DepositSucceeded) && (holder.m_sentBy != ArchiveDataHolder.SentBy.Chex))
				{
					// After a successful retry, the row's Date and Time cells are updated from the
					// holder's new timestamp and the report is shown; a failed retry only shows a
					// message.
					if (holder.try2DepositAgain())
					{
						m_archiveData2Print = holder;
						archivesDataGridView.Rows[e.RowIndex].Cells["Time"].Value = holder.DepositTimestamp.ToString("HH:mm:ss");
						archivesDataGridView.Rows[e.RowIndex].Cells["Date"].Value = holder.DepositTimestamp.ToString("dd/MM/yyyy");
						archivesDataGridView.Refresh();
						showFinalReport();
					}
					else
					{
						MessageBox.Show("השידור נכשל -  יש ליצור קשר עם מוקד השירות בטלפון 03-5550123");
					}
				}
			}
		}
		#endregion NorvaRia files

		void triggerArchiveFeedbackReload(ArchiveDataHolder holder, int feedbackNumber)
		{
			// A RELOAD status forces a reload of the files; any other status opens the existing
			// files for that feedback.
			if (holder.FeedbackHandler.getFeedbackStatus()[feedbackNumber] == FeedbackFilesHandler.FeedbackStatus.RELOAD)
			{
				holder.Changed = holder.reloadFeedbackFiles(true);
				if (!holder.Changed)
				{
					if (feedbackNumber == 0)
					{
						// For the first feedback, a deposit less than 30 minutes old gets a
						// try-later message. An older deposit gets a dialog that includes the
						// support phone number for the account's bank.
						DateTime maxDelayForNoFeedback = DateTime.Now.AddMinutes(-30);
						string title = feedbackNumber == 0 ? "משוב ראשון" : "משוב שני";
						if (holder.DepositTimestamp > maxDelayForNoFeedback)
						{
							MessageBox.Show("לא נמצאו קבצי משוב להורדה – נסה שוב מאוחר יותר", title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
						}
						else
						{
							string feedbackMsg = "לא נמצאו קבצי משוב להורדה – לבירור ודיווח על אי קבלת האישורים. יש לפנות למוקד התמיכה של בנק בטלפון " + SftpPasswordInputDialog.getPhoneForBank(holder.AcceptorAccount.BankNumber) + " ";
							LongErrorMsgDlg errDialog = new LongErrorMsgDlg(title, feedbackMsg);
							errDialog.ShowDialog();
						}
					}
					else
					{
						int depositHour = holder.DepositTimestamp.Hour;
						DateTime now = DateTime.Now;
						// The second feedback deadline is 18:00 one day after the deposit, or two
						// days after if it was made at 17:00 or later. A deposit at 16:30 gives
						// the next day at 18:00, and one at 17:10 gives the day after.
						int addDays = depositHour < 17 ? 1 : 2;
						DateTime workdayEnd = holder.DepositTimestamp.Date.AddDays(addDays).AddHours(18);
						string feedbackMsg = now > workdayEnd ? "לא נמצאו קבצי משוב להורדה – לבירור ודיווח על אי קבלת האישורים. יש לפנות לסניפכם" : "לא נמצאו קבצי משוב להורדה – נסה שוב מאוחר יותר";
						MessageBox.Show(feedbackMsg, "משוב שני", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RtlReading);
					}
				}
			}
			else
			{
				holder.openFeedbackFiles(feedbackNumber);
			}
			// Repaints the grid so the feedback images reflect any new status.
			archivesDataGridView.Refresh();
		}
		
		/// <summary>
		/// Runs on every paint of a cell; only the three image columns get values here. The deposit
		/// column shows one of three images: the Deposit2Chex image, the success image, or the
		/// reload image that invites a retry.
		/// </summary>
		private void archivesDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex > -1 && archivesDataGridView.Columns.Contains("ArchiveDataHolder"))
			{
				ArchiveDataHolder archiveHolder = (ArchiveDataHolder)archivesDataGridView.Rows[e.RowIndex].Cells["ArchiveDataHolder"].Value;
				// A missing holder or feedback handler is logged; nothing here stops the code that
				// follows from using them.
				if ((archiveHolder == null) || (archiveHolder.FeedbackHandler == null))
				{
					ZalleRoAPI.s_logger.Error("archivesDataGridView_CellFormatting: ArchiveDataHolder or its FeedbackHandler is null for row number " + e.RowIndex);
				}

				if (e.ColumnIndex == archivesDataGridView.Columns["FirstFeedback"].Index)
				{
					if (archiveHolder.m_sentBy != ArchiveDataHolder.SentBy.Chex)
					{
						e.Value = archiveHolder.FeedbackHandler.getBitmapForFeedback(0);
					}
					else
					{
						e.Value = null;
					}
				}
				else if (e.ColumnIndex == archivesDataGridView.Columns["SecondFeedback"].Index)
				{
					if (archiveHolder.m_sentBy != ArchiveDataHolder.SentBy.Chex)
					{
						e.Value = archiveHolder.FeedbackHandler.getBitmapForFeedback(1);
					}
					else
					{
						e.Value = null;
					}
				}
				else if (e.ColumnIndex == archivesDataGridView.Columns["DepositSucceeded"].Index)
				{
					if (archiveHolder.AcceptorAccount.Deposit2Chex)
					{
						e.Value = Properties.Resources.chex;
					}
					else
					{
						if (archiveHolder.DepositSucceeded)
						{
							e.Value = Properties.Resources.ImageOk;
						}
						else
						{
							e.Value = Properties.Resources.reload;
						}
					}
				}
			}
		}
		private void ArchiveForm_Load(object sender, EventArgs e)
		{
			// This fires SelectedIndexChanged, which returns at once because the list is still
			// empty at this point.
			filterComboBox.SelectedIndex = 0;
			backwardButton.Enabled = false;
			forwardButton.Enabled = false;
			// With NullValue set to null, an image cell without a value draws nothing instead of
			// the grid's default missing-image picture.
			foreach (var column in archivesDataGridView.Columns)
			{
				if (column is DataGridViewImageColumn)
				{
					(column as DataGridViewImageColumn).DefaultCellStyle.NullValue = null;
				}
			}

			DirectoryInfo processingPathOfFiles = new DirectoryInfo(m_folderName);
			Text = "קבצי ארכיון" + " - " + processingPathOfFiles.FullName;

			m_archivesLoader = new InitialArchiveLoader(this);
			// The checks below run right after the worker starts. Progress arrives as messages
			// posted to this thread, so the grid is still empty here, while the worker thread may
			// already be filling m_archivesList.
			m_archivesLoader.RunWorkerAsync(m_folderName);
			if (archivesDataGridView.Rows.Count == 0)
			{
				filterComboBox.Enabled = false;
				filterInputTextBox.Visible = false;
			}
			if (m_archivesList.Count > 0)
			{
				filterDateTimePicker.Value = m_archivesList.First().DepositTimestamp;
			}
		}

		#region Final report
		/// <summary>
		/// The report dialog gets its own STA thread, and Join blocks the form's thread until the
		/// dialog closes.
		/// </summary>
		public void showFinalReport()
		{
			Thread finalReportThread = new Thread(threadStartingMethod);
			finalReportThread.SetApartmentState(ApartmentState.STA);
			finalReportThread.Start();
			finalReportThread.Join();
		}

		public void threadStartingMethod()
		{
			FinalReportForm frm = new FinalReportForm();
			// The report is built from m_archiveData2Print on the new thread; if generateReport
			// returns null, no dialog is shown.
			m_archiveData2Print.parsedInputChecksData();
			string docToPrint = m_archiveData2Print.generateReport();
			if (docToPrint == null)
			{
				return;
			}

			frm.setDocument(docToPrint);
			try
			{
				frm.ShowDialog();
				frm.Close();
			}
			catch (Exception e)
			{
				ZalleRoAPI.s_logger.Error("showFinalReport, exception occurred: " + e.Message);
			}
		}
		#endregion final report

		private void archivesDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Only double-clicks on data columns open the archive; the image and print columns
			// keep their single-click actions.
			if (e.RowIndex > -1 && e.ColumnIndex != archivesDataGridView.Columns["FirstFeedback"].Index && e.ColumnIndex != archivesDataGridView.Columns["SecondFeedback"].Index
				&& e.ColumnIndex != archivesDataGridView.Columns["Print"].Index && e.ColumnIndex != archivesDataGridView.Columns["DepositSucceeded"].Index)
			{
				ArchiveDataHolder holder = (ArchiveDataHolder)archivesDataGridView.Rows[e.RowIndex].Cells["ArchiveDataHolder"].Value;
				// The form is hidden while the archive is processed, then closed, so FormClosing
				// saves the changed holders.
				Hide();
				ZalleRoAPI.processArchiveFromArchiveGrid(holder.FileName, m_configuration);
				Close();
			}
		}

		/// <summary>
		/// Holders marked Changed are written back before the shared ProcessDataSet is cleared. A
		/// loader still running is cancelled; the list is read from a copy, as the loader may still
		/// add to it.
		/// </summary>
		private void ArchiveForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (m_archivesLoader != null && m_archivesLoader.IsBusy)
			{
				m_archivesLoader.CancelAsync();
			}
			foreach (ArchiveDataHolder holder in m_archivesList.ToList())
			{
				if (holder.Changed)
				{
					holder.saveToFile();
				}
			}
			lock (ProcessDataSet)
			{
				ProcessDataSet.Clear();
			}
		}

		private void archivesDataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				if (e.ColumnIndex == archivesDataGridView.Columns["DepositSucceeded"].Index)
				{
					ArchiveDataHolder holder = (ArchiveDataHolder)archivesDataGridView.Rows[e.RowIndex].Cells["ArchiveDataHolder"].Value;
					if (holder.DepositSucceeded)
					{
						// A successful deposit sent any other way shows the holder's own Tooltip
						// text, when it has one.
						if ((holder.m_sentBy == ArchiveDataHolder.SentBy.Cyberark) || (holder.m_sentBy == ArchiveDataHolder.SentBy.NA))
						{
							if (!string.IsNullOrEmpty(holder.Tooltip))
							{
								archivesDataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = holder.Tooltip;
							}
						}
						else if ((holder.m_sentBy == ArchiveDataHolder.SentBy.SFTP) || (holder.m_sentBy == ArchiveDataHolder.SentBy.Chex))
						{
							// using SFTP
							FileInfo archiveInfo = new FileInfo(holder.FileName);
							string fileName = archiveInfo.Name;
							// The send time comes from the file name: characters 5–10 as ddMMyy
							// and 11–16 as HHmmss, joined and parsed exactly. A name shorter than
							// 17 characters makes Substring throw, and non-digits make ParseExact
							// throw.
							string time = fileName.Substring(5 + 6, 6), date = fileName.Substring(5, 6);
							System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.InvariantCulture;
							string DateTimeFormat = "ddMMyyHHmmss";
							string dateTime = date + time;
							DateTime parsedDateTime = DateTime.ParseExact(dateTime, DateTimeFormat, provider);
							string parsedDateTimeString = parsedDateTime.ToString("dd/MM/yyyy HH:mm");
							archivesDataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = "שודר ב" + "SFTP" + " ב" + parsedDateTimeString;
						}
					}
					else
					{
						// A failed deposit gets no tooltip.
						archivesDataGridView[e.ColumnIndex, e.RowIndex].ToolTipText = "";
					}
				}
			}
		}

		private void archivesDataGridView_ColumnHeaderMouseClick(Object sender, DataGridViewCellMouseEventArgs e)
		{
			// Columns 0 to 3 are ignored, and so are columns with no table column behind them,
			// such as the image columns.
			if (e.ColumnIndex <= 3 || !m_ArchivesTable.Columns.Contains(archivesDataGridView.Columns[e.ColumnIndex].Name))
			{
				return;
			}
			DataGridViewColumn newColumn = archivesDataGridView.Columns[e.ColumnIndex];
			DataGridViewColumn oldColumn = archivesDataGridView.SortedColumn;

			// When the grid reports a sorted column, a click on that same column reverses the
			// direction. A click on another column sorts ascending and removes the old column's
			// glyph.
			if (oldColumn != null)
			{
				// Sort the same column again, reversing the SortOrder.
				if (oldColumn == newColumn)
				{
					if (m_sortDirectionForGrid == ListSortDirection.Ascending)
					{
						m_sortDirectionForGrid = ListSortDirection.Descending;
					}
					else
					{
						m_sortDirectionForGrid = ListSortDirection.Ascending;
					}
				}
				else
				{
					// Sort a new column and remove the old SortGlyph.
					m_sortDirectionForGrid = ListSortDirection.Ascending;
					oldColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
				}
			}
			else if (m_lastSortedColumn >= 0)
			{
				// Sort the same column again, reversing the SortOrder.
				if (e.ColumnIndex == m_lastSortedColumn)
				{
					if (m_sortDirectionForGrid == ListSortDirection.Ascending)
					{
						m_sortDirectionForGrid = ListSortDirection.Descending;
					}
					else
					{
						m_sortDirectionForGrid = ListSortDirection.Ascending;
					}
				}
				else
				{
					archivesDataGridView.Columns[m_lastSortedColumn].HeaderCell.SortGlyphDirection = SortOrder.None;
					m_sortDirectionForGrid = ListSortDirection.Descending;
				}
			}
			else
			{
				// Sort a new column and remove the old SortGlyph.
				m_sortDirectionForGrid = ListSortDirection.Descending;
			}
			m_lastSortedColumn = e.ColumnIndex;
			if (newColumn.Visible || e.ColumnIndex > 4)
			{
				string name = newColumn.Name;
				string columnName = archivesDataGridView.Columns[e.ColumnIndex].Name;
				// Date and Time map to the hidden DateTime column, so rows sort by the full
				// timestamp and not by the text.
				if (columnName.Equals("Date") || columnName.Equals("Time"))
				{
					name = "DateTime";
				}
				if (m_sortDirectionForGrid == ListSortDirection.Ascending)
				{
					m_ArchivesTable.DefaultView.Sort = name + " ASC";
				}
				else
				{
					m_ArchivesTable.DefaultView.Sort = name + " DESC";
				}
				// The sort is made permanent by copying the view into a new table and rebinding.
				// The column is then looked up again by index, because rebinding may have replaced
				// it.
				m_ArchivesTable = m_ArchivesTable.DefaultView.ToTable();
				archivesDataGridView.DataSource = m_ArchivesTable;
				newColumn = archivesDataGridView.Columns[e.ColumnIndex];
			}
			newColumn.HeaderCell.SortGlyphDirection = m_sortDirectionForGrid == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;

			if (m_gridViewPreviousSelectedRow < archivesDataGridView.Rows.Count)
			{
				archivesDataGridView.Rows[m_gridViewPreviousSelectedRow].Selected = true;
			}
		}

		private void filterComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Nothing happens while there are no archives; this is also what makes the Load-time
			// selection harmless.
			if (!m_archivesList.Any())
			{ // empty
				return;
			}
			// Any earlier filter is dropped before the new mode is set up.
			m_gridFilterString = null;
			(archivesDataGridView.DataSource as DataTable).DefaultView.RowFilter = null;
			switch (filterComboBox.SelectedIndex)
			{
				case 0: // all items
					ZalleRoAPI.s_logger.Debug("filterComboBox_SelectedIndexChanged: All items");
					filterDateTimePicker.Visible = false;
					filterInputTextBox.Visible = false;
					resetVisibleRange();
					repopulateGrid();
					break;
				case 1: // stationId
					ZalleRoAPI.s_logger.Debug("filterComboBox_SelectedIndexChanged: stationId");
					filterDateTimePicker.Visible = false;
					filterInputTextBox.Visible = true;
					// Setting the text raises TextChanged when it differs, and that handler
					// applies the filter and refills the page. The same holds for the date
					// picker's ValueChanged below.
					filterInputTextBox.Text = m_archivesList[m_currentStartingIndexInArray].StationID;
					break;
				case 2: // totalAmount
					ZalleRoAPI.s_logger.Debug("filterComboBox_SelectedIndexChanged: totalAmount");
					filterDateTimePicker.Visible = false;
					filterInputTextBox.Visible = true;
					filterInputTextBox.Text = m_archivesList[m_currentStartingIndexInArray].TotalDepositAmount.ToString();
					break;
				case 3: // Date
					ZalleRoAPI.s_logger.Debug("filterComboBox_SelectedIndexChanged: Date");
					filterDateTimePicker.Value = m_archivesList[m_currentStartingIndexInArray].DepositTimestamp;
					filterDateTimePicker.Visible = true;
					filterInputTextBox.Visible = false;
					break;
				default:
					break;
			}
		}

		private void filterInputTextBox_TextChanged(object sender, EventArgs e)
		{
			if (!m_archivesList.Any())
			{ // empty
				return;
			}
			// Empty text clears the filter and shows all rows again through the reset and refill
			// at the end.
			if (filterInputTextBox.Text.Length == 0)
			{
				ZalleRoAPI.s_logger.Debug("filterInputTextBox_TextChanged: filter text is empty, select all items");
				m_gridFilterString = string.Empty;
				DataTable dataTable = archivesDataGridView.DataSource as DataTable;
				DataView dataView = dataTable.DefaultView;
				dataView.RowFilter = string.Empty;
				dataView.RowStateFilter = DataViewRowState.ModifiedCurrent;
				if (dataView.Count > 0)
				{
					dataTable = dataView.ToTable();
				}
			}
			else if (filterComboBox.SelectedIndex == 1)
			{ // StationID is numeric
				// Only digits are accepted. Any other text is cleared, and the clear calls this
				// handler again with empty text, which does the reset and refill before the return
				// below.
				if (filterInputTextBox.Text.NonEmpty() && Regex.IsMatch(this.filterInputTextBox.Text, @"^\d+$"))
				{
					m_gridFilterString = string.Format("StationID = '{0}'", filterInputTextBox.Text);
					ZalleRoAPI.s_logger.Debug("filterInputTextBox_TextChanged: StationID is chosen, filter is " + m_gridFilterString);
					(archivesDataGridView.DataSource as DataTable).DefaultView.RowFilter = m_gridFilterString;
				}
				else
				{
					m_gridFilterString = string.Empty;
					filterInputTextBox.Text = string.Empty;
					(archivesDataGridView.DataSource as DataTable).DefaultView.RowFilter = m_gridFilterString;
					ZalleRoAPI.s_logger.Warn("filterInputTextBox_TextChanged: StationID is chosen, got  empty filter value");
					return;
				}
			}
			else
			{ // amount 
				// Accepts digits with an optional point and at most two decimals, such as "1250",
				// "12." or "12.5". If the view rejects the filter expression, the error is logged
				// and the filter is cleared.
				if (filterInputTextBox.Text.NonEmpty() && Regex.IsMatch(filterInputTextBox.Text, @"^\d+(\.)?\d{0,2}$"))
				{
					m_gridFilterString = string.Format("Total_amount = '{0}'", filterInputTextBox.Text);
					ZalleRoAPI.s_logger.Debug("filterInputTextBox_TextChanged: Amount is chosen, filter is " + m_gridFilterString);
					try
					{
						(archivesDataGridView.DataSource as DataTable).DefaultView.RowFilter = m_gridFilterString;
					}
					catch (Exception exc)
					{
						ZalleRoAPI.s_logger.Error("filterInputTextBox_TextChanged: Amount is chosen, filter is " + m_gridFilterString + ": got exception: " + exc.Message);
						m_gridFilterString = string.Empty;
						(archivesDataGridView.DataSource as DataTable).DefaultView.RowFilter = m_gridFilterString;
					}

				}
				else
				{
					m_gridFilterString = string.Empty;
					filterInputTextBox.Text = string.Empty;
					(archivesDataGridView.DataSource as DataTable).DefaultView.RowFilter = m_gridFilterString;
					ZalleRoAPI.s_logger.Warn("filterInputTextBox_TextChanged: StationID is chosen, got  empty filter value");
					return;
				}
			}
			resetVisibleRange();
			repopulateGrid();
		}

		/// <summary>
		/// Moves the window back to the first page: the end is the smaller of 24 and the last
		/// index. Ten archives give 0..9, and an empty list gives 0..-1.
		/// </summary>
		public void resetVisibleRange()
		{
			m_currentStartingIndexInArray = 0;
			int endingIndexInArray = m_currentStartingIndexInArray + m_visibleRecordsCount - 1;
			endingIndexInArray = endingIndexInArray >= m_archivesList.Count() ? m_archivesList.Count() - 1 : endingIndexInArray;
			m_currentEndingIndexInArray = endingIndexInArray;
		}

		private void filterDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			if (filterComboBox.SelectedIndex == 3)
			{
				// The expression uses the same dd/MM/yyyy text that addArchive2Grid stores in the
				// Date column. In any other mode, the saved filter string is applied unchanged.
				m_gridFilterString = string.Format("Date ='{0}'", filterDateTimePicker.Value.ToString("dd/MM/yyyy"));
			}
			ZalleRoAPI.s_logger.Debug("filterDateTimePicker_ValueChanged: filter is " + m_gridFilterString);
			(archivesDataGridView.DataSource as DataTable).DefaultView.RowFilter = m_gridFilterString;
			resetVisibleRange();
			repopulateGrid();
		}

		/// <summary>
		/// Gives the total shown in the paging label. With no archives it is 0; modes 1 and 2 count
		/// everything while the input text is empty.
		/// </summary>
		int calculateFilteredArraySize()
		{
			if (!m_archivesList.Any())
			{ // empty
				return 0;
			}
			switch (filterComboBox.SelectedIndex)
			{
				case 0: // all items
				default:
					return m_archivesList.Count();
				case 1: // stationId
					ZalleRoAPI.s_logger.Debug("calculateFilteredArraySize: stationId");
					if (filterInputTextBox.Text.Length != 0)
					{
						return m_archivesList.Where(e => e.StationID == filterInputTextBox.Text).Count();
					}
					else
					{
						return m_archivesList.Count();
					}
				case 2: // totalAmount
					ZalleRoAPI.s_logger.Debug("calculateFilteredArraySize: totalAmount");
					if (filterInputTextBox.Text.Empty())
					{
						return m_archivesList.Count();
					}
					else
					{
						// The amount is compared as the text produced by ToString in the current
						// culture, so the input must match that exact form.
						return m_archivesList.Where(e => e.TotalDepositAmount.ToString() == filterInputTextBox.Text).Count();
					}
				case 3: // Date
					ZalleRoAPI.s_logger.Debug("calculateFilteredArraySize: Date");
					// Counts holders whose deposit falls on the picker's calendar day.
					return m_archivesList.Where(e => e.DepositTimestamp.ToString("dd/MM/yyyy") == filterDateTimePicker.Value.ToString("dd/MM/yyyy")).Count();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets up the controls and wires their events. The grid is read-only and the user cannot
		/// add or delete rows. The date picker sits at the same place as the text box; only one of
		/// the two is visible at a time. closeBtn is the CancelButton, so Escape closes the form.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchiveForm));
			this.archivesDataGridView = new DataGridView();
			this.forwardButton = new Button();
			this.backwardButton = new Button();
			this.showingMessage = new Label();
			this.label1 = new Label();
			this.filterComboBox = new ComboBox();
			this.filterInputTextBox = new TextBox();
			this.label2 = new Label();
			this.filterDateTimePicker = new DateTimePicker();
			this.closeBtn = new Button();
			((System.ComponentModel.ISupportInitialize)(this.archivesDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// archivesDataGridView
			// 
			this.archivesDataGridView.AllowUserToAddRows = false;
			this.archivesDataGridView.AllowUserToDeleteRows = false;
			this.archivesDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this.archivesDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this.archivesDataGridView.BackgroundColor = SystemColors.Control;
			this.archivesDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.archivesDataGridView.EditMode = DataGridViewEditMode.EditOnKeystroke;
			this.archivesDataGridView.GridColor = SystemColors.ControlDarkDark;
			this.archivesDataGridView.Location = new Point(12, 12);
			this.archivesDataGridView.Name = "archivesDataGridView";
			this.archivesDataGridView.ReadOnly = true;
			this.archivesDataGridView.RowHeadersVisible = false;
			this.archivesDataGridView.Size = new Size(888, 403);
			this.archivesDataGridView.TabIndex = 0;
			this.archivesDataGridView.CellClick += new DataGridViewCellEventHandler(this.archivesDataGridView_CellClick);
			this.archivesDataGridView.CellDoubleClick += new DataGridViewCellEventHandler(this.archivesDataGridView_CellDoubleClick);
			this.archivesDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.archivesDataGridView_CellFormatting);
			this.archivesDataGridView.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.archivesDataGridView_CellToolTipTextNeeded);
			this.archivesDataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.archivesDataGridView_ColumnHeaderMouseClick);
			// 
			// forwardButton
			// 
			this.forwardButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.forwardButton.Location = new Point(90, 452);
			this.forwardButton.Name = "forwardButton";
			this.forwardButton.RightToLeft = RightToLeft.No;
			this.forwardButton.Size = new Size(50, 50);
			this.forwardButton.TabIndex = 2;
			this.forwardButton.Text = ">";
			this.forwardButton.UseVisualStyleBackColor = true;
			this.forwardButton.Click += new EventHandler(this.forwardButton_Click);
			// 
			// backwardButton
			// 
			this.backwardButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.backwardButton.Location = new Point(146, 452);
			this.backwardButton.Name = "backwardButton";
			this.backwardButton.RightToLeft = RightToLeft.No;
			this.backwardButton.Size = new Size(50, 50);
			this.backwardButton.TabIndex = 3;
			this.backwardButton.Text = "<";
			this.backwardButton.UseVisualStyleBackColor = true;
			this.backwardButton.Click += new EventHandler(this.backwardButton_Click);
			// 
			// showingMessage
			// 
			this.showingMessage.AutoSize = true;
			this.showingMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.showingMessage.Location = new Point(694, 475);
			this.showingMessage.Name = "showingMessage";
			this.showingMessage.Size = new Size(48, 13);
			this.showingMessage.TabIndex = 4;
			this.showingMessage.Text = "25/100";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(791, 475);
			this.label1.Name = "label1";
			this.label1.Size = new Size(52, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "רשומות";
			// 
			// filterComboBox
			// 
			this.filterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.filterComboBox.FormattingEnabled = true;
			this.filterComboBox.Items.AddRange(new object[] {
				"הכל",
				"לפי עמדה",
				"לפי סכום",
				"לפי תאריך"});
			this.filterComboBox.Location = new Point(353, 471);
			this.filterComboBox.Name = "filterComboBox";
			this.filterComboBox.Size = new Size(121, 21);
			this.filterComboBox.TabIndex = 6;
			this.filterComboBox.SelectedIndexChanged += new EventHandler(this.filterComboBox_SelectedIndexChanged);
			// 
			// filterInputTextBox
			// 
			this.filterInputTextBox.Location = new Point(516, 471);
			this.filterInputTextBox.Name = "filterInputTextBox";
			this.filterInputTextBox.Size = new Size(138, 20);
			this.filterInputTextBox.TabIndex = 7;
			this.filterInputTextBox.TextChanged += new EventHandler(this.filterInputTextBox_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new Point(231, 474);
			this.label2.Name = "label2";
			this.label2.Size = new Size(65, 13);
			this.label2.TabIndex = 8;
			this.label2.Text = "סינון לפי";
			// 
			// filterDateTimePicker
			// 
			this.filterDateTimePicker.CustomFormat = "dd/MM/yy";
			this.filterDateTimePicker.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(177)));
			this.filterDateTimePicker.Format = DateTimePickerFormat.Custom;
			this.filterDateTimePicker.Location = new Point(516, 471);
			this.filterDateTimePicker.Name = "filterDateTimePicker";
			this.filterDateTimePicker.RightToLeftLayout = true;
			this.filterDateTimePicker.Size = new Size(101, 24);
			this.filterDateTimePicker.TabIndex = 9;
			this.filterDateTimePicker.Value = new DateTime(2021, 9, 6, 0, 0, 0, 0);
			this.filterDateTimePicker.Visible = false;
			this.filterDateTimePicker.ValueChanged += new EventHandler(this.filterDateTimePicker_ValueChanged);
			// 
			// closeBtn
			// 
			this.closeBtn.DialogResult = DialogResult.Cancel;
			this.closeBtn.FlatAppearance.BorderSize = 0;
			this.closeBtn.FlatStyle = FlatStyle.Flat;
			this.closeBtn.Image = Properties.Resources.close_red;
			this.closeBtn.Location = new Point(12, 452);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new Size(50, 50);
			this.closeBtn.TabIndex = 1;
			this.closeBtn.UseVisualStyleBackColor = true;
			this.closeBtn.Click += new EventHandler(this.closeBtn_Click);
			// 
			// ArchiveForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.closeBtn;
			this.ClientSize = new Size(924, 514);
			this.Controls.Add(this.filterDateTimePicker);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.filterInputTextBox);
			this.Controls.Add(this.filterComboBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.showingMessage);
			this.Controls.Add(this.backwardButton);
			this.Controls.Add(this.forwardButton);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.archivesDataGridView);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ArchiveForm";
			this.RightToLeft = RightToLeft.Yes;
			this.RightToLeftLayout = true;
			this.Text = "קבצי ארכיון";
			this.FormClosing += new FormClosingEventHandler(this.ArchiveForm_FormClosing);
			this.Load += new EventHandler(this.ArchiveForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.archivesDataGridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
