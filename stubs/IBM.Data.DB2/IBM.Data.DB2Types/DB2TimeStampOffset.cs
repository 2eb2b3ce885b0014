// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 TIMESTAMP WITH TIME ZONE value (to picoseconds in DB2; to ticks here) or the SQL null.</summary>
    [Serializable]
    public partial struct DB2TimeStampOffset : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly DateTime value;
        private readonly bool hasValue;
        private readonly int precision;
        private readonly TimeSpan offset;

        public DB2TimeStampOffset(DateTime value, TimeSpan offset)
        {
            this.value = value;
            hasValue = true;
            precision = 6;
            this.offset = offset;
        }

        public DB2TimeStampOffset(int year, int month, int day, int hour, int minute, int second, long fraction, int precision, TimeSpan offset)
        {
            // fraction is in units of 10^-precision seconds
            long ticks = precision >= 7 ? fraction / (long)Math.Pow(10, precision - 7) : fraction * (long)Math.Pow(10, 7 - precision);
            // The fraction is cut to ticks as in DB2TimeStamp: precision 9 with fraction 123456789
            // gives 1234567 ticks, losing the last two digits that DB2 keeps.
            value = new DateTime(year, month, day, hour, minute, second).AddTicks(ticks);
            hasValue = true;
            this.precision = precision;
            this.offset = offset;
        }

        public static readonly DB2TimeStampOffset Null = new DB2TimeStampOffset();

        public bool IsNull { get { return !hasValue; } }

        public int Precision { get { return precision; } }

        public TimeSpan Offset { get { return offset; } }

        public DateTime Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        /// <summary>Reads yyyy-MM-dd-HH.mm.ss[.ffffff] (the DB2 form) or any form DateTime reads.</summary>
        public static DB2TimeStampOffset Parse(string s)
        {
            string t = s.Trim();
            TimeSpan off = TimeSpan.Zero;
            int sign = Math.Max(t.LastIndexOf('+'), t.LastIndexOf('-'));
            if (sign > 19)
            {
                string z = t.Substring(sign + 1);
                off = TimeSpan.Parse(z.Contains(":") ? z : z + ":00", CultureInfo.InvariantCulture);
                if (t[sign] == '-') off = off.Negate();
                t = t.Substring(0, sign);
            }
            DateTime dt;
            string[] forms = { "yyyy-MM-dd-HH.mm.ss.FFFFFFF", "yyyy-MM-dd-HH.mm.ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH.mm.ss.FFFFFFF" };
            if (!DateTime.TryParseExact(t, forms, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                dt = DateTime.Parse(t, CultureInfo.InvariantCulture);
            return new DB2TimeStampOffset(dt, off);
        }

        public static explicit operator DB2TimeStampOffset(DateTime x) { return new DB2TimeStampOffset(x, TimeSpan.Zero); }
        public static explicit operator DateTime(DB2TimeStampOffset x) { return x.Value; }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2TimeStampOffset)) return 1;
            DB2TimeStampOffset other = (DB2TimeStampOffset)obj;
            if (IsNull) return other.IsNull ? 0 : -1;
            if (other.IsNull) return 1;
            return value.CompareTo(other.value);
        }

        public override string ToString()
        {
            if (!hasValue) return "Null";
            return value.ToString("yyyy-MM-dd-HH.mm.ss.ffffff", CultureInfo.InvariantCulture) + (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
        }
    }
}
