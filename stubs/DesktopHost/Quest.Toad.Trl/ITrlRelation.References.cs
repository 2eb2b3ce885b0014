// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial interface ITrlRelation
    {
        TrlRelation[] GetReferedTo();
        TrlRelation[] GetReferedBy();
    }
}
