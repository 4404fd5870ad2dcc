/*
 * Event argument types that ServerProcessing raises when a submission succeeds or fails. Each
 * constructor fills one field and leaves the others null. For a WebException, ServerProcessing
 * uses the FailureInfo constructor, and for other exceptions it uses the string one. Handlers
 * therefore have to check both FailureInformation and Message.
 */
using System;

namespace ALBEZO.TALDANEX.UIHelper
{
	/// <summary>
	/// Summary description for ProcessingFailedEvent.
	/// </summary>
	public class ProcessingFailedEvent:EventArgs 
	{
		private FailureInfo failureInfo;
		private string message;
		private Exception exception;

		public ProcessingFailedEvent()
		{
		}

		public ProcessingFailedEvent(string str)
		{
			message = str;
		}

		public ProcessingFailedEvent(FailureInfo failure)
		{
			failureInfo = failure;
		}
		public ProcessingFailedEvent(Exception ex)
		{
			exception = ex;
		}
		public FailureInfo  FailureInformation
		{
			get
			{
				return failureInfo;
			}
			set
			{
				failureInfo = value;
			}
		}

		public string Message
		{
			get
			{
				return message;
			}
		}
		
		public Exception FailureException
		{
			get
			{
				return exception;
			}
		}

	}


	/// <summary>
	/// Summary description for ProcessingCompletedEvent.
	/// </summary>
	public class ProcessingCompletedEvent:EventArgs 
	{
		private string message;
		private object _object;
		
		public ProcessingCompletedEvent(){}
		/// <summary>
		/// A string argument binds to the more specific string constructor, so ArgsObject stays
		/// null and Message is set. For example, ServerProcessing's "Your message was sent
		/// successfully".
		/// </summary>
		public	ProcessingCompletedEvent (object argsObject)
		{
			_object= argsObject;
		}
		public ProcessingCompletedEvent(string str)
		{
			message = str;
		}

		public string Message
		{
			get
			{
				return message;
			}
		}

		public object ArgsObject
		{
			get{return _object;}
		}
	}
}
