/*
 * Inserts a converted NewProjectStatus through NewProjectsStatusService and appends the instance
 * the service returns to the shared project status cache. InsertedObject exposes that instance
 * after the insert. The validation hook always passes and the reference hook only writes a log
 * line.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    internal abstract class NewProjectStatusLocalInsert<TFrom> : 
        InsertLocalSynchObject<TFrom, NewProjectStatus> where TFrom : IRemoteSynchronizableEntity
    {
        /// <summary>
        /// Null until InsertLocalObject runs, so InsertedObject has a value only after that call.
        /// </summary>
        NewProjectStatus _newPrStatus;

        public override void InsertLocalObject(NewProjectStatus localObject)
        {            
            _newPrStatus = NewProjectsStatusService.InsertStatus(localObject);
            // Caches the service's result, not the argument, so the cache holds the same instance
            // that InsertedObject returns.
            AlbezoSynchObjectsCache.AllAlbezoNewProjectStatuses.Add(_newPrStatus);
        }
        #region IInsertLocalSynchObject<TTo> interface impl

        public override NewProjectStatus InsertedObject
        {
            get { return _newPrStatus; }
        }

        #endregion //#region IInsertLocalSynchObject<TTo> interface impl

        #region ILocalSynchObject<TFrom,TTo> interface impl

        protected override bool ValidateReferenseObjects(NewProjectStatus localObject)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<currently not needed>");
            return  true;
        }

        protected override void MakeLocalObjectReferenses(ref NewProjectStatus locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }

        #endregion //#region ILocalSynchObject<TFrom,TTo> interface impl
    }
}
