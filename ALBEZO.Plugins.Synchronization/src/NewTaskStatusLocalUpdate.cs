/*
 * Applies converted remote data to an existing ALBEZO task status and swaps the matching entry in
 * the shared task status cache. Restore is unsupported, so the base update flow never asks for the
 * null that GetObjectRestorer returns.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    internal abstract class NewTaskStatusLocalUpdate<TFrom> :
        UpdateLocalSynchObject<TFrom, NewTaskStatus> where TFrom : IRemoteSynchronizableEntity
    {
        public override bool SupportObjectRestore
        {
            get { return false; }
        }

        #region interface IExistingSynchObject<TobjectType> impl

        public override IRestoreObject<NewTaskStatus> GetObjectRestorer()
        {
            return null;
        }

        #endregion // interface IExistingSynchObject<TobjectType> impl

        #region ILocalSynchObject<TFrom,TTo> interface impl

        protected override void MakeLocalObjectReferenses(ref NewTaskStatus locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }

        #endregion //#region ILocalSynchObject<TFrom,TTo> interface impl

        #region IUpdateLocalSynchObject<TFrom, TTo> interface impl

        public override void UpdateLocalObject(NewTaskStatus fullLocalObjectData)
        {
            NewTasksStatusService.UpdateStatus(fullLocalObjectData);
            // Order matters here: the service update runs first, and then the cache entry found by
            // NewStatusID is replaced. With no match, FindIndex gives -1 and the indexer throws
            // after the service change has already been made.
            var locNewTaskStatusIndex = AlbezoSynchObjectsCache.AllAlbezoNewTaskStatuses.FindIndex(s => s.NewStatusID == fullLocalObjectData.NewStatusID);
            AlbezoSynchObjectsCache.AllAlbezoNewTaskStatuses[locNewTaskStatusIndex] = fullLocalObjectData;
        }

        #endregion //#region IUpdateLocalSynchObject<TFrom, TTo> interface impl
    }
}
