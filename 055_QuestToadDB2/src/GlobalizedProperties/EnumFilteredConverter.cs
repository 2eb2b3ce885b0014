/*
 * Offers a drop-down of enum values for property editing, optionally narrowed by a filter method,
 * with null handled for nullable enums. GetStandardValues takes all values from EnumConverter and
 * keeps those for which the method found by FindFilter returns true. ConvertFrom and ConvertTo map
 * empty text and null to each other.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Quest.Toad.DB2.GlobalizedProperties
{
    /// <summary>
    /// Enum converter whose list of values is narrowed by the filter method the property's
    /// <see cref="EnumFilterAttribute"/> names; without the attribute every value is offered.
    /// A nullable enum property converts its underlying enum and keeps null as an empty text.
    /// </summary>
    public class EnumFilteredConverter : EnumConverter
    {
        public EnumFilteredConverter(Type type)
            : base(Nullable.GetUnderlyingType(type) ?? type)
        {
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so the grid offers only the listed values and accepts no free text.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            StandardValuesCollection all = base.GetStandardValues(context);
            MethodInfo filter = FindFilter(context);
            if (filter == null)
                return all;

            ArrayList values = new ArrayList();
            foreach (object value in all)
                if ((bool)filter.Invoke(filter.IsStatic ? null : context.Instance, new object[] { value }))
                    values.Add(value);
            return new StandardValuesCollection(values);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Empty text becomes null before any parsing takes place.
            if (value is string && ((string)value).Length == 0)
                return null;
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value == null && destinationType == typeof(string))
                return string.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        private static MethodInfo FindFilter(ITypeDescriptorContext context)
        {
            // Without a context, an edited object or a property descriptor there is nothing to
            // filter by, so all values are offered.
            if (context == null || context.Instance == null || context.PropertyDescriptor == null)
                return null;

            EnumFilterAttribute attribute = context.PropertyDescriptor.Attributes[typeof(EnumFilterAttribute)] as EnumFilterAttribute;
            // An attribute on the property takes precedence; otherwise one on the edited object's
            // class is used. A method name that matches nothing yields null, so all values are
            // shown.
            if (attribute == null)
                attribute = (EnumFilterAttribute)Attribute.GetCustomAttribute(context.Instance.GetType(), typeof(EnumFilterAttribute));
            if (attribute == null)
                return null;

            return context.Instance.GetType().GetMethod(attribute.MethodName,
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        }
    }
}
