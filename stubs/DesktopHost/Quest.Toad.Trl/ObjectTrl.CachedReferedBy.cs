// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class ObjectTrl
    {
        /// <summary>The tables referring to this one, once read.</summary>
        protected TrlRelation[] CachedReferedBy { get { return _cachedReferedBy; } set { _cachedReferedBy = value; } }
        private TrlRelation[] _cachedReferedBy;
        protected bool HasCachedReferedBy { get { return _cachedReferedBy != null; } }
    }
}
