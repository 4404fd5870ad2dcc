/*
 * Rebuilds a detailed invoice report from its XML metadata file: the base restorer produces the
 * report object, and each invoice setting is then read from its own node under /Report/HeaderInfo
 * or /Report/InvoiceHeader. Most optional nodes fall back to a default when they are absent, while
 * InvoiceNumber, Tax and DetailedDescription must be present. Any SystemException raised while
 * reading makes the whole restore return null rather than a partly filled report. Reading the
 * IsReportInvoiced flag can also rewrite the metadata file on disk.
 */
using System;
using System.Xml;

using ALBEZO.Common;

namespace ALBEZO.Reports
{
	public class DetailedInvoiceRestorer : ReportRestorer
	{
		public DetailedInvoiceRestorer(string pathToMetadataFile) :
			base(pathToMetadataFile)
		{	
		}

		/// <summary>
		/// Restores the invoice specific properties of the report and 
		/// delegates restoring all other data to <c>base.RestoreFromMetaData</c>
		/// </summary>
		public override Report RestoreFromMetaData()
		{
			// The cast happens before the try block, so a failure here is not turned into a null
			// result.
			DetailedInvoice report = (DetailedInvoice) base.RestoreFromMetaData();

			// XmlException, FormatException, NullReferenceException and ArgumentException all
			// derive from SystemException, so a missing required node or an unparsable value ends
			// here.
			try	
			{
				report.InvoiceHeader = GetInvoiceHeader();
				report.IsTimeEntryDescIncluded = CheckIsDetailedDescription();
				// InvoiceNumber is read before CheckIsInvoiced, so by the time that method inserts
				// a node after InvoiceNumber, the InvoiceNumber node is known to exist.
				report.InvoiceNumber = GetInvoiceNumber();
				report.IsReportInvoiced = CheckIsInvoiced();
				report.IsTimeIncluded = CheckIsTimeIncluded();
				report.IsIncludeGeneralCustomerExpenses = CheckIsCustExpIncluded();
				report.IsIncludeProjectExpenses = CheckIsPrjExpIncluded();
				report.IsIncludeTaskExpenses = CheckIsTaskExpIncluded();
				report.IsIncludeUserColumn = CheckIsUserColumnInclude();
				report.Tax = GetTax();
				report.Tax2 = GetTax2();
				report.TaxType = GetTaxType();
				report.TaxName = GetTaxName();
				report.Tax2Name = GetTax2Name();
				report.Terms = GetTerms();

				report.DateRange = GetDateRange();
				// Runs after DateRange is assigned so that the report's concrete dates are built
				// from the range just read.
				ConstructDatesFromRange(report);
			}
				// Return null even when XMLException occures
			catch (SystemException) 
			{
				return null;
			}
			return report;
		}

		private string GetTaxName()
		{
			XmlNode taxNameNode = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/TaxName");
			if (taxNameNode != null)
			{
				// An empty element yields an empty name, not the default.
				return taxNameNode.InnerText;
			}
			else return "Tax 1";
		
		}

		private string GetTax2Name()
		{
			XmlNode tax2NameNode = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Tax2Name");
			if (tax2NameNode != null)
			{
				return tax2NameNode.InnerText;
			}
			else return "Tax 2";
		}

		private bool CheckIsUserColumnInclude()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsUserIncluded") != null) 
			{
				string user = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsUserIncluded").InnerText;
				// The text is lower-cased first, so "True" and "TRUE" count, but anything other
				// than true, such as "1", gives false.
				if (user.ToLower().Equals("true")) return true;
				else return false;
			}
			else return false;
		}

