/*
 * Inserts a category converted from a remote entity into ALBEZO and keeps the shared category
 * cache in step. InsertLocalObject stores the category the service returns, and InsertedObject
 * then exposes it. The reference hooks only write a log line.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
    internal abstract class CategoryLocalInsert<TFrom> : 
        InsertLocalSynchObject<TFrom, NewCategory> where TFrom : IRemoteSynchronizableEntity
    {
        /// <summary>
        /// Null until InsertLocalObject runs; holds the service's result rather than the argument.
        /// </summary>
        NewCategory _category;

        public override void InsertLocalObject(NewCategory localObject)
        {            
            _category = NewCategoriesService.InsertCategory(localObject);
            // Adds the returned instance to the cache so that cache readers see the new category.
            AlbezoSynchObjectsCache.AllAlbezoCategoriesCollection.Add(_category);
        }

        #region ILocalSynchObject<TFrom,TTo> interface impl

        protected override bool ValidateReferenseObjects(NewCategory localObject)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<currently not needed>");
            return  true;
        }

        protected override void MakeLocalObjectReferenses(ref NewCategory locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }

        #endregion //#region ILocalSynchObject<TFrom,TTo> interface impl

        #region IInsertLocalSynchObject<TTo> interface impl

        public override NewCategory InsertedObject
        {
            get { return _category; }
        }

        #endregion //#region IInsertLocalSynchObject<TTo> interface impl

    }
}
