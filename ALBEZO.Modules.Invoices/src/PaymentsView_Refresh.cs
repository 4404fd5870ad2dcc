using ALBEZO.Modules.Invoices;

namespace ALBEZO.Modules
{
    partial class PaymentsView : IInvoiceListUpdate
    {
        #region IInvoiceListUpdate Members

        /// <summary>
        /// Updates the invoices.
        /// </summary>
        public void UpdateEnityList()
        {
           
        } 
        #endregion
    }
}
