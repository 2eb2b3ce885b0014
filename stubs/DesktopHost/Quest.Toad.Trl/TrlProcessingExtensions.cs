// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Whether any node is still reading, asked of a node not known to raise updates.</summary>
    public static class TrlProcessingExtensions
    {
        extension(ITrl trl)
        {
            /// <summary>Whether the node is still reading (its data is not final yet); a node that raises no updates never is.</summary>
            public bool Processing { get { ITrlUpdate update = trl as ITrlUpdate; return update != null && update.Processing; } }
        }
    }
}
