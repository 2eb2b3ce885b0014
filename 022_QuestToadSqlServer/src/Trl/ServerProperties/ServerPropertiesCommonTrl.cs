/*
 * Shows one row of server-wide facts read through SERVERPROPERTY. The constructor sets the query
 * and caption, and the base SSShowTrl runs the statement. The private Value helper then reads
 * single columns of the first row of FastTable for the typed properties. Every property read is
 * made safe against a missing table, an empty result or a missing column.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.ServerProperties
{
    /// <summary>The general properties of the server (SERVERPROPERTY): machine, instance, edition, version.</summary>
    public sealed class ServerPropertiesCommonTrl : SSShowTrl
    {
        /// <summary>
        /// SERVERPROPERTY returns sql_variant, so each value is cast to nvarchar(128) to give plain
        /// string columns. InstanceName is wrapped in ISNULL because a default instance reports
        /// NULL there, and the column then reads as an empty string instead.
        /// </summary>
        public const string ServerPropertiesQuery = @"SELECT CAST(SERVERPROPERTY('MachineName') AS nvarchar(128)) AS MachineName,
  CAST(SERVERPROPERTY('ServerName') AS nvarchar(128)) AS ServerName,
  ISNULL(CAST(SERVERPROPERTY('InstanceName') AS nvarchar(128)), N'') AS InstanceName,
  CAST(SERVERPROPERTY('Edition') AS nvarchar(128)) AS Edition,
  CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128)) AS ProductVersion,
  CAST(SERVERPROPERTY('ProductLevel') AS nvarchar(128)) AS ProductLevel,
  CAST(SERVERPROPERTY('Collation') AS nvarchar(128)) AS Collation";

        public ServerPropertiesCommonTrl(string trl, IConnection conn)
            : base(trl, conn, BaseObjPropertiesTrl.CreateControl)
        {
            Statement = ServerPropertiesQuery;
            Name = Global.GetString("Server Properties");
        }

        private string Value(string column)
        {
            FastTable table = FastTable;
            // An empty string comes back when there is no table, no row or no such column. A
            // caller therefore never gets an exception from these properties, even before any data
            // is loaded.
            if (table == null || table.Rows.Count == 0 || !table.Columns.Contains(column))
                return string.Empty;
            object value = table.Rows[0][column];
            // A DBNull cell reads as an empty string too. For example, a NULL Edition gives ""
            // rather than "System.DBNull".
            return value == null || value == System.DBNull.Value ? string.Empty : value.ToString();
        }

        /// <summary>The instance name ("" for the default instance).</summary>
        public string InstanceName
        {
            // Relies on the ISNULL in the query, so a default instance yields an empty string
            // here.
            get { return Value("InstanceName"); }
        }

        public string MachineName
        {
            get { return Value("MachineName"); }
        }

        public static ServerPropertiesCommonTrl GetServerPropertiesCommonTrl(IConnection conn)
        {
            // The location carries only the type SERVERPROPERTIES, since the node is not bound to
            // a database.
            return new ServerPropertiesCommonTrl(new TrlParser(conn.TypeTrl) { Type = "SERVERPROPERTIES" }.Trl, conn);
        }
    }
}
