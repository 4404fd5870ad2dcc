namespace ALBEZO.Reports
{
    /// <summary>
    /// Produces metadata for a Report; with no return value, any result must appear as a side
    /// effect.
    /// </summary>
    public interface IReportMetadataGenerator
    {
        void GenerateMetaData(Report report);
    }
}
