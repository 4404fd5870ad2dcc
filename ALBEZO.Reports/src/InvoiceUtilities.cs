/*
 * Computes invoice taxes, builds the DataSet that an invoice report is rendered from, and writes
 * the bill totals as XML. CreateDataSetWithInfo fills six related tables from the invoice's
 * customers, projects and tasks. It also calls services for categories, expenses and time entries,
 * and uses FillExpenseTable and ExistsExpense to skip expenses already loaded.
 * CalculateAndWriteBillInfo calls CalculateTax1 first, because its result feeds CalculateTax2 when
 * the second tax is charged on top of the first.
 */
using System;
using System.Xml;
using System.Collections;
using System.Data;

using ALBEZO.BusinessLogic.Entities;


namespace ALBEZO.Reports
{
	public class InvoiceUtilities
	{	
		/// <summary>
		/// Tax is a percentage, so 200 taxable at a Tax of 8 gives 16.
		/// </summary>
		public decimal CalculateTax1(decimal taxableAmount, IInvoice invoice) {
			return (taxableAmount * invoice.Tax) / 100;
		}

		/// <summary>
		/// With taxable 200, a first tax of 16 and a Tax2 of 5, the WithOUT type gives 10 and the
		/// WITH type gives (216 * 5) / 100 = 10.8. Any other TaxType throws
		/// NotImplementedException.
		/// </summary>
		public decimal CalculateTax2(decimal taxableAmount, decimal amountTax1, IInvoice invoice) {

			if (invoice.TaxType == ALBEZO.Common.TaxType.Tax2_ON_Total_WithOUT_Tax1)
				return (taxableAmount * invoice.Tax2) / 100;
			else if (invoice.TaxType == ALBEZO.Common.TaxType.Tax2_ON_Total_WITH_Tax1)
				return ((taxableAmount + amountTax1) * invoice.Tax2) / 100;
			else
				throw new NotImplementedException(string.Format(@"Tax type {0} not implement", invoice.TaxType.ToString()));

		}

		/// <summary>
		/// Each table is built from a spec string giving each column's name, its type and an
		/// optional Required. Rows are added later as object arrays, so each array's order must
		/// match these columns.
		/// </summary>
		public DataSet CreateDataSetWithInfo(Report invoice) {		
			DataTable tableCustomers = DataSetHelper.CreateTable("Customers", 
				"CustomerID Int32 Required, CompanyName String, Address String, Country String, Phone1 String, Fax String");

			DataTable tableProjects = DataSetHelper.CreateTable("Projects",
				"ProjectID Int32 Required, CustomerID Int32, ProjectName String");

			DataTable tableCategories = DataSetHelper.CreateTable("Categories",
				"CategoryID Int32 Required, CategoryName String");

			DataTable tableTasks = DataSetHelper.CreateTable("Tasks",
				"TaskID Int32 Required, Title String, Description String, ProjectID Int32, CategoryID Int32, Rate Decimal,RateType Int32, Amount Decimal");

			DataTable tableEntryLog = DataSetHelper.CreateTable("EntryLog",
				"EntrLogID Int32 Required, UserID Int32, ProjectID Int32, TaskID Int32, CategoryID Int32, EntryDate DateTime, Duration DateTime, "
				+ "Description String, Billable Boolean, TimeFrom DateTime, TimeTo DateTime, UserName String, RateType Int32,"
				+ " TaskName String, Rate Decimal,Amount Decimal, Taxable Boolean, CustomerID Int32, IsDeleted Boolean, SyncTime DateTime, EPID Int32");

			DataTable tableExpensesLogInfo = DataSetHelper.CreateTable("ExpensesLogInfo",
				"ExpenseLogID Int32 Required, UserID Int32, CustomerID Int32,Company String,ProjectID Int32,Project String,Task String,TaskID Int32, EntryDate DateTime, Description String, Cost Decimal, Quantity Decimal, Billable Boolean,"
				+ "CategoryID Int32, Approved Boolean, UserName String, InvoicedInv Boolean, Invoiced Boolean, InvoiceID Int32");

			// Create the dataset and the tables
			DataSet dataSet = new DataSet();			
			dataSet.Tables.Add(tableCustomers);
			dataSet.Tables.Add(tableProjects);
			dataSet.Tables.Add(tableCategories);
			dataSet.Tables.Add(tableTasks);
			dataSet.Tables.Add(tableEntryLog);
			dataSet.Tables.Add(tableExpensesLogInfo);

			// Set up the relations
			dataSet.Relations.Add("CustProjects", dataSet.Tables["Customers"].Columns["CustomerID"], dataSet.Tables["Projects"].Columns["CustomerID"]);
			// Relations create constraints by default: each parent key column becomes unique and
			// each child row must point at an existing parent key. That is why customers,
			// projects, tasks and categories are loaded before the rows that reference them.
			dataSet.Relations.Add("ProjTasks", dataSet.Tables["Projects"].Columns["ProjectID"], dataSet.Tables["Tasks"].Columns["ProjectID"]);

			// Entries hang off projects for a detailed invoice and off tasks for a summary one.
			// Any other report type gets neither relation.
			if (invoice is DetailedInvoice)
				dataSet.Relations.Add("ProjectEntry", dataSet.Tables["Projects"].Columns["ProjectID"], dataSet.Tables["EntryLog"].Columns["ProjectID"]);
			else if (invoice is SummaryInvoice)
				dataSet.Relations.Add("TaskEntry", dataSet.Tables["Tasks"].Columns["TaskID"], dataSet.Tables["EntryLog"].Columns["TaskID"]);

			dataSet.Relations.Add("CategoryEntry", dataSet.Tables["Categories"].Columns["CategoryID"], dataSet.Tables["EntryLog"].Columns["CategoryID"]);
			
			
			// Passing false skips constraints, so expenses can be loaded before tasks and may
			// point at task IDs that have no row in Tasks.
			dataSet.Relations.Add("TaskExpenses", dataSet.Tables["Tasks"].Columns["TaskID"], dataSet.Tables["ExpensesLogInfo"].Columns["TaskID"], false);

			// Load the customers
			foreach (Customer cust in (ArrayList)invoice.GetAllCustomers()) {
				tableCustomers.Rows.Add(new object[] {																			  
																			  cust.ID,
																			  cust.CompanyName,
																			  cust.AddressInfo, cust.Country,
																			  cust.Phone1, cust.Fax});
			}

			foreach (BusinessLogic.Entities.Project proj in (ArrayList)invoice.GetAllProjects()) {
				tableProjects.Rows.Add(new object[] {proj.ID, proj.CustomerID, proj.Name});
			}

			// All the categories
			CategoryCollection categories = ALBEZO.BusinessLogic.Operations.TaskService.GetCategoriesForTask(null);

			foreach (Category cat in (ArrayList)categories) {
				// A category whose add fails, such as one repeating a CategoryID under the unique
				// constraint from CategoryEntry, is silently left out.
				try{
				tableCategories.Rows.Add(new object[] {cat.CategoryID, cat.Name});
				}
				catch { }
			}

			// Expenses are queried once per customer, and FillExpenseTable skips any expense whose
			// ID is already in the table.
			foreach (Customer cust in (ArrayList)invoice.GetAllCustomers()) {
				ArrayList expenses = ALBEZO.BusinessLogic.Operations.ExpenseEntryService.GetEnabledExpensesForCustomerByDateRange(cust, invoice.GetAllProjects(),
					invoice.GetAllTasks(), invoice.From, invoice.To, invoice.AllowedUsers, false, false);
				FillExpenseTable(tableExpensesLogInfo, expenses);
			}

			// Load the tasks
			foreach (BusinessLogic.Entities.Task task in (ArrayList)invoice.GetAllTasks()) {
				tableTasks.Rows.Add(new object[] {task.ID, task.Title,task.Description, task.ProjectID, task.CategoryID, task.Rate, task.RateType, task.Amount});
			}

			// Each time entry must be an object array laid out in EntryLog column order, since
			// Rows.Add maps values by position.
			ArrayList timeEntries =  ALBEZO.BusinessLogic.Operations.TimeEntryService.GetEnabledTimeEntriesForCustomerByDateRange(
				invoice.GetAllTasks(), invoice.From, invoice.To, invoice.AllowedUsers, false, false);
			
			foreach(object[] row in timeEntries)
				tableEntryLog.Rows.Add(row);					
			
			return dataSet;

		}

