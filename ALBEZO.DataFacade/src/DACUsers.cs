using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Represents a data access class for the TT_Users table.
    /// </summary>
    public class DACUsers : SynchronizableMapper
    {
        /// <summary>
        /// Returns the current table name.
        /// </summary>
        public override string TableName => "TT_Users";

        /// <summary>
        /// Returns the domain object type.
        /// </summary>
        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.User";

        /// <summary>
        /// Returns the domain object collection type.
        /// </summary>
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.UserCollection";

        /// <summary>
        /// Returns the table primary key name.
        /// </summary>
        public override string PKName => "UserId";

        /// <summary>
        /// Gets the domain object type.
        /// </summary>
        public override Type DomainObjectType => typeof(User);
    }
}
