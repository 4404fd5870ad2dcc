/*
 * Holds the customer and date-range choices for the invoice list and reports a change of either
 * through one event. The customer combo is rebuilt whenever CustomerFilter is set, with a leading
 * all-customers entry, and the _filling flag keeps that rebuild from counting as the user's pick.
 * The date part is handled by an embedded DateRangeFilter, whose own change event is passed on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Controls.Filters;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Controls
{
	/// <summary>
	/// The invoice list's filter: a customer (or all) and a date range. FilterValueChanged tells
	/// of a change of either.
	/// </summary>
	public class InvoiceListFilter : UserControl
	{
		public event EventHandler<EventArgs> FilterValueChanged;

		private readonly ComboBox _cbCustomer = new ComboBox();
		private readonly DateRangeFilter _dateRangeFilter = new DateRangeFilter();
		private CustomerFilterValue _customerFilter = new CustomerFilterValue();
		/// <summary>
		/// True only while the CustomerFilter setter refills the combo; the selection handler
		/// ignores its events during that time.
		/// </summary>
		private bool _filling;

		public InvoiceListFilter()
		{
			Label lblCustomer = new Label();
			lblCustomer.Text = GetString("Customer");
			lblCustomer.SetBounds(3, 6, 60, 20);
			_cbCustomer.DropDownStyle = ComboBoxStyle.DropDownList;
			_cbCustomer.SetBounds(66, 3, 150, 20);
			_dateRangeFilter.Location = new Point(0, 28);
			_dateRangeFilter.AutoSize = true;
			_dateRangeFilter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Controls.AddRange(new Control[] { lblCustomer, _cbCustomer, _dateRangeFilter });
			_cbCustomer.SelectedIndexChanged += _cbCustomer_SelectedIndexChanged;
			_dateRangeFilter.FilterValueChanged += delegate { OnFilterValueChanged(); };
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(InvoiceListFilter), name);
		}

		public DateRangeFilterValue DateRangeFilter
		{
			get { return _dateRangeFilter.RangeFilter; }
			set { _dateRangeFilter.RangeFilter = value; }
		}

		/// <summary>
		/// The customers offered and the one selected (null: all customers).
		/// </summary>
		public CustomerFilterValue CustomerFilter
		{
			get { return _customerFilter; }
			set
			{
				_customerFilter = value;
				_filling = true;
				_cbCustomer.Items.Clear();
				// Index 0 is a plain string, not a CustomerItem, so selecting it gives a null
				// customer in the handler.
				_cbCustomer.Items.Add(GetString("AllCustomers"));
				if (value.Values != null)
				{
					foreach (Customer customer in value.Values)
					{
						int index = _cbCustomer.Items.Add(new CustomerItem(customer));
						// Customers are matched by CustomerID, not by reference; if several share
						// the ID, the last one added stays selected.
						if (value.SelectedValue != null && value.SelectedValue.CustomerID == customer.CustomerID)
							_cbCustomer.SelectedIndex = index;
					}
				}
				// With no match, no SelectedValue or no Values, the combo falls back to index 0,
				// all customers.
				if (_cbCustomer.SelectedIndex < 0)
					_cbCustomer.SelectedIndex = 0;
				_filling = false;
			}
		}

		public DatePeriod GetSelectedPeriod()
		{
			return _dateRangeFilter.GetSelectedPeriod();
		}

		public void UpdateFromToControls()
		{
			_dateRangeFilter.UpdateFromToControls();
		}

		private void _cbCustomer_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_filling)
				return;
			CustomerItem item = _cbCustomer.SelectedItem as CustomerItem;
			// Anything that is not a CustomerItem, that is the all-customers string, becomes a
			// null selection.
			_customerFilter.SelectedValue = item == null ? null : item.Customer;
			OnFilterValueChanged();
		}

		private void OnFilterValueChanged()
		{
			if (FilterValueChanged != null)
				FilterValueChanged(this, EventArgs.Empty);
		}

		private class CustomerItem
		{
			public CustomerItem(Customer customer)
			{
				Customer = customer;
			}

			public Customer Customer { get; private set; }

			public override string ToString()
			{
				return Customer.CompanyName;
			}
		}
	}
}
