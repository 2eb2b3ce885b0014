using System.Data.SqlClient;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.StoredProcs
{
    /// <summary>The stored procedures of a database (sys.objects of type 'P', 'PC').</summary>
    public sealed class StoredProcListTrl : LhsListInSchemaSqlTrl, ITrlWithDatabaseAsSchema
    {
        public const string ListQuery = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT o.name AS Name, s.name AS Owner, o.is_ms_shipped AS IsSystemObject, o.create_date, o.modify_date
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.objects o
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s ON s.schema_id = o.schema_id
WHERE o.type IN (''P'', ''PC''){{SysFilter}}{{Filter}}
ORDER BY s.name, o.name'
EXEC sp_executesql @sql";

        public StoredProcListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Statement = ListQuery;
            Parameters = new object[] { new SqlParameter("@DatabaseName", Parser.Schema) };
        }

        public override string Name
        {
            get { return Global.GetString("Stored Procedures"); }
            set { }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return StoredProcTrl.GetTrl(Connection, Parser.Schema, (string)row["Owner"], (string)row["Name"]);
        }

        public static StoredProcListTrl GetStoredProcListTrl(IConnection conn, string database)
        {
            return new StoredProcListTrl(new TrlParser(conn.TypeTrl) { Type = StoredProcTrl.TrlType, Schema = database }.Trl, conn);
        }
    }
}
