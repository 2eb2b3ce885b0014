/*
 * Lists the databases of one availability replica through a query registered for SQL Server 11.0
 * and later. The group and replica ids travel in the TRL as 32-digit hex strings and are parsed
 * back into uniqueidentifier parameters. Each result row becomes an AvailabilityDatabaseTrl
 * carrying the same ids. Init must run before the first instance is made, because the constructor
 * copies the shared query from the static field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Availability
{
    /// <summary>The databases of an availability group as one replica sees them.</summary>
    public sealed class AvailabilityDatabaseListTrl : SSFilteredSqlTrl
    {
        private static Sql _sql;

        public static void Init()
        {
            // Init replaces the shared query each time it runs, but instances made earlier keep
            // the one they copied.
            _sql = new Sql(typeof(AvailabilityDatabaseListTrl), "ListAvailabilityDatabases", "List SQL Server Availability Databases of Replica");
            _sql.AddSqlServer(Query.Availability.AvailabilityDatabaseList2012, "11.0");
        }

        public AvailabilityDatabaseListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = _sql;
            TrlReadOnlyParser parser = new TrlReadOnlyParser(trl);
            // Guid.Parse accepts the "N" form that GetTrl writes. A TRL whose Schema or
            // DatabaseObject part isn't a GUID throws FormatException here.
            Parameters = new object[]
            {
                new SqlParameter("@AvailabilityGroupId", SqlDbType.UniqueIdentifier) { Value = Guid.Parse(parser.Schema) },
                new SqlParameter("@AvailabilityReplicaId", SqlDbType.UniqueIdentifier) { Value = Guid.Parse(parser.DatabaseObject) }
            };
            Name = Global.GetString("Availability Databases");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            object id = row[ConstStrings.SqlTrlColumnName_Id];
            // The id column may hold a SqlGuid or a plain Guid, and both are turned into Guid.
            Guid databaseId = id is SqlGuid ? ((SqlGuid)id).Value : (Guid)id;
            return AvailabilityDatabaseTrl.GetTrl(Connection, Guid.Parse(Parser.Schema), Guid.Parse(Parser.DatabaseObject), databaseId,
                (string)row[ConstStrings.SqlTrlColumnName_Name],
                (EnumAvailabilityHealthState)DoeUtils.ReadIntField(row, "SynchronizationHealth", 0));
        }

        public static AvailabilityDatabaseListTrl GetTrl(IConnection conn, Guid groupId, Guid replicaId)
        {
            string location = new TrlParser(conn.TypeTrl) { Type = "AVAILABILITYDATABASE", Schema = groupId.ToString("N"), DatabaseObject = replicaId.ToString("N") }.Trl;
            return new AvailabilityDatabaseListTrl(location, conn);
        }
    }
}
