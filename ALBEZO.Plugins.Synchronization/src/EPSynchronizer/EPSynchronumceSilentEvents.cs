/*
 * Supplies the base for objects that push one local ALBEZO entity to EP. Synchronize asks the
 * subclass for a converter, converts the local object into its remote type, and passes the result
 * to SynchronizeAction. EPSyncObjectTree, which is set once in the constructor, gives access to
 * the loaded EP tasks and the adaptor. A local task is matched to its EP task through its RowID
 * Guid. The first four bytes of that Guid are read as an int and compared with EP task IDs.
 * EPTimeLogRemoteInsert builds on this to insert a local time log into EP and write the new EP id
 * back to the local record.
 */
using System;
using System.Text;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.API;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
    /// <summary>
    /// FromType is the local entity and ToType is the remote EP type that the converter produces
    /// from it.
    /// </summary>
    internal abstract class EPSynchObject<FromType, ToType> : ISynchObject<FromType, ToType>, ISynchronize
        where FromType : SynchronizableEntity
        where ToType : IRemoteSynchronizableEntity
    {
        private SyncObjectTree _epSynchObjectTree;

        public abstract void SynchronizeAction(ToType remoteObject);
        public abstract FromType SynchronizableObject { get; }
        public abstract IEntityConverter<FromType, ToType> GetConverter();

        protected EPSynchObject(SyncObjectTree epSyncObjectTree)
        {
            EPSyncObjectTree = epSyncObjectTree;
        }

        public virtual void Synchronize()
        {
            // Conversion always runs first, so the subclass's SynchronizeAction only ever receives
            // a remote object built from SynchronizableObject.
            ToType remoteObj = this.GetConverter().Convert(SynchronizableObject);
            SynchronizeAction(remoteObj);
        }

        public SyncObjectTree EPSyncObjectTree
        {
            get { return this._epSynchObjectTree; }
            private set { this._epSynchObjectTree = value; }
        }

        /// <summary>
        /// The local object and the kind of EP entity it goes to (shown as the run's progress).
        /// </summary>
        public SynchDescription SynchObjectDescription
        {
            get
            {
                return new SynchDescription
                {
                    FromObjectDescription = string.Format("ALBEZO {0}", typeof(FromType).Name),
                    ToObjectDescription = string.Format("EP {0}", typeof(ToType).Name),
                    ActionDescription = GetType().Name,
                };
            }
        }

        #region thread a safe !!!
        /// <summary>
        /// Joins four bytes little-endian, with arr[0] as the lowest byte; for example {0x2A,0,0,0}
        /// gives 42. Any length other than 4 throws ArgumentException.
        /// </summary>
        public static int ConvertToInt32(byte[] arr)
        {
            if (arr.Length != 4)
                throw new ArgumentException();
            return (int)arr[3] << 24 | (int)arr[2] << 16 | (int)arr[1] << 8 | (int)arr[0];
        }
        private static int ConvertLocalRowIDToEPId(Guid localRowID)
        {
            byte[] rowBytes = localRowID.ToByteArray();
            // Only the first four bytes of Guid.ToByteArray are used, so two Guids that share
            // those bytes map to the same EP ID.
            return ConvertToInt32(new byte[] { rowBytes[0], rowBytes[1], rowBytes[2], rowBytes[3] });
        }
        #endregion

        public API.Task GetEPTaskByAlbezoID(int albezoTaskID)
        {
            // Expects the task ID to be in AlbezoSynchObjectsCache.AllAlbezoTasks with a RowID
            // value, because both are dereferenced without checks.
            BusinessLogic.Entities.Task t = AlbezoSynchObjectsCache.AllAlbezoTasks.Find(x => x.TaskID == albezoTaskID);
            int epTaskID = EPSynchObject<FromType, ToType>.ConvertLocalRowIDToEPId(t.RowID.Value);
            // Linear scan of every EP task; returns null when no EP task has the derived ID.
            foreach (API.Task et in EPSyncObjectTree.AllTasks)
            {
                if (et.ID == epTaskID)
                    return et;
            }
            return null;
        }
    }

    abstract class EPTimeLogRemoteSynchObject : EPSynchObject<BusinessLogic.Entities.TimeEntry, API.TimeEntry>
    {
        protected abstract API.Task GetEPTask();

        protected EPTimeLogRemoteSynchObject(SyncObjectTree epSyncObjectTree)
            : base(epSyncObjectTree) { }

        /// <summary>
        /// Fills in the EP task and the current EP user, which the converted entry does not carry.
        /// </summary>
        protected void MakeFullTimeLogData(ref API.TimeEntry epTimeLog)
        {
            epTimeLog.TaskID = this.GetEPTask().ID;
            epTimeLog.UserID = BaseEntity.EpUser.ID;
        }
    }

    class EPTimeLogRemoteInsert : EPTimeLogRemoteSynchObject, IInsertSynchObject<API.TimeEntry>
    {
        private readonly BusinessLogic.Entities.TimeEntry _albezoTimeEntry;
        private API.TimeEntry _epTimeEntry;

        public EPTimeLogRemoteInsert(BusinessLogic.Entities.TimeEntry albezoTimeEntry, SyncObjectTree epSyncObjectTree)
            : base(epSyncObjectTree)
        {
            _albezoTimeEntry = albezoTimeEntry;
        }

        public override void SynchronizeAction(API.TimeEntry remoteObject)
        {
            // When the EP tree does not allow a time log for this task, nothing is sent, the local
            // record is untouched, and InsertedObject stays null.
            if (EPSyncObjectTree.CanAddedTimeLogForTask(GetEPTask()))
            {
                MakeFullTimeLogData(ref remoteObject);
                _epTimeEntry = remoteObject;
                // The adaptor returns the new remote ID. It is stored before the marking step,
                // which reads this entry.
                _epTimeEntry.ID = EPSyncObjectTree.EPAdaptor.Insert(_epTimeEntry);
                // The local time log gets the EP id as its row id, so later syncs take the EP
                // entry for this one and do not insert it again.
                EPLocalObjectUtils.MarkALBEZOObjectWithEPId(_albezoTimeEntry, _epTimeEntry);
                // Persists the local time entry after the marking step has changed it.
                TimeEntryService.UpdateTimeEntryInfoSync(_albezoTimeEntry);
            }
        }

        public override BusinessLogic.Entities.TimeEntry SynchronizableObject
        {
            get { return this._albezoTimeEntry; }
        }

        public override IEntityConverter<BusinessLogic.Entities.TimeEntry, API.TimeEntry> GetConverter()
        {
            return new EPTimeLogConverter();
        }


        /// <summary>
        /// Null until SynchronizeAction has completed an insert.
        /// </summary>
        public API.TimeEntry InsertedObject
        {
            get
            {
                return _epTimeEntry;
            }
        }

        protected override API.Task GetEPTask()
        {
            // Resolves the EP task from the local entry's TaskID; it is called both for the
            // permission check and in MakeFullTimeLogData.
            return GetEPTaskByAlbezoID(this.SynchronizableObject.TaskID);
        }
    }
}
