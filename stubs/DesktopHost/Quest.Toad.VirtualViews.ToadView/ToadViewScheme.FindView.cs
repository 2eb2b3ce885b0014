// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.VirtualViews.ToadView
{
    public static partial class ToadViewScheme
    {
        /// <summary>The virtual view of that name (on any connection).</summary>
        public static ToadViewTrl FindView(string name) { return FindView(name, null); }
    }
}
