// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class ObjectTrl
    {
        /// <summary>The name the browser filter matches (the node's name by default).</summary>
        public virtual string FilterName { get { return Name; } }
    }
}
