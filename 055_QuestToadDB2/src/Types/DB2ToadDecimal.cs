/*
 * Wraps a DB2Decimal so grid code can compare, hash, format, convert and serialize DB2 DECIMAL
 * values, including ones with more precision than a .NET decimal holds. When both values have
 * precision up to 29 the native decimal decides the order. Otherwise, or when reading it throws a
 * truncation or overflow exception, comparison falls back to CompareDecimalsByParts on the DB2
 * text form. Equals and GetHashCode agree by ignoring trailing fractional zeros. Serialization
 * stores only the text form, which the deserialization constructor parses back, and
 * DB2ToadDecimalFloat reuses the text comparer.
 */
using System;
using System.Text;
using IBM.Data.DB2Types;

namespace Quest.Toad.DB2.Types
{
    [Serializable]
    public struct DB2ToadDecimal : IComparable, IConvertible, IFormattable, System.Runtime.Serialization.  ISerializable
    {
        /// <summary>
        /// May hold a DB2 NULL, which IsNull reports and the comparison ranks below any value.
        /// </summary>
        private readonly DB2Decimal _value;

        #region Constructors
        public DB2ToadDecimal(DB2Decimal value)
        {
            this._value = value;
        }

        /// <summary>
        /// Converts through DB2Decimal's explicit operator from decimal.
        /// </summary>
        public DB2ToadDecimal(decimal value)
            : this((DB2Decimal)value)
        {
        }

        //Deserialization
        public DB2ToadDecimal(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Reads back the text that GetObjectData stored under "_value".
            this._value = DB2Decimal.Parse(info.GetString("_value"));
        }
        #endregion

        #region INullable Members
        public bool IsNull { get { return this._value.IsNull; } }
        #endregion

        public DB2Decimal Value { get { return this._value; } }

        #region IComparable Members
        /// <summary>
        /// Dispatches on the other operand's type. Another DB2ToadDecimal takes the null-aware path
        /// below. A DB2ToadDecimalFloat is compared as two .NET decimals, with no null check or
        /// text fallback. Any other type throws InvalidCastException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj is DB2ToadDecimal)
            {
                DB2ToadDecimal otherDecimal = (DB2ToadDecimal)obj;
                return this.CompareTo(otherDecimal);
            }
            else if (obj is DB2ToadDecimalFloat)
            {
                DB2ToadDecimalFloat value = (DB2ToadDecimalFloat)obj;
                return this.Value.Value.CompareTo(value.Value.Value);
            }
            throw new System.InvalidCastException("Invalid type " + obj.GetType() + " in comparison");
        }

        /// <summary>
        /// Null ranks below any value and two nulls are equal. When both precisions are at most 29
        /// the native decimal comparison decides. A DB2TruncateException or OverflowException while
        /// reading either value is swallowed so that the text comparison runs instead.
        /// </summary>
        private int CompareTo(DB2ToadDecimal other)
        {
            if (this.IsNull || other.IsNull)
                return (this.IsNull ? 0 : 1) - (other.IsNull ? 0 : 1);

            try
            {
                if (_value.Precision <= 29 && other.Value.Precision <= 29)
                    return _value.Value.CompareTo(other.Value.Value);
            }
            catch (DB2TruncateException)
            {
                // Ignore.
            }
            catch (OverflowException)
            {
                // Ignore.
            }
            // Reached when a precision is above 29 or after a swallowed exception, and compares
            // DB2Decimal's string forms.
            return CompareDecimalsByParts(_value.ToString(), other.Value.ToString());
        }
        #endregion

