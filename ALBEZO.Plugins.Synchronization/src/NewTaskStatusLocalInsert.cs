/*
 * Inserts a converted NewTaskStatus through NewTasksStatusService and adds the returned instance
 * to the shared task status cache, which InsertedObject later exposes. Validation always succeeds,
 * and reference building only writes a log line.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    internal abstract class NewTaskStatusLocalInsert<TFrom> : 
        InsertLocalSynchObject<TFrom, NewTaskStatus> where TFrom : IRemoteSynchronizableEntity
    {
        /// <summary>
        /// Holds the status the service returned; null before InsertLocalObject has run.
        /// </summary>
        NewTaskStatus _newTaskStatus;

        public override void InsertLocalObject(NewTaskStatus localObject)
        {            
            _newTaskStatus = NewTasksStatusService.InsertStatus(localObject);
            // Added to the cache only after the service call, so an insert that throws leaves the
            // cache unchanged.
            AlbezoSynchObjectsCache.AllAlbezoNewTaskStatuses.Add(_newTaskStatus);
        }
        #region IInsertLocalSynchObject<TTo> interface impl

        public override NewTaskStatus InsertedObject
        {
            get { return _newTaskStatus; }
        }

        #endregion //#region IInsertLocalSynchObject<TTo> interface impl

        #region ILocalSynchObject<TFrom,TTo> interface impl

        protected override bool ValidateReferenseObjects(NewTaskStatus localObject)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<currently not needed>");
            return  true;
        }

        protected override void MakeLocalObjectReferenses(ref NewTaskStatus locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }

        #endregion //#region ILocalSynchObject<TFrom,TTo> interface impl
    }
}
