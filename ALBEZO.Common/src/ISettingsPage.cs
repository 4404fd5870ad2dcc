using System; 

namespace ALBEZO.Common
{
	/// <summary>
	/// Represents the contract for settings page
	/// </summary>
	public interface ISettingsPage
	{
		/// <summary>
		/// Occurs if settings is changed in the page
		/// </summary>
		event EventHandler OnSettingsChanged;
		/// <summary>
		/// Saves settings for the page
		/// </summary>
		/// <returns>Returns true if settings are valid and changes are saved</returns>
		bool SaveSettings();
	}
}
