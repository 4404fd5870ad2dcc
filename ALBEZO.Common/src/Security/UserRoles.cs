/*
 * Maps each Roles value to a display name in a static Hashtable. The static constructor fills the
 * table once, before first use, and callers read it through UserRolesDescription.
 */
using System.Collections;

using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Common.Security
{
	/// <summary>
	/// Summary description for UserRoles.
	/// </summary>
	public sealed class UserRoles
	{	
		static UserRoles ()
		{	
			htTaskStatus = new Hashtable ();
			InitDescriptions ();
		}
		
		public static Hashtable UserRolesDescription
		{
			get {	return htTaskStatus;	}
		}
		//flags
		private static Hashtable htTaskStatus;
		private static void InitDescriptions ()
		{
			htTaskStatus.Add (Roles.Administrator,	"Administrator");
			htTaskStatus.Add (Roles.User,			"User");
		}
	}
}
