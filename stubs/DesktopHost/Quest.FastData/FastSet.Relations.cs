// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial class FastSet
    {
        /// <summary>The parent/child relations between the set's tables.</summary>
        public System.Collections.Generic.List<FastRelation> Relations { get; } = new System.Collections.Generic.List<FastRelation>();
    }
}
