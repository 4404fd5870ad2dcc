/*
 * Entity for one TT_Projects row that takes part in synchronization. The constructor gives a new
 * project an empty name and description, today as its estimated start, estimated completion and
 * creation dates, and a not-yet-synchronized SyncTime; numeric fields such as Status, Rate and
 * EstHours start at 0. ProjectID and the overridden ID share _projectID, and ProjectService resets
 * a copy's key through ID.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A customer's project: one row of TT_Projects. Status holds the number of its
	/// TT_Statuses row of type 'Project'.
	/// </summary>
	[TableMapping("TT_Projects")]
	public class Project : SynchronizableEntity
	{
		private Int32 _projectID;

		#region Constructors

		public Project()
		{
			Name = String.Empty;
			Description = String.Empty;
			EstStartDate = DateTime.Today;
			EstCompletionDate = DateTime.Today;
			CreationDate = DateTime.Today;
			// This uses DBNull, not null, as the not-yet-synchronized mark, as the other
			// synchronizable entities do.
			SyncTime = DBNull.Value;
		}

		#endregion

		#region Public Properties

		[PrimaryKeyMapping("ProjectID")]
		public Int32 ProjectID
		{
			get { return _projectID; }
			set { _projectID = value; }
		}

		[SimpleFieldMapping("Name")]
		public String Name { get; set; }

		[SimpleFieldMapping("Description")]
		public String Description { get; set; }

		[SimpleFieldMapping("ManagerUserID")]
		public Int32 ManagerUserID { get; set; }

		[SimpleFieldMapping("Status")]
		public Int32 Status { get; set; }

		[SimpleFieldMapping("Rate")]
		public Decimal Rate { get; set; }

		/// <summary>
		/// Changing this field alone moves the project to another customer;
		/// ProjectService.MoveProject does only that.
		/// </summary>
		[SimpleFieldMapping("CustomerID")]
		public Int32 CustomerID { get; set; }

		[SimpleFieldMapping("EPID")]
		public Int32 EPID { get; set; }

		[SimpleFieldMapping("EstStartDate")]
		public DateTime EstStartDate { get; set; }

		[SimpleFieldMapping("EstCompletionDate")]
		public DateTime EstCompletionDate { get; set; }

		[SimpleFieldMapping("EstHours")]
		public Int32 EstHours { get; set; }

		[SimpleFieldMapping("CreationDate")]
		public DateTime CreationDate { get; set; }

		[SimpleFieldMapping("SyncTime")]
		public Object SyncTime { get; set; }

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
			get { return _projectID; }
			// Only a boxed Int32 passes this cast.
			set { _projectID = (Int32)value; }
		}
		#endregion
	}
}
