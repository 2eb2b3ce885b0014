// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.Publishing
{
    /// <summary>All tags used on the hub (read from the hub; kept until InvalidateAndRefetch).</summary>
    public class RALLEREXAllTagsTrl : SqlTrl
    {
        public const string Query = "SELECT DISTINCT tag FROM hub_information_schema.ui_tags";

        public RALLEREXAllTagsTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(RALLEREXAllTagsTrl), "RALLEREXAllTagsTrl", "All tags used on the hub", Query, "MySQL", "5.0.0");
        }

        public static RALLEREXAllTagsTrl CreateTrl(IConnection conn)
        {
            return new RALLEREXAllTagsTrl(conn.TrlBase + "/RALLEREXALLTAGS", conn);
        }

        /// <summary>The tags, one per row.</summary>
        public string[] GetAllTags()
        {
            var table = Data as Quest.FastData.FastTable;
            var tags = new System.Collections.Generic.List<string>();
            if (table != null)
                foreach (Quest.FastData.FastRow row in table.Rows)
                    if (row[0] != null) tags.Add(row[0].ToString());
            return tags.ToArray();
        }

        public static void InvalidateAndRefetch(IConnection conn)
        {
            var trl = CreateTrl(conn);
            trl.InvalidateCache();
            object data = trl.Data;
        }
    }
}
