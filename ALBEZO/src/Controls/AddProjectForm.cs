/*
 * Builds a customer combo and a name row with AddTaskForm's helpers. OK runs Save, which keeps the
 * dialog open when the name is blank or no customer is chosen. Otherwise it stores the project
 * with the current user as manager, keeps it in CreatedProject and reloads ObjectsTree.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;

namespace ALBEZO.Controls
{
    /// <summary>
    /// Adds a project to a customer chosen among customers, the one of customerID first
    /// (CreatedProject), for the older timer form; OK saves it and refreshes ObjectsTree.
    /// </summary>
    public class AddProjectForm : Form
    {
        private readonly ComboBox _cbCustomers;
        private readonly TextBox _txtName = new TextBox();

        public AddProjectForm(Hashtable customers, int customerID)
        {
            int y = 12;
            // customers is keyed by customer id; an id with no entry, such as -1, gives null, so
            // no customer is preselected.
            _cbCustomers = AddTaskForm.AddCombo(this, "Customer:", customers.Values, customers[customerID], "CompanyName", ref y);
            AddTaskForm.AddRow(this, "Project name:", _txtName, ref y);
            AddTaskForm.AddButtons(this, y, Save);
            Text = "Add Project";
        }

        public Project CreatedProject { get; private set; }

        private bool Save()
        {
            if (_txtName.Text.Trim().Length == 0 || _cbCustomers.SelectedItem == null)
                return false;
            Project project = new Project();
            project.Name = _txtName.Text.Trim();
            project.CustomerID = ((Customer)_cbCustomers.SelectedItem).CustomerID;
            project.ManagerUserID = NavigationHelper.CurrentUser.UserId;
            // The first status the service returns becomes the new project's status.
            project.Status = ((NewProjectStatus)NewProjectsStatusService.GetAllStatuses()[0]).NewStatusID;
            ProjectService.AddNewProject(project);
            CreatedProject = project;
            ObjectsTree.FillData();
            return true;
        }
    }
}
