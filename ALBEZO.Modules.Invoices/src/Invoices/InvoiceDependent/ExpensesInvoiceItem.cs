/*
 * Wraps a stored ExpenseEntry as an invoice item. Reads return the entry's fields directly, and
 * the related user, customer, project and task come from EntityHelper lookups by the entry's IDs
 * on every access. Edits reach the entry either through the writable UnitCost and Qty properties
 * or by copying a grid row in AssignInternalDataFromGridDataRow. They are persisted only when
 * UpdateItemInternalData passes the entry to ExpenseEntryService.
 */
#region

using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Controls;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;

#endregion

namespace ALBEZO.Modules.Invoices.InvoiceDependent
{
    /// <summary>
    /// Adapts ExpenseEntry to work as InvoiceItem
    /// </summary>
    public class ExpensesInvoiceItem : DependentInvoiceItem
    {
        /// <summary>
        /// The wrapped entry: all properties read and write it, and the Entity setter replaces it.
        /// </summary>
        private ExpenseEntry _expenses;

        #region Constructors

        public ExpensesInvoiceItem(ExpenseEntry expenses)
            : base(null, null)
        {
            _expenses = expenses;
        }

        public ExpensesInvoiceItem(int itemID, int invoiceID, decimal discount, bool isTaxable, ExpenseEntry expenses)
            : base(itemID, invoiceID)
        {
            _expenses = expenses;
        }

        #endregion

        #region InvoiceItem's methods

        /// <summary>
        /// Enters in all fields of dataRow all the values of invoice item's appropriate fields
        /// </summary>
        protected override void AssignInternalDataFromGridDataRow(System.Data.DataRow dr)
        {
            // Copies cost, description, date, project, task and user from the row into the entry
            // in memory; nothing is saved until UpdateItemInternalData runs.
            _expenses.Cost = UnitCostFromDataRow(dr);
            _expenses.Description = DescriptionFromDataRow(dr);
            _expenses.EntryDate = DateFromDataRow(dr);
            _expenses.ProjectID = ProjectIDFromDataRow(dr);
            _expenses.TaskID = TaskIDFromDataRow(dr);
            _expenses.UserID = UserIDFromDataRow(dr);
        }

        /// <summary>
        /// Save invoice item's ItemData form modification entry from 
        /// </summary>
        public override bool UpdateItemInternalData()
        {
            return ExpenseEntryService.UpdateExpenseEntryInfo(GetExpense());
        }

        #endregion

        #region Properties

        public override DateTime Date
        {
            get { return _expenses.EntryDate; }
            // Date and Description can't be set through the item; they change only by assigning a
            // grid row to the entry and then saving it.
            set { throw new NotSupportedException("Use Update() method for change expense's item date"); }
        }

        public override string Description
        {
            get { return _expenses.Description; }
            set { throw new NotSupportedException("Use Update() method for change expenses item description"); }
        }

        public override decimal UnitCost
        {
            get { return _expenses.Cost; }
            set { _expenses.Cost = value; }
        }

        public override decimal Qty
        {
            get { return _expenses.Qty; }
            set { _expenses.Qty = value; }
        }

        public override decimal Price
        {
            // Price is the entry's own Amount and is not computed here from UnitCost and Qty.
            get { return _expenses.Amount; }
        }

        #endregion

        #region Access to objects from ItemData

        public override User User
        {
            get { return EntityHelper.GetUser(_expenses.UserID); }
        }

        public override Customer Customer
        {
            // The customer comes from the entry's own CustomerID, whereas time items derive theirs
            // from the project.
            get { return EntityHelper.GetCustomer(_expenses.CustomerID); }
        }

        public override Project Project
        {
            get { return EntityHelper.GetProject(_expenses.ProjectID); }
        }

        public override Task Task
        {
            get { return EntityHelper.GetTask(_expenses.TaskID); }
        }

        public override Entity Entity
        {
            get { return _expenses; }
            // Only an ExpenseEntry can be assigned; any other Entity type makes the cast throw
            // InvalidCastException.
            set { _expenses = (ExpenseEntry)value; }
        }

        #endregion

        public override ALBEZO.Common.EntityType Type
        {
            get { return ALBEZO.Common.EntityType.Expenses; }
        }

        #region Helpers

        public ExpenseEntry GetExpense()
        {
            return _expenses;
        }

        #endregion
    }
}
