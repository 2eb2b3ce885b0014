// Stand-in for the IBM Data Server .NET provider (not served): only the members the DB2 part calls.
namespace IBM.Data.DB2Types
{
    public partial struct DB2DecimalFloat
    {
        public static explicit operator DB2DecimalFloat(decimal x) { return new DB2DecimalFloat(x); }
    }
}
