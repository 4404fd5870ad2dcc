/*
 * A filter of three All/Yes/No lists for the billable, approved and invoiced states, with the
 * choices at indexes 0, 1 and 2. Any index change raises FilterValueChanged. The getters turn an
 * index into a BooleanFilterValue, treating a hidden list as All, and the setters turn a value
 * back into an index.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Localization;

namespace ALBEZO.Controls.Filters
{
	/// <summary>
	/// Billable, approved and invoiced choices of the log grids: all, yes or no.
	/// </summary>
	public class LogPropertyFilter : UserControl
	{
		/// <summary>
		/// Field initializers run before the constructor, so the lists already exist when the table
		/// is laid out.
		/// </summary>
		private readonly ComboBox _cbBillable = NewComboBox();
		private readonly ComboBox _cbApproved = NewComboBox();
		private readonly ComboBox _cbInvoiced = NewComboBox();
		/// <summary>
		/// Kept as fields so the visibility properties can hide each label together with its list.
		/// </summary>
		private readonly Label _lblApproved;
		private readonly Label _lblInvoiced;
		private bool _approvedVisible = true;
		private bool _invoicedVisible = true;

		public event EventHandler<EventArgs> FilterValueChanged;

		public LogPropertyFilter()
		{
			TableLayoutPanel table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
			_lblApproved = NewLabel("Approved");
			_lblInvoiced = NewLabel("Invoiced");
			table.Controls.Add(NewLabel("Billable"), 0, 0);
			table.Controls.Add(_cbBillable, 1, 0);
			table.Controls.Add(_lblApproved, 0, 1);
			table.Controls.Add(_cbApproved, 1, 1);
			table.Controls.Add(_lblInvoiced, 0, 2);
			table.Controls.Add(_cbInvoiced, 1, 2);
			Controls.Add(table);
			foreach (ComboBox comboBox in new ComboBox[] { _cbBillable, _cbApproved, _cbInvoiced })
			{
				comboBox.Items.AddRange(new object[] { GetString("All"), GetString("Yes"), GetString("No") });
				// The first choice is set before the handler is attached, so building the control
				// raises no event.
				comboBox.SelectedIndex = 0;
				comboBox.SelectedIndexChanged += delegate
				{
					if (FilterValueChanged != null)
						FilterValueChanged(this, EventArgs.Empty);
				};
			}
		}

		public bool ApprovedComboboxVisible
		{
			get { return _approvedVisible; }
			set { _cbApproved.Visible = _lblApproved.Visible = _approvedVisible = value; }
		}

		public bool InvoicedComboboxVisible
		{
			get { return _invoicedVisible; }
			set { _cbInvoiced.Visible = _lblInvoiced.Visible = _invoicedVisible = value; }
		}

		public BooleanFilterValue BillableFilterValue
		{
			// The billable list cannot be hidden, so its choice is always used.
			get { return GetValue(_cbBillable, true); }
			set { SetValue(_cbBillable, value); }
		}

		public BooleanFilterValue ApprovedFilterValue
		{
			get { return GetValue(_cbApproved, _approvedVisible); }
			set { SetValue(_cbApproved, value); }
		}

		public BooleanFilterValue InvoicedFilterValue
		{
			get { return GetValue(_cbInvoiced, _invoicedVisible); }
			set { SetValue(_cbInvoiced, value); }
		}

		/// <summary>
		/// Back to all.
		/// </summary>
		public void ResetFilter()
		{
			// Each assignment that changes an index raises FilterValueChanged, so a reset can
			// raise it up to three times.
			_cbBillable.SelectedIndex = 0;
			_cbApproved.SelectedIndex = 0;
			_cbInvoiced.SelectedIndex = 0;
		}

		/// <summary>
		/// A hidden choice filters nothing.
		/// </summary>
		private static BooleanFilterValue GetValue(ComboBox comboBox, bool shown)
		{
			bool? value = null;
			// Index 1 gives true, index 2 gives false, and index 0 or a hidden list gives null,
			// meaning no filtering.
			if (shown && comboBox.SelectedIndex > 0)
				value = comboBox.SelectedIndex == 1;
			return new BooleanFilterValue { SelectedValue = value };
		}

		private static void SetValue(ComboBox comboBox, BooleanFilterValue value)
		{
			// Null or no choice maps to 0 (All), true maps to 1 and false maps to 2.
			comboBox.SelectedIndex = value == null || value.SelectedValue == null ? 0 : value.SelectedValue.Value ? 1 : 2;
		}

		private static ComboBox NewComboBox()
		{
			return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 60 };
		}

		private static Label NewLabel(string name)
		{
			return new Label { Text = GetString(name), AutoSize = true, Anchor = AnchorStyles.Left };
		}

		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(LogPropertyFilter), name);
		}
	}
}
