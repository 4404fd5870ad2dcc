/*
 * Pairs an EP API category with the ALBEZO category it maps to and feeds both into the generic
 * category update. The existing category serves as the local state for the base flow and is also
 * handed to the converter. A null remote timestamp is returned, which the base flow treats as no
 * newer remote data.
 */
using System;
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
	internal class EPCategoryLocalUpdate : CategoryLocalUpdate<API.Category>
	{
		private API.Category _epCategory;
		private NewCategory _albezoNewCategory;

		#region Constructor

		public EPCategoryLocalUpdate(API.Category epCategory, NewCategory albezoNewCategory)
		{
			// Both objects are required, because the description and the converter use both. A
			// null on either side is rejected with ArgumentException.
			if (albezoNewCategory != null && epCategory != null)
			{
				_epCategory = epCategory;
				_albezoNewCategory = albezoNewCategory;
			}
			else
			{
				throw new ArgumentException();
			}
		}

		#endregion // Constructor

		#region IExistingSynchObject<TTo> interface impl

		public override NewCategory GetExistingObject()
		{
			return _albezoNewCategory;
		}

		public override DateTime? GetRemoteUpdateTimestamp()
		{
			// With null, SynchronizeAction takes its 'not needed by timestamps' or 'deleted object
			// unchanged' branch and does not update.
			return null;
		}

		#endregion // IExistingSynchObject<TTo> interface impl

		#region ILocalSynchObject<TFrom,TTo> interface impl

		protected override void MarkLocalObjectWithRemoteId(ref NewCategory locObj,
		                                                    API.Category remoteObject)
		{
			EPLocalObjectUtils.MarkALBEZOObjectWithEPId(locObj, remoteObject);
		}

		#endregion // ILocalSynchObject<TFrom,TTo> interface impl

		#region Public Properties

		public override API.Category SynchronizableObject
		{
			get { return _epCategory; }
		}

        public override IEntityConverter<API.Category, NewCategory> GetConverter()
        {
            // Unlike the insert wrapper, this one gives the converter the existing category.
            return new AlbezoNewCategoryConverter(_albezoNewCategory);
        }

		public override SynchDescription SynchObjectDescription
		{
			get
			{
				return new SynchDescription
				           {
				           	FromObjectDescription = string.Format("EP Category '{0}', EP_ID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
				           	ToObjectDescription = string.Format("ALBEZO Category '{0}', ALBEZO_ID = {1}", _albezoNewCategory.Name, _albezoNewCategory.CategoryID),
				           	ActionDescription = "update"
				           };
			}
		}

		#endregion // Public Properties
	}
}
