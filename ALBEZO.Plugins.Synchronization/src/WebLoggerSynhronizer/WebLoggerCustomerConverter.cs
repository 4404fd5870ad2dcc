/*
 * Maps a web logger customer onto an ALBEZO customer by copying only the name into CompanyName.
 * The constructor that takes an existing customer works on a clone, so the original is not changed
 * and its other fields carry over.
 */
using System;
using ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer.LocalEntities;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    class WebLoggerCustomerConverter : IEntityConverter<Customer,BusinessLogic.Entities.Customer>
    {
        private BusinessLogic.Entities.Customer _albezoCustomer;

        public WebLoggerCustomerConverter()
        {
            _albezoCustomer = new BusinessLogic.Entities.Customer();
        }

        public WebLoggerCustomerConverter(BusinessLogic.Entities.Customer existingCustomer)
        {
            _albezoCustomer = (BusinessLogic.Entities.Customer)existingCustomer.Clone();
        }

        /// <summary>
        /// Each call returns the same held instance, so a second conversion with one converter
        /// overwrites the first result.
        /// </summary>
        public ALBEZO.BusinessLogic.Entities.Customer Convert(Customer fromObject)
        {
            _albezoCustomer.CompanyName = fromObject.InnerCustomer.Customer.Name;
            return _albezoCustomer;
        }
    }
}
