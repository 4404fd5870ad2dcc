/*
 * Maps one TT_EntryLog row: each property's attribute names its column, and the primary key is
 * reachable both as EntryLogID and through the base entity's untyped ID. The full constructor
 * first runs the parameterless one, so every field starts from a default before the arguments
 * overwrite it.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A time log: one row of TT_EntryLog. Duration is a time of day (hours and minutes spent);
	/// From and To hold a DateTime or DBNull when no times were given.
	/// </summary>
	[TableMapping("TT_EntryLog")]
	public class TimeEntry : SynchronizableEntity
	{
		private Int32 _entryLogID;

		#region Constructors

		public TimeEntry()
		{
			Description = String.Empty;
			EntryDate = DateTime.Today;
			// Today at midnight is a zero duration. ConvertToMinutesFormat reads only Hour and
			// Minute, so a duration of today plus 8 h 30 min gives 8 × 60 + 30 = 510.
			Duration = DateTime.Today;
			// From and To are typed as object so that they can hold DBNull; a caller sets them by
			// passing a DateTime.
			From = DBNull.Value;
			To = DBNull.Value;
			SyncTime = DBNull.Value;
		}

		public TimeEntry(Int32 entryLogID, Int32 userID, Int32 projectID, Int32 categoryID, Int32 taskID,
			String description, DateTime duration, DateTime entryDate, Object from, Object to, Boolean isBillable) : this()
		{
			_entryLogID = entryLogID;
			UserID = userID;
			ProjectID = projectID;
			CategoryID = categoryID;
			TaskID = taskID;
			Description = description;
			Duration = duration;
			EntryDate = entryDate;
			From = from;
			To = to;
			IsBillable = isBillable;
		}

		#endregion

		#region Public Properties

		[PrimaryKeyMapping("EntryLogID")]
		public Int32 EntryLogID
		{
			get { return _entryLogID; }
			set { _entryLogID = value; }
		}

		[SimpleFieldMapping("UserID")]
		public Int32 UserID { get; set; }

		[SimpleFieldMapping("ProjectID")]
		public Int32 ProjectID { get; set; }

		[SimpleFieldMapping("TaskID")]
		public Int32 TaskID { get; set; }

		[SimpleFieldMapping("CategoryID")]
		public Int32 CategoryID { get; set; }

		[SimpleFieldMapping("EntryDate")]
		public DateTime EntryDate { get; set; }

		[SimpleFieldMapping("Description")]
		public String Description { get; set; }

		/// <summary>
		/// The property names From and To differ from their columns, TimeFrom and TimeTo.
		/// </summary>
		[SimpleFieldMapping("TimeFrom")]
		public Object From { get; set; }

		[SimpleFieldMapping("TimeTo")]
		public Object To { get; set; }

		[SimpleFieldMapping("Duration")]
		public DateTime Duration { get; set; }

		[SimpleFieldMapping("Billable")]
		public Boolean IsBillable { get; set; }

		[SimpleFieldMapping("Approved")]
		public Boolean Approved { get; set; }

		[SimpleFieldMapping("EPID")]
		public Int32 EPID { get; set; }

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
			get { return _entryLogID; }
			// The cast unboxes, so only a boxed Int32 is accepted and any other type throws
			// InvalidCastException.
			set { _entryLogID = (Int32)value; }
		}
		#endregion
	}
}
