/*
 * Values start at 1, so default(ChangeType), which is 0, matches no member.
 */
namespace ALBEZOWebLogger.SyncService.Contract
{
    public enum ChangeType
    {
        Insert = 1,

        Update = 2,

        Delete = 3,
    }
}
