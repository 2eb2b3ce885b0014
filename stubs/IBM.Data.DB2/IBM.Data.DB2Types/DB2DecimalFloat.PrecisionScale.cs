// Stand-in for the IBM Data Server .NET provider types (not served): only the members the DB2 part calls.
using System.Data.SqlTypes;
namespace IBM.Data.DB2Types
{
    public partial struct DB2DecimalFloat
    {
        /// <summary>Number of significant digits of the value.</summary>
        public int Precision { get { return kind != Kind.Number ? 0 : new SqlDecimal(value).Precision; } }
        /// <summary>Number of digits after the decimal point.</summary>
        public int Scale { get { return kind != Kind.Number ? 0 : new SqlDecimal(value).Scale; } }
        /// <summary>The value as a double (rounded).</summary>
        public double ValueApproximate
        {
            get
            {
                switch (kind)
                {
                    case Kind.Number: return (double)value;
                    case Kind.PositiveInfinity: return double.PositiveInfinity;
                    case Kind.NegativeInfinity: return double.NegativeInfinity;
                    default: return double.NaN;
                }
            }
        }
    }
}
