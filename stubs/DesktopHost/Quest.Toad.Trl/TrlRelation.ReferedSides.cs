// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class TrlRelation
    {
        /// <summary>The object the relation goes from (the referring side).</summary>
        public ITrl ReferedFrom { get { return From; } }
        /// <summary>The object the relation goes to (the referred side).</summary>
        public ITrl ReferedTo { get { return To; } }
    }
}
