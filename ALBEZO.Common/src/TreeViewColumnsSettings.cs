/*
 * Supplies the per-column settings for a tree view of time entries: eleven columns, each held in a
 * private field behind a property. Each getter builds its default ColumnSettings on first read and
 * caches it in the field. Later reads return that same instance. Setters replace the cached
 * instance, and a deserialized object whose fields came back null still produces defaults when
 * they are read.
 */
using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Common
{
    [Serializable]
    public class TreeViewColumnsSettings : ColumnsSettingsBase
    {
        /// <summary>
        /// Every backing field starts null and is filled either by its own getter on first read or
        /// by its setter.
        /// </summary>
        private ColumnSettings _userColumn;
        private ColumnSettings _descriptionColumn;
        private ColumnSettings _dateColumn;
        private ColumnSettings _durationColumn;
        private ColumnSettings _toColumn;
        private ColumnSettings _fromColumn;
        private ColumnSettings _billableColumn;
        private ColumnSettings _rateColumn;
        private ColumnSettings _amountColumn;
        private ColumnSettings _invoicedColumn;
        private ColumnSettings _approvedColumn;

        public ColumnSettings UserColumn {
            get {
                // The ?? with an inner assignment creates the default once and then returns the
                // cached object, so changes made through the returned reference last. This column
                // lists only Administrator and the two named editions, with no default(Roles) or
                // default(Security.Versions) entry.
                return _userColumn ?? (_userColumn = new ColumnSettings("User", false, false, new[] {Roles.Administrator},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro}, 100));
            }
            // Assigning null is accepted here; the getter then rebuilds the default on the next
            // read.
            set { _userColumn = value; }
        }

        public ColumnSettings DescriptionColumn {
            // default(Roles) and default(Security.Versions) are the enum zero values, so listing
            // them extends the column to that role and edition beyond the named ones.
            get { return _descriptionColumn ?? (_descriptionColumn = new ColumnSettings("Description", false, true, new[] {Roles.Administrator, default(Roles)},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions)}, 150)); }
            set { _descriptionColumn = value; }
        }

        public ColumnSettings DateColumn {
            get { return _dateColumn ?? (_dateColumn = new ColumnSettings("Date", true, true, new[] {Roles.Administrator, default(Roles)},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions)}, 75)); }
            set { _dateColumn = value; }
        }

        public ColumnSettings DurationColumn {
            get { return _durationColumn ?? (_durationColumn = new ColumnSettings("Duration", true, true, new[] {Roles.Administrator, default(Roles)},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions)}, 75)); }
            set { _durationColumn = value; }
        }

        public ColumnSettings ToColumn {
            get { return _toColumn ?? (_toColumn = new ColumnSettings("To", true, true, new[] {Roles.Administrator, default(Roles)},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions)}, 75)); }
            set { _toColumn = value; }
        }

        public ColumnSettings FromColumn {
            get { return _fromColumn ?? (_fromColumn = new ColumnSettings("From", true, true, new[] {Roles.Administrator, default(Roles)},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions)}, 75)); }
            set { _fromColumn = value; }
        }

        public ColumnSettings BillableColumn {
            get { return _billableColumn ?? (_billableColumn = new ColumnSettings("Billable", false, false, new[] {Roles.Administrator, default(Roles)},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions)}, 50)); }
            set { _billableColumn = value; }
        }

        public ColumnSettings RateColumn {
            // The caption is "User rate" here, while the time sheet settings use "Rate" for the
            // same slot. Only Administrator is listed as a role, but the zero edition is included.
            get { return _rateColumn ?? (_rateColumn = new ColumnSettings("User rate", false, false, new[] {Roles.Administrator},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro, default(Security.Versions)}, 50)); }
            set { _rateColumn = value; }
        }

        public ColumnSettings AmountColumn {
            // Neither the zero role nor the zero edition is listed, so this column's sets are the
            // narrowest here, the same as the User column's.
            get { return _amountColumn ?? (_amountColumn = new ColumnSettings("Amount", false, false, new[] {Roles.Administrator},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro}, 50)); }
            set { _amountColumn = value; }
        }

        public ColumnSettings InvoicedColumn {
            // The zero role is included but the zero edition is not; the Approved column below
            // follows the same split.
            get { return _invoicedColumn ?? (_invoicedColumn = new ColumnSettings("Invoiced", false, false, new[] {Roles.Administrator, default(Roles)},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro}, 35)); }
            set { _invoicedColumn = value; }
        }

        public ColumnSettings ApprovedColumn {
            get { return _approvedColumn ?? (_approvedColumn = new ColumnSettings("Approved", false, false, new[] {Roles.Administrator, default(Roles)},
                                  new[] {Security.Versions.ProTrial, Security.Versions.Pro}, 35)); }
            set { _approvedColumn = value; }
        }
    }
}
