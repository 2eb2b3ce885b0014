// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public abstract partial class BackgroundCachedTrl
    {
        /// <summary>Text shown while the node loads in the background.</summary>
        public virtual string BackgroundDescription { get { return Description; } }
    }
}
