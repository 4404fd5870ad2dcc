/*
 * Groups the sync settings that Config serializes: the shared sync type, time range and master
 * side, each service's server address and prompt flags, and the last sync date. Date fields
 * default to the day the object is created.
 */
using System;

namespace ALBEZO.Common
{
    public class CommonSyncSettings
    {
		public SyncType Type = SyncType.None;
		public DateTime TimeForm = DateTime.Today;
		public DateTime TimeTo = DateTime.Today;
		public SyncMaster Master = SyncMaster.None;
    }
    public class FreshBooksSettings
    {
		public string ServerURL = String.Empty;
		public string Token		= String.Empty;

		public bool ShowInfoPage = true;
		public bool AskForSync = true;
    }
    public class EasyProjectsSettings
    {
		public string ServerURL = String.Empty;

		public bool ShowInfoPage = true;
		public bool AskForSync = true;
    }
	
	//Sync settings
	public class EpSynchSettings
	{
		public DateTime LastSynchDate = DateTime.Today;

		public EpSynchSettings()
		{
			
		}
	}
}
