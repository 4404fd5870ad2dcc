/*
 * Synchronizer for the WebLogger service. The constructor creates the service client, stores the
 * account alias, password and starting server timestamp, and logs the endpoint, alias and
 * timestamp. SynchInit asks the service whether the account exists. GetSynchPack builds and keeps
 * a new pack from the client, anchor and timestamp. NextServerTimestamp reads the kept pack's
 * server timestamp, so it is -1 until GetSynchPack has run.
 */
using System;
using System.ServiceModel;
using ALBEZO.Plugins.Synchronization.SynchServiceReference;

namespace ALBEZO.Plugins.Synchronization.WebLoggerSynhronizer
{
    internal class WLSynchronizer:Synchronizer
	{
        private SynchServiceReference.SyncServiceClient _client;
        private WLSynchronizationPack _wlSynchPack;
        private string _alias;
        private string _pwd;
        /// <summary>
        /// Timestamp passed into each pack that GetSynchPack builds.
        /// </summary>
        private long _serverCurrentTimestamp;

        public WLSynchronizer(string alias, string pwd, DateTime albezoAnchor, long serverCurrentTimestamp)
            : base(albezoAnchor)
        {
            _client = new SynchServiceReference.SyncServiceClient();
            _alias = alias;
            _pwd = pwd;
            _serverCurrentTimestamp = serverCurrentTimestamp;

            SynchronizationContext.Logger.WriteCaptionLogLine(
                new LogItem(
                    String.Format("Syncronization Url: {0}",
                    _client.Endpoint.Address.Uri))
                    );
            SynchronizationContext.Logger.WriteCaptionLogLine(
                new LogItem(
                    String.Format("Syncronization Alias: {0}", _alias))
                    );
            SynchronizationContext.Logger.WriteCaptionLogLine(
                new LogItem(
                    String.Format("Current server timestamp: {0}", _serverCurrentTimestamp))
                    );
            // An empty caption line ends the header block in the log.
            SynchronizationContext.Logger.WriteCaptionLogLine();
        }

        public long NextServerTimestamp
        {
            get{
                // -1 means no pack has been built yet.
                return _wlSynchPack != null?
                    _wlSynchPack.ServerCurrentTimestamp : -1;
            }
        }

        public override SynchronizationPack GetSynchPack()
        {
            // Each call replaces the kept pack, so NextServerTimestamp follows the most recent
            // one.
            _wlSynchPack = new WLSynchronizationPack(_alias, _pwd, _client, SynchAnchor, _serverCurrentTimestamp);
            return _wlSynchPack;
        }

        public override bool SynchInit(out string messageResult)
        {
            messageResult = String.Empty;
            // On a false reply the caller gets false and a user-facing message; on success
            // messageResult stays empty.
            if (!_client.IsAccountAvaliable(_alias, _pwd))
            {
                messageResult = "Account with the specified login and password was not found. Please try again.";
                return false;
            }
            return true;
        }

    }
}
