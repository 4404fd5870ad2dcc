using System;
using System.ComponentModel;
using System.Globalization;

namespace jallaTia.Net.Mail.DesignTime
{
	/// <summary>
	/// Lets a property grid show an Address as its text and take a typed "Name &lt;e-mail&gt;".
	/// </summary>
	public class AddressConverter : ExpandableObjectConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
				return new Address((string)value);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is Address)
				return value.ToString();
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Shows a mail part in a property grid as its content type, expandable to its properties.
	/// </summary>
	public class MailPartConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is MailPart)
				return "" + ((MailPart)value).ContentType;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
