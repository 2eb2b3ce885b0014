// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public abstract partial class DependencyTrl
    {
        /// <summary>The objects this object uses.</summary>
        public TrlCollection GetDependUses() { return DependUses; }

        /// <summary>The objects using this object.</summary>
        public TrlCollection GetDependUsedBy() { return DependUsedBy; }
    }
}
