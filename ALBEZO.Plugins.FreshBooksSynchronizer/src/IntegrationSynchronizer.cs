using System;
using System.Net;
using ALBEZO.Plugins.Synchronization;
using ALBEZO.Plugins.FreshBooksSynchronizer.API;

namespace ALBEZO.Plugins.FreshBooksSynchronizer
{
    public delegate void ShowProgressDelegate(string text, bool newline, int nValue);

    /// <summary>
    /// Success is the first member and so has value 0, which means an unassigned SyncResults
    /// defaults to Success. Adding members before it changes that default.
    /// </summary>
    public enum  SyncResults
    {
        Success,
        PartialSuccess,
        UnsuportedVersion,
        IncorectAccount,
        UnsuportedError        
    }

    /// <summary>
    /// The synchronization with a FreshBooks account, through its API (Adaptor) at the server URL
    /// with the account's token: clients, projects, tasks and the time entries of the period, from
    /// the anchor (the end of the last run) on.
    /// </summary>
    internal class IntegrationSynchronizer : Synchronizer
    {
        private readonly Adaptor _adaptor;
        private readonly SyncPeriod _period;

        public IntegrationSynchronizer(string url, string token, SyncPeriod period, DateTime albezoAnchor)
            : base(albezoAnchor)
        {
            _adaptor = new Adaptor(url);
            _adaptor.Token = token;
            _period = period;

            SynchronizationContext.Logger.WriteCaptionLogLine(new LogItem(String.Format("Syncronization Url: {0}", url)));
            SynchronizationContext.Logger.WriteCaptionLogLine(new LogItem(String.Format("Time entries from {0:d} to {1:d}", period.DateFrom, period.DateTo)));
            SynchronizationContext.Logger.WriteCaptionLogLine();
        }

        /// <summary>
        /// How the run ended: IncorectAccount when the service refused the token.
        /// </summary>
        public SyncResults Result { get; private set; }

        public override SynchronizationPack GetSynchPack()
        {
            return new FBSynchronizationPack(_adaptor, _period, SynchAnchor);
        }

        /// <summary>
        /// The account must answer: a token the service refuses stops the run with a message.
        /// </summary>
        public override bool SynchInit(out string messageResult)
        {
            messageResult = String.Empty;
            try
            {
                _adaptor.GetClients(null, null);
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response == null || response.StatusCode != HttpStatusCode.Unauthorized)
                    throw;
                // the refusal's connection goes back to the pool
                response.Close();
                Result = SyncResults.IncorectAccount;
                messageResult = "FreshBooks refused the token. Please check the token of your account.";
                return false;
            }
            return true;
        }
    }
}
