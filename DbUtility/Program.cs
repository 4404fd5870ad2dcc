using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using ALBEZO.Common.Security;

namespace ALBEZO.DbUtility
{
	/// <summary>
	/// The database utility the program starts through DbUtilityRunner, for what may need more
	/// rights than the program has:
	///   /s "connection string" /o ChangeConnectionString  records the connection string;
	///   /p database file /id user SID /o PermissionUpgrade  lets that user modify the file.
	/// Exit code 0 on success; otherwise the error goes to standard error.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			try
			{
				Dictionary<string, string> options = ReadOptions(args);
				string operation;
				options.TryGetValue("/o", out operation);
				switch (operation)
				{
					case "ChangeConnectionString":
						SecurityRegistry.WriteConnectionString(options["/s"]);
						break;
					case "PermissionUpgrade":
						SecurityIdentifier user = new SecurityIdentifier(options["/id"]);
						FileSecurity security = File.GetAccessControl(options["/p"]);
						security.AddAccessRule(new FileSystemAccessRule(user, FileSystemRights.Modify | FileSystemRights.Write, AccessControlType.Allow));
						File.SetAccessControl(options["/p"], security);
						break;
					default:
						throw new ArgumentException("Unknown operation: " + operation);
				}
				return 0;
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex.Message);
				return 1;
			}
		}

		/// <summary>
		/// Each switch takes the words up to the next switch, so an unquoted path with spaces
		/// stays whole.
		/// </summary>
		private static Dictionary<string, string> ReadOptions(string[] args)
		{
			Dictionary<string, string> options = new Dictionary<string, string>();
			string name = null;
			foreach (string arg in args)
			{
				if (arg == "/s" || arg == "/o" || arg == "/p" || arg == "/id")
				{
					name = arg;
					options[name] = null;
				}
				else if (name != null)
				{
					options[name] = options[name] == null ? arg : options[name] + " " + arg;
				}
			}
			return options;
		}
	}
}
