/*
 * Entity for one TT_ExpensesLog row that takes part in synchronization. Its three constructors
 * chain: the parameterless one sets an empty description, today's date and a not-yet-synchronized
 * SyncTime; the second sets the business fields on top of that; the third adds the sync
 * bookkeeping (timestamps and RowID) inherited from SynchronizableEntity. Amount is computed, not
 * mapped.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// An expense: one row of TT_ExpensesLog. ProjectID and TaskID stay null for an expense of
	/// the customer or of the project alone.
	/// </summary>
	[TableMapping("TT_ExpensesLog")]
	public class ExpenseEntry : SynchronizableEntity
	{
		private Int32 _entryLogID;

		#region Constructors

		public ExpenseEntry()
		{
			Description = String.Empty;
			// DateTime.Today is the local date at midnight, so a new expense defaults to today
			// with no time part.
			EntryDate = DateTime.Today;
			SyncTime = DBNull.Value;
		}

		public ExpenseEntry(Int32 entryLogID, Int32 userID, Int32 customerID, Object projectID, Int32 categoryID,
			Object taskID, DateTime entryDate, String description, Decimal cost, Decimal qty, Boolean isBillable,
			Boolean approved) : this()
		{
			_entryLogID = entryLogID;
			UserID = userID;
			CustomerID = customerID;
			// ProjectID and TaskID are taken as Object, so the caller can pass an empty value for
			// an expense outside any project or task.
			ProjectID = projectID;
			TaskID = taskID;
			EntryDate = entryDate;
			Description = description;
			Cost = cost;
			Qty = qty;
			IsBillable = isBillable;
			Approved = approved;
		}

		public ExpenseEntry(Int32 entryLogID, Int32 userID, Int32 customerID, Object projectID, Int32 categoryID,
			Object taskID, DateTime entryDate, String description, Decimal cost, Decimal qty, Boolean isBillable,
			Boolean approved, DateTime? insertTimestamp, DateTime? updateTimestamp, DateTime? deleteTimestamp,
			Guid? rowID)
			: this(entryLogID, userID, customerID, projectID, categoryID, taskID, entryDate, description, cost, qty,
				isBillable, approved)
		{
			// This runs after both chained constructors, so these sync fields are the last values
			// set.
			InsertTimestamp = insertTimestamp;
			UpdateTimestamp = updateTimestamp;
			DeleteTimestamp = deleteTimestamp;
			RowID = rowID;
		}

		#endregion

		#region Public Properties

		[PrimaryKeyMapping("ExpenseLogID")]
		public Int32 EntryLogID
		{
			get { return _entryLogID; }
			set { _entryLogID = value; }
		}

		[SimpleFieldMapping("UserID")]
		public Int32 UserID { get; set; }

		[SimpleFieldMapping("CustomerID")]
		public Int32 CustomerID { get; set; }

		[SimpleFieldMapping("ProjectID")]
		public Object ProjectID { get; set; }

		[SimpleFieldMapping("TaskID")]
		public Object TaskID { get; set; }

		[SimpleFieldMapping("EntryDate")]
		public DateTime EntryDate { get; set; }

		[SimpleFieldMapping("Description")]
		public String Description { get; set; }

		[SimpleFieldMapping("Cost")]
		public Decimal Cost { get; set; }

		/// <summary>
		/// The property is Qty, but the column it maps to is Quantity.
		/// </summary>
		[SimpleFieldMapping("Quantity")]
		public Decimal Qty { get; set; }

		/// <summary>
		/// The expense's total: unit cost times quantity.
		/// </summary>
		public Decimal Amount
		{
			// No column is mapped, so the value is recomputed on each read; for example, Cost
			// 12.50 and Qty 3 give 37.50. Decimal multiplication throws OverflowException instead
			// of wrapping when the product is too large.
			get { return Cost * Qty; }
		}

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
			// Only a boxed Int32 passes this cast.
			set { _entryLogID = (Int32)value; }
		}
		#endregion
	}
}
