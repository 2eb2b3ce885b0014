/*
 * Holds a role's name, mode and creator. The row constructor reads them from the Role_Name,
 * Role_Mode and Creator columns through GetStringFromFastRow, while the empty constructor leaves
 * them unset.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Role
{
    public sealed class RoleData : TrlEntityData
    {
        public RoleData()
        {
        }

        public RoleData(FastRow row)
        {
            this.Name = GetStringFromFastRow(row, "Role_Name");
            this.Mode = GetStringFromFastRow(row, "Role_Mode");
            this.Creator = GetStringFromFastRow(row, "Creator");
        }

        public string Name { get; set; }

        public string Mode { get; set; }

        public string Creator { get; set; }
    }
}