        #region Object Base Overrides
        /// <summary>
        /// Orders two decimal strings by sign, then pads both with zeros so their decimal points
        /// line up, then compares the first ten characters read as a .NET decimal, then the rest as
        /// text. For example, "123456789012345678901234567890123" splits into "1234567890" and
        /// "12345678901234567890123". A string of ten characters or fewer is compared whole.
        /// Any index or parse failure, including an empty string, is rethrown as ApplicationException.
        /// </summary>
        internal static int CompareDecimalsByParts(string value1, string value2)
        {
            try
            {
                string str1 = value1;
                string str2 = value2;
                bool isNegativeValue;

                //test if negative
                if (str1[0] == '-')
                {
                    // When both are negative, the signs are stripped, the magnitudes are compared
                    // and the result is negated at the end.
                    if (str2[0] == '-') // Both are negative
                    {
                        isNegativeValue = true;
                        str1 = str1.Substring(1,str1.Length-1);
                        str2 = str2.Substring(1, str2.Length - 1);
                    }
                    else return -1; // negative value is less than the positive one.
                }
                else
                {
                    if (str2[0] == '-')
                        return 1; // positive value is greater than the negative one.

                    isNegativeValue = false; // both are positive
                }

                // line up the decimal points so that equal positions hold equal place values
                int point1 = str1.IndexOf('.') < 0 ? str1.Length : str1.IndexOf('.');
                int point2 = str2.IndexOf('.') < 0 ? str2.Length : str2.IndexOf('.');
                // Takes the widest fraction, or zero when neither string has a point. For "12.5"
                // and "3.75" the points sit at 2 and 1, so the width is max(1, 2) = 2. Alignment
                // then gives "12.50" and "03.75", and the two strings always end up the same
                // length.
                int fractionWidth = Math.Max(Math.Max(str1.Length - point1 - 1, str2.Length - point2 - 1), 0);
                str1 = AlignDecimalText(str1, point1, Math.Max(point1, point2), fractionWidth);
                str2 = AlignDecimalText(str2, point2, Math.Max(point1, point2), fractionWidth);

                // compare the leading ten characters
                string whole1 = str1.Length > 10 ? str1.Substring(0, 10) : str1;
                // Because the aligned strings are the same length, the cut at ten characters falls
                // at the same place value in both, and the head may include the point. For "12.50"
                // against "03.75", 12.50 > 3.75 returns 1 here.
                string whole2 = str2.Length > 10 ? str2.Substring(0, 10) : str2;

                decimal decimalPart1 = decimal.Parse(whole1);
                decimal decimalPart2 = decimal.Parse(whole2);
                int result = decimalPart1.CompareTo(decimalPart2);

                // if they are equal compare the remaining characters
                if (result == 0)
                {
                    // When the heads are equal, the tails are equal-length digit strings, so an
                    // ordinal comparison orders them as numbers. Math.Sign keeps the result at -1,
                    // 0 or 1.
                    whole1 = str1.Length > 10 ? str1.Substring(10) : "";
                    whole2 = str2.Length > 10 ? str2.Substring(10) : "";

                    result = Math.Sign(string.CompareOrdinal(whole1, whole2));
                }
                // Reverses the result when both values were negative, because the larger magnitude
                // is then the smaller value.
                return isNegativeValue ? -result : result;               
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Error comparing DB2Decimal values.", ex);
            }
        }

        /// <summary>
        /// Left-pads the integer part with zeros to wholeWidth and right-pads the fraction to
        /// fractionWidth. A string without a point gets an all-zero fraction, so "7" with whole
        /// width 1 and fraction width 2 becomes "7.00". The point is left out when fractionWidth is
        /// zero.
        /// </summary>
        private static string AlignDecimalText(string text, int point, int wholeWidth, int fractionWidth)
        {
            string whole = text.Substring(0, point).PadLeft(wholeWidth, '0');
            if (fractionWidth == 0)
                return whole;
            return whole + "." + text.Substring(Math.Min(point + 1, text.Length)).PadRight(fractionWidth, '0');
        }

