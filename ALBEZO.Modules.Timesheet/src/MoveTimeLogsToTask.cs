/*
 * Group operation button that asks the user for a task and moves the selected time entries to it.
 * For each entry it sets the project and task ids from the chosen task, then saves the entry on
 * its own. When the service rejects an approved entry, the operation raises an execute-failed
 * notification, and the handler may cancel the remaining entries. The operation is offered to the
 * Manager and User roles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessObjects;
using ALBEZO.Common;
using Infragistics.Win.Misc;
using ALBEZO.Common.Security;
using ALBEZO.DataFacade.Exceptions;
using ALBEZO.Controls.ItemsOperations;

namespace ALBEZO.Modules.Timesheet
{
    public class MoveTimeLogsToTask : GroupOperationControl<TimeEntry>
    {
        private UltraButton _btnMoveToTask;
        private System.ComponentModel.IContainer components = null;

        public MoveTimeLogsToTask()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to _btnMoveToTask.Click in InitializeComponent. If the dialog is closed without
        /// OK, nothing runs. Otherwise the chosen task becomes the single operation parameter.
        /// </summary>
        private void _btnApprove_Click(object sender, EventArgs e)
        {
            SelectTaskForm f = new SelectTaskForm();
            if (f.ShowDialog() == DialogResult.OK)
            {
                base.ExecuteOperation(f.SelectedTask);
            }
        }

        protected override void OperationImplementation(List<TimeEntry> rows, params object[] p)
        {
            // p[0] is the Task passed in by the click handler.
            Task task = (Task)p[0];

            foreach (TimeEntry entry in rows)
            {
                // The ids are changed on the in-memory entry before saving, so an entry whose save
                // fails still holds the new ids.
                entry.ProjectID = task.ProjectID;
                entry.TaskID = task.TaskID;
                
                try
                {
                    // Each entry is saved on its own, so entries saved earlier stay moved even
                    // when a later one fails or the loop is cancelled.
                    TimeEntryService.UpdateTimeEntryInfo(entry);
                }
                catch (AttemptOfEditApprovedObjectException)
                {
                    // Only the approved-object exception is caught; any other exception leaves the
                    // loop.
                    ExecuteFailedCancelEventArgs arg = new 
                        ExecuteFailedCancelEventArgs("Cannot move approved time logs");
                    onExecuteFailed(arg);
                    // If a handler sets Cancel, the remaining entries are skipped; otherwise the
                    // loop goes on to the next entry.
                    if (arg.Cancel)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Any list is accepted, including an empty one, in which case no entries are saved.
        /// </summary>
        public override bool ValidateRows(List<TimeEntry> rows)
        {
            return true;
        }

        protected override Roles[] SupportedRoles
        {
            get
            {
                return new Roles[] { Roles.Manager, Roles.User };
            }
        }

        protected override Versions[] SupportedVersions
        {
            get
            {
                return new Versions[] { Versions.Online, Versions.NotOnline };
            }
        }

        protected override bool ExecuteConfirmation()
        {
            return true;
        }

        protected override bool ShowWaitWindow
        {
            get
            {
                return true;
            }
        }

        public override ItemType ItemType
        {
            get
            {
                return ItemType.TimeEntry;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this._btnMoveToTask = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // _btnMoveToTask
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(205, 205, 205);
            appearance1.BackColor2 = System.Drawing.Color.White;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(180, 180, 180);
            appearance1.BorderColor3DBase = System.Drawing.Color.FromArgb(180, 180, 180);
            this._btnMoveToTask.Appearance = appearance1;
            this._btnMoveToTask.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            this._btnMoveToTask.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance2.BackColor = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(192, 192, 200);
            appearance2.BorderColor = System.Drawing.Color.Black;
            appearance2.BorderColor3DBase = System.Drawing.Color.Black;
            this._btnMoveToTask.HotTrackAppearance = appearance2;
            this._btnMoveToTask.HotTracking = true;
            this._btnMoveToTask.Location = new System.Drawing.Point(0, 0);
            this._btnMoveToTask.Name = "_btnMoveToTask";
            this._btnMoveToTask.Size = new System.Drawing.Size(61, 22);
            this._btnMoveToTask.TabIndex = 2;
            this._btnMoveToTask.Text = "Move to task";
            this._btnMoveToTask.Click += new System.EventHandler(this._btnApprove_Click);
            // 
            // MoveTimeLogsToTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._btnMoveToTask);
            this.Name = "MoveTimeLogsToTask";
            this.Size = new System.Drawing.Size(61, 22);
            this.ResumeLayout(false);
        }
    }
}
