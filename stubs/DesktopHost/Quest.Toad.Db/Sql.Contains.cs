// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Db
{
    public partial class Sql
    {
        /// <summary>Whether a text named name was registered for the owner type.</summary>
        public static bool Contains(Type owner, string name)
        {
            return Get((owner == null ? "" : owner.FullName + ".") + name) != null;
        }
    }
}
