/*
 * Adds no state beyond BasePrivilege. Name holds a fixed label for the grantable option.
 */
namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public class SystemPrivilege : BasePrivilege
    {
        public const string Name = "Grantable to other users and roles";

        public SystemPrivilege()
        {
        }
    }
}
