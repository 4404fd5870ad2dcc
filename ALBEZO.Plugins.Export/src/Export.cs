/*
 * Plugin that, when run, shows a modal export wizard to administrators and a stop message to
 * everyone else. One wizard is built in the constructor and reused on each run, and its icon also
 * supplies the plugin image.
 */
using System.Windows.Forms;
using ALBEZO.Common;
using ALBEZO.Common.Security;
using ALBEZO.Localization;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using System.Drawing;

namespace ALBEZO.Plugins
{
	[SystemVersionSecurity(Versions.Extended)]
	[SystemModuleSecurity(Roles.Administrator)]
	

	public class Export:IPlugin
    {
		ExportWizard wisard;

		public Export()
		{
			wisard=new ExportWizard();
		}
	
		#region IPlugin Members

		public void Process()
		{

			// The null check comes first, so with no current user the message shows instead of an
			// exception.
			if(NavigationHelper.CurrentUser!=null && NavigationHelper.CurrentUser.RoleId==Roles.Administrator)
			{
				wisard.ShowDialog();	
			}
			else
			{
				MessageBox.Show("This operation supported only for Administartors.",ApplicationInfo.ALBEZO,MessageBoxButtons.OK,MessageBoxIcon.Stop);
			}
		}

		public object Image
		{
			get{ return wisard.Icon.ToBitmap();}
		}

		public string Name
		{
			get{return "ExportPluginName";}

		}

		static string GetString(string name)
		{
			return GlobalizatorRegisrty.Globalizator.GetString(typeof(Export),name); 
		}
		#endregion

	}
}
