/*
 * Deletes the ALBEZO project matched by row Id to a WebLogger project removed on the server. The
 * one-argument constructor resolves the project through the inner project's RowId.
 * DeleteLocalObject deletes only when the server change time, in local time, is later than the
 * local UpdateTimestamp; otherwise it logs a warning with both times.
 */
namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Deletes the ALBEZO project for a project removed on the server, unless the local copy changed
    /// later.
    /// </summary>
    class WLProjectLocalDelete : ProjectLocalDelete
    {
        #region Fields
        private LocalEntities.Project _wlProject;
        private BusinessLogic.Entities.Project _albezoProject;
        #endregion

        #region Constructor

        public WLProjectLocalDelete(LocalEntities.Project wlProject)
            :this(wlProject, GetAlbezoProjectByRowId(wlProject.InnertProject.RowId))
        {
     
        }

        public WLProjectLocalDelete(LocalEntities.Project wlProject, BusinessLogic.Entities.Project albezoProject)
        {
            _wlProject = wlProject;
            _albezoProject = albezoProject;
        }
        #endregion

        #region Overrides

        public override BusinessLogic.Entities.Project GetExistingObject()
        {
            return _albezoProject;
        }

        public override void DeleteLocalObject(BusinessLogic.Entities.Project localObj)
        {
            // Only a strictly later time deletes: a server change at exactly the local update time
            // keeps the project.
            if (this._wlProject.InnertProject.ChangeUTCTime.ToLocalTime() > localObj.UpdateTimestamp)
            {
                base.DeleteLocalObject(localObj);
            }
            else
            {
                SynchronizationContext.Logger.WriteLogLine(new LogItem(string.Format("Project should be restored by timestamp: local update is '{0}', server delete is {1}",
                                                            localObj.UpdateTimestamp, this._wlProject.InnertProject.ChangeUTCTime.ToLocalTime()), MessageLevel.Warning));
            }
        }

        #endregion


       
        
    }
}
