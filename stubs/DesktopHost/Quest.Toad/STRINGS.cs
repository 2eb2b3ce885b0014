// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad
{
    /// <summary>The host's resource strings.</summary>
    public static class STRINGS
    {
        public static class ToadDimensional
        {
            public const string TOADDIMENSIONALBROWSER = "Dimensional Viewer";
        }
    }
}
