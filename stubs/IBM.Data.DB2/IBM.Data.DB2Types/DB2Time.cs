// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 TIME value or the SQL null.</summary>
    [Serializable]
    public struct DB2Time : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly TimeSpan value;
        private readonly bool hasValue;

        public DB2Time(TimeSpan value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2Time Null = new DB2Time();

        public bool IsNull { get { return !hasValue; } }

        /// <summary>The value; reading it from the null value throws, as the client does.</summary>
        public TimeSpan Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public static DB2Time Parse(string s)
        {
            return new DB2Time(TimeSpan.Parse(s.Replace('.', ':'), CultureInfo.InvariantCulture));
        }

        public static explicit operator TimeSpan(DB2Time x) { return x.Value; }
        public static implicit operator DB2Time(TimeSpan x) { return new DB2Time(x); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2Time)) return 1;
            DB2Time other = (DB2Time)obj;
            if (IsNull) return other.IsNull ? 0 : -1;
            if (other.IsNull) return 1;
            return value.CompareTo(other.value);
        }

        private string Format() { return value.ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture); }

        public override string ToString()
        {
            return hasValue ? Format() : "Null";
        }
    }
}
