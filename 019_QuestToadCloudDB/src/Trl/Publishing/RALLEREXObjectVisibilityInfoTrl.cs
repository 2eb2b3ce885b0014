// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.Publishing
{
    /// <summary>The visibility of a hub object (read from the hub; kept until InvalidateAndRefetch).</summary>
    public class RALLEREXObjectVisibilityInfoTrl : SqlTrl
    {
        public const string Query = "SELECT visibility, public_can_manage FROM hub_information_schema.hub_objects WHERE database_name = ? AND object_name = ?";

        public RALLEREXObjectVisibilityInfoTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(RALLEREXObjectVisibilityInfoTrl), "RALLEREXObjectVisibilityInfoTrl", "The visibility of a hub object", Query, "MySQL", "5.0.0");
        }

        public static RALLEREXObjectVisibilityInfoTrl CreateTrl(ITrl objectTrl)
        {
            TrlParser parser = new TrlParser(objectTrl);
            var trl = new RALLEREXObjectVisibilityInfoTrl(objectTrl.Location + "/OBJECTVISIBILITYINFO", objectTrl.Connection);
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
