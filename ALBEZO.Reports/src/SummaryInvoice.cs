/*
 * Holds the settings for a summary invoice report as a set of plain properties: the group, the
 * invoice number, two tax rates with their names, the tax type, the terms, and flags for whether
 * the report is invoiced and which expense kinds to include. It derives from Report and implements
 * IInvoice, and it does no calculation itself. The tax values start from the application's tax
 * settings defaults, and callers may override them per instance.
 */
using System.Xml.Serialization;
using ALBEZO.BusinessLogic;
using ALBEZO.Reports.Common;

namespace ALBEZO.Reports
{
    public class SummaryInvoice : Report, IInvoice
    {
        GroupSI _group;

        /// <summary>
        /// Typed as object, so any value is accepted and stored unchanged; nothing here converts or
        /// checks it.
        /// </summary>
        object _invoiceNumber;

        /// <summary>
        /// The tax field initializers read TaxSettings.Default when each instance is constructed,
        /// so the setters below change only this instance, not the shared settings.
        /// </summary>
        decimal _tax = ALBEZO.Common.Properties.TaxSettings.Default.Tax1;

        decimal _tax2 = ALBEZO.Common.Properties.TaxSettings.Default.Tax2;

        string _taxName = ALBEZO.Common.Properties.TaxSettings.Default.Tax1Name;

        string _tax2Name = ALBEZO.Common.Properties.TaxSettings.Default.Tax2Name;

        ALBEZO.Common.TaxType _taxType = ALBEZO.Common.Properties.TaxSettings.Default.TaxType;

        string _terms;

        /// <summary>
        /// All four flags start false, so expenses are excluded and the report is not invoiced
        /// unless a caller sets them.
        /// </summary>
        bool _isReportInvoiced = false;

        bool _isIncludeGeneralCustomerExpenses = false;

        bool _isIncludeProjectExpenses = false;

        bool _isIncludeTaskExpenses = false;

        public bool IsReportInvoiced
        {
            get { return _isReportInvoiced; }
            set { _isReportInvoiced = value; }
        }

        public bool IsIncludeGeneralCustomerExpenses
        {
            get { return _isIncludeGeneralCustomerExpenses; }
            set { _isIncludeGeneralCustomerExpenses = value; }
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

        public GroupSI Group
        {
            get { return _group; }
            set { _group = value; }
        }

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

        public ALBEZO.Common.TaxType TaxType
        {
            get { return _taxType; }
            set { _taxType = value; }
        }

        public string Terms
        {
            get { return _terms; }
            set { _terms = value; }
        }

        /// <summary>
        /// Has the same effect as the Group setter; both write _group.
        /// </summary>
        public void SetGroup(GroupSI group)
        {
            _group = group;
        }
    }
}
