// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseBrowser
{
    public partial class ObjectPaletteControl
    {
        /// <summary>Whether the palette follows the connection active in the main window.</summary>
        protected virtual bool FollowCurrentConnection { get { return true; } }
        /// <summary>The nodes of a list the palette shows (all of them).</summary>
        protected virtual TrlCollection FilterTrls(TrlCollection trls) { return trls; }
        /// <summary>The object types the palette offers (all of them).</summary>
        protected virtual TrlCollection FilterTypes(TrlCollection readTypes) { return readTypes; }
    }
}
