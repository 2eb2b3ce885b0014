// Stand-in for the IBM Data Server .NET provider types (not served): only the members the DB2 part calls.
using System.Data.SqlTypes;
namespace IBM.Data.DB2Types
{
    public partial struct DB2Decimal
    {
        /// <summary>Number of significant digits of the value.</summary>
        public int Precision { get { return IsNull ? 0 : new SqlDecimal(Value).Precision; } }
        /// <summary>Number of digits after the decimal point.</summary>
        public int Scale { get { return IsNull ? 0 : new SqlDecimal(Value).Scale; } }
        /// <summary>The value as a double (rounded).</summary>
        public double ValueApproximate { get { return IsNull ? double.NaN : (double)Value; } }
    }
}
