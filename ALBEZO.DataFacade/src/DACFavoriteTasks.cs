/*
 * Maps FavoriteTask objects and FavoriteTaskCollection to the TT_UserOps table through MapperBase,
 * with OptionID as the primary key column.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACFavoriteTasks : MapperBase
    {
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.FavoriteTaskCollection";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.FavoriteTask";

        public override string PKName => "OptionID";

        public override string TableName => "TT_UserOps";

        public override Type DomainObjectType => typeof(FavoriteTask);
    }
}
