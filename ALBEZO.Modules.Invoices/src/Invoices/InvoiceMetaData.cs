/*
 * Holds the settings of one invoice on top of the shared report filters, as plain virtual
 * properties that XML serialization reads and writes. The constructor seeds several of them from
 * the module's user settings: the approval filter, both taxes and the last selected terms. Status,
 * date, notes and customer name get fixed starting values. DefaultValue attributes let the
 * serializer leave out a property whose value equals the given default.
 */
using System;
using System.ComponentModel;
using ALBEZO.Modules.Invoices.Properties;

namespace ALBEZO.Modules.Invoices
{
	using Common = ALBEZO.Common;
	using Resources = ALBEZO.Modules.Invoices.Properties.Resources;
	
	using ALBEZO.BusinessLogic.Entities;
	using ALBEZO.BusinessObjects;
	using ALBEZO.Common;
	using DataFacade = ALBEZO.DataFacade;

	public class InvoiceMetaData : ReportMetaData
	{
		private bool _loadOnlyApprovedData = true;
		private int                 _customerID;
		private string              _customerName;
		private string              _customerInfo;
		private decimal             _discount = 0;
		private bool                _includeExpenses = true;
		/// <summary>
		/// Kept as text so leading zeros survive; a new invoice starts at this number until it is
		/// set.
		/// </summary>
		private string              _invoiceNumber = "0000001";
		private Tax                 _tax;
		private Tax2 _tax2;
		private int?     _terms;
		private DateTime            _date;
		private decimal             _prepayment = 0;
		private InvoiceStatus       _status;
		private string              _notes;
        private bool _includeInvenroty = true;
        private bool _includeTimeLog = true;

		public InvoiceMetaData()
			: base()
		{
			// Replaces the field's true initializer with the user setting, which itself defaults
			// to False.
			_loadOnlyApprovedData = Properties.Settings.Default.LoadOnlyApprovedData;
			_tax = Properties.Settings.Default.Tax1;
			// Tax2 is tied to the same Tax object that Tax1 holds, so both come from one settings
			// read.
			_tax2 = Properties.Settings.Default.Tax2; 
			// The settings' Tax2 is read from XML without its first tax.
			_tax2.Tax1 = _tax;
			_status = InvoiceStatus.NotPaid;
			_date = DateTime.Today;
			_notes = "";
			_customerName = "Customer";
			_customerInfo = string.Empty;
			// A stored -1, the setting's default, means no terms and becomes null; any other
			// number, say 30, is used as is.
			_terms = Settings.Default.LastSelectedTerms == -1 ? (int?)null : Properties.Settings.Default.LastSelectedTerms;
		}

		/// <summary>
		/// Always written to the XML, since the constructor's value comes from settings.
		/// </summary>
		public virtual bool LoadOnlyApprovedData
		{
			get { return _loadOnlyApprovedData; }
			set { _loadOnlyApprovedData = value; }
		}

		/// <summary>
		/// Matches the constructor's empty start, so an untouched value is not written.
		/// </summary>
		[DefaultValue("")]
		public virtual string CustomerInfo
		{
			get { return _customerInfo; }
			set { _customerInfo = value; }
		}

		[DefaultValue("Customer")]
		public virtual string CustomerName
		{
			get { return _customerName; }
			set { _customerName = value; }
		}

		[DefaultValue("Notes")]
		public virtual string Notes
		{
			get { return _notes; }
			set { _notes = value; }
		}

		public virtual int CustomerID
		{ 
			set {_customerID = value;}
			get {return _customerID;}
		}

		public virtual decimal Prepayment
		{ 
			set {_prepayment = value;}
			get {return _prepayment;}
		}

		public virtual DateTime Date
		{ 
			set {_date = value;}
			get {return _date;}
		}

		public virtual InvoiceStatus Status
		{ 
			set {_status = value;}
			get {return _status;}
		}

		public virtual decimal Discount
		{ 
			set {_discount = value;}
			get {return _discount;}
		}

		public virtual bool IncludeExpenses
		{ 
			set {_includeExpenses = value;}
			get {return _includeExpenses;}
		}

		public virtual string InvoiceNumber
		{ 
			set {_invoiceNumber = value;}
			get {return _invoiceNumber;}
		}

		public virtual Tax Tax1
		{
			set { _tax = value; }
			get { return _tax; }
		}

		public virtual Tax2 Tax2
		{
			set { _tax2 = value; }
			get { return _tax2; }
		}

		/// <summary>
		/// Null, the no-terms case from the constructor, is left out of the XML.
		/// </summary>
		[DefaultValue(null)]
		public virtual int? Terms
		{
			set
			{
				_terms = value;
			}
			get { return _terms; }
		}

        public virtual bool IncludeInvenroty
        {
            get { return _includeInvenroty; }
            set { _includeInvenroty = value; }
        }

        public virtual bool IncludeTimeLog
        {
            get { return _includeTimeLog; }
            set { _includeTimeLog = value; }
        }
    }
}
