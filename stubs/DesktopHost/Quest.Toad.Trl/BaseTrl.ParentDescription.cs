// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class BaseTrl
    {
        /// <summary>The text shown for the node's parent in its description; none by default.</summary>
        public virtual string ParentDescription { get { return null; } }
    }
}
