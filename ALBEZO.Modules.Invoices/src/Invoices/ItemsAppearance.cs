/*
 * Describes how invoice items are laid out: a detailed appearance with one switch per column, or a
 * summary appearance grouped by a GroupBy. Each subclass reports its kind through AppearanceType.
 * Validate accepts an appearance only when at least one column or grouping is switched on.
 */
namespace ALBEZO.Modules.Invoices
{
	public enum ItemsAppearanceType
	{
		SummaryInvoice,
		DetailedInvoice,
		None
	}

	public class DetailedItemsAppearance : ItemsAppearance
	{
		#region  - Properties -

		public bool IsEntryDateIncluded
		{
			get {return _isEntryDateIncluded;}
			set {_isEntryDateIncluded = value;}
		}

		public bool IsProjectNameIncluded
		{
			get {return _isProjectNameIncluded;}
			set {_isProjectNameIncluded = value;}
		}

		public bool IsTaskNameIncluded
		{
			get { return _isTaskNameIncluded; }
			set { _isTaskNameIncluded = value; }
		}

		/// <summary>
		/// Backed by _isUserNameIncluded, the one column that starts switched off.
		/// </summary>
		public bool IsIncludeUserColumn
		{
			get {return _isUserNameIncluded;}
			set {_isUserNameIncluded = value;}
		}

		public bool IsTimeEntryDescIncluded
		{
			get {return _isTimeEntryDescIncluded;}
			set {_isTimeEntryDescIncluded = value;}
		}

		public override ItemsAppearanceType AppearanceType
		{
			get { return ItemsAppearanceType.DetailedInvoice; }
		}
		#endregion
		#region - Data -

		/// <summary>
		/// With these defaults every column except the user name is on, so a newly created detailed
		/// appearance passes Validate.
		/// </summary>
		private bool _isTimeEntryDescIncluded = true;
		private bool _isUserNameIncluded = false;
		private bool _isTaskNameIncluded = true;
		private bool _isProjectNameIncluded = true;
		private bool _isEntryDateIncluded = true;
		#endregion

		#region - Check Data -

		public override bool Validate()
		{
			return _isTimeEntryDescIncluded || _isUserNameIncluded ||
				_isTaskNameIncluded || _isProjectNameIncluded || _isEntryDateIncluded;
		}
		#endregion
	}

	public class SummaryItemsAppearance : ItemsAppearance
	{
		#region - Properties -

		public GroupBy GroupBy
		{
			get {return _group;}
			set {_group = value;}
		}

		public override ItemsAppearanceType AppearanceType
		{
			get {return ItemsAppearanceType.SummaryInvoice;}
		}
		#endregion

		#region  - Data -

		private GroupBy _group;

		#endregion

		#region  - Check Data -

		/// <summary>
		/// Fails only when none of the four grouping flags is set; for example, a GroupBy with just
		/// TaskName set passes.
		/// </summary>
		public override bool Validate()
		{
			return _group.EntryDate || _group.ProjectName || _group.TaskName || _group.UserName;
		}
		#endregion
	}
}
