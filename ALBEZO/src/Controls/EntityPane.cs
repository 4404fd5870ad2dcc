/*
 * A time-entry pane with three cascading drop-down lists and fields for the description, date and
 * billable flag. At run time the constructor fills the customer list. Choosing a customer fills
 * the project list from ObjectsTree.Projects and empties the task list. Choosing a project fills
 * the task list from ObjectsTree.Tasks. Every selection change raises TaskChanged with the task
 * currently chosen. The Selected* setters only pick an entry from the list as it is filled now, so
 * callers set the customer, then the project, then the task; each choice fills the next list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Picks the customer, project and task of an entry, with its description, date and billable
    /// flag. Customers come from ObjectsTree.Customers, the chosen customer's projects from
    /// ObjectsTree.Projects, the chosen project's tasks from ObjectsTree.Tasks.
    /// </summary>
    public class EntityPane : UserControl
    {
        public delegate void TaskChangedEventHandler(object sender, TaskEventArgs e);

        /// <summary>
        /// Raised on any customer, project or task selection change, so its task may be null.
        /// </summary>
        public event TaskChangedEventHandler TaskChanged;

        private Label _lbCaption;
        private Label _lbCustomer;
        private ComboBox _cbCustomer;
        private Label _lbProject;
        private ComboBox _cbProject;
        private Label _lbTask;
        private ComboBox _cbTask;
        private Label _lbDescription;
        private TextBox _txtDescription;
        private Label _lbEntryDate;
        private DateTimePicker _dtpEntryDate;
        private CheckBox _chbBillable;

        /// <summary>
        /// These flags keep the requested visibility, because Control.Visible reads false while the
        /// pane itself is hidden.
        /// </summary>
        private bool _customerVisible = true;
        private bool _projectVisible = true;
        private bool _taskVisible = true;
        private bool _entryDateVisible = true;
        private bool _billableVisible = true;
        private bool _paneCaptionVisible = true;

        public EntityPane()
        {
            InitializeComponent();

            // In the designer the usage mode is Designtime, so ObjectsTree is not read there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
                FillCombo(_cbCustomer, ObjectsTree.Customers.Values, "CompanyName");
        }

        /// <summary>
        /// Rows are stacked at fixed positions: each label sits 16 pixels above its control, and
        /// the rows start 26 pixels apart.
        /// </summary>
        private void InitializeComponent()
        {
            _lbCaption = NewLabel("_lbCaption", "Time entry", 3);
            _lbCaption.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
            _lbCustomer = NewLabel("_lbCustomer", "Customer", 28);
            _cbCustomer = NewCombo("_cbCustomer", 44);
            _lbProject = NewLabel("_lbProject", "Project", 70);
            _cbProject = NewCombo("_cbProject", 86);
            _lbTask = NewLabel("_lbTask", "Task", 112);
            _cbTask = NewCombo("_cbTask", 128);
            _lbDescription = NewLabel("_lbDescription", "Description", 154);
            _txtDescription = new TextBox();
            _txtDescription.Name = "_txtDescription";
            _txtDescription.Multiline = true;
            _txtDescription.Location = new System.Drawing.Point(3, 170);
            _txtDescription.Size = new System.Drawing.Size(390, 50);
            _lbEntryDate = NewLabel("_lbEntryDate", "Date", 226);
            _dtpEntryDate = new DateTimePicker();
            _dtpEntryDate.Name = "_dtpEntryDate";
            _dtpEntryDate.Format = DateTimePickerFormat.Short;
            _dtpEntryDate.Location = new System.Drawing.Point(3, 242);
            _dtpEntryDate.Size = new System.Drawing.Size(110, 20);
            _chbBillable = new CheckBox();
            _chbBillable.Name = "_chbBillable";
            _chbBillable.Text = "Billable";
            _chbBillable.Location = new System.Drawing.Point(130, 242);
            _chbBillable.Size = new System.Drawing.Size(120, 20);

            _cbCustomer.SelectedIndexChanged += new EventHandler(_cbCustomer_SelectedIndexChanged);
            _cbProject.SelectedIndexChanged += new EventHandler(_cbProject_SelectedIndexChanged);
            _cbTask.SelectedIndexChanged += new EventHandler(_cbTask_SelectedIndexChanged);

            SuspendLayout();
            Controls.AddRange(new Control[] { _lbCaption, _lbCustomer, _cbCustomer, _lbProject, _cbProject, _lbTask, _cbTask,
                _lbDescription, _txtDescription, _lbEntryDate, _dtpEntryDate, _chbBillable });
            Name = "EntityPane";
            Size = new System.Drawing.Size(398, 268);
            ResumeLayout(false);
        }

        private static Label NewLabel(string name, string text, int top)
        {
            Label label = new Label();
            label.Name = name;
            label.Text = text;
            label.AutoEllipsis = true;
            label.Location = new System.Drawing.Point(3, top);
            label.Size = new System.Drawing.Size(390, 13);
            return label;
        }

        private static ComboBox NewCombo(string name, int top)
        {
            ComboBox combo = new ComboBox();
            combo.Name = name;
            // A drop-down list accepts only listed items, so SelectedItem is always an entity or
            // null, which the property getters' casts depend on.
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Location = new System.Drawing.Point(3, top);
            combo.Size = new System.Drawing.Size(390, 21);
            return combo;
        }

        /// <summary>
        /// Fills the list sorted by the shown member; no entry is chosen afterwards.
        /// </summary>
        private static void FillCombo(ComboBox combo, ICollection items, string displayMember)
        {
            ArrayList sorted = new ArrayList();
            // A null collection leaves the list empty; the handlers use this to clear the project
            // and task lists.
            if (items != null)
                sorted.AddRange(items);
            sorted.Sort(new DisplayComparer(displayMember));

            combo.BeginUpdate();
            combo.Items.Clear();
            combo.DisplayMember = displayMember;
            combo.Items.AddRange(sorted.ToArray());
            // The refilled list starts with no choice, so the next list in the cascade stays empty
            // until the user picks an entry.
            combo.SelectedIndex = -1;
            combo.EndUpdate();
        }

        /// <summary>
        /// Reads the shown property by reflection and compares the values case-insensitively in the
        /// current culture; Convert.ToString turns a null value into an empty string, so such items
        /// sort first.
        /// </summary>
        private class DisplayComparer : IComparer
        {
            private readonly string _member;

            public DisplayComparer(string member)
            {
                _member = member;
            }

            public int Compare(object x, object y)
            {
                return string.Compare(Display(x), Display(y), StringComparison.CurrentCultureIgnoreCase);
            }

            private string Display(object item)
            {
                return Convert.ToString(item.GetType().GetProperty(_member).GetValue(item, null));
            }
        }

        /// <summary>
        /// Chooses the list entry with the same ID as the given entity, or none.
        /// </summary>
        private static void Select(ComboBox combo, object id)
        {
            int index = -1;
            for (int i = 0; i < combo.Items.Count; i++)
            {
                // Equals on a boxed value also compares its type, so the id passed must match the
                // type of Entity.ID; a null id matches nothing and leaves no choice.
                if (((Entity)combo.Items[i]).ID.Equals(id))
                {
                    index = i;
                    break;
                }
            }
            combo.SelectedIndex = index;
        }

        private void _cbCustomer_SelectedIndexChanged(object sender, EventArgs e)
        {
            Customer customer = SelectedCustomer;
            // Projects are looked up by the chosen customer's CustomerID, and the task list is
            // emptied because the project choice has gone.
            FillCombo(_cbProject, customer == null ? null : (ICollection)ObjectsTree.Projects[customer.CustomerID], "Name");
            FillCombo(_cbTask, null, "Title");
            OnTaskChanged();
        }

        private void _cbProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            Project project = SelectedProject;
            // Tasks are looked up by the chosen project's ProjectID; without a project the task
            // list is emptied.
            FillCombo(_cbTask, project == null ? null : (ICollection)ObjectsTree.Tasks[project.ProjectID], "Title");
            OnTaskChanged();
        }

        private void _cbTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnTaskChanged();
        }

        private void OnTaskChanged()
        {
            if (TaskChanged != null)
                TaskChanged(this, new TaskEventArgs(SelectedTask));
        }

        #region Public properties

        [Browsable(false)]
        public Customer SelectedCustomer
        {
            get { return (Customer)_cbCustomer.SelectedItem; }
            // Setting this changes the selected index, which fills the project list for the new
            // customer.
            set { Select(_cbCustomer, value == null ? null : (object)value.CustomerID); }
        }

        [Browsable(false)]
        public Project SelectedProject
        {
            get { return (Project)_cbProject.SelectedItem; }
            // Only projects in the chosen customer's list can be found, so the customer must be
            // set first.
            set { Select(_cbProject, value == null ? null : (object)value.ProjectID); }
        }

        [Browsable(false)]
        public Task SelectedTask
        {
            get { return (Task)_cbTask.SelectedItem; }
            // Only tasks in the chosen project's list can be found, so the project must be set
            // first.
            set { Select(_cbTask, value == null ? null : (object)value.TaskID); }
        }

        public string Description
        {
            get { return _txtDescription.Text; }
            set { _txtDescription.Text = value; }
        }

        public DateTime EntryDate
        {
            // The picker's Value keeps the time of day it was set with; only its display shows the
            // day alone.
            get { return _dtpEntryDate.Value; }
            set { _dtpEntryDate.Value = value; }
        }

        public bool Billable
        {
            get { return _chbBillable.Checked; }
            set { _chbBillable.Checked = value; }
        }

        public bool CustomerEnabled
        {
            get { return _cbCustomer.Enabled; }
            set { _cbCustomer.Enabled = value; }
        }

        public bool ProjectEnabled
        {
            get { return _cbProject.Enabled; }
            set { _cbProject.Enabled = value; }
        }

        public bool TaskEnabled
        {
            get { return _cbTask.Enabled; }
            set { _cbTask.Enabled = value; }
        }

        public bool EntryDateEnabled
        {
            get { return _dtpEntryDate.Enabled; }
            set { _dtpEntryDate.Enabled = value; }
        }

        public bool CustomerVisible
        {
            get { return _customerVisible; }
            // The chained assignment sets the label, the list and the stored flag to the same
            // value.
            set { _customerVisible = _lbCustomer.Visible = _cbCustomer.Visible = value; }
        }

        public bool ProjectVisible
        {
            get { return _projectVisible; }
            set { _projectVisible = _lbProject.Visible = _cbProject.Visible = value; }
        }

        public bool TaskVisible
        {
            get { return _taskVisible; }
            set { _taskVisible = _lbTask.Visible = _cbTask.Visible = value; }
        }

        public bool EntryDateVisible
        {
            get { return _entryDateVisible; }
            set { _entryDateVisible = _lbEntryDate.Visible = _dtpEntryDate.Visible = value; }
        }

        public bool BillableVisible
        {
            get { return _billableVisible; }
            set { _billableVisible = _chbBillable.Visible = value; }
        }

        public bool PaneCaptionVisible
        {
            get { return _paneCaptionVisible; }
            set { _paneCaptionVisible = _lbCaption.Visible = value; }
        }

        /// <summary>
        /// Kept for the designer; the pane has no buttons for adding customers, projects or tasks.
        /// </summary>
        public bool AddButtonsVisible { get; set; }

        /// <summary>
        /// Which choices the hosting pane insists on; it checks them itself before saving.
        /// </summary>
        public bool IsCustomerFieldRequired { get; set; }

        public bool IsProjectFieldRequired { get; set; }

        public bool IsTaskFieldRequired { get; set; }

        #endregion
    }
}
