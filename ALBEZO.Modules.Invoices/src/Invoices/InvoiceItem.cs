#region

using System;
using System.Data;

#endregion

namespace ALBEZO.Modules.Invoices
{
    /// <summary>
    /// Represents item of invoice
    /// </summary>
    public abstract class InvoiceItem
    {
        #region Fields

        private int? _itemID = 0;
        private int? _invoiceID = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// Both IDs may be null for an item that is not yet stored in an invoice; the field
        /// initializers of 0 are always overwritten here.
        /// </summary>
        public InvoiceItem(int? itemID, int? invoiceID)
        {
            _itemID = itemID;
            _invoiceID = invoiceID;
        }

        #endregion

        #region Base methods

        /// <summary>
        /// Public entry point that forwards to the subclass hook; ItemID and InvoiceID are left
        /// untouched so the item stays bound to the same database rows.
        /// </summary>
        public void AssignValueFromGridDataRow(DataRow gridDataRow)
        {
            AssignInternalDataFromGridDataRow(gridDataRow);
        }
        public abstract object[] ToObjectArray();

        public abstract string ToDetailedInvoiceItemDescription(bool includeUserName, bool includeDate, bool includeProjectName,
            bool includeTaskName, bool includeDescription);

        /// <summary>
        /// Saves modifications of itemData in Data Base
        /// </summary>
        public abstract bool UpdateItemInternalData();

        /// <summary>
        /// Default assigning value to all item fields except itemID and invoiceID
        /// </summary>
        protected abstract void AssignInternalDataFromGridDataRow(DataRow gridDataRow);
        #endregion

        #region Properties

        #region public

        /// <summary>
        /// Item ID in DataBase
        /// </summary>
        public int? ItemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        /// <summary>
        /// Invoice ID in DataBase
        /// </summary>
        public int? InvoiceID
        {
            get { return _invoiceID; }
            set { _invoiceID = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public abstract string Description { get; set; }

        /// <summary>
        /// Date of work
        /// </summary>
        public abstract DateTime Date { get; set; }

        /// <summary>
        /// Cost of one hour
        /// </summary>
        public abstract decimal UnitCost { get; set; }

        /// <summary>
        /// How much worked in hours
        /// </summary>
        public abstract decimal Qty { get; set; }

        /// <summary>
        /// Qty * UnitCost
        /// </summary>
        public abstract decimal Price { get; }

        /// <summary>
        /// One of the EntityType values represents type of item value
        /// </summary>
        public abstract ALBEZO.Common.EntityType Type { get; }

        #endregion

        #endregion

        #region Static Helpers Methods

        /// <summary>
        /// These helpers cast directly, so a DBNull or mistyped value in the column throws
        /// InvalidCastException instead of giving a default.
        /// </summary>
        protected static DateTime DateFromDataRow(DataRow dr)
        {
            return (DateTime)dr["EntryDate"];
        }

        protected static string DescriptionFromDataRow(DataRow dr)
        {
            return (string)dr["Description"];
        }

        protected static decimal UnitCostFromDataRow(DataRow dr)
        {
            return (decimal)dr["UnitCost"];
        }

        protected static decimal QtyFromDataRow(DataRow dr)
        {
            return (decimal)dr["Quantity"];
        }

        #endregion
    }
}
