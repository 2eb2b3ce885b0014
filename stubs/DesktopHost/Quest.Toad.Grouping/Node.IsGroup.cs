// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grouping
{
    public abstract partial class Node
    {
        public virtual bool IsGroup { get { return false; } }
    }
}
