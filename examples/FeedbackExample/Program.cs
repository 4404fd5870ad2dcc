// Example for the feedback forms (ALBEZO.TALDANEX): with no argument it shows FeedbackForm, with "uninstall"
// UninstallReasonForm. Each sends through ALBEZO.TALDANEX's own code to the feedback service that the
// FeedbackServiceUrl setting of FeedbackExample.exe.config names (stubs/FeedbackService on
// 127.0.0.1:8090).
using System;
using System.Windows.Forms;
using ALBEZO.TALDANEX.ClientForms;

public static class Program
{
	[STAThread]
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "uninstall")
		{
			new UninstallReasonForm().ShowForm();
			// The form hides once the survey is on its way and tells no more; an uninstaller
			// goes on meanwhile, this example waits a moment for the answer.
			System.Threading.Thread.Sleep(3000);
		}
		else
			new FeedbackForm().ShowDialog();
	}
}
