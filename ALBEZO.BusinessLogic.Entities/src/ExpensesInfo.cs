namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// An expense with the names it is shown with; Invoiced is 1 when an invoice holds it.
	/// </summary>
	public class ExpensesInfo : ViewInfo
	{
		public ExpenseEntry Expenses { get; set; }
		public string UserName { get; set; }
		public string TaskName { get; set; }
		public string CustomerName { get; set; }
		public string ProjectName { get; set; }
		public sbyte Invoiced { get; set; }
	}
}