		private bool CheckIsInvoiced()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsReportInvoiced") != null) 
			{
				string invoiced = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsReportInvoiced").InnerText;
				if (invoiced.ToLower().Equals("true")) return true;
				else return false;
			}
			else 
			{
				// If the flag is missing, it is added as false right after InvoiceNumber and the
				// document is saved back to the metadata file, so later restores find the node.
				XmlNode docElement = _xmlReportDoc.DocumentElement;
				XmlElement invoicedElem = _xmlReportDoc.CreateElement("IsReportInvoiced");
				invoicedElem.InnerText = "false";
				// This assumes HeaderInfo exists; if it does not, the call below throws and the
				// restore returns null.
				XmlNode headerInfo = docElement.SelectSingleNode("HeaderInfo");
				headerInfo.InsertAfter(invoicedElem, headerInfo.SelectSingleNode("InvoiceNumber"));
				_xmlReportDoc.Save(_pathToMetadataFile);
				return false;
			}
		}

		private string GetInvoiceHeader()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/InvoiceHeader/Header") != null) 
			{
				string dates = _xmlReportDoc.SelectSingleNode("/Report/InvoiceHeader/Header").InnerText;
				return dates;
			}
			else 
			{
				return string.Empty;
			}
		}

		private bool CheckIsCustExpIncluded()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsCustExpIncluded") != null) 
			{
				string swit = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsCustExpIncluded").InnerText;
				if (swit.ToLower().Equals("true")) return true;
				else return false;
			}
			else return false;
		}

		private bool CheckIsPrjExpIncluded()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsPrjExpIncluded") != null) 
			{
				string swit = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsPrjExpIncluded").InnerText;
				if (swit.ToLower().Equals("true")) return true;
				else return false;
			}
			else return false;
		}
	
		private bool CheckIsTaskExpIncluded()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTaskExpIncluded") != null) 
			{
				string swit = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTaskExpIncluded").InnerText;
				if (swit.ToLower().Equals("true")) return true;
				else return false;
			}
			else return false;
		}

		private bool CheckIsDetailedDescription()
		{
			// A missing DetailedDescription node throws here. Unlike the other flags, the match is
			// exact and case-sensitive, so "Yes" gives false.
			string dates=   _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/DetailedDescription").InnerText;
			if (dates == "yes") return true;
			else return false;
		}

		private bool CheckIsTimeIncluded()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTimeIncluded") != null) 
			{
				string time = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/IsTimeIncluded").InnerText;
				if (time.ToLower().Equals("true")) return true;
				else return false;
			}
			else return false;
		}

		#region Protected methods	
		
		/// <summary>
		/// Protected and virtual, like the methods below, so a subclass can read these values
		/// differently. InvoiceNumber must be present.
		/// </summary>
		protected virtual object GetInvoiceNumber()
		{
			return _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/InvoiceNumber").InnerText;
		}

		protected virtual decimal GetTax()
		{
			XmlNode taxNode  = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Tax");
			// Tax is required. The text is parsed with the current culture's number format, so
			// "8.5" becomes 8.5m where the decimal separator is a period.
			return decimal.Parse(taxNode.InnerText);
		}

		protected virtual decimal GetTax2()
		{
			XmlNode tax2Node  = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Tax2");
			if (tax2Node != null) 
			{
				return decimal.Parse(tax2Node.InnerText);
			}
			else return new decimal(0);
		}
		
		protected virtual TaxType GetTaxType()
		{
			XmlNode taxTypeNode  = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/TaxType");
			if (taxTypeNode != null) 
			{
				// Enum.Parse matches member names case-sensitively and also accepts numeric
				// strings. An unknown name throws ArgumentException, which makes the restore
				// return null.
				return (TaxType) Enum.Parse(typeof(TaxType), taxTypeNode.InnerText);
			}
			else 
			{
				// With no TaxType node, the enum's zero value is used.
				return default(TaxType);
			}
		}

		protected virtual string GetTerms()
		{
			if (_xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Terms") != null) 
			{
				string terms = _xmlReportDoc.SelectSingleNode("/Report/HeaderInfo/Terms").InnerText;
				// Both branches return the node text or an empty string, so an empty Terms element
				// and a missing one give the same result.
				if (!terms.Equals(string.Empty)) 
					return terms;
				else return string.Empty;
			}
			else return string.Empty;
		}
		#endregion
	}
}
