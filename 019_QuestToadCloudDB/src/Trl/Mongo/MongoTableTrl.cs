// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.Trl.Mongo
{
    /// <summary>A collection of a MongoDB hub data source (its fields as the hub describes them).</summary>
    public class MongoTableTrl : AuxTableTrl
    {
        public MongoTableTrl(string location, IConnection conn) : base(location, conn) { }
    }
}
