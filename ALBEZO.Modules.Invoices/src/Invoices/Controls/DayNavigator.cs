/*
 * Offers the ReportDateRange values in a drop-down, plus two date pickers that are enabled only
 * for SelectedPeriod. Choosing a named range computes its bounds with GetPeriod and copies them
 * into the pickers. Choosing a range, or editing the pickers under SelectedPeriod, raises
 * DateRangeChanged with the current Period.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Common;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Controls
{
	public class DateRangeEventArgs : EventArgs
	{
		public DateRangeEventArgs(DatePeriod period)
		{
			Period = period;
		}

		public DatePeriod Period { get; private set; }
	}

	/// <summary>
	/// Picks a period: a named range (this week, last month, ...) or, for the selected period,
	/// the two dates.
	/// </summary>
	public class DayNavigator : UserControl
	{
		public delegate void DateRangeChangedEventHandler(object sender, DateRangeEventArgs e);

		public event DateRangeChangedEventHandler DateRangeChanged;

		private readonly ComboBox _cbRange = new ComboBox();
		private readonly DateTimePicker _dtpFrom = new DateTimePicker();
		private readonly DateTimePicker _dtpTo = new DateTimePicker();
		private bool _updating;

		public DayNavigator()
		{
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.FlowDirection = FlowDirection.TopDown;
			panel.AutoSize = true;
			_cbRange.DropDownStyle = ComboBoxStyle.DropDownList;
			_cbRange.Width = 160;
			// Items follow the enum's order, so the DateRange setter can use an enum index as the
			// list index.
			foreach (ReportDateRange range in Enum.GetValues(typeof(ReportDateRange)))
			{
				_cbRange.Items.Add(new RangeItem(range));
			}
			_dtpFrom.Format = _dtpTo.Format = DateTimePickerFormat.Short;
			_dtpFrom.Width = _dtpTo.Width = 160;
			panel.Controls.Add(_cbRange);
			panel.Controls.Add(_dtpFrom);
			panel.Controls.Add(_dtpTo);
			Controls.Add(panel);
			AutoSize = true;

			_cbRange.SelectedIndexChanged += delegate { OnRangeChanged(); };
			_dtpFrom.ValueChanged += delegate { OnDatesChanged(); };
			_dtpTo.ValueChanged += delegate { OnDatesChanged(); };
			// Starts with all dates, which runs OnRangeChanged and leaves the pickers disabled.
			DateRange = ReportDateRange.AllDates;
		}

		public ReportDateRange DateRange
		{
			get { return ((RangeItem)_cbRange.SelectedItem).Range; }
			set { _cbRange.SelectedIndex = Array.IndexOf(Enum.GetValues(typeof(ReportDateRange)), value); }
		}

		public DatePeriod Period
		{
			// Named ranges ignore the picker values; only SelectedPeriod uses them.
			get { return GetPeriod(DateRange, _dtpFrom.Value, _dtpTo.Value); }
		}

		/// <summary>
		/// The days a range covers, from the start of its first day to the end of its last;
		/// all dates cover every day, the selected period the given dates.
		/// </summary>
		public static DatePeriod GetPeriod(ReportDateRange range, DateTime from, DateTime to)
		{
			// SelectedPeriod matches no case and keeps the given dates. For Yesterday both ends
			// become today minus one day, so the period runs from that day's start to its end.
			DateTime today = DateTime.Today;
			switch (range)
			{
				case ReportDateRange.Today:
					from = to = today;
					break;
				case ReportDateRange.Yesterday:
					from = to = today.AddDays(-1);
					break;
				case ReportDateRange.ThisWeek:
					from = DateUtilities.GetStartOfCurrentWeek();
					to = DateUtilities.GetEndOfCurrentWeek();
					break;
				case ReportDateRange.LastWeek:
					from = DateUtilities.GetStartOfLastWeek();
					to = DateUtilities.GetEndOfLastWeek();
					break;
				case ReportDateRange.ThisMonth:
					from = DateUtilities.GetStartOfCurrentMonth();
					to = DateUtilities.GetEndOfCurrentMonth();
					break;
				case ReportDateRange.LastMonth:
					from = DateUtilities.GetStartOfLastMonth();
					to = DateUtilities.GetEndOfLastMonth();
					break;
				case ReportDateRange.ThisYear:
					from = DateUtilities.GetStartOfCurrentYear();
					to = DateUtilities.GetEndOfCurrentYear();
					break;
				case ReportDateRange.LastYear:
					from = DateUtilities.GetStartOfLastYear();
					to = DateUtilities.GetEndOfLastYear();
					break;
				case ReportDateRange.AllDates:
					from = DateTime.MinValue;
					to = DateTime.MaxValue;
					break;
			}
			// The end is moved to the end of its day unless it is DateTime.MaxValue, which all
			// dates keep as is.
			return new DatePeriod(DateUtilities.GetStartOfDay(from), to == DateTime.MaxValue ? to : DateUtilities.GetEndOfDay(to));
		}

		private void OnRangeChanged()
		{
			ReportDateRange range = DateRange;
			_dtpFrom.Enabled = _dtpTo.Enabled = range == ReportDateRange.SelectedPeriod;
			// All dates are not copied, since MinValue and MaxValue lie outside the range a
			// DateTimePicker accepts. _updating keeps OnDatesChanged from reacting to these
			// copies.
			if (range != ReportDateRange.SelectedPeriod && range != ReportDateRange.AllDates)
			{
				DatePeriod period = Period;
				_updating = true;
				_dtpFrom.Value = period.DateFrom;
				_dtpTo.Value = period.DateTo;
				_updating = false;
			}
			RaiseDateRangeChanged();
		}

		private void OnDatesChanged()
		{
			// Picker edits count only under SelectedPeriod, and only when they do not come from
			// OnRangeChanged.
			if (!_updating && DateRange == ReportDateRange.SelectedPeriod)
				RaiseDateRangeChanged();
		}

		private void RaiseDateRangeChanged()
		{
			if (DateRangeChanged != null)
				DateRangeChanged(this, new DateRangeEventArgs(Period));
		}

		private class RangeItem
		{
			public RangeItem(ReportDateRange range)
			{
				Range = range;
			}

			public ReportDateRange Range { get; private set; }

			public override string ToString()
			{
				// Shows the range's localized name, looked up by its enum name.
				return Globalizator.GetString(typeof(DayNavigator), Range.ToString());
			}
		}
	}
}
