/*
 * A composite WinForms control that places three filter sub-controls side by side (service,
 * property and user) and exposes their values as its own properties. Whenever any sub-filter
 * raises FilterValueChanged, the control raises a single LogGridFilterChanged event instead.
 * UpdateDefaultServiceFilter and UpdateUserFilter rebuild the choice lists from ObjectsTree and
 * carry the current selection over by ID. The Reset methods pass straight to the matching
 * sub-control.
 */
using ALBEZO.Common.Properties;
using ALBEZO.BusinessLogic.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ALBEZO.Controls.Filters
{
  public class LogGridFilter : UserControl
  {
    private IContainer components = (IContainer) null;
    /// <summary>
    /// Backing delegate for LogGridFilterChanged; it is null while nobody is subscribed.
    /// </summary>
    private EventHandler<EventArgs> logGridFilterChanged;
    private LogServiceFilter _logServiceFilter;
    private LogPropertyFilter _logPropertyFilter;
    private LogUserFilter _logUserFilter;
    private TableLayoutPanel _tlContent;

    public event EventHandler<EventArgs> LogGridFilterChanged
    {
      // Lock-free add: take the current delegate, combine it with the new handler, and store the
      // result only if the field still holds the snapshot. If another thread changed the field
      // meanwhile, CompareExchange returns that newer value and the loop retries with it.
      add
      {
        EventHandler<EventArgs> eventHandler1 = this.logGridFilterChanged;
        EventHandler<EventArgs> eventHandler2;
        do
        {
          eventHandler2 = eventHandler1;
          EventHandler<EventArgs> eventHandler4 = (EventHandler<EventArgs>) Delegate.Combine((Delegate) eventHandler2, (Delegate) value);
          eventHandler1 = Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.logGridFilterChanged, eventHandler4, eventHandler2);
        }
        while (eventHandler1 != eventHandler2);
      }
      // Same compare-and-retry loop as add, using Delegate.Remove to build the candidate.
      remove
      {
        EventHandler<EventArgs> eventHandler1 = this.logGridFilterChanged;
        EventHandler<EventArgs> eventHandler2;
        do
        {
          eventHandler2 = eventHandler1;
          EventHandler<EventArgs> eventHandler4 = (EventHandler<EventArgs>) Delegate.Remove((Delegate) eventHandler2, (Delegate) value);
          eventHandler1 = Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this.logGridFilterChanged, eventHandler4, eventHandler2);
        }
        while (eventHandler1 != eventHandler2);
      }
    }

    public LogGridFilter()
    {
      this.InitializeComponent();
      // These subscriptions must come after InitializeComponent, because the sub-control fields
      // are null until it creates them. All three filters share one handler.
      this._logServiceFilter.FilterValueChanged += new EventHandler<EventArgs>(this.OnFilterValueChanged);
      this._logPropertyFilter.FilterValueChanged += new EventHandler<EventArgs>(this.OnFilterValueChanged);
      this._logUserFilter.FilterValueChanged += new EventHandler<EventArgs>(this.OnFilterValueChanged);
    }

    /// <summary>
    /// Hides or shows the whole user filter. The two properties below instead toggle single
    /// comboboxes inside the property filter.
    /// </summary>
    public bool VisibleUserFilter
    {
      get
      {
        return this._logUserFilter.Visible;
      }
      set
      {
        this._logUserFilter.Visible = value;
      }
    }

    public bool VisibleInvoicedFilter
    {
      get
      {
        return this._logPropertyFilter.InvoicedComboboxVisible;
      }
      set
      {
        this._logPropertyFilter.InvoicedComboboxVisible = value;
      }
    }

    public bool VisibleApprovedFilter
    {
      get
      {
        return this._logPropertyFilter.ApprovedComboboxVisible;
      }
      set
      {
        this._logPropertyFilter.ApprovedComboboxVisible = value;
      }
    }

    /// <summary>
    /// Browsable(false) and Hidden keep this runtime-only value out of the property grid and out of
    /// designer-generated code. The same holds for the filter-value properties below.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public CustomerFilterValue CustomerFilter
    {
      get
      {
        return this._logServiceFilter.CustomerFilter;
      }
      set
      {
        this._logServiceFilter.CustomerFilter = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ProjectFilterValue ProjectFilter
    {
      get
      {
        return this._logServiceFilter.ProjectFilter;
      }
      set
      {
        this._logServiceFilter.ProjectFilter = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public TaskFilterValue TaskFilter
    {
      get
      {
        return this._logServiceFilter.TaskFilter;
      }
      set
      {
        this._logServiceFilter.TaskFilter = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public BooleanFilterValue BillableFilter
    {
      get
      {
        return this._logPropertyFilter.BillableFilterValue;
      }
      set
      {
        this._logPropertyFilter.BillableFilterValue = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public BooleanFilterValue ApprovedFilter
    {
      get
      {
        return this._logPropertyFilter.ApprovedFilterValue;
      }
      set
      {
        this._logPropertyFilter.ApprovedFilterValue = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public BooleanFilterValue InvoicedFilter
    {
      get
      {
        return this._logPropertyFilter.InvoicedFilterValue;
      }
      set
      {
        this._logPropertyFilter.InvoicedFilterValue = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public UserFilterValue UserFilter
    {
      get
      {
        return this._logUserFilter.UsersFilterValue;
      }
      set
      {
        this._logUserFilter.UsersFilterValue = value;
      }
    }

    /// <summary>
    /// Rebuilds the customer, project and task choices from ObjectsTree. Each is given as a new
    /// value object that keeps the prior selection only if an item with the same ID is still
    /// listed.
    /// </summary>
    public void UpdateDefaultServiceFilter()
    {
      List<Customer> customerList = new List<Customer>(ObjectsTree.Customers.Count);
      foreach (Customer current in ObjectsTree.Customers.Values)
      {
        // A customer is listed if it is enabled, or if the IsCompletedShown setting is on. With
        // the setting off, a disabled customer drops out of the choices.
        if (MainSettings.Default.IsCompletedShown || current.IsEnabled)
          customerList.Add(current);
      }
      Customer selectedCustomer = (Customer) null;
      // Matching is by CustomerID, not by reference. If customer 7 was selected and is now
      // disabled with IsCompletedShown off, Find returns null and the selection is cleared.
      if (this.CustomerFilter.SelectedValue != null)
        selectedCustomer = customerList.Find((Predicate<Customer>) (cc => cc.CustomerID == this.CustomerFilter.SelectedValue.CustomerID));
      this.CustomerFilter = new CustomerFilterValue()
      {
        Values = customerList,
        SelectedValue = selectedCustomer
      };
      // Projects and tasks are copied without filtering, whatever IsCompletedShown or the selected
      // customer is.
      List<Project> projectList = new List<Project>(ObjectsTree.AllProjects.Count);
      foreach (Project current in ObjectsTree.AllProjects.Values)
      {
        projectList.Add(current);
      }
      Project selectedProject = (Project) null;
      if (this.ProjectFilter.SelectedValue != null)
        selectedProject = projectList.Find((Predicate<Project>) (pp => pp.ProjectID == this.ProjectFilter.SelectedValue.ProjectID));
      this.ProjectFilter = new ProjectFilterValue()
      {
        Values = projectList,
        SelectedValue = selectedProject
      };
      List<ALBEZO.BusinessLogic.Entities.Task> taskList = new List<ALBEZO.BusinessLogic.Entities.Task>(ObjectsTree.AllTasks.Count);
      foreach (ALBEZO.BusinessLogic.Entities.Task current in ObjectsTree.AllTasks.Values)
      {
        taskList.Add(current);
      }
      ALBEZO.BusinessLogic.Entities.Task selectedTask = (ALBEZO.BusinessLogic.Entities.Task) null;
      if (this.TaskFilter.SelectedValue != null)
        selectedTask = taskList.Find((Predicate<ALBEZO.BusinessLogic.Entities.Task>) (tt => tt.TaskID == this.TaskFilter.SelectedValue.TaskID));
      this.TaskFilter = new TaskFilterValue()
      {
        Values = taskList,
        SelectedValue = selectedTask
      };
    }

    /// <summary>
    /// Rebuilds the user choices from ObjectsTree.AllUsers and keeps the multi-selection where
    /// possible.
    /// </summary>
    public void UpdateUserFilter()
    {
      List<User> userList1 = new List<User>(ObjectsTree.AllUsers.Count);
      foreach (User current in ObjectsTree.AllUsers.Values)
      {
        userList1.Add(current);
      }
      List<User> userList2 = (List<User>) null;
      // A null selection stays null. Otherwise only selected users still found in AllUsers by
      // UserId are kept: selecting users 1 and 2, then removing user 2, leaves just user 1.
      if (this.UserFilter.SelectedValues != null)
      {
        userList2 = userList1.FindAll((Predicate<User>) (user => this.UserFilter.SelectedValues.Exists((Predicate<User>) (selectedUser => user.UserId == selectedUser.UserId))));
        // If any selected entry shares the UserId of the user filter's FakeAll entry, that entry
        // is inserted at index 0 of the kept selection, whether or not FindAll matched it.
        if (this.UserFilter.SelectedValues.Exists((Predicate<User>) (user => user.UserId == this._logUserFilter.FakeAll.UserId)))
          userList2.Insert(0, this._logUserFilter.FakeAll);
      }
      // The whole value object is replaced rather than changed in place, so the user filter's
      // setter receives both the list and the selection together.
      this.UserFilter = new UserFilterValue()
      {
        Values = userList1,
        SelectedValues = userList2
      };
    }

    public void ResetServiceFilter()
    {
      this._logServiceFilter.ResetFilter();
    }

    public void ResetUsersFilter()
    {
      this._logUserFilter.ResetFilter();
    }

    public void ResetPropertyFilter()
    {
      this._logPropertyFilter.ResetFilter();
    }

    /// <summary>
    /// The original sender and args are dropped. Subscribers always see this control as the sender
    /// and EventArgs.Empty, so they cannot tell which sub-filter changed.
    /// </summary>
    private void OnFilterValueChanged(object sender, EventArgs e)
    {
      this.OnLogGridFilterChanged(EventArgs.Empty);
    }

    protected void OnLogGridFilterChanged(EventArgs e)
    {
      // With no subscribers, raising the event is skipped.
      if (this.logGridFilterChanged == null)
        return;
      this.logGridFilterChanged(this, e);
    }

    /// <summary>
    /// Disposes the designer container when called from Dispose(), then lets the base class release
    /// the child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a one-row table with three auto-sized columns. The service filter goes in column 0,
    /// the property filter in column 1 and the user filter in column 2; the cell arguments set
    /// this, not the order of the Add calls. SuspendLayout and ResumeLayout wrap the setup so
    /// layout runs once at the end.
    /// </summary>
    private void InitializeComponent()
    {
      this._tlContent = new TableLayoutPanel();
      this._logServiceFilter = new LogServiceFilter();
      this._logUserFilter = new LogUserFilter();
      this._logPropertyFilter = new LogPropertyFilter();
      this._tlContent.SuspendLayout();
      this.SuspendLayout();
      this._tlContent.AutoSize = true;
      this._tlContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this._tlContent.ColumnCount = 3;
      this._tlContent.ColumnStyles.Add(new ColumnStyle());
      this._tlContent.ColumnStyles.Add(new ColumnStyle());
      this._tlContent.ColumnStyles.Add(new ColumnStyle());
      this._tlContent.Controls.Add((Control) this._logServiceFilter, 0, 0);
      this._tlContent.Controls.Add((Control) this._logUserFilter, 2, 0);
      this._tlContent.Controls.Add((Control) this._logPropertyFilter, 1, 0);
      this._tlContent.Dock = DockStyle.Fill;
      this._tlContent.Location = new Point(0, 0);
      this._tlContent.Name = "_tlContent";
      this._tlContent.RowCount = 1;
      this._tlContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
      this._tlContent.Size = new Size(396, 75);
      this._tlContent.TabIndex = 3;
      this._logServiceFilter.AutoSize = true;
      this._logServiceFilter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this._logServiceFilter.Location = new Point(0, 0);
      this._logServiceFilter.Margin = new Padding(0);
      this._logServiceFilter.Name = "_logServiceFilter";
      this._logServiceFilter.Size = new Size(126, 75);
      this._logServiceFilter.TabIndex = 0;
      this._logUserFilter.AutoSize = true;
      this._logUserFilter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this._logUserFilter.Location = new Point(253, 0);
      this._logUserFilter.Margin = new Padding(7, 0, 0, 0);
      this._logUserFilter.Name = "_logUserFilter";
      this._logUserFilter.Size = new Size(143, 70);
      this._logUserFilter.TabIndex = 2;
      this._logPropertyFilter.ApprovedComboboxVisible = true;
      this._logPropertyFilter.AutoSize = true;
      this._logPropertyFilter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this._logPropertyFilter.InvoicedComboboxVisible = true;
      this._logPropertyFilter.Location = new Point(133, 0);
      this._logPropertyFilter.Margin = new Padding(7, 0, 0, 0);
      this._logPropertyFilter.Name = "_logPropertyFilter";
      this._logPropertyFilter.Size = new Size(113, 69);
      this._logPropertyFilter.TabIndex = 1;
      this.AutoScaleMode = AutoScaleMode.None;
      this.AutoSize = true;
      this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.Controls.Add((Control) this._tlContent);
      this.Name = "LogGridFilter";
      this.Size = new Size(396, 75);
      this._tlContent.ResumeLayout(false);
      this._tlContent.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
