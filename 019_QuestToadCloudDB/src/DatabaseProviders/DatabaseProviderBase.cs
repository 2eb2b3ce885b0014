// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.DatabaseProviders
{
    /// <summary>
    /// What the hub client knows of one kind of hub data source (Cassandra, Hive, SSAS...): its settings panel,
    /// how its settings are shown, its icon, and whether the hub maps its objects itself.
    /// </summary>
    public class DatabaseProviderBase
    {
        private static readonly Dictionary<string, DatabaseProviderBase> providers = new Dictionary<string, DatabaseProviderBase>(StringComparer.OrdinalIgnoreCase)
        {
            { "CASSANDRA", new Cassandra.CassandraDatabaseProvider() },
        };

        /// <summary>The provider of a kind of data source; a kind with no provider of its own gets the plain one.</summary>
        public static DatabaseProviderBase GetProvider(string subProviderType)
        {
            DatabaseProviderBase provider;
            if (subProviderType != null && providers.TryGetValue(subProviderType, out provider)) return provider;
            return new DatabaseProviderBase();
        }

        /// <summary>The data source's settings as text for the user (the settings XML as it is).</summary>
        public virtual string GetConfigDisplayValues(string xml) { return xml; }

        /// <summary>The panel that takes the settings of a new data source (null: none).</summary>
        public virtual DatabaseCreateProviderSpecificParamsBase GetDatabaseCreateControl(IConnection conn, bool needControl) { return null; }

        public virtual int DatabaseOverlayImageIndex { get { return -1; } }
        public virtual bool SupportsSubTables() { return false; }
        /// <summary>The hub maps the data source's objects on its own when it is connected.</summary>
        public virtual bool SupportsAutoMapping() { return true; }
    }
}
