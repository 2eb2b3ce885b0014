// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    /// <summary>An object viewer: the node it shows, and a way to let go of the locks it holds.</summary>
    public partial interface IDov
    {
        ITrl Trl { get; }
        void ReleaseLocks();
    }
}
