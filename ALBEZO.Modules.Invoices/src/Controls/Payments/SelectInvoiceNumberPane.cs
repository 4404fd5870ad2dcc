/*
 * Shows two linked drop-down lists: customers taken from all saved invoices, and the invoices of
 * the selected customer. In Filter mode each list starts with an "All" entry whose id is null; in
 * Select mode it does not, so the mode must be set before InitializeFilter. Picking a customer
 * refills the invoice list and then raises CustomerChanged, and picking an invoice raises
 * InvoiceNumberChanged. _filling keeps both events quiet while a list is rebuilt, so only the
 * selection made after a rebuild raises them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Modules.Invoices;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Controls.Payments
{
	/// <summary>
	/// A customer and one of its invoices. As a filter both lists start with "all" (no value);
	/// to pick the invoice of a payment the lists hold only customers and invoices.
	/// </summary>
	public class SelectInvoiceNumberPane : UserControl
	{
		public enum PaneMode
		{
			Filter,
			Select
		}

		public event EventHandler CustomerChanged;
		public event EventHandler InvoiceNumberChanged;

		private readonly ComboBox _cbCustomer = new ComboBox();
		private readonly ComboBox _cbInvoice = new ComboBox();
		private List<Invoice> _invoices = new List<Invoice>();
		private bool _filling;

		public SelectInvoiceNumberPane()
		{
			Label lblCustomer = new Label();
			lblCustomer.Text = GetString("Customer");
			lblCustomer.SetBounds(3, 6, 90, 20);
			Label lblInvoice = new Label();
			lblInvoice.Text = GetString("InvoiceNumber");
			lblInvoice.SetBounds(3, 34, 90, 20);
			_cbCustomer.DropDownStyle = _cbInvoice.DropDownStyle = ComboBoxStyle.DropDownList;
			_cbCustomer.SetBounds(96, 3, 160, 20);
			_cbInvoice.SetBounds(96, 31, 160, 20);
			Controls.AddRange(new Control[] { lblCustomer, lblInvoice, _cbCustomer, _cbInvoice });
			Size = new Size(260, 58);
			_cbCustomer.SelectedIndexChanged += _cbCustomer_SelectedIndexChanged;
			_cbInvoice.SelectedIndexChanged += _cbInvoice_SelectedIndexChanged;
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(SelectInvoiceNumberPane), name);
		}

		public PaneMode SelectInvoicePaneMode { get; set; }

		public int? SelectedCustomerID
		{
			get
			{
				Item item = _cbCustomer.SelectedItem as Item;
				return item == null ? null : item.Id;
			}
		}

		public int? SelectedInvoiceId
		{
			get
			{
				Item item = _cbInvoice.SelectedItem as Item;
				return item == null ? null : item.Id;
			}
			set
			{
				// Works only after InitializeFilter has loaded the invoices; an id with no
				// invoice, or null, leaves both lists as they are.
				Invoice invoice = _invoices.Find(i => i.InvoiceID == value);
				if (invoice != null)
				{
					// Selecting the customer first refills the invoice list through its change
					// handler, so the invoice can then be found in it.
					SelectItem(_cbCustomer, invoice.MetaData.CustomerID);
					SelectItem(_cbInvoice, invoice.InvoiceID);
				}
			}
		}

		/// <summary>
		/// Fills the customers from the saved invoices.
		/// </summary>
		public void InitializeFilter()
		{
			// The customer selected before the reload is restored if it is still listed; otherwise
			// the first entry is taken.
			int? customerID = SelectedCustomerID;
			_invoices = InvoiceService.GetAllInvoices();
			_filling = true;
			_cbCustomer.Items.Clear();
			if (SelectInvoicePaneMode == PaneMode.Filter)
				_cbCustomer.Items.Add(new Item(null, GetString("All")));
			foreach (Invoice invoice in _invoices)
			{
				if (FindItem(_cbCustomer, invoice.MetaData.CustomerID) < 0)
					_cbCustomer.Items.Add(new Item(invoice.MetaData.CustomerID, invoice.Customer.CompanyName));
			}
			_filling = false;
			int index = FindItem(_cbCustomer, customerID);
			_cbCustomer.SelectedIndex = index >= 0 ? index : (_cbCustomer.Items.Count > 0 ? 0 : -1);
			// An empty customer list raises no change event, so the invoice list is rebuilt here
			// to drop invoices left from before.
			if (_cbCustomer.SelectedIndex < 0)
				FillInvoices();
		}

		private void FillInvoices()
		{
			int? invoiceID = SelectedInvoiceId;
			_filling = true;
			_cbInvoice.Items.Clear();
			if (SelectInvoicePaneMode == PaneMode.Filter)
				_cbInvoice.Items.Add(new Item(null, GetString("All")));
			foreach (Invoice invoice in _invoices)
			{
				// A null customer id ("All", or nothing selected) lists every invoice.
				if (SelectedCustomerID == null || invoice.MetaData.CustomerID == SelectedCustomerID)
					_cbInvoice.Items.Add(new Item(invoice.InvoiceID, invoice.MetaData.InvoiceNumber));
			}
			_filling = false;
			int index = FindItem(_cbInvoice, invoiceID);
			// This runs after _filling is cleared, so the new selection raises
			// InvoiceNumberChanged.
			_cbInvoice.SelectedIndex = index >= 0 ? index : (_cbInvoice.Items.Count > 0 ? 0 : -1);
		}

		private void _cbCustomer_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_filling)
				return;
			FillInvoices();
			if (CustomerChanged != null)
				CustomerChanged(this, EventArgs.Empty);
		}

		private void _cbInvoice_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_filling && InvoiceNumberChanged != null)
				InvoiceNumberChanged(this, EventArgs.Empty);
		}

		private static int FindItem(ComboBox comboBox, int? id)
		{
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				// A null id matches the "All" entry, so in Select mode it finds nothing.
				if (((Item)comboBox.Items[i]).Id == id)
					return i;
			}
			return -1;
		}

		private static void SelectItem(ComboBox comboBox, int? id)
		{
			int index = FindItem(comboBox, id);
			if (index >= 0)
				comboBox.SelectedIndex = index;
		}

		private class Item
		{
			public Item(int? id, string text)
			{
				Id = id;
				Text = text;
			}

			public int? Id { get; private set; }
			public string Text { get; private set; }

			public override string ToString()
			{
				return Text;
			}
		}
	}
}
