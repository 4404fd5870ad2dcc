
/*
 * Holds one log message together with its severity level. Both values can still be changed after
 * construction.
 */
namespace ALBEZO.Plugins.Synchronization
{
	#region LogItem
	
	internal class LogItem
	{
		private MessageLevel _messageLevel;
		private string _message;

		#region Constructors

		/// <summary>
		/// Chains to the two-argument constructor, so a message given without a level is logged at
		/// MessageLevel.Message.
		/// </summary>
		public LogItem(string message) : this(message, MessageLevel.Message)
		{
			
		}
		
		/// <summary>
		/// Stores both values as given, with no null check on the message.
		/// </summary>
		public LogItem(string message, MessageLevel messageLevel)
		{
			_message = message;
			_messageLevel = messageLevel;
		}
		
		#endregion
		
		#region Properties

		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}
		
		public MessageLevel Level
		{
			get { return _messageLevel; }
			set { _messageLevel = value; }
		}

		#endregion
	}
	
	#endregion
}
