using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.DataFacade;
using ALBEZO.Plugins;
using ALBEZO.Plugins.Synchronization;
using ALBEZO.Plugins.Synchronization.EPSynchronizer;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.Adaptors;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.APIServices;
using EPServer = EPService.EPServer;
using Xunit;

namespace ALBEZO.Tests.EP
{
    /// <summary>
    /// First-start databases synchronized with EP from the sync dialog with the EP pane and the EP
    /// service stand-in, as the EP user ann.
    /// </summary>
    [Collection("Database")]
    public class EPSyncTests : FirstStartDatabase, IDisposable
    {
        private class SecondDatabase : FirstStartDatabase
        {
        }

        private readonly System.Threading.SynchronizationContext _otherContext = System.Threading.SynchronizationContext.Current;
        private readonly EPServer _server = new EPServer(0, null);
        private readonly IAPICommonOperationService _api;
        private readonly string _first;
        private readonly int _ann;
        private readonly int _project;
        private readonly int _member;

        public EPSyncTests()
        {
            // Under Mono a service call waits for its reply to be posted to the calling thread's
            // context: the test's own calls would wait forever on a thread where the dialog put
            // the WinForms context (the dialog runs the synchronizer on a thread of its own).
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            _first = Gateway.ConnectionString;
            _ann = _server.Service.AddUser("ann", "secret");
            _server.Start();
            _api = new ChannelFactory<IAPICommonOperationService>(EpSslAdaptor.CreateBinding(BasicHttpSecurityMode.None), new EndpointAddress(_server.Url)).CreateChannel();
            Assert.True(_api.Login("ann", "secret", false));
            int customer = Insert("Customer", "Name", "Acme", "Enabled", true, "HourlyRate", 40m);
            int projectStatus = Insert("ProjectStatus", "Name", "Running", "InternalProjectStatusID", 0, "TreatAsCompleted", false);
            int taskType = Insert("TaskType", "Name", "Work");
            Insert("TaskStatus", "Name", "Open", "InternalTaskStatusID", 0, "TreatAsCompleted", false, "TaskTypeID", taskType);
            Insert("Category", "Name", "Design");
            // billed at the customer's rate: the task follows the project's settings
            _project = Insert("Project", "Name", "Website", "CustomerID", customer, "ProjectStatusID", projectStatus, "PriorityID", 1,
                "CreatorID", _ann, "BillingType", 2, "Progress", 0);
            _member = Insert("ProjectMember", "ProjectID", _project, "UserID", _ann);
        }

        public new void Dispose()
        {
            _server.Stop();
            System.Threading.SynchronizationContext.SetSynchronizationContext(_otherContext);
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = true;
            base.Dispose();
        }

        private int Insert(string entity, params object[] fieldsAndValues)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                parameters.Add(entity + "_" + fieldsAndValues[i], fieldsAndValues[i + 1]);
            return _api.Insert(entity, parameters);
        }

        /// <summary>A task of the project assigned to ann, in the category Design when given.</summary>
        private int AddTask(string name, int? parent)
        {
            int task = Insert("Task", "Name", name, "ProjectID", _project, "TaskStatusID", 1, "TaskTypeID", 1, "PriorityID", 1,
                "CreatorID", _ann, "IssueTypeID", 1, "BillingType", 4, "BillingAmount", 0m, "CategoryID", 1, "ParentID", parent, "Progress", 0);
            Insert("TaskAssignee", "TaskID", task, "ProjectMemberID", _member);
            return task;
        }

        /// <summary>
        /// One run from the sync dialog with the EP pane on the database, as its administrator;
        /// false when it failed (its message is the run's description in the history).
        /// </summary>
        private bool Sync(string database, string password)
        {
            Gateway.ConnectionString = database;
            NavigationHelper.CurrentUser = UserService.GetUserByID(1);
            EPSyncPane pane = new EPSyncPane { ServerURL = _server.Url, Login = "ann", Password = password };
            bool result;
            using (SyncroDialog dialog = new SyncroDialog(pane))
                result = dialog.Synchronize();
            // Timestamps are kept to the second: changes after a run come a second later.
            System.Threading.Thread.Sleep(1100);
            return result;
        }

