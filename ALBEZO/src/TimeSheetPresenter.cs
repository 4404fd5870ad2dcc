/*
 * Shows and edits time-log entries in an Infragistics UltraGrid that the caller passes in. View
 * loads one joined entry table and three lookup tables (customers, projects, tasks) into a DataSet
 * over OleDb, binds the entry table, and applies the from/to or duration mode from settings. Grid
 * events keep customer, project and task choices chained, prefill new rows with times, keep
 * TimeFrom, TimeTo and Duration consistent, and block leaving a row that has no keys. DoSave
 * writes modified and added rows through TimeEntryService, while deletions reach the database as
 * soon as the table row is deleted. View must run before DoSave, because DoSave reads the bound
 * DataTable from the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Solvetix.Core.Interfaces;

using ALBEZO.Controls;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.DataFacade;
using ALBEZO.Localization;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;

using Category = ALBEZO.BusinessLogic.Entities.Category;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;


namespace ALBEZO.GUI
{
	/// <summary>
	/// The class derives from Control but draws nothing itself; all of its work goes through the
	/// grid given to the constructor.
	/// </summary>
	public class TimeSheetPresenter : System.Windows.Forms.Control, IPresenter
	{
		/// <summary>
		/// Every handler and action in the class works on this grid, and most of them read its
		/// ActiveRow.
		/// </summary>
		private UltraGrid _gridTimesheet;
		/// <summary>
		/// Replaced on each load. Tables[0] ("TableView") is the bound entry table, and the lookup
		/// tables are found by name.
		/// </summary>
		private DataSet _dsTimeSheet = new DataSet();
		
		/// <summary>
		/// Set on cell activation, time edits and row deletion. It is cleared only by a DoSave call
		/// that gets past validation.
		/// </summary>
		private bool _isDirty;

		/// <summary>
		/// Read from settings in View. When true, TimeFrom and TimeTo are editable and Duration is
		/// disabled; when false, the reverse.
		/// </summary>
		private bool _isFromTo;
		/// <summary>
		/// Default Billable value for new rows, applied in UpdateSettings.
		/// </summary>
		private bool _isBillable;

		private DataTable _dt;
        /// <summary>
        /// One editor instance serves every cell of its column, so the ValueChanged handlers work
        /// out the row from the grid's ActiveRow rather than from the editor.
        /// </summary>
        private EditorWithMask _timeFromEditor;
        private EditorWithMask _timeToEditor;
        private EditorWithMask _durationEditor;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _completedEditor;
		/// <summary>
		/// Customers that are enabled and have at least one project with parent tasks. Only these
		/// are offered in the customer cell list, and rows of other customers are disabled.
		/// </summary>
		private CustomerCollection _enabledCustomers;
		/// <summary>
		/// Custom summary calculator attached to the Duration column to show the footer total.
		/// </summary>
		private DateCalc _dateCalc;


		/// <summary>
		/// Raised by SetDirty on every cell activation, even when no value changes.
		/// </summary>
		public event AfterSetDirtyEventHandler AfterSetDirty;

		public event AfterEntitySavedEventHandler AfterEntitySaved;

		public event AfterEntityCanceledEventHandler AfterEntityCanceled;


		public bool IsDirty
		{
			get{return _isDirty;}
			set{_isDirty = value;}
		}

		public IPage Viewer
		{
			get{return null;}
		}


		/// <summary>
		/// Handlers are attached here, but the grid only raises InitializeLayout and InitializeRow
		/// once View binds data. AfterCellActivate gets two handlers, SetDirty and then
		/// OnAfterCellActivate, so activating a cell marks the sheet dirty and then opens the
		/// editor.
		/// </summary>
		public TimeSheetPresenter(UltraGrid dg)
		{
			_dateCalc = new DateCalc();

			_isDirty = false;
			_gridTimesheet = dg;
			
			_gridTimesheet.InitializeLayout += new InitializeLayoutEventHandler(OnGridInitializeLayout);
			_gridTimesheet.BeforeCellActivate += new CancelableCellEventHandler(OnBeforeCellActivate);
			_gridTimesheet.CellListSelect +=new CellEventHandler(OnCellListSelect);
			_gridTimesheet.AfterCellUpdate += new CellEventHandler(OnAfterCellUpdate);
			_gridTimesheet.BeforeRowsDeleted += new BeforeRowsDeletedEventHandler(OnBeforeRowsDeleted);
			// Attached only for the first bind; FillGridTableView detaches it afterwards, and from
			// then on UpdateSettings sets row activation.
			_gridTimesheet.InitializeRow += new InitializeRowEventHandler(OnInitializeRow);

			InitCellControls();
		
			FillEnabledCustomers();

			
			_gridTimesheet.AfterCellActivate += new EventHandler(SetDirty);
			_gridTimesheet.Validating += new CancelEventHandler(OnGridValidating);
			_gridTimesheet.BeforeRowFilterDropDown += new BeforeRowFilterDropDownEventHandler(OnBeforeRowFilterDropDown);

			// Stops the user leaving a row whose customer, project or task is empty. DoSave
			// detaches it for a moment.
			_gridTimesheet.BeforeRowDeactivate += new CancelEventHandler(OnBeforeRowDeactivate);

			_gridTimesheet.AfterCellActivate += new EventHandler(OnAfterCellActivate);
		}
		

		/// <summary>
		/// The tree node argument is not used; saving always covers the whole grid table.
		/// </summary>
		public bool Save(object treeNode)
		{
			return DoSave();
		}
		
        /// <summary>
        /// Activating the template add row moves focus off the current row, so its pending cell
        /// edits reach the DataTable before they are read. The deactivate check is detached around
        /// that step so an incomplete row cannot cancel the move. The check is then attached again
        /// before validation runs.
        /// </summary>
        public bool DoSave()
		{
			_gridTimesheet.BeforeRowDeactivate -= new CancelEventHandler(OnBeforeRowDeactivate);
			_gridTimesheet.Rows.TemplateAddRow.Activate();
			_gridTimesheet.BeforeRowDeactivate += new CancelEventHandler(OnBeforeRowDeactivate);

			// This is the "TableView" table that BindDataSetToDataGrid set as the grid's data
			// source.
			DataTable ds = (DataTable)_gridTimesheet.DataSource;
			// On failure ValidateRows has already set row and column errors for the grid to show.
			// The dirty flag stays set and nothing is written.
			if (!ValidateRows())
			{
				MessageBox.Show("Some necessary cells are not filled. Please fill or delete" +
					" unfilled rows ", "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Modified rows are written as updates of existing entries and added rows as new
			// entries. Deleted rows are not handled here, since OnRowDeleting removes them from
			// the database as soon as the table row is deleted. The bound rows themselves are
			// passed, so accepting them clears their pending state in the grid's table.
			InsertRecords(ds.Select(null, null, DataViewRowState.ModifiedCurrent), true);
			InsertRecords(ds.Select(null, null, DataViewRowState.Added), false);
			// Cleared even when InsertRecords skipped rows with an empty key. Those rows keep
			// their Added or Modified state and are sent again on the next save.
			_isDirty = false;
			return true;
		}
		
        /// <summary>
        /// The object to view is ignored. Settings are read again on each call, then
        /// FillGridTableView rebinds (which raises InitializeLayout and builds the columns), and
        /// only then can UpdateSettings set column activation on those columns.
        /// </summary>
        public void View(IDomainObject objectToView)
		{
			_isFromTo = Config.Instance.MainSettings.IsFromTo;
			_isBillable = Config.Instance.MainSettings.IsBillable;
			FillGridTableView();
			UpdateSettings();
		}
		
        /// <summary>
        /// Moves to the grid's new-row template and opens its editor, so the user can start typing
        /// a new entry at once.
        /// </summary>
        public void Clear()
		{
			_gridTimesheet.PerformAction(UltraGridAction.ActivateTemplateRow);
			_gridTimesheet.PerformAction(UltraGridAction.EnterEditMode);
		}

		
        /// <summary>
        /// Deletes the grid's selected rows. OnBeforeRowsDeleted turns on the confirmation prompt,
        /// and OnRowDeleting removes each entry from the database.
        /// </summary>
        public void DeteteTimeEntry()
		{
			_gridTimesheet.PerformAction(UltraGridAction.DeleteRows);
		}

		#region Fill Grid
		/// <summary>
		/// Runs four queries on one connection and puts their results into a new DataSet. The
		/// connection is closed in the finally block, on success and when an exception is rethrown.
		/// </summary>
		private void FillGridTableView()
		{
			DataSet ds = new DataSet();	
	
			// The inner joins keep only entries that have a project, a customer, a task and a
			// status row. That status row must be of type 'Task', belong to the entry's project
			// and have a Number equal to the task's Status; the task's Completed value rides
			// along.
			string cmdText = @"SELECT cd.CustomerID, pj.ProjectID, el.EntryLogID, el.CategoryID, el.TaskID, el.Description, el.EntryDate, el.TimeFrom, el.TimeTo, el.Duration, TT_Tasks.Completed, el.Billable FROM TT_CustomerDetails AS cd INNER JOIN (tt_projects AS pj INNER JOIN (TT_Statuses INNER JOIN (tt_entrylog AS el INNER JOIN TT_Tasks ON el.TaskID=TT_Tasks.TaskID) ON (TT_Statuses.Number=TT_Tasks.Status) AND (TT_Statuses.ProjectID=el.ProjectID)) ON pj.ProjectID=el.ProjectID) ON pj.CustomerID=cd.CustomerID WHERE (((TT_Statuses.StatusType)='Task'));";
            string connStr = Gateway.ConnectionString;
			OleDbConnection conn = new OleDbConnection(connStr);

			OleDbCommand cmd;
			OleDbDataAdapter da;


			try 
			{
				conn.Open();

				cmd = new OleDbCommand(cmdText, conn);
				da= new OleDbDataAdapter(cmd);
				da.Fill(ds, "TableView");
				_dt = ds.Tables[0].Clone();

				// Each lookup table has its key first and its display text second, the order
				// CreateAllVL reads them by position.
				cmdText = "SELECT CustomerID, CompanyName FROM TT_CustomerDetails AS cd";
				da = new OleDbDataAdapter(cmdText, conn);
				da.Fill(ds, "ListCustomers");

				cmdText = "SELECT ProjectID, Name, CustomerID FROM TT_Projects";
				da = new OleDbDataAdapter(cmdText, conn);
				da.Fill(ds, "ListProjects");

				cmdText = "SELECT TaskID, Title, ProjectID FROM TT_Tasks";
				da = new OleDbDataAdapter(cmdText, conn);
				da.Fill(ds, "ListTasks");

				// The field must be replaced before binding, because BindDataSetToDataGrid and the
				// value-list builders read _dsTimeSheet rather than the parameter.
				_dsTimeSheet = ds;
				BindDataSetToDataGrid(ds);
				
				// Detaching a handler that is no longer attached has no effect, so later View
				// calls are not disturbed by this line.
				_gridTimesheet.InitializeRow -= new InitializeRowEventHandler(OnInitializeRow);
			}
			catch (OleDbException ex)
			{
				string message = ex.Message;
				throw ex;

			}
			catch (Exception ex)
			{
				string message = ex.Message;
				throw ex;
			}
			finally
			{
				conn.Close();
			}
		}
		#endregion

		/// <summary>
		/// Makes exactly one of the two time modes editable. Then it disables every top-level grid
		/// row whose customer is missing or not in _enabledCustomers; group-by rows are disabled
		/// too, because IsCustomerEnabled returns false for them.
		/// </summary>
		private void UpdateSettings()
		{
			UltraGridBand band = _gridTimesheet.DisplayLayout.Bands[0];
			if(_isFromTo)
			{
				band.Columns["TimeFrom"].CellActivation= Activation.AllowEdit;
				band.Columns["TimeTo"].CellActivation = Activation.AllowEdit;
				band.Columns["Duration"].CellActivation = Activation.Disabled;
			}
			else
			{
				band.Columns["TimeFrom"].CellActivation=Activation.Disabled;
				band.Columns["TimeTo"].CellActivation = Activation.Disabled;
				band.Columns["Duration"].CellActivation = Activation.AllowEdit;
			}
			// DefaultCellValue only affects rows added after this point; existing rows keep their
			// stored Billable value.
			band.Columns["Billable"].DefaultCellValue=_isBillable;

			// update enabled rows
			foreach(UltraGridRow row in _gridTimesheet.Rows)
				if(!IsCustomerEnabled(row)) row.Activation=Activation.Disabled;
		}


		/// <summary>
		/// Setting DataSource makes the grid raise InitializeLayout. Each load builds a new table,
		/// so each table gets exactly one RowDeleting handler.
		/// </summary>
		private void BindDataSetToDataGrid(DataSet ds)
		{
			_gridTimesheet.DataSource = _dsTimeSheet.Tables[0];
			_dsTimeSheet.Tables[0].RowDeleting += new DataRowChangeEventHandler(OnRowDeleting);
		}

		/// <summary>
		/// Checks the three key cells of each data row. When the grid is grouped, only the rows
		/// under the first leaf group are checked (see GetGridRowsFromGroupRow). An empty customer,
		/// project or task sets a column error and makes the result false. The row error and
		/// selection mark the same rows for the user. Errors set here are cleared by
		/// OnCellListSelect when a value is picked.
		/// </summary>
		private bool ValidateRows()
		{
			bool result = true;
			RowsCollection rows = null;


			if(_gridTimesheet.Rows.Count == 0) return true;
			if(_gridTimesheet.Rows[0] is UltraGridGroupByRow)
				rows = GetGridRowsFromGroupRow((UltraGridGroupByRow)_gridTimesheet.Rows[0]);
			else
				rows = _gridTimesheet.Rows;

			foreach(UltraGridRow row in rows)
			{
				DataRowView drv = (DataRowView)row.ListObject;

				if(!IsRowFilled(row))
				{
					drv.Row.RowError = GetString("SelectEntityError");
					row.Selected = true;
				}
				if(!IsCustomerRowFilled(row)) 
				{
					drv.Row.SetColumnError("CustomerID", GetString("SelectCustomerError"));
					result = false;
				}
				if(!IsProjectRowFilled(row)) 
				{
					drv.Row.SetColumnError("ProjectID", GetString("SelectProjectError"));
					result = false;
				}
				if(!IsTaskRowFilled(row)) 
				{
					drv.Row.SetColumnError("TaskID", GetString("SelectTaskError"));
					result = false;
				}				
				
			}
			
			return result;
		}

		/// <summary>
		/// Follows the first child at each group level down to the data rows. With grouping by
		/// customer then project, it returns the rows of the first project under the first
		/// customer. Every group must have at least one child row.
		/// </summary>
		private RowsCollection GetGridRowsFromGroupRow(UltraGridGroupByRow row)
		{
			UltraGridGroupByRow temp = row;
			while(temp.Rows[0] is UltraGridGroupByRow)
				temp = (UltraGridGroupByRow)temp.Rows[0];
			return temp.Rows;
		}
        /// <summary>
        /// Записывает данные из таблицы в базу.
        /// </summary>
        private void InsertRecords(DataRow[] rows, bool update)
        {
            DateTime tTimeFrom;
            DateTime tTimeTo;
            DateTime tEntryDate;

            // Becomes false when any row is skipped, so the warning is shown once after the loop,
            // not once per row.
            bool b = true;
            foreach (DataRow row in rows)
            {
                object o1 = row["CustomerID"];
                object o2 = row["ProjectID"];
                object o3 = row["TaskID"];
                object o4 = row["Description"];
                // Rows with an empty key are skipped without AcceptChanges, so they stay pending
                // in the table.
                if (o1 == System.DBNull.Value ||
                    o2 == System.DBNull.Value ||
                    o3 == System.DBNull.Value)
                {
                    b = false;
                    continue;
                }
                int projectID = (int)o2;
                int taskID = (int)o3;
                string description = string.Empty;
                // Loads the task to find its first category and to write the row's Completed
                // percentage back through UpdateTaskInfo. This happens before the time entry
                // itself is written, for both new and updated rows.
                Task curTask = TaskService.GetTaskByID(taskID);
                Category curCategory = (Category)TaskService.GetCategoriesForTask(curTask)[0];

                curTask.CompletedPercent = (int)row["Completed"];
                TaskService.UpdateTaskInfo(curTask);

                int categoryID = curCategory.CategoryID;
                if (o4 != System.DBNull.Value) description = (string)o4;
                tEntryDate = (DateTime)row["EntryDate"];
                // Both branches read the stored TimeFrom and TimeTo, so the saved duration is
                // always TimeTo minus TimeFrom; for example, 09:00 to 10:30 gives a 1:30 span
                // converted by TimeSpanToDateTime.
                if (Config.Instance.MainSettings.IsFromTo)
                {
                    tTimeFrom = (DateTime)row["TimeFrom"];
                    tTimeTo = (DateTime)row["TimeTo"];
                }
                else
                {
                    tTimeFrom = (DateTime)row["TimeFrom"];
                    tTimeTo = (DateTime)row["TimeTo"];
                }
                DateTime dur = DateUtilities.TimeSpanToDateTime(tTimeTo - tTimeFrom);
                bool billable = (bool)row["Billable"];

                if (!update)
                {
                    TimeEntry entry = TimeEntryService.AddNewTimeEntry(0, 1, projectID, categoryID, taskID, description, dur, tEntryDate, tTimeFrom, tTimeTo, billable, false);
                    // The row keeps the new entry's keys, so a later edit updates this entry.
                    row["EntryLogID"] = entry.ID;
                    row["CategoryID"] = categoryID;
                }
                else
                {
                    int entryLogID = (int)row["EntryLogID"];
                    // For an update, the row's stored CategoryID replaces the task's first
                    // category found above.
                    categoryID = (int)row["CategoryID"];

                    TimeEntry entry = new TimeEntry(entryLogID, 1, projectID, categoryID, taskID, description, dur, tEntryDate, tTimeFrom, tTimeTo, billable);
                    TimeEntryService.UpdateTimeEntryInfo(entry);
                }
                // Marks the row Unchanged, so the next DoSave does not select it again.
                row.AcceptChanges();
            }
            if (!b)
            {
                MessageBox.Show("Some necessary cells are not filled. Please fill or delete unfilled rows ", "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
		#region Init grid

		/// <summary>
		/// The completed editor accepts whole numbers from 0 to 100, entered with up to three
		/// digits.
		/// </summary>
		private void InitCellControls()
		{
			_timeFromEditor = new EditorWithMask();
			_timeFromEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnLeft;

			_timeFromEditor.ValueChanged += new EventHandler(OnTimeFromValueChanged);


			_timeToEditor = new EditorWithMask();
			_timeToEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnLeft;
			_timeToEditor.ValueChanged += new EventHandler(OnTimeToValueChanged);

			_durationEditor = new EditorWithMask();
			_durationEditor.ExpectedType = typeof(DateTime);
			_durationEditor.SpinButtonDisplayStyle = SpinButtonDisplayStyle.OnLeft;
			_durationEditor.ValueChanged += new EventHandler(OnDurationValueChanged);

			_completedEditor = new UltraNumericEditor();
			_completedEditor.MinValue=0;
			_completedEditor.MaxValue=100;
			_completedEditor.MaskInput="nnn";
		}

		/// <summary>
		/// Rebuilds the list from scratch on each call; it runs in the constructor and again on
		/// every InitializeLayout.
		/// </summary>
		private void FillEnabledCustomers()
		{
			CustomerCollection customers = CustomerService.GetAllCustomers();
			_enabledCustomers = new CustomerCollection();
			foreach(Customer customer in customers)
				if(customer.IsEnabled && IsCustomerHasProjectAndTask(customer))
					_enabledCustomers.Add(customer);
		}

		/// <summary>
		/// Returns true at the first project with at least one parent task, and false when no
		/// project has any.
		/// </summary>
		private bool IsCustomerHasProjectAndTask(Customer customer)
		{
			ProjectCollection projects = CustomerService.GetProjectsForCustomer(customer, false);
			foreach(Project project in projects)
			{
				TaskCollection tasks = ProjectService.GetParentTasksForProject(project);
				if(tasks.Count > 0) return true;
			}
			return false;
		}
		
		/// <summary>
		/// Takes column 0 as the item value and column 1 as display text, which is cast to string.
		/// These lists are set on whole columns, so every row shows names, including rows of
		/// customers that are not enabled.
		/// </summary>
		private ValueList CreateAllVL(string tableName)
		{
			ValueList vl = new ValueList();
			foreach(DataRow row in _dsTimeSheet.Tables[tableName].Rows)
			{
				object val1 = row.ItemArray.GetValue(0);
				object val2 = row.ItemArray.GetValue(1);
				vl.ValueListItems.Add(val1,(string)val2);
			}

			return vl;
		}

		/// <summary>
		/// Builds a per-cell list of the given customer's projects only; for customer 7, only
		/// ListProjects rows whose CustomerID is 7 are added.
		/// </summary>
		private ValueList CreateProjectVL(int customerID)
		{
			ValueList vl = new ValueList();
			int cID;
			foreach(DataRow row in _dsTimeSheet.Tables["ListProjects"].Rows)
			{
				cID = (int)row["CustomerID"];
				if(customerID == cID) vl.ValueListItems.Add(row[0],(string)row[1]);
			}
			return vl;
		}

		/// <summary>
		/// Same as CreateProjectVL, one level down: only tasks whose ProjectID matches are listed.
		/// </summary>
		private ValueList CreateTaskVL(int projectID)
		{
			ValueList vl = new ValueList();
			int pID;
			foreach(DataRow row in _dsTimeSheet.Tables["ListTasks"].Rows)
			{
				pID = (int)row["ProjectID"];
				if(projectID == pID) vl.ValueListItems.Add(row[0],(string)row[1]);
			}
			return vl;
		}
		#endregion


		#region Filter methods
		/// <summary>
		/// With no customer chosen, it returns false and leaves the cell on the column's full
		/// project list.
		/// </summary>
		private bool FilterProjects(UltraGridCell cell)
		{
			UltraGridRow row = cell.Row;
			UltraGridColumn column = cell.Column.Band.Columns["CustomerID"];
			object o = row.GetCellValue(column);
			if(o == System.DBNull.Value) return false;
			int cid = (int)o;
			ValueList vl = CreateProjectVL(cid);
			cell.ValueList = vl;
			return true;
		}

		private bool FilterTasks(UltraGridCell cell)
		{
			UltraGridRow row = cell.Row;
			UltraGridColumn column = cell.Column.Band.Columns["ProjectID"];
			object o = row.GetCellValue(column);
			if(o == System.DBNull.Value) return false;
			int pid = (int)o;
			cell.ValueList = CreateTaskVL(pid);
			return true;
		}

		/// <summary>
		/// Offers only enabled customers in the cell's list, while the column-level list still
		/// holds every customer for display.
		/// </summary>
		private bool FilterCustomers(UltraGridCell cell)
		{
			ValueList vl = new ValueList();
			foreach(Customer customer in _enabledCustomers)
				vl.ValueListItems.Add(customer.CustomerID, customer.CompanyName);
			cell.ValueList = vl;
			return true;
		}
		#endregion

		#region Event Handlers	


		/// <summary>
		/// Columns are set up by key, so the TableView query's column names must match these keys.
		/// Filtering hides filtered-out rows and colours filtered cells green or red.
		/// </summary>
		private void OnGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			FillEnabledCustomers();
			e.Layout.Override.AllowRowFiltering = DefaultableBoolean.True;
			e.Layout.Override.RowFilterAction = RowFilterAction.HideFilteredOutRows;
			e.Layout.Override.FilteredInCellAppearance.ForeColor = Color.DarkGreen;
			e.Layout.Override.FilteredOutCellAppearance.ForeColor = Color.DarkRed;

			#region cells bindings
			UltraGridBand band = e.Layout.Bands[0];
			band.Columns["CustomerID"].Header.Caption = 
				GetString("ColumnNameCustomer");
			band.Columns["CustomerID"].Style = ColumnStyle.DropDownValidate;
			band.Columns["CustomerID"].ValueList = CreateAllVL("ListCustomers");
			
			band.Columns["ProjectID"].Header.Caption = 
				GetString("ColumnNameProject");
			band.Columns["ProjectID"].Style = ColumnStyle.DropDownValidate;
			band.Columns["ProjectID"].ValueList = CreateAllVL("ListProjects");
			
			band.Columns["TaskID"].Header.Caption = 
				GetString("ColumnNameTask");
			band.Columns["TaskID"].Style = ColumnStyle.DropDownValidate;
			band.Columns["TaskID"].ValueList = CreateAllVL("ListTasks");
			
			band.Columns["EntryLogID"].Hidden = true;
			band.Columns["CategoryID"].Hidden = true;
			band.Columns["Description"].Style = ColumnStyle.Edit;
			band.Columns["Description"].AllowRowFiltering = DefaultableBoolean.False;
			band.Columns["Description"].CellMultiLine = DefaultableBoolean.True;
			band.Columns["Description"].VertScrollBar = true;

			band.Columns["EntryDate"].Header.Caption = GetString("ColumnNameDate");	
			band.Columns["EntryDate"].Width = 90;

			band.Columns["TimeFrom"].ButtonDisplayStyle = ButtonDisplayStyle.OnCellActivate;
			band.Columns["TimeFrom"].Editor = _timeFromEditor;
			band.Columns["TimeFrom"].Format="hh:mm tt";
			band.Columns["TimeFrom"].MaskInput="hh:mm tt";
			band.Columns["TimeFrom"].Header.Caption = GetString("ColumnNameFrom");
			band.Columns["TimeFrom"].Width = 65;
			band.Columns["TimeFrom"].AllowRowFiltering = DefaultableBoolean.False;

			band.Columns["TimeTo"].ButtonDisplayStyle = ButtonDisplayStyle.OnCellActivate;
			band.Columns["TimeTo"].Editor = _timeToEditor;
			band.Columns["TimeTo"].Format="hh:mm tt";
			band.Columns["TimeTo"].MaskInput="hh:mm tt";
			band.Columns["TimeTo"].Header.Caption = GetString("ColumnNameTo");	
			band.Columns["TimeTo"].Width = 65;
			band.Columns["TimeTo"].AllowRowFiltering = DefaultableBoolean.False;	
		
			band.Columns["Duration"].ButtonDisplayStyle = ButtonDisplayStyle.OnCellActivate;
			band.Columns["Duration"].Editor = _durationEditor;
			band.Columns["Duration"].Format="HH:mm";
			band.Columns["Duration"].MaskInput="hh:mm";
			band.Columns["Duration"].Width = 65;
			band.Columns["Duration"].AllowRowFiltering = DefaultableBoolean.False;

			band.Summaries.Clear();
			// The Duration total is worked out by _dateCalc and shown with the localized "total"
			// label, to the right.
			band.Summaries.Add(SummaryType.Custom, _dateCalc, band.Columns["Duration"], SummaryPosition.Right, null);
			band.Summaries[0].DisplayFormat = GetString("TxtTotal")+": {0}";
			band.SummaryFooterCaption = "";


			band.Columns["Completed"].Header.Caption =  GetString("ColumnNamePercentCompleted");
			band.Columns["Completed"].EditorControl = _completedEditor;
			band.Columns["Completed"].Width = 30;
			band.Columns["Completed"].AllowRowFiltering = DefaultableBoolean.False;

			band.Columns["Billable"].Header.Caption = GetString("ColumnNameBillable");
			band.Columns["Billable"].Width = 40;
			band.Columns["Billable"].AllowRowFiltering = DefaultableBoolean.False;
			#endregion End of binding

			// Makes the grid show the RowError and column errors that ValidateRows sets on the
			// DataRows.
			_gridTimesheet.DisplayLayout.Override.SupportDataErrorInfo = SupportDataErrorInfo.RowsAndCells;
			e.Layout.Override.SummaryFooterCaptionVisible= DefaultableBoolean.False;
			e.Layout.Override.SummaryValueAppearance.BorderAlpha = Alpha.Transparent;
			e.Layout.Override.SummaryValueAppearance.BackColor = Color.Transparent;
			e.Layout.Override.SummaryFooterAppearance.BorderAlpha =Alpha.Transparent;
		}
	

		/// <summary>
		/// Keeps the key chain consistent. Picking a customer clears the project and shows its
		/// cell, and hides the task cell until a project is chosen. Picking a project clears the
		/// task and shows its cell. Each pick clears that column's error, and a task pick also
		/// clears the row error.
		/// </summary>
		private void OnCellListSelect(object sender, CellEventArgs e)
		{
			DataRowView drv = (DataRowView)e.Cell.Row.ListObject;
			DataRow row = drv.Row;
			string strKey =e.Cell.Column.Key;
			
			if(strKey == "CustomerID")
			{
				drv.Row.SetColumnError("CustomerID", "");

				row["ProjectID"]=DBNull.Value;
				_gridTimesheet.ActiveRow.Cells["ProjectID"].Hidden=false;
				
				_gridTimesheet.ActiveRow.Cells["TaskID"].Hidden=true;
			}
			else if(strKey == "ProjectID") 
			{
				row.SetColumnError("ProjectID", "");

				row["TaskID"] = DBNull.Value;
				_gridTimesheet.ActiveRow.Cells["TaskID"].Hidden=false;
			}
			else if(strKey=="TaskID")
			{
				row.SetColumnError("TaskID", "");
				row.RowError="";
			}

		}

		/// <summary>
		/// Copies the chosen task's CompletedPercent into the Completed cell, looking the task up
		/// among its project's tasks. If the task is not found, the cell is left unchanged.
		/// ProjectID and TaskID must both hold integers here.
		/// </summary>
		private void SetCompleteCellValue(UltraGridRow row)
		{
			TaskCollection tasks = ProjectService.GetAllTasksForProject((int)row.Cells["ProjectID"].Value);
			int taskID = (int)row.Cells["TaskID"].Value;
			foreach(Task task in tasks)
				if(taskID == task.TaskID)
				{
					row.Cells["Completed"].Value = task.CompletedPercent;
					break;
				}
		}

		private bool IsRowFilled(UltraGridRow row)
		{
			return 
				(row.Cells["CustomerID"].Value != DBNull.Value &&
				row.Cells["ProjectID"].Value != DBNull.Value &&
				row.Cells["TaskID"].Value != DBNull.Value);
		}


		/// <summary>
		/// Runs per row only during the first bind (see FillGridTableView); rows of disabled or
		/// missing customers become read-only.
		/// </summary>
		private void OnInitializeRow(object sender, InitializeRowEventArgs e)
		{
			if(!IsCustomerEnabled(e.Row)) e.Row.Activation = Activation.Disabled;
			else e.Row.Activation = Activation.AllowEdit;
		}

		/// <summary>
		/// Group-by rows and rows with a null or DBNull customer count as not enabled.
		/// </summary>
		private bool IsCustomerEnabled(UltraGridRow row)
		{
			if(row is UltraGridGroupByRow) return false;
			if(!row.Cells.HasCell("CustomerID")) return false;
			if(row.Cells["CustomerID"].Value == null ||
				row.Cells["CustomerID"].Value == System.DBNull.Value) return false;
			int customerID = (int)row.Cells["CustomerID"].Value;
			return IsCustomerEnabled(customerID);
		}

		private bool IsCustomerRowFilled(UltraGridRow row)
		{
			return (row.Cells["CustomerID"].Value != DBNull.Value);
		}
		private bool IsProjectRowFilled(UltraGridRow row)
		{
			return (row.Cells["ProjectID"].Value != DBNull.Value);
		}
		private bool IsTaskRowFilled(UltraGridRow row)
		{
			return (row.Cells["TaskID"].Value != DBNull.Value);
		}

		private bool IsCustomerEnabled(int customerID)
		{
			foreach(Customer customer in _enabledCustomers)
				if(customer.CustomerID == customerID) return true;
			return false;
		}

		/// <summary>
		/// Notifies listeners each time, so a subscriber may be called many times while the flag is
		/// already true.
		/// </summary>
		private void SetDirty(object sender, EventArgs e)
		{
			_isDirty = true;
			if(this.AfterSetDirty != null) AfterSetDirty(this);
		}

		/// <summary>
		/// Runs when focus leaves the grid. If rows are incomplete, OK cancels the focus change and
		/// keeps the user in the grid, while Cancel lets focus leave with the rows still
		/// incomplete. When all rows are filled, sorting is cleared.
		/// </summary>
		private void OnGridValidating(object sender, CancelEventArgs e)
		{
			if(!ValidateRows())
			{
				DialogResult res = MessageBox.Show(GetString("FillAllCellsWarning"), "ALBEZO .NET", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				e.Cancel = !(res == DialogResult.Cancel);
				_gridTimesheet.Focus();
			}
			else
			{
				_gridTimesheet.DisplayLayout.Bands[0].SortedColumns.Clear();
			}
		}

		/// <summary>
		/// Picking a task refreshes the Completed cell from that task's stored percentage.
		/// </summary>
		private void OnAfterCellUpdate(object sender, CellEventArgs e)
		{
			string key = e.Cell.Column.Key;
			if(key == "TaskID") SetCompleteCellValue(e.Cell.Row);
		}

		/// <summary>
		/// Removes the built-in custom, blanks and non-blanks entries from every filter list. The
		/// date dialog only opens when the column caption is literally "Date". OK filters EntryDate
		/// from the start of DateFrom to the end of DateTo; for example, 3rd to 5th gives 3rd 00:00
		/// through the end of the 5th. Yes sets a MinValue-to-MaxValue range, and Cancel removes
		/// the date conditions.
		/// </summary>
		private void OnBeforeRowFilterDropDown(object sender, BeforeRowFilterDropDownEventArgs e)
		{
			ValueListItemsCollection col=e.ValueList.ValueListItems;
			
			foreach(ValueListItem item in col)
			{
				string s1 = item.DisplayText;
				if(s1=="(Custom)" || s1=="(Blanks)" || s1=="(NonBlanks)")
					e.ValueList.ValueListItems.Remove(item);
			}

			if(e.Column.Header.Caption == "Date")
			{
				e.ValueList.ValueListItems.Clear();
				DateFilter filterForm = new DateFilter();
				DialogResult result = filterForm.ShowDialog();
				if(result == DialogResult.OK)
				{
					DateTime timeFrom = DateUtilities.GetStartOfDay(filterForm.DateFrom);
					DateTime timeTo = DateUtilities.GetEndOfDay(filterForm.DateTo);
					e.Column.Band.ColumnFilters["EntryDate"].FilterConditions.Clear();
					e.Column.Band.ColumnFilters["EntryDate"].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, timeFrom);
					e.Column.Band.ColumnFilters["EntryDate"].FilterConditions.Add(FilterComparisionOperator.LessThanOrEqualTo, timeTo);
				}
				else if(result==DialogResult.Yes)
				{
					e.Column.Band.ColumnFilters["EntryDate"].FilterConditions.Clear();
					e.Column.Band.ColumnFilters["EntryDate"].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, DateTime.MinValue);
					e.Column.Band.ColumnFilters["EntryDate"].FilterConditions.Add(FilterComparisionOperator.LessThanOrEqualTo, DateTime.MaxValue);
				}
				else if(result==DialogResult.Cancel)
				{
					e.Column.Band.ColumnFilters["EntryDate"].FilterConditions.Clear();
				}
			}
		}


		/// <summary>
		/// When a group-by row is active, it checks the first data row under the grid's first group
		/// instead of the active row.
		/// </summary>
		private void OnBeforeRowDeactivate(object sender, CancelEventArgs e)
		{
			UltraGridRow activeRow = _gridTimesheet.ActiveRow;
			UltraGridRow rowToCheck = activeRow;
			if(activeRow is UltraGridGroupByRow)
				rowToCheck = GetGridRowsFromGroupRow((UltraGridGroupByRow)_gridTimesheet.Rows[0])[0];
			if(!IsRowFilled(rowToCheck))
			{
				MessageBox.Show(GetString("FillPrevRowWarning"), "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel=true;
			}
		}

		/// <summary>
		/// Runs from the DataTable's RowDeleting event, so the database entry is removed while the
		/// row is still readable. Any exception from the service is caught and discarded, and the
		/// table row is deleted anyway.
		/// </summary>
		private void OnRowDeleting(object sender, DataRowChangeEventArgs e)
		{
			try
			{
			TimeEntryService.DeleteTimeEntry(e.Row);
			}
			catch(Exception ex)
			{
				string err=ex.Message;
			}
		}

		/// <summary>
		/// Entering edit mode on each activation lets the user type into a cell after a single
		/// click.
		/// </summary>
		private void OnAfterCellActivate(object sender, EventArgs e)
		{
			_gridTimesheet.PerformAction(UltraGridAction.EnterEditMode);
		}

        /// <summary>
        /// Values that cannot convert to DateTime, such as a half-typed mask, are ignored. For
        /// example, with TimeTo 10:00, typing 11:00 clamps TimeFrom to 10:00 and sets Duration to
        /// 0:00. In every accepted case, Duration is recomputed as TimeTo minus TimeFrom.
        /// </summary>
        private void OnTimeFromValueChanged(object sender, EventArgs e)
        {
            EditorWithMask mc = (EditorWithMask)sender;
            try
            {
                Convert.ToDateTime(mc.Value);
            }
            catch
            {
                return;
            }
            DateTime timeFirst = (DateTime)mc.Value;
            DateTime timeSecond = (DateTime)_gridTimesheet.ActiveRow.Cells["TimeTo"].Value;
            // If TimeFrom is later than TimeTo, TimeFrom is set to TimeTo, giving a zero duration.
            if (DateUtilities.CompareTimes(timeFirst, timeSecond) == TimeComparer.Greater)
            {
                MessageBox.Show("Sorry, time from must be less than time to.", "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                timeFirst = timeSecond;
                _gridTimesheet.ActiveRow.Cells["TimeFrom"].Value = timeFirst;
            }
            DateTime newDur = DateUtilities.TimeSpanToDateTime(timeSecond - timeFirst);
            _gridTimesheet.ActiveRow.Cells["Duration"].Value = newDur;
            _isDirty = true;
            if (!ValidateTime(timeFirst, timeSecond))
                _gridTimesheet.PerformAction(UltraGridAction.ExitEditMode);
        }

        /// <summary>
        /// Unlike the TimeFrom handler, it compares the two full DateTime values with &gt;. For
        /// example, with TimeFrom 09:00, typing 08:30 resets TimeTo to 09:00 and Duration to 0:00.
        /// </summary>
        private void OnTimeToValueChanged(object sender, EventArgs e)
        {
            EditorWithMask mc = (EditorWithMask)sender;
            try
            {
                Convert.ToDateTime(mc.Value);
            }
            catch
            {
                return;
            }
            DateTime timeSecond = (DateTime)mc.Value;
            DateTime timeFirst = (DateTime)_gridTimesheet.ActiveRow.Cells["TimeFrom"].Value;

            if (timeFirst > timeSecond)
            {
                MessageBox.Show("Sorry, time from must be less than time to.", "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                timeSecond = timeFirst;
                _gridTimesheet.ActiveRow.Cells["TimeTo"].Value = timeSecond;
            }

            DateTime newDur = DateUtilities.TimeSpanToDateTime(timeSecond - timeFirst);
            _gridTimesheet.ActiveRow.Cells["Duration"].Value = newDur;
            _isDirty = true;
            if (!ValidateTime(timeFirst, timeSecond))
                _gridTimesheet.PerformAction(UltraGridAction.ExitEditMode);
        }


        /// <summary>
        /// An empty value selects the editor's whole text so it can be retyped. Otherwise the hours
        /// and minutes of the duration are added to TimeFrom to get TimeTo; for example, 09:15 plus
        /// 01:30 gives 10:45. When CompareTimes reports the result as earlier than TimeFrom, a
        /// warning is shown and TimeTo is left as it was.
        /// </summary>
        private void OnDurationValueChanged(object sender, EventArgs e)
        {
            EditorWithMask mc = (EditorWithMask)sender;
            if (mc.Value == DBNull.Value)
            {
                _durationEditor.PerformAction(MaskedEditAction.SelectAll, true, true);
                return;
            }
            DateTime dur = (DateTime)mc.Value;

            if (_gridTimesheet.ActiveRow.Cells["TimeFrom"].Value == null) return;
            DateTime timeFrom = (DateTime)_gridTimesheet.ActiveRow.Cells["TimeFrom"].Value;
            DateTime timeTo = timeFrom;
            timeTo = timeTo.AddHours(dur.Hour);
            timeTo = timeTo.AddMinutes(dur.Minute);

            if (DateUtilities.CompareTimes(timeTo, timeFrom) == TimeComparer.Less)
            {
                MessageBox.Show("Sorry, time from must be less than time to.", "ALBEZO .NET", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if (ValidateTime(timeFrom, timeTo))
                _gridTimesheet.ActiveRow.Cells["TimeTo"].Value = timeTo;
        }


        private bool ValidateTime(DateTime timeFrom, DateTime timeTo)
        {
            return true;
        }


        private bool BadCriterion1(DateTime timeFrom, DateTime timeFromInCell, DateTime timeToInCell)
        {
            bool res = DateUtilities.CompareTimes(timeFrom, timeFromInCell) == TimeComparer.Equals &&
                DateUtilities.CompareTimes(timeFrom, timeToInCell) == TimeComparer.Less;
            return res;
        }
        private bool BadCriterion2(DateTime timeTo, DateTime timeFromInCell, DateTime timeToInCell)
        {
            bool res = DateUtilities.CompareTimes(timeTo, timeFromInCell) == TimeComparer.Equals &&
                DateUtilities.CompareTimes(timeTo, timeToInCell) == TimeComparer.Less;
            return res;
        }
        private bool BadCtiterion3(DateTime timeFrom, DateTime timeFromInCell)
        {
            return false;
        }
        private bool BadCriterion4(DateTime timeTo, DateTime timeToInCell)
        {
            return false;
        }

        private bool BadCriterion5(DateTime timeFrom, DateTime timeFromInCell, DateTime timeToInCell)
        {
            bool res = DateUtilities.CompareTimes(timeFrom, timeFromInCell) == TimeComparer.Greater &&
                DateUtilities.CompareTimes(timeFrom, timeToInCell) == TimeComparer.Less;
            return res;
        }
        private bool BadCriterion6(DateTime timeTo, DateTime timeFromInCell, DateTime timeToInCell)
        {
            bool res = DateUtilities.CompareTimes(timeFromInCell, timeTo) == TimeComparer.Less &&
                   DateUtilities.CompareTimes(timeTo, timeToInCell) == TimeComparer.Greater;
            return res;
        }

        /// <summary>
        /// While the row has no customer, each activation prefills today's date and a one-hour
        /// slot. The slot starts at the latest TimeTo among today's rows, or at the default time
        /// when there are none. For example, today's rows ending at 10:30 and 14:00 give
        /// 14:00–15:00. Project and task cells stay hidden until their parent is chosen. Then the
        /// activated key cell gets its filtered list.
        /// </summary>
        private void OnBeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            UltraGridCell curCell = e.Cell;
            UltraGridRow curRow = e.Cell.Row;

            if (curCell.Row.Cells["CustomerID"].Value == System.DBNull.Value)
            {
                if (IsTodayExist())
                {
                    DateTime maxToday = GetMaxTodayTimeTo();
                    SetDateTime(maxToday, curRow);
                }
                else
                    SetDateTime(DateUtilities.GetDefaultTime(), curRow);

                _gridTimesheet.ActiveRow.Cells["ProjectID"].Hidden = true;
                _gridTimesheet.ActiveRow.Cells["TaskID"].Hidden = true;
            }

            if (curCell.Column.Key == "CustomerID") FilterCustomers(curCell);
            if (curCell.Column.Key == "ProjectID") FilterProjects(curCell);
            else if (curCell.Column.Key == "TaskID") FilterTasks(curCell);
        }

        /// <summary>
        /// Duration is always one hour, written as the DateTime that TimeSpanToDateTime makes from
        /// a one-hour span.
        /// </summary>
        private void SetDateTime(DateTime time, UltraGridRow rowToSet)
        {
            rowToSet.Cells["EntryDate"].Value = DateTime.Today;
            rowToSet.Cells["TimeFrom"].Value = time;
            rowToSet.Cells["TimeTo"].Value = time.AddHours(1);
            rowToSet.Cells["Duration"].Value = DateUtilities.TimeSpanToDateTime(time.AddHours(1) - time);
        }

        /// <summary>
        /// Pre-decrementing from Count-1 checks indexes Count-2 down to 0; with 5 rows it looks at
        /// 3, 2, 1 and 0, and the last row is not examined. Only month and day are compared, not
        /// the year.
        /// </summary>
        private bool IsTodayExist()
        {
            DateTime recordDateTime;
            int i = _gridTimesheet.Rows.Count - 1;
            while (--i >= 0)
            {
                UltraGridRow curRow = _gridTimesheet.Rows[i];
                recordDateTime = (DateTime)curRow.Cells["EntryDate"].Value;
                if (recordDateTime.Month == DateTime.Today.Month)
                    if (recordDateTime.Day == DateTime.Today.Day)
                        return true;
            }
            return false;
        }
        /// <summary>
        /// Scans the same index range as IsTodayExist, but decides "today" with IsDateToday. The
        /// default time is the starting maximum, so the result is never earlier than it.
        /// </summary>
        private DateTime GetMaxTodayTimeTo()
        {
            DateTime maxToday = DateUtilities.GetDefaultTime();
            int i = _gridTimesheet.Rows.Count - 1;
            while (--i >= 0)
            {
                UltraGridRow curRow = _gridTimesheet.Rows[i];
                DateTime entryDate = (DateTime)curRow.Cells["EntryDate"].Value;
                DateTime timeTo = (DateTime)curRow.Cells["TimeTo"].Value;

                if ((timeTo > maxToday) && DateUtilities.IsDateToday(entryDate))
                    maxToday = timeTo;
            }
            return maxToday;
        }


        /// <summary>
        /// Lets the grid show its confirmation prompt. The sheet is marked dirty before the user
        /// answers it.
        /// </summary>
        private void OnBeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            e.DisplayPromptMsg = true;
            _isDirty = true;
        }

		#endregion

        /// <summary>
        /// Looks up a localized string by name, with this presenter as the lookup context.
        /// </summary>
        private string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(this, name);
        }
	
	}
}
