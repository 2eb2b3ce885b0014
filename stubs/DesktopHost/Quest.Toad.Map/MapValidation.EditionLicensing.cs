// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    public static partial class MapValidation
    {
        /// <summary>Whether this is the freeware edition (never here).</summary>
        public static bool IsAppFreeware() { return false; }
        /// <summary>Licence checks for DB2 LUW / z/OS connections: no licence service here, so they refuse.</summary>
        public static bool DB2Licensed() { return false; }
        public static bool DB2ZOSLicensed() { return false; }
        /// <summary>Whether a full DB2 trial key is installed (no licence service here: no).</summary>
        public static bool isDB2FullTrialKey() { return false; }
    }
}
