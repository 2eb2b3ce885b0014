// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 character string value or the SQL null.</summary>
    [Serializable]
    public struct DB2String : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly string value;
        private readonly bool hasValue;

        public DB2String(string value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2String Null = new DB2String();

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

        public static DB2String Parse(string s)
        {
            return new DB2String(s);
        }

        public static explicit operator string(DB2String x) { return x.Value; }
        public static implicit operator DB2String(string x) { return new DB2String(x); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2String)) return 1;
            DB2String other = (DB2String)obj;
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
