/*
 * Holds the SQL text for invoices, item views, invoice items, entity references and payments as
 * static strings. Values are bound to the ? placeholders by position, so callers pass arguments in
 * the order the placeholders appear.
 */
#region

using Configuration = Solvetix.Core.Configuration;

#endregion

namespace ALBEZO.Modules.Invoices
{
    internal class SqlQuery
    {
       public static string DeleteInvoice = @"Delete from Invoice where ID = ?";
       public static string DeleteInvoiceSourceItemsByID = "Delete from InvoiceItem where InvoiceID = ?";
       public static string DeleteInvoiceItemViewsByID = "Delete from ItemViews where InvoiceID = ?";
       public static string DeleteInvoicePaymentsByID = "Delete from Payments where InvoiceID = ?";

       /// <summary>
       /// invoiceID must be supplied last, because its placeholder belongs to the where clause.
       /// </summary>
       public static string UpdateInvoice = @"Update Invoice Set InvoiceMetaData = ? ,ItemsAppearance = ? ,TaxableAmount = ? ,UntaxableAmount = ? where ID = ?";
       
       public static string InsertInvoice = @"insert into invoice (InvoiceMetaData,ItemsAppearance,TaxableAmount,UntaxableAmount) values (?, ?, ?, ?)";
       public static string InsertItem = @"insert into InvoiceItem (InvoiceID) values (?)";
       public static string InsertItemView = @"insert into ItemViews(InvoiceID, TypeAdded, ItemName, Description, UnitCost, Qty, OrdinalNumber, Discount, Taxable) values( ?, ?, ?, ?, ?, ?, ?, ?, ?)";

       /// <summary>
       /// {0} and {1} take a table name and a column name through string.Format; the two ?
       /// placeholders survive formatting and receive the entity ID and then the invoice item ID.
       /// </summary>
       public static string InsertReferenceOnEntity_Template = @"insert into {0} ( {1}, InvoiceItemID ) values (?, ?)";
       public static string GetInvoices = @"select ID as InvoiceID, InvoiceMetaData as InvoiceMetaData, ItemsAppearance as ItemsAppearance, TaxableAmount, UntaxableAmount from invoice";
       /// <summary>
       /// Built from GetInvoices, so it returns the same five columns that InvoiceInfo expects.
       /// Static field initializers run in textual order, so GetInvoices must stay declared above
       /// this field.
       /// </summary>
       public static string GetInvoiceByID = GetInvoices + " " + 
                                    " where ID = ?";
       public static string LoadItemViewsByInvoiceID = @"select * from ItemViews where InvoiceID = ?";
       public static string GetItemViewById = @" select * from ItemViews where ID = ?";


       /// <summary>
       /// Returns InvoiceItem's ID and InvoiceID followed by every TT_EntryLog column, for time log
       /// entries linked through InvoiceTimeLog.
       /// </summary>
       public static string LoadItemsTimeLogsByInvoiceID = @"SELECT   ID ,InvoiceID ,TT_EntryLog.*  from    InvoiceItem inner join  (InvoiceTimeLog inner join TT_EntryLog on InvoiceTimeLog.TimeLogID = TT_EntryLog.EntryLogID)  on InvoiceItem.ID = InvoiceTimeLog.InvoiceItemID  where InvoiceID = ?";
       public static string LoadItemsExpensesByInvoiceID = @"SELECT   ID ,InvoiceItem.InvoiceID as InvoiceID,TT_ExpensesLog.*  from  InvoiceItem inner join  (InvoiceExpenses inner join TT_ExpensesLog on InvoiceExpenses.ExpensesID = TT_ExpensesLog.ExpenseLogID)  on InvoiceItem.ID = InvoiceExpenses.InvoiceItemID  where InvoiceItem.InvoiceID = ?";
       
       public static string GetAllPayments = @"Select * from Payments";
       public static string GetPaymentsForInvoice = GetAllPayments + @" where InvoiceId = ? ";

       public static string GetAllCustomItems = @"Select * from CustomItems";
       
       public static string GetID = " SELECT @@Identity";
    }
}
