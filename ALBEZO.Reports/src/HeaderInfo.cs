/*
 * Plain value holding four strings for companies, projects, tasks and grouping, with no logic.
 */
namespace ALBEZO.Reports
{
    public struct HeaderInfo
    {
        public string Companies;
        public string Projects;
        public string Tasks;
        public string GroupBy;
    }
}
