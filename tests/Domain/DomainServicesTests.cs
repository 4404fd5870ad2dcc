/*
 * Runs the static business services against the first-start database from the base class, and
 * checks results through the services, their Mapper and the Gateway's raw tables. xUnit builds a
 * new instance for each test, so the constructor signs in user 1 before every test. SampleProject
 * and SampleTask find the sample data's only project and its first task, so a test must fetch them
 * before it adds a project. The "Database" collection stops these tests from running in parallel
 * with the other database tests that share the same store.
 */
using System;
using System.Linq;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.DataFacade;
using ALBEZO.DataFacade.Exceptions;
using Xunit;

namespace ALBEZO.Tests.Domain
{
    /// <summary>
    /// The business services on a database made as a first start makes it: ExpandDB, then the
    /// sample data of DefaultDataService.Fill, with the administrator signed in.
    /// </summary>
    [Collection("Database")]
    public class DomainServicesTests : FirstStartDatabase
    {
        public DomainServicesTests()
        {
            // This runs once per test because each test gets a fresh instance, so no test inherits
            // a user left signed in by another.
            NavigationHelper.CurrentUser = UserService.GetUserByID(1);
        }

        /// <summary>
        /// Index 0 throws when the project has no tasks, so a test that deletes tasks has to fetch
        /// the sample task first.
        /// </summary>
        private static Task SampleTask()
        {
            return (Task)ProjectService.GetAllTasksForProject(SampleProject().ProjectID)[0];
        }

        /// <summary>
        /// Single throws unless exactly one project exists, so it must run before a test adds a
        /// second project. GetAllProject still returns the project after it is soft-deleted, which
        /// the customer test relies on.
        /// </summary>
        private static Project SampleProject()
        {
            return ProjectService.GetAllProject().Cast<Project>().Single();
        }

        [Fact]
        public void CustomerIsAddedUpdatedAndSoftDeletedWithItsProjects()
        {
            // The count of two customers below depends on this starting state: the sample customer
            // plus the one added here.
            Assert.True(DefaultDataService.IsOnlyDefaultDataInDb());
            Customer customer = CustomerService.AddNewCustomer("Acme", "Main St", "US", "1", "2", "3", "n", 50m, true, "a@b.c");
            customer.CompanyName = "Acme Ltd";
            Assert.True(CustomerService.UpdateCustomerInfo(customer));
            Assert.Equal("Acme Ltd", CustomerService.GetCustomerByID(customer.CustomerID).CompanyName);
            // The argument false leaves deleted customers out: the same call gives two here and
            // only one once the sample customer is soft-deleted.
            Assert.Equal(2, CustomerService.GetAllCustomers(false).Count);

            Customer sample = (Customer)CustomerService.GetAllCustomers(false).Cast<Customer>().First(c => c.CompanyName == DefaultDataService.DefaultCustomerName);
            Assert.True(CustomerService.HasProjects(sample));
            // Soft-deleting a customer cascades: its project is marked IsDeleted too, and the task
            // table read with these flags comes back empty. GetCustomerByID still finds the
            // customer with the flag set.
            CustomerService.SetIsDeleted(sample);

            Assert.Single(CustomerService.GetAllCustomers(false));
            Assert.True(CustomerService.GetCustomerByID(sample.CustomerID).IsDeleted);
            Assert.True(ProjectService.GetProjectByID(SampleProject().ProjectID).IsDeleted);
            Assert.Empty(Gateway.GetTableOfTasks(false, true).Rows);

            // Duplicating leaves the source object as it was and stores a copy whose name has
            // "Copy" appended with no space between.
            Customer copy = CustomerService.DuplicateCustomer(customer);
            Assert.Equal("Acme Ltd", customer.CompanyName);
            Assert.Equal("Acme LtdCopy", CustomerService.GetCustomerByID(copy.CustomerID).CompanyName);
        }

        [Fact]
        public void NewProjectGetsStatusesAndCategoriesOfEveryTemplate()
        {
            // A category inserted before the project exists is given to the new project along with
            // the sample General category, as the sorted names show.
            NewCategoriesService.InsertCategory("Design");
            // Status index 1 is the one named Closed, as the current-status check confirms. The
            // same index is fetched again below to disable it.
            Project project = ProjectService.AddNewProject("Second", "", 1, DateTime.Today, DateTime.Today, DateTime.Today,
                ((NewProjectStatus)NewProjectsStatusService.GetAllStatuses()[1]).NewStatusID, SampleProject().CustomerID);

            Assert.Equal(new[] { "Design", "General" }, ProjectService.GetProjectCategories(project.ProjectID).Cast<Category>().Select(c => c.Name).OrderBy(n => n));
            // The project gets one status per status template, and there are two of them.
            Assert.Equal(2, ProjectService.GetStausesForProject(project.ProjectID).Count);
            Assert.Equal("Closed", ProjectService.GetCurrentProjectStatus(project).StatusName);
            Assert.Equal(2, ProjectService.GetAllProject().Count);

            // Disabling the status the new project is in removes that project from the projects
            // table read with these flags. Only the sample project stays listed.
            NewProjectStatus closed = (NewProjectStatus)NewProjectsStatusService.GetAllStatuses()[1];
            closed.Disabled = true;
            NewProjectsStatusService.UpdateStatusDisabled(closed);
            Assert.Single(Gateway.GetTableOfProjects(false, false).Rows);
        }

