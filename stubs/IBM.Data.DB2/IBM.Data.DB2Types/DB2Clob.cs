// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 CLOB value or the SQL null.</summary>
    [Serializable]
    public struct DB2Clob : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly string value;
        private readonly bool hasValue;

        public DB2Clob(string value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2Clob Null = new DB2Clob();

        public bool IsNull { get { return !hasValue; } }

        /// <summary>The value; reading it from the null value throws, as the client does.</summary>
        public string Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public static DB2Clob Parse(string s)
        {
            return new DB2Clob(s);
        }

        public static explicit operator string(DB2Clob x) { return x.Value; }
        public static implicit operator DB2Clob(string x) { return new DB2Clob(x); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2Clob)) return 1;
            DB2Clob other = (DB2Clob)obj;
            if (IsNull) return other.IsNull ? 0 : -1;
            if (other.IsNull) return 1;
            return value.CompareTo(other.value);
        }

        private string Format() { return Convert.ToString(value, CultureInfo.InvariantCulture); }

        public override string ToString()
        {
            return hasValue ? Format() : "Null";
        }
    }
}
