/*
 * Lists a database's stored procedures. The constructor asks for sys.objects rows of types P and
 * PC, and each row's Owner and Name become a StoredProcTrl located in the database held as the
 * parser's Schema.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.StoredProcs
{
    /// <summary>The stored procedures of a database (sys.objects of type 'P', 'PC').</summary>
    public sealed class StoredProcListTrl : LhsListInSchemaSqlTrl, ITrlWithDatabaseAsSchema
    {
        public StoredProcListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // P and PC are both listed, so CLR procedures show up beside T-SQL ones. Each code
            // keeps doubled quotes for an N'...' literal.
            ListSysObjects("''P'', ''PC''");
        }

        public override string Name
        {
            get { return Global.GetString("Stored Procedures"); }
            set { }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Unlike the other kinds, the factory here is named GetTrl.
            return StoredProcTrl.GetTrl(Connection, Parser.Schema, (string)row["Owner"], (string)row["Name"]);
        }

        public static StoredProcListTrl GetStoredProcListTrl(IConnection conn, string database)
        {
            // The database name travels in the parser's Schema field, and CreateTrl later reads it
            // back as Parser.Schema.
            return new StoredProcListTrl(new TrlParser(conn.TypeTrl) { Type = StoredProcTrl.TrlType, Schema = database }.Trl, conn);
        }
    }
}
