/*
 * Creates, copies, lists, updates and marks deleted the customer records of the current user.
 * Writes go through the registered DACCustomers mapper, while customer, project and expense lists
 * come from Gateway tables mapped row by row. The shared NavigationHelper.CustomersCount goes up
 * on each successful insert by the field-based AddNewCustomer overloads and DuplicateCustomer, and
 * is overwritten with the row count on each full customer list. SetIsDeleted cascades to the
 * customer's projects and expenses inside one transaction.
 */
using System;
using System.Data;
using System.Transactions;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Entities.Collections;
using ALBEZO.Common;
using ALBEZO.DataFacade;
using Solvetix.Core;
using Solvetix.Core.Interfaces;
using Solvetix.Core.Mapping;

namespace ALBEZO.BusinessLogic.Operations
{
    public class CustomerService
    {
        public static DACCustomers Mapper
        {
            get
            {
                IMapper res = MapperRegistry.GetMapper(typeof (Customer));
                return res as DACCustomers;
            }
        }


        public static Customer AddNewCustomer(string companyName, string address, string country, string phone1, string phone2, string fax, string notes, decimal rate, bool isEnabled, string email)
        {
            Customer newCustomer = new Customer();
            // The owner is always the logged-in user, not a parameter; SyncDate is stored as
            // DBNull here, while the overload taking startSyncTime stores that time.
            newCustomer.UserID = NavigationHelper.CurrentUser.UserId;
            newCustomer.CompanyName = companyName;
            newCustomer.AddressInfo = address;
            newCustomer.Country = country;
            newCustomer.Phone1 = phone1;
            newCustomer.Phone2 = phone2;
            newCustomer.Fax = fax;
            newCustomer.Notes = notes;
            newCustomer.Rate = rate;
            newCustomer.IsEnabled = isEnabled;
            newCustomer.Email = email;
            newCustomer.SyncDate = DBNull.Value;

            if (InsertCustomer(newCustomer))
            {
                // The cached count goes up only when the insert reports success; a false result
                // returns null and leaves the count unchanged.
                NavigationHelper.CustomersCount++;
                return newCustomer;
            }
            else
                return null;
        }

        public static Customer AddNewCustomer(string companyName, string address, string country, string phone1, string phone2, string fax, string notes, decimal rate, bool isEnabled, string email, int epID, System.DateTime startSyncTime)
        {
            Customer newCustomer = new Customer();
            newCustomer.UserID = NavigationHelper.CurrentUser.UserId;
            // Unlike the first overload, null strings are stored as empty strings, so a null fax
            // becomes "".
            newCustomer.CompanyName = companyName ?? string.Empty;
            newCustomer.AddressInfo = address ?? string.Empty;
            newCustomer.Country = country ?? string.Empty;
            newCustomer.Phone1 = phone1 ?? string.Empty;
            newCustomer.Phone2 = phone2 ?? string.Empty;
            newCustomer.Fax = fax ?? string.Empty;
            newCustomer.Notes = notes ?? string.Empty;
            newCustomer.Rate = rate;
            newCustomer.IsEnabled = isEnabled;
            newCustomer.Email = email ?? string.Empty;
            newCustomer.EPID = epID;
            newCustomer.SyncDate = startSyncTime;
            if (InsertCustomer(newCustomer))
            {
                NavigationHelper.CustomersCount++;
                return newCustomer;
            }
            else
                return null;
        }

        public static Customer GetCustomerByID(int id)
        {
            return MapperRegistry.GetMapper(typeof(Customer)).Find(id) as Customer;
        }

        public static Customer DuplicateCustomer(Customer customer)
        {
            // A copy of the mapped fields, so the caller's object keeps its name and ID.
            Customer newCustomer = (Customer)customer.Clone();
            // The suffix is appended with no separator, so "Acme" becomes "AcmeCopy"; the ID is
            // then reset to 0 before the insert.
            newCustomer.CompanyName += "Copy";
            newCustomer.ID = 0;

            IDomainObject dom = newCustomer;
            if (Mapper.Insert(ref dom))
            {
                NavigationHelper.CustomersCount++;
                return newCustomer;
            }
            else
                return null;
        }

        public static bool DeleteCustomer(Customer objCustomer)
        {
            // Always throws, whatever the argument; SetIsDeleted is the delete path that does the
            // work.
            throw new Exception
                (
                    "Ïîñìàòðåòü íóæåí ëè ýòîò ìåòîä(íàäî ëè óäëÿòü èç áàçû). Â ïðîåêòàõ è òàñêàõ òîæå ñàìîå"
                );
        }


