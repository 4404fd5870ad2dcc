/*
 * Two enum values, FromOptions and FromFirstLaunch, tell the configuration wizard how it was
 * started.
 */
namespace ALBEZO.Controls
{
	public enum ConfigurationWizardMode
	{
		FromOptions,
		FromFirstLaunch
	}
}
