using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Controls;
using ALBEZO.Modules;
using Infragistics.Win.UltraWinEditors;
using Rensatix.Windows.UI.Framework;
using Xunit;

namespace ALBEZO.Tests.Projects
{
    /// <summary>
    /// The projects module on a new database with the administrator logged in, made and shown as
    /// the main window makes and shows it; the main window's commands reach its tree view as
    /// the main window hands them on (to the last view shown), and the add dialogs and delete
    /// questions are answered as a user would.
    /// </summary>
    [Collection("Database")]
    public class ProjectsModuleTests : FirstStartDatabase, IDisposable
    {
        private readonly Form _window = new Form();
        /// <summary>
        /// Shell.ViewManager is static. The one found here is restored in Dispose so later tests
        /// see it unchanged.
        /// </summary>
        private readonly ViewManager _otherViewManager = Shell.ViewManager;
        private readonly ObjectsTreeView _tree;
        private readonly string _countryList = Path.Combine(Application.StartupPath, "CountryList.xml");
        private readonly bool _countryListCopied;

        public ProjectsModuleTests()
        {
            // The customer pane reads the country list from beside the running program, here the
            // test host.
            _countryListCopied = !File.Exists(_countryList);
            if (_countryListCopied)
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CountryList.xml"), _countryList);
            User admin = UserService.GetAdminWithMinId();
            User current = null;
            UserService.LogInEx(admin.UserName, admin.Password, true, ref current);
            NavigationHelper.CurrentUser = current;
            ObjectsTree.FillData();
            // The Commands collection outlives each test, so a command is added only for actions
            // that have none yet. This avoids adding the same command twice.
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
                if (GUIHelper.Manager.Commands[action.ToString()] == null)
                    GUIHelper.Manager.Commands.Add(new Command(action.ToString(), null));
            Panel landing = new Panel();
            landing.Dock = DockStyle.Fill;
            _window.Controls.Add(landing);
            _window.Show();
            Shell.ViewManager = new ViewManager(landing);
            ALBEZO.Modules.Projects module = new ALBEZO.Modules.Projects();
            module.UpdateViewActions.UpdateActions();
            module.OnLoad();
            // OnLoad shows the module's tree view in the landing panel, which makes it the last
            // view.
            _tree = (ObjectsTreeView)Shell.ViewManager.LastView;
        }

        void IDisposable.Dispose()
        {
            _window.Dispose();
            Shell.ViewManager = _otherViewManager;
            if (_countryListCopied)
                File.Delete(_countryList);
            // The database teardown runs last, after the window and view manager are put back.
            base.Dispose();
        }

        [Fact]
        public void TreeShowsTheSampleDataAndTheSelectedNodesPane()
        {
            Assert.IsType<OnlyDefaultDataView>(_tree.ActivePane);
            Select<Customer>(c => c.CompanyName == DefaultDataService.DefaultCustomerName);
            Assert.IsType<CustomerView>(_tree.ActivePane);
            Select<Project>(p => p.Name == DefaultDataService.DefaultProjectName);
            Assert.IsType<ProjectView>(_tree.ActivePane);
            Select<Task>(t => t.Title == DefaultDataService.DefaultTaskName);
            Assert.IsType<TaskView>(_tree.ActivePane);
        }

        [Fact]
        public void CustomerAddedAndEditedIsSaved()
        {
            Run(Actions.AddCustomer, Named("Acme"));
            Customer acme = Select<Customer>(c => c.CompanyName == "Acme");

            Field<TextBox>("_txtAddress").Text = "1 Main Street";
            Field<UltraComboEditor>("_ddlCountryList").Value = "Canada";
            Field<TextBox>("_txtPhone1").Text = "555-0100";
            Field<TextBox>("_txtEmail").Text = "acme@example.com";
            SaveButton.PerformClick();

            Customer saved = CustomerService.GetCustomerByID(acme.CustomerID);
            Assert.Equal(new[] { "1 Main Street", "Canada", "555-0100", "acme@example.com" }, new[] { saved.AddressInfo, saved.Country, saved.Phone1, saved.Email });
        }

