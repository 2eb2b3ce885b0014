// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Globalization;

namespace Devart.Data.Oracle
{
    [Serializable]
    public struct OracleDate : IComparable
    {
        private readonly DateTime value;
        private readonly bool notNull;

        public static readonly OracleDate Null = new OracleDate();

        public OracleDate(DateTime value)
        {
            this.value = value;
            notNull = true;
        }

        public OracleDate(int year, int month, int day, int hour, int minute, int second)
            : this(new DateTime(year, month, day, hour, minute, second)) { }

        public bool IsNull => !notNull;

        public DateTime Value
        {
            get
            {
                if (IsNull) throw new InvalidOperationException("Value is null.");
                return value;
            }
        }

        public int Year => value.Year;
        public int Month => value.Month;
        public int Day => value.Day;
        public int Hour => value.Hour;
        public int Minute => value.Minute;
        public int Second => value.Second;

        public static OracleDate Parse(string s) => new OracleDate(DateTime.Parse(s, CultureInfo.CurrentCulture));

        public static OracleDate Parse(string s, string format) => new OracleDate(OracleFormat.ParseDateTime(s, format).DateTime);

        public string ToString(string format) => IsNull ? "" : value.ToString(OracleFormat.ToNetFormat(format), CultureInfo.CurrentCulture);

        public int CompareTo(object obj)
        {
            OracleDate other = obj is OracleDate ? (OracleDate)obj : Null;
            if (IsNull) return other.IsNull ? 0 : -1;
            if (other.IsNull) return 1;
            return value.CompareTo(other.value);
        }

        public override string ToString() => IsNull ? "" : value.ToString(CultureInfo.CurrentCulture);
    }
}
