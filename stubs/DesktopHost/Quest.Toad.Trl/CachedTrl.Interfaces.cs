// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Trl
{
    /// <summary>A cached node frees its cache when disposed (Dispose) and raises Updated when its data was read.</summary>
    public abstract partial class CachedTrl : IDisposable, ITrlUpdate
    {
    }
}
