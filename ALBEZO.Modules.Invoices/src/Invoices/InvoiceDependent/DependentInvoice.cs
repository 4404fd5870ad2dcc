/*
 * Implements an invoice built from time entries and expenses wrapped as DependentInvoiceItem
 * objects, and groups them into ItemView rows. GetItemsGrouper picks a detailed or summary grouper
 * from the invoice's appearance type. Both groupers share a base whose Group appends expense rows,
 * then fixed-cost time-entry rows, then the remaining time entries. The detailed grouper emits one
 * row per entry. The summary grouper builds Dynamic LINQ expressions from its GroupBy flags to
 * merge time entries into totals. Stored invoices load their items through InvoiceService.
 */
using System.Collections.Generic;
using System.Data;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Controls;
using ALBEZO.DataFacade;
using ALBEZO.Modules.Invoices.Properties;
using System.Linq;
using System.Linq.Dynamic.Core;
using Customer = ALBEZO.BusinessLogic.Entities.Customer;

namespace ALBEZO.Modules.Invoices.InvoiceDependent
{
    public class DependentInvoice : Invoice
    {
        #region Constructors
        
        public DependentInvoice()
        {}

        public DependentInvoice(DataRow dr)
            : base(dr)
        {}

        public DependentInvoice(List<InvoiceItem> items)
            : base(items)
        {}
        #endregion
        #region Properties

        /// <summary>
        /// Builds a new list on every read by converting each cached InvoiceItem, so each read
        /// during grouping and validation makes its own copy.
        /// </summary>
        public List<DependentInvoiceItem> DependentInvoiceItems
        {
            get { return ConvertItems(this.InvoiceItems); }
        }
        #endregion
        private static List<DependentInvoiceItem> ConvertItems(List<InvoiceItem> items)
        {
            List<DependentInvoiceItem> dependentInvoiceItems = new List<DependentInvoiceItem>();
            // Each element is cast, so any item that cannot be cast to DependentInvoiceItem makes
            // this throw.
            dependentInvoiceItems.AddRange(items.Select(item => (DependentInvoiceItem)item));
            return dependentInvoiceItems;
        }

        #region Abstract Methods Implementation 

        /// <summary>
        /// Guards on the InvoiceID property, then loads the stored items for the given ID.
        /// </summary>
        protected override List<InvoiceItem> LoadInvoiceItems(int invoiceID)
        {
            if (InvoiceID == 0)
                throw new System.ArgumentException();

            return InvoiceService.LoadInvoiceItems(invoiceID);
        }

        /// <summary>
        /// The discount and taxable arguments are not passed on; the item wraps only the time
        /// entry.
        /// </summary>
        protected override InvoiceItem CreateTimeLogItem(decimal descount, bool taxable, TimeEntry timeLog)
        {
            return new TimeLogInvoiceItem(timeLog);
        }

        protected override InvoiceItem CreateExpensesItem(decimal descount, bool taxable, ExpenseEntry expenses)
        {
            return new ExpensesInvoiceItem(expenses);
        }

        /// <summary>
        /// Inventory entries are not supported by this invoice kind and throw.
        /// </summary>
        protected override InvoiceItem CreateInventoryItem(decimal descount, bool taxable, BusinessLogic.Entities.Entity inventory)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Detailed and summary appearances map to their groupers, each built over a fresh
        /// DependentInvoiceItems copy; any other appearance type throws NotSupportedException.
        /// </summary>
        protected override ItemsGrouper GetItemsGrouper()
        {
            if (this.ItemsAppearance.AppearanceType == ItemsAppearanceType.DetailedInvoice)
                return new DetailedItemsGrouper(DependentInvoiceItems, this.ItemsAppearance);
            else if (this.ItemsAppearance.AppearanceType == ItemsAppearanceType.SummaryInvoice)
                return new SummaryItemsGrouper(DependentInvoiceItems, this.ItemsAppearance);

            throw new System.NotSupportedException();
        }
        #endregion
        /// <summary>
        /// Time entries need a customer, project, task and user; expenses need a customer; items of
        /// any other type pass. Returns false at the first failing item, and true for an empty
        /// list. The groupers read Task and Project on time entries, which this check requires.
        /// </summary>
        public override bool ValidateSourceItems()
        {
            foreach (DependentInvoiceItem item in DependentInvoiceItems)
            {
                if (item.Type == (EntityType)TypeSource.TimeEntry
                    && (item.Customer == null || item.Project == null || item.Task == null || item.User == null))
                {
                    return false;
                }
                else if (item.Type == (EntityType)TypeSource.Expense && item.Customer == null)
                {
                    return false;
                }
            }
            return true;
        }


