/*
 * Shared enums and interfaces of the synchronization plugin. They cover change kinds, log levels,
 * progress and completion states, and remote client ids. They also define the contracts for a
 * synch object and its converter, and for a remote entity that builds insert, update and delete
 * synch objects.
 */
using System;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// Each change type is its own bit, so values combine; for example Updated | Inserted is 0x6.
    /// </summary>
    [Flags]
    public enum SynchObjectChangeType
    {
        Deleted = 0x1,
        Updated = 0x2,
        Inserted = 0x4,
        Unchanged = 0x8
    }

    /// <summary>
    /// Numbering starts at 1, so Warning is 2, Error is 3 and None is 4.
    /// </summary>
    internal enum MessageLevel
    {
        Message = 1,
        Warning,
        Error,
        None
    }

    internal enum ProgressType
    {
        PackChanged,
        SynchObjectChanged,
        ProgressChanged
    }

    internal enum SyncCompleteStatus
    {
        Successfuly,
        Failed,
    }

    internal enum SyncOperationType
    {
        SingleObjectSynchronization,
        PackageObjectSynchronization,
    }

    /// <summary>
    /// Explicit numbers give each remote service a fixed id.
    /// </summary>
    internal enum RemoteClientId
    {
        WebLogger = 1,
        EasyProjects = 2,
        FreshBooks = 3
    }

    internal interface ISynchronize
    {
        void Synchronize();
        SynchDescription SynchObjectDescription { get; }
    };

    internal interface ISynchObject<FromType, ToType> : ISynchronize
    {
        FromType SynchronizableObject { get; }
        IEntityConverter<FromType, ToType> GetConverter();
    };

    internal interface IEntityConverter<FromType, ToType>
    {
        ToType Convert(FromType fromObject);
    };


    internal interface ILocalBilling
    {
        AlbezoBilling LocalBilling { get; set; }
    }

    internal interface IInsertSynchObject<T>
    {
        T InsertedObject { get; }
    };

    /// <summary>
    /// The constraint limits existing objects to local synchronizable entities, which carry the
    /// RowID used to match remote rows.
    /// </summary>
    internal interface IExistingSynchObject<T>
        where T : ALBEZO.BusinessLogic.Entities.SynchronizableEntity
    {
        T GetExistingObject();
    };


    internal interface IRestoreObject<T>
        where T : ALBEZO.BusinessLogic.Entities.SynchronizableEntity
    {
        bool Restore(T objectToRestore);
    }

    /// <summary>
    /// Update and delete take the existing local object, while insert needs none because nothing
    /// local exists yet.
    /// </summary>
    internal interface IRemoteSynchronizableEntity
    {
        ISynchronize CreateInsertSynchObj();
        ISynchronize CreateUpdateSynchObj(
            ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj);
        ISynchronize CreateDeleteSynchObj(
            ALBEZO.BusinessLogic.Entities.SynchronizableEntity albezoExistingObj);
    };

}
