/*
 * A one-button control that approves the time entries selected in a time-log grid. A click hands
 * control to the base class's ExecuteOperation. This class supplies the overrides: a check for a
 * non-empty selection, a confirmation that always passes, a wait-window flag, and the roles and
 * editions that get the operation. The approval collects the EntryLogID of each selected row and
 * sends them all to TimeEntryService in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common.Security;
using ALBEZO.Controls.ItemsOperations;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Modules.Timesheet
{
    [ApproveUsing]
    public partial class ApproveTimeLogs : GroupOperationControl<TimeEntry>
    {
        public ApproveTimeLogs()
        {
            InitializeComponent();
            // Translation and the localized tooltip are applied only when IsRunTime reports true;
            // otherwise the button keeps the empty tooltip set in InitializeComponent.
            if (base.IsRunTime())
            {
                ALBEZO.Localization.GlobalizatorRegisrty.Globalizator.Translate(this);
                toolTip1.SetToolTip(_btnApprove, GetString(typeof(ApproveTimeLogs), "ToolTip"));
            }
        }

        private void _btnApprove_Click(object sender, EventArgs e)
        {
            base.ExecuteOperation();
        }

        protected override void OperationImplementation(List<TimeEntry> rows, params object[] p)
        {
            // All IDs go to the service in a single batch call, not one call per row; for example,
            // three selected rows give an array such as [12, 15, 20].
            List<int> timeLogs = new List<int>();
            foreach (TimeEntry tln in rows)
            {
                timeLogs.Add(tln.EntryLogID);
            }
            TimeEntryService.ApproveTimeLogs(timeLogs.ToArray());
        }

        public override bool ValidateRows(List<TimeEntry> rows)
        {
            // An empty selection is rejected with a warning; any selection of one or more rows
            // passes.
            bool ret = rows.Count > 0;
            if (!ret)
            {
                MessageBox.Show(GetString(typeof(ApproveTimeLogs), "SelectAtLeastOne"), ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return ret;
        }

        protected override Roles[] SupportedRoles
        {
            get
            {
                // Only administrators get approval, while deletion also allows employees.
                return new Roles[] { Roles.Administrator };
            }
        }

        protected override Versions[] SupportedVersions
        {
            get
            {
                return new Versions[] { Versions.Enterprise, Versions.EnterprisePOC };
            }
        }

        protected override bool ExecuteConfirmation()
        {
            // No prompt is shown, so approval runs as soon as validation passes.
            return true;
        }


        protected override bool ShowWaitWindow
        {
            get { return true; }
        }


        public override ItemType ItemType
        {
            get { return ItemType.TimelogGrid; }
        }
    }
}
