// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Publishing
{
    /// <summary>The publishing wizard a plug-in offers to the host.</summary>
    public interface IPublishingWizard
    {
    }
}