		/// <summary>
		/// Scans the whole table for each candidate, so loading n expenses costs on the order of n
		/// squared comparisons.
		/// </summary>
		private void FillExpenseTable(DataTable tableExpensesLog, ArrayList expenses) {
			foreach (object[] obj in expenses) {
				if (!ExistsExpense(tableExpensesLog.Rows, obj)) {
					tableExpensesLog.Rows.Add(obj);
				}
			}
		}


		/// <summary>
		/// Compares the first array element with ExpenseLogID; both must hold boxed ints or the
		/// casts throw.
		/// </summary>
		private bool ExistsExpense(DataRowCollection rows, object[] expense) {
			bool exists = false;
			foreach (DataRow row in rows) {
				if ((int) row["ExpenseLogID"] == (int) expense[0]) {
					exists = true;
					break;
				}
			}
			return exists;
		}

		/// <summary>
		/// Writes one BillInfo element at the writer's current position, with amounts in the
		/// current culture's currency format. The subtotal leaves out expenses and taxes: taxable
		/// 200, untaxable 50, expenses 30, Tax 8 and Tax2 5 without the first tax give Subtotal
		/// 250, taxes 16 and 10, and TotalToBill 306.
		/// </summary>
		public void CalculateAndWriteBillInfo(System.Xml.XmlTextWriter writer, IInvoice invoice, decimal tTaxable, decimal tUntaxable, decimal tExpenses) {
			// Calculate the taxes
			decimal taxAmount1 = CalculateTax1(tTaxable, invoice);
			decimal taxAmount2 = CalculateTax2(tTaxable, taxAmount1, invoice);

			// Extra info for invoice
			writer.WriteStartElement("BillInfo");
			writer.WriteElementString("Subtotal", ((tTaxable) + (tUntaxable)).ToString("c"));
					
			// A tax of zero or less writes no Tax element, though TotalToBill still adds it.
			if(taxAmount1 > 0) {
				writer.WriteStartElement("Tax");
				writer.WriteElementString("TaxName", invoice.TaxName);
				writer.WriteElementString("Percent", invoice.Tax.ToString());
				writer.WriteElementString("Value", taxAmount1.ToString("c"));
				writer.WriteEndElement();
			}

			if(taxAmount2 > 0) {
				writer.WriteStartElement("Tax2");
				writer.WriteElementString("Tax2Name", invoice.Tax2Name);
				writer.WriteElementString("Percent", invoice.Tax2.ToString());
				writer.WriteElementString("Value", taxAmount2.ToString("c"));
				writer.WriteEndElement();
			}

			decimal totalToBillInv = tTaxable + tUntaxable + (taxAmount1 + taxAmount2) + tExpenses;
			writer.WriteElementString("TotalToBill", totalToBillInv.ToString("c"));
			writer.WriteEndElement();			
		}

	}
}
