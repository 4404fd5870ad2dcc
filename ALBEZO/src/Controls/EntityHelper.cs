using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Controls
{
    /// <summary>
    /// The customer, project, task and user of an id, read from the database (deleted ones too),
    /// and the rate a time entry is billed at.
    /// </summary>
    public static class EntityHelper
    {
        public static Customer GetCustomer(int customerId)
        {
            return CustomerService.GetCustomerByID(customerId);
        }

        public static Customer GetCustomerByProjectId(int projectId)
        {
            return GetCustomer(GetProject(projectId).CustomerID);
        }

        /// <summary>
        /// The id is an int or a boxed one, as an expense's ProjectID is.
        /// </summary>
        public static Project GetProject(object projectId)
        {
            return ProjectService.GetProjectByID(Convert.ToInt32(projectId));
        }

        public static Task GetTask(object taskId)
        {
            return TaskService.GetTaskByID(Convert.ToInt32(taskId));
        }

        public static User GetUser(int userId)
        {
            return UserService.GetUserByID(userId);
        }

        /// <summary>
        /// By the task's rate type: its hourly rate, its fixed amount, or the user's rate.
        /// </summary>
        public static decimal GetTimeLogRate(TimeEntry timeLog)
        {
            Task task = GetTask(timeLog.TaskID);
            switch (task.RateType)
            {
                case (int)RatesEnum.ProjWorkTypeBasedPricing:
                    return Convert.ToDecimal(task.Rate);
                case (int)RatesEnum.ProjPerTaskPricing:
                    return Convert.ToDecimal(task.Amount);
                case (int)RatesEnum.WorkerContractualPricing:
                    return GetUser(timeLog.UserID).Rate;
                default:
                    throw new NotImplementedException(string.Format("RateType '{0}' is not implemented. Valid RateType: 1, 2, 3.", task.RateType));
            }
        }
    }
}
