/*
 * Holds one invoice's metadata, source items, grouped view items and payments, and keeps a cached
 * billing summary in step with them. Each of the three lists has its own ItemsActionState:
 * NeedGenerated builds it from metadata (or starts an empty payment list), NeedLoaded reads it
 * from storage by invoice ID, and Completed returns the cached list. The property getters
 * materialize lists on first read. The setters mark a list Completed and recompute StaticBilling
 * through CalculateBilling, which reads ItemViews and InvoicePayments and so can itself trigger
 * generation or loading. Subclasses supply item loading, item creation per source entry and the
 * grouper that turns items into views.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Controls;
using ALBEZO.DataFacade;
using ALBEZO.Math;
using ALBEZO.Math.Interfaces;
using ALBEZO.Reports.Common;
using Entity = ALBEZO.BusinessLogic.Entities.Entity;
using Solvetix.Core;
using Customer = ALBEZO.BusinessLogic.Entities.Customer;

namespace ALBEZO.Modules.Invoices
{
    /// <summary>
    /// Base for invoice kinds; derived classes decide how source entries become InvoiceItem objects
    /// and how those are grouped into ItemView rows.
    /// </summary>
    public abstract class Invoice
    {
        #region Implementation Fields
        
        /// <summary>
        /// -1 marks an invoice that has not been stored; the DataRow constructor replaces it with
        /// the stored ID.
        /// </summary>
        private int _invoiceID;
        /// <summary>
        /// A fresh Guid per instance, independent of InvoiceID and exposed through LocalId.
        /// </summary>
        private Guid _localId;
        /// <summary>
        /// Lifecycle states for the source items, view items and payments; each property getter
        /// checks its own state before returning the cached list.
        /// </summary>
        private ItemsActionState _itemsState;
        private ItemsActionState _itemsViewState;
        private ItemsActionState _invoicePaymentsState;
        private InvoiceMetaData _metaData;
        private ItemsAppearance _itemsAppearance;
        private InvoiceCustomization _customization;
        private List<InvoiceItem> _items; // ITEMS - source items 
        private List<ItemView> _itemsView; // ItemsView - view items
        private List<Payment> _invoicePayments;
        /// <summary>
        /// Last computed billing; refreshed by each list setter and read through StaticBilling,
        /// whose setter throws.
        /// </summary>
        private BillingInfo _staticBilling;

        /// <summary>
        /// Shared by all instances; only RoundRate is used, to round each view price before it is
        /// summed.
        /// </summary>
        private static IBillingService _billingService = new BillingService();

        #endregion

        #region Constructors

        /// <summary>
        /// New invoice: default metadata and detailed appearance, a zero billing with the
        /// metadata's two taxes, and all three lists generated on first access.
        /// </summary>
        public Invoice()
        {
            _invoiceID = -1;
            _localId = Guid.NewGuid();
            _metaData = new InvoiceMetaData();
            _itemsAppearance = new DetailedItemsAppearance();
            _customization = ALBEZO.Modules.Invoices.Properties.Settings.Default.Customization;
            
            List<Tax> taxes = new List<Tax>();
            taxes.Add(_metaData.Tax1);
            taxes.Add(_metaData.Tax2);
            _staticBilling = new BillingInfo(0, 0, 0, 0, taxes);
            
            // With NeedGenerated, the first read of InvoiceItems runs the data generator over the
            // metadata, and the first read of InvoicePayments yields an empty list.
            _itemsState = _itemsViewState = _invoicePaymentsState = ItemsActionState.NeedGenerated;
        }

        /// <summary>
        /// Rebuilds a stored invoice from its row, which must carry InvoiceID, InvoiceMetaData and
        /// ItemsAppearance (as XML strings) and TaxableAmount and UntaxableAmount (as decimals).
        /// </summary>
        public Invoice(DataRow dr)
            : this()
        {
            _invoiceID = (int)dr["InvoiceID"];
            _metaData = XmlUtility.XMLStringToObj<InvoiceMetaData>((string)dr["InvoiceMetaData"]);
            // Makes Tax2 refer to the same Tax1 instance that this metadata holds.
            _metaData.Tax2.Tax1 = _metaData.Tax1;
            _itemsAppearance = XmlUtility.XMLStringToObj<ItemsAppearanceContainer>((string)dr["ItemsAppearance"]).ItemsAppearance;
            _customization = ALBEZO.Modules.Invoices.Properties.Settings.Default.Customization;
            
            List<Tax> taxes = new List<Tax>();
            taxes.Add(_metaData.Tax1);
            taxes.Add(_metaData.Tax2);

            // Must come after the ID is set and before InvoicePayments is read below. In
            // NeedLoaded the getter loads payments for _invoiceID, whereas the NeedGenerated state
            // left by this() would give an empty list and zero payments.
            _itemsState = _itemsViewState = _invoicePaymentsState = ItemsActionState.NeedLoaded;
            decimal payments = PaymentsHelper.CalculatePayments(InvoicePayments);
            // The amounts come from the stored row rather than from grouping item views, so no
            // items are loaded here.
            _staticBilling = new BillingInfo((decimal)dr["TaxableAmount"], (decimal)dr["UntaxableAmount"], payments, _metaData.Discount, taxes);
        }

        /// <summary>
        /// Unsaved invoice built around items already in hand; the InvoiceItems assignment at the
        /// end computes the billing straight away.
        /// </summary>
        public Invoice(List<InvoiceItem> invoiceItems)
        {
            _invoiceID = -1;
            _localId = Guid.NewGuid();
            _metaData = new InvoiceMetaData();
            _itemsAppearance = new DetailedItemsAppearance();
            _customization = ALBEZO.Modules.Invoices.Properties.Settings.Default.Customization;
            
            List<Tax> taxes = new List<Tax>();
            taxes.Add(ALBEZO.Modules.Invoices.Properties.Settings.Default.Tax1);
            taxes.Add(ALBEZO.Modules.Invoices.Properties.Settings.Default.Tax2);


            // Set before the InvoiceItems assignment because its setter calls CalculateBilling,
            // which reads ItemViews and InvoicePayments. With NeedGenerated, the views are grouped
            // from the given items and payments start empty.
            _itemsViewState = _invoicePaymentsState = ItemsActionState.NeedGenerated;
            
            InvoiceItems = invoiceItems;
        }
        #endregion
        #region Properties

        public ItemsActionState ViewItemsState
        {
            get { return this._itemsViewState; }
        }

        public ItemsActionState SourceItemsState
        {
            get { return this._itemsState; }
        }

        public ItemsActionState PaymentsState
        {
            get { return this._invoicePaymentsState; }
        }

        public int InvoiceID
        {
            get { return _invoiceID; }
            set { _invoiceID = value; }
        }

        public InvoiceCustomization Customization
        {
            get { return this._customization; }
            set { this._customization = value; }
        }

        public InvoiceMetaData MetaData
        {
            get { return this._metaData; }
            set { this._metaData = value; }
        }

        public ItemsAppearance ItemsAppearance
        {
            get { return this._itemsAppearance; }
            set { this._itemsAppearance = value; }
        }

        /// <summary>
        /// Lazily materializes the source items according to SourceItemsState and caches them for
        /// later reads.
        /// </summary>
        public List<InvoiceItem> InvoiceItems
        {
            get
            {
                if (_itemsState == ItemsActionState.NeedGenerated)
                {
                    _items = GenerateInvoiceItems(_metaData);
                    _itemsState = ItemsActionState.Completed;
                }
                else if (_itemsState == ItemsActionState.NeedLoaded)
                {
                    _items = LoadInvoiceItems(_invoiceID);
                    _itemsState = ItemsActionState.Completed;
                }
                return _items;
            }
            // Replacing the items recomputes StaticBilling from ItemViews. A view list already in
            // the Completed state is reused as is rather than regrouped from the new items.
            set
            {
                _items = value;
                _itemsState = ItemsActionState.Completed;
                _staticBilling = CalculateBilling();
            }
        }

        /// <summary>
        /// The getter does not move the state to Completed. While the state is NeedGenerated or
        /// NeedLoaded, each read regroups or reloads the views; only the setter makes the list
        /// cached.
        /// </summary>
        public List<ItemView> ItemViews
        {
            get
            {
                if (_itemsViewState == ItemsActionState.NeedGenerated)
                {
                    _itemsView = BuildItemsViewGroups(InvoiceItems, _itemsAppearance);
                }
                else if (_itemsViewState == ItemsActionState.NeedLoaded)
                {
                    _itemsView = InvoiceService.LoadInvoiceItemViews(_invoiceID);
                }
                return _itemsView;
            }
            // Manual edits to the view list enter here, and the new views are billed immediately.
            set
            {
                _itemsView = value;
                _itemsViewState = ItemsActionState.Completed;
                _staticBilling = CalculateBilling();
            }
        }

        /// <summary>
        /// NeedLoaded reads the payments for InvoiceID from storage, and NeedGenerated starts an
        /// empty list; either way the result is cached.
        /// </summary>
        public List<Payment> InvoicePayments
        {
            get 
            {
                if (_invoicePaymentsState == ItemsActionState.NeedLoaded)
                {
                    _invoicePayments = PaymentsService.LoadPayments(this.InvoiceID);
                    _invoicePaymentsState = ItemsActionState.Completed;
                }
                else if (_invoicePaymentsState == ItemsActionState.NeedGenerated)
                {
                    _invoicePayments = new List<Payment>();
                    _invoicePaymentsState = ItemsActionState.Completed;
                }
                return _invoicePayments;
            }
            set
            {
                _invoicePayments = value;
                _invoicePaymentsState = ItemsActionState.Completed;
                _staticBilling = CalculateBilling();
            }
        }

        /// <summary>
        /// Read-only snapshot; it changes only when a constructor or list setter recomputes it, not
        /// when a list's contents are edited in place.
        /// </summary>
        public BillingInfo StaticBilling
        {
            get { return this._staticBilling; }
            set { throw new NotSupportedException(); }
        }



        public abstract InvoiceType InvoiceType { get; }
        public abstract Customer Customer { get; }

        public Guid LocalId
        {
            get { return _localId; }
            private set { _localId = value; }
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Called by the InvoiceItems getter in the NeedLoaded state, with the stored ID.
        /// </summary>
        protected abstract List<InvoiceItem> LoadInvoiceItems(int invoiceID);

        /// <summary>
        /// Called once per time-entry row by ConvertFormDataSet, always with taxable set to true
        /// and the metadata discount.
        /// </summary>
        protected abstract InvoiceItem CreateTimeLogItem(decimal discount, bool taxable, TimeEntry timeLog);

        protected abstract InvoiceItem CreateExpensesItem(decimal discount, bool taxable, ExpenseEntry expenses);

        protected abstract InvoiceItem CreateInventoryItem(decimal discount, bool taxable, Entity inventory);

        /// <summary>
        /// Called by BuildItemsViewGroups each time views are grouped.
        /// </summary>
        protected abstract ItemsGrouper GetItemsGrouper();

        public abstract bool ValidateSourceItems();

        #endregion

        #region Methods

        /// <summary>
        /// Runs the report data generator over the metadata and turns the resulting tables into
        /// items through the subclass factories.
        /// </summary>
        private List<InvoiceItem> GenerateInvoiceItems(InvoiceMetaData metaData)
        {
            ReportDataGenerator generator = new InvoiceDataGenerator(metaData);
            DataSet rawData = generator.Generate();
            List<InvoiceItem> items = ConvertFormDataSet(rawData, metaData);
            return items;
        }
        #region Converters

        /// <summary>
        /// Converts DataSet into collection of invoice items
        /// </summary>
        /// <param name="ds">DataSet with the tables 'EntryLog' (time entries) and 'ExpensesLogInfo' (expenses)</param>
        /// <param name="metaData">Invoice metadata</param>
        /// <returns></returns>
        private List<InvoiceItem> ConvertFormDataSet(DataSet ds, InvoiceMetaData metaData)
        {
            // Time-entry items are added before expense items. An absent table is skipped, so a
            // DataSet with neither table yields an empty list.
            List<InvoiceItem> items = new List<InvoiceItem>();

            if (ds.Tables.Contains("EntryLog"))
            {
                DataTable timeLogDataTable = ds.Tables["EntryLog"];
                foreach (DataRow dr in timeLogDataTable.Rows)
                {
                    object timelog = new TimeEntry();
                    // The helper fills the TimeEntry from the row's columns; the variable is typed
                    // object to match the ref parameter.
                    MapperHelper.AssignPropertyValuesFromDR(dr, ref timelog);
                    InvoiceItem item = this.CreateTimeLogItem(metaData.Discount, true, (TimeEntry)timelog);
                    items.Add(item);
                }
            }

            if (ds.Tables.Contains("ExpensesLogInfo"))
            {
                DataTable expensesLogDataTable = ds.Tables["ExpensesLogInfo"];
                foreach (DataRow dr in expensesLogDataTable.Rows)
                {
                    object ExpensesLog = new ExpenseEntry();
                    MapperHelper.AssignPropertyValuesFromDR(dr, ref ExpensesLog);
                    InvoiceItem item = this.CreateExpensesItem(metaData.Discount, true, (ExpenseEntry)ExpensesLog);
                    items.Add(item);
                }
            }

            return items;
        }
        #endregion
        
        /// <summary>
        /// Regenerates the items from the current metadata whatever the state and replaces the
        /// cache; the views and StaticBilling are left as they were.
        /// </summary>
        public List<InvoiceItem> ReloadItems()
        {
            _items = GenerateInvoiceItems(_metaData);
            _itemsState = ItemsActionState.Completed;
            return _items;
        }

        /// <summary>
        /// Regroups the automatically generated views from the cached items and keeps the manually
        /// added ones, which end up after all the auto views. It reads the fields directly, so the
        /// items and views must already have been materialized.
        /// </summary>
        public void RebuildItemsViewGroup()
        {
            var manualItems = _itemsView.FindAll(item => item.TypeAdded == TypeAdded.Manual);

            _itemsView = BuildItemsViewGroups(_items, _itemsAppearance);
            _itemsView.AddRange(manualItems);
        }

        /// <summary>
        /// Delegates to the subclass grouper, which takes its items and appearance from the invoice
        /// itself rather than from the arguments.
        /// </summary>
        public List<ItemView> BuildItemsViewGroups(List<InvoiceItem> items, ItemsAppearance itemsAppaerance)
        {
            ItemsGrouper grouper = GetItemsGrouper();
            return grouper.Group();
        }

        /// <summary>
        /// Splits view prices into taxable and non-taxable totals, passing each price through
        /// RoundRate before adding it. The totals are then combined with the payment total, the
        /// metadata discount and the two taxes. For example, taxable views priced 10 and 20 plus a
        /// non-taxable view priced 5 give RoundRate(10)+RoundRate(20) and RoundRate(5).
        /// </summary>
        public BillingInfo CalculateBilling(List<ItemView> itemViews)
        {
            decimal taxable = 0;
            decimal notTaxable = 0;
            foreach (ItemView item in itemViews)
            {
                if (item.Taxable)
                {
                    taxable += _billingService.RoundRate(item.Price);
                }
                else
                {
                    notTaxable += _billingService.RoundRate(item.Price);
                }
            }
           
            // Reading InvoicePayments may load or create the payment list as a side effect.
            decimal payments = PaymentsHelper.CalculatePayments(InvoicePayments);
            List<Tax> taxes = new List<Tax>();
            taxes.Add(_metaData.Tax1);
            taxes.Add(_metaData.Tax2);
            return new BillingInfo(taxable, notTaxable, payments, _metaData.Discount, taxes);
        }

        /// <summary>
        /// Bills the current ItemViews, which may regroup or load them first.
        /// </summary>
        public BillingInfo CalculateBilling()
        {
            return CalculateBilling(ItemViews);
        }

        /// <summary>
        /// Unlike CalculateBilling, this hands the whole view list to BillingInfoEx together with
        /// the prepayment, which BillingInfo does not receive.
        /// </summary>
        public BillingInfoEx CalculateBillingEx()
        {
            List<Tax> taxes = new List<Tax>();
            taxes.Add(_metaData.Tax1);
            taxes.Add(_metaData.Tax2);
            return new BillingInfoEx(this.ItemViews, taxes, _metaData.Discount, _metaData.Prepayment);
        }
        #endregion
    }
}
