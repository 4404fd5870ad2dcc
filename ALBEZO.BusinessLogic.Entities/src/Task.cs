/*
 * Holds one TT_Tasks row as a mapped entity: each property's attribute names its column, and the
 * key TaskID is also reachable through the base entity's untyped ID. The parameterless constructor
 * fills defaults so that a new task can be saved without setting every field. TaskService builds,
 * clones, moves and saves these objects.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// A task of a project, or a subtask when ParentID names another task: one row of TT_Tasks.
	/// Rate and Amount are DBNull when the rate type does not use them.
	/// </summary>
	[TableMapping("TT_Tasks")]
	public class Task : SynchronizableEntity
	{
		/// <summary>
		/// Values of RateType.
		/// </summary>
		public enum RateTypes
		{
			/// <summary>
			/// The numbers match those of RatesEnum, so a value of either enum can be cast to the
			/// int RateType.
			/// </summary>
			PROJECT = 1,
			FLAT = 2,
			USER = 3
		}

		private Int32 _taskID;

		#region Constructors

		public Task()
		{
			Title = String.Empty;
			Description = String.Empty;
			// Rate and Amount are typed as object so that they can hold DBNull; the AddNewTask
			// overload stores a decimal in Rate.
			Rate = DBNull.Value;
			Amount = DBNull.Value;
			// Stored as the int 1.
			RateType = (Int32)RateTypes.PROJECT;
			Billable = true;
			// Both estimate dates start as today at midnight.
			EstStartDate = DateTime.Today;
			EstEndTime = DateTime.Today;
			SyncTime = DBNull.Value;
		}

		#endregion

		#region Public Properties

		[PrimaryKeyMapping("TaskID")]
		public Int32 TaskID
		{
			get { return _taskID; }
			set { _taskID = value; }
		}

		[SimpleFieldMapping("Title")]
		public String Title { get; set; }

		[SimpleFieldMapping("Description")]
		public String Description { get; set; }

		/// <summary>
		/// A ParentID of 0 marks a top-level task; PlaceTask writes 0 when no parent is given.
		/// </summary>
		[SimpleFieldMapping("ParentID")]
		public Int32 ParentID { get; set; }

		[SimpleFieldMapping("ProjectID")]
		public Int32 ProjectID { get; set; }

		[SimpleFieldMapping("CategoryID")]
		public Int32 CategoryID { get; set; }

		[SimpleFieldMapping("Status")]
		public Int32 Status { get; set; }

		[SimpleFieldMapping("Rate")]
		public Object Rate { get; set; }

		[SimpleFieldMapping("Amount")]
		public Object Amount { get; set; }

		[SimpleFieldMapping("RateType")]
		public Int32 RateType { get; set; }

		[SimpleFieldMapping("Billable")]
		public Boolean Billable { get; set; }

		[SimpleFieldMapping("Taxable")]
		public Boolean Taxable { get; set; }

		[SimpleFieldMapping("Completed")]
		public Int32 CompletedPercent { get; set; }

		[SimpleFieldMapping("EPID")]
		public Int32 EPID { get; set; }

		[SimpleFieldMapping("EstStartDate")]
		public DateTime EstStartDate { get; set; }

		/// <summary>
		/// The property name differs from its column, EstEndDate.
		/// </summary>
		[SimpleFieldMapping("EstEndDate")]
		public DateTime EstEndTime { get; set; }

		[SimpleFieldMapping("EstHours")]
		public Int32 EstHours { get; set; }

		[SimpleFieldMapping("SyncTime")]
		public Object SyncTime { get; set; }

		#endregion

		/// <summary>
		/// Lists show a task by its title.
		/// </summary>
		public override string ToString()
		{
			return Title;
		}

		#region GetAsDomainObject
		public IDomainObject GetAsDomainObject()
		{
			return this as IDomainObject;
		}
		#endregion

		#region ID Definition
		public override object ID
		{
			get { return _taskID; }
			// The cast unboxes, so only a boxed Int32 is accepted and any other type throws
			// InvalidCastException. CopyTask sets the ID to 0 on the clone before inserting it.
			set { _taskID = (Int32)value; }
		}
		#endregion
	}
}
