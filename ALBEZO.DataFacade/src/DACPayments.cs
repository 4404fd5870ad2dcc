using System;
using ALBEZO.BusinessLogic.Entities;
using Solvetix.Core.Mapping;

namespace ALBEZO.DataFacade
{
    /// <summary>
    /// Represents a data access class for the Payments table.
    /// </summary>
    public class DACPayments : MapperBase
    {
        /// <summary>
        /// Returns a case sensitive type name of the mapped domain object collection.
        /// </summary>
        public override string PersistentCollectionType => "ALBEZO.BusinessLogic.Entities.PaymentsCollection";

        /// <summary>
        /// Returns a case sensitive type name of the mapped domain object.
        /// </summary>
        public override string PersistentType => "ALBEZO.BusinessLogic.Entities.Payment";

        /// <summary>
        /// Gets the table primary key name.
        /// </summary>
        public override string PKName => "ID";

        /// <summary>
        /// Gets the current mapper table name.
        /// </summary>
        public override string TableName => "Payments";

        /// <summary>
        /// Returns the domain object type.
        /// </summary>
        public override Type DomainObjectType => typeof(Payment);

        /// <summary>
        /// Creates a new instance of the DACPayments class.
        /// </summary>
        public DACPayments()
        {

        }
    }
}
