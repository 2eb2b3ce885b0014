// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Members an updating node offers through its implementation.</summary>
    public static class TrlUpdateMemberExtensions
    {
        extension(ITrlUpdate trl)
        {
            /// <summary>Whether the node reads its data on a dedicated session (CachedTrl.BackgroundProcessing).</summary>
            public bool BackgroundProcessing
            {
                get { return trl is CachedTrl && ((CachedTrl)trl).BackgroundProcessing; }
                set { if (trl is CachedTrl) ((CachedTrl)trl).BackgroundProcessing = value; }
            }
        }
    }
}
