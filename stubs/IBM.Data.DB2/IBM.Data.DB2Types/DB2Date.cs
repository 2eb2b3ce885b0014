// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 DATE value or the SQL null.</summary>
    [Serializable]
    public struct DB2Date : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly DateTime value;
        private readonly bool hasValue;

        public DB2Date(DateTime value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2Date Null = new DB2Date();

        public bool IsNull { get { return !hasValue; } }

        /// <summary>The value; reading it from the null value throws, as the client does.</summary>
        public DateTime Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public static DB2Date Parse(string s)
        {
            return new DB2Date(DateTime.Parse(s, CultureInfo.InvariantCulture).Date);
        }

        public static explicit operator DateTime(DB2Date x) { return x.Value; }
        public static implicit operator DB2Date(DateTime x) { return new DB2Date(x); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2Date)) return 1;
            DB2Date other = (DB2Date)obj;
            if (IsNull) return other.IsNull ? 0 : -1;
            if (other.IsNull) return 1;
            return value.CompareTo(other.value);
        }

        public static readonly DB2Date MinValue = new DB2Date(new DateTime(1, 1, 1));
        public static readonly DB2Date MaxValue = new DB2Date(new DateTime(9999, 12, 31));

        private string Format() { return value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }

        public override string ToString()
        {
            return hasValue ? Format() : "Null";
        }
    }
}
