/*
 * Maps one TT_Users row to properties through column attributes, with UserId as the key and also
 * as the base entity's untyped ID. The parameterless constructor gives a new, enabled plain user
 * whose strings are empty. The full constructor sets every mapped field from its arguments.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A program user: one row of TT_Users. Password holds the hashed password.
	/// </summary>
	[TableMapping("TT_Users")]
	public class User : SynchronizableEntity
	{
		private Int32 _userId;

		#region Constructors

		public User()
		{
			DisplayName = String.Empty;
			Password = String.Empty;
			UserName = String.Empty;
			Email = String.Empty;
			// Roles.User is 2, and Employee and the other aliases of User have that same value.
			RoleId = Roles.User;
			IsEnabled = true;
		}

		/// <summary>
		/// Unlike TimeEntry's constructor, this one does not call this(), so null string arguments
		/// stay null rather than becoming empty.
		/// </summary>
		public User(String displayName, String password, Int32 userId, String userName, Roles roleId, String email,
			Boolean isEnabled, Decimal rate, String webLogin, String webPassword)
		{
			DisplayName = displayName;
			Password = password;
			_userId = userId;
			UserName = userName;
			RoleId = roleId;
			Email = email;
			IsEnabled = isEnabled;
			Rate = rate;
			WebLogin = webLogin;
			WebPassword = webPassword;
		}

		#endregion

		#region Public Properties

		[PrimaryKeyMapping("UserID")]
		public Int32 UserId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		[SimpleFieldMapping("DisplayName")]
		public String DisplayName { get; set; }

		[SimpleFieldMapping("Password")]
		public String Password { get; set; }

		[SimpleFieldMapping("UserName")]
		public String UserName { get; set; }

		/// <summary>
		/// The enum holds only 0, 1 and 2; every alias shares one of these values.
		/// </summary>
		[SimpleFieldMapping("RoleID")]
		public Roles RoleId { get; set; }

		[SimpleFieldMapping("Email")]
		public String Email { get; set; }

		[SimpleFieldMapping("Enabled")]
		public Boolean IsEnabled { get; set; }

		[SimpleFieldMapping("HourlyRate")]
		public Decimal Rate { get; set; }

		[SimpleFieldMapping("WebLogin")]
		public String WebLogin { get; set; }

		[SimpleFieldMapping("WebPassword")]
		public String WebPassword { get; set; }

		#endregion

		/// <summary>
		/// Lists show a user by display name.
		/// </summary>
		public override string ToString()
		{
			return DisplayName;
		}

		#region GetAsDomainObject
		public IDomainObject GetAsDomainObject()
		{
			return this as IDomainObject;
		}
		#endregion

		#region ID Definition
		public override object ID
		{
			get { return _userId; }
			// The cast unboxes, so only a boxed Int32 is accepted and any other type throws
			// InvalidCastException.
			set { _userId = (Int32)value; }
		}
		#endregion
	}
}
