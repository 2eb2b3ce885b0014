// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grouping
{
    /// <summary>How a node is put into another group: moved, copied there, or added (a new saved connection).</summary>
    public enum MoveEffect
    {
        Move,
        Copy,
        Add
    }
}
