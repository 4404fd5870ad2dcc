/*
 * Builds an XML description of a summary invoice in memory, then runs the group's XSLT over it to
 * write an HTML file, and returns that file's path. GenerateReport sets _summaryInvoice and
 * _header and then calls the writers in document order. WriteHeaderInfo opens the Report root and
 * leaves it open. WriteInvoice writes the customers and projects, using WriteExpenses and
 * GroupName, and ends with the bill totals. PrintLogo runs only in the Pro version, and then the
 * root is closed. The private writers read the shared fields, so they work only after
 * GenerateReport has set them.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Common.Properties;
using ALBEZO.Common.Security;
using ALBEZO.Localization;
using ALBEZO.Math.Interfaces;

namespace ALBEZO.Reports
{
	/// <summary>
	/// Turns a SummaryInvoice into an HTML file: per customer its details and the expenses chosen,
	/// per project the billable time summed by task, category or day (Group) with hours and
	/// amounts, then the bill (subtotal, taxes, total); transformed by the XSLT of the group.
	/// </summary>
	public class SummaryInvoiceReportGenerator : IReportGenerator
	{
		private SummaryInvoice _summaryInvoice;
		/// <summary>
		/// The billing and rounding services go to every ReportTimeEntryRow and expense cost, so
		/// all amounts on the invoice come from the same calculation.
		/// </summary>
		private IBillingService _billingService = new ALBEZO.Math.BillingService();
		private IDurationRoundService _durationRoundService = new ALBEZO.Math.DurationRoundService();
		private InvoiceUtilities _invoiceUtils = new InvoiceUtilities();
		/// <summary>
		/// Stays empty unless the report carries its own invoice header; PrintLogo then falls back
		/// to the layout's header text.
		/// </summary>
		private string _header = String.Empty;

		public string GenerateReport(Report report)
		{
			Debug.Assert(report is SummaryInvoice, "SummaryInvoiceReportGenerator : current report is not a summary invoice report");
			_header = report.InvoiceHeader;
			_summaryInvoice = report as SummaryInvoice;
			// The stylesheet name ends with the group, so a report grouped by task loads
			// SummaryInvoiceGroupByTask.xsl from the working folder's reports\xslt folder.
			string xslPath = NavigationHelper.WorkingFolder + @"\reports\xslt\SummaryInvoiceGroupBy" + _summaryInvoice.Group + ".xsl";

			StringWriter sw = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(sw);
			writer.Formatting = Formatting.Indented;
			string filepath = Path.Combine(NavigationHelper.ReportFolderForUser, _summaryInvoice.FileName + ".html");
			// File.Create replaces any earlier file of the same name, so generating the same
			// report again overwrites it.
			FileStream fs = File.Create(filepath);

			WriteHeaderInfo(writer);
			// WriteInvoice reads the Customers, Categories and ExpensesLogInfo tables of this data
			// set and walks its CustProjects, ProjTasks and TaskEntry relations.
			WriteInvoice(writer, _invoiceUtils.CreateDataSetWithInfo(_summaryInvoice), _summaryInvoice.From, _summaryInvoice.To);
			if (SecurityManager.IsProVersion())
				PrintLogo(writer);
			// Closes the Report root that WriteHeaderInfo left open, which is why PrintLogo's
			// elements have to be written before this line.
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();

			ReportHelper.Instance.InvoiceID = _summaryInvoice.InvoiceNumber;

			XslCompiledTransform transform = new XslCompiledTransform();
			transform.Load(xslPath);
			// The in-memory XML is read back as the transform's input, and the HTML goes out as
			// UTF-16 (Encoding.Unicode) into the file created above.
			transform.Transform(new XmlTextReader(new StringReader(sw.ToString())), new XmlTextWriter(fs, System.Text.Encoding.Unicode));
			fs.Close();
			return filepath;
		}

		/// <summary>
		/// The report header (the invoice's own header text, else the layout's) and footer lines,
		/// with the logo where the layout places it.
		/// </summary>
		private void PrintLogo(XmlTextWriter writer)
		{
			string[] places = { "header", "footer" };
			string[] texts = { _header == string.Empty ? ReportSettings.Default.Header : _header, ReportSettings.Default.Footer };
			string[] aligns = { ReportSettings.Default.HeaderAlign, ReportSettings.Default.FooterAlign };
			for (int i = 0; i < 2; i++)
			{
				writer.WriteStartElement("report" + places[i]);
				writer.WriteElementString("align", aligns[i]);
				// Dropping carriage returns first makes both "\r\n" and "\n" line breaks work, so
				// "Acme\r\nMain St" gives two line elements.
				foreach (string line in texts[i].Replace("\r", "").Split('\n'))
					writer.WriteElementString("line", line);
				if (ReportSettings.Default.LogoPath != null && ReportSettings.Default.LogoPath.Length > 0 &&
					ReportSettings.Default.LogoPlace.Equals(places[i]))
				{
					writer.WriteStartElement("image");
					writer.WriteElementString("path", i == 0 ? "file:///" + ReportSettings.Default.LogoPath : Path.GetFileName(ReportSettings.Default.LogoPath));
					writer.WriteElementString("align", ReportSettings.Default.LogoAlign);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Starts the document and the Report root; it closes HeaderInfo but not the root.
		/// </summary>
		private void WriteHeaderInfo(XmlTextWriter writer)
		{
			writer.WriteStartDocument();
			writer.WriteStartElement("Report");
			writer.WriteAttributeString("Type", GetString("ReportTypeSI"));
			writer.WriteStartElement("HeaderInfo");
			writer.WriteElementString("AllowedUsers", _summaryInvoice.AllowedUsers);
			writer.WriteElementString("TimeRange", _summaryInvoice.DateRange.ToString());
			writer.WriteStartElement("Companies");
			foreach (Customer cust in _summaryInvoice.GetAllCustomers())
				writer.WriteElementString("Company", cust.CompanyName);
			writer.WriteEndElement();
			writer.WriteStartElement("Projects");
			foreach (Project proj in _summaryInvoice.GetAllProjects())
				writer.WriteElementString("Project", proj.Name);
			writer.WriteEndElement();
			writer.WriteStartElement("Tasks");
			foreach (Task task in _summaryInvoice.GetAllTasks())
				writer.WriteElementString("Task", task.Title);
			writer.WriteEndElement();
			writer.WriteElementString("GroupBy", _summaryInvoice.Group.ToString());
			// A tax of 7.5 is written as "7.5%", in the current culture's number format.
			writer.WriteElementString("Tax", _summaryInvoice.Tax.ToString() + "%");
			if (!string.IsNullOrEmpty(_summaryInvoice.Terms))
				writer.WriteElementString("Terms", _summaryInvoice.Terms);
			writer.WriteElementString("InvoiceNumber", _summaryInvoice.InvoiceNumber.ToString());
			writer.WriteStartElement("Date");
			writer.WriteElementString("From", _summaryInvoice.From.ToShortDateString());
			writer.WriteElementString("To", _summaryInvoice.To.ToShortDateString());
			writer.WriteEndElement();
			writer.WriteElementString("CurrentDate", DateTime.Now.ToString("MMMM dd, yyyy"));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Adds up three totals over all customers: taxable time, non-taxable time and expenses.
		/// All three are handed to CalculateAndWriteBillInfo at the end.
		/// </summary>
		private void WriteInvoice(XmlTextWriter writer, DataSet ds, DateTime from, DateTime to)
		{
			decimal totalWithTax = 0;
			decimal totalWithoutTax = 0;
			decimal totalExpenses = 0;

			foreach (DataRow drCustomer in ds.Tables["Customers"].Rows)
			{
				writer.WriteStartElement("Customer");
				foreach (string column in new string[] { "CompanyName", "Address", "Country", "Phone1", "Fax" })
				{
					string value = drCustomer[column] as string;
					if (!string.IsNullOrEmpty(value))
						writer.WriteElementString(column == "CompanyName" ? "Name" : column == "Phone1" ? "Phone" : column, value);
				}
				int customerID = (int)drCustomer["CustomerID"];
				if (_summaryInvoice.IsIncludeGeneralCustomerExpenses)
					totalExpenses += WriteExpenses(writer, "CustomerExpenses", ds, string.Format("ProjectID is null and TaskID is null and CustomerID = {0}", customerID), from, to);

				foreach (DataRow drProject in drCustomer.GetChildRows("CustProjects"))
				{
					int projectID = (int)drProject["ProjectID"];
					writer.WriteStartElement("Project");
					writer.WriteAttributeString("Name", (string)drProject["ProjectName"]);
					if (_summaryInvoice.IsIncludeProjectExpenses)
						totalExpenses += WriteExpenses(writer, "ProjectExpenses", ds, string.Format("TaskID is null and CustomerID = {0} and ProjectID = {1}", customerID, projectID), from, to);
					if (_summaryInvoice.IsIncludeTaskExpenses)
						totalExpenses += WriteExpenses(writer, "TaskExpenses", ds, string.Format("TaskID is not null and ProjectID = {0}", projectID), from, to);

					// Billable entries of the project's tasks summed into groups, in first-seen
					// order (by day: in date order).
					ArrayList keys = new ArrayList();
					Hashtable hours = new Hashtable();
					Hashtable amounts = new Hashtable();
					TimeStorage projectHours = new TimeStorage();
					decimal projectAmount = 0;
					foreach (DataRow drTask in drProject.GetChildRows("ProjTasks"))
					{
						foreach (DataRow drEntry in drTask.GetChildRows("TaskEntry"))
						{
							ReportTimeEntryRow entry = new ReportTimeEntryRow(drEntry, _billingService, _durationRoundService);
							// Non-billable entries add nothing to any group, subtotal or total.
							if (!entry.Billable)
								continue;
							string key = GroupName(ds, drTask, entry);
							if (!keys.Contains(key))
							{
								keys.Add(key);
								hours[key] = new TimeStorage();
								// The zero is stored as a boxed decimal (0m) so that the (decimal)
								// unboxing cast below works; a boxed int 0 would throw there.
								amounts[key] = 0m;
							}
							decimal amount = entry.CalcuateAmount();
							hours[key] = (TimeStorage)hours[key] + entry.TimeStorage.BillableHours;
							amounts[key] = (decimal)amounts[key] + amount;
							projectHours += entry.TimeStorage.BillableHours;
							projectAmount += amount;
							// Each amount counts once, toward either the taxed or the untaxed
							// total, depending on the entry.
							if (entry.Taxable)
								totalWithTax += amount;
							else
								totalWithoutTax += amount;
						}
					}
					if (_summaryInvoice.Group == GroupSI.Day)
						keys.Sort(new DateKeyComparer());
					foreach (string key in keys)
					{
						// Days are written as Date elements with a Value attribute; the other
						// groups use the group's name as the element name and carry a Name
						// attribute.
						writer.WriteStartElement(_summaryInvoice.Group == GroupSI.Day ? "Date" : _summaryInvoice.Group.ToString());
						writer.WriteAttributeString(_summaryInvoice.Group == GroupSI.Day ? "Value" : "Name", key);
						writer.WriteAttributeString("Hours", hours[key].ToString());
						// "c" formats the amount as currency in the current culture.
						writer.WriteAttributeString("Amount", ((decimal)amounts[key]).ToString("c"));
						writer.WriteEndElement();
					}
					writer.WriteStartElement("SubTotal");
					writer.WriteAttributeString("Hours", projectHours.ToString());
					writer.WriteAttributeString("Amount", projectAmount.ToString("c"));
					writer.WriteEndElement();
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			_invoiceUtils.CalculateAndWriteBillInfo(writer, _summaryInvoice, totalWithTax, totalWithoutTax, totalExpenses);
		}

		/// <summary>
		/// Gives the entry's group key: the task title, the entry's short date, or the task's
		/// category name. A category that is not found gives the empty string, so all such tasks
		/// share one group.
		/// </summary>
		private string GroupName(DataSet ds, DataRow drTask, ReportTimeEntryRow entry)
		{
			if (_summaryInvoice.Group == GroupSI.Task)
				return (string)drTask["Title"];
			if (_summaryInvoice.Group == GroupSI.Day)
				return entry.EntryDate.ToShortDateString();
			DataRow[] category = ds.Tables["Categories"].Select(string.Format("CategoryID = {0}", drTask["CategoryID"]));
			return category.Length > 0 ? (string)category[0]["CategoryName"] : string.Empty;
		}

		/// <summary>
		/// Writes each billable expense the filter selects in the range (not invoiced, or of this
		/// invoice when it is invoiced already) and marks it for invoicing; returns their sum.
		/// </summary>
		private decimal WriteExpenses(XmlTextWriter writer, string element, DataSet ds, string filter, DateTime from, DateTime to)
		{
			// Both ends of the range are inclusive. The dates go inside #…# as DataTable.Select
			// date literals.
			filter += string.Format(" and EntryDate >= #{0}# and EntryDate <= #{1}# and Billable = true", from.ToString("MM.dd.yyyy"), to.ToString("MM.dd.yyyy"));
			// An invoice that was already issued shows only the expenses recorded against its own
			// number; otherwise only expenses not yet invoiced are shown.
			filter += _summaryInvoice.IsReportInvoiced ? string.Format(" and InvoiceID = {0}", _summaryInvoice.InvoiceNumber) : " and Invoiced = false";
			decimal sum = 0;
			foreach (DataRow expense in ds.Tables["ExpensesLogInfo"].Select(filter, "EntryDate ASC"))
			{
				// Each written expense's ID is collected on ReportHelper's shared list of expenses
				// to mark as invoiced.
				ReportHelper.Instance.ExpensesToInvoiced.Add(expense["ExpenseLogID"]);
				decimal amount = _billingService.CalculateCost(Convert.ToDecimal(expense["Quantity"]), Convert.ToDecimal(expense["Cost"]));
				writer.WriteStartElement(element);
				writer.WriteAttributeString("Value", ((DateTime)expense["EntryDate"]).ToShortDateString());
				writer.WriteElementString("Description", expense["Description"] as string ?? string.Empty);
				writer.WriteElementString("Amount", amount.ToString("c"));
				writer.WriteEndElement();
				sum += amount;
			}
			return sum;
		}

		private class DateKeyComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				// Parses with the current culture, the same culture GroupName's ToShortDateString
				// used, so the keys read back as dates.
				return DateTime.Parse((string)x).CompareTo(DateTime.Parse((string)y));
			}
		}

		private string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetReportString(name);
		}
	}
}
