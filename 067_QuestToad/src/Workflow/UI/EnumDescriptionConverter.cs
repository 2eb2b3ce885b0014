/*
 * Reflects over the enum's public static fields in both directions: ConvertTo reads a value's
 * DescriptionAttribute through its field, and ConvertFrom searches the fields for matching text.
 * The enum type comes from the constructor, and anything these paths do not handle goes to
 * EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Quest.Toad.Workflow.UI
{
    /// <summary>
    /// Shows enum values in the property grid by their [Description] text (the value's name when
    /// it has none) and reads them back from that text.
    /// </summary>
    public class EnumDescriptionConverter : EnumConverter
    {
        private readonly Type enumType;

        public EnumDescriptionConverter(Type type) : base(type)
        {
            enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Claiming string in both directions lets the property grid show and edit the
            // described text.
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a value of exactly this enum type is handled here. A combined [Flags] value
            // with no single name gets null from Enum.GetName, finds no field and falls back to
            // ToString, for example "Read, Write".
            if (destinationType == typeof(string) && value != null && value.GetType() == enumType)
            {
                FieldInfo field = enumType.GetField(Enum.GetName(enumType, value) ?? string.Empty);
                DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                return description != null ? description.Description : value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                    // Matches the description or the field name exactly and case-sensitively, so
                    // both the shown text and the plain name read back; the first matching field
                    // wins.
                    if ((description != null && description.Description == text) || field.Name == text)
                        return field.GetValue(null);
                }
            }
            // Unmatched text and non-string values go to EnumConverter, which parses names and
            // throws on text it cannot parse.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
