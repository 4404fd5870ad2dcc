/*
 * Remembers the customer, project and task last worked on through a shared, eagerly created
 * instance. Each getter checks the remembered object's ID against the matching ObjectsTree
 * collection. It forgets the object and returns null once that ID is no longer present, and the
 * value stays null until set again.
 */
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Controls
{
    public class TimerHelper
    {
        #region Fields

        private Customer _customer = null;
        private Project _project = null;
        private Task _task = null;

        #endregion

        #region Ctors

        private static readonly TimerHelper _instance = new TimerHelper();

        /// <summary>
        /// Public, so instances besides Instance can be created, each with its own remembered
        /// values.
        /// </summary>
        public TimerHelper()
        {
            
        }

        #endregion

        #region Properties

        public static TimerHelper Instance
        {
            get
            {
                return _instance;
            }
        }

        public Customer LastWorkingCustomer
        {
            get
            {
                // A customer missing from ObjectsTree is cleared from the field, not just hidden
                // for this one read.
                if (this._customer != null && !ObjectsTree.Customers.ContainsKey(this._customer.CustomerID))
                    this._customer = null;
                return this._customer;
            }
            set { this._customer = value; }
        }

        public Project LastWorkingProject
        {
            get
            {
                if (this._project != null && !ObjectsTree.AllProjects.ContainsKey(this._project.ProjectID))
                    this._project = null;
                return this._project;
            }
            set { this._project = value; }
        }

        public Task LastWorkingTask
        {
            get
            {
                if (this._task != null && !ObjectsTree.AllTasks.ContainsKey(this._task.TaskID))
                    this._task = null;
                return this._task;
            }
            set { this._task = value; }
        }
        
        #endregion
    }
}
