using System.Configuration;

namespace ALBEZO.Common.Properties
{
    /// <summary>
    /// The .NET user settings store, which on Mono reads no user setting from the program's own
    /// config file and writes a setting still at its default (read or not) as an empty value, so
    /// that the next start reads an empty string, or DateTime.MinValue for a time. Here the config
    /// file's userSettings values are the defaults, and a setting at its default is saved as its
    /// default text.
    /// </summary>
    public class DefaultValueSettingsProvider : LocalFileSettingsProvider
    {
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            ClientSettingsSection section = ConfigurationManager.GetSection("userSettings/" + context["GroupName"]) as ClientSettingsSection;
            if (section != null)
            {
                foreach (SettingElement element in section.Settings)
                {
                    if (properties[element.Name] != null)
                        properties[element.Name].DefaultValue = element.Value.ValueXml.InnerText;
                }
            }
            return base.GetPropertyValues(context, properties);
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            foreach (SettingsPropertyValue value in values)
            {
                // Reading the value tells a setting the file holds from one at its default.
                object current = value.PropertyValue;
                if (value.UsingDefaultValue)
                    value.SerializedValue = value.Property.DefaultValue;
            }
            base.SetPropertyValues(context, values);
        }
    }
}
