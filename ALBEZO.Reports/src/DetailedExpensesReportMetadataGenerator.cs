/*
 * Writes an XML metadata file for a detailed expenses report in the current user's report folder.
 * GenerateMetaData creates the file and starts the document, then WriteHeaderInfo opens the Report
 * root and fills a HeaderInfo block with users, date ranges, customer, project and task IDs, and
 * grouping options. The report is kept in a field that both methods share, so WriteHeaderInfo
 * works only after GenerateMetaData has set it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Xml;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Localization;

namespace ALBEZO.Reports
{
    public class DetailedExpensesReportMetadataGenerator : IReportMetadataGenerator
    {
        private DetailedExpensesReport _detailedExpensesReport;

        public DetailedExpensesReportMetadataGenerator()
        { }

        public void GenerateMetaData(Report report)
        {
            // The assert runs only in debug builds; in release, another report type makes the cast
            // below give null and fails when FileName is read.
            Debug.Assert(report is DetailedExpensesReport, "DetailedExpensesReportGenerator : current report is not a detailed expenses report");

            _detailedExpensesReport = report as DetailedExpensesReport;

            string reportFolder = NavigationHelper.ReportFolderForUser;
            // The folder and file name are joined as plain strings, so the folder value must
            // already end with a separator; an existing file of the same name is overwritten.
            System.IO.FileStream fs = System.IO.File.Create(reportFolder + _detailedExpensesReport.FileName + ".xml");
            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(fs, System.Text.Encoding.Unicode);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();

            WriteHeaderInfo(writer);

            // Closes the Report root, which WriteHeaderInfo opens but leaves open.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
            fs.Close();
        }

        private void WriteHeaderInfo(XmlTextWriter writer)
        {            
            writer.WriteStartElement("Report");
            writer.WriteAttributeString("Type",GetString("ReportTypeDE"));
            writer.WriteStartElement("HeaderInfo");

            writer.WriteElementString("AllowedUsers", _detailedExpensesReport.AllowedUsers);

            writer.WriteElementString("TimeRange", _detailedExpensesReport.DateRange.ToString());

            writer.WriteStartElement("Companies");
            // GetAllCustomers must return an ArrayList at runtime, or the cast throws; an empty
            // list still writes an empty Companies element.
            foreach (Customer customer in (ArrayList)_detailedExpensesReport.GetAllCustomers())
            {
                writer.WriteElementString("Company", customer.CustomerID.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Projects");
            foreach (Project project in (ArrayList)_detailedExpensesReport.GetAllProjects())
            {
                writer.WriteElementString("Project", project.ProjectID.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Tasks");
            foreach (Task task in (ArrayList)_detailedExpensesReport.GetAllTasks())
            {
                writer.WriteElementString("Task", task.TaskID.ToString());
            }            
            writer.WriteEndElement();

            writer.WriteElementString("GroupBy", _detailedExpensesReport.Group.ToString());

            writer.WriteElementString("IncludeSubTotals", _detailedExpensesReport.Group.ToString());

            writer.WriteElementString("DateRange", _detailedExpensesReport.DateRange.ToString());

            // Lowercasing turns "True" into "true", the XML boolean form.
            writer.WriteElementString("IsTimeIncluded", _detailedExpensesReport.IsTimeIncluded.ToString().ToLower());

            writer.WriteStartElement("Date");
            // Date drops the time of day, and ToString uses the current culture's format.
            writer.WriteElementString("From",_detailedExpensesReport.From.Date.ToString());
            writer.WriteElementString("To", _detailedExpensesReport.To.Date.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        private string GetString(string name)
        {
            return GlobalizatorRegisrty.Globalizator.GetReportString(name);
        }
    }
}
