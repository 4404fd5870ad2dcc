/*
 * A one-button control that marks the time entries selected in a time-log grid as deleted. A click
 * defers to the base class's ExecuteOperation. This class overrides the same hooks as the approve
 * control, but it asks a Yes/No confirmation and also allows employees. Entries are deleted one at
 * a time through TimeEntryService.SetIsDeleted. A lockout-date failure, or an entry with approved
 * data, is reported through ProcessExecuteFailed, and its result decides whether the remaining
 * rows are still processed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common.Security;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade.Exceptions;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Modules.Timesheet
{
    public partial class DeleteTimeLogsFromGrid : GroupOperationControl<TimeEntry>
    {
        public DeleteTimeLogsFromGrid()
        {
            InitializeComponent();
            if (base.IsRunTime())
            {
                ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
                toolTip1.SetToolTip(_btnDelete, GetString(typeof(DeleteTimeLogsFromGrid), "ToolTip"));
            }
        }

        private void _btnDelete_Click(object sender, EventArgs e)
        {
            base.ExecuteOperation();
        }

        protected override void OperationImplementation(List<TimeEntry> rows, params object[] p)
        {
            // Earlier deletions are kept when a later row fails. With rows A, B and C, where B
            // fails and ProcessExecuteFailed returns true, A is deleted, B is not, and C is never
            // tried.
            foreach (TimeEntry tln in rows)
            {
                try
                {
                    // Only these two exception types are caught; any other exception leaves the
                    // loop with the earlier rows already flagged.
                    TimeEntryService.SetIsDeleted(tln.EntryLogID, true);
                }
                catch (LockuotDateException ex)
                {
                    // The lockout case shows the exception's own message, whereas the
                    // approved-data case below uses a localized string.
                    if (base.ProcessExecuteFailed(ex.Message))
                        return;
                }
                catch (CannotDeleteObjWithApprovedDataException)
                {
                    if (base.ProcessExecuteFailed(GetString(typeof(DeleteTimeLogsFromGrid), "CannotDelete")))
                        return;
                }
            }
        }

        public override bool ValidateRows(List<TimeEntry> rows)
        {
            bool ret = rows.Count > 0;
            if (!ret)
            {
                // An empty selection gives a warning and returns false.
                MessageBox.Show(GetString(typeof(DeleteTimeLogsFromGrid), "SelectAtLeastOne"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ret;
        }

        protected override Roles[] SupportedRoles
        {
            get
            {
                return new Roles[] { Roles.Employee, Roles.Administrator };
            }
        }

        protected override Versions[] SupportedVersions
        {
            get
            {
                return new Versions[] { Versions.Enterprise, Versions.EnterprisePOC };
            }
        }

        protected override bool ShowWaitWindow
        {
            get { return true; }
        }

        public override ItemType ItemType
        {
            get { return ItemType.TimelogGrid; }
        }

        protected override bool ExecuteConfirmation()
        {
            // Returns true only for a Yes answer; a No answer cancels the whole delete.
            return MessageBox.Show(GetString(typeof(DeleteTimeLogsFromGrid), "DeleteConfirmation"), ApplicationInfo.ALBEZO,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
