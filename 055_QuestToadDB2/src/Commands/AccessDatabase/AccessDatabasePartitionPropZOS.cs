/*
 * Holds one partition's name and limit key, passing its parent object's schema and name to the
 * base constructor, with every member hidden from property browsing.
 */
using System.ComponentModel;
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Commands.AccessDatabase
{
    public sealed class AccessDatabasePartitionPropZOS : DB2BaseUtilObject
    {
        [Browsable(false)]
        public AccessDatabasePartitionPropZOS(string objSchema, string objName) : base(objSchema, objName)
        {
        }

        [Browsable(false)]
        public string PartName { get; set; }

        [Browsable(false)]
        public string LimitKey { get; set; }
    }
}
