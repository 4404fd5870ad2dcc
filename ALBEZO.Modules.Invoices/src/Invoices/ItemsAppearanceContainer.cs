using System;
using System.Xml.Serialization;

namespace ALBEZO.Modules.Invoices
{
	/// <summary>
	/// How an invoice groups its time logs into item lines: detailed (one line per log) or
	/// summary (one line per group).
	/// </summary>
	[Serializable]
	public abstract class ItemsAppearance
	{
		public abstract ItemsAppearanceType AppearanceType { get; }

		/// <summary>
		/// True when the settings give at least one column or grouping.
		/// </summary>
		public abstract bool Validate();
	}

	/// <summary>
	/// The fields summary lines are grouped by.
	/// </summary>
	[Serializable]
	public struct GroupBy
	{
		public bool EntryDate;
		public bool ProjectName;
		public bool TaskName;
		public bool UserName;
	}

	/// <summary>
	/// Holds an invoice's items appearance so that either kind is written to and read from the
	/// invoice's ItemsAppearance column.
	/// </summary>
	[Serializable]
	public class ItemsAppearanceContainer
	{
		public ItemsAppearanceContainer()
		{
		}

		public ItemsAppearanceContainer(ItemsAppearance itemsAppearance)
		{
			ItemsAppearance = itemsAppearance;
		}

		[XmlElement(typeof(DetailedItemsAppearance)), XmlElement(typeof(SummaryItemsAppearance))]
		public ItemsAppearance ItemsAppearance { get; set; }
	}
}
