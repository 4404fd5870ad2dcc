/*
 * Pairs an expense entry with a flag saying whether it has been invoiced. Both are plain
 * read-write properties with no checks or change tracking.
 */
using ALBEZO.BusinessLogic.Entities;
namespace ALBEZO.BusinessObjects
{
    public class ExpensesInfoInvoiced
    {
        private ExpenseEntry Expenses;
        private bool IsInvoiced;

        public ALBEZO.BusinessLogic.Entities.ExpenseEntry Expense
        {
            get { return Expenses; }
            set { Expenses = value; }
        }

        public bool Invoiced
        {
            get { return IsInvoiced; }
            set { IsInvoiced = value; }
        }
    }
}
