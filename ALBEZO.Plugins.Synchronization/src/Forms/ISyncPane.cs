/*
 * Shared contract through which callers read a pane's sync settings and validate them.
 */
namespace ALBEZO.Plugins.Synchronization.Forms
{
    interface ISyncPane
    {
        Synchronizer Synchronizer { get; }

        RemoteClientId RemoteClientId { get; }

        bool ValidateSyncParams();
    }
}
