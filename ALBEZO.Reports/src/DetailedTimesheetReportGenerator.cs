using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using ALBEZO.Common.Properties;
using ALBEZO.Localization;

namespace ALBEZO.Reports
{
	/// <summary>
	/// Turns a DetailedTimesheetReport into an HTML file: every time entry of the report's tasks
	/// in the date range, one Date element per day, week or month (Group) with a subtotal of
	/// hours, then the total; written as XML in memory and transformed by the XSLT of the group.
	/// </summary>
	public class DetailedTimesheetReportGenerator : IReportGenerator
	{
		private DetailedTimesheetReport _detailedReport;

		public string GenerateReport(Report report)
		{
			Debug.Assert(report is DetailedTimesheetReport, "DetailedTimesheetReportGenerator : current report is not a detailed timesheet report");
			_detailedReport = report as DetailedTimesheetReport;

			string xsltFile = NavigationHelper.WorkingFolder + @"\reports\xslt\";
			if (_detailedReport.Group == GroupIST.Daily)
				xsltFile += "DetailedTimesheetGroupByDay.xsl";
			if (_detailedReport.Group == GroupIST.Weekly)
				xsltFile += "DetailedTimesheetGroupByWeek.xsl";
			if (_detailedReport.Group == GroupIST.Monthly)
				xsltFile += "DetailedTimesheetGroupByMonth.xsl";

			StringWriter sw = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(sw);
			writer.Formatting = Formatting.Indented;
			string fileToWrite = Path.Combine(NavigationHelper.ReportFolderForUser, _detailedReport.FileName + ".html");
			FileStream htmlReportFileStream = File.Create(fileToWrite);

			writer.WriteStartDocument();
			WriteHeaderInfo(writer);
			GroupByPeriod(writer, CreateEntryTable(), _detailedReport.From.Date, _detailedReport.To.Date);
			// Closes the Report element left open by WriteHeaderInfo.
			writer.WriteEndDocument();
			writer.Close();

			XslCompiledTransform xslt = new XslCompiledTransform();
			xslt.Load(xsltFile);
			xslt.Transform(new XmlTextReader(new StringReader(sw.ToString())), new XmlTextWriter(htmlReportFileStream, Encoding.Unicode));
			htmlReportFileStream.Close();
			return fileToWrite;
		}

		/// <summary>
		/// The first day of the period that holds date: the day itself, the start of its week
		/// (MainSettings.DayOfWeekStart) or the first of its month.
		/// </summary>
		private DateTime PeriodStart(DateTime date)
		{
			if (_detailedReport.Group == GroupIST.Weekly)
				return date.AddDays(-(((int)date.DayOfWeek - (int)MainSettings.Default.DayOfWeekStart + 7) % 7));
			if (_detailedReport.Group == GroupIST.Monthly)
				return new DateTime(date.Year, date.Month, 1);
			return date;
		}

		private DateTime NextPeriod(DateTime start)
		{
			if (_detailedReport.Group == GroupIST.Weekly)
				return start.AddDays(7);
			if (_detailedReport.Group == GroupIST.Monthly)
				return start.AddMonths(1);
			return start.AddDays(1);
		}

		/// <summary>
		/// Writes one Date element per period that has entries in the range (bounds inclusive):
		/// each entry with its company, project, task, description, hours, and, as chosen, its
		/// from/to times and user; then the period's SubTotal and, after all, the Total.
		/// </summary>
		private void GroupByPeriod(XmlTextWriter writer, DataTable table, DateTime from, DateTime to)
		{
			TimeStorage total = new TimeStorage();
			for (DateTime start = PeriodStart(from); start <= to; start = NextPeriod(start))
			{
				DateTime next = NextPeriod(start);
				TimeStorage subTotal = new TimeStorage();
				bool written = false;
				foreach (DataRow row in table.Select("", "EntryDate ASC, TimeFrom ASC"))
				{
					DateTime date = (DateTime)row["EntryDate"];
					DateTime duration = (DateTime)row["Duration"];
					if (date < start || date >= next || date < from || date >= to.AddDays(1))
						continue;
					// Zero-length entries are left out unless ShowEmptyLogs is on, as in the
					// summary timesheet.
					if (ReportSettings.Default.ShowEmptyLogs == false && duration.Hour == 0 && duration.Minute == 0)
						continue;
					if (!written)
					{
						writer.WriteStartElement("Date");
						if (_detailedReport.Group == GroupIST.Daily)
							writer.WriteAttributeString("Value", start.ToShortDateString());
						else
						{
							writer.WriteAttributeString("From", start.ToShortDateString());
							writer.WriteAttributeString("To", next.AddDays(-1).ToShortDateString());
						}
						written = true;
					}
					writer.WriteStartElement("Entry");
					writer.WriteAttributeString("Value", date.ToShortDateString());
					writer.WriteElementString("Company", (string)row["Company"]);
					writer.WriteElementString("Project", (string)row["Project"]);
					writer.WriteElementString("Task", (string)row["Task"]);
					writer.WriteElementString("Description", row["Description"] == DBNull.Value ? string.Empty : (string)row["Description"]);
					if (_detailedReport.IsTimeIncluded)
					{
						writer.WriteElementString("From", row["TimeFrom"] == DBNull.Value ? string.Empty : ((DateTime)row["TimeFrom"]).ToShortTimeString());
						writer.WriteElementString("To", row["TimeTo"] == DBNull.Value ? string.Empty : ((DateTime)row["TimeTo"]).ToShortTimeString());
					}
					if (_detailedReport.IsUserNameIncluded)
						writer.WriteElementString("UserName", (string)row["UserName"]);
					writer.WriteElementString("Hours", new TimeStorage(duration).ToString());
					writer.WriteEndElement();
					subTotal += duration;
				}
				if (written)
				{
					writer.WriteElementString("SubTotal", subTotal.ToString());
					writer.WriteEndElement();
					total += subTotal;
				}
			}
			writer.WriteElementString("Total", total.ToString());
		}

