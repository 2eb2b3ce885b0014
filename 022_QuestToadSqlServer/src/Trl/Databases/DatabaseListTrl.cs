/*
 * Lists the databases of the server and turns each row into a DatabaseTrl carrying its state and
 * whether it is a system database.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Databases
{
    /// <summary>The databases of the server (sys.databases).</summary>
    public sealed class DatabaseListTrl : SSFilteredSqlTrl
    {
        /// <summary>
        /// Databases with ids 1 to 4 are flagged as system databases. WHERE 1 = 1 gives the
        /// {{Filter}} text a condition to follow.
        /// </summary>
        public const string DatabaseList = @"SELECT d.name AS Name, d.database_id AS Id, d.state AS State,
  CAST(CASE WHEN d.database_id <= 4 THEN 1 ELSE 0 END AS bit) AS IsSystemObject, d.create_date
FROM sys.databases d
WHERE 1 = 1{{Filter}}
ORDER BY d.name";

        public DatabaseListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Statement = DatabaseList;
            Name = Global.GetString("Databases");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            string name = (string)row["Name"];
            // The numeric state column is converted straight into DatabaseStatus, so that enum's
            // values must match sys.databases.state.
            return new DatabaseTrl(DatabaseTrl.GetDatabaseTrlLocation(Connection, name), Connection,
                (DatabaseStatus)System.Convert.ToInt32(row["State"]), System.Convert.ToBoolean(row["IsSystemObject"]));
        }

        public static DatabaseListTrl GetDatabaseListTrl(IConnection conn)
        {
            return new DatabaseListTrl(new TrlParser(conn.TypeTrl) { Type = "DATABASE" }.Trl, conn);
        }
    }
}
