/*
 * Wraps an EP API task status for the generic NewTaskStatus insert. It provides the remote object,
 * a converter with no existing local status, the EP id marking through EPLocalObjectUtils, and a
 * log description marked "insert".
 */
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
	internal class EPNewTaskStatusLocalInsert : NewTaskStatusLocalInsert<API.TaskStatus>
	{
		/// <summary>
		/// Set once in the constructor and read by SynchronizableObject and by the description.
		/// </summary>
		private API.TaskStatus _epTaskStatus;

		#region Constructor

		public EPNewTaskStatusLocalInsert(API.TaskStatus epTaskStatus)
		{
			_epTaskStatus = epTaskStatus;
		}

		#endregion // Constructor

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
            return new AlbezoNewTaskStatusConveter();
        }

		public override SynchDescription SynchObjectDescription
		{
			get
			{
				// Name 'Done', ID 4 gives "EP TaskStatus 'Done', EPID = 4". No local status exists
				// yet, so the target text is empty.
				return new SynchDescription
				           {
				           	FromObjectDescription = string.Format("EP TaskStatus '{0}', EPID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
				           	ToObjectDescription = string.Empty,
				           	ActionDescription = "insert"
				           };
			}
		}

		#endregion // Public Properties
	}
}
