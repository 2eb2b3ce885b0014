// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.Publishing
{
    /// <summary>All hub objects the user sees, with their owner and visibility (read from the hub; kept until InvalidateAndRefetch).</summary>
    public class RALLEREXAllObjectInfoTrl : SqlTrl
    {
        public const string Query = "SELECT database_name, object_name, object_type, display_name, description, owner, visibility, modified_at FROM hub_information_schema.hub_objects";

        public RALLEREXAllObjectInfoTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(RALLEREXAllObjectInfoTrl), "RALLEREXAllObjectInfoTrl", "All hub objects the user sees, with their owner and visibility", Query, "MySQL", "5.0.0");
        }

        public static RALLEREXAllObjectInfoTrl CreateAllobjectInfoTrl(IConnection conn)
        {
            return new RALLEREXAllObjectInfoTrl(conn.TrlBase + "/RALLEREXALLOBJECTINFO", conn);
        }

        /// <summary>Drops the kept list of the connection and reads it again.</summary>
        public static void InvalidateAndRefetch(IConnection conn)
        {
            var trl = CreateAllobjectInfoTrl(conn);
            trl.InvalidateCache();
            object data = trl.Data;
        }
    }
}
