using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Data access class for the Tasks table.
    /// </summary>
    public class DACTasks : SynchronizableMapper
    {
        /// <summary>
        /// Returns the persistent collection's type name.
        /// </summary>
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.TaskCollection";

        /// <summary>
        /// returns the mapped domain object's type name.
        /// </summary>
        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.Task";

        /// <summary>
        /// Gets the current table's primary key name.
        /// </summary>
        public override string PKName => "TaskID";

        /// <summary>
        /// Returns the table name.
        /// </summary>
        public override string TableName => "TT_Tasks";

        /// <summary>
        /// Gets the domain object type.
        /// </summary>
        public override Type DomainObjectType => typeof(Task);
    }
}
