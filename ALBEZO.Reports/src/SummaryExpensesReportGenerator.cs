/*
 * Builds a summary expenses report as an HTML file. It loads the report's customers, projects,
 * tasks and expense rows into a related in-memory DataSet, writes them as XML grouped by task,
 * category or day, and runs that XML through an XSL stylesheet chosen by the same grouping.
 * GenerateReport stores the report in a field that the header writer and dataset builder read, so
 * those helpers only work after it is set. The header opens the root Report element, one grouping
 * method adds customers and totals, and GenerateReport closes the root before transforming.
 */
#region Usings
using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using ALBEZO.Localization;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using Entity = ALBEZO.BusinessLogic.Entities.Entity;
using Task = ALBEZO.BusinessLogic.Entities.Task; 
#endregion

namespace ALBEZO.Reports
{
	public class SummaryExpensesReportGenerator : IReportGenerator
	{
		/// <summary>
		/// Set at the start of each GenerateReport call and read by WriteHeaderInfo,
		/// CreateDataSetWithInfo and the Exists helpers, so none of them may run before it is
		/// assigned.
		/// </summary>
		private SummaryExpensesReport _summaryReport = null;

		public SummaryExpensesReportGenerator()
		{
		}

		/// <summary>
		/// Returns the path of the HTML file it wrote into the user's report folder, named after
		/// the report's FileName plus .html. The XML is assembled in memory and transformed
		/// straight into that file.
		/// </summary>
		public string GenerateReport(Report report)
		{
			// Callers must pass a SummaryExpensesReport, and this assertion only fires in debug
			// builds.
			Debug.Assert(report is SummaryExpensesReport,
				"SummaryExpensesReportGenerator : current report is not a summary expenses report");

			_summaryReport = report as SummaryExpensesReport;			

			// The stylesheet name is appended to the xslt folder according to Group, one name for
			// each of the three GroupSE values tested here.
			string xslFile = NavigationHelper.WorkingFolder + "\\reports\\xslt\\";
			// determinate the proper xsl to use.
			if (_summaryReport.Group == GroupSE.Day)
				xslFile += "SummaryExpensesGroupByDay.xsl";
			if (_summaryReport.Group == GroupSE.Category)
				xslFile += "SummaryExpensesGroupByCategory.xsl";
			if (_summaryReport.Group == GroupSE.Task)
				xslFile += "SummaryExpensesGroupByTask.xsl";

			StringWriter strWriter = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(strWriter);
			
			string fname = Path.Combine(NavigationHelper.ReportFolderForUser, _summaryReport.FileName + ".html");
			// File.Create truncates any existing report with the same name, and the stream stays
			// open until the transform has written into it.
			FileStream fs = File.Create(fname);
			writer.Formatting = Formatting.Indented;

			// all right let's stick with dates only.
			DateTime minDate = _summaryReport.From;
			DateTime maxDate = _summaryReport.To;

			// WriteHeaderInfo leaves the Report root element open so the grouping output below
			// lands inside it; the WriteEndElement after the grouping call closes that root.
			WriteHeaderInfo(writer);
			
			
			// Must run after _summaryReport is set, since it reads customers, projects, tasks,
			// range and users from it.
			DataSet ds = CreateDataSetWithInfo();
			
			if (_summaryReport.Group == GroupSE.Task)
			{
				GroupByTask(writer, ds, minDate, maxDate);
			}
			else if (_summaryReport.Group == GroupSE.Category)
			{
				GroupByCategory(writer, ds, minDate, maxDate);
			}
			else if (_summaryReport.Group == GroupSE.Day)
			{
				GroupByDay(writer, ds, minDate, maxDate);
			}

			// Closes Report, the last element still open, before the document is ended and the
			// writer flushed into strWriter. Reading strWriter before this would give incomplete
			// XML.
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();

			
			XslCompiledTransform xslTransform = new XslCompiledTransform();

			// now create a reader for the writer and see if the output is right...
			XmlReader xmlReader = new XmlTextReader( new StringReader(strWriter.ToString()) );

			// now let's transform the report :)
			xslTransform.Load(xslFile);

			// The transform output is written as UTF-16 (Encoding.Unicode) into the file stream
			// opened above.
			xslTransform.Transform(xmlReader, new XmlTextWriter(fs, System.Text.Encoding.Unicode) );
			fs.Close();

			return fname;
		}

