using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;
using Solvetix.Core.Interfaces;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Data access class for the Customers table.
    /// </summary>
    public class DACCustomers : SynchronizableMapper
    {
        /// <summary>
        /// Returns the persistent collection's type name.
        /// </summary>
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.CustomerCollection";

        /// <summary>
        /// Returns the mapped domain object's type name.
        /// </summary>
        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.Customer";

        /// <summary>
        /// Returns the table primary key name.
        /// </summary>
        public override string PKName => "CustomerID";

        /// <summary>
        /// Returns the table name.
        /// </summary>
        public override string TableName => "TT_CustomerDetails";

        /// <summary>
        /// Gets the domain object type.
        /// </summary>
        public override Type DomainObjectType => typeof(Customer);

        /// <summary>
        /// Creates a new instance of the DACCustomers class.
        /// </summary>
        public DACCustomers()
        {

        }
    }
}
