/*
 * Holds one invoice line item as plain mutable state: nullable ids, how the item was added, an
 * entity name, description, unit cost, quantity, a discount, a taxable flag and an ordinal number.
 * Every property reads or writes its backing field directly, except Price, which is recomputed on
 * each read. A virtual hook lets subclasses change how a percentage discount is applied to a
 * price.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Modules.Invoices
{
    public class ItemView
    {
        private int? _id;

        private int? _invoiceID;

        private TypeAdded _typeAdded;

        private String _entityName;

        private String _description;

        private decimal _unitCost;

        private decimal _qty;

        private Int64 _ordinalNumber;

        private decimal _discount;

        private bool _taxable;

        /// <summary>
        /// Chains positionally to the full constructor, so Id and InvoiceID start as 0 rather than
        /// null, the type is Manual, both strings are empty and the item is not taxable.
        /// </summary>
        public ItemView()
            : this(0, 0, ALBEZO.Modules.Invoices.TypeAdded.Manual, String.Empty, String.Empty, 0, 0, 0, false, 0)
        {

        }

        /// <summary>
        /// The ordinal number is the last argument, after discount and taxable, although its field
        /// is declared before them.
        /// </summary>
        public ItemView(int? id, int? invoiceID, TypeAdded type, string entityName, string description, decimal unitCost, decimal qty, decimal discount, bool taxable, Int64 ordinalNumber)
        {
            this._id = id;
            this._invoiceID = invoiceID;
            this._typeAdded = type;
            this._entityName = entityName;
            this._description = description;
            this._unitCost = unitCost;
            this._qty = qty;
            this._discount = discount;
            this._taxable = taxable;
            this._ordinalNumber = ordinalNumber;
        }

        public bool Taxable
        {
            get { return _taxable; }
            set { _taxable = value; }
        }

        public decimal Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }

        /// <summary>
        /// Read-only and computed as quantity times unit cost, with Discount and Taxable left out:
        /// Qty 3 and UnitCost 2.50 give 7.50.
        /// </summary>
        public decimal Price
        {
            get
            {
                return _qty * _unitCost;
            }
        }

        public int? Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int? InvoiceID
        {
            get { return _invoiceID; }
            set { _invoiceID = value; }
        }

        public String EntityName
        {
            get { return _entityName; }
            set { _entityName = value; }
        }

        public TypeAdded TypeAdded
        {
            get { return _typeAdded; }
            set { _typeAdded = value; }
        }

        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public decimal UnitCost
        {
            get { return _unitCost; }
            set { _unitCost = value; }
        }

        public decimal Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }

        public Int64 OrdinalNumber
        {
            get { return _ordinalNumber; }
            set { _ordinalNumber = value; }
        }

        /// <summary>
        /// Discount applaying
        /// </summary>
        /// <param name="price">Price value</param>
        /// <param name="discount">Discount value</param>
        /// <returns>Discounted value</returns>
        protected virtual decimal ApplayDiscount(decimal price, decimal discount)
        {
            // The discount is a percentage of the price: price 200 with discount 15 gives 200 -
            // (200 * 15) / 100 = 170, and a discount of 100 gives 0.
            return price - ((price * discount) / 100);            
        }
    }
}
