using System;
using System.Collections;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Controls
{
    /// <summary>
    /// What the copy dialogs' entities share: the name proposed for a copy, the check that the
    /// target holds nothing of the new name, and the copy itself (ProjectService.CopyProject,
    /// TaskService.CopyTask) under the new name. With checkedOnly, the copies of the sub-items
    /// left unchecked in the dialog's tree (the source's tasks or subtasks) are deleted again.
    /// </summary>
    public abstract class CopyEntityBase
    {
        protected string GetCopyName(string name)
        {
            return string.Format("Copy of {0}", name);
        }

        protected bool ValidateProjectName(string name, Customer customer)
        {
            foreach (Project project in CustomerService.GetProjectsForCustomer(customer, false))
                if (string.Equals(project.Name, name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                    return false;
            return true;
        }

        protected bool ValidateTaskName(string name, Project project)
        {
            foreach (Task task in ProjectService.GetAllTasksForProject(project.ProjectID))
                if (string.Equals(task.Title, name.Trim(), StringComparison.CurrentCultureIgnoreCase))
                    return false;
            return true;
        }

        protected void CopyProjectToCustomer(string newName, Customer customer, Project project, TreeNodeCollection nodes, bool checkedOnly)
        {
            Project copy = ProjectService.CopyProject(project, customer);
            copy.Name = newName.Trim();
            ProjectService.UpdateProjectInfo(copy);
            if (checkedOnly)
                DeleteUnchecked(nodes, ProjectService.GetParentTasksForProject(copy));
            ObjectsTree.FillData();
        }

        protected void CopyTaskToProject(string newName, Project project, Task task, TreeNodeCollection nodes, bool checkedOnly)
        {
            CopyTaskToTask(newName, project, null, task, nodes, checkedOnly);
        }

        protected void CopyTaskToTask(string newName, Project project, Task parent, Task task, TreeNodeCollection nodes, bool checkedOnly)
        {
            Task copy = TaskService.CopyTask(task, project, parent);
            copy.Title = newName.Trim();
            TaskService.UpdateTaskInfo(copy);
            if (checkedOnly)
                DeleteUnchecked(nodes, TaskService.GetSubtasksForTask(copy));
            ObjectsTree.FillData();
        }

        /// <summary>
        /// The copies are matched to the tree's nodes by title, one copy per node.
        /// </summary>
        private static void DeleteUnchecked(TreeNodeCollection nodes, TaskCollection copies)
        {
            ArrayList left = new ArrayList(copies);
            foreach (TreeNode node in nodes)
            {
                foreach (Task copy in left)
                {
                    if (copy.Title != node.Text)
                        continue;
                    left.Remove(copy);
                    if (node.Checked)
                        DeleteUnchecked(node.Nodes, TaskService.GetSubtasksForTask(copy));
                    else
                        TaskService.DeleteTask(copy);
                    break;
                }
            }
        }
    }
}
