/*
 * Turns a DetailedExpensesReport into an HTML file by loading its expenses into an in-memory
 * DataSet, writing them as an XML document to a string, then running an XSLT stylesheet chosen by
 * the report's Group. GenerateReport fixes the order: it stores the report in _detailedReport,
 * which every helper reads, writes the header while leaving the Report root open, fills the
 * DataSet, and passes the ExpensesLogInfo table to GroupByDay, GroupByWeek or GroupByMonth. Each
 * grouping method writes the rows of one period with an Amount of Quantity times Cost, a SubTotal
 * per period and a closing Total. The path of the HTML file is returned.
 */
using System;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using System.Data;
using ALBEZO.Common;
using System.Xml;
using System.IO;
using System.Xml.Xsl;
using System.Collections;
using System.Text;
using System.Diagnostics;
using ALBEZO.Common.Properties;

using ALBEZO.Localization;

namespace ALBEZO.Reports
{
    public class DetailedExpensesReportGenerator : ALBEZO.Reports.IReportGenerator
    {
        /// <summary>
        /// Assigned at the start of GenerateReport and read by every helper below, so none of them
        /// may run before it is set.
        /// </summary>
        private DetailedExpensesReport _detailedReport;

        public string GenerateReport(Report report)
        {
            // Debug.Assert only fires in debug builds; in a release build a report of another type
            // makes the 'as' cast yield null, and the first member access below throws.
            Debug.Assert(report is DetailedExpensesReport, "DetailedExpensesReportGenerator : current report is not a detailed expenses report");
            _detailedReport = report as DetailedExpensesReport;

            // Starts as the stylesheet folder; Daily, Monthly and Weekly each append their own
            // file name, and for any other Group value the path stays the folder itself.
            String xsltFolder = NavigationHelper.WorkingFolder + @"\reports\xslt\";

            if (_detailedReport.Group == GroupIST.Daily)
                xsltFolder += "DetailedExpensesGroupByDay.xsl";
            if (_detailedReport.Group == GroupIST.Monthly)
                xsltFolder += "DetailedExpensesGroupByMonth.xsl";
            if (_detailedReport.Group == GroupIST.Weekly)
                xsltFolder += "DetailedExpensesGroupByWeek.xsl";

            // The XML is built in memory and parsed back only for the transform, so no
            // intermediate XML file is written.
            StringWriter sw = new StringWriter();
            XmlTextWriter detailedExpensesXmlWriter = new XmlTextWriter(sw);
            string fileToWrite = Path.Combine(NavigationHelper.ReportFolderForUser, _detailedReport.FileName + ".html");
            // File.Create creates or truncates the HTML file before any data is read; the stream
            // stays open until the transform has written into it.
            FileStream htmlReportFileStream = File.Create(fileToWrite);

            detailedExpensesXmlWriter.Formatting = Formatting.Indented;
            detailedExpensesXmlWriter.WriteStartDocument();

            // Must come before the grouping calls: WriteHeaderInfo opens the Report root and
            // leaves it open, so the Date groups and the Total written later become its children.
            WriteHeaderInfo(detailedExpensesXmlWriter);
            DateTime from = _detailedReport.From;
            DateTime to = _detailedReport.To;

            #region Group By Day
            // Loads every customer, project, task and the expenses between From and To; only the
            // ExpensesLogInfo table is used below.
            DataSet detailedExpense = CreateDataSetWithInfo();
            DataTable table = detailedExpense.Tables["ExpensesLogInfo"];

            if (_detailedReport.Group == GroupIST.Daily)
            {
                GroupByDay(detailedExpensesXmlWriter, table, from, to);
            }
            else if (_detailedReport.Group == GroupIST.Weekly)
            {
                // move back to the start of the week
                from = from.AddDays( - ( ( (int) from.DayOfWeek - (int) MainSettings.Default.DayOfWeekStart + 7 ) % 7 ) );
                // Example of the shift above: from on a Wednesday (3) with a Monday start (1)
                // gives (3 - 1 + 7) % 7 = 2, so from moves back two days; the + 7 keeps the
                // operand non-negative when the day number is below the start's.
                GroupByWeek(detailedExpensesXmlWriter, table, from, to);
            }
            else if (_detailedReport.Group == GroupIST.Monthly)
            {
                GroupByMonth(detailedExpensesXmlWriter, table, from, to);
            }
            #endregion


            // WriteEndDocument closes the Report element still open from WriteHeaderInfo; Close
            // then flushes all output into sw.
            detailedExpensesXmlWriter.WriteEndDocument();
            detailedExpensesXmlWriter.Close();

            XslCompiledTransform xslt = new XslCompiledTransform();
            // Reads back the XML text collected in sw, which is complete only because the writer
            // was closed first.
            XmlReader reader = new XmlTextReader(new StringReader(sw.ToString())); ;
            xslt.Load(xsltFolder);
            // The HTML is written as UTF-16 (Encoding.Unicode) into the file created above.
            xslt.Transform(reader, new XmlTextWriter(htmlReportFileStream, Encoding.Unicode));
            htmlReportFileStream.Close();
            return (fileToWrite);
        }

