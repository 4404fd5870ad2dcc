using System.Data;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A task's time entries (one table) with the task and its category, for its time entry page.
	/// </summary>
	public class TimeEntryInfo : ViewInfo
	{
		public DataSet AllTimeEntries { get; set; }

		public Task ParentTask { get; set; }

		public int CategoryID { get; set; }
	}
}