        [Fact]
        public void TaskAndSubtaskAreAddedAndDeletedTogether()
        {
            Task task = SampleTask();
            // Passing the sample task's ID as the parent makes this a subtask, so HasSubTasks
            // turns true.
            Task subtask = TaskService.AddNewTask(task.ProjectID, task.TaskID, "Sub", "", task.CategoryID, task.Status, 10m, 0);

            Assert.True(TaskService.HasSubTasks(task));
            Assert.Equal("Sub", TaskService.GetTaskByID(subtask.TaskID).Title);
            Assert.Equal("General", TaskService.GetCurrentTaskCategory(task).Name);
            Assert.Equal(2, TaskService.GetStausesForTask(task).Count);
            // Only top-level tasks count as parent tasks, so the new subtask leaves the count at
            // one.
            Assert.Single(ProjectService.GetParentTasksForProject(SampleProject()));

            // Deleting the parent also soft-deletes its subtask. GetTaskByID still returns the
            // subtask with IsDeleted set, while HasTasks ignores deleted tasks and reports false.
            TaskService.DeleteTask(task);
            Assert.True(TaskService.GetTaskByID(subtask.TaskID).IsDeleted);
            Assert.False(ProjectService.HasTasks(SampleProject()));
        }

        [Fact]
        public void TimeEntryIsAddedUpdatedApprovedAndKeptOutOfTheLockedPeriod()
        {
            Task task = SampleTask();
            // The length of the entry travels in the time of day of a DateTime: today plus 1h30 is
            // read back as a TimeOfDay of 1:30:00, and only that part is compared.
            DateTime duration = DateTime.Today.AddHours(1).AddMinutes(30);
            // The start and end times are null here, and the stored entry reads them back as
            // DBNull.Value rather than null.
            TimeEntry entry = TimeEntryService.AddNewTimeEntry(0, 1, task.ProjectID, task.CategoryID, task.TaskID, "work",
                duration, new DateTime(2020, 5, 10), null, null, true, false);

            // Mapper.Find reloads the entry from storage, so the checks that follow see the saved
            // values rather than the object that was returned.
            TimeEntry stored = (TimeEntry)TimeEntryService.Mapper.Find(entry.EntryLogID);
            Assert.Equal(new TimeSpan(1, 30, 0), stored.Duration.TimeOfDay);
            Assert.Equal(DBNull.Value, stored.From);
            stored.Description = "more work";
            Assert.True(TimeEntryService.UpdateTimeEntryInfo(stored));

            TimeEntryService.ApproveTimeLogs(new[] { entry.EntryLogID });
            // Once the entry is approved, an update throws AttemptOfEditApprovedObjectException.
            // Unapproving the entry lifts that block.
            Assert.Throws<AttemptOfEditApprovedObjectException>(() => TimeEntryService.UpdateTimeEntryInfo(stored));
            TimeEntryService.UnapproveTimeLog(entry.EntryLogID);
            Assert.False(((TimeEntry)TimeEntryService.Mapper.Find(entry.EntryLogID)).Approved);
            // Soft delete can be undone: setting the flag to true and then false leaves the entry
            // not deleted.
            Assert.True(TimeEntryService.SetIsDeleted(entry.EntryLogID, true));
            Assert.True(TimeEntryService.SetIsDeleted(entry.EntryLogID, false));
            Assert.False(((TimeEntry)TimeEntryService.Mapper.Find(entry.EntryLogID)).IsDeleted);

            // The lockout date only takes effect together with the enabled option. Once both are
            // set, an entry dated on the lockout day itself is refused, so that day is locked too,
            // and the next day is accepted.
            AlbezoOptionsService.UpdateOption("LockoutDate", new DateTime(2020, 5, 31));
            AlbezoOptionsService.UpdateOption("LockoutDateEnabled", true);
            Assert.Throws<LockuotDateException>(() => TimeEntryService.AddNewTimeEntry(0, 1, task.ProjectID, task.CategoryID,
                task.TaskID, "late", duration, new DateTime(2020, 5, 31), null, null, true, false));
            // The earlier entry's day falls inside the locked period, so deleting it is refused as
            // well.
            Assert.Throws<LockuotDateException>(() => TimeEntryService.SetIsDeleted(entry.EntryLogID, true));
            Assert.NotNull(TimeEntryService.AddNewTimeEntry(0, 1, task.ProjectID, task.CategoryID, task.TaskID, "in time",
                duration, new DateTime(2020, 6, 1), null, null, true, false));
        }

