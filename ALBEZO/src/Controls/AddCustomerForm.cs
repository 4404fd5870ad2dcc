/*
 * A dialog with a company name row and OK/Cancel, laid out by AddTaskForm's shared helpers. OK
 * runs Save, and a false result keeps the dialog open. On success the customer is kept in
 * CreatedCustomer and the object tree is reloaded.
 */
using System;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Adds a customer by its company name (CreatedCustomer), for the older timer form; OK saves
    /// it and refreshes ObjectsTree.
    /// </summary>
    public class AddCustomerForm : Form
    {
        private readonly TextBox _txtName = new TextBox();

        public AddCustomerForm()
        {
            int y = 12;
            AddTaskForm.AddRow(this, "Company name:", _txtName, ref y);
            AddTaskForm.AddButtons(this, y, Save);
            Text = "Add Customer";
        }

        public Customer CreatedCustomer { get; private set; }

        private bool Save()
        {
            // A blank or all-space name keeps the dialog open without a message.
            if (_txtName.Text.Trim().Length == 0)
                return false;
            Customer customer = new Customer();
            customer.CompanyName = _txtName.Text.Trim();
            customer.UserID = NavigationHelper.CurrentUser.UserId;
            // When the service reports failure, CreatedCustomer is not set and the dialog stays
            // open.
            if (!CustomerService.AddNewCustomer(customer))
                return false;
            CreatedCustomer = customer;
            ObjectsTree.FillData();
            return true;
        }
    }
}
