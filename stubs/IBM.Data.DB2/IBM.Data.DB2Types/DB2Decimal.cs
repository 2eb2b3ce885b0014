// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 DECIMAL value or the SQL null.</summary>
    [Serializable]
    public partial struct DB2Decimal : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly decimal value;
        private readonly bool hasValue;

        public DB2Decimal(decimal value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2Decimal Null = new DB2Decimal();

        public bool IsNull { get { return !hasValue; } }

        /// <summary>The value; reading it from the null value throws, as the client does.</summary>
        public decimal Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public static DB2Decimal Parse(string s)
        {
            return new DB2Decimal(decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture));
        }

        public static explicit operator decimal(DB2Decimal x) { return x.Value; }
        public static implicit operator DB2Decimal(decimal x) { return new DB2Decimal(x); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2Decimal)) return 1;
            DB2Decimal other = (DB2Decimal)obj;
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
