/*
 * Shared base for invoice items that wrap a stored time or expense entry. Subclasses expose the
 * wrapped entry's User, Customer, Project and Task, and this class builds the grid row array and
 * the text description from them. Project and task values go through overridable getters that
 * yield null when there is no project or task. The static helpers read user, project and task IDs
 * from a grid DataRow so subclasses can copy them back into their entry.
 */
#region

using System;
using System.Data;
using ALBEZO.BusinessLogic.Entities;

#endregion

namespace ALBEZO.Modules.Invoices.InvoiceDependent
{
    /// <summary>
    /// Base class for expand IndependentInvoiceItem classes, abstract
    /// </summary>
    public abstract class DependentInvoiceItem : InvoiceItem
    {
        #region Constructor

        public DependentInvoiceItem(int? itemID, int? invoiceID)
            : base(itemID, invoiceID)
        {
        }

        #endregion

        #region Base methods

        /// <summary>
        /// returns object[] { ItemID, UserID, EntityType, CustomerID, ProjectID, ProjectName, 
        /// TaskTitle, TaskID, Date, Description, UnitCost, Qty, Price, 
        /// Entity.ID, User.DisplayName}
        /// </summary>
        public override object[] ToObjectArray()
        {
            // Consumers read these 15 values by position, so the order matters. Project and task
            // slots go through the null-tolerant getters, so an item without a project or task
            // yields null there.
            return new object[] { ItemID, User.UserId, Type, Customer.CustomerID, GetProjectID(), GetProjectName(), //6
                GetTaskTitle(), GetTaskID(), Date, Description, UnitCost, Qty, Price, //7
                Entity.ID, User.DisplayName};  //2
        }

        /// <summary>
        /// Gets Detailed Description String
        /// </summary>
        /// <param name="includeUserName"></param>
        /// <param name="includeDate"></param>
        /// <param name="includeProjectName"></param>
        /// <param name="includeTaskName"></param>
        /// <param name="includeDescription"></param>
        public override string ToDetailedInvoiceItemDescription(bool includeUserName, bool includeDate, bool includeProjectName,
            bool includeTaskName, bool includeDescription)
        {
            // Each included part carries its own leading separator. The parts are joined in the
            // order date, project, task, user name, description, which differs from the parameter
            // order.
            string date = includeDate ? string.Format(", {0}", Date.ToShortDateString()) : "";
            string name = includeUserName ? string.Format(", {0}", User.DisplayName) : "";
            string project = includeProjectName ? string.Format(", {0}", GetProjectName()) : "";
            string task = includeTaskName ? string.Format(", {0}", GetTaskTitle()) : "";
            string description = includeDescription ? string.Format(": {0}", Description) : "";
            var res = string.Format("{0}{1}{2}{3}{4}", date, project, task, name, description);
            // Only the leading separator character is stripped. With project Alpha, task Design
            // and description fix, the joined text is ", Alpha, Design: fix" and the result is "
            // Alpha, Design: fix". With the description alone, ": fix" becomes " fix".
            return res.TrimStart(',').TrimStart(':');
        }
        #endregion

        #region Abstract Properties

        /// <summary>
        /// ItemData
        /// </summary>
        public abstract User User { get; }

        /// <summary>
        /// ItemData
        /// </summary>
        public abstract Customer Customer { get; }

        /// <summary>
        /// ItemData
        /// </summary>
        public abstract Project Project { get; }

        /// <summary>
        /// ItemData
        /// </summary>
        public abstract Task Task { get; }

        /// <summary>
        /// Entity data (TimeEntry or ExpenseEntry) extracted from item data
        /// </summary>
        public abstract Entity Entity { get; set; }
        #endregion

        #region Virtual MEthods

        protected virtual object GetProjectID()
        {
            // The cast boxes the ID so that both branches of the conditional have type object; an
            // int and a null branch would not unify.
            return Project != null ? (object)Project.ProjectID : null;
        }

        protected virtual object GetProjectName()
        {
            return Project != null ? Project.Name : null;
        }

        protected virtual object GetTaskID()
        {
            return Task != null ? (object)Task.TaskID : null;
        }

        protected virtual object GetTaskTitle()
        {
            return Task != null ? Task.Title : null;
        }

        #endregion
        #region Static Helpers Methods

        /// <summary>
        /// Unboxes directly, so the UserID column must hold a non-null Int32; DBNull or any other
        /// type throws InvalidCastException.
        /// </summary>
        protected static int UserIDFromDataRow(DataRow dr)
        {
            return (int)dr["UserID"];
        }

        protected static object ProjectIDFromDataRow(DataRow dr)
        {
            // Maps DBNull to a CLR null so entity IDs stay nullable; any other value is returned
            // boxed as stored.
            return dr["ProjectID"] == DBNull.Value ? null : dr["ProjectID"];
        }

        protected static object TaskIDFromDataRow(DataRow dr)
        {
            return dr["TaskID"] == DBNull.Value ? null : dr["TaskID"];
        }

        #endregion
    }
}
