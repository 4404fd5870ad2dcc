using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A project's status of a project or task (StatusType 'Project' or 'Task'): one row of
	/// TT_Statuses. Projects and tasks hold its Number.
	/// </summary>
	[TableMapping("TT_Statuses")]
	public class Status : Entity
	{
		private Int32 _statusID;

		#region Public Properties

		[PrimaryKeyMapping("StatusID")]
		public Int32 StatusID
		{
			get { return _statusID; }
			set { _statusID = value; }
		}

		[SimpleFieldMapping("ProjectID")]
		public Int32 ProjectID { get; set; }

		[SimpleFieldMapping("StatusName")]
		public String StatusName { get; set; }

		[SimpleFieldMapping("Number")]
		public Int32 Nubmer { get; set; }

		[SimpleFieldMapping("StatusType")]
		public String StatusType { get; set; }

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
			get { return _statusID; }
			set { _statusID = (Int32)value; }
		}
		#endregion
	}
}
