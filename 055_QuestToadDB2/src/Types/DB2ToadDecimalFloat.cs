/*
 * Wraps a DB2DecimalFloat so grid code can order, compare, format, convert and serialize DB2
 * DECFLOAT values, including NaN, signaling NaN and the infinities. Ordering first ranks each
 * value with GetPower. Ordinary numbers are then compared as .NET decimals when precision allows,
 * or otherwise through a text comparison that ends in DB2ToadDecimal.CompareDecimalsByParts.
 * Equals and GetHashCode both use DB2's approximate value instead of that ordering. Serialization
 * stores the text form, which the deserialization constructor parses back.
 */
using System;
using System.Linq;
using System.Text;
using IBM.Data.DB2Types;

namespace Quest.Toad.DB2.Types
{
    [Serializable]
    public struct DB2ToadDecimalFloat : IComparable, IConvertible, IFormattable, System.Runtime.Serialization.  ISerializable
    {
        private readonly DB2DecimalFloat _value;

        #region Constructors
        public DB2ToadDecimalFloat(DB2DecimalFloat value)
        {
            this._value = value;
        }

        /// <summary>
        /// Converts through DB2DecimalFloat's explicit operator from decimal.
        /// </summary>
        public DB2ToadDecimalFloat(decimal value)
            : this((DB2DecimalFloat)value)
        {
        }

        //Deserialization
        public DB2ToadDecimalFloat(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Parses the text that GetObjectData wrote under "_value".
            this._value = DB2DecimalFloat.Parse(info.GetString("_value"));
        }
        #endregion

        #region INullable Members
        public bool IsNull { get { return this._value.IsNull; } }
        #endregion

        public DB2DecimalFloat Value { get { return this._value; } }

        /// <summary>
        /// Ranks a value by matching its text against the text of DB2DecimalFloat's special values.
        /// The order is null 0, negative sNaN 1, negative NaN 2, negative infinity 3, ordinary
        /// numbers 4, positive infinity 5, NaN 6 and sNaN 7. Any text that matches none of these,
        /// including every finite number, ranks 4.
        /// </summary>
        private int GetPower(DB2DecimalFloat val)
        {
            if (val.IsNull)
            {
                return 0;
            }
            else if (val.ToString() == DB2DecimalFloat.sNaN.ToString())
            {
                // any sNaN
                return 7;
            }
            else if (val.ToString() == DB2DecimalFloat.NaN.ToString())
            {
                // any qNaN
                return 6;
            }
            else if (val.ToString() == DB2DecimalFloat.NegativeInfinity.ToString())
            {
                // - Infinity
                return 3;
            }
            else if (val.ToString() == DB2DecimalFloat.PositiveInfinity.ToString())
            {
                // + Infinity
                return 5;
            }
            else if (val.ToString() == '-' + DB2DecimalFloat.NaN.ToString())
            {
                // - qNaN
                return 2;
            }
            else if (val.ToString() == '-' + DB2DecimalFloat.sNaN.ToString())
            {
                // - sNaN
                return 1;
            }
            else
            {
                // any normal values
                return 4;
            }
        }


        #region IComparable Members
        /// <summary>
        /// Different ranks settle the order at once, so null sorts before negative sNaN and sNaN
        /// after everything. Equal ranks other than 4 return 0, so two nulls or two positive
        /// infinities are equal. A DB2ToadDecimal operand is compared as .NET decimals, and any
        /// other type throws InvalidCastException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj is DB2ToadDecimalFloat)
            {
                DB2ToadDecimalFloat otherFloat = (DB2ToadDecimalFloat)obj;
                int val1Power = GetPower(Value);
                int val2Power = GetPower(otherFloat.Value);

                if (val1Power != val2Power )
                {
                    return val1Power.CompareTo(val2Power);
                }
                
                // the values are the same power but may still differ, e.g, could have the same very big positive value...
                if (val1Power == 4) // one value only checked since they are both need to be the same.
                {
                    try
                    {
                        // For two ordinary numbers with precision up to 29, the native decimal
                        // comparison decides. A truncation or overflow while reading falls through
                        // to the text comparison.
                        if (_value.Precision <= 29 && otherFloat.Value.Precision <= 29)
                            return _value.Value.CompareTo(otherFloat.Value.Value);
                    }
                    catch (DB2TruncateException)
                    {
                        // Ignore.
                    }
                    catch (OverflowException)
                    {
                        // Ignore.
                    }
                    // toString must be used since the precision may be > 29 and trying to get a exceded value causes exception.
                    return CompareDecimalsByParts(_value, otherFloat.Value);
                }
                return 0; // values are the same
            }
            else if (obj is DB2ToadDecimal)
            {
                DB2ToadDecimal value = (DB2ToadDecimal)obj;
                return this.Value.Value.CompareTo(value.Value.Value);
            }
            throw new System.InvalidCastException("Invalid type " + obj.GetType() + " in comparison");
        }

