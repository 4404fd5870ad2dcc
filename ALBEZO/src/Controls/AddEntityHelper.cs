using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Adds a customer, project or task from a module: each in its dialog, saved on OK and put in
    /// ObjectsTree. Each returns the closed dialog, whose DialogResult tells whether one was added.
    /// </summary>
    public static class AddEntityHelper
    {
        public static Form AddCustomer()
        {
            NameForm form = new NameForm("Add Customer", "Company name:", null, null, null);
            form.Save = delegate(string name, object parent)
            {
                // A company name is unique, as the customer pane's Validate has it.
                foreach (Customer other in ObjectsTree.Customers.Values)
                    if (other.CompanyName.Equals(name))
                    {
                        MessageBox.Show(form, "A customer with this name already exists.", ApplicationInfo.ALBEZO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                Customer customer = new Customer();
                customer.CompanyName = name;
                customer.UserID = NavigationHelper.CurrentUser.UserId;
                CustomerService.AddNewCustomer(customer);
                return true;
            };
            return Show(form);
        }

        public static Form AddProject()
        {
            return AddProject(ObjectsTree.Customers, -1);
        }

        /// <summary>
        /// The project's customer is chosen among customers, the one of customerId first.
        /// </summary>
        public static Form AddProject(Hashtable customers, int customerId)
        {
            NameForm form = new NameForm("Add Project", "Project name:", customers.Values, customers[customerId], "CompanyName");
            form.Save = delegate(string name, object customer)
            {
                Project project = new Project();
                project.Name = name;
                project.CustomerID = ((Customer)customer).CustomerID;
                project.ManagerUserID = NavigationHelper.CurrentUser.UserId;
                project.Status = ((NewProjectStatus)NewProjectsStatusService.GetAllStatuses()[0]).NewStatusID;
                ProjectService.AddNewProject(project);
                return true;
            };
            return Show(form);
        }

        public static Form AddTask()
        {
            return AddTask(ObjectsTree.Customers, ObjectsTree.Projects, ObjectsTree.Tasks, -1, -1, -1);
        }

        public static Form AddTask(Hashtable customers, Hashtable projects, Hashtable tasks, int customerId, int projectId, int parentTaskId)
        {
            AddTaskForm form = new AddTaskForm(customers, projects, tasks, customerId, projectId, parentTaskId);
            form.ShowDialog();
            return form;
        }

        private static Form Show(NameForm form)
        {
            if (form.ShowDialog() == DialogResult.OK)
                ObjectsTree.FillData();
            return form;
        }

        /// <summary>
        /// A name and, where the entity has one, its parent chosen from a list.
        /// </summary>
        private class NameForm : Form
        {
            private readonly TextBox _txtName = new TextBox();
            private readonly ComboBox _cbParent;
            /// <summary>Saves the entity; false keeps the dialog open.</summary>
            public Func<string, object, bool> Save;

            public NameForm(string caption, string nameLabel, ICollection parents, object parent, string parentMember)
            {
                int y = 12;
                if (parents != null)
                {
                    _cbParent = AddTaskForm.AddCombo(this, "Customer:", parents, parent, parentMember, ref y);
                }
                AddTaskForm.AddRow(this, nameLabel, _txtName, ref y);
                AddTaskForm.AddButtons(this, y, delegate
                {
                    if (_txtName.Text.Trim().Length == 0 || (_cbParent != null && _cbParent.SelectedItem == null))
                        return false;
                    return Save(_txtName.Text.Trim(), _cbParent == null ? null : _cbParent.SelectedItem);
                });
                Text = caption;
            }
        }
    }
}
