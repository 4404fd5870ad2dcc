/*
 * Maps a link between a user and a task onto the TT_UserOps table. Its own key is in the OptionID
 * column, and the user and task ids are plain fields.
 */
using System;
using Solvetix.Core;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for FavoriteTask.
	/// </summary>
	[TableMapping("TT_UserOps")]
    public class FavoriteTask : Entity
	{
		#region Private Members
		private Int32 _favoriteTaskID;
		private Int32 _userID;
        private Int32 _taskID;
		#endregion

		#region Constructors

		/// <summary>
		/// Leaves all three ids at zero.
		/// </summary>
		public FavoriteTask()
		{
		}

		public FavoriteTask(Int32 favoriteTaskID, Int32 userID, Int32 taskID)
		{
			_favoriteTaskID = favoriteTaskID;
            _userID = userID;
            _taskID = taskID;
		}

		#endregion

		#region Public Properties

		[PrimaryKeyMapping("OptionID")]
		public Int32 FavoriteTaskID
		{
			get { return _favoriteTaskID; }
			set { _favoriteTaskID = value; }
		}

		[SimpleFieldMapping("UserID")]
		public Int32 UserID
		{
			get { return _userID; }
			set { _userID = value; }
		}

		[SimpleFieldMapping("TaskID")]
		public Int32 TaskID
		{
			get { return _taskID; }
			set { _taskID = value; }
		}

		#endregion

		#region GetAsDomainObject
		public IDomainObject GetAsDomainObject()
		{
			return this as IDomainObject;
		}
		#endregion

		#region ID Definition
		/// <summary>
		/// ID Property.
		/// <b>Casted</b> to <b>Int32</b>.
		/// </summary>
		public override object ID
		{
			// Reads and writes the same field as FavoriteTaskID, so both names always show the
			// same key.
			get{return _favoriteTaskID;}
			// The unboxing cast throws if the value is null or not a boxed Int32.
			set{_favoriteTaskID = (Int32)value;}
		}
		#endregion
	}
}
