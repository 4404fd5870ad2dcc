using System;
using System.ComponentModel;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Localization;

namespace ALBEZO.Controls.Filters
{
	/// <summary>
	/// The range of days a log grid shows: a named range (today, this week, …) or the days picked
	/// in From and To (a date picked makes the range custom).
	/// </summary>
	public class DateRangeFilter : UserControl
	{
		private readonly ComboBox _cbRange = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
		private readonly DateTimePicker _dtpFrom = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100 };
		private readonly DateTimePicker _dtpTo = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100 };
		private DateRangeFilterValue _rangeFilter = new LogDateRangeFilterValue();
		private bool _filling;

		public event EventHandler<EventArgs> FilterValueChanged;

		public DateRangeFilter()
		{
			TableLayoutPanel table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
			table.Controls.Add(_cbRange, 0, 0);
			table.SetColumnSpan(_cbRange, 2);
			table.Controls.Add(new Label { Text = GetString("From"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
			table.Controls.Add(_dtpFrom, 1, 1);
			table.Controls.Add(new Label { Text = GetString("To"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
			table.Controls.Add(_dtpTo, 1, 2);
			Controls.Add(table);
			foreach (DateRangeKind kind in Enum.GetValues(typeof(DateRangeKind)))
				_cbRange.Items.Add(GetString(kind.ToString()));
			_cbRange.SelectedIndexChanged += delegate
			{
				if (_filling)
					return;
				_rangeFilter.SelectedRange = (DateRangeKind)_cbRange.SelectedIndex;
				UpdateFromToControls();
				OnFilterValueChanged();
			};
			EventHandler dateChanged = delegate
			{
				if (_filling)
					return;
				_rangeFilter.SelectedRange = DateRangeKind.Custom;
				_rangeFilter.DateFrom = _dtpFrom.Value.Date;
				_rangeFilter.DateTo = _dtpTo.Value.Date;
				UpdateFromToControls();
				OnFilterValueChanged();
			};
			_dtpFrom.ValueChanged += dateChanged;
			_dtpTo.ValueChanged += dateChanged;
			UpdateFromToControls();
		}

		/// <summary>
		/// The range chosen.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateRangeFilterValue RangeFilter
		{
			get { return _rangeFilter; }
			set
			{
				_rangeFilter = value ?? new LogDateRangeFilterValue();
				UpdateFromToControls();
			}
		}

		/// <summary>
		/// The days of the chosen range, as of today.
		/// </summary>
		public DatePeriod GetSelectedPeriod()
		{
			return _rangeFilter.GetPeriod(DateTime.Today);
		}

		/// <summary>
		/// Shows the chosen range and its days as of today (a named range moves with the day).
		/// </summary>
		public void UpdateFromToControls()
		{
			DatePeriod period = GetSelectedPeriod();
			_filling = true;
			_cbRange.SelectedIndex = (int)_rangeFilter.SelectedRange;
			_dtpFrom.Value = period.DateFrom;
			_dtpTo.Value = period.DateTo;
			_filling = false;
		}

		private void OnFilterValueChanged()
		{
			if (FilterValueChanged != null)
				FilterValueChanged(this, EventArgs.Empty);
		}

		private static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(DateRangeFilter), name);
		}
	}
}
