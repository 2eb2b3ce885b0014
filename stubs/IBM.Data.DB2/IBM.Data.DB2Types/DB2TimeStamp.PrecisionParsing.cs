// Stand-in for the IBM Data Server .NET provider (not served): only the members the DB2 part calls.
using System;

namespace IBM.Data.DB2Types
{
    public partial struct DB2TimeStamp
    {
        public DB2TimeStamp(int year, int month, int day, int hour, int minute, int second, int millisecond)
            : this(year, month, day, hour, minute, second, millisecond, 3)
        {
        }

        /// <summary>Reads the text as Parse(string) does and keeps the given fractional precision (0 to 12 digits).</summary>
        public static DB2TimeStamp Parse(string s, int precision)
        {
            DB2TimeStamp ts;
            try
            {
                ts = Parse(s);
            }
            catch (FormatException ex)
            {
                throw new DB2FormatException(ex.Message, ex);
            }
            DateTime v = ts.Value;
            long fraction = v.Ticks % TimeSpan.TicksPerSecond;
            return new DB2TimeStamp(v.Year, v.Month, v.Day, v.Hour, v.Minute, v.Second,
                precision >= 7 ? fraction * (long)Math.Pow(10, precision - 7) : fraction / (long)Math.Pow(10, 7 - precision), precision);
        }
    }
}
