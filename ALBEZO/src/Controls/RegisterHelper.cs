using System;
using System.IO;
using System.Windows.Forms;
using RenmeVio.ALBEZOLicensing;

namespace ALBEZO.Controls
{
	/// <summary>
	/// Installs a licence file the user picks: it is copied beside the database, where the
	/// licence is read at start-up, and checked there.
	/// </summary>
	public class RegisterHelper
	{
		public static readonly RegisterHelper Default = new RegisterHelper();

		/// <summary>
		/// True when the chosen licence verifies. With showResult the outcome is told in a message.
		/// </summary>
		public bool Register(DateTime installationDate, bool showResult, IWin32Window owner)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "ALBEZO license file|ALBEZO.config";
			if (dialog.ShowDialog(owner) != DialogResult.OK)
				return false;

			ALBEZOLicFile licence = new ALBEZOLicFile(installationDate);
			bool valid;
			try
			{
				File.Copy(dialog.FileName, licence.LicenseLocation, true);
				valid = licence.CheckLicense(null);
			}
			catch (Exception)
			{
				valid = false;
			}
			if (showResult)
				MessageBox.Show(owner, valid ? "The license is installed. Restart the program to apply it." : "The license file is not valid.", ALBEZO.Common.ApplicationInfo.ALBEZO);
			return valid;
		}
	}
}
