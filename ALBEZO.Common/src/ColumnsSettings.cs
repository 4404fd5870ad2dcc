/*
 * Defines default column layouts for several grids: expenses, to-do items, invoice lists, invoice
 * item views and invoice source items. Each grid gets a serializable class that holds one
 * ColumnSettings per column. Every column getter builds and caches a default ColumnSettings when
 * its field is null, so it never returns null, and assigning null makes the next read rebuild the
 * default. A ColumnSettings pairs a key, width and mandatory and visible flags with arrays of
 * allowed roles and product versions. Its Visible getter combines the stored flag with a check of
 * the current user's role and the current version.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Security;
using Infragistics.Win;

namespace ALBEZO.Common
{
	#region Expenses

	/// <summary>
	/// Container for one grid columns settings
	/// </summary>
	[Serializable]
	public class ExpensesColumnsSettings : ColumnsSettingsBase
	{
		#region data members
       /// <summary>
       /// Each field stays null until its property is first read or assigned. Under runtime
       /// serialization, which [Serializable] enables, the field is stored as it stands, so a null
       /// field survives a round trip and gets its default only on the next read.
       /// </summary>
       private ColumnSettings _userColumn;
       private ColumnSettings _customerColumn;
       private ColumnSettings _projectColumn;
       private ColumnSettings _taskColumn;
       private ColumnSettings _descriptionColumn;
       private ColumnSettings _dateColumn;
       private ColumnSettings _qtyColumn;
       private ColumnSettings _costColumn;
       private ColumnSettings _amountColumn;
       private ColumnSettings _billableColumn;
       private ColumnSettings _invoicedColumn;
       private ColumnSettings _approvedColumn;
		#endregion

		#region  constructors
		/// <summary>
		/// Leaves every column field null, because the defaults come from the property getters and
		/// not from here.
		/// </summary>
		public ExpensesColumnsSettings()
		{
		}
		#endregion

		#region properties
		
		/// <summary>
		/// Unlike the other expense columns, this default lists only Administrator, with no
		/// zero-value role entry. It is neither mandatory nor visible by default and has width 100.
		/// The arguments run key, mandatory, visible, roles, versions, width.
		/// </summary>
		public ColumnSettings UserColumn
		{
			get
			{
                // The default object is built once and then cached, so later changes to its Width
                // or Visible stay on this instance until the property is assigned again.
                if (_userColumn == null)
                    _userColumn = new ColumnSettings("User", false, false, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
				return _userColumn;
			}
			set
			{
				_userColumn = value;
			}
		}

		/// <summary>
		/// The role array holds Administrator plus default(Roles), which is the enum's zero value,
		/// and the version array likewise adds default(Versions). CanDisplayed accepts a match with
		/// any entry, so a user whose RoleId equals that zero value also passes the role check.
		/// Customer is mandatory and visible by default.
		/// </summary>
		public ColumnSettings CustomerColumn
		{
			get 
			{ 
				if(_customerColumn == null)
                    _customerColumn = new ColumnSettings("Customer", true, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 100);
				return _customerColumn; 
			}
			set { _customerColumn = value; }
		}

		/// <summary>
		/// Uses the same role and version arrays as CustomerColumn but is not mandatory; it is
		/// visible by default at width 100.
		/// </summary>
		public ColumnSettings ProjectColumn
		{
			get 
			{ 
				if(_projectColumn == null)
                    _projectColumn = new ColumnSettings("Project", false, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 100);
				return _projectColumn; 
			}
			set { _projectColumn = value; }
		}

		public ColumnSettings TaskColumn
		{
			get 
			{ 
				if(_taskColumn == null)
                    _taskColumn = new ColumnSettings("Task", false, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 100);
				return _taskColumn; 
			}
			set { _taskColumn = value; }
		}

		/// <summary>
		/// Non-mandatory and visible, with width 150, the widest default among the expense columns.
		/// </summary>
		public ColumnSettings DescriptionColumn
		{
			get 
			{ 
				if(_descriptionColumn == null)
                    _descriptionColumn = new ColumnSettings("Description", false, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 150);
				return _descriptionColumn; 
			}
			set { _descriptionColumn = value; }
		}

		/// <summary>
		/// Date, Quantity and Cost share one default: mandatory, visible and width 75.
		/// </summary>
		public ColumnSettings DateColumn
		{
			get 
			{ 
				if(_dateColumn == null)
                    _dateColumn = new ColumnSettings("Date", true, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 75);
				return _dateColumn; 
			}
			set { _dateColumn = value; }
		}

		public ColumnSettings QtyColumn
		{
			get 
			{ 
				if(_qtyColumn == null)
                    _qtyColumn = new ColumnSettings("Quantity", true, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 75);
				return _qtyColumn; 
			}
			set { _qtyColumn = value; }
		}

		public ColumnSettings CostColumn
		{
			get 
			{ 
				if(_costColumn == null)
                    _costColumn = new ColumnSettings("Cost", true, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 75);
				return _costColumn; 
			}
			set { _costColumn = value; }
		}

		/// <summary>
		/// Not mandatory, visible by default, width 50.
		/// </summary>
		public ColumnSettings AmountColumn
		{
			get 
			{ 
				if(_amountColumn == null)
                    _amountColumn = new ColumnSettings("Amount", false, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 50);
				return _amountColumn; 
			}
			set { _amountColumn = value; }
		}

		/// <summary>
		/// Hidden by default. Setting Visible to true later makes it read true only while
		/// CanDisplayed also holds.
		/// </summary>
		public ColumnSettings BillableColumn
		{
			get 
			{ 
				if(_billableColumn == null)
                    _billableColumn = new ColumnSettings("Billable", false, false, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 50);
				return _billableColumn; 
			}
			set { _billableColumn = value; }
		}

		/// <summary>
		/// The version array here omits default(Versions). When the current version equals the
		/// enum's zero value, CanDisplayed is false for this column even though it is true for
		/// Customer or Date.
		/// </summary>
		public ColumnSettings InvoicedColumn
		{
			get 
			{ 
				if(_invoicedColumn == null)
                    _invoicedColumn = new ColumnSettings("Invoiced", false, false, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 35);
				return _invoicedColumn; 
			}
			set { _invoicedColumn = value; }
		}

		/// <summary>
		/// Has the same version array as InvoicedColumn, without the zero-value entry, and is
		/// hidden by default at width 35.
		/// </summary>
		public ColumnSettings ApprovedColumn
		{
			get 
			{ 
				if(_approvedColumn == null)
                    _approvedColumn = new ColumnSettings("Approved", false, false, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 35);
				return _approvedColumn; 
			}
			set { _approvedColumn = value; }
		}
		#endregion
	}
	#endregion

	#region ToDo
	/// <summary>
	/// Default settings for a to-do grid's five columns. All of them use the Administrator plus
	/// zero-value role and version arrays, and only Date and Priority are mandatory.
	/// </summary>
	[Serializable]
	public class ToDoColumnsSettings : ColumnsSettingsBase
	{
		#region data members
		private ColumnSettings _dateColumn;
		private ColumnSettings _priorityColumn;
		private ColumnSettings _descriptionColumn;
		private ColumnSettings _projectColumn;
		private ColumnSettings _completedColumn;
		#endregion

		#region  constructors
		public ToDoColumnsSettings()
		{
		}
		#endregion

		#region properties
		public ColumnSettings DateColumn
		{
			get 
			{ 
				if(_dateColumn == null)
                    _dateColumn = new ColumnSettings("Date", true, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 100);
				return _dateColumn; 
			}
			set { _dateColumn = value; }
		}

		public ColumnSettings PriorityColumn
		{
			get 
			{ 
				if(_priorityColumn == null)
                    _priorityColumn = new ColumnSettings("Priority", true, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 100);
				return _priorityColumn; 
			}
			set { _priorityColumn = value; }
		}

		public ColumnSettings DescriptionColumn
		{
			get 
			{ 
				// Non-mandatory and visible, with width 200, the widest of the to-do defaults.
				if(_descriptionColumn == null)
                    _descriptionColumn = new ColumnSettings("Description", false, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 200);
				return _descriptionColumn; 
			}
			set { _descriptionColumn = value; }
		}

		public ColumnSettings ProjectColumn
		{
			get 
			{ 
				if(_projectColumn == null)
                    _projectColumn = new ColumnSettings("Project", false, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 100);
				return _projectColumn; 
			}
			set { _projectColumn = value; }
		}

		public ColumnSettings CompletedColumn
		{
			get 
			{ 
				if(_completedColumn == null)
                    _completedColumn = new ColumnSettings("Completed", false, true, new Roles[2] { Roles.Administrator, default(Roles) }, new Versions[3] { Versions.ProTrial, Versions.Pro, default(Versions) }, 75);
				return _completedColumn; 
			}
			set { _completedColumn = value; }
		}
		#endregion
	}
	#endregion

	#region Invoice List
	/// <summary>
	/// Every default here lists only Administrator and only ProTrial and Pro, so a zero-value role
	/// or version never passes CanDisplayed. All seven columns are mandatory and visible.
	/// </summary>
	[Serializable]
	public class InvoiceListColumnsSettings : ColumnsSettingsBase
	{
		#region data members
		private ColumnSettings _dateColumn;
		private ColumnSettings _customerColumn;
		private ColumnSettings _invoiceNumberColumn;
        private ColumnSettings _notesColumn;
        private ColumnSettings _paidColumn;
		private ColumnSettings _totalColumn;
		private ColumnSettings _balanceColumn;
		#endregion

		#region  constructors
		public InvoiceListColumnsSettings()
		{
		}
		#endregion

		#region properties
		public ColumnSettings DateColumn
		{
			get { if(_dateColumn == null)
                    _dateColumn = new ColumnSettings("Date", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
				return _dateColumn; }
			set { _dateColumn = value; }
		}

		public ColumnSettings CustomerColumn
		{
			get 
            { 
                if (_customerColumn == null)
                    _customerColumn = new ColumnSettings("Customer", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 120);
				return _customerColumn; 
			}
			set { _customerColumn = value; }
		}

        /// <summary>
        /// Keys may contain spaces and symbols, such as "Invoice #" or "Balance Due". Key has no
        /// setter, so the text passed here is the one the column keeps.
        /// </summary>
        public ColumnSettings InvoiceNumberColumn
        {
            get
            {
                if (_invoiceNumberColumn == null)
                    _invoiceNumberColumn = new ColumnSettings("Invoice #", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 120);
                return _invoiceNumberColumn;
            }
            set { _invoiceNumberColumn = value; }
        }

        /// <summary>
        /// Notes has width 400, so the default list widths add up to 100+120+120+400+100+100+100 =
        /// 1040.
        /// </summary>
        public ColumnSettings NotesColumn
        {
            get
            {
                if (_notesColumn == null)
                    _notesColumn = new ColumnSettings("Notes", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 400);
                return _notesColumn;
            }
            set { _notesColumn = value; }
        }

        public ColumnSettings PaidColumn
        {
            get
            {
                if (_paidColumn == null)
                    _paidColumn = new ColumnSettings("Paid", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
                return _paidColumn;
            }
            set { _paidColumn = value; }
        }

		public ColumnSettings TotalColumn
		{
			get
            { 
                if (_totalColumn == null)
                    _totalColumn = new ColumnSettings("Total", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
				return _totalColumn; 
			}
			set { _totalColumn = value; }
		}
		
		public ColumnSettings BalanceColumn
		{
			get 
            { 
                if (_balanceColumn == null)
                    _balanceColumn = new ColumnSettings("Balance Due", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
				return _balanceColumn; 
			}
			set { _balanceColumn = value; }
		}
		#endregion
	}
	#endregion

	#region Invoice ItemView
	/// <summary>
	/// Default settings for the six columns of an invoice item grid. All are mandatory and visible
	/// for Administrator in ProTrial or Pro.
	/// </summary>
	[Serializable]
	public class InvoiceItemViewColumnsSettings : ColumnsSettingsBase
	{
		#region data members
		private ColumnSettings _itemColumn;
		private ColumnSettings _descriptionColumn;
        private ColumnSettings _qtyColumn;
        private ColumnSettings _unitCostColumn;
        private ColumnSettings _priceColumn;
        private ColumnSettings _taxableColumn;
		#endregion

		#region  constructors
		public InvoiceItemViewColumnsSettings()
		{
		}

		#endregion

		#region properties
		public ColumnSettings ItemColumn
		{
			get 
            { 
                if (_itemColumn == null)
                    _itemColumn = new ColumnSettings("Item", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 70);
				return _itemColumn; 
			}
			set { _itemColumn = value; }
		}

		public ColumnSettings DescriptionColumn
		{
			get 
            { 
                // Description takes 425 of the default total of 70+425+75*4 = 795.
                if (_descriptionColumn == null)
                    _descriptionColumn = new ColumnSettings("Description", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 425);
				return _descriptionColumn; 
			}
			set { _descriptionColumn = value; }
		}

        public ColumnSettings QtyColumn
        {
            get
            {
                if (_qtyColumn == null)
                    _qtyColumn = new ColumnSettings("Quantity", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 75);
                return _qtyColumn;
            }
            set { _qtyColumn = value; }
        }

        public ColumnSettings UnitCostColumn
        {
            get
            {
                if (_unitCostColumn == null)
                    _unitCostColumn = new ColumnSettings("Unit Cost", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 75);
                return _unitCostColumn;
            }
            set { _unitCostColumn = value; }
        }

        public ColumnSettings PriceColumn
        {
            get
            {
                if (_priceColumn == null)
                    _priceColumn = new ColumnSettings("Price", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 75);
                return _priceColumn;
            }
            set { _priceColumn = value; }
        }

        public ColumnSettings TaxableColumn
        {
            get
            {
                if (_taxableColumn == null)
                    _taxableColumn = new ColumnSettings("Taxable", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 75);
                return _taxableColumn;
            }
            set { _taxableColumn = value; }
        }
		#endregion
	}
	#endregion

    #region Invoice Source Items
    /// <summary>
    /// Default settings for the nine columns of an invoice source items grid. All are mandatory and
    /// visible for Administrator in ProTrial or Pro, with a default total width of 100*5+200+50*3 =
    /// 850.
    /// </summary>
    [Serializable]
    public class InvoiceSoutceItemsColumnsSettings : ColumnsSettingsBase
    {
        #region data members
        private ColumnSettings _dateColumn;
        private ColumnSettings _userColumn;
        private ColumnSettings _itemColumn;
        private ColumnSettings _projectColumn;
        private ColumnSettings _taskColumn;
        private ColumnSettings _descriptionColumn;
        private ColumnSettings _unitCostColumn;
        private ColumnSettings _qtyColumn;
        private ColumnSettings _priceColumn;
        #endregion

        #region  constructors
        public InvoiceSoutceItemsColumnsSettings()
        {
        }

        #endregion

        #region properties
        public ColumnSettings DateColumn
        {
            get
            {
                if (_dateColumn == null)
                    _dateColumn = new ColumnSettings("Date", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
                return _dateColumn;
            }
            set { _dateColumn = value; }
        }

        public ColumnSettings UserColumn
        {
            get 
            { 
                if (_userColumn == null)
                    _userColumn = new ColumnSettings("User", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
                return _userColumn; 
            }
            set { _userColumn = value; }
        }

        public ColumnSettings ItemColumn
        {
            get
            {
                if (_itemColumn == null)
                    _itemColumn = new ColumnSettings("Item", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
                return _itemColumn;
            }
            set { _itemColumn = value; }
        }

        public ColumnSettings ProjectColumn
        {
            get
            {
                if (_projectColumn == null)
                    _projectColumn = new ColumnSettings("Project", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
                return _projectColumn;
            }
            set { _projectColumn = value; }
        }

        public ColumnSettings TaskColumn
        {
            get
            {
                if (_taskColumn == null)
                    _taskColumn = new ColumnSettings("Task", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 100);
                return _taskColumn;
            }
            set { _taskColumn = value; }
        }

        public ColumnSettings DescriptionColumn
        {
            get
            {
                if (_descriptionColumn == null)
                    _descriptionColumn = new ColumnSettings("Description", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 200);
                return _descriptionColumn;
            }
            set { _descriptionColumn = value; }
        }

        public ColumnSettings UnitCostColumn
        {
            get
            {
                if (_unitCostColumn == null)
                    _unitCostColumn = new ColumnSettings("Unit Cost", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 50);
                return _unitCostColumn;
            }
            set { _unitCostColumn = value; }
        }

        public ColumnSettings QtyColumn
        {
            get
            {
                // The key here is "Qty", while the expense and invoice item classes use "Quantity"
                // for their quantity columns.
                if (_qtyColumn == null)
                    _qtyColumn = new ColumnSettings("Qty", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 50);
                return _qtyColumn;
            }
            set { _qtyColumn = value; }
        }

        public ColumnSettings PriceColumn
        {
            get
            {
                if (_priceColumn == null)
                    _priceColumn = new ColumnSettings("Price", true, true, new Roles[1] { Roles.Administrator }, new Versions[2] { Versions.ProTrial, Versions.Pro }, 50);
                return _priceColumn;
            }
            set { _priceColumn = value; }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Container for user timetable and expense grids settings
    /// </summary>
    [Serializable]
    public class ColumnSettings
    {
        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        private string _columnKey;
        /// <summary>
        /// Both arrays are kept by reference as passed in. This class never copies or changes them,
        /// so any later change to the caller's array shows up in CanDisplayed.
        /// </summary>
        private Roles[] _roleEnable;
        private Versions[] _versionsEnable;
        private int _width;
        private bool _mandatory;
        /// <summary>
        /// Holds the stored preference only; outside this class it can be read only through
        /// Visible, which also applies CanDisplayed.
        /// </summary>
        private bool _visible;

        /// <summary>
        /// The mandatory parameter comes before visible, so ("Billable", false, false, ...) gives a
        /// column that is neither mandatory nor visible. Width is stored without any check.
        /// </summary>
        public ColumnSettings(string columnKey, bool mandatory, bool visible, Roles[] roleEnable, Versions[] versionsEnable, int width)
        {
            _columnKey = columnKey;
            _visible = visible;
            _mandatory = mandatory;
            _roleEnable = roleEnable;
            _versionsEnable = versionsEnable;
            _width = width;
        }

        /// <summary>
        /// Key is fixed at construction and has no setter; after creation only Width, Mandatory and the stored
        /// visible flag can change.
        /// </summary>
        public string Key
        {
            get
            {
                return _columnKey;
            }
        }

        /// <summary>
        /// This class does not use Mandatory when computing Visible, so a
        /// mandatory column can still read as not visible when the role or version check fails.
        /// </summary>
        public bool Mandatory
        {
            get
            {
                return _mandatory;
            }
            set
            {
                _mandatory = value;
            }
        }

        /// <summary>
        /// The setter accepts any int, including zero or a negative number.
        /// </summary>
        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        /// <summary>
        /// Computed on every read rather than stored, so it follows changes to the current user or
        /// version. It returns true only when some role entry equals
        /// NavigationHelper.CurrentUser.RoleId and some version entry equals
        /// SecurityManager.GetCurrentVersion(). For example, roles {Administrator, default(Roles)}
        /// with current role Administrator, and versions {ProTrial, Pro} with current version Pro,
        /// give true &amp;&amp; true = true. An empty array on either side gives false.
        /// </summary>
        public bool CanDisplayed
        {
            get
            {
                bool canDispalyed = false;

                // The loop keeps going after a match. The flag only ever changes from false to
                // true, so duplicate entries or their order make no difference.
                foreach (Roles role in _roleEnable)
                {
                    if (role == NavigationHelper.CurrentUser.RoleId)
                        canDispalyed = true;
                }

                bool isApproperiativeVersion = false;
                foreach (Versions versions in _versionsEnable)
                {
                    // GetCurrentVersion is called once for each array entry, not once per read of
                    // the property.
                    if (versions == SecurityManager.GetCurrentVersion())
                    {
                        isApproperiativeVersion = true;
                    }
                }

                return canDispalyed && isApproperiativeVersion;
            }
        }

        /// <summary>
        /// Getting and setting are not symmetric. The setter stores only the preference, while the
        /// getter also needs CanDisplayed, so a column excluded by role or version reads false
        /// whatever was stored.
        /// </summary>
        public bool Visible
        {
            get
            {
                return CanDisplayed && _visible;
            }
            set
            {
                _visible = value;
            }
        }

    }

    /// <summary>
    /// Contains info about available columns on timesheet export settings page
    /// </summary>    
    public class TimeEntitySettings
    {
        // string collection of available columns names
        public string AvailableColumns = String.Empty;
        // string collection of visible columns names
        public string VisibleColumns = String.Empty;
    }
}
