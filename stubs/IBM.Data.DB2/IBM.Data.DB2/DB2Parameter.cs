// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
    public partial class DB2Parameter : DbParameter
    {
        public DB2Parameter() { }
        public DB2Parameter(string name, object value) { ParameterName = name; Value = value; }
        public DB2Parameter(string name, DB2Type type, int size) { ParameterName = name; DB2Type = type; Size = size; }
        public DB2Type DB2Type { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.String; }
    }
}