        [Fact]
        public void ExpenseIsAddedUpdatedAndDeleted()
        {
            Task task = SampleTask();
            // The arguments 2 and 12.5 are the quantity and the first cost. After the cost changes
            // to 15, the update recomputes Amount as 2 × 15 = 30.
            ExpenseEntry expense = ExpenseEntryService.AddNewExpenseEntry(0, 1, SampleProject().CustomerID, task.ProjectID, 0,
                task.TaskID, "taxi", 2m, 12.5m, DateTime.Today, true);
            expense.Cost = 15m;
            Assert.True(ExpenseEntryService.UpdateExpenseEntryInfo(expense));
            ExpenseEntry stored = (ExpenseEntry)ExpenseEntryService.Mapper.Find(expense.EntryLogID);
            Assert.Equal(30m, stored.Amount);

            Assert.True(ExpenseEntryService.DeleteExpenseEntry(stored));
            // The sample data holds no expenses, so deleting the only one leaves the uninvoiced
            // list empty.
            Assert.Empty(ExpenseEntryService.GetUninvoicedExpenses());
        }

        [Fact]
        public void UserLogsInOnlyWithTheRightPassword()
        {
            User user = UserService.AddNewUser(new User { DisplayName = "Ann", UserName = "ann", Password = "secret", RoleId = Roles.User });
            // The password is stored transformed, so the stored value differs from the one given.
            Assert.NotEqual("secret", UserService.GetUserByID(user.UserId).Password);

            User loggedIn = null;
            Assert.True(UserService.LogInEx("ann", "secret", false, ref loggedIn));
            Assert.Equal(Roles.User, loggedIn.RoleId);
            // A failed login sets the ref user back to null, even though it still held the user
            // from the successful login before.
            Assert.False(UserService.LogInEx("ann", "wrong", false, ref loggedIn));
            Assert.Null(loggedIn);
            // The two users are the administrator and the user added here.
            Assert.Equal(2, UserService.GetAllUsers().Count);
        }

        [Fact]
        public void FavouriteTaskIsAddedAndRemoved()
        {
            Task task = SampleTask();
            FavoriteTask favorite = FavoriteTaskService.AddFavoriteTask(1, task.TaskID);
            Assert.True(FavoriteTaskService.IsFavoriteForUser(task.TaskID, 1));
            Assert.True(FavoriteTaskService.DeleteFavoriteTask(favorite));
            Assert.False(FavoriteTaskService.IsFavoriteForUser(task.TaskID, 1));
        }

        [Fact]
        public void ToDoIsAddedUpdatedAndDeleted()
        {
            ToDo toDo = ToDoService.AddNewToDo(1, SampleProject().ProjectID, 1, "call", DateTime.Today, false);
            toDo.Completed = true;
            Assert.True(ToDoService.UpdateToDoInfo(toDo));
            // The new to-do is the only one for this project and user, so it is row 0. Its
            // Completed column comes back as a bool.
            Assert.True((bool)Gateway.GetTableOfProjectToDo(SampleProject().ProjectID, 1).Rows[0]["Completed"]);
            Assert.True(ToDoService.DeleteToDo(toDo));
            Assert.Empty(Gateway.GetTableOfProjectToDo(SampleProject().ProjectID, 1).Rows);
        }

        [Fact]
        public void TermsAndPrioritiesAreKept()
        {
            Terms terms = TermsService.AddNewTerms("Net 60");
            Assert.Equal("Net 60", TermsService.GetTermsByID((int)terms.ID).Title);
            Assert.True(TermsService.DeleteTerms(terms));
            // Once the terms are deleted, looking them up by ID returns null rather than throwing.
            Assert.Null(TermsService.GetTermsByID((int)terms.ID));

            Priority priority = PriorityService.AddNewPriority("Urgent", "ffff00ff");
            priority.Title = "Very urgent";
            Assert.True(PriorityService.UpdatePriorityInfo(priority));
            // The colour string is stored and read back exactly as it was given.
            Assert.Contains(PriorityService.GetAllPriority().Cast<Priority>(), p => p.Title == "Very urgent" && p.Color == "ffff00ff");
        }

        [Fact]
        public void TimeLogsInfoHoldsTheLogsOfThePeriodWithTheirNames()
        {
            Task task = SampleTask();
            // Entries are made on days 1, 15 and 31 of one month.
            foreach (int day in new[] { 1, 15, 31 })
            {
                TimeEntryService.AddNewTimeEntry(0, 1, task.ProjectID, task.CategoryID, task.TaskID, "d" + day,
                    DateTime.Today.AddHours(2), new DateTime(2021, 1, day), null, null, true, false);
            }

            // The period runs from day 1 to day 15, and both ends are inclusive: d1 and d15 come
            // back, while d31 is left out.
            var logs = TimeEntryService.GetTimeLogsInfo(new DatePeriod(new DateTime(2021, 1, 1), new DateTime(2021, 1, 15)), 1, true);

            Assert.Equal(new[] { "d1", "d15" }, logs.Select(l => l.TimeLog.Description).OrderBy(d => d));
            // Each result carries the customer and task names joined from their records, besides
            // the log itself.
            Assert.All(logs, l => Assert.Equal(DefaultDataService.DefaultCustomerName, l.CustomerName));
            Assert.All(logs, l => Assert.Equal(DefaultDataService.DefaultTaskName, l.TaskName));
        }
    }
}