        /// <summary>
        /// Returns a new, empty DailyReport table with the five columns of the field list.
        /// </summary>
        private DataTable CreateTableWithDailyInfo(DataSet ds)
        {
            DataTable table = DataSetHelper.CreateTable(("DailyReport"), "Date DateTime, Company String,Project String, Task String, Description String");
            return table;
        }

        /// <summary>
        /// Walks from from to to, one day at a time and inclusive at both ends; each day that has
        /// rows gets a Date element with one Company element per row, then a SubTotal, and days
        /// without rows write nothing. A Total of all subtotals follows the loop. Example: rows of
        /// 2 × 10.00 and 1 × 5.50 on one day give Amounts 20.00 and 5.50 and SubTotal 25.50, all
        /// formatted with the current culture's currency format.
        /// </summary>
        private void GroupByDay(XmlTextWriter writer, DataTable table, DateTime from, DateTime to)
        {
            double currentSubTotal = 0.0;
            double total = 0.0;
            double currentSum = 0.0;

            for (DateTime i = from; i <= to; i = i.AddDays(1))
            {
                // Compares EntryDate with day i written as a #...# date literal in month.day.year
                // order.
                String filter = String.Format("EntryDate = #{0}#", i.ToString("MM.dd.yyyy") );

                // Select returns the matching rows sorted by EntryDate.
                DataRow[] rows = table.Select(filter, "EntryDate");

                if ( rows.Length > 0 )
                {
                    writer.WriteStartElement("Date");
                    writer.WriteAttributeString("Value", i.ToShortDateString());

                    foreach ( DataRow row in rows )
                    {
                        // Company is cast with no DBNull check, so a null company makes the cast
                        // throw; Project, Task and Description fall back to an empty string
                        // instead.
                        String companyName = (string) row["Company"];
                        String projectName = String.Empty;
                        if ( row["Project"] != DBNull.Value ) 	
                        {
                            projectName = (string) row["Project"];
                        }

                        String taskName = String.Empty;
                        if ( row["Task"] != DBNull.Value )
                        {
                            taskName = (string) row["Task"];
                        }

                        String description = String.Empty;
                        if (row["Description"] != DBNull.Value )
                        {
                            description = (string) row["Description"];
                        }

                        // Quantity and Cost are Decimal columns converted to double before
                        // multiplying; currentSum is reset after each row.
                        currentSum = Convert.ToDouble(row["Quantity"]) * Convert.ToDouble( row["Cost"] );
                        currentSubTotal += currentSum;

                        writer.WriteStartElement("Company");
                        writer.WriteElementString("Name", companyName);
                        writer.WriteElementString("Project", projectName);
                        writer.WriteElementString("Task", taskName);
                        writer.WriteElementString("Description", description);
                        writer.WriteElementString("Amount", currentSum.ToString("c"));

                        // InvoiceID is written only when present, so rows with no invoice have no
                        // InvoiceID element.
                        if ( row["InvoiceID"] != DBNull.Value )
                        {
                            writer.WriteElementString("InvoiceID", ((int) row["InvoiceID"]).ToString() );
                        }
                        writer.WriteEndElement();					
                        currentSum = 0;
                    }
                    // The SubTotal closes the day's Date element and is added to the grand total
                    // before being reset for the next day.
                    writer.WriteElementString("SubTotal", currentSubTotal.ToString("c"));
                    total += currentSubTotal;
                    writer.WriteEndElement();					
                    currentSubTotal = 0;
                }
            }

            writer.WriteElementString("Total", total.ToString("c"));
        }

