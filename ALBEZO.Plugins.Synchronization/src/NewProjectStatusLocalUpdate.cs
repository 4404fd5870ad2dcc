/*
 * Updates an existing ALBEZO project status from converted remote data and replaces its entry in
 * the shared status cache. Restoring deleted statuses is switched off, so the base flow writes a
 * log line instead of calling GetObjectRestorer.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    internal abstract class NewProjectStatusLocalUpdate<TFrom> :
        UpdateLocalSynchObject<TFrom, NewProjectStatus> where TFrom : IRemoteSynchronizableEntity
    {
        public override bool SupportObjectRestore
        {
            get { return false; }
        }

        #region interface IExistingSynchObject<TobjectType> impl

        public override IRestoreObject<NewProjectStatus> GetObjectRestorer()
        {
            return null;
        }

        #endregion // interface IExistingSynchObject<TobjectType> impl
        
		public override void UpdateLocalObject(NewProjectStatus fullLocalObjectData)
	    {
	        NewProjectsStatusService.UpdateStatus(fullLocalObjectData);           
	        // Looks the status up by NewStatusID, and it must already be cached. The service
	        // update runs first, and a -1 index then makes the indexer throw.
	        var locNewPrStatusIndex = AlbezoSynchObjectsCache.AllAlbezoNewProjectStatuses.FindIndex(s => s.NewStatusID == fullLocalObjectData.NewStatusID);
	        AlbezoSynchObjectsCache.AllAlbezoNewProjectStatuses[locNewPrStatusIndex] = fullLocalObjectData;
	    }

        #region ILocalSynchObject<TFrom,TTo> interface impl

        protected override void MakeLocalObjectReferenses(ref NewProjectStatus locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }

        #endregion //#region ILocalSynchObject<TFrom,TTo> interface impl
    }
}
