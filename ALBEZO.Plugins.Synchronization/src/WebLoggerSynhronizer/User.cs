/*
 * Applies a WebLogger user to the local ALBEZO store as one of three operations: insert, update or
 * delete. Each class wraps the WebLogger user passed to its constructor and overrides hooks of its
 * base class. Update and delete also hold the matching ALBEZO user; when none is passed in, they
 * look it up by the inner user's RowId. Insert and update get a WebLoggerUserConverter to map
 * between the two user types and write the remote Id into the local RowID. Delete compares the
 * remote change time with the local update time, and keeps the local user when its change is not
 * older.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ALBEZO.Plugins.Synchronization;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    /// <summary>
    /// Insert operation. It holds no ALBEZO user, because none exists yet for this WebLogger user.
    /// </summary>
    class WLUserLocalInsert : UserLocalInsert<ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User>
    {
        private ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User wlUser;

        private ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User WlUser
        {
            get { return wlUser; }
            set { wlUser = value; }
        }

        public WLUserLocalInsert(ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User wlUser)
        {
            WlUser = wlUser;
        }

        /// <summary>
        /// Writes the remote Id into the RowID of the caller's local user through the ref
        /// parameter, then logs that value. The update class repeats this body unchanged.
        /// </summary>
        protected override void MarkLocalObjectWithRemoteId(ref User locObj, ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User remoteObject)
        {
            locObj.RowID = remoteObject.Id;
            SynchronizationContext.Logger.WriteLogLine(new LogItem(String.Format("\tInstalled user's local row Id: {0}", remoteObject.Id)));
        }

        public override ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User SynchronizableObject
        {
            get { return WlUser; }
        }

        public override IEntityConverter<ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User, User> GetConverter()
        {
            return new WebLoggerUserConverter();
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                // Builds a new description on every read. The target description is empty because
                // an insert has no existing ALBEZO user to name.
                return new SynchDescription
                {
                    ActionDescription = "insert",
                    FromObjectDescription =
                        string.Format("WebLogger User {0}, ID = {1}", SynchronizableObject.InnerUser.User.Name, SynchronizableObject.InnerUser.RowId),
                    ToObjectDescription = string.Empty
                };
            }
        }

        protected override bool CheckRemoteObjectExists(LocalEntities.User synchronizableObject)
        {
            // A null lookup result means no ALBEZO user carries this RowId yet, so the insert is
            // still needed.
            User existingObject = LocalSynchObject<LocalEntities.User, User>.GetAlbezoUserByRowId(synchronizableObject.InnerUser.RowId);            
            return existingObject != null;
        }
    }

    /// <summary>
    /// Update operation. It pairs the WebLogger user with the ALBEZO user it will overwrite.
    /// </summary>
    class WLUserLocalUpdate : UserLocalUpdate<ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User>
    {
        private User existingAlbezoUser;
        private ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User wlUser;

        private User ExistingAlbezoUser
        {
            get { return existingAlbezoUser; }
            set { existingAlbezoUser = value; }
        }

        private ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User WlUser
        {
            get { return wlUser; }
            set { wlUser = value; }
        }

        /// <summary>
        /// Runs the RowId lookup before the two-argument constructor body. The lookup can return
        /// null, as the insert's existence check relies on, and the stored ALBEZO user is then
        /// null.
        /// </summary>
        public WLUserLocalUpdate(ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User wlUser)
            : this (wlUser, LocalSynchObject<LocalEntities.User, User>.GetAlbezoUserByRowId(wlUser.InnerUser.RowId))
        {
            
        }

        public WLUserLocalUpdate(ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User wlUser, User existingAlbezoUser)
        {
            WlUser = wlUser;
            ExistingAlbezoUser = existingAlbezoUser;
        }

        protected override void MarkLocalObjectWithRemoteId(ref User locObj, ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User remoteObject)
        {
            locObj.RowID = remoteObject.Id;
            SynchronizationContext.Logger.WriteLogLine(new LogItem(String.Format("\tInstalled user's local row Id: {0}", remoteObject.Id)));
        }

        public override ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User SynchronizableObject
        {
            get { return WlUser; }
        }

        public override IEntityConverter<ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User, User> GetConverter()
        {
            // Unlike the insert, this converter is given the existing ALBEZO user, which is taken
            // from GetExistingObject.
            return new WebLoggerUserConverter(GetExistingObject());
        }

        public override SynchDescription SynchObjectDescription
        {
            get
            {
                return new SynchDescription
                {
                    ActionDescription = "update",
                    FromObjectDescription =
                        string.Format("WebLogger User '{0}', WL_ID = {1}", SynchronizableObject.InnerUser.User.Name, SynchronizableObject.Id),
                    ToObjectDescription = string.Format("ALBEZO User '{0}', ALBEZO_ID = {1}", ExistingAlbezoUser.DisplayName, ExistingAlbezoUser.UserId)
                };
            }
        }

        public override User GetExistingObject()
        {
            return ExistingAlbezoUser;
        }

        public override DateTime? GetRemoteUpdateTimestamp()
        {
            // Converts the remote UTC change time to local time, the same conversion the delete
            // uses before comparing with the local UpdateTimestamp.
            return SynchronizableObject.InnerUser.ChangeUTCTime.ToLocalTime();
        }
    }

    /// <summary>
    /// Delete operation. Unlike insert and update, its base class takes no type argument, but its
    /// constructors resolve the ALBEZO user the same way as the update's.
    /// </summary>
    class WLUserLocalDelete : UserLocalDelete
    {
        private User existingAlbezoUser;
        private ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User wlUser;

        private User ExistingAlbezoUser
        {
            get { return existingAlbezoUser; }
            set { existingAlbezoUser = value; }
        }

        private ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User WlUser
        {
            get { return wlUser; }
            set { wlUser = value; }
        }

        public WLUserLocalDelete(ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User wlUser)
            : this (wlUser, LocalSynchObject<LocalEntities.User, User>.GetAlbezoUserByRowId(wlUser.InnerUser.RowId))
        {
            
        }

        public WLUserLocalDelete(ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities.User wlUser, User existingAlbezoUser)
        {
            WlUser = wlUser;
            ExistingAlbezoUser = existingAlbezoUser;
        }

        public override User GetExistingObject()
        {
            return ExistingAlbezoUser;
        }

        public override void DeleteLocalObject(User localObj)
        {            
            // The comparison is strict, so equal times keep the user. Example: a remote delete at
            // 10:05 local time with a local update at 10:00 deletes the user; a local update at
            // 10:05 or later keeps it and only logs the warning below.
            if (WlUser.InnerUser.ChangeUTCTime.ToLocalTime() > localObj.UpdateTimestamp)
            {
                base.DeleteLocalObject(localObj);
            }
            else
            {
                // Writes a Warning-level entry instead of deleting. The local user is left
                // unchanged.
                SynchronizationContext.Logger.WriteLogLine(new LogItem(String.Format("User should be restored by timestamp: local update is '{0}', server delete is {1}", localObj.UpdateTimestamp, WlUser.InnerUser.ChangeUTCTime.ToLocalTime()), MessageLevel.Warning));
            }
        }
    }
}
