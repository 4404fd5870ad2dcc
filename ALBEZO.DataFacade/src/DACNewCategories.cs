/*
 * Maps NewCategory objects to TT_NewCategories keyed by ID; it is separate from DACCategories,
 * which uses TT_Categories and CategoryID, so the two mappers never share a table.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACNewCategories : MapperBase
    {
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.NewCategoryCollection";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.NewCategory";

        public override string PKName => "ID";

        public override string TableName => "TT_NewCategories";

        public override Type DomainObjectType => typeof(NewCategory);
    }
}
