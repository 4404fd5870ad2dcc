/*
 * Mutable record of a failed server call, holding a message, an alert kind and the web exception,
 * each filled through its setter after construction.
 */
using System;
using System.Net;

namespace ALBEZO.TALDANEX.UIHelper
{
	/// <summary>
	/// Information about ALBEZO.TALDANEX processing failure
	/// </summary>
	/// 
	public class FailureInfo
	{
		/// <summary>
		/// Type of alert
		/// </summary>
		public enum AlertType
		{
			Port,
			None
		}
		
		private string _message; 
		/// <summary>
		/// ServerProcessing fills only WebServiceException, so Message stays null and Alert keeps
		/// its default of Port, the enum's first member.
		/// </summary>
		private AlertType _alert;
		private WebException _webServiceException;

		public FailureInfo(){}

		public String Message
		{
			get
			{
				return _message;
			}
			set
			{
				_message = value;
			}
		}

		public AlertType Alert
		{
			get
			{
				return _alert;
			}
			set
			{
				_alert = value;
			}
		}

		public WebException WebServiceException
		{
			get
			{
				return _webServiceException;
			}
			set
			{
				_webServiceException = value;
			}
		}
	}
}
