using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Represents a data access class for the SyncLog table.
    /// </summary>
    public class DACSyncLog : MapperBase
    {
        /// <summary>
        /// Returns the persistent collection's case sensitive type name.
        /// </summary>
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.SyncLogCollection";

        /// <summary>
        /// Returns the mapped domain object's case sensitive type name.
        /// </summary>
        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.SyncLog";

        /// <summary>
        /// Returns the table primary key name.
        /// </summary>
        public override string PKName => "Id";

        /// <summary>
        /// Returns the table name.
        /// </summary>
        public override string TableName => "SyncHistory";

        /// <summary>
        /// Gets the domain object type.
        /// </summary>
        public override Type DomainObjectType => typeof(SyncLog);
    }
}
