/*
 * Builds a dialog of labelled rows for adding or editing a task, and holds the static layout
 * helpers that the other add dialogs reuse. In add mode the customer combo drives the project
 * combo, and OK creates a task with the entered title and rate. In edit mode both combos are fixed
 * to the task's own customer and project. OK writes the title and, by rate type, the rate or the
 * amount. Each handler returns false to keep the dialog open and reloads ObjectsTree on success.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Adds a task to a project chosen by customer and project (CreatedTask), or edits the title
    /// and rate of a task (EditedTask); OK saves it and refreshes ObjectsTree.
    /// </summary>
    public class AddTaskForm : Form
    {
        private readonly ComboBox _cbCustomers;
        private readonly ComboBox _cbProjects;
        private readonly TextBox _txtTitle = new TextBox();
        private readonly NumericUpDown _numRate = new NumericUpDown();
        private readonly Hashtable _projects;
        private readonly int _parentTaskId;

        public AddTaskForm(Hashtable customers, Hashtable projects, Hashtable tasks, int customerID, int projectID, int parentTaskID)
        {
            _projects = projects;
            _parentTaskId = parentTaskID;
            // When no customer is given, it is taken from the project of projectID if AllProjects
            // has it, so a project alone preselects both combos.
            if (customerID == -1 && ObjectsTree.AllProjects[projectID] != null)
                customerID = ((Project)ObjectsTree.AllProjects[projectID]).CustomerID;
            int y = 12;
            _cbCustomers = AddCombo(this, "Customer:", customers.Values, customers[customerID], "CompanyName", ref y);
            _cbProjects = AddCombo(this, "Project:", new object[0], null, "Name", ref y);
            // The handler is attached after the customer was preselected, so the first fill
            // happens on the next line with the wanted project. Later customer changes refill the
            // list with nothing selected.
            _cbCustomers.SelectedIndexChanged += delegate { FillProjects(null); };
            FillProjects(ObjectsTree.AllProjects[projectID]);
            AddRows(ref y);
            AddButtons(this, y, AddNew);
            Text = "Add Task";
        }

        public AddTaskForm(Task task)
        {
            EditedTask = task;
            Project project = ProjectService.GetProjectByID(task.ProjectID);
            int y = 12;
            _cbCustomers = AddCombo(this, "Customer:", new object[] { CustomerService.GetCustomerByID(project.CustomerID) }, null, "CompanyName", ref y);
            _cbProjects = AddCombo(this, "Project:", new object[] { project }, null, "Name", ref y);
            _cbCustomers.Enabled = _cbProjects.Enabled = false;
            AddRows(ref y);
            _txtTitle.Text = task.Title;
            // A per-task priced task shows its Amount in the rate box; every other kind shows its
            // Rate.
            object rate = task.RateType == (int)RatesEnum.ProjPerTaskPricing ? task.Amount : task.Rate;
            // A DBNull or null value shows as 0.
            _numRate.Value = rate == DBNull.Value || rate == null ? 0 : Convert.ToDecimal(rate);
            // Worker contractual pricing is shown read-only, and Edit then leaves both Rate and
            // Amount unchanged.
            _numRate.Enabled = task.RateType != (int)RatesEnum.WorkerContractualPricing;
            AddButtons(this, y, Edit);
            Text = "Edit Task";
        }

        public Task CreatedTask { get; private set; }
        public Task EditedTask { get; private set; }

        private void AddRows(ref int y)
        {
            AddRow(this, "Task title:", _txtTitle, ref y);
            // Set before either constructor loads a value, because NumericUpDown rejects a Value
            // outside Minimum (0 by default) to Maximum.
            _numRate.Maximum = 1000000;
            _numRate.DecimalPlaces = 2;
            AddRow(this, "Rate:", _numRate, ref y);
        }

        private void FillProjects(object selected)
        {
            _cbProjects.Items.Clear();
            Customer customer = (Customer)_cbCustomers.SelectedItem;
            // _projects maps a customer id to an ArrayList of its projects; a customer without an
            // entry, or no customer, leaves the list empty.
            ArrayList projects = customer == null ? null : (ArrayList)_projects[customer.CustomerID];
            if (projects != null)
                _cbProjects.Items.AddRange(projects.ToArray());
            // After the clear nothing is selected, and it stays that way unless selected is found
            // among the new items.
            _cbProjects.SelectedItem = selected;
        }

        private bool AddNew()
        {
            Project project = (Project)_cbProjects.SelectedItem;
            if (project == null || _txtTitle.Text.Trim().Length == 0)
                return false;
            Task task = new Task();
            task.Title = _txtTitle.Text.Trim();
            task.ProjectID = project.ProjectID;
            // Only a positive parent id makes a subtask; -1 or 0 gives ParentID 0.
            task.ParentID = _parentTaskId > 0 ? _parentTaskId : 0;
            // The new task takes the project's first category and the first task status the
            // service returns.
            task.CategoryID = ((Category)ProjectService.GetProjectCategories(project.ProjectID)[0]).CategoryID;
            task.Status = ((NewTaskStatus)NewTasksStatusService.GetAllStatuses()[0]).NewStatusID;
            task.EstStartDate = DateTime.Today;
            task.EstEndTime = DateTime.Today;
            task.Rate = _numRate.Value;
            // A new task always gets work-type-based pricing, so the entered value goes to Rate.
            task.RateType = (int)RatesEnum.ProjWorkTypeBasedPricing;
            // CreatedTask is the task the service returns, not the object built above.
            CreatedTask = TaskService.AddNewTask(task);
            ObjectsTree.FillData();
            return true;
        }

        private bool Edit()
        {
            if (_txtTitle.Text.Trim().Length == 0)
                return false;
            EditedTask.Title = _txtTitle.Text.Trim();
            if (EditedTask.RateType == (int)RatesEnum.ProjPerTaskPricing)
                EditedTask.Amount = _numRate.Value;
            else if (EditedTask.RateType == (int)RatesEnum.ProjWorkTypeBasedPricing)
                EditedTask.Rate = _numRate.Value;
            TaskService.UpdateTaskInfo(EditedTask);
            ObjectsTree.FillData();
            return true;
        }

        /// <summary>
        /// Items are added before the row, and the selection is set last; a selected object not
        /// among the items, or null, leaves the combo unselected.
        /// </summary>
        internal static ComboBox AddCombo(Form form, string label, ICollection items, object selected, string displayMember, ref int y)
        {
            ComboBox combo = new ComboBox();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.DisplayMember = displayMember;
            foreach (object item in items)
                combo.Items.Add(item);
            AddRow(form, label, combo, ref y);
            combo.SelectedItem = selected;
            return combo;
        }

        /// <summary>
        /// The label sits at x 12, 3 pixels lower to line up with the control at x 110, which is
        /// 220 wide. y then moves down 30, so rows at 12, 42 and 72 leave y at 102.
        /// </summary>
        internal static void AddRow(Form form, string label, Control control, ref int y)
        {
            Label caption = new Label();
            caption.Text = label;
            caption.Location = new Point(12, y + 3);
            caption.AutoSize = true;
            control.Location = new Point(110, y);
            control.Width = 220;
            form.Controls.Add(caption);
            form.Controls.Add(control);
            y += 30;
        }

        /// <summary>
        /// OK and Cancel below the rows; OK closes the dialog when save says it saved.
        /// </summary>
        internal static void AddButtons(Form form, int y, Func<bool> save)
        {
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(174, y + 8);
            ok.Click += delegate
            {
                // OK has no DialogResult of its own, so a false save leaves the dialog open;
                // setting the form's DialogResult closes the modal dialog.
                if (save())
                    form.DialogResult = DialogResult.OK;
            };
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(255, y + 8);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            // The client area ends 44 below the last row, enough for the buttons at y+8. With y at
            // 102 the dialog is 342 by 146.
            form.ClientSize = new Size(342, y + 44);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
