namespace ALBEZO.Common
{
	/// <summary>
	/// States for Timer
	/// </summary>
	public enum TimerStates
	{
		/// <summary>
		/// Timer is started
		/// </summary>
		Started = 0, 
		/// <summary>
		/// Timer is paused
		/// </summary>
        Paused = 1, 
		/// <summary>
		/// Timer is paused and currently in Form-To mode
		/// </summary>
		PausedFormTo = 2,
		/// <summary>
		/// Timer is stoped
		/// </summary>
		Stoped = 3,
		/// <summary>
		/// Timer has been automatically stopped, work time is in the duration mode
		/// </summary>
		BeforeStopedDuration = 4,
		/// <summary>
		/// Timer has been automatically stopped, work time is in the FormTo mode
		/// </summary>
		BeforeStopedFromTo = 5
	}
}
