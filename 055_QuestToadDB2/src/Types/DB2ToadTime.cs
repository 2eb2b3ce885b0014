/*
 * Wraps a DB2 TIME as a nullable TimeSpan so grid code can compare, display and convert it. It is
 * built from a TimeSpan, a DB2Time, a DateTime's time of day, or text. Text starting with "24"
 * becomes a one-day TimeSpan, and ToString turns that value's day prefix back into a leading "24".
 * Comparison ranks null first and Equals reuses it. ToString and the explicit operators need a
 * non-null time, while the IConvertible members map null to DateTime.MinValue.
 */
using System;
using IBM.Data.DB2Types;
using Quest.Toad.Grid;
using System.Data.SqlTypes;

namespace Quest.Toad.DB2.Types
{
    [Serializable]
    public struct DB2ToadTime : IComparable, INullable, IConvertible
    {
        /// <summary>
        /// Null stands for a DB2 NULL, and text such as "24:00:00" is stored here as one day.
        /// </summary>
        private TimeSpan? time;
        public DB2ToadTime(TimeSpan time)
        {
            this.time = time;
        }

        public DB2ToadTime(DB2Time DB2time)
        {
            if (DB2time.IsNull)
            {
                this.time = null;
                return;
            }

            this.time = DB2time.Value;
        }

        /// <summary>
        /// Keeps only the time of day and drops the date part.
        /// </summary>
        public DB2ToadTime(DateTime dateTime)
        {
            this.time = dateTime.TimeOfDay;
        }

        /// <summary>
        /// For example, "24:00:00" becomes "1.00:00:00", which TimeSpan.Parse reads as one day.
        /// Text that TimeSpan.Parse rejects falls through to Convert.ToDateTime, keeping its time
        /// of day, and if that also fails its exception escapes.
        /// </summary>
        public DB2ToadTime(string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                {
                    this.time = null;
                    return;
                }
                string timeText = str;
                // need to fix a weird db2 bug - it only accepts 24.00 as that time, not 00.0
                if (str.StartsWith("24")) // need to add value before . so TimeSpan can read the value
                {
                    timeText = "1.00" + str.Substring(2);
                }
                time = TimeSpan.Parse(timeText);
            }
            catch
            {
                DateTime dt =Convert.ToDateTime(str);
                time = dt.TimeOfDay;
            }
        }

        #region INullable Members

        public bool IsNull { get { return this.time == null; } }

        #endregion

        public TimeSpan Value
        {
            get
            {
                return this.time.Value;
            }
        }

        #region IComparable Members

        /// <summary>
        /// Null sorts before any time and two nulls compare equal. Any other operand type throws
        /// InvalidCastException.
        /// </summary>
        int IComparable.CompareTo(Object obj)
        {
            if (obj is DB2ToadTime)
            {
                DB2ToadTime otherTime = (DB2ToadTime)obj;

                if (this.IsNull || otherTime.IsNull)
                    return (this.IsNull ? 0 : 1) - (otherTime.IsNull ? 0 : 1);

                return this.time.Value.CompareTo(otherTime.time.Value);
            }
            throw new System.InvalidCastException("Invalid type " + obj.GetType() + " in comparison");
        }

        #endregion

