/*
 * Provides a dependent invoice that needs no stored data: one placeholder item, a fixed customer,
 * fixed discount and prepayment, and taxes from settings.
 */
using System.Collections.Generic;
using ALBEZO.Modules.Invoices.Properties;
using Customer = ALBEZO.BusinessLogic.Entities.Customer;
using Entities = ALBEZO.BusinessLogic.Entities;
namespace ALBEZO.Modules.Invoices.InvoiceDependent
{
    public class SampleDependentInvoice : DependentInvoice
    {
        public SampleDependentInvoice()
            : base()
        {
            List<InvoiceItem> items = new List<InvoiceItem>();
            Entities.Project project = new Entities.Project();
            project.Name = "Project";
            Entities.Task tsk = new Entities.Task();
            tsk.Title = "Task";
            string tlDesc = "Time entry description";
            Entities.User user = new Entities.User("User", null, -1, "User", Entities.Roles.User, null, true, 0, null, null);
            items.Add(new SampleInvoiceItem(user, project, tsk, tlDesc));
            // Assigning the items marks them Completed, so no data generation runs. It also
            // computes StaticBilling before the discount, prepayment and taxes below are set.
            InvoiceItems = items;
            MetaData.Discount = 5;
            MetaData.Prepayment = 5;
            MetaData.Tax1 = Settings.Default.Tax1;
            MetaData.Tax2 = Settings.Default.Tax2;
        }

        #region overridden properties

        /// <summary>
        /// Returns a new fixed customer with ID -1 on each read instead of looking one up by
        /// CustomerID.
        /// </summary>
        public override Customer Customer
        {
            get 
            { 
                return new Customer(-1, "John Doe & Co.", "25, Anystreet, of. 67\nAnytown, USA\nANY-7777888" , "USA", "", "", "", 1, "", true); 
            }
        }
        #endregion
    }
}
