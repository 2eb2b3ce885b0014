// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DashboardWPF
{
    /// <summary>A view model that takes the colours and brushes of the dashboard theme.</summary>
    public interface IResourceService
    {
    }
}
