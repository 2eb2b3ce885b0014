// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public static partial class CommonSql
    {
        public static readonly Sql ListESPs = new Sql(typeof(CommonSql), "ListESPs", "List of extended stored procedures");
        public static readonly Sql ListGroups = new Sql(typeof(CommonSql), "ListGroups", "List of groups");
        public static readonly Sql ListUsersOrGroups = new Sql(typeof(CommonSql), "ListUsersOrGroups", "List of users and groups");
    }
}
