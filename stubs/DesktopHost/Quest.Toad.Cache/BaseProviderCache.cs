// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Cache
{
    /// <summary>A provider's cache of catalog facts kept for one connection.</summary>
    public class BaseProviderCache
    {
        public BaseProviderCache(IConnection connection) { Connection = connection; }

        public IConnection Connection { get; private set; }
    }
}
