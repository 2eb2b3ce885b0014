// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;

namespace Quest.Toad.CloudDB.TeamServer
{
    /// <summary>
    /// The licensed modules of a hub server. No licence service answers here: it grants the base module only
    /// (flag 2) and lists no enabled modules.
    /// </summary>
    public static class TeamServerLicensing
    {
        public const int BaseModule = 2;

        public static int CheckEnabledModules(string host, int appServerPort, out List<string> enabledModules)
        {
            enabledModules = new List<string>();
            return BaseModule;
        }
    }
}
