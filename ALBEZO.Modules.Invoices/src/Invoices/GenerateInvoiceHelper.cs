/*
 * Turns time entries and/or expenses into new DependentInvoice objects, one invoice per customer,
 * without saving them. Each public method first keeps only entries that are billable and not yet
 * invoiced, then wraps them as invoice items. It widens them to the shared DependentInvoiceItem
 * type, groups them by customer id, and finally creates the invoices. Invoice numbers come from
 * InvoiceGrid, based on all invoices InvoiceService returns. When several invoices are built at
 * once, each number after the first is derived from the invoice before it. BuildInvoice differs
 * from the BuildInvoices overloads only in requiring that everything belongs to exactly one
 * customer.
 */
using System.Collections.Generic;
using System.Linq;
using ALBEZO.BusinessObjects;
using ALBEZO.Modules.Invoices.InvoiceDependent;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Modules.Invoices
{
    /// <summary>
    /// Class is reponsible for generating invoices by TimeLog and/or Expense enries
    /// </summary>
    /// <example>Simple useage:
    /// <code>
    /// GenerateInvoiceHelper helper = new GenerateInvoiceHelper();
    /// //get TimeLog entries and/or ExpenseEntries
    /// List&lt;Invoice&gt; invoices = helper.BuildInvoices(timeLogs);
    ///</code>
    /// </example>
    public class GenerateInvoiceHelper
    {
        /// <summary>
        /// A null list throws ArgumentException. Entries that are already invoiced or not billable
        /// are dropped silently, so the result can be an empty list.
        /// </summary>
        public List<Invoice> BuildInvoices(List<TimeEntry> timeLogs)
        {
            if (timeLogs == null)
                throw new System.ArgumentException("TimeLogs can not be null");

            // The items are widened to the common base type so time and expense items can be
            // grouped together.
            List<DependentInvoiceItem> items = GetInvoiceTimeLogItems(timeLogs).
                ConvertAll<DependentInvoiceItem>(delegate(TimeLogInvoiceItem item) { return item; });
            Dictionary<Customer, List<DependentInvoiceItem>> itemsByCustomer = GroupItemsByCustomer(items);

            return BuildInvoices(itemsByCustomer);
        }

        public List<Invoice> BuildInvoices(List<ExpenseEntry> expenses)
        {
            if (expenses == null)
                throw new System.ArgumentException("Expenses can not be null");

            List<DependentInvoiceItem> items =
                GetInvoiceExpenseItems(expenses).
                    ConvertAll<DependentInvoiceItem>(delegate(ExpensesInvoiceItem item) { return item; });
            Dictionary<Customer, List<DependentInvoiceItem>> itemsByCustomer = GroupItemsByCustomer(items);

            return BuildInvoices(itemsByCustomer);
        }

        public List<Invoice> BuildInvoices(List<TimeEntry> timeLogs, List<ExpenseEntry> expenses)
        {
            if (timeLogs == null)
                throw new System.ArgumentException("TimeLogs can not be null");

            if (expenses == null)
                throw new System.ArgumentException("Expenses can not be null");

            // Expense items are added before time items, so within one customer's invoice the
            // expenses come first.
            List<DependentInvoiceItem> items = new List<DependentInvoiceItem>();

            items.AddRange(
                GetInvoiceExpenseItems(expenses).
                    ConvertAll<DependentInvoiceItem>(delegate(ExpensesInvoiceItem item) { return item; }));

            items.AddRange(
                GetInvoiceTimeLogItems(timeLogs).
                    ConvertAll<DependentInvoiceItem>(delegate(TimeLogInvoiceItem item) { return item; }));

            Dictionary<Customer, List<DependentInvoiceItem>> itemsByCustomer = GroupItemsByCustomer(items);

            return BuildInvoices(itemsByCustomer);
        }

        /// <summary>
        /// Bulds one invoice by TimeLog and Expense lists. For this purpose target List(s)
        /// mustbelongs to one customer. Otherwise the method will throw and exception
        /// </summary>
        public Invoice BuildInvoice(List<TimeEntry> timeLogs, List<ExpenseEntry> expenses)
        {
            if (timeLogs == null)
                throw new System.ArgumentException("TimeLogs can not be null");

            if (expenses == null)
                throw new System.ArgumentException("Expenses can not be null");

            List<DependentInvoiceItem> items = new List<DependentInvoiceItem>();

            items.AddRange(
                GetInvoiceExpenseItems(expenses).
                    ConvertAll<DependentInvoiceItem>(delegate(ExpensesInvoiceItem item) { return item; }));

            items.AddRange(
                GetInvoiceTimeLogItems(timeLogs).
                    ConvertAll<DependentInvoiceItem>(delegate(TimeLogInvoiceItem item) { return item; }));

            Dictionary<Customer, List<DependentInvoiceItem>> itemsByCustomer = GroupItemsByCustomer(items);
            // Exactly one customer is required. Zero customers, for example empty lists or all
            // entries filtered out, also falls into the exception branch with a count of 0.
            if (itemsByCustomer.Count == 1)
            {
                string invoiceNumber = InvoiceGrid.GetNewInvoiceNumber(InvoiceService.GetAllInvoices());
                var itemByCustomerRecord = itemsByCustomer.First();

                Invoice invoice = CreateInvoice(itemByCustomerRecord.Key.CustomerID, invoiceNumber,
                                                itemByCustomerRecord.Value.ConvertAll<InvoiceItem>(
                                                    delegate(DependentInvoiceItem item) { return item; }));
                return invoice;
            }
            else
            {
                throw new System.InvalidOperationException("Entries must belong for one customer. In specifyed: " + itemsByCustomer.Count);
            }
        }

        #region helpers

        private List<Invoice> BuildInvoices(Dictionary<Customer, List<DependentInvoiceItem>> itemsByCustomer)
        {
            // The first invoice takes a new number computed from all stored invoices. An empty
            // dictionary still makes this query and then returns an empty list.
            string currInvoiceNumber = InvoiceGrid.GetNewInvoiceNumber(InvoiceService.GetAllInvoices());

            List<Invoice> invoices = new List<Invoice>();
            foreach (var itemByCustomerRecord in itemsByCustomer)
            {
                Invoice invoice = CreateInvoice(itemByCustomerRecord.Key.CustomerID, currInvoiceNumber,
                                                itemByCustomerRecord.Value.ConvertAll<InvoiceItem>(
                                                    delegate(DependentInvoiceItem item) { return item; }));
                invoices.Add(invoice);
                // The next number is derived from the invoice just built, so invoices from one
                // call get consecutive numbers in dictionary order.
                currInvoiceNumber = InvoiceGrid.GetNextInvoiceNumber(invoice);
            }

            return invoices;
        }

        private Invoice CreateInvoice(int customerId, string invoiceNumber, List<InvoiceItem> items)
        {
            // The items go into the DependentInvoice constructor, and number and customer are set
            // on its MetaData afterwards.
            Invoice invoice = new DependentInvoice(items);
            invoice.MetaData.InvoiceNumber = invoiceNumber;
            invoice.MetaData.CustomerID = customerId;

            return invoice;
        }

        private List<TimeLogInvoiceItem> GetInvoiceTimeLogItems(List<TimeEntry> timeLogs)
        {
            List<TimeLogInfoInvoiced> fullTimeLogs =
                TimeEntryService.ConvertToTimeLogInfoInvoiced(timeLogs);
            // An entry is kept only if it is not yet invoiced and is marked billable.
            List<TimeLogInvoiceItem> billableTimeLogs = fullTimeLogs.FindAll(delegate(TimeLogInfoInvoiced timeLogInfo)
                {
                    return 
                    (!timeLogInfo.Invoiced && timeLogInfo.TimeLog.IsBillable);
                }).ConvertAll<TimeLogInvoiceItem>(delegate(TimeLogInfoInvoiced timeLogInfo)
                                                     {
                                                         return new TimeLogInvoiceItem(timeLogInfo.TimeLog);
                                                     }); 

            return billableTimeLogs;
        }

        private List<ExpensesInvoiceItem> GetInvoiceExpenseItems(List<ExpenseEntry> expenses)
        {
            List<ExpensesInfoInvoiced> fullExpenses =
                ExpenseEntryService.ConvertToExpensesInfoInvoiced(expenses);
            List<ExpensesInvoiceItem> billableRecords = fullExpenses.FindAll(
                delegate(ExpensesInfoInvoiced expensesInfo)
                    {
                        return (!expensesInfo.Invoiced && expensesInfo.Expense.IsBillable);
                    }).ConvertAll(
                                     delegate(ExpensesInfoInvoiced expensesInfo)
                                         {
                                             return new ExpensesInvoiceItem(expensesInfo.Expense);
                                         });
            return billableRecords;
        }

        /// <summary>
        /// Grouping compares customer ids rather than object references. The key stored for a group
        /// is the Customer instance of that group's first item. For example, items for customers 3,
        /// 7, 3 give two keys, and customer 3's list holds the first and third item. Each lookup
        /// scans all keys, so the cost grows with the number of customers.
        /// </summary>
        private Dictionary<Customer, List<DependentInvoiceItem>> GroupItemsByCustomer(List<DependentInvoiceItem> items)
        {
            Dictionary<Customer, List<DependentInvoiceItem>> result =             
                new Dictionary<Customer, List<DependentInvoiceItem>>();

            foreach (DependentInvoiceItem item in items)
            {
                // Each item reads its own copy of the customer, so the customer is found by id.
                Customer customer = result.Keys.FirstOrDefault(key => key.CustomerID == item.Customer.CustomerID);
                if (customer != null)
                {
                    result[customer].Add(item);
                }
                else
                {
                    result.Add(item.Customer, new List<DependentInvoiceItem>() { item });
                }
            }
            return result;
        }
    
        #endregion
    }
}
