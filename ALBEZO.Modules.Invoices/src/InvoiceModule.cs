/*
 * Plugs the invoice screen into the shell as a module with a settings popup menu and toolbar
 * tools. The constructor creates one InvoiceView and subscribes it to the shell's view manager
 * when there is one. OnLoad and OnUnload then show and hide that same view. OnLoad shows the view
 * only when the security manager reports a pro version; otherwise it starts the
 * unavailable-functionality process instead. Each toolbar tool opens a modal settings dialog. The
 * customization dialog works on the shared InvoiceSettings singleton and saves it to disk when
 * closed with OK.
 */
using System.Linq;
using System.Text;
using Rensatix.Windows.UI.Framework;

using Infragistics.Win.UltraWinToolbars;
using ALBEZO.Common;
using System.Drawing;
using ALBEZO.Common.Security;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Localization;

namespace ALBEZO.Modules
{
    [ModuleDescription("Invoices", CacheOptions.Dynamic, IconFileName = "Invoices.png")]
    [SystemVersionSecurity(Versions.All)]
    [SystemModuleSecurity(Roles.SuperAdmin)]
    [SystemVersionSecurity(Versions.Professional)]
    public class InvoiceModule : ModuleWithPopupSettings
    {
        /// <summary>
        /// Created once in the constructor; every later load and unload shows or hides this same
        /// instance rather than building a new view.
        /// </summary>
        private Invoices.InvoiceView _invoiceView = null;
        
        public InvoiceModule()
            : base()
        {
            _invoiceView = new Invoices.InvoiceView();
            // Subscription is skipped when the shell has no view manager at construction time.
            // OnLoad's pro branch still sets LastView through Shell.ViewManager.
            if (Shell.ViewManager != null)
                Shell.ViewManager.SubscribeEvents(_invoiceView);
            
        }
        /// <summary>
        /// Looks up a localized string keyed by this module's type and the given resource name. It
        /// supplies the popup caption and the tool captions.
        /// </summary>
        private static string GetString(string name)
        {
            return Globalizator.GlobalizatorRegisrty.Globalizator.GetString(typeof(InvoiceModule), name);
        }
        public override void OnLoad()
        {
            // In the non-pro branch the view is never shown and LastView is left unchanged.
            if (ALBEZO.Common.Security.SecurityManager.IsProVersion())
            {
                _invoiceView.Show();
                Shell.ViewManager.LastView = _invoiceView;
            }
            else
            {
                Controls.UnavailableFunctionality unavailableFunctionality = new ALBEZO.Controls.UnavailableFunctionality();
                unavailableFunctionality.StartProcess();
            }
        }

        public override void OnUnload()
        {
            _invoiceView.Hide();
        }

        /// <summary>
        /// The popup menu and the toolbar-manager tools build their buttons from these same keys,
        /// so a button in one set has the same key as its counterpart in the other.
        /// </summary>
        private const string CUSTOMIZATION_TOOL_KEY = "Cusmization";
        private const string TAXES_TOOL_KEY = "Taxes";
        private const string COPMANYINFO_TOOL_KEY = "CompanyInfo";
        private const string OTHERSETTINGS_TOOL_KEY = "OtherOptions";

        protected override Bitmap PopupMenuIcon
        {
            get { return Properties.Resources.invoice_24x24; }
        }

        protected override string PopupMenuCaption
        {
            get { return GetString("PopupMenuCaption"); }
        }

        protected override string PopupMenuKey
        {
            get { return "InvoiceSettings"; }
        }

        /// <summary>
        /// Returns key-only buttons with no captions or click handlers attached; captions and
        /// handlers are set only on the tools built by CreateTBManagerTools.
        /// </summary>
        protected override ToolBase[] CreatePopupMenuTools()
        {
            ButtonTool buttonToolCastomization = new ButtonTool(CUSTOMIZATION_TOOL_KEY);
            ButtonTool buttonToolTaxes = new ButtonTool(TAXES_TOOL_KEY);
            ButtonTool buttonToolCompanyInfo = new ButtonTool(COPMANYINFO_TOOL_KEY);
            ButtonTool buttonToolOtherOptions = new ButtonTool(OTHERSETTINGS_TOOL_KEY);
            return new ToolBase[] { buttonToolCastomization, buttonToolTaxes, buttonToolCompanyInfo  };
        }

        /// <summary>
        /// Builds the wired-up tools: each button gets a caption and a click handler that opens a
        /// modal settings form.
        /// </summary>
        public override ToolBase[] CreateTBManagerTools()
        {
            ButtonTool buttonToolCastomization = new ButtonTool(CUSTOMIZATION_TOOL_KEY);
            buttonToolCastomization.ToolClick += new ToolClickEventHandler(buttonToolCastomization_ToolClick);
            buttonToolCastomization.SharedProps.Caption = GetString("CustomizeCaption");

            ButtonTool buttonToolTaxes = new ButtonTool(TAXES_TOOL_KEY);
            buttonToolTaxes.ToolClick += new ToolClickEventHandler(buttonToolTaxes_ToolClick);
            buttonToolTaxes.SharedProps.Caption = GetString("TaxesCaption");

            ButtonTool buttonToolCompanyInfo = new ButtonTool(COPMANYINFO_TOOL_KEY);
            buttonToolCompanyInfo.ToolClick += new ToolClickEventHandler(buttonToolCompanyInfo_ToolClick);
            buttonToolCompanyInfo.SharedProps.Caption = GetString("CompanyInfoCaption");

            ButtonTool buttonToolOtherOptions = new ButtonTool(OTHERSETTINGS_TOOL_KEY);
            buttonToolOtherOptions.ToolClick += new ToolClickEventHandler(buttonToolOtherOptions_ToolClick);
            buttonToolOtherOptions.SharedProps.Caption = "Other settings"; 

            return new ToolBase[] { buttonToolCastomization, buttonToolTaxes, buttonToolCompanyInfo };
        }

        void buttonToolOtherOptions_ToolClick(object sender, ToolClickEventArgs e)
        {
            ALBEZO.Modules.Forms.OtherSettingsForm otherSettingsForm = new ALBEZO.Modules.Forms.OtherSettingsForm();
            otherSettingsForm.ShowDialog();
        }

        void buttonToolCompanyInfo_ToolClick(object sender, ToolClickEventArgs e)
        {
            ALBEZO.Modules.Invoices.Forms.CompanyInfoForm companyInfoForm = new ALBEZO.Modules.Invoices.Forms.CompanyInfoForm(false);
            companyInfoForm.ShowDialog();
        }
        
        void buttonToolTaxes_ToolClick(object sender, ToolClickEventArgs e)
        {
            ALBEZO.Modules.Invoices.Forms.SettingsTaxesForm settingTaxForm = new ALBEZO.Modules.Invoices.Forms.SettingsTaxesForm();
            if (settingTaxForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
            }
        }

        void buttonToolCastomization_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The form receives the singleton's Customization object. Only an OK result calls
            // Save, which writes the whole settings singleton back to its XML file.
            Invoices.Forms.CustomizeForm castomizeForm = new Invoices.Forms.CustomizeForm(Invoices.InvoiceSettings.Instance.Customization);
            if(castomizeForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Invoices.InvoiceSettings.Instance.Save();
            }       
        }
    }
}
