// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    public static partial class MapValidation
    {
        /// <summary>The application's full name.</summary>
        public static string ApplicationFullName { get { return "Toad Data Point"; } }

        /// <summary>Whether this is the free SAP edition (it is not).</summary>
        public static bool IsSAPFreeware() { return false; }
    }
}
