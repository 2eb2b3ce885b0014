// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Globalization;

namespace Devart.Data.Oracle
{
    [Serializable]
    public struct OracleTimeStamp : IComparable
    {
        private readonly DateTime value;
        private readonly int nanosecond;
        private readonly string timeZone;
        private readonly OracleDbType type;
        private readonly bool notNull;

        public static readonly OracleTimeStamp Null = new OracleTimeStamp();

        public OracleTimeStamp(DateTime value) : this(value, 0, null, OracleDbType.TimeStamp) { }

        private OracleTimeStamp(DateTime value, int nanosecond, string timeZone, OracleDbType type)
        {
            this.value = value;
            this.nanosecond = nanosecond;
            this.timeZone = timeZone;
            this.type = type;
            notNull = true;
        }

        public OracleTimeStamp(int year, int month, int day, int hour, int minute, int second, int nanosecond, string timeZone, OracleDbType type)
            : this(new DateTime(year, month, day, hour, minute, second), nanosecond, timeZone, type) { }

        public OracleTimeStamp(int year, int month, int day, int hour, int minute, int second, int nanosecond, string timeZone)
            : this(year, month, day, hour, minute, second, nanosecond, timeZone, string.IsNullOrEmpty(timeZone) ? OracleDbType.TimeStamp : OracleDbType.TimeStampTZ) { }

        public bool IsNull => !notNull;

        public DateTime Value
        {
            get
            {
                if (IsNull) throw new InvalidOperationException("Value is null.");
                return value.AddTicks(nanosecond / 100);
            }
        }

        public int Year => value.Year;
        public int Month => value.Month;
        public int Day => value.Day;
        public int Hour => value.Hour;
        public int Minute => value.Minute;
        public int Second => value.Second;
        public int Nanosecond => nanosecond;
        public int Millisecond => nanosecond / 1000000;
        public string TimeZone => timeZone ?? "";
        public OracleDbType TimeStampType => type;

        public static OracleTimeStamp Parse(string s) => Parse(s, OracleDbType.TimeStamp);

        public static OracleTimeStamp Parse(string s, OracleDbType dbType)
        {
            DateTimeOffset dto = DateTimeOffset.Parse(s, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal);
            return From(dto, dbType);
        }

        public static OracleTimeStamp Parse(string s, string format, OracleDbType dbType)
        {
            return From(OracleFormat.ParseDateTime(s, format), dbType);
        }

        private static OracleTimeStamp From(DateTimeOffset dto, OracleDbType dbType)
        {
            DateTime dt = dto.DateTime;
            int nanos = (int)(dt.Ticks % TimeSpan.TicksPerSecond) * 100;
            DateTime whole = new DateTime(dt.Ticks - dt.Ticks % TimeSpan.TicksPerSecond);
            OracleDbType type = dbType == OracleDbType.TimeStampTZ || dbType == OracleDbType.TimeStampLTZ ? dbType : OracleDbType.TimeStamp;
            string tz = type == OracleDbType.TimeStampTZ
                ? (dto.Offset < TimeSpan.Zero ? "-" : "+") + dto.Offset.Duration().ToString("hh\\:mm", CultureInfo.InvariantCulture)
                : null;
            return new OracleTimeStamp(whole, nanos, tz, type);
        }

        public string ToString(string format) => IsNull ? "" : Value.ToString(OracleFormat.ToNetFormat(format), CultureInfo.CurrentCulture);

        /// <summary>
        /// The time zone is ignored, so two TimeStampTZ values that name the same instant in
        /// different zones compare unequal. Oracle compares such values as UTC instants.
        /// </summary>
        public int CompareTo(object obj)
        {
            OracleTimeStamp other = obj is OracleTimeStamp ? (OracleTimeStamp)obj : Null;
            if (IsNull) return other.IsNull ? 0 : -1;
            if (other.IsNull) return 1;
            return Value.CompareTo(other.Value);
        }

        public override string ToString()
        {
            if (IsNull) return "";
            string text = Value.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(timeZone) ? text : text + " " + timeZone;
        }
    }
}
