// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public abstract partial class TrlScheme
    {
        /// <summary>The node version control stores for a node (the node itself by default).</summary>
        public virtual ITrl VersionControlConvertTrl(ITrl trl) { return trl; }

        /// <summary>The specific (overload) name of a routine node, quoted for the scheme given.</summary>
        public virtual string GetSpecificName(ITrl trl, ITrlScheme quotingSchema) { return trl == null ? null : trl.Name; }

        /// <summary>Whether an old Spotlight version is installed (never on this machine).</summary>
        public virtual bool IsSpotlightOldInstalled() { return false; }
    }
}
