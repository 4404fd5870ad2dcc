using System.Xml;

namespace ALBEZO.Plugins.FreshBooksSynchronizer.API
{
	/// <summary>
	/// BaseItem
	/// </summary>
	public abstract class BaseItem
	{
				
		/// <summary>
		/// Validate
		/// </summary>
		public abstract void Validate();

		/// <summary>
		/// MakeXML
		/// </summary>
		/// <param name="writer"></param>
		public abstract void MakeXML(XmlWriter writer);
	}
}