        [Fact]
        public void SecondCustomerWithTheSameNameIsRefused()
        {
            Run(Actions.AddCustomer, Named("Acme"));
            // The add dialog warns of the name and stays open.
            DialogResult secondAdd = DialogResult.OK;
            Run(Actions.AddCustomer, dialog =>
            {
                // The warning is any other modal form. Accepting the duplicate name opens it, and
                // closing it returns to the add dialog, which is still open.
                Answer(warning => warning != dialog, warning => warning.Close(), () => Named("Acme")(dialog));
                secondAdd = dialog.DialogResult;
                dialog.Close();
            });
            Assert.Equal(DialogResult.None, secondAdd);
            Customer acme = Select<Customer>(c => c.CompanyName == "Acme");

            // A name already taken by the sample customer disables Save, and calling Save directly
            // must still leave the stored name alone.
            Field<TextBox>("_txtCompanyName").Text = DefaultDataService.DefaultCustomerName;
            Assert.False(SaveButton.Enabled);
            _tree.ActivePane.Save();

            Assert.Equal("Acme", CustomerService.GetCustomerByID(acme.CustomerID).CompanyName);
        }

        [Fact]
        public void ProjectAddedToTheSelectedCustomerAndEditedIsSaved()
        {
            Customer sample = Select<Customer>(c => c.CompanyName == DefaultDataService.DefaultCustomerName);
            Run(Actions.AddProject, Named("Website"));
            Project website = Select<Project>(p => p.Name == "Website");
            Assert.Equal(sample.CustomerID, website.CustomerID);

            Field<TextBox>("_txtProjectName").Text = "Website redesign";
            Field<TextBox>("_txtDescription").Text = "New company site";
            Field<UltraCurrencyEditor>("_txtRate").Value = 40m;
            SaveButton.PerformClick();

            Project saved = ProjectService.GetProjectByID(website.ProjectID);
            Assert.Equal(new object[] { "Website redesign", "New company site", 40m }, new object[] { saved.Name, saved.Description, saved.Rate });
            Assert.Equal("Website redesign", _tree.NavigationTree.SelectedNode.Text);
        }

        [Fact]
        public void TaskAddedAndMarkedFavouriteIsSavedAndListed()
        {
            Project sample = Select<Project>(p => p.Name == DefaultDataService.DefaultProjectName);
            Run(Actions.AddTask, Named("Design"));
            Task design = Select<Task>(t => t.Title == "Design");
            Assert.Equal(sample.ProjectID, design.ProjectID);

            Field<CheckBox>("_cbFavoriteTask").Checked = true;
            Field<NumericUpDown>("_nudEstimatedHours").Value = 12;
            SaveButton.PerformClick();

            Assert.Equal(12, TaskService.GetTaskByID(design.TaskID).EstHours);
            Assert.True(FavoriteTaskService.IsFavoriteForUser(design.TaskID, NavigationHelper.CurrentUser.UserId));
            Assert.Contains(CacheFavoriteTasks.Instance.FavoriteTasksForUser.Cast<FavoriteTask>(), f => f.TaskID == design.TaskID);
        }

        [Fact]
        public void TaskRateTypeSwitchesWhatIsSaved()
        {
            Task task = Select<Task>(t => t.Title == DefaultDataService.DefaultTaskName);

            Field<RadioButton>("_rbFixedCost").Checked = true;
            Field<UltraCurrencyEditor>("_txtAmount").Value = 150m;
            SaveButton.PerformClick();
            Task saved = TaskService.GetTaskByID(task.TaskID);
            // RateType 2 (fixed cost) keeps the amount and clears the rate. RateType 3 (user rate)
            // clears both.
            Assert.Equal(new object[] { 2, 150m, DBNull.Value }, new object[] { saved.RateType, saved.Amount, saved.Rate });

            Field<RadioButton>("_rbUserRate").Checked = true;
            SaveButton.PerformClick();
            saved = TaskService.GetTaskByID(task.TaskID);
            Assert.Equal(new object[] { 3, DBNull.Value, DBNull.Value }, new object[] { saved.RateType, saved.Amount, saved.Rate });
        }

