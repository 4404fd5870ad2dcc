/*
 * Manages project statuses at two levels: master rows handled by the NewProjectStatus mapper, and
 * per-project copies in TT_Statuses marked with StatusType 'Project', whose Number holds the
 * master NewStatusID. Each write calls the mapper first and then runs one SQL statement that
 * carries the change into the per-project copies. Reads map rows into NewProjectStatus objects and
 * skip any flagged as deleted.
 */
using ALBEZO.BusinessLogic.Entities;
using System.Data;
using ALBEZO.DataFacade;
using Solvetix.Core.Mapping;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using System.Data.Common;

namespace ALBEZO.BusinessLogic.Operations
{
	public class NewProjectsStatusService
	{
		/// <summary>
		/// Fetched from the registry on every access; the as cast gives null if the registered
		/// mapper is not a DACNewProjectStatuses.
		/// </summary>
		public static DACNewProjectStatuses Mapper
		{
			get
			{
				return MapperRegistry.GetMapper(typeof(NewProjectStatus)) as DACNewProjectStatuses;
			}
		}

		public static NewProjectStatusCollection GetAllStatuses()
		{
			NewProjectStatusCollection Statuses = new NewProjectStatusCollection();
			DataTable tableStatuses; 
			tableStatuses = Gateway.GetNewStatusesForProjectTable();
            foreach (DataRow row in tableStatuses.Rows)
            {
                object item = new NewProjectStatus();
                // The helper takes its target by ref as object, so the new status is held in an
                // object variable and cast back afterwards.
                MapperHelper.AssignPropertyValuesFromDR(row, ref item);
                NewProjectStatus status = (NewProjectStatus)item;
                if (!status.IsDeleted)
                {
                    Statuses.Add(status);
                }
            }
			return Statuses;
		}

		/// <summary>
		/// Gets the status by status number.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <returns></returns>
    public static Status GetStatusByNumber(Project project)
    {
      // Looks up the project's own status row by project ID and current status number, limited to
      // the Project status type.
      return Gateway.GetStatusByNumber(project.ProjectID, project.Status, "Project");
    }

    /// <summary>
    /// Inserts the status.
    /// </summary>
    /// <param name="name">Status name.</param>
    /// <returns>Status number.</returns>
    public static int InsertStatus(string name)
    {
      NewProjectStatus item = new NewProjectStatus();
      item.Name = name;
      item = InsertStatus(item);
      // The value returned is whatever NewStatusID holds on the object after the insert overload
      // has run.
      return item.NewStatusID;
    }

    public static NewProjectStatus InsertStatus(NewProjectStatus newProjectStatus)
    {
      IDomainObject domainNewProjectStatus = newProjectStatus.GetAsDomainObject();
      Mapper.Insert(ref domainNewProjectStatus);
      // Adds one TT_Statuses row per project, carrying the master name and NewStatusID as Number;
      // e.g. four projects give four rows.
      IDbCommand dbCommand = Gateway.DataProvider.GetGenericCommand(
       "INSERT INTO TT_Statuses ( ProjectID, StatusName, Number, StatusType ) "
        + "SELECT TT_Projects.ProjectID, ? AS Ex1, ? AS Ex2, 'Project' AS Ex3 "
        + "FROM TT_Projects;"
        , newProjectStatus.Name, newProjectStatus.NewStatusID);
      Gateway.DataProvider.ExecuteNonQuery(dbCommand);

      return newProjectStatus;
    }

    /// <summary>
    /// Deletes the status.
    /// </summary>
    /// <param name="newPrStatus">The status.</param>
    public static void DeleteStatus(NewProjectStatus newPrStatus)
    {
      IDomainObject domainNewProjectStatus = newPrStatus.GetAsDomainObject();
      Mapper.Delete(ref domainNewProjectStatus);
      // Copies with this name are removed except in projects whose current Status equals the
      // Number of a status with this name, so a project still set to the deleted status keeps its
      // row.
      IDbCommand dbCommand = Gateway.DataProvider.GetGenericCommand(
        "Delete from TT_Statuses where  (TT_Statuses.StatusType='Project') and " +
       "(TT_Statuses.StatusName=?) and TT_Statuses.ProjectID Not  in(  " +
        "SELECT TT_Projects.ProjectID " +
       "FROM TT_Statuses INNER JOIN  " +
        "TT_Projects ON TT_Statuses.Number = TT_Projects.Status " +
       "WHERE (((TT_Statuses.StatusName)=?)) " +
        ") ; "
        , newPrStatus.Name, newPrStatus.Name);

      Gateway.DataProvider.ExecuteNonQuery(dbCommand);
      
      
    }

    /// <summary>
    ///Updates the status.
    /// </summary>
    /// <param name="newPrStatus">The status.</param>
    public static void UpdateStatus(NewProjectStatus newPrStatus)
    {
      IDomainObject domainNewProjectStatus = newPrStatus.GetAsDomainObject();
      Mapper.Update(ref domainNewProjectStatus);

      // Renames only Project-type copies whose Number equals the master ID. The inner join also
      // requires a master row with that ID to exist.
      string sqlCommand = "UPDATE TT_Statuses SET StatusName = ? " +
        "FROM  TT_Statuses INNER JOIN TT_NewProjectStatuses ON " +
        "TT_Statuses.Number = TT_NewProjectStatuses.ID " +
        "WHERE TT_Statuses.StatusType='Project' AND TT_Statuses.Number=?;";

      IDbCommand dbCommand = Gateway.DataProvider.
        GetGenericCommand(sqlCommand, newPrStatus.Name, newPrStatus.NewStatusID);
      Gateway.DataProvider.ExecuteNonQuery(dbCommand);

    }

    public static void UpdateStatusDisabled(NewProjectStatus newPrStatus)
    {
      IDomainObject domainNewProjectStatus = newPrStatus.GetAsDomainObject();
      Mapper.Update(ref domainNewProjectStatus);

      // Uses the same matching as the rename, but copies the Disabled flag onto the per-project
      // rows.
      string sqlCommand = "UPDATE TT_Statuses SET Disabled = ? " +
        "FROM  TT_Statuses INNER JOIN TT_NewProjectStatuses ON " +
        "TT_Statuses.Number = TT_NewProjectStatuses.ID " +
        "WHERE TT_Statuses.StatusType='Project' AND TT_Statuses.Number=?;";

      IDbCommand dbCommand = Gateway.DataProvider.
        GetGenericCommand(sqlCommand, newPrStatus.Disabled, newPrStatus.NewStatusID);
      Gateway.DataProvider.ExecuteNonQuery(dbCommand);
    }
	}
}
