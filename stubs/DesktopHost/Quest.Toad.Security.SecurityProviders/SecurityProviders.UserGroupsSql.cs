// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Security.SecurityProviders
{
    public static partial class SecurityProviders
    {
        /// <summary>The SQL giving the groups of a user (per database type), whose restrictions also apply to the user.</summary>
        public static readonly Quest.Toad.Db.Sql FetchSecurityTableGroupSql = new Quest.Toad.Db.Sql(typeof(SecurityProviders), "FetchSecurityTableGroup", "Read a user's groups");
    }
}
