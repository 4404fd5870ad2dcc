/*
 * Shows expense entries in a grid and keeps them in step with ExpenseEntryService.
 * FillGridTableView loads the rows for a period into _dsExpenseSheet, adds a computed Amount
 * column, and binds the table's default view to the grid. Combo-box editors for user, customer,
 * project and task turn entity objects into int IDs and IDs into display text. New and modified
 * rows are sent by saveEntries, which runs before the focused row changes and before AddTimeEntry
 * adds a row; deletions are sent from the view's ListChanged handler. The skipCheck flag mutes
 * that handler during a save, and billable and non-billable totals go out through TotalChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using RenmeVio.Licensing;
using DevAge.ComponentModel;
using DevAge.ComponentModel.Validator;
using DevAge.Drawing;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;
using ALBEZO.Controls;
using ALBEZO.Controls.Grid;
using ALBEZO.DataFacade.Exceptions;
using ALBEZO.Localization;
using ALBEZO.Math;
using ALBEZO.Math.Interfaces;
using static ALBEZO.DataFacade.Gateway;
using SourceGrid3;
using SourceGrid3.Cells;
using SourceGrid3.Cells.Editors;
using SourceGrid3.Cells.Views;
using SourceGrid3.Cells.Controllers;
using SourceGrid3.Utils;
using Solvetix.Core;

namespace ALBEZO.Modules.Expenses
{
    public partial class ExpenseSheetPresenter : Control
    {
        /// <summary>
        /// Several tags also serve as DataTable column names read directly in this class. Amount is
        /// the computed column added in BindDataSetToDataGrid, while quantity is always read
        /// through the column "Quantity", not through QtyColumnsTag.
        /// </summary>
        private const string UserColumnTag = "User";
        private const string CustomerColumnTag = "Customer";
        private const string ProjectColumnTag = "Project";
        private const string TaskColumnTag = "Task";
        private const string DescriptionColumnTag = "Description";
        private const string DateColumnsTag = "EntryDate";
        private const string QtyColumnsTag = "Qty";
        private const string CostColumnsTag = "Cost";
        private const string AmountColumnsTag = "Amount";
        private const string BillableColumnsTag = "Billable";
        private const string InvoicedColumnTag = "Invoiced";
        private const string ApprovedColumnsTag = "Approved";

        public bool isViewCall=false;

        /// <summary>
        /// Raised when an add-new dialog for a customer, project or task closes with OK, so a
        /// listener can reload the lookup lists the editors read from.
        /// </summary>
        public event EventHandler ServiceObjectAdded;

        /// <summary>
        /// Looks up localized text keyed by this presenter's type and the given resource name.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ExpenseSheetPresenter), name);
        }

        private ALBEZO.Controls.Grid.BaseGrid grid;

        /// <summary>
        /// Starts as a DataSet with no tables, so AddTimeEntry needs a prior View call. Each load
        /// replaces it, and Tables[0] is the expense table in every method below.
        /// </summary>
        private DataSet _dsExpenseSheet = new DataSet();

        /// <summary>
        /// Rebuilt on each load. The customer editor lists ObjectsTree.Customers, keyed by customer
        /// ID. ObjectsTree.Projects and ObjectsTree.Tasks are read per customer ID and per project
        /// ID, each entry holding an ArrayList. AllProjects and AllTasks map a single ID to its
        /// entity.
        /// </summary>
        private SourceGrid3.Cells.Editors.ComboBox cb_Users;
        private SourceGrid3.Cells.Editors.ComboBox l_Customers;
        private SourceGrid3.Cells.Editors.ComboBox cb_Projects;
        private SourceGrid3.Cells.Editors.ComboBox cb_Tasks;

        /// <summary>
        /// True only while saveEntries runs, so the ListChanged events caused by writing IDs,
        /// timestamps and AcceptChanges do not re-run deletes, totals or command disabling.
        /// saveEntries resets it before each return and before rethrowing.
        /// </summary>
        private bool skipCheck = false;

        /// <summary>
        /// IDs of entries inserted since the last load, used as both key and value. saveEntries
        /// skips Added rows whose ExpenseLogID is already here, and FillGridTableView clears it
        /// with each new table.
        /// </summary>
        System.Collections.Hashtable newEntries = new Hashtable();

        //billing support
        private IBillingService BillingService = new ALBEZO.Math.BillingService();

        #region constructor
        /// <summary>
        /// Turns off the grid's own Delete-key handling so Escape in grid_KeyDown takes that role.
        /// Leaving a row triggers a save, and entering a row updates the delete command. Both the
        /// invoice and the approve flags start enabled.
        /// </summary>
        public ExpenseSheetPresenter(ALBEZO.Controls.Grid.BaseGrid grd)
        {
            IsInvoiceEnabled = true;
            IsApproveEnabled = true;
            grid = grd;
            grid.DeleteRowsWithDeleteKey = false;
            grid.KeyDown += new GridKeyEventHandler(grid_KeyDown);
            grid.Selection.FocusRowLeaving += new SourceGrid3.RowCancelEventHandler(Selection_FocusRowLeaving);
            grid.Selection.FocusRowEntered += new RowEventHandler(Selection_FocusRowEntered);
            grid.DefaultColumnSettings = DefaultExpensesGridsSettings;
        }
        #endregion

        public void LoadGridLayoutFromXml(string xml)
        {
            grid.LoadGridLayoutFromXml(xml);
        }
        public string SaveGridLayoutToXml()
        {
            return grid.SaveGridLayoutToXml();
        }
        #region setting (permissions)
        /// <summary>
        /// A new list is built on each read. Each entry passes ColumnSettings a tag, two flags, a
        /// role list, an edition list and a width. User and Invoiced list only Administrator, while
        /// the others also list default(Roles). Invoiced and Approved leave out the Individual
        /// edition.
        /// </summary>
        private List<ColumnSettings> DefaultExpensesGridsSettings
        {
            get
            {
                List<ColumnSettings> budgetsGridColumns = new List<ColumnSettings>();

                budgetsGridColumns.Add(new ColumnSettings(UserColumnTag, false, false, new Roles[] { Roles.Administrator }, new Versions[] { Versions.Professional, Versions.Enterprise }, 100));
                budgetsGridColumns.Add(new ColumnSettings(CustomerColumnTag, true, true, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Professional, Versions.Enterprise, Versions.Individual }, 100));
                budgetsGridColumns.Add(new ColumnSettings(ProjectColumnTag, false, true, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Professional, Versions.Enterprise, Versions.Individual }, 100));
                budgetsGridColumns.Add(new ColumnSettings(TaskColumnTag, false, true, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Professional, Versions.Enterprise, Versions.Individual }, 100));
                budgetsGridColumns.Add(new ColumnSettings(DescriptionColumnTag, false, true, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Professional, Versions.Enterprise, Versions.Individual }, 150));
                budgetsGridColumns.Add(new ColumnSettings(DateColumnsTag, true, true, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Professional, Versions.Enterprise, Versions.Individual }, 75));
                budgetsGridColumns.Add(new ColumnSettings(QtyColumnsTag, true, true, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Professional, Versions.Enterprise, Versions.Individual }, 75));
                budgetsGridColumns.Add(new ColumnSettings(CostColumnsTag, true, true, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Professional, Versions.Enterprise, Versions.Individual }, 75));
                budgetsGridColumns.Add(new ColumnSettings(AmountColumnsTag, false, true, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Professional, Versions.Enterprise, Versions.Individual }, 50));
                budgetsGridColumns.Add(new ColumnSettings(BillableColumnsTag, false, true, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Individual, Versions.Enterprise, Versions.Professional }, 50));
                budgetsGridColumns.Add(new ColumnSettings(InvoicedColumnTag, false, false, new Roles[] { Roles.Administrator }, new Versions[] { Versions.Enterprise, Versions.Professional }, 35));
                budgetsGridColumns.Add(new ColumnSettings(ApprovedColumnsTag, false, false, new Roles[] { Roles.Administrator, default(Roles) }, new Versions[] { Versions.Enterprise, Versions.Professional }, 35));

                return budgetsGridColumns;
            }
        }

        /// <summary>
        /// Passes the filter straight to the grid; the filter's attributes name the data source
        /// fields it applies to.
        /// </summary>
        public void ApplyFilter(ExpensesGridFilter filter)
        {
            grid.ApplyFilter(filter);
        }

        /// <summary>
        /// Set true in the constructor and cleared by ResolveInvoiceDependency. Nothing in this
        /// class sets it back to true.
        /// </summary>
        private bool IsInvoiceEnabled
        {
            get;
            set;
        }
        public void ResolveInvoiceDependency()
        {
            IsInvoiceEnabled = false;
        }

        /// <summary>
        /// Set true in the constructor and cleared by ResolveApproveOperationDependency. Nothing in
        /// this class sets it back to true.
        /// </summary>
        private bool IsApproveEnabled
        {
            get;
            set;
        }
        public void ResolveApproveOperationDependency()
        {
            IsApproveEnabled = false;
        }

        /// <summary>
        /// Copies nothing and raises the event only when at least one handler is attached.
        /// </summary>
        private void OnServiceObjectAdded(EventArgs e)
        {
            if (ServiceObjectAdded != null)
                ServiceObjectAdded(this, e);
        }

        #endregion 

        /// <summary>
        /// Escape acts on the first selected row. A Modified row has its edit cancelled, and an
        /// Added or Detached row is ended and deleted without a confirmation prompt. An Unchanged
        /// row is left alone, but the key is still marked handled whenever a row is selected.
        /// </summary>
        private void grid_KeyDown(SourceGrid3.GridVirtual sender, System.Windows.Forms.KeyEventArgs e)
        {
            //hide realization of deleting by pressing del key. Realized delete As Escape key
            if (!e.Handled && e.KeyCode == Keys.Escape)
            {
                if (grid.SelectedDataRows.Length > 0)
                {
                    DataRowView drv = grid.SelectedDataRows[0];

                    if (drv.Row.RowState == DataRowState.Modified)
                    {
                        drv.CancelEdit();
                    }
                    else if (drv.Row.RowState == DataRowState.Added || drv.Row.RowState == DataRowState.Detached)
                    {
                        // Ends the row edit before deleting, so a row just created by AddNew is
                        // part of the table when DeleteSelectedRows runs.
                        grid.EndEditingRow(true);
                        // A null prompt skips the grid's delete confirmation for this unsaved row.
                        grid.DeleteQuestionMessage = null;
                        grid.DeleteSelectedRows();
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Enables the delete command only while at least one row is selected.
        /// </summary>
        private void Selection_FocusRowEntered(object sender, RowEventArgs e)
        {
            GUIHelper.Manager.Commands[Actions.DeleteExpenseEntry.ToString()].Enabled = (grid.SelectedDataRows.Length > 0);
        }


        /// <summary>
        /// Runs saveEntries with messages on. A failed validation or an approved-entry rejection
        /// keeps focus on the current row, because the leave is cancelled whenever the save reports
        /// false.
        /// </summary>
        private void Selection_FocusRowLeaving(object sender, SourceGrid3.RowCancelEventArgs e)
        {
            e.Cancel = !saveEntries(true);

        }

        /// <summary>
        /// Gives the description column the width left over by the other columns. Example: a grid
        /// 800 wide with other columns summing 600 gets 800 - 600 - 50 = 150. If the result is 0 or
        /// below, it uses 100. Any exception is caught and ignored.
        /// </summary>
        private void grid_Resize(object sender, System.EventArgs e)
        {
            try
            {
                int width = 0;
                int descriptionIndex = -1;
                foreach (DataGridColumn column in grid.Columns)
                {
                    // A column with no DataColumn also lands in the else branch, so the last such
                    // column, or the "description" column, sets descriptionIndex.
                    if (column.DataColumn != null && !column.DataColumn.ColumnName.Equals("description"))
                        width = width + column.Width;
                    else
                        descriptionIndex = column.Index;
                }
                if (descriptionIndex > -1)
                {
                    grid.Columns[descriptionIndex].Width = grid.Width - width - 50;
                    if (grid.Columns[descriptionIndex].Width <= 0)
                        grid.Columns[descriptionIndex].Width = 100;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Saves pending rows first and adds a row only if that succeeds. The new row goes through
        /// the default view, which raises ItemAdded in DefaultView_ListChanged.
        /// </summary>
        public void AddTimeEntry()
        {
            if (saveEntries(true))
            {
                _dsExpenseSheet.Tables[0].DefaultView.AddNew();
            }

        }

        /// <summary>
        /// Works on the first selected row and does nothing when none is selected. Any exception
        /// raised here is caught and ignored.
        /// </summary>
        public void DeteteTimeEntry()
        {
            if (grid.SelectedDataRows.Length == 0)
            {
                return;
            }
            try
            {
                DataRowView rowView = grid.SelectedDataRows[0];

                // Commits the open cell editor and then the row edit before asking, so the
                // confirmation and deletion act on the committed row.
                if (rowView.IsEdit)
                {
                    CellContext cell = new CellContext(grid, grid.Selection.ActivePosition);
                    if (cell.Cell != null)
                    {
                        cell.EndEdit(false);
                    }
                    grid.EndEditingRow(true);
                }

                DataRow drDelete = rowView.Row;

                if (MessageBox.Show(GetString("DeleteRecord"), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    grid.DeleteQuestionMessage = null;
                    // Deleting raises ItemDeleted on the view, and DefaultView_ListChanged then
                    // sends the deletion to the service.
                    grid.DeleteSelectedRows();
                }
            }
            catch
            {

            }


        }

        /// <summary>
        /// Skips the reload while the first selected row is being edited, so typed values are not
        /// thrown away by replacing the table.
        /// </summary>
        public void View(DatePeriod period)
        {
            if (grid.SelectedDataRows.Length > 0 && grid.SelectedDataRows[0].IsEdit)
                return;
            FillGridTableView(period);
        }

        /// <summary>
        /// Rebuilds the four lookup editors, queries the entries for the period, and makes
        /// ExpenseLogID a unique, auto-increment, non-null key. It then resets newEntries, binds
        /// the table and recomputes totals. The Console lines print timestamps around each stage.
        /// </summary>
        private void FillGridTableView(DatePeriod period)
        {
            Console.WriteLine("----------------------------------------");
            Console.WriteLine(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());

            // Arguments are the value type, the source collection and two flags. For the customer,
            // project and task editors, the last flag takes the Enabled state of the matching Add
            // command.
            cb_Users = new SourceGrid3.Cells.Editors.ComboBox(
                typeof(int),
                ObjectsTree.AllUsers,
                false,
                false);
            cb_Users.ConvertingObjectToValue += new ConvertingObjectEventHandler(cb_Users_ConvertingObjectToValue);
            cb_Users.ConvertingValueToObject += new ConvertingObjectEventHandler(cb_Users_ConvertingValueToObject);
            cb_Users.ConvertingValueToDisplayString += new ConvertingObjectEventHandler(cb_Users_ConvertingValueToDisplayString);
            cb_Users.Control.DropDownOpen += new EventHandler(cb_Users_DropDownOpen);
            cb_Users.AllowNull = true;
            cb_Users.Control.ReadOnlyTextBox = true;
            cb_Users.NullDisplayString = "";

            l_Customers = new SourceGrid3.Cells.Editors.ComboBox(
                typeof(int),
                ObjectsTree.Customers,
                false,
                GUIHelper.Manager.Commands[Actions.AddCustomer.ToString()].Enabled
            );
            // Choosing the Add New entry raises AddNewSelected, handled by
            // Customer_AddNewSelected, which opens the add-customer dialog.
            l_Customers.AddNewString = "Add New";
            l_Customers.ConvertingValueToDisplayString += new ConvertingObjectEventHandler(l_Customers_ConvertingValueToDisplayString);
            l_Customers.ConvertingObjectToValue += new ConvertingObjectEventHandler(l_Customers_ConvertingObjectToValue);
            l_Customers.ConvertingValueToObject += new ConvertingObjectEventHandler(l_Customers_ConvertingValueToObject);
            l_Customers.AllowNull = true;
            l_Customers.Control.ReadOnlyTextBox = true;
            l_Customers.NullDisplayString = "[Please Select]";
            l_Customers.Control.AddNewSelected += new EventHandler(Customer_AddNewSelected);
            l_Customers.Control.DropDownOpen += new EventHandler(Customers_DropDownOpen);

            // IDs become names through AllProjects, while the drop-down list comes from
            // ObjectsTree.Projects filtered by the row's customer in Control_DropDownOpen.
            cb_Projects = new SourceGrid3.Cells.Editors.ComboBox(
                typeof(int),
                ObjectsTree.Projects,
                false,
                GUIHelper.Manager.Commands[Actions.AddProject.ToString()].Enabled
            );
            cb_Projects.AddNewString = "Add New";
            cb_Projects.Control.ReadOnlyTextBox = true;

            cb_Projects.ConvertingObjectToValue += new ConvertingObjectEventHandler(cb_Projects_ConvertingObjectToValue);
            cb_Projects.ConvertingValueToObject += new ConvertingObjectEventHandler(cb_Projects_ConvertingValueToObject);
            
            cb_Projects.Control.DropDownOpen += new EventHandler(Control_DropDownOpen);
            cb_Projects.AllowNull = true;
            cb_Projects.NullDisplayString = "";
            cb_Projects.Control.AddNewSelected += new EventHandler(Projects_AddNewSelected);

            // The drop-down list comes from ObjectsTree.Tasks for the row's project in
            // cbTasks_DropDownOpen, and IDs become titles through AllTasks.
            cb_Tasks = new SourceGrid3.Cells.Editors.ComboBox(
                typeof(int),
                ObjectsTree.Tasks,
                false,
                GUIHelper.Manager.Commands[Actions.AddTask.ToString()].Enabled
            );

            cb_Tasks.AddNewString = "Add New";
            cb_Tasks.ConvertingValueToObject += new ConvertingObjectEventHandler(cb_Tasks_ConvertingValueToObject);
            cb_Tasks.ConvertingObjectToValue += new ConvertingObjectEventHandler(cb_Tasks_ConvertingObjectToValue);

            cb_Tasks.Control.DropDownOpen += new EventHandler(cbTasks_DropDownOpen);
            cb_Tasks.Control.AddNewSelected += new EventHandler(cbTasks_AddNew);
            cb_Tasks.AllowNull = true;
            cb_Tasks.Control.ReadOnlyTextBox = true;
            cb_Tasks.NullDisplayString = "";
            //ADD attach handler
            l_Customers.ConvertingValueToDisplayString += new ConvertingObjectEventHandler(l_Customers_ConvertingValueToDisplayString);
            Console.WriteLine(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());
            DataSet dsExpenseSheet = new DataSet();

            IDbCommand dbCmd;
            try
            {
                // The query depends on the period, the current user's role, and whether completed
                // items are shown.
                dbCmd = ExpenseEntryService.GetTextCommandForGrid(period, NavigationHelper.CurrentUser.RoleId, MainSettings.Default.IsCompletedShown);

                dsExpenseSheet = DataProvider.ExecuteDataset(dbCmd);
                // Gives rows created by AddNew a local key until saveEntries writes the stored ID
                // back into ExpenseLogID.
                dsExpenseSheet.Tables[0].Constraints.Add(new System.Data.UniqueConstraint("Constraint1", new System.Data.DataColumn[] {dsExpenseSheet.Tables[0].Columns["ExpenseLogID"]},true));
                dsExpenseSheet.Tables[0].Columns["ExpenseLogID"].AutoIncrement = true;
                dsExpenseSheet.Tables[0].Columns["ExpenseLogID"].AllowDBNull =false;
                dsExpenseSheet.Tables[0].Columns["ExpenseLogID"].Unique = true;
                // Swapped in only after the query and key setup succeed, so a failing query leaves
                // the previous table in place.
                _dsExpenseSheet = dsExpenseSheet;
                newEntries.Clear();
                Console.WriteLine(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());
                BindDataSetToDataGrid();

                calculateAmount();

            }
            catch
            {
                // Rethrows the original exception to the caller unchanged.
                throw;
            }

            Console.WriteLine(DateTime.Now.ToLongTimeString() + ":" + DateTime.Now.Millisecond.ToString());
            Console.WriteLine("----------------------------------------");
        }

        /// <summary>
        /// A User picked in the editor is stored as its UserId; any other value passes through
        /// unchanged.
        /// </summary>
        private void cb_Users_ConvertingObjectToValue(object sender, ConvertingObjectEventArgs e)
        {

            if (e.Value is User)
            {
                e.Value = ((User)e.Value).UserId;
            }
        }

        /// <summary>
        /// Turns a stored user ID into the user's DisplayName string for the editor. IDs missing
        /// from AllUsers, and null, stay as they are.
        /// </summary>
        private void cb_Users_ConvertingValueToObject(object sender, ConvertingObjectEventArgs e)
        {
            if (e.Value != null && ObjectsTree.AllUsers.ContainsKey(e.Value))
            {
                e.Value = ((User)ObjectsTree.AllUsers[e.Value]).DisplayName;
            }
        }


        // Converts a value to a description for displaying it in the cell
        private void cb_Users_ConvertingValueToDisplayString(object sender, ConvertingObjectEventArgs e)
        {
            // The entry's key is used as the user ID, and the name is fetched through UserService
            // rather than from ObjectsTree.
            if (e.Value is DictionaryEntry)
            {
                e.Value = UserService.GetUserByID((int)((DictionaryEntry)e.Value).Key).DisplayName;
            }
        }

        /// <summary>
        /// On each open, while a row is selected, the list is replaced by all users from
        /// UserService sorted by display name.
        /// </summary>
        private void cb_Users_DropDownOpen(object sender, EventArgs e)
        {
            if (grid.SelectedDataRows.Length > 0)
            {
                UserCollection users = UserService.GetAllUsers();
                users.Sort(new UserNameComparer());
                ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = users;
            }
        }

        /// <summary>
        /// Entries from ObjectsTree.Customers carry a Customer as their value, and its CompanyName
        /// becomes the cell text.
        /// </summary>
        private void l_Customers_ConvertingValueToDisplayString(object sender, ConvertingObjectEventArgs e)
        {
            if (e.Value is DictionaryEntry)
            {
                e.Value = ((Customer)(((DictionaryEntry)e.Value).Value)).CompanyName;
            }
        }
        /// <summary>
        /// A chosen Customer is stored as its CustomerID; other values pass through unchanged.
        /// </summary>
        private void l_Customers_ConvertingObjectToValue(object sender, ConvertingObjectEventArgs e)
        {
            if (e.Value is ALBEZO.BusinessLogic.Entities.Customer)
            {
                e.Value = ((ALBEZO.BusinessLogic.Entities.Customer)e.Value).CustomerID;
            }
        }

        /// <summary>
        /// Turns a stored customer ID into its CompanyName for the editor; unknown IDs and null are
        /// left as they are.
        /// </summary>
        private void l_Customers_ConvertingValueToObject(object sender, ConvertingObjectEventArgs e)
        {
            if (e.Value != null && ObjectsTree.Customers.ContainsKey(e.Value))
            {
                e.Value = ((ALBEZO.BusinessLogic.Entities.Customer)(ObjectsTree.Customers[e.Value])).CompanyName;
            }
        }

        /// <summary>
        /// A chosen Project is stored as its ProjectID; other values pass through unchanged.
        /// </summary>
        private void cb_Projects_ConvertingObjectToValue(object sender, ConvertingObjectEventArgs e)
        {

            if (e.Value is ALBEZO.BusinessLogic.Entities.Project)
            {
                e.Value = ((Project)e.Value).ProjectID;
            }
        }
        /// <summary>
        /// Looks the ID up in AllProjects, keyed by project ID, not in Projects, which is keyed by
        /// customer.
        /// </summary>
        private void cb_Projects_ConvertingValueToObject(object sender, ConvertingObjectEventArgs e)
        {
            if (e.Value != null && ObjectsTree.AllProjects.ContainsKey(e.Value))
            {
                e.Value = ((ALBEZO.BusinessLogic.Entities.Project)ObjectsTree.AllProjects[e.Value]).Name;
            }
        }

        /// <summary>
        /// Looks the ID up in AllTasks, keyed by task ID, and shows the task's Title.
        /// </summary>
        private void cb_Tasks_ConvertingValueToObject(object sender, ConvertingObjectEventArgs e)
        {
            if (e.Value != null && ObjectsTree.AllTasks.ContainsKey(e.Value))
            {
                e.Value = ((ALBEZO.BusinessLogic.Entities.Task)ObjectsTree.AllTasks[e.Value]).Title;
            }
        }


        /// <summary>
        /// A chosen Task is stored as its TaskID; other values pass through unchanged.
        /// </summary>
        private void cb_Tasks_ConvertingObjectToValue(object sender, ConvertingObjectEventArgs e)
        {

            if (e.Value is ALBEZO.BusinessLogic.Entities.Task)
            {
                e.Value = ((ALBEZO.BusinessLogic.Entities.Task)e.Value).TaskID;
            }

        }

        /// <summary>
        /// Limits the choices to the tasks of the first selected row's project. A project with no
        /// entry in ObjectsTree.Tasks, including a DBNull ProjectID, leaves the list null.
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
        /// Only an OK result raises ServiceObjectAdded; a cancelled dialog changes nothing here.
        /// </summary>
        private void Customer_AddNewSelected(object sender, EventArgs e)
        {
            if (AddEntityHelper.AddCustomer().DialogResult == DialogResult.OK)
            {
                OnServiceObjectAdded(EventArgs.Empty);
            }
        }

        private void Projects_AddNewSelected(object sender, System.EventArgs e)
        {
            // -1 is passed to the dialog when no row is selected-and-customer-set; a DBNull
            // CustomerID keeps it at -1.
            int customerId = -1;
            if (grid.SelectedDataRows.Length == 0)
                return;
            DataRowView rowView = grid.SelectedDataRows[0];
            if (rowView != null)
            {
                DataRow drTask = rowView.Row;
                if (!(drTask["CustomerID"] == System.DBNull.Value))
                {
                    customerId = (int)drTask["CustomerID"];
                }
            }
            if (AddEntityHelper.AddProject(ObjectsTree.Customers, customerId).DialogResult == DialogResult.OK)
            {
                OnServiceObjectAdded(EventArgs.Empty);
            }
        }


        /// <summary>
        /// As for projects, -1 stands for an unset customer or project on the selected row. The
        /// last argument is always -1 here.
        /// </summary>
        private void cbTasks_AddNew(object sender, EventArgs e)
        {
            int customerId = -1;
            int projectId = -1;
            if (grid.SelectedDataRows.Length == 0)
                return;
            DataRowView rowView = grid.SelectedDataRows[0];
            if (rowView != null)
            {
                DataRow drTask = rowView.Row;
                if (!(drTask["CustomerID"] == System.DBNull.Value))
                {
                    customerId = (int)drTask["CustomerID"];
                }
                if (!(drTask["ProjectID"] == System.DBNull.Value))
                {
                    projectId = (int)drTask["ProjectID"];
                }
            }
            if (AddEntityHelper.AddTask(ObjectsTree.Customers, ObjectsTree.Projects, ObjectsTree.Tasks, customerId, projectId, -1).DialogResult == DialogResult.OK)
            {
                OnServiceObjectAdded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds the customer list sorted by CompanyName. Disabled customers are left out unless
        /// completed items are shown.
        /// </summary>
        private void Customers_DropDownOpen(object sender, EventArgs e)
        {
            ArrayList temp = new ArrayList();

            foreach (object customer in ObjectsTree.Customers.Values)
            {
                if (customer is ALBEZO.BusinessLogic.Entities.Customer && !MainSettings.Default.IsCompletedShown && !((ALBEZO.BusinessLogic.Entities.Customer)customer).IsEnabled)
                    continue;
                // Insertion sort: the new customer goes before the first entry whose name compares
                // greater, so equal names keep their encounter order. Example: with [Acme, Zeta],
                // Beta stops at index 1 and the list becomes [Acme, Beta, Zeta].
                int i = 0;
                for (; i < temp.Count; i++)
                {
                    if (((ALBEZO.BusinessLogic.Entities.Customer)temp[i]).CompanyName.CompareTo(((ALBEZO.BusinessLogic.Entities.Customer)customer).CompanyName) == 1)
                    {
                        break;
                    }
                }
                if (i < temp.Count)
                    temp.Insert(i, customer);
                else
                    temp.Add(customer);
            }
            ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = temp;
        }

        /// <summary>
        /// Shows only the projects of the first selected row's customer, sorted by name with the
        /// same insertion sort as the customers. A customer with no entry in ObjectsTree.Projects
        /// gets a null list.
        /// </summary>
        private void Control_DropDownOpen(object sender, EventArgs e)
        {
            if (grid.SelectedDataRows.Length > 0)
            {
                // Clears any items the control already holds before the new standard values are
                // assigned.
                if (((DevAge.Windows.Forms.ComboBoxTyped)sender).Items != null)
                    ((DevAge.Windows.Forms.ComboBoxTyped)sender).Items.Clear();
                if (ObjectsTree.Projects.ContainsKey(grid.SelectedDataRows[0].Row["CustomerID"]))
                {
                    ArrayList temp = new ArrayList();
                    foreach (object project in (ArrayList)ObjectsTree.Projects[grid.SelectedDataRows[0].Row["CustomerID"]])
                    {
                        int i = 0;
                        for (; i < temp.Count; i++)
                        {
                            if (((ALBEZO.BusinessLogic.Entities.Project)temp[i]).Name.CompareTo(((ALBEZO.BusinessLogic.Entities.Project)project).Name) == 1)
                            {
                                break;
                            }
                        }
                        if (i < temp.Count)
                            temp.Insert(i, project);
                        else
                            temp.Add(project);
                    }
                    ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = (ArrayList)temp;
                }
                else
                    ((DevAge.Windows.Forms.ComboBoxTyped)sender).Validator.StandardValues = null;
            }
        }

        /// <summary>
        /// Orders users by DisplayName with string.CompareTo. Both arguments are cast to User, so
        /// the list must hold only User objects.
        /// </summary>
        private class UserNameComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                User user1 = (User)x;
                User user2 = (User)y;
                return user1.DisplayName.CompareTo(user2.DisplayName);
            }

            #endregion
        }

        /// <summary>
        /// Adds Amount before creating the grid columns, so the grid gets a column for it. The
        /// ListChanged handler is wired before DataSource is set, and new rows default to the
        /// current user's ID.
        /// </summary>
        private void BindDataSetToDataGrid()
        {
            _dsExpenseSheet.Tables[0].Columns.Add(AmountColumnsTag, typeof(decimal));
           // Computed per row by the table. For example, Quantity 2.5 and Cost 40 give 100, and a
           // DBNull in either gives DBNull, which neither total counts.
           _dsExpenseSheet.Tables[0].Columns[AmountColumnsTag].Expression = "Quantity * Cost";

            CreateColumns(grid.Columns, _dsExpenseSheet.Tables[0].Columns);

            _dsExpenseSheet.Tables[0].DefaultView.AllowEdit = true;
            _dsExpenseSheet.Tables[0].DefaultView.ListChanged += new ListChangedEventHandler(DefaultView_ListChanged);


            _dsExpenseSheet.Tables[0].Columns["UserID"].DefaultValue = NavigationHelper.CurrentUser.UserId;

            grid.DataSource = _dsExpenseSheet.Tables[0].DefaultView;
            grid.VisibleCheckColumn = true;
        }

        /// <summary>
        /// Keeps the store and totals in step with view changes that do not come from saveEntries.
        /// </summary>
        void DefaultView_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (skipCheck) return;

            // Any change outside a save disables the Save and AddOrIncreaseBudget commands.
            GUIHelper.Manager.Commands[Actions.SaveEntity.ToString()].Enabled = false ;
            GUIHelper.Manager.Commands[Actions.AddOrIncreaseBudget.ToString()].Enabled =false ;
           

            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                if (e.NewIndex != -1)
                {
                    _dsExpenseSheet.Tables[0].DefaultView[e.NewIndex].Row.ItemArray[11] = MainSettings.Default.IsBillable;
                }

                calculateAmount();
            }
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // Returns a copy holding only the rows in Deleted state, or null when there are
                // none.
                DataSet dsDeleted = _dsExpenseSheet.GetChanges(DataRowState.Deleted);

                if (dsDeleted != null)
                {
                    // RejectChanges on the copy brings back the deleted rows' original values, so
                    // the service receives readable rows. Field access on a row in the Deleted
                    // state would throw.
                    // The table's own deleted rows, in the same order as the rows of the copy.
                    // Each is accepted once the store has removed it.
                    List<DataRow> deletedRows = new List<DataRow>();
                    foreach (DataRow row in _dsExpenseSheet.Tables[0].Rows)
                        if (row.RowState == DataRowState.Deleted)
                            deletedRows.Add(row);
                    dsDeleted.RejectChanges();

                    // Rows go one by one. After a successful delete, AcceptChanges drops the
                    // matching row from the table. An approved entry shows a message, rejects
                    // every pending change in the whole DataSet, and stops the loop. Any other
                    // error shows its message, restores only that row, and moves on.
                    for (int i = 0; i < dsDeleted.Tables[0].Rows.Count; i++)
                    {
                        try
                        {
                            ExpenseEntryService.DeleteExpenseEntry(dsDeleted.Tables[0].Rows[i]);
                            deletedRows[i].AcceptChanges();
                        }
                        catch (AttemptOfEditApprovedObjectException)
                        {
                            MessageBox.Show(GetString("CannotDelete"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _dsExpenseSheet.RejectChanges();
                            break;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            deletedRows[i].RejectChanges();
                        }

                    }

                    // Recomputed once after all deletions, whether they succeeded or were rolled
                    // back.
                    calculateAmount();
                }
            }
            // NewIndex points into the view, so the row is taken from the view itself.
            if (e.ListChangedType == ListChangedType.ItemChanged && grid.IsDataRowChanged(((DataView)sender)[e.NewIndex].Row))
            {
                // Only edits the grid reports as real changes to the row trigger a recount.
                calculateAmount();
            }
            // A reset, such as rebinding or re-sorting, rebuilds the whole list, so the totals are
            // recomputed.
            if (e.ListChangedType == ListChangedType.Reset)
            {
                calculateAmount();
            }
        }

        #region converting values in grid
        private void txtNumeric_ConvertingValueToObject(object sender, ConvertingObjectEventArgs e)
        {   
        }

        /// <summary>
        /// Rounds a decimal through BillingService.RoundQuantity before it is stored; non-decimal
        /// values pass unchanged.
        /// </summary>
        private void txtNumeric_ConvertingObjectToValue(object sender, ConvertingObjectEventArgs e)
        {
            if (e.Value is decimal  )
            { 
                e.Value = BillingService.RoundQuantity((decimal)e.Value);
            }
        }

        private void txtNumeric_ConvertingValueToDisplayString(object sender, ConvertingObjectEventArgs e)
        {// Converts a value to a description for displaying it in the cell
            // Shows two decimals in the current culture, so 3.456 shows as 3.46. A null shows as
            // 0.00, and other types pass unchanged.
            if (e.Value is decimal)
            {
                e.Value = String.Format("{0:F2}", e.Value);
            }
            else if (e.Value == null)
            {
                e.Value = String.Format("{0:F2}", 0);
            }

        }
        #endregion

        #region events
        private void entryDate_default(object sender, SourceGrid3.Cells.Editors.GetDefaultValueEventArgs e)
        {
            // The short time text of DateTime.Today is its midnight time, and parsing a time-only
            // string puts it on the current date, so the default is today at 00:00.
            e.Value = DateTime.Parse(DateTime.Today.ToShortTimeString());

            // The default value is still set when no row is selected; only the row validation is
            // skipped.
            if (grid.SelectedDataRows.Length == 0)
                return;

            DataRowView rowView = grid.SelectedDataRows[0];

            DataRow dr = rowView.Row;
            validateRow(dr);
        }

        /// <summary>
        /// Carries three currency-formatted strings, in order billable, non-billable and their sum,
        /// followed by three empty strings.
        /// </summary>
        public event EventHandler<TotalChangedEventArgs> TotalChanged;
        #endregion

        #region public void functions


        /// <summary>
        /// Sums Amount over the rows of the table's default view, splitting by Billable. A DBNull
        /// Amount is skipped, and a DBNull Billable counts as non-billable. Example: rows (100,
        /// true), (50, false) and (30, DBNull) give billable 100, non-billable 80 and total 180. It
        /// returns the billable sum as plain text.
        /// </summary>
        private string calculateAmount()
        {
            decimal nonbillableAmount=0, billableAmount = 0;
            foreach (DataRowView rowView in grid.DataSource.Table.DefaultView)
            {
                
                if (rowView[AmountColumnsTag] != System.DBNull.Value)
                {
                    if (rowView[BillableColumnsTag] != System.DBNull.Value && (bool)rowView[BillableColumnsTag])
                    {
                        billableAmount += System.Convert.ToDecimal(rowView[AmountColumnsTag]);
                    }
                    else 
                    {
                        nonbillableAmount += System.Convert.ToDecimal(rowView[AmountColumnsTag]);
                    }
                }
            }
            // Raised only when a handler is attached; the totals are computed either way.
            if (TotalChanged != null)
                TotalChanged(this, new TotalChangedEventArgs(String.Format("{0:c}", billableAmount), String.Format("{0:c}", nonbillableAmount), String.Format("{0:c}", billableAmount + nonbillableAmount), string.Empty, string.Empty, string.Empty));

            return String.Format("{0}", billableAmount);
        }

        /// <summary>
        /// A row is valid only with a customer, user, entry date and non-null Amount, which means
        /// both Quantity and Cost are set. Project, task and description may be empty. Each failure
        /// puts the text "Error" on the Amount column and returns false.
        /// </summary>
        private bool validateRow(DataRow dr)
        {
            Object cust = dr["CustomerID"];
            Object proj = dr["ProjectID"];
            Object task = dr["TaskID"];
            Object user = dr["UserID"];
            //validate required fields and set columns errors
            if (cust == System.DBNull.Value ||
                user == System.DBNull.Value ||
                dr[DateColumnsTag] == System.DBNull.Value)
            {
                dr.SetColumnError(AmountColumnsTag, "Error");
                return false;
            }

            if (dr[AmountColumnsTag] == System.DBNull.Value)
            {
                dr.SetColumnError(AmountColumnsTag, "Error");
                return false;
            }

            // A Detached row, created by AddNew and not yet committed, has its pending edit ended
            // here once it passes validation.
            if (dr.RowState == DataRowState.Detached)
                dr.EndEdit();
            return true;
        }
        #endregion

        #region save entry

        /// <summary>
        /// When the chosen user differs from the row's UserID, it writes the user's DisplayName
        /// into the UserName column, then validates the row.
        /// </summary>
        private void User_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
            if (grid.SelectedDataRows.Length == 0)
                return;

            DataRowView rowView = grid.SelectedDataRows[0];

            DataRow dr = rowView.Row;

            if (!dr["UserID"].Equals(e.NewValue))
            {
                // Writes go through the data row behind the edited cell's grid row, found with
                // IndexToDataSourceRow.
                if (e.NewValue != null && ObjectsTree.AllUsers.ContainsKey(e.NewValue))
                    grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["UserName"] = ((User)ObjectsTree.AllUsers[e.NewValue]).DisplayName;
            }

            validateRow(dr);
        }

        /// <summary>
        /// Copies the chosen task's Title into the Task column whenever the ID is known, even if it
        /// is unchanged, then validates.
        /// </summary>
        private void Task_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
            if (grid.SelectedDataRows.Length == 0)
                return;

            DataRowView rowView = grid.SelectedDataRows[0];

            DataRow dr = rowView.Row;

            if (e.NewValue != null && ObjectsTree.AllTasks.ContainsKey(e.NewValue))
                grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)[TaskColumnTag] = ((ALBEZO.BusinessLogic.Entities.Task)ObjectsTree.AllTasks[e.NewValue]).Title;

            validateRow(dr);
        }

        /// <summary>
        /// A project change clears TaskID and the task text, since tasks are listed per project. It
        /// then writes the new project's name when that ID is known.
        /// </summary>
        private void Project_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
            if (grid.SelectedDataRows.Length == 0)
                return;

            DataRowView rowView = grid.SelectedDataRows[0];

            DataRow dr = rowView.Row;

            if (!dr["ProjectID"].Equals(e.NewValue))
            {
                grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["TaskID"] = System.DBNull.Value;
                grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)[TaskColumnTag] = "";
                if (e.NewValue != null && ObjectsTree.AllProjects.ContainsKey(e.NewValue))
                    grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)[ProjectColumnTag] = ((Project)ObjectsTree.AllProjects[e.NewValue]).Name;
            }

            validateRow(dr);
        }

        /// <summary>
        /// A customer change clears both project and task, IDs and text, because projects are
        /// listed per customer. It then writes the new CompanyName when that ID is known.
        /// </summary>
        private void Customer_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
            if (grid.SelectedDataRows.Length == 0)
                return;

            DataRowView rowView = grid.SelectedDataRows[0];

            DataRow dr = rowView.Row;

            if (!dr["CustomerID"].Equals(e.NewValue))
            {
                grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["ProjectID"] = System.DBNull.Value;
                grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["TaskID"] = System.DBNull.Value;
                grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)[TaskColumnTag] = "";
                grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)[ProjectColumnTag] = "";
                if (e.NewValue != null && ObjectsTree.Customers.ContainsKey(e.NewValue))
                    grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)[CustomerColumnTag] = ((Customer)ObjectsTree.Customers[e.NewValue]).CompanyName;
            }

            validateRow(dr);

        }

        //For Time Period Security
        private void EntriDate_Validating(object sender, SourceGrid3.ValidatingCellEventArgs e)
        {
            // Checked only in the Pro version and only if the edit has not already been cancelled.
            // When the licence's _isOK flag is false and the new date is later than
            // InstallationDate, it shows the TimeLimit message formatted with that date. It then
            // replaces the entered value with InstallationDate instead of rejecting it.
            if (SecurityManager.IsProVersion())
            {
                if (e.Cancel)
                    return;
                if (!SecurityHelper.Licence._isOK && SecurityHelper.Licence.InstallationDate.CompareTo(e.NewValue) < 0)
                {
                    string message = GetString("TimeLimit");
                    MessageBox.Show(
                        string.Format(message, SecurityHelper.Licence.InstallationDate.ToString()),
                        ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    e.NewValue = SecurityHelper.Licence.InstallationDate;
                }
            }
        }

        #endregion

        #region SaveEntries methods

        /// <summary>
        /// Walks the table by index. Added rows are inserted and Modified rows the grid reports as
        /// changed are updated. A row that fails validation stops the pass at once, returning false
        /// and leaving later rows unsaved. A failed insert sets saved to false but the pass goes
        /// on; an unexpected update error is rethrown.
        /// </summary>
        public bool saveEntries(bool showMessage)
        {
            skipCheck = true;
            if (_dsExpenseSheet == null || _dsExpenseSheet.Tables.Count == 0)
            {
                skipCheck = false;
                return true;
            }
            DateTime dt;
            bool saved = true;

            for (int i = 0; i < _dsExpenseSheet.Tables[0].Rows.Count; i++)
            {
                DataRow dr = _dsExpenseSheet.Tables[0].Rows[i];
                if (dr.RowState == DataRowState.Added)
                {
                    // A DBNull ID becomes -1 for the newEntries lookup.
                    int entryID = dr["ExpenseLogID"] == System.DBNull.Value ? -1 : (int)dr["ExpenseLogID"];
                    if (newEntries.ContainsKey(entryID))
                    {
                        continue;
                    }

                    // Validation runs before any casts below, which guarantees that CustomerID,
                    // UserID and the entry date are non-null when they are cast.
                    if (!validateRow(dr))
                    {
                        skipCheck = false;
                        return false;
                    }

                    Object cust = dr["CustomerID"];
                    Object proj = dr["ProjectID"];
                    Object task = dr["TaskID"];
                    Object description = dr[DescriptionColumnTag];
                    Object user = dr["UserID"];
                    int userID = (int)user;
                    int customerID = (int)cust;
                    string notes = string.Empty;
                    if (description != System.DBNull.Value)
                        notes = (string)description;
                    dt = (DateTime)dr[DateColumnsTag];

                    // Drops the time of day, so a value at 14:35:20.250 becomes 00:00:00.000 on
                    // the same day.
                    DateTime date = dt.AddHours(-dt.Hour).AddMinutes(-dt.Minute).AddSeconds(-dt.Second).AddMilliseconds(-dt.Millisecond);

                    // The local named amount holds the Cost column, not the computed Amount;
                    // Amount's non-null check in validateRow ensures both Cost and Quantity are
                    // set.
                    decimal amount =  System.Convert.ToDecimal(dr[CostColumnsTag]);
                    decimal quantity = System.Convert.ToDecimal(dr["Quantity"]);
                    // A DBNull Billable falls back to the user's IsBillable setting.
                    bool billable = dr[BillableColumnsTag] == System.DBNull.Value ? MainSettings.Default.IsBillable : (bool)dr[BillableColumnsTag];

                    try
                    {
                        // Quantity and cost are passed in that order here, while the ExpenseEntry
                        // constructor used for updates takes cost before quantity.
                        ExpenseEntry curentryID = ExpenseEntryService.AddNewExpenseEntry(0, userID, customerID, proj, 0, task, notes, quantity, amount, date, billable);

                        dr["UserID"] = userID;
                        // Copies the returned record's timestamps and RowID back to the row, using
                        // DBNull where the record has no value. Later updates send them back
                        // through the ExpenseEntry constructor.
                        if (curentryID.InsertTimestamp.HasValue == false) dr["InsertTimestamp"] = System.DBNull.Value;
                        else dr["InsertTimestamp"] = curentryID.InsertTimestamp;
                        if (curentryID.UpdateTimestamp.HasValue == false) dr["UpdateTimestamp"] = System.DBNull.Value;
                        else dr["UpdateTimestamp"] = curentryID.UpdateTimestamp;
                        if (curentryID.DeleteTimestamp.HasValue == false) dr["DeleteTimestamp"] = System.DBNull.Value;
                        else dr["DeleteTimestamp"] = curentryID.DeleteTimestamp;
                        if (curentryID.RowID.HasValue == false) dr["RowID"] = System.DBNull.Value;
                        else dr["RowID"] = curentryID.RowID;

                        // Rows loaded by FillGridTableView always have ExpenseLogID, so the stored
                        // ID replaces the local auto-increment key there.
                        if (dr.Table.Columns.Contains("ExpenseLogID"))
                        {
                            if (curentryID != null)
                            {
                                dr["ExpenseLogID"] = curentryID.ID;
                            }
                        }
                        else if(curentryID != null)
                        {
                            dr["ExpenseEntryID"] = curentryID.ID;
                        }

                        newEntries.Add(curentryID.ID, curentryID.ID);
                        // Marks the row Unchanged, so later passes neither insert it again nor
                        // treat it as modified.
                        dr.AcceptChanges();
                    }
                    catch (Exception ex)
                    {
                        // With showMessage false, insert errors are silent and show only through
                        // the false result.
                        if (showMessage)
                            MessageBox.Show(ex.Message, ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        saved = false;
                    }
                    // Runs after every Added row, whether its insert succeeded or not.
                    GUIHelper.Manager.Commands[Actions.SaveEntity.ToString()].Enabled = false;
                    GUIHelper.Manager.Commands[Actions.AddOrIncreaseBudget.ToString()].Enabled = false;
                }
                else if (dr.RowState == DataRowState.Modified && grid.IsDataRowChanged(dr))
                {
                    // Unlike inserts, the update sends the entry date with its time of day, along
                    // with the row's stored approval flag, timestamps and RowID.
                    if (!validateRow(dr))
                    {
                        skipCheck = false;
                        return false;
                    }

                    try
                    {
                        Object cust = dr["CustomerID"];
                        Object proj = dr["ProjectID"];
                        Object task = dr["TaskID"];
                        Object description = dr[DescriptionColumnTag];
                        Object user = dr["UserID"];
                        int customerID = (int)cust;
                        int userID = (int)user;
                        string notes = string.Empty;
                        if (description != System.DBNull.Value)
                            notes = (string)description;
                        dt = (DateTime)dr[DateColumnsTag];
                        decimal amount =  System.Convert.ToDecimal(dr[CostColumnsTag]);
                        decimal quantity = System.Convert.ToDecimal(dr["Quantity"]);
                        bool billable = dr[BillableColumnsTag] == System.DBNull.Value ? MainSettings.Default.IsBillable : (bool)dr[BillableColumnsTag];

                        // Stays 0 only if the table has no ExpenseLogID column.
                        int entryID = 0;
                        if (dr.Table.Columns.Contains("ExpenseLogID"))  
                            entryID = (int)dr["ExpenseLogID"];

                        bool approved = false;
                        if (dr[ApprovedColumnsTag] != System.DBNull.Value)
                            approved = (bool)dr[ApprovedColumnsTag];
                        DateTime? insertTimestamp = null;
                        if (dr["InsertTimestamp"] != System.DBNull.Value) insertTimestamp = (DateTime)dr["InsertTimestamp"];
                        DateTime? updateTimestamp = null;
                        if (dr["UpdateTimestamp"] != System.DBNull.Value) updateTimestamp = (DateTime)dr["UpdateTimestamp"];
                        DateTime? deleteTimestamp = null;
                        if (dr["DeleteTimestamp"] != System.DBNull.Value) deleteTimestamp = (DateTime)dr["DeleteTimestamp"];
                        Guid? rowID = null;
                        if (dr["RowID"] != System.DBNull.Value) rowID = (Guid)dr["RowID"];
                        ExpenseEntry IdOfUpdatedEntry = new ExpenseEntry(entryID, userID, customerID, proj, 0, task, dt, notes, amount, quantity, billable, approved, insertTimestamp, updateTimestamp, deleteTimestamp, rowID);
                        // Builds a full ExpenseEntry from the row and hands it to the service; the
                        // row keeps its Modified state here.
                        ExpenseEntryService.UpdateExpenseEntryInfo(IdOfUpdatedEntry);

                        GUIHelper.Manager.Commands[Actions.SaveEntity.ToString()].Enabled = false;
                        GUIHelper.Manager.Commands[Actions.AddOrIncreaseBudget.ToString()].Enabled = false;
                    }
                    catch (AttemptOfEditApprovedObjectException)
                    {
                        // An approved entry cannot be edited, so the row is rolled back to its
                        // loaded values and the pass continues.
                        MessageBox.Show(GetString("CannotUpdate"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        dr.RejectChanges();
                    }
                    catch
                    {
                        // Any other failure is rethrown after resetting skipCheck, leaving the
                        // remaining rows unsaved.
                        skipCheck = false;
                        throw;
                    }
                }
            }

            // Reached only after every row has been handled. Rows whose insert threw are left in
            // the Added state, make the pass return false, and will be retried on the next save.
            skipCheck = false;

            return saved;
        }
        #endregion

        #region validate
        /// <summary>
        /// Runs validateRow over copies of the added and modified rows from GetChanges, stopping at
        /// the first invalid one. Column errors it sets land on those copies, not on the grid's
        /// rows. Any exception counts as invalid.
        /// </summary>
        public bool Validate()
        {
            if (_dsExpenseSheet == null) return true;

            try
            {
                DataSet tableInserts = _dsExpenseSheet.GetChanges(DataRowState.Added);
                if (tableInserts != null)
                {
                    for (int i = 0; i < tableInserts.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = tableInserts.Tables[0].Rows[i];
                        if (!validateRow(dr))
                            return false;
                    }
                }
                DataSet tableUpdates = _dsExpenseSheet.GetChanges(DataRowState.Modified);
                if (tableUpdates != null)
                {
                    for (int i = 0; i < tableUpdates.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = tableUpdates.Tables[0].Rows[i];
                        if (!validateRow(dr))
                            return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }

        }
        #endregion

        #region Persist
        /// <summary>
        /// Only validates; sending data to the service happens in saveEntries and in the delete
        /// handling.
        /// </summary>
        public bool Persist()
        {
            return Validate();
        }
        #endregion

        #region Selected grid rows
        /// <summary>
        /// Get all checked DataRow from grid
        /// </summary>
        public List<ExpenseEntry> GetSelectedExpensesFromGrid()
        {
            // Converts the rows checked in the grid's check column; throws when nothing is bound
            // yet.
            if (grid.DataSource != null)
            {
                return ConvertRowsToExpenses(grid.GetCheckedRows().ToArray());
            }
            else
            {
                throw new Exception("DataSource is null");
            }
        }
        /// <summary>
        /// Get all DataRow from grid
        /// </summary>
        public List<ExpenseEntry> GetExpensesFromGrid()
        {
            // Converts every row the grid returns; throws when nothing is bound yet.
            if (grid.DataSource != null)
            {
                return ConvertRowsToExpenses(grid.GetRows().ToArray());
            }
            else
            {
                throw new Exception("DataSource is null");
            }
        }

        private List<ExpenseEntry> ConvertRowsToExpenses(DataRow[] rows)
        {
            List<ExpenseEntry> expenses = new List<ExpenseEntry>();
            foreach(DataRow row in rows)
            {
                expenses.Add(ConvertRowToExpenses(row));
            }
            return expenses;
        }

        /// <summary>
        /// MapperHelper fills a new ExpenseEntry from the row's values. It is passed by reference
        /// as object, so the result is cast back.
        /// </summary>
        private ExpenseEntry ConvertRowToExpenses(DataRow row)
        {
            object expense = new ExpenseEntry();
            MapperHelper.AssignPropertyValuesFromDR(row, ref expense);
            return (ExpenseEntry) expense;
        }
       
        #endregion



        public void SelectAll()
        {
            grid.SelectAll();
        }
        public void DeselectAll()
        {
            grid.DeselectAll();
        }

        /// <summary>
        /// Each property is tied by its attribute to a data source field name. Billable and
        /// Approved use the number filter attribute with bool values, and Invoiced maps to
        /// IsInvoiced through the boolean attribute.
        /// </summary>
        public class ExpensesGridFilter : BaseGridFilter
        {
            [NumberFilterValue(DataSourceFieldName = "CustomerId")]
            public int? CustomerId
            {
                get;
                set;
            }

            [NumberFilterValue(DataSourceFieldName = "ProjectId")]
            public int? ProjectId
            {
                get;
                set;
            }

            [NumberFilterValue(DataSourceFieldName = "TaskId")]
            public int? TaskId
            {
                get;
                set;
            }

            [NumberFilterValue(DataSourceFieldName = "Billable")]
            public bool? Billable
            {
                get;
                set;
            }

            [NumberFilterValue(DataSourceFieldName = "Approved")]
            public bool? Approved
            {
                get;
                set;
            }

            [AccessBooleanFilterValue(DataSourceFieldName = "IsInvoiced")]
            public bool? Invoiced
            {
                get;
                set;
            }

            /// <summary>
            /// Holds a set of user IDs, with -1 declared as the select-all value.
            /// </summary>
            [NumberSetFilterValue(DataSourceFieldName = "UserId", SelectAllValue = -1)]
            public List<int> UsersId
            {
                get;
                set;
            }
        }
    }

}
