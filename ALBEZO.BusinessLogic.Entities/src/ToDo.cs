using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A to-do of a user, in a project or none (ProjectID null): one row of TT_ToDo.
	/// </summary>
	[TableMapping("TT_ToDo")]
	public class ToDo : Entity
	{
		private Int32 _toDoID;

		#region Public Properties

		[PrimaryKeyMapping("ToDoID")]
		public Int32 ToDoID
		{
			get { return _toDoID; }
			set { _toDoID = value; }
		}

		[SimpleFieldMapping("UserID")]
		public Int32 UserID { get; set; }

		/// <summary>
		/// Typed Object rather than Int32, so it can carry an empty value for a to-do outside any
		/// project.
		/// </summary>
		[SimpleFieldMapping("ProjectID")]
		public Object ProjectID { get; set; }

		[SimpleFieldMapping("PriorityID")]
		public Int32 PriorityID { get; set; }

		[SimpleFieldMapping("Title")]
		public String Title { get; set; }

		[SimpleFieldMapping("DueDate")]
		public DateTime DueDate { get; set; }

		[SimpleFieldMapping("Completed")]
		public Boolean Completed { get; set; }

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
			get { return _toDoID; }
			set { _toDoID = (Int32)value; }
		}
		#endregion
	}
}
