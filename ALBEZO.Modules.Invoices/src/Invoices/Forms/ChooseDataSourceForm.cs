/*
 * Runs a three-page dialog for starting an invoice: pick a customer and either import from
 * projects or start blank, choose projects and tasks in the data source panel, then set item
 * appearance. The metadata passed in is written to when a customer is chosen, handed to the panel,
 * and completed by the panel on Finish. Callers read MetaData and ItemsAppearance after the dialog
 * returns OK. Choosing a blank invoice turns the first page into the finish page.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;
using ALBEZO.Common.Properties;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Modules.Invoices.Forms
{
    public partial class ChooseDataSourceForm : Form
    {
        private InvoiceMetaData _metaData;

        public ChooseDataSourceForm(InvoiceMetaData metaData, ItemsAppearance itemAppearance, bool isExpensesUsing, bool isApproveUsing)
        {
            // Translation runs after InitializeComponent so the controls exist; the wizard
            // captions are then set from the localized strings below.
            InitializeComponent();
            Globalizator.Translate(this);

            // Set form metadata
            _metaData = metaData;

            // Set buttons captions and sates
            _wizard.ButtonCancel.CausesValidation = false;
            _wizard.CancelButtonText = GetString("Cancel");
            _wizard.BackButtonText = GetString("Back");
            _wizard.NextButtonText = GetString("Next");
            _wizard.FinishButtonText = GetString("Finish");
            // Next and Finish stay disabled until a customer is picked; _cbCustomers_ValueChanged
            // turns them on.
            _wizard.NextButtonEnabled = _wizard.FinishButtonEnabled = false;

            // If default - fill page with projects
            _rbFromProjects.Checked = true;

            FillCustomer();
            _panelPrTask.IsExpensesUsing = isExpensesUsing;
            _panelPrTask.IsApproveUsing = isApproveUsing;
            _panelPrTask.MetaData = _metaData;
            _itemAppearancePane.ItemsAppearance = itemAppearance;
        }

        /// <summary>
        /// Invoice metadata
        /// </summary>
        public InvoiceMetaData MetaData
        {
            // Reads back from the panel rather than from _metaData, so the result reflects
            // whatever the panel filled in on Finish.
            get { return _panelPrTask.MetaData; }
        }

        /// <summary>
        /// Appearance items
        /// </summary>
        public ItemsAppearance ItemsAppearance
        {
            get { return _itemAppearancePane.ItemsAppearance; }
        }

        private static string GetString(string name)
        {
            return Globalizator.GetString(typeof(ChooseDataSourceForm), name);
        }

        /// <summary>
        /// Fill _cbCustomers object
        /// </summary>
        private void FillCustomer()
        {
            _cbCustomers.Items.Clear();
            // Disabled customers are listed only when the IsCompletedShown setting is on; each
            // item stores the Customer object with its company name as display text.
            foreach (Customer cust in ALBEZO.Controls.ObjectsTree.Customers.Values)
            {
                if (cust.IsEnabled || MainSettings.Default.IsCompletedShown)
                {
                    _cbCustomers.Items.Add(cust, cust.CompanyName);
                }
            }
        }

        private void _rbFromProjects_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when this button is unchecked, so picking Blank invoice disables the
            // appearance pane.
            _itemAppearancePane.Enabled = ((RadioButton)sender).Checked;
            _wizard.CurrentPageIsFinishPage = false;
        }

        private void _rbManually_CheckedChanged(object sender, EventArgs e)
        {
            _wizard.CurrentPageIsFinishPage = true;
        }

        private void _cbCustomers_ValueChanged(object sender, EventArgs e)
        {
            // A null selection changes nothing, and clearing the combo does not disable the
            // buttons again; ValidateCustomer guards Next and Finish instead.
            if (_cbCustomers.SelectedItem != null && _cbCustomers.SelectedItem.DataValue != null)
            {
                Customer cust = (Customer)_cbCustomers.SelectedItem.DataValue;

                _metaData.CustomerID = cust.CustomerID;
                _metaData.CustomerName = cust.CompanyName;
                _metaData.CustomerInfo = cust.AddressInfo;

                _wizard.NextButtonEnabled = _wizard.FinishButtonEnabled = true;
            }
        }

        /// <summary>
        /// Validating form data
        /// </summary>
        /// <returns>Result of validation</returns>
        private bool ValidateForm()
        {
            // Short-circuits, so grouping settings are checked only after the customer passes.
            return ValidateCustomer() && _itemAppearancePane.ValidateGroupingSettings();
        }

        #region Events

        private void _wizard_Next(object sender, ALBEZO.Controls.Wizard.WizardEventArgs e)
        {
            // The customer is rechecked on every Next; leaving the first page (index 0) builds the
            // tree with all nodes and all users selected.
            bool b = ValidateCustomer();
            if (false == b)
                e.AllowPageChange = false;
            else if (e.CurrentTabIndex == 0)
            {
                _panelPrTask.FillTreeNodes();
                _panelPrTask.AllNodesChecked = true;

                _panelPrTask.SelectAllUsers(true);
            }
        }

        private void _wizard_PageChanged(object sender, ALBEZO.Controls.Wizard.PageChangedEventArgs e)
        {
            // Coming back to the first page reloads customers and clears the metadata's customers,
            // projects and tasks and the panel, so the next Next rebuilds them from scratch.
            if (e.TabIndex == 0)
            {
                FillCustomer();
                _panelPrTask.MetaData.DeleteAllCustomers();
                _panelPrTask.MetaData.DeleteAllProjects();
                _panelPrTask.MetaData.DeleteAllTasks();

                _panelPrTask.Clear();
            }
        }

        private void _wizard_Finish(object sender, EventArgs e)
        {
            // On failed validation DialogResult is left unset, so the dialog stays open for
            // corrections.
            if (ValidateForm())
            {
                _panelPrTask.FillMetaData();

                DialogResult = DialogResult.OK;
            }
        }

        private void _wizard_Cancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        /// <summary>
        /// Validate customer object
        /// </summary>
        /// <returns>Result of validation</returns>
        private bool ValidateCustomer()
        {
            // The second test catches a customer still in the list but no longer found by
            // EntityHelper, which shows the same error as no selection.
            if ((_cbCustomers.SelectedItem == null) ||
                (_cbCustomers.SelectedItem != null && null == EntityHelper.GetCustomer(((Customer)_cbCustomers.Value).CustomerID)))
            {
                MessageBox.Show(GetString("SelectCustomer"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private void _wpSelectGrouping_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void _wpSelectType_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
    }
}
