// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 REAL (z/OS hexadecimal float) value or the SQL null.</summary>
    [Serializable]
    public struct DB2Real370 : System.Data.SqlTypes.INullable, IComparable
    {
        private readonly float value;
        private readonly bool hasValue;

        public DB2Real370(float value)
        {
            this.value = value;
            hasValue = true;
        }

        public static readonly DB2Real370 Null = new DB2Real370();

        public bool IsNull { get { return !hasValue; } }

        /// <summary>The value; reading it from the null value throws, as the client does.</summary>
        public float Value
        {
            get
            {
                if (!hasValue)
                    throw new InvalidOperationException("The value is null.");
                return value;
            }
        }

        public static DB2Real370 Parse(string s)
        {
            return new DB2Real370(float.Parse(s, CultureInfo.InvariantCulture));
        }

        public static explicit operator float(DB2Real370 x) { return x.Value; }
        public static implicit operator DB2Real370(float x) { return new DB2Real370(x); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2Real370)) return 1;
            DB2Real370 other = (DB2Real370)obj;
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
