/*
 * Runs FreshBooks synchronization end to end against a FreshBooksServer that the fixture starts
 * and stops. Each run goes through the sync dialog with a FreshBooksSyncPane, and the server's
 * records are read back as XML elements in its Api namespace. The constructor also builds an
 * FB.Adaptor with the accepted token, so tests can put clients and time entries on the server
 * directly. It then makes user 1 the CurrentUser and gives the single sample customer an email.
 */
using System;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Plugins.FreshBooksSynchronizer;
using ALBEZO.Plugins.FreshBooksSynchronizer.UI;
using ALBEZO.Plugins.Synchronization;
using FreshBooksService;
using Xunit;
using FB = ALBEZO.Plugins.FreshBooksSynchronizer.API;

namespace ALBEZO.Tests.FreshBooks
{
    /// <summary>
    /// A first-start database synchronized with the FreshBooks service stand-in through the
    /// FreshBooks pane of the sync dialog, as its administrator.
    /// </summary>
    [Collection("Database")]
    public class FreshBooksSyncTests : FirstStartDatabase, IDisposable
    {
        /// <summary>
        /// This token is the one the server accepts; AWrongTokenIsRefused passes a different one.
        /// </summary>
        private readonly FreshBooksServer _server = new FreshBooksServer(0, "secret-token", null);
        private readonly FB.Adaptor _service;

        public FreshBooksSyncTests()
        {
            _server.Start();
            _service = new FB.Adaptor(_server.Url);
            _service.Token = "secret-token";
            NavigationHelper.CurrentUser = UserService.GetUserByID(1);
            // FreshBooks clients need an email
            Customer sample = CustomerService.GetAllCustomers(false).Cast<Customer>().Single();
            sample.Email = "sample@example.com";
            CustomerService.UpdateCustomerInfo(sample);
        }

        /// <summary>
        /// The class implements IDisposable again, so this new Dispose is the one called through
        /// the interface; it stops the server and then removes the database.
        /// </summary>
        public new void Dispose()
        {
            _server.Stop();
            base.Dispose();
        }

        /// <summary>
        /// One run from the sync dialog with the token, for the time entries of the period.
        /// </summary>
        private bool Sync(string token, DateTime from, DateTime to)
        {
            FreshBooksSyncPane pane = new FreshBooksSyncPane();
            pane.ServerURL = _server.Url;
            pane.Token = token;
            pane.Period = new SyncPeriod(from, to);
            bool result;
            using (ALBEZO.Plugins.SyncroDialog dialog = new ALBEZO.Plugins.SyncroDialog(pane))
                result = dialog.Synchronize();
            // Timestamps are kept to the second: changes after a run come a second later.
            Thread.Sleep(1100);
            return result;
        }

        /// <summary>
        /// The default period is the seven days up to today, so entries dated 20 days back or 5
        /// days ahead fall outside it.
        /// </summary>
        private bool Sync()
        {
            return Sync("secret-token", DateTime.Today.AddDays(-7), DateTime.Today);
        }

        private XElement Record(string kind, string field, string value)
        {
            // SingleOrDefault gives null when no record has that field value and throws when two
            // do.
            return _server.Records(kind).SingleOrDefault(r => (string)r.Element(FreshBooksServer.Api + field) == value);
        }

        private static string Field(XElement record, string field)
        {
            // The explicit string cast returns null for an absent element instead of throwing.
            return (string)record.Element(FreshBooksServer.Api + field);
        }

        private static TimeEntry Entry(string description)
        {
            return TimeEntryService.GetAllTimeEntries().Cast<TimeEntry>().SingleOrDefault(t => t.Description == description && !t.IsDeleted);
        }

