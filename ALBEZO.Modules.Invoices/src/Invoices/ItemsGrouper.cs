using System.Collections.Generic;

namespace ALBEZO.Modules.Invoices
{
	/// <summary>
	/// Builds an invoice's item lines from its source items.
	/// </summary>
	public abstract class ItemsGrouper
	{
		private readonly List<ItemView> _itemViews = new List<ItemView>();

		/// <summary>
		/// The lines built so far.
		/// </summary>
		protected List<ItemView> ItemViews
		{
			get { return _itemViews; }
		}

		public abstract List<ItemView> Group();
	}
}
