using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A task status template: one row of TT_NewTaskStatuses. Every project gets a TT_Statuses copy
	/// of it whose Number is NewStatusID.
	/// </summary>
	[TableMapping("TT_NewTaskStatuses")]
	public class NewTaskStatus : SynchronizableEntity
	{
		private Int32 _newStatusID;

		#region Public Properties

		[PrimaryKeyMapping("ID")]
		public Int32 NewStatusID
		{
			get { return _newStatusID; }
			set { _newStatusID = value; }
		}

		[SimpleFieldMapping("Name")]
		public String Name { get; set; }

		[SimpleFieldMapping("Disabled")]
		public Boolean Disabled { get; set; }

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
			get { return _newStatusID; }
			set { _newStatusID = (Int32)value; }
		}
		#endregion
	}
}
