/*
 * Hosts the timesheet panes in a tab set and forwards CanClose, Validate, PerformAction,
 * SaveSettings, Activate and Deactivate to the active pane. Tab changes go through SelectPane,
 * which first deactivates the current pane and refuses the switch if that pane sets the cancel
 * flag. The Selecting handler also blocks leaving a pane that cannot close. When the shared timer
 * controller creates or updates a time log, or a time entry is added here, the active pane is
 * deactivated and then reactivated so it reloads. Add-customer, add-project and add-task actions
 * refresh the pane's lists through ITimesheetListsUpdate.
 */
using Rensatix.Windows.UI.Framework;
using System.Windows.Forms;
using ALBEZO.Localization;
using ALBEZO.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using ALBEZO.Controls;

namespace ALBEZO.Modules.Timesheet
{
    public class TimesheetView : TabSetView
    {
        private System.Windows.Forms.ImageList _imgMain;

        private static string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetString(typeof(TimesheetView), name);
        }

        private System.ComponentModel.IContainer components = null;

        public TimesheetView()
        {
            InitializeComponent();

            // The parent form is read at Load rather than here, because a control has no parent
            // form until it is placed on one.
            this.Load += new System.EventHandler(TimesheetView_Load);
            this.TabSetControl.Selecting += new TabControlCancelEventHandler(TabSetControl_Selecting);
            this.TabSetControl.SelectedIndexChanged += new EventHandler(TabSetControl_SelectedIndexChanged);
            // These handlers subscribe to a shared singleton, so they are removed again in
            // Dispose to keep the singleton from holding and calling a disposed view.
            TimerController.Instance.TimeLogCreated += new EventHandler<ALBEZO.Controls.TimeLogEventArgs>(TimerManager_TimeLogChanged);
            TimerController.Instance.TimeLogUpdated += new EventHandler<ALBEZO.Controls.TimeLogEventArgs>(TimerManager_TimeLogChanged);
        }

        private void TimesheetView_Load(object sender, EventArgs e)
        {
            // With no parent form, form deactivation is never forwarded to the panes.
            if (ParentForm != null)
            { ParentForm.Deactivate += new EventHandler(ParentForm_Deactivate); }
        }

        void ParentForm_Deactivate(object sender, EventArgs e)
        {
            // Only panes that implement IMainWindowStateChanged are told about the deactivation.
            if (this.ActivePane is IMainWindowStateChanged)
            { ((IMainWindowStateChanged)this.ActivePane).MainFromDeactivated(); }
        }

        void TimerManager_TimeLogChanged(object sender, ALBEZO.Controls.TimeLogEventArgs e)
        {

            // The reload is a deactivate followed by an activate. The cancel flag set by
            // Deactivate is ignored, so the pane is reactivated even if it asked to cancel.
            MethodInvoker m = delegate
            {
                bool ch = false;
                this.Deactivate(ref ch);
                this.Activate();
            };

            // Timer events may be raised off the UI thread, so Invoke runs the reload
            // synchronously on the control's thread.
            if (InvokeRequired)
            {
                Invoke(m);
            }
            else
            {
                m();
            }
        }

