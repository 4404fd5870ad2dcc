using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Data access class for the Projects table.
    /// </summary>
    public class DACProjects : SynchronizableMapper
    {
        /// <summary>
        /// Returns the persistent collection type.
        /// </summary>
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.ProjectCollection";

        /// <summary>
        /// Returns the mapped domain object type name.
        /// </summary>
        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.Project";

        /// <summary>
        /// Gets the table primary key name.
        /// </summary>
        public override string PKName => "ProjectID";

        /// <summary>
        /// Returns the table name.
        /// </summary>
        public override string TableName => "TT_Projects";

        /// <summary>
        /// Gets the domain object type.
        /// </summary>
        public override Type DomainObjectType => typeof(Project);
    }
}
