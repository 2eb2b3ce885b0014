// Stand-in for the desktop application host framework (not in the repository): the members the DB2 parts call.
using System;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        public static Quest.Toad.Loading.AssemblyLoader AssemblyLoader { get; } = new Quest.Toad.Loading.AssemblyLoader();
    }
}
