/*
 * Applies remote changes to an existing ALBEZO category and mirrors them in the shared cache.
 * Restore is switched off, so the base update flow never asks for a restorer. Reference fixing
 * only writes a log line.
 */
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;

namespace ALBEZO.Plugins.Synchronization
{
	internal abstract class CategoryLocalUpdate<TFrom> :
		UpdateLocalSynchObject<TFrom, NewCategory> where TFrom : IRemoteSynchronizableEntity
	{
        /*
         * ALBEZO- We can't restore Category object
         */
        public override bool SupportObjectRestore
        {
            get { return false; }
        }

        #region interface IExistingSynchObject<TobjectType> impl

        /// <summary>
        /// Returns null. The base flow checks SupportObjectRestore before calling this, so with
        /// false above this method is not reached from that flow.
        /// </summary>
        public override IRestoreObject<NewCategory> GetObjectRestorer()
        {
            return null;
        }

        #endregion // interface IExistingSynchObject<TobjectType> impl

        #region ILocalSynchObject<TFrom,TTo> interface impl

        protected override void MakeLocalObjectReferenses(ref NewCategory locObj)
        {
            SynchronizationContext.Logger.WriteMessageLine("\t<not needed>");
        }

        #endregion //#region ILocalSynchObject<TFrom,TTo> interface impl

        #region IUpdateLocalSynchObject<TFrom, TTo> interface impl

		public override void UpdateLocalObject(NewCategory fullLocalObjectData)
		{
		    NewCategoriesService.UpdateCategory(fullLocalObjectData);            
		    // Finds the cached entry by CategoryID and replaces it with the updated object. An
		    // entry must already exist: FindIndex gives -1 otherwise, and the indexer then throws.
		    var locCategoryIndex = AlbezoSynchObjectsCache.AllAlbezoCategoriesCollection.FindIndex(c => c.CategoryID == fullLocalObjectData.CategoryID);
			AlbezoSynchObjectsCache.AllAlbezoCategoriesCollection[locCategoryIndex] = fullLocalObjectData;
		}

		#endregion //#region IUpdateLocalSynchObject<TFrom, TTo> interface impl
	}
}
