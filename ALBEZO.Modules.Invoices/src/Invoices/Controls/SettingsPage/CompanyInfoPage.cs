/*
 * Shows the company details and logo path from CompanyInfoService.Instatce and writes them back
 * through CompanyInfoService.Save. The rows sit on a 28-pixel grid. LoadSettings and SaveSettings
 * copy between the controls and that shared object, then call the base implementation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common.Security;
using ALBEZO.GUI.SettingsPages;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Controls.SettingsPage
{
	/// <summary>
	/// Preferences page: the company details and logo printed on invoices.
	/// </summary>
	[OptionsPageDescription("Invoices", "Company info", "Invoices_CompanyInfo")]
	[SystemModuleSecurity(Roles.Manager)]
	[SystemVersionSecurity(Versions.Professional)]
	public class CompanyInfoPage : OptionsPageBase
	{
		private readonly TextBox _txtCompanyName = new TextBox();
		private readonly TextBox _txtInfo = new TextBox();
		private readonly TextBox _txtFax = new TextBox();
		private readonly CheckBox _chkIncludeFax = new CheckBox();
		private readonly TextBox _txtLogoPath = new TextBox();
		private readonly Button _btnBrowse = new Button();

		public CompanyInfoPage()
		{
			// Row numbers are grid positions, not a count. The Info box is 80 pixels high (y 31 to
			// 111), so Fax moves to row 4 (y 115), the checkbox takes row 5 (y 140) and Logo row 6
			// (y 171).
			AddRow("CompanyName", _txtCompanyName, 0, 20);
			AddRow("Info", _txtInfo, 1, 80);
			AddRow("Fax", _txtFax, 4, 20);
			AddRow("Logo", _txtLogoPath, 6, 20);
			_txtInfo.Multiline = true;
			_chkIncludeFax.Text = GetString("IncludeFax");
			_chkIncludeFax.SetBounds(110, 5 * 28, 250, 20);
			// Narrows the logo box set by AddRow from 255 to 220 pixels, so it ends at x 330 and
			// leaves room for the browse button at x 335.
			_txtLogoPath.Width = 220;
			_btnBrowse.Text = "...";
			_btnBrowse.SetBounds(335, 6 * 28 + 2, 30, 22);
			_btnBrowse.Click += _btnBrowse_Click;
			Controls.AddRange(new Control[] { _chkIncludeFax, _btnBrowse });
			Size = new Size(380, 210);
		}

		private void AddRow(string caption, TextBox textBox, int row, int height)
		{
			Label label = new Label();
			label.Text = GetString(caption);
			// Labels sit 3 pixels lower than their text boxes so they line up with the text.
			label.SetBounds(3, row * 28 + 6, 104, 20);
			textBox.SetBounds(110, row * 28 + 3, 255, height);
			Controls.Add(label);
			Controls.Add(textBox);
		}

		private static string GetString(string name)
		{
			return Globalizator.GetString(typeof(CompanyInfoPage), name);
		}

		public override void LoadSettings()
		{
			CompanyInfo info = CompanyInfoService.Instatce;
			_txtCompanyName.Text = info.CompanyName;
			_txtInfo.Text = info.Info;
			_txtFax.Text = info.CompanyFax;
			_chkIncludeFax.Checked = info.IncluceFax;
			_txtLogoPath.Text = info.LogoPath;
			base.LoadSettings();
		}

		public override void SaveSettings()
		{
			CompanyInfo info = CompanyInfoService.Instatce;
			info.CompanyName = _txtCompanyName.Text;
			info.Info = _txtInfo.Text;
			info.CompanyFax = _txtFax.Text;
			info.IncluceFax = _chkIncludeFax.Checked;
			info.LogoPath = _txtLogoPath.Text;
			CompanyInfoService.Save(info);
			base.SaveSettings();
		}

		private void _btnBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Images (*.bmp;*.gif;*.jpg;*.png)|*.bmp;*.gif;*.jpg;*.jpeg;*.png|All files (*.*)|*.*";
				// Only a confirmed choice replaces the path; the file itself is not read here.
				if (dialog.ShowDialog(this) == DialogResult.OK)
					_txtLogoPath.Text = dialog.FileName;
			}
		}
	}
}
