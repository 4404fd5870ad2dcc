/*
 * Connects an EP API project status to the generic NewProjectStatus insert. It returns the stored
 * remote status as the object to synchronize and supplies a converter built without a local
 * status. It also marks the new local status through EPLocalObjectUtils and describes the action
 * for the log.
 */
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
	internal class EPNewProjectStatusLocalInsert : NewProjectStatusLocalInsert<API.ProjectStatus>
	{
		private readonly API.ProjectStatus _epProjectStatus;

		#region Constructor

		public EPNewProjectStatusLocalInsert(API.ProjectStatus epProjectStatus)
		{
			_epProjectStatus = epProjectStatus;
		}

		#endregion // Constructor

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
            // No existing status is passed here, unlike the update wrapper, which gives its
            // converter the current ALBEZO status.
            return new AlbezoNewProjectStatusConverter();
        }

		public override SynchDescription SynchObjectDescription
		{
			get
			{
				// Name 'Open', ID 3 gives "EP ProjectStatus 'Open', EPID = 3".
				return new SynchDescription
				           {
				           	FromObjectDescription = string.Format("EP ProjectStatus '{0}', EPID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
				           	ToObjectDescription = string.Empty,
				           	ActionDescription = "insert"
				           };
			}
		}

		#endregion // Public Properties
	}
}