        /// <summary>
        /// The customer's projects and expenses are removed only when the customer delete succeeds;
        /// the scope is completed either way and the delete's result returned.
        /// </summary>
        public static bool SetIsDeleted(Customer objCustomer)
        {
            IDomainObject dom = objCustomer.GetAsDomainObject();
            using( TransactionScope ts = new TransactionScope() )
            {
                bool result = Mapper.Delete(ref dom);
                if (result)
                {
                    // Only non-deleted projects and expenses are fetched, and each is removed
                    // through its own service inside this scope; an exception there skips
                    // Complete, so the scope rolls back.
                    foreach (Project project in GetProjectsForCustomer(objCustomer, false))
                    {
                        ProjectService.SetIsDeleted(project);
                    }

                    foreach (ExpenseEntry expense in GetCustomerExpenses(objCustomer, false))
                    {
                        ExpenseEntryService.DeleteExpenseEntry(expense);
                    }
                }

                ts.Complete();
                return result;
            }
        }

        public static CustomerCollection GetAllCustomers()
        {
            // Always throws; the overload that takes getDeleted is the one that returns customers.
            throw new Exception
                (
                    "Óñòàðåë, íóæíî çàìåíèòü íà GetAllCustomers( bool getDeleted )"
                );
        }

        public static CustomerCollection GetAllCustomers(bool getDeleted)
        {
            CustomerCollection customers = new CustomerCollection();

            // Rows are filtered by the current user's ID, with getDeleted passed through to the
            // gateway.
            DataTable dt = Gateway.GetTableOfCustomers(NavigationHelper.CurrentUser.UserId, getDeleted);

            foreach (DataRow dr in dt.Rows)
            {
                Customer customer = (Customer)Mapper.CreateObject( dr );
                customers.Add(customer);
            }

            // The shared count is overwritten with the number of rows just listed, whatever
            // getDeleted was.
            NavigationHelper.CustomersCount = customers.Count;

            return customers;
        }

        public static CustomerCollection GetAllCustomersSync()
        {
            CustomerCollection customers = new CustomerCollection();
            Customer customer = new Customer();

            DataTable dt = Gateway.GetTableOfCustomersSync(NavigationHelper.CurrentUser.UserId);

            foreach (DataRow dr in dt.Rows)
            {
                object customerObject = new Customer();
                // Unlike GetAllCustomers, each row is copied onto a fresh Customer by MapperHelper
                // instead of being built by the mapper's CreateObject.
                MapperHelper.AssignPropertyValuesFromDR(dr, ref customerObject);
                customers.Add(customerObject);
            }

            NavigationHelper.CustomersCount = customers.Count;

            return customers;
        }

        public static bool UpdateCustomerInfo(Customer objCustomer)
        {
            // Clearing SyncDate on every normal update is the only difference from
            // UpdateCustomerInfoSync, which keeps whatever SyncDate the caller set.
            objCustomer.SyncDate = DBNull.Value;

            IDomainObject dom = objCustomer.GetAsDomainObject();
            return Mapper.Update( ref dom );
        }

        public static bool UpdateCustomerInfoSync(Customer objCustomer)
        {
            IDomainObject dom = objCustomer.GetAsDomainObject();
            return Mapper.Update(ref dom);
        }

        public static ProjectCollection GetProjectsForCustomer(Customer customer, bool isGetDeleted)
        {
            DataTable dt = Gateway.GetTableOfProjects(customer, isGetDeleted);

            // Declared as EntityCollection but created as a ProjectCollection, so the as cast at
            // the end returns the same object.
            EntityCollection res = new ProjectCollection();

            foreach (DataRow dr in dt.Rows)
            {
                object proj = new Project();
                MapperHelper.AssignPropertyValuesFromDR(dr, ref proj);

                res.Add(proj);
            }

            return (res as ProjectCollection);
        }

        public static ExpenseCollection GetCustomerExpenses(Customer customer, bool isgetDeleted)
        {
            DataTable table = Gateway.GetTableOfCustomerExpenses(customer, isgetDeleted);

            ExpenseCollection res = new ExpenseCollection();

            foreach (DataRow dr in table.Rows)
            {
                object exp = new ExpenseEntry();
                MapperHelper.AssignPropertyValuesFromDR(dr, ref exp);

                res.Add(exp);
            }

            return res;
        }

        public static bool HasProjects(Customer customer)
        {
            // Only non-deleted projects are counted.
            ProjectCollection projs = GetProjectsForCustomer(customer, false);
            if (projs.Count > 0)
                return true;
            return false;
        }

        public static bool AddNewCustomer(Customer newCustomer)
        {
            // Unlike the field-based overloads, this sets no owner or SyncDate and leaves
            // CustomersCount unchanged.
            return InsertCustomer(newCustomer);
        }

        private static bool InsertCustomer(Customer objCustomer)
        {
            IDomainObject dom = objCustomer.GetAsDomainObject();
            // Only the bool comes back: if Insert replaces dom, that replacement is dropped and
            // callers keep using objCustomer.
            return Mapper.Insert(ref dom);
        }
    }
}
