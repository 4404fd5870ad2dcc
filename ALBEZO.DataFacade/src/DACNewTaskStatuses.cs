/*
 * Maps NewTaskStatus objects to TT_NewTaskStatuses keyed by ID; through SynchronizableMapper, a
 * Delete keeps the row, sets IsDeleted and DeleteTimestamp, and saves them through Update.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACNewTaskStatuses : SynchronizableMapper
    {
        public override string TableName => "TT_NewTaskStatuses";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.NewTaskStatus";

        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.NewTaskStatusCollection";

        public override string PKName => "ID";

        public override Type DomainObjectType => typeof(NewTaskStatus);
    }
}