        /// <summary>
        /// Writes one Date element with From and To attributes for each week that has rows; each
        /// row becomes a Day element carrying its own EntryDate, and the SubTotal and Total work as
        /// in GroupByDay. GenerateReport has already moved from back to the configured week start,
        /// so every i the loop visits is the first day of a week.
        /// </summary>
        private void GroupByWeek( XmlTextWriter writer, DataTable table, DateTime from, DateTime to )
        {
            double currentSubTotal = 0.0;
            double total = 0.0;
            double currentSum = 0.0;

            // e is the last day of from's month; for example, from in February 2023 gives 28
            // February.
            DateTime e = new DateTime(from.Year, from.Month, DateTime.DaysInMonth(from.Year,from.Month) );

            int j = 0;
            // j is 1 for a Monday start and 0 otherwise. The loop steps to the day after weekEnd,
            // which is the next week start.
            if ( MainSettings.Default.DayOfWeekStart == DayOfWeek.Monday )
                j = 1;

            DateTime weekEnd = DateTime.MinValue;

            // The next week starts the day after weekEnd, so weeks never overlap.
            for (DateTime i = from; i <= to; i = weekEnd.AddDays(1) )
            {
                // weekEnd = i + GetBasePoint(start) - day number of i. Example with a Sunday
                // start: GetBasePoint returns 6, and for i on a Sunday (0) weekEnd is i + 6, the
                // following Saturday.
                weekEnd = i.AddDays( GetBasePoint( MainSettings.Default.DayOfWeekStart ) - (int)i.DayOfWeek );
                // Only when the report ends exactly on the last day of from's month, a week
                // running past that day is cut off at it, so the last group ends on to.
                if ( weekEnd >= e && to.Date == e.Date )
                    weekEnd = e;
                // Both bounds are inclusive; i and weekEnd are inserted as quoted text in their
                // default string form.
                String filter = String.Format("EntryDate >= '{0}' AND EntryDate <= '{1}'", i, weekEnd  ) ;

                DataRow[] rows = table.Select( filter, "EntryDate" );

                if ( rows.Length > 0 )
                {
                    writer.WriteStartElement("Date");
                    writer.WriteAttributeString("From", i.ToShortDateString() );
                    writer.WriteAttributeString("To", weekEnd.ToShortDateString() );

                    foreach ( DataRow row in rows )
                    {
                        String companyName = (string) row["Company"];
                        String projectName = String.Empty;
                        if ( row["Project"] != DBNull.Value ) 	
                        {
                            projectName = (string) row["Project"];
                        }

                        String taskName = String.Empty;
                        if ( row["Task"] != DBNull.Value )
                        {
                            taskName = (string) row["Task"];
                        }

                        String description = String.Empty;
                        if (row["Description"] != DBNull.Value )
                        {
                            description = (string) row["Description"];
                        }

                        currentSum = Convert.ToDouble(row["Quantity"]) * Convert.ToDouble( row["Cost"] );
                        currentSubTotal += currentSum;

                        writer.WriteStartElement("Day");
                        writer.WriteAttributeString("Value", ((DateTime)row["EntryDate"]).ToShortDateString()); 
                        writer.WriteElementString("Company", companyName);
                        writer.WriteElementString("Project", projectName);
                        writer.WriteElementString("Task", taskName);
                        writer.WriteElementString("Description", description);
                        writer.WriteElementString("Amount", currentSum.ToString("c"));

                        if ( row["InvoiceID"] != DBNull.Value )
                        {
                            writer.WriteElementString("InvoiceID", ((int) row["InvoiceID"]).ToString() );
                        }
                        writer.WriteEndElement();					
                        currentSum = 0;
                    }
                    writer.WriteElementString("SubTotal", currentSubTotal.ToString("c"));
                    total += currentSubTotal;
                    writer.WriteEndElement();					
                    currentSubTotal = 0;
                }
            }

            writer.WriteElementString("Total", total.ToString("c"));
        }

