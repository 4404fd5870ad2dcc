using System;
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.Properties;

namespace ALBEZO.Controls.Filters
{
	/// <summary>
	/// The choices of a filter and the one chosen (null: all).
	/// </summary>
	public class ListFilterValue<T> where T : class
	{
		public List<T> Values { get; set; }

		public T SelectedValue { get; set; }
	}

	public class CustomerFilterValue : ListFilterValue<Customer>
	{
	}

	public class ProjectFilterValue : ListFilterValue<Project>
	{
	}

	public class TaskFilterValue : ListFilterValue<Task>
	{
	}

	/// <summary>
	/// Yes, no, or null for both.
	/// </summary>
	public class BooleanFilterValue
	{
		public bool? SelectedValue { get; set; }
	}

	/// <summary>
	/// The users to choose from and the users chosen.
	/// </summary>
	public class UserFilterValue
	{
		public List<User> Values { get; set; }

		public List<User> SelectedValues { get; set; }
	}

	/// <summary>
	/// The ranges of days a date range filter offers.
	/// </summary>
	public enum DateRangeKind
	{
		Today,
		Yesterday,
		ThisWeek,
		LastWeek,
		ThisMonth,
		LastMonth,
		ThisYear,
		LastYear,
		Custom
	}

	/// <summary>
	/// The range of days chosen in a date range filter: a named range counted from today, or the
	/// custom days DateFrom to DateTo.
	/// </summary>
	public class DateRangeFilterValue
	{
		public DateRangeFilterValue()
		{
			SelectedRange = DateRangeKind.ThisWeek;
			DateFrom = DateTime.Today;
			DateTo = DateTime.Today;
		}

		public DateRangeKind SelectedRange { get; set; }

		public DateTime DateFrom { get; set; }

		public DateTime DateTo { get; set; }

		/// <summary>
		/// The days of the range as of the given day; weeks begin on the configured first day.
		/// </summary>
		public DatePeriod GetPeriod(DateTime today)
		{
			today = today.Date;
			DateTime weekStart = today.AddDays(-(((int)today.DayOfWeek - (int)MainSettings.Default.DayOfWeekStart + 7) % 7));
			DateTime monthStart = new DateTime(today.Year, today.Month, 1);
			switch (SelectedRange)
			{
				case DateRangeKind.Today:
					return new DatePeriod(today, today);
				case DateRangeKind.Yesterday:
					return new DatePeriod(today.AddDays(-1), today.AddDays(-1));
				case DateRangeKind.ThisWeek:
					return new DatePeriod(weekStart, weekStart.AddDays(6));
				case DateRangeKind.LastWeek:
					return new DatePeriod(weekStart.AddDays(-7), weekStart.AddDays(-1));
				case DateRangeKind.ThisMonth:
					return new DatePeriod(monthStart, monthStart.AddMonths(1).AddDays(-1));
				case DateRangeKind.LastMonth:
					return new DatePeriod(monthStart.AddMonths(-1), monthStart.AddDays(-1));
				case DateRangeKind.ThisYear:
					return new DatePeriod(new DateTime(today.Year, 1, 1), new DateTime(today.Year, 12, 31));
				case DateRangeKind.LastYear:
					return new DatePeriod(new DateTime(today.Year - 1, 1, 1), new DateTime(today.Year - 1, 12, 31));
				default:
					return new DatePeriod(DateFrom.Date, DateTo.Date);
			}
		}
	}

	/// <summary>
	/// The date range of the time and expense logs: this week at first.
	/// </summary>
	public class LogDateRangeFilterValue : DateRangeFilterValue
	{
	}

	/// <summary>
	/// The date range of the invoice list: this week at first.
	/// </summary>
	public class InvoiceDateRangeFilterValue : DateRangeFilterValue
	{
	}
}
