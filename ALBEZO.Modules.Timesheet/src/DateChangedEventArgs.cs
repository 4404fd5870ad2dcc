/*
 * Carries the month, week and day selected in the calendar.
 */
using System;

namespace ALBEZO.Modules.Timesheet
{
	public class DateChangedEventArgs : EventArgs
	{
		public Month Month { get; set; }
		public Week Week { get; set; }
		public Day Day { get; set; }
	}
}
