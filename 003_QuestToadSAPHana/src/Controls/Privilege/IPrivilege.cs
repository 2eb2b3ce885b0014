using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    /// <summary>
    /// One privilege of a grantee: whether it is granted, its grid properties and the granted
    /// privilege data it stands for.
    /// </summary>
    public interface IPrivilege
    {
        bool IsGrant { get; set; }

        BasePrivilegeProperties Properties { get; set; }

        GrantedPrivilegeData GrantedPrivilege { get; set; }
    }
}
