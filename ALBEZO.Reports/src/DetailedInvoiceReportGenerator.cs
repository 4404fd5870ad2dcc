#if DEBUG
#define DEBUG_REPORT
#endif
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using System.Diagnostics;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Common;
using ALBEZO.Math;
using ALBEZO.Math.Interfaces;
using ALBEZO.Localization;
using ALBEZO.Common.Security;
using ALBEZO.Common.Properties;


namespace ALBEZO.Reports
{
	public class DetailedInvoiceReportGenerator:
		IReportGenerator
	{
		private DetailedInvoice _detailedInvoice;
		private IBillingService _billingService;
		private IDurationRoundService _durationRoundService;

		private IBillingService BillingService
		{
			get { return _billingService; }
			set { _billingService = value; }
		}

		private IDurationRoundService DurationRoundService
		{
			get { return _durationRoundService; }
			set { _durationRoundService = value; }
		}

		private string _header = String.Empty;

        #region Variables
        private InvoiceUtilities _invoiceUtils = new InvoiceUtilities();
        #endregion Variables

        public DetailedInvoiceReportGenerator()
		{
			BillingService = new ALBEZO.Math.BillingService();
			DurationRoundService = new ALBEZO.Math.DurationRoundService();
		}

		public string GenerateReport(Report report)
		{
			_header = report.InvoiceHeader;

#if DEBUG_REPORT
			Debug.Assert(report is DetailedInvoice, "DetailedInvoiceReportGenerator : current report is not a summary invoice report");
#endif
			
			_detailedInvoice = report as DetailedInvoice;
			string XslPath = NavigationHelper.WorkingFolder + @"\reports\xslt\DetailedInvoice.xsl";

            StringWriter sw = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            string filepath = Path.Combine(NavigationHelper.ReportFolderForUser, _detailedInvoice.FileName + ".html");

            FileStream fs = File.Create(filepath);

            writer.Formatting = Formatting.Indented;
            DateTime range = _detailedInvoice.From;
            DateTime range2 = _detailedInvoice.To;

            WriteHeaderInfo(writer);

            DataSet ds = CreateDataSetWithInfo();
            GroupByDay(writer, ds, range, range2);

            if( SecurityManager.IsProVersion() )
            	printLogo( writer );
                
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
            
            ReportHelper.Instance.InvoiceID = _detailedInvoice.InvoiceNumber;

            XslCompiledTransform transform = new XslCompiledTransform();
            XmlReader reader = new XmlTextReader(new StringReader(sw.ToString()));
            transform.Load( XslPath );
            transform.Transform( reader, new XmlTextWriter(fs, System.Text.Encoding.Unicode));
            fs.Close();
            return filepath;
		}
		
		private void printLogo( XmlTextWriter writer )
 		{
 			writer.WriteStartElement( "reportheader" );
 				writer.WriteStartElement( "align" );
 					writer.WriteString( ReportSettings.Default.HeaderAlign );
 				writer.WriteEndElement();
 				
 				string[] ss;
				if( _header == string.Empty )
				{
 					ss = ReportSettings.Default.Header.Replace( "\r", "" ).Split('\n');
 				}
 				else
 				{
 					ss = _header.Replace("\r", "").Split( '\n' );
 				}
 				
 				foreach( string s in ss )
 				{
 					writer.WriteStartElement( "line" );
 						writer.WriteString( s );
 					writer.WriteEndElement();
 				}
 				
 				if( ReportSettings.Default.LogoPath != null &&
 					ReportSettings.Default.LogoPath.Length > 0 &&
 					ReportSettings.Default.LogoPlace.Equals("header") )
 					
 				{
 					writer.WriteStartElement( "image" );
 						writer.WriteStartElement( "path" );
 							writer.WriteString( "file:///" + ReportSettings.Default.LogoPath );
 						writer.WriteEndElement();
 						writer.WriteStartElement( "align" );
 							writer.WriteString( ReportSettings.Default.LogoAlign );
 						writer.WriteEndElement();
 					writer.WriteEndElement();
 				}
 			writer.WriteEndElement();
 			
 			writer.WriteStartElement( "reportfooter" );
 				writer.WriteStartElement( "align" );
 					writer.WriteString( ReportSettings.Default.FooterAlign );
 				writer.WriteEndElement();
 				
 				ss = ReportSettings.Default.Footer.Replace( "\r", "" ).Split( '\n' );
 				foreach( string s in ss )
 				{
 					writer.WriteStartElement( "line" );
 						writer.WriteString( s );
 					writer.WriteEndElement();
 				}
 				
 				if( ReportSettings.Default.LogoPath != null &&
 					ReportSettings.Default.LogoPath.Length > 0 &&
 					ReportSettings.Default.LogoPlace.Equals("footer") )
 					
 				{
 					writer.WriteStartElement( "image" );
 						writer.WriteStartElement( "path" );
                            writer.WriteString(Path.GetFileName(ReportSettings.Default.LogoPath));
 						writer.WriteEndElement();
 						writer.WriteStartElement( "align" );
 							writer.WriteString( ReportSettings.Default.LogoAlign );
 						writer.WriteEndElement();
 					writer.WriteEndElement();
 				}
 			writer.WriteEndElement();
 		}


		private void WriteHeaderInfo( XmlTextWriter writer )
		{
			writer.WriteStartDocument();

			string style	= "type='text/xsl' href='../xslt/DetailedInvoice.xsl'";
			
			writer.WriteProcessingInstruction( "xml-stylesheet", style );
			writer.WriteStartElement( "Report" );
			writer.WriteAttributeString("Type", this.GetString("ReportTypeDI"));
			writer.WriteStartElement( "HeaderInfo" );

			writer.WriteElementString( "IsTimeIncluded", _detailedInvoice.IsTimeIncluded.ToString().ToLower() );

            writer.WriteElementString( "AllowedUsers", _detailedInvoice.AllowedUsers );
            writer.WriteElementString( "TimeRange", _detailedInvoice.DateRange.ToString() );
            writer.WriteStartElement("Companies");
            foreach(Customer cust in _detailedInvoice.GetAllCustomers())
            {
                writer.WriteElementString("Company", cust.CompanyName);    
            }
            writer.WriteEndElement();

            writer.WriteStartElement("Projects");
            foreach (Project proj in _detailedInvoice.GetAllProjects())
            {
                writer.WriteElementString("Project", proj.Name);
            }
            writer.WriteEndElement();
            
            writer.WriteStartElement("Tasks");
            foreach (Task task in _detailedInvoice.GetAllTasks())
            {
                writer.WriteElementString("Task",task.Title);
            }
            writer.WriteEndElement();
	    
	    if( _detailedInvoice.IsTimeEntryDescIncluded )
		    writer.WriteElementString( "DetailedDescription", "yes");
	    else
		writer.WriteElementString( "DetailedDescription", "no" );

            if (_detailedInvoice.Tax.ToString() != "")
	        {
                writer.WriteElementString( "Tax", _detailedInvoice.Tax.ToString() + "%" );
	        }
	        else
	        {
		        writer.WriteElementString( "Tax", "no" );
	        }

			if (_detailedInvoice.Terms != string.Empty)
			{
				writer.WriteElementString("Terms", _detailedInvoice.Terms);
			}

            writer.WriteElementString("IsCustExpIncluded", _detailedInvoice.IsIncludeGeneralCustomerExpenses.ToString());
            writer.WriteElementString("IsPrjExpIncluded", _detailedInvoice.IsIncludeProjectExpenses.ToString());
            writer.WriteElementString("IsTaskExpIncluded", _detailedInvoice.IsIncludeTaskExpenses.ToString());

            writer.WriteElementString("IsUserIncluded", _detailedInvoice.IsIncludeUserColumn.ToString().ToLower());

            writer.WriteElementString( "InvoiceNumber", _detailedInvoice.InvoiceNumber == null ? string.Empty : _detailedInvoice.InvoiceNumber.ToString() );

			writer.WriteStartElement( "Date" );
				writer.WriteElementString( "From", _detailedInvoice.From.ToShortDateString() );
				writer.WriteElementString( "To", _detailedInvoice.To.ToShortDateString() );
			writer.WriteEndElement();

			string   dt				= DateTime.Now.ToString("MMMM dd, yyyy"); 
					
			writer.WriteElementString( "CurrentDate", dt );
			writer.WriteEndElement();
		}

		private string GetString( string name )
		{
			return GlobalizatorRegisrty.Globalizator.GetReportString( name );
		}

		private DataSet CreateDataSetWithInfo()
		{
		    return _invoiceUtils.CreateDataSetWithInfo(_detailedInvoice);
		}

		private void GroupByDay(XmlTextWriter writer, DataSet ds, DateTime from, DateTime to)
		{
			TimeStorage		currProjectBillableHrs = new TimeStorage();
			double					currCustomerSubTotal = 0;
			double					currProjectSubTotal	 = 0;
			double					currTaskSubTotal	 = 0;
			double					totalAmoung = 0;
			decimal					totalwithtax = 0;
			decimal					totalwitouttax = 0;
			
			foreach( DataRow drCustomer in ds.Tables["Customers"].Rows )
			{
				if( drCustomer != ds.Tables["Customers"].Rows[0] ) writer.WriteEndElement();
				WriteCustomerInfo( writer, drCustomer );

                if (_detailedInvoice.IsIncludeGeneralCustomerExpenses)
                {
                    DataRow[] expensesDr;
                    if (GetCustomerExpensesForDateRange((int)drCustomer["CustomerID"], ds.Tables["ExpensesLogInfo"], from, to, out expensesDr))
                    {
                        foreach (DataRow expenseDr in expensesDr)
                        {
                            ReportHelper.Instance.ExpensesToInvoiced.Add(expenseDr["ExpenseLogID"]);

                            writer.WriteStartElement("Date");
                            writer.WriteAttributeString("Value", ((DateTime)expenseDr["EntryDate"]).ToShortDateString());
                            writer.WriteElementString("Description", (string)expenseDr["Description"]);
                            double exprAmount = Convert.ToDouble(BillingService.CalculateCost(
                                                                        Convert.ToDecimal(expenseDr["Quantity"]),
                                                                        Convert.ToDecimal(expenseDr["Cost"])));
                            
                            writer.WriteElementString("Amount", exprAmount.ToString("c"));
                            if (_detailedInvoice.IsIncludeUserColumn)
                            {
                                writer.WriteElementString("UserName", (string)expenseDr["UserName"]);
                            }
                            writer.WriteEndElement();
                            currCustomerSubTotal += exprAmount;
                        }

                        writer.WriteStartElement("SubTotal");
                        writer.WriteAttributeString("Amount", currCustomerSubTotal.ToString("c"));
                        writer.WriteEndElement();

                        totalAmoung += Convert.ToDouble(currCustomerSubTotal);
                    }
                    currCustomerSubTotal = 0;
                }

				foreach( DataRow drProject in  drCustomer.GetChildRows("CustProjects"))
				{
                    string prjName = (string) drProject["ProjectName"];
                    writer.WriteStartElement("Project");
                    writer.WriteAttributeString("Name", prjName);

                    if (_detailedInvoice.IsIncludeProjectExpenses)
                    {
                        DataRow[] prjExpensesDr;
                        if (GetProjectExpensesForDateRange((int)drCustomer["CustomerID"], (int)drProject["ProjectID"], ds.Tables["ExpensesLogInfo"], from, to, out prjExpensesDr))
                        {

                            foreach (DataRow prjExprDr in prjExpensesDr)
                            {
                                ReportHelper.Instance.ExpensesToInvoiced.Add(prjExprDr["ExpenseLogID"]);
                                writer.WriteStartElement("DateExp");
                                writer.WriteAttributeString("Value", ((DateTime)prjExprDr["EntryDate"]).ToShortDateString());
                                writer.WriteElementString("Description", (string)prjExprDr["Description"]);
                                double exprAmount = Convert.ToDouble(BillingService.CalculateCost(
                                                                            Convert.ToDecimal(prjExprDr["Quantity"]),
                                                                            Convert.ToDecimal(prjExprDr["Cost"])));
                                writer.WriteElementString("Amount", exprAmount.ToString("c"));
                                if (_detailedInvoice.IsIncludeUserColumn)
                                {
                                    writer.WriteElementString("UserName", (string)prjExprDr["UserName"]);
                                }
                                writer.WriteEndElement();
                                currProjectSubTotal += exprAmount;
                            }

                            writer.WriteStartElement("PrjSubTotal");
                            writer.WriteAttributeString("Amount", currProjectSubTotal.ToString("c"));
                            writer.WriteEndElement();

                            totalAmoung += Convert.ToDouble(currProjectSubTotal);
                        }
                        currProjectSubTotal = 0;
                    }

                    if (_detailedInvoice.IsIncludeTaskExpenses)
                    {
                        DataRow[] taskExpensesDr;
                        if (GetTaskExpensesForDateRange((int)drProject["ProjectID"], ds.Tables["ExpensesLogInfo"], from, to, out taskExpensesDr))
                        {

                            foreach (DataRow taskExprDr in taskExpensesDr)
                            {
                                ReportHelper.Instance.ExpensesToInvoiced.Add(taskExprDr["ExpenseLogID"]);
                                writer.WriteStartElement("DateTaskExp");
                                writer.WriteAttributeString("Value", ((DateTime)taskExprDr["EntryDate"]).ToShortDateString());
                                string taskName = (string)taskExprDr["Task"];
                                writer.WriteElementString("TaskTitle", taskName);
                                writer.WriteElementString("Description", (string)taskExprDr["Description"]);
                                double exprAmount = Convert.ToDouble(BillingService.CalculateCost(
                                                                            Convert.ToDecimal(taskExprDr["Quantity"]),
                                                                            Convert.ToDecimal(taskExprDr["Cost"])));
                                writer.WriteElementString("Amount", exprAmount.ToString("c"));
                                if (_detailedInvoice.IsIncludeUserColumn)
                                {
                                    writer.WriteElementString("UserName", (string)taskExprDr["UserName"]);
                                }
                                writer.WriteEndElement();
                                currTaskSubTotal += exprAmount;
                            }

                            writer.WriteStartElement("TaskSubTotal");
                            writer.WriteAttributeString("Amount", currTaskSubTotal.ToString("c"));
                            writer.WriteEndElement();

                            totalAmoung += Convert.ToDouble(currTaskSubTotal);
                        }
                        currTaskSubTotal = 0;
                    }
                    
					decimal prjAmt = 0;
					foreach( DataRow drTimeEntryRow in drProject.GetChildRows("ProjectEntry") )
					{
						ReportTimeEntryRow		reportTimeEntry = 
							new ReportTimeEntryRow(drTimeEntryRow, BillingService, DurationRoundService);
													
						if( reportTimeEntry.Billable ) // include only billable entries
						{
							writer.WriteStartElement( "Date" );
							writer.WriteAttributeString( "Value", reportTimeEntry.EntryDate.ToShortDateString() );
							writer.WriteElementString( "Task", reportTimeEntry.TaskName );

							//	if detailed description need included
							if( _detailedInvoice.IsTimeEntryDescIncluded )
							{
								writer.WriteElementString( "Description", reportTimeEntry.Description );
							}
							
							writer.WriteElementString( "Rate", reportTimeEntry.Rate );
							writer.WriteElementString( "Hours", reportTimeEntry.Hrs );


							decimal amount = reportTimeEntry.CalcuateAmount();
                            string taxadd = reportTimeEntry.Taxable && ReportSettings.Default.MarkTaxable ? 
							    string.Format("{0:f2}T",amount) : amount.ToString("f2");

							writer.WriteElementString( "Amount", taxadd );
	
							if( _detailedInvoice.IsIncludeUserColumn )
							{
								writer.WriteElementString( "UserName", reportTimeEntry.UserName );
							}
							writer.WriteEndElement();

							if( reportTimeEntry.Taxable )
								totalwithtax += amount;
							else
								totalwitouttax += amount;

							prjAmt += amount;
							currProjectBillableHrs += reportTimeEntry.TimeStorage.BillableHours;
						}
					}

					writer.WriteStartElement( "SubTotal" );
						writer.WriteAttributeString("Hours", currProjectBillableHrs.ToString());
						writer.WriteAttributeString( "Amount", prjAmt.ToString("c") );
					writer.WriteEndElement();

					currProjectBillableHrs.Clear();

					writer.WriteEndElement();
				}
			}

            _invoiceUtils.CalculateAndWriteBillInfo(writer, _detailedInvoice, totalwithtax, totalwitouttax, Convert.ToDecimal(totalAmoung));

			writer.WriteEndElement();
		}

		private void WriteCustomerInfo(XmlTextWriter writer, DataRow dr)
		{
			string companyName	= (string)dr[ "CompanyName" ];
			string address		= (string)dr[ "Address" ];
			string  country		= (string)(dr[ "Country" ]);
			string  phoneNumber	= (string)dr[ "Phone1" ];
			string  faxNumber	= (string)dr[ "Fax" ];

			writer.WriteStartElement("Customer");
			if( companyName != string.Empty )
			{
				writer.WriteElementString( "Name", companyName );
			}
			if( address != string.Empty )
			{
				writer.WriteElementString( "Address", address );
			}
			if( country != string.Empty )
			{
				writer.WriteElementString( "Country", country );
			}
			if( phoneNumber != string.Empty )
			{
				writer.WriteElementString( "Phone", phoneNumber );
			}
			if( faxNumber != string.Empty )
			{
				writer.WriteElementString( "Fax", faxNumber );
			}
		}

        private bool GetCustomerExpensesForDateRange(int customerID, DataTable expensesLogInfo, DateTime from, DateTime to, out DataRow[] result)
        {
            string selectStr;
            if (!_detailedInvoice.IsReportInvoiced)
            {
                selectStr = string.Format("ProjectID is null and TaskID is null and CustomerID ={0} and EntryDate >=#{1}# and EntryDate <= #{2}# and Invoiced=false and Billable = true", 
                                            customerID, from.ToString("MM.dd.yyyy"), to.ToString("MM.dd.yyyy"));
            }
            else
            {
                selectStr = string.Format("ProjectID is null and TaskID is null and CustomerID ={0} and EntryDate >=#{1}# and EntryDate <= #{2}# and InvoiceID={3} and Billable = true",
                                            customerID, from.ToString("MM.dd.yyyy"), to.ToString("MM.dd.yyyy"), _detailedInvoice.InvoiceNumber);
            }
            result = expensesLogInfo.Select(selectStr);
            return (result.Length > 0);
        }

        private bool GetProjectExpensesForDateRange(int customerID, int projectID, DataTable expensesLogInfo, DateTime from, DateTime to, out DataRow[] result)
        {
            string selectStr;
            if (!_detailedInvoice.IsReportInvoiced)
            {
                selectStr = string.Format("TaskID is null and CustomerID ={0} and ProjectID = {1} and EntryDate >= #{2}# and EntryDate <= #{3}# and Invoiced=false and Billable = true",
                                            customerID, projectID, from.ToString("MM.dd.yyyy"), to.ToString("MM.dd.yyyy"));
            }
            else
            {
                selectStr = string.Format("TaskID is null and CustomerID ={0} and ProjectID = {1} and EntryDate >= #{2}# and EntryDate <= #{3}# and InvoiceID={4} and Billable = true",
                                            customerID, projectID, from.ToString("MM.dd.yyyy"), to.ToString("MM.dd.yyyy"), _detailedInvoice.InvoiceNumber);
            }
            
            result = expensesLogInfo.Select(selectStr);

            return (result.Length > 0);
        }

        private bool GetTaskExpensesForDateRange(int projectID, DataTable expensesLogInfo, DateTime from, DateTime to, out DataRow[] result)
        {
            string selectStr;
            if (!_detailedInvoice.IsReportInvoiced)
            {
                selectStr = string.Format("TaskID is not null and ProjectID={0} and EntryDate >= #{1}# and EntryDate <= #{2}# and Invoiced=false and Billable = true",
                                            projectID, from.ToString("MM.dd.yyyy"), to.ToString("MM.dd.yyyy"));
            }
            else
            {
                selectStr = string.Format("TaskID is not null and ProjectID={0} and EntryDate >= #{1}# and EntryDate <= #{2}# and InvoiceID = {3} and Billable = true", projectID, 
                                                from.ToString("MM.dd.yyyy"), to.ToString("MM.dd.yyyy"), _detailedInvoice.InvoiceNumber);
            }

            result = expensesLogInfo.Select(selectStr, "EntryDate ASC");

            return result.Length > 0;
        }
    }
}
