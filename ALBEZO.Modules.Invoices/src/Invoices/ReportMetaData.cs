/*
 * Abstract base for report filter data: the customers, projects and tasks chosen for a report,
 * plus its date span and allowed users. Each Add method both stores the item and appends its name
 * to the matching semicolon-ended list on the header. Members marked XmlIgnore and the protected
 * collections stay out of XML serialization, so the item lists are not saved with the rest.
 */
using System;

namespace ALBEZO.Modules.Invoices
{
	using ALBEZO.Common;
	using Common = ALBEZO.Common;
	using Resources = ALBEZO.Modules.Invoices.Properties.Resources;
	using ALBEZO.DataFacade;
	using ALBEZO.BusinessObjects;
	using ALBEZO.BusinessLogic.Entities;
	
	using System.Xml.Serialization;


	public abstract class ReportMetaData
	{   
		protected CustomerCollection _customers;
		protected ProjectCollection _projects;
		protected TaskCollection _tasks;
		protected HeaderInfo _header;
		protected string _fileName;
	
		protected DateTime _from = DateTime.Today;
		protected DateTime _to = DateTime.Today;
		protected ReportDateRange _dateRange = ReportDateRange.Today;
		protected string _invoiceHeader = string.Empty;

		protected string _metaDataFileName = string.Empty;
		protected string _allowedUsers; 


		public ReportMetaData()
		{
			_customers = new CustomerCollection();
			_projects = new ProjectCollection();
			_tasks = new TaskCollection();
			// Overrides the Today initializer, so a new report covers all dates, while From and To
			// both start at today.
			_dateRange = ReportDateRange.AllDates;
			_fileName = "New Report";
			// Starts as the current user's id followed by a comma; for example, id 7 gives "7,".
			_allowedUsers = NavigationHelper.CurrentUser.UserId.ToString() + ",";   
							
		}

		[XmlIgnore]
		public string MetaDataFileName
		{
			set {_metaDataFileName = value;}
			get {return _metaDataFileName;}
		}

		[XmlIgnore]
		public virtual string InvoiceHeader
		{
			set {_invoiceHeader = value;}
			get {return _invoiceHeader;}
		}

		[XmlIgnore]
		public virtual HeaderInfo Header
		{
			set {_header = value;}
			get {return _header;}
		}

		public virtual DateTime From
		{
			set {_from = value;}
			get {return _from;}
		}

		public virtual DateTime To
		{
			set {_to = value;}
			get {return _to;}
		}

		[XmlIgnore]
		public virtual string FileName
		{
			set {_fileName = value;}
			get {return _fileName;}
		}

		public virtual ReportDateRange DateRange
		{
			set {_dateRange = value;}
			get {return _dateRange;}
		}

		public virtual string AllowedUsers
		{
			set {_allowedUsers = value;}
			get {return _allowedUsers;}
		}
		
		/// <summary>
		/// The constructor leaves the header unset, so Header must be assigned before any Add
		/// method runs, since each one writes through it.
		/// </summary>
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

		/// <summary>
		/// Returns the stored collection itself; items added through it skip the header update.
		/// </summary>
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
		/// Clears only the collection; names already appended to the header remain.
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

		protected virtual void AddCustomerToHeader(string customerName)
		{
			// Appends with a trailing separator: starting from empty, adding Acme and then Beta
			// gives "Acme;Beta;".
			_header.Companies += customerName + ";";
		}

		protected virtual void AddProjectToHeader(string projectName)
		{	
			_header.Projects += projectName + ";";
		}
	
		protected virtual void AddTaskToHeader(string taskName)
		{
			_header.Tasks += taskName + ";";
		}

	}
}
