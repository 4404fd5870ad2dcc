/*
 * Deletes a user through UserService. Only when that call returns true does it remove the cached
 * user with the same UserId.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    abstract class UserLocalDelete : DeleteLocalSynchObject<User>
    {
        public override void DeleteLocalObject(User localObj)
        {
            if (UserService.Delete(localObj))
            {
                // If the user is not cached, FindIndex gives -1 and RemoveAt throws
                // ArgumentOutOfRangeException.
                int localObjIndex = AlbezoSynchObjectsCache.AllAlbezoUsers.FindIndex(u => u.UserId == localObj.UserId);
                AlbezoSynchObjectsCache.AllAlbezoUsers.RemoveAt(localObjIndex);
            }
        }
    }
}
