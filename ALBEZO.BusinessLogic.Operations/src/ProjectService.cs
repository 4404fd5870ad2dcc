/*
 * Works on a project through two paths: the registered DACProjects mapper handles the project row
 * itself, and raw SQL through Gateway.DataProvider handles the rows the project owns. Adding,
 * deleting and copying run inside a TransactionScope, so their writes commit only when Complete is
 * reached. The default nested scopes opened by AddNewProject inside CopyProject join the outer
 * one. Tasks and expenses are handed to TaskService and ExpenseEntryService.
 */
using System;
using System.Data;
using System.Transactions;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace ALBEZO.BusinessLogic.Operations
{
    /// <summary>
    /// Adds, reads, moves, copies and deletes projects. A project owns its copies of the category
    /// and status templates (TT_Categories, TT_Statuses); they are made when it is added.
    /// </summary>
    public class ProjectService
    {
        public static DACProjects Mapper
        {
            // Looks up the mapper registered for Project; the as-cast gives null if that mapper is
            // of another type, and every member below that uses Mapper would then throw
            // NullReferenceException.
            get { return MapperRegistry.GetMapper(typeof(Project)) as DACProjects; }
        }

        public static Project AddNewProject(Project project)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                IDomainObject obj = project.GetAsDomainObject();
                // On a failed insert the method returns null before Complete, so the scope is
                // disposed without committing. On success, the inserts below read
                // project.ProjectID, so they rely on Insert having given the project its key.
                if (!Mapper.Insert(ref obj))
                    return null;

                // The project's own copies of every category and of every project and task status.
                Gateway.DataProvider.ExecuteNonQuery(Gateway.DataProvider.GetGenericCommand(
                    "INSERT INTO TT_Categories ( ProjectID, [Name] ) SELECT ?, [Name] FROM TT_NewCategories",
                    project.ProjectID));
                // Copies each undeleted project status template as a 'Project' status of this
                // project, with the template's ID as its Number, so Project.Status can refer to
                // it; a disabled template is copied as disabled.
                Gateway.DataProvider.ExecuteNonQuery(Gateway.DataProvider.GetGenericCommand(
                    "INSERT INTO TT_Statuses ( ProjectID, StatusName, Number, StatusType, Disabled ) " +
                    "SELECT ?, [Name], ID, 'Project', Disabled FROM TT_NewProjectStatuses WHERE IsDeleted = 0",
                    project.ProjectID));
                // Makes the same copy for the task status templates, typed 'Task';
                // NewTasksStatusService later finds these copies by StatusType and Number.
                Gateway.DataProvider.ExecuteNonQuery(Gateway.DataProvider.GetGenericCommand(
                    "INSERT INTO TT_Statuses ( ProjectID, StatusName, Number, StatusType, Disabled ) " +
                    "SELECT ?, [Name], ID, 'Task', Disabled FROM TT_NewTaskStatuses WHERE IsDeleted = 0",
                    project.ProjectID));
                scope.Complete();
                return project;
            }
        }

        /// <summary>
        /// Builds an unsaved Project from the arguments and passes it to the overload above; fields
        /// not passed here, such as Rate and EPID, stay at 0.
        /// </summary>
        public static Project AddNewProject(string name, string description, int managerUserID, DateTime estStartDate,
            DateTime estCompletionDate, DateTime creationDate, int status, int customerID)
        {
            Project project = new Project
                                  {
                                      Name = name,
                                      Description = description,
                                      ManagerUserID = managerUserID,
                                      EstStartDate = estStartDate,
                                      EstCompletionDate = estCompletionDate,
                                      CreationDate = creationDate,
                                      Status = status,
                                      CustomerID = customerID
                                  };
            return AddNewProject(project);
        }

        public static Project GetProjectByID(int projectID)
        {
            // The as-cast yields null for a result that is not a Project.
            return Mapper.Find(projectID) as Project;
        }

        /// <summary>
        /// Every project, deleted ones included.
        /// </summary>
        public static ProjectCollection GetAllProject()
        {
            return ToProjects(Gateway.GetTableOfAllProjects());
        }

        public static bool UpdateProjectInfo(Project project)
        {
            IDomainObject obj = project.GetAsDomainObject();
            return Mapper.Update(ref obj);
        }

        public static bool HasTasks(Project project)
        {
            // Counts only undeleted top-level tasks, so a project whose tasks are all deleted
            // reports false.
            return GetParentTasksForProject(project).Count > 0;
        }

        /// <summary>
        /// The top-level tasks of the project that are not deleted.
        /// </summary>
        public static TaskCollection GetParentTasksForProject(Project project)
        {
            return TaskService.ToTasks(Gateway.GetTableOfTasks(project, false));
        }

        /// <summary>
        /// Every task and subtask of the project that is not deleted.
        /// </summary>
        public static TaskCollection GetAllTasksForProject(int projectID)
        {
            // Filters only by project and IsDeleted, not by parent task, which is why subtasks
            // come back too; the rows are sorted by Title.
            IDbCommand command = Gateway.DataProvider.GetGenericCommand(
                "SELECT * FROM TT_Tasks WHERE IsDeleted = 0 and ProjectID = ? order by Title", projectID);
            return TaskService.ToTasks(Gateway.DataProvider.ExecuteDataset(command).Tables[0]);
        }

        public static CategoryCollection GetProjectCategories(int projectID)
        {
            // The project is read from the store first, because the private overload and its
            // gateway query take a Project rather than an ID.
            return GetProjectCategories(GetProjectByID(projectID));
        }

        private static CategoryCollection GetProjectCategories(Project project)
        {
            CategoryCollection categories = new CategoryCollection();
            foreach (DataRow row in Gateway.GetTableOfCategories(project).Rows)
            {
                object category = new Category();
                // Copies the row's column values into the new Category; the local is typed object
                // because the helper takes it by ref as that type.
                MapperHelper.AssignPropertyValuesFromDR(row, ref category);
                categories.Add(category);
            }
            return categories;
        }

        /// <summary>
        /// The category a new task of the project gets: the project's first.
        /// </summary>
        public static Category GetCurrentProjectCategory(Project project)
        {
            CategoryCollection categories = GetProjectCategories(project);
            // Returns null rather than throwing for a project with no categories; index 0 is the
            // first row in whatever order GetTableOfCategories returns.
            return categories.Count > 0 ? (Category)categories[0] : null;
        }

        public static StatusCollection GetStausesForProject(int projectID)
        {
            return ToStatuses(Gateway.GetTableOfStatuses(GetProjectByID(projectID)));
        }

        public static Status GetCurrentProjectStatus(Project project)
        {
            // Project.Status holds a status Number, not a StatusID, so the lookup goes by project,
            // Number and the 'Project' type; for example, Status 3 finds the project's 'Project'
            // row with Number 3.
            return Gateway.GetStatusByNumber(project.ProjectID, project.Status, "Project");
        }

        /// <summary>
        /// The project's statuses other than its current one.
        /// </summary>
        public static StatusCollection GetAnotherProjectStatuses(Project project)
        {
            StatusCollection statuses = ToStatuses(Gateway.GetTableOfStatuses(project));
            StatusCollection others = new StatusCollection();
            foreach (Status status in statuses)
            {
                // Matches on Number, the value Project.Status stores; with Status 2 and rows
                // numbered 1, 2 and 3, the result holds 1 and 3.
                if (status.Nubmer != project.Status)
                    others.Add(status);
            }
            return others;
        }

        /// <summary>
        /// Deleting a project also deletes its tasks (with their logs) and its expenses.
        /// </summary>
        public static bool SetIsDeleted(Project project)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                IDomainObject obj = project.GetAsDomainObject();
                // Owned tasks and expenses are deleted only when this returns true, and all of
                // those deletions share this scope.
                bool result = Mapper.Delete(ref obj);
                if (result)
                {
                    foreach (Task task in GetParentTasksForProject(project))
                    {
                        TaskService.DeleteTask(task);
                    }
                    // Each expense row becomes an ExpenseEntry through the expense mapper, so
                    // ExpenseEntryService can delete the entries one by one.
                    foreach (DataRow row in Gateway.GetTableOfProjectExpenses(project, false).Rows)
                    {
                        ExpenseEntryService.DeleteExpenseEntry(
                            (ExpenseEntry)ExpenseEntryService.Mapper.CreateObject(row));
                    }
                }
                scope.Complete();
                return result;
            }
        }

        public static bool DeleteProject(Project project)
        {
            return SetIsDeleted(project);
        }

        /// <summary>
        /// Moves the project, with its tasks, to another customer.
        /// </summary>
        public static bool MoveProject(Project project, Customer customer)
        {
            // Changes the caller's Project object before saving, so it keeps the new CustomerID
            // even when the update returns false.
            project.CustomerID = customer.CustomerID;
            return UpdateProjectInfo(project);
        }

        /// <summary>
        /// Adds a copy of the project, with copies of its tasks, to the customer.
        /// </summary>
        public static Project CopyProject(Project project, Customer customer)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                Project copy = (Project)project.Clone();
                // The copy's key is reset to 0 and its RowID cleared, so it does not carry the
                // source's key or sync row identity into the insert.
                copy.ID = 0;
                copy.CustomerID = customer.CustomerID;
                copy.RowID = null;
                // Runs inside this scope, so the copy's own categories and statuses belong to the
                // same transaction.
                AddNewProject(copy);
                foreach (Task task in GetParentTasksForProject(project))
                {
                    // Reads the top-level tasks of the source project, not the copy, and copies
                    // each one under the new project.
                    TaskService.CopyTask(task, copy, null);
                }
                scope.Complete();
                return copy;
            }
        }

        /// <summary>
        /// Adds a copy of the project to its own customer.
        /// </summary>
        public static Project DuplicateProject(Project project)
        {
            // Loads the project's current customer so CopyProject gets a Customer object; the
            // copy's CustomerID ends up equal to the source's.
            return CopyProject(project, CustomerService.GetCustomerByID(project.CustomerID));
        }

        private static ProjectCollection ToProjects(DataTable table)
        {
            ProjectCollection projects = new ProjectCollection();
            foreach (DataRow row in table.Rows)
            {
                projects.Add(Mapper.CreateObject(row));
            }
            return projects;
        }

        internal static StatusCollection ToStatuses(DataTable table)
        {
            StatusCollection statuses = new StatusCollection();
            foreach (DataRow row in table.Rows)
            {
                object status = new Status();
                MapperHelper.AssignPropertyValuesFromDR(row, ref status);
                statuses.Add(status);
            }
            return statuses;
        }
    }
}
