/*
 * Value sets for the EP remote API: project and task status kinds, project and task billing types
 * with explicit numbers, and the choice between SSL and simple security for EP synchronization.
 */
namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.API
{
    public enum ProjectStatusInternalID {
        Default = 0,
        Closed = 1,
    }

    public enum TaskStatusInternalID {
        Default = 0,
        Closed = 1,
    }

    /// <summary>
    /// Billing types start at 1, so a default (0) value matches no named member.
    /// </summary>
    public enum ProjectBillingType {
        ResourceHourlyRate = 1,
        CustomerHourlyRate = 2,
        TaskRate = 3,
        ProjectHourlyRate = 4,
        ProjectFixedCost = 5,
    }

    public enum TaskBillingType {
        NotBillable = 1,
        HourlyRate = 2,
        FixedCost = 3,
        ProjectBillingSettings = 4,
    }
}

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    internal enum SecuritySynchType
    {
        Ssl,
        Simple,
    }
}
