// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 TIMESTAMP value (to picoseconds in DB2; to ticks here) or the SQL null.</summary>
    [Serializable]
    public partial struct DB2TimeStamp : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly DateTime value;
        private readonly bool hasValue;
        private readonly int precision;

        public DB2TimeStamp(DateTime value)
        {
            this.value = value;
            hasValue = true;
            precision = 6;
        }

        public DB2TimeStamp(int year, int month, int day, int hour, int minute, int second, long fraction, int precision)
        {
            // fraction is in units of 10^-precision seconds
            long ticks = precision >= 7 ? fraction / (long)Math.Pow(10, precision - 7) : fraction * (long)Math.Pow(10, 7 - precision);
            // Unlike DB2, which keeps up to 12 fractional digits, the fraction is cut to
            // 100-nanosecond ticks: precision 12 with fraction 123456789012 gives 1234567 ticks,
            // dropping the last five digits.
            value = new DateTime(year, month, day, hour, minute, second).AddTicks(ticks);
            hasValue = true;
            this.precision = precision;
        }

        public static readonly DB2TimeStamp Null = new DB2TimeStamp();

        public bool IsNull { get { return !hasValue; } }

        public int Precision { get { return precision; } }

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
        public static DB2TimeStamp Parse(string s)
        {
            string t = s.Trim();
            DateTime dt;
            string[] forms = { "yyyy-MM-dd-HH.mm.ss.FFFFFFF", "yyyy-MM-dd-HH.mm.ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH.mm.ss.FFFFFFF" };
            if (!DateTime.TryParseExact(t, forms, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                dt = DateTime.Parse(t, CultureInfo.InvariantCulture);
            return new DB2TimeStamp(dt);
        }

        public static explicit operator DB2TimeStamp(DateTime x) { return new DB2TimeStamp(x); }
        public static explicit operator DateTime(DB2TimeStamp x) { return x.Value; }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2TimeStamp)) return 1;
            DB2TimeStamp other = (DB2TimeStamp)obj;
            if (IsNull) return other.IsNull ? 0 : -1;
            if (other.IsNull) return 1;
            return value.CompareTo(other.value);
        }

        public override string ToString()
        {
            if (!hasValue) return "Null";
            return value.ToString("yyyy-MM-dd-HH.mm.ss.ffffff", CultureInfo.InvariantCulture);
        }
    }
}
