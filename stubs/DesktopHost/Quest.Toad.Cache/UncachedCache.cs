// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Cache
{
    /// <summary>A node's data kept with the node only, outside the shared live cache.</summary>
    public partial class UncachedCache
    {
        public UncachedCache(object owner, object data) { Owner = owner; Data = data; }
        public object Owner { get; private set; }
        public object Data { get; private set; }
    }
}
