/*
 * Maps Terms objects and TermsCollection to the TT_Terms table, keyed by TermsID, relying entirely
 * on MapperBase for reads and writes.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACTerms : MapperBase
    {
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.TermsCollection";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.Terms";

        public override string PKName => "TermsID";

        public override string TableName => "TT_Terms";

        public override Type DomainObjectType => typeof(Terms);
    }
}
