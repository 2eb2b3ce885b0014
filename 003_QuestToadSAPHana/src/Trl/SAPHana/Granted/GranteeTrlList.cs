/*
 * Lists grantees using one of three queries chosen at construction: all users and roles, the
 * grantees of one role, or the roles granted to one user. Each row becomes a GranteeTrl built from
 * a GranteeData that parses the row itself.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Granted
{
    using Quest.FastData;
    using Quest.Toad.Cache;
    using Quest.Toad.Db;
    using Quest.Toad.SAPHana.Util;
    using Quest.Toad.Trl;

    /// <summary>
    /// List of user and role grantees
    /// </summary>
    public sealed class GranteeTrlList : SqlTrl
    {
        private static readonly Sql AllOfGranteeSql = new Sql(typeof(GranteeTrlList), "AllOfGranteeSql", "Get all of grantees sql");
        private static readonly Sql RoleOfGranteeSql = new Sql(typeof(GranteeTrlList), "RoleOfGranteeSql", "Get role grantees sql");
        private static readonly Sql UserOfGranteeSql = new Sql(typeof(GranteeTrlList), "UserOfGranteeSql", "Get user grantees sql");

        public GranteeTrlList(IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(GranteeTrlList), null, "all", null, null, conn), conn)
        {
            Sql = AllOfGranteeSql;
        }

        /// <summary>
        /// ROLE picks the query for who holds the role objectName; USER picks the query for roles
        /// held by user objectName, whose name column is then the role name, not the user.
        /// </summary>
        public GranteeTrlList(IConnection conn, GranteeType type, string objectName) : base(TrlStrings.CreateNewStringTrl(typeof(GranteeTrlList), null, objectName, null, null, conn), conn)
        {
            if (type == GranteeType.ROLE)
                Sql = RoleOfGranteeSql;
            if (type == GranteeType.USER)
            {
                Sql = UserOfGranteeSql;
            }
            Parameters = new object[] { objectName };
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            GranteeTrl trl = new GranteeTrl(new GranteeData(row), Connection);
            return trl;
        }

        public static void Init()
        {
            // Type must come back as exactly USER or ROLE, because GranteeData parses it with
            // Enum.Parse and any other text throws.
            AllOfGranteeSql.Add("select 'USER' as Type, user_name as name, creator from users union select 'ROLE' as Type, role_name as name, creator from roles", "SAP Hana", "1.0.0");
            RoleOfGranteeSql.Add("select grantee_type as Type, grantee as name, is_grantable from GRANTED_ROLES where role_name = {{StringQuote(?)}}", "SAP Hana", "1.0.0");
            UserOfGranteeSql.Add("select grantee_type as Type, role_name as name, is_grantable from GRANTED_ROLES where GRANTEE = {{StringQuote(?)}} and grantee_type = 'USER' ", "SAP Hana", "1.0.0");
        }

        public new TrlCollection GetTrls()
        {
            // GetTrls is declared new rather than override, so this invalidation runs only when
            // the call is made through a GranteeTrlList reference.
            LiveCache.InvalidateCache(this);
            return base.GetTrls();
        }
    }
}
