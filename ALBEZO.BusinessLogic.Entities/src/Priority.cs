/*
 * Entity for one TT_Priority row: a to-do priority with a title and a color string. PriorityID and
 * the overridden ID share _priorityID.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A to-do priority: one row of TT_Priority.
	/// </summary>
	[TableMapping("TT_Priority")]
	public class Priority : Entity
	{
		private Int32 _priorityID;

		#region Public Properties

		[PrimaryKeyMapping("PriorityID")]
		public Int32 PriorityID
		{
			get { return _priorityID; }
			set { _priorityID = value; }
		}

		[SimpleFieldMapping("Title")]
		public String Title { get; set; }

		/// <summary>
		/// Color is kept as the string the column holds; nothing here parses or checks it.
		/// </summary>
		[SimpleFieldMapping("Color")]
		public String Color { get; set; }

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
			get { return _priorityID; }
			// Throws unless given a boxed Int32.
			set { _priorityID = (Int32)value; }
		}
		#endregion
	}
}