        void TabSetControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Blocks the tab change whenever the current active pane reports that it cannot close.
            e.Cancel = !this.CanClose();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate still removes the earlier subscription, because delegate equality
                // compares the target and the method.
                TimerController.Instance.TimeLogCreated -= new EventHandler<ALBEZO.Controls.TimeLogEventArgs>(TimerManager_TimeLogChanged);
                TimerController.Instance.TimeLogUpdated -= new EventHandler<ALBEZO.Controls.TimeLogEventArgs>(TimerManager_TimeLogChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimesheetView));
            this._imgMain = new System.Windows.Forms.ImageList(this.components);
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // innerTabControl
            // 
            this.innerTabControl.ImageList = this._imgMain;
            // 
            // _imgMain
            // 
            this._imgMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgMain.ImageStream")));
            this._imgMain.TransparentColor = System.Drawing.Color.Transparent;
            this._imgMain.Images.SetKeyName(0, "");
            this._imgMain.Images.SetKeyName(1, "");
            this._imgMain.Images.SetKeyName(2, "");
            this._imgMain.Images.SetKeyName(3, "");
            // 
            // TimesheetView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "TimesheetView";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public override bool CanClose()
        {
            return this.ActivePane.CanClose();
        }

        public override bool Validate()
        {
            return this.ActivePane.Validate();
        }

        public override void ShowAt(int defaultTab)
        {
            // -1 is treated as the first tab, so ShowAt(-1) selects pane 0. Other values pass
            // straight through.
            if (defaultTab == -1) defaultTab = 0;

            // With no panes, nothing is selected and the view is only shown.
            if (this.Panes.Count > 0)
            {
                // This goes through the override below, so the currently active pane is
                // deactivated first.
                this.SelectPane(defaultTab, false);
                this.ActivePaneIndex = defaultTab;
            }
            this.Show();
        }

        public override void PerformAction(object action)
        {
            if (this.ActivePane != null)
            {
                // The active pane always handles the action first. The switch then opens the
                // matching add dialog for the four add actions; other actions get nothing more.
                // The action must be a boxed Actions value or its underlying integer, or the cast
                // throws.
                this.ActivePane.PerformAction(action);

                switch ((Actions)action)
                {
                    case Actions.AddTimeEntry:
                        {
                            AddTimeEntry();
                        }
                        break;
                    case Actions.AddCustomer:
                        {
                            AddCustomer();
                        }
                        break;
                    case Actions.AddProject:
                        {
                            AddProject();
                        }
                        break;
                    case Actions.AddTask:
                        {
                            AddTask();
                        }
                        break;
                }
            }
            else base.PerformAction(action);
        }

        public override void SaveSettings()
        {
            if (this.ActivePane != null)
                this.ActivePane.SaveSettings();
        }

        public override void Activate()
        {
            string use = "referance not set";
            if (this.ActivePane != null)
            {
                this.ActivePane.Activate();
                use = this.ActivePane.ToString();
            }
        }

        public override void Deactivate(ref bool Cancel)
        {
            string use = "referance not set";
            if (this.ActivePane != null)
            {
                // Cancel is passed by reference so that a request from the pane to cancel reaches
                // the caller.
                this.ActivePane.Deactivate(ref Cancel);
                use = this.ActivePane.ToString();
            }
        }

        public override bool SelectPane(int index, bool hide)
        {
            bool cancel = false;

            if (this.ActivePane != null)
            {
                // Re-selecting the current tab skips deactivation, so cancel stays false and the
                // selection proceeds.
                if (TabSetControl.SelectedIndex != index)
                    this.ActivePane.Deactivate(ref cancel);

                string use = this.ActivePane.ToString();
            }

            // For example, on tab 1 with tab 2 requested: if the pane sets cancel, the method
            // returns false and tab 1 stays selected.
            if (!cancel)
            {
                // Action state is refreshed for the target pane before the base selection runs.
                UpdateActionsStatus(Panes[index]);
                return base.SelectPane(index, hide);
            }
            else
            {
                return false;
            }
        }

        void TabSetControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When SelectedTab is null, the index and the action state are left alone.
            if (TabSetControl.SelectedTab != null)
            {
                // ActivePaneIndex is synced to the tab control's index before actions are
                // refreshed for the pane that is now active.
                ActivePaneIndex = TabSetControl.SelectedIndex;
                UpdateActionsStatus(ActivePane);
            }
        }

        void UpdateActionsStatus(BaseView activeView)
        {
            // Views without IUpdateViewActions keep their current action state.
            if (activeView is IUpdateViewActions)
            {
                ((IUpdateViewActions)activeView).UpdateViewActions.UpdateActions();
            }
        }

        /// <summary>
        /// The entry is added in the time entry dialog; the shown pane then reloads to show it, as
        /// for an entry the timer adds.
        /// </summary>
        void AddTimeEntry()
        {
            // Only an OK result triggers the reload. Cancelling the dialog leaves the pane as it
            // was.
            if (new ALBEZO.GUI.EntityForm(EntityType.TimeLog, null, null, null).ShowDialog(this) == DialogResult.OK)
            {
                bool ch = false;
                this.Deactivate(ref ch);
                this.Activate();
            }
        }

        void AddCustomer()
        {
            // The helper's returned form is checked for its DialogResult, and only OK refreshes
            // the active pane's lists.
            var addCustomerForm = ALBEZO.Controls.AddEntityHelper.AddCustomer();

            if (addCustomerForm.DialogResult == DialogResult.OK)
            {
                UpdateEntityList();                                
            }
        }

        void AddProject()
        {
            var addProjectForm = ALBEZO.Controls.AddEntityHelper.AddProject();

            if (addProjectForm.DialogResult == DialogResult.OK)
            {
                UpdateEntityList();
            }
        }

        void AddTask()
        {
            var addTaskForm = ALBEZO.Controls.AddEntityHelper.AddTask();

            if (addTaskForm.DialogResult == DialogResult.OK)
            {
                UpdateEntityList();
            }
        }

        void UpdateEntityList()
        {
            // Panes that do not implement ITimesheetListsUpdate are not refreshed.
            if(this.ActivePane != null && this.ActivePane is ITimesheetListsUpdate)
            {
                ((ITimesheetListsUpdate)this.ActivePane).UpdateEntityList();
            }
        }
    }
}
