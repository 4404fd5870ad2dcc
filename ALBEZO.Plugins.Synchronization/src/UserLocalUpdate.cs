/*
 * Saves an updated user through UserService, then replaces the cached entry with the same UserId
 * with the saved object. Restoring is not supported, so GetObjectRestorer returns null.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    abstract class UserLocalUpdate<TFrom> : UpdateLocalSynchObject<TFrom, User>
        where TFrom : IRemoteSynchronizableEntity
    {
        public override bool SupportObjectRestore
        {
            get { return false; }
        }

        public override IRestoreObject<User> GetObjectRestorer()
        {
            return null;
        }


        public override void UpdateLocalObject(User fullLocalObjectData)
        {
            UserService.Save(fullLocalObjectData, false);
            // If the user is not cached, FindIndex gives -1 and the indexer assignment throws
            // ArgumentOutOfRangeException.
            int localObjIndex = AlbezoSynchObjectsCache.AllAlbezoUsers.FindIndex(u => u.UserId == fullLocalObjectData.UserId);
            AlbezoSynchObjectsCache.AllAlbezoUsers[localObjIndex] = fullLocalObjectData;
        }

        protected override void MakeLocalObjectReferenses(ref User locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }


    }
}