        /// <summary>
        /// Orders two ordinary DECFLOAT values using their text and their Precision and Scale, and
        /// wraps any failure in an ApplicationException.
        /// </summary>
        private static int CompareDecimalsByParts(DB2DecimalFloat value1, DB2DecimalFloat value2)
        {
            try
            {
            
                int res;
                int totalPrecision;

                string str1 = value1.ToString();
                string str2 = value2.ToString();

                // a differing sign decides the order before any digit count
                bool negative1 = str1.StartsWith("-");
                bool negative2 = str2.StartsWith("-");
                // Opposite signs settle the order before anything else, so "-3" against "2"
                // returns -1 here.
                if (negative1 != negative2)
                    return negative1 ? -1 : 1;

                 // peek at precision first
                totalPrecision = value1.Precision - value1.Scale;                  
                // Compares Precision minus Scale of each value. For positive values, 5 - 2 = 3
                // against 4 - 2 = 2 gives 1, and when both are negative the result is negated.
                res = totalPrecision.CompareTo(value2.Precision - value2.Scale);  
                if (res != 0) 
                    return negative1 ? -res : res;

                // Identical text is equal, so the digit comparison is skipped.
                if (str1 == str2) 
                    return 0;

                // Keeps only the text before any 'E', so the exponent part takes no part in the
                // comparison below.
                if (str1.Contains("E"))
                    str1 = str1.Substring(0, str1.IndexOf('E'));

                if (str2.Contains("E"))
                    str2 = str2.Substring(0, str2.IndexOf('E'));

                // Both strings carry the same sign at this point, and the shared comparer handles
                // that sign.
                return DB2ToadDecimal.CompareDecimalsByParts(str1, str2);

            }
            catch (Exception ex)
            {
                throw new ApplicationException("Error comparing DB2DecimalFloat values.", ex);
            }
        }

        #endregion

        #region Object Base Overrides
        /// <summary>
        /// Compares DB2's approximate values instead of calling CompareTo. GetHashCode uses the
        /// same approximation, which keeps the two consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is DB2ToadDecimalFloat)
                return this._value.ValueApproximate.Equals(((DB2ToadDecimalFloat)obj)._value.ValueApproximate);
            return false;
        }

        public override int GetHashCode()
        {
            return _value.ValueApproximate.GetHashCode();
        }

        /// <summary>
        /// Formats the native decimal only for precision up to 29. Otherwise, or on any exception,
        /// it returns ToString() unformatted.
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
        /// Both infinities and signed NaN and sNaN keep DB2's text. Ordinary values use the .NET
        /// decimal text when precision is at most 29, and DB2's text when it is larger or when
        /// reading the value throws.
        /// </summary>
        public override string ToString()
        {
            try
            {
                if (_value.ToString() == DB2DecimalFloat.NegativeInfinity.ToString() ||
                    _value.ToString() == DB2DecimalFloat.PositiveInfinity.ToString()  ||
                    _value.ToString() == DB2DecimalFloat.sNaN.ToString() ||
                    _value.ToString() == DB2DecimalFloat.NaN.ToString() ||
                    _value.ToString() == '-' + DB2DecimalFloat.NaN.ToString() ||
                    _value.ToString() == '-' + DB2DecimalFloat.sNaN.ToString())
                {
                    return _value.ToString();
                }
                else
                {
                    if (_value.Precision <= 29) 
                        return _value.Value.ToString();
                }

            }
            catch
            {
            }
            return _value.ToString();
        }
        #endregion

        #region Explicit Definitions
        /// <summary>
        /// Reads DB2DecimalFloat.Value directly, without the fallbacks used by the comparison and
        /// ToString.
        /// </summary>
        public static implicit operator decimal(DB2ToadDecimalFloat value)
        {
            return value._value.Value;
        }
        public static implicit operator DB2DecimalFloat(DB2ToadDecimalFloat value)
        {
            return value._value;
        }

        public static implicit operator DB2ToadDecimalFloat(decimal value)
        {
            return new DB2ToadDecimalFloat(value);
        }

        public static implicit operator DB2ToadDecimalFloat(DB2DecimalFloat value)
        {
            return new DB2ToadDecimalFloat(value);
        }
        #endregion

        #region IConvertible Members
        /// <summary>
        /// Each IConvertible member below delegates to the exact .NET decimal from Value, with no
        /// approximate fallback.
        /// </summary>
        private IConvertible ConvValue
        {
            get
            {
                return this._value.Value;
            }
        }
        TypeCode IConvertible.GetTypeCode()
        {
            return this.ConvValue.GetTypeCode();
        }

        bool IConvertible.ToBoolean(IFormatProvider provider) { return this.ConvValue.ToBoolean(provider); }

        byte IConvertible.ToByte(IFormatProvider provider) { return this.ConvValue.ToByte(provider); }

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
        /// Stores the text form under "_value" for the deserialization constructor.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("_value", this._value.ToString());
        }

        #endregion
    }
}
