using System.ServiceModel;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.Adaptors
{
    /// <summary>
    /// The EP API over HTTPS (SecuritySynchType.Ssl): the server URL is the service address.
    /// </summary>
    class EpSslAdaptor : EpAdaptor
    {
        public EpSslAdaptor(string serverUrl, string login, string password)
            : base(CreateBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(serverUrl), login, password)
        {
        }

        /// <summary>
        /// The session of Login is a cookie, kept by the binding for the calls after it.
        /// </summary>
        internal static BasicHttpBinding CreateBinding(BasicHttpSecurityMode securityMode)
        {
            BasicHttpBinding binding = new BasicHttpBinding(securityMode);
            binding.AllowCookies = true;
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return binding;
        }
    }

    /// <summary>
    /// The EP API over plain HTTP (SecuritySynchType.Simple).
    /// </summary>
    class EpSimpleAdaptor : EpAdaptor
    {
        public EpSimpleAdaptor(string serverUrl, string login, string password)
            : base(EpSslAdaptor.CreateBinding(BasicHttpSecurityMode.None), new EndpointAddress(serverUrl), login, password)
        {
        }
    }
}
