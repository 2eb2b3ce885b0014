using Quest.Toad.Notification;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>Handles an editor's change of connection.</summary>
    public delegate void ConnectionChangedEventHandler(object sender, ConnectionEventArgs e);
}
