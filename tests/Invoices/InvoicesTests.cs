/*
 * Tests the invoices module on a first-start database after the constructor makes the first task
 * bill 50 an hour and taxable, so the totals can be traced. Some tests build invoices with
 * GenerateInvoiceHelper and save them through an InvoicePane, some drive the module in a real Form
 * with new managers put into Shell, and two run the whole main window in a separate app domain.
 * The module's internal service, its settings and some private members are reached through
 * reflection. Shell's managers, the thread culture and the tax settings are shared state, so each
 * test that changes them puts them back: the managers in Dispose, the others in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Controls;
using ALBEZO.Modules.Invoices;
using ALBEZO.Modules.Invoices.Controls;
using ALBEZO.Modules.Invoices.InvoiceDependent;
using ALBEZO.Modules.Invoices.Forms;
using ALBEZO.Modules.Invoices.TelerikPresentation;
using Infragistics.Win.UltraWinToolbars;
using Rensatix.Windows.UI.Framework;
using Xunit;

namespace ALBEZO.Tests.Invoices
{
    /// <summary>
    /// The invoices module (ALBEZO.Modules.Invoices) on a first-start database: invoices made from unbilled time and
    /// by hand in the invoice editor, edited, deleted, paid and exported; custom items; the
    /// taxes and grouping rules the totals rest on. The sample task bills 50 an hour.
    /// </summary>
    [Collection("Database")]
    public class InvoicesTests : FirstStartDatabase, IDisposable
    {
        private readonly Task _task;
        /// <summary>
        /// The test module's views are shown in this window, which Dispose closes.
        /// </summary>
        private readonly Form _window = new Form();
        /// <summary>
        /// Shell's managers are static and shared across tests, so the ones found at construction
        /// are kept here for Dispose to restore.
        /// </summary>
        private readonly ViewManager _otherViewManager = Shell.ViewManager;
        private readonly NavigationManager _otherNavigationManager = Shell.NavigationManager;

        public InvoicesTests()
        {
            NavigationHelper.CurrentUser = UserService.GetUserByID(1);
            // Index 0 is the sample task. With a rate of 50 and this pricing, 2 hours bills 100
            // and 1h30 bills 75.
            _task = (Task)TaskService.GetAllTasks()[0];
            _task.Rate = 50m;
            _task.RateType = (int)RatesEnum.ProjWorkTypeBasedPricing;
            _task.Taxable = true;
            Assert.True(TaskService.UpdateTaskInfo(_task));
            ObjectsTree.FillData();
        }

        /// <summary>
        /// The Form is disposed and Shell's managers are restored first. The final call binds to
        /// the inherited public Dispose, not to this explicit implementation, so it does not
        /// recurse.
        /// </summary>
        void IDisposable.Dispose()
        {
            _window.Dispose();
            Shell.ViewManager = _otherViewManager;
            Shell.NavigationManager = _otherNavigationManager;
            Dispose();
        }

        /// <summary>
        /// The module made, its toolbar button taken and the module shown, as the main window does
        /// (beside this test assembly's module); returns the Quick billing button.
        /// </summary>
        private ToolBase ShowInvoicesModule()
        {
            Panel landing = new Panel();
            // The landing panel is the window's first control, and the module tests check that
            // each view is placed in it.
            _window.Controls.Add(landing);
            _window.Show();
            Shell.ViewManager = new ViewManager(landing);
            // The invoices module comes first and this test assembly's module second, so
            // Modules[0] is Invoices and Modules[1] is the module used to navigate away.
            Shell.NavigationManager = new NavigationManager(string.Format("<modules><module url=\"{0}\"/><module url=\"{1}\"/></modules>",
                typeof(InvoiceModule).Assembly.Location, GetType().Assembly.Location));
            ModuleInfo invoices = Shell.NavigationManager.Modules[0];
            invoices.ModuleInstance = (Rensatix.Windows.UI.Framework.Module)invoices.Assembly.CreateInstance(invoices.Type);
            Shell.NavigationManager.ActivateModule(invoices);
            return ((InvoiceModule)invoices.ModuleInstance).ToolBarItem;
        }

        /// <summary>Clicks the tool; the invoice editor it opens is saved and closed.</summary>
        private static List<string> ClickSavingTheInvoice(ToolBase tool)
        {
            List<string> opened = new List<string>();
            // Every dialog is accepted. The handler records the dialog's type name and clicks its
            // Save and then Close buttons, and First throws when a caption is missing. The toolbar
            // tool has no public click, so its non-public RaiseToolClick is invoked by reflection.
            ALBEZO.Tests.Projects.ProjectsModuleTests.Answer(dialog => true, dialog =>
            {
                opened.Add(dialog.GetType().Name);
                foreach (string caption in new[] { "Save", "Close" })
                    AllControls(dialog).OfType<Button>().First(b => b.Text == caption).PerformClick();
            }, () => typeof(ToolBase).GetMethod("RaiseToolClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tool, new object[] { new ToolClickEventArgs(tool) }));
            return opened;
        }

        private static IEnumerable<Control> AllControls(Control control)
        {
            // Walks the tree depth-first and yields each control before its children, so nested
            // buttons are found too.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        private TimeEntry LogTime(int hours, int minutes, DateTime day)
        {
            // The length is passed as today plus the given time, so LogTime(1, 30, day) logs 1.5
            // hours. The description carries the day of the month.
            return TimeEntryService.AddNewTimeEntry(0, 1, _task.ProjectID, _task.CategoryID, _task.TaskID, "work " + day.Day,
                DateTime.Today.AddHours(hours).AddMinutes(minutes), day, null, null, true, false);
        }

        /// <summary>InvoiceService is the module's own (internal) store of invoices.</summary>
        private static List<Invoice> SavedInvoices()
        {
            // The type is looked up by its full name, and Type.EmptyTypes picks the parameterless
            // GetAllInvoices. The null target works because the method is static.
            Type service = typeof(Invoice).Assembly.GetType("ALBEZO.Modules.Invoices.InvoiceService");
            return (List<Invoice>)service.GetMethod("GetAllInvoices", Type.EmptyTypes).Invoke(null, null);
        }

        private static void DeleteInvoice(Invoice invoice)
        {
            Type service = typeof(Invoice).Assembly.GetType("ALBEZO.Modules.Invoices.InvoiceService");
            // DeleteInvoice is found by name alone and invoked as a static method.
            service.GetMethod("DeleteInvoice").Invoke(null, new object[] { invoice });
        }

        /// <summary>Saves the invoice as its editor's Save button does.</summary>
        private static Invoice SaveInEditor(Invoice invoice)
        {
            Invoice saved = null;
            // The saved invoice comes only through the InvoiceSaved event, so this returns null if
            // the event is not raised. HasChanges turning false confirms that the save finished
            // before the pane is disposed.
            using (InvoicePane pane = new InvoicePane(invoice, false))
            {
                pane.InvoiceSaved += delegate(object sender, InvoiceSavedByUIEventArgs e) { saved = e.SavedInvoice; };
                pane.SaveCurrentInvoice();
                Assert.False(pane.HasChanges);
            }
            return saved;
        }

        private DependentInvoice HandMadeInvoice(params ItemView[] lines)
        {
            DependentInvoice invoice = new DependentInvoice();
            invoice.MetaData.CustomerID = ((Customer)CustomerService.GetAllCustomers(false)[0]).CustomerID;
            // The fixed number INV-0009 is what the export test searches for in the written file.
            invoice.MetaData.InvoiceNumber = "INV-0009";
            invoice.MetaData.Date = DateTime.Today;
            // The invoice starts with no items, so its lines exist only as the given item views.
            invoice.InvoiceItems = new List<InvoiceItem>();
            invoice.ItemViews = lines.ToList();
            return invoice;
        }

        private static ItemView Line(string description, decimal unitCost, decimal qty, bool taxable)
        {
            return new ItemView(null, null, TypeAdded.Manual, "Item", description, unitCost, qty, 0, taxable, 0);
        }

        [Fact]
        public void QuickBillingInvoiceHoldsTheUnbilledLogsAtTheirRateAndMarksThemInvoiced()
        {
            LogTime(2, 0, new DateTime(2026, 3, 2));
            LogTime(1, 30, new DateTime(2026, 3, 3));
            // Only billable logs are passed, and all of them belong to the sample customer, so
            // BuildInvoices returns a single invoice.
            List<TimeEntry> unbilled = TimeEntryService.GetUninvoicedTimeLogs().Where(t => t.IsBillable).ToList();

            List<Invoice> invoices = new GenerateInvoiceHelper().BuildInvoices(unbilled, new List<ExpenseEntry>());

            Invoice invoice = Assert.Single(invoices);
            Invoice saved = SaveInEditor(invoice);
            Assert.True(saved.InvoiceID > 0);
            // The two lines are 2 h × 50 = 100 and 1.5 h × 50 = 75, which gives the subtotal of
            // 175 checked next.
            Assert.Equal(new[] { 100m, 75m }, saved.ItemViews.Select(v => v.Price).OrderByDescending(p => p));
            Assert.Equal(175m, Assert.Single(SavedInvoices()).StaticBilling.GetSubTotal());
            // Saving marks the logs as invoiced, so none are left unbilled.
            Assert.Empty(TimeEntryService.GetUninvoicedTimeLogs());
        }

        [Fact]
        public void ModuleShownAgainHasItsViewAndTheQuickBillingButtonStillOpensTheEditor()
        {
            ToolBase quickBilling = ShowInvoicesModule();
            ModuleInfo invoices = Shell.NavigationManager.Modules[0];
            // The module is left and shown again twice. Each return must leave LastError empty and
            // place the last view in the landing panel.
            for (int visit = 0; visit < 2; visit++)
            {
                Shell.NavigationManager.ActivateModule(Shell.NavigationManager.Modules[1]);
                Shell.NavigationManager.ActivateModule(invoices);
                Assert.Equal("", Shell.NavigationManager.LastError);
                Assert.Same(_window.Controls[0], Shell.ViewManager.LastView.Parent);
            }
            // At least one unbilled log is needed for quick billing to open an invoice.
            LogTime(1, 0, new DateTime(2026, 3, 2));

            // Quick billing opens exactly one dialog, the invoice editor.
            Assert.Equal(new[] { typeof(InvoiceForm).Name }, ClickSavingTheInvoice(quickBilling));
        }

        [Fact]
        public void QuickBillingForOneCustomerShowsTheInvoiceAndTheNextNewInvoiceGetsTheNextNumber()
        {
            LogTime(2, 0, new DateTime(2026, 3, 2));
            LogTime(1, 30, new DateTime(2026, 3, 3));
            ToolBase quickBilling = ShowInvoicesModule();

            ClickSavingTheInvoice(quickBilling);

            // The module's grid lists the newly saved invoice with the same number as the store.
            // GetNewInvoiceNumber, worked out from that list, gives a different number.
            ALBEZO.Modules.InvoiceGrid list = AllControls(Shell.ViewManager.LastView).OfType<ALBEZO.Modules.InvoiceGrid>().Single();
            Invoice saved = Assert.Single(list.InvoiceSource);
            Assert.Equal(Assert.Single(SavedInvoices()).MetaData.InvoiceNumber, saved.MetaData.InvoiceNumber);
            Assert.NotEqual(saved.MetaData.InvoiceNumber, ALBEZO.Modules.InvoiceGrid.GetNewInvoiceNumber(list.InvoiceSource));
        }

        [Fact]
        public void InvoicesMadeAnewOnASecondVisitKeepTheExpensesChoiceHidden()
        {
            // The result joins the shown module's name, its invoice count and whether the grid
            // offers expenses, separated by colons. "Invoices:0:False" means Invoices is shown
            // with no invoices and expenses hidden.
            Assert.Equal("Invoices:0:False", InMainWindow(delegate { WorkTheMainWindow(false); }));
        }

        [Fact]
        public void QuickBillingFromAnotherModuleShowsInvoicesWithTheNewInvoice()
        {
            Assert.Equal("Invoices:1:False", InMainWindow(delegate { WorkTheMainWindow(true); }));
        }

        /// <summary>
        /// Runs the job where the main window is made over the Expenses and Invoices modules and
        /// this test assembly's module.
        /// </summary>
        private static string InMainWindow(CrossAppDomainDelegate job)
        {
            // The modules are listed as Expenses, Invoices and then this assembly, so the job
            // finds Invoices at Modules[1]. Element 0 of the returned array is the string the job
            // stores under "result".
            return ALBEZO.Tests.Program.MainWindowJobsTests.RunInDomain(job, string.Format("<module url=\"{0}\"/><module url=\"{1}\"/><module url=\"{2}\"/>",
                typeof(ALBEZO.Modules.ExpensesModule).Assembly.Location, typeof(InvoiceModule).Assembly.Location, typeof(InvoicesTests).Assembly.Location))[0];
        }

        /// <summary>
        /// With Expenses off, the main window made as the program makes it shows Invoices, the test
        /// module, then Invoices again or runs quick billing; gives the module shown, its invoices
        /// and whether its grid offers expenses.
        /// </summary>
        private static void WorkTheMainWindow(bool quickBilling)
        {
            AppDomain.CurrentDomain.SetData("used", true);
            // The job is static and runs in another domain, so it builds its own test instance
            // there, with its own database and task setup. The finally block disposes it through
            // the explicit interface.
            InvoicesTests database = new InvoicesTests();
            try
            {
                // Expenses are switched off before the main form is made, so the grid is expected
                // to report them as not in use.
                ALBEZO.Common.Properties.MainSettings.Default.IsExpensesUsing = false;
                using (ALBEZO.GUI.ALBEZOMainForm form = new ALBEZO.GUI.ALBEZOMainForm())
                {
                    form.Show();
                    ToolBase tool = ((InvoiceModule)Shell.NavigationManager.Modules[1].ModuleInstance).ToolBarItem;
                    Button[] buttons = AllControls(form).OfType<Button>().ToArray();
                    // Single throws unless exactly one button has the caption, so the navigation
                    // buttons must be unique by their text.
                    buttons.Single(b => b.Text == "Invoices").PerformClick();
                    buttons.Single(b => b.Text == "Test module").PerformClick();
                    if (quickBilling)
                    {
                        database.LogTime(2, 0, DateTime.Today);
                        ClickSavingTheInvoice(tool);
                    }
                    else
                        buttons.Single(b => b.Text == "Invoices").PerformClick();
                    ALBEZO.Modules.InvoiceGrid grid = AllControls(Shell.ViewManager.LastView).OfType<ALBEZO.Modules.InvoiceGrid>().Single();
                    // IsExpensesUsing is a non-public property of the grid, so it is read by
                    // reflection.
                    AppDomain.CurrentDomain.SetData("result", new[] { string.Join(":", Shell.NavigationManager.CurrentModule.Name, grid.InvoiceSource.Count,
                        typeof(ALBEZO.Modules.InvoiceGrid).GetProperty("IsExpensesUsing", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid)) });
                }
            }
            finally
            {
                ((IDisposable)database).Dispose();
            }
        }

        [Fact]
        public void InvoiceByHandWithALineAndATaxHasItsTotal()
        {
            // Consulting is 40 × 2.5 = 100 and taxable, and Travel is 30 × 1 = 30 and not taxable,
            // so the subtotal is 130. The 10% tax applies only to the taxable 100, which gives 10
            // and a total of 140.
            DependentInvoice invoice = HandMadeInvoice(Line("Consulting", 40m, 2.5m, true), Line("Travel", 30m, 1m, false));
            invoice.MetaData.Tax1 = new Tax("VAT", 10m);
            invoice.MetaData.Tax2.Tax1 = invoice.MetaData.Tax1;

            SaveInEditor(invoice);

            BillingInfo billing = Assert.Single(SavedInvoices()).StaticBilling;
            Assert.Equal(130m, billing.GetSubTotal());
            Assert.Equal(10m, billing.GetTaxes());
            Assert.Equal(140m, billing.GetTotal());
        }

        [Fact]
        public void InvoiceIsEditedAndDeletedAndItsLogsAreFreed()
        {
            LogTime(2, 0, new DateTime(2026, 3, 2));
            Invoice invoice = new GenerateInvoiceHelper().BuildInvoices(TimeEntryService.GetUninvoicedTimeLogs(), new List<ExpenseEntry>())[0];
            // This flag is stored with the invoice and read back below.
            invoice.MetaData.LoadOnlyApprovedData = true;
            SaveInEditor(invoice);

            Invoice stored = Assert.Single(SavedInvoices());
            Assert.True(stored.MetaData.LoadOnlyApprovedData);
            stored.MetaData.Notes = "second look";
            // The discount is a percentage: 2 h × 50 = 100, less 10% leaves 90. No tax is set, so
            // the total is 90.
            stored.MetaData.Discount = 10m;
            SaveInEditor(stored);
            Invoice edited = Assert.Single(SavedInvoices());
            Assert.Equal("second look", edited.MetaData.Notes);
            Assert.Equal(90m, edited.StaticBilling.GetTotal());
            // Editing the invoice keeps its logs invoiced. Deleting it frees the one log again.
            Assert.Empty(TimeEntryService.GetUninvoicedTimeLogs());

            DeleteInvoice(edited);
            Assert.Empty(SavedInvoices());
            Assert.Single(TimeEntryService.GetUninvoicedTimeLogs());
        }

        [Fact]
        public void PaymentsReduceTheBalanceAndDeletingOneRestoresIt()
        {
            SaveInEditor(HandMadeInvoice(Line("Consulting", 100m, 1m, false)));
            int invoiceId = Assert.Single(SavedInvoices()).InvoiceID;

            Payment first = PaymentsService.AddPayment(new Payment(invoiceId, DateTime.Today, 30m, "cheque"));
            PaymentsService.AddPayment(new Payment(invoiceId, DateTime.Today, 20m, "cash"));
            // The balance is 100 less 30 and 20, which leaves 50.
            Assert.Equal(50m, Assert.Single(SavedInvoices()).StaticBilling.GetBalanceDue());
            // The Payments tab lists them by date under a culture whose dates do not read back.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("et-EE");
            try
            {
                // The view is created by its type name and activated, which fills its private
                // table; the table should list both payments.
                BaseView payments = (BaseView)Activator.CreateInstance(typeof(Invoice).Assembly.GetType("ALBEZO.Modules.PaymentsView"));
                payments.Activate();
                System.Data.DataTable table = (System.Data.DataTable)payments.GetType().GetField("_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(payments);
                Assert.Equal(2, table.DefaultView.Count);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.True(PaymentsService.DeletePayment(first));
            // Removing the 30 payment leaves only the 20, so the balance rises to 80, and only the
            // cash payment remains.
            Assert.Equal(80m, Assert.Single(SavedInvoices()).StaticBilling.GetBalanceDue());
            Assert.Equal(new[] { "cash" }, PaymentsService.LoadPayments(invoiceId).Select(p => p.Notes));
        }

        [Fact]
        public void CustomItemIsAddedEditedAndDeleted()
        {
            // Add and Update return the stored item, and a non-null result means success.
            CustomItem item = CustomItemService.AddCustomItem(new CustomItem { ItemName = "Setup", Description = "once", Cost = 25m, Qty = 1m, Taxable = true });
            Assert.NotNull(item);

            item.Cost = 30m;
            Assert.NotNull(CustomItemService.UpdateCustomItem(item));
            Assert.Equal(30m, Assert.Single(CustomItemService.LoadItems()).Cost);

            Assert.True(CustomItemService.DeleteCustomItem(item));
            Assert.Empty(CustomItemService.LoadItems());
        }

        [Fact]
        public void ExportWritesTheInvoiceToAFile()
        {
            SaveInEditor(HandMadeInvoice(Line("Consulting", 100m, 1m, false)));

            // ExportToTmp writes a temporary file and returns its path. The file is read as text,
            // and the finally block deletes it even when a check fails.
            string path = new TelerikInvoicePresenter(Assert.Single(SavedInvoices())).ExportToTmp(ExportTypes.PDF);

            try
            {
                string text = File.ReadAllText(path);
                Assert.Contains("INV-0009", text);
                Assert.Contains("Consulting", text);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CumulativeSecondTaxIsChargedOnTheFirstTaxToo()
        {
            Tax tax1 = new Tax("Tax 1", 10m);
            List<Tax> notCumulative = new List<Tax> { tax1, new Tax2("Tax 2", 5m, tax1, TaxType.NotCumulative) };
            List<Tax> cumulative = new List<Tax> { tax1, new Tax2("Tax 2", 5m, tax1, TaxType.Cumulative) };

            // A non-cumulative second tax is taken on the base alone: 10% + 5% of 100 = 15. A
            // cumulative one is also charged on the first tax: 5% of 110 = 5.5, which gives 15.5.
            Assert.Equal(15m, new BillingInfo(100m, 0m, 0m, 0m, notCumulative).GetTaxes());
            Assert.Equal(15.5m, new BillingInfo(100m, 0m, 0m, 0m, cumulative).GetTaxes());
            // The discount (percent) lowers the taxed amount: 10% off 100 taxes 90.
            Assert.Equal(103.5m, new BillingInfo(100m, 0m, 0m, 10m, notCumulative).GetTotal());

            // A new invoice takes the taxes of the settings, where Tax2 is kept without its Tax1.
            object settings = typeof(Invoice).Assembly.GetType("ALBEZO.Modules.Invoices.Properties.Settings").GetProperty("Default").GetValue(null);
            PropertyInfo taxOne = settings.GetType().GetProperty("Tax1"), taxTwo = settings.GetType().GetProperty("Tax2");
            // Settings.Default is shared, so the original taxes are kept here and put back in the
            // finally block.
            object otherTax1 = taxOne.GetValue(settings), otherTax2 = taxTwo.GetValue(settings);
            taxOne.SetValue(settings, tax1);
            taxTwo.SetValue(settings, new Tax2("Tax 2", 5m, new Tax(), TaxType.Cumulative));
            try
            {
                // A new invoice joins the stored Tax2 to the stored Tax1, since the result is the
                // cumulative 15.5 even though the stored Tax2 holds an empty Tax.
                Assert.Equal(15.5m, HandMadeInvoice(Line("Consulting", 100m, 1m, true)).CalculateBilling().GetTaxes());
            }
            finally
            {
                taxOne.SetValue(settings, otherTax1);
                taxTwo.SetValue(settings, otherTax2);
            }
        }

        [Fact]
        public void SummaryGroupingJoinsLogsOfOneTaskWhileDetailedKeepsALinePerLog()
        {
            LogTime(2, 0, new DateTime(2026, 3, 2));
            LogTime(1, 30, new DateTime(2026, 3, 3));
            Invoice invoice = new GenerateInvoiceHelper().BuildInvoices(TimeEntryService.GetUninvoicedTimeLogs(), new List<ExpenseEntry>())[0];

            // Built with the default appearance, the invoice has one line per log.
            Assert.Equal(2, invoice.ItemViews.Count);

            invoice.ItemsAppearance = new SummaryItemsAppearance { GroupBy = new GroupBy { TaskName = true } };
            // Grouping by task name joins both logs into one line: 2 + 1.5 = 3.5 hours, priced at
            // 175, with the task title in its description.
            ItemView summary = Assert.Single(invoice.BuildItemsViewGroups(invoice.InvoiceItems, invoice.ItemsAppearance));
            Assert.Equal(3.5m, summary.Qty);
            Assert.Equal(175m, summary.Price);
            Assert.Contains(_task.Title, summary.Description);
        }

        [Fact]
        public void BalanceAfterSeveralPaymentsIsTheTotalLessTheirSum()
        {
            List<Tax> taxes = new List<Tax> { new Tax("Tax 1", 0m), new Tax2() };
            // The payments add up to 30 + 45.5 = 75.5.
            decimal paid = PaymentsHelper.CalculatePayments(new List<Payment> { new Payment(1, DateTime.Today, 30m, ""), new Payment(1, DateTime.Today, 45.5m, "") });

            // Both taxes are zero, so the total is just the first two amounts, 60 + 40 = 100. Less
            // the 75.5 paid, the balance is 24.5.
            BillingInfo billing = new BillingInfo(60m, 40m, paid, 0m, taxes);

            Assert.Equal(75.5m, billing.GetPayments());
            Assert.Equal(24.5m, billing.GetBalanceDue());
        }
    }
}
