// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.Publishing
{
    /// <summary>The users a hub object is shared with (read from the hub; kept until InvalidateAndRefetch).</summary>
    public class RALLEREXObjectSharedWithUserTrl : SqlTrl
    {
        public const string Query = "SELECT shared_with FROM hub_information_schema.hub_object_shares WHERE database_name = ? AND object_name = ?";

        public RALLEREXObjectSharedWithUserTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(RALLEREXObjectSharedWithUserTrl), "RALLEREXObjectSharedWithUserTrl", "The users a hub object is shared with", Query, "MySQL", "5.0.0");
        }

        public static RALLEREXObjectSharedWithUserTrl CreateTrl(ITrl objectTrl)
        {
            TrlParser parser = new TrlParser(objectTrl);
            var trl = new RALLEREXObjectSharedWithUserTrl(objectTrl.Location + "/OBJECTSHAREDWITHUSER", objectTrl.Connection);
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
