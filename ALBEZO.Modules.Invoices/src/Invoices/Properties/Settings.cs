/*
 * Makes sure the custom-typed user settings, which carry no default value, hold an object after
 * settings load and after an upgrade. Callers such as the invoice meta data constructor can then
 * use Tax1 and Tax2 without null checks.
 */
namespace ALBEZO.Modules.Invoices.Properties
{
    using System.Configuration;
    using ALBEZO.BusinessObjects;

    internal sealed partial class Settings
    {
        public Settings()
        {
            this.SettingsLoaded += new SettingsLoadedEventHandler(Settings_SettingsLoaded);
        }

        public override void Upgrade()
        {
            // The base upgrade copies values from the earlier stored settings, which can leave
            // custom objects null, so defaults are filled in afterwards.
            base.Upgrade();
            InitDefaultValueForCustomTypeSettigs();
        }

        private void Settings_SettingsLoaded(object sender, SettingsLoadedEventArgs e)
        {
            InitDefaultValueForCustomTypeSettigs();
        }

        private void InitDefaultValueForCustomTypeSettigs()
        {
            if (Customization == null)
            {
                Customization = new InvoiceCustomization();
            }
            if (Tax1 == null)
            {
                Tax1 = new Tax();
            }
            if (this.Tax2 == null)
            {
                this.Tax2 = new Tax2();
            }
            if (MasterScreenWndSetting == null)
            {
                MasterScreenWndSetting = new WindowSettings();
            }
            if (CustomizationWndSettings == null)
            {
                CustomizationWndSettings = new WindowSettings();
            }
        }
    }
}
