// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    public static partial class MapValidation
    {
        /// <summary>Whether the running application is the SAP edition (this build is not).</summary>
        public static bool IsSAPApp() { return false; }
    }
}
