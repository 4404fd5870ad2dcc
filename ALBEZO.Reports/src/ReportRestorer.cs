/*
 * Rebuilds a Report object from the XML metadata file that the metadata generators write. The
 * constructor loads the whole file. RestoreFromMetaData creates the report type matching the
 * concrete restorer, adds customers, projects and tasks looked up by stored ID, and copies
 * AllowedUsers. Subclasses call it first, then add their own fields and use GetDateRange and
 * ConstructDatesFromRange to turn the stored range into real From and To dates. Failures while
 * filling make it return null instead of throwing.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Localization;
using ALBEZO.Common.Properties;
using ALBEZO.Reports;
using Solvetix.Core;



namespace ALBEZO.Reports
{
	public abstract class ReportRestorer
	{
		protected string _pathToMetadataFile;
		protected XmlDocument _xmlReportDoc;

		/// <summary>
		/// These ID buffers are filled by the Fill*List methods and then resolved to entities; they
		/// are never cleared, so a second RestoreFromMetaData call on one instance would add each
		/// ID again.
		/// </summary>
		protected ArrayList _customersID;
		protected ArrayList _projectsID;
		protected ArrayList _tasksID;

		public ReportRestorer(string pathToMetadataFile)
		{
			_pathToMetadataFile = pathToMetadataFile;
			_xmlReportDoc = new XmlDocument();
			// Load throws if the file is missing or malformed, and nothing here catches it, so
			// construction fails rather than yielding null.
			_xmlReportDoc.Load(_pathToMetadataFile);
			_customersID = new ArrayList();
			_projectsID = new ArrayList();
			_tasksID = new ArrayList();
		}

		public virtual Report RestoreFromMetaData()
		{
			// CreateReport returns null for any other subclass, and the FileName assignment below
			// then throws outside the try.
			Report report = CreateReport();
			report.FileName = "report";
			report.MetaDataFileName = System.IO.Path.GetFileNameWithoutExtension(_pathToMetadataFile);
			// Any exception inside, such as a missing node, a non-numeric ID or a deleted customer
			// or project, makes the method return null.
			try
			{
				// All three ID lists are parsed before any lookup, so one bad ID stops the restore
				// before any entity is added.
				FillCustomerList();
				FillProjectList();
				FillTaskList();
				FillCustomers(report);
				FillProjects(report);
				FillTasks(report);
				report.AllowedUsers = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/AllowedUsers").InnerText;
			}
			catch { return null; }

			return report;
		}


		private void FillTaskList()
		{
			XmlNode taskList = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Tasks");
			// An empty Tasks element leaves the list empty; a child whose text is not an integer
			// throws a FormatException.
			foreach (XmlNode tNode in taskList.ChildNodes)
			{
				_tasksID.Add(int.Parse(tNode.InnerText));
			}
		}

		private void FillProjectList()
		{
			XmlNode projectList = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Projects");
			foreach (XmlNode pNode in projectList.ChildNodes)
			{
				_projectsID.Add(int.Parse(pNode.InnerText));
			}
		}

		private void FillCustomerList()
		{
			XmlNode customerList = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Companies");
			foreach (XmlNode cNode in customerList.ChildNodes)
			{
				_customersID.Add(int.Parse(cNode.InnerText));
			}
		}

		private void FillTasks(Report report)
		{
			BusinessLogic.Entities.Task task;
			// Tasks are added as returned, with no IsDeleted check like the one for projects and
			// customers.
			foreach (int taskID in _tasksID)
			{
				task = TaskService.GetTaskByID(taskID);
				report.AddTask(task);
			}
		}

		private void FillProjects(Report report)
		{
			Project project;
			foreach (int projectID in _projectsID)
			{
				project = ProjectService.GetProjectByID(projectID);
                // A deleted project fails the whole restore through the catch in
                // RestoreFromMetaData rather than being skipped.
                if (project.IsDeleted)
                {
                	throw new ObjectNotFoundException(project.GetType(), project.ID);
                }
                else
                    report.AddProject(project);
			}
		}

		private void FillCustomers(Report report)
		{
			Customer customer;
			foreach (int customerID in _customersID)
			{
				customer = CustomerService.GetCustomerByID(customerID);
				if (customer.IsDeleted)
				{
					throw new ObjectNotFoundException(customer.GetType(), customer.ID);
				}
				else
					report.AddCustomer(customer);
			}
		}


		private Report CreateReport()
		{
			// The report type follows the runtime type of this restorer, so a new restorer
			// subclass needs its own branch here.
			if (this is SummaryTimesheetReportRestorer) return new SummaryTimesheetReport();
			else if (this is DetailedTimesheetReportRestorer) return new DetailedTimesheetReport();
			else if (this is SummaryExpensesReportRestorer) return new SummaryExpensesReport();
			else if (this is DetailedExpensesReportRestorer) return new DetailedExpensesReport();
			else if (this is SummaryInvoiceRestorer) return new SummaryInvoice();
			else if (this is DetailedInvoiceRestorer) return new DetailedInvoice();
			else return null;
		}

		protected virtual ReportDateRange GetDateRange()
		{
			// Enum.Parse matches the stored name case-sensitively and throws on an unknown name; a
			// missing DateRange node throws too.
			return (ReportDateRange)Enum.Parse(typeof(ReportDateRange), _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/DateRange").InnerText);
		}

		protected virtual void ConstructDatesFromRange(Report report)
		{
			// Relative ranges are computed from the moment of restore, so the same file gives
			// different dates on different days.
			DateTime today = DateUtilities.GetStartOfDay(DateTime.Today);
			string from, to;
			switch (report.DateRange)
			{
				case ReportDateRange.Yesterday:
					report.From = today.AddDays(-1);
					report.To = today.AddDays(-1);
					break;
				case ReportDateRange.ThisWeek:
					report.From = DateUtilities.GetStartOfCurrentWeek();
					report.To = DateUtilities.GetEndOfCurrentWeek();
					// The week helpers are shifted when weeks start on Monday (forward one day, or
					// back six days on a Sunday); for example, a Sunday to Saturday range becomes
					// Monday to Sunday.
					if (MainSettings.Default.DayOfWeekStart == DayOfWeek.Monday)
					{
						int shift = today.DayOfWeek == DayOfWeek.Sunday ? -6 : 1;
						report.From = report.From.AddDays(shift);
						report.To = report.To.AddDays(shift);
					}
					break;
				case ReportDateRange.LastWeek:
					report.From = DateUtilities.GetStartOfLastWeek();
					report.To = DateUtilities.GetEndOfLastWeek();
					// Unlike ThisWeek, the last-week range always moves forward one day, with no
					// Sunday case.
					if (MainSettings.Default.DayOfWeekStart == DayOfWeek.Monday)
					{
						report.From = report.From.AddDays(1);
						report.To = report.To.AddDays(1);
					}
					break;
				case ReportDateRange.ThisMonth:
					report.From = DateUtilities.GetStartOfCurrentMonth();
					report.To = DateUtilities.GetEndOfCurrentMonth();
					break;
				case ReportDateRange.LastMonth:
					report.From = DateUtilities.GetStartOfLastMonth();
					report.To = DateUtilities.GetEndOfLastMonth();
					break;
				case ReportDateRange.ThisYear:
					report.From = DateUtilities.GetStartOfCurrentYear();
					report.To = DateUtilities.GetEndOfCurrentYear();
					break;
				case ReportDateRange.LastYear:
					report.From = DateUtilities.GetStartOfLastYear();
					report.To = DateUtilities.GetEndOfLastYear();
					break;
				// Only these two ranges use the stored From and To dates; every other case
				// recomputes them.
				case ReportDateRange.AllDates:
				case ReportDateRange.SelectedPeriod:
					from = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Date/From").InnerText;
					to = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Date/To").InnerText;
					report.From = DateTime.Parse(from);
					report.To = DateTime.Parse(to);
					break;
				default:
					// An unhandled range value makes From and To both today.
					report.From = DateTime.Today;
					report.To = DateTime.Today;
					break;
			}
		}
	}
}
