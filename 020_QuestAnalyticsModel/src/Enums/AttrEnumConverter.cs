/*
 * Converts enum values to and from display text. ConvertTo uses a member's DescriptionAttribute
 * when one is present and otherwise the member name. ConvertFrom first matches descriptions
 * exactly, then falls back to parsing the member name. EnumHelper reads any attribute placed on an
 * enum value.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Quest.Analytics.Model.Enums
{
    public static class EnumHelper
    {
        /// <summary>
        /// Throws IndexOutOfRangeException when the value is not a single named member (for example
        /// a combined flags value, whose ToString lists several names) or when it lacks an
        /// attribute of type T.
        /// </summary>
        public static T GetAttributeOfType<T>(this Enum enumVal) where T: Attribute
        {
            var type = enumVal.GetType();
            var memInfo = type.GetMember(enumVal.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);

            return (T)attributes[0];
        }    
    }

    public class AttrEnumConverter: EnumConverter
    {
        readonly Type m_enumType;

        public AttrEnumConverter(Type type) : base(type)
        {
            m_enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destType)
        {
            // Enum.GetName returns null for an undefined value, and GetField(null) then throws
            // ArgumentNullException, so only defined members convert.
            FieldInfo fi = m_enumType.GetField(Enum.GetName(m_enumType, value));
            var dna = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

            if (dna != null)
            {
                return dna.Description;
            }
            else
            {
                return value.ToString();
            }
        }

        public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            // Matching is exact and case-sensitive; if no description matches, Enum.Parse on the
            // member name throws for unknown text.
            foreach (var fi in m_enumType.GetFields())
            {
                var dna = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
                if ((dna != null) && ((String)value == dna.Description))
                {
                    return Enum.Parse(m_enumType, fi.Name);
                }
            }

            return Enum.Parse(m_enumType, (String)value);
        }
    }
}
