// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class ObjectTrl
    {
        /// <summary>Whether the object's comment was read with its list (CachedComment).</summary>
        public bool HasCachedComment { get { return CachedComment != null; } }
    }
}
