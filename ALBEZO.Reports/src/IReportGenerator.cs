/*
 * Turns a Report into a string; the summary timesheet generator returns the written HTML file's
 * path.
 */
namespace ALBEZO.Reports
{
    public interface IReportGenerator
    {
        string GenerateReport(Report report);
    }
}
