/*
 * Entity for one CustomItems row: a reusable item with a name, a description, a unit cost, a
 * quantity and a taxable flag. Its key property ItemId maps to column ID and shares _itemId with
 * the overridden ID. Cost and Qty are Decimal, so fractional quantities round-trip without
 * floating-point rounding.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// An invoice item kept for reuse: one row of CustomItems.
	/// </summary>
	[TableMapping("CustomItems")]
	public class CustomItem : Entity
	{
		private Int32 _itemId;

		#region Public Properties

		[PrimaryKeyMapping("ID")]
		public Int32 ItemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}

		[SimpleFieldMapping("ItemName")]
		public String ItemName { get; set; }

		[SimpleFieldMapping("Description")]
		public String Description { get; set; }

		[SimpleFieldMapping("Cost")]
		public Decimal Cost { get; set; }

		[SimpleFieldMapping("Qty")]
		public Decimal Qty { get; set; }

		[SimpleFieldMapping("Taxable")]
		public Boolean Taxable { get; set; }

		#endregion

		#region GetAsDomainObject
		public IDomainObject GetAsDomainObject()
		{
			return this as IDomainObject;
		}
		#endregion

		#region ID Definition
		public override object ID
		{
			get { return _itemId; }
			// A value that is not a boxed Int32 throws on this cast.
			set { _itemId = (Int32)value; }
		}
		#endregion
	}
}
