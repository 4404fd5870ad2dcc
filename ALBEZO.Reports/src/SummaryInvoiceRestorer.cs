using System;
using System.Xml;

using ALBEZO.Common;

namespace ALBEZO.Reports
{
	/// <summary>
	/// Restores a saved summary invoice from its metadata file; a required node that is missing
	/// or cannot be parsed makes the restore return null.
	/// </summary>
	public class SummaryInvoiceRestorer : ReportRestorer
	{
		public SummaryInvoiceRestorer(string pathToMetadataFile) : base(pathToMetadataFile)
		{
		}

		public override Report RestoreFromMetaData()
		{
			SummaryInvoice report = (SummaryInvoice) base.RestoreFromMetaData();
			try
			{
				report.InvoiceHeader = GetText("/Report/InvoiceHeader/Header", string.Empty);
				report.Group = (GroupSI) Enum.Parse(typeof(GroupSI), GetText("/Report/HeaderInfo/GroupBy", null));
				report.InvoiceNumber = GetText("/Report/HeaderInfo/InvoiceNumber", null);
				report.IsReportInvoiced = IsTrue("IsReportInvoiced");
				report.IsIncludeGeneralCustomerExpenses = IsTrue("IsCustExpIncluded");
				report.IsIncludeProjectExpenses = IsTrue("IsPrjExpIncluded");
				report.IsIncludeTaskExpenses = IsTrue("IsTaskExpIncluded");
				report.Tax = decimal.Parse(GetText("/Report/HeaderInfo/Tax", null));
				report.Tax2 = decimal.Parse(GetText("/Report/HeaderInfo/Tax2", "0"));
				report.TaxType = (TaxType) Enum.Parse(typeof(TaxType), GetText("/Report/HeaderInfo/TaxType", default(TaxType).ToString()));
				report.TaxName = GetText("/Report/HeaderInfo/TaxName", "Tax 1");
				report.Tax2Name = GetText("/Report/HeaderInfo/Tax2Name", "Tax 2");
				report.Terms = GetText("/Report/HeaderInfo/Terms", string.Empty);
				report.DateRange = GetDateRange();
				ConstructDatesFromRange(report);
			}
			catch (SystemException)
			{
				return null;
			}
			return report;
		}

		/// <summary>
		/// The node's text, or the fallback where the node is missing; a missing required node
		/// (null fallback) throws.
		/// </summary>
		private string GetText(string xpath, string fallback)
		{
			XmlNode node = _xmlReportDoc.SelectSingleNode(xpath);
			if (node == null && fallback == null)
				throw new XmlException(xpath + " is missing");
			return node != null ? node.InnerText : fallback;
		}

		private bool IsTrue(string headerElement)
		{
			return GetText("/Report/HeaderInfo/" + headerElement, "false").ToLower().Equals("true");
		}
	}
}
