// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionPanelEventArgs
    {
        /// <summary>The connection description the panel changed (the same as Mediator).</summary>
        public ConnectMediator ConnectionOptions { get { return Mediator; } }
    }
}
