/*
 * Groups unbilled time entries and expenses by customer and computes money and duration totals for
 * each customer. ConvertFromEntries builds one CustomerUnbilledData per customer id. For time
 * entries the customer is found through the project, and for expenses through the expense's own
 * customer id. The totals are not computed when entries are added. UpdateData must be called after
 * the lists are filled or changed, and until then TimelogsDuration, TimeLogsTotal, ExpensesTotal
 * and TotalAmount keep their earlier values, which are zero on a new instance.
 */
using System.Collections.Generic;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;
using ALBEZO.Math.Interfaces;
using static ALBEZO.Common.Hepler;
using System;
using System.Linq;
using ALBEZO.Math;

namespace ALBEZO.Modules.Invoices
{
    /// <summary>
    /// Is responsible for processing data in Unbilled screen and contains calculation methods
    /// </summary>
    public class CustomerUnbilledData
    {
		/// <summary>
		/// Starts as an empty list in the constructor, and the property setter can replace it.
		/// </summary>
		private List<TimeEntry> _unbilledTimeLogs; 
		private List<ExpenseEntry> _unbilledExpenses;

        #region properties

        /// <summary>
        /// Gets merged result wich contains customers and their invoice entries
        /// </summary>
        public static List<CustomerUnbilledData> ConvertFromEntries(List<TimeEntry> timelogs, 
            List<ExpenseEntry> exepsnes)
        {
            // Keyed by CustomerID, so time entries and expenses of the same customer end up in one
            // shared object.
            Dictionary<int, CustomerUnbilledData> uniqueCustomers = new Dictionary<int, CustomerUnbilledData>();
            timelogs.ForEach(delegate(TimeEntry timeLog)
                                 {
                                     // Time entries carry no customer of their own, so the
                                     // customer is resolved from the entry's project.
                                     Customer customer = EntityHelper.GetCustomerByProjectId(timeLog.ProjectID);
                                     // The first entry seen for a customer creates its object, and
                                     // later entries are appended. For example, two time entries
                                     // and one expense for customer 5 give a single object with 2
                                     // time logs and 1 expense.
                                     if (!uniqueCustomers.ContainsKey(customer.CustomerID))
                                     {
                                         CustomerUnbilledData newResult = new CustomerUnbilledData();
                                         newResult.Customer = customer;
                                         newResult.UnbilledTimeLogs.Add(timeLog);
                                         uniqueCustomers.Add(customer.CustomerID, newResult);
                                     }
                                     else
                                     {
                                         uniqueCustomers[customer.CustomerID].UnbilledTimeLogs.Add(timeLog);
                                     }
                                 });

            // Expenses are grouped after time entries, so an expense reuses the object created for
            // that customer by a time entry, if one exists.
            exepsnes.ForEach(delegate(ExpenseEntry expense)
                                 {
                                     Customer customer = EntityHelper.GetCustomer(expense.CustomerID);
                                     if (!uniqueCustomers.ContainsKey(customer.CustomerID))
                                     {
                                         CustomerUnbilledData newResult = new CustomerUnbilledData();
                                         newResult.Customer = customer;
                                         newResult.UnbilledExpenses.Add(expense);
                                         uniqueCustomers.Add(customer.CustomerID, newResult);
                                     }
                                     else
                                     {
                                         uniqueCustomers[customer.CustomerID].UnbilledExpenses.Add(expense);
                                     }   
                                 });

            // The returned objects have not run UpdateData yet, so their totals are still zero.
            return uniqueCustomers.Values.ToList<CustomerUnbilledData>();
        }

        /// <summary>
        /// Created in the constructor and used by the cost helpers below for cost and rounding.
        /// </summary>
        private IBillingService BillingService { get; set;}

        /// <summary>
        /// A new Guid for each instance, independent of the customer.
        /// </summary>
        public Guid UnbilledDataId { get; private set; }

        public Customer Customer { get; set; }
        public List<TimeEntry> UnbilledTimeLogs { 
            get
            {
                return _unbilledTimeLogs;
            } 
            set
            {
                _unbilledTimeLogs = value;         
            }
        }

