/*
 * Shows a fixed dialog with the program name and version, and either "Licensed" or the trial's
 * installation date.
 */
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Common.Security;

namespace ALBEZO.GUI
{
	/// <summary>
	/// The program's name and version, and the licence it runs under.
	/// </summary>
	public class AboutForm : Form
	{
		public AboutForm()
		{
			Label label = new Label();
			// "Licensed" appears only when a licence exists and its _isOK flag is set; otherwise
			// the installation date follows "Trial until".
			label.Text = ApplicationInfo.EasyTimeTrackingWithVersion + "\n\n" + (SecurityHelper.Licence != null && SecurityHelper.Licence._isOK
				? "Licensed" : "Trial until " + SecurityHelper.Licence.InstallationDate.ToShortDateString());
			label.Location = new Point(12, 12);
			label.Size = new Size(300, 60);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(237, 80);
			Controls.Add(label);
			Controls.Add(ok);
			// Pressing Enter clicks OK, which closes the dialog with DialogResult.OK.
			AcceptButton = ok;
			ClientSize = new Size(324, 115);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "About";
		}
	}
}
