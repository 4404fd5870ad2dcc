/*
 * Synchronizes two new databases with a local sync server through the program's sync dialog and
 * pane. It checks what crosses between the databases, how a refused login and a rejected change
 * set are logged, and which changes a change set picks up. The test class itself is one
 * first-start database and SecondDatabase is another. Both share the global
 * Gateway.ConnectionString, so every step that touches data first sets that string to the database
 * it means. The constructor gives both administrators an email, creates one account on the server,
 * starts it and points the client endpoint at it. Dispose stops the server and removes both
 * databases.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Plugins;
using ALBEZO.Plugins.Synchronization;
using ALBEZO.Plugins.Synchronization.SyncHistory.Forms;
using ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer;
using ALBEZO.DataFacade;
using ChangeSet = ALBEZOWebLogger.SyncService.Contract.ChangeSet;
using TimeLog = ALBEZOWebLogger.SyncService.Contract.TimeLog;
using TimeLogChange = ALBEZOWebLogger.SyncService.Contract.TimeLogChange;
using WebLoggerService;
using Xunit;

namespace ALBEZO.Tests.Sync
{
    /// <summary>
    /// Two first-start databases synchronized with WebLogger through the sync dialog, the
    /// WebLogger pane and the service stand-in, on one account.
    /// </summary>
    [Collection("Database")]
    public class WebLoggerSyncTests : FirstStartDatabase, IDisposable
    {
        /// <summary>
        /// An empty subclass of FirstStartDatabase, built once per test to get a second database
        /// next to the one the test class itself sets up.
        /// </summary>
        private class SecondDatabase : FirstStartDatabase
        {
        }

        private readonly WebLoggerServer _server = new WebLoggerServer(0);
        private readonly string _first;
        private readonly SecondDatabase _secondDatabase;
        private readonly string _second;

        public WebLoggerSyncTests()
        {
            // The base constructor has already run, so this is the first database's string. It is
            // read again after SecondDatabase is built and taken as the second database's.
            _first = Gateway.ConnectionString;
            _secondDatabase = new SecondDatabase();
            _second = Gateway.ConnectionString;
            // WebLogger users log in with their email: both administrators have one.
            foreach (string database in new[] { _first, _second })
            {
                Gateway.ConnectionString = database;
                // User 1 is taken as each database's administrator, as Sync does too.
                User admin = UserService.GetUserByID(1);
                admin.Email = "admin@example.com";
                UserService.Save(admin, false);
            }
            // The account exists before the server starts. Every sync below logs in with these
            // credentials unless it passes others.
            _server.Service.CreateAccount("team", "secret", 0);
            _server.Start();
            // Done in the constructor, so every dialog a test opens reaches this server's address.
            PointClientAt(_server.Url);
        }

        /// <summary>
        /// new hides the base Dispose. Because the class lists IDisposable again, the interface
        /// maps to this method, so the runner's Dispose call reaches it, and it calls the base
        /// itself last.
        /// </summary>
        public new void Dispose()
        {
            // The server stops first, then the second database goes, then the first through the
            // base.
            _server.Stop();
            _secondDatabase.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// The client endpoint that ALBEZO.exe.config holds, pointed at the stand-in.
        /// </summary>
        private static void PointClientAt(string url)
        {
            ClientSection client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            // Cleared first, so the endpoint added below is the only one the client section holds.
            client.Endpoints.Clear();
            client.Endpoints.Add(new ChannelEndpointElement
            {
                Address = new Uri(url),
                Contract = "SynchServiceReference.ISyncService",
                Binding = "basicHttpBinding",
                Name = "BasicHttpBinding_ISyncService"
            });
        }

        /// <summary>
        /// One run from the sync dialog on the database, as its administrator.
        /// </summary>
        private SyncroDialog Sync(string database, string alias, string password, out bool result)
        {
            // The global connection string and current user are set before the pane and dialog are
            // built, so the run works on this database as user 1.
            Gateway.ConnectionString = database;
            NavigationHelper.CurrentUser = UserService.GetUserByID(1);
            WLSyncPane pane = new WLSyncPane();
            pane.Alias = alias;
            pane.Password = password;
            SyncroDialog dialog = new SyncroDialog(pane);
            // Synchronize runs the whole exchange and returns whether it succeeded. The flag goes
            // out through result, while the dialog itself is returned to the caller.
            result = dialog.Synchronize();
            // Timestamps are kept to the second: changes after a run come a second later.
            Thread.Sleep(1100);
            return dialog;
        }

        private bool Sync(string database)
        {
            bool result;
            // Uses the account created in the constructor.
            Sync(database, "team", "secret", out result);
            return result;
        }

        [Fact]
        public void EntriesAddedInOneDatabaseAppearInTheOtherAndEditsAndDeletesTravelBack()
        {
            // Every object is made in the first database, each linked to the one before: customer,
            // project, the project's first category, a task, and a time entry of 2 h 15 min whose
            // duration is held as a time of day today.
            Gateway.ConnectionString = _first;
            Customer customer = new Customer { CompanyName = "Acme", AddressInfo = string.Empty, UserID = 1 };
            CustomerService.AddNewCustomer(customer);
            Project project = ProjectService.AddNewProject(new Project
            {
                Name = "Website", CustomerID = customer.CustomerID, ManagerUserID = 1, Status = 1,
                EstStartDate = DateTime.Today, EstCompletionDate = DateTime.Today, CreationDate = DateTime.Today
            });
            // Relies on a new project already having at least one category.
            Category category = (Category)ProjectService.GetProjectCategories(project.ProjectID)[0];
            Task task = TaskService.AddNewTask(new Task
            {
                Title = "Design", ProjectID = project.ProjectID, CategoryID = category.CategoryID, Status = 1,
                EstStartDate = DateTime.Today, EstEndTime = DateTime.Today, RateType = 1
            });
            TimeEntry entry = TimeEntryService.AddNewTimeEntry(0, 1, project.ProjectID, category.CategoryID, task.TaskID, "mockups",
                DateTime.Today.AddHours(2).AddMinutes(15), new DateTime(2026, 3, 2), null, null, true, false);

            // The first database uploads, then the second downloads. Afterwards the connection
            // string still points at the second database, so the queries below read its copies.
            Assert.True(Sync(_first));
            Assert.True(Sync(_second));

            Customer acme = CustomerService.GetAllCustomers(false).Cast<Customer>().Single(c => c.CompanyName == "Acme");
            Project website = ProjectService.GetAllProject().Cast<Project>().Single(p => p.Name == "Website");
            // Links are compared within the second database's copies, not against the first
            // database's ids.
            Assert.Equal(acme.CustomerID, website.CustomerID);
            Task design = TaskService.GetAllTasks().Cast<Task>().Single(t => t.Title == "Design");
            Assert.Equal(website.ProjectID, design.ProjectID);
            TimeEntry mockups = TimeEntryService.GetAllTimeEntries().Cast<TimeEntry>().Single(t => t.Description == "mockups");
            Assert.Equal(design.TaskID, mockups.TaskID);
            // The copy keeps the 2 h 15 min length.
            Assert.Equal(new TimeSpan(2, 15, 0), mockups.Duration.TimeOfDay);

            // The rename and delete happen in the second database. It syncs before the first, so
            // the server holds the changes when the first database fetches them.
            acme.CompanyName = "Acme Ltd";
            CustomerService.UpdateCustomerInfo(acme);
            TimeEntryService.DeleteTimeEntry(mockups);
            Assert.True(Sync(_second));
            Assert.True(Sync(_first));

            // Read back in the first database by its original ids: the rename has arrived, and the
            // entry is still found but marked deleted.
            Assert.Equal("Acme Ltd", CustomerService.GetCustomerByID(customer.CustomerID).CompanyName);
            Assert.True(((TimeEntry)TimeEntryService.Mapper.Find(entry.EntryLogID)).IsDeleted);
        }

        [Fact]
        public void AWrongAccountIsRefusedAndTheHistoryListsTheRunsWithTheirLogs()
        {
            bool result;
            // A wrong password makes the run fail, but the run is still recorded in the history.
            Sync(_first, "team", "wrong", out result);
            Assert.False(result);
            Assert.True(Sync(_first));

            // The history form for this remote client holds one list. Item 0 is the later,
            // successful run and item 1 the refused one. Column 1 shows the user, and column 2
            // shows the status as its integer value.
            ListView history = new SyncHistoryForm(RemoteClientId.WebLogger).Controls.OfType<ListView>().Single();
            Assert.Equal(2, history.Items.Count);
            SyncLog refused = (SyncLog)history.Items[1].Tag;
            Assert.Equal(((int)SyncCompleteStatus.Failed).ToString(), history.Items[1].SubItems[2].Text);
            Assert.Contains("Account with the specified login and password was not found", refused.Description);
            SyncLog done = (SyncLog)history.Items[0].Tag;
            Assert.Equal("Administrator", history.Items[0].SubItems[1].Text);
            Assert.Equal(((int)SyncCompleteStatus.Successfuly).ToString(), history.Items[0].SubItems[2].Text);
            // The log view of the successful run shows its full log text.
            Assert.Contains("Synchronization finish", new ViewLogForm(done).Controls.OfType<RichTextBox>().Single().Text);
        }

        [Fact]
        public void TheChangeSetHoldsOnlyWhatChangedSinceTheLastSync()
        {
            Assert.True(Sync(_first));
            // Sync returns 1.1 s after the run ends, so this moment lies about 0.1 s after the
            // run. The sync's own writes fall before the window, and the rename below falls inside
            // it.
            DateTime lastSync = DateTime.Now.AddSeconds(-1);
            // Single also checks that the database holds exactly one customer.
            Customer customer = CustomerService.GetAllCustomers(false).Cast<Customer>().Single();
            customer.CompanyName = "Renamed";
            CustomerService.UpdateCustomerInfo(customer);

            // Fill loads the objects the change set is built from. ALBEZOChanges then takes
            // lastSync as the start of the window and a second from now as its later bounds.
            AlbezoSynchObjectsCache.Fill();
            AlbezoSynchObjectsCache.ALBEZOChanges changes = new AlbezoSynchObjectsCache.ALBEZOChanges(lastSync, DateTime.Now.AddSeconds(1), DateTime.Now.AddSeconds(1));
            // All three change kinds are combined, so any insert, update or delete counts.
            SynchObjectChangeType changed = SynchObjectChangeType.Inserted | SynchObjectChangeType.Updated | SynchObjectChangeType.Deleted;
            Assert.Equal("Renamed", changes.GetCustomers(changed).Single().CompanyName);
            // Only the renamed customer is expected; projects, tasks and users must show nothing
            // in the window.
            Assert.Empty(changes.GetProjects(changed));
            Assert.Empty(changes.GetTasks(changed));
            Assert.Empty(changes.GetUsers(changed));
        }

        [Fact]
        public void ATimeLogWhoseTaskIsMissingIsReportedAndNothingIsApplied()
        {
            // The change is put on the server directly, as if another client had sent it. It holds
            // one inserted time log whose task and user ids are new GUIDs that no database knows.
            _server.Service.ApplyClientChanges("team", "secret", new ChangeSet
            {
                TimeLogs = new ALBEZOWebLogger.SyncService.Contract.EntityChanges<TimeLogChange>
                {
                    Inserted = new List<TimeLogChange>
                    {
                        new TimeLogChange
                        {
                            RowId = Guid.NewGuid(), ChangeUTCTime = DateTime.Now,
                            TimeLog = new TimeLog { Date = DateTime.Today, Description = "orphan", Duration = 30, TaskId = Guid.NewGuid(), UserId = Guid.NewGuid() }
                        }
                    },
                    Updated = new List<TimeLogChange>(),
                    Deleted = new List<TimeLogChange>()
                }
            });

            bool result;
            SyncroDialog dialog = Sync(_first, "team", "secret", out result);
            // The first database's sync fails on the unknown task.
            Assert.False(result);
            // Item 0 of the stored logs is taken as this run's.
            SyncLog run = (SyncLog)SyncLogService.GetSyncLogs((int)RemoteClientId.WebLogger)[0];
            Assert.True(run.Log.Contains("Timelog's task not found"), run.Log);
            // Nothing from the change set is applied, so the database holds no time entries.
            Assert.Empty(TimeEntryService.GetAllTimeEntries());
        }
    }
}
