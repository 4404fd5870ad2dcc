/*
 * Offers a button that opens CustomizeForm on the customization held in Settings.Default.
 */
using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Security;
using ALBEZO.GUI.SettingsPages;
using ALBEZO.Modules.Invoices.Forms;
using ALBEZO.Modules.Invoices.Properties;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Controls.SettingsPage
{
	/// <summary>
	/// Preferences page: the invoice layout (captions, texts, styles), edited in the customize
	/// dialog; OK there keeps the changes.
	/// </summary>
	[OptionsPageDescription("Invoices", "Customize", "Invoices_Customize")]
	[SystemModuleSecurity(Roles.Manager)]
	[SystemVersionSecurity(Versions.Professional)]
	public class CustomizePage : OptionsPageBase
	{
		private readonly Label _lblDescription = new Label();
		private readonly Button _btnCustomize = new Button();

		public CustomizePage()
		{
			// Caption texts are looked up under this page's type.
			_lblDescription.Text = Globalizator.GetString(typeof(CustomizePage), "Description");
			_lblDescription.SetBounds(10, 10, 360, 40);
			_btnCustomize.Text = Globalizator.GetString(typeof(CustomizePage), "Customize");
			_btnCustomize.SetBounds(10, 55, 160, 25);
			_btnCustomize.Click += _btnCustomize_Click;
			Controls.Add(_lblDescription);
			Controls.Add(_btnCustomize);
		}

		private void _btnCustomize_Click(object sender, EventArgs e)
		{
			// The form receives Settings.Default.Customization. Settings.Default.Save runs only
			// when the dialog returns OK, so cancelling leaves the stored settings unwritten.
			CustomizeForm customizeForm = new CustomizeForm(Settings.Default.Customization);
			if (customizeForm.ShowDialog(this) == DialogResult.OK)
			{
				// Save writes all of Settings.Default, not just the customization.
				Settings.Default.Save();
			}
		}
	}
}