        /// <summary>
        /// Uses the private CompareTo, so two nulls are equal and values that differ only in
        /// trailing fractional zeros are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DB2ToadDecimal))
            {
                return false;
            }
            else
            {
                return CompareTo((DB2ToadDecimal)obj) == 0;
            }
        }

        /// <summary>
        /// Strips trailing fractional zeros and then a bare point, so "1.50" and "1.5" both hash as
        /// "1.5" and "2.0" hashes as "2", matching Equals. A null value hashes to zero.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.IsNull)
                return 0;
            string text = _value.ToString();
            if (text.IndexOf('.') >= 0)
                text = text.TrimEnd('0').TrimEnd('.');
            return text.GetHashCode();
        }

        /// <summary>
        /// Applies the format only when the native decimal can be read. Otherwise, or when reading
        /// or formatting throws, it returns the unformatted text from ToString().
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            try
            {
                if (_value.Precision <= 29)
                {
                    return _value.Value.ToString(format, formatProvider);
                }
            }
            catch 
            {
                return this.ToString();
            }
            return this.ToString();
        }

        /// <summary>
        /// Uses the .NET decimal text for precision up to 29, and DB2Decimal's own text when
        /// precision is larger or reading the value throws.
        /// </summary>
        public override string ToString()
        {
            try
            {
                if (_value.Precision <= 29)
                    return _value.Value.ToString();
            }
            catch
            {}
            return _value.ToString();
        }
        #endregion

        #region Explicit Definitions
        /// <summary>
        /// Reads DB2Decimal.Value directly, without the fallbacks that the comparison and ToString
        /// use.
        /// </summary>
        public static implicit operator decimal(DB2ToadDecimal value)
        {
            return value._value.Value;
        }
        public static implicit operator DB2Decimal(DB2ToadDecimal value)
        {
            return value._value;
        }
        public static implicit operator DB2ToadDecimal(decimal value)
        {
            return new DB2ToadDecimal(value);
        }
        public static implicit operator DB2ToadDecimal(DB2Decimal value)
        {
            return new DB2ToadDecimal(value);
        }
        #endregion

        #region IConvertible Members
        /// <summary>
        /// Feeds every IConvertible member below. A DB2TruncateException from the exact value is
        /// answered with DB2Decimal's approximate value, so a high-precision value converts from
        /// that approximation.
        /// </summary>
        private IConvertible ConvValue
        {
            get
            {
                try
                {
                    return _value.Value; 
                }
                catch (DB2TruncateException)
                {
                    // Avoid this exception by using the close approximation
                    return _value.ValueApproximate;
                }
            }
        }
        TypeCode IConvertible.GetTypeCode()
        {
            return this.ConvValue.GetTypeCode();
        }

        bool IConvertible.ToBoolean(IFormatProvider provider) { return this.ConvValue.ToBoolean(provider); }

        byte IConvertible.ToByte(IFormatProvider provider) { return ConvValue.ToByte(provider); }

        char IConvertible.ToChar(IFormatProvider provider) { return this.ConvValue.ToChar(provider); }

        DateTime IConvertible.ToDateTime(IFormatProvider provider) { return this.ConvValue.ToDateTime(provider); }

        decimal IConvertible.ToDecimal(IFormatProvider provider) { return this.ConvValue.ToDecimal(provider); }

        double IConvertible.ToDouble(IFormatProvider provider) { return this.ConvValue.ToDouble(provider); }
        short IConvertible.ToInt16(IFormatProvider provider) { return this.ConvValue.ToInt16(provider); }
        int IConvertible.ToInt32(IFormatProvider provider) { return this.ConvValue.ToInt32(provider); }
        long IConvertible.ToInt64(IFormatProvider provider) { return this.ConvValue.ToInt64(provider); }

        sbyte IConvertible.ToSByte(IFormatProvider provider) { return this.ConvValue.ToSByte(provider); }
        float IConvertible.ToSingle(IFormatProvider provider) { return this.ConvValue.ToSingle(provider); }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return this.ConvValue.ToString(provider);
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider) { return this.ConvValue.ToType(conversionType, provider); }

        ushort IConvertible.ToUInt16(IFormatProvider provider) { return this.ConvValue.ToUInt16(provider); }
        uint IConvertible.ToUInt32(IFormatProvider provider) { return this.ConvValue.ToUInt32(provider); }
        ulong IConvertible.ToUInt64(IFormatProvider provider) { return this.ConvValue.ToUInt64(provider); }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Stores only the text form under "_value", the key the deserialization constructor reads.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("_value", this._value.ToString());
        }

        #endregion
    }
}
