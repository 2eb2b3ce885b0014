/*
 * Builds the same name-to-flags map as object privileges, but for package privileges. Every name
 * PrivilegeListTrl returns is kept whatever the object type, and each is seeded with two false
 * flags.
 */
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public class PackagePrivilege : BasePrivilege
    {
        Dictionary<string, bool[]> grantableList = null;
        public PackagePrivilege(Db.IConnection connection, string objectType)
        {
            grantableList = new Dictionary<string, bool[]>();
            var trl = new PrivilegeListTrl(connection, PrivilegeType.PACKAGEPRIVILEGE);
            var nameList = GetCollection(objectType, trl.GetTrls());
            foreach (var item in nameList)
            {
                // A new bool[2] holds {false, false}: not held and not grantable.
                grantableList.Add(item, new bool[2]);
            }
            Properties = new PackagePrivilegeProperties(this);
        }

        /// <summary>
        /// objectType is ignored here, so every package privilege applies to every package.
        /// </summary>
        List<string> GetCollection(string objectType, Toad.Trl.TrlCollection all)
        {
            var result = new List<string>();
            result = all.Select(t => t.Name).ToList();
            return result;
        }
        public Dictionary<string, bool[]> GrantableList { get { return grantableList; } }
    }
}
