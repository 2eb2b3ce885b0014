/*
 * A date-only value kept in a DateTime whose time part is always midnight. Comparison and equality
 * delegate to that DateTime. Formatting maps the full and general specifiers to long and short
 * date patterns, so no time appears.
 */
using System;

namespace Quest.Toad.NativeOdbc.OdbcTypes
{
    [Serializable]
    public struct OdbcDate : IComparable, IFormattable, IComparable<OdbcDate>, IEquatable<OdbcDate>
    {
        private DateTime _internalDateTime;

        public OdbcDate(int year, int month, int day)
        {
            // DateTime rejects impossible dates, such as month 13 or February 30, with
            // ArgumentOutOfRangeException.
            _internalDateTime=new DateTime(year,month,day);
        }

        public OdbcDate(DateTime dt)
        {
            // Only year, month and day are kept. A value at 14:30 on some day becomes midnight of
            // that day, and its DateTimeKind becomes Unspecified.
            _internalDateTime = new DateTime(dt.Year,dt.Month,dt.Day);
        }

        public int Year
        {
            get { return _internalDateTime.Year; }
        }

        public int Month
        {
            get { return _internalDateTime.Month; }
        }

        public int Day
        {
            get { return _internalDateTime.Day; }
        }

        public override string ToString()
        {
            return _internalDateTime.ToShortDateString();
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
            if (obj is OdbcDate)
            {
                var d = (OdbcDate)obj;
                return _internalDateTime.CompareTo(d.DateTime);
            }
            // Null also reaches this throw, because it is not an OdbcDate.
            throw new ArgumentException("object is not OdbcDate");
        }

        #endregion

        #region IFormattable Members

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (!string.IsNullOrEmpty(format))
            {
                // The match ignores case, so "F" or "f" becomes the long date pattern "D", and "G"
                // or "g" becomes the short date pattern "d". Any other specifier passes through
                // unchanged.
                if (format.Equals("f", StringComparison.InvariantCultureIgnoreCase))
                    format = "D";
                if (format.Equals("g", StringComparison.InvariantCultureIgnoreCase))
                    format = "d";
            }

            // A null or empty format falls through to DateTime's general format, which adds a
            // midnight time.
            return _internalDateTime.ToString(format, formatProvider);
        }

        #endregion

        #region IComparable<OdbcDate> Members

        public int CompareTo(OdbcDate other)
        {
            return _internalDateTime.CompareTo(other.DateTime);
        }

        #endregion

        #region IEquatable<OdbcDate> Members

        public bool Equals(OdbcDate other)
        {
            return _internalDateTime.Equals(other.DateTime);
        }

        #endregion
    }
}
