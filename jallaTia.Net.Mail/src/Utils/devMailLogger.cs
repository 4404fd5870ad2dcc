using System;
using System.Diagnostics;

namespace jallaTia.Net.Mail.Utils
{
	/// <summary>
	/// Library-wide settings for the licensing trace and the licence file to look in first.
	/// </summary>
	public class devMailLogger
	{
		/// <summary>
		/// When set, the licence provider traces its search.
		/// </summary>
		public static bool LogLicensing = false;

		/// <summary>
		/// Full path of a licence file the provider reads before its other sources.
		/// </summary>
		public static string devMailLicenseFile = null;

		public static void WriteToLog(string format, params object[] args)
		{
			Trace.WriteLine(string.Format(format, args));
		}
	}
}
