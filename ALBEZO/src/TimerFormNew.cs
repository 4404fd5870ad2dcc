/*
 * Drives a dialog over the shared timer in TimerObjectEx.Instance: constructors preselect
 * customer, project and task in the entry pane, and Load reads the timer state once to set texts
 * and attach OK/Cancel handlers. When the timer is stopped, OK copies the pane's entry and
 * selections onto the timer and starts it. When it is started, OK stops the timer and saves the
 * entry, and Cancel resumes it. When it is paused, only Cancel gets a handler, which resumes.
 * Closed detaches the handlers that Load may have attached.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Localization;
using ALBEZO.Controls;
using static Rensatix.Windows.UI.Framework.Shell;

namespace ALBEZO.GUI
{
    public partial class TimerFormNew : Form
    {
        #region Constructors

        public TimerFormNew()
        {
            InitializeComponent();
        }

        public TimerFormNew(Customer selectedCustomerInTree)
        {
            InitializeComponent();
            // Levels not given are passed as null, matching the designer's null defaults.
            InitializeTimeEntryView(selectedCustomerInTree, null, null);
        }

        public TimerFormNew(Customer selectedCustomerInTree, Project selectedProjectInTree)
        {
            InitializeComponent();
            InitializeTimeEntryView(selectedCustomerInTree, selectedProjectInTree, null);
        }

        public TimerFormNew(Customer selectedCustomerInTree, Project selectedProjectInTree, Task selectedTaskInTree)
        {
            InitializeComponent();
            InitializeTimeEntryView(selectedCustomerInTree, selectedProjectInTree, selectedTaskInTree);
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Selection is applied from customer down to task.
        /// </summary>
        private void InitializeTimeEntryView(Customer selectedCustomer, Project selectedProject, Task selectedTask)
        {
            addTimeEntryView1.EntityPane.SelectedCustomer = selectedCustomer;
            addTimeEntryView1.EntityPane.SelectedProject = selectedProject;
            addTimeEntryView1.EntityPane.SelectedTask = selectedTask;
        }

        /// <summary>
        /// Looks up a localized string by this form's type and the given key.
        /// </summary>
        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(TimerFormNew), name);
        }

        #endregion Private Methods


        #region GUI Event handlers

        /// <summary>
        /// Flips EntryType between NewEntry and CurrentEntry; any value other than NewEntry becomes
        /// NewEntry.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            addTimeEntryView1.EntryType = addTimeEntryView1.EntryType == EntryTypes.NewEntry ?
                                                                            EntryTypes.CurrentEntry : EntryTypes.NewEntry;
        }

        /// <summary>
        /// Handlers are attached here rather than in the designer, so what OK and Cancel do is
        /// fixed by the timer state read when the form loads; a later state change does not rewire
        /// them.
        /// </summary>
        private void TimerFormNew_Load(object sender, EventArgs e)
        {
            this.Text = ApplicationInfo.ALBEZO + " " + ApplicationInfo.MinVersion;

            addTimeEntryView1.EntryMode = TimerObjectEx.Instance.EntryMode;
            addTimeEntryView1.ShowTimerBgrWindow = Config.Instance.MainSettings.IsShowTimerBgrWindow;

            // With the timer stopped, the billable flag starts from the saved settings rather than
            // from an existing entry.
            if (TimerObjectEx.Instance.TimerState == TimerStates.Stoped)
            {
                _btnOK.Text = GetString("Start");
                _btnCancel.Text = GetString("Cancel");
                _lbInfo.Text = GetString("InPositionToStart");
                _lbTimerState.Text = GetString("ReadyToStart");
                _btnOK.Click += _btnOK_Click;
                _btnCancel.Click += _btnCancel_Click;
                addTimeEntryView1.EntityPane.Billable = Config.Instance.MainSettings.IsBillable;
            }

            // With the timer running, the pane shows the working entry; OK saves it and Cancel
            // resumes timing.
            if(TimerObjectEx.Instance.TimerState == TimerStates.Started)
            {
                _btnOK.Text = GetString("Ok");
                _btnCancel.Text = GetString("Cancel");
                _lbInfo.Text = GetString("InPositionToStop");
                _lbTimerState.Text = GetString("StopButtonUsed");
                addTimeEntryView1.SetEntity(TimerObjectEx.Instance.WorkingTimeEntry);
                addTimeEntryView1.EntityPane.Billable = TimerObjectEx.Instance.WorkingTimeEntry.IsBillable;
                _btnOK.Click += _btnSave_Click;
                _btnCancel.Click += _btnResume_Click;
            }

            // With the timer paused, only Cancel is wired (to resume), so OK keeps no click
            // handler from this method.
            if(TimerObjectEx.Instance.TimerState == TimerStates.Paused)
            {
                _btnOK.Text = GetString("Ok");
                _btnCancel.Text = GetString("Cancel");
                _lbInfo.Text = GetString("InPositionToStop");
                _lbTimerState.Text = GetString("StopButtonUsed");
                addTimeEntryView1.SetEntity(TimerObjectEx.Instance.WorkingTimeEntry);
                addTimeEntryView1.EntityPane.Billable = TimerObjectEx.Instance.WorkingTimeEntry.IsBillable;
                _btnCancel.Click += _btnResume_Click;
            }
        }

        /// <summary>
        /// Removing a handler that was never added is a no-op for .NET events, so all three
        /// removals are made whatever the state was.
        /// </summary>
        private void TimerFormNew_Closed(object sender, EventArgs e)
        {
            _btnOK.Click -= _btnOK_Click;
            _btnOK.Click -= _btnSave_Click;
            _btnCancel.Click -= _btnResume_Click;
        }

        /// <summary>
        /// If the pane returns no entry, the form stays open and the timer is not started.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            var entry = (TimeEntry)addTimeEntryView1.GetEntity();
            if (entry != null)
            { 
                TimerObjectEx.Instance.WorkingTimeEntry = entry;
                TimerObjectEx.Instance.JobCustomer = addTimeEntryView1.EntityPane.SelectedCustomer;
                TimerObjectEx.Instance.JobProject = addTimeEntryView1.EntityPane.SelectedProject;
                TimerObjectEx.Instance.JobTask = addTimeEntryView1.EntityPane.SelectedTask;
                TimerObjectEx.Instance.Start();
                Close();
            }
        }

        /// <summary>
        /// The pane's current contents replace the working entry before resuming, so edits made in
        /// the dialog carry over.
        /// </summary>
        private void _btnResume_Click(object sender, EventArgs e)
        {
            TimerObjectEx.Instance.WorkingTimeEntry = (TimeEntry)addTimeEntryView1.GetEntity();
            TimerObjectEx.Instance.Resume();
            Close();
        }

        /// <summary>
        /// The timer is stopped before saving; if SaveEntity returns null the form stays open, but
        /// the timer remains stopped.
        /// </summary>
        private void _btnSave_Click(object sender, EventArgs e)
        {
            TimerObjectEx.Instance.Stop();
            if(addTimeEntryView1.SaveEntity() != null)
                 this.Close();

            //update timesheet
            if (ViewManager.LastView != null)
            {
                // The cancel flag is not checked; deactivating then reactivating the last view
                // reloads the timesheet.
                bool cancel = false;
                ViewManager.LastView.Deactivate(ref cancel);
                ViewManager.LastView.Activate();
            }
        }


        private void _btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Stores the pane's show-timer choice in settings; Load reads the same setting.
        /// </summary>
        private void addTimeEntryView1_ShowTimerWndChanged(object sender, ShowTimerEventArgs e)
        {
            Config.Instance.MainSettings.IsShowTimerBgrWindow = e.Show;
        }

        #endregion  GUI Event handlers
    }
}
