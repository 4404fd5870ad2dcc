/*
 * Models an invoice of type Independent whose time-log and expense items are built from TimeEntry
 * and ExpenseEntry records through overrides of the Invoice item-creation methods. The discount
 * and taxable flag are passed on unchanged to each item constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;

namespace ALBEZO.Modules.Invoices.InvoiceIndependent
{
    class IndependentInvoice : Invoice
    {
        public IndependentInvoice() : base() { }

        public IndependentInvoice(DataRow dr) : base(dr) { }
        protected override List<InvoiceItem> LoadInvoiceItems(int invoiceID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The arguments are reordered to fit TimeLogInvoiceItem's entry-first constructor, which
        /// resolves project, customer, task, rate and user for the entry as it is built.
        /// </summary>
        protected override InvoiceItem CreateTimeLogItem(decimal discount, bool taxable, TimeEntry timeLog)
        {
            return new TimeLogInvoiceItem(timeLog, discount, taxable);
        }

        /// <summary>
        /// The expense item takes the whole expense amount as its unit cost with a quantity of 1.
        /// </summary>
        protected override InvoiceItem CreateExpensesItem(decimal discount, bool taxable, ExpenseEntry expenses)
        {
            return new ExpensesInvioceItem(expenses, discount, taxable);
        }

        protected override InvoiceItem CreateInventoryItem(decimal discount, bool taxable, Entity inventory)
        {
            throw new NotImplementedException();
        }

        protected override ItemsGrouper GetItemsGrouper()
        {
            throw new NotImplementedException();
        }

        public override bool ValidateSourceItems()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This is a constant, so it is the same whichever constructor built the invoice, including
        /// the DataRow one.
        /// </summary>
        public override InvoiceType InvoiceType
        {
            get { return InvoiceType.Independent; }
        }

        public override ALBEZO.BusinessLogic.Entities.Customer Customer
        {
            get { throw new NotImplementedException(); }
        }
    }
}
