using System;

namespace ALBEZO.Common
{
	/// <summary>
	/// What the restore and import dialogs show of a database file (DBService.CreateDBInfo): its
	/// version, location and connection string, modified and install dates, counts of users, time
	/// entries and expenses, and the state of the licence beside it.
	/// </summary>
	public class DBRestoreInfo
	{
		public string DBVersion { get; set; }
		public string DBLocation { get; set; }
		public string DBConnectionString { get; set; }
		public DateTime DBModificationDate { get; set; }
		public DateTime DBInstallDate { get; set; }
		public int UserCount { get; set; }
		public int TimeEntryCount { get; set; }
		public int ExpensesCount { get; set; }
		public string LicenseStatusText { get; set; }
		public bool LicenseStatusValue { get; set; }
	}
}
