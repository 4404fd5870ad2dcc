using System.Threading;

namespace ALBEZO.GUI
{
	/// <summary>
	/// Tells whether the program already runs for this user, through a named mutex that the first
	/// instance holds while it runs.
	/// </summary>
	public class ApplicationInstance
	{
		private static Mutex _mutex;

		/// <summary>
		/// True when another instance holds the mutex. With hold, this instance takes the mutex
		/// for its lifetime when it is the first.
		/// </summary>
		public static bool CheckIfExists(bool hold)
		{
			bool createdNew;
			Mutex mutex = new Mutex(hold, "ALBEZO.GUI.ApplicationInstance", out createdNew);
			if (createdNew && hold)
				_mutex = mutex;
			return !createdNew;
		}
	}
}
