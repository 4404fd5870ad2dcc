namespace ALBEZO.Common
{
	/// <summary>
	/// EntryMode is used in time entries management (like TimeEntryPage).
	/// </summary>
	public enum EntryMode
	{
		/// <summary>
		/// Via "from-to" mode
		/// </summary>
		FromTo = 0,
		/// <summary>
		/// Via "duration" mode
		/// </summary>
		Duration = 1,
		Duaration = Duration,
		TimeValueExpression = FromTo
	}
}
