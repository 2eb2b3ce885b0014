// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Db
{
    public partial class Sql
    {
        /// <summary>A named statement with its first version (for a database type from a minimum version).</summary>
        public Sql(Type owner, string name, string description, string sql, string dbType, string minVersion)
            : this(owner, name, description)
        {
            Add(sql, dbType, minVersion);
        }
    }
}