        [Fact]
        public void TaskProjectAndCustomerAreDeletedAndLeaveTheTree()
        {
            Task task = Select<Task>(t => t.Title == DefaultDataService.DefaultTaskName);
            Run(Actions.DeleteTask, AnswerYes);
            Assert.True(TaskService.GetTaskByID(task.TaskID).IsDeleted);
            // Deleting a task moves the selection to its project, which then has no child nodes
            // left.
            Project project = (Project)_tree.NavigationTree.SelectedNode.Tag;
            Assert.Empty(_tree.NavigationTree.SelectedNode.Nodes);

            Run(Actions.DeleteProject, AnswerYes);
            Assert.True(ProjectService.GetProjectByID(project.ProjectID).IsDeleted);
            Assert.IsType<Customer>(_tree.NavigationTree.SelectedNode.Tag);
            Assert.Empty(_tree.NavigationTree.SelectedNode.Nodes);

            Run(Actions.DeleteCustomer, AnswerYes);
            Assert.Empty(CustomerService.GetAllCustomers(false));
            Assert.Empty(_tree.NavigationTree.Nodes);
        }

        /// <summary>
        /// The main window's command as it hands it on; the dialog it opens is answered by answer.
        /// </summary>
        private void Run(Actions action, Action<Form> answer)
        {
            // Any modal dialog the command opens is the one answered.
            Answer(dialog => true, answer, () => Shell.ViewManager.LastView.PerformAction(action));
        }

        /// <summary>
        /// Does the action; the first dialog of those it opens that is one of them is answered.
        /// </summary>
        internal static void Answer(Func<Form, bool> which, Action<Form> answer, Action action)
        {
            EventHandler idle = null;
            idle = delegate
            {
                // The last matching form is the one most recently opened, the topmost modal. Forms
                // owned by another thread are skipped.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !f.InvokeRequired && which(f));
                if (dialog == null)
                    return;
                Application.Idle -= idle;
                answer(dialog);
            };
            Application.Idle += idle;
            action();
            // Unhooking again covers the case where no dialog opened. Removing a handler that is
            // not attached does nothing.
            Application.Idle -= idle;
        }

        private static Action<Form> Named(string name)
        {
            return dialog =>
            {
                // The dialog must hold exactly one TextBox among its direct controls, or Single
                // throws.
                dialog.Controls.OfType<TextBox>().Single().Text = name;
                ((Button)dialog.AcceptButton).PerformClick();
            };
        }

        private static void AnswerYes(Form question)
        {
            // The mnemonic ampersand is dropped, so "&Yes" matches.
            AllControls(question).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick();
        }

        /// <summary>
        /// Selects the node of the entity in the tree, as a click on it does.
        /// </summary>
        private T Select<T>(Func<T, bool> match) where T : class
        {
            // Exactly one node in the whole tree may match, or Single throws.
            TreeNode node = AllNodes(_tree.NavigationTree.Nodes).Single(n => n.Tag is T && match((T)n.Tag));
            // Setting SelectedNode raises the tree's selection events, which switch the active
            // pane.
            _tree.NavigationTree.SelectedNode = node;
            return (T)node.Tag;
        }

        private Button SaveButton
        {
            // The active pane must be a SimpleView, or the cast throws.
            get { return ((SimpleView)_tree.ActivePane).BtnOk; }
        }

        private T Field<T>(string name)
        {
            // Reads from whichever pane is active now. Selecting another node changes which pane
            // that is.
            return (T)_tree.ActivePane.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_tree.ActivePane);
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            // Pre-order: each node comes before its children.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }
    }
}
