/*
 * Loads the expense entries for a date range into a SourceGrid3 data grid and writes the user's
 * edits back through ExpenseEntryService. FillGridTableView chooses a query by role and by the
 * completed-items setting, stores the result in _dsExpenseSheet, adds a computed Amount column,
 * rebuilds the grid columns with id-storing combo editors and binds the table's DefaultView.
 * calculateAmount then reports billable and non-billable totals through TotalChanged. Pending rows
 * are written row by row by saveEntries, which runs before a focused row is left, before a row is
 * added and when a date filter changes; deletions reach the database from the view's ListChanged
 * handler. The Infragistics drop-downs and the user check list narrow the loaded rows through a
 * RowFilter built by applyFilter, and their handlers detach themselves while the cascading lists
 * are refilled.
 */
using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using System.Collections;

using ALBEZO.Common.GUI;

using SourceGrid3;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Models;
using SourceGrid3.Cells.Views;
using SourceGrid3.Cells.Editors;

using ALBEZO.Controls;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.DataFacade.Gateway;

using DevAge.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using Rensatix.Windows.UI.Framework;
using System.ComponentModel;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Implements IPresenter for expense entries. It works on the grid and the filter controls
    /// passed to its constructor, and it loads data only when View is called.
    /// </summary>
    public class ExpenseSheetPresenter : System.Windows.Forms.Control, IPresenter
    {
        /// <summary>
        /// Bound to the DefaultView of the first table in _dsExpenseSheet. Every editor handler and
        /// validating handler takes the grid's first selected data row as the current entry.
        /// </summary>
        private SourceGrid3.DataGrid grid;

        /// <summary>
        /// Gets localized text keyed by this type and the given name. It supplies the column
        /// headers, the message box texts and the 'All' filter item.
        /// </summary>
        private static string GetString(string name)
        {
            return ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.GetString(typeof(ExpenseSheetPresenter), name);
        }

        /// <summary>
        /// Replaced by a new DataSet on each FillGridTableView. The save, delete, filter and total
        /// logic all work on its first table, so they see only the latest load.
        /// </summary>
        private DataSet _dsExpenseSheet = new DataSet();
        private bool _isDirty = false;

        /// <summary>
        /// saveEntries sets this to true for the length of a save pass. While it is true,
        /// DefaultView_ListChanged returns at once, so the AcceptChanges and RejectChanges calls
        /// made by the save do not trigger totals or deletes.
        /// </summary>
        private bool skipCheck = false;

        public bool isViewCall;

        /// <summary>
        /// These editors are created again by each FillGridTableView and attached by CreateColumns
        /// to the UserID, CustomerID, ProjectID and TaskID cells. Each editor stores an int id in
        /// the row and uses its conversion handlers to show a name.
        /// </summary>
        private SourceGrid3.Cells.Editors.ComboBox cb_Users;
        private SourceGrid3.Cells.Editors.ComboBox l_Customers;
        private SourceGrid3.Cells.Editors.ComboBox cb_Projects;
        private SourceGrid3.Cells.Editors.ComboBox cb_Tasks;

        /// <summary>
        /// Maps a display name to a user id. The localized 'All' entry maps to 0. The map is
        /// rebuilt by the constructor and by applyFilter, and when two users share a display name
        /// only the first one is kept.
        /// </summary>
        private Hashtable users = new Hashtable();

        /// <summary>
        /// These filter drop-downs are filled by updateFilters and read by applyFilter. Their 'All'
        /// item has a null DataValue, which adds no condition to the filter.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ucCustomer;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ucProjects;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ucTasks;

        /// <summary>
        /// The selected DataValue of this control is written as text into the Billable term of the
        /// row filter.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ucBillable;


        /// <summary>
        /// Setting a new start date first tries to save the pending rows and then reloads through
        /// View. Assigning the current value does nothing. View returns without reloading while the
        /// selected row is still in edit.
        /// </summary>
        public System.DateTime FromFilter
        {
            get
            {
                return _fromFilter;
            }
            set
            {
                if (_fromFilter == value) return;
                _fromFilter = value;
                saveEntries(true);
                View(null);
            }
        }

        public System.DateTime ToFilter
        {
            get
            {
                return _toFilter;
            }
            set
            {
                if (_toFilter == value) return;
                _toFilter = value;
                saveEntries(true);
                View(null);
            }
        }

        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
            set
            {
                _isDirty = value;
            }
        }

        /// <summary>
        /// Checked list of User objects. applyFilter excludes every user who is not checked, unless
        /// the item whose display name maps to id 0 is checked.
        /// </summary>
        private System.Windows.Forms.CheckedListBox _clbUsers;

        /// <summary>
        /// The default range runs from today to the start of tomorrow. Both bounds are bound as
        /// DateTime parameters in each of the four queries.
        /// </summary>
        private System.DateTime _fromFilter = System.DateTime.Today;
        private System.DateTime _toFilter = System.DateTime.Today.AddDays(1);

        /// <summary>
        /// The selected DataValues of the invoiced and approved controls become the Invoiced and
        /// Approved terms of the row filter.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _uceInvoiced;

        private Infragistics.Win.UltraWinEditors.UltraComboEditor _uceApproved;

        public IPage Viewer
        {
            get
            {
                return null;
            }
        }

        public event AfterSetDirtyEventHandler AfterSetDirty;

        public event AfterEntitySavedEventHandler AfterEntitySaved;

        public event AfterEntityCanceledEventHandler AfterEntityCanceled;

        /// <summary>
        /// Stores the controls, hooks the grid events, builds the user map from
        /// SecurityHelper.Users() and fills the filter lists. No rows are loaded until View is
        /// called. The filter controls react to changes only after SetHandlers has been called.
        /// </summary>
        public ExpenseSheetPresenter(SourceGrid3.DataGrid grd, Infragistics.Win.UltraWinEditors.UltraComboEditor ucCustomer, Infragistics.Win.UltraWinEditors.UltraComboEditor ucProject, Infragistics.Win.UltraWinEditors.UltraComboEditor ucTasks, Infragistics.Win.UltraWinEditors.UltraComboEditor ucBillable, System.Windows.Forms.CheckedListBox _clbUsers, Infragistics.Win.UltraWinEditors.UltraComboEditor uceInvoiced, Infragistics.Win.UltraWinEditors.UltraComboEditor uceApproved)
        {
            this.grid = grd;

            // When a column is resized, its new width is written to the ColumnSettings object kept
            // in the column's Tag.
            grid.Columns.ColumnWidthChanged += new ColumnInfoEventHandler(Columns_ColumnWidthChanged);

            // The Delete key does not remove rows. Rows are removed here through DeteteTimeEntry,
            // which asks first, or through Escape on a row that has not been saved yet.
            grid.DeleteRowsWithDeleteKey = false;
            grid.KeyDown += new GridKeyEventHandler(grid_KeyDown);

            this.ucCustomer = ucCustomer;
            this.ucProjects = ucProject;
            this.ucTasks = ucTasks;
            this.ucBillable = ucBillable;
            this._uceInvoiced = uceInvoiced;
            this._uceApproved = uceApproved;
            this._clbUsers = _clbUsers;

            // Leaving a row runs saveEntries, and a failed save cancels the move, so focus stays
            // on the row that did not validate.
            grid.Selection.FocusRowLeaving += new RowCancelEventHandler(Selection_FocusRowLeaving);
            grid.Selection.FocusRowEntered += new RowEventHandler(Selection_FocusRowEntered);

            ArrayList aUsers = SecurityHelper.Users();
            users.Clear();
            // The 'All' entry goes in first, with id 0, so applyFilter can recognize it. A user
            // whose display name equals that text, or repeats an earlier name, is skipped.
            users.Add(GetString("All"), 0);

            foreach (ALBEZO.Common.Security.User user in aUsers)
                if (!users.ContainsKey(user.DisplayName))
                    users.Add(user.DisplayName, user.UserId);

            // The filter lists are filled at construction so they are ready before the first load.
            // Each later load refills them again.
            updateFilters();
        }

        /// <summary>
        /// Escape undoes the first selected row. A Modified row has its pending edit cancelled. An
        /// Added or Detached row has its edit ended and is then deleted without a question. An
        /// Unchanged row is left as it is, but the key is still marked handled whenever a row is
        /// selected.
        /// </summary>
        private void grid_KeyDown(GridVirtual sender, KeyEventArgs e)
        {
            if ((Keys)e.KeyCode == Keys.Escape && !e.Handled)
            {
                if (grid.SelectedDataRows.Length > 0)
                {
                    DataRowView row = (DataRowView)grid.SelectedDataRows[0];
                    if (row.Row.RowState == DataRowState.Modified)
                    {
                        row.CancelEdit();
                    }
                    else if (row.Row.RowState == DataRowState.Added || row.Row.RowState == DataRowState.Detached)
                    {
                        // The row edit is ended first so the new row is part of the table before
                        // DeleteSelectedRows runs. DeleteQuestionMessage is cleared before
                        // deleting, as DeteteTimeEntry also does.
                        grid.EndEditingRow(true);
                        grid.DeleteQuestionMessage = null;
                        grid.DeleteSelectedRows();
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Runs only when the shell's command set holds AddTimeEntry. Add is enabled only if
        /// customers exist, Remove only if a row is selected and Projects always; the view, approve
        /// and save commands are switched off.
        /// </summary>
        private void Selection_FocusRowEntered(object sender, RowEventArgs e)
        {
            if (GUIHelper.Manager.Commands[Actions.AddTimeEntry.ToString()] != null)
            {
                GUIHelper.Manager.Commands[Actions.AddTimeEntry.ToString()].Enabled = ObjectsTree.Customers.Keys.Count > 0;
                GUIHelper.Manager.Commands[Actions.RemoveTimeEntry.ToString()].Enabled = (grid.SelectedDataRows.Length > 0);
                GUIHelper.Manager.Commands[Actions.Projects.ToString()].Enabled = true;
                GUIHelper.Manager.Commands[Actions.Tasks.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ViewAllTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ViewCustomerTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ViewProjectTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ViewTaskTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ViewUser.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ApproveTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.Save.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.SaveGrid.ToString()].Enabled = false;
            }
        }

        /// <summary>
        /// saveEntries writes every pending row in the table, not only the row being left. A
        /// failure in any of them cancels the move.
        /// </summary>
        private void Selection_FocusRowLeaving(object sender, RowCancelEventArgs e)
        {   
            e.Cancel = !saveEntries(true);
        }

        private void grid_Resize(object sender, EventArgs e)
        {
            try
            {
                int rowHeaderWidth = 0;
                int descriptionIndex = -1;
                foreach (DataGridColumn dgcol in grid.Columns)
                    if (dgcol.DataColumn != null && !dgcol.DataColumn.ColumnName.Equals("description"))
                        rowHeaderWidth += dgcol.Width;
                    else
                        descriptionIndex = dgcol.Index;

                if (descriptionIndex > -1)
                {
                    grid.Columns[descriptionIndex].Width = grid.Width - rowHeaderWidth - 50;
                    if (!(grid.Columns[descriptionIndex].Width > 0))
                        grid.Columns[descriptionIndex].Width = 100;
                }
            }
            catch
            {
            }
        }

        #region Members
        /// <summary>
        /// Pending rows are saved first. A new row is added to the view only when that save
        /// succeeds, so an invalid row blocks adding another one.
        /// </summary>
        public void AddTimeEntry()
        {
            if (saveEntries(true))
            {
                // AddNew creates a detached row in edit, filled with the column defaults set in
                // BindDataSetToDataGrid and CreateColumns. The row joins the table when its edit
                // ends, for example through validateRow.
                _dsExpenseSheet.Tables[0].DefaultView.AddNew();
            }                
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Removes the first selected row after a Yes/No question. An open cell editor is closed
        /// and the row edit ended first, so the grid is not in the middle of an edit when rows are
        /// deleted. The database delete follows in DefaultView_ListChanged. Any exception is
        /// swallowed.
        /// </summary>
        public void DeteteTimeEntry()
        {
            if (grid.SelectedDataRows.Length == 0)
                return;
            try
            {
                {
                    DataRowView rowView = grid.SelectedDataRows[0];
                    if (rowView.IsEdit)
                    {
                        CellContext currentCell = new CellContext(grid, grid.Selection.ActivePosition);
                        if (currentCell.Cell != null)
                        {
                            currentCell.EndEdit(false);
                        }
                        grid.EndEditingRow(true);
                    }
                    DataRow row = rowView.Row;
                    // If the user answers No, the row stays in place, but the edit ended above
                    // remains committed to the row.
                    if (MessageBox.Show(GetString("DeleteRecord"), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        grid.DeleteQuestionMessage = null;
                        grid.DeleteSelectedRows();
                    }
                }
            }
            catch { }
        }

        public bool DoSave()
        {
            return false;
        }

        public bool Save(object obj)
        {
            return false;
        }

        /// <summary>
        /// Reloads the grid unless the selected row is still in edit, in which case it returns
        /// without touching the data so the open edit is kept. The argument is not read; the date
        /// filters and the current user decide what is loaded.
        /// </summary>
        public void View(Solvetix.Core.Interfaces.IDomainObject domainObject)
        {
            if (grid.SelectedDataRows.Length > 0 && grid.SelectedDataRows[0].IsEdit)
                return;

            isViewCall = true;

            FillGridTableView();

            UpdateActionsStatus();
        }

        /// <summary>
        /// Resets the command states after a reload. Add depends on
        /// NavigationHelper.CustomersCount, Projects is shown and enabled, and Remove is shown but
        /// disabled until a row is entered. Tasks and Invoice are hidden, and the other commands
        /// are disabled. Only AddTimeEntry is checked for null before all the lookups.
        /// </summary>
        private void UpdateActionsStatus()
        {
            if (GUIHelper.Manager.Commands[Actions.AddTimeEntry.ToString()] != null)
            {
                GUIHelper.Manager.Commands[Actions.AddTimeEntry.ToString()].Enabled = NavigationHelper.CustomersCount > 0;
                GUIHelper.Manager.Commands[Actions.Projects.ToString()].Enabled = true;
                GUIHelper.Manager.Commands[Actions.Projects.ToString()].Visible = true;
                GUIHelper.Manager.Commands[Actions.Tasks.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.Tasks.ToString()].Visible = false;
                GUIHelper.Manager.Commands[Actions.ViewAllTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ViewCustomerTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ViewProjectTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ViewTaskTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ViewUser.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.ApproveTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.RemoveTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.RemoveTimeEntry.ToString()].Visible = true;
                GUIHelper.Manager.Commands[Actions.InvoiceTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.InvoiceTimeEntry.ToString()].Visible = false;
                GUIHelper.Manager.Commands[Actions.UndoChanges.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.Print.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.Export.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.Save.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.SaveGrid.ToString()].Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the editors, queries the rows for the date range, binds them and recalculates
        /// the totals. The editor fields must be assigned before BindDataSetToDataGrid, because
        /// CreateColumns attaches those same instances to the cells.
        /// </summary>
        private void FillGridTableView()
        {
            // Writes a timestamp to the console at each stage, giving rough timings for editor
            // setup, the query and binding.
            Console.WriteLine("----------------------------------------");
            Console.WriteLine(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());

            // Refilling the filter lists also selects 'All' in the customer, project and task
            // filters, so each reload resets them.
            updateFilters();

            // The user editor stores int ids taken from ObjectsTree.AllUsers. While a row is
            // selected, its list is replaced on drop-down by SecurityHelper.Users().
            cb_Users = new SourceGrid3.Cells.Editors.ComboBox(typeof(int), ObjectsTree.AllUsers, false, false);
            cb_Users.ConvertingObjectToValue += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Users_ConvertingObjectToValue);
            cb_Users.ConvertingValueToObject += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Users_ConvertingValueToObject);
            cb_Users.ConvertingValueToDisplayString += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Users_ConvertingValueToDisplayString);
            cb_Users.Control.DropDownOpen += new EventHandler(cb_Users_DropDownOpen);
            cb_Users.AllowNull = true;
            cb_Users.Control.ReadOnlyTextBox = true;
            cb_Users.NullDisplayString = "";

            // The customer editor's list is rebuilt and sorted by name on each drop-down, and
            // choosing 'Add New' opens AddCustomerForm. The last constructor argument is true only
            // for the built-in admin role.
            l_Customers = new SourceGrid3.Cells.Editors.ComboBox(typeof(int),
                                                                ObjectsTree.Customers, false,
                                                                NavigationHelper.CurrentUser.RoleId == ALBEZO.Common.Security.Roles.BUILT_IN_ADMIN);
            l_Customers.AddNewString = "Add New";
            l_Customers.ConvertingValueToDisplayString += new DevAge.ComponentModel.ConvertingObjectEventHandler(l_Customers_ConvertingValueToDisplayString);
            l_Customers.ConvertingObjectToValue += new DevAge.ComponentModel.ConvertingObjectEventHandler(l_Customers_ConvertingObjectToValue);
            l_Customers.ConvertingValueToObject += new DevAge.ComponentModel.ConvertingObjectEventHandler(l_Customers_ConvertingValueToObject);
            l_Customers.AllowNull = true;
            l_Customers.Control.ReadOnlyTextBox = true;
            // An empty customer shows '[Please Select]'. validateRow rejects a row that has no
            // CustomerID.
            l_Customers.NullDisplayString = "[Please Select]";
            l_Customers.Control.AddNewSelected += new EventHandler(Customer_AddNewSelected);
            l_Customers.Control.DropDownOpen += new EventHandler(Customers_DropDownOpen);

            // Control_DropDownOpen narrows the project list to the projects of the row's customer,
            // sorted by name. Choosing 'Add New' opens AddProjectForm with that customer
            // preselected.
            cb_Projects = new SourceGrid3.Cells.Editors.ComboBox(typeof(int),
                                                                ObjectsTree.Projects, false,
                                                                NavigationHelper.CurrentUser.RoleId == ALBEZO.Common.Security.Roles.BUILT_IN_ADMIN);

            cb_Projects.AddNewString = "Add New";
            cb_Projects.Control.ReadOnlyTextBox = true;
            cb_Projects.ConvertingObjectToValue += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Projects_ConvertingObjectToValue);
            cb_Projects.ConvertingValueToDisplayString += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Projects_ConvertingValueToDisplayString);
            cb_Projects.ConvertingValueToObject += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Projects_ConvertingValueToObject);
            cb_Projects.Control.DropDownOpen += new EventHandler(Control_DropDownOpen);
            cb_Projects.AllowNull = true;
            cb_Projects.NullDisplayString = "";
            cb_Projects.Control.AddNewSelected += new EventHandler(Projects_AddNewSelected);

            // cbTasks_DropDownOpen narrows the task list to the tasks of the row's project. 'Add
            // New' opens AddTaskForm with the row's customer and project.
            cb_Tasks = new SourceGrid3.Cells.Editors.ComboBox(typeof(int),
                                                                ObjectsTree.Tasks, false,
                                                                NavigationHelper.CurrentUser.RoleId == ALBEZO.Common.Security.Roles.BUILT_IN_ADMIN);


            cb_Tasks.AddNewString = "Add New";
            cb_Tasks.ConvertingValueToObject += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Tasks_ConvertingValueToObject);
            cb_Tasks.ConvertingObjectToValue += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Tasks_ConvertingObjectToValue);
            cb_Tasks.Control.DropDownOpen += new EventHandler(cbTasks_DropDownOpen);
            cb_Tasks.Control.AddNewSelected += new EventHandler(cbTasks_AddNew);
            cb_Tasks.AllowNull = true;
            cb_Tasks.Control.ReadOnlyTextBox = true;
            cb_Tasks.NullDisplayString = "";


            l_Customers.ConvertingValueToDisplayString += new DevAge.ComponentModel.ConvertingObjectEventHandler(l_Customers_ConvertingValueToDisplayString);

            Console.WriteLine(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());

            DataSet ds = new DataSet();
            OleDbCommand _cmdExpenseSheet;
            try
            {
                // Two flags choose one of four queries. IsCompletedShown picks between all entries
                // and enabled entries only, and the built-in admin role picks between every user's
                // entries and the current user's. For example, a non-admin user with completed
                // items hidden gets GetAllEnabledExpenseEntryForUser with @userID, @from and @to.
                if (Config.Instance.MainSettings.IsCompletedShown)
                {
                    if (NavigationHelper.CurrentUser.RoleId == ALBEZO.Common.Security.Roles.BUILT_IN_ADMIN)
                    {
                        _cmdExpenseSheet = new OleDbCommand(SQL.GetAllExpenseEntry);
                        // OleDb matches parameters by position, not by name, so the order of these
                        // Add calls must match the placeholders in each SQL text, and that order
                        // differs between the branches.
                        _cmdExpenseSheet.Parameters.Add("@from", System.Data.DbType.DateTime).Value = _fromFilter;
                        _cmdExpenseSheet.Parameters.Add("@to", System.Data.DbType.DateTime).Value = _toFilter;
                    }
                    else
                    {
                        _cmdExpenseSheet = new OleDbCommand(SQL.GetAllExpenseEntryForUser);
                        _cmdExpenseSheet.Parameters.Add("@userID", System.Data.DbType.Int64).Value = NavigationHelper.CurrentUser.UserId;
                        _cmdExpenseSheet.Parameters.Add("@from", System.Data.DbType.DateTime).Value = _fromFilter;
                        _cmdExpenseSheet.Parameters.Add("@to", System.Data.DbType.DateTime).Value = _toFilter;
                    }
                }
                else
                {
                    if (NavigationHelper.CurrentUser.RoleId == ALBEZO.Common.Security.Roles.BUILT_IN_ADMIN)
                    {
                        _cmdExpenseSheet = new OleDbCommand(SQL.GetAllEnabledExpenseEntry);
                        _cmdExpenseSheet.Parameters.Add("@from", System.Data.DbType.DateTime).Value = _fromFilter;
                        _cmdExpenseSheet.Parameters.Add("@to", System.Data.DbType.DateTime).Value = _toFilter;
                        // In this query the user id comes last, after both dates. In the per-user
                        // queries it comes first.
                        _cmdExpenseSheet.Parameters.Add("@userid", System.Data.DbType.Int64).Value = NavigationHelper.CurrentUser.UserId;
                    }
                    else
                    {
                        _cmdExpenseSheet = new OleDbCommand(SQL.GetAllEnabledExpenseEntryForUser);
                        _cmdExpenseSheet.Parameters.Add("@userID", System.Data.DbType.Int64).Value = NavigationHelper.CurrentUser.UserId;
                        _cmdExpenseSheet.Parameters.Add("@from", System.Data.DbType.DateTime).Value = _fromFilter;
                        _cmdExpenseSheet.Parameters.Add("@to", System.Data.DbType.DateTime).Value = _toFilter;
                    }
                }
                // From here on, the first table's columns are used by name: ExpenseLogID here, Qty
                // and Cost in the Amount expression, and the rest in CreateColumns and the
                // validators.
                ds = DataProvider.ExecuteDataset(_cmdExpenseSheet);

                // ExpenseLogID is made the primary key (the true argument), auto-incremented and
                // non-null. Rows added in the grid therefore get a local id at once, and
                // saveEntries later overwrites it with the id returned by the service.
                ds.Tables[0].Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] { ds.Tables[0].Columns["ExpenseLogID"] }, true));
                ds.Tables[0].Columns["ExpenseLogID"].AutoIncrement = true;
                ds.Tables[0].Columns["ExpenseLogID"].AllowDBNull = false;
                ds.Tables[0].Columns["ExpenseLogID"].Unique = true;

                // newEntries is cleared when the table is swapped, because the ids it holds belong
                // to rows of the previous load.
                this._dsExpenseSheet = ds;
                newEntries.Clear();

                Console.WriteLine(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());

                // Binding must come before calculateAmount, because calculateAmount reads its rows
                // through grid.DataSource.
                BindDataSetToDataGrid();

                calculateAmount();

                SetEnabledForInvoiced();
            }
            catch
            {
                throw;
            }

            Console.WriteLine(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());
            Console.WriteLine("----------------------------------------");
        }

        /// <summary>
        /// A picked User object is stored in the row as its UserId.
        /// </summary>
        private void cb_Users_ConvertingObjectToValue(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value is ALBEZO.Common.Security.User)
            {
                e.Value = ((ALBEZO.Common.Security.User)(object)e.Value).UserId;
            }
        }

        /// <summary>
        /// Turns a stored id into the user's display name. Null and ids that are not in AllUsers
        /// pass through unchanged.
        /// </summary>
        private void cb_Users_ConvertingValueToObject(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value != null && ObjectsTree.AllUsers.ContainsKey(e.Value))
            {
                e.Value = ((ALBEZO.Common.Security.User)ObjectsTree.AllUsers[e.Value]).DisplayName;
            }
        }

        /// <summary>
        /// The entry's key is the id of the user whose display name is shown.
        /// </summary>
        private void cb_Users_ConvertingValueToDisplayString(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value is DictionaryEntry)
            {
                e.Value = SecurityHelper.GetUserByID((int)((DictionaryEntry)e.Value).Key).DisplayName;
            }
        }


        private void cb_Users_AddNewSelected(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// While a row is selected, the drop-down list is replaced by the current result of
        /// SecurityHelper.Users(). With no selection the list is left as it is.
        /// </summary>
        private void cb_Users_DropDownOpen(object sender, EventArgs e)
        {

            if (grid.SelectedDataRows.Length > 0)
            {
                ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = SecurityHelper.Users();
            }
        }


        /// <summary>
        /// When the value is a DictionaryEntry, its Value is treated as a Customer and its company
        /// name is shown. Any other value passes through unchanged.
        /// </summary>
        private void l_Customers_ConvertingValueToDisplayString(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value is DictionaryEntry)
            {
                e.Value = ((Customer)((DictionaryEntry)e.Value).Value).CompanyName;
            }
        }

        /// <summary>
        /// A picked Customer object is stored in the row as its CustomerID.
        /// </summary>
        private void l_Customers_ConvertingObjectToValue(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value is Customer)
            {
                e.Value = ((Customer)(object)e.Value).CustomerID;
            }
        }

        /// <summary>
        /// Turns a stored customer id into the company name. Ids that are not in
        /// ObjectsTree.Customers pass through unchanged.
        /// </summary>
        private void l_Customers_ConvertingValueToObject(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value != null && ObjectsTree.Customers.ContainsKey(e.Value))
            {
                e.Value = ((Customer)ObjectsTree.Customers[e.Value]).CompanyName;
            }
        }

        /// <summary>
        /// A picked Project object is stored in the row as its ProjectID.
        /// </summary>
        private void cb_Projects_ConvertingObjectToValue(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value is Project)
            {
                e.Value = ((Project)(object)e.Value).ProjectID;
            }
        }

        private void cb_Projects_ConvertingValueToDisplayString(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
        }

        /// <summary>
        /// Projects are looked up in the flat AllProjects map. ObjectsTree.Projects is keyed by
        /// customer id and holds a list of projects for each customer.
        /// </summary>
        private void cb_Projects_ConvertingValueToObject(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value != null && ObjectsTree.AllProjects.ContainsKey(e.Value))
            {
                e.Value = ((Project)ObjectsTree.AllProjects[e.Value]).Name;
            }
        }

        /// <summary>
        /// Tasks are looked up in the flat AllTasks map. ObjectsTree.Tasks maps a project id to an
        /// ArrayList of that project's tasks.
        /// </summary>
        private void cb_Tasks_ConvertingValueToObject(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value != null && ObjectsTree.AllTasks.ContainsKey(e.Value))
            {
                e.Value = ((ALBEZO.BusinessLogic.Entities.Task)ObjectsTree.AllTasks[e.Value]).Title;
            }
        }

        private void cb_Tasks_ConvertingObjectToValue(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value is ALBEZO.BusinessLogic.Entities.Task)
            {
                e.Value = ((ALBEZO.BusinessLogic.Entities.Task)(object)e.Value).TaskID;
            }
        }

        /// <summary>
        /// Gives the list of the selected row's project tasks in ObjectsTree order, without
        /// sorting. A row with a null ProjectID, or a project with no tasks entry, gets a null
        /// list.
        /// </summary>
        private void cbTasks_DropDownOpen(object sender, EventArgs e)
        {
            if (grid.SelectedDataRows.Length > 0)
            {
                if (ObjectsTree.Tasks.ContainsKey(grid.SelectedDataRows[0].Row["ProjectID"]))
                {
                    ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = (ArrayList)ObjectsTree.Tasks[grid.SelectedDataRows[0].Row["ProjectID"]];
                }
                else
                    ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = null;
            }
        }

        /// <summary>
        /// When the dialog succeeds, only the filter lists are refreshed. The grid's customer
        /// editor picks up the new customer on its next drop-down, which reads
        /// ObjectsTree.Customers again. The shell is brought to the front whether or not the dialog
        /// was confirmed.
        /// </summary>
        private void Customer_AddNewSelected(object sender, EventArgs e)
        {
            AddCustomerForm newCustomerForm = new AddCustomerForm();
            if (newCustomerForm.ShowDialog() == DialogResult.OK)
            {
                updateFilters();
                if (grid.SelectedDataRows.Length == 0)
                    return;
                DataRowView rowView = grid.SelectedDataRows[0];
            }
            Shell.Instance.BringToFront();
        }

        /// <summary>
        /// Opens AddProjectForm with the current row's customer preselected, or -1 when the row has
        /// none. With no row selected it returns before showing any dialog.
        /// </summary>
        private void Projects_AddNewSelected(object sender, EventArgs e)
        {
            int customerID = -1;

            if (grid.SelectedDataRows.Length == 0)
                return;
            DataRowView rowView = grid.SelectedDataRows[0];

            if (rowView != null)
            {
                DataRow dr = rowView.Row;
                if (!dr["CustomerID"].Equals(DBNull.Value))
                {
                    customerID = (int)dr["CustomerID"];
                }
            }

            AddProjectForm newProjectForm = new AddProjectForm(ObjectsTree.Customers, customerID);
            if (newProjectForm.ShowDialog() == DialogResult.OK)
            {
                updateFilters();
            }
            Shell.Instance.BringToFront();
        }

        /// <summary>
        /// Works like Projects_AddNewSelected but also passes the row's project id. Each id that is
        /// null in the row is passed as -1, and the last argument is always -1.
        /// </summary>
        private void cbTasks_AddNew(object sender, EventArgs e)
        {
            int customerID = -1;
            int projectID = -1;

            if (grid.SelectedDataRows.Length == 0)
                return;
            DataRowView rowView = grid.SelectedDataRows[0];

            if (rowView != null)
            {
                DataRow dr = rowView.Row;
                if (!dr["CustomerID"].Equals(DBNull.Value))
                {
                    customerID = (int)dr["CustomerID"];
                }

                if (!dr["ProjectID"].Equals(DBNull.Value))
                {
                    projectID = (int)dr["ProjectID"];
                }
            }

            AddTaskForm newTaskForm = new AddTaskForm(ObjectsTree.Customers, ObjectsTree.Projects, ObjectsTree.Tasks, customerID, projectID, -1);

            if (newTaskForm.ShowDialog() == DialogResult.OK)
            {
                updateFilters();
            }

            Shell.Instance.BringToFront();
        }

        /// <summary>
        /// Builds a customer list sorted by name using insertion. Each customer is placed before
        /// the first entry whose CompanyName compares greater, so equal names keep the order in
        /// which they were met. For example, inserting 'Beta' into [Alpha, Gamma] stops at Gamma
        /// and gives [Alpha, Beta, Gamma]. Disabled customers are skipped unless completed items
        /// are shown.
        /// </summary>
        private void Customers_DropDownOpen(object sender, EventArgs e)
        {
            ArrayList customers = new ArrayList();

            foreach (object value in ObjectsTree.Customers.Values)
            {
                if (value is Customer && !Config.Instance.MainSettings.IsCompletedShown && !((Customer)value).IsEnabled)
                {
                    continue;
                }

                int i = 0;
                for (; i < customers.Count; i++)
                {
                    if (((Customer)customers[i]).CompanyName.CompareTo(((Customer)value).CompanyName) == 1)
                    {
                        break;
                    }
                }
                if (i < customers.Count) customers.Insert(i, value);
                else customers.Add(value);
            }
            ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = customers;
        }

        /// <summary>
        /// Sorts the projects of the selected row's customer by Name, using the same insertion
        /// method as Customers_DropDownOpen. The items are cleared first so no entries from a
        /// previous customer remain. A row whose customer has no entry in ObjectsTree.Projects gets
        /// a null list.
        /// </summary>
        private void Control_DropDownOpen(object sender, EventArgs e)
        {
            if (grid.SelectedDataRows.Length > 0)
            {
                if (((DevAge.Windows.Forms.ComboBoxTyped)sender).Items != null)
                    ((DevAge.Windows.Forms.ComboBoxTyped)sender).Items.Clear();
                if (ObjectsTree.Projects.ContainsKey(grid.SelectedDataRows[0].Row["CustomerID"]))
                {
                    ArrayList val = new ArrayList();

                    foreach (object value in (ArrayList)ObjectsTree.Projects[grid.SelectedDataRows[0].Row["CustomerID"]])
                    {
                        int i = 0;
                        for (; i < val.Count; i++)
                        {
                            if (((Project)val[i]).Name.CompareTo(((Project)value).Name) == 1)
                            {
                                break;
                            }
                        }
                        if (i < val.Count) val.Insert(i, value);
                        else val.Add(value);

                    }

                    ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = val;
                }
                else
                    ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = null;
            }
        }

        /// <summary>
        /// Amount is an expression column, so ADO.NET computes Qty * Cost and keeps the column
        /// read-only. For example, Qty 3 and Cost 12.50 give 37.50, and a null in either gives a
        /// null Amount. The column must be added before CreateColumns, which looks it up by name.
        /// </summary>
        private void BindDataSetToDataGrid()
        {
            _dsExpenseSheet.Tables[0].Columns.Add("Amount", typeof(Decimal));
            _dsExpenseSheet.Tables[0].Columns["Amount"].Expression = "Qty * Cost";
            CreateColumns(grid.Columns, _dsExpenseSheet.Tables[0].Columns);


            _dsExpenseSheet.Tables[0].DefaultView.AllowEdit = true;
            // Each reload hooks this handler on the view of the new table. Hooking happens before
            // the view is handed to the grid.
            _dsExpenseSheet.Tables[0].DefaultView.ListChanged += new ListChangedEventHandler(DefaultView_ListChanged);
            // New rows default to the current user, which satisfies the UserID check in
            // validateRow unless the user is later cleared.
            _dsExpenseSheet.Tables[0].Columns["UserID"].DefaultValue = NavigationHelper.CurrentUser.UserId;

            grid.DataSource = _dsExpenseSheet.Tables[0].DefaultView;
        }

        /// <summary>
        /// Reacts to changes in the bound view. It recalculates the totals when rows are added,
        /// changed or reset, and it sends deletes to the database. Each change outside a save
        /// disables the Save and SaveGrid commands.
        /// </summary>
        private void DefaultView_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (skipCheck) return;

            GUIHelper.Manager.Commands[Actions.Save.ToString()].Enabled = false;
            GUIHelper.Manager.Commands[Actions.SaveGrid.ToString()].Enabled = false;

            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                if (e.NewIndex != -1)
                {
                    _dsExpenseSheet.Tables[0].DefaultView[e.NewIndex].Row.ItemArray[11] = Config.Instance.MainSettings.IsBillable;
                }
                calculateAmount();
            }

            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // Perform the remove the following from the database here.
                DataSet deleteDataSet = _dsExpenseSheet.GetChanges(DataRowState.Deleted);
                // GetChanges returns null when no row is in the Deleted state, and then nothing is
                // sent to the database.
                if (deleteDataSet != null)
                {
                    // The table's own deleted rows, in the same order as the rows of the copy;
                    // each is accepted once the database has removed it.
                    ArrayList deletedRows = new ArrayList();
                    foreach (DataRow row in _dsExpenseSheet.Tables[0].Rows)
                        if (row.RowState == DataRowState.Deleted)
                            deletedRows.Add(row);
                    // revert table (required to see deleted rows in it
                    deleteDataSet.RejectChanges();

                    // RejectChanges has restored each copied row to its original values, so the
                    // service receives the entry's stored data. On success the matching table row
                    // is accepted, which removes it for good. If the entry is approved and cannot
                    // be deleted, a message is shown, every pending change in the DataSet is
                    // rejected, which restores the deleted rows and also undoes unsaved edits, and
                    // the loop stops.
                    for (int i = 0; i < deleteDataSet.Tables[0].Rows.Count; i++)
                    {
                        try
                        {
                            ExpenseEntryService.DeleteExpenseEntry(deleteDataSet.Tables[0].Rows[i]);
                            ((DataRow)deletedRows[i]).AcceptChanges();
                        }
                        catch (ALBEZO.DataFacade.Exceptions.AttemptOfEditApprovedObjectException)
                        {
                            MessageBox.Show(GetString("CannotDelete"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _dsExpenseSheet.RejectChanges();
                            break;
                        }
                    }
                    calculateAmount();
                }
            }
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                // Only ItemChanged events whose row data truly differs, or whose row has no
                // original version yet, trigger a recalculation.
                DataRow changedRow = ((DataView)sender)[e.NewIndex].Row;
                if (!changedRow.HasVersion(DataRowVersion.Original) || IsRowDataChanged(changedRow))
                {
                    calculateAmount();
                }
            }
            // A reset also happens when applyFilter assigns a new RowFilter. Because
            // calculateAmount sums only the rows visible in the view, the totals follow the
            // filter.
            if (e.ListChangedType == ListChangedType.Reset)
            {

                calculateAmount();
            }

        }

        /// <summary>
        /// Rebuilds the grid columns from scratch: a row header first, then one column for each
        /// field whose ExpensesColumnsSettings entry is Visible, in a fixed order. Widths come from
        /// the settings, except for the 35-pixel Invoiced and Approved columns. Each settings
        /// object is kept in the column's Tag so that Columns_ColumnWidthChanged can store resizes.
        /// Any exception is swallowed.
        /// </summary>
        private void CreateColumns(DataGridColumns columns, DataColumnCollection dataColumns)
        {
            try
            {
                columns.SuspendLayout();
                // Existing columns and hosted controls are cleared and EditingRow is reset,
                // because a reload binds a different table.
                if (columns.Count > 0)
                {
                    columns.Clear();
                    grid.ClearControls();
                    grid.EditingRow = 0;
                }

                CellClickEvent click = new CellClickEvent();

                SourceGrid3.Cells.Editors.TextBox memoEditor = new SourceGrid3.Cells.Editors.TextBox(typeof(string));
                memoEditor.Control.Multiline = true;

                grid.Columns.Insert(0, DataGridColumn.CreateRowHeader(grid));
                grid.Columns[0].Width = 10;

                System.Drawing.Color headerBackColor = System.Drawing.Color.FromArgb(242, 242, 242);

                DataColumn dataColumn;
                DataGridColumnAlternate col;
                ICellVirtual cell;

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.UserColumn.Visible)
                {
                    dataColumn = dataColumns["UserName"];
                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameUser"), cell, headerBackColor);
                    col.Width = 100;


                    // The user column shows UserID through cb_Users, which displays names.
                    // User_Validating also copies the chosen name into UserName.
                    dataColumn = dataColumns["UserID"];
                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
                    cell.Editor = cb_Users;
                    cell.Editor.Validating += new ValidatingCellEventHandler(User_Validating);
                    // As for the other combo and date columns, editing starts on F2 rather than on
                    // the first key typed.
                    cell.Editor.EditableMode = EditableMode.F2Key;

                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameUser"), cell, headerBackColor);

                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.UserColumn.Width;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.UserColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.CustomerColumn.Visible)
                {
                    // The customer column gets a plain view cell. Edits go through l_Customers and
                    // Customer_Validating, which clears the project and task when the customer
                    // changes.
                    dataColumn = dataColumns["CustomerID"];
                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
                    SourceGrid3.Cells.Views.Cell viewer = new SourceGrid3.Cells.Views.Cell();
                    cell.View = viewer;

                    cell.Editor = l_Customers;
                    cell.Editor.Validating += new ValidatingCellEventHandler(Customer_Validating);
                    cell.Editor.EditableMode = EditableMode.F2Key;

                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameCustomer"), cell, headerBackColor);
                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.CustomerColumn.Width;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.CustomerColumn;
                    columns.Insert(columns.Count, col);

                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.ProjectColumn.Visible)
                {
                    dataColumn = dataColumns["ProjectID"];
                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);

                    cell.Editor = cb_Projects;
                    cell.Editor.Validating += new ValidatingCellEventHandler(Project_Validating);
                    cell.Editor.EditableMode = EditableMode.F2Key;

                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameProject"), cell, headerBackColor);
                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.ProjectColumn.Width;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.ProjectColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.TaskColumn.Visible)
                {
                    dataColumn = dataColumns["TaskID"];
                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);

                    cell.Editor = cb_Tasks;
                    cell.Editor.Validating += new ValidatingCellEventHandler(Task_Validating);
                    cell.Editor.EditableMode = EditableMode.F2Key;

                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameTask"), cell, headerBackColor);
                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.TaskColumn.Width;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.TaskColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.DescriptionColumn.Visible)
                {
                    dataColumn = dataColumns["Description"];
                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
                    cell.AddController(click);

                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameDescription"), cell, headerBackColor);
                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.DescriptionColumn.Width;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.DescriptionColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.DateColumn.Visible)
                {
                    dataColumn = dataColumns["EntryDate"];

                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
                    // The date is shown as a two-digit year, month and day separated by colons.
                    cell.Format = "{0:yy:MM:dd}";
                    cell.Editor = new SourceGrid3.Cells.Editors.DateTimePicker();
                    // EntriDate_Validating can replace the chosen date. The picker's starting
                    // value comes from entryDate_default.
                    cell.Editor.Validating += new ValidatingCellEventHandler(EntriDate_Validating);
                    cell.Editor.EditableMode = EditableMode.F2Key;
                    ((SourceGrid3.Cells.Editors.DateTimePicker)cell.Editor).GetDefaultValue += new SourceGrid3.Cells.Editors.DateTimePicker.GetDefaultValueEventHandler(entryDate_default);
                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameDate"), cell, headerBackColor);
                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.DateColumn.Width;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.DateColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.QtyColumn.Visible)
                {
                    dataColumn = dataColumns["Qty"];

                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
                    // Qty and Cost feed the Amount expression. A new row defaults to Qty 1 and
                    // Cost 0.0, so it starts with an Amount of 0.
                    cell.Editor = new SourceGrid3.Cells.Editors.TextBoxNumeric(typeof(decimal));
                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameQty"), cell, headerBackColor);
                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.QtyColumn.Width;
                    col.DataColumn.DefaultValue = 1;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.QtyColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.CostColumn.Visible)
                {
                    dataColumn = dataColumns["Cost"];
                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
                    cell.Editor = new SourceGrid3.Cells.Editors.TextBoxCurrency(typeof(decimal));
                    cell.Editor.Validating += new ValidatingCellEventHandler(Amount_Validating);
                    cell.Editor.EditableMode = EditableMode.F2Key;
                    // The editor and the data column both default to 0.0, so a cost cell left
                    // untouched still gives a non-null Amount, which validateRow requires.
                    cell.Editor.DefaultValue = 0.0;
                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameCost"), cell, headerBackColor);
                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.CostColumn.Width;
                    col.DataColumn.DefaultValue = 0.0;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.CostColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.AmountColumn.Visible)
                {
                    // Amount has an editor but EnableEdit is false, and the data column is
                    // computed, so the column is for display only. It is formatted with two
                    // decimals.
                    dataColumn = dataColumns["Amount"];
                    cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumn);
                    cell.Editor = new SourceGrid3.Cells.Editors.TextBoxCurrency(typeof(decimal));
                    cell.Editor.EnableEdit = false;
                    cell.Format = "{0:F02}";
                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameAmount"), cell, headerBackColor);
                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.AmountColumn.Width;
                    col.DataColumn.DefaultValue = 0.0;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.AmountColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.BillableColumn.Visible)
                {
                    dataColumn = dataColumns["Billable"];
                    // The default for Billable follows the IsBillable setting at the time the
                    // columns are built. A setting changed later takes effect at the next reload.
                    dataColumn.DefaultValue = Config.Instance.MainSettings.IsBillable;
                    cell = new SourceGrid3.Cells.DataGrid.CheckBox(dataColumn);
                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameBillable"), cell, headerBackColor);
                    col.Width = GridSettingsManager.Instance.ExpensesColumnsSettings.BillableColumn.Width;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.BillableColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.InvoicedColumn.Visible)
                {
                    dataColumn = dataColumns["Invoiced"];
                    dataColumn.DefaultValue = false;
                    // Invoiced and Approved default to false. Custom cells show each state with
                    // its own localized tooltip.
                    cell = new InvoicedCell(dataColumn, GetString("InvoicedToolTip"), GetString("NotInvoicedToolTip"));
                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameInvoiced"), cell, headerBackColor);

                    // invoiced column resizing - disabled
                    (col.HeaderCell as SourceGrid3.Cells.Virtual.ColumnHeader).ResizeEnabled = false;

                    // Together with the disabled header resize, this keeps the Invoiced column at
                    // a fixed 35 pixels; Approved below does the same.
                    col.Width = 35;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.InvoicedColumn;
                    columns.Insert(columns.Count, col);
                }

                if (GridSettingsManager.Instance.ExpensesColumnsSettings.ApprovedColumn.Visible)
                {
                    dataColumn = dataColumns["Approved"];
                    dataColumn.DefaultValue = false;
                    cell = new ApprovedCell(dataColumn, GetString("ApprovedToolTip"), GetString("NotApprovedToolTip"));
                    col = new DataGridColumnAlternate(columns.Grid, dataColumn, GetString("ColumnNameApproved"), cell, headerBackColor);

                    // approved column resizing - disabled
                    (col.HeaderCell as SourceGrid3.Cells.Virtual.ColumnHeader).ResizeEnabled = false;

                    col.Width = 35;
                    col.Tag = GridSettingsManager.Instance.ExpensesColumnsSettings.ApprovedColumn;
                    columns.Insert(columns.Count, col);
                }
                columns.ResumeLayout();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Parsing the short time of today gives today's date at midnight, and that becomes the
        /// picker's starting value. The method then runs validateRow on the selected row, which may
        /// flag its Amount column and switch the Add and Remove commands.
        /// </summary>
        private void entryDate_default(object sender, SourceGrid3.Cells.Editors.GetDefaultValueEventArgs e)
        {
            e.Value = DateTime.Parse(DateTime.Today.ToShortTimeString());
            if (grid.SelectedDataRows.Length == 0)
                return;
            DataRowView rowView = grid.SelectedDataRows[0];
            DataRow k = rowView.Row;
            validateRow(k);
        }

        private void SetEnabledForInvoiced()
        {
        }

        /// <summary>
        /// Sums Amount over the rows visible in the default view, so the RowFilter applies, and
        /// splits the sum by the Billable flag. Rows with a null Amount are skipped, and a null
        /// Billable counts as not billable. For example, a billable row of 37.50 and a non-billable
        /// row of 10 report 37.50, 10.00 and 47.50 as currency strings.
        /// </summary>
        private string calculateAmount()
        {
            Decimal total_Billable = 0; // total would invoice
            Decimal total_NotBillable = 0; // total are not to invoice

            // Reads the table through grid.DataSource, so it can run only after
            // BindDataSetToDataGrid has set the data source.
            foreach (DataRowView row in grid.DataSource.Table.DefaultView)
            {
                if (row["Amount"] != DBNull.Value)
                {
                    if (row["Billable"] != DBNull.Value && (bool)row["Billable"])
                    {
                        total_Billable += Convert.ToDecimal(row["Amount"]);
                    }
                    else
                    {
                        total_NotBillable += Convert.ToDecimal(row["Amount"]);
                    }
                }
            }
            // Only the first three text slots of the event arguments are filled; the last three
            // are passed as empty strings.
            if (m_TotalChanged != null)
                m_TotalChanged(this, new TotalChangedEventArgs(String.Format("{0:c}", total_Billable),
                                                               String.Format("{0:c}", total_NotBillable),
                                                               String.Format("{0:c}", total_Billable + total_NotBillable),
                                                               String.Empty, String.Empty, String.Empty)
                                );


            return String.Format("{0}", total_Billable);
        }

        /// <summary>
        /// Checks the fields a save needs. CustomerID, UserID and EntryDate must be set, and Amount
        /// must be non-null, which with the Qty * Cost expression means both Qty and Cost are set.
        /// ProjectID and TaskID may be empty. On failure it flags the Amount column, disables Add
        /// and enables Remove.
        /// </summary>
        private bool validateRow(DataRow dr)
        {
            Object customerID = dr["CustomerID"];
            Object projectID = dr["ProjectID"];
            Object taskID = dr["TaskID"];
            Object userID = dr["UserID"];
            if (customerID == (object)DBNull.Value || userID == (object)DBNull.Value || dr["EntryDate"] == (object)DBNull.Value)
            {
                // The error is placed on Amount whichever field is missing, so the grid marks the
                // same column in every case.
                dr.SetColumnError("Amount", "Error");

                GUIHelper.Manager.Commands[Actions.AddTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.RemoveTimeEntry.ToString()].Enabled = true;
                return false;
            }
            if (dr["Amount"] == (object)DBNull.Value)
            {
                dr.SetColumnError("Amount", "Error");
                GUIHelper.Manager.Commands[Actions.AddTimeEntry.ToString()].Enabled = false;
                GUIHelper.Manager.Commands[Actions.RemoveTimeEntry.ToString()].Enabled = true;
                return false;
            }
            else
            {
                // Ending the edit of a detached row, such as a new grid row still in edit, adds it
                // to the table as Added, where saveEntries finds it.
                if (dr.RowState == DataRowState.Detached)
                    dr.EndEdit();

                return true;
            }
        }

        /// <summary>
        /// When the chosen user differs from the row's UserID, that user's display name is copied
        /// into UserName. The row is then validated again. This runs before the new value is
        /// stored, so validateRow sees the row's previous contents.
        /// </summary>
        private void User_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
            if (grid.SelectedDataRows.Length == 0)
                return;
            DataRowView rowView = grid.SelectedDataRows[0];
            DataRow k = rowView.Row;

            if (!k["UserID"].Equals(e.NewValue))
            {

                if (e.NewValue != null && ObjectsTree.AllUsers.ContainsKey(e.NewValue))
                {
                    grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["UserName"] = ((ALBEZO.Common.Security.User)ObjectsTree.AllUsers[e.NewValue]).DisplayName;
                }
            }
            validateRow(k);
        }

        /// <summary>
        /// For a known task id, copies the task title into the Task text column, even when the task
        /// has not changed, and then validates the row again.
        /// </summary>
        private void Task_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {


            if (grid.SelectedDataRows.Length == 0)
                return;
            DataRowView rowView = grid.SelectedDataRows[0];
            DataRow k = rowView.Row;

            if (e.NewValue != null && ObjectsTree.AllTasks.ContainsKey(e.NewValue))
            {
                grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["Task"] = ((ALBEZO.BusinessLogic.Entities.Task)ObjectsTree.AllTasks[e.NewValue]).Title;
            }
            validateRow(k);
        }

        /// <summary>
        /// When the project changes, TaskID and the Task text are cleared, because a task belongs
        /// to one project, and the new project's name is stored. Choosing null clears the task but
        /// leaves the Project text as it was.
        /// </summary>
        private void Project_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
            if (grid.SelectedDataRows.Length == 0)
                return;

            DataRowView rowView = grid.SelectedDataRows[0];
            DataRow k = rowView.Row;

            if (!k["ProjectID"].Equals(e.NewValue))
            {
                this.grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["TaskID"] = DBNull.Value;
                this.grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["Task"] = "";

                if (e.NewValue != null && ObjectsTree.AllProjects.ContainsKey(e.NewValue))
                {
                    this.grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["Project"] = ((Project)ObjectsTree.AllProjects[e.NewValue]).Name;
                }
            }
            validateRow(k);
        }

        /// <summary>
        /// A customer change cascades: the project and task ids and texts are cleared before the
        /// new company name is stored, so the row cannot keep a project that belongs to another
        /// customer. For example, switching from customer 5 to customer 7 empties ProjectID and
        /// TaskID.
        /// </summary>
        private void Customer_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
            if (grid.SelectedDataRows.Length == 0)
                return;
            DataRowView rowView = grid.SelectedDataRows[0];
            DataRow k = rowView.Row;

            if (!k["CustomerID"].Equals(e.NewValue))
            {

                this.grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["ProjectID"] = DBNull.Value;
                this.grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["TaskID"] = DBNull.Value;
                this.grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["Task"] = "";
                this.grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["Project"] = "";

                if (e.NewValue != null && ObjectsTree.Customers.ContainsKey(e.NewValue))
                {
                    this.grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["Customer"] = ((Customer)ObjectsTree.Customers[e.NewValue]).CompanyName;
                }
            }
            validateRow(k);
        }


        /// <summary>
        /// Runs only in the pro edition and only when validation has not already been cancelled.
        /// The chosen date is accepted when the licence flag is set or the date is not after
        /// InstallationDate. Otherwise a warning is shown and the date is replaced by
        /// InstallationDate. For example, a date one day after InstallationDate is replaced unless
        /// _isOK is true.
        /// </summary>
        private void EntriDate_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
            if (SecurityManager.IsProVersion())
            {
                if (e.Cancel) return;
                RenmeVio.Licensing.LicFile licence = (RenmeVio.Licensing.LicFile)SecurityHelper.Licence;
                bool _timeLimitIsOk = licence._isOK || licence.InstallationDate.CompareTo(e.NewValue) >= 0 ? true : false;
                if (!_timeLimitIsOk)
                {
                    string format = GetString("TimeLimit");
                    MessageBox.Show(String.Format(format, licence.InstallationDate.ToString()), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.NewValue = licence.InstallationDate;
                }
            }
        }

        private void Amount_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
        }


        /// <summary>
        /// Refills the customer, project and task filter lists with 'All' first and selects it, so
        /// each call resets all three filters. Projects from every customer follow in the project
        /// list. Tasks are added for each project item, in ObjectsTree order, because task sorting
        /// is off.
        /// </summary>
        public void updateFilters()
        {
            this.ucCustomer.Items.Clear();
            this.ucCustomer.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;

            this.ucProjects.Items.Clear();
            this.ucProjects.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;

            this.ucTasks.Items.Clear();
            this.ucTasks.SortStyle = Infragistics.Win.ValueListSortStyle.None;

            // The 'All' items carry a null DataValue, which applyFilter treats as no condition.
            this.ucCustomer.Items.Add(null, GetString("All"));
            this.ucProjects.Items.Add(null, GetString("All"));
            this.ucTasks.Items.Add(null, GetString("All"));

            this.ucCustomer.SelectedItem = this.ucCustomer.Items[0];
            this.ucProjects.SelectedItem = this.ucProjects.Items[0];
            this.ucTasks.SelectedItem = this.ucTasks.Items[0];

            foreach (int customerID in ObjectsTree.Customers.Keys)
            {
                // Disabled customers are hidden unless completed items are shown. Their projects
                // and tasks are still listed below.
                if (!Config.Instance.MainSettings.IsCompletedShown && !((Customer)ObjectsTree.Customers[customerID]).IsEnabled)
                    continue;
                // Inserting at index 1 keeps 'All' at the top, and the control's ascending
                // SortStyle handles the order of the names.
                this.ucCustomer.Items.Insert(1, customerID, ((Customer)ObjectsTree.Customers[customerID]).CompanyName);

            }

            foreach (ArrayList val in ObjectsTree.Projects.Values)
            {
                foreach (Project prj in val)
                    this.ucProjects.Items.Add(prj.ProjectID, prj.Name);
            }

            // Goes over the project items just added. The 'All' item is skipped because its
            // DataValue is null.
            foreach (Infragistics.Win.ValueListItem item in this.ucProjects.Items)
            {
                if (item.DataValue != null && ObjectsTree.Tasks.ContainsKey(item.DataValue))
                {
                    ArrayList tasks = (ArrayList)ObjectsTree.Tasks[item.DataValue];
                    foreach (ALBEZO.BusinessLogic.Entities.Task tsk in tasks)
                        this.ucTasks.Items.Add(tsk.TaskID, tsk.ToString());
                }
            }
        }

        /// <summary>
        /// Joins one equality term for each filter that has a non-null value, then adds a
        /// UserID&lt;&gt; term for each user who is not checked. For example, customer 4 and
        /// Billable True, with the users of ids 2 and 3 where only 2 is checked, gives
        /// (CustomerID=4) and (Billable=True) plus (UserID&lt;&gt;0) for the unchecked 'All' entry
        /// and (UserID&lt;&gt;3), with the user terms in hashtable order.
        /// </summary>
        private void applyFilter()
        {
            if (this._dsExpenseSheet == null || this._dsExpenseSheet.Tables.Count == 0) return;
            string filter = string.Empty;

            if (this.ucCustomer.SelectedItem != null && this.ucCustomer.SelectedItem.DataValue != null)
                filter = string.Format("(CustomerID={0})", this.ucCustomer.SelectedItem.DataValue.ToString());

            string _andValue = string.Empty;
            // _andValue becomes ' and ' as soon as any term exists, so the first term has no
            // leading connector and each later one has one.
            if (filter.Length > 0) _andValue = " and ";


            if (this.ucProjects.SelectedItem != null && this.ucProjects.SelectedItem.DataValue != null)
                filter = string.Format("{0}{1}(ProjectID={2})", filter, _andValue, this.ucProjects.SelectedItem.DataValue.ToString());

            if (filter.Length > 0) _andValue = " and ";


            if (this.ucTasks.SelectedItem != null && this.ucTasks.SelectedItem.DataValue != null)
                filter = string.Format("{0}{1}(TaskID={2})", filter, _andValue, this.ucTasks.SelectedItem.DataValue.ToString());

            if (filter.Length > 0) _andValue = " and ";


            if (this.ucBillable.SelectedItem != null && this.ucBillable.SelectedItem.DataValue != null)
                filter = string.Format("{0}{1}(Billable={2})", filter, _andValue, this.ucBillable.SelectedItem.DataValue.ToString());

            if (filter.Length > 0) _andValue = " and ";


            if (this._uceApproved.SelectedItem != null && this._uceApproved.SelectedItem.DataValue != null)
                filter = string.Format("{0}{1}(Approved={2})", filter, _andValue, this._uceApproved.SelectedItem.DataValue.ToString());

            if (filter.Length > 0) _andValue = " and ";


            if (this._uceInvoiced.SelectedItem != null && this._uceInvoiced.SelectedItem.DataValue != null)
                filter = string.Format("{0}{1}(Invoiced={2})", filter, _andValue, this._uceInvoiced.SelectedItem.DataValue.ToString());

            // The user map is rebuilt here from ObjectsTree.AllUsers, replacing the list the
            // constructor built from SecurityHelper.Users().
            users.Clear();
            users.Add(GetString("All"), 0);

            foreach (object t in ObjectsTree.AllUsers.Values)
            {
                ALBEZO.Common.Security.User user = (ALBEZO.Common.Security.User)t;
                if (!users.ContainsKey(user.DisplayName))
                {
                    users.Add(user.DisplayName, user.UserId);
                }
            }

            // A copy of the map is reduced to the users who are not checked. Checked items must be
            // User objects and are matched by DisplayName.
            Hashtable htUsers = (Hashtable)users.Clone();
            bool isAllUsersSelected = false;
            foreach (object t in _clbUsers.CheckedItems)
            {
                ALBEZO.Common.Security.User user = (ALBEZO.Common.Security.User)t;
                if (htUsers.ContainsKey(user.DisplayName))
                {
                    // Checking the entry whose name maps to 0, the 'All' item, turns off user
                    // filtering entirely.
                    if ((int)users[user.DisplayName] == 0) isAllUsersSelected = true;
                    htUsers.Remove(user.DisplayName);
                }
            }

            if (!isAllUsersSelected)
            {
                foreach (string key in htUsers.Keys)
                {
                    if (filter.Length > 0) _andValue = " and ";
                    filter = string.Format("{0}{1}(UserID<>{2})", filter, _andValue, users[key]);
                }
            }

            // The filter only narrows the rows already loaded for the date range; it does not
            // query the database again.
            this._dsExpenseSheet.Tables[0].DefaultView.RowFilter = filter;

        }

        /// <summary>
        /// Subscribes the filter controls. Billable, Invoiced and Approved share one handler that
        /// just reapplies the filter. Calling this twice without RemoveHandlers in between makes
        /// each change run its handler twice.
        /// </summary>
        public void SetHandlers()
        {
            this.ucCustomer.ValueChanged += new System.EventHandler(this.ucCustomer_ValueChanged);
            this.ucProjects.ValueChanged += new System.EventHandler(this.ucProject_ValueChanged);
            this.ucTasks.ValueChanged += new System.EventHandler(this.ucTasks_ValueChanged);
            this.ucBillable.ValueChanged += new System.EventHandler(this.ucBillable_ValueChanged);
            this._uceInvoiced.ValueChanged += new System.EventHandler(this.ucBillable_ValueChanged);
            this._uceApproved.ValueChanged += new System.EventHandler(this.ucBillable_ValueChanged);
            this._clbUsers.SelectedIndexChanged += new System.EventHandler(this._clbUsers_SelectedIndexChanged);
        }

        /// <summary>
        /// Removing with new delegate instances works because delegates for the same method and
        /// target compare equal.
        /// </summary>
        public void RemoveHandlers()
        {
            this.ucCustomer.ValueChanged -= new System.EventHandler(this.ucCustomer_ValueChanged);
            this.ucProjects.ValueChanged -= new System.EventHandler(this.ucProject_ValueChanged);
            this.ucTasks.ValueChanged -= new System.EventHandler(this.ucTasks_ValueChanged);
            this.ucBillable.ValueChanged -= new System.EventHandler(this.ucBillable_ValueChanged);
            this._uceInvoiced.ValueChanged -= new System.EventHandler(this.ucBillable_ValueChanged);
            this._uceApproved.ValueChanged -= new System.EventHandler(this.ucBillable_ValueChanged);
            this._clbUsers.SelectedIndexChanged -= new System.EventHandler(this._clbUsers_SelectedIndexChanged);
        }

        /// <summary>
        /// The handlers are detached while the project and task lists are rebuilt, so resetting
        /// their selections to 'All' does not re-enter these handlers, and they are attached again
        /// at the end. A chosen customer narrows the lists to its projects and their tasks, each
        /// inserted at index 1. Choosing 'All' leaves the lists as they are and only reapplies the
        /// filter.
        /// </summary>
        private void ucCustomer_ValueChanged(object sender, System.EventArgs e)
        {
            RemoveHandlers();
            if (this.ucCustomer.SelectedItem != null && this.ucCustomer.SelectedItem.DataValue != null)
            {
                ArrayList aList = (ArrayList)ObjectsTree.Projects[this.ucCustomer.SelectedItem.DataValue];
                this.ucProjects.Items.Clear();
                this.ucProjects.Items.Add(null, GetString("All"));
                this.ucProjects.SelectedItem = this.ucProjects.Items[0];
                this.ucTasks.Items.Clear();
                this.ucTasks.Items.Add(null, GetString("All"));
                this.ucTasks.SelectedItem = this.ucTasks.Items[0];
                foreach (Project p in aList)
                {
                    this.ucProjects.Items.Insert(1, p.ProjectID, p.Name);
                    ArrayList tasks = (ArrayList)ObjectsTree.Tasks[p.ProjectID];
                    foreach (ALBEZO.BusinessLogic.Entities.Task task in tasks)
                        this.ucTasks.Items.Insert(1, task.TaskID, task.ToString());
                }
            }
            this.applyFilter();
            SetHandlers();
        }

        /// <summary>
        /// A chosen project narrows the task list to that project's tasks. Going back to 'All'
        /// rebuilds the task list from all the projects of the selected customer, or leaves it
        /// unchanged when the customer filter is also 'All'.
        /// </summary>
        private void ucProject_ValueChanged(object sender, EventArgs e)
        {
            RemoveHandlers();
            if (this.ucProjects.SelectedItem != null && this.ucProjects.SelectedItem.DataValue != null)
            {
                ArrayList aList = (ArrayList)ObjectsTree.Tasks[this.ucProjects.SelectedItem.DataValue];
                ucTasks.Items.Clear();
                this.ucTasks.Items.Add(null, GetString("All"));
                this.ucTasks.SelectedItem = this.ucTasks.Items[0];
                foreach (ALBEZO.BusinessLogic.Entities.Task t in aList)
                    this.ucTasks.Items.Insert(1, t.TaskID, t.ToString());
            }
            else
            {
                if (this.ucCustomer.SelectedItem != null && this.ucCustomer.SelectedItem.DataValue != null)
                {
                    ArrayList aList = (ArrayList)ObjectsTree.Projects[this.ucCustomer.SelectedItem.DataValue];
                    ucTasks.Items.Clear();
                    this.ucTasks.Items.Add(null, GetString("All"));
                    foreach (Project p in aList)
                    {
                        ArrayList a = (ArrayList)ObjectsTree.Tasks[p.ProjectID];
                        foreach (ALBEZO.BusinessLogic.Entities.Task t in a)
                            this.ucTasks.Items.Insert(1, t.TaskID, t.ToString());
                    }
                }
            }
            this.applyFilter();
            SetHandlers();
        }

        /// <summary>
        /// Task, billable, invoiced, approved and user changes need no cascading lists, so they
        /// only reapply the filter.
        /// </summary>
        private void ucTasks_ValueChanged(object sender, System.EventArgs e)
        {
            this.applyFilter();
        }

        private void ucBillable_ValueChanged(object sender, System.EventArgs e)
        {
            this.applyFilter();
        }

        private void _clbUsers_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            applyFilter();
        }
        #endregion

        #region Events
        /// <summary>
        /// Backing delegate for TotalChanged, invoked directly by calculateAmount. Being protected,
        /// it can also be invoked by derived classes.
        /// </summary>
        protected TimeSheetPresenter.TotalChangedEventHandler m_TotalChanged;

        public event TimeSheetPresenter.TotalChangedEventHandler TotalChanged
        {
            add
            {
                m_TotalChanged += value;
            }
            remove
            {
                m_TotalChanged -= value;
            }
        }

        /// <summary>
        /// Writes every pending row to the database, inserting Added rows and updating Modified
        /// ones whose data columns really differ. It returns false, leaving later rows unsaved, as
        /// soon as one row fails validateRow or cannot be inserted. skipCheck stays true for the whole pass, so
        /// ListChanged events raised by AcceptChanges and RejectChanges here do not recalculate or
        /// re-enter the save logic. Every return path must reset it to false.
        /// </summary>
        public bool saveEntries(bool showMessage)
        {
            skipCheck = true;
            // With nothing loaded there is nothing to save, and that counts as success.
            if (_dsExpenseSheet == null || _dsExpenseSheet.Tables.Count == 0) { skipCheck = false; return true; }
            DateTime EntryDate;

            // Perform the 'INSERT' and 'UPDATE' for the rows here
            for (int i = 0; i < _dsExpenseSheet.Tables[0].Rows.Count; ++i)
            {
                DataRow dr = _dsExpenseSheet.Tables[0].Rows[i];

                if (dr.RowState == DataRowState.Added)
                {
                    // newEntries holds the ids already inserted during this load. An Added row
                    // whose id is listed is skipped so it is not inserted twice. A null
                    // ExpenseLogID is looked up as -1.
                    int id = dr["ExpenseLogID"] == DBNull.Value ? -1 : (int)dr["ExpenseLogID"];
                    if (newEntries.ContainsKey(id)) continue;

                    if (!validateRow(dr))
                    {
                        skipCheck = false;
                        return false;
                    }
                    object customerID = dr["CustomerID"];
                    object projectID = dr["ProjectID"];
                    object taskID = dr["TaskID"];
                    object sDescription = dr["Description"];
                    object userID = dr["UserID"];
                    // UserID and CustomerID are cast to int directly, because validateRow has just
                    // confirmed that both are non-null.
                    int iUserID = (int)userID;
                    int iCustomerID = (int)customerID;
                    string sDescr = string.Empty;
                    if (sDescription != DBNull.Value)
                    {
                        sDescr = (string)sDescription;
                    }

                    // Inserts drop the time of day by subtracting the hours, minutes, seconds and
                    // milliseconds; for example, 14:30:05.250 becomes 00:00:00.000 on the same
                    // day. Updates below send EntryDate with its time unchanged.
                    EntryDate = (DateTime)dr["EntryDate"];
                    DateTime currEntryDate = EntryDate.AddHours(-EntryDate.Hour);
                    currEntryDate = currEntryDate.AddMinutes(-EntryDate.Minute);
                    currEntryDate = currEntryDate.AddSeconds(-EntryDate.Second);
                    currEntryDate = currEntryDate.AddMilliseconds(-EntryDate.Millisecond);
                    Decimal cost = Convert.ToDecimal(dr["Cost"]);
                    Decimal qty = Convert.ToDecimal(dr["Qty"]);
                    // A null Billable falls back to the IsBillable setting, in both the insert and
                    // the update branch.
                    bool billable = (dr["Billable"] == DBNull.Value ? Config.Instance.MainSettings.IsBillable : (bool)dr["Billable"]);

                    try
                    {
                        // projectID and taskID are passed as objects, so DBNull reaches the
                        // service for an entry without a project or task.
                        ALBEZO.BusinessLogic.Entities.ExpenseEntry expnse = ExpenseEntryService.AddNewExpenseEntry(0, iUserID, iCustomerID, projectID,
                            0, taskID, sDescr, qty, cost, currEntryDate, billable);
                        dr["UserID"] = iUserID;

                        // The id returned by the service replaces the local auto-increment id,
                        // under ExpenseLogID, or under ExpenseEntryID when the table has no
                        // ExpenseLogID column. AcceptChanges then marks the row Unchanged, so
                        // later passes leave it alone.
                        if (dr.Table.Columns.Contains("ExpenseLogID"))
                        {
                            if (expnse != null)
                            {
                                dr["ExpenseLogID"] = expnse.ID;
                            }
                        }
                        else if (expnse != null)
                        {
                            dr["ExpenseEntryID"] = expnse.ID;
                        }
                        newEntries.Add(expnse.ID, expnse.ID);
                        dr.AcceptChanges();
                    }
                    catch
                    {
                        skipCheck = false;
                        return false;
                    }
                    GUIHelper.Manager.Commands[Actions.Save.ToString()].Enabled = false;
                    GUIHelper.Manager.Commands[Actions.SaveGrid.ToString()].Enabled = false;
                }
                else if ((dr.RowState == DataRowState.Modified) && IsRowDataChanged(dr))
                {
                    if (!validateRow(dr))
                    {
                        skipCheck = false;
                        return false;
                    }

                    // the DataRow was modified
                    try
                    {
                        object customerID = dr["CustomerID"];
                        object projectID = dr["ProjectID"];
                        object taskID = dr["TaskID"];
                        object sDescription = dr["Description"];
                        object userID = dr["UserID"];
                        int iCustomerID = (int)customerID;
                        int iUserID = (int)userID;
                        string sDescr = string.Empty;
                        if (sDescription != DBNull.Value)
                        {
                            sDescr = (string)sDescription;
                        }

                        EntryDate = (DateTime)dr["EntryDate"];
                        Decimal cost = Convert.ToDecimal(dr["Cost"]);
                        Decimal qty = Convert.ToDecimal(dr["Qty"]);
                        bool billable = (dr["Billable"] == DBNull.Value ? Config.Instance.MainSettings.IsBillable : (bool)dr["Billable"]);

                        // Without an ExpenseLogID column the update is sent with id 0.
                        int expenseEntryID = 0;
                        if (dr.Table.Columns.Contains("ExpenseLogID"))
                            expenseEntryID = (int)dr["ExpenseLogID"];

                        bool approved = false;
                        if (dr["Approved"] != DBNull.Value)
                            approved = (bool)dr["Approved"];

                        // The Approved flag is sent back as it was read, and a null flag is sent
                        // as false.
                        ExpenseEntry entry = new ExpenseEntry(expenseEntryID, iUserID, iCustomerID, projectID, 0, taskID, EntryDate, sDescr, cost, qty, billable, approved);
                        ExpenseEntryService.UpdateExpenseEntryInfo(entry);

                        GUIHelper.Manager.Commands[Actions.Save.ToString()].Enabled = false;
                        GUIHelper.Manager.Commands[Actions.SaveGrid.ToString()].Enabled = false;
                    }
                    catch (ALBEZO.DataFacade.Exceptions.AttemptOfEditApprovedObjectException)
                    {
                        MessageBox.Show(GetString("CannotUpdate"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        dr.RejectChanges();
                    }
                }
            }

            skipCheck = false;
            return true;
        }
        /// <summary>
        /// Compares current and original values column by column and returns true at the first
        /// difference. It needs an Original version, so callers check the row state or HasVersion
        /// before calling it.
        /// </summary>
        private bool IsRowDataChanged(DataRow dr)
        {
            foreach (DataColumn column in dr.Table.Columns)
            {
                if (IsColumnDataColumn(column))
                {
                    // Equals on boxed values compares by value, and DBNull equals DBNull, so a
                    // column that is null in both versions counts as unchanged.
                    if (!dr[column].Equals(dr[column, DataRowVersion.Original]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A column counts as data unless its extended properties carry the ItemsOperationsPane
        /// selected-column flag set to true. A missing flag or a false flag both mean data.
        /// </summary>
        private bool IsColumnDataColumn(DataColumn column)
        {
            if (!column.ExtendedProperties.ContainsKey(ItemsOperations.ItemsOperationsPane.SelectedColumnExtendedPropertiesName) ||
                !(bool)column.ExtendedProperties[ItemsOperations.ItemsOperationsPane.SelectedColumnExtendedPropertiesName])
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Checks the Added rows and then the Modified rows with validateRow, working on copies
        /// from GetChanges. It returns false at the first invalid row or on any exception. Column
        /// errors land on the copies, but the command states that validateRow switches are shared
        /// with the grid.
        /// </summary>
        public bool Validate()
        {
            if (_dsExpenseSheet == null) return true;
            try
            {
                DataSet changedData = _dsExpenseSheet.GetChanges(DataRowState.Added);

                if (changedData != null)
                {
                    for (int i = 0; i < changedData.Tables[0].Rows.Count; ++i)
                    {
                        DataRow dr = changedData.Tables[0].Rows[i];

                        if (!validateRow(dr)) return false;
                    }
                }

                changedData = _dsExpenseSheet.GetChanges(DataRowState.Modified);
                if (changedData != null)
                {
                    for (int i = 0; i < changedData.Tables[0].Rows.Count; ++i)
                    {
                        DataRow dr = changedData.Tables[0].Rows[i];

                        if (!validateRow(dr)) return false;
                    }
                }

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Persisting here only validates; rows are written by saveEntries.
        /// </summary>
        public bool Persist()
        {
            return Validate();
        }

        /// <summary>
        /// The new width is stored in the ColumnSettings kept in the column's Tag, so the next
        /// CreateColumns uses it. The row header has no Tag and is ignored.
        /// </summary>
        private void Columns_ColumnWidthChanged(object sender, ColumnInfoEventArgs e)
        {
            if (e.Column.Tag != null && e.Column.Tag is ALBEZO.Common.ColumnSettings)
            {
                ((ALBEZO.Common.ColumnSettings)e.Column.Tag).Width = e.Column.Width;
            }
        }
        #endregion

        /// <summary>
        /// Ids of the rows inserted since the last load, stored as both key and value. saveEntries
        /// adds to it and FillGridTableView clears it.
        /// </summary>
        private Hashtable newEntries = new Hashtable();
    }
}
