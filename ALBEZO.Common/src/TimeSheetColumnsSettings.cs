using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Common
{
    /// <summary>
    /// Default layout for the timesheet grid. Unlike the tree view, every column is built eagerly
    /// here, so no property is null after construction unless a caller assigns null.
    /// </summary>
    [Serializable]
    public class TimeSheetColumnsSettings : ColumnsSettingsBase
    {
        private ColumnSettings _toColumn;
        private ColumnSettings _fromColumn;
        private ColumnSettings _approvedColumn;
        private ColumnSettings _invoicedColumn;
        private ColumnSettings _amountColumn;
        private ColumnSettings _rateColumn;
        private ColumnSettings _billableColumn;
        private ColumnSettings _durationColumn;
        private ColumnSettings _dateColumn;
        private ColumnSettings _descriptionColumn;
        private ColumnSettings _taskColumn;
        private ColumnSettings _projectColumn;
        private ColumnSettings _customerColumn;
        private ColumnSettings _userColumn;

        public TimeSheetColumnsSettings()
        {
            // Arguments are caption, two visibility flags, the roles allowed, the editions that
            // apply, and the width. User is limited to Administrator and to the two Pro editions,
            // and both of its flags start false.
            UserColumn = new ColumnSettings("User", false, false, new[] { Roles.Administrator },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro }, 100);
            // default(Roles) and default(Security.Versions) are the enum zero values.
            // Listing them beside the named members widens a column to that zero role or edition,
            // so removing them narrows who sees it.
            CustomerColumn = new ColumnSettings("Customer", true, true, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 100);
            ProjectColumn = new ColumnSettings("Project", true, true, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 100);
            TaskColumn = new ColumnSettings("Task", true, true, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 100);
            // Description is 150 wide, the widest column. Its first flag is false while the second
            // is true, so the two flags are independent and must not be merged.
            DescriptionColumn = new ColumnSettings("Description", false, true, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 150);
            DateColumn = new ColumnSettings("Date", true, true, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 75);
            FromColumn = new ColumnSettings("From", true, true, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 75);
            ToColumn = new ColumnSettings("To", true, true, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 75);
            DurationColumn = new ColumnSettings("Duration", true, true, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 75);
            // Billable keeps the zero role but starts with both flags off, like the other
            // money-related columns below.
            BillableColumn = new ColumnSettings("Billable", false, false, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 50);
            // Rate is Administrator-only but still includes the zero edition. Amount drops that
            // edition, so the two must not be assumed to share a rule.
            RateColumn = new ColumnSettings("Rate", false, false, new[] { Roles.Administrator },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions) }, 50);
            AmountColumn = new ColumnSettings("Amount", false, false, new[] { Roles.Administrator },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro }, 50);
            // Invoiced and Approved allow the zero role but only the Pro editions, the opposite
            // pattern to Rate. They are 35 wide, the narrowest default.
            InvoicedColumn = new ColumnSettings("Invoiced", false, false, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro }, 35);
            ApprovedColumn = new ColumnSettings("Approved", false, false, new[] { Roles.Administrator, default(Roles) },
                new[] { Security.Versions.ProTrial, Security.Versions.Pro }, 35);
        }

        /// <summary>
        /// Gets the reference to the column properties that contain task To Time Property.
        /// </summary>
        public ColumnSettings ToColumn {
            get { return _toColumn; }
            set { _toColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain task From Time Property.
        /// </summary>
        public ColumnSettings FromColumn {
            get { return _fromColumn; }
            set { _fromColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Approved Property.
        /// </summary>
        public ColumnSettings ApprovedColumn {
            get { return _approvedColumn; }
            set { _approvedColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Invoiced Property.
        /// </summary>
        public ColumnSettings InvoicedColumn {
            get { return _invoicedColumn; }
            set { _invoicedColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Amount.
        /// </summary>
        public ColumnSettings AmountColumn {
            get { return _amountColumn; }
            set { _amountColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Rate Property.
        /// </summary>
        public ColumnSettings RateColumn {
            get { return _rateColumn; }
            set { _rateColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Billable Property.
        /// </summary>
        public ColumnSettings BillableColumn {
            get { return _billableColumn; }
            set { _billableColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Duration Property.
        /// </summary>
        public ColumnSettings DurationColumn {
            get { return _durationColumn; }
            set { _durationColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Date Property.
        /// </summary>
        public ColumnSettings DateColumn {
            get { return _dateColumn; }
            set { _dateColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Description Property.
        /// </summary>
        public ColumnSettings DescriptionColumn {
            get { return _descriptionColumn; }
            set { _descriptionColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Task Property.
        /// </summary>
        public ColumnSettings TaskColumn {
            get { return _taskColumn; }
            set { _taskColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Project.
        /// </summary>
        public ColumnSettings ProjectColumn {
            get { return _projectColumn; }
            set { _projectColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain Customer Property.
        /// </summary>
        public ColumnSettings CustomerColumn {
            get { return _customerColumn; }
            set { _customerColumn = value; }
        }

        /// <summary>
        /// Gets the reference to the column properties that contain User Property.
        /// </summary>
        public ColumnSettings UserColumn {
            get { return _userColumn; }
            set { _userColumn = value; }
        }
    }
}
