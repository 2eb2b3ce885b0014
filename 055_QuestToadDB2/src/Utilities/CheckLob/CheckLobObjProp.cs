/*
 * Identifies one CHECK LOB target by schema and name, and carries hidden tablespace and
 * clone-count fields. The two-argument constructor chains to the empty one before assigning Schema
 * and Name.
 */
using System.ComponentModel;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.CheckLob
{
    public sealed class CheckLobObjProp : DB2BaseUtilObject
    {
        public CheckLobObjProp()
        {
        }

        public CheckLobObjProp(string schema, string name)
            : this()
        {
            Schema = schema;
            Name = name;
        }

        [Browsable(false)]
        public string TablespaceName { get; set; }

        [Browsable(false)]
        public bool CloneCountLoaded {get;set;}

        [Browsable(false)]
        public int CloneCount { get; set; }
    }
}
