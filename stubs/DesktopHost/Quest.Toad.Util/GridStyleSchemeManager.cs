// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    /// <summary>Applies the user's grid colour scheme to a grid view (the default look here).</summary>
    public static partial class GridStyleSchemeManager
    {
        public static void ApplyStyle(string styleScheme, object view) { }
    }
}
