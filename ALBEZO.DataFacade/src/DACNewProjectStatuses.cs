/*
 * Maps NewProjectStatus objects to TT_NewProjectStatuses keyed by ID; SynchronizableMapper rejects
 * objects that are not a SynchronizableEntity with ArgumentException, stamps timestamps, and
 * deletes by setting IsDeleted and updating.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACNewProjectStatuses : SynchronizableMapper
    {
        public override string TableName => "TT_NewProjectStatuses";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.NewProjectStatus";

        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.NewProjectStatusCollection";

        public override string PKName => "ID";

        public override Type DomainObjectType => typeof(NewProjectStatus);
    }
}
