// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.LocalStorage
{
    public static partial class LocalStorage
    {
        /// <summary>The names of the local storage objects of the type (for example SNAPSHOT).</summary>
        public static List<string> ObjectList(string objectType, object connection)
        {
            return new List<string>();
        }
    }
}
