using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Maps AlbezoOptions to the AlbezoOptions table, keyed by Id; DomainObjectType keeps the base
    /// implementation.
    /// </summary>
    public class DACAlbezoOptions : MapperBase
    {
        public override string TableName => "AlbezoOptions";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.AlbezoOptions";

        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.AlbezoOptionsCollection";

        public override string PKName => "Id";
    }
}
