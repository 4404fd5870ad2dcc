using System.ComponentModel;

namespace ALBEZO.Controls.ItemsOperations
{
	/// <summary>
	/// Why an item of a group operation failed; Cancel stops the operation.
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