        #region Base Overrides
        /// <summary>
        /// Calls CompareTo on obj with this as the argument, so two null times are equal and a
        /// value of another type is unequal without an exception.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is DB2ToadTime) && ((IComparable)obj).CompareTo(this) == 0;
        }

        public override int GetHashCode()
        {
            // A null time hashes to zero.
            return this.time.HasValue ? this.time.Value.GetHashCode() : 0;
        }

        /// <summary>
        /// Needs a non-null time. If the display text is "1.00:00:00", the part after "1." is
        /// "00:00:00", and its first field "00" is replaced to give "24:00:00". A first field of
        /// "0" is replaced the same way. Other text starting with "1." is returned unchanged.
        /// </summary>
        public override string ToString()
        {
            string str = GridSettings.Instance.TimeToDisplay(this.time.Value);
            // toad double formating causes an issue when given time of 24.00 -> stored as 1.24.00 -> format missmatch for a store proc param
            // need to fix this issue here
            if (str.StartsWith("1."))
            {
                string dtS = str.Substring(2).Trim();
                if (!string.IsNullOrEmpty(dtS))
                {
                    char[] separators = { '/', '-', '.', ':', ' ' };
                    string[] bits = dtS.Split(separators);
                    if (bits.Length >= 1 && bits[0] == "0")
                    {
                        str = "24" + dtS.Substring(1);
                    }
                    else if (bits.Length >= 1 && bits[0] == "00")
                    {
                        str = "24" + dtS.Substring(2);
                    }
                }

            }

            return str;
        }

        #region Explicit Definitions
        /// <summary>
        /// Every conversion to another type reads time.Value and throws on a null time.
        /// </summary>
        public static explicit operator TimeSpan(DB2ToadTime obj) { return obj.time.Value; }
        public static explicit operator DB2Time(DB2ToadTime obj) { return new DB2Time(obj.time.Value); }
        /// <summary>
        /// Builds a DateTime on the first day of year one from hours, minutes, seconds and
        /// milliseconds only. The day part is therefore lost, and a one-day value becomes midnight.
        /// </summary>
        public static explicit operator DateTime(DB2ToadTime obj) { return new DateTime(1, 1, 1, obj.time.Value.Hours, obj.time.Value.Minutes, obj.time.Value.Seconds, obj.time.Value.Milliseconds);}
        public static explicit operator DB2ToadTime(string str) { return new DB2ToadTime(str); }
        #endregion

        #region IConvertible Members

        /// <summary>
        /// Turns the TimeSpan's ticks into a DateTime counted from DateTime.MinValue, so a time of
        /// day lands on the first day and a one-day value on the next day. A null time gives
        /// DateTime.MinValue. Every IConvertible member below delegates to this DateTime.
        /// </summary>
        private IConvertible ConvertibleValue
        {
            get
            {
                DateTime dt = DateTime.MinValue;

                if (time != null)
                {
                    dt = new DateTime(time.Value.Ticks);
                }
                return dt;
            }
        }


        TypeCode IConvertible.GetTypeCode()
        {
            return this.ConvertibleValue.GetTypeCode();
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        { return this.ConvertibleValue.ToBoolean(provider); }

        byte IConvertible.ToByte(IFormatProvider provider)
        { return this.ConvertibleValue.ToByte(provider); }

        char IConvertible.ToChar(IFormatProvider provider)
        { return this.ConvertibleValue.ToChar(provider); }
        
        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        { return this.ConvertibleValue.ToDateTime(provider); ; }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        { return this.ConvertibleValue.ToDecimal(provider); }

        double IConvertible.ToDouble(IFormatProvider provider)
        { return this.ConvertibleValue.ToDouble(provider); }
        short IConvertible.ToInt16(IFormatProvider provider)
        { return this.ConvertibleValue.ToInt16(provider); }
        int IConvertible.ToInt32(IFormatProvider provider)
        { return this.ConvertibleValue.ToInt32(provider); }
        long IConvertible.ToInt64(IFormatProvider provider)
        { return this.ConvertibleValue.ToInt64(provider); }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        { return this.ConvertibleValue.ToSByte(provider); }
        float IConvertible.ToSingle(IFormatProvider provider)
        { return this.ConvertibleValue.ToSingle(provider); }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return this.ConvertibleValue.ToString(provider);
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        { return this.ConvertibleValue.ToType(conversionType, provider); }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        { return this.ConvertibleValue.ToUInt16(provider); }
        uint IConvertible.ToUInt32(IFormatProvider provider)
        { return this.ConvertibleValue.ToUInt32(provider); }
        ulong IConvertible.ToUInt64(IFormatProvider provider)
        { return this.ConvertibleValue.ToUInt64(provider); }

        #endregion
        #endregion
    }
}
