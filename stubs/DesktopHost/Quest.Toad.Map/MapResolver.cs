// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    /// <summary>Looks up entries of the product's licence map. The stand-in has no licence: every entry is refused.</summary>
    public static class MapResolver
    {
        public static bool CheckEntry(string entry) { return false; }
    }
}
