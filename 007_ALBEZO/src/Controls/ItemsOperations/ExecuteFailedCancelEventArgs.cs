using System.ComponentModel;

namespace ALBEZO.Controls.ItemsOperations
{
	/// <summary>
	/// Why a group operation failed on an item; Cancel, set when the user stops the operation,
	/// skips the remaining items.
	/// </summary>
	public class ExecuteFailedCancelEventArgs : CancelEventArgs
	{
		public ExecuteFailedCancelEventArgs(string message)
		{
			Message = message;
		}

		public string Message { get; private set; }
	}
}
