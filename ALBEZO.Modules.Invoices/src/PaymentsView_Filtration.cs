using System;
using System.Text;
using ALBEZO.Controls.Grid;
using SourceGrid3;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Modules.Invoices;
using ALBEZO.Modules.Forms;
using System.Windows.Forms;

namespace ALBEZO.Modules
{
    partial class PaymentsView
    {
        /// <summary>
        /// Gets the day navigator filter.
        /// </summary>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <returns></returns>
        private string GetDayNavigatorFilter(DateTime from, DateTime to)
        {
            // Date literals between # are read by the expression parser in the invariant culture,
            // so they are written in it whatever the current culture is.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "PaymentDate >=#{0}# and PaymentDate<=#{1}#", from, to);
        }

        private string GetCustomerFilter(int customreID)
        {
            return string.Format("CustomerID = {0}", customreID);
        }

        private string GetInvoiceFilter(int invoiceiD)
        {
            return string.Format("InvoiceID = {0}", invoiceiD);
        }

        /// <summary>
        /// Handles the DateRangeChanged event of the _dayNavigator control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ALBEZO.Modules.Invoices.Controls.DateRangeEventArgs"/> instance containing the event data.</param>
        private void _dayNavigator_DateRangeChanged(object sender, Invoices.Controls.DateRangeEventArgs e)
        {
            ApllyFullFilter();            
        }

        /// <summary>
        /// Applies the filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        private void ApplyFilter(string filter)
        {
            _table.DefaultView.RowFilter = filter;
        }

        /// <summary>
        /// Handles the Click event of the _btnAddPayment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _btnAddPayment_Click(object sender, EventArgs e)
        {
            CommonPaymentForm paymentForm = new CommonPaymentForm();
            if (paymentForm.ShowDialog() == DialogResult.OK)
            {
                // A new row updates the view's ListChanged, so the total includes the new payment
                // if it passes the current filter.
                _table.Rows.Add(ConvertToObjectArray(paymentForm.Payment, Invoices));
            }
        }

        /// <summary>
        /// Handles the Click event of the _btnEditPayment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _btnEditPayment_Click(object sender, EventArgs e)
        {
            Payment currentPayment = SelectedPayment;
            if (currentPayment != null)
            {
                CommonPaymentForm paymentForm = new CommonPaymentForm(currentPayment);
                if (paymentForm.ShowDialog() == DialogResult.OK)
                {
                    // Assigning ItemArray replaces every column of the selected row in one step.
                    // The value order must match the table definition.
                    _dataGrid.SelectedDataRows[0].Row.ItemArray = ConvertToObjectArray(paymentForm.Payment, Invoices);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the _btnDeletePayment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _btnDeletePayment_Click(object sender, EventArgs e)
        {
            Payment currentPayment = SelectedPayment;
            if (currentPayment != null)
            {       
                if (MessageBox.Show(GetString("DeleteConfirmation"), Common.ApplicationInfo.ALBEZO, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The grid row is removed only when the service reports that the delete
                    // succeeded. On failure the row stays and an error message is shown.
                    if (PaymentsService.DeletePayment(currentPayment))
                    {
                        _dataGrid.DeleteSelectedRows();
                    }
                    else
                    {
                        MessageBox.Show("error during deleting");
                    }
                }
            }
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        public override void SaveSettings()
        {
            // The module settings are saved before PaymentsViewGridSettings is assigned, so this
            // call does not write the grid layout captured on the next line.
            ALBEZO.Modules.Invoices.Properties.Settings.Default.Save();            
            ALBEZO.Common.Properties.MainSettings.Default.PaymentsViewGridSettings = SaveGridLayoutToXml();            
            base.SaveSettings();
        }

        /// <summary>
        /// Deactivates the specified cancel.
        /// </summary>
        /// <param name="Cancel">if set to <c>true</c> [cancel].</param>
        public override void Deactivate(ref bool Cancel)
        {
            // Settings are saved on every deactivation, so the grid layout is stored each time the
            // user leaves the view.
            SaveSettings();
            base.Deactivate(ref Cancel);
        }       

        private void paymentsFilter1_CustomerChanged(object sender, EventArgs e)
        {
            ApllyFullFilter();
        }

        private void paymentsFilter1_InvoiceNumberChanged(object sender, EventArgs e)
        {
            ApllyFullFilter();
        }

        private void ApllyFullFilter()
        {
            StringBuilder filter = new StringBuilder();
            // The date range is always the first condition, and the customer and invoice
            // conditions are appended with "and". With nothing picked in the pane, only the date
            // range filters the rows.
            filter.Append(GetDayNavigatorFilter(_dayNavigator.Period.DateFrom, _dayNavigator.Period.DateTo));
            if (_selectInvoiceNumberPane.SelectedCustomerID.HasValue)
            {
                // SelectedCustomerID and SelectedInvoiceId are ints, so the numeric filters need
                // no quoting.
                filter.Append(" and " + GetCustomerFilter(_selectInvoiceNumberPane.SelectedCustomerID.Value));
            }
            if (_selectInvoiceNumberPane.SelectedInvoiceId.HasValue)
            {
                filter.Append(" and " + GetInvoiceFilter(_selectInvoiceNumberPane.SelectedInvoiceId.Value));
            }
            ApplyFilter(filter.ToString());
        }
    }
}
