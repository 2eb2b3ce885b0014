/*
 * Lists the DDL triggers of the database named in the TRL's Schema part and turns each row into a
 * DatabaseTriggerTrl of that database.
 */
using System.Data.SqlClient;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.DatabaseTriggers
{
    /// <summary>The DDL triggers of a database (sys.triggers with parent_class 0).</summary>
    public sealed class DatabaseTriggerListTrl : LhsListInSchemaSqlTrl, ITrlWithDatabaseAsSchema
    {
        /// <summary>
        /// A database name can't be a parameter in a FROM clause, so it is bracket-quoted with
        /// QUOTENAME and built into dynamic SQL run by sp_executesql.
        /// </summary>
        public const string ListQuery = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT t.name AS Name, t.is_disabled AS IsDisabled, t.create_date, t.modify_date
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.triggers t
WHERE t.parent_class = 0{{Filter}}
ORDER BY t.name'
EXEC sp_executesql @sql";

        public DatabaseTriggerListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Statement = ListQuery;
            Parameters = new object[] { new SqlParameter("@DatabaseName", Parser.Schema) };
        }

        public override string Name
        {
            get { return Global.GetString("Database Triggers"); }
            // Assignments are ignored, so the name is always the localized label.
            set { }
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            return DatabaseTriggerTrl.GetDatabaseTriggerTrl(Connection, Parser.Schema, (string)row["Name"]);
        }
    }
}
