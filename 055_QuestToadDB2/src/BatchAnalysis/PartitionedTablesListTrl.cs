/*
 * Lists the tables of one schema that the catalog query returns with no table space and type 'T',
 * ordered by schema and name, and turns each result row into a table TRL. The constructor binds
 * the schema to the query's only parameter. CreateTrl then runs once per row and builds each TRL
 * under this list's location, with the type set to TABLE.
 */
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class PartitionedTablesListTrl : SqlTrl
    {
        public PartitionedTablesListTrl(IConnection connection, string schema)
            : base(connection.TypeTrl.Location + "/TABLE", connection)
        {
            // The schema is the only parameter and fills the single '?' in the query.
            this.Sql = _sql;
            this.Parameters = new object[] { schema };
        }

        public static void Init()
        {
            DB2ObjectTypeInfo.Register("TABLE", GlobalString.Table, GlobalString.Tables,
                (conn, schema) => new TableListTrl(conn, schema),
                (trl, conn) => new TableTrl(trl, conn));
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            string table = TrlParser.Encode(row["TABNAME"].ToString()); 
            string schema = TrlParser.Encode(row["TABSCHEMA"].ToString()); 

            TrlParser parser = new TrlParser(this.Location);
            parser.Type = "TABLE";

            // For encoded schema S and table T, this yields the parser's TRL followed by /S/T.
            return new TableTrl(parser.Trl + "/" + schema + "/" + table, this.Connection);
        }

        private static Sql _sql = new Sql(typeof(PartitionedTablesListTrl), nameof(PartitionedTablesListTrl),nameof(PartitionedTablesListTrl), @"SELECT 
          sysibm.rtrim(t.tabschema) as TABSCHEMA, sysibm.rtrim(t.tabname) as TABNAME
        FROM syscat.tables t 
        WHERE t.tabschema = ? 
        AND t.tbspace is null and t.type = 'T' 
        ORDER BY t.tabschema, t.tabname", "DB2", "10.0");
    }
}
