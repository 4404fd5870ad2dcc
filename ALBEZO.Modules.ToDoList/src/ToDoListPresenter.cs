using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Security;
using ALBEZO.Controls.Grid;
using ALBEZO.Localization;
using DevAge.ComponentModel;
using Infragistics.Win.UltraWinEditors;
using SourceGrid3;
using SourceGrid3.Cells;
using static ALBEZO.DataFacade.Gateway;

namespace ALBEZO.Controls
{
    /// <summary>
    /// The to-do grid of the to-do list views: the current user's to-dos due in the date range
    /// (FromFilter up to, not including, ToFilter), narrowed by the project, completion and
    /// priority combos. A row is saved when it is left or on Save; a to-do needs a title, a due
    /// date and a priority.
    /// </summary>
    public class ToDoListPresenter
    {
        /// <summary>
        /// Column tags link each grid column (AddColumn sets column.Tag) to its entry in
        /// DefaultToDoGridSettings, so these values must stay the same in both places.
        /// </summary>
        private const string TitleColumnTag = "Title";
        private const string ProjectColumnTag = "Project";
        private const string PriorityColumnTag = "Priority";
        private const string DueDateColumnTag = "DueDate";
        private const string CompletedColumnTag = "Completed";

        /// <summary>
        /// Either a plain SourceGrid3.DataGrid or the program's Grid.BaseGrid; the layout,
        /// column-settings and column-adding calls run only for the latter.
        /// </summary>
        private readonly SourceGrid3.DataGrid grid;
        private readonly UltraComboEditor ucProjects;
        private readonly UltraComboEditor ucTodo;
        private readonly UltraComboEditor ucPriority;

        /// <summary>
        /// Holds the rows of the last View; it is replaced on every load, so rows held from an
        /// earlier load are no longer the grid's.
        /// </summary>
        private DataSet _dsToDo = new DataSet();

