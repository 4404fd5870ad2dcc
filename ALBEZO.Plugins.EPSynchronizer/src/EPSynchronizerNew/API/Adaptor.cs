/*
 * Talks to the remote service through one WCF channel per adaptor, authenticated with a user name
 * and password. Writes take an IEPEntity, check it with Validate, then send its entity name
 * (Entrity) and the matching parameter dictionary. Reads send a name plus parameters and turn the
 * returned table into a DataSet through EPDataTableAdapter. The typed reads then turn that DataSet
 * into one new entity per row via Initialize. Login reuses the credentials kept from construction.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.API;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.APIServices;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.DAO.DTOAdapters;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.Adaptors
{
    /// <summary>
    /// Wraps the service client. Every write validates the entity before its parameter dictionary
    /// is read. Login opens the session (a cookie the binding keeps) that the other calls go in.
    /// </summary>
    abstract class EpAdaptor
    {
        #region Attributes

        /// <summary>
        /// Created in the constructor; every operation goes through this one channel.
        /// </summary>
        private IAPICommonOperationService _api;
        private readonly string _login;
        private readonly string _password;

        #endregion

        #region Constructor

        protected EpAdaptor(System.ServiceModel.Channels.Binding binding, EndpointAddress endPointAddress, string login, string pwd)
        {
            // The factory stays local: only the channel it creates is kept.
            ChannelFactory<IAPICommonOperationService> factory = new ChannelFactory<IAPICommonOperationService>(binding, endPointAddress);

            // Credentials go onto the factory before CreateChannel so the channel is created with
            // them.
            InitializeClientCredentials(factory.Credentials, login, pwd);
            _api = factory.CreateChannel();
            _login = login;
            _password = pwd;
        }

        private void InitializeClientCredentials(System.ServiceModel.Description.ClientCredentials credentials, string login, string password)
        {
            //Client Credentials
            credentials.UserName.UserName = login;
            credentials.UserName.Password = password;
            // ChainTrust requires the service's certificate to chain to a trusted root; this is
            // the WCF credential check, apart from the TLS callback below.
            credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
            // ServicePointManager is process-wide, so this callback judges TLS certificates for
            // every HTTP connection in the application, not only this adaptor's; each new adaptor
            // adds the handler again.
            ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateServerCertificate);
        }

        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts only when the platform found no SSL policy errors; a name mismatch or an
            // untrusted chain returns false.
            return sslPolicyErrors == SslPolicyErrors.None;
        }


        #endregion

        #region Methods

        /// <summary>
        /// Logs in with the adaptor's login and password; false when the service refuses them.
        /// </summary>
        public bool Login()
        {
            return _api.Login(_login, _password, false);
        }

        public int Insert(IEPEntity entity)
        {
            // Validate runs first; reading CreateParameters may then throw as well, e.g. when the
            // entity's ID is not -1.
            entity.Validate();

            // The service's integer result is returned unchanged.
            return _api.Insert(entity.Entrity, entity.CreateParameters);
        }

        public bool Update(IEPEntity entity)
        {
            entity.Validate();

            // True only when the service reports exactly 1; 0 or any other count gives false.
            return (_api.Update(entity.Entrity, entity.UpdateParameters) == 1);
        }

        public bool Delete(IEPEntity entity)
        {
            entity.Validate();

            return (_api.Delete(entity.Entrity, entity.DeleteParameters) == 1);
        }

        public List<T> GetCollection<T>() where T : IEPEntity, new()
        {
            List<T> retVal = new List<T>();
            // Throwaway instance, used only to read the entity name and the query parameters.
            T entity = new T();
            var dataSet = EPDataTableAdapter.ToDataSet(_api.SelectEntities(entity.Entrity, entity.GetCollectionParameters));
            // Only the first table is read; with no rows the list comes back empty.
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                T item = new T();
                item.Initialize(dr);

                retVal.Add(item);
            }

            return retVal;
        }

        public DataSet SelectFromView(string viewClassName, Dictionary<string, object> parameters)
        {
            // Pass-through: the view name and parameters go to the service unchanged.
            return EPDataTableAdapter.ToDataSet(_api.SelectFromView(viewClassName, parameters));
        }

        public List<T> SelectEntitiesFromView<T>(string viewClassName) 
            where T : IEPEntity, new()
        {
            List<T> retVal = new List<T>();
            T entity = new T();
            T item;

            // The entity's GetCollectionParameters serve as the view's filter, e.g. the
            // current-user filter for Project.
            DataSet ds = SelectFromView(viewClassName, entity.GetCollectionParameters);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                item = new T();
                item.Initialize(dr);

                retVal.Add(item);
            }
            return retVal;
        }
        #endregion
    }
}
