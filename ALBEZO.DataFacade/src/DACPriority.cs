/*
 * Supplies MapperBase with the TT_Priority table, the PriorityID key and the Priority and
 * PriorityCollection type names; it adds no behavior of its own.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACPriority : MapperBase
    {
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.PriorityCollection";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.Priority";

        public override string PKName => "PriorityID";

        public override string TableName => "TT_Priority";

        public override Type DomainObjectType => typeof(Priority);
    }
}
