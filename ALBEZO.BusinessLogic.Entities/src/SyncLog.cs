/*
 * Entity for one SyncHistory row recording a synchronization run: which remote client, when, for
 * which user if any, a numeric status, a description and the full log text. Id and the overridden
 * ID share _id.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// The log of one synchronization run: one row of SyncHistory.
	/// </summary>
	[TableMapping("SyncHistory")]
	public class SyncLog : Entity
	{
		private Int32 _id;

		#region Public Properties

		[PrimaryKeyMapping("Id")]
		public Int32 Id
		{
			get { return _id; }
			set { _id = value; }
		}

		[SimpleFieldMapping("RemoteClientId")]
		public Int32 RemoteClientId { get; set; }

		[SimpleFieldMapping("EntryTime")]
		public DateTime EntryTime { get; set; }

		/// <summary>
		/// Nullable, so a run that is not tied to a user can be stored without an invented user id.
		/// </summary>
		[SimpleFieldMapping("UserId")]
		public Nullable<Int32> UserId { get; set; }

		[SimpleFieldMapping("Status")]
		public Int32 Status { get; set; }

		[SimpleFieldMapping("Description")]
		public String Description { get; set; }

		[SimpleFieldMapping("Log")]
		public String Log { get; set; }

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
			set { _id = (Int32)value; }
		}
		#endregion
	}
}