        [Fact]
        public void TheSampleDataGoesToTheServiceItsTimeEntryArrivesAndAnEditTravelsBack()
        {
            // With nothing on the server yet, the first run pushes the sample customer, project
            // and task.
            Assert.True(Sync());

            XElement client = Record("client", "organization", DefaultDataService.DefaultCustomerName);
            XElement project = _server.Records("project").Single();
            XElement task = _server.Records("task").Single();
            Assert.Equal(Field(client, "client_id"), Field(project, "client_id"));
            // The project's tasks element lists its task ids, and its only child must be the
            // synced task's id.
            Assert.Equal(Field(task, "task_id"), project.Element(FreshBooksServer.Api + "tasks").Elements().Single().Value);

            _service.SaveTimeEntry(new FB.TimeEntry
            {
                ProjectID = int.Parse(Field(project, "project_id")), TaskID = int.Parse(Field(task, "task_id")),
                Hours = 1.5, Notes = "sketches", Date = DateTime.Today.AddDays(-1)
            });
            Assert.True(Sync());

            TimeEntry sketches = Entry("sketches");
            Task localTask = TaskService.GetAllTasks().Cast<Task>().Single();
            Assert.Equal(localTask.TaskID, sketches.TaskID);
            // The 1.5 hours arrive as a Duration whose time of day is 1:30.
            Assert.Equal(new TimeSpan(1, 30, 0), sketches.Duration.TimeOfDay);
            Assert.Equal(DateTime.Today.AddDays(-1), sketches.EntryDate.Date);

            sketches.Description = "sketches and mockups";
            // Duration is a DateTime whose time of day is the length: today plus 2 h 15 min, which
            // the server must hold as hours 2.25.
            sketches.Duration = DateTime.Today.AddHours(2).AddMinutes(15);
            TimeEntryService.UpdateTimeEntryInfo(sketches);
            Assert.True(Sync());

            XElement entry = _server.Records("time_entry").Single();
            Assert.Equal("sketches and mockups", Field(entry, "notes"));
            Assert.Equal("2.25", Field(entry, "hours"));
            // There is still one local entry, so the edit went out as an update and no copy came
            // back.
            Assert.Equal(1, TimeEntryService.GetAllTimeEntries().Count);
        }

        [Fact]
        public void AWrongTokenIsRefused()
        {
            // A refused token makes the run fail before anything is sent, so the server still has
            // no client.
            Assert.False(Sync("wrong", DateTime.Today, DateTime.Today));
            Assert.Empty(_server.Records("client"));
            SyncLog refused = (SyncLog)SyncLogService.GetSyncLogs((int)RemoteClientId.FreshBooks)[0];
            Assert.Equal((int)SyncCompleteStatus.Failed, refused.Status);
            Assert.Contains("FreshBooks refused the token", refused.Description);
        }

        [Fact]
        public void LongListsArriveWholePageByPage()
        {
            // With a page size of 2, the five clients come back in three pages (2, 2, 1); locally
            // they join the sample customer to make 6, and the server holds the same 6 once the
            // sample is pushed.
            _server.PageSize = 2;
            for (int i = 1; i <= 5; i++)
                _service.SaveClient(new FB.Client { FirstName = "Ann", LastName = "Lee", Organization = "Client " + i, Email = "c" + i + "@example.com" });

            Assert.True(Sync());

            Assert.Equal(6, CustomerService.GetAllCustomers(false).Count);
            Assert.Contains(CustomerService.GetAllCustomers(false).Cast<Customer>(), c => c.CompanyName == "Client 5");
            Assert.Equal(6, _server.Records("client").Count);
        }

        [Fact]
        public void OnlyTheTimeEntriesOfTheSyncPeriodTravel()
        {
            Assert.True(Sync());
            int projectId = int.Parse(Field(_server.Records("project").Single(), "project_id"));
            int taskId = int.Parse(Field(_server.Records("task").Single(), "task_id"));
            // Of the entries below, those 2 and 3 days back lie inside the period; those 20 days
            // back and 5 days ahead lie outside it.
            _service.SaveTimeEntry(new FB.TimeEntry { ProjectID = projectId, TaskID = taskId, Hours = 1, Notes = "inside", Date = DateTime.Today.AddDays(-2) });
            _service.SaveTimeEntry(new FB.TimeEntry { ProjectID = projectId, TaskID = taskId, Hours = 1, Notes = "before", Date = DateTime.Today.AddDays(-20) });
            Task task = TaskService.GetAllTasks().Cast<Task>().Single();
            TimeEntryService.AddNewTimeEntry(0, 1, task.ProjectID, task.CategoryID, task.TaskID, "local inside",
                DateTime.Today.AddHours(1), DateTime.Today.AddDays(-3), null, null, true, false);
            TimeEntryService.AddNewTimeEntry(0, 1, task.ProjectID, task.CategoryID, task.TaskID, "local after",
                DateTime.Today.AddHours(1), DateTime.Today.AddDays(5), null, null, true, false);
            // The wait makes the local entries' timestamps later than the first run.
            Thread.Sleep(1100);

            Assert.True(Sync());

            Assert.NotNull(Entry("inside"));
            Assert.Null(Entry("before"));
            Assert.NotNull(Record("time_entry", "notes", "local inside"));
            Assert.Null(Record("time_entry", "notes", "local after"));
        }
    }
}