        private static TimeEntry Entry(string description)
        {
            return TimeEntryService.GetAllTimeEntries().Cast<TimeEntry>().SingleOrDefault(t => t.Description == description && !t.IsDeleted);
        }

        [Fact]
        public void ServiceEntitiesArriveLocallyAndALocalTimeEntryReachesTheOtherDatabase()
        {
            int design = AddTask("Design", null);
            AddTask("Mockups", design);
            Insert("TimeEntry", "EntryDate", new DateTime(2009, 3, 2), "Description", "sketches", "Billable", true, "Duration", 1.5m,
                "TaskID", design, "UserID", _ann);

            Assert.True(Sync(_first, "secret"));

            Customer acme = CustomerService.GetAllCustomers(false).Cast<Customer>().Single(c => c.CompanyName == "Acme");
            Project website = ProjectService.GetAllProject().Cast<Project>().Single(p => p.Name == "Website");
            Assert.Equal(acme.CustomerID, website.CustomerID);
            Task designTask = TaskService.GetAllTasks().Cast<Task>().Single(t => t.Title == "Design");
            Assert.Equal(website.ProjectID, designTask.ProjectID);
            Assert.Equal(design, designTask.EPID);
            // the project bills at the customer's hourly rate
            Assert.Equal(40m, Convert.ToDecimal(designTask.Rate));
            TimeEntry sketches = Entry("sketches");
            Assert.Equal(designTask.TaskID, sketches.TaskID);
            Assert.Equal(new TimeSpan(1, 30, 0), sketches.Duration.TimeOfDay);

            Category category = (Category)ProjectService.GetProjectCategories(website.ProjectID)[0];
            TimeEntryService.AddNewTimeEntry(0, 1, website.ProjectID, category.CategoryID, designTask.TaskID, "review",
                new DateTime(1899, 12, 30, 2, 0, 0), new DateTime(2009, 5, 4), null, null, true, false);
            Assert.True(Sync(_first, "secret"));
            Assert.True(Sync(_first, "secret"));

            // a task's parent is set from the run after the one that brought the task (the parents
            // are matched to the tasks there before the run)
            Assert.Equal(designTask.TaskID, TaskService.GetAllTasks().Cast<Task>().Single(t => t.Title == "Mockups").ParentID);
            EPDataTable entries = _api.SelectEntities("TimeEntry", new Dictionary<string, object>());
            Dictionary<string, object> review = entries.Rows.Single(r => (string)r["TimeEntry_Description"] == "review");
            Assert.Equal(2m, review["TimeEntry_Duration"]);
            Assert.Equal(design, review["TimeEntry_TaskID"]);
            Assert.Equal(EPLocalObjectUtils.ConvertToLocalRowId((int)review["TimeEntry_TimeEntryID"]), Entry("review").RowID);

            using (new SecondDatabase())
            {
                Assert.True(Sync(Gateway.ConnectionString, "secret"));
                Assert.Equal(2, TimeEntryService.GetAllTimeEntries().Count);
                Assert.Equal("Design", TaskService.GetTaskByID(Entry("review").TaskID).Title);
            }
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            Assert.False(Sync(_first, "wrong"));
            SyncLog refused = SyncLogService.GetSyncLogs((int)RemoteClientId.EasyProjects).Cast<SyncLog>().Single();
            Assert.Contains("Login to EP failed", refused.Description);
        }

        [Fact]
        public void OnlyTheTasksAssignedToTheUserComeAndTimeEntriesOutsideTheSyncPeriodStay()
        {
            AddTask("Design", null);
            Insert("Task", "Name", "Hosting", "ProjectID", _project, "TaskStatusID", 1, "TaskTypeID", 1, "PriorityID", 1,
                "CreatorID", _ann, "IssueTypeID", 1, "BillingType", 1, "BillingAmount", 0m, "Progress", 0);
            Insert("TimeEntry", "EntryDate", new DateTime(2010, 1, 4), "Description", "later", "Billable", true, "Duration", 1m,
                "TaskID", 1, "UserID", _ann);

            Assert.True(Sync(_first, "secret"));

            Assert.Contains(TaskService.GetAllTasks().Cast<Task>(), t => t.Title == "Design");
            Assert.DoesNotContain(TaskService.GetAllTasks().Cast<Task>(), t => t.Title == "Hosting");
            Assert.Null(Entry("later"));
        }
    }
}
