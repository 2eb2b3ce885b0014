/*
 * Lists every active resource consumer group with three flags for one user: whether the user may
 * switch to the group, whether the user may grant it, and whether it is the user's initial group.
 * The user is the schema in the location string. Only a DBA variant of the query is registered.
 */
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Users
{
    public sealed class UserResourceGroupListTrl : SqlTrl
    {
        private static readonly Sql listUserResourceGroups = new Sql(typeof(UserResourceGroupListTrl), "listUserResourceGroups", "Get user resource groups");
        /// <summary>
        /// The outer join keeps groups that have no grant to the user; their grantee is null, so
        /// Switch becomes 'false'. Grantable and Initial are 'true' only for 'YES', and a null
        /// status counts as active.
        /// </summary>
        private static string userResourceGroupsSql =
          @"Select a.consumer_group ""Name""
	, nvl2(b.grantee, 'true', 'false') ""Switch""
	,  decode(nvl(b.grant_option, 'NO'), 'NO', 'false', 'YES', 'true') ""Grantable""
	, decode(nvl(b.initial_group, 'NO'), 'NO', 'false', 'YES', 'true') ""Initial""
from dba_rsrc_consumer_groups a, dba_rsrc_consumer_group_privs b
where b.grantee (+) = :f1
	and a.CONSUMER_GROUP = b.granted_group (+)
	and nvl(a.status, 'ACTIVE') = 'ACTIVE'
order by 1
";

        public UserResourceGroupListTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            this.Sql = UserResourceGroupListTrl.listUserResourceGroups;
            this.Parameters = new object[] { parser.Schema };
            this.Name = Global.GetString("User Resource Groups");
            this.Description = Global.GetString("{0} {1}", this.Name, parser.Schema);
        }

        public static void Init()
        {
            listUserResourceGroups.Add(userResourceGroupsSql, "Oracle", "8.1", "DBA");
        }
    }
}
