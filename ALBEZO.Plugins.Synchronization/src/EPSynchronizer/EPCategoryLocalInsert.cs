/*
 * Binds one EP API category to the generic category insert. It supplies the remote object, a
 * converter with no existing ALBEZO category, the step that marks the local object with the EP id,
 * and a description for the log.
 */
using ALBEZO.BusinessLogic.Entities;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
	internal class EPCategoryLocalInsert : CategoryLocalInsert<API.Category>
	{
		private readonly API.Category _epCategory;

		#region Constructor

		public EPCategoryLocalInsert(API.Category epCategory)
		{
			_epCategory = epCategory;
		}

		#endregion // Constructor

		#region ILocalSynchObject<TFrom,TTo> interface impl

		protected override void MarkLocalObjectWithRemoteId(ref NewCategory locObj,
		                                                    API.Category remoteObject)
		{
			// Delegates to EPLocalObjectUtils, as every EP wrapper in these files does.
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
            return new AlbezoNewCategoryConverter();
        }

		public override SynchDescription SynchObjectDescription
		{
			get
			{
				// For Name 'Design' and ID 7 this yields "EP Category 'Design', EPID = 7". The
				// target side stays empty because no local category exists yet.
				return new SynchDescription
				           {
				           	FromObjectDescription = string.Format("EP Category '{0}', EPID = {1}", SynchronizableObject.Name, SynchronizableObject.ID),
                            ToObjectDescription = string.Empty,
                            ActionDescription = "insert"
				           };
			}
		}

		#endregion // Public Properties
    }
}
