/*
 * Lists a database's user-defined data types with its own query instead of ListSysObjects. The
 * database name is passed as a parameter, and each row's Owner and Name become a UddtTrl in that
 * database.
 */
using System.Data.SqlClient;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Uddts
{
    /// <summary>The user-defined data types of a database (sys.types).</summary>
    public sealed class UddtListTrl : LhsListInSchemaSqlTrl, ITrlWithDatabaseAsSchema
    {
        public const string ListQuery = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT t.name AS Name, s.name AS Owner, TYPE_NAME(t.system_type_id) AS BaseType
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.types t
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s ON s.schema_id = t.schema_id
WHERE t.is_user_defined = 1{{Filter}}
ORDER BY s.name, t.name'
EXEC sp_executesql @sql";

        public UddtListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Statement = ListQuery;
            // Parser.Schema holds the database name here, as it does for the other lists in this
            // namespace.
            Parameters = new object[] { new SqlParameter("@DatabaseName", Parser.Schema) };
        }

        public override string Name
        {
            get { return Global.GetString("User-Defined Data Types"); }
            set { }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return UddtTrl.GetUddtTrl(Connection, Parser.Schema, (string)row["Owner"], (string)row["Name"]);
        }
    }
}
