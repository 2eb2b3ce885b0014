// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.Publishing
{
    /// <summary>All hub objects the user sees, with their owner and visibility (read from the hub; kept until InvalidateAndRefetch).</summary>
    public class RALLEREXAllObjectInfoTrl : SqlTrl
    {
        public const string Query = "SELECT o.database_name, o.object_name, o.object_type, o.display_name, o.description, o.owner, o.visibility, o.modified_at, " +
            "COALESCE(NULLIF(o.display_name, ''), o.object_name) AS FinalName, " +
            "(SELECT MIN(f.folder_id) FROM hub_information_schema.ui_get_folder_objects f WHERE f.database_name = o.database_name AND f.object_name = o.object_name) AS folder_id, " +
            "(SELECT GROUP_CONCAT(s.shared_with SEPARATOR ', ') FROM hub_information_schema.hub_get_object_shares s WHERE s.database_name = o.database_name AND s.object_name = o.object_name) AS shared_with, " +
            "(SELECT GROUP_CONCAT(g.shared_with SEPARATOR ', ') FROM hub_information_schema.hub_get_object_groups g WHERE g.database_name = o.database_name AND g.object_name = o.object_name) AS groupname, " +
            "(SELECT GROUP_CONCAT(t.tag) FROM hub_information_schema.ui_tags t WHERE t.database_name = o.database_name AND t.object_name = o.object_name) AS tag " +
            "FROM hub_information_schema.hub_objects o";

        public RALLEREXAllObjectInfoTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(RALLEREXAllObjectInfoTrl), "RALLEREXAllObjectInfoTrl", "All hub objects the user sees, with their owner and visibility", Query, "MySQL", "5.0.0");
        }

        public static RALLEREXAllObjectInfoTrl CreateAllobjectInfoTrl(IConnection conn)
        {
            return conn == null ? null : new RALLEREXAllObjectInfoTrl(conn.TrlBase + "/RALLEREXALLOBJECTINFO", conn);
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
