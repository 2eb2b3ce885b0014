/*
 * Two property type converters show unsigned 64-bit and 32-bit values as uppercase hexadecimal
 * with no prefix and parse hexadecimal text back into values. Both work the same way and differ
 * only in integer width.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Quest.Toad.DB2.Utilities
{
    /// <summary>Shows an unsigned 64-bit value (an RBA or LRSN) in hexadecimal and reads it back from hexadecimal.</summary>
    public class UInt64HexTypeConverter : TypeConverter
    {
        /// <summary>
        /// Only string is added as a source type; every other source type is left to the base
        /// converter.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            // Text is trimmed and an optional "0x" or "0X" prefix is dropped, so " 0x1f " parses
            // to 31 and a blank string gives 0. Non-hexadecimal text makes ulong.Parse throw a
            // FormatException, and a value wider than 16 digits throws an OverflowException.
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            return text.Length == 0 ? 0UL : ulong.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Output has no prefix and no leading zeros: 31 becomes "1F", which ConvertFrom reads
            // back as 31.
            if (destinationType == typeof(string) && value is ulong)
                return ((ulong)value).ToString("X", CultureInfo.InvariantCulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>Shows an unsigned 32-bit value in hexadecimal and reads it back from hexadecimal.</summary>
    public class UInt32HexTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            text = text.Trim();
            // Parsing works as in the 64-bit converter, except that a value wider than 8
            // hexadecimal digits, such as "100000000", overflows uint.Parse.
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2);
            return text.Length == 0 ? 0U : uint.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is uint)
                return ((uint)value).ToString("X", CultureInfo.InvariantCulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
