// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    /// <summary>Told when the options change.</summary>
    public partial interface ISettingsEventSink
    {
    }
}
