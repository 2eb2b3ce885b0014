// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public abstract partial class CachedTrl
    {
        /// <summary>The node has read all its data: processing ends and the viewers are told.</summary>
        protected void CompletelyDone()
        {
            Processing = false;
            DoUpdated();
        }
    }
}
