// Stand-in for IBM.Data.DB2Types (the IBM Data Server client, not served): only the members the parts call.
using System;
using System.Globalization;

namespace IBM.Data.DB2Types
{
    /// <summary>A DB2 DECFLOAT value (a decimal, or one of the special values NaN, sNaN, +/-Infinity) or the SQL null.</summary>
    [Serializable]
    public partial struct DB2DecimalFloat : System.Data.SqlTypes.INullable, IComparable
    {
        private enum Kind { Null, Number, NaN, SNaN, PositiveInfinity, NegativeInfinity }

        /// <summary>
        /// Held as a .NET decimal, with 28 to 29 significant digits and a magnitude below about
        /// 7.9e28. That is far narrower than DB2 DECFLOAT(34), so Parse throws OverflowException
        /// for a value such as 1E+100 that the server accepts.
        /// </summary>
        private readonly decimal value;
        private readonly Kind kind;

        public DB2DecimalFloat(decimal value)
        {
            this.value = value;
            kind = Kind.Number;
        }

        private DB2DecimalFloat(Kind kind)
        {
            value = 0;
            this.kind = kind;
        }

        public static readonly DB2DecimalFloat Null = new DB2DecimalFloat();
        public static readonly DB2DecimalFloat NaN = new DB2DecimalFloat(Kind.NaN);
        public static readonly DB2DecimalFloat sNaN = new DB2DecimalFloat(Kind.SNaN);
        public static readonly DB2DecimalFloat PositiveInfinity = new DB2DecimalFloat(Kind.PositiveInfinity);
        public static readonly DB2DecimalFloat NegativeInfinity = new DB2DecimalFloat(Kind.NegativeInfinity);

        public bool IsNull { get { return kind == Kind.Null; } }

        public decimal Value
        {
            get
            {
                if (kind != Kind.Number)
                    throw new InvalidOperationException("The value is not a number.");
                return value;
            }
        }

        public static DB2DecimalFloat Parse(string s)
        {
            string t = s.Trim();
            switch (t.ToUpperInvariant())
            {
                case "NAN": return NaN;
                case "SNAN": return sNaN;
                case "INFINITY": case "+INFINITY": case "INF": return PositiveInfinity;
                case "-INFINITY": case "-INF": return NegativeInfinity;
            }
            return new DB2DecimalFloat(decimal.Parse(t, NumberStyles.Float, CultureInfo.InvariantCulture));
        }

        public override bool Equals(object obj)
        {
            return obj is DB2DecimalFloat && ((DB2DecimalFloat)obj).kind == kind && ((DB2DecimalFloat)obj).value == value;
        }

        public override int GetHashCode() { return value.GetHashCode() ^ (int)kind; }

        public static bool operator ==(DB2DecimalFloat a, DB2DecimalFloat b) { return a.Equals(b); }
        public static bool operator !=(DB2DecimalFloat a, DB2DecimalFloat b) { return !a.Equals(b); }

        public int CompareTo(object obj)
        {
            if (!(obj is DB2DecimalFloat)) return 1;
            DB2DecimalFloat other = (DB2DecimalFloat)obj;
            if (kind == Kind.Number && other.kind == Kind.Number) return value.CompareTo(other.value);
            return kind.CompareTo(other.kind);
        }

        public override string ToString()
        {
            switch (kind)
            {
                case Kind.Null: return "Null";
                case Kind.NaN: return "NaN";
                case Kind.SNaN: return "sNaN";
                case Kind.PositiveInfinity: return "Infinity";
                case Kind.NegativeInfinity: return "-Infinity";
            }
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
