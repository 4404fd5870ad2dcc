using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Base for inserting a remote object that has no local row yet. An object whose row id is
    /// already held locally is skipped, so a repeated insert adds no duplicate.
    /// </summary>
    internal abstract class InsertLocalSynchObject<TFrom, TTo> : LocalSynchObject<TFrom, TTo>, IInsertSynchObject<TTo>
        where TFrom : IRemoteSynchronizableEntity
        where TTo : SynchronizableEntity
    {
        public abstract void InsertLocalObject(TTo localObject);

        public abstract TTo InsertedObject { get; }

        /// <summary>
        /// False leaves the object out.
        /// </summary>
        protected abstract bool ValidateReferenseObjects(TTo localObject);

        /// <summary>
        /// True when a local object already carries the remote object's row id.
        /// </summary>
        protected virtual bool CheckRemoteObjectExists(TFrom synchronizableObject)
        {
            return false;
        }

        protected override void SynchronizeAction(TTo localObject)
        {
            if (CheckRemoteObjectExists(SynchronizableObject))
            {
                SynchronizationContext.Logger.WriteMessageLine("Object already exists locally");
                return;
            }
            SynchronizationContext.Logger.WriteMessageLine("Validate reference objects:");
            if (!ValidateReferenseObjects(localObject))
            {
                SynchronizationContext.Logger.WriteLogLine(new LogItem("Reference objects are not valid, object skipped", MessageLevel.Warning));
                return;
            }
            SynchronizationContext.Logger.WriteMessage("Insert local object: ");
            InsertLocalObject(localObject);
            if (InsertedObject != null)
                SynchronizationContext.Logger.WriteMessageLine(String.Format("inserted(LocalId = {0})", InsertedObject.ID));
            else
                SynchronizationContext.Logger.WriteLogLine(new LogItem("not inserted", MessageLevel.Warning));
        }
    }
}
