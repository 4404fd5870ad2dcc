/*
 * Supplies MapperBase with the TT_Categories table, its CategoryID key and the Category and
 * CategoryCollection types, so category rows are read and written as Category objects.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACCategories : MapperBase
    {
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.CategoryCollection";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.Category";

        public override string PKName => "CategoryID";

        public override string TableName => "TT_Categories";

        public override Type DomainObjectType => typeof(Category);
    }
}
