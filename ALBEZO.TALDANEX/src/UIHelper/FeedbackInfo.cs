/*
 * Read-only bundle of product, contact and description values that ServerProcessing reads when it
 * submits feedback to the web service.
 */
namespace ALBEZO.TALDANEX.UIHelper
{
	/// <summary>
	/// Summary description for FeedbackInfo.
	/// </summary>
	public class FeedbackInfo
	{
		private string _productname;
		private string _email;
		/// <summary>
		/// ServerProcessing passes these in the order product, email, last name, first name,
		/// description, so the last name comes before the first name.
		/// </summary>
		private string _firstname;
		private string _lastname;
		private string _description;

		public FeedbackInfo (string productName, string email, string firstName, string lastName, string description)
		{
			_productname = productName;
			_email= email;
			_firstname = firstName;
			_lastname = lastName;
			_description = description;
		}

		public string ProductName
		{
			get{return _productname;}
		}
		
		public string Email
		{
			get{return _email;}
		}
		
		public string FirstName
		{
			get{return _firstname;}
		}

		public string LastName
		{
			get{return _lastname;}
		}

		public string Description
		{
			get{return _description;}
		}
	}
}
