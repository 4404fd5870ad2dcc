using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ALBEZO.Common
{
	/// <summary>
	/// Runs the database utility (DbUtility.exe in the program folder) with the given command line
	/// and waits for it. True when it succeeded; otherwise its error text is shown to the user.
	/// </summary>
	public static class DbUtilityRunner
	{
		public const string UtilityFileName = "DbUtility.exe";

		public static bool Run(string args)
		{
			return Run(null, args);
		}

		public static bool Run(IWin32Window owner, string args)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(NavigationHelper.WorkingFolder, UtilityFileName), args);
			startInfo.UseShellExecute = false;
			startInfo.CreateNoWindow = true;
			startInfo.RedirectStandardError = true;
			using (Process process = Process.Start(startInfo))
			{
				string error = process.StandardError.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode == 0)
					return true;
				MessageBox.Show(owner, error, UtilityFileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
	}
}