        #region Abstact Props Implementation
        
        public override InvoiceType InvoiceType
        {
            get { return InvoiceType.Dependent; }
        }

        /// <summary>
        /// Looks up the customer by MetaData.CustomerID in ObjectsTree.CustomersWithDeleted on
        /// every read.
        /// </summary>
        public override Customer Customer
        {
            get { return (Customer)ObjectsTree.CustomersWithDeleted[MetaData.CustomerID]; }
        }
        #endregion

        #region nested class DependentItemsGrouper
        /// <summary>
        /// Shared grouping logic: subclasses supply the row description and may replace how
        /// non-fixed-cost time entries become rows.
        /// </summary>
        abstract class DependentItemsGrouper : ItemsGrouper
        {
            #region Implementation Fields
            private List<DependentInvoiceItem> _sourceItems;

            #endregion
            #region Constructors
            protected DependentItemsGrouper(List<DependentInvoiceItem> sourceItems)
            {
                _sourceItems = sourceItems;
            }

            #endregion
            #region ItemsGrouper

            /// <summary>
            /// Appends to the inherited ItemViews list in a fixed order: expenses, then fixed-cost
            /// time entries, then the other time entries.
            /// </summary>
            public override List<ItemView> Group()
            {
                ItemViews.AddRange(GetExpesnesItems(_sourceItems));
                ItemViews.AddRange(GetFixedCostTimeLogs(_sourceItems));
                ItemViews.AddRange(GetTimeLogsItems(_sourceItems));
                return ItemViews;
            }
            #endregion

            #region Virtual Members

            /// <summary>
            /// Default behaviour: one row per non-fixed-cost time entry, in date, project and task
            /// order.
            /// </summary>
            protected virtual IEnumerable<ItemView> GetTimeLogsItems(List<DependentInvoiceItem> sourceItems)
            {
                List<ItemView> viewItems = new List<ItemView>();
                Fill(viewItems ,GetTimeLogsFromSourceItems(sourceItems), Settings.Default.Customization.TimeLogCaption);
                return viewItems;
            }

           protected abstract string GetDefaultItemViewDescription(DependentInvoiceItem sourceitem);
            #endregion
            #region Nonvirtual Members

            /// <summary>
            /// Gets set of expenses items from source collection
            /// </summary>
            protected IEnumerable<ItemView> GetExpesnesItems(List<DependentInvoiceItem> sourceItems)
            {
                // Expenses are split by how deeply they are attached: to the customer only, to a
                // project, or to a project and task. Each group is sorted and appended in that
                // order. An expense with a task but no project matches none of the three filters
                // and gets no row.
                List<ItemView> viewItems = new List<ItemView>();
                
                IEnumerable<DependentInvoiceItem> withCustomerItems = from item in sourceItems
                                                                      where (item.Type == (EntityType)TypeSource.Expense && item.Project == null && item.Task == null)
                                                                      orderby item.Date
                                                                      select item;
                
                Fill(viewItems, withCustomerItems, Settings.Default.Customization.ExpensesCaption);
                
                IEnumerable<DependentInvoiceItem> withProjectItems = from item in sourceItems
                                                                     where (item.Type == (EntityType)TypeSource.Expense && item.Project != null && item.Task == null)
                                                                     orderby item.Date,item.Project.Name
                                                                     select item;
                Fill(viewItems, withProjectItems, Settings.Default.Customization.ExpensesCaption);
              
                IEnumerable<DependentInvoiceItem> withTaskItems = from item in sourceItems
                                                                  where (item.Type == (EntityType)TypeSource.Expense && item.Project != null && item.Task != null)
                                                                  orderby item.Date,item.Project.Name,item.Task.Title
                                                                  select item;
                
                Fill(viewItems, withTaskItems, Settings.Default.Customization.ExpensesCaption);
                
                return viewItems;
            }

            /// <summary>
            /// Gets timelogs item from source collection where rate type is fixed cost
            /// </summary>
            protected IEnumerable<ItemView> GetFixedCostTimeLogs(List<DependentInvoiceItem> sourceItems)
            {
                List<ItemView> viewItems = new List<ItemView>();
                // Time entries on fixed-cost tasks keep their source order. The Type test runs
                // first, so Task is read only for time entries.
                IEnumerable<DependentInvoiceItem> fixedCost = from item in sourceItems
                                                where (item.Type == (EntityType)TypeSource.TimeEntry && item.Task.RateType == (int)ALBEZO.Common.RateTypes.FixedCost)
                                                select item;
                
                Fill(viewItems, fixedCost, Settings.Default.Customization.TimeLogCaption);
                // Sets every fixed-cost row's quantity to 1, replacing the logged quantity.
                viewItems.ForEach(fixedCostItem => fixedCostItem.Qty = 1);
                return viewItems;
            }

