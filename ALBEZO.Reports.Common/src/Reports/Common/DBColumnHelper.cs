/*
 * Builds the DataTables that feed report data: DBColumnHelper turns a compact text spec into
 * DataColumn objects, each table class passes such a spec to Columns.AddRange in its constructor,
 * and its Fill method copies business objects into rows. Customer, project, category and task rows
 * are built by position, so array order must match the spec. Time-log and expense rows are filled
 * by reflection through Solvetix property mappings, which match mapped field names to column
 * names, and the expense table drops entries whose ExpenseLogID is already present.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;


using ALBEZO.BusinessObjects;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;


namespace ALBEZO.Reports.Common
{
	public class DBColumnHelper
	{
		/// <summary>
		/// Parses comma-separated entries of the form "Name Type [Required|expression]"; Type is
		/// resolved case-insensitively as System.&lt;Type&gt;, so "CustomerID Int32 Required"
		/// yields a non-nullable Int32 column, and an unknown type throws.
		/// </summary>
		public static DataColumn[] CreateColumns(string fieldList)
		{
			List<DataColumn> columns = new List<DataColumn>();
			string[] fields = fieldList.Split(',');
			foreach(string field in fields)
			{
				// The limit of three parts keeps any spaces inside the third part; an empty entry,
				// as from an empty list or a trailing comma, yields one part and reaches the
				// ArgumentException, and a doubled space yields an empty type name that
				// Type.GetType cannot resolve.
				string[] desc = field.Trim().Split(" ".ToCharArray(), 3);
				DataColumn column;				
				if(desc.Length == 2)
				{
					Type type = Type.GetType("System."+desc[1].Trim(), true, true);				
					column = new DataColumn(desc[0].Trim(), type );
					column.AllowDBNull = true;
					
				}
				else if(desc.Length == 3)
				{
					// A third part other than REQUIRED, in any letter case, becomes the
					// DataColumn's expression, making a computed column.
					string required = desc[2].Trim();
					if(required.ToUpper() == "REQUIRED")
					{
						column = new DataColumn(desc[0].Trim(), Type.GetType("System."+desc[1].Trim(), true, true) );
						column.AllowDBNull = false;
					}
					else
						column = new DataColumn(desc[0].Trim(), Type.GetType("System."+desc[1].Trim(), true, true), required);
				}
				else 
				{
					throw new ArgumentException("Invalid field definition: '" + field + "'.");
				}
				columns.Add(column);
			}
			return columns.ToArray();	
		}
	}

	public class CustomerInfo : DataTable
	{
		public CustomerInfo() : base("Customers")
		{
			Columns.AddRange( DBColumnHelper.CreateColumns("CustomerID Int32 Required, CompanyName String, Address String, Country String, Phone1 String, Fax String"));					
		}
		/// <summary>
		/// Values are added by position, so the array order must follow the constructor's spec; a
		/// null CustomerID is rejected because that column is Required.
		/// </summary>
		public void Fill(CustomerCollection customers)
		{
			foreach(Customer customer in customers)
			{
				Rows.Add( new object[]
					{
						customer.ID, 
						customer.CompanyName, 
						customer.AddressInfo, 
						customer.Country, 
						customer.Phone1, 
						customer.Fax
					} );
			}			
		}
	}
	
	public class ProjectInfo : DataTable
	{
		public ProjectInfo() : base("Projects")
		{
			Columns.AddRange( DBColumnHelper.CreateColumns("ProjectID Int32 Required, CustomerID Int32, ProjectName String"));		
		}
		public void Fill(ProjectCollection projects)
		{
			foreach(Project project in projects)
			{
				Rows.Add(new object[]{ project.ID, project.CustomerID, project.Name});
			}					
		}
	}

	public class CategoriesInfo: DataTable
	{
		public CategoriesInfo() : base("Categories")
		{
			Columns.AddRange( DBColumnHelper.CreateColumns("CategoryID Int32 Required, CategoryName String"));				
		}
		public void Fill()
		{
			// A row that Rows.Add rejects is skipped without notice so the remaining categories
			// still load.
			CategoryCollection categories = TaskService.GetCategoriesForTask(null);
			foreach (Category cat in categories)
			{
				try
				{
					Rows.Add(new object[] {cat.CategoryID, cat.Name});
				}
				catch
				{}
			}
		}
	}

	public class TaskInfo : DataTable
	{
		public TaskInfo() : base("Tasks")
		{
			Columns.AddRange( DBColumnHelper.CreateColumns("TaskID Int32 Required, Title String, Description String, ProjectID Int32, CategoryID Int32, Rate Decimal,RateType Int32, Amount Decimal") );
		}

		public void Fill(TaskCollection tasks)
		{
			foreach(Task task in tasks)
			{
				Rows.Add(new object[] { task.ID, task.Title, task.Description, task.ProjectID, task.CategoryID, task.Rate, task.RateType ,task.Amount});
			}					
		}
	}

	public class TimeLogInfo: DataTable
	{
		public TimeLogInfo() : base("EntryLog")
		{
			Columns.AddRange(DBColumnHelper.CreateColumns(TimeEntryService.CreateTimeLogTableColumns()));
		}
	
		public void Fill(TaskCollection tasks, DateTime from, DateTime to, string allowedUsers, bool getOnlyApproved)		
		{
			List<ALBEZO.BusinessObjects.TimeLogInfo> timeLogs = TimeEntryService.GetEnabledTimeEntriesForCustomerByDateRangeEx(tasks, from, to, allowedUsers, false, getOnlyApproved);
			foreach(ALBEZO.BusinessObjects.TimeLogInfo timeLog in timeLogs)
			{
				DataRow newRow = NewRow();

				// Every mapped property is read by reflection and written to the column named by
				// its FieldName, which must exist in the spec from CreateTimeLogTableColumns or
				// the indexer throws; null values become DBNull.
				Solvetix.Core.Interfaces.IDomainObject domainObject = timeLog.TimeLog.GetAsDomainObject();
				foreach (Solvetix.Core.PropertyMapping map in Solvetix.Core.MapperHelper.GetPropertyMapping(ref domainObject))
				{
					object value = map.PropertyInfo.GetValue(timeLog.TimeLog,null);
					newRow[map.FieldName] = ( value!=null )?value:DBNull.Value;
				}
				
				Rows.Add(newRow);
			}			
		}
	}

	public class ExpensesInfo: DataTable
	{
		public ExpensesInfo() : base("ExpensesLogInfo")
		{
			Columns.AddRange(DBColumnHelper.CreateColumns(ExpenseEntryService.CreateExpensesTableColumns()));
		}
		
		public void Fill(Customer customer, ProjectCollection projects, TaskCollection tasks, DateTime from, DateTime to, string allowedUsers, bool getOnlyApproved)
		{
			List<ALBEZO.BusinessLogic.Entities.ExpensesInfo> expenses = ExpenseEntryService.GetEnabledExpensesForCustomerByDateRangeEx(customer, projects, tasks, from, to, allowedUsers, getOnlyApproved);
			foreach(ALBEZO.BusinessLogic.Entities.ExpensesInfo expensesInfo in expenses)
			{
				DataRow newRow = NewRow();
				Solvetix.Core.Interfaces.IDomainObject domainObject = expensesInfo.Expenses.GetAsDomainObject();
				foreach (Solvetix.Core.PropertyMapping map in Solvetix.Core.MapperHelper.GetPropertyMapping(ref domainObject))
				{
					object value = map.PropertyInfo.GetValue(expensesInfo.Expenses, null);
					newRow[map.FieldName] = (value != null) ? value : DBNull.Value;
				}

				
				// Skips an entry whose first value, taken as the ExpenseLogID, matches a row
				// already added, so the column spec must put that ID first.
				if (!ExistsExpense(Rows, newRow.ItemArray))
				{
					Rows.Add(newRow);
				}
			}			
		}

		private void FillExpenseTable(DataTable tableExpensesLog, ArrayList expenses)
		{
			foreach (object[] expense in expenses)
			{
				if (!ExistsExpense(tableExpensesLog.Rows, expense) )
				{
					tableExpensesLog.Rows.Add(expense);
				}
			}	
		}

		/// <summary>
		/// Scans the rows in order and compares each row's ExpenseLogID with expense[0], both
		/// unboxed to int, so a DBNull on either side throws InvalidCastException.
		/// </summary>
		private bool ExistsExpense(DataRowCollection rows, object[] expense)
		{
			bool result = false;
			foreach(DataRow r in rows)
			{
				if((int)r["ExpenseLogID"] == (int)expense[0])
				{
					result = true;
					break;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Has no table name and no columns, unlike the other tables here.
	/// </summary>
	public class InventoryInfo : DataTable
	{
		public InventoryInfo():base()
		{

		}

	}
}
