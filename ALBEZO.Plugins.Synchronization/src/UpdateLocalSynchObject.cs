/*
 * Base for updating an ALBEZO object that already exists, given a converted remote copy.
 * SynchronizeAction takes the existing object and the remote timestamp from subclasses. For a
 * deleted object it tries a restore; otherwise it calls UpdateLocalObject when the remote side is
 * newer and the data differ. It logs which path it took.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.DataFacade.Exceptions;

namespace ALBEZO.Plugins.Synchronization
{
	internal abstract class UpdateLocalSynchObject<TFrom, TTo> : LocalSynchObject<TFrom, TTo>,
	                                                             IExistingSynchObject<TTo> where TFrom : IRemoteSynchronizableEntity
		where TTo : SynchronizableEntity
	{
		public abstract bool SupportObjectRestore { get; }

		public abstract void UpdateLocalObject(TTo fullLocalObjectData);

	    #region IExistingSynchObject<TTo> interface impl

		public abstract TTo GetExistingObject();

		public abstract DateTime? GetRemoteUpdateTimestamp();

		public abstract IRestoreObject<TTo> GetObjectRestorer();

		protected override void SynchronizeAction(TTo localObject)
		{
			var localdata = this.GetExistingObject();
		    // Copies the existing ID onto the converted object so that the update or restore
		    // targets the stored record.
		    localObject.ID = localdata.ID;
            SynchronizationContext.Logger.WriteMessage("Update local object: ");
            var remoteTimestamp = this.GetRemoteUpdateTimestamp();
			// Only AttemptOfEditApprovedObjectException is caught and logged; any other exception
			// propagates out of this method.
			try
			{
                if (localdata.IsDeleted)
			    {
					// A deleted object is considered only when the remote timestamp is later than
					// DeleteTimestamp; a null timestamp counts as not newer.
					if (remoteTimestamp != null && remoteTimestamp.Value.CompareTo(localdata.DeleteTimestamp) > 0)
					{
					    // SupportObjectRestore is checked before GetObjectRestorer, so subclasses
					    // that return false may return a null restorer.
					    if (SupportObjectRestore)
					    {
					        if (GetObjectRestorer().Restore(localObject))
					        {
                                SynchronizationContext.Logger.WriteMessageLine("deleted object restored");
						    }
					        else
							{
                                SynchronizationContext.Logger.WriteMessageLine("deleted cannot restored parent objects(currently not implemented)");							
							}
					    }
					    else
					    {
                            SynchronizationContext.Logger.WriteMessageLine("restoring operation not supported for this object");
					    }
					}
					else
					{
                        SynchronizationContext.Logger.WriteMessageLine("deleted object unchanged");
					}
			    }
			    else
			    {
				    // Example: a remote time of 10:05 against a local UpdateTimestamp of 10:00
				    // compares as 1, so the data fields are compared next. Equal times or a null
				    // remote timestamp skip the update.
				    if (remoteTimestamp != null && remoteTimestamp.Value.CompareTo(localdata.UpdateTimestamp) > 0)
				    {
						// A true result means nothing differs, so UpdateLocalObject is skipped.
						if (!localObject.CompareDataFields(localdata))
						{
						   this.UpdateLocalObject(localObject);
							SynchronizationContext.Logger.WriteMessageLine("updated");
						}
						else
						{
							SynchronizationContext.Logger.WriteMessageLine("not needed by compareDataFields");
						}
				    }
				    else
				    {
					    SynchronizationContext.Logger.WriteMessageLine(string.Format("not needed by timestamps: remote = {0}, local = {1}"
						    , remoteTimestamp, localdata.UpdateTimestamp));
				    }
			    }
			}
			catch(AttemptOfEditApprovedObjectException)
			{
                SynchronizationContext.Logger.WriteMessageLine("not supported for approved objects");
			}
		}

		#endregion //#region IExistingSynchObject<TTo> interface impl
	}
}
