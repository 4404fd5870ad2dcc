/*
 * Builds fixed time and expense entries on the first-start database, then runs each report type
 * through its generator and checks the HTML as flattened text. The constructor points the user
 * data folder at a fresh temporary folder, so the HTML, the .mht archive and the saved .xml
 * metadata land there and are deleted on dispose. Make gives every case the same March 2026 report
 * over both tasks. Cases then change one setting, save and restore the report, or pass it to the
 * HTML viewer and read the database afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Controls;
using ALBEZO.DataFacade;
using ALBEZO.Reports;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace ALBEZO.Tests.Reports
{
    /// <summary>
    /// The report generators (ALBEZO.Reports) and their XSLT files (bin/reports/xslt) on a first-start
    /// database with known entries on the sample task and a task billed at 50 an hour: each kind
    /// of report as its HTML, then the rules the reports rest on.
    /// </summary>
    [Collection("Database")]
    public class ReportGeneratorTests : FirstStartDatabase, IDisposable
    {
        /// <summary>
        /// Ends with a slash because paths are built by concatenation, as in _reportFolder +
        /// "DetailedInvoice.mht".
        /// </summary>
        private readonly string _reportFolder = Path.Combine(Path.GetTempPath(), "albezo-reports-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly Customer _customer;
        private readonly Project _project;
        private readonly Task _sample;
        private readonly Task _design;

        public ReportGeneratorTests()
        {
            NavigationHelper.CurrentUser = UserService.GetUserByID(1);
            NavigationHelper.WorkingFolder = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(_reportFolder);
            // The private static field is set by reflection so that everything the reports write
            // goes to the temporary folder.
            typeof(NavigationHelper).GetField("_userApplicationDataFolder", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, _reportFolder);

            _project = ProjectService.GetAllProject().Cast<Project>().Single();
            _customer = CustomerService.GetCustomerByID(_project.CustomerID);
            // Design joins the project's first category at rate 50, so two billable hours bill 100
            // in the invoice cases.
            _sample = (Task)ProjectService.GetAllTasksForProject(_project.ProjectID)[0];
            Category category = (Category)ProjectService.GetProjectCategories(_project.ProjectID)[0];
            _design = TaskService.AddNewTask(new Task { ProjectID = _project.ProjectID, Title = "Design", CategoryID = category.CategoryID,
                Status = _sample.Status, Rate = 50m, RateType = 1, Taxable = true });

            // In March the sample task has 1:30 + 0:45 = 2:15 and Design has 2:00 + 1:00 = 3:00,
            // 5:15 in all. The 20 April entry lies outside March, and the 4 March hour is the only
            // one not billable.
            Log(_sample, new DateTime(2026, 3, 2), 1, 30, true);
            Log(_sample, new DateTime(2026, 3, 3), 0, 45, true);
            Log(_design, new DateTime(2026, 3, 3), 2, 0, true);
            Log(_design, new DateTime(2026, 3, 4), 1, 0, false);
            Log(_design, new DateTime(2026, 4, 20), 3, 0, true);
            // The taxi, 2 at 12.5, is Design's 25. The hotel has no task, so it is a project
            // expense of 80, and together they make 105.
            ExpenseEntryService.AddNewExpenseEntry(0, 1, _customer.CustomerID, _project.ProjectID, 0, _design.TaskID, "taxi", 2m, 12.5m, new DateTime(2026, 3, 3), true);
            ExpenseEntryService.AddNewExpenseEntry(0, 1, _customer.CustomerID, _project.ProjectID, 0, null, "hotel", 1m, 80m, new DateTime(2026, 3, 10), true);
        }

        void IDisposable.Dispose()
        {
            // The unqualified call can't reach this explicit implementation, so it runs the
            // inherited Dispose before the folder is deleted.
            Dispose();
            Directory.Delete(_reportFolder, true);
        }

        private static void Log(Task task, DateTime date, int hours, int minutes, bool billable)
        {
            // The length goes in as today's date moved on by the hours and minutes; the entry's
            // day is the separate date argument.
            TimeEntryService.AddNewTimeEntry(0, 1, task.ProjectID, task.CategoryID, task.TaskID, task.Title + " work",
                DateTime.Today.AddHours(hours).AddMinutes(minutes), date, null, null, billable, false);
        }

        private static string Hours(int hours, int minutes)
        {
            // Expected times come from TimeStorage and amounts below from the culture's "c"
            // format, so the asserts follow the machine's formats.
            return new TimeStorage(hours, minutes).ToString();
        }

        private static string Money(decimal amount)
        {
            return amount.ToString("c");
        }

        /// <summary>
        /// A report of the type on the sample customer, its project and both tasks, for March 2026.
        /// </summary>
        private T Make<T>() where T : Report, new()
        {
            T report = new T();
            report.Header = new HeaderInfo();
            report.FileName = typeof(T).Name;
            report.AllowedUsers = "0,";
            // SelectedPeriod takes From and To as the range, here all of March.
            report.DateRange = ReportDateRange.SelectedPeriod;
            report.From = new DateTime(2026, 3, 1);
            report.To = new DateTime(2026, 3, 31);
            report.AddCustomer(_customer);
            report.AddProject(_project);
            report.AddTask(_sample);
            report.AddTask(_design);
            return report;
        }

        /// <summary>
        /// The report's HTML as text, tags dropped, as the viewer shows it.
        /// </summary>
        private static string Generate(Report report)
        {
            // Every report must link style.css; the check sits here so that each case makes it.
            string path = ReportGeneratorFacory.CreateForReport(report).GenerateReport(report);
            string html = File.ReadAllText(path);
            Assert.Contains("<link rel=\"stylesheet\" type=\"text/css\" href=\"style.css\"", html);
            // Each tag becomes a space and whitespace runs collapse to one, so
            // '<td>Design</td>\n<td>03:00</td>' reads ' Design 03:00 '.
            return Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ");
        }

        [Fact]
        public void SummaryTimesheetTotalsTheHoursOfEachTaskInTheRange()
        {
            string text = Generate(Make<SummaryTimesheetReport>());

            Assert.Contains("Summary Timesheet Report", text);
            // Design's 3:00 includes the non-billable hour, so this report ignores the billable
            // flag.
            Assert.Contains("Sample Task " + Hours(2, 15), text);
            Assert.Contains("Design " + Hours(3, 0), text);
            Assert.Contains("Total: " + Hours(5, 15), text);
        }

        [Fact]
        public void DetailedTimesheetListsEachEntryByDayWithSubtotals()
        {
            DetailedTimesheetReport report = Make<DetailedTimesheetReport>();
            report.IsUserNameIncluded = true;
            string text = Generate(report);

            Assert.Contains("Detailed Timesheet Report", text);
            Assert.Contains("Sample Customer Sample Project Design Design work Administrator " + Hours(2, 0), text);
            // The 3 March subtotal is the sample task's 0:45 plus Design's 2:00.
            Assert.Contains("Subtotal " + Hours(2, 45), text);
            Assert.Contains("Total: " + Hours(5, 15), text);
            Assert.DoesNotContain(new DateTime(2026, 4, 20).ToShortDateString(), text);
        }

        [Fact]
        public void SummaryExpensesTotalsTaskAndProjectExpenses()
        {
            string text = Generate(Make<SummaryExpensesReport>());

            Assert.Contains("Summary Expenses Report", text);
            Assert.Contains("Project Expenses: " + Money(80m), text);
            Assert.Contains("Design " + Money(25m), text);
            Assert.Contains("Total: " + Money(105m), text);
        }

        [Fact]
        public void DetailedExpensesListsEachExpenseByDay()
        {
            string text = Generate(Make<DetailedExpensesReport>());

            Assert.Contains("Detailed Expenses Report", text);
            Assert.Contains("Sample Customer Sample Project Design taxi " + Money(25m), text);
            Assert.Contains("Sample Customer Sample Project hotel " + Money(80m), text);
            Assert.Contains("Total: " + Money(105m), text);
        }

        [Fact]
        public void SummaryInvoiceBillsTheBillableHoursWithTaxes()
        {
            SummaryInvoice invoice = Make<SummaryInvoice>();
            // Only billable Design time is charged: 2:00 at 50 is 100, and 10% tax makes 110.
            invoice.InvoiceNumber = 7;
            invoice.Tax = 10m;
            invoice.Tax2 = 0m;
            string text = Generate(invoice);

            Assert.Contains("Summary Invoice", text);
            Assert.Contains("Invoice # 7", text);
            Assert.Contains("Design " + Hours(2, 0) + " " + Money(100m), text);
            Assert.Contains("Total " + Money(110m), text);
        }

        [Fact]
        public void DetailedInvoiceBillsEachBillableEntryAndTheChosenExpenses()
        {
            DetailedInvoice invoice = Make<DetailedInvoice>();
            invoice.InvoiceNumber = 8;
            invoice.Tax = 0m;
            invoice.Tax2 = 0m;
            // With project expenses on, the total of 180 is Design's 100 plus the hotel's 80. The
            // taxi is not in it, and both taxes are zero.
            invoice.IsIncludeProjectExpenses = true;
            string text = Generate(invoice);

            Assert.Contains("Detailed Invoice", text);
            Assert.Contains("Design 50 " + Hours(2, 0) + " 100.00T", text);
            Assert.Contains("hotel " + Money(80m), text);
            Assert.Contains("Total " + Money(180m), text);

            // Entries and expenses already on an invoice (quick billing) are not billed again.
            Gateway.DataProvider.ExecuteNonQuery(Gateway.DataProvider.GetGenericCommand(
                "insert into InvoiceTimeLog (TimeLogID, InvoiceItemID) select EntryLogID, 1 from TT_EntryLog where TaskID = ?", _design.TaskID));
            Gateway.DataProvider.ExecuteNonQuery(Gateway.DataProvider.GetGenericCommand(
                "insert into InvoiceExpenses (ExpensesID, InvoiceItemID) select ExpenseLogID, 1 from TT_ExpensesLog where Description = ?", "hotel"));
            // The invoice object is unchanged, so only the new links in the database can change
            // its output.
            text = Generate(invoice);
            Assert.DoesNotContain("Design 50", text);
            Assert.DoesNotContain("hotel", text);
        }

        [Theory]
        [InlineData(typeof(SummaryTimesheetReport))]
        [InlineData(typeof(DetailedTimesheetReport))]
        [InlineData(typeof(SummaryExpensesReport))]
        [InlineData(typeof(DetailedExpensesReport))]
        [InlineData(typeof(SummaryInvoice))]
        [InlineData(typeof(DetailedInvoice))]
        public void SavedReportIsRestoredAndGivesTheSameReport(Type type)
        {
            // Make is generic, so reflection builds Make<type> for the theory's runtime type.
            Report report = (Report)typeof(ReportGeneratorTests).GetMethod("Make", BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(type).Invoke(this, null);
            if (report is IInvoice)
            {
                ((IInvoice)report).InvoiceNumber = 12;
                ((IInvoice)report).Terms = "Net 30";
            }
            string html = Generate(report);
            // Writes FileName + ".xml" into the temporary folder, which is the path the restorer
            // reads next.
            ReportMetadataGeneratorFactory.CreateForReport(report).GenerateMetaData(report);

            Report restored = ReportRestorerFactory.CreateRestorer(_reportFolder + report.FileName + ".xml").RestoreFromMetaData();

            Assert.IsType(type, restored);
            Assert.Equal(new[] { _sample.TaskID, _design.TaskID }, restored.GetAllTasks().Cast<Task>().Select(t => t.TaskID));
            Assert.Equal(report.From, restored.From);
            Assert.Equal(report.To, restored.To);
            // Where the first HTML shows the type name, which Make set as FileName, the restored
            // report must show 'report'; everything else must match.
            Assert.Equal(html.Replace(type.Name, "report"), Generate(restored));
        }

        [Theory]
        [InlineData(GroupST.Task, "Sample Task 02:15 Design 03:00")]
        [InlineData(GroupST.Category, "General 05:15")]
        [InlineData(GroupST.Day, "03/02/2026 01:30 03/03/2026 02:45 03/04/2026 01:00")]
        public void SummaryTimesheetGroupsByTaskCategoryOrDay(GroupST group, string rows)
        {
            SummaryTimesheetReport report = Make<SummaryTimesheetReport>();
            report.Group = group;

            // Rows are written month first, and each '03/' becomes the first three characters of
            // the culture's short date for 1 March. By day the rows are 1:30, then 0:45 + 2:00 =
            // 2:45, then 1:00; by category, both tasks give 5:15 together.
            Assert.Contains(rows.Replace("03/", new DateTime(2026, 3, 1).ToShortDateString().Substring(0, 3)), Generate(report));
        }

        [Fact]
        public void OnlyEntriesInTheDateRangeAreCounted()
        {
            SummaryTimesheetReport report = Make<SummaryTimesheetReport>();
            report.From = new DateTime(2026, 3, 3);
            // Dropping 2 March leaves the sample task 0:45; adding 20 April gives Design 2:00 +
            // 1:00 + 3:00 = 6:00.
            report.To = new DateTime(2026, 4, 30);

            string text = Generate(report);

            Assert.Contains("Sample Task " + Hours(0, 45), text);
            Assert.Contains("Design " + Hours(6, 0), text);
        }

        [Theory]
        [InlineData(TaxType.Tax2_ON_Total_WithOUT_Tax1, 5.00, 115.00)]
        [InlineData(TaxType.Tax2_ON_Total_WITH_Tax1, 5.50, 115.50)]
        public void SecondTaxIsOnTheTotalWithOrWithoutTheFirst(TaxType taxType, double tax2, double total)
        {
            SummaryInvoice invoice = Make<SummaryInvoice>();
            invoice.InvoiceNumber = 9;
            invoice.Tax = 10m;
            invoice.Tax2 = 5m;
            // Tax 1 is 10% of 100 = 10. Tax 2 is 5% of 100 = 5.00 without it, or 5% of 110 = 5.50
            // with it. Attribute arguments can't be decimal, so the theory passes doubles.
            invoice.TaxType = taxType;

            string text = Generate(invoice);

            Assert.Contains("Tax 1 (10%) " + Money(10m), text);
            Assert.Contains("(5%) " + Money((decimal)tax2), text);
            Assert.Contains("Total " + Money((decimal)total), text);
        }
    
        [Fact]
        public void ViewerMarksTheInvoicesExpensesInvoicedAndSendsTheReportAsAnArchive()
        {
            DetailedInvoice invoice = Make<DetailedInvoice>();
            invoice.InvoiceNumber = 8;
            invoice.IsIncludeProjectExpenses = true;
            // The helper is shared, so its expense list is cleared and its current report set
            // before the viewer runs.
            ReportHelper.Instance.ExpensesToInvoiced.Clear();
            ReportHelper.Instance.CurrentReport = invoice;
            string path = ReportGeneratorFacory.CreateForReport(invoice).GenerateReport(invoice);

            using (HtmlViewer viewer = new HtmlViewer("March"))
            {
                viewer.OpenFile(path);
                // The private toolbar handler is called with tools keyed 'Invoiced' and then
                // 'SendMail', as if both were clicked.
                MethodInfo toolClick = typeof(HtmlViewer).GetMethod("ultraToolbarsManager1_ToolClick", BindingFlags.NonPublic | BindingFlags.Instance);
                toolClick.Invoke(viewer, new object[] { null, new ToolClickEventArgs(new ButtonTool("Invoiced")) });
                toolClick.Invoke(viewer, new object[] { null, new ToolClickEventArgs(new ButtonTool("SendMail")) });
            }

            System.Data.DataRow hotel = Gateway.DataProvider.ExecuteDataset(Gateway.DataProvider.GetGenericCommand(
                "select Invoiced, InvoiceID from TT_ExpensesLog where Description = ?", "hotel")).Tables[0].Rows[0];
            // The hotel must now be invoiced under 8, this invoice's number, and the send step
            // must have written DetailedInvoice.mht.
            Assert.True(Convert.ToBoolean(hotel["Invoiced"]));
            Assert.Equal(8, Convert.ToInt32(hotel["InvoiceID"]));
            Assert.StartsWith("MIME-Version: 1.0\r\nContent-Type: multipart/related", File.ReadAllText(_reportFolder + "DetailedInvoice.mht"));
        }
    }
}
