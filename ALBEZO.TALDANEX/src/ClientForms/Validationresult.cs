/*
 * Read-only pair of a validity flag and an error message, both fixed by the constructor.
 */
namespace ALBEZO.TALDANEX.ClientForms
{
	public class Validationresult
	{
		private bool _isvalid;
		private string _errormessage;

		public Validationresult(bool isvalid, string errormessage)
		{
			_isvalid = isvalid;
			_errormessage = errormessage;
		}
		public string Errormessage
		{
			get{return _errormessage;}
		}

		public bool Isvalid
		{
			get{return _isvalid;}
		}
	}
}
