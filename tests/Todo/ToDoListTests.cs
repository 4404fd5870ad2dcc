/*
 * Drives the to-do list module through its view in a shown window, on a fresh database, logged in
 * as the administrator that GetAdminWithMinId returns. Each grid test builds the view with
 * ShowToDoList and edits rows through the grid's data source. It then leaves the view and reads
 * TT_ToDo directly through Stored, so the checks see what reached the database. The last two tests
 * check recurring dates and the module-use attributes without a window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.FunctionalConfiguration;
using ALBEZO.Common.GUI;
using ALBEZO.Controls;
using ALBEZO.Controls.Grid;
using ALBEZO.DataFacade;
using ALBEZO.Modules;
using ALBEZO.Modules.Todo;
using Infragistics.Win.UltraWinEditors;
using Rensatix.Windows.UI.Framework;
using Xunit;

namespace ALBEZO.Tests.Todo
{
    /// <summary>
    /// The to-do list module as the main window makes it (its view on the landing panel, shown
    /// in a window), on a new database with the administrator logged in.
    /// </summary>
    [Collection("Database")]
    public class ToDoListTests : FirstStartDatabase
    {
        /// <summary>
        /// Kept so each grid test can close the window it showed.
        /// </summary>
        private Form _window;

        public ToDoListTests()
        {
            User admin = UserService.GetAdminWithMinId();
            User current = null;
            // The logged-in user comes back through the ref argument and becomes the navigation's
            // current user.
            UserService.LogInEx(admin.UserName, admin.Password, true, ref current);
            NavigationHelper.CurrentUser = current;
            ALBEZO.Common.Properties.MainSettings.Default.TodoGridSettings = string.Empty;
            ObjectsTree.FillData();
            // Registers a do-nothing command under each Actions name the manager lacks; xUnit
            // builds a new instance for every test, so the null check skips names added by an
            // earlier run of this constructor.
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
                if (GUIHelper.Manager.Commands[action.ToString()] == null)
                    GUIHelper.Manager.Commands.Add(new Command(action.ToString(), delegate { }));
        }

        private BaseView ShowToDoList()
        {
            Panel landing = new Panel { Dock = DockStyle.Fill };
            _window = new Form();
            _window.Controls.Add(landing);
            _window.Show();
            // The view manager must sit on the landing panel before OnLoad, since the module's
            // view is read back from its LastView.
            Shell.ViewManager = new ViewManager(landing);
            new ToDoList().OnLoad();
            return Shell.ViewManager.LastView;
        }

        private static List<DataRow> Stored()
        {
            // Reads every row of TT_ToDo from the database, not from the grid.
            return Gateway.DataProvider.ExecuteDataset(Gateway.DataProvider.GetGenericCommand("select * from TT_ToDo")).Tables[0].Rows.Cast<DataRow>().ToList();
        }

        private static DataRowView AddToDo(BaseGrid grid, string title)
        {
            // EndEdit commits the new row to the grid's source; the row is returned so a caller
            // can set more columns, as the filter test sets Completed.
            DataRowView row = grid.DataSource.AddNew();
            row["Title"] = title;
            row.EndEdit();
            return row;
        }

        private static void Leave(BaseView view)
        {
            bool cancel = false;
            // A view that refused to be left would set the flag, failing the test; tables are read
            // only after this, so changes are expected to be stored on leaving.
            view.Deactivate(ref cancel);
            Assert.False(cancel);
        }

        [Fact]
        public void ToDoAddedCompletedAndDeleted()
        {
            BaseView view = ShowToDoList();
            BaseGrid grid = (BaseGrid)view.Controls.Find("dataGrid1", true)[0];

            AddToDo(grid, "Call the client");
            Leave(view);
            // The one new row gets today as due date and starts not completed.
            DataRow stored = Stored().Single();
            Assert.Equal("Call the client", stored["Title"]);
            Assert.Equal(DateTime.Today, stored["DueDate"]);
            Assert.False((bool)stored["Completed"]);

            view.Activate();
            DataRowView row = grid.DataSource[0];
            row["Completed"] = true;
            row.EndEdit();
            Leave(view);
            Assert.True((bool)Stored().Single()["Completed"]);

            view.Activate();
            // Makes the first row current so the delete action applies to it.
            grid.Surface.CurrentCell = grid.Surface[2, 0];
            List<string> asked = new List<string>();
            // DeleteToDo waits on a modal question, so a WinForms timer ticking every 100 ms on
            // this thread answers Yes to the dialog, notes its title and stops; Single then shows
            // exactly one question was asked.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.Modal && !form.InvokeRequired)
                    {
                        asked.Add(form.Text);
                        form.DialogResult = DialogResult.Yes;
                        timer.Stop();
                    }
            };
            timer.Start();
            view.PerformAction(Actions.DeleteToDo);
            Assert.Single(asked);
            Assert.Empty(Stored());
            _window.Close();
        }

        [Fact]
        public void CompletionFilterNarrowsTheRows()
        {
            BaseView view = ShowToDoList();
            BaseGrid grid = (BaseGrid)view.Controls.Find("dataGrid1", true)[0];
            AddToDo(grid, "Send the invoice")["Completed"] = true;
            AddToDo(grid, "Book the hotel");
            UltraComboEditor completion = (UltraComboEditor)view.Controls.Find("uceTodo", true)[0];

            // Picks the filter item whose value is true; true.Equals lets null or other values
            // simply not match.
            completion.SelectedItem = completion.Items.Cast<Infragistics.Win.ValueListItem>().Single(item => true.Equals(item.DataValue));
            Assert.Equal("Send the invoice", grid.GetRows().Single()["Title"]);
            _window.Close();
        }

        [Fact]
        public void DailyRecurringToDoYieldsTheDaysSinceItWasLastGenerated()
        {
            // Last generated three days ago at 9:00, so the dates run from the next day through
            // today, at midnight, three in all; with no last date, only today.
            DailyReccuring daily = new DailyReccuring { LastGenerateDate = DateTime.Today.AddDays(-3).AddHours(9) };
            Assert.Equal(new[] { DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1), DateTime.Today }, daily.ToDoDates);

            Assert.Equal(new[] { DateTime.Today }, new DailyReccuring().ToDoDates);
        }

        [Fact]
        public void TheWizardsChoicesDecideWhetherTheModulesLoad()
        {
            Assert.Equal(typeof(ToDoList).FullName, new ModuleInfo(typeof(ToDoList).Assembly.Location).Type);
            SystemFunctionalUsingAttribute todo = (SystemFunctionalUsingAttribute)Attribute.GetCustomAttribute(typeof(ToDoList), typeof(SystemFunctionalUsingAttribute));
            ModuleFunctionalUsingAttribute expenses = (ModuleFunctionalUsingAttribute)Attribute.GetCustomAttribute(typeof(ExpensesModule), typeof(SystemFunctionalUsingAttribute));
            Assert.Equal(ConfiguredModule.Expenses, expenses.ConfiguredModule);

            // Each setting is flipped opposite to the other, showing each attribute follows its
            // own setting alone.
            ALBEZO.Common.Properties.MainSettings.Default.IsTodoListUsing = true;
            ALBEZO.Common.Properties.MainSettings.Default.IsExpensesUsing = false;
            Assert.True(todo.IsUsing);
            Assert.False(expenses.IsUsing);

            ALBEZO.Common.Properties.MainSettings.Default.IsTodoListUsing = false;
            ALBEZO.Common.Properties.MainSettings.Default.IsExpensesUsing = true;
            Assert.False(todo.IsUsing);
            Assert.True(expenses.IsUsing);
        }
    }
}
