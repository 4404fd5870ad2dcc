/*
 * Dialog for editing the company details through an embedded CompanyInfoPage, with a check box
 * that decides whether it opens again at activation. The constructor lays out the page, the check
 * box and the buttons, then loads the page's settings. Only OK writes anything back: it saves the
 * page, copies the check box into the application settings, saves them and closes with OK. Cancel
 * closes through the DialogResult on its button, so nothing is saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.Modules.Invoices.Controls.SettingsPage;
using ALBEZO.Modules.Invoices.Properties;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Forms
{
	/// <summary>
	/// The company details printed on invoices, shown when the invoices open until "show at
	/// start" is unchecked.
	/// </summary>
	public class CompanyInfoForm : Form
	{
		private readonly CompanyInfoPage _companyInfoPage = new CompanyInfoPage();
		private readonly CheckBox _chkShowAtActivation = new CheckBox();
		private readonly Button _btnOK = new Button();
		private readonly Button _btnCancel = new Button();

		public CompanyInfoForm()
		{
			Text = GetString("FormCaption");
			_companyInfoPage.Location = new Point(0, 0);
			_chkShowAtActivation.Text = GetString("ShowAtActivation");
			_chkShowAtActivation.SetBounds(12, 218, 260, 20);
			// The box starts from the stored setting, so unchecking it and pressing OK stops the
			// form from opening at activation.
			_chkShowAtActivation.Checked = Settings.Default.ShowCompanuInfoAtActiovation;
			_btnOK.Text = GetString("OK");
			_btnOK.SetBounds(212, 244, 75, 23);
			_btnCancel.Text = GetString("Cancel");
			_btnCancel.SetBounds(293, 244, 75, 23);
			_btnCancel.DialogResult = DialogResult.Cancel;
			_btnOK.Click += _btnOK_Click;
			Controls.AddRange(new Control[] { _companyInfoPage, _chkShowAtActivation, _btnOK, _btnCancel });
			// Enter triggers _btnOK_Click and Escape presses Cancel, so both keys take the same
			// paths as the buttons.
			AcceptButton = _btnOK;
			CancelButton = _btnCancel;
			ClientSize = new Size(380, 279);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			_companyInfoPage.LoadSettings();
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(CompanyInfoForm), name);
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			_companyInfoPage.SaveSettings();
			Settings.Default.ShowCompanuInfoAtActiovation = _chkShowAtActivation.Checked;
			// Settings.Default.Save runs only after the page and the check box have both stored
			// their values, so the check box change is persisted in this write.
			Settings.Default.Save();
			// Setting DialogResult closes the modal form with OK; Cancel needs no handler because
			// its button already carries DialogResult.Cancel.
			DialogResult = DialogResult.OK;
		}
	}
}
