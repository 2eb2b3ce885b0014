/*
 * Shows a collection value in an object editor as one text with its items separated by ", ", for
 * example "a, b, c". Only conversion to a string is changed; anything else is handled by the base
 * TypeConverter.
 */
using System.Collections;
using System.ComponentModel;

namespace Quest.Toad.SqlServer.Doe.Common.Converters
{
	/// <summary>Shows a collection property of an object editor as its items joined by commas.</summary>
	public class EditCollectionStringConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			IEnumerable items = value as IEnumerable;
			// A string is itself an IEnumerable of chars, so it is excluded; otherwise "abc" would
			// be shown as "a, b, c".
			if (destinationType == typeof(string) && items != null && !(value is string))
			{
				var builder = new System.Text.StringBuilder();
				foreach (object item in items)
				{
					if (builder.Length > 0)
						builder.Append(", ");
					// Each item is written by its ToString, and a null item adds no text.
					builder.Append(item);
				}
				return builder.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
