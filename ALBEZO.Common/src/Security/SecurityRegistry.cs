using System;
using System.Linq;
using Microsoft.Win32;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Common.Security
{
	/// <summary>
	/// Wrapper for security keys from Registry
	/// </summary>
	public class SecurityRegistry
	{
		// Registry key for all ALBEZO settings
		private const string ALBEZO_REGISTRY_KEY = "Software\\RenmeVio\\ALBEZO";
		// Registry key for connection string
		private const string ALBEZO_CONN_STR_REGISTRY_KEY = @"Software\RenmeVio\ALBEZO\Access\DB ver.6.1";
		// Key name for connection string
		private const string CONNECTION_STRING_KEY_VALUE = "ConnectionString";
		// Key name for user login and password
		private const string USER_LOGIN_KEY_VALUE = "Login";
		private const string USER_PASSW_KEY_VALUE = "Password";
		// Key name for FirstRun
		private const string FIRST_RUN_KEY_VALUE = "FirstRun";


		/// <summary>
		/// Reads user account from registry
		/// </summary>
		/// <param name="account"></param>
		public static bool ReadUserAccount(string[] account)
		{
			// The caller supplies an array with at least two slots, which is filled in place: [0]
			// login, [1] password. A missing value reads as an empty string.
			RegistryKey UserAccountReg = Registry.CurrentUser.OpenSubKey(ALBEZO_REGISTRY_KEY);

			if (UserAccountReg == null)
			{
				return false;
			}
			else
			{
				account[0] = UserAccountReg.GetValue(USER_LOGIN_KEY_VALUE, "").ToString();
				account[1] = UserAccountReg.GetValue(USER_PASSW_KEY_VALUE, "").ToString();
				UserAccountReg.Close();
			}

			// Returns true only when a non-empty login is stored. A password without a login still
			// counts as no saved account.
			return account[0] != string.Empty;
		}

		/// <summary>
		/// Writes user account to registry
		/// </summary>
		/// <param name="account"></param>
		public static void WriteUserAccount(string[] account)
		{
			// The key is opened writable and created when missing, so the first save works on a
			// fresh profile.
			RegistryKey UserAccountReg = Registry.CurrentUser.OpenSubKey(ALBEZO_REGISTRY_KEY, true);

			//открываем или создаем ключ
			if (UserAccountReg == null)
				UserAccountReg = Registry.CurrentUser.CreateSubKey(ALBEZO_REGISTRY_KEY);

			//Записиваем параметры
			UserAccountReg.SetValue(USER_LOGIN_KEY_VALUE, account[0]);
			UserAccountReg.SetValue(USER_PASSW_KEY_VALUE, account[1]);
			//write off
			UserAccountReg.Flush();
			UserAccountReg.Close();
		}

		/// <summary>
		/// Deletes user account from registry
		/// </summary>
		public static void DeleteUserAccount()
		{
			RegistryKey UserAccountReg = Registry.CurrentUser.OpenSubKey(ALBEZO_REGISTRY_KEY, true);

			// Nothing to clear when the key was never created. Values are blanked rather than
			// removed, so ReadUserAccount then returns false.
			if (UserAccountReg == null)
				return;

			//Записиваем параметры
			UserAccountReg.SetValue(USER_LOGIN_KEY_VALUE, "");
			UserAccountReg.SetValue(USER_PASSW_KEY_VALUE, "");

			UserAccountReg.Flush();
			UserAccountReg.Close();
		}

		/// <summary>
		/// Saves FirstRun value to registry
		/// </summary>
		/// <param name="firstRunValue"></param>
		public static void WriteFirstRun(bool firstRunValue)
		{
			RegistryKey currRegKey = Registry.CurrentUser.OpenSubKey(ALBEZO_REGISTRY_KEY, true);

			//open or create key
			if (currRegKey == null)
				currRegKey = Registry.CurrentUser.CreateSubKey(ALBEZO_REGISTRY_KEY);

			if (currRegKey != null)
			{
				//Save FirstRun parameters
				currRegKey.SetValue(FIRST_RUN_KEY_VALUE, firstRunValue);
				//write off
				currRegKey.Flush();
				currRegKey.Close();
			}
		}

		/// <summary>
		/// Reads if FirstRun = true
		/// </summary>
		public static bool IsFirstRun()
		{
			RegistryKey UserAccountReg = Registry.CurrentUser.OpenSubKey(ALBEZO_REGISTRY_KEY);
			if (UserAccountReg == null)
			{
				// With no key, or no FirstRun value (as after WriteUserAccount alone), the program
				// counts as on its first run.
				return true;
			}

			var res = UserAccountReg.GetValue(FIRST_RUN_KEY_VALUE, true);
			UserAccountReg.Close();

			// SetValue stores a bool as its text form, "True" or "False", which Convert.ToBoolean
			// parses back.
			return Convert.ToBoolean(res);
		}



		/// <summary>
		/// Reads connection string from Registry
		/// </summary>
		public static string ReadConnectionString()
		{
			// The connection string is per machine, under LocalMachine in its own versioned key,
			// apart from the per-user ALBEZO key. Null is returned when the key or value is missing
			// or the value is not a string.
			RegistryKey ConnStrReg = Registry.LocalMachine.OpenSubKey(ALBEZO_CONN_STR_REGISTRY_KEY, false);
			if (ConnStrReg != null)
			{
				var x = ConnStrReg.GetValue(CONNECTION_STRING_KEY_VALUE);
				return x as string;
			}
			else
				return null;
		}

		/// <summary>
		/// Writes new connection string to Registry
		/// </summary>
		/// <param name="newConnectionString"></param>
		public static void WriteConnectionString(string newConnectionString)
		{
			// CreateSubKey opens the key or creates it. Writing under LocalMachine needs rights
			// the running process may not hold.
			RegistryKey ConnStrReg = Registry.LocalMachine.CreateSubKey(ALBEZO_CONN_STR_REGISTRY_KEY);

			if (ConnStrReg != null)
			{
				//write new connection string
				ConnStrReg.SetValue(CONNECTION_STRING_KEY_VALUE, newConnectionString, RegistryValueKind.String);
			}
		}
	}
}
