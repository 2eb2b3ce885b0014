// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.VersionControl
{
    /// <summary>A provider's part in keeping database objects under version control.</summary>
    public partial interface IVersionControlExtension
    {
    }
}
