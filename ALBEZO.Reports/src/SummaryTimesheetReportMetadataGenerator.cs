/*
 * Writes a summary timesheet report's settings to an XML file named after the report in the user's
 * report folder. GenerateMetaData opens the file and the writer and stores the report in a field
 * that WriteHeaderInfo reads. It then closes the Report element that WriteHeaderInfo left open, so
 * the two calls must run in that order. Localized text comes from GetString.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Diagnostics;
using System.Text;


using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Localization;
using ALBEZO.Common;

namespace ALBEZO.Reports {
	public class SummaryTimesheetReportMetadataGenerator : IReportMetadataGenerator {
		private SummaryTimesheetReport _summaryReport;	

		public void GenerateMetaData(Report report) {
			// Debug.Assert is dropped from release builds, where a report of another type leaves
			// _summaryReport null.
			Debug.Assert(report is SummaryTimesheetReport, "SummaryTimesheetReportGenerator : current report is not a summary timesheet report");
			_summaryReport = report as SummaryTimesheetReport;
			string path = NavigationHelper.ReportFolderForUser;
			// File.Create overwrites any earlier file of the same name. FileName is appended
			// straight to the folder with no separator added.
			FileStream stream = File.Create(path + _summaryReport.FileName + ".xml");			
			// Encoding.Unicode writes the file as UTF-16 text.
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.Unicode);
			writer.Formatting = Formatting.Indented;

			DateTime dateFrom = _summaryReport.From;
			DateTime dateTo = _summaryReport.To;

			// Write header report
			WriteHeaderInfo(writer);
		
			// Closes the Report element opened in WriteHeaderInfo; the writer is closed before the
			// stream it writes to.
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
			stream.Close();
		}

		private void WriteHeaderInfo(XmlTextWriter writer) {
			writer.WriteStartDocument();
			writer.WriteStartElement("Report");
			writer.WriteAttributeString("Type", GetString("ReportTypeST"));
			writer.WriteStartElement("HeaderInfo");
			writer.WriteElementString("AllowedUsers", _summaryReport.AllowedUsers);
			writer.WriteElementString("TimeRange", _summaryReport.DateRange.ToString());
			writer.WriteStartElement("Companies");
			// Only IDs are written for customers, projects and tasks.
			foreach (Customer customer in (ArrayList)_summaryReport.GetAllCustomers()) {
				writer.WriteElementString("Company", customer.CustomerID.ToString());
			}
			writer.WriteEndElement();
			writer.WriteStartElement("Projects");
			foreach (BusinessLogic.Entities.Project project in (ArrayList) _summaryReport.GetAllProjects()) {				
				writer.WriteElementString("Project", project.ProjectID.ToString());
			} 
			writer.WriteEndElement();
			writer.WriteStartElement("Tasks");
			foreach (BusinessLogic.Entities.Task task in (ArrayList) _summaryReport.GetAllTasks()) {
				writer.WriteElementString("Task", task.TaskID.ToString());
			}
			writer.WriteEndElement();
			writer.WriteElementString("GroupBy", _summaryReport.Group.ToString());
			writer.WriteElementString("DateRange", _summaryReport.DateRange.ToString());
			writer.WriteStartElement("Date");		
			// Date drops the time of day, and ToString uses the current culture's format.
			writer.WriteElementString("From", _summaryReport.From.Date.ToString());
			writer.WriteElementString("To", _summaryReport.To.Date.ToString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		private string GetString(string name) {
			return GlobalizatorRegisrty.Globalizator.GetReportString(name);
		}
	}
}
