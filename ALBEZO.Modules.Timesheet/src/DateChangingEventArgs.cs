/*
 * Adds a Cancel flag so a subscriber can veto a pending date change.
 */
namespace ALBEZO.Modules.Timesheet
{
	public class DateChangingEventArgs : DateChangedEventArgs
	{
		public bool Cancel { get; set; }
	}
}
