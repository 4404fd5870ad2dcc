/*
 * Runs module helpers against the shared Database collection after signing in the lowest-id
 * administrator. The constructor logs in, fills ObjectsTree and picks the first task and its
 * project, and each test then works from these. One test drives AddTaskForm through its accept
 * button and reads the task back through TaskService. One builds a tree with
 * NativeTreeViewDataProvider and expects exactly one customer, project and task node. One switches
 * the task's rate type and checks which value EntityHelper.GetTimeLogRate returns.
 */
using System.Linq;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Controls;
using Xunit;

namespace ALBEZO.Tests.Controls
{
    /// <summary>
    /// The module helpers on a new database with the administrator logged in: a task added from
    /// a module, the customer/project/task tree of the task pickers, and the rate an invoice
    /// bills a time entry at.
    /// </summary>
    [Collection("Database")]
    public class EntityHelpersTests : FirstStartDatabase
    {
        private readonly Task _task;
        private readonly Project _project;

        public EntityHelpersTests()
        {
            User admin = UserService.GetAdminWithMinId();
            User current = null;
            // The signed-in user comes back through the ref parameter and is set as
            // NavigationHelper.CurrentUser; the rate test reads the user id and contractual rate
            // from there.
            UserService.LogInEx(admin.UserName, admin.Password, true, ref current);
            NavigationHelper.CurrentUser = current;
            // ObjectsTree is filled before _project is looked up in AllProjects by the task's
            // ProjectID.
            ObjectsTree.FillData();
            // Index 0 assumes the new database holds at least one task; the tree test also expects
            // it to be the only task under a single customer and project.
            _task = (Task)TaskService.GetAllTasks()[0];
            _project = (Project)ObjectsTree.AllProjects[_task.ProjectID];
        }

        [Fact]
        public void TaskAddedFromAModuleIsSavedUnderTheChosenProject()
        {
            // The customer and project ids preselect the new task's parent; the last argument is
            // passed as -1.
            using (AddTaskForm form = new AddTaskForm(ObjectsTree.Customers, ObjectsTree.Projects, ObjectsTree.Tasks, _project.CustomerID, _project.ProjectID, -1))
            {
                form.Show();
                // Single() requires exactly one direct TextBox child on the form; a second one
                // would fail the test before anything is saved.
                form.Controls.OfType<TextBox>().Single().Text = "Code review";
                ((Button)form.AcceptButton).PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Task saved = TaskService.GetTaskByID(form.CreatedTask.TaskID);
                Assert.Equal("Code review", saved.Title);
                Assert.Equal(_project.ProjectID, saved.ProjectID);
                // The new task has to appear in ObjectsTree.AllTasks as well as in the database.
                Assert.NotNull(ObjectsTree.AllTasks[saved.TaskID]);
            }
        }

        [Fact]
        public void TreeHoldsCustomersProjectsAndRootTasks()
        {
            TreeView tree = new TreeView();
            new NativeTreeViewDataProvider().RequestCustomerNodes(tree, true);

            // A single customer node: the fresh database is expected to hold only the customer
            // that owns _project.
            TreeNode customer = tree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal(_project.CustomerID, ((Customer)customer.Tag).CustomerID);
            TreeNode project = customer.Nodes.Cast<TreeNode>().Single();
            // Assert.Same requires the node's Tag to be the very object held in ObjectsTree, not
            // an equal copy.
            Assert.Same(_project, project.Tag);
            Assert.Same(ObjectsTree.AllTasks[_task.TaskID], project.Nodes.Cast<TreeNode>().Single().Tag);
        }

        [Fact]
        public void TimeEntryRateFollowsTheTaskRateType()
        {
            TimeEntry entry = new TimeEntry();
            entry.TaskID = _task.TaskID;
            entry.UserID = NavigationHelper.CurrentUser.UserId;

            // Rate and Amount differ, so the result shows which one was used: 40 for work-type
            // pricing, 150 for per-task pricing, and the user's own rate for contractual pricing.
            _task.Rate = 40m;
            _task.Amount = 150m;
            _task.RateType = (int)RatesEnum.ProjWorkTypeBasedPricing;
            // Each change is saved before the call, because GetTimeLogRate receives only the entry
            // with its TaskID, not _task itself.
            TaskService.UpdateTaskInfo(_task);
            Assert.Equal(40m, EntityHelper.GetTimeLogRate(entry));

            _task.RateType = (int)RatesEnum.ProjPerTaskPricing;
            TaskService.UpdateTaskInfo(_task);
            Assert.Equal(150m, EntityHelper.GetTimeLogRate(entry));

            _task.RateType = (int)RatesEnum.WorkerContractualPricing;
            TaskService.UpdateTaskInfo(_task);
            Assert.Equal(NavigationHelper.CurrentUser.Rate, EntityHelper.GetTimeLogRate(entry));
        }
    }
}
