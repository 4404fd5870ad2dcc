using System.Configuration;

namespace ALBEZO.Common.Properties
{
    /// <summary>
    /// The .NET user settings store, which on Mono writes a setting still at its default (read or
    /// not) as an empty value, so that the next start reads an empty string, or DateTime.MinValue
    /// for a time; here such a setting is saved as its default text.
    /// </summary>
    public class DefaultValueSettingsProvider : LocalFileSettingsProvider
    {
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
