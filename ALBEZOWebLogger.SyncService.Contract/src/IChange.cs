/*
 * Declares the change time and row Guid common to the change record classes.
 */
namespace ALBEZOWebLogger.SyncService.Contract
{
    public interface IChange
    {
        System.DateTime ChangeUTCTime { get; set; }

        System.Guid RowId { get; set; }
    }
}
