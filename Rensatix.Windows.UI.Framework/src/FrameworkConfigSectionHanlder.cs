/*
 * Configuration section handler that hands the section's inner XML text to a new NavigationManager
 * and returns it.
 */
using System.Xml;
using System.Configuration;

namespace Rensatix.Windows.UI.Framework
{
	public class FrameworkConfigSectionHanlder : IConfigurationSectionHandler
	{
		#region Public Methods
		public object Create(object parent, object configContext, System.Xml.XmlNode section)
		{
			return new NavigationManager(section.InnerXml);
		}
		#endregion
	}
}
