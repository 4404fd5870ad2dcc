/*
 * Base class for the reports, holding the selected customers, projects and tasks, the date span
 * and range kind, file names, allowed users and a HeaderInfo summary. Adding a customer, project
 * or task stores it and also appends its name followed by ';' to the matching header text, while
 * the Delete methods clear only the collections. Generators read the selection back through the
 * Get methods.
 */
#region Using Directives
using System;

using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;
#endregion

namespace ALBEZO.Reports
{
	public abstract class Report
	{
		#region Data members
		
		protected CustomerCollection _customers = new CustomerCollection();
		protected ProjectCollection _projects = new ProjectCollection();
		protected TaskCollection _tasks = new TaskCollection();
		protected HeaderInfo _header;
		/// <summary>
		/// From and To are DateTime.MinValue until set.
		/// </summary>
		protected DateTime _from;
		protected DateTime _to;
        protected string _invoiceHeader = String.Empty;
		protected string _fileName;
		protected ReportDateRange _dateRange = ReportDateRange.AllDates;
		protected string _allowedUsers;
        protected string _metaDataFileName = String.Empty;

		#endregion

		/// <summary>
		/// New reports start with the file name "New Report", which the expenses generator uses as
		/// the base name of the HTML file.
		/// </summary>
		public Report() 
		{ _fileName = "New Report"; }

        #region Properties

        public string MetaDataFileName
        {
            get { return _metaDataFileName; }
            set { _metaDataFileName = value; }
        }

        public virtual string InvoiceHeader
        {
            get { return _invoiceHeader; }
            set { _invoiceHeader = value; }
        }

		public virtual HeaderInfo Header
		{
			get { return _header; }
			set { _header = value; }
		}

		public virtual DateTime From
		{
			get { return _from; }
			set { _from = value; }
		}

		public virtual DateTime To
		{
			get { return _to; }
			set { _to = value; }
		}

		public virtual string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}

		public virtual ReportDateRange DateRange
		{
			get { return _dateRange; }
			set { _dateRange = value; }
		}

		public virtual string AllowedUsers
		{
			get { return _allowedUsers; }
			set { _allowedUsers = value; }
		}

		#endregion

		#region Methods
		public virtual void AddCustomer(Customer customer)
		{
			_customers.Add(customer);
			AddCustomerToHeader(customer.CompanyName);
		}

		public virtual void AddProject(Project project)
		{
			_projects.Add(project);
			AddProjectToHeader(project.Name);
		}

		public virtual void AddTask(Task task)
		{
			_tasks.Add(task);
			AddTaskToHeader(task.Title);
		}

		public virtual CustomerCollection GetAllCustomers()
		{
			return _customers;
		}

		public virtual ProjectCollection GetAllProjects()
		{
			return _projects;
		}

		public virtual TaskCollection GetAllTasks()
		{
			return _tasks;
		}

		/// <summary>
		/// Clears only the collection; names already appended to the header stay there.
		/// </summary>
		public virtual void DeleteAllProjects()
		{
			_projects.Clear();
		}

		public virtual void DeleteAllTasks()
		{
			_tasks.Clear();
		}

		public virtual void DeleteAllCustomers()
		{
			_customers.Clear();
		}
		/// <summary>
		/// Example: adding customers A and then B appends "A;" and then "B;" to Companies.
		/// </summary>
		protected virtual void AddCustomerToHeader(String customerName)
		{
			_header.Companies += customerName + ";";
		}

		protected virtual void AddProjectToHeader(String projectName)
		{
			_header.Projects += projectName + ";";
		}

		protected virtual void AddTaskToHeader(String taskName)
		{
			_header.Tasks += taskName + ";";
		}
		#endregion
	}
}
