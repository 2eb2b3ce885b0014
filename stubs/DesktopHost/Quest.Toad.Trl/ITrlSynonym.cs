// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A synonym: the node of the object it stands for.</summary>
    public partial interface ITrlSynonym
    {
        ITrl GetRealTrl();
    }
}