        /// <summary>
        /// Looks up an offset in a seven-entry table indexed by the DayOfWeek number of the week
        /// start (Sunday = 0 to Saturday = 6); GroupByWeek subtracts the current day number from it
        /// to reach the last day of the week.
        /// </summary>
        private int GetBasePoint( DayOfWeek startDayOfWeek )
        {
            int[] stop = new int[]{ 0x6,0x7,0x8,0x9,0x0a,0x0b,0x0c };
            return stop[ (int)startDayOfWeek ];
        }

        /// <summary>
        /// Splits from to to into calendar-month slices: the first begins at from, later ones on
        /// the 1st of each month, and the last ends at to. Each slice with rows gets a Date element
        /// whose To attribute is next, the exclusive bound one day past the slice; rows become Day
        /// elements, with SubTotal and Total as in the other groupings.
        /// </summary>
        private void GroupByMonth( XmlTextWriter writer, DataTable table, DateTime from, DateTime to )
        {
            double currentSubTotal = 0.0;
            double total = 0.0;
            double currentSum = 0.0;

            DateTime next = from;
            for (DateTime i = from; i <= to; i = next )
            {
                // Example: i = 31 January gives next = 28 February (AddMonths clamps the day), and
                // because Day is not 1, next moves back 27 days to 1 February; once i is a 1st,
                // AddMonths already lands on a 1st.
                next = i.AddMonths(1);
                if ( next.Day != 1 )
                {
                    next = next.AddDays( -next.Day + 1 );
                }

                // Clips the last slice: with to = 20 March at midnight, next becomes 21 March, and
                // the exclusive filter below still takes every entry of 20 March.
                if ( next > to )
                    next = to.AddDays(1);

                // The lower bound is inclusive and the upper exclusive, since next is also the
                // start of the following slice.
                String filter = String.Format("EntryDate >= '{0}' AND EntryDate < '{1}'", i, next  ) ;

                DataRow[] rows = table.Select( filter, "EntryDate" );

                if ( rows.Length > 0 )
                {
                    writer.WriteStartElement("Date");
                    writer.WriteAttributeString("From", i.ToShortDateString() );
                    writer.WriteAttributeString("To", next.ToShortDateString() );

                    foreach ( DataRow row in rows )
                    {
                        DateTime date = (DateTime) row["EntryDate"];
                        String shortDate = date.ToShortDateString();

                        String companyName = (string) row["Company"];
                        String projectName = String.Empty;
                        if ( row["Project"] != DBNull.Value ) 	
                        {
                            projectName = (string) row["Project"];
                        }

                        String taskName = String.Empty;
                        if ( row["Task"] != DBNull.Value )
                        {
                            taskName = (string) row["Task"];
                        }

                        String description = String.Empty;
                        if (row["Description"] != DBNull.Value )
                        {
                            description = (string) row["Description"];
                        }

                        currentSum = Convert.ToDouble(row["Quantity"]) * Convert.ToDouble( row["Cost"] );
                        currentSubTotal += currentSum;

                        writer.WriteStartElement("Day");
                        writer.WriteAttributeString("Value", shortDate );
                        writer.WriteElementString("Company", companyName);
                        writer.WriteElementString("Project", projectName);
                        writer.WriteElementString("Task", taskName);
                        writer.WriteElementString("Description", description);
                        writer.WriteElementString("Amount", currentSum.ToString("c"));

                        if ( row["InvoiceID"] != DBNull.Value )
                        {
                            writer.WriteElementString("InvoiceID", ((int) row["InvoiceID"]).ToString() );
                        }
                        writer.WriteEndElement();					
                        currentSum = 0;
                    }
                    writer.WriteElementString("SubTotal", currentSubTotal.ToString("c"));
                    total += currentSubTotal;
                    writer.WriteEndElement();					
                    currentSubTotal = 0;
                }
            }

            writer.WriteElementString("Total", total.ToString("c"));

        }

