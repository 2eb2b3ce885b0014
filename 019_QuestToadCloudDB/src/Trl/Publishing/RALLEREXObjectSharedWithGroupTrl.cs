// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.Publishing
{
    /// <summary>The groups a hub object is shared with (read from the hub; kept until InvalidateAndRefetch).</summary>
    public class RALLEREXObjectSharedWithGroupTrl : SqlTrl
    {
        public const string Query = "SELECT shared_with FROM hub_information_schema.hub_object_groups WHERE database_name = ? AND object_name = ?";

        public RALLEREXObjectSharedWithGroupTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(RALLEREXObjectSharedWithGroupTrl), "RALLEREXObjectSharedWithGroupTrl", "The groups a hub object is shared with", Query, "MySQL", "5.0.0");
        }

        public static RALLEREXObjectSharedWithGroupTrl CreateTrl(ITrl objectTrl)
        {
            TrlParser parser = new TrlParser(objectTrl);
            var trl = new RALLEREXObjectSharedWithGroupTrl(objectTrl.Location + "/OBJECTSHAREDWITHGROUP", objectTrl.Connection);
            trl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
            return trl;
        }

        /// <summary>Drops the kept rows of the object and reads them again.</summary>
        public static void InvalidateAndRefetch(ITrl objectTrl)
        {
            var trl = CreateTrl(objectTrl);
            trl.InvalidateCache();
            object data = trl.Data;
        }
    }
}
