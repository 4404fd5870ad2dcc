using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Base of the synch objects that apply one remote object to the local database: the remote
    /// object is converted to a local one, marked with its remote row id, its references are
    /// pointed at local objects, and then the concrete action (insert, update) runs.
    /// </summary>
    internal abstract class LocalSynchObject<TFrom, TTo> : CommonSynchronizationHelpers, ISynchObject<TFrom, TTo>
        where TFrom : IRemoteSynchronizableEntity
        where TTo : SynchronizableEntity
    {
        public abstract TFrom SynchronizableObject { get; }

        public abstract IEntityConverter<TFrom, TTo> GetConverter();

        public virtual SynchDescription SynchObjectDescription
        {
            get { return new SynchDescription(); }
        }

        /// <summary>
        /// Stores the remote row id on the local object.
        /// </summary>
        protected abstract void MarkLocalObjectWithRemoteId(ref TTo locObj, TFrom remoteObject);

        /// <summary>
        /// Replaces the remote references of the object by the ids of the local objects; throws
        /// ReferenceObjectNotFound when one is missing.
        /// </summary>
        protected abstract void MakeLocalObjectReferenses(ref TTo locObj);

        /// <summary>
        /// Applies the converted object to the local database.
        /// </summary>
        protected abstract void SynchronizeAction(TTo localObject);

        /// <summary>
        /// A ReferenceObjectNotFound from the references step is not caught here: it stops the run.
        /// </summary>
        public void Synchronize()
        {
            SynchronizationContext.Logger.WriteMessage("Convert remote object: ");
            TTo localObject = GetConverter().Convert(SynchronizableObject);
            SynchronizationContext.Logger.WriteMessageLine("OK");

            SynchronizationContext.Logger.WriteMessageLine("Mark local object with remote id:");
            MarkLocalObjectWithRemoteId(ref localObject, SynchronizableObject);

            SynchronizationContext.Logger.WriteMessageLine("Make local object references:");
            MakeLocalObjectReferenses(ref localObject);

            SynchronizeAction(localObject);
        }
    }
}
