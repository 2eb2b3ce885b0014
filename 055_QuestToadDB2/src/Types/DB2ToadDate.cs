/*
 * Wraps a DB2 DATE as a nullable DateTime so grid code can sort, compare, format and convert it.
 * Values come from a DateTime, a DB2Date or text, and a null DB2Date or an empty string gives the
 * null state. Comparison ranks null before any date, and Equals reuses that comparison. ToString
 * and the explicit operators need a non-null date. Formatting and IConvertible calls go through
 * DTValue, which reads a null date as DateTime.MinValue.
 */
using System;
using IBM.Data.DB2Types;
using Quest.Toad.Grid;
using System.Data.SqlTypes;

namespace Quest.Toad.DB2.Types
{
    [Serializable]
    public struct DB2ToadDate : IComparable, INullable, IFormattable, IConvertible
    {
        /// <summary>
        /// Null stands for a DB2 NULL, and IsNull, the comparison and DTValue all test it.
        /// </summary>
        private DateTime? date;
        public DB2ToadDate(DateTime date)
        {
            this.date = date;
        }

        public DB2ToadDate(DB2Date DB2date)
        {
            if (DB2date.IsNull)
            {
                this.date = null;
                return;
            }

            this.date = DB2date.Value;
        }

        /// <summary>
        /// Reads the first three parts, split on '/', '-', '.', ':' or space, as year, month and
        /// day, with the time at midnight and any later parts ignored. Fewer than three parts, a
        /// non-number or an impossible date falls through to Convert.ToDateTime, and if that also
        /// fails its exception escapes the constructor.
        /// </summary>
        public DB2ToadDate(string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                {
                    this.date = null;
                    return;
                }

                char[] s = { '/', '-', '.', ':', ' ' };
                string[] bits = str.Split(s);
                
                date = new DateTime(
                    Convert.ToInt32(bits[0]),
                    Convert.ToInt32(bits[1]),
                    Convert.ToInt32(bits[2]),
                    0,
                    0,
                    0,
                    0
                );
            }
            catch
            {
                date = Convert.ToDateTime(str);
            }
        }

        /// <summary>
        /// Never throws, because a null date reads as DateTime.MinValue, so callers that format or
        /// convert through it get that minimum for a null.
        /// </summary>
        public DateTime DTValue { get { return (this.date ?? DateTime.MinValue); } }

        #region INullable Members

        public bool IsNull { get { return this.date == null; } }

        #endregion
        /// <summary>
        /// Throws InvalidOperationException when the date is null, so check IsNull first.
        /// </summary>
        public DateTime Value { get { return date.Value; } }

        #region IComparable Members

        /// <summary>
        /// Nulls sort first: a null this against a set other gives 0 - 1 = -1, the reverse gives 1,
        /// and two nulls give 0. Any other operand type throws InvalidCastException.
        /// </summary>
        int IComparable.CompareTo(Object obj)
        {
            if (obj is DB2ToadDate)
            {
                DB2ToadDate typeOCHangeforCaseAfterCase = (DB2ToadDate)obj;

                if (this.IsNull || typeOCHangeforCaseAfterCase.IsNull)
                  return (this.IsNull ? 0 : 1) - (typeOCHangeforCaseAfterCase.IsNull ? 0 : 1);

                return this.date.Value.CompareTo(typeOCHangeforCaseAfterCase.date.Value);
            }
            throw new System.InvalidCastException("Invalid type " + obj.GetType() + " in comparison");
        }

        #endregion

        #region Object Base Overrides

        /// <summary>
        /// Calls CompareTo on obj with this as the argument, so two null dates are equal and a
        /// value of another type is unequal without an exception.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is DB2ToadDate) && ((IComparable)obj).CompareTo(this) == 0;
        }

        public override int GetHashCode()
        {
            // A null date hashes as zero, matching Equals treating two nulls as equal.
            return this.date.GetHashCode();
        }

        /// <summary>
        /// Formats through the shared grid settings and needs a non-null date, because a null one
        /// throws from date.Value.
        /// </summary>
        public override string ToString()
        {
            return GridSettings.Instance.DateToDisplay(this.date.Value);
        }
        #endregion

        #region Explicit Definitions
        /// <summary>
        /// Every conversion to another type reads date.Value and throws on a null date. The
        /// conversion from string parses as the string constructor does.
        /// </summary>
        public static explicit operator DateTime(DB2ToadDate obj) { return obj.date.Value; }
        public static explicit operator DB2Date(DB2ToadDate obj) { return new DB2Date(obj.date.Value); }
        public static explicit operator DB2ToadDate(string str) { return new DB2ToadDate(str); }
        #endregion

        #region IFormattable Members
        /// <summary>
        /// Goes through DTValue, so a null date is formatted as DateTime.MinValue rather than
        /// throwing.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return this.DTValue.ToString(format, formatProvider);
        }
        #endregion

        #region IConvertible Members
        /// <summary>
        /// Boxes DTValue so each IConvertible member below delegates to DateTime's own conversion.
        /// Conversions DateTime does not support, such as to numbers, throw InvalidCastException,
        /// and a null date converts as DateTime.MinValue.
        /// </summary>
        private IConvertible ConvValue { get { return this.DTValue; } }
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
    }
}
