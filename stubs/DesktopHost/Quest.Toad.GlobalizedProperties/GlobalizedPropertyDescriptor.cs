// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Describes a property of a globalized object (its translated name comes from GlobalizedName).</summary>
    public class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor _basePropertyDescriptor;

        public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor) : base(basePropertyDescriptor)
        {
            _basePropertyDescriptor = basePropertyDescriptor;
        }

        public override Type ComponentType { get { return _basePropertyDescriptor.ComponentType; } }
        public override bool IsReadOnly { get { return _basePropertyDescriptor.IsReadOnly; } }
        public override Type PropertyType { get { return _basePropertyDescriptor.PropertyType; } }
        public override bool CanResetValue(object component) { return _basePropertyDescriptor.CanResetValue(component); }
        public override object GetValue(object component) { return _basePropertyDescriptor.GetValue(component); }
        public override void ResetValue(object component) { _basePropertyDescriptor.ResetValue(component); }
        public override void SetValue(object component, object value) { _basePropertyDescriptor.SetValue(component, value); }
        public override bool ShouldSerializeValue(object component) { return _basePropertyDescriptor.ShouldSerializeValue(component); }

        /// <summary>Offers an enum property's values in a drop-down (the values a derived converter lists).</summary>
        public class GlobalizedEnumConverter : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                Type type = EnumType(context);
                return new StandardValuesCollection(type == null ? new object[0] : Enum.GetValues(type));
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                Type type = EnumType(context);
                if (value is string && type != null) return Enum.Parse(type, (string)value);
                return base.ConvertFrom(context, culture, value);
            }

            private static Type EnumType(ITypeDescriptorContext context)
            {
                if (context == null || context.PropertyDescriptor == null) return null;
                Type type = context.PropertyDescriptor.PropertyType;
                return Nullable.GetUnderlyingType(type) ?? type;
            }
        }
    }
}
