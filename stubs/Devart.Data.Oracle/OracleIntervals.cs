// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Devart.Data.Oracle
{
    [Serializable]
    public struct OracleIntervalDS : IComparable
    {
        private readonly TimeSpan value;
        private readonly int nanoseconds;
        private readonly bool notNull;

        public static readonly OracleIntervalDS Null = new OracleIntervalDS();

        public OracleIntervalDS(TimeSpan value)
        {
            this.value = new TimeSpan(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond);
            nanoseconds = (int)(value.Ticks % TimeSpan.TicksPerSecond) * 100;
            notNull = true;
        }

        public OracleIntervalDS(int days, int hours, int minutes, int seconds, int nanoseconds)
        {
            value = new TimeSpan(days, hours, minutes, seconds);
            this.nanoseconds = nanoseconds;
            notNull = true;
        }

        public bool IsNull => !notNull;
        public TimeSpan Value => value.Add(TimeSpan.FromTicks(nanoseconds / 100));
        public int Days => value.Days;
        public int Hours => value.Hours;
        public int Minutes => value.Minutes;
        public int Seconds => value.Seconds;
        public int Nanoseconds => nanoseconds;

        /// <summary>"[+-]D HH:MI:SS[.FF]" as Oracle writes a day-to-second interval.</summary>
        public static OracleIntervalDS Parse(string s)
        {
            Match m = Regex.Match(s.Trim(), @"^([+-])?(\d+)\s+(\d+):(\d+):(\d+)(?:\.(\d+))?$");
            if (!m.Success)
                return new OracleIntervalDS(TimeSpan.Parse(s, CultureInfo.InvariantCulture));
            int sign = m.Groups[1].Value == "-" ? -1 : 1;
            string frac = (m.Groups[6].Value + "000000000").Substring(0, 9);
            return new OracleIntervalDS(sign * int.Parse(m.Groups[2].Value), sign * int.Parse(m.Groups[3].Value),
                sign * int.Parse(m.Groups[4].Value), sign * int.Parse(m.Groups[5].Value), sign * int.Parse(frac));
        }

        /// <summary>
        /// The comparison goes through Value, which keeps only whole 100-ns ticks. So two intervals
        /// that differ by less than 100 ns compare equal, while Oracle compares full nanosecond
        /// precision.
        /// </summary>
        public int CompareTo(object obj) => obj is OracleIntervalDS ? Value.CompareTo(((OracleIntervalDS)obj).Value) : 1;

        public override string ToString()
        {
            if (IsNull) return "";
            TimeSpan v = value;
            string sign = v < TimeSpan.Zero || nanoseconds < 0 ? "-" : "+";
            v = v.Duration();
            return string.Format(CultureInfo.InvariantCulture, "{0}{1} {2:00}:{3:00}:{4:00}.{5:000000000}", sign, v.Days, v.Hours, v.Minutes, v.Seconds, Math.Abs(nanoseconds));
        }
    }

    [Serializable]
    public struct OracleIntervalYM : IComparable
    {
        private readonly long totalMonths;
        private readonly bool notNull;

        public static readonly OracleIntervalYM Null = new OracleIntervalYM();

        public OracleIntervalYM(long totalMonths)
        {
            this.totalMonths = totalMonths;
            notNull = true;
        }

        public OracleIntervalYM(int years, int months) : this(12L * years + months) { }

        public bool IsNull => !notNull;
        public int Years => (int)(totalMonths / 12);
        public int Months => (int)(totalMonths % 12);
        public long Value => totalMonths;

        /// <summary>"[+-]Y-M" as Oracle writes a year-to-month interval.</summary>
        public static OracleIntervalYM Parse(string s)
        {
            Match m = Regex.Match(s.Trim(), @"^([+-])?(\d+)-(\d+)$");
            if (!m.Success)
                throw new FormatException("Not a year-to-month interval: " + s);
            int sign = m.Groups[1].Value == "-" ? -1 : 1;
            return new OracleIntervalYM(sign * (12L * long.Parse(m.Groups[2].Value) + long.Parse(m.Groups[3].Value)));
        }

        public int CompareTo(object obj) => obj is OracleIntervalYM ? totalMonths.CompareTo(((OracleIntervalYM)obj).totalMonths) : 1;

        public override string ToString()
        {
            if (IsNull) return "";
            long v = Math.Abs(totalMonths);
            return (totalMonths < 0 ? "-" : "+") + (v / 12).ToString(CultureInfo.InvariantCulture) + "-" + (v % 12).ToString("00", CultureInfo.InvariantCulture);
        }
    }
}
