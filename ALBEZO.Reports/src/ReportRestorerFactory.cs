/*
 * Picks the ReportRestorer subclass for a metadata file by reading the Type attribute of its
 * Report element.
 */
using System;
using System.Xml;

namespace ALBEZO.Reports
{
    public class ReportRestorerFactory
    {
        public static ReportRestorer CreateRestorer(string pathToMedatadaFile)
        {
            XmlDocument doc = new XmlDocument();

            // The file is parsed here and parsed again by the chosen restorer's constructor.
            doc.Load(pathToMedatadaFile);

            XmlNode typeNode = doc.SelectSingleNode("//Report/@Type");

            // If no Report element has a Type attribute, typeNode is null and this line throws.
            string type = typeNode.Value;

            // The attribute must equal one of these literals exactly, case included; any other
            // value returns null.
            switch (type)
            {
                case "Summary Timesheet Report":
                    return new SummaryTimesheetReportRestorer(pathToMedatadaFile);
                case "Detailed Timesheet Report":
                    return new DetailedTimesheetReportRestorer(pathToMedatadaFile);
                case "Summary Expenses Report":
                    return new SummaryExpensesReportRestorer(pathToMedatadaFile);
                case "Detailed Expenses Report":
                    return new DetailedExpensesReportRestorer(pathToMedatadaFile);
                case "Summary Invoice":
                    return new SummaryInvoiceRestorer(pathToMedatadaFile);
                case "Detailed Invoice":
                    return new DetailedInvoiceRestorer(pathToMedatadaFile);


            }

            return null;
        }
    }
}
