/*
 * Writes a summary expenses report's settings to a UTF-16 XML file in the user's report folder.
 * GenerateMetaData opens the file and the document. WriteHeaderInfo opens the Report root and
 * fills HeaderInfo with the chosen customer, project and task IDs, the grouping, the range, the
 * time flag and the dates. GenerateMetaData then closes the root. SummaryExpensesReportRestorer
 * reads GroupBy, DateRange and IsTimeIncluded back from this layout.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using static ALBEZO.Localization.GlobalizatorRegisrty;
using ALBEZO.Common;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Reports
{
    public class SummaryExpensesReportMetadataGenerator : IReportMetadataGenerator
    {
        /// <summary>
        /// Set in GenerateMetaData and read by WriteHeaderInfo.
        /// </summary>
        private SummaryExpensesReport _summaryReport;

        public SummaryExpensesReportMetadataGenerator()
        {

        }
    
		public void GenerateMetaData(Report report)
		{
            // Checked only in debug builds; in release a different type leaves the field null, and
            // the next property access throws.
            Debug.Assert(report is SummaryExpensesReport, 
                         "SummaryExpensesReportGenerator : current report is not a summary expenses report");
			_summaryReport = report as SummaryExpensesReport;
			string userReportFolder = NavigationHelper.ReportFolderForUser;
			// The folder and name are concatenated directly, and an existing file is overwritten.
			FileStream stream = File.Create(userReportFolder + _summaryReport.FileName + ".xml");
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.Unicode);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();

			WriteHeaderInfo(writer);
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
            stream.Close();
		}

		private void WriteHeaderInfo(XmlTextWriter writer)
		{
			writer.WriteStartElement("Report");
			// This localized value is what ReportRestorerFactory matches against its fixed type
			// names.
			writer.WriteAttributeString("Type", GetString("ReportTypeSE"));

			writer.WriteStartElement("HeaderInfo");
			writer.WriteElementString("AllowedUsers", _summaryReport.AllowedUsers);
			writer.WriteElementString("TimeRange", _summaryReport.DateRange.ToString());
			writer.WriteStartElement("Companies");
			foreach (Customer customer in _summaryReport.GetAllCustomers())
			{
				writer.WriteElementString("Company", customer.CustomerID.ToString());
			}
			writer.WriteEndElement();

			writer.WriteStartElement("Projects");
			foreach (Project project in _summaryReport.GetAllProjects())
			{
				writer.WriteElementString("Project", project.ProjectID.ToString());
			}
			writer.WriteEndElement();

			writer.WriteStartElement("Tasks");
			foreach (BusinessLogic.Entities.Task task in _summaryReport.GetAllTasks())
			{
				writer.WriteElementString("Task", task.TaskID.ToString());
			}
			writer.WriteEndElement();

			// Written by enum name, which GetGroup in the restorer parses back into GroupSE.
			writer.WriteElementString("GroupBy", _summaryReport.Group.ToString());
			writer.WriteElementString("IncludeSubTotals", _summaryReport.Group.ToString());
			writer.WriteElementString("DateRange", _summaryReport.DateRange.ToString());
			writer.WriteElementString("IsTimeIncluded", _summaryReport.IsTimeIncluded.ToString().ToLower());
			writer.WriteStartElement("Date");
			// Only the date part is kept, as current-culture text.
			writer.WriteElementString("From", _summaryReport.From.Date.ToString());
			writer.WriteElementString("To", _summaryReport.To.Date.ToString());
			writer.WriteEndElement();
			// Closes HeaderInfo; GenerateMetaData closes Report.
			writer.WriteEndElement();
		}

		private string GetString(string name)
		{
			return Globalizator.GetReportString(name);
		}

    }
}
