/*
 * Dialog that shows two tax values in a TaxesPane and leaves the edited values there for the
 * caller to read. Both OK and Make Default close with DialogResult.OK. Make Default also saves
 * both taxes as the application's default settings first.
 */
using System;
using System.Windows.Forms;
using ALBEZO.Localization;

namespace ALBEZO.Modules.Invoices.Forms
{
    public partial class InvoiceTaxesForm : Form
    {
        public InvoiceTaxesForm(Tax tax1, Tax2 tax2)
        {
            InitializeComponent();
			GlobalizatorRegisrty.Globalizator.Translate(this);
            // These replace the placeholder taxes set in InitializeComponent.
            _taxesPane.Tax1 = tax1;
            _taxesPane.Tax2 = tax2;
        }

        public Controls.TaxesPane TaxesPane
        {
            get { return _taxesPane; }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _btnMakeDefault_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.Tax1 = this.TaxesPane.Tax1;
            Properties.Settings.Default.Tax2 = this.TaxesPane.Tax2;
            Properties.Settings.Default.Save();
            DialogResult = DialogResult.OK;
            Close();
        }
        
    }
}
