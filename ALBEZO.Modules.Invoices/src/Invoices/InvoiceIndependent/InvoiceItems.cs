/*
 * Concrete independent item types for time entries, expense entries and inventory. The new-item
 * constructors for time and expense entries copy the entry into an IndependentItemData, resolve
 * customer, project, task and user names through EntityHelper lookups, and leave the data ID null.
 * The second constructor of each type wraps data that already has item and invoice IDs. The time
 * and expense types report the EntityType of their source.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using static ALBEZO.Common.Hepler;

namespace ALBEZO.Modules.Invoices.InvoiceIndependent
{
    /// <summary>
    /// The new-item constructor looks up the project both for its name and for its customer. It
    /// uses the converted entry duration in fractions of an hour as the quantity, takes the rate
    /// from GetTimeLogRate, and keeps EntryLogID as the source entity ID.
    /// </summary>
    public class TimeLogInvoiceItem : IndependentInvoiceItem
    {
        //New timelog independent item constructor
        public TimeLogInvoiceItem(TimeEntry timeLog, decimal discount, bool taxable)
            : base(discount, taxable,
            new IndependentItemData
            {
                CustomerName = EntityHelper.GetCustomer(EntityHelper.GetProject(timeLog.ProjectID).CustomerID).CompanyName,
                Date = timeLog.EntryDate,
                Description = timeLog.Description,
                ID = null,
                ProjectName = EntityHelper.GetProject(timeLog.ProjectID).Name,
                Qty = DurationMeasureConvert.ToFractionsOfHour(timeLog.Duration),
                TaskName = EntityHelper.GetTask(timeLog.TaskID).Title,
                UnitCost = EntityHelper.GetTimeLogRate(timeLog),
                UserName = EntityHelper.GetUser(timeLog.UserID).UserName,
                EntityID = timeLog.EntryLogID
            })
        {
        }
        /// <summary>
        /// No lookups happen here, so the names stay exactly as they were when the data was first
        /// captured.
        /// </summary>
        public TimeLogInvoiceItem(IndependentItemData itemData, int itemID, int invoiceID, decimal discount, bool taxable)
            : base(itemID, invoiceID, discount, taxable, itemData)
        {
        }
        /// <summary>
        /// ToObjectArray puts this value in its third column.
        /// </summary>
        public override EntityType Type
        {
            get
            {
                return EntityType.TimeEntry;
            }
        }
    }

    /// <summary>
    /// Project and task are optional for expenses: a null ID gives an empty name instead of a
    /// lookup.
    /// </summary>
    public class ExpensesInvioceItem : IndependentInvoiceItem
    {
        /// <summary>
        /// Qty is fixed at 1, so the price equals the expense amount, e.g. an amount of 120 gives
        /// 120 × 1 = 120.
        /// </summary>
        public ExpensesInvioceItem(ExpenseEntry expenses, decimal discount, bool taxable)
            : base(discount, 
            taxable,
            new IndependentItemData()
            {
                CustomerName = EntityHelper.GetCustomer(expenses.CustomerID).CompanyName,
                Date = expenses.EntryDate,
                Description = expenses.Description,
                ID = null,
                ProjectName = expenses.ProjectID == null ? "" : EntityHelper.GetProject(expenses.ProjectID).Name,
                TaskName = expenses.TaskID == null ? "" : EntityHelper.GetTask(expenses.TaskID).Title,
                UnitCost = (decimal)expenses.Amount,
                Qty = 1,
                UserName = EntityHelper.GetUser(expenses.UserID).UserName,
                EntityID = expenses.EntryLogID
            })
        {
        }

        /// <summary>
        /// Like the time-entry version, this wraps saved data with its IDs and makes no lookups.
        /// </summary>
        public ExpensesInvioceItem(IndependentItemData itemData, int itemID, int invoiceID, decimal discount, bool taxable)
            : base(itemID, invoiceID, discount, taxable, itemData)
        {
        }

        /// <summary>
        /// This marks rows built from expense entries, as opposed to time entries.
        /// </summary>
        public override EntityType Type
        {
            get
            {
                return EntityType.ExpenseEntry;
            }
        }
    }

    /// <summary>
    /// Unlike the other two types, this one takes ready-made item data and makes no lookups of its
    /// own.
    /// </summary>
    public class InventoryInvoiceItem : IndependentInvoiceItem
    {
        /// <summary>
        /// This is for a new item, which has no item or invoice ID yet.
        /// </summary>
        public InventoryInvoiceItem(decimal discount, bool taxable, IndependentItemData itemData)
            : base(discount, taxable, itemData)
        {
        }

        /// <summary>
        /// This is for an item already tied to an invoice.
        /// </summary>
        public InventoryInvoiceItem(int itemID, int invoiceID, decimal discount, bool taxable, IndependentItemData itemData)
            : base(itemID, invoiceID, discount, taxable, itemData)
        {
        }

        public override EntityType Type
        {
            get { throw new NotImplementedException(); }
        }
    }


}
