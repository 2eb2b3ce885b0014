// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public partial class Facility
    {
        /// <summary>Whether the facility's assembly is loaded (its type is known).</summary>
        public bool Loaded { get { return ImplementationType != null; } }
    }
}
