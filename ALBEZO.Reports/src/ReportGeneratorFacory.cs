using System;

namespace ALBEZO.Reports
{
	/// <summary>
	/// This class is a factory for the report generator. Its role is to return the 
	/// generator correspponding to the report being executed.
	/// </summary>
	
	public class ReportGeneratorFacory {
		/// <summary>
		/// Checks run in this order with 'is', so a subclass of a listed report gets that report's
		/// generator; any other type throws NotImplementedException.
		/// </summary>
		public static IReportGenerator CreateForReport(Report report) {
			if (report is SummaryTimesheetReport) {
				return new SummaryTimesheetReportGenerator();
			}
				else if (report is DetailedTimesheetReport) {
					return new DetailedTimesheetReportGenerator();
				}
			    else if (report is SummaryExpensesReport) {
					return new SummaryExpensesReportGenerator();
				}
				else if (report is DetailedExpensesReport) {
					return new DetailedExpensesReportGenerator();
				}
				else if (report is SummaryInvoice)	{
					return new SummaryInvoiceReportGenerator();
				}	
				else if (report is DetailedInvoice)	{
					return new DetailedInvoiceReportGenerator();
				}				
				else
					throw new NotImplementedException("There is no generator for this report type");
			
		}

	}
}
