// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    /// <summary>Told about the provider sessions of the connections.</summary>
    public partial interface IADOConnectionEventSink
    {
        void ADOConnectionCreatedNotification(object sender, ADOConnectionEventArgs args);
        void ADOConnectionClosingNotification(object sender, ADOConnectionEventArgs args);
        void ADOConnectionClosedNotification(object sender, ADOConnectionEventArgs args);
        void ADOCommandCancelledNotification(object sender, ADOConnectionEventArgs args);
    }
}
