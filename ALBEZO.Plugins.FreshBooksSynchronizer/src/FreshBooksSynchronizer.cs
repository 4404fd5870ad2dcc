/*
 * Plugin entry point, limited by its attributes to two roles and to the Premium and Golden
 * versions. One SyncroDialog is created with the plugin and reused by every call. Process hands
 * the dialog the inherited start type before showing it, and the plugin's image comes from that
 * dialog's icon.
 */
using System;
using System.Drawing;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.Plugins.FreshBooksSynchronizer.API;
using ALBEZO.Localization;
using ALBEZO.Common.Security;
using ALBEZO.Common;

namespace ALBEZO.Plugins.FreshBooksSynchronizer
{
	/// <summary>
	/// FreshBooksSynchronizer
	/// </summary>
	[SystemModuleSecurity(Roles.FreshBooksMember)]
    [SystemModuleSecurity(Roles.Administrator)]
    [SystemVersionSecurity(Versions.Premium | Versions.Golden)]
	public class FreshBooksSynchronizer : SyncAdditionalInfo, IPlugin
	{
		private SyncroDialog syncroDialog = new SyncroDialog();

		/// <summary>
		/// Looks up a localized text by this type and the given key.
		/// </summary>
		private static String GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(FreshBooksSynchronizer),name);
		}

		#region IPlugin Members

		/// <summary>
		/// Process
		/// </summary>
		public void Process()
		{

			// Assigned before ShowDialog so the dialog has the start type when it opens.
			syncroDialog.ProcessStartedType = _processStartedType;
			 
			syncroDialog.ShowDialog();
		}

		/// <summary>
		/// Image
		/// </summary>
		public object Image
		{
			get
			{
				return syncroDialog.Icon.ToBitmap();
			}
		}

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get
			{
				return "FBSynchPluginName";
			}
		}
		#endregion
	}
}
