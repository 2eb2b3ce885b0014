/*
 * A time-of-day value kept in a DateTime whose date is always the first day of year 1 and whose
 * fractional seconds are dropped. Comparison and equality therefore order and match by hour,
 * minute and second only. Formatting maps the full and general specifiers to short or long time
 * patterns.
 */
using System;

namespace Quest.Toad.NativeOdbc.OdbcTypes
{
    [Serializable]
    public struct OdbcTime: IComparable,IFormattable,IComparable<OdbcTime>,IEquatable<OdbcTime>
    {
        private DateTime _internalDateTime;

        public OdbcTime(int hour, int minute, int second)
        {
            // DateTime throws ArgumentOutOfRangeException for values such as hour 24 or minute 60.
            _internalDateTime = new DateTime(1,1,1,hour, minute, second);
        }

        public OdbcTime(DateTime dt)
        {
            // Milliseconds are discarded, so 13:05:09.750 and 13:05:09.100 become equal values.
            _internalDateTime = new DateTime(1, 1, 1, dt.Hour, dt.Minute, dt.Second);
        }

        public int Hour 
        {
            get { return _internalDateTime.Hour; }
        }

        public int Minute
        {
            get { return _internalDateTime.Minute; }
        }

        public int Second
        {
            get { return _internalDateTime.Second; }
        }

        public override string ToString()
        {
            return _internalDateTime.ToLongTimeString();
        }

        public DateTime DateTime
        {
            get { return _internalDateTime; }
        }

        public DateTime Value
        {
            get { return _internalDateTime; }
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (obj is OdbcTime)
            {
                var t = (OdbcTime)obj;
                return _internalDateTime.CompareTo(t.DateTime);
            }
            // Null also reaches this throw, because it is not an OdbcTime.
            throw new ArgumentException("object is not OdbcTime");
        }

        #endregion

        #region IFormattable Members

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (!string.IsNullOrEmpty(format))
            {
                // This check is case-sensitive, unlike OdbcDate's. Lowercase "f" and "g" become
                // the short time pattern "t", and uppercase "F" and "G" become the long time
                // pattern "T".
                if ( format.Equals("f") || format.Equals("g"))
                    format = "t";
                if (format.Equals("F") || format.Equals("G"))
                    format = "T";
            }
 
            // Other specifiers are passed through unchanged, so a date pattern would print the
            // fixed year-1 date.
            return _internalDateTime.ToString(format, formatProvider);
        }

        #endregion

        #region IComparable<OdbcTime> Members

        public int CompareTo(OdbcTime other)
        {
            return _internalDateTime.CompareTo(other.DateTime);
        }

        #endregion

        #region IEquatable<OdbcTime> Members

        public bool Equals(OdbcTime other)
        {
            return _internalDateTime.Equals(other.DateTime);
        }

        #endregion
    }
}
