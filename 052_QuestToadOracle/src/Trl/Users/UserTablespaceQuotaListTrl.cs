/*
 * Lists every tablespace with a user's quota on it, expressed in MB, in KB or as unlimited. The
 * user is the schema from the location string, and only a DBA variant of the query is registered.
 */
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.Oracle.Trl.Users
{
    public sealed class UserTablespaceQuotaListTrl : SqlTrl
    {
        private static readonly Sql listUserTablespaceQuotas = new Sql(typeof(UserTablespaceQuotaListTrl), "listUserTablespaceQuotas", "Get tablespace quotas for user");
        /// <summary>
        /// Worked cases: max_bytes 10485760 is a whole number of MB, giving 10 MB, and 5120 gives 5
        /// KB. A value of -1 means unlimited, with null Quota and Units. With no quota row,
        /// max_bytes is null, so Quota and Units are null and Unlimited is 'false'.
        /// </summary>
        private static string userTablespaceQuotasSql =
          @"select a.tablespace_name ""Name""
, decode(mod(b.max_bytes,1048576), 0, b.max_bytes / 1048576, -1, null, b.max_bytes / 1024) ""Quota""
, decode(mod(b.max_bytes,1048576), 0, 'MB', -1, null, null, null, 'KB')  ""Units""
, decode(mod(b.max_bytes,1048576), 0, 'false', -1, 'true', null, 'false', 'false')  ""Unlimited""
 from dba_tablespaces a, dba_ts_quotas b
 where b.username (+) = :f1
  and a.tablespace_name = b.tablespace_name (+)
order by 1 
";

        public UserTablespaceQuotaListTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            this.Sql = UserTablespaceQuotaListTrl.listUserTablespaceQuotas;
            this.Parameters = new object[] { parser.Schema };
            this.Name = Global.GetString("User Tablespace Quota");
            this.Description = Global.GetString("{0} {1}", this.Name, parser.Schema);
        }

        public static void Init()
        {
            listUserTablespaceQuotas.Add(userTablespaceQuotasSql, "Oracle", "8.1", "DBA");
        }
    }
}
