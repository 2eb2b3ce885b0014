// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.CloudDB.Mapping;
using Quest.Toad.Db;

namespace Quest.Toad.LocalDB.Mapping
{
    /// <summary>The cross-connection mapping of a hub connection: also turns the hub's hashed names back into object names.</summary>
    public class RemoteQueryMapping : CloudQueryMapping
    {
        public RemoteQueryMapping(Connection connection) : base(connection, connection) { }

        /// <summary>
        /// The object name behind a hub hashed name (_ and 32 letters/digits: a mapped data source table), from the hub's
        /// table list; the name itself when it is not one.
        /// </summary>
        public string ResolveHash(string name)
        {
            object remote = Connection.QueryScalar("SELECT remote_data_object FROM hub_information_schema.hub_tables WHERE table_name = ? LIMIT 1", name);
            return remote == null || remote == System.DBNull.Value ? name : remote.ToString();
        }
    }
}
