/*
 * Entity for one TT_Categories row, tying a category name to a project through ProjectID;
 * CategoryID and the overridden ID share _categoryID, so the primary key set through either is the
 * one the mapping sees.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A project's category: one row of TT_Categories.
	/// </summary>
	[TableMapping("TT_Categories")]
	public class Category : Entity
	{
		private Int32 _categoryID;

		#region Public Properties

		[PrimaryKeyMapping("CategoryID")]
		public Int32 CategoryID
		{
			get { return _categoryID; }
			set { _categoryID = value; }
		}

		[SimpleFieldMapping("ProjectID")]
		public Int32 ProjectID { get; set; }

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
			// Only a boxed Int32 passes this unboxing cast; any other type throws
			// InvalidCastException.
			set { _categoryID = (Int32)value; }
		}
		#endregion
	}
}