            /// <summary>
            /// Deferred query: the filter and sort run when the caller enumerates it, against the
            /// list as it is at that moment.
            /// </summary>
            protected IEnumerable<DependentInvoiceItem> GetTimeLogsFromSourceItems(List<DependentInvoiceItem> sourceItems)
            {
                IEnumerable<DependentInvoiceItem> items = from item in sourceItems
                                                          where (item.Type == (EntityType)TypeSource.TimeEntry
                                                          && item.Task.RateType != (int)ALBEZO.Common.RateTypes.FixedCost)
                                                          orderby item.Date, item.Project.Name, item.Task.Title
                                                          select item;
                
                return items;
            }
            /// <summary>
            /// Creates one Auto row per source item under the given caption; a null source adds
            /// nothing. Taxability comes from the task for time entries and from the
            /// ExpensesDefaultTaxable setting for expenses, and is false for any other type. The
            /// last argument is the row's position in the target list, so numbering starts at zero
            /// in each list built by the methods above.
            /// </summary>
            private void Fill(List<ItemView> targetCollection, IEnumerable<DependentInvoiceItem> sourceCollection, string fillingItemName)
            {
                if (sourceCollection != null)
                    foreach (DependentInvoiceItem item in sourceCollection)
                    {
                        bool taxable = false;
                        if(item.Type == (EntityType)TypeSource.TimeEntry)
                        {
                            taxable = item.Task.Taxable;
                        }
                        else if (item.Type == (EntityType)TypeSource.Expense)
                        {
                            taxable = Settings.Default.ExpensesDefaultTaxable;
                        }
                        targetCollection.Add(new ItemView(null, item.InvoiceID, TypeAdded.Auto, fillingItemName, GetDefaultItemViewDescription(item), item.UnitCost, item.Qty, 0, taxable, targetCollection.Count));
                    }
            }
            #endregion

        }
        #endregion
        #region nested class DetailedItemsGrouper
        /// <summary>
        /// One row per entry; the description includes the user, date, project, task and entry text
        /// as the detailed appearance's flags select.
        /// </summary>
        class DetailedItemsGrouper : DependentItemsGrouper
        {
            private readonly DetailedItemsAppearance _detailedAppearance;

            public DetailedItemsGrouper(List<DependentInvoiceItem> sourceItems, DetailedItemsAppearance detailedAppearance)
                :base(sourceItems)
            {
                _detailedAppearance = detailedAppearance;
            }
            /// <summary>
            /// Casts the general appearance, so passing anything other than a
            /// DetailedItemsAppearance throws.
            /// </summary>
            public DetailedItemsGrouper(List<DependentInvoiceItem> sourceItems, ItemsAppearance itemsAppearance)
                : base(sourceItems)
            {
                _detailedAppearance = (DetailedItemsAppearance)itemsAppearance;
            }   
            #region Virtual Members
            protected override string GetDefaultItemViewDescription(DependentInvoiceItem sourceitem)
            {
                return sourceitem.ToDetailedInvoiceItemDescription(_detailedAppearance.IsIncludeUserColumn, _detailedAppearance.IsEntryDateIncluded, _detailedAppearance.IsProjectNameIncluded, _detailedAppearance.IsTaskNameIncluded, _detailedAppearance.IsTimeEntryDescIncluded);
            }
            #endregion
        }
        #endregion
        #region nested class SummaryItemsGrouper
        /// <summary>
        /// Summary layout: expenses and fixed-cost entries still get one row each, but the other
        /// time entries are merged according to the GroupBy flags.
        /// </summary>
        class SummaryItemsGrouper : DependentItemsGrouper
        {
            private SummaryItemsAppearance _summaryAppearance;

            public SummaryItemsGrouper(List<DependentInvoiceItem> sourceItems, SummaryItemsAppearance summaryAppearance)
                :base(sourceItems)
            {
                _summaryAppearance = summaryAppearance;
            }
            /// <summary>
            /// Casts the general appearance, so passing anything other than a
            /// SummaryItemsAppearance throws.
            /// </summary>
            public SummaryItemsGrouper(List<DependentInvoiceItem> sourceItems, ItemsAppearance itemsAppearance)
                : base(sourceItems)
            {
                _summaryAppearance = (SummaryItemsAppearance)itemsAppearance;
            }
            #region Virtual Members
            /// <summary>
            /// Uses the GroupBy flags as the include flags and never includes the entry text; this
            /// description applies to the expense and fixed-cost rows.
            /// </summary>
            protected override string GetDefaultItemViewDescription(DependentInvoiceItem sourceitem)
            {
                return sourceitem.ToDetailedInvoiceItemDescription(_summaryAppearance.GroupBy.UserName, _summaryAppearance.GroupBy.EntryDate, _summaryAppearance.GroupBy.ProjectName, _summaryAppearance.GroupBy.TaskName, false);
            }

