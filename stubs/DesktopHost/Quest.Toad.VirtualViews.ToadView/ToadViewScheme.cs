// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.VirtualViews.ToadView
{
    /// <summary>The user's saved query views ("Toad views"); none are defined in this build.</summary>
    public static partial class ToadViewScheme
    {
        public static ToadViewTrl FindView(string name, object connection) { return null; }
    }
}
