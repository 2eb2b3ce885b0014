/*
 * Lists the system privileges known to the database and marks which ones are granted to a user and
 * whether each has the admin option. The user is the schema from the location string, bound to
 * :f1. Without DBA rights, a single row carries a message instead.
 */
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Users
{
    public sealed class UserSystemPrivilegesListTrl : SqlTrl
    {
        private static readonly Sql listUserSystemPrivileges = new Sql(typeof(UserSystemPrivilegesListTrl), "listUserSystemPrivileges", "Get system privileges including those granted to user");
        /// <summary>
        /// Privileges come from system_privilege_map and are kept only when present in
        /// v$enabledprivs and not one of the two DEBUG CONNECT names. The outer join gives Granted
        /// 'false' and Admin 'false' for privileges the user lacks, and Admin is 'true' only for
        /// 'YES'.
        /// </summary>
        private static string userSystemPrivilegesSql =
          @"Select b.name ""Name""
	, NVL2(a.PRIVILEGE, 'true', 'false') ""Granted""
	, DECODE(NVL(a.ADMIN_OPTION, 'NO'), 'NO', 'false', 'YES', 'true') ""Admin""
from sys.dba_sys_privs a, sys.system_privilege_map b
where EXISTS (SELECT NULL FROM v$enabledprivs WHERE priv_number = b.PRIVILEGE)
and a.privilege(+)=b.name
	and a.grantee(+)=:f1
and b.name not in ('DEBUG CONNECT ANY', 'DEBUG CONNECT USER')
order by b.name
";

        private static string userSystemPrivilegesNonDbaSql =
@"Select 'Select on dba_sys_privs and is necessary for this query' ""Name""
	, ' ' ""Granted""
	, ' ' ""Admin""
from dual
";

        public UserSystemPrivilegesListTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            this.Sql = UserSystemPrivilegesListTrl.listUserSystemPrivileges;
            this.Parameters = new object[] { parser.Schema };
            this.Name = Global.GetString("System Privileges");
            this.Description = Global.GetString("System Privileges {0}", parser.Schema);
        }

        public static void Init()
        {
            listUserSystemPrivileges.Add(userSystemPrivilegesSql, "Oracle", "8.1", "DBA");
            listUserSystemPrivileges.Add(userSystemPrivilegesNonDbaSql, "Oracle", "8.1", "NONDBA");
        }
    }
}