            /// <summary>
            /// Runs the grouped query and reads each result's properties by index, in the order
            /// GetSelector declares them: 0 Description, 1 Qty, 2 UnitCost, 3 Taxable. Trailing
            /// separators are trimmed from the description, so "Design, " becomes "Design". These
            /// rows carry no invoice ID, unlike the rows built by Fill.
            /// </summary>
            protected override IEnumerable<ItemView> GetTimeLogsItems(List<DependentInvoiceItem> sourceItems)
            {
                var summaryData = GetGroupedTimeLogs(GetTimeLogsFromSourceItems(sourceItems).AsQueryable(), _summaryAppearance.GroupBy);

                var columnOrdinals = summaryData.ElementType.GetProperties();
                List<ItemView> returnData = new List<ItemView>();
                foreach (var item in summaryData)
                {
                    returnData.Add(new ItemView(
                        null,
                        null,
                        TypeAdded.Auto,
                        Settings.Default.Customization.TimeLogCaption,
                        ((string)columnOrdinals[0].GetValue(item, null)).TrimEnd(new char[] { ',', ' ' }),
                        (decimal)columnOrdinals[2].GetValue(item, null),
                        (decimal)columnOrdinals[1].GetValue(item, null),
                        0,
                        (bool)columnOrdinals[3].GetValue(item, null),
                        returnData.Count));
                }
                return returnData;
            }

            /// <summary>
            /// Groups the entries by the key expression and projects each group into the summary
            /// shape; both are Dynamic LINQ strings built below.
            /// </summary>
            private System.Linq.IQueryable GetGroupedTimeLogs(IQueryable items, GroupBy groupBy)
            {
                return items.GroupBy(GetElementSelector(groupBy), "it").Select(GetSelector(groupBy));
            }

            /// <summary>
            /// Builds the group key from the selected fields plus RateType, UnitCost and Taxable.
            /// These three are always in the key, so entries that differ in any of them never
            /// merge, and IDs sit next to names so that same-named users, projects or tasks stay
            /// apart. With UserName and TaskName set, the result is "new( User.DisplayName,
            /// User.UserID,Task.Title, Task.TaskID, Task.RateType, UnitCost, Task.Taxable )". With
            /// only ProjectName set, the leading comma of ",Project.Name" is trimmed.
            /// </summary>
            protected string GetElementSelector(GroupBy groupBy)
            {
                string selectorPattern = "new( {0} )";
                return string.Format(selectorPattern,
                    (
                    (groupBy.UserName ? string.Format("User.DisplayName, User.UserID") : "") +
                    (groupBy.ProjectName ? string.Format(",Project.Name, Project.ProjectID") : "") +
                    (groupBy.TaskName ? string.Format(",Task.Title, Task.TaskID") : "") +
                    (groupBy.EntryDate ? string.Format(",Date") : "")
                    ).TrimStart(new char[] { ',' }) + string.Format(", Task.RateType, UnitCost, Task.Taxable ")
                    );
            }

            /// <summary>
            /// Builds the projection: the description joins the chosen key fields, each followed by
            /// ", ", and Qty is summed over the group. Key fields are referred to by their last
            /// member name, such as Key.Name for Project.Name. When EntryDate is off, the
            /// expression starts with '+', which TrimStart removes. For example, only TaskName
            /// gives "new(  Key.Title + ", "  as Description, ...)".
            /// </summary>
            protected string GetSelector(GroupBy groupBy)
            {
                string selectorPattern = "new( {0} as Description, Sum(Qty) as Qty, Key.UnitCost as UnitCost, Key.Taxable as Taxable)";
                return string.Format(selectorPattern,
                    (
                        (groupBy.EntryDate ? string.Format("Key.Date.ToShortDateString() + \", \" ") : "")
                        + (groupBy.UserName ? string.Format("+Key.DisplayName + \", \" ") : "")
                        + (groupBy.ProjectName ? string.Format("+ Key.Name + \", \" ") : "")
                        + (groupBy.TaskName ? string.Format("+ Key.Title + \", \" ") : ""))
                        .TrimStart(new char[] { '+' })
                        );
            }
            #endregion
        }
        #endregion
    }
}
