/*
 * Converts enum values to and from text for property editing, preferring a member's GlobalizedName
 * attribute and leaving everything else to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2
{
    /// <summary>Shows an enum member by its GlobalizedName when it has one, else by its name; reads either back.</summary>
    public class EnumTypeConverter : EnumConverter
    {
        public EnumTypeConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
            {
                // Only a value of exactly EnumType is handled here. Enum.GetName returns null for
                // a value that names no single member, such as a flags combination; GetField("")
                // then finds nothing, and base formatting is used.
                FieldInfo field = EnumType.GetField(Enum.GetName(EnumType, value) ?? string.Empty);
                GlobalizedNameAttribute name = field == null ? null : (GlobalizedNameAttribute)Attribute.GetCustomAttribute(field, typeof(GlobalizedNameAttribute));
                if (name != null)
                    return name.Name;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
                foreach (FieldInfo field in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    GlobalizedNameAttribute name = (GlobalizedNameAttribute)Attribute.GetCustomAttribute(field, typeof(GlobalizedNameAttribute));
                    // The match is exact and case-sensitive. Text that matches no GlobalizedName
                    // goes to EnumConverter, which parses member names.
                    if (name != null && name.Name == text)
                        return field.GetValue(null);
                }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
