/*
 * Holds the settings of a detailed invoice on top of the shared Report state: tax rates, tax names
 * and tax type, invoice number, terms, and flags that choose which columns, expenses and
 * descriptions it includes. Every property simply reads or writes its backing field, with no
 * checks.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.Properties;

namespace ALBEZO.Reports
{
	public class DetailedInvoice : Report, IInvoice
	{
		#region Data members

		/// <summary>
		/// The two tax rates, their names and the tax type are read from TaxSettings.Default when
		/// an instance is constructed; setting the properties afterwards changes only this invoice.
		/// </summary>
		private decimal _tax = TaxSettings.Default.Tax1;
        private decimal _tax2 = TaxSettings.Default.Tax2;
        private string _taxName = TaxSettings.Default.Tax1Name;
        private string _tax2Name = TaxSettings.Default.Tax2Name;
        private TaxType _taxType = TaxSettings.Default.TaxType;
		/// <summary>
		/// Typed as object, so any value can be stored; it is null until set.
		/// </summary>
		private object _invoiceNumber;
		/// <summary>
		/// The user-column, time-included and invoiced flags start false explicitly, and the three
		/// expense flags and the description flag start false by default.
		/// </summary>
		private bool _isIncludeUserColumn = false;
		private string _terms;
		
        private bool isTimeIncluded = false;
		private bool _isReportInvoiced = false;
		private bool _isIncludeGeneralCustomerExpenses;
        private bool _isIncludeProjectExpenses;
        private bool _isIncludeTaskExpenses;
        private bool _isTimeEntryDescIncluded;

        public bool IsIncludeUserColumn
        {
            get{ return _isIncludeUserColumn; }
            set{ _isIncludeUserColumn = value; }
        }

	    public bool IsReportInvoiced
	    {
	        get{ return _isReportInvoiced;}
	        set{ _isReportInvoiced = value;}
	    }

	    public bool IsIncludeGeneralCustomerExpenses
	    {
	        get{ return _isIncludeGeneralCustomerExpenses;}
	        set{ _isIncludeGeneralCustomerExpenses = value;}
	    }

        public bool IsIncludeProjectExpenses
        {
            get { return _isIncludeProjectExpenses; }
            set { _isIncludeProjectExpenses = value; }
        }

        public bool IsIncludeTaskExpenses
        {
            get { return _isIncludeTaskExpenses; }
            set { _isIncludeTaskExpenses = value; }
        }

        public bool IsTimeEntryDescIncluded
        {
            get { return _isTimeEntryDescIncluded; }
            set { _isTimeEntryDescIncluded = value; }
        }

		#endregion

        #region Properties

        public object InvoiceNumber
        {
            get { return _invoiceNumber; }
            set { _invoiceNumber = value; }
        }

        public decimal Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }

        public decimal Tax2
        {
            get { return _tax2; }
            set { _tax2 = value; }
        }

        public string TaxName
        {
            get { return _taxName; }
            set { _taxName = value; }
        }

        public string Tax2Name
        {
            get { return _tax2Name; }
            set { _tax2Name = value; }
        }

        public TaxType TaxType
        {
            get { return _taxType; }
            set { _taxType = value; }
        }

        public string Terms
        {
            get { return _terms; }
            set { _terms = value; }
        }

        public bool IsTimeIncluded
        {
            get { return isTimeIncluded; }
            set { isTimeIncluded = value; }
        }

        #endregion
    }
}
