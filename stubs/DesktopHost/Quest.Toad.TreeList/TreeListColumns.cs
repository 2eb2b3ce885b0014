// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.TreeList
{
    /// <summary>The columns of a tree of objects: the object itself (kept in the first, hidden column), then its name.</summary>
    public enum TreeListColumns { Description = 0, Name = 1 }
}