        /// <summary>
        /// Builds four tables and fills them from the report: customers with ID and company name,
        /// projects and tasks, then expense rows fetched once per customer with all of the report's
        /// projects and tasks, its From and To dates and AllowedUsers. The fetched object arrays
        /// are added by position, so their order must match the ExpensesLogInfo column list.
        /// FillExpenseTable skips any array whose ExpenseLogID is already in the table, so results
        /// repeated across customers are stored once.
        /// </summary>
        private DataSet CreateDataSetWithInfo()
        {
            DataTable customers = DataSetHelper.CreateTable("Customers", "CustomerID Int32 Required, CompanyName String");
            DataTable projects = DataSetHelper.CreateTable("Projects", "ProjectID Int32, CustomerID Int32, ProjectName String");
            DataTable tasks = DataSetHelper.CreateTable("Tasks", "TaskID Int32, Title String, Description String, ProjectID Int32, CategoryID Int32");
            // Column order is the contract with the arrays added in FillExpenseTable: position 0
            // is ExpenseLogID, which ExistsExpense reads.
            DataTable expenses = DataSetHelper.CreateTable("ExpensesLogInfo", "ExpenseLogID Int32 Required, UserID Int32, CustomerID Int32,Company String,ProjectID Int32,Project String,Task String,TaskID Int32, EntryDate DateTime, Description String, Cost Decimal, Quantity Decimal, Billable Boolean,CategoryID Int32, Approved Boolean, UserName String, InvoicedInv Boolean, Invoiced Boolean, InvoiceID Int32");

            DataSet reportInfoDataSet = new DataSet();
            reportInfoDataSet.Tables.Add(customers);
            reportInfoDataSet.Tables.Add(projects);
            reportInfoDataSet.Tables.Add(tasks);
            reportInfoDataSet.Tables.Add(expenses);

            // Each row array follows the column order of its table, for example ID and then
            // CompanyName for Customers.
            foreach (Customer customer in _detailedReport.GetAllCustomers())
            {
                customers.Rows.Add(new object[]{customer.ID,customer.CompanyName});
            }

            foreach (Project project in _detailedReport.GetAllProjects())
            {
                projects.Rows.Add(new object[] { project.ID, project.CustomerID, project.Name });
            }

            foreach (Task task in _detailedReport.GetAllTasks())
            {
                tasks.Rows.Add(new object[]{task.ID,task.Title, task.Description, task.ProjectID, task.CategoryID});
            }

            ArrayList al;

            foreach (Customer cust in _detailedReport.GetAllCustomers())
            {
                al = ExpenseEntryService.GetEnabledExpensesForCustomerByDateRange(cust, _detailedReport.GetAllProjects(), _detailedReport.GetAllTasks(), _detailedReport.From, _detailedReport.To, _detailedReport.AllowedUsers, false, true);
                FillExpenseTable(expenses, al);
            }

            return reportInfoDataSet;
        }

        /// <summary>
        /// Looks up a localized report string by key through GlobalizatorRegisrty.Globalizator.
        /// </summary>
        private string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetReportString(name);
        }

