/*
 * Contract for invoice settings, all readable and writable: three flags choosing which expense
 * kinds to include, an untyped invoice number, payment terms text, two tax amounts with their
 * names, and a tax type.
 */
using ALBEZO.Common;

namespace ALBEZO.Reports
{
    public interface IInvoice
    {
        bool IsIncludeGeneralCustomerExpenses
        {
            get;
            set;
        }
        bool IsIncludeProjectExpenses
        {
            get;
            set;
        }
        bool IsIncludeTaskExpenses
        {
            get;
            set;
        }
        /// <summary>
        /// Declared as object, so readers must cast it to whatever type the implementer stores.
        /// </summary>
        object InvoiceNumber
        {
            get;
            set;
        }
        string Terms
        {
            get;
            set;
        }
        decimal Tax
        {
            get;
            set;
        }
        decimal Tax2
        {
            get;
            set;
        }
        string TaxName
        {
            get;
            set;
        }
        string Tax2Name
        {
            get;
            set;
        }
        TaxType TaxType
        {
            get;
            set;
        }
    }
}
