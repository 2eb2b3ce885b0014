// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 INT32 value or the SQL null.</summary>
    [Serializable]
    public struct DB2Int32 : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly int value;
        private readonly bool hasValue;

        public DB2Int32(int value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2Int32 Null = new DB2Int32();

        public bool IsNull { get { return !hasValue; } }

        /// <summary>The value; reading it from the null value throws, as the client does.</summary>
        public int Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public static DB2Int32 Parse(string s)
        {
            return new DB2Int32(int.Parse(s, CultureInfo.InvariantCulture));
        }

        public static explicit operator int(DB2Int32 x) { return x.Value; }
        public static implicit operator DB2Int32(int x) { return new DB2Int32(x); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2Int32)) return 1;
            DB2Int32 other = (DB2Int32)obj;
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
