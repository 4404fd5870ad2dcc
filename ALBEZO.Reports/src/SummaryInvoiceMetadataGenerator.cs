/*
 * Saves the settings of a summary invoice as an XML file in the user's report folder.
 * GenerateMetaData creates the file. WriteHeaderInfo writes the Report root with a HeaderInfo
 * block of the chosen customers, projects, tasks, taxes, flags and date range, followed by an
 * InvoiceHeader block. GenerateMetaData then closes the root and the document.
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
    public class SummaryInvoiceMetadataGenerator : IReportMetadataGenerator
    {
        /// <summary>
        /// Set at the start of each GenerateMetaData call and read by WriteHeaderInfo, so the two
        /// must run in that order.
        /// </summary>
        private SummaryInvoice _summaryInvoice;

        /// <summary>
        /// Writes the summary invoice settings to FileName + ".xml" in the user's report folder,
        /// replacing any existing file; SummaryInvoiceRestorer reads them back.
        /// </summary>
        public void GenerateMetaData(Report report)
        {
            Debug.Assert(report is SummaryInvoice,
                         "SummaryInvoiceMetadataGenerator : current report is not a summary invoice report");
            _summaryInvoice = report as SummaryInvoice;
            string userReportFolder = NavigationHelper.ReportFolderForUser;
            FileStream stream = File.Create(userReportFolder + _summaryInvoice.FileName + ".xml");
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.Unicode);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            WriteHeaderInfo(writer);
            // Closes the Report root, which WriteHeaderInfo leaves open after its InvoiceHeader
            // block.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Closing the writer flushes its buffered XML; the stream is closed after it.
            writer.Close();
            stream.Close();
        }

        private void WriteHeaderInfo(XmlTextWriter writer)
        {
            writer.WriteStartElement("Report");
            // The Type attribute holds the localized report type name, so its text depends on the
            // current language.
            writer.WriteAttributeString("Type", GetString("ReportTypeSI"));

            writer.WriteStartElement("HeaderInfo");
            writer.WriteElementString("AllowedUsers", _summaryInvoice.AllowedUsers);
            writer.WriteElementString("TimeRange", _summaryInvoice.DateRange.ToString());
            writer.WriteStartElement("Companies");
            foreach (Customer customer in _summaryInvoice.GetAllCustomers())
            {
                // Customers, projects and tasks are written as numeric IDs rather than names.
                writer.WriteElementString("Company", customer.CustomerID.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Projects");
            foreach (Project project in _summaryInvoice.GetAllProjects())
            {
                writer.WriteElementString("Project", project.ProjectID.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Tasks");
            foreach (BusinessLogic.Entities.Task task in _summaryInvoice.GetAllTasks())
            {
                writer.WriteElementString("Task", task.TaskID.ToString());
            }
            writer.WriteEndElement();

            // Enum and number values are written with ToString, so their text follows the enum
            // member names and the current culture's number format.
            writer.WriteElementString("GroupBy", _summaryInvoice.Group.ToString());
            writer.WriteElementString("Tax", _summaryInvoice.Tax.ToString());
            writer.WriteElementString("TaxName", _summaryInvoice.TaxName);
            writer.WriteElementString("Tax2", _summaryInvoice.Tax2.ToString());
            writer.WriteElementString("Tax2Name", _summaryInvoice.Tax2Name);
            writer.WriteElementString("TaxType", _summaryInvoice.TaxType.ToString());
            // Terms is left out when null or empty, so a reader must treat a missing Terms element
            // as no terms.
            if (!string.IsNullOrEmpty(_summaryInvoice.Terms))
            {
                writer.WriteElementString("Terms", _summaryInvoice.Terms);
            }
            writer.WriteElementString("InvoiceNumber", _summaryInvoice.InvoiceNumber.ToString());
            // IsReportInvoiced keeps ToString's capitalized True or False, while the three expense
            // flags below are lowercased.
            writer.WriteElementString("IsReportInvoiced", _summaryInvoice.IsReportInvoiced.ToString());
            writer.WriteElementString("IsCustExpIncluded", _summaryInvoice.IsIncludeGeneralCustomerExpenses.ToString().ToLower());
            writer.WriteElementString("IsPrjExpIncluded", _summaryInvoice.IsIncludeProjectExpenses.ToString().ToLower());
            writer.WriteElementString("IsTaskExpIncluded", _summaryInvoice.IsIncludeTaskExpenses.ToString().ToLower());
            writer.WriteElementString("DateRange", _summaryInvoice.DateRange.ToString());
            writer.WriteStartElement("Date");
            // Only the date part is kept, but ToString still prints a midnight time in the current
            // culture's format.
            writer.WriteElementString("From", _summaryInvoice.From.Date.ToString());
            writer.WriteElementString("To", _summaryInvoice.To.Date.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            // InvoiceHeader sits beside HeaderInfo inside Report, not within it.
            writer.WriteStartElement("InvoiceHeader");
            writer.WriteElementString("Header", _summaryInvoice.InvoiceHeader);
            writer.WriteEndElement();
        }

        private string GetString(string name)
        {
            return Globalizator.GetReportString(name);
        }
    }
}