        /// <summary>
        /// Writes the Report root with a localized Type attribute and a full HeaderInfo element:
        /// flags, allowed users, date range, the names of all selected companies, projects and
        /// tasks, the grouping and the From and To dates. HeaderInfo is closed here, but Report is
        /// left open for the grouping output.
        /// </summary>
        private void WriteHeaderInfo(XmlTextWriter writer)
        {
            writer.WriteStartElement("Report");
            writer.WriteAttributeString("Type", GetString("ReportTypeDE"));
            writer.WriteStartElement("HeaderInfo");
            // bool.ToString gives True or False; lowercasing puts true or false into the XML.
            writer.WriteElementString("IsTimeIncluded", _detailedReport.IsTimeIncluded.ToString().ToLower());
            writer.WriteElementString("AllowedUsers", _detailedReport.AllowedUsers);
            writer.WriteElementString("TimeRange", _detailedReport.DateRange.ToString());
            writer.WriteStartElement("Companies");
            foreach (Customer customer in _detailedReport.GetAllCustomers())
            {
                writer.WriteElementString("Company", customer.CompanyName);
            }
            writer.WriteEndElement();
            writer.WriteStartElement("Projects");
            foreach (Project project in _detailedReport.GetAllProjects())
            {
                writer.WriteElementString("Project", project.Name);
            }
            writer.WriteEndElement();
            writer.WriteStartElement("Tasks");
            foreach (Task task in _detailedReport.GetAllTasks())
            {
                writer.WriteElementString("Task", task.Title);
            }
            writer.WriteEndElement();
            // Holds the name of the Group value, for example Daily.
            writer.WriteElementString("IncludeSubTotals", _detailedReport.Group.ToString());
            writer.WriteStartElement("Date");
            writer.WriteElementString("From", _detailedReport.From.ToShortDateString());
            writer.WriteElementString("To", _detailedReport.To.ToShortDateString());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns a new collection with the tasks whose ProjectID equals the project's ProjectID;
        /// the input is left unchanged, and an empty input gives an empty result.
        /// </summary>
        private TaskCollection GetTasksForProject(TaskCollection allTasksOfReport, Project project)
        {
            TaskCollection tasksForProject = new TaskCollection();

            foreach (Task task in allTasksOfReport)
            {
                if (task.ProjectID == project.ProjectID)
                    tasksForProject.Add(task);
            }
            return tasksForProject;
        }

        /// <summary>
        /// Returns a new collection with the projects whose CustomerID equals the customer's
        /// CustomerID; an empty input gives an empty result.
        /// </summary>
        private ProjectCollection GetProjectsForCustomer(ProjectCollection allProjectsOfReport, Customer customer)
        {
            ProjectCollection projectsForCustomer = new ProjectCollection();
            foreach (Project project in allProjectsOfReport)
            {
                if (project.CustomerID == customer.CustomerID)
                    projectsForCustomer.Add(project);
            }
            return projectsForCustomer;
        }

        /// <summary>
        /// Adds each object array as a row unless its ExpenseLogID is already present; rows are
        /// added as the loop runs, so repeats within one list are caught too.
        /// </summary>
        private void FillExpenseTable(DataTable tableExpensesLog, ArrayList expenses)
        {
            foreach (object[] expense in expenses)
            {
                if (!ExistsExpense(tableExpensesLog.Rows, expense))
                {
                    tableExpensesLog.Rows.Add(expense);
                }
            }
        }

        /// <summary>
        /// Linear scan comparing element 0 of the array, cast to int, with each row's ExpenseLogID;
        /// it stops at the first match and returns false for an empty table.
        /// </summary>
        private bool ExistsExpense(DataRowCollection rows, object[] expense)
        {
            bool expenseExists = false;
            foreach (DataRow row in rows)
            {
                if ((int)row["ExpenseLogID"] == (int)expense[0])
                {
                    expenseExists = true;
                    break;
                }
            }
            return expenseExists;
        }

        /// <summary>
        /// Returns true at the first project of the report that has the customer's CustomerID, and
        /// false when none does or the report has no projects.
        /// </summary>
        private bool ExistsProjectForCustomer(Customer customer)
        {
            bool hasProject = false;
            foreach (Project project in _detailedReport.GetAllProjects())
            {
                if (project.CustomerID == customer.CustomerID)
                {
                    return true;
                }
            }
            return hasProject;
        }

        /// <summary>
        /// Returns true at the first task of the report that has the project's ProjectID, and false
        /// when none does or the report has no tasks.
        /// </summary>
        private bool ExistsTaskForProject(Project project)
        {
            bool hasTask = false;
            foreach (Task task in _detailedReport.GetAllTasks())
            {
                if (task.ProjectID == project.ProjectID)
                {
                    return true;
                }
            }
            return hasTask;
        }
    }
}
