// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The objects of a hub data source: hub table name to the data source's own (external) name (hub_tables).</summary>
    public class AuxTableListData
    {
        private readonly Dictionary<string, string> externalNames = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

        public string[] AvailableObjects { get { return externalNames.Keys.ToArray(); } }

        /// <summary>The data source's name of a hub table (the name itself when it is not mapped).</summary>
        public string GetExternalName(IConnection connection, string name)
        {
            string external;
            return name != null && externalNames.TryGetValue(name, out external) && !string.IsNullOrEmpty(external) ? external : name;
        }

        /// <summary>Drops what was read ahead about the objects.</summary>
        public void ClearPrecache()
        {
            foreach (string name in AvailableObjects) AuxillaryCache.DeleteEntry(name, "parameters");
        }

        /// <summary>The object list of the list node's database, read once and kept.</summary>
        public static AuxTableListData GetData(ITrl listTrl)
        {
            var data = AuxillaryCache.FetchExistingObject(listTrl, "remote") as AuxTableListData;
            if (data != null) return data;
            data = new AuxTableListData();
            string database = new TrlParser(listTrl).Schema ?? listTrl.Connection.CurrentSchema(listTrl.Connection.Db());
            using (IDataReader reader = listTrl.Connection.Query("SELECT table_name, remote_data_object FROM hub_information_schema.hub_tables WHERE database_name = ?", database))
                while (reader.Read())
                    data.externalNames[reader.GetString(0)] = reader.IsDBNull(1) ? null : reader.GetString(1);
            AuxillaryCache.Store(listTrl.Location, "remote", data);
            return data;
        }
    }
}
