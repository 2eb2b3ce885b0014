// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Cache
{
    public partial class SimpleObjectCache
    {
        /// <summary>Whether the cache holds the node's data.</summary>
        public bool HasData { get { return Data != null; } }
    }
}
