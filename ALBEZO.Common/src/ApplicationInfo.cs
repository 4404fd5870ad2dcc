/*
 * Gives the program's display names and the running assembly's version, and joins them into the
 * strings shown to the user; the names are read from VersionHelper when the class is first used.
 */
using System;
using System.Reflection;

namespace ALBEZO.Common
{
	/// <summary>
	/// The program's name and version as shown in titles, messages and reports.
	/// </summary>
	public class ApplicationInfo
	{
		public static string ALBEZO = VersionHelper.ALBEZOSmall;
		public static string EasyTimeTracking = VersionHelper.ALBEZO;

		public static string ApplicationName
		{
			get { return ALBEZO; }
		}

		public static Version AssemblyVersion
		{
			get { return typeof(ApplicationInfo).Assembly.GetName().Version; }
		}

		public static string Version
		{
			get { return AssemblyVersion.ToString(); }
		}

		public static string MinVersion
		{
			// Major and minor parts only, so version 5.0.1234.0 gives "5.0".
			get { return AssemblyVersion.ToString(2); }
		}

		public static string NameWithVersion
		{
			get { return ALBEZO + " " + Version; }
		}

		public static string EasyTimeTrackingWithVersion
		{
			get { return EasyTimeTracking + " " + Version; }
		}
	}
}
