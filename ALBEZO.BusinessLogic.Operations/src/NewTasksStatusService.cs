using ALBEZO.BusinessLogic.Entities;
using System.Data;
using ALBEZO.DataFacade;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace ALBEZO.BusinessLogic.Operations
{
	/// <summary>
	/// The task status templates (TT_NewTaskStatuses) and their per-project copies in TT_Statuses,
	/// kept as NewProjectsStatusService keeps the project statuses.
	/// </summary>
	public class NewTasksStatusService
	{
		public static DACNewTaskStatuses Mapper
		{
			get { return MapperRegistry.GetMapper(typeof(NewTaskStatus)) as DACNewTaskStatuses; }
		}

		public static NewTaskStatusCollection GetAllStatuses()
		{
			NewTaskStatusCollection statuses = new NewTaskStatusCollection();
			foreach (DataRow row in Gateway.GetNewStatusesForTaskTable().Rows)
			{
				object item = new NewTaskStatus();
				MapperHelper.AssignPropertyValuesFromDR(row, ref item);
				NewTaskStatus status = (NewTaskStatus)item;
				if (!status.IsDeleted)
				{
					statuses.Add(status);
				}
			}
			return statuses;
		}

		public static Status GetStatusByNumber(int projectID, int statusNumber)
		{
			return Gateway.GetStatusByNumber(projectID, statusNumber, "Task");
		}

		/// <summary>
		/// Every project gets a 'Task' copy of the new status, numbered with its NewStatusID.
		/// </summary>
		public static NewTaskStatus InsertStatus(NewTaskStatus newTaskStatus)
		{
			IDomainObject domainNewTaskStatus = newTaskStatus.GetAsDomainObject();
			Mapper.Insert(ref domainNewTaskStatus);
			IDbCommand dbCommand = Gateway.DataProvider.GetGenericCommand(
				"INSERT INTO TT_Statuses ( ProjectID, StatusName, Number, StatusType ) "
				+ "SELECT TT_Projects.ProjectID, ? AS Ex1, ? AS Ex2, 'Task' AS Ex3 "
				+ "FROM TT_Projects;"
				, newTaskStatus.Name, newTaskStatus.NewStatusID);
			Gateway.DataProvider.ExecuteNonQuery(dbCommand);
			return newTaskStatus;
		}

		/// <summary>
		/// Renames the status and its copies, and passes its Disabled flag on to them.
		/// </summary>
		public static void UpdateStatus(NewTaskStatus newTaskStatus)
		{
			IDomainObject domainNewTaskStatus = newTaskStatus.GetAsDomainObject();
			Mapper.Update(ref domainNewTaskStatus);
			IDbCommand dbCommand = Gateway.DataProvider.GetGenericCommand(
				"UPDATE TT_Statuses SET StatusName = ?, Disabled = ? WHERE StatusType = 'Task' AND Number = ?",
				newTaskStatus.Name, newTaskStatus.Disabled, newTaskStatus.NewStatusID);
			Gateway.DataProvider.ExecuteNonQuery(dbCommand);
		}
	}
}
