using System;

namespace ALBEZO.Common
{
	/// <summary>
	/// A range of days; both ends are included when logs are filtered by it.
	/// </summary>
	public class DatePeriod
	{
		public DatePeriod(DateTime dateFrom, DateTime dateTo)
		{
			DateFrom = dateFrom;
			DateTo = dateTo;
		}

		public DateTime DateFrom { get; set; }

		public DateTime DateTo { get; set; }
	}
}
