/*
 * Represents one database in an availability replica as a browser node whose data is given at
 * creation instead of read from the server. GetTrl builds the location from the group, replica and
 * database ids plus the name. The private constructor then stores the name and health and caches
 * that data at once.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.Availability
{
    /// <summary>A database of an availability replica (TRL: group id, replica id, database id).</summary>
    public sealed class AvailabilityDatabaseTrl : AvailabilityObjectTrl
    {
        private AvailabilityDatabaseTrl(string trl, IConnection conn, Guid databaseId, string name, EnumAvailabilityHealthState health)
            : base(trl, conn, new AvailabilityObjectTrlData(), databaseId, name, health, EnumAvailabilityReplicaRole.Resolving, EnumAvailabilityFailover.None)
        {
            // Caching here makes the name and health passed in by the list the node's data. Role
            // and failover get the fixed values Resolving and None.
            CacheData(InternalData);
        }

        public override bool InSchema
        {
            get { return false; }
        }

        public override string Name
        {
            get { return InternalData.Name; }
            // Assignments are ignored, so the name always comes from the cached data.
            set { }
        }

        protected override int GetImageIndex()
        {
            return 41;
        }

        public static string GetTrlLocation(IConnection conn, Guid groupId, Guid replicaId, Guid databaseId, string name)
        {
            // Extra holds the database id in "N" form followed by the database name, after the
            // group and replica ids in the Schema and DatabaseObject parts.
            return new TrlParser(conn.TypeTrl)
            {
                Type = "AVAILABILITYDATABASE",
                Schema = groupId.ToString("N"),
                DatabaseObject = replicaId.ToString("N"),
                Extra = new[] { databaseId.ToString("N"), name }
            }.Trl;
        }

        public static AvailabilityDatabaseTrl GetTrl(IConnection conn, Guid groupId, Guid replicaId, Guid databaseId, string name, EnumAvailabilityHealthState health)
        {
            return new AvailabilityDatabaseTrl(GetTrlLocation(conn, groupId, replicaId, databaseId, name), conn, databaseId, name, health);
        }
    }
}
