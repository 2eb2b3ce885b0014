// Stand-in for the IBM Data Server .NET provider (not served): only the members the DB2 part calls.
using System.Data;

namespace IBM.Data.DB2
{
    public partial class DB2Parameter
    {
        public DB2Parameter(string parameterName, DB2Type db2Type, int size, ParameterDirection direction, bool isNullable,
            byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            ParameterName = parameterName;
            DB2Type = db2Type;
            Size = size;
            Direction = direction;
            IsNullable = isNullable;
            Precision = precision;
            Scale = scale;
            SourceColumn = sourceColumn;
            SourceVersion = sourceVersion;
            Value = value;
        }
    }
}
