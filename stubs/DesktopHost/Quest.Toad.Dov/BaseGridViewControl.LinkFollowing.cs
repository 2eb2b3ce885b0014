// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    public partial class BaseGridViewControl
    {
        /// <summary>Opens a linked node in the browser (raised for the main window to show it).</summary>
        public static void FollowLink(ITrl trl) { if (trl != null) LinkFollowed?.Invoke(null, new TrlEventArgs(trl)); }
        public static event System.EventHandler<TrlEventArgs> LinkFollowed;
    }
}
