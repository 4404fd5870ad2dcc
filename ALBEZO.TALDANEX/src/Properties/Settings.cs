using System.Configuration;

namespace ALBEZO.TALDANEX.Properties
{
	/// <summary>
	/// Settings of the exception report, feedback and uninstall survey forms: the address of the
	/// feedback web service they send to.
	/// </summary>
	[SettingsProvider(typeof(ALBEZO.Common.Properties.DefaultValueSettingsProvider))]
	public sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("http://feedback.example/ALBEZOFeedback/ALBEZOService.asmx")]
		public string FeedbackServiceUrl
		{
			get { return ((string)(this["FeedbackServiceUrl"])); }
			set { this["FeedbackServiceUrl"] = value; }
		}
	}
}
