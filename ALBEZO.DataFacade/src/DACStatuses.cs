/*
 * Maps Status objects to TT_Statuses keyed by StatusID through plain MapperBase, so unlike
 * DACNewTaskStatuses, Delete goes to the inherited MapperBase method without soft-delete stamping.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACStatuses : MapperBase
    {
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.StatusCollection";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.Status";

        public override string PKName => "StatusID";

        public override string TableName => "TT_Statuses";

        public override Type DomainObjectType => typeof(Status);
    }
}