        /// <summary>
        /// Since ToFilter is exclusive, the defaults (today to tomorrow) cover today only.
        /// </summary>
        private DateTime _fromFilter = DateTime.Today;
        private DateTime _toFilter = DateTime.Today.AddDays(1);

        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(ToDoListPresenter), name);
        }

        /// <summary>
        /// The grid is left empty here; the caller has to call View (or change a date filter) to
        /// load rows.
        /// </summary>
        public ToDoListPresenter(SourceGrid3.DataGrid grd, UltraComboEditor ucProjects, UltraComboEditor ucTodo, UltraComboEditor ucPriority)
        {
            this.grid = grd;
            this.ucProjects = ucProjects;
            this.ucTodo = ucTodo;
            this.ucPriority = ucPriority;

            // Delete-key removal is turned off so that rows are only deleted through
            // DeteteTimeEntry, which asks first and also deletes on the service.
            grid.DeleteRowsWithDeleteKey = false;
            grid.Selection.FocusRowLeaving += new RowCancelEventHandler(Selection_FocusRowLeaving);
            grid.Selection.FocusRowEntered += new RowEventHandler(Selection_FocusRowEntered);
            if (grid is Grid.BaseGrid)
                ((Grid.BaseGrid)grid).DefaultColumnSettings = DefaultToDoGridSettings;

            // The project and priority combos start on their "All" item, so the first applyFilter
            // does not narrow by them.
            updateFilters();
        }

        /// <summary>
        /// Every column is offered to both roles and to all three editions; a new settings list is
        /// built on each read.
        /// </summary>
        private static List<ColumnSettings> DefaultToDoGridSettings
        {
            get
            {
                Roles[] roles = new Roles[] { Roles.Administrator, Roles.User };
                Versions[] versions = new Versions[] { Versions.Professional, Versions.Essential, Versions.Trial };
                List<ColumnSettings> columns = new List<ColumnSettings>();
                columns.Add(new ColumnSettings(TitleColumnTag, true, true, roles, versions, 250));
                columns.Add(new ColumnSettings(ProjectColumnTag, false, true, roles, versions, 150));
                columns.Add(new ColumnSettings(PriorityColumnTag, false, true, roles, versions, 80));
                columns.Add(new ColumnSettings(DueDateColumnTag, true, true, roles, versions, 90));
                columns.Add(new ColumnSettings(CompletedColumnTag, false, true, roles, versions, 70));
                return columns;
            }
        }

        /// <summary>
        /// Changing either date saves pending rows first, then reloads. A value equal to the
        /// current one does nothing.
        /// </summary>
        public DateTime FromFilter
        {
            get { return _fromFilter; }
            set
            {
                // Without this check, setting the same date would save and reload for nothing.
                if (_fromFilter == value) return;
                _fromFilter = value;
                // Its result is not checked: the reload below runs even when an incomplete row
                // stopped the save.
                saveTodo(true);
                View(null);
            }
        }

        public DateTime ToFilter
        {
            get { return _toFilter; }
            set
            {
                if (_toFilter == value) return;
                _toFilter = value;
                saveTodo(true);
                View(null);
            }
        }

        public void LoadGridLayoutFromXml(string xml)
        {
            if (grid is Grid.BaseGrid)
                ((Grid.BaseGrid)grid).LoadGridLayoutFromXml(xml);
        }

        /// <summary>
        /// A plain DataGrid has no layout to save, so an empty string is returned.
        /// </summary>
        public string SaveGridLayoutToXml()
        {
            return grid is Grid.BaseGrid ? ((Grid.BaseGrid)grid).SaveGridLayoutToXml() : string.Empty;
        }

        private void Selection_FocusRowLeaving(object sender, RowCancelEventArgs e)
        {
            // Leaving a row saves the pending rows; an incomplete one keeps the focus.
            e.Cancel = !saveTodo(true);
        }

        private void Selection_FocusRowEntered(object sender, RowEventArgs e)
        {
            // The delete command follows the selection: it is enabled only while a row is
            // selected.
            GUIHelper.Manager.Commands[Actions.DeleteToDo.ToString()].Enabled = grid.SelectedDataRows.Length > 0;
        }

        #region View

        /// <summary>
        /// Loads the current user's to-dos of the date range into the grid; an edited row keeps the
        /// grid as it is.
        /// </summary>
        public void View(Solvetix.Core.Interfaces.IDomainObject domainObject)
        {
            // Reloading would swap the table under a row being edited, so the load is skipped
            // while the selected row is in edit mode.
            if (grid.SelectedDataRows.Length > 0 && grid.SelectedDataRows[0].IsEdit)
                return;
            // The query gets the user id and the two filter dates, in that order, as its
            // parameters.
            IDbCommand command = DataProvider.GetGenericCommand(SQL.GetToDoList, NavigationHelper.CurrentUser.UserId, _fromFilter, _toFilter);
            _dsToDo = DataProvider.ExecuteDataset(command);
            DataTable table = _dsToDo.Tables[0];
            // Defaults apply to rows that AddTimeEntry creates: the current user, due today, not
            // completed, and the lowest priority id when priorities exist.
            table.Columns["UserID"].DefaultValue = NavigationHelper.CurrentUser.UserId;
            table.Columns["DueDate"].DefaultValue = DateTime.Today;
            table.Columns["Completed"].DefaultValue = false;
            // With no priorities loaded, PriorityID has no default, so a new row stays invalid
            // until a priority is picked.
            if (ObjectsTree.Priorities.Count > 0)
                table.Columns["PriorityID"].DefaultValue = FirstPriorityId();

            // Columns are rebuilt on each load because they are bound to the columns of the new
            // table.
            CreateColumns(table.Columns);
            grid.DataSource = table.DefaultView;
            // The new table's view starts with no filter, so the combos' current choice has to be
            // applied again.
            applyFilter();
        }

        /// <summary>
        /// Returns the smallest priority key, e.g. keys 3, 1, 2 give 1. With no priorities it would
        /// return int.MaxValue, which is why View checks Count first.
        /// </summary>
        private static int FirstPriorityId()
        {
            int first = int.MaxValue;
            foreach (int id in ObjectsTree.Priorities.Keys)
                first = System.Math.Min(first, id);
            return first;
        }

        private void CreateColumns(DataColumnCollection dataColumns)
        {
            // A BaseGrid brackets the adding with StartColumnsAdding/EndColumnsAdding and applies
            // its column settings before the end; a plain grid just has its old columns cleared.
            Grid.BaseGrid baseGrid = grid as Grid.BaseGrid;
            if (baseGrid != null)
                baseGrid.StartColumnsAdding();
            else
                grid.Columns.Clear();
            Color headerBackColor = Color.FromArgb(242, 242, 242);

            ICellVirtual cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumns["Title"]);
            cell.Editor = new SourceGrid3.Cells.Editors.TextBox(typeof(string));
            AddColumn(dataColumns["Title"], "ColumnNameTitle", cell, headerBackColor, TitleColumnTag);

            // The drop-down offers only non-deleted projects, sorted by name; AllowNull lets the
            // project be cleared, which saveTodo stores as null.
            SourceGrid3.Cells.Editors.ComboBox projects = new SourceGrid3.Cells.Editors.ComboBox(typeof(int), SortedProjects(), false, false);
            projects.Control.ReadOnlyTextBox = true;
            projects.AllowNull = true;
            // A pick from the list is a Project object; the cell stores only its ProjectID.
            projects.ConvertingObjectToValue += delegate(object sender, ConvertingObjectEventArgs e)
            {
                if (e.Value is Project)
                    e.Value = ((Project)e.Value).ProjectID;
            };
            projects.ConvertingValueToObject += delegate(object sender, ConvertingObjectEventArgs e)
            {
                // AllProjects also holds deleted projects, so a to-do on a deleted project still
                // shows that project's name, although the list no longer offers it. An id that is
                // not found is shown as is.
                if (e.Value != null && ObjectsTree.AllProjects.ContainsKey(e.Value))
                    e.Value = ((Project)ObjectsTree.AllProjects[e.Value]).Name;
            };
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumns["ProjectID"]);
            cell.Editor = projects;
            AddColumn(dataColumns["ProjectID"], "ColumnNameProject", cell, headerBackColor, ProjectColumnTag);

            // Priorities are listed in the dictionary's order. Unlike projects, no null is
            // allowed, because validateRow needs a priority.
            SourceGrid3.Cells.Editors.ComboBox priorities = new SourceGrid3.Cells.Editors.ComboBox(typeof(int), new List<object>(ObjectsTree.Priorities.Values.Cast<object>()), false, false);
            priorities.Control.ReadOnlyTextBox = true;
            priorities.ConvertingObjectToValue += delegate(object sender, ConvertingObjectEventArgs e)
            {
                if (e.Value is Priority)
                    e.Value = ((Priority)e.Value).PriorityID;
            };
            priorities.ConvertingValueToObject += delegate(object sender, ConvertingObjectEventArgs e)
            {
                if (e.Value != null && ObjectsTree.Priorities.ContainsKey(e.Value))
                    e.Value = ((Priority)ObjectsTree.Priorities[e.Value]).Title;
            };
            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumns["PriorityID"]);
            cell.Editor = priorities;
            AddColumn(dataColumns["PriorityID"], "ColumnNamePriority", cell, headerBackColor, PriorityColumnTag);

            cell = new SourceGrid3.Cells.DataGrid.Cell(dataColumns["DueDate"]);
            // Due dates show as short dates without a time.
            cell.Format = "{0:d}";
            cell.Editor = new SourceGrid3.Cells.Editors.DateTimePicker();
            AddColumn(dataColumns["DueDate"], "ColumnNameDueDate", cell, headerBackColor, DueDateColumnTag);

            cell = new SourceGrid3.Cells.DataGrid.CheckBox(dataColumns["Completed"]);
            AddColumn(dataColumns["Completed"], "ColumnNameCompleted", cell, headerBackColor, CompletedColumnTag);

            if (baseGrid != null)
            {
                baseGrid.RefreshColumnSettings();
                baseGrid.EndColumnsAdding();
            }
        }

        /// <summary>
        /// Columns are appended in call order, so the order of the AddColumn calls in CreateColumns
        /// is the default column order.
        /// </summary>
        private void AddColumn(DataColumn dataColumn, string captionName, ICellVirtual cell, Color headerBackColor, string tag)
        {
            DataGridColumnAlternate column = new DataGridColumnAlternate(grid, dataColumn, GetString(captionName), cell, headerBackColor);
            column.Tag = tag;
            grid.Columns.Insert(grid.Columns.Count, column);
        }

        private static List<object> SortedProjects()
        {
            List<object> projects = new List<object>();
            // Deleted projects are left out of both the cell drop-down and the project filter
            // combo.
            foreach (Project project in ObjectsTree.AllProjects.Values)
                if (!project.IsDeleted)
                    projects.Add(project);
            projects.Sort((x, y) => string.Compare(((Project)x).Name, ((Project)y).Name, StringComparison.CurrentCulture));
            return projects;
        }

        #endregion

        #region Filters

        /// <summary>
        /// Refills the project and priority combos from ObjectsTree, each led by an "All" item
        /// (value null, no filter) that is selected. The completion combo keeps its items.
        /// </summary>
        public void updateFilters()
        {
            // Each item is a (value, text) pair; the "All" item's null value is what applyFilter
            // reads as no filter.
            ucProjects.Items.Clear();
            ucProjects.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            ucProjects.Items.Add(null, GetString("All"));
            foreach (object project in SortedProjects())
                ucProjects.Items.Add(((Project)project).ProjectID, ((Project)project).Name);
            ucProjects.SelectedItem = ucProjects.Items[0];

            ucPriority.Items.Clear();
            ucPriority.Items.Add(null, GetString("All"));
            // Priorities are added in the dictionary's order, the same order as the cell
            // drop-down.
            foreach (Priority priority in ObjectsTree.Priorities.Values)
                ucPriority.Items.Add(priority.PriorityID, priority.Title);
            ucPriority.SelectedItem = ucPriority.Items[0];
        }

        /// <summary>
        /// The chosen project, completion and priority, joined with "and", as the rows' filter.
        /// </summary>
        private void applyFilter()
        {
            // Before the first View the DataSet has no table, so there is nothing to filter.
            if (_dsToDo == null || _dsToDo.Tables.Count == 0) return;
            List<string> filter = new List<string>();
            // Each combo adds a clause only when its selected item has a value. For example,
            // project 5 and priority 2 with completion on "All" give "(ProjectID=5) and
            // (PriorityID=2)".
            if (ucProjects.SelectedItem != null && ucProjects.SelectedItem.DataValue != null)
                filter.Add(string.Format("(ProjectID={0})", ucProjects.SelectedItem.DataValue));
            if (ucTodo.SelectedItem != null && ucTodo.SelectedItem.DataValue != null)
                filter.Add(string.Format("(Completed={0})", ucTodo.SelectedItem.DataValue));
            if (ucPriority.SelectedItem != null && ucPriority.SelectedItem.DataValue != null)
                filter.Add(string.Format("(PriorityID={0})", ucPriority.SelectedItem.DataValue));
            // With no clauses the joined string is empty, which removes the filter and shows every
            // row.
            _dsToDo.Tables[0].DefaultView.RowFilter = string.Join(" and ", filter.ToArray());
        }

        /// <summary>
        /// The filter combos apply their choice at once; attached again on each activation.
        /// </summary>
        public void SetHandlers()
        {
            // Removing the handlers first means each combo keeps exactly one subscription however
            // often this is called, since removing a handler that is not attached does nothing.
            ucProjects.ValueChanged -= new EventHandler(Filter_ValueChanged);
            ucTodo.ValueChanged -= new EventHandler(Filter_ValueChanged);
            ucPriority.ValueChanged -= new EventHandler(Filter_ValueChanged);
            ucProjects.ValueChanged += new EventHandler(Filter_ValueChanged);
            ucTodo.ValueChanged += new EventHandler(Filter_ValueChanged);
            ucPriority.ValueChanged += new EventHandler(Filter_ValueChanged);
        }

        private void Filter_ValueChanged(object sender, EventArgs e)
        {
            applyFilter();
        }

        #endregion

        #region Add, delete, save

        public void AddTimeEntry()
        {
            // A new row is added only once every pending row has saved, so an incomplete row
            // blocks adding another.
            if (saveTodo(true))
                _dsToDo.Tables[0].DefaultView.AddNew();
        }

        /// <summary>
        /// Deletes the selected to-do after the user confirms.
        /// </summary>
        public void DeteteTimeEntry()
        {
            if (grid.SelectedDataRows.Length == 0)
                return;
            // The row is taken before the dialog, so the row that was selected is the one deleted
            // after Yes.
            DataRow row = grid.SelectedDataRows[0].Row;
            if (MessageBox.Show(GetString("DeleteRecord"), ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // Ending the edit first can detach a new row that was never committed to the table;
            // such a row exists only in the grid and needs no service delete.
            grid.EndEditingRow(true);
            if (row.RowState == DataRowState.Detached)
                return;
            // The service delete runs before the local one, so if it throws, the row stays in the
            // grid.
            ToDoService.DeleteToDo(row);
            row.Delete();
            // Accepting at once removes the deleted row from the table, so saveTodo never sees it
            // as pending.
            row.AcceptChanges();
        }

        /// <summary>
        /// Saves the added and changed rows; false (and nothing more saved) at the first
        /// incomplete row.
        /// </summary>
        public bool saveTodo(bool showMessage)
        {
            if (_dsToDo == null || _dsToDo.Tables.Count == 0)
                return true;
            // Rows are saved in table order; rows before an invalid one are already saved and
            // accepted when false is returned.
            foreach (DataRow dr in _dsToDo.Tables[0].Rows)
            {
                // Unchanged rows are skipped, which makes repeated calls cheap; deleted rows never
                // reach here because DeteteTimeEntry accepts them.
                if (dr.RowState != DataRowState.Added && dr.RowState != DataRowState.Modified)
                    continue;
                if (!validateRow(dr))
                    return false;
                // A cleared project cell holds DBNull, which goes to the service as null.
                object projectID = dr["ProjectID"] == DBNull.Value ? null : dr["ProjectID"];
                if (dr.RowState == DataRowState.Added)
                {
                    ToDo added = ToDoService.AddNewToDo((int)dr["UserID"], projectID, (int)dr["PriorityID"], (string)dr["Title"], (DateTime)dr["DueDate"], (bool)dr["Completed"]);
                    // The new database id is written back so that later edits of this row go
                    // through UpdateToDoInfo.
                    dr["ToDoID"] = added.ToDoID;
                }
                else
                {
                    ToDo todo = new ToDo();
                    todo.ToDoID = (int)dr["ToDoID"];
                    todo.UserID = (int)dr["UserID"];
                    todo.ProjectID = projectID;
                    todo.PriorityID = (int)dr["PriorityID"];
                    todo.Title = (string)dr["Title"];
                    todo.DueDate = (DateTime)dr["DueDate"];
                    todo.Completed = (bool)dr["Completed"];
                    ToDoService.UpdateToDoInfo(todo);
                }
                // Accepting marks the row Unchanged, so the next call does not send it again.
                dr.AcceptChanges();
            }
            return true;
        }

        private static bool validateRow(DataRow dr)
        {
            // A title that is only spaces counts as missing; the project and completion flag are
            // not checked.
            bool valid = dr["Title"] is string && ((string)dr["Title"]).Trim().Length > 0
                && dr["DueDate"] != DBNull.Value && dr["PriorityID"] != DBNull.Value;
            // RowError is set on an incomplete row and cleared on a valid one, so a mark left by
            // an earlier failed save goes away once the row is fixed.
            dr.RowError = valid ? string.Empty : "Error";
            return valid;
        }

        /// <summary>
        /// Saves the pending rows before the view is left; false when one is incomplete.
        /// </summary>
        public bool Persist()
        {
            return saveTodo(false);
        }

        /// <summary>
        /// Drops the pending changes.
        /// </summary>
        public void Clear()
        {
            // Rejecting removes rows that were added and restores changed rows to their values as
            // loaded.
            if (_dsToDo != null)
                _dsToDo.RejectChanges();
        }

        #endregion
    }
}
