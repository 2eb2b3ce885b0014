// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A program unit whose declarations (procedures, types...) are listed as nodes.</summary>
    public partial interface ITrlDeclarationList
    {
        TrlCollection GetDeclarationTrls();
    }
}
