/*
 * Inserts a user through UserService, adds the returned user to the cache and exposes it as
 * InsertedObject. Users need no reference checks or linking, so those steps only log a note, and
 * validation always passes.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    /// <summary>
    /// User inserter which inherits generic inserter
    /// 
    /// </summary>
    abstract class UserLocalInsert<TFrom> : InsertLocalSynchObject<TFrom, User>
        where TFrom : IRemoteSynchronizableEntity
    {

        private User User { get; set; }

        public override void InsertLocalObject(User localObj)
        {
            // The object the service returns, not localObj, is stored and cached.
            User = UserService.AddNewUser(localObj, false);
            AlbezoSynchObjectsCache.AllAlbezoUsers.Add(User);
        }

        public override User InsertedObject
        {
            // This is null until InsertLocalObject has run.
            get { return User; }
        }

        protected override bool ValidateReferenseObjects(User localObject)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<currently not needed>");
            return true;
        }

        protected override void MakeLocalObjectReferenses(ref User locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }


    }
  
}
