/*
 * Couples an EP API project status with its existing ALBEZO NewProjectStatus for the generic
 * update. The ALBEZO status is returned as the current local state, is passed to the converter and
 * fills the target half of the log description. The remote timestamp comes back null, so the base
 * SynchronizeAction never sees the remote data as newer and does not call UpdateLocalObject.
 */
using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    internal class EPNewProjectStatusLocalUpdate : NewProjectStatusLocalUpdate<API.ProjectStatus>
	{
		private API.ProjectStatus _epProjectStatus;
		private NewProjectStatus _albezoNewProjectStatus;

		#region Constructor

		public EPNewProjectStatusLocalUpdate(API.ProjectStatus epProjectStatus, NewProjectStatus albezoNewProjectStatus)
		{
            // Rejects a null on either side with ArgumentException, because the description and
            // the converter use both objects.
            if (epProjectStatus != null && albezoNewProjectStatus != null)
            {
                _epProjectStatus = epProjectStatus;
                _albezoNewProjectStatus = albezoNewProjectStatus;

            }
            else
            {
                throw new ArgumentException();
            }
        }

		#endregion // Constructor

		#region IExistingSynchObject<TTo> interface impl

		public override NewProjectStatus GetExistingObject()
		{
			return _albezoNewProjectStatus;
		}

		public override DateTime? GetRemoteUpdateTimestamp()
		{
			return null;
		}

		#endregion // IExistingSynchObject<TTo> interface impl

		#region ILocalSynchObject<TFrom,TTo> interface impl

        protected override void MarkLocalObjectWithRemoteId(ref NewProjectStatus locObj,
		                                                    API.ProjectStatus remoteObject)
		{
			EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
		}

		#endregion // ILocalSynchObject<TFrom,TTo> interface impl

		#region Public Properties

		public override API.ProjectStatus SynchronizableObject
		{
			get { return _epProjectStatus; }
		}

        public override IEntityConverter<API.ProjectStatus, NewProjectStatus> GetConverter()
        {
            return new AlbezoNewProjectStatusConverter(_albezoNewProjectStatus);
        }

		public override SynchDescription SynchObjectDescription
		{
			get
			{
				// Example: EP 'Open' with ID 3, mapped to ALBEZO 'Open' with NewStatusID 15, gives
				// "EP ProjectStatus 'Open', EP_ID = 3" and "ALBEZO NewProjectStatus 'Open',
				// ALBEZO_ID = 15".
				return new SynchDescription
				           {
				           	FromObjectDescription = string.Format("EP ProjectStatus '{0}', EP_ID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
				           	ToObjectDescription = string.Format("ALBEZO NewProjectStatus '{0}', ALBEZO_ID = {1}", _albezoNewProjectStatus.Name, _albezoNewProjectStatus.NewStatusID),
				           	ActionDescription = "update"
				           };
			}
		}

		#endregion // Public Properties
	}
}
