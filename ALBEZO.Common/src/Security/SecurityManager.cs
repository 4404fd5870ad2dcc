using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Common.Security
{
	/// <summary>
	/// The edition this program is and the access rules read from the SystemVersionSecurity and
	/// SystemModuleSecurity attributes of modules and pages.
	/// </summary>
	public class SecurityManager
	{
		private const Versions CurrentVersion = Versions.Pro;

		public static Versions GetCurrentVersion()
		{
			return CurrentVersion;
		}

		public static bool IsProVersion()
		{
			return GetCurrentVersion() == Versions.Pro;
		}

		/// <summary>
		/// A type is granted when it names no edition or names the current one, and names no role
		/// or the current user's role.
		/// </summary>
		public static bool IsAccessGranted(Type type)
		{
			object[] versions = type.GetCustomAttributes(typeof(SystemVersionSecurityAttribute), false);
			bool versionGranted = versions.Length == 0;
			foreach (SystemVersionSecurityAttribute attribute in versions)
				versionGranted |= attribute.Access == GetCurrentVersion();

			object[] roles = type.GetCustomAttributes(typeof(SystemModuleSecurityAttribute), false);
			bool roleGranted = roles.Length == 0;
			foreach (SystemModuleSecurityAttribute attribute in roles)
				roleGranted |= NavigationHelper.CurrentUser != null && attribute.Access == NavigationHelper.CurrentUser.RoleId;

			return versionGranted && roleGranted;
		}
	}
}
