namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// How a task's time is priced; the values of TT_Tasks.RateType.
	/// </summary>
	public enum RatesEnum
	{
		ProjWorkTypeBasedPricing = 1,
		ProjPerTaskPricing = 2,
		WorkerContractualPricing = 3
	}
}
