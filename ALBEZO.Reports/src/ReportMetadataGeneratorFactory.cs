/*
 * Picks the metadata generator that matches a report's runtime type by testing each known report
 * class in turn. The first matching check wins, so a report class that derives from another listed
 * class has to be tested before that class.
 */
using System;

namespace ALBEZO.Reports
{
	public class ReportMetadataGeneratorFactory
	{
		public ReportMetadataGeneratorFactory()
		{
		}

		public static IReportMetadataGenerator CreateForReport(Report report)
		{
			if (report is SummaryTimesheetReport)
				return new SummaryTimesheetReportMetadataGenerator();
			
			if (report is DetailedTimesheetReport)
				return new DetailedTimesheetReportMetadataGenerator();
			
			if (report is SummaryExpensesReport)
				return new SummaryExpensesReportMetadataGenerator();
			
			if (report is DetailedExpensesReport)
				return new DetailedExpensesReportMetadataGenerator();
			
			if (report is SummaryInvoice)
				return new SummaryInvoiceMetadataGenerator();

			if (report is DetailedInvoice)
				return new DetailedInvoiceMetadataGenerator();

			// A null report fails every is test and ends here, as does any report type not listed
			// above.
			throw new NotImplementedException("There is no metadata generator for this report type");
		}
	}
}
