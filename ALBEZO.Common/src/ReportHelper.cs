/*
 * Collects expense log IDs and marks them as invoiced in a single SQL update. Callers fill
 * ExpensesToInvoiced and set InvoiceID, then call Invoiced. Invoiced builds the ID list with
 * BuildIN, runs the update inside a TransactionScope and raises ReportInvoiced.
 */
using System;
using System.Collections;
using System.Text;
using System.Transactions;

using ALBEZO.DataFacade;

namespace ALBEZO.Common
{
	/// <summary>
	/// Summary description for ReportHelper.
	/// </summary>
	public class ReportHelper
	{
		private static ReportHelper _instance;

		private ArrayList expensesToInvoiced;
        public event EventHandler ReportInvoiced;
		//view ,which has been invoked
		private object currentReport;

		private object invoiceID;

		private ReportHelper()
		{
			expensesToInvoiced = new ArrayList ();
		}

		public static ReportHelper Instance
		{
			get 
			{
				if (_instance == null)
				{
					_instance = new ReportHelper ();
				}
				return _instance;
			}
		}
		public ArrayList ExpensesToInvoiced
		{
			get	{	return expensesToInvoiced;	}
		}
		
		public object CurrentReport
		{
			get	{	return currentReport;	}
			set	{	currentReport = value;	}
		}

		public object InvoiceID
		{
			get	{	return invoiceID;	}
			set	{	invoiceID = value;	}
		}

		public void Invoiced ()
		{
			// Nothing runs when the list is empty, so BuildIN never has to produce an empty IN
			// list.
			if (expensesToInvoiced.Count > 0)
			{
			    using (TransactionScope scope = new TransactionScope())
			    {
			        string updateExpenses	= "update TT_ExpensesLog "
									+ String.Format("set Invoiced = true, InvoiceID = {0} ", invoiceID)
									+"where ExpenseLogID "
									+this.BuildIN ();
                    
			        Gateway.DataProvider.ExecuteNonQuery (updateExpenses);
			        if (this.ReportInvoiced != null)
			        {
			            this.ReportInvoiced (this, EventArgs.Empty);
			        }
			        // Complete runs only after the ReportInvoiced handlers return, so an exception
			        // thrown by a handler skips it.
			        scope.Complete();
                }
			}
		}

        /// <summary>
        /// Return users by string like
        /// 1,2,3,
        /// 1,
        /// </summary>
        public static Hashtable GetAllowedUsers(string strUsersID)
        {
            // Example: "1,2,3," splits into "1", "2", "3" and "". The empty part fails TryParse
            // and is skipped, and each ID is stored once as both key and value. A null input
            // throws.
            string[] arrUsersID = strUsersID.Split(',');
            Hashtable htUsersID = new Hashtable();
            foreach (string id in arrUsersID)
            {
                int userID;
                if (int.TryParse(id,out userID))
                {
                    if (!htUsersID.ContainsKey(userID)) htUsersID.Add(userID, userID);                   
                }
            }
            return htUsersID;
        }

		private string BuildIN ()
		{
			StringBuilder row = new StringBuilder ("IN (");			
				
			foreach (int txTaskID in expensesToInvoiced)
			{
				row.Append (txTaskID.ToString()+',');
			}
			// Example: IDs 4 and 7 give "IN (4,7," and dropping the trailing comma gives "IN
			// (4,7)". Every item in the list must be a boxed int, or the foreach cast throws.
			row.Remove (row.Length-1, 1);
			row.Append (')');
			return row.ToString();
		}
	}
}
