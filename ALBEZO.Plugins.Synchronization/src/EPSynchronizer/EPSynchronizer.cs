/*
 * Connects to an EP server and runs the base class's two-way synchronization through it. The
 * constructor picks an SSL or simple adaptor from the security type. SynchInit then logs in with
 * that adaptor and stores the EP user. GetSynchPack passes the same adaptor, together with the
 * anchor, to an EPSynchronizationPack. The login name and the EP user are written to static
 * BaseEntity members, so they are shared by everything that reads BaseEntity.
 */
using System;
using ALBEZO.Common;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.Adaptors;
using ALBEZO.Plugins.Synchronization.EPSynchronizer.API;

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer
{
	class EPSynchronizer : Synchronizer
	{
		public EPSynchronizer(string serverUrl, string login, string password, DateTime albezoAnchor, SecuritySynchType securityType)
			: base(albezoAnchor)
		{
			// The login name goes into static state before the adaptor is created, so it is
			// already set when SynchInit runs.
			BaseEntity.LogingUserName = login;

			SynchronizationContext.Logger.WriteLog(new LogItem("Create synch adaptor - "));
			_epAdaptor = CreateAdaptor(serverUrl, login, password, securityType);
			SynchronizationContext.Logger.WriteLogLine(new LogItem("OK"));
		}

		public override SynchronizationPack GetSynchPack()
		{
			return new EPSynchronizationPack(_epAdaptor, SynchAnchor);
		}

		public override bool SynchInit(out string messageResult)
		{
			SynchronizationContext.Logger.WriteLog(new LogItem("Login to EP and get current EP user - "));

			bool isAuthenticated = _epAdaptor.Login();
			if (isAuthenticated)
			{
				SynchronizationContext.Logger.WriteLogLine(new LogItem("OK"));
				messageResult = "OK";

				// After a successful login, the first User the adaptor returns becomes the shared
				// EP user.
				BaseEntity.EpUser = _epAdaptor.GetCollection<User>()[0];
			}
			else
			{
				SynchronizationContext.Logger.WriteLogLine(new LogItem("failed"));
				messageResult = "Login to EP failed";
			}

			return isAuthenticated;
		}

		private EpAdaptor CreateAdaptor(string serverURL, string login, string password, SecuritySynchType securityType)
		{
			switch (securityType)
			{
				case SecuritySynchType.Ssl:
					return new EpSslAdaptor(serverURL, login, password);
				case SecuritySynchType.Simple:
					return new EpSimpleAdaptor(serverURL, login, password);
				default:
					// Any other security type throws here, so construction fails before the
					// adaptor field is assigned.
					throw new NotSupportedException();
			}
		}

		private readonly string _login = string.Empty;
		private EpAdaptor _epAdaptor;
	}
}
