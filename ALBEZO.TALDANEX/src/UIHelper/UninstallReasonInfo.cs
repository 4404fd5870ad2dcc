/*
 * Read-only name, e-mail and message for one uninstall survey, which ServerProcessing submits.
 */
namespace ALBEZO.TALDANEX.UIHelper
{
	/// <summary>
	/// Summary description for UninstallReasonInfo.
	/// </summary>
	public class UninstallReasonInfo
	{
		private string _message; 
		/// <summary>
		/// The constructor overwrites these empty-string initializers, so Name and Email hold
		/// whatever was passed, null included.
		/// </summary>
		private string _name = string.Empty;
		private string _email = string.Empty;
		
		public UninstallReasonInfo(string name, string email, string message)
		{
			_name = name;
			_email = email;
			_message = message;
		}

		public string Name
		{
			get{return _name;}
		}

		public string Email
		{
			get{return _email;}
		}

		public string Message
		{
			get{return _message;}
		}
	}
}
