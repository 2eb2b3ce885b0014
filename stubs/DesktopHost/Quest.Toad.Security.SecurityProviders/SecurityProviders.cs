// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Security.SecurityProviders
{
    public static partial class SecurityProviders
    {
        /// <summary>The SQL of the security table that limits what users may do (per database type).</summary>
        public static readonly Quest.Toad.Db.Sql CreateSecurityTableSql = new Quest.Toad.Db.Sql(typeof(SecurityProviders), "CreateSecurityTable", "Create the security table");
        public static readonly Quest.Toad.Db.Sql FetchSecurityTableSql = new Quest.Toad.Db.Sql(typeof(SecurityProviders), "FetchSecurityTable", "Read a user's restrictions");
        public static readonly Quest.Toad.Db.Sql DeleteSecurityTableSql = new Quest.Toad.Db.Sql(typeof(SecurityProviders), "DeleteSecurityTable", "Delete a user's restrictions");
        public static readonly Quest.Toad.Db.Sql InsertSecurityTableSql = new Quest.Toad.Db.Sql(typeof(SecurityProviders), "InsertSecurityTable", "Add a restriction");
    }
}
