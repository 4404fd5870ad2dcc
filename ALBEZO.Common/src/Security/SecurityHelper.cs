using System;
using Microsoft.Win32;
using RenmeVio.ALBEZOLicensing;

namespace ALBEZO.Common.Security
{
	/// <summary>
	/// The program's security state: the installation date that passwords are hashed with and the
	/// licence read at start-up.
	/// </summary>
	public class SecurityHelper
	{
		private const string ALBEZO_REGISTRY_KEY = "Software\\RenmeVio\\ALBEZO";
		private const string INSTALLATION_DATE_KEY_VALUE = "InstallationDate";

		private static DateTime? _installationDate;

		/// <summary>
		/// The licence of this installation; until a signed licence file verifies, it is the
		/// trial that ALBEZOLicFile gives from the installation date (_isOK false).
		/// </summary>
		public static ALBEZOLicFile Licence;

		/// <summary>
		/// Reads the licence file beside the database. A missing or unreadable file leaves the
		/// trial in force.
		/// </summary>
		public static void StartSecurity()
		{
			Licence = new ALBEZOLicFile(InstallationDate);
			try
			{
				Licence.CheckLicense(null);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The day of the first start, kept in the registry beside the other ALBEZO values; the
		/// first read records today.
		/// </summary>
		public static DateTime InstallationDate
		{
			get
			{
				if (_installationDate == null)
				{
					RegistryKey key = Registry.CurrentUser.CreateSubKey(ALBEZO_REGISTRY_KEY);
					object value = key.GetValue(INSTALLATION_DATE_KEY_VALUE);
					if (value == null)
					{
						value = DateTime.Today.Ticks.ToString();
						key.SetValue(INSTALLATION_DATE_KEY_VALUE, value);
					}
					key.Close();
					_installationDate = new DateTime(Convert.ToInt64(value));
				}
				return _installationDate.Value;
			}
		}
	}
}
