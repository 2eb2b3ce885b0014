// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public static partial class CommonSql
    {
        public static readonly Sql ListTablespaces = new Sql(typeof(CommonSql), "ListTablespaces", "Tablespaces");
        public static readonly Sql PostCompileDebugMode = new Sql(typeof(CommonSql), "PostCompileDebugMode", "Compile an object for debugging");
        public static readonly Sql ListGrantees = new Sql(typeof(CommonSql), "ListGrantees", "Users and roles that can be granted to");
        public static readonly Sql CreateToadDatabaseSql = new Sql(typeof(CommonSql), "CreateToadDatabase", "Create the application's schema");
        public static readonly Sql GrantToadDatabaseAccess = new Sql(typeof(CommonSql), "GrantToadDatabaseAccess", "Grant access to the application's schema");
    }
}
