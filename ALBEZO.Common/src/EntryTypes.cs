namespace ALBEZO.Common
{
	/// <summary>
	/// Entry Types
	/// </summary>
	public enum EntryTypes
	{
		/// <summary>
		/// Manual entry
		/// </summary>
		Manual = 0,
		/// <summary>
		/// Entry by timer
		/// </summary>
		ByTimer = 1,
		NewEntry = Manual,
		CurrentEntry = ByTimer
	}
}
