// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The hub users and groups.</summary>
    public class CloudUserAndGroupListTrl : SqlTrl
    {
        public CloudUserAndGroupListTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(CloudUserAndGroupListTrl), "UsersAndGroups", "Hub users and groups",
                "SELECT username AS name, 'USER' AS kind FROM hub_information_schema.hub_get_all_users UNION ALL SELECT group_name, 'GROUP' FROM hub_information_schema.hub_groups ORDER BY name", "MySQL", "5.0.0");
        }

        public override string Name { get { return Global.GetString("Users and Groups"); } }
    }
}
