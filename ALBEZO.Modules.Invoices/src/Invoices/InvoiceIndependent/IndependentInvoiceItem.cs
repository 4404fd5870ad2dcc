/*
 * Base for invoice items whose values are held in an IndependentItemData record. Date,
 * description, unit cost and quantity are read from and written to that record, and price is
 * computed from two of them. ToObjectArray flattens the record together with the item's type and
 * IDs into one row. Subclasses supply Type and pick a constructor: one for new items without IDs,
 * and one for items that already carry item and invoice IDs.
 */
using System;
using System.Data;
using ALBEZO.Common;

namespace ALBEZO.Modules.Invoices.InvoiceIndependent
{
    public abstract class IndependentInvoiceItem : InvoiceItem
    {
        /// <summary>
        /// Holds every value the overridden properties expose; this class keeps no separate copies
        /// of them.
        /// </summary>
        private IndependentItemData _itemData;

        /// <summary>
        /// A new item has no item or invoice ID yet, so both are passed to the base as null.
        /// </summary>
        protected IndependentInvoiceItem(decimal discount, bool taxable, IndependentItemData itemData)
            :base(null, null)
        {            
            _itemData = itemData;
        }

        /// <summary>
        /// Used when the item already belongs to a stored invoice and so has both IDs.
        /// </summary>
        public IndependentInvoiceItem(int itemID, int invoiceID, decimal discount, bool taxable, IndependentItemData itemData)
            : base(itemID, invoiceID)
        {
            _itemData = itemData;
        }

        public IndependentItemData ItemData
        { get { return _itemData; } }


        /// <summary>
        /// Like Description, UnitCost and Qty below, this property only forwards to the held item
        /// data.
        /// </summary>
        public override DateTime Date
        {
            get { return _itemData.Date; }
            set { _itemData.Date = value; }
        }

        public override string Description
        {
            get { return _itemData.Description; }
            set { _itemData.Description = value; }
        }

        public override decimal UnitCost
        {
            get { return _itemData.UnitCost; }
            set { _itemData.UnitCost = value; }
        }

        public override decimal Qty
        {
            get { return _itemData.Qty; }
            set { _itemData.Qty = value; }
        }

        /// <summary>
        /// The price is recomputed on every read, e.g. UnitCost 40 and Qty 2.5 give 100. There is
        /// no setter, so it always follows the current unit cost and quantity.
        /// </summary>
        public override decimal Price
        {
            get { return _itemData.UnitCost * _itemData.Qty; }
        }

        /// <summary>
        /// The layout is positional: item ID, user, entity type, customer, project, task, date,
        /// description, unit cost, quantity, price, the data's ID and the source entity ID.
        /// Anything that reads this array by index depends on that order.
        /// </summary>
        public override object[] ToObjectArray()
        {
            return new object[] 
            { 
                ItemID,               
                _itemData.UserName,
                Type,
                _itemData.CustomerName,
                _itemData.ProjectName,
                _itemData.TaskName,
                Date,
                Description,
                UnitCost,
                Qty,
                Price,                
                _itemData.ID,
                _itemData.EntityID
            };
        }
        public override string ToDetailedInvoiceItemDescription(bool includeUserName, bool includeDate, bool includeProjectName, bool includeTaskName, bool includeTimeEntryDescription)
        {
            throw new NotImplementedException();
        }
        public override bool UpdateItemInternalData()
        {
            if (_itemData.ID != 0 && _itemData.ID != null)
                throw new NotImplementedException();
            return true;
        }
        protected override void AssignInternalDataFromGridDataRow(DataRow gridDataRow)
        {
            throw new NotImplementedException();
        }
    }
}
