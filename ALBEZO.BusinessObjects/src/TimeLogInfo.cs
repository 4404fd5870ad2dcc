/*
 * Works out the billed cost and the applicable rate of one time entry, choosing among three
 * pricing modes by RateType. The constructor builds its own rounding and billing services, and the
 * cost getter uses both. Hourly modes bill whole hours and leftover minutes separately, then add
 * the two amounts. Any other RateType makes both getters throw NotImplementedException.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Math;
using ALBEZO.Math.Interfaces;

namespace ALBEZO.BusinessObjects
{
    public class TimeLogInfo : ViewInfo
    {
        #region Private Properties.

        private IDurationRoundService DurationRoundService { get; set; }
        private IBillingService BillingService { get; set; }

        #endregion

        /// <summary>
        /// The services are created here, not passed in, so every instance uses these two concrete
        /// classes.
        /// </summary>
        public TimeLogInfo()
        {
            DurationRoundService = new DurationRoundService();
            BillingService = new BillingService();
        }

        #region Public Properties.

        public string UserName { get; set; }
        public string TaskName { get; set; }
        public TimeEntry TimeLog { get; set; }
        public int CustomerId { get; set; }
        public decimal UserRate { get; set; }
        /// <summary>
        /// Both getters unbox this to decimal, so when RateType selects it, it must hold a boxed
        /// decimal; a boxed int throws InvalidCastException and null throws NullReferenceException.
        /// </summary>
        public object TaskHourlyRate { get; set; }
        public object TaskFixedAmount { get; set; }
        public int RateType { get; set; }
        public short Invoiced { get; set; }
        public bool TaskTaxable { get; set; }
        public string CustomerName { get; set; }
        public string ProjectName { get; set; }
        
        public decimal TimeLogCost
        {
            get
            {
                decimal timeLogCost = 0;

                if (RateType == (int)RatesEnum.ProjWorkTypeBasedPricing)
                {
                    // For a 2:30 duration, Hour 2 is billed at the task rate. Minute 30 then
                    // becomes 0.5 hours, which is rounded by RoundMinutesInHours, billed and
                    // added.
                    timeLogCost = BillingService.CalculateCost(TimeLog.Duration.Hour, (decimal)TaskHourlyRate);

                    timeLogCost += BillingService.CalculateCost(
                        DurationRoundService.RoundMinutesInHours(TimeLog.Duration.Minute / 60m), (decimal)TaskHourlyRate);

                    return timeLogCost;
                }
                else if (RateType == (int)RatesEnum.ProjPerTaskPricing)
                    return BillingService.RoundRate((decimal)TaskFixedAmount);
                else if (RateType == (int)RatesEnum.WorkerContractualPricing)
                {
                    // Same hours-plus-rounded-minutes split as the work-type case, but priced at
                    // the user's rate.
                    timeLogCost = BillingService.CalculateCost(UserRate, TimeLog.Duration.Hour);

                    timeLogCost += BillingService.CalculateCost(
                        UserRate, DurationRoundService.RoundMinutesInHours(TimeLog.Duration.Minute / 60m));

                    return timeLogCost;
                }
                else
                    throw new NotImplementedException(string.Format(
                        "RateType '{0}' is not implemented. Valid RateType: 1, 2, 3.", RateType));
            }
        }

        public decimal TimeLogRate
        {
            get
            {
                switch (RateType)
                {
                    case (int)RatesEnum.ProjWorkTypeBasedPricing:
                        return (decimal)TaskHourlyRate;
                    case (int)RatesEnum.ProjPerTaskPricing:
                        // Returns the fixed amount as it is, while TimeLogCost passes it through
                        // RoundRate.
                        return (decimal)TaskFixedAmount;
                    case (int)RatesEnum.WorkerContractualPricing:
                        return UserRate;
                    default:
                        throw new NotImplementedException(string.Format("RateType '{0}' is not implemented. Valid RateType: 1, 2, 3.", RateType));
                }
            }
        }
        #endregion
    }
}
