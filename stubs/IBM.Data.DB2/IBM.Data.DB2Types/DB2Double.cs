// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 DOUBLE value or the SQL null.</summary>
    [Serializable]
    public struct DB2Double : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly double value;
        private readonly bool hasValue;

        public DB2Double(double value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2Double Null = new DB2Double();

        public bool IsNull { get { return !hasValue; } }

        /// <summary>The value; reading it from the null value throws, as the client does.</summary>
        public double Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public static DB2Double Parse(string s)
        {
            return new DB2Double(double.Parse(s, CultureInfo.InvariantCulture));
        }

        public static explicit operator double(DB2Double x) { return x.Value; }
        public static implicit operator DB2Double(double x) { return new DB2Double(x); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2Double)) return 1;
            DB2Double other = (DB2Double)obj;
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
