/*
 * Entity for one AlbezoOptions row; Id and the overridden ID share the field _id, so a key set
 * through either is seen by the other. OptionsValue is typed Object and holds whatever the column
 * gives.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A named program option: one row of AlbezoOptions.
	/// </summary>
	[TableMapping("AlbezoOptions")]
	public class AlbezoOptions : Entity
	{
		private Int32 _id;

		#region Public Properties

		[PrimaryKeyMapping("Id")]
		public Int32 Id
		{
			get { return _id; }
			set { _id = value; }
		}

		[SimpleFieldMapping("Name")]
		public String Name { get; set; }

		[SimpleFieldMapping("OptionsValue")]
		public Object OptionsValue { get; set; }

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
			get { return _id; }
			// This unboxing cast accepts only a boxed Int32.
			set { _id = (Int32)value; }
		}
		#endregion
	}
}
