/*
 * Drives the expenses module through its view and grid on a fresh first-start database. The
 * constructor logs in the lowest-id administrator, switches approval on, clears the saved grid
 * settings, fills ObjectsTree, and gives every Actions value a do-nothing command if it has none,
 * so a lookup by action name always finds one. Each test opens the view with ShowExpenses, reaches
 * controls with the recursive Find, acts on rows or buttons, and checks storage through Stored.
 * AnswerMessageBoxes must be called before the action that opens a modal box, because only its
 * timer closes that box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.GUI;
using ALBEZO.Common.Properties;
using ALBEZO.Controls;
using ALBEZO.Controls.Filters;
using ALBEZO.Controls.Grid;
using ALBEZO.Modules;
using Rensatix.Windows.UI.Framework;
using Xunit;

namespace ALBEZO.Tests.Expenses
{
    /// <summary>
    /// The expenses module as the main window makes it (its view on the landing panel, the
    /// commands of the Actions values), on a new database with the administrator logged in and
    /// approval in use.
    /// </summary>
    [Collection("Database")]
    public class ExpensesTests : FirstStartDatabase
    {
        /// <summary>
        /// The first customer in ObjectsTree after FillData; AddExpense books every expense to it,
        /// and First throws if the sample data has no customer.
        /// </summary>
        private readonly Customer _customer;

        public ExpensesTests()
        {
            User admin = UserService.GetAdminWithMinId();
            User current = null;
            // LogInEx hands the logged-in user back through the ref parameter, and that user
            // becomes the CurrentUser that AddExpense and Stored read.
            UserService.LogInEx(admin.UserName, admin.Password, true, ref current);
            NavigationHelper.CurrentUser = current;
            // These are set on the shared MainSettings.Default object, so they stay set for later
            // tests in the same process.
            ALBEZO.Common.Properties.MainSettings.Default.IsApproveUsing = true;
            ALBEZO.Common.Properties.MainSettings.Default.ExpensesGridSettings = string.Empty;
            ObjectsTree.FillData();
            _customer = (Customer)ObjectsTree.Customers.Values.Cast<object>().First();
            // Commands are added only for names the manager lacks, so a command that is already
            // registered is kept and a second constructor run adds no duplicates.
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
                if (GUIHelper.Manager.Commands[action.ToString()] == null)
                    GUIHelper.Manager.Commands.Add(new Command(action.ToString(), delegate { }));
        }

        private static ExpensesView ShowExpenses()
        {
            // A new ViewManager over a new Panel on each call; the cast takes its LastView after
            // OnLoad as the expenses view and throws if that view is of another type.
            Shell.ViewManager = new ViewManager(new Panel());
            new ExpensesModule().OnLoad();
            return (ExpensesView)Shell.ViewManager.LastView;
        }

        private static T Find<T>(Control parent) where T : Control
        {
            // Depth-first in Controls order: a child is tested before its own children, the first
            // match wins, and null comes back when nothing matches.
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    return (T)child;
                T found = Find<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void AddExpense(decimal cost, bool billable)
        {
            ExpenseEntryService.AddNewExpenseEntry(0, NavigationHelper.CurrentUser.UserId, _customer.CustomerID, DBNull.Value, 0, DBNull.Value, "Taxi", 1, cost, DateTime.Today, billable);
        }

        private List<ExpenseEntry> Stored()
        {
            // Entries marked IsDeleted are left out, so a delete that only sets the flag counts as
            // gone.
            return ExpenseEntryService.GetAllExpensesForUser(NavigationHelper.CurrentUser).Cast<ExpenseEntry>().Where(e => !e.IsDeleted).ToList();
        }

        /// <summary>
        /// Answers the next message box with the given button and keeps its text.
        /// </summary>
        private static List<string> AnswerMessageBoxes(DialogResult answer)
        {
            // The list is returned at once and filled later on a Tick, so the caller reads it only
            // after the action that showed the box has returned.
            List<string> texts = new List<string>();
            // This Windows Forms timer ticks on the message loop, so it also fires while a modal
            // box runs its own loop; every 100 ms it checks the open forms.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // OpenForms is copied first because setting DialogResult closes a form and changes
                // the collection during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.Modal && !form.InvokeRequired)
                    {
                        // Mono's message box draws its text itself (field msgbox_text).
                        System.Reflection.FieldInfo text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        texts.Add(text == null ? form.Text : (string)text.GetValue(form));
                        form.DialogResult = answer;
                        // Stopping the timer ends the polling, but the loop still answers every
                        // modal form found in that same tick.
                        timer.Stop();
                    }
            };
            timer.Start();
            return texts;
        }

        [Fact]
        public void ExpenseAddedInTheGridIsSavedAndListed()
        {
            ExpensesView view = ShowExpenses();
            BaseGrid grid = Find<BaseGrid>(view);

            DataRowView row = grid.DataSource.AddNew();
            row["CustomerID"] = _customer.CustomerID;
            row["EntryDate"] = DateTime.Today;
            row["Quantity"] = 2m;
            row["Cost"] = 12.5m;
            // EndEdit commits the new row to the view before SaveEntity reads it.
            row.EndEdit();
            view.PerformAction(Actions.SaveEntity);

            ExpenseEntry saved = Stored().Single();
            // The amount is quantity times cost: 2 × 12.5 = 25.
            Assert.Equal(25m, saved.Amount);
            Assert.Equal(NavigationHelper.CurrentUser.UserId, saved.UserID);

            view.PerformAction(Actions.Refresh);
            bool cancel = false;
            view.Deactivate(ref cancel);
            view.Activate();
            Assert.Equal(saved.EntryLogID, (int)grid.GetRows().Single()["ExpenseLogID"]);
        }

        [Fact]
        public void CheckedRowsAreApprovedUnapprovedAndDeleted()
        {
            AddExpense(10m, true);
            AddExpense(20m, true);
            ExpensesView view = ShowExpenses();
            BaseGrid grid = Find<BaseGrid>(view);
            // Only the first grid row is checked; after the approve click, the entry with the
            // lower EntryLogID (the 10 expense) must be approved and the other must not.
            grid.GetRows()[0][BaseGrid.CheckColumnName] = true;

            // Each action control holds exactly one Button; Single throws if it holds none or
            // several.
            Find<ApproveExpenses>(view).Controls.OfType<Button>().Single().PerformClick();
            Assert.Equal(new[] { true, false }, Stored().OrderBy(e => e.EntryLogID).Select(e => e.Approved));

            Find<UnapproveExpenses>(view).Controls.OfType<Button>().Single().PerformClick();
            Assert.All(Stored(), e => Assert.False(e.Approved));

            // The answer is armed before the click because PerformClick blocks while the
            // confirmation box is open.
            List<string> asked = AnswerMessageBoxes(DialogResult.Yes);
            Find<DeleteExpensesFromGrid>(view).Controls.OfType<Button>().Single().PerformClick();
            Assert.Single(Stored());
            Assert.Contains("Delete the checked expenses?", asked.Single());
        }

        [Fact]
        public void FiltersNarrowTheRows()
        {
            AddExpense(10m, true);
            AddExpense(20m, false);
            ExpensesView view = ShowExpenses();
            BaseGrid grid = Find<BaseGrid>(view);
            LogGridFilter filter = Find<LogGridFilter>(view);
            Assert.Equal(2, grid.GetRows().Count);

            // Billable false leaves only the 20 expense; a null SelectedValue then removes that
            // filter again.
            filter.BillableFilter = new BooleanFilterValue { SelectedValue = false };
            Assert.Equal(20m, (decimal)grid.GetRows().Single()["Cost"]);

            filter.BillableFilter = new BooleanFilterValue { SelectedValue = null };
            // Neither expense has been approved here, so filtering for approved entries leaves no
            // rows.
            filter.ApprovedFilter = new BooleanFilterValue { SelectedValue = true };
            Assert.Empty(grid.GetRows());
        }

        [Fact]
        public void OnlyAnAdministratorSeesTheUsersFilter()
        {
            Assert.True(Find<LogGridFilter>(ShowExpenses()).VisibleUserFilter);

            // The role is changed on the same CurrentUser object, and a new view is opened so
            // VisibleUserFilter is read again.
            NavigationHelper.CurrentUser.RoleId = Roles.User;
            Assert.False(Find<LogGridFilter>(ShowExpenses()).VisibleUserFilter);
        }

        [Fact]
        public void LeavingWithAnUnfinishedExpenseWarns()
        {
            ExpensesView view = ShowExpenses();
            BaseGrid grid = Find<BaseGrid>(view);
            // The row has only a date and no customer or cost, which makes it the unfinished
            // expense.
            DataRowView row = grid.DataSource.AddNew();
            row["EntryDate"] = DateTime.Today;
            row.EndEdit();

            List<string> asked = AnswerMessageBoxes(DialogResult.Yes);
            bool cancel = false;
            // Deactivate refuses through ref cancel; with Yes answered, cancel still comes back
            // true and nothing is stored.
            view.Deactivate(ref cancel);

            Assert.True(cancel);
            Assert.Contains("The expense is not complete", asked.Single());
            Assert.Empty(Stored());
        }
    }
}
