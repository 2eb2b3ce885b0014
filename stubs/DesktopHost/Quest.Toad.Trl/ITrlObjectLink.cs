// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node that links to another object's node.</summary>
    public partial interface ITrlObjectLink
    {
        ITrl GetLinkObjectTrl();
    }
}