		/// <summary>
		/// The time entries of the report's tasks (allowed users only) with the names of their
		/// customer, project and task.
		/// </summary>
		private DataTable CreateEntryTable()
		{
			DataTable entries = DataSetHelper.CreateTable("EntryLog", "EntrLogID Int32 Required, UserID Int32, ProjectID Int32, TaskID Int32, CategoryID Int32, EntryDate DateTime, Duration DateTime, Description String, Billable Boolean, TimeFrom DateTime, TimeTo DateTime, UserName String, RateType Int32, Taxable Boolean, Company String, Project String, Task String");
			Dictionary<int, string> companies = new Dictionary<int, string>();
			Dictionary<int, Project> projects = new Dictionary<int, Project>();
			foreach (Customer customer in _detailedReport.GetAllCustomers())
				companies[customer.CustomerID] = customer.CompanyName;
			foreach (Project project in _detailedReport.GetAllProjects())
				projects[project.ProjectID] = project;

			foreach (Task task in _detailedReport.GetAllTasks())
			{
				Project project;
				// A task whose project or customer is not in the report is left out, as the
				// summary timesheet leaves it out of its customer and project tree.
				if (!projects.TryGetValue(task.ProjectID, out project) || !companies.ContainsKey(project.CustomerID))
					continue;
				foreach (object[] entry in TaskService.GetTimeEntriesForTaskPlain(task, _detailedReport.AllowedUsers))
				{
					object[] row = new object[entry.Length + 3];
					entry.CopyTo(row, 0);
					row[entry.Length] = companies[project.CustomerID];
					row[entry.Length + 1] = project.Name;
					row[entry.Length + 2] = task.Title;
					entries.Rows.Add(row);
				}
			}
			return entries;
		}

		/// <summary>
		/// Opens the Report root (closed by the caller) and writes the HeaderInfo block.
		/// </summary>
		private void WriteHeaderInfo(XmlTextWriter writer)
		{
			writer.WriteStartElement("Report");
			writer.WriteAttributeString("Type", GetString("ReportTypeDT"));
			writer.WriteStartElement("HeaderInfo");
			writer.WriteElementString("IsTimeIncluded", _detailedReport.IsTimeIncluded.ToString().ToLower());
			writer.WriteElementString("IsUserNameIncluded", _detailedReport.IsUserNameIncluded.ToString().ToLower());
			writer.WriteElementString("AllowedUsers", _detailedReport.AllowedUsers);
			writer.WriteElementString("TimeRange", _detailedReport.DateRange.ToString());
			writer.WriteStartElement("Companies");
			foreach (Customer customer in _detailedReport.GetAllCustomers())
				writer.WriteElementString("Company", customer.CompanyName);
			writer.WriteEndElement();
			writer.WriteStartElement("Projects");
			foreach (Project project in _detailedReport.GetAllProjects())
				writer.WriteElementString("Project", project.Name);
			writer.WriteEndElement();
			writer.WriteStartElement("Tasks");
			foreach (Task task in _detailedReport.GetAllTasks())
				writer.WriteElementString("Task", task.Title);
			writer.WriteEndElement();
			writer.WriteElementString("IncludeSubTotals", _detailedReport.Group.ToString());
			writer.WriteStartElement("Date");
			writer.WriteElementString("From", _detailedReport.From.ToShortDateString());
			writer.WriteElementString("To", _detailedReport.To.ToShortDateString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		private string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetReportString(name);
		}
	}
}
