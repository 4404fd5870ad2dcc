/*
 * Declares a progress callback that takes text, a newline flag and a severity, plus the result
 * codes for a synchronization run.
 */
using dbc = ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices;

namespace ALBEZO.Plugins.EPSynchronizerNew
{
	public delegate void ShowProgressDelegate(string text, bool newline, MessageType mType);

	public enum MessageType
	{
		Normal = 0,
		Warning = 1,
		Error = 2
	}

	/// <summary>
	/// Explicit numeric values keep each code fixed even if members are reordered.
	/// </summary>
	public enum SyncResults
	{
		Success = 0,
		PartialSuccess = 1,
		UnsuportedVersion = 2,
		IncorectAccount = 3,
		UnsuportedError = 4
	}
}