		/// <summary>
		/// Writes Customer, Project and Task elements. Customer-only expenses go onto the Customer
		/// element and straight into the grand total. Project-only and task expenses feed the
		/// project's SubTotal, which is then added to the Total written after all customers.
		/// Example: customer expenses 10, project expenses 5 and tasks 3 and 2 give SubTotal 10 and
		/// Total 20.
		/// </summary>
		private void GroupByTask(XmlTextWriter writer, DataSet ds, DateTime from, DateTime to)
		{
			double subTotal = 0;
			double projectsTotal = 0;
			double result = 0;
			double taskAmount = 0;

			foreach(DataRow customerRow in ds.Tables["Customers"].Rows)
			{
				string customer = (string)customerRow["CompanyName"];

				writer.WriteStartElement("Customer");
				writer.WriteAttributeString("Name", customer);
				
				// The attributes must be written before any child element starts, which is why the
				// customer amount is fetched here. It returns true when any customer-only row
				// exists, even if all of them fall outside the range, so an Amount of zero can
				// appear.
				if (GetAmountForCustomerOnly( (int)customerRow["CustomerID"],ds.Tables["ExpensesLogInfo"], from, to, out result))
				{
					writer.WriteAttributeString("Text", "Customer Expenses");
					writer.WriteAttributeString("Amount", result.ToString("c"));
					projectsTotal += result;
				}

				foreach(DataRow projectRow in customerRow.GetChildRows(ds.Relations["CustProjects"]))
				{							
					string project = (string)projectRow["ProjectName"];

					writer.WriteStartElement("Project");
					writer.WriteAttributeString("Name", project);
					
					if (GetAmountForProjectOnly((int) projectRow["CustomerID"],(int)projectRow["ProjectID"],ds.Tables["ExpensesLogInfo"], from, to, out result))
					{
						writer.WriteAttributeString("Text", "Project Expenses");
						writer.WriteAttributeString("Amount", result.ToString("c") );
						subTotal += result;
					}

					// Tasks with no expense rows at all are skipped. A task whose rows all lie
					// outside the range still gets a Task element with a zero amount.
					foreach(DataRow taskRow in projectRow.GetChildRows(ds.Relations["ProjTasks"]))
					{						
						if (GetAmountForTaskOnly( (int)taskRow["TaskID"], ds.Tables["ExpensesLogInfo"], from, to, out taskAmount))
						{
							string title = (string)taskRow["Title"];	
						
							writer.WriteStartElement("Task");
							writer.WriteAttributeString("Name", title);					
							subTotal += taskAmount;
							writer.WriteAttributeString("Amount", taskAmount.ToString("c"));
							writer.WriteEndElement();
						}
						taskAmount = 0;						
					}
					writer.WriteElementString("SubTotal", subTotal.ToString("c"));
					
					projectsTotal+=subTotal;
					
					// Cleared per project so each SubTotal covers only its own project.
					subTotal = 0;

					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			// Written after the last Customer closes, as a sibling of the Customer elements inside
			// Report.
			writer.WriteElementString("Total", projectsTotal.ToString("c"));
		}

		/// <summary>
		/// Writes Customer &gt; Project &gt; Category elements: the project's task expenses in the
		/// range summed by their task's category, the project's SubTotal, then one Total.
		/// </summary>
		private void GroupByCategory(XmlTextWriter writer, DataSet ds, DateTime from, DateTime to)
		{
			double projectsTotal = 0;
			Hashtable categoryNames = new Hashtable();
			foreach (Category category in TaskService.GetCategoriesForTask(null))
				categoryNames[category.CategoryID] = category.Name;

			foreach (DataRow customerRow in ds.Tables["Customers"].Rows)
			{
				writer.WriteStartElement("Customer");
				writer.WriteAttributeString("Name", (string)customerRow["CompanyName"]);
				foreach (DataRow projectRow in customerRow.GetChildRows(ds.Relations["CustProjects"]))
				{
					writer.WriteStartElement("Project");
					writer.WriteAttributeString("Name", (string)projectRow["ProjectName"]);
					// SortedList keys the sums by category name, so Category elements come out
					// alphabetically and each name appears once per project.
					SortedList amounts = new SortedList();
					// Task expense rows are matched to the project by the row's own ProjectID, not
					// through the Tasks table; the date range is applied afterwards in the loop.
					foreach (DataRow row in ds.Tables["ExpensesLogInfo"].Select(String.Format("TaskID is not null and ProjectID = {0}", projectRow["ProjectID"])))
					{
						DateTime d = (DateTime)row["EntryDate"];
						if (d < from || d > to)
							continue;
						// A CategoryID with no entry in categoryNames, including a null one, is
						// summed under an empty name.
						string name = (string)categoryNames[row["CategoryID"]] ?? String.Empty;
						// Each row adds Quantity times Cost to its category's running sum; for
						// example, rows of 2 x 5 and 1 x 3 in one category give 13.
						amounts[name] = (amounts.Contains(name) ? (double)amounts[name] : 0) + Convert.ToDouble(row["Quantity"]) * Convert.ToDouble(row["Cost"]);
					}
					double subTotal = 0;
					foreach (DictionaryEntry amount in amounts)
					{
						writer.WriteStartElement("Category");
						writer.WriteAttributeString("Name", (string)amount.Key);
						writer.WriteAttributeString("Amount", ((double)amount.Value).ToString("c"));
						writer.WriteEndElement();
						subTotal += (double)amount.Value;
					}
					writer.WriteElementString("SubTotal", subTotal.ToString("c"));
					projectsTotal += subTotal;
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteElementString("Total", projectsTotal.ToString("c"));
		}

		/// <summary>
		/// For each customer, writes one Date element for each day in the range that has
		/// customer-only expenses. It then writes a ProjectsExpenses element with per-day
		/// project-only amounts and, nested inside it, a TasksExpenses element with per-day task
		/// amounts. All three kinds feed one SubTotal per customer, and the grand Total follows all
		/// customers.
		/// </summary>
		private void GroupByDay(XmlTextWriter writer, DataSet ds, DateTime from, DateTime to)
		{
			double subTotal = 0;
			double projectsTotal = 0;
			double result = 0;
			double taskAmount = 0;

			foreach(DataRow customerRow in ds.Tables["Customers"].Rows)
			{
				string customer = (string)customerRow["CompanyName"];

				writer.WriteStartElement("Customer");
				writer.WriteAttributeString("Name", customer);
				
				
				// Both ends are inclusive and the date steps one day at a time, so a three-day
				// range runs three iterations, each queried through the dated filter overloads.
				for (DateTime currDate = from; currDate <= to; currDate = currDate.AddDays(1) )
				{
					if (GetAmountForCustomerOnly((int)customerRow["CustomerID"], ds.Tables["ExpensesLogInfo"], currDate, out result))
					{
						writer.WriteStartElement("Date");
						writer.WriteAttributeString("Value", currDate.ToShortDateString());
						writer.WriteElementString("Amount", result.ToString("c"));
						writer.WriteEndElement();
						subTotal += result;
					}
				}

				// now add projects
				writer.WriteStartElement("ProjectsExpenses");
				writer.WriteAttributeString("Name", "ProjectsExpenses");

				for (DateTime currDate = from; currDate <= to; currDate = currDate.AddDays(1))
				{
					if (GetAmountForProjectOnly((int)customerRow["CustomerID"], ds.Tables["ExpensesLogInfo"], currDate, out result))
					{
						writer.WriteStartElement("Date");
						writer.WriteAttributeString("Value", currDate.ToShortDateString());
						writer.WriteElementString("Amount", result.ToString("c"));
						writer.WriteEndElement();
						subTotal += result;
					}
				}

				writer.WriteStartElement("TasksExpenses");
				writer.WriteAttributeString("Name", "TasksExpenses");

				for (DateTime currDate = from; currDate <= to; currDate = currDate.AddDays(1))
				{
					if (GetAmountForTaskOnly((int)customerRow["CustomerID"], ds.Tables["ExpensesLogInfo"], currDate, out taskAmount))
					{
						writer.WriteStartElement("Date");
						writer.WriteAttributeString("Value", currDate.ToShortDateString());
						writer.WriteElementString("Amount", taskAmount.ToString("c"));
						writer.WriteEndElement();
						subTotal += taskAmount;
					}
				}
				
				// Closes TasksExpenses while ProjectsExpenses is still open, so SubTotal is
				// written inside ProjectsExpenses.
				writer.WriteEndElement();

				writer.WriteElementString("SubTotal", subTotal.ToString("c"));
				projectsTotal += subTotal;
				subTotal = 0;

				// These two calls close ProjectsExpenses and then Customer.
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteElementString("Total", projectsTotal.ToString("c"));
		}

		/// <summary>
		/// Customer-only means rows with neither a project nor a task.
		/// </summary>
		private bool GetAmountForCustomerOnly(int customerID, DataTable expensesLog, DateTime from, DateTime to, out double result)
		{
			string expression =
				String.Format("ProjectID is null and TaskID is null and CustomerID = {0}", customerID );

			return GetAmountFor(expression, expensesLog, from, to, out result);
		}

		/// <summary>
		/// The date is placed in the filter as a # delimited literal in month.day.year order, so
		/// only rows whose EntryDate equals that date value match.
		/// </summary>
		private bool GetAmountForCustomerOnly(int customerID, DataTable expensesLog, DateTime forDate, out double result)
		{
			string expression = String.Format("ProjectID is null and TaskID is null and CustomerID = {0} and EntryDate = #{1}#", customerID, forDate.ToString("MM.dd.yyyy"));

			return GetAmountFor(expression, expensesLog, forDate, out result);
		}


		/// <summary>
		/// Project-only rows carry a project but no task; the project is matched together with its
		/// customer.
		/// </summary>
		private bool GetAmountForProjectOnly(int customerID, int projectID, DataTable expensesLog, DateTime from, DateTime to, out double result)
		{
			string expression =
				String.Format("TaskID is null and CustomerID = {0} and ProjectID = {1}", customerID, projectID);

			return GetAmountFor(expression, expensesLog, from, to, out result);
		}

		/// <summary>
		/// Unlike the range overload, this matches every project of the customer at once, so the
		/// day amount is a customer-wide project total.
		/// </summary>
		private bool GetAmountForProjectOnly(int customerID, DataTable expensesLog, DateTime forDate, out double result)
		{
			string expression =
				String.Format("ProjectID is not null and TaskID is null and CustomerID = {0} and EntryDate = #{1}#",customerID, forDate.ToString("MM.dd.yyyy"));

			return GetAmountFor(expression, expensesLog, forDate, out result);
		}

		/// <summary>
		/// Matches every row of the task regardless of customer or project; the date range is
		/// applied later in GetAmountFor.
		/// </summary>
		private bool GetAmountForTaskOnly(int taskID, DataTable expensesLog, DateTime from, DateTime to, out double result)
		{
			string expression = String.Format("TaskID = {0}", taskID);

			return GetAmountFor(expression, expensesLog, from, to, out result);
		}

		/// <summary>
		/// The first argument is a customer ID: the day's task rows for all of that customer's
		/// projects are summed together.
		/// </summary>
		private bool GetAmountForTaskOnly(int customerID, DataTable expensesLog, DateTime forDate, out double result)
		{
			string expression = String.Format("ProjectID is not null and TaskID is not null and CustomerID = {0} and EntryDate = #{1}#", customerID, forDate.ToString("MM.dd.yyyy"));

			return GetAmountFor(expression, expensesLog, forDate, out result);
		}

		/// <summary>
		/// Selects rows by the filter, then sums Quantity times Cost for those whose EntryDate lies
		/// between from and to inclusive. The return value reports whether the filter matched any
		/// row, not whether any fell in range, so true with a zero result is possible. With no
		/// match it returns false and zero.
		/// </summary>
		private bool GetAmountFor(string filterExpression, DataTable expensesLog, DateTime from, DateTime to, out double result)
		{
			double total = 0;

			DataRow[] rows = expensesLog.Select(filterExpression);

			if (rows.Length > 0)
			{

				foreach (DataRow row in rows)
				{
					DateTime d = (DateTime)row["EntryDate"];
					if ( d < from ||  d > to)
						continue;
					total += Convert.ToDouble(row["Quantity"]) * Convert.ToDouble(row["Cost"]);
				}
				result = total;
				return true;
			}
			else
			{
				result = total;
				return false;
			}
		}

		/// <summary>
		/// Sums Quantity times Cost over every row the filter returns, so the day restriction must
		/// already be in the filter expression. Returns false with zero when nothing matches.
		/// </summary>
		private bool GetAmountFor(string filterExpression, DataTable expensesLog, DateTime entryDate, out double result)
		{
			double total = 0;

			DataRow[] rows = expensesLog.Select(filterExpression);

			if (rows.Length > 0)
			{

				foreach (DataRow row in rows)
				{
					total += Convert.ToDouble(row["Quantity"]) * Convert.ToDouble(row["Cost"]);
				}
				result = total;
				return true;
			}
			else
			{
				result = total;
				return false;
			}
		}

		/// <summary>
		/// Relations.Add creates constraints by default, so parent keys must be unique and non-null
		/// child keys must match an existing parent. This is why customers, projects and tasks are
		/// filled in that order before any expense row.
		/// </summary>
		private DataSet CreateDataSetWithInfo()
		{
			DataTable customersTable = DataSetHelper.CreateTable("Customers", "CustomerID Int32 Required, CompanyName String");
			DataTable projectsTable = DataSetHelper.CreateTable("Projects", "ProjectID Int32, CustomerID Int32, ProjectName String");
			DataTable tasksTable = DataSetHelper.CreateTable("Tasks", "TaskID Int32, Title String, Description String, ProjectID Int32, CategoryID Int32");
			DataTable expensesLogInfo = DataSetHelper.CreateTable("ExpensesLogInfo", "ExpenseLogID Int32 Required, UserID Int32, CustomerID Int32,Company String,ProjectID Int32,Project String,Task String,TaskID Int32, EntryDate DateTime, Description String, Cost Decimal, Quantity Decimal, Billable Boolean,CategoryID Int32, Approved Boolean, UserName String, InvoicedInv Boolean, Invoiced Boolean, InvoiceID Int32");

			DataSet ds = new DataSet();

			ds.Tables.Add(customersTable);
			ds.Tables.Add(projectsTable);
			ds.Tables.Add(tasksTable);			
			ds.Tables.Add(expensesLogInfo);			

			DataRelation drCustomerProjects = ds.Relations.Add("CustProjects",ds.Tables["Customers"].Columns["CustomerID"], ds.Tables["Projects"].Columns["CustomerID"]);
			DataRelation drProjectTask = ds.Relations.Add("ProjTasks",ds.Tables["Projects"].Columns["ProjectID"], ds.Tables["Tasks"].Columns["ProjectID"]);
			// Ties expense rows to tasks by TaskID; rows with a null TaskID pass the constraint.
			DataRelation drTaskEntry = ds.Relations.Add("TaskEntry",ds.Tables["Tasks"].Columns["TaskID"], ds.Tables["ExpensesLogInfo"].Columns["TaskID"]);

			foreach (object obj in _summaryReport.GetAllCustomers())
			{
				Customer customer = (Customer)obj;
				customersTable.Rows.Add(new object[] {customer.ID, customer.CompanyName});
			}

			foreach (Project project in _summaryReport.GetAllProjects())
			{
				projectsTable.Rows.Add(new object[] {project.ID,project.CustomerID, project.Name});
			}

			foreach (Task task in _summaryReport.GetAllTasks())
			{
				tasksTable.Rows.Add(new object[] {task.ID, task.Title, task.Description, task.ProjectID, task.CategoryID});
			}

			// Expenses are fetched per customer with the report's full project and task lists,
			// date range and allowed users. FillExpenseTable skips any ExpenseLogID already
			// loaded, so an expense returned for several customers is stored once.
			foreach (object obj in _summaryReport.GetAllCustomers())
			{
				Customer customer = (Customer)obj;
				ArrayList expenses = ExpenseEntryService.GetEnabledExpensesForCustomerByDateRange( customer, 										
					_summaryReport.GetAllProjects(),
					_summaryReport.GetAllTasks(),
					_summaryReport.From, _summaryReport.To,
					_summaryReport.AllowedUsers,
					false, true);

				// fill the Table for this db.
				FillExpenseTable(expensesLogInfo, expenses);
			}

			return ds;
		}

		/// <summary>
		/// Opens the document and the Report root, writes a closed HeaderInfo element describing
		/// users, range, companies, projects, tasks, grouping and dates, and leaves Report open for
		/// the grouping output.
		/// </summary>
		private void WriteHeaderInfo(XmlTextWriter writer)
		{
			writer.WriteStartDocument();
			writer.WriteStartElement("Report");
			writer.WriteAttributeString("Type", GetString("ReportTypeSE"));
			writer.WriteStartElement("HeaderInfo");
			writer.WriteElementString("AllowedUsers", _summaryReport.AllowedUsers);
			writer.WriteElementString("TimeRange", _summaryReport.DateRange.ToString());

			writer.WriteStartElement("Companies");
			foreach(Customer cust in _summaryReport.GetAllCustomers())
			{
				writer.WriteElementString("Company", cust.CompanyName);
			}
			writer.WriteEndElement();

			writer.WriteStartElement("Projects");
			foreach(Project proj in _summaryReport.GetAllProjects())
			{
				writer.WriteElementString("Project", proj.Name);
			}
			writer.WriteEndElement();
			
			writer.WriteStartElement("Tasks");
			foreach(Task tas in _summaryReport.GetAllTasks())
			{
				writer.WriteElementString("Task", tas.Title);
			}
			writer.WriteEndElement();

			writer.WriteElementString("GroupBy", _summaryReport.Group.ToString());

			writer.WriteStartElement("Date");
			writer.WriteElementString("From", _summaryReport.From.ToShortDateString());
			writer.WriteElementString("To", _summaryReport.To.ToShortDateString());
			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		/// <summary>
		/// Each item is an object array whose values must follow the ExpensesLogInfo column order,
		/// with ExpenseLogID first, because Rows.Add assigns them by position.
		/// </summary>
		private void FillExpenseTable(DataTable tableExpensesLog, ArrayList expenses)
		{
			foreach (object[] row in expenses)
			{
				if (!ExistsExpense(tableExpensesLog.Rows, row))
				{
					tableExpensesLog.Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// Linear scan comparing each row's ExpenseLogID with the array's first element, so loading
		/// n expenses costs on the order of n squared comparisons.
		/// </summary>
		private bool ExistsExpense(DataRowCollection rows, object[] expense)
		{
			bool exists = false;
			foreach (DataRow row in rows)
			{
				if ((int)row["ExpenseLogID"] == (int)expense[0] )
				{
					exists=true;
					break;
				}
			}

			return exists;
		}

		/// <summary>
		/// Returns true on the first report project whose CustomerID equals the customer's
		/// CustomerID, and false when none does.
		/// </summary>
		private bool ExistsProjectForCustomer(Customer customer)
		{
			bool exists = false;

			foreach (Project project in _summaryReport.GetAllProjects())
			{
				if (project.CustomerID == customer.CustomerID)
				{
					return true;
				}
			}
			return exists;
		}

		/// <summary>
		/// Returns true on the first report task whose ProjectID equals the project's ProjectID,
		/// and false when none does.
		/// </summary>
		private bool ExistsTaskForProject(Project project)
		{
			bool exists = false;

			foreach (Task task in _summaryReport.GetAllTasks())
			{
				if (task.ProjectID == project.ProjectID)
				{
					return true;
				}
			}
			return exists;
		}

		#region Localization
		/// <summary>
		/// Looks up a localized report string by key; here it supplies the report Type attribute.
		/// </summary>
		private string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetReportString(name);
		}
		#endregion
	}
}
