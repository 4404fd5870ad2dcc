using System;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for CustomerToSaveEventArgs.
	/// </summary>
	public class CustomerToSaveEventArgs : EventArgs
	{
		/// <summary>
		/// Carries no data; only the event type distinguishes it.
		/// </summary>
		public CustomerToSaveEventArgs()
		{
		}
	}
}
