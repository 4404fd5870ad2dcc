/*
 * Builds an invoice's report data from an InvoiceMetaData as a ReportDataGenerator. It supplies a
 * time-log table and an expenses table, declares no relations between them, and fills each table
 * only when the metadata asks for it. The tables are created in CreateTable and kept in fields,
 * and only CreateTable assigns those fields. FillTables therefore depends on CreateTable having
 * run first on the same instance.
 */
using System.Data;
using ALBEZO.Controls;
using ALBEZO.Reports.Common;

namespace ALBEZO.Modules.Invoices
{
	/// <summary>
	/// Summary description for InvoiceDataGenerator.
	/// </summary>
	internal class InvoiceDataGenerator : ReportDataGenerator
	{
		private InvoiceMetaData _metaData = null;
		private TimeLogInfo _tableTimelogs;
		private ExpensesInfo _tableExpenses;

		public InvoiceDataGenerator(InvoiceMetaData metaData)
		{
			_metaData = metaData;
		}

		/// <summary>
		/// Creates DataTables for DataSet
		/// </summary>
		/// <returns>Created DataTables</returns>
		protected override DataTable[] CreateTable()
		{
            _tableTimelogs = new TimeLogInfo();
            _tableExpenses = new ExpensesInfo();
			return new DataTable[] {_tableTimelogs, _tableExpenses};
		}

		/// <summary>
		/// Defines relations
		/// </summary>
		/// <returns>Relations</returns>
		protected override DataRelation[] CreateRelations()
		{
			//No relation
			return null;
		}

		/// <summary>
		/// Fill the tables with the necessary data
		/// </summary>
		protected override void FillTables()
		{
			// Both fills use the metadata's date range, allowed users and approved-only flag. The
			// expenses fill also receives the customer looked up by CustomerID and the full
			// project list.
			if (_metaData.IncludeTimeLog)
            {
                _tableTimelogs.Fill(
                    _metaData.GetAllTasks(),
                    _metaData.From,
                    _metaData.To,
                    _metaData.AllowedUsers,
                    _metaData.LoadOnlyApprovedData);
            }
			
            if (_metaData.IncludeExpenses)
            {
                _tableExpenses.Fill(
                    EntityHelper.GetCustomer(_metaData.CustomerID),
                    _metaData.GetAllProjects(),
                    _metaData.GetAllTasks(),
                    _metaData.From,
                    _metaData.To,
                    _metaData.AllowedUsers,
                    _metaData.LoadOnlyApprovedData);
            }

			if (_metaData.IncludeInvenroty)
            {
            }
		}
	}
}
