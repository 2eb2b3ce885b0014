// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Security
{
    public static partial class RoleSecurityClasses
    {
        public static readonly Quest.Toad.Db.Sql FetchRoleSql = new Quest.Toad.Db.Sql(typeof(RoleSecurityClasses), "FetchRole", "Roles with restrictions");
    }
}
