/*
 * Presents invoice items backed by time entries or expenses in a data-bound grid, with each item
 * mapped to a row of a DataTable whose columns this class defines. Three combo box editors for
 * user, project and task store integer IDs in the row and show names from the shared ObjectsTree
 * lookups. The project and task lists are rebuilt each time a drop-down opens, using the current
 * customer or the first selected row's project. Changing a row's project clears its task. Editing
 * the unit cost of an expense row opens a task dialog, and the result is written back to every
 * expense row for that task through ModifyGridRow.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using SourceGrid = SourceGrid3;
using DevAgeControls = DevAge.Windows.Forms;

using ALBEZO.Common;
using ALBEZO.Controls.Grid;
using ALBEZO.BusinessLogic;
using ALBEZO.BusinessLogic.Entities;

using ALBEZO.Reports.Common;

using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessObjects;

namespace ALBEZO.Modules.Invoices.InvoiceDependent
{
    public class DependentItemPresenter : ItemPresenter
    {
        /// <summary>
        /// Each editor is created once in the constructor and shared by every cell of its column;
        /// the column creators attach it and copy the current Editable flag into it.
        /// </summary>
        private SourceGrid.Cells.Editors.ComboBox cb_Projects;
        private SourceGrid.Cells.Editors.ComboBox cb_Tasks;
        private SourceGrid.Cells.Editors.ComboBox cb_Users;

        public DependentItemPresenter(ALBEZO.Controls.Grid.BaseGrid grid)
            : base(grid)
        {
            InitializeGridColumns();
        }

        private void InitializeGridColumns()
        {
            // The editor's values are int IDs; the converting handlers below switch between the
            // stored ID and the name shown in the cell.
            cb_Users = new SourceGrid.Cells.Editors.ComboBox(typeof(int), Controls.ObjectsTree.AllUsers, false, false);
            cb_Users.ConvertingObjectToValue += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Users_ConvertingObjectToValue);
            cb_Users.ConvertingValueToObject += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Users_ConvertingValueToObject);
            cb_Users.Control.DropDownOpen += new EventHandler(cb_Users_DropDownOpen);
            cb_Users.AllowNull = true;
            cb_Users.Control.ReadOnlyTextBox = true;
            cb_Users.NullDisplayString = "";

            // The last argument is true only for administrators, and the task editor below uses
            // the same role check.
            cb_Projects = new SourceGrid.Cells.Editors.ComboBox(typeof(int), Controls.ObjectsTree.Projects,
                false, Common.NavigationHelper.CurrentUser.RoleId == Roles.Administrator);
            cb_Projects.AddNewString = "Add New";
            cb_Projects.Control.ReadOnlyTextBox = true;
            cb_Projects.ConvertingObjectToValue += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Projects_ConvertingObjectToValue);
            cb_Projects.ConvertingValueToObject += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Projects_ConvertingValueToObject);
            cb_Projects.Control.DropDownOpen += new EventHandler(cb_Projects_DropDownOpen);
            cb_Projects.AllowNull = true;
            cb_Projects.NullDisplayString = "[Please Select]";
            cb_Projects.Control.AddNewSelected += new EventHandler(Projects_AddNewSelected);

            cb_Tasks = new SourceGrid.Cells.Editors.ComboBox(typeof(int), Controls.ObjectsTree.Tasks, false, Common.NavigationHelper.CurrentUser.RoleId == Roles.Administrator);
            cb_Tasks.AddNewString = "Add New";
            cb_Tasks.ConvertingValueToObject += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Tasks_ConvertingValueToObject);
            cb_Tasks.ConvertingObjectToValue += new DevAge.ComponentModel.ConvertingObjectEventHandler(cb_Tasks_ConvertingObjectToValue);
            cb_Tasks.Control.DropDownOpen += new EventHandler(cbTasks_DropDownOpen);
            cb_Tasks.Control.AddNewSelected += new EventHandler(cbTasks_AddNew);
            cb_Tasks.AllowNull = true;
            cb_Tasks.Control.ReadOnlyTextBox = true;
            cb_Tasks.NullDisplayString = "[Please Select]";
        }

        /// <summary>
        /// Picks the item class from the entity's runtime type: a TimeEntry becomes a
        /// TimeLogInvoiceItem and an ExpenseEntry becomes an ExpensesInvoiceItem. Any other entity
        /// type throws NotImplementedException.
        /// </summary>
        private DependentInvoiceItem CreateItemByEntity(decimal discount, bool taxable, Entity entity)
        {
            if (entity is TimeEntry)
                return new
                    TimeLogInvoiceItem((TimeEntry)entity);
            else if (entity is ExpenseEntry)
                return new
                    ExpensesInvoiceItem((ExpenseEntry)entity);
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Every item is cast to DependentInvoiceItem, so the list must hold only dependent items.
        /// Returns the first item whose entity ID and type equal the row's EntityID and EntityType;
        /// First throws InvalidOperationException when nothing matches.
        /// </summary>
        protected override InvoiceItem FindItemByGridDataRow(DataRow dr)
        {
            var dependentItems = from item in InvoiceItems select (DependentInvoiceItem)item;

            return dependentItems.Where(item => (int)item.Entity.ID == (int)dr["EntityID"] &&
                item.Type == (EntityType)dr["EntityType"]).First();
        }

        public override void AddItemByEntity(decimal discount, bool taxable, Entity entity)
        {
            DependentInvoiceItem newItem = CreateItemByEntity(discount, taxable, entity);
            InsertItem(newItem);
        }


        public override void UpdateItemByValue(object value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Copies the item's values into the row between BeginEdit and EndEdit. A missing project
        /// or task is written as DBNull, so the int ID columns stay empty rather than 0.
        /// AcceptChanges then marks the row as unchanged, so these writes made by code are not left
        /// as pending changes in the table's row state.
        /// </summary>
        protected override void ModifyGridRow(DataRow modifiedDaraRow, InvoiceItem item)
        {
            DependentInvoiceItem depedentItem = (DependentInvoiceItem)item;

            modifiedDaraRow.BeginEdit();
            modifiedDaraRow["EntryDate"] = depedentItem.Date;
            modifiedDaraRow["ProjectID"] = depedentItem.Project == null ? DBNull.Value : (object)depedentItem.Project.ProjectID;
            modifiedDaraRow["TaskID"] = depedentItem.Task == null ? DBNull.Value : (object)depedentItem.Task.TaskID;
            modifiedDaraRow["Description"] = depedentItem.Description;
            modifiedDaraRow["Quantity"] = depedentItem.Qty;
            modifiedDaraRow["UnitCost"] = depedentItem.UnitCost;
            modifiedDaraRow["Price"] = depedentItem.Price;
            modifiedDaraRow.EndEdit();
            modifiedDaraRow.AcceptChanges();
        }

        /// <summary>
        /// The ID columns hold the values the combo editors store, while Project, Task and User
        /// hold display text. EntityID together with EntityType is the key that
        /// FindItemByGridDataRow uses to map a row back to its item.
        /// </summary>
        protected override DataColumn[] CreateTableColumns()
        {
            return DBColumnHelper.CreateColumns(
                "InvoiceItemID Int32 ," +
                "UserID Int32, " +
                "EntityType Int32, " +
                "CustomerID Int32, " +
                "ProjectID Int32, " +
                "Project String, " +
                "Task String, " +
                "TaskID Int32, " +
                "EntryDate DateTime, " +
                "Description String, " +
                "UnitCost Decimal, " +
                "Quantity Decimal, " +
                "Price Decimal, " +
                "EntityID Int32, " +
                "User String");                        
        }

        #region Projects validators
        /// <summary>
        /// Turns a User picked from the list into its UserId for the int column; any other value
        /// passes through unchanged.
        /// </summary>
        protected void cb_Users_ConvertingObjectToValue(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value is User)
            {
                e.Value = ((User)e.Value).UserId;
            }
        }

        /// <summary>
        /// Turns a stored user ID into the display name shown in the cell; null, or an ID not found
        /// in AllUsers, is left as it is.
        /// </summary>
        protected void cb_Users_ConvertingValueToObject(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value != null && Controls.ObjectsTree.AllUsers.ContainsKey(e.Value))
            {
                e.Value = ((User)Controls.ObjectsTree.AllUsers[e.Value]).DisplayName;
            }
        }

        /// <summary>
        /// Reloads the full user list from UserService every time the list opens; with no selected
        /// row the previous list stays in place.
        /// </summary>
        protected void cb_Users_DropDownOpen(object sender, EventArgs e)
        {
            // User can't be selected if items aren't selected first
            if (_grid.SelectedDataRows.Length > 0)
            {
                ((DevAgeControls.ComboBoxTyped)sender).Validator.StandardValues = UserService.GetAllUsers();
            }
        }

        /// <summary>
        /// Turns a Project picked from the list into its ProjectID, which is stored in the row.
        /// </summary>
        protected void cb_Projects_ConvertingObjectToValue(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value is Project)
            {
                e.Value = ((Project)e.Value).ProjectID;
            }
        }

        /// <summary>
        /// Maps a stored project ID to the project's name for display; null and unknown IDs pass
        /// through unchanged.
        /// </summary>
        protected void cb_Projects_ConvertingValueToObject(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value != null && Controls.ObjectsTree.AllProjects.ContainsKey(e.Value))
            {
                e.Value = ((Project)Controls.ObjectsTree.AllProjects[e.Value]).Name;
            }
        }

        /// <summary>
        /// Rebuilds the list from the projects of the presenter's Customer, not from the CustomerID
        /// of the selected row. With no selected row the list is left untouched. A customer with no
        /// entry in Projects gets a null list.
        /// </summary>
        protected void cb_Projects_DropDownOpen(object sender, EventArgs e)
        {
            if (_grid.SelectedDataRows.Length > 0)
            {
                if (((DevAgeControls.ComboBoxTyped)sender).Items != null)
                    ((DevAgeControls.ComboBoxTyped)sender).Items.Clear();

                if (Controls.ObjectsTree.Projects.ContainsKey(Customer.CustomerID))
                {
                    ArrayList arrProjects = new ArrayList();

                    int indexInsert = 0;
                    // Insertion sort by name: each project goes before the first already-placed
                    // project whose Name.CompareTo result is 1, or at the end if there is none.
                    // Example: source order Beta, Alpha, Gamma gives Beta first, then Alpha placed
                    // before Beta, then Gamma appended, ending as Alpha, Beta, Gamma. Equal names
                    // keep their source order.
                    foreach (object item in (ArrayList)Controls.ObjectsTree.Projects[Customer.CustomerID])
                    {
                        for (indexInsert = 0; indexInsert < arrProjects.Count; indexInsert++)
                        {
                            if (((Project)arrProjects[indexInsert]).Name.CompareTo(((Project)item).Name) == 1)//gretter
                            {
                                break;
                            }
                        }

                        if (indexInsert < arrProjects.Count)
                            arrProjects.Insert(indexInsert, item);
                        else
                            arrProjects.Add(item);
                    }

                    ((DevAgeControls.ComboBoxTyped)sender).Validator.StandardValues = arrProjects;    
                }
                else
                    ((DevAgeControls.ComboBoxTyped)sender).Validator.StandardValues = null;
            }
         
        }
        /// <summary>
        /// Starts adding a project for the customer of the first selected row, passing -1 when that
        /// row has no customer; does nothing when no row is selected.
        /// </summary>
        protected void Projects_AddNewSelected(object sender, EventArgs e)
        {
            int CustomerID = -1;

            if (_grid.SelectedDataRows.Length == 0)
                return;

            DataRowView drv = _grid.SelectedDataRows[0];
            if (drv != null)
            {
                DataRow dr = drv.Row;
                if (dr["CustomerID"] != DBNull.Value)
                {
                    CustomerID = (int)dr["CustomerID"];
                }
            }

            ALBEZO.Controls.AddEntityHelper.AddProject(Controls.ObjectsTree.Customers, CustomerID);
        }

        /// <summary>
        /// Maps a stored task ID to the task's Title; null and unknown IDs pass through unchanged.
        /// </summary>
        protected void cb_Tasks_ConvertingValueToObject(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value != null && Controls.ObjectsTree.AllTasks.ContainsKey(e.Value))
            {
                e.Value = ((ALBEZO.BusinessLogic.Entities.Task)Controls.ObjectsTree.AllTasks[e.Value]).Title;
            }
        }

        /// <summary>
        /// Turns a Task picked from the list into its TaskID, which is stored in the row.
        /// </summary>
        protected void cb_Tasks_ConvertingObjectToValue(object sender, DevAge.ComponentModel.ConvertingObjectEventArgs e)
        {
            if (e.Value is Task)
            {
                e.Value = ((Task)e.Value).TaskID;
            }
        }

        /// <summary>
        /// Offers only the tasks listed under the first selected row's ProjectID. A row without a
        /// project (DBNull), or a project with no task list, gets a null list. Because the list
        /// depends on the project, Project_Validating clears the task whenever the project changes.
        /// </summary>
        protected void cbTasks_DropDownOpen(object sender, EventArgs e)
        {
            if (_grid.SelectedDataRows.Length > 0)
            {
                if (Controls.ObjectsTree.Tasks.ContainsKey(_grid.SelectedDataRows[0].Row["ProjectID"]))
                {
                    ((DevAgeControls.ComboBoxTyped)sender).Validator.StandardValues =
                     (ArrayList)Controls.ObjectsTree.Tasks[_grid.SelectedDataRows[0].Row["ProjectID"]];
                }
                else
                    ((DevAgeControls.ComboBoxTyped)sender).Validator.StandardValues = null;
            }
        }
        /// <summary>
        /// Works like Projects_AddNewSelected but also passes the row's project; each ID is -1 when
        /// its column holds DBNull.
        /// </summary>
        protected void cbTasks_AddNew(object sender, EventArgs e)
        {
            int CustomerID = -1, ProjectID = -1;

            if (_grid.SelectedDataRows.Length == 0)
                return;

            DataRowView drv = _grid.SelectedDataRows[0];
            if (drv != null)
            {
                DataRow dr = drv.Row;
                if (dr["CustomerID"] != DBNull.Value)
                {
                    CustomerID = (int)dr["CustomerID"];
                }
                if (dr["ProjectID"] != DBNull.Value)
                {
                    ProjectID = (int)dr["ProjectID"];
                }
            }

            ALBEZO.Controls.AddEntityHelper.AddTask(Controls.ObjectsTree.Customers,
                Controls.ObjectsTree.Projects, Controls.ObjectsTree.Tasks,
                CustomerID, ProjectID, -1);
        }
        #endregion

        #region Grid Coloumn creator
        /// <summary>
        /// The three combo columns follow one pattern: a data-grid cell bound to the ID column gets
        /// the shared editor, whose EnableEdit follows Editable at the time the column is built,
        /// and whose EditableMode is set to Focus.
        /// </summary>
        protected override GridColumnInfo UserColumnCreator(DataColumnCollection dataColumns)
        {
            DataColumn col_UserColumn = dataColumns["UserID"];
            SourceGrid.Cells.ICellVirtual cell = new SourceGrid.Cells.DataGrid.Cell(col_UserColumn);
            cb_Users.EnableEdit = Editable;
            cell.Editor = cb_Users;
            cell.Editor.EditableMode = SourceGrid3.EditableMode.Focus;
            return CreateColumnInfo(col_UserColumn, cell);
        }

        protected override GridColumnInfo ProjectColumnCreator(DataColumnCollection dataColumns)
        {
            DataColumn col_ProjectColumn = dataColumns["ProjectID"];
            SourceGrid.Cells.ICellVirtual cell = new SourceGrid.Cells.DataGrid.Cell(col_ProjectColumn);
            cb_Projects.EnableEdit = Editable;
            cell.Editor = cb_Projects;
            // Project cells also get Project_Validating, so choosing another project can reset the
            // row's task.
            cell.Editor.Validating += new SourceGrid3.ValidatingCellEventHandler(Project_Validating);
            cell.Editor.EditableMode = SourceGrid3.EditableMode.Focus;
            return CreateColumnInfo(col_ProjectColumn, cell);
        }

        protected override GridColumnInfo TaskColumnCreator(DataColumnCollection dataColumns)
        {
            DataColumn col_TaskColumn = dataColumns["TaskID"];
            SourceGrid.Cells.ICellVirtual cell = new SourceGrid.Cells.DataGrid.Cell(col_TaskColumn);
            cb_Tasks.EnableEdit = Editable;
            cell.Editor = cb_Tasks;
            cell.Editor.EditableMode = SourceGrid3.EditableMode.Focus;
            return CreateColumnInfo(col_TaskColumn, cell);
        }

        /// <summary>
        /// Unit cost cells get no combo editor. Instead, a UnitCostEditController decides for each
        /// row whether editing goes ahead, and its TaskUpdated event refreshes the affected expense
        /// rows.
        /// </summary>
        protected override GridColumnInfo UnitCostColumnCreator(DataColumnCollection dataColumns)
        {            
            DataColumn col_Column = dataColumns["UnitCost"];
            SourceGrid.Cells.ICellVirtual cell = new SourceGrid.Cells.DataGrid.Cell(col_Column);           

            var unitCostController = new UnitCostEditController();
            unitCostController.TaskUpdated += new UnitCostEditController.TaskUpdatedEventHandler(unitCostController_TaskUpdated);
            cell.AddController(unitCostController);           
            return CreateColumnInfo(col_Column, cell);
        }


        private void unitCostController_TaskUpdated(object sender, TaskUpdatedEventArgs e)
        {
            RefreshItemsByTask(e.UpdatedTask, EntityType.Expense);
        }



        /// <summary>
        /// Selects rows with a DataTable.Select filter and rewrites each one from its item through
        /// ModifyGridRow. For task 7 the filter reads "TaskID = 7 and EntityType = " followed by
        /// the integer value of the given type. Every matching row needs a matching item, because
        /// FindItemByGridDataRow throws otherwise.
        /// </summary>
        private void RefreshItemsByTask(Task task, EntityType updatedItemsType)
        {
            DataRow[] gridRows = DataSource.Tables[ItemPresenter.GRID_ITEMS_TABLE_NAME]
                .Select(String.Format("TaskID = {0} and EntityType = {1}",task.TaskID, (int)updatedItemsType));                       

            foreach (DataRow row in gridRows)
            {                                
                ModifyGridRow(row, FindItemByGridDataRow(row));
            }
        }

        /// <summary>
        /// Decides per row: time-log rows edit normally, while expense rows open the row's task in
        /// AddTaskForm and raise TaskUpdated when the dialog returns OK. Any other entity type
        /// throws NotImplementedException.
        /// </summary>
        private class UnitCostEditController : SourceGrid.Cells.Controllers.ControllerBase
        {            
            public override void OnEditStarted(SourceGrid3.CellContext sender, EventArgs e)
            {                
                // While the mouse is over grid row 0, nothing happens and the base handler is not
                // called.
                if (sender.Grid.MouseCellPosition.Row != 0)
                {                    
                    // The grid row index is mapped to its bound DataRowView so that EntityType and
                    // TaskID can be read from the data.
                    DataRow row = ((SourceGrid3.DataGrid)sender.Grid).Rows.
                        IndexToDataSourceRow(sender.Position.Row).Row;

                    EntityType type = (EntityType)row["EntityType"];

                    if (type == EntityType.TimeLog)
                    {
                        base.OnEditStarted(sender, e);
                    }
                    else if (type == EntityType.Expense)
                    {
                        // The cast needs an int in TaskID; an expense row whose TaskID is DBNull
                        // makes this cast throw.
                        int taskID = (int)row["TaskID"];                        

                        var taskForm = new ALBEZO.Controls.AddTaskForm(EntityHelper.GetTask(taskID));

                        if (taskForm.ShowDialog() == DialogResult.OK)
                        {   
                            onTaskUpdate(taskForm.EditedTask);
                        }
                        // After the dialog closes, the edit is started and ended at once, so an
                        // expense cell never stays in inline edit mode.
                        base.OnEditStarted(sender, e);
                        sender.EndEdit(true);
                    }
                    else
                        throw new System.NotImplementedException();
                }
            }

            /// <summary>
            /// Raises TaskUpdated only when a handler is attached.
            /// </summary>
            private void onTaskUpdate(Task task)
            {
                if (TaskUpdated != null)
                    TaskUpdated(this, new TaskUpdatedEventArgs(task));
            }

            public event TaskUpdatedEventHandler TaskUpdated;

            public delegate void TaskUpdatedEventHandler(object sender, TaskUpdatedEventArgs e);
        }

        /// <summary>
        /// Carries the task returned by the dialog to unitCostController_TaskUpdated.
        /// </summary>
        private class TaskUpdatedEventArgs : EventArgs
        {
            private Task _task;

            public TaskUpdatedEventArgs(Task task)
            {
                _task = task;
            }

            public Task UpdatedTask
            {
                get { return _task; }
            }
        }

        /// <summary>
        /// Compares against the first selected row but writes to the row at the edited cell's
        /// position. When the new value differs from the stored ProjectID, the task ID and text are
        /// cleared. The Project text column gets the new project's name when it is found in
        /// AllProjects. Equals compares the boxed values, so DBNull never equals an int ID, and
        /// picking a project for an empty row also clears its task.
        /// </summary>
        private void Project_Validating(object sender, SourceGrid.ValidatingCellEventArgs e)
        {
            if (_grid.SelectedDataRows.Length == 0)
                return;

            DataRowView drv = _grid.SelectedDataRows[0];            
            DataRow dr = drv.Row;            

            if (!dr["ProjectID"].Equals(e.NewValue))
            {                
                _grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["TaskID"] = DBNull.Value;
                _grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["Task"] = "";

                if (e.NewValue != null && Controls.ObjectsTree.AllProjects.ContainsKey(e.NewValue))
                {
                    _grid.Rows.IndexToDataSourceRow(e.CellContext.Position.Row)["Project"] = 
                        ((Project)Controls.ObjectsTree.AllProjects[e.NewValue]).Name;
                }
            }            
        }
        #endregion
    }
}
