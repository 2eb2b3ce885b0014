// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
using System;
using Quest.Common.Enums;

namespace Quest.Common.Map
{
    /// <summary>Which desktop application: short name, installation identity (<see cref="Quest.Toad.ApplicationIdentity"/>) and short version. Compared by value.</summary>
    public struct ToadAppId
    {
        public EnumToadShortAppName App { get; set; }
        public int? Identity { get; set; }
        public Version Version { get; set; }
    }
}
