// The hub client's own code, missing from the sources; written from its callers.
using System;
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB
{
    /// <summary>What kind of hub data source a hub connection is for (its sub-provider), and the hub's display names.</summary>
    public static class CloudUtils
    {
        public static string GetProviderName(IConnection connection)
        {
            var mediator = connection == null ? null : connection.ConnectOptions as CloudDBConnectMediator;
            return mediator == null || mediator.SubProvider == null ? null : mediator.SubProviderType;
        }

        private static bool Is(IConnection connection, params string[] types)
        {
            var mediator = connection == null ? null : connection.ConnectOptions as CloudDBConnectMediator;
            if (mediator == null || !mediator.DatabaseInConnectionManager) return false;
            string type = mediator.SubProviderType;
            foreach (string t in types) if (string.Equals(type, t, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        public static bool IsItHIVE(IConnection connection) { return Is(connection, "HIVE", "HIVE2"); }
        public static bool IsItHIVE2(IConnection connection) { return Is(connection, "HIVE2"); }
        public static bool IsItSSAS(IConnection connection) { return Is(connection, "SSAS"); }
        public static bool IsItOBIEE(IConnection connection) { return Is(connection, "OBIEE"); }
        public static bool IsItMongo(IConnection connection) { return Is(connection, "MONGO"); }
        public static bool IsItGA(IConnection connection) { return Is(connection, "GOOGLE_ANALYTICS"); }

        /// <summary>The name the hub shows for an object.</summary>
        public static string GetDisplayName(IConnection connection, string database, string objectName)
        {
            object name = ((Connection)connection).QueryScalar("SELECT hub_information_schema.hub_object_get_display_name(?, ?)", database, objectName);
            return name == null || name == DBNull.Value ? objectName : name.ToString();
        }
    }
}
