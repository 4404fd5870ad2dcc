/*
 * Seeds an empty database with one sample customer, project and task, resets the administrator's
 * password, and can later check whether exactly that sample data is all the database holds. Fill
 * builds each record from the one before it: the project uses the new customer's ID, and the task
 * uses the new project's ID and its first category. The project and the task each take the first
 * status from their status lists. All of Fill runs in one TransactionScope, so an exception at any
 * step skips Complete and the scope rolls back.
 */
using System.Transactions;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.BusinessLogic.Operations
{
    /// <summary>
    /// Represents service to fill databse with default data
    /// </summary>
    public class DefaultDataService
    {
        #region Public constants
        /// <summary>
        /// Defines sample customer name
        /// </summary>
        public static string DefaultCustomerName = "Sample Customer";

        /// <summary>
        /// Defines sample project name
        /// </summary>
        public static string DefaultProjectName = "Sample Project";

        /// <summary>
        /// Defines sample Task name
        /// </summary>
        public static string DefaultTaskName = "Sample Task";
        #endregion

        #region Public methods
        /// <summary>
        /// Adds sample data to db if database is empty
        /// </summary>
        public static void Fill()
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // create customer
                Customer customer = new Customer {AddressInfo = string.Empty, CompanyName = DefaultCustomerName, UserID = 1};
                // This overload sets no owner from the current user, so the UserID of 1 set above
                // is kept and CustomersCount is not changed. customer.CustomerID is read right
                // after this call, so the insert has to leave the new ID on this same object.
                CustomerService.AddNewCustomer(customer);

                // create project
                NewProjectStatusCollection statuses = NewProjectsStatusService.GetAllStatuses();

                // The first project status returned is used; an empty status list makes
                // statuses[0] throw, which aborts the seed.
                Project project = new Project
                                      {
                                          Name = DefaultProjectName,
                                          CustomerID = customer.CustomerID,
                                          ManagerUserID = 1,
                                          Status = ((NewProjectStatus)statuses[0]).NewStatusID,
                                          EstStartDate = System.DateTime.Today,
                                          EstCompletionDate = System.DateTime.Today,
                                          CreationDate = System.DateTime.Today
                                      };
                ProjectService.AddNewProject(project);

                // create task
                CategoryCollection categories = ProjectService.GetProjectCategories(project.ProjectID);
                // Categories are read for the project just added, so that project needs at least
                // one category or categories[0] throws.
                NewTaskStatusCollection tasksStatuses = NewTasksStatusService.GetAllStatuses();

                Task task = new Task
                                {
                                    Title = DefaultTaskName,
                                    ProjectID = project.ProjectID,
                                    CategoryID = ((Category)categories[0]).CategoryID,
                                    Status = ((NewTaskStatus)tasksStatuses[0]).NewStatusID,
                                    EstStartDate = System.DateTime.Today,
                                    EstEndTime = System.DateTime.Today,
                                    Rate = 0,
                                    RateType = 1
                                };
                TaskService.AddNewTask(task);

                // The administrator's empty password, hashed as the login hashes what is typed.
                User admin = UserService.GetAdminWithMinId();
                // The administrator with the lowest ID is reset to an empty password even if it
                // already had one.
                admin.Password = string.Empty;
                UserService.Save(admin, true);

                scope.Complete();
            }
        }

        /// <summary>
        /// Determines, is database contains only default general data in only line in each table
        /// </summary>
        public static bool IsOnlyDefaultDataInDb()
        {
            // Each query returns a row only when its table holds exactly one row and that row
            // carries the sample name. With two customer rows the COUNT subquery gives 2, so no
            // row comes back and the check fails.
            string commandString = "SELECT * FROM TT_CustomerDetails WHERE (SELECT COUNT(*) FROM TT_CustomerDetails) = 1 and CompanyName = ?";

            string commandString2 = "SELECT * FROM TT_Projects WHERE (SELECT COUNT(*) FROM TT_Projects) = 1 and Name = ?";

            string commandString3 = "SELECT * FROM TT_Tasks WHERE (SELECT COUNT(*) FROM TT_Tasks) = 1 and Title = ?";

            bool result;
            using (new TransactionScope())
            {
                // The && chain stops at the first check that fails, so the later tables are not
                // queried; the scope is never completed, and only selects run inside it.
                if (ALBEZO.DataFacade.Gateway.DataProvider.ExecuteDataset(ALBEZO.DataFacade.Gateway.DataProvider.GetGenericCommand(commandString, new object[] { DefaultCustomerName })).Tables[0].Rows.Count == 1 &&
                    ALBEZO.DataFacade.Gateway.DataProvider.ExecuteDataset(ALBEZO.DataFacade.Gateway.DataProvider.GetGenericCommand(commandString2, new object[] { DefaultProjectName })).Tables[0].Rows.Count == 1 &&
                    ALBEZO.DataFacade.Gateway.DataProvider.ExecuteDataset(ALBEZO.DataFacade.Gateway.DataProvider.GetGenericCommand(commandString3, new object[] { DefaultTaskName })).Tables[0].Rows.Count == 1)
                {
                    result = true;
                }
                else
                    result = false;
            }
            return result;
        }
        #endregion
    }
}
