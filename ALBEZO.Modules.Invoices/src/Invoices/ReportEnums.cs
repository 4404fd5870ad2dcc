namespace ALBEZO.Modules.Invoices
{
	#region - Enums -

	/// <summary>
	/// Invoice statuses
	/// </summary>
	public enum InvoiceStatus
	{
		Paid,
		NotPaid
	}

	/// <summary>
	/// Defines the relationship between the invoices.
	/// </summary>
	public enum InvoiceType
	{
		/// <summary>
		/// All Dependent Invoices
		/// </summary>
		Dependent,
		/// <summary>
		/// All Independent Invoices
		/// </summary>
		Independent
	}

	/// <summary>
	/// Defines the state of the item list
	/// </summary>
	public enum ItemsActionState
	{
		/// <summary>
		/// Need to load data
		/// </summary>
		NeedLoaded,
		/// <summary>
		/// Need to generate data 
		/// </summary>
		NeedGenerated,
		/// <summary>
		/// Updated
		/// </summary>
		Completed
	}

	/// <summary>
	/// Today is last, so adding members before it changes its underlying value.
	/// </summary>
	public enum ReportDateRange
	{
		AllDates,
		SelectedPeriod,
		Yesterday,
		ThisWeek,
		ThisMonth,
		LastWeek,
		LastMonth,
		ThisYear,
		LastYear,
		Today
	}

    public enum ReportType
    {
        SummaryTimeSheet,
        DetailedTimeSheet
    }


	/// <summary>
	/// Marks whether an entry was added automatically or by hand.
	/// </summary>
	public enum TypeAdded
	{
		Auto,
		Manual
	}


    /// <summary>
    /// Enumerator that identifies that type of export type
    /// </summary>
    public enum ExportTypes
    {
        /// <summary>
        /// Export to pdf
        /// </summary>
        PDF,
        /// <summary>
        /// Export to tiff
        /// </summary>
        TIFF,
        /// <summary>
        /// Export to web archieve (mhtml)
        /// </summary>
        WebArchive,
    }

    /// <summary>
    /// The source of an invoice item, as an EntityType value.
    /// </summary>
    public enum TypeSource
    {
        TimeEntry = ALBEZO.Common.EntityType.TimeLog,
        Expense = ALBEZO.Common.EntityType.Expenses
    }

    /// <summary>
    /// The kind of a line of the invoice's totals: a plain line, a tax, or the amount due.
    /// </summary>
    public enum BillingItemType
    {
        Regular,
        TaxItem,
        AmountTotalItem
    }
	#endregion
}
