using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A category template: one row of TT_NewCategories. Every project gets a TT_Categories copy of
	/// it by name.
	/// </summary>
	[TableMapping("TT_NewCategories")]
	public class NewCategory : SynchronizableEntity
	{
		private Int32 _categoryID;

		#region Public Properties

		[PrimaryKeyMapping("ID")]
		public Int32 CategoryID
		{
			get { return _categoryID; }
			set { _categoryID = value; }
		}

		[SimpleFieldMapping("Name")]
		public String Name { get; set; }

		[SimpleFieldMapping("EPID")]
		public Int32 EPID { get; set; }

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
			get { return _categoryID; }
			set { _categoryID = (Int32)value; }
		}
		#endregion
	}
}
