/*
 * Couples an EP API task status with its matching ALBEZO NewTaskStatus for the generic update. The
 * ALBEZO status acts as the existing local object, is passed to the converter and names the target
 * in the log description. A null remote timestamp is returned, so the base flow only logs and
 * never reaches UpdateLocalObject.
 */
using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    internal class EPNewTaskStatusLocalUpdate : NewTaskStatusLocalUpdate<API.TaskStatus>
	{
		private API.TaskStatus _epTaskStatus;
		private NewTaskStatus _albezoNewTaskStatus;

		#region Constructor

		public EPNewTaskStatusLocalUpdate(API.TaskStatus epTaskStatus, NewTaskStatus albezoNewTaskStatus)
		{
            // Both arguments must be non-null; otherwise ArgumentException is thrown before any
            // field is set.
            if (epTaskStatus != null && albezoNewTaskStatus != null)
            {
                _epTaskStatus = epTaskStatus;
                _albezoNewTaskStatus = albezoNewTaskStatus;

            }
            else
            {
                throw new ArgumentException();
            }
        }

		#endregion // Constructor

		#region IExistingSynchObject<TTo> interface impl

		public override NewTaskStatus GetExistingObject()
		{
			return _albezoNewTaskStatus;
		}

		public override DateTime? GetRemoteUpdateTimestamp()
		{
			return null;
		}

		#endregion // IExistingSynchObject<TTo> interface impl

		#region ILocalSynchObject<TFrom,TTo> interface impl

        protected override void MarkLocalObjectWithRemoteId(ref NewTaskStatus locObj,
		                                                    API.TaskStatus remoteObject)
		{
			EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
		}

		#endregion // ILocalSynchObject<TFrom,TTo> interface impl

		#region Public Properties

		public override API.TaskStatus SynchronizableObject
		{
			get { return _epTaskStatus; }
		}

        public override IEntityConverter<API.TaskStatus, NewTaskStatus> GetConverter()
        {
            // Passes the existing status to the converter, unlike the insert wrapper, which uses a
            // parameterless converter.
            return new AlbezoNewTaskStatusConveter(_albezoNewTaskStatus);
        }

		public override SynchDescription SynchObjectDescription
		{
			get
			{
				// Example: EP 'Done' with ID 4, mapped to ALBEZO NewStatusID 9, gives "EP
				// TaskStatus 'Done', EP_ID = 4" and "ALBEZO NewTaskStatus 'Done', ALBEZO_ID = 9".
				return new SynchDescription
				           {
				           	FromObjectDescription = string.Format("EP TaskStatus '{0}', EP_ID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
				           	ToObjectDescription = string.Format("ALBEZO NewTaskStatus '{0}', ALBEZO_ID = {1}", _albezoNewTaskStatus.Name, _albezoNewTaskStatus.NewStatusID),
				           	ActionDescription = "update"
				           };
			}
		}

		#endregion // Public Properties
	}
}
