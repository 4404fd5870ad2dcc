/*
 * Static checks for form controls: Fieldisvalid runs a ControlValidator delegate and sets or
 * clears the control's ErrorProvider message to match the result.
 */
using System;
using System.Windows.Forms;


namespace ALBEZO.TALDANEX.ClientForms
{
	/// <summary>
	/// Summary description for FormValidator.
	/// </summary>
	public sealed class FormValidator
	{
		private FormValidator()
		{
		}
		
		
		public delegate bool ControlValidator(System.Windows.Forms.Control control);
		public static bool Fieldisvalid(System.Windows.Forms.ErrorProvider errnotifier,
			System.Windows.Forms.Control control,
			string errmessage,ControlValidator validator)
		{
			bool result = false;
			if (validator(control) == false)
			{
				errnotifier.SetError(control,errmessage);
				result = false;
			}
			else
			{
				// An empty error string clears the icon left by an earlier failure.
				errnotifier.SetError(control,"");
				result = true;
			}
			return result;
		}
		
		public static bool Hastextvalidator(System.Windows.Forms.Control control)
		{
			// Whitespace-only text such as "   " fails after Trim.
			return control.Text.Trim().Length > 0;
		}
		
		public static bool Isnumericvalidator()
		{			
			return true;
		}
		public static bool Isemailvalidator(System.Windows.Forms.Control control)
		{
			// Only looks for an @ anywhere, so "a@" passes while "abc" and empty text fail.
			if (control.Text.Length > 0)
				return control.Text.IndexOf("@",0,control.Text.Length) >= 0;
			else return false;
		}

	}
}
