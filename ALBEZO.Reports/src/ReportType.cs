/*
 * Four report kinds, summary or detailed, for timesheets and invoices, valued 0 to 3 in order.
 */
namespace ALBEZO.Reports
{
    public enum ReportType
    {
        SummaryTimeSheet,
        DetailedTimeSheet,
        SummaryInvoice,
        DetailedInvoice
    };
}
