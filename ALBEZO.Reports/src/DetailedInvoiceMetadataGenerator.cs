/*
 * Writes a detailed invoice's settings to a UTF-16 XML file in the user's report folder so the
 * invoice can later be rebuilt from it. GenerateMetaData stores the invoice in a field and opens
 * the file and writer. WriteHeaderInfo then writes the document start, the Report root, HeaderInfo
 * and InvoiceHeader, leaving Report open for GenerateMetaData to close. Customers, projects and
 * tasks are stored only as IDs, which the restorer looks up again.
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
    public class DetailedInvoiceMetadataGenerator : IReportMetadataGenerator
    {
        /// <summary>
        /// Set on each GenerateMetaData call and read by WriteHeaderInfo, so that call must come
        /// first.
        /// </summary>
        private DetailedInvoice _detailedInvoice;

        public void GenerateMetaData(Report report)
        {
            // The assert runs only in debug builds; otherwise a different report type makes the
            // as-cast yield null, and the first property access throws.
            Debug.Assert(report is DetailedInvoice,
                         "DetailedInvoiceReportGenerator : current report is not a summary invoice report");
            _detailedInvoice = report as DetailedInvoice;
            string userReportFolder = NavigationHelper.ReportFolderForUser;
            // The folder and file name are joined with no separator added, and File.Create
            // replaces any existing file of that name.
            FileStream stream = File.Create(userReportFolder + _detailedInvoice.FileName + ".xml");
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.Unicode);
            writer.Formatting = Formatting.Indented;
            WriteHeaderInfo(writer);
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
            stream.Close();
        }

        private void WriteHeaderInfo(XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("Report");
            // This localized report-type string becomes the Type attribute that
            // ReportRestorerFactory compares to choose a restorer.
            writer.WriteAttributeString("Type", GetString("ReportTypeDI"));

            writer.WriteStartElement("HeaderInfo");
            writer.WriteElementString("AllowedUsers", _detailedInvoice.AllowedUsers);
            // TimeRange and DateRange below both hold the same DateRange value; ReportRestorer
            // reads only DateRange.
            writer.WriteElementString("TimeRange", _detailedInvoice.DateRange.ToString());
            writer.WriteStartElement("Companies");
            foreach (Customer customer in _detailedInvoice.GetAllCustomers())
            {
                writer.WriteElementString("Company", customer.CustomerID.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Projects");
            foreach (Project project in _detailedInvoice.GetAllProjects())
            {
                writer.WriteElementString("Project", project.ProjectID.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Tasks");
            foreach (BusinessLogic.Entities.Task task in _detailedInvoice.GetAllTasks())
            {
                writer.WriteElementString("Task", task.TaskID.ToString());
            }
            writer.WriteEndElement();

            if (_detailedInvoice.IsTimeEntryDescIncluded)
            {
                writer.WriteElementString("DetailedDescription", "yes");
            }
            else
                writer.WriteElementString("DetailedDescription", "no");

            // An empty string form of Tax is written as the word "no" instead of an empty element;
            // Tax2 follows the same rule.
            if (_detailedInvoice.Tax.ToString() != "")
            {
                writer.WriteElementString("Tax", _detailedInvoice.Tax.ToString());
            }
            else
            {
                writer.WriteElementString("Tax", "no");
            }
            // Empty tax names fall back to the fixed labels "Tax 1" and "Tax 2".
            if (_detailedInvoice.TaxName != string.Empty)
            {
                writer.WriteElementString("TaxName", _detailedInvoice.TaxName);
            }
            else
            {
                writer.WriteElementString("TaxName", "Tax 1");
            }
            if (_detailedInvoice.Tax2.ToString() != "")
            {
                writer.WriteElementString("Tax2", _detailedInvoice.Tax2.ToString());
            }
            else
            {
                writer.WriteElementString("Tax2", "no");
            }
            if (_detailedInvoice.Tax2Name != string.Empty)
            {
                writer.WriteElementString("Tax2Name", _detailedInvoice.Tax2Name);
            }
            else
            {
                writer.WriteElementString("Tax2Name", "Tax 2");
            }
            writer.WriteElementString("TaxType", _detailedInvoice.TaxType.ToString());
            // Terms is the only header field left out entirely when empty.
            if (_detailedInvoice.Terms != string.Empty)
            {
                writer.WriteElementString("Terms", _detailedInvoice.Terms);
            }
            // A null InvoiceNumber becomes an empty element rather than being omitted.
            writer.WriteElementString("InvoiceNumber", _detailedInvoice.InvoiceNumber == null ? string.Empty : _detailedInvoice.InvoiceNumber.ToString());
            // IsReportInvoiced keeps the default True/False casing, while the flags below are
            // lowercased.
            writer.WriteElementString("IsReportInvoiced", _detailedInvoice.IsReportInvoiced.ToString());
            writer.WriteElementString("IsTimeIncluded", _detailedInvoice.IsTimeIncluded.ToString().ToLower());
            writer.WriteElementString("IsCustExpIncluded", _detailedInvoice.IsIncludeGeneralCustomerExpenses.ToString().ToLower());
            writer.WriteElementString("IsPrjExpIncluded", _detailedInvoice.IsIncludeProjectExpenses.ToString().ToLower());
            writer.WriteElementString("IsTaskExpIncluded", _detailedInvoice.IsIncludeTaskExpenses.ToString().ToLower());
            writer.WriteElementString("IsUserIncluded", _detailedInvoice.IsIncludeUserColumn.ToString().ToLower());
            writer.WriteElementString("DateRange", _detailedInvoice.DateRange.ToString());
            writer.WriteStartElement("Date");
            // Only the date part is kept, formatted with the current culture; DateTime.Parse in
            // ReportRestorer reads it back for the AllDates and SelectedPeriod ranges.
            writer.WriteElementString("From", _detailedInvoice.From.Date.ToString());
            writer.WriteElementString("To", _detailedInvoice.To.Date.ToString());
            writer.WriteEndElement();
            // Closes HeaderInfo, so InvoiceHeader becomes its sibling under Report.
            writer.WriteEndElement();

            writer.WriteStartElement("InvoiceHeader");
            writer.WriteElementString("Header", _detailedInvoice.InvoiceHeader);
            writer.WriteEndElement();

        }

        private string GetString(string name)
        {
            return Globalizator.GetReportString(name);
        }
    }
}
