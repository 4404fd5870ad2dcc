using System;

using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade.Exceptions;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Synchronization generic for deletion of existing _object in ALBEZO application
    /// </summary>
    /// <typeparam name="TLocal"></typeparam>
    internal abstract class DeleteLocalSynchObject<TLocal> : CommonSynchronizationHelpers, IExistingSynchObject<TLocal>, ISynchronize
        where TLocal : SynchronizableEntity
    {
        /// <summary>
        /// Reports one of three outcomes: nothing found (no further log line), already marked
        /// deleted (message only), or deleted. Deletion of objects holding approved data is
        /// reported and swallowed, so the run continues with the next object.
        /// </summary>
        public void Synchronize()
        {
            SynchronizationContext.Logger.WriteLog(new LogItem("Get existing object: "));
            // A null result is silent: the "Get existing object" line is left without its ending
            // and nothing is deleted.
            TLocal localObj = GetExistingObject();
            if (localObj != null)
            {
                try{
                    SynchronizationContext.Logger.WriteLogLine(new LogItem(String.Format("found(LocalId = {0})", localObj.ID)));
                    // Objects already flagged as deleted are not passed to DeleteLocalObject
                    // again.
                    if (!localObj.IsDeleted)
                    {
                        SynchronizationContext.Logger.WriteLog(new LogItem("Delete object: "));
                        DeleteLocalObject(localObj);
                        SynchronizationContext.Logger.WriteLogLine();
                    }
                    else
                    {
                        SynchronizationContext.Logger.WriteMessageLine("Object already deleted");
                    }
                }
                catch (CannotDeleteObjWithApprovedDataException)
                {
                    SynchronizationContext.Logger.WriteMessageLine("not supported for approved objects");
                }
            }
        }

        /// <summary>
        /// Gets an existing object in ALBEZO application
        /// </summary>
        public abstract TLocal GetExistingObject();

        /// <summary>
        /// Deletes an existing object in ALBEZO application
        /// </summary>
        /// <param name="localObj"></param>
        public abstract void DeleteLocalObject(TLocal localObj);

        /// <summary>
        /// Gets object describing a synchornization process for логгирования
        /// </summary>
        public virtual SynchDescription SynchObjectDescription
        {
            // The default description is empty; concrete classes override it to name the objects
            // in the log.
            get { return new SynchDescription(); }
        }
    }
}
