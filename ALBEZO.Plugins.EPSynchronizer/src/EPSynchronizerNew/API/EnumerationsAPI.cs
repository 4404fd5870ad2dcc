/*
 * Defines status and billing-type codes with explicit numeric values; project and task statuses
 * use the same 0/1 pair.
 */
namespace ALBEZO.Plugins.EPSynchronizerNew.API
{
	public enum ProjectStatusInternalID
	{
		Default = 0,
		Closed = 1
	}

	public enum TaskStatusInternalID
	{
		Default = 0,
		Closed = 1
	}

	public enum ProjectBillingType
	{ 
		/// <summary>
		/// Billing types start at 1, so a default value of 0 matches no named member.
		/// </summary>
		ResourceHourlyRate = 1,
		CustomerHourlyRate = 2,
		TaskRate = 3,
		ProjectHourlyRate = 4,
		ProjectFixedCost = 5
	}

	public enum TaskBillingType
	{ 
		NotBillable = 1,
		HourlyRate = 2,
		FixedCost = 3,
		ProjectBillingSettings = 4
	}
}
