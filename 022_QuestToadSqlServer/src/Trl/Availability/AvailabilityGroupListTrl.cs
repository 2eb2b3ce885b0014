/*
 * Lists the availability groups of the server through a query registered for SQL Server 11.0 and
 * later. Each row becomes an AvailabilityGroupTrl keyed by the group id in "N" form. Init must run
 * before an instance is built, because the constructor copies the shared query from the static
 * field.
 */
using System;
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
    /// <summary>The availability groups of the server (sys.availability_groups).</summary>
    public sealed class AvailabilityGroupListTrl : SSFilteredSqlTrl
    {
        private static Sql _sql;

        public static void Init()
        {
            _sql = new Sql(typeof(AvailabilityGroupListTrl), "ListAvailabilityGroups", "List SQL Server Availability Groups");
            _sql.AddSqlServer(Query.Availability.AvailabilityGroupList2012, "11.0");
        }

        public AvailabilityGroupListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = _sql;
            Name = Global.GetString("Availability Groups");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            object id = row[ConstStrings.SqlTrlColumnName_Id];
            // The id column may hold a SqlGuid or a plain Guid, and both are turned into Guid.
            Guid groupId = id is SqlGuid ? ((SqlGuid)id).Value : (Guid)id;
            object primary = row["PrimaryReplicaServerName"];
            // Health and role fall back to 0 when ReadIntField finds no value. A missing or NULL
            // primary replica name is passed as null, not as the text of DBNull.
            return AvailabilityGroupTrl.GetTrl(Connection, groupId.ToString("N"), (string)row[ConstStrings.SqlTrlColumnName_Name],
                (EnumAvailabilityHealthState)DoeUtils.ReadIntField(row, "SynchronizationHealth", 0),
                (EnumAvailabilityReplicaRole)DoeUtils.ReadIntField(row, "Role", 0),
                primary == null || primary == DBNull.Value ? null : primary.ToString());
        }

        public static AvailabilityGroupListTrl GetTrl(IConnection conn)
        {
            return new AvailabilityGroupListTrl(new TrlParser(conn.TypeTrl) { Type = "AVAILABILITYGROUP" }.Trl, conn);
        }
    }
}
