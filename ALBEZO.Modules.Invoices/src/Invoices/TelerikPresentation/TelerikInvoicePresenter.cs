/*
 * Turns an Invoice into a Telerik report and either shows it in a viewer or exports it to a file.
 * Every public entry point calls GetReport, which builds a fresh data set from the invoice's
 * billing plus an items subreport. The data set holds an InvoiceInfo header table and a
 * BillingInfo table of total lines, and the report is rebuilt on each call. Captions, text styles
 * and the taxable marker come from the invoice's Customization.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using ALBEZO.Common;
using ALBEZO.Controls;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Reports.Common;

namespace ALBEZO.Modules.Invoices.TelerikPresentation
{
	/// <summary>
	/// Summary description for TelerikInvoicePresenter.
	/// </summary>
	public class TelerikInvoicePresenter : IReportPresenter
	{
		private readonly Invoice _invoice = null;

		public TelerikInvoicePresenter(Invoice invoice)
		{
			_invoice = invoice;
		}

		#region IReportPresenter Members
		//shows report in the viewer window
		public void Show()
		{
			// The splash stays up while the report is built and is hidden before the viewer is
			// shown.
			BusySplash.Show("Working… Please wait.");

			InvoiceViewer invoiceViewer = new InvoiceViewer(GetReport());

			BusySplash.Hide();
			invoiceViewer.Show();
		}

		/// <summary>
		/// Exports an invoice in the specified format to the temp folder
		/// </summary>
		/// <param name="exportType">Type to export</param>
		/// <returns>Full path of created file</returns>
		public string ExportToTmp(ExportTypes exportType)
		{
			string reportName = GetInvoiceName();
			InvoiceExportDialog exportDialog = new InvoiceExportDialog(GetReport(), exportType, reportName);
			
			// Exports without showing the dialog; CreatedFilePath is read only after ExportToTmp
			// has run.
			exportDialog.ExportToTmp();
			
			return exportDialog.CreatedFilePath;
		}


		//export the report to file in the specified format 

		public string ExportReport(ExportTypes exportType, IWin32Window owner)
		{
			string reportName = GetInvoiceName();
			InvoiceExportDialog exportDialog = new InvoiceExportDialog(GetReport(), exportType, reportName);

			// Returns null when the dialog is not closed with OK, so callers must treat null as
			// "no file written".
			return (exportDialog.ShowDialog(owner) == DialogResult.OK) ? exportDialog.CreatedFilePath : null;
		}

        private string GetInvoiceName()
        {
            // For example, invoice number 1042 gives the name "Invoice 1042".
            return string.Format("Invoice {0}", _invoice.MetaData.InvoiceNumber);
        }

		#endregion
		//generates the report with all needed data and customization 
		private Telerik.Reporting.Report GetReport()
		{
			DataSet dataSet = GenerateDataSet();
			// ItemViews is read on every call, so changes made to the invoice before a call appear
			// in the next report.
			Telerik.Reporting.Report itemsSubRpt = GenerateItemsSubRpt(_invoice.ItemViews);
			return new InvoiceInfo(dataSet, _invoice.Customization, itemsSubRpt);
		}

		//generates the items sub report 
		private Telerik.Reporting.Report GenerateItemsSubRpt(List<ItemView> views)
		{
			DataTable items = new DataTable("Items");
			// Columns are declared in one name-and-type string; the values added to each row below
			// must follow this same order.
			items.Columns.AddRange(DBColumnHelper.CreateColumns("ItemName String, ItemDescription String, UnitCost Decimal, Qty Decimal, Price Decimal, StringForPrice String"));

			string text = null;
			foreach (ItemView view in views)
			{
				// Price is shown with two decimals, so 12.5 becomes "12.50", or "12.50 T" when
				// marking is enabled and the item is taxable; the raw Price is stored alongside.
				text = string.Format("{0:F02}", view.Price);
				if (_invoice.Customization.MarkItemWithT && view.Taxable)
					text += " T";

				items.Rows.Add(view.EntityName, view.Description, view.UnitCost, view.Qty, view.Price, text);
			}

			return new ItemsSubRpt(items, _invoice.Customization.ItemsColumnCaption, _invoice.Customization.ItemColumnVisible);
		}

		/// <summary>
		/// Maps an entity type to its customized caption; any type other than the three listed
		/// throws.
		/// </summary>
		private string GetCustomizedEntityName(EntityType type)
		{
			switch (type)
			{
                case EntityType.TimeLog:
 					return _invoice.Customization.TimeLogCaption;
                case EntityType.Expenses:
 					return _invoice.Customization.ExpensesCaption;
                case EntityType.Inventory:
 					return _invoice.Customization.InventoryCaption;
				default:
					throw new ArgumentOutOfRangeException("type");
			}
		}

		#region  - Data Generation -

		//Generates data set for report
		private DataSet GenerateDataSet()
		{
            DataSet dataSet = new DataSet();

            // Billing is calculated once and passed to both tables, so the header's amount due and
            // the totals lines come from the same figures.
            BillingInfo billingInfo = _invoice.CalculateBilling();

			DataTable invoiceInfo = ConvertInvoiceToInvoiceInfoTable(_invoice, billingInfo);
			DataTable info = ConvertBillingInfoToDataTable(billingInfo, _invoice.Customization.BillingInfoCaption);

			dataSet.Tables.Add(invoiceInfo);
			dataSet.Tables.Add(info);

			return dataSet;
		}

		/// <summary>
		/// Converts using the following structure
		/// 
		/// CustomerName String
		/// InvoiceNumber String
		/// Date String
		/// AddressInfo String
		/// AmountDue Decimal
        /// Terms String
		/// 
		/// </summary>
		/// <param name="invoice"></param>
        /// <param name="billingInfo"></param>
		/// <returns></returns>
        public static DataTable ConvertInvoiceToInvoiceInfoTable(Invoice invoice, BillingInfo billingInfo)
		{
			DataTable invoiceInfo = new DataTable("InvoiceInfo");

            invoiceInfo.Columns.AddRange(DBColumnHelper.CreateColumns("CustomerName String, InvoiceNumber String, Date String, AddressInfo String, AmountDue Decimal, Terms String"));

            // A missing Terms value is looked up as ID 0; when no terms are found, the Terms
            // column stays null.
            Terms terms = TermsService.GetTermsByID(invoice.MetaData.Terms ?? 0);
			string termsTitle = null;
			if (terms != null)
			{
				termsTitle = terms.Title;
			}

            // Values follow the declared column order; the date uses the current culture's short
            // date format.
            invoiceInfo.Rows.Add(invoice.Customer.CompanyName, invoice.MetaData.InvoiceNumber, invoice.MetaData.Date.ToShortDateString(),
                                    string.Format("{0}", invoice.Customer.AddressInfo), billingInfo.GetBalanceDue(), termsTitle);

			return invoiceInfo;
		}

		/// <summary>
		/// Converts using the following structure
		/// 
		/// ItemDescription String
        /// Amount Decimal
        /// ItemType Int32
        /// LastInGroup Boolean
        /// XmlTextStyle String
		/// 
		/// </summary>
		/// <param name="billingInfo"></param>
        /// <param name="billingCustomization"></param>
		/// <returns></returns>
		private static DataTable ConvertBillingInfoToDataTable(BillingInfo billingInfo, BillingInfoCaptiton billingCustomization)
		{
			DataTable info = new DataTable("BillingInfo");

            info.Columns.AddRange(DBColumnHelper.CreateColumns("ItemDescription String, Amount Decimal, ItemType Int32, LastInGroup Boolean, XmlTextStyle String"));

            // The subtotal line is added only when something sits between it and the total: a tax
            // that calculates to nonzero, or a positive discount.
            bool isBillingCtnPresent = billingInfo.Taxes.Exists(delegate(Tax tax) { return tax.CalculateTax(billingInfo.GetAmountForTax()) != 0; }) || billingInfo.GetDiscount() > 0;

			if (isBillingCtnPresent)
			{
                info.Rows.Add(GetFormattingBillingLine(billingCustomization.SubTotalCaption), billingInfo.GetSubTotal(), (int)BillingItemType.Regular, false, XmlUtility.ObjToXMLString(billingCustomization.SubTotalCaptionTextStyle));
			}

			if (billingInfo.GetDiscount() > 0)
			{
                // The discount is stored negated so the line reads as a subtraction; a discount of
                // 10 is shown as -10.
                info.Rows.Add(GetFormattingBillingLine(billingCustomization.DiscountCaption), -billingInfo.GetDiscount(), (int)BillingItemType.Regular, false, XmlUtility.ObjToXMLString(billingCustomization.DiscountCaptionTextStyle));
			}

            if (billingInfo.Taxes.Exists(delegate(Tax tax) { return tax.CalculateTax(billingInfo.GetAmountForTax()) != 0; }))
			{
                foreach (Tax tax in billingInfo.Taxes)
                {
                    // Only taxes with a nonzero Value get a line, each calculated on
                    // GetAmountForTax.
                    if (tax.Value != 0)
                    {
                        info.Rows.Add(GetFormattingBillingLine(tax.ToString()), tax.CalculateTax(billingInfo.GetAmountForTax()), (int)BillingItemType.TaxItem, false, DBNull.Value);
                    }
                }

				// Sets LastInGroup (column index 3) on the last row so far, which is the final tax
				// line whenever a tax line was added.
				if (info.Rows.Count > 0)
                    info.Rows[info.Rows.Count - 1][3] = true;
			}

            // The total line is always added.
            info.Rows.Add(GetFormattingBillingLine(billingCustomization.TotalCaption), billingInfo.GetTotal(), (int)BillingItemType.Regular, false, XmlUtility.ObjToXMLString(billingCustomization.TotalCaptionTextStyle));

			// The paid and balance lines appear only when payments are positive. For example, a
			// total of 100 with payments of 40 adds -40 flagged as LastInGroup, then the balance
			// as the only AmountTotalItem row.
			if (billingInfo.GetPayments() > 0)
			{
                info.Rows.Add(GetFormattingBillingLine(billingCustomization.AmountPaidCapiton), -billingInfo.GetPayments(), (int)BillingItemType.Regular, true, XmlUtility.ObjToXMLString(billingCustomization.AmountPaidCapitonTextStyle));
                info.Rows.Add(GetFormattingBillingLine(billingCustomization.BalanceDueCaption), billingInfo.GetBalanceDue(), (int)BillingItemType.AmountTotalItem, false, XmlUtility.ObjToXMLString(billingCustomization.BalanceDueCaptionTextStyle));
			}

			return info;
		}

		private static string GetFormattingBillingLine(string billingCaption)
		{
			// Passes the caption through string.Format, which turns a null caption into an empty
			// string.
			return string.Format("{0}", billingCaption);
		}
		#endregion
	}
}
