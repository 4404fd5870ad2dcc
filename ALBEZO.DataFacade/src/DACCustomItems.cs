using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Represents a data access class for the CustomItems table.
    /// </summary>
    public class DACCustomItems : MapperBase
    {
        /// <summary>
        /// Gets the current mapper table name.
        /// </summary>
        public override string TableName => "CustomItems";

        /// <summary>
        /// Gets the mapped domain object type.
        /// </summary>
        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.CustomItem";

        /// <summary>
        /// Gets the mapped domain object collection type.
        /// </summary>
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.CustomItemCollection";

        /// <summary>
        /// Gets the table primary key name.
        /// </summary>
        public override string PKName => "ID";

        /// <summary>
        /// Gets the domain object type.
        /// </summary>
        public override Type DomainObjectType => typeof(CustomItem);

        /// <summary>
        /// Creates a new instance of the DACCustomItems class.
        /// </summary>
        public DACCustomItems()
        {

        }
    }
}
