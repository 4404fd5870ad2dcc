/*
 * Edits the default taxes kept in Settings.Default with an embedded TaxesPane: LoadSettings fills
 * the pane from the settings and SaveSettings writes them back.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common.Security;
using ALBEZO.GUI.SettingsPages;
using ALBEZO.Modules.Invoices.Properties;

namespace ALBEZO.Modules.Invoices.Controls.SettingsPage
{
	/// <summary>
	/// Preferences page: the taxes new invoices start with.
	/// </summary>
	[OptionsPageDescription("Invoices", "Taxes", "Invoices_Taxes")]
	[SystemModuleSecurity(Roles.Manager)]
	[SystemVersionSecurity(Versions.Professional)]
	public class TaxesPage : OptionsPageBase
	{
		private readonly TaxesPane _taxesPane = new TaxesPane();

		public TaxesPage()
		{
			_taxesPane.Location = new System.Drawing.Point(10, 10);
			Controls.Add(_taxesPane);
		}

		public override void LoadSettings()
		{
			_taxesPane.Tax1 = Settings.Default.Tax1;
			_taxesPane.Tax2 = Settings.Default.Tax2;
			base.LoadSettings();
		}

		public override void SaveSettings()
		{
			Settings.Default.Tax1 = _taxesPane.Tax1;
			Settings.Default.Tax2 = _taxesPane.Tax2;
			// The taxes are written out at once, before the base class finishes its own save.
			Settings.Default.Save();
			base.SaveSettings();
		}
	}
}