        public List<ExpenseEntry> UnbilledExpenses
        {
            get
            {
                return _unbilledExpenses;
            }
            set
            {
                _unbilledExpenses = value;
            }
        }
        /// <summary>
        /// Reads the lists directly, so unlike the totals it reflects changes without calling
        /// UpdateData.
        /// </summary>
        public bool HasUnbilledEntries
        {
            get
            {
                return UnbilledTimeLogs.Count > 0 || UnbilledExpenses.Count > 0;
            }
        }

        /// <summary>
        /// Set only by UpdateData.
        /// </summary>
        public TimeSpan TimelogsDuration { get; private set; }
        public decimal TimeLogsTotal { get; private set; }
        public decimal ExpensesTotal { get; private set; }
        /// <summary>
        /// Recomputed on every read, but only from the two stored totals, so it lags list changes
        /// until UpdateData runs.
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                return TimeLogsTotal + ExpensesTotal;
            }
        }

        #endregion

        public CustomerUnbilledData()
        {
            UnbilledDataId = Guid.NewGuid();
            BillingService = new BillingService();
            // The lists start empty so ConvertFromEntries can call Add on them right away.
            _unbilledTimeLogs = new List<TimeEntry>();
            _unbilledExpenses = new List<ExpenseEntry>();
        }

        /// <summary>
        /// Update TimelogsDuration, TimeLogTotal, ExpenseTotal after
        /// unbilled item changing
        /// </summary>
        public void UpdateData()
        {
            // Each value is recalculated from the current lists, so running this twice gives the
            // same result.
            TimelogsDuration = CalculateTimelogsDuration(UnbilledTimeLogs);
            TimeLogsTotal = CalculateTimelogsTotalAmount(UnbilledTimeLogs);
            ExpensesTotal = CalculateExpensesTotalAmount(UnbilledExpenses);
        }

        #region helpers
        private TimeSpan CalculateTimelogsDuration(List<TimeEntry> timeLogs)
        {
            // Only the Hour and Minute parts of each Duration are summed, and seconds are dropped.
            // For example, entries of 1:30 and 2:45 add up to 4:15.
            TimeSpan timeLogsMinutes = new TimeSpan();
			timeLogs.ForEach(delegate(TimeEntry timelog)
			                 	{
			                 		timeLogsMinutes +=
			                 			new TimeSpan(timelog.Duration.Hour,
			                 			             timelog.Duration.Minute, 0);
			                 	});
            return timeLogsMinutes;
        }
            
        private decimal CalculateTimelogsTotalAmount(List<TimeEntry> timeLogs)
        {
            decimal amount = new decimal(0);
            // The task's rate type decides the amount. For hourly work it is fractions of an hour
            // times the rate. For a fixed-cost task only the rounded rate is added, whatever the
            // duration, so a 1-hour and a 3-hour entry on a fixed task of rate 100 both add the
            // rounded 100.
            timeLogs.ForEach(delegate(TimeEntry timelog)
                                    {
                                        Task task = EntityHelper.GetTask(timelog.TaskID);
										decimal rate = EntityHelper.GetTimeLogRate(timelog);
										decimal fractionsOfHour = DurationMeasureConvert.ToFractionsOfHour(timelog.Duration);
                                        if (task.RateType != (int)ALBEZO.Common.RateTypes.FixedCost)
                                        {
                                            amount += BillingService.CalculateCost(fractionsOfHour, rate);
                                        }
                                        else
                                        {
                                            amount += BillingService.RoundRate(rate);
                                        }
                                    });

            return amount;

        }

        private decimal CalculateExpensesTotalAmount(List<ExpenseEntry> expenses)
        {
            decimal amount = new decimal(0);
            expenses.ForEach(delegate(ExpenseEntry expense)
                                 {
                                     // Quantity and unit cost go through the same CalculateCost
                                     // used for time entries, so expenses are costed the same way.
                                     amount += BillingService.CalculateCost(expense.Qty, expense.Cost);
                                 });        
            return amount;
        }
        
        #endregion
    }
}
