/*
 * Writes a detailed timesheet report's settings to a UTF-16 XML file named after the report in the
 * user's report folder. GenerateMetaData opens the file and starts the document. WriteHeaderInfo
 * opens the Report root and writes one HeaderInfo block with the selected customer, project and
 * task IDs, the grouping, the flags and the dates. GenerateMetaData then closes the root and the
 * file.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using static ALBEZO.Localization.GlobalizatorRegisrty;

namespace ALBEZO.Reports
{
    public class DetailedTimesheetReportMetadataGenerator : IReportMetadataGenerator
    {
        /// <summary>
        /// Assigned in GenerateMetaData before WriteHeaderInfo reads it.
        /// </summary>
        private DetailedTimesheetReport _detailedReport;

        public void GenerateMetaData(Report report)
        {
            // Checked only in debug builds; in release a wrong type leaves the field null, and the
            // first property access throws.
            Debug.Assert(report is DetailedTimesheetReport,
                         "DetailedTimesheetReportGenerator : current report is not a detailed timesheet report");
            _detailedReport = report as DetailedTimesheetReport;
            string userReportFolder = NavigationHelper.ReportFolderForUser;
            // No separator is inserted between the folder and the file name, and an existing file
            // of that name is overwritten.
            FileStream stream = File.Create(userReportFolder + _detailedReport.FileName + ".xml");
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
            // This localized value is what ReportRestorerFactory compares to pick the restorer
            // type.
            writer.WriteAttributeString("Type", GetString("ReportTypeDT"));
            writer.WriteStartElement("HeaderInfo");
            writer.WriteElementString("AllowedUsers", _detailedReport.AllowedUsers);
            writer.WriteElementString("TimeRange", _detailedReport.DateRange.ToString());
            writer.WriteStartElement("Companies");
            foreach (Customer customer in _detailedReport.GetAllCustomers())
            {
                writer.WriteElementString("Company", customer.CustomerID.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Projects");
            foreach (Project project in _detailedReport.GetAllProjects())
            {
                writer.WriteElementString("Project", project.ProjectID.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Tasks");
            foreach (BusinessLogic.Entities.Task task in _detailedReport.GetAllTasks())
            {
                writer.WriteElementString("Task", task.TaskID.ToString());
            }
            writer.WriteEndElement();

            // Group is stored by enum name so that Enum.Parse can turn it back into the enum on
            // restore.
            writer.WriteElementString("GroupBy", _detailedReport.Group.ToString());
            writer.WriteElementString("IncludeSubTotals", _detailedReport.Group.ToString());
            writer.WriteElementString("DateRange", _detailedReport.DateRange.ToString());
            // Booleans are lowercased here; the restorers shown compare this text without regard
            // to case.
            writer.WriteElementString("IsTimeIncluded", _detailedReport.IsTimeIncluded.ToString().ToLower());
            writer.WriteElementString("IsUserNameIncluded", _detailedReport.IsUserNameIncluded.ToString().ToLower());
            writer.WriteStartElement("Date");
            // Only the date part is kept, as current-culture text.
            writer.WriteElementString("From", _detailedReport.From.Date.ToString());
            writer.WriteElementString("To", _detailedReport.To.Date.ToString());
            writer.WriteEndElement();
            // Closes HeaderInfo; the Report root stays open for GenerateMetaData to close.
            writer.WriteEndElement();
        }


        private string GetString(string name)
        {
            return Globalizator.GetReportString(name);
        }

    }
}
