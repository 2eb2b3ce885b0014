/*
 * Converts booleans for object editors, showing them as "Yes" and "No" and reading those two words
 * back. Any other type or text is passed to the standard BooleanConverter.
 */
using System.ComponentModel;

namespace Quest.Toad.SqlServer.Doe.Common.Converters
{
	/// <summary>Shows a true/false property of an object editor as Yes/No.</summary>
	public class BoolConverter : BooleanConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			// Only a bool converted to string is handled here; other pairs go to the base
			// converter.
			if (destinationType == typeof(string) && value is bool)
				return (bool)value ? "Yes" : "No";
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			string s = value as string;
			// The match is exact and case-sensitive: "yes" or "True" goes to BooleanConverter
			// instead.
			if (s != null && (s == "Yes" || s == "No"))
				return s == "Yes";
			return base.ConvertFrom(context, culture, value);
		}
	}
}
