/*
 * Stores invoices and their child rows (item views, source items linked to time logs or expenses,
 * and payments) through the shared provider, and loads them back as DependentInvoice, ItemView and
 * typed invoice item objects. Each write runs inside a TransactionScope. The invoice row is
 * written first, with XML-serialized metadata and item appearance plus the taxable and untaxable
 * totals from CalculateBilling. Child rows are then inserted under that invoice's ID, and each new
 * row's ID is read back with SqlQuery.GetID straight after its insert. SaveInvoice rewrites a
 * child collection only when its state is Completed, by deleting every row of that kind for the
 * invoice and inserting the current ones. Loading the full invoice list also caches it in a static
 * field.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Transactions;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Common;
using static ALBEZO.DataFacade.Gateway;
using ALBEZO.Modules.Invoices.InvoiceDependent;
using ALBEZO.Reports.Common;
using Solvetix.Core;
using Configuration = Solvetix.Core.Configuration;

#endregion

namespace ALBEZO.Modules.Invoices
{
    internal class InvoiceService
    {
        /// <summary>
        /// Table with five fixed columns in the same order as the columns selected by GetInvoices.
        /// FillTable adds rows by position, so the query's column order and this column list must
        /// stay in step.
        /// </summary>
        private class InvoiceInfo : DataTable
        {
            public InvoiceInfo() : base("InvoiceInfo")
            {
                Columns.AddRange(DBColumnHelper.CreateColumns("InvoiceID Int32 Required, InvoiceMetaData String, ItemsAppearance String, TaxableAmount Decimal, UntaxableAmount Decimal"));
            }

            public void Fill()
            {
                FillTable(
                    DataProvider.GetGenericCommand(
                        SqlQuery.GetInvoices
                        ));
            }

            /// <summary>
            /// GetInvoiceByID is GetInvoices plus a where clause, so the same five columns come
            /// back; an unknown ID yields zero rows.
            /// </summary>
            public void Fill(int invoiceID)
            {
                IDbCommand cmd = DataProvider.GetGenericCommand(SqlQuery.GetInvoiceByID, invoiceID);
                FillTable(cmd);
            }

            /// <summary>
            /// Reads ordinals 0 to 4 into Rows.Add, so reordered query columns would land in the
            /// wrong table columns or fail type conversion. Rows are appended, so filling the same
            /// instance twice keeps the earlier rows.
            /// </summary>
            private void FillTable(IDbCommand cmd)
            {
                using (TransactionScope scope = new TransactionScope ())
                {
                    using (IDataReader rdr = Configuration.Provider.ExecuteReader(cmd))
                    {
                        while (rdr.Read())
                        {
                            Rows.Add(
                                rdr.GetValue(0),
                                rdr.GetValue(1),
                                rdr.GetValue(2),
                                rdr.GetValue(3),
                                rdr.GetValue(4)
                                );
                        }
                    }

                    scope.Complete ();
                }
            }
        }

        /// <summary>
        /// Assigned only by GetAllInvoices; it stays null until that method has run once.
        /// </summary>
        private static List<Invoice> _lastLoadedIvoices;

        /// <summary>
        /// Issues a single delete against the Invoice table by ID; no delete is sent here for
        /// ItemViews, InvoiceItem or Payments rows.
        /// </summary>
        public static void DeleteInvoice(Invoice invoice)
        {
            IDbCommand cmd = DataProvider.GetGenericCommand(SqlQuery.DeleteInvoice, invoice.InvoiceID);
            Configuration.Provider.ExecuteNonQuery(cmd);
        }


        /// <summary>
        /// Totals are computed before the scope opens. The invoice row is updated in place, and
        /// each child collection is touched only when its state is Completed; otherwise its stored
        /// rows stay as they are. Returns the same instance, with regenerated child IDs where a
        /// collection was rewritten.
        /// </summary>
        public static Invoice SaveInvoice(Invoice invoice)
        {
            BillingInfo bill = invoice.CalculateBilling();
            using (TransactionScope scope = new TransactionScope())
            {
                UpdateInvoiceInstance(
                    invoice.InvoiceID,
                    XmlUtility.ObjToXMLString(invoice.MetaData),
                    "",
                    XmlUtility.ObjToXMLString(new ItemsAppearanceContainer(invoice.ItemsAppearance)),
                    bill.GetTaxableAmount(),
                    bill.GetUntaxableAmount()
                );
                // Delete-then-insert means every rewritten item gets a new ItemID, even if it was
                // unchanged; any ID held from before this call no longer matches a row.
                if (invoice.SourceItemsState == ItemsActionState.Completed)
                {
                    DeleteInvoiceItemsByID(invoice.InvoiceID, SqlQuery.DeleteInvoiceSourceItemsByID);
                    invoice.InvoiceItems = CreateInvoiceItems(invoice.InvoiceID, invoice.InvoiceItems);
                }
                if (invoice.ViewItemsState == ItemsActionState.Completed)
                {
                    DeleteInvoiceItemsByID(invoice.InvoiceID, SqlQuery.DeleteInvoiceItemViewsByID);
                    invoice.ItemViews = CreateInvoiceItemViews(invoice.InvoiceID, invoice.ItemViews);
                }
                // If AddPayment returns null, CreateInvoicePayments throws, scope.Complete is
                // never reached, and the transaction covering the earlier update and deletes is
                // not committed.
                if (invoice.PaymentsState == ItemsActionState.Completed)
                {
                    DeleteInvoiceItemsByID(invoice.InvoiceID, SqlQuery.DeleteInvoicePaymentsByID);
                    CreateInvoicePayments(invoice.InvoiceID, invoice.InvoicePayments);
                }
                scope.Complete();

                return invoice;
            }
        }

        /// <summary>
        /// actionCommand is one of the Delete...ByID queries, whose single placeholder receives
        /// invoiceID.
        /// </summary>
        private static void DeleteInvoiceItemsByID(int invoiceID, string actionCommand)
        {
            IDbCommand cmd = DataProvider.GetGenericCommand(actionCommand, invoiceID);
            Configuration.Provider.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// The values are passed in the order of UpdateInvoice's placeholders, with invoiceID last
        /// for the where clause.
        /// </summary>
        private static void UpdateInvoiceInstance(
            int invoiceID,
            string xmlInvoiceMetaData,
            string xmlInvoiceCustomization,
            string xmlItemAppearance,
            decimal taxableAmount,
            decimal untaxableAmount)
        {
            IDbCommand cmd = DataProvider.GetGenericCommand(SqlQuery.UpdateInvoice,
                                                            xmlInvoiceMetaData,
                                                            xmlItemAppearance,
                                                            taxableAmount,
                                                            untaxableAmount,
                                                            invoiceID
                );
            Configuration.Provider.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Inserts the invoice row first to obtain its ID, then writes views, items and payments
        /// under it. Unlike SaveInvoice, all three collections are written whatever their state.
        /// </summary>
        public static Invoice CreateInvoice(Invoice invoice)
        {
            BillingInfo bill = invoice.CalculateBilling();
            using (TransactionScope scope = new TransactionScope())
            {
                invoice.InvoiceID = CreateInvoice(
                    XmlUtility.ObjToXMLString(invoice.MetaData),
                    "",
                    XmlUtility.ObjToXMLString(new ItemsAppearanceContainer(invoice.ItemsAppearance)),
                    bill.GetTaxableAmount(),
                    bill.GetUntaxableAmount()

                    );
                invoice.ItemViews = CreateInvoiceItemViews(invoice.InvoiceID, invoice.ItemViews);
                invoice.InvoiceItems = CreateInvoiceItems(invoice.InvoiceID, invoice.InvoiceItems);
                invoice.InvoicePayments = CreateInvoicePayments(invoice.InvoiceID, invoice.InvoicePayments);
                scope.Complete();
            }
            return invoice;
        }

        private static int CreateInvoice(
            string xmlInvoiceMetaData,
            string xmlInvoiceCustomization,
            string xmlItemAppearance,
            decimal taxableAmount,
            decimal untaxableAmount)
        {
            IDbCommand cmd = DataProvider.GetGenericCommand(SqlQuery.InsertInvoice,
                                                            xmlInvoiceMetaData,
                                                            xmlItemAppearance,
                                                            taxableAmount,
                                                            untaxableAmount
                );
            Configuration.Provider.ExecuteNonQuery(cmd);
            return Convert.ToInt32(DataProvider.ExecuteScalar(SqlQuery.GetID));
        }

        /// <summary>
        /// Sets InvoiceID and Id on each passed ItemView and returns a new list holding the same
        /// objects in the same order. An empty input gives an empty list.
        /// </summary>
        private static List<ItemView> CreateInvoiceItemViews(int invoiceID, List<ItemView> itemViews)
        {
            List<ItemView> resultItemViews = new List<ItemView>();
            foreach (ItemView itemView in itemViews)
            {
                itemView.InvoiceID = invoiceID;
                IDbCommand cmd = DataProvider.GetGenericCommand(SqlQuery.InsertItemView,
                                                                itemView.InvoiceID,
                                                                itemView.TypeAdded,
                                                                itemView.EntityName,
                                                                itemView.Description,
                                                                itemView.UnitCost,
                                                                itemView.Qty,
                                                                itemView.OrdinalNumber,
                                                                itemView.Discount,
                                                                itemView.Taxable
                    );
                Configuration.Provider.ExecuteNonQuery(cmd);
                // The ID is fetched immediately after this view's insert, before the next
                // iteration inserts another row and changes the identity value.
                itemView.Id = Convert.ToInt32(Configuration.Provider.ExecuteScalar(SqlQuery.GetID));
                resultItemViews.Add(itemView);
            }
            return resultItemViews;
        }


        /// <summary>
        /// Items for which CreateItem returns null are left out of the returned list.
        /// </summary>
        private static List<InvoiceItem> CreateInvoiceItems(int invoiceID, List<InvoiceItem> items)
        {
            List<InvoiceItem> resultItems = new List<InvoiceItem>();
            foreach (InvoiceItem item in items)
            {
                InvoiceItem resultItem = CreateItem(invoiceID, item);
                if (resultItem != null)
                {
                    resultItems.Add(resultItem);
                }
            }
            return resultItems;
        }

        /// <summary>
        /// Each payment gets the invoice ID before AddPayment is called. The list that is returned
        /// holds the objects AddPayment hands back.
        /// </summary>
        private static List<Payment> CreateInvoicePayments(int invoiceId, List<Payment> invoicePayments)
        {
            List<Payment> outPayments = new List<Payment>();
            foreach (Payment payment in invoicePayments)
            {
                payment.InvoiceID = invoiceId;
                Payment newPayment = PaymentsService.AddPayment(payment);
                if (newPayment != null)
                {
                    outPayments.Add(newPayment);
                }
                else
                {
                    throw new Exception("payment not created");
                }
            }
            return outPayments;
        }

        /// <summary>
        /// The InvoiceItem row stores only InvoiceID; the link to the source entry goes into a
        /// reference table row. That row needs ItemID, so CreateReferenceOnEntity must run after
        /// GetID. An item that is not a DependentInvoiceItem makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private static InvoiceItem CreateItem(int invoiceID, InvoiceItem item)
        {
            IDbCommand cmd = DataProvider.GetGenericCommand(SqlQuery.InsertItem, invoiceID);
            Configuration.Provider.ExecuteNonQuery(cmd);
            item.InvoiceID = invoiceID;
            item.ItemID = Convert.ToInt32(Configuration.Provider.ExecuteScalar(SqlQuery.GetID));
            CreateReferenceOnEntity((DependentInvoiceItem)item);
            return item;
        }

        private static void CreateReferenceOnEntity(DependentInvoiceItem item)
        {
            IDbCommand cmd = DataProvider.GetGenericCommand(
                GetInsetReferenceCommand(item.Type),
                item.Entity.ID, item.ItemID);
            Configuration.Provider.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Fills the template's table and column slots. For example, Timelog yields "insert into
        /// InvoiceTimeLog ( TimeLogID, InvoiceItemID ) values (?, ?)", which is bound to the entity
        /// ID and then the item ID. Any other type throws NotImplementedException, so the enclosing
        /// scope never completes.
        /// </summary>
        private static string GetInsetReferenceCommand(EntityType entityType)
        {
            switch (entityType)
            {
                case EntityType.Timelog:
                    return string.Format(SqlQuery.InsertReferenceOnEntity_Template, "InvoiceTimeLog", "TimeLogID");
                case EntityType.Expenses:
                    return string.Format(SqlQuery.InsertReferenceOnEntity_Template, "InvoiceExpenses", "ExpensesID");
                default:
                    throw new NotImplementedException();
            }
        }

        public static List<Invoice> LastLoadedIvoices
        {
            get { return _lastLoadedIvoices; }
        }

        /// <summary>
        /// Wraps each row in a DependentInvoice and replaces the cached list with the new one; an
        /// empty table yields and caches an empty list.
        /// </summary>
        public static List<Invoice> GetAllInvoices()
        {
            using (TransactionScope scope = new TransactionScope())
            {
                InvoiceInfo dt = new InvoiceInfo();
                dt.Fill();
                List<Invoice> invoices = new List<Invoice>();
                foreach (DataRow row in dt.Rows)
                {
                    Invoice invoice = new DependentInvoice(row);
                    invoices.Add(invoice);
                }
                _lastLoadedIvoices = invoices;
                return invoices;
            }
        }

        /// <summary>
        /// Loads invoice with the specified ID
        /// </summary>
        /// <param name="invoiceID">Invoice ID</param>
        public static Invoice GetInvoiceByID(int invoiceID)
        {
            // Returns null when no row matches, and also when more than one row comes back.
            InvoiceInfo dt = new InvoiceInfo();
            dt.Fill(invoiceID);
            if (dt.Rows.Count == 1)
            {
                return new DependentInvoice(dt.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Reads ItemViews columns by name with direct casts, so a DBNull or a differently typed
        /// column throws InvalidCastException. Discount is always set to 0 here rather than read
        /// from the row. OrdinalNumber is unboxed as int and then widened to long, so the column
        /// must arrive as Int32.
        /// </summary>
        private static ItemView ConvertItemViewFromDataRow(DataRow dr)
        {
            ItemView newItemView = new ItemView(
                (int?)dr["ID"],
                (int?)dr["InvoiceID"],
                (TypeAdded)dr["TypeAdded"],
                (string)dr["ItemName"],
                (string)dr["Description"],
                (decimal)dr["UnitCost"],
                (decimal)dr["Qty"],
                0,
                (bool)dr["Taxable"],
                (long)(int)dr["OrdinalNumber"]
                );
            return newItemView;
        }

        /// <summary>
        /// Each row of the first result table becomes one ItemView; no matching rows gives an empty
        /// list.
        /// </summary>
        public static List<ItemView> LoadInvoiceItemViews(int invoiceID)
        {
            List<ItemView> resultItemViews = new List<ItemView>();
            IDbCommand cmd = DataProvider.GetGenericCommand(SqlQuery.LoadItemViewsByInvoiceID, invoiceID);
            using (DataSet dataset = Configuration.Provider.ExecuteDataset(cmd))
            {
                foreach (DataRow dr in dataset.Tables[0].Rows)
                {
                    ItemView newItemView = ConvertItemViewFromDataRow(dr);
                    resultItemViews.Add(newItemView);
                }
            }
            return resultItemViews;
        }

        /// <summary>
        /// Zero rows returns null, one row returns that view, and two or more rows throw.
        /// </summary>
        public static ItemView GetItemViewById(int itemViewId)
        {
            ItemView resultItemView = null;
            IDbCommand cmd = DataProvider.GetGenericCommand(SqlQuery.GetItemViewById, itemViewId);
            using (DataSet dataset = Configuration.Provider.ExecuteDataset(cmd))
            {
                if (dataset.Tables[0].Rows.Count < 2)
                {
                    foreach (DataRow dr in dataset.Tables[0].Rows)
                    {
                        resultItemView = ConvertItemViewFromDataRow(dr);
                    }
                }
                else
                {
                    throw new Exception("More than one ItemView with ID = " + itemViewId + " in data source");
                }
            }
            return resultItemView;
        }

        /// <summary>
        /// The result lists all time log items first and then all expense items, each group in the
        /// order the provider returns it.
        /// </summary>
        public static List<InvoiceItem> LoadInvoiceItems(int invoiceID)
        {
            List<InvoiceItem> items = new List<InvoiceItem>();
            using (TransactionScope scope = new TransactionScope())
            {
                FillItems(SqlQuery.LoadItemsTimeLogsByInvoiceID, invoiceID, items, CreateTimeLogItem);
                FillItems(SqlQuery.LoadItemsExpensesByInvoiceID, invoiceID, items, CreateExpensesItem);
                scope.Complete();
                return items;
            }
        }

        /// <summary>
        /// Runs the query for the invoice, maps every row of the first table through predicate, and
        /// appends the results to inputItems in place.
        /// </summary>
        private static void FillItems(string query, int invoiceID, List<InvoiceItem> inputItems, CreateItemByDataRow predicate)
        {
            IDbCommand cmd = DataProvider.GetGenericCommand(query, invoiceID);
            using (DataSet ds = Configuration.Provider.ExecuteDataset(cmd))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    inputItems.Add(predicate(dr));
                }
            }
        }

        private delegate InvoiceItem CreateItemByDataRow(DataRow dr);

        /// <summary>
        /// The instance is held as object because AssignPropertyValuesFromDR takes it by ref as
        /// object; it is filled from the TT_EntryLog columns the query selects, and ID and
        /// InvoiceID are then read from the row by name.
        /// </summary>
        private static InvoiceItem CreateTimeLogItem(DataRow dr)
        {
            object tl = new TimeEntry();
            MapperHelper.AssignPropertyValuesFromDR(dr, ref tl);
            return new TimeLogInvoiceItem((int)dr["ID"], (int)dr["InvoiceID"], (TimeEntry)tl);
        }

        private static InvoiceItem CreateExpensesItem(DataRow dr)
        {
            object el = new ExpenseEntry();
            MapperHelper.AssignPropertyValuesFromDR(dr, ref el);
            // The two middle constructor arguments are fixed at 0 and false instead of being taken
            // from the row.
            return new ExpensesInvoiceItem((int)dr["ID"], (int)dr["InvoiceID"], 0, false, (ExpenseEntry)el);
        }

        public static bool UpdateItem(InvoiceItem item)
        {
            bool updateResult = item.UpdateItemInternalData();
            if (updateResult && item.ItemID != 0 )
            {
                updateResult = true;
            }
            return updateResult;
        }
    }
}
