/*
 * Holds options for a detailed timesheet report: a GroupIST value plus two inclusion flags, both
 * false until set.
 */
namespace ALBEZO.Reports
{
	public class DetailedTimesheetReport : Report
	{
		public DetailedTimesheetReport()
		{
		}

		# region Members
		private		GroupIST	_subTotals;
		private		bool		isTimeIncluded		= false;
		private		bool		isUserNameIncluded	= false;
		#endregion

		#region Properties
		public GroupIST Group
		{
			get { return _subTotals;	}
			set	{ _subTotals	= value; }
		}
		public bool IsTimeIncluded
		{
			set { isTimeIncluded = value; }
			get { return isTimeIncluded; }
		}
		public bool IsUserNameIncluded
		{
			set { isUserNameIncluded = value; }
			get { return isUserNameIncluded; }
		}
		#endregion

		/// <summary>
		/// Assigns the same field as the Group setter, so the last call by either path wins.
		/// </summary>
		public void SetGroup( GroupIST group )
		{
			_subTotals = group;
		}

	}
}
