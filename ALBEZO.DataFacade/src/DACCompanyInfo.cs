/*
 * Points MapperBase at the CompanyDetails table, keyed by CompanyInfoID, with CompanyInfo and
 * CompanyInfoCollection as the object and collection types it works with.
 */
using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    public class DACCompanyInfo : MapperBase
    {
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.CompanyInfoCollection";

        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.CompanyInfo";

        public override string PKName => "CompanyInfoID";

        public override string TableName => "CompanyDetails";

        public override Type DomainObjectType => typeof(CompanyInfo);
    }
}
